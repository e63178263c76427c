/*
 * Shows the saved best score of the F game as a GUI label. On Start it decides from
 * CCAppController.Fscore what follows the round.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class FFinalHighScore : MonoBehaviour
{

    public GUIStyle bubbleStyle;
    public int fontSize;
    public Vector2 ScorePos;

    private Vector3 rectPosition;
    private static string _bubbleTxt;

    // Use this for initialization
    void Awake()
    {
        rectPosition = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        bubbleStyle.fontSize = Mathf.FloorToInt(CCAppController.getMWidth(fontSize));
    }

    // Use this for initialization
    void Start()
    {
        // Meeting DProjectManager.requiredScore loads loadSceneName after 0.5 s. Falling short
        // sets isReplay and reloads this scene, where MiniGame.Start resets Fscore and opens the
        // replay dialogue.
        if (CCAppController.Fscore >= DProjectManager.requiredScore)
        {
            Invoke("Load", 0.5f);
        }
        else
        {
            DProjectManager.isReplay = true;
            Application.LoadLevel(Application.loadedLevel);
        }
    }
    public void Load()
    {
        SceneManager.LoadScene(DProjectManager.loadSceneName);
    }
    void Update()
    {
        _bubbleTxt = string.Empty + CCAppController.Fhighscore;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(CCAppController.getMWidth(ScorePos.x), CCAppController.getMHeight(ScorePos.y), 0, 0), _bubbleTxt, bubbleStyle);

    }
    public static void SetText(string bubbleTxt)
    {
        _bubbleTxt = bubbleTxt;
    }
}
