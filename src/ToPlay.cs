using UnityEngine;

public class ToPlay : MonoBehaviour {
	public GameObject parent;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(Utility.isClicked_2D (GetComponent<Collider2D> ()))
		{
			if(CCAppController.volume) {
				CCAppController.backScreen = false;
			}
			// Resumes from the pause that MultiRes set and closes the pause panel.
			Time.timeScale = 1.0f;
			parent.SetActive(false);
		}
	}
}
