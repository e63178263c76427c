/*
 * Draws the running bucket score as "Score : " plus CCAppController.Cscore in a GUI label
 * refreshed every frame, with the font sized through getMWidth on Awake.
 */
using UnityEngine;

public class CHighScore : MonoBehaviour {

	public GUIStyle bubbleStyle;
	public int fontSize;
	public Vector2 ScorePos;

	private Vector3 rectPosition;
	private static string _bubbleTxt;

    // Use this for initialization
    void Awake () {
		rectPosition = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		bubbleStyle.fontSize =Mathf.FloorToInt(CCAppController.getMWidth(fontSize)); 
		
	}

	void Start () {

		
	}
	void Update () 
	{	
		_bubbleTxt = "Score : " + CCAppController.Cscore;
    }

	void OnGUI()
	{
		GUI.Label(new Rect(CCAppController.getMWidth(ScorePos.x), CCAppController.getMHeight(ScorePos.y), 0, 0), _bubbleTxt, bubbleStyle);

	}
	/// <summary>
	/// The static text is shared by every instance and is replaced on the next Update.
	/// </summary>
	public static void SetText(string bubbleTxt)
	{
		_bubbleTxt = bubbleTxt;
	}
}
