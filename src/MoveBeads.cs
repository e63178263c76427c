/*
 * Loops a bead sprite along a named iTween path and fades it out; the fade runs only while the
 * shared GameManager beadfg flag, which is raised on enable, stays set.
 */
using UnityEngine;

public class MoveBeads : MonoBehaviour
{

	public string pathname;
	public float t;
	// Use this for initialization
	void Start ()
	{
		
		iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", new Vector3 (0.7f, 0.7f, 1), "time", 0.2f, "easetype", iTween.EaseType.linear));
	}

	void OnEnable ()
	{
		Debug.Log ("in enable");
		GameManager.Instance.beadfg = true;
		iTween.MoveTo (this.gameObject, 
			iTween.Hash ("path", iTweenPath.GetPath (pathname), "time", t, "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.loop));
	}
	// Update is called once per frame
	void Update ()
	{
		if (GameManager.Instance.beadfg == true) {
            // Alpha drops 0.005 a frame, so from 1 it takes about 180 frames to reach 0.1; RGB is
            // reset to white each frame.
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, gameObject.GetComponent<SpriteRenderer>().color.a - 0.005f);
            if (gameObject.GetComponent<SpriteRenderer>().color.a <= 0.1f)
            {
               GameManager.Instance.beadfg = false;

            }
		}
	}
}
