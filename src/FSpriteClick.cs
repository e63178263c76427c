/*
 * Handles a tap on one grid sprite: it plays its sound when volume is on, counts the game and adds
 * 10 to Fscore only when isOdd is set. It shows its first child and after half a second asks the
 * spawner to rebuild the grid. The static isClicked is shared by all sprites, so only the first
 * tap counts until CallDestroy clears it.
 */
using UnityEngine;

public class FSpriteClick : MonoBehaviour {
	static public bool isClicked = false;
	private GameObject spawner;
	public bool isOdd;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!CCAppController.backScreen) {
			if((Utility.isClicked_2D (GetComponent<Collider2D> ()))&& (!isClicked)) {
				if(CCAppController.volume) {
					GetComponent<AudioSource>().Play();
				}
				CCAppController.FnoOfGames++;
				isClicked = true;
				if(isOdd) {
					CCAppController.Fscore = CCAppController.Fscore + 10;
	               	transform.GetChild(0).gameObject.SetActive (true);
					Invoke("CallDestroy",0.5f);
				}else{
					transform.GetChild(0).gameObject.SetActive (true);
					Invoke("CallDestroy",0.5f);
				}
			}
		}
	}

	void CallDestroy(){
		isClicked = false;
		// The spawner is found by the name "spawner" on each call, so the FSpawner must be on an
		// object with that exact name.
		spawner = GameObject.Find ("spawner");
		spawner.GetComponent<FSpawner> ().DestroyGameObjects();
		
	}

}
