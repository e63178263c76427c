/*
 * Handles per-scene setup and the back key. It keeps the screen awake, forces the main camera to a
 * 9:16 aspect, and in the scene marked current == 1 resets the shared CCAppController state. While
 * no ad and no game over is showing, Escape opens the pause object in other scenes, freezing
 * Time.timeScale and setting backScreen. In the current == 1 scene it instead loads scene index 1.
 */
using UnityEngine;

public class MultiRes : MonoBehaviour {
	public int current;
	public GameObject off;
	
	// Use this for initialization
	void Awake () {		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (current == 1) {
			CCAppController.gameOver = false;
			CCAppController.Bscore   = 0;
			CCAppController.Cscore   = 0;
			CCAppController.Fscore   = 0;
			CCAppController.Escore   = 0;
			CCAppController.Bend     = -6.0f;
			CCAppController.Btilting = true;
			CCAppController.Bletstart= false;
			CCAppController.Bchalbhai= false;
			CCAppController.Ctimeover= false;
			CCAppController.Cbombing = false;
			CCAppController.Dscore   = 0;
			CCAppController.Dmissed  = 0;
			CCAppController.Dgameover= false;
			CCAppController.Dfruitdestroy= true;
			CCAppController.Ejellylength=0;
			CCAppController.Etimeover   =false;
			CCAppController.FnoOfGames  = 0;
			CCAppController.Ftimeover   =false;
			CCAppController.scene = 3;
			CCAppController.animAt = 0;
            CCAppController.backScreen = false;
		}
		// 0.5625 is 9 / 16, the ratio of the 720 by 1280 design size used by the getM helpers.
		Camera.main.aspect = 0.5625f;
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(!CCAppController.chartBoostShow && !CCAppController.gameOver) {
	   		// GetKey is true on every frame the key is held. Setting backScreen makes the tap
	   		// handlers ignore input, and ToPlay later restores timeScale and clears backScreen.
	   		if(Input.GetKey(KeyCode.Escape))
	   		{	
				if (current != 1) {
					off.SetActive(true);
					Time.timeScale = 0.0f;
					CCAppController.backScreen = true;
				} else {
					CCAppController.chartBoostMainMenu = true;
					Application.LoadLevel(1);
				}
			}
		}
	}
}
