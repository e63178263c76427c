/*
 * Spawns a balloon every half second at a random x along y = -7 under ColneParent. Each one is
 * tilted to a random z angle and rocked by an iTween ping-pong rotation.
 */
using UnityEngine;
using System.Collections;

public class InstatiatingBallons : MonoBehaviour {

	public GameObject Ballons;
	public GameObject ColneParent;
	Vector3 intial_Position;
	int random_Z_Position;
	int c,b;
	bool isPlaying=true;
	void Start ()
	{
		StartCoroutine ("createBallons");
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	IEnumerator createBallons()
	{
		if(isPlaying)
		{
			// Integer Range excludes the max, so the tilt is -30 to 29 degrees.
			random_Z_Position = Random.Range (-30, 30);
			intial_Position = new Vector3 (UnityEngine.Random.Range (-4f, 4f), -7f, 0f);
			GameObject myobj = Instantiate (Ballons, intial_Position, Quaternion.Euler (0f, 0f, random_Z_Position));
			myobj.transform.parent = ColneParent.transform;
			// Rotating to the absolute tilt swings a balloon between its angle and the mirrored
			// one, e.g. -20 to 20.
			iTween.RotateTo (myobj, iTween.Hash ("z", Mathf.Abs (random_Z_Position), "time", 1f, "Easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

			yield return new WaitForSeconds (0.5f);
			// Each run starts the next before ending, so spawning repeats while isPlaying stays
			// true.
			StartCoroutine ("createBallons");
		}
	}
}
