/*
 * Holds game-wide state in static fields that scripts in every scene read and write. These cover
 * scores and high scores for each letter-prefixed mini-game and per-frame flags such as gameOver,
 * backScreen, chartBoostShow and volume. Statics keep their values across scene loads, so MultiRes
 * resets many of them in the scene marked current == 1. The static helpers convert between a 720
 * by 1280 design layout and real screen pixels, so sizes given for that reference scale with the
 * screen.
 */
using UnityEngine;

public class CCAppController : MonoBehaviour {
    static public int Score;
    static public bool Gtimeover;
    static public int Ghighscore;
    static public int Gscore;
    static public int Hhighscore;
    static public bool gameOver;
	static public bool music = true;
	static public bool volume = true;
	static public int alreadyRated;
    static public int scene = 3;
	static public int animAt = 0;
    
    static public int CardChk;
    
    static public GameObject Obj1App;
    
    // first selected object 
    static public GameObject Obj2App;
    
    // second selected object 
    static public Animator Obj1AppAnim;
    
    // Animator of first selected object 
    static public Animator Obj2AppAnim;
    
    // Animator of second selected object 
    
    static public int CardCount;
    static public int wait;
    
    static public bool IsMusick = true;

    static public bool Aletstart;
    static public int Ascore;
    static public int Ahighscore;
    static public float Aend = -6.0f;
    static public bool Achalbhai;
    static public bool Atilting = true;

    static public bool Bletstart;
    static public int Bscore;
    static public int Bhighscore;
    static public float Bend =-6.0f;
    static public bool Bchalbhai;
    static public bool Btilting = true;

    static public int Cscore;
    static public int Chighscore;
    static public bool Ctimeover;
    static public bool Cbombing;

    static public int Dscore;
    static public int Dhighscore;
    static public int Dmissed;
    static public bool Dgameover;
    static public bool Dfruitdestroy = true;

    static public int Escore;
    static public int Ehighscore;
    static public int Ejellylength;
    static public bool Etimeover;

    static public int FnoOfGames;
    static public int Fscore;
    static public int Fhighscore;
    static public bool Ftimeover;
	static public bool backScreen;
	static public bool chartBoostShow;
	static public bool chartBoostMainMenu;

	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
	}

	/// <summary>
	/// The *100 and /100 cancel, so the result is pWidth / 720 * Screen.width; on a 1080-wide
	/// screen, 84.5 becomes 84.5 / 720 * 1080 = 126.75 pixels.
	/// </summary>
	public static float getMWidth(float pWidth) {
		float temp = pWidth*100/720f;
		return (temp/100)*Screen.width;
	}
	/// <summary>
	/// Same mapping for heights against 1280; on a 1920-tall screen, 102.5 becomes 153.75 pixels.
	/// </summary>
	public static float getMHeight(float pHeight) {
		float temp = pHeight*100/1280f;
		return (temp/100)*Screen.height;
	}

	/// <summary>
	/// Inverse of getMWidth, from screen pixels back to design units; 540 on a 1080-wide screen
	/// gives 360.
	/// </summary>
	public static float getRWidth(float pWidth) {
		float temp = pWidth*100/Screen.width;
		return (temp/100)*720f;
	}
	/// <summary>
	/// Inverse of getMHeight, scaling screen pixels back to the 1280 design height.
	/// </summary>
	public static float getRHeight(float pHeight) {
		float temp = pHeight*100/Screen.height;
		return (temp/100)*1280f;
	}
}
