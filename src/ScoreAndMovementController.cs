/*
 * Drives a balloon along its up axis and pops it on touch. A pop hides the sprite, flashes Blast,
 * adds 2 or 5 points through Timer._score, and sends the balloon back down at triple speed. The
 * object is destroyed two seconds after a pop, or five seconds after Start, whichever comes first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScoreAndMovementController : MonoBehaviour {
	public float speed;
	/// <summary>
	/// True while the balloon rises, false after a pop.
	/// </summary>
	bool  b_stop;
	public GameObject Blast;
	void Start () 
	{ 
		b_stop = true;
		Invoke ("DestroyBallon", 5f);

	}

	void Update ()
	{
		if (b_stop)
		{
			GetComponent<Rigidbody2D> ().velocity = transform.up * speed;
		}
		else
		{
			GetComponent<Rigidbody2D> ().velocity = transform.up * 3f*speed*-1f;
		}

		// Only a touch that begins on this collider counts as a pop, and only while it still rises.
		if(b_stop && Utility.getTouched_Phase2D(0) == TouchPhase.Began && Utility.isClicked_2D(GetComponent<BoxCollider2D>())) 
		{
			b_stop = false;
			GetComponent<AudioSource>().Play();
			gameObject.GetComponent<SpriteRenderer>().enabled=false;
			if(Blast)
			{
				Blast.SetActive (true);
				Invoke ("blast", 0.02f);
			}
			// Balloons named "Empty" by BallonsAssigning give 2 points. Others play their first
			// child's clip and give 5.
			if(gameObject.name=="Empty"){Timer._score.Score (2);}else{transform.GetChild(0).GetComponent<AudioSource>().Play();Timer._score.Score (5);}
			Invoke ("DestroyBallon", 2f);	
		}

	} 

	void blast()
	{
		if(Blast)
		{
			Blast.SetActive (false);

		}
	}
	void DestroyBallon()
	{
		Destroy (gameObject);
	}

}
