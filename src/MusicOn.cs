using UnityEngine;

public class MusicOn : MonoBehaviour {
	// Use this for initialization
	void Start() {
		// Plays this object's own AudioSource once, and only when music is enabled.
		if(CCAppController.music) {
			GetComponent<AudioSource>().Play();
		}
	}
	
	// Update is called once per frame
	void Update() {
	
	}
}
