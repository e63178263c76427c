using UnityEngine;

/// <summary>
/// Start button: hides its parent panel, and turns on the objects in arr only when sound is on.
/// </summary>
public class CPlay : MonoBehaviour {

	public GameObject[] arr;
	public LayerMask lay;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(!CCAppController.backScreen && Utility.isClicked_2Dlayer(GetComponent<Collider2D>(), lay))
		{
			if(CCAppController.volume)
			{
				for(int i = 0; i < arr.Length; i++)
				{
					arr[i].SetActive(true);
				}
			}
			gameObject.transform.parent.gameObject.SetActive(false);
		}
	}
}
