/*
 * Switches the play, gameplay, game-over and game-complete panels of a mini-game scene and
 * performs the scene change that follows. Awake sets _instance so GameHandler and TextController
 * can reach it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PanelController : MonoBehaviour {

    public GameObject play, gameOver, gameComplete,gamePlay;
    public static PanelController _instance;
    // Use this for initialization
    void Awake()
    {
        _instance = this;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
   /// <summary>
   /// Each panel field is checked before use, so any of them may be left unassigned.
   /// </summary>
   public void Play()
    {
        if (play)
        {
            play.SetActive(false);
        }
        if (gamePlay)
        {
            gamePlay.SetActive(true);
        }
    }
    public void GameOver()
    {
        if (gamePlay)
        {
            gamePlay.SetActive(false);
        }
        if (gameOver)
        {
            gameOver.SetActive(true);
        }

        // After 0.5 s the current scene is reloaded.
        Invoke("Restart", 0.5f);
    }
    public void GameComplete()
    {
        if (gamePlay)
        {
            gamePlay.SetActive(false);
        }
        if (gameComplete)
        {
            gameComplete.SetActive(true);
        }
        // Done loads DProjectManager.loadSceneName, the next scene set by MiniGame.Start.
        Invoke("Done", 0.5f);
    }
    void Done()
    {
        SceneManager.LoadScene(DProjectManager.loadSceneName);
    }
   public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(1);
    }
}
