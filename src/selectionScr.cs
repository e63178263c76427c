/*
 * Lets the player choose one of three types: selectType plays a click sound and that choice's
 * particle effect, waits 0.5 s so the effect can show, saves the choice under type and loads scene
 * 3, where PlayScr reads type 2 to play mixstar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class selectionScr : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        iTween.MoveTo(GameObject.Find("Container"),
            iTween.Hash("x", 12.845f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));


    }



    IEnumerator selectType(int x)
    {
        Mainmenu.ClickSounds();
 
        // Any x other than 1 to 3 only plays the click sound and stays in this scene.
        if (x == 1)
        {

            GameObject.Find("simPar").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.5f);

            PlayerPrefs.SetInt("type", 1);
            SceneManager.LoadScene(3);
        }

        else if (x == 2)
        {


            GameObject.Find("gliPar").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.5f);

            PlayerPrefs.SetInt("type", 2);
            SceneManager.LoadScene(3);
        }

        else if (x == 3)
        {
     
            GameObject.Find("beadPar").GetComponent<ParticleSystem>().Play();
          
            yield return new WaitForSeconds(0.5f);
        
            PlayerPrefs.SetInt("type", 3);
            SceneManager.LoadScene(3);
        }

    }

    /// <summary>
    /// Loads scene 1 in the same frame that the sound and particle start.
    /// </summary>
    public void Home()
    {
        GameObject.Find("pS").GetComponent<AudioSource>().Play();
        GameObject.Find("Hit_03").GetComponent<ParticleSystem>().Play();
        SceneManager.LoadScene(1);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
