/*
 * Scores by trigger contact. A "bomb" ends the round after one second, and any other object adds
 * five to the static Score that TimerJump checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollsionScore : MonoBehaviour {
	public static int Score = 0;
	public Text scoreText;
	public GameObject GamePlayTimer;
	public GameObject ParticlesBlast;
	public GameObject ButtonTapOff;
	// Use this for initialization
	void Start ()
	{
		// Score is static and so outlives scene reloads. Resetting it here starts each round at
		// zero.
		Score = 0;
	}
	
	void OnTriggerEnter2D (Collider2D col)
	{
		if(col.gameObject.name == "bomb")
		{
			col.gameObject.SetActive(false);
			ParticlesBlast.SetActive (true);
			ParticlesBlast.transform.position=gameObject.transform.position;
			gameObject.SetActive (false);
			ButtonTapOff.SetActive (false);
			Invoke ("GameEnd", 1f);
		}
		else
		{
			// The touched collider must have a parent with an AudioSource.
			col.transform.parent.GetComponent<AudioSource> ().Play();
			Score += 5;
			col.gameObject.SetActive(false);
			scoreText.text=Score+string.Empty;
		}
	}
	void GameEnd()
	{
		// TimerJump ends the round once time truncates to zero.
		GamePlayTimer.GetComponent<TimerJump>().time = 0;
	}
}
