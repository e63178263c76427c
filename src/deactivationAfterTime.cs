/*
 * Turns its object off endTime seconds after each enable, adding up Update deltas. OnEnable
 * restarts the count from zero.
 */
using UnityEngine;

public class deactivationAfterTime : MonoBehaviour {

    public float endTime;
    private float time;
    private bool isStart;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(isStart)
        {
            time += Time.deltaTime;
            if(time >= endTime)
            {
                gameObject.SetActive(false);
                time = 0;
                isStart = false;
            }
        }
	}
    
    void OnEnable()
    {
        isStart = true;
        time = 0;
    }
}
