using UnityEngine;

/// <summary>
/// Forces a 9:16 camera aspect (0.5625) and shakes the view while a bomb is active.
/// </summary>
public class CmultiRez : MonoBehaviour {
	
	Animator anim;
	// Use this for initialization
	void Awake () 
	{
		anim = gameObject.GetComponent<Animator>();

	}
	// Use this for initialization
	void Start () 
	{
		Camera.main.aspect = 0.5625f;		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(CCAppController.Cbombing)
		{
			// The trigger is set every frame while the flag stays on.
			anim.SetTrigger("Jerk");
		}
	}
}
