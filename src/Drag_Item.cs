/*
 * Spawns a draggable copy of a prefab when the player swipes out of a scroll-list item in that
 * item's set direction. On each frame the button is held, the displacement from the press point is
 * measured; past a quarter of the screen and within the allowed cone, one instance is created and
 * then follows the cursor while the ScrollRect is disabled. On release, a "jelly" instance dropped
 * inside the xG..xL by yG..yL world box is attached to obj; any other spawned instance falls,
 * spins and is destroyed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Drag_Item : MonoBehaviour, IPointerDownHandler {
	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentSwip;
	public UnityEngine.UI.ScrollRect srct;
	public GameObject preFabInst;
	public GameObject move;
	private bool objDrag;
	/// <summary>
	/// inst starts true, and each press sets it to false. Spawning sets it back to true, which
	/// allows at most one instance per press and marks that an instance exists for the release
	/// logic.
	/// </summary>
	private bool inst;
	public bool up;
	public bool down;
	public bool left;
	public bool right;
	/// <summary>
	/// objGen arms swipe detection from a press until a spawn or a mouse-up.
	/// </summary>
	private bool objGen;
	public Vector3 pos;
	public Vector3 scl;
	public GameObject obj;
	public float xG;
	public float xL;
	public float yG;
	public float yL;
	public ParticleSystem particl;
	public int i_layer;
	void Start()
	{
		inst = true;
		move = null;
	}
	void Update () {
		// SwipeDedection runs before Drags, so an instance created this frame is moved to the
		// cursor's world point at once, even though it was spawned at raw screen coordinates.
		if(Input.GetMouseButton(0))
		{
			SwipeDedection();
			Drags ();
		}
		// This runs on every mouse release, even ones not on this item. EggsUp_Func does nothing
		// unless an instance was spawned.
		if(Input.GetMouseButtonUp(0))
		{
			EggsUp_Func ();
			srct.enabled = true;
			move = null;
			objGen = false;
		}

	
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		GameObject.Find ("jelly").GetComponent<playJelly> ().StopCoroutine("showInd");
		GameObject.Find ("jelly").GetComponent<playJelly> ().ind.SetActive (false);
		particl.Play();
		firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		objGen = true;
		objDrag = false;
        inst = false;
		OnDrag (eventData);
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		srct.enabled = true;
	}
	public void OnDrag(PointerEventData eventData)
	{
		if (currentSwip.y < 0 && currentSwip.x > -0.5f && currentSwip.x < 0.5f) {

		}
	}

	public void SwipeDedection()
	{
		// objDrag, once set by a left swipe, stops further checks until the next press.
		if (objGen == true && objDrag == false) {
			secondPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			currentSwip = new Vector2 (secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
			if (inst == false) {
				if (down) {
					// Screen.height / 4 uses integer division, so on a 1080-pixel screen the swipe
					// must go more than 270 pixels down.
					if (currentSwip.y < Screen.height / 4 * -1) {
						currentSwip.Normalize ();
						// After normalising, the cross-axis part must be under 0.5, which keeps
						// the swipe within 30 degrees of the axis. For example, (100,-300)
						// normalises to about (0.32,-0.95) and passes.
						if (currentSwip.y < 0 && currentSwip.x > -0.5f && currentSwip.x < 0.5f) {
							Debug.Log ("down swipe");
							if (inst == false) {
								inst = true;
								objGen = false;
								move = Instantiate (preFabInst, Input.mousePosition, Quaternion.identity);
								move.transform.localScale = scl;

							}
						}
					}
				} else if (up) {
					if (currentSwip.y > Screen.height / 4) {
						currentSwip.Normalize ();
						if (currentSwip.y > 0 && currentSwip.x > -0.5f && currentSwip.x < 0.5f) {
							Debug.Log ("up swipe");
							if (inst == false) {
								inst = true;
								objGen = false;
								move = Instantiate (preFabInst, Input.mousePosition, Quaternion.identity);
								move.transform.localScale = scl;

							}
						}
					}
				} else if (left) {
					if (currentSwip.x < Screen.width / 4 * -1) {
						currentSwip.Normalize ();
						if (currentSwip.x < 0 && currentSwip.y > -0.5f && currentSwip.y < 0.5f) {
							Debug.Log ("left swipe");
							if (inst == false) {
								inst = true;
								objGen = false;
                                objDrag = true;
								move = Instantiate (preFabInst, Input.mousePosition, Quaternion.identity);
								move.transform.localScale = scl;

							}
						}
					}
				} else if (right) {
					Debug.Log ("1");
					if (currentSwip.x > Screen.width / 4) {
						Debug.Log ("2");
						currentSwip.Normalize ();
						if (currentSwip.x > 0.0f && currentSwip.y > -0.5f && currentSwip.y < 0.5f) {
							Debug.Log ("right swipe");
							if (inst == false) {
								inst = true;
								objGen = false;
								move = Instantiate (preFabInst, Input.mousePosition, Quaternion.identity);
								move.transform.localScale = scl;
							}
						}
					}
				}
			}

		}
	}

	void Drags()
	{
			// While an instance exists, it follows the cursor at z = 0 and the ScrollRect is
			// disabled so the list doesn't scroll under the drag.
			if (move != null) {
				Vector3 v3 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Vector3 v4 = new Vector3 (v3.x, v3.y, 0);
				move.transform.position = v4;
				srct.enabled = false;
		}

	}

	public void EggsUp_Func()
	{
		if ( inst == true)
		{
			if (move != null) {
				if (move.transform.tag == "jelly")
				{
					if (move.transform.position.x > xG)
					{
						if (move.transform.position.x < xL)
						{
							if (move.transform.position.y > yG)
							{
								if (move.transform.position.y < yL)
								{
									// On a successful drop, inst is set to false and the instance
									// is parented to obj, which keeps it. playJelly.ijelly is a
									// static counter that gives each kept jelly a numbered name.
									inst = false;
									move.transform.SetParent (obj.transform);

									if (move != null) {
										playJelly.ijelly++;
										move.transform.name = "myjelly" + playJelly.ijelly;
										move.GetComponent<SpriteRenderer>().sortingOrder = i_layer;
										GameObject.Find("taptodestroyjelly").GetComponent<AudioSource>().Play();
                      
									}

									move = null;
								}
								else
								{
									MyElsePart ();
								}
							}
							else
							{
								MyElsePart();
							}
						}
						else
						{
							MyElsePart();
						}
					}
					else
					{
						MyElsePart();
					}
				} else 
				{
					MyElsePart();
				}
			} 
			
		} 
		
	}
	/// <summary>
	/// A missed drop gives the instance a Rigidbody with gravity, a small push, a shrink to 0.3 and
	/// one full spin. It is destroyed after one second, and Update clears the reference.
	/// </summary>
	void MyElsePart()
	{
		move.AddComponent<Rigidbody>();
		move.GetComponent<Rigidbody>().AddForce(-transform.forward*10f);
		move.GetComponent<Rigidbody>().useGravity = true;
		move.transform.localScale = new Vector2(0.3f,0.3f);
		iTween.RotateBy(move,iTween.Hash("z",360,"time",0.5f,"easetype",iTween.EaseType.linear));
		Destroy(move,1);
	}
}
