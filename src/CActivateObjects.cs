/*
 * Repeatedly sends Generate to a random bucket, rescheduling itself after a random 0.2 to 1.0
 * second delay until the back screen opens or time runs out.
 */
using UnityEngine;

public class CActivateObjects : MonoBehaviour {

	public GameObject[] buckets;
	public float delay;
	// Use this for initialization
	void Start () 
	{
		delay = Random.Range(0.2f,1.0f);
		Invoke("GenerateBucketNumber",delay);
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void GenerateBucketNumber()
	{
			
			if(!CCAppController.backScreen && !CCAppController.Ctimeover)
			{
				delay = Random.Range(0.2f,1.0f);
				// Picks index 0 to 8, because the integer upper bound of Range is exclusive.
				buckets[Random.Range(0,9)].SendMessage("Generate");
				Invoke("GenerateBucketNumber",delay);
			}
	}
}
