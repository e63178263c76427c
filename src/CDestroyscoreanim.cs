using UnityEngine;

/// <summary>
/// Removes the score popup once it has played.
/// </summary>
public class CDestroyscoreanim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Called by name.
	/// </summary>
	void Destroy()
	{
		Destroy(gameObject);
	} 
}
