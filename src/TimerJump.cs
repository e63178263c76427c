/*
 * Runs the jump round's countdown, ending when CollsionScore.Score reaches RequiredScore or time
 * truncates to zero. A win shows the panel and final score, destroys CharacterOff and
 * ButtonTapOff, and loads DProjectManager.loadSceneName. A loss sets isReplay and reloads the
 * level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class TimerJump : MonoBehaviour {
	
	public float time=60;
	public Text TimerText;
	bool gameOver;
	public int RequiredScore=100;
	public GameObject GameOverPanel,CharacterOff,ButtonTapOff;
	public Text FinalScore;
	// Use this for initialization
	void Start ()
	{
		gameOver = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// There is no early return here, so the time check below can also run in this frame.
		if(CollsionScore.Score>=RequiredScore)
		{			
			gameOver=false;		
			GameOver();
			print ("Cleared Sucesfullyy");
		}
		if(gameOver)
		{
			time-=Time.deltaTime;
			
			if((int)time>=10)
			{
				TimerText.text=":"+((int)time).ToString()+" sec"; 
			}
			else
			{
				// Below ten a zero is padded, e.g. 7.4 shows ":07 sec".
				TimerText.text=":0"+((int)time).ToString()+" sec"; 
				
			}
		}
		// After CollsionScore.GameEnd sets time to 0, the next frame gives e.g. -0.016, which
		// truncates to 0 and ends the round.
		if((int)time==0)
		{
			gameOver=false;
			GameOver();
		}
	}

	void GameOver()
	{
		if (CollsionScore.Score >= RequiredScore) {
			GameOverPanel.SetActive (true);
			FinalScore.text=(CollsionScore.Score) + string.Empty;
			Destroy (CharacterOff);
			Destroy (ButtonTapOff);
			SceneManager.LoadScene (DProjectManager.loadSceneName);
		} else {
			DProjectManager.isReplay = true;
			Application.LoadLevel (Application.loadedLevel);
		}
	}

}
