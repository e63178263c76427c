/*
 * Scene controller that hands off to the mini-games. Start clears the shared score, timer and bomb
 * state, registers itself in DProjectManager, and publishes targetScore and loadSceneName for the
 * games to read. The public methods hide replayDialogue, miniGameOptions and adsMiniGameOption and
 * switch on one game or panel. VideoWatched and SceneSelection leave the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MiniGame : MonoBehaviour {

    public GameObject BucketMiniGame, TapOddMiniGame,JumpingCloudMiniGame,JumpingCloudButtons,BallonsMiniGame,MatchingMiniGame,replayDialogue, miniGameOptions, adsMiniGameOption;
    public int targetScore = 100; 
    public string loadSceneName;

    // Use this for initialization
    void Start ()
    {
        
        FSpriteClick.isClicked = false;
        CCAppController.Fscore = 0;
        CCAppController.Ftimeover = false;
        CCAppController.Cscore = 0;
        CCAppController.Ctimeover = false;
        CCAppController.Cbombing = false;
        CCAppController.gameOver = false;
        DProjectManager.miniGame = this;
        // Games that fail or hit a bomb set isReplay before reloading, so the reload opens the
        // replay dialogue. The flag is cleared first, so a later plain reload shows no dialogue.
        if(DProjectManager.isReplay)
        {
            DProjectManager.isReplay = false;
            Replay();
        }
        // A game activated later from this scene reads its target score and next scene from these
        // inspector values.
        DProjectManager.requiredScore = targetScore;
        DProjectManager.loadSceneName = loadSceneName;
      
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void BucketGame()
    {
        replayDialogue.SetActive(false);
        miniGameOptions.SetActive(false);
        adsMiniGameOption.SetActive(false);
        BucketMiniGame.SetActive(true);
    }
    public void TapOddGame()
    {
        replayDialogue.SetActive(false);
        miniGameOptions.SetActive(false);
        adsMiniGameOption.SetActive(false);
        TapOddMiniGame.SetActive(true);
    }
    /// <summary>
    /// The jumping game also needs its separate button panel turned on.
    /// </summary>
    public void JumpingGame()
    {
        replayDialogue.SetActive(false);
        miniGameOptions.SetActive(false);
        adsMiniGameOption.SetActive(false);
        JumpingCloudButtons.SetActive(true);
        JumpingCloudMiniGame.SetActive(true);
    }
    public void BallonsGame()
    {
        replayDialogue.SetActive(false);
        miniGameOptions.SetActive(false);
        adsMiniGameOption.SetActive(false);
        BallonsMiniGame.SetActive(true);
    }
    public void MatchingGame()
    {
        replayDialogue.SetActive(false);
        miniGameOptions.SetActive(false);
        adsMiniGameOption.SetActive(false);
        MatchingMiniGame.SetActive(true);
    }

    public void Replay()
    {
        replayDialogue.SetActive(true);
        miniGameOptions.SetActive(false);
        adsMiniGameOption.SetActive(false);
    }

    public void MiniGamesOption()
    {
        replayDialogue.SetActive(false);
        miniGameOptions.SetActive(true);
        adsMiniGameOption.SetActive(false);
    }

    public void WatchVideoCaller()
    {
        // GameObject.Find only returns active objects, so an inactive or missing caller shows nothing.
        if (GameObject.Find("RewardedVideoCaller") != null)
        {
            GameObject.Find("RewardedVideoCaller").GetComponent<WatchVideo>().SendMessage("ShowRewardedAd");
        }
    }

    /// <summary>
    /// Loads the scene named in loadSceneName, the same target a passed game loads.
    /// </summary>
    public void VideoWatched()
    {
       SceneManager.LoadScene(DProjectManager.loadSceneName);
       Debug.LogError("VideoWatched");
    }
    public void SceneSelection()
    {
        Application.LoadLevel(3);
    }


}
