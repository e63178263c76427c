/*
 * A tap that begins on this object's collider plays a sound and moves Character one lane step, or
 * two with doubeltap. The camera scrolls up with each step. Character cycles through lanes 1, 2,
 * 3, landing 1.4 above child 1, 2 or 3 of a background. Backgrounds is a three-entry ring whose
 * lowest entry is moved to the top every third step. Taps and Character's collider stay off for
 * 0.3 seconds after each tap.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class JumpSingel : MonoBehaviour {

	public GameObject Character;
	bool isTouch = true;
	public GameObject[] Backgrounds;
	float  _one=-2.14f ,_two=-0.41f, _three=1.36f;
	/// <summary>
	/// These statics are reset in Start, so a reloaded scene begins at lane 1 and background 0.
	/// </summary>
	static int current = 1;
	static float camerMoveValue;
	static int bgNumber;
	public bool doubeltap;
	static float factor=12.8f;
	public static bool isDoubleTap;
	void Start ()
	{
		current = 1;
		camerMoveValue = 0;
		bgNumber = 0;
		factor = 12.8f;
		isDoubleTap = false;
	}
	void MoveCamer()
	{
		// Three steps give 4.267 × 3 = 12.801, which passes factor 12.8, so every third step
		// recycles a background and factor becomes 25.6.
		camerMoveValue += 4.267f;

			if(factor<=camerMoveValue)
			{
				factor += 12.8f;
			
				// 38.4 is 3 × 12.8, so the recycled background moves above the other two.
				Backgrounds[bgNumber].transform.position = new Vector3(0, Backgrounds[bgNumber].transform.position.y + 38.4f,-5f);
				// Toggling the object off and on reruns OnEnable on it and its active children,
				// which re-rolls items. The loop then reactivates children hidden by earlier hits.
				Backgrounds[bgNumber].SetActive(false);
				Backgrounds[bgNumber].SetActive(true);
				for(int i=0;Backgrounds[bgNumber].transform.childCount>i;i++)
				{
					Backgrounds[bgNumber].transform.GetChild (i).gameObject.SetActive (true);
				}
				bgNumber++;
				if(bgNumber==3)
				{
					bgNumber=0;
				}

			}
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", 0, "y", camerMoveValue, "z", -10f, "time", 0.5f));

	}
	void MoveCharacter()
	{
		if(current==1)
		{
			// MoveCharacter reads bgNumber before MoveCamer can advance it, so the lane 1 and 2
			// targets are on the current background.
			iTween.MoveTo(Character.gameObject, iTween.Hash("x", _two, "y",Backgrounds[bgNumber].transform.GetChild (2).transform.position.y+1.4f, "time", 0.5f));
			current=2;
		}
		else
		if(current==2)
		{
			iTween.MoveTo(Character.gameObject, iTween.Hash("x", _three, "y", Backgrounds[bgNumber].transform.GetChild (3).transform.position.y+1.4f, "time", 0.5f));
			current=3;
		}
		else
		if(current==3)
		{	
			// From lane 3 the next platform is child 1 of the following background, which wraps
			// from index 2 to 0.
			if(bgNumber==2)
			{
				iTween.MoveTo(Character.gameObject, iTween.Hash("x",_one, "y",Backgrounds[0].transform.GetChild (1).transform.position.y+1.4f, "time", 0.5f));
			}
			else
			{
				iTween.MoveTo(Character.gameObject, iTween.Hash("x",_one, "y",Backgrounds[bgNumber+1].transform.GetChild (1).transform.position.y+1.4f, "time", 0.5f));
			}
				current=1;
		}
		MoveCamer();

	}

	// Update is called once per frame
	void Update ()
	{
			if(Utility.getTouched_Phase2D(0) == TouchPhase.Began && Utility.isClicked_2D(GetComponent<BoxCollider2D>()) && isTouch) 
		{ 
				GetComponent<AudioSource>().Play();
				// isTouch blocks further taps until CharacterCollider runs.
				isTouch = false;
				Character.GetComponent<BoxCollider2D> ().enabled = false;
				if(!doubeltap)
				{
					MoveCharacter ();
				}
				if(doubeltap)
				{
					isDoubleTap=true;
					MoveCharacter ();
					// Two calls advance two lanes and two camera steps in one tap.
					MoveCharacter ();
				}
					Invoke ("CharacterCollider", 0.3f);
		}
	}
	void CharacterCollider()
	{
		isTouch = true;
		Character.GetComponent<BoxCollider2D> ().enabled = true;
	}
}
