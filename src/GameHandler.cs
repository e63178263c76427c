/*
 * Runs a card-matching board built from UI selectables. Start shuffles objectArray into the slots
 * in objectPosition. Each press calls CheckMatch, which pairs the previously selected card with
 * the current one by GameObject name. A match raises score, locks all cards and removes both after
 * a second; a mismatch locks them and turns both back after a second. ResetBuffers then unlocks
 * the board and clears the selection 1.2 s after each pair, and the eleventh match hands over to
 * PanelController.GameComplete.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;
public class GameHandler : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so it points at the most recently woken board; TextController
    /// reads score through it.
    /// </summary>
    public static GameHandler _instance;
    public EventSystem mySystem;
    public List<Selectable> selectables;
    /// <summary>
    /// lastSelectedObject holds the first card of a pair and currentobject the second. Both stay
    /// set until ResetBuffers clears them.
    /// </summary>
    GameObject lastSelectedObject;

    GameObject currentobject;

    public GameObject[] objectArray;
    public int[] objectInt;

    public int score = 0;
    public Text scoreText;
    public Vector2[] objectPosition;
    
    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {

        Shuffle(objectArray); // shuffle the array 
        selectables = Selectable.allSelectables;
    }
    private void OnEnable()
    {

        lastSelectedObject = null;
        currentobject = null;

    }
    public void CheckMatch()
    {

        // On the first press of a pair this stores the card and hides its first child. The stored
        // card equals the current selection, so the comparison below is skipped until a second,
        // different card is pressed.
        if (lastSelectedObject == null)
        {
            lastSelectedObject = mySystem.currentSelectedGameObject;
            lastSelectedObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        Debug.Log("Select & Checking Match..");
        // One AudioSource on this object plays every card sound; it is added on the first press.
        AudioSource myAudio = GetComponent<AudioSource>() ? GetComponent<AudioSource>() : gameObject.AddComponent<AudioSource>();
        myAudio.PlayOneShot(Resources.Load("click") as AudioClip);
        if (mySystem.currentSelectedGameObject != lastSelectedObject)
        {
            currentobject = mySystem.currentSelectedGameObject;
            Debug.Log("Last Selected : " + lastSelectedObject);
            Debug.Log("Current Selected : " + mySystem.currentSelectedGameObject);
            // Two cards form a pair when their GameObject names are equal.
            if (currentobject.name == lastSelectedObject.name)
            {
                currentobject = mySystem.currentSelectedGameObject;
                currentobject.transform.GetChild(0).gameObject.SetActive(false);
                // The text is written after the increment, so it shows the pairs matched so far.
                score++;
                scoreText.GetComponent<Text>().text = score.ToString();
                myAudio.PlayOneShot(Resources.Load("acheivement") as AudioClip);
                // At 11 matched pairs the board counts as complete, and GameComplete runs 1.4 s
                // later.
                if (score >= 11)
                {
                    StartCoroutine(Waiting(3));
                }

                myAudio.PlayOneShot(Resources.Load("matched") as AudioClip);
                Debug.Log("Image Match !");
                UpdateBoardAfterSuccess();
            }
            else
            {
                currentobject = mySystem.currentSelectedGameObject;
                currentobject.transform.GetChild(0).gameObject.SetActive(false);
                
                myAudio.PlayOneShot(Resources.Load("wrongtap") as AudioClip);
                // ResetBuffers at 1.2 s runs after Waiting(2) turns the cards back at 1 s, so both
                // references are still set when that coroutine uses them.
                Invoke("ResetBuffers", 1.2f);
                StartCoroutine(Waiting(2));
                Debug.Log("Images Not Matching");

            }
        }
        
    }
    /// <summary>
    /// Locking raycasts stops a third card from being pressed while the matched pair is still
    /// shown.
    /// </summary>
    void UpdateBoardAfterSuccess()
    {

        for (int i = 0; i < objectArray.Length; i++)
        {
            objectArray[i].GetComponent<Image>().raycastTarget = false;
        }
        // The 1.2 s reset comes after Waiting(1) finishes at 1 s, so the pair is hidden before the
        // references are cleared.
        Invoke("ResetBuffers", 1.2f);
        StartCoroutine(Waiting(1));

    }
    void ResetBuffers()
    {
        for (int i = 0; i < objectArray.Length; i++)
        {
            objectArray[i].GetComponent<Image>().raycastTarget = true;
        }
        lastSelectedObject = null;
        currentobject = null;
        // Clearing the EventSystem selection keeps currentSelectedGameObject from still pointing
        // at the last card when the next pair starts.
        mySystem.SetSelectedGameObject(null);
        Debug.Log("Name of Last Object is " + lastSelectedObject);
        Debug.Log("Name of currnt Object is " + currentobject);

    }
    /// <summary>
    /// condition picks the outcome. Case 1 hides both matched cards. Case 2 locks the board and
    /// shows each card's first child again. Case 3 waits 1.4 s and reports completion.
    /// </summary>
    IEnumerator Waiting(int condition)
    {
        switch (condition)
        {
            case 1:
                yield return new WaitForSeconds(1f);

                lastSelectedObject.SetActive(false);
                currentobject.SetActive(false);
                Debug.Log("Name of Last Object is " + lastSelectedObject.name);
                Debug.Log("Name of currnt Object is " + currentobject.name);
                StopCoroutine(Waiting(1));
                break;
            case 2:
                for (int i = 0; i < objectArray.Length; i++)
                {
                    objectArray[i].GetComponent<Image>().raycastTarget = false;
                }
                yield return new WaitForSeconds(1f);
                
                lastSelectedObject.transform.GetChild(0).gameObject.SetActive(true);
                currentobject.transform.GetChild(0).gameObject.SetActive(true);

                StopCoroutine(Waiting(2));
                break;
            case 3:
                yield return new WaitForSeconds(1.4f);
                PanelController._instance.GameComplete();
                break;
        }
    }

    /// <summary>
    /// This is a Fisher–Yates shuffle. The only caller passes objectArray, so the second loop moves
    /// each card to the slot of its new index, and objectPosition needs at least as many entries as
    /// the array.
    /// </summary>
    void Shuffle(GameObject[] a)
    {
        
        for (int i = a.Length - 1; i > 0; i--)
        {
            // The upper bound of Range(int,int) is exclusive, so r runs from 0 to i and a card may
            // keep its own slot, as a uniform shuffle needs.
            int r = UnityEngine.Random.Range(0, i + 1);
            GameObject tmp = a[i];
            a[i] = a[r];
            a[r] = tmp;
        }
        for (int i = 0; i < a.Length; i++)
        {
           
            objectArray[i].transform.localPosition =  objectPosition[i];
            Debug.Log(a[i]);
        }
    }


}
