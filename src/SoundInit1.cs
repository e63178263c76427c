/*
 * Starts looping music once per run, like SoundInit, but only when CCAppController.IsMusick is set
 * and with its own static AudioBegin, so the two classes start their tracks separately.
 * SoundSource is public but hidden in the Inspector, and it stays null on instances that skip
 * setup.
 */
using UnityEngine;

public class SoundInit1 : MonoBehaviour {
	public AudioClip SoundClip;
	
	[HideInInspector]
	public AudioSource SoundSource;
	
	public static bool AudioBegin = false;

	void Awake() {
		if(!AudioBegin && CCAppController.IsMusick) {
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
