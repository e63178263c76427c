/*
 * Drives a countdown Text. On enable it counts start down to limit, one step per
 * delayForChangingText, and then calls PanelController.GameOver. When gameOver is set, it instead
 * shows the board's score.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TextController : MonoBehaviour {


    public int start;
    public int limit;
    public float delayForChangingText;
    public Text mytext;
    public bool gameOver;
    private void OnEnable()
    {
        if (gameOver)
        {
            GameOver();
        }
        else
        {
            CallToShowText();
        }
    }
    public void CallToShowText()
    {

        StartCoroutine("WaitForText");
    }
    IEnumerator WaitForText()
    {
        while (start > limit)
        {
            mytext.GetComponent<Text>().text = start.ToString();
            start--;
            yield return new WaitForSeconds(delayForChangingText);
            // The check runs after the wait. With start 3 and limit 0, the text shows 3, 2, 1, and
            // GameOver runs one delay after 1 appears.
            if (start == limit)
            {
                PanelController._instance.GameOver();
            }
        }
    } 

    public void GameOver()
    {
        // The stored score is the number of pairs matched, as the board shows it.
        mytext.GetComponent<Text>().text = GameHandler._instance.score.ToString();
    }
}
