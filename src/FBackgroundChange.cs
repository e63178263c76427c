using UnityEngine;

/// <summary>
/// Picks a random background when the scene starts.
/// </summary>
public class FBackgroundChange : MonoBehaviour 
{
	private SpriteRenderer spritetochange;
	public Sprite[] backgrounds;

	// Use this for initialization
	void Awake () 
	{
		spritetochange =  gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Use this for initialization
	void Start () 
	{
		// The upper bound is exclusive, so only backgrounds 0 and 1 are ever used.
		spritetochange.sprite = backgrounds[Random.Range(0,2)];
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}	
}
