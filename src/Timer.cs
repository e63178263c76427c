/*
 * Runs the balloon round's countdown. Update subtracts frame time and shows whole seconds. It
 * calls GameOver on reaching RequiredScore or when time truncates to zero. A win loads
 * DProjectManager.loadSceneName, and a loss flags a replay and reloads the level. Balloons add
 * points through the static _score, which also keeps a PlayerPrefs high score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Timer : MonoBehaviour {
	public
	float time=60;
	public Text TimerText;
	public Text ScoreText;
	bool gameOver;
	public static int scoreCal=0;
	public int RequiredScore=100;
	public static Timer _score;
	public GameObject GameOverPanel;
	public GameObject BallonsOff;
	public Text FinalScore;


	// Use this for initialization
	void Start ()
	{
		scoreCal = 0;
		// Balloons reach Score through this static, so Start must run before the first pop.
		_score = this;
		// True while the clock runs. It is cleared before each GameOver call.
		gameOver = true;

    }

	// Update is called once per frame
	void Update ()
	{
		if(scoreCal>=RequiredScore)
		{
			time=0;
			gameOver=false;		
			GameOver();		
			// The win ends this frame, so the time check below doesn't call GameOver again.
			return;
		}
		if(gameOver)
		{
			time-=Time.deltaTime;

			if((int)time>=10)
			{
				TimerText.text="Time: "+((int)time).ToString()+" sec"; 
			}
			else
			{
				// Below ten a zero is padded, e.g. time 7.6 shows "Time: 07 sec".
				TimerText.text="Time: 0"+((int)time).ToString()+" sec"; 

			}
		}
		// The cast truncates toward zero, so this fires once time drops below 1, e.g. 0.7 becomes
		// 0.
		if((int)time==0)
		{
			gameOver=false;
			GameOver();
		}
	}

	void GameOver()
	{
		if(scoreCal>=RequiredScore)
		{
			GameOverPanel.SetActive (true);
			FinalScore.text=(scoreCal) + string.Empty;
			Destroy (BallonsOff);
			print ("Enede Sucfully, load scene");
			SceneManager.LoadScene (DProjectManager.loadSceneName);
		}
		else
		{
			DProjectManager.isReplay=true;
			Application.LoadLevel(Application.loadedLevel);

		}
	}

	public void Score(int score)
	{
		scoreCal += score;
		ScoreText.text = "Score: " + scoreCal.ToString();
		// GetInt returns 0 for a missing key, so the first positive score is stored.
		if (scoreCal > PlayerPrefs.GetInt ("BallonsHighScore")) {
			PlayerPrefs.SetInt ("BallonsHighScore", scoreCal);
		}
	}

}
