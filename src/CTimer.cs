/*
 * Counts the round time down in FixedUpdate and draws it as a two-digit GUI label. When time
 * reaches zero, or the score reaches the required score, it sets Ctimeover, shows timeOver and
 * disables itself, which stops spawning and tapping elsewhere.
 */
using UnityEngine;

public class CTimer : MonoBehaviour
{

    public GameObject timeOver;
    public float timer;
    public GUIStyle testFont;
    private string secondss;
    public static string totalTime;
    public Vector2 timerPosition;
    private bool GameEnd;


    // Use this for initialization
    void Start()
    {
        GameEnd = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        if (!GameEnd)
        {
            if (CCAppController.Cscore >= DProjectManager.requiredScore)
            {
                timer = 1.0f;
                GameEnd = true;
                CCAppController.Ctimeover = true;
                timeOver.SetActive(true);
                gameObject.SetActive(false);
            }
            timer -= Time.deltaTime;
        }

        if (timer <= 0.0f)
        {
            GameEnd = true;
            CCAppController.Ctimeover = true;
            timeOver.SetActive(true);
            gameObject.SetActive(false);
        }
        // The cast truncates toward zero before padding. 7.8 becomes "07", and a timer just below
        // zero becomes 0 and shows "00".
        int t_second = (int)timer;
        secondss = t_second.ToString();
        if (secondss.Length == 1)
        {
            secondss = "0" + secondss;
        }

    }

    void OnGUI()
    {
        testFont.fontSize = (int)CCAppController.getMWidth(65);
        totalTime = secondss;
        GUI.Label(new Rect(CCAppController.getMWidth(timerPosition.x), CCAppController.getMHeight(timerPosition.y), 0, 0), totalTime, testFont);
    }
}
