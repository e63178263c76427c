using UnityEngine;

/// <summary>
/// Tap tests for the 2D scenes: a tap is touch 0 beginning over the collider.
/// </summary>
public class Utility {

	/// <summary>
	/// The phase of touch index, or Canceled while no such touch is on the screen.
	/// </summary>
	public static TouchPhase getTouched_Phase2D(int index) {
		if(Input.touchCount > index) {
			return Input.GetTouch(index).phase;
		}
		return TouchPhase.Canceled;
	}

	public static bool isClicked_2D(Collider2D collider) {
		if(collider == null || !collider.enabled || getTouched_Phase2D(0) != TouchPhase.Began) {
			return false;
		}
		return collider.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position));
	}

	/// <summary>
	/// Same as isClicked_2D, for a collider whose object is on one of the layers in layer.
	/// </summary>
	public static bool isClicked_2Dlayer(Collider2D collider, LayerMask layer) {
		if(collider == null || ((1 << collider.gameObject.layer) & layer) == 0) {
			return false;
		}
		return isClicked_2D(collider);
	}
}
