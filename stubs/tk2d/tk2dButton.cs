// Stand-in for tk2dButton (2D Toolkit's button): while enabled, a press over its object's collider
// sends messageName to targetObject with itemNumber.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = string.Empty;
	public int itemNumber;

	void Update()
	{
		if (!Input.GetMouseButtonDown(0) || targetObject == null || Camera.main == null) {
			return;
		}
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		BoxCollider box = GetComponent<BoxCollider>();
		BoxCollider2D flat = GetComponent<BoxCollider2D>();
		if ((box != null && box.enabled && box.Contains(point)) || (flat != null && flat.enabled && flat.OverlapPoint(point))) {
			targetObject.SendMessage(messageName, itemNumber);
		}
	}
}
