/*
 * Builds grids of one repeated sprite with a single different sprite in a random cell. Awake
 * gathers ten prefab pairs and spawns a 2x2 grid from a random pair, with index 0 repeated and
 * index 1 placed once. Each tap makes FSpriteClick call DestroyGameObjects, which clears the grid
 * and, while time remains, spawns a new one and grows the size for later rounds. The static inrow
 * and ic counters survive scene loads, so Update resets them once FTimer sets Ftimeover.
 */
using UnityEngine;
using System.Collections;

public class FSpawner : MonoBehaviour {
	public Vector3 position;
	private float offset = CCAppController.getMWidth (10f);
	private float spriteWidth = CCAppController.getMWidth(84.5f);
	private float spriteHeight = CCAppController.getMHeight(102.5f);

	private int noOfRows = 2;
	private int noOfColumns = 2;

	/// <summary>
	/// Sixteen slots fit the largest grid, since rows and columns both stop growing at 4.
	/// </summary>
	private GameObject[] spritez = new GameObject[16]; 

	float screenCenterX = Screen.width/2;
	float screenCenterY = Screen.height/2;

	public GameObject[] character1;
	public GameObject[] character2;
	public GameObject[] character3;
	public GameObject[] character4;
	public GameObject[] character5;
	public GameObject[] character6;
	public GameObject[] character7;
	public GameObject[] character8;
	public GameObject[] character9;
	public GameObject[] character10;
	private GameObject[] character = new GameObject[2];
	public ArrayList charList = new ArrayList ();
	static int inrow = 1;
	static bool ic = false;

	// Use this for initialization
	void Start () {
	}
	void Awake(){
		position = new Vector3(0,0,0);
		CCAppController.Ftimeover = false;
		charList.Add (character1);
		charList.Add (character2);
		charList.Add (character3);
		charList.Add (character4);
		charList.Add (character5);
		charList.Add (character6);
		charList.Add (character7);
		charList.Add (character8);
		charList.Add (character9);
		charList.Add (character10);

		SpawnGameObjects ();
	}
	private void SpawnGameObjects(){
		int charnum = Random.Range (0,10);

		character = (GameObject[])charList[charnum];
		
		// Sprites sit 2 * spriteWidth apart around the screen center: with 3 columns, center 360
		// and width 84.5, x runs 191, 360, 529.
		float startXPos = screenCenterX - (noOfColumns - 1) * spriteWidth;
		float startYPos = screenCenterY + (noOfRows - 1) * spriteHeight;
		
		int cell = 0;
		// The odd cell is counted in row-major order, the same way cell counts them.
		int num = Random.Range (0, noOfRows*noOfColumns);
		
		for(int i=0; i < noOfRows; i++)
		{
			for(int j=0; j < noOfColumns; j++)
			{
				// A z of 10 places the sprites 10 units in front of the camera when converting
				// from screen to world space.
				position = Camera.main.ScreenToWorldPoint( new Vector3(startXPos, startYPos, 10) );
				if(num==cell){
					spritez[cell] = Instantiate (character[1], position, Quaternion.identity);
				} else {
					spritez[cell] = Instantiate (character[0], position, Quaternion.identity);
				}
				
				startXPos += spriteWidth * 2;
				
				cell++;
			}		
			
			// Screen y grows upward, so each new row moves down by two sprite heights.
			startYPos -= spriteHeight * 2;
			
			startXPos = screenCenterX - (noOfColumns - 1) * spriteWidth;
		}
	}
	public void DestroyGameObjects(){
		for(int i=0;i<spritez.Length;i++){
			GameObject ge = spritez[i];
			if(ge!=null){
				Destroy(ge);
			}
		}
		// Once time is over the grid is only cleared, so Update's calls on every later frame spawn
		// nothing.
		if (!CCAppController.Ftimeover) {
			SpawnGameObjects ();
			increaseSprites ();
		}
	}

	/// <summary>
	/// Growth applies to the next spawn: inrow starts at 1, so the first call adds a row (3x2); the
	/// third call adds a column (3x3), and so on, with each added every second call.
	/// </summary>
	private void increaseSprites(){
		inrow++;
		if (inrow == 2) {
			inrow = 0;
			if (ic) {
				if (noOfColumns < 4) {
					noOfColumns++;
				}
				ic = false;
			} else {
				if (noOfRows < 4) {
					noOfRows++;
				}
				ic = true;
			}
		}
	}

	
	// Update is called once per frame
	void Update () {
		// Resets the shared growth counters so the next round starts again from inrow 1 and a
		// row-first step.
		if (CCAppController.Ftimeover) {
			inrow = 1;
			ic = false;
			DestroyGameObjects ();
		}
	}
}
