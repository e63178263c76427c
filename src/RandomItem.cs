/*
 * Shows a random one of Items 0 to 11 on each enable and names it "bomb" for index 1 (a 1 in 12
 * chance), otherwise "24".
 */
using UnityEngine;

public class RandomItem: MonoBehaviour {

	public Sprite[] Items;
	void OnEnable ()
	{
		int Item = UnityEngine.Random.Range(0, 12);
			gameObject.GetComponent<SpriteRenderer> ().sprite = Items[Item];
		if (Item == 1)
		{
			gameObject.name = "bomb";
		} else {
			gameObject.name = "24";
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
