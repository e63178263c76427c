/*
 * Plays a closing sequence on this object. It turns off the Animator first, pops the object to
 * double size, then pulses its scale while celebration particles play. A second later it starts
 * the star particles and a sound, and enables the "next" button's MoveBtns.
 */
using UnityEngine;
using System.Collections;

public class AnimationEvent : MonoBehaviour {
	
	
	void Start () {
		
	}
	IEnumerator endfunc(){
		
		// The Animator is disabled first because an active Animator writing this transform's scale
		// would override the iTween scale tweens that follow.
		GetComponent<Animator>().enabled = false;
		iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3(2f,2f,1), "time",0.02f, "easetype",iTween.EaseType.linear)); 
		yield return new WaitForSeconds(0.1f);
		// pingPong keeps the scale swinging between 2 and 2.4 for as long as the object exists.
		iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3(2.4f,2.4f,1), "time",1f, "easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong)); 
		GameObject.Find("Ending celebrations").GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(1);
		GameObject.Find("starPar").GetComponent<ParticleSystem>().Play();
		GameObject.Find("particle1").GetComponent<AudioSource>().Play();
		GameObject.Find("next").GetComponent<MoveBtns>().enabled=true;
	}
	void Update () {
		
	}
}
