/*
 * Turns a tap on this object into a SendMessage call to a target object. On enable it adds a
 * BoxCollider2D if none exists, and each frame a touch that begins inside that collider sends the
 * configured method name.
 */
using UnityEngine;

public class ClickedDetactorAds : MonoBehaviour {
	public GameObject TragetObject;
	public string SendMessageToTraget;

	void OnEnable() {
		if(!transform.gameObject.GetComponent<BoxCollider2D>()) {
			transform.gameObject.AddComponent<BoxCollider2D>();
		}
	}
	// Update is called once per frame
	void Update () {
		if(Utility.getTouched_Phase2D (0) == TouchPhase.Began) {
			if(Utility.isClicked_2D (transform.GetComponent<BoxCollider2D> ())) {
				if(TragetObject != null) {
					TragetObject.SendMessage (SendMessageToTraget);
				}
			}
		}
	}
}
