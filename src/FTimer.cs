/*
 * Counts down the F round and draws the remaining seconds with IMGUI. The round ends when the
 * timer reaches zero or when Fscore reaches DProjectManager.requiredScore. Either way it sets
 * CCAppController.Ftimeover, which FSpawner watches, shows the time-over object and deactivates
 * this object, stopping its own updates.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FTimer : MonoBehaviour {
	public GameObject timeOver;
	public float timer;
	public GUIStyle testFont;
	string secondss;
	public static string totalTime;
	public Vector2 timerPosition;
	bool GameEnd;
	// Use this for initialization
	void Start () {
		GameEnd = false;
	}


	public void Load(){
		SceneManager.LoadScene (DProjectManager.loadSceneName);
	}

	// Update is called once per frame
	void Update () {
		if(CCAppController.Fscore >= DProjectManager.requiredScore){
			GameEnd = true;
			CCAppController.Ftimeover = true;
			timeOver.SetActive(true);
			gameObject.SetActive(false);
			print("Score");
		}
	}
	void FixedUpdate(){
		if(!GameEnd){
		// Inside FixedUpdate, Time.deltaTime gives the fixed timestep, so the countdown follows
		// game time and stops while Time.timeScale is 0.
		timer -= Time.deltaTime;
			
		}
		if(timer <= 0){
			GameEnd = true;
			CCAppController.Ftimeover = true;
			timeOver.SetActive(true);
			gameObject.SetActive(false);
		}
		
		// The cast truncates and one digit is padded: 7.9 shows "07", 12.3 shows "12".
		int seconds = (int)timer;
		secondss = seconds.ToString();
		if(secondss.Length==1)
			secondss = "0" + secondss;
	}
	void OnGUI(){
		// Font size and label position use 720 by 1280 design units, scaled to the screen.
		testFont.fontSize = (int)CCAppController.getMWidth(65f);
		totalTime = secondss;
		GUI.Label(new Rect(CCAppController.getMWidth(timerPosition.x), CCAppController.getMHeight(timerPosition.y) , 0, 0), totalTime, testFont);

	}
}
