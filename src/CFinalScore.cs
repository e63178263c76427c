/*
 * Draws the bucket game's current score as an on-screen GUI label. The text is rebuilt every frame
 * from CCAppController.Cscore, and the font is sized once on Awake through
 * CCAppController.getMWidth.
 */
using UnityEngine;

public class CFinalScore : MonoBehaviour {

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
        _bubbleTxt = string.Empty + CCAppController.Cscore;
	}

	void OnGUI()
	{
		GUI.Label(new Rect(CCAppController.getMWidth(ScorePos.x), CCAppController.getMHeight(ScorePos.y), 0, 0), _bubbleTxt, bubbleStyle);

	}
	/// <summary>
	/// Update overwrites this text on the next frame.
	/// </summary>
	public static void SetText(string bubbleTxt)
	{
		_bubbleTxt = bubbleTxt;
	}
}
