/*
 * Makes the object wobble while enabled: each cycle waits 0.2 s, picks a duration t from 0.5 to
 * 0.9 s, tweens to a random scale and height over t, waits t and restarts itself, so a cycle lasts
 * about 0.7 to 1.1 s.
 */
using UnityEngine;
using System.Collections;

public class myobjectScaling : MonoBehaviour
{
	private float t;

		// Use this for initialization
	void OnEnable ()
    {
		
		t = 0;
		StartCoroutine ("scaleobj");
	}
	
	IEnumerator scaleobj ()
	{
		yield return new WaitForSeconds (0.2f);
		t = Random.Range (0.5f, 0.9f);
        iTween.ScaleTo (gameObject, 
			iTween.Hash ("scale", new Vector3 (Random.Range (0.95f, 1.2f), Random.Range (0.95f, 1.2f), 1f), "time", t, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (gameObject, 
			iTween.Hash ("y", Random.Range (-2.4f, -2f), "time", t, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (t);
			StartCoroutine ("scaleobj");
            
        

	}
	// Update is called once per frame
	void Update ()
    {
		
	}
}
