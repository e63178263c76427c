using UnityEngine;

/// <summary>
/// Frees the parent slot for a new spawn and then hides this object.
/// </summary>
public class CAnimationReset : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// This method has no caller in this script.
	/// </summary>
	void Reset()
	{
		gameObject.GetComponentInParent<CGeneratingObjects>().alreadyGenerate = false;
		gameObject.SetActive(false);
	} 
}
