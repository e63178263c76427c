/*
 * Shows a random sprite from Ballons on each enable. Without letters, indices 4 and 7 hide the
 * first child and rename the object "Empty". With letters, the same index picks the clip.
 */
using System;
using UnityEngine;

public class BallonsAssigning : MonoBehaviour {
	
	public Sprite[] Ballons;
	int val;
	public AudioClip[] SoundOfLetter;
	public bool letters;
	void OnEnable()
	{
		// Integer Range excludes the max, so val is 0 to Ballons.Length - 1. SoundOfLetter needs
		// at least that many entries.
		val=UnityEngine.Random.Range(0, Ballons.Length);
		if(!letters)
		{
			if (val == 4 || val == 7) {
				gameObject.transform.GetChild(0).gameObject.SetActive (false);
				transform.name = "Empty";
			}
		}
		else
		{
			gameObject.GetComponent<AudioSource>().clip=SoundOfLetter[val];
		}
		gameObject.GetComponent<SpriteRenderer>().sprite=Ballons[val];
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
