using UnityEngine;

public class ActiveThisInScene : MonoBehaviour {
	public GameObject TopGames;
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Checked every frame: TopGames stays hidden in any scene past index 1.
	    if(Application.loadedLevel > 1) {
			TopGames.SetActive(false);
		}
	}
}
