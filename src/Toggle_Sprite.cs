/*
 * Flips a SpriteRenderer, or a UI Image when there is no SpriteRenderer, between two sprites in an
 * endless loop. It waits, shows the second sprite, waits again, restores the first and plays the
 * AudioSource if one is attached. The wait can be fixed or chosen at random between minRange and
 * maxRange each time the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class Toggle_Sprite : MonoBehaviour
{
	/// <summary>
	/// At least two sprites are needed. Index 1 is the alternate frame and index 0 is the resting
	/// one.
	/// </summary>
	public Sprite[] spritesToToggle;

	public bool onOffRandomly;

	[Range(0,5)]
	public float onOffAfterTime = 1f;

	public float minRange = 1f;
	public float maxRange = 3f;

	void OnEnable()
	{
		if (onOffRandomly) {

			// The float overload of Random.Range can return any value from minRange to maxRange,
			// including both ends.
			onOffAfterTime = Random.Range(minRange,maxRange);
		}
		// Every enable starts a new loop. The same delay is used for every wait in that loop.
		StartCoroutine(Toggle());
	}

	public IEnumerator Toggle()
	{
		while (true)
		{
			yield return new WaitForSeconds(onOffAfterTime);
			if (gameObject.GetComponent<SpriteRenderer> () == null) {

				gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = spritesToToggle [1];

				yield return new WaitForSeconds(onOffAfterTime);

				gameObject.GetComponent<UnityEngine.UI.Image> ().sprite = spritesToToggle [0];


				if (gameObject.GetComponent<AudioSource> () != null) {
					gameObject.GetComponent<AudioSource> ().Play ();
				}
			} else {
				gameObject.GetComponent<SpriteRenderer> ().sprite = spritesToToggle [1];

				yield return new WaitForSeconds(onOffAfterTime);

				gameObject.GetComponent<SpriteRenderer> ().sprite = spritesToToggle [0];

				if (gameObject.GetComponent<AudioSource> () != null) {
					gameObject.GetComponent<AudioSource> ().Play ();
				}
			} 

		}
	}
}
