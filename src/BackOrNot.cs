using UnityEngine;

/// <summary>
/// Back button: leaves for build scene 2 and turns off the back-screen flag.
/// </summary>
public class BackOrNot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Utility.isClicked_2D(GetComponent<Collider2D>()))
		{
			CCAppController.backScreen = false;
			// Time is unpaused only when sound is on.
			if(CCAppController.volume)
			{
				Time.timeScale = 1.0f;
			}
			Application.LoadLevel(2);
		}
	}
}
