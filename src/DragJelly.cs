/*
 * Drags the object with the mouse while keeping the grab point fixed under the cursor. It hides
 * the cursor during the drag and raises the down, move and up events to any subscribers. While the
 * object is held, the jelly effect is replaced by the liquid effect. Both effect components must
 * be present on the object.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class DragJelly : MonoBehaviour
{

	public float count;


	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;

	Vector3 screenPoint;
	Vector3 offset;

	void OnMouseDown()
	{
	      
		// Storing the gap between the object and the cursor's world point stops the object from
		// jumping so its centre sits under the cursor.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 
		                                                                                     Input.mousePosition.y, 
		                                                                                     screenPoint.z));
		Cursor.visible = false;

		if (ActionDownEvent != null)
		{
			ActionDownEvent();
		}

		gameObject.GetComponent<_2dxFX_Jelly>().enabled=false;
		gameObject.GetComponent<_2dxFX_Liquid>().enabled=true;

	}

	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, 
		                                     Input.mousePosition.y, screenPoint.z);
		
		// Adding the stored offset back keeps the object's position relative to the pointer the
		// same as at the moment of the click.
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;

		if (ActionMoveEvent != null)
		{
			ActionMoveEvent();
		}
	}

	void OnMouseUp()
	{
		Cursor.visible = true;

		if (ActionUpEvent != null)
		{
			ActionUpEvent();
		}

		// Releasing reverses the swap made in OnMouseDown, so the jelly effect is back on after
		// every drag.
		gameObject.GetComponent<_2dxFX_Jelly>().enabled=true;
		gameObject.GetComponent<_2dxFX_Liquid>().enabled=false;

	}

}
