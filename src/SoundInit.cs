/*
 * Starts a looping background track once per run. The first instance created while volume is on
 * adds an AudioSource, plays the clip and survives scene loads; AudioBegin then stops later
 * instances from adding another. Audio's Awake clears AudioBegin when it destroys an object named
 * "GamePlayM".
 */
using UnityEngine;

public class SoundInit : MonoBehaviour {
	public AudioClip SoundClip;
	private AudioSource SoundSource;
	public static bool AudioBegin = false;


	void Awake() {
		if(!AudioBegin && CCAppController.volume) {
			DontDestroyOnLoad (gameObject);
			SoundSource       = gameObject.AddComponent< AudioSource >();
			SoundSource.loop  = true;
			SoundSource.clip  = SoundClip;
			SoundSource.volume= 1;
			SoundSource.Play();
			AudioBegin = true;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
