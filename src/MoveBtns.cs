/*
 * Animates a button in whenever the component is enabled: after one second it bounces to the local
 * position pos with a sound, then a second later starts a looping pulse, except on the object
 * named back.
 */
using UnityEngine;
using System.Collections;

public class MoveBtns : MonoBehaviour
{
	public Vector3 pos;
	// Use this for initialization
    void OnEnable()
    {
       



		StartCoroutine ("Move");
	}
	IEnumerator Move ()
	{
		yield return new WaitForSeconds (1);
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", pos, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutBounce));
        Mainmenu.moveSounds();
		yield return new WaitForSeconds (1);
		if (this.gameObject.transform.name != "back")
			iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", new Vector3 (1.2f, 1.2f, 1f), "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
     

	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
}
