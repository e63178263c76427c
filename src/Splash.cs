using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
        
        StartCoroutine ("load");
	}
	IEnumerator load ()
	{
        // Shows the splash for 2 seconds before the home scene.
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene (1);
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
}
