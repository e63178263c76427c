/*
 * Shows the finished jelly. Start resets the static counter ijelly, slides Container in and
 * instantiates under bg the prefab chosen from the stored shape and color, then starts a looping
 * indicator and a 15 s timer that enables the next button's MoveBtns entrance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class playJelly : MonoBehaviour
{
	/// <summary>
	/// Laid out in blocks of four per shape and indexed by color plus 4 × (shape − 1); for shape 3
	/// and color 2 that is 2 + 8 = 10.
	/// </summary>
	public Transform[] jellyprefab;
	public static int ijelly;
	public Material mat;
	public GameObject ind;

	// Use this for initialization
	void Start ()
	{
		ijelly = 0;
        iTween.MoveTo(GameObject.Find("Container"),
            iTween.Hash("x", 11.48f, "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
        // A shape outside 1 to 4 instantiates nothing.
        if (PlayerPrefs.GetInt ("shape")==1)
			Instantiate (jellyprefab [PlayerPrefs.GetInt ("color")], new Vector3 (0, 0, 0), Quaternion.identity, GameObject.Find ("bg").transform);
		else if (PlayerPrefs.GetInt ("shape")==2)
			Instantiate (jellyprefab [PlayerPrefs.GetInt ("color")+4], new Vector3 (0, 0, 0), Quaternion.identity, GameObject.Find ("bg").transform);
		else if (PlayerPrefs.GetInt ("shape")==3)
			Instantiate (jellyprefab [PlayerPrefs.GetInt ("color")+8], new Vector3 (0, 0, 0), Quaternion.identity, GameObject.Find ("bg").transform);
		else if (PlayerPrefs.GetInt ("shape")==4)
			Instantiate (jellyprefab [PlayerPrefs.GetInt ("color")+12], new Vector3 (0, 0, 0), Quaternion.identity, GameObject.Find ("bg").transform);
		StartCoroutine ("showInd");
		StartCoroutine("movenext");

	}

	IEnumerator showInd()
	{
		ind.SetActive (true);
		yield return new WaitForSeconds (0.2f);

		iTween.MoveTo (ind, iTween.Hash ("x", 0f, "y", 0f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));

		 
	}

	IEnumerator movenext()
	{

		yield return new WaitForSeconds (15);
		GameObject.Find ("next").GetComponent<MoveBtns> ().enabled = true;
	}
	
	public void next()
	{   DProjectManager.isFormGamePlay = true;
        Mainmenu.ClickSounds();
        GameObject.Find ("nextPar").GetComponent<ParticleSystem> ().Play ();
        SceneManager.LoadScene (1);

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
