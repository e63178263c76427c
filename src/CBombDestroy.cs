using UnityEngine;

/// <summary>
/// Called by name; it ends the round at once by setting the timer to zero.
/// </summary>
public class CBombDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Dest()
	{
        // The timer object has to be named "Timmer" exactly, or Find returns null.
        GameObject t = GameObject.Find("Timmer");
        t.GetComponent<CTimer>().timer = 0.0f;
        CCAppController.Ctimeover = true;
        Destroy(gameObject);
    }
}
