using UnityEngine;

/// <summary>
/// Loads the saved fill-circles high score when the scene starts.
/// </summary>
public class FGamePlayCount : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(!PlayerPrefs.HasKey("FHighScore"))
		{
			// The first run writes a zero so the key exists for later reads.
			PlayerPrefs.SetInt("FHighScore",0);
			CCAppController.Fhighscore = 0;
		}
		else
		{
			CCAppController.Fhighscore = PlayerPrefs.GetInt("FHighScore");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
