/*
 * Ends a round of the F game. On start it sets gameOver and saves the best F score under
 * "FHighScore". A later tap, made while no back or ad screen is up, clears gameOver and loads
 * scene index 2.
 */
using UnityEngine;

public class FRestart : MonoBehaviour {
	void Start() {
		CCAppController.gameOver = true;
		if(CCAppController.Fhighscore < CCAppController.Fscore) {
			CCAppController.Fhighscore = CCAppController.Fscore;
		}
		
		PlayerPrefs.SetInt("FHighScore", CCAppController.Fhighscore);
		PlayerPrefs.Save ();
	}
	
	// Update is called once per frame
	void Update() {
		if(!CCAppController.backScreen && !CCAppController.chartBoostShow) {
			if(Utility.isClicked_2D (GetComponent<Collider2D> ())) {
                CCAppController.gameOver = false;
	
				Application.LoadLevel (2);
			}
		}
	}
}
