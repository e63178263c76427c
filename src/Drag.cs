/*
 * Lets the player drag a collider-bearing object with the mouse and uses the object's name to
 * decide what each drag does. OnMouseDown records the grab offset and saves the start position in
 * the shared GameManager singleton. OnMouseDrag keeps the object under the cursor and checks
 * whether its local position has entered a target rectangle; if so, it snaps or locks the object,
 * removes this component and starts a coroutine on the Make or PlayScr object. OnMouseUp sends the
 * object back to the saved start position and re-shows the hint indicators. Subscribers can listen
 * to the down, move and up events.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour
{

    /// <summary>
    /// Raised from OnMouseDown, OnMouseDrag and OnMouseUp, before any of the name-specific handling
    /// in each one.
    /// </summary>
    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;
    private Vector3 screenPoint;
    private Vector3 offset;
   
	void OnMouseDown()
	{
		// The offset keeps the grabbed point under the cursor. For example, an object at (2,1)
		// grabbed with the cursor at world (1.5,1) gets offset (0.5,0), so a cursor at (3,0) later
		// places it at (3.5,0).
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
			// This is one slot shared by every Drag instance, so it only holds the start position
			// of the object pressed most recently. OnMouseUp restores the object to it.
			GameManager.Instance.is_old_position = gameObject.transform.position;
			{
				if (ActionDownEvent != null)
					ActionDownEvent();
				// The two bottles stop and hide the "ind1" hint and play the particle system on
				// child index 1.
				if (gameObject.transform.name == "bottle"||gameObject.transform.name== "gluebottle")
				{
					Mainmenu.ClickSounds();
					iTween.Stop(GameObject.Find("ind1"));
					GameObject.Find("ind1").SetActive(false);
					gameObject.transform.GetChild(1).gameObject.GetComponent<ParticleSystem>().Play();
				}
		// For either jar, the Make hint is hidden while the jar is held, and each jar plays its
		// own particle effect.
		if (gameObject.transform.name == "GlitterJar" || gameObject.transform.name == "beadsJar")
		{

					Mainmenu.ClickSounds();
			GameObject.Find("make").GetComponent<Make> ().ind.SetActive (false);
			if (gameObject.transform.name == "beadsJar") {
				GameObject.Find ("bjpar").GetComponent<ParticleSystem> ().Play ();
			}
			if (gameObject.transform.name == "GlitterJar") {
				GameObject.Find ("make").GetComponent<Make> ().pjar.GetComponent<ParticleSystem> ().Play ();

			}
		}
		if (gameObject.transform.name == "maccover")
		{
					Mainmenu.ClickSounds();
					gameObject.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Play();
					// Scaling back to 1 stops the pulsing that OnMouseUp starts on maccover.
					iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1f,
				"time", 0.2f, "easetype", iTween.EaseType.linear));
					GameObject.Find("play").GetComponent<PlayScr>().ind.SetActive(false);
				}
							}

	}
	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;//offset is used to maintain the original position of object from where it is dragged
		transform.position = curPosition;
			if (ActionMoveEvent != null)
				ActionMoveEvent();
		// Each name-specific block tests whether the local position lies strictly inside a
		// rectangle. Reaching the target completes that object's step, and destroying this Drag
		// stops any further dragging of the object.
		if (gameObject.transform.name == "maccover") {
			if (gameObject.transform.localPosition.x > -2.59f) {
				if (gameObject.transform.localPosition.x < 2.6f) {
					if (gameObject.transform.localPosition.y > -1.33f) {
						if (gameObject.transform.localPosition.y < 1.26f) {
							iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear));
							GameObject.Find ("play").GetComponent<PlayScr> ().ind.SetActive (false);
							iTween.Stop (GameObject.Find ("play").GetComponent<PlayScr> ().ind);
							// The cover snaps to its fixed slot, and PlayScr's StartMachine
							// coroutine then takes over.
							gameObject.transform.localPosition = new Vector3 (2.1f, 0.16f, 0);
							Destroy (gameObject.GetComponent<Drag> ());
							GameObject.Find ("play").GetComponent<PlayScr> ().StartCoroutine("StartMachine");

						}
					}
				}
			}
		}
		if (gameObject.transform.name == "GlitterJar" || gameObject.transform.name == "beadsJar") {
			if (gameObject.transform.localPosition.x > -3.43f) {
				if (gameObject.transform.localPosition.x < -0.01f) {
					if (gameObject.transform.localPosition.y > 1f) {
						if (gameObject.transform.localPosition.y < 5.12f) {
							iTween.Stop (GameObject.Find ("make").GetComponent<Make> ().ind);
							GameObject.Find ("make").GetComponent<Make> ().ind.transform.localPosition = new Vector3 (-0.5f, 0.95f);
							GameObject.Find ("make").GetComponent<Make> ().ind.SetActive (true);
							GameObject.Find ("make").GetComponent<Make> ().ind.GetComponent<Animator> ().enabled = true;
							// After the jar snaps into place, its tk2dButton is enabled, so later
							// taps go to the button instead of a drag.
							gameObject.transform.localPosition= new Vector3 (-1.77f, 2.917f);
							gameObject.GetComponent<tk2dButton>().enabled = true;
							Destroy (gameObject.GetComponent<Drag> ());
						}
					}
				}
			}
		}
		if (gameObject.transform.name == "bottle")
		{
			if (gameObject.transform.localPosition.x > -2.18f)
			{
				if (gameObject.transform.localPosition.x < 1.73f)
				{
					if (gameObject.transform.localPosition.y > -1.41f)
					{
						if (gameObject.transform.localPosition.y < 3.14f)
						{
							// The collider is turned off so the bottle can't be grabbed again
							// while the GiveWater coroutine runs.
							gameObject.GetComponent<BoxCollider>().enabled = false;
							Destroy(gameObject.GetComponent<Drag>());
							GameObject.Find("make").GetComponent<Make>().ind.SetActive(false);
							GameObject.Find("make").GetComponent<Make>().StartCoroutine("GiveWater");
						}
					}
				}
			}
		}
			// Uses the same target rectangle as "bottle" but starts pourGlue instead.
			if (gameObject.transform.name == "gluebottle")
			{
				if (gameObject.transform.localPosition.x > -2.18f)
				{
					if (gameObject.transform.localPosition.x < 1.73f)
					{
						if (gameObject.transform.localPosition.y > -1.41f)
						{
							if (gameObject.transform.localPosition.y < 3.14f)
							{
								Destroy(gameObject.GetComponent<Drag>());
								gameObject.GetComponent<BoxCollider>().enabled = false;

								GameObject.Find("make").GetComponent<Make>().ind.SetActive(false);
								GameObject.Find("make").GetComponent<Make>().StartCoroutine("pourGlue");
							}
						}
					}
				}
			}
		if (gameObject.transform.name == "handmixer")
		{
			// The mixer is clamped to world x between -1.16 and 1.65. When its local y falls below
			// 1.89, its world y is set to 1.89.
			if(GameObject.Find ("handmixer").transform.position.x > 1.65f)
				GameObject.Find ("handmixer").transform.position = new Vector2 (1.65f, GameObject.Find ("handmixer").transform.position.y);
			
			if(GameObject.Find ("handmixer").transform.position.x < -1.16f)
				GameObject.Find ("handmixer").transform.position = new Vector2 (-1.16f, GameObject.Find ("handmixer").transform.position.y);
			
			if(GameObject.Find ("handmixer").transform.localPosition.y < 1.89f)
				GameObject.Find ("handmixer").transform.position = new Vector2 (GameObject.Find ("handmixer").transform.position.x, 1.89f);
			
			
			if (gameObject.transform.localPosition.x > -1.29f)
			{
				if (gameObject.transform.localPosition.x < 1.91f)
				{
					if (gameObject.transform.localPosition.y > 2.22f)
					{
						if (gameObject.transform.localPosition.y < 3.39f)
						{
							// hasChanged is true only if the transform was modified since it was
							// last cleared. Clearing it here means each entry into this block
							// needs a new move.
							if (gameObject.transform.hasChanged)
							{
								{

									gameObject.transform.hasChanged = false;
									GameObject.Find("make").GetComponent<Make>().arrowind.SetActive(false);
									GameObject.Find("make").GetComponent<Make>().StopCoroutine("showRoundInd");
									// ctr counts the drag frames in which the mixer moved inside
									// the bowl area. The ingredient sprites then shrink to zero
									// while the mixer animation and the mixing sound play.
									GameManager.Instance.ctr++;
									iTween.ScaleTo(GameObject.Find("starchpowder"),iTween.Hash("y",0f,"time",0.2f,"easetype",iTween.EaseType.linear));
									iTween.ScaleTo(GameObject.Find("colorpowder"), iTween.Hash("y",0f,"time",0.2f,"easetype",iTween.EaseType.linear));
									iTween.ScaleTo(GameObject.Find("glue"),iTween.Hash("y",0f,"time",0.2f,"easetype",iTween.EaseType.linear));
								iTween.ScaleTo(GameObject.Find("foam"),iTween.Hash("scale",new Vector3(0,0,1),"time",0.2f,"easetype",iTween.EaseType.linear));
								iTween.ScaleTo(GameObject.Find("water"),iTween.Hash("scale",new Vector3(0,0,1),"time",0.2f,"easetype",iTween.EaseType.linear));

									// PlayerPrefs "type" picks which extra contents are shrunk
									// away. With type 3, movement is switched on for the first 16
									// beads in Make's list.
									if (PlayerPrefs.GetInt ("type") == 2) {
										iTween.ScaleTo(GameObject.Find ("glitterinbowl"),iTween.Hash("scale",new Vector3(0,0,1),"time",0.2f,"easetype",iTween.EaseType.linear));
									
									} else if (PlayerPrefs.GetInt ("type") == 3) {
										iTween.ScaleTo(GameObject.Find("tubegell"),iTween.Hash("scale",new Vector3(0,0,1),"time",0.2f,"easetype",iTween.EaseType.linear));
										for (int i1 = 0; i1 < 16; i1++) {
											GameObject.Find ("make").GetComponent<Make> ().beads [i1].GetComponent<MoveBeads> ().enabled=true;
										}

									}


									GameObject.Find("mixer").GetComponent<SpriteRenderer>().enabled = true;
									GameObject.Find("mixer").GetComponent<Animator>().enabled = true;
									GameObject.Find("mixingS").GetComponent<AudioSource>().Play();



									// hasChanged was cleared just above, so this test comes down
									// to ctr. Below 100, stopanimator restarts only after fg3 has
									// been set by a mouse-up. Once ctr reaches 100, the else
									// branch stops mixing, disables the mixer and sends the hand
									// back.
									if ( !gameObject.transform.hasChanged && GameManager.Instance.ctr<100)
									{
										if (GameManager.Instance.fg3)
									{
											Debug.Log("in fg3");
										GameObject.Find("make").GetComponent<Make>().StartCoroutine("stopanimator");
									}
								}
								else
								{
									GameObject.Find("mixer").GetComponent<Animator>().enabled = false;
									GameObject.Find("mixingS").GetComponent<AudioSource>().Stop();
										gameObject.GetComponent<BoxCollider>().enabled = false;
										GameObject.Find("make").GetComponent<Make>().StopCoroutine("stopanimator");
									GameObject.Find("make").GetComponent<Make>().arrowind.SetActive(false);
									Destroy(gameObject.GetComponent<Drag>());
									GameObject.Find("make").GetComponent<Make>().StartCoroutine("moveHandBack");

								}									
							// Returning here skips the stopanimator restart below for a frame that
							// counted as mixing.
							return;
								}
							}
							// The frames that don't count as mixing (no movement, or outside the
							// bowl rectangle) restart the stopanimator coroutine instead.
							GameObject.Find("make").GetComponent<Make>().StartCoroutine("stopanimator");
							}else
							{
							GameObject.Find("make").GetComponent<Make>().StartCoroutine("stopanimator");
							}
							
					}
					else
					{
							GameObject.Find("make").GetComponent<Make>().StartCoroutine("stopanimator");
					}

				}
				else
				{
						GameObject.Find("make").GetComponent<Make>().StartCoroutine("stopanimator");
				}
			}
			else
			{
					GameObject.Find("make").GetComponent<Make>().StartCoroutine("stopanimator");
			}
		}
		
	}
	void OnMouseUp()
	{
		// Puts the object back at the start position saved in OnMouseDown, because a drop outside
		// a target cancels the move.
		Cursor.visible = true;
			gameObject.transform.position = GameManager.Instance.is_old_position;
			if (ActionUpEvent != null)
				ActionUpEvent();
			if (gameObject.transform.name == "bottle" || gameObject.transform.name == "gluebottle")
			{
				// The Make hint is re-placed at (3.04,-0.06) and slides to (1.1,-1.12) in a
				// one-second repeating loop, pointing the player toward the target again.
				GameObject.Find("make").GetComponent<Make>().ind.transform.localPosition = new Vector3(3.04f,-0.06f);
				GameObject.Find("make").GetComponent<Make>().ind.SetActive(true);
				iTween.MoveTo(GameObject.Find("make").GetComponent<Make>().ind, iTween.Hash
				            ("position",new Vector3(1.1f,-1.12f),"time",1.0f, 
				              "islocal",true, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.loop));   
			}
		if (gameObject.transform.name == "GlitterJar" || gameObject.transform.name == "beadsJar")
		{
			GameObject.Find("make").GetComponent<Make>().ind.SetActive(true);
		}
		
		if (gameObject.transform.name == "maccover" )
		{
			// The cover pulses between its normal scale and 1.1 every second until it is grabbed
			// again.
			iTween.ScaleTo(GameObject.Find("maccover"), iTween.Hash("x", 1.1f, "y", 1.1f,
			                                                       "time", 1f, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
			
			
			GameObject.Find("play").GetComponent<PlayScr>().ind.SetActive(true);
			
		}
		if (gameObject.transform.name == "handmixer")
		{
			// Setting fg3 lets later mixing frames in OnMouseDrag restart stopanimator.
			GameManager.Instance.fg3 = true;
			GameObject.Find("make").GetComponent<Make>().StartCoroutine("stopanimator");
		}
	}
}
