/*
 * Ends a bucket round. On Start it marks the game over, keeps the larger of score and high score,
 * saves it under CHighScore, and then either moves on or restarts. Tapping the collider within the
 * given layer loads scene 2, unless the back screen or the ad flag is up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CRestart : MonoBehaviour
{

    public LayerMask layer;
    // Use this for initialization
    void Start()
    {
        CCAppController.gameOver = true;
        if (CCAppController.Cscore > CCAppController.Chighscore)
        {
            CCAppController.Chighscore = CCAppController.Cscore;
        }
        PlayerPrefs.SetInt("CHighScore", CCAppController.Chighscore);
        PlayerPrefs.Save();
        ScoreCheck();
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!CCAppController.backScreen && !CCAppController.chartBoostShow && Utility.isClicked_2Dlayer(GetComponent<Collider2D>(), layer))
        {
            CCAppController.gameOver = false;

            Application.LoadLevel(2);
        }
    }

    /// <summary>
    /// Reaching DProjectManager.requiredScore loads loadSceneName after 0.5 s. Otherwise the shared
    /// state is cleared and the scene reloads with isReplay set, so the replay dialogue shows.
    /// </summary>
    public void ScoreCheck()
    {
        if (CCAppController.Cscore >= DProjectManager.requiredScore)
        {
            Invoke("Load", 0.5f);
        }
        else
        {
            DProjectManager.isReplay = true;
            CCAppController.Cscore = 0;
            CCAppController.Ctimeover = false;
            CCAppController.Cbombing = false;
            CCAppController.gameOver = false;
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public void Load()
    {
        SceneManager.LoadScene(DProjectManager.loadSceneName);
    }
}
