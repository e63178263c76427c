/*
 * Handles trigger overlaps, choosing the outcome from the names of both objects. When "tubegell"
 * meets "paste", a click sound plays and the paste sprite is replaced by this object's sprite.
 * When any of "coll1", "coll2" or "coll3" meets "handmixer", the mixer is locked into a resting
 * spot and the "make" object's enableColl coroutine is started.
 */
using UnityEngine;

public class ColliderScr : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (gameObject.transform.name == "tubegell" && other.transform.name == "paste") {
			Mainmenu.ClickSounds();
			// Both colliders are switched off so this pair cannot trigger again.
			GetComponent<BoxCollider>().enabled=false;
			other.gameObject.GetComponent<BoxCollider>().enabled=false;
			GetComponent<SpriteRenderer>().enabled=true;
			other.gameObject.GetComponent<SpriteRenderer>().enabled=false;

		}
		if (gameObject.transform.name == "coll1" && other.transform.name == "handmixer") {
			other.gameObject.GetComponent<BoxCollider>().enabled=false;
			// Removing Drag, along with the collider, stops the player from picking up the mixer
			// again once it has snapped into place.
			Destroy(other.gameObject.GetComponent<Drag>());
			// Local x is -0.37 for coll1 and 1.12 for coll2, while coll3 keeps the mixer's current
			// x. In all three cases y is set to 2.
			iTween.MoveTo(other.gameObject, iTween.Hash("x",-0.37f,"y",2f,"time",0.1f,"islocal",true , "easetype",iTween.EaseType.linear));
			// The coroutine is started by its string name, so it must exist on Make under exactly
			// that name.
			GameObject.Find("make").GetComponent<Make>().StartCoroutine("enableColl");

		}
		if (gameObject.transform.name == "coll2" && other.transform.name == "handmixer") {
			other.gameObject.GetComponent<BoxCollider>().enabled=false;
			Destroy(other.gameObject.GetComponent<Drag>());
			iTween.MoveTo(other.gameObject, iTween.Hash("x",1.12f,"y",2f,"time",0.1f,"islocal",true , "easetype",iTween.EaseType.linear));
			GameObject.Find("make").GetComponent<Make>().StartCoroutine("enableColl");
			
		}
		if (gameObject.transform.name == "coll3" && other.transform.name == "handmixer") {
			other.gameObject.GetComponent<BoxCollider>().enabled=false;
			Destroy(other.gameObject.GetComponent<Drag>());
			iTween.MoveTo(other.gameObject, iTween.Hash("x",other.gameObject.transform.localPosition.x,"y",2f,"time",0.1f,"islocal",true , "easetype",iTween.EaseType.linear));
			GameObject.Find("make").GetComponent<Make>().StartCoroutine("enableColl");
			
		}

	}
	
	
	
}
