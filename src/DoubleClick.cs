/*
 * Makes an object split apart on a double click. Every click plays a sound through doubleclick(),
 * which times it with a stopwatch. A valid second click starts destryMyObj, which spawns three
 * jumping copies and a particle burst, then destroys the original. Copies carry a higher
 * splitTime, are shrunk in Start, and destroy themselves, so splitting stops after one level.
 */
using UnityEngine;
using System.Collections;
using System;   
using DG.Tweening;

[RequireComponent (typeof (BoxCollider))]
public class DoubleClick : MonoBehaviour
{
    private System.Diagnostics.Stopwatch timer;
	private TimeSpan maxDuration = TimeSpan.FromSeconds (MAX_TIME_TO_CLICK);   // The amount of time that should be the maximum disregarding tap
	private TimeSpan minDuration = TimeSpan.FromSeconds (MIN_TIME_TO_CLICK);   // The amount of time that should be the minimum disregarding tap

	public bool IsDebug { get; set; }       // For debuging purposes

	private bool ClickedOnce = false;       // Checks if the first tap was made
    /// <summary>
    /// Generation counter. The original has 1 and its copies get 2. Because MaxSplit is 2, only
    /// generation 1 can split.
    /// </summary>
    internal int splitTime = 1;
    private const int MaxSplit = 2;


    public const double MAX_TIME_TO_CLICK = 0.5;
    public const double MIN_TIME_TO_CLICK = 0.065;

	/// <summary>
	/// Copies have splitTime set right after Instantiate. Start runs later, before their first
	/// Update, so each copy is scaled to 30%.
	/// </summary>
	void Start(){
		if (splitTime != 1) {
			transform.localScale *= 0.3f;
		}
	}

	public void DestroyIt(){
		Destroy(gameObject);
	}

    IEnumerator destryMyObj()
    { 
        if (splitTime < MaxSplit) {

            float offset = 0;
            // The loop sends one copy up by 1.5, one right by 2.0 and one left by 2.5, since
            // offset grows by 0.5 after each copy.
            for (int h = 0; h < 3; h++)
            {
                Vector3 endPosition = transform.position;

                if (h == 0)
                {
                    endPosition.y += 1.5f + offset;
                }

                else if (h == 1)
                {
                    endPosition.x += 1.5f + offset;
                }
        
                else if (h == 2)
                {
                    endPosition.x -= 1.5f + offset;
                }

                // Each clone copies this object, including the DoubleClick component. It jumps
                // once over 1 s and destroys itself at 1.2 s, just after landing.
                GameObject go = Instantiate(gameObject);
                go.transform.DOJump(endPosition, 1f, 1, 1f);

                DoubleClick dbc = go.GetComponent<DoubleClick>();
                dbc.Invoke("DestroyIt", 1.2f);
                dbc.splitTime = splitTime + 1;
    

                offset += 0.5f;
               
            }

            // The particle object is placed at this object's local position, not its world
            // position.
            GameObject.Find("splitPar").transform.position = transform.localPosition;
            GameObject.Find("splitPar").GetComponent<ParticleSystem>().Play();
            yield return new WaitForSeconds(0.5f);
            Destroy(gameObject);  
        }
    }

    //check for the clicks
	void OnMouseDown() {
		if (Input.GetMouseButtonDown (0)) {
            GameObject.Find("particle1").GetComponent<AudioSource>().Play();
			bool doubleClicked = doubleclick ();

			if (doubleClicked) {
                GameObject.Find("particle2").GetComponent<AudioSource>().Play();
                StartCoroutine("destryMyObj");
			}
		}
	}

	//It check for valid double clicks
	public bool doubleclick()
	{
		if (!ClickedOnce) {
            timer = System.Diagnostics.Stopwatch.StartNew();
			ClickedOnce = true;
		}

		if (ClickedOnce) 
        {
			if (timer.Elapsed > minDuration && timer.Elapsed < maxDuration) {

				if (IsDebug) {
					Debug.Log("Double Click");
				}

				ClickedOnce = false;
				return true;
			} 
            else if (timer.Elapsed > maxDuration) { 

                timer = System.Diagnostics.Stopwatch.StartNew();
				ClickedOnce = false;

				if (IsDebug) {
					Debug.Log("Time out");
				}

				return false;
			}

		}

		return false;
	}


	void Update(){
	}
}
