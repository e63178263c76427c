using UnityEngine;

public class Audio : MonoBehaviour {

	/// <summary>
	/// Removes any "GamePlayM" object and clears SoundInit.AudioBegin so a later SoundInit can
	/// start music again.
	/// </summary>
	void Awake() {
		GameObject gamePlayMusic = GameObject.Find ("GamePlayM");
		if(gamePlayMusic) {
			SoundInit.AudioBegin = false;
			Destroy (gamePlayMusic);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	
	}
}
