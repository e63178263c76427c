/*
 * Start-screen tap: unless the back screen is up, a click on this collider turns on every object
 * in plays when volume is on, then hides this object's parent.
 */
using UnityEngine;

public class FPlay : MonoBehaviour {
	public GameObject[] plays;
	void Start() {
	}

	// Update is called once per frame
	void Update() {
		if(!CCAppController.backScreen) {
			if(Utility.isClicked_2D (GetComponent<Collider2D> ())) {
				if(CCAppController.volume) {
					for(int i=0; i<plays.Length; i++) {
						plays[i].SetActive(true);
					}
				}
				transform.parent.gameObject.SetActive(false);
			}
		}
	}
}
