using UnityEngine;

/// <summary>
/// Loads the saved pop-up high score when the scene starts.
/// </summary>
public class CGamePlayCount : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(!PlayerPrefs.HasKey("CHighScore"))
		{
			// The first run writes a zero so the key exists for later reads.
			PlayerPrefs.SetInt("CHighScore",0);
			CCAppController.Chighscore = 0;
		}
		else
		{
			CCAppController.Chighscore = PlayerPrefs.GetInt("CHighScore");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
