using UnityEngine;
using UnityEngine.SceneManagement;

public class ReplyGame : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Utility.getTouched_Phase2D(0) == TouchPhase.Began && Utility.isClicked_2D(GetComponent<BoxCollider2D>())) 
		{ 
			// Reloads the active scene by name, restarting the game.
			SceneManager.LoadScene (SceneManager.GetActiveScene().name);
		}
	}
}
