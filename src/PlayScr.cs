/*
 * Runs a scene as timed coroutine stages driven by PlayerPrefs. Start matches the stored color
 * against 1 to 4 to pick the mixer sprite and particle tint, then slides the bar in. selectShape
 * stores the chosen shape, shows its sprites, brings in the bowl and enables its button. pourLiq
 * disables that button, tilts and empties the bowl while fill1 grows, then brings in maccover and
 * enables its collider. StartMachine shakes the machine and swaps fill1 for the shaped result sh,
 * and ind is the single indicator that each stage moves and toggles.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class PlayScr : MonoBehaviour
{
	
	
	/// <summary>
	/// Single mixer sprites, one for each color value that Start matches.
	/// </summary>
	public Sprite red, yellow, green, blue;
	/// <summary>
	/// Per-color arrays indexed by shape minus one: the ...sp2 set goes on sh and the ...sp1 set on
	/// fill1, while shapeinmac goes on s1 whatever the color.
	/// </summary>
	public Sprite[] redsp1, bluesp1, greensp1, yellowsp1, redsp2, bluesp2, greensp2, yellowsp2, shapeinmac;
	/// <summary>
	/// Pointer object reused by selectShape and pourLiq, which reposition, show, hide and animate
	/// it.
	/// </summary>
	public GameObject ind;
	/// <summary>
	/// Burst played as maccover swings open in StartMachine and stopped two seconds later.
	/// </summary>
	public ParticleSystem st;
	
	// Use this for initialization
	void Start ()
	{
		
		// Type 2 is the value selectionScr stores for its second choice; only that type plays
		// mixstar here.
		if (PlayerPrefs.GetInt ("type") == 2)
			GameObject.Find ("mixstar").GetComponent<ParticleSystem> ().Play ();
        // For a color outside 1 to 4, Start changes neither the mixer sprite nor the particle
        // tint.
        if (PlayerPrefs.GetInt("color") == 1)
        {
            GameObject.Find("mixer").GetComponent<SpriteRenderer>().sprite = blue;
            GameObject.Find("mixpar").GetComponent<ParticleSystem>().startColor = new Color32(39, 210, 242, 255);
        }
        else if (PlayerPrefs.GetInt("color") == 2)
        {
            GameObject.Find("mixer").GetComponent<SpriteRenderer>().sprite = green;
            GameObject.Find("mixpar").GetComponent<ParticleSystem>().startColor = new Color32(48, 221, 34, 255);
        }
        else if (PlayerPrefs.GetInt("color") == 3)
        {
            GameObject.Find("mixer").GetComponent<SpriteRenderer>().sprite = red;
            GameObject.Find("mixpar").GetComponent<ParticleSystem>()
                .startColor = new Color32
                    (253,65,65,255);
        }
        else if (PlayerPrefs.GetInt("color") == 4)
           {
            GameObject.Find("mixer").GetComponent<SpriteRenderer>().sprite = yellow;
            GameObject.Find("mixpar").GetComponent<ParticleSystem>()
                .startColor = new Color32
                    (246,248,106,255);
        }
        // Brings the bar in to local y 5.4; selectShape later moves it on to y 8.
        iTween.MoveTo (GameObject.Find ("bar"), 
			iTween.Hash ("y", 5.4f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        Mainmenu.effectSounds();
    }
	
	/// <summary>
	/// c is 1-based, so shape 1 reads element 0 of each sprite array; the value saved under shape
	/// is what playJelly uses to pick its prefab.
	/// </summary>
	IEnumerator selectShape (int  c)
	{
        
        GameObject.Find("Ending celebrations").GetComponent<ParticleSystem>().Play();
        GameObject.Find("particle2").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt ("shape", c);
		// The bar leaves 0.2 s after the celebration effect and sound start.
		yield return new WaitForSeconds (0.2f);
		iTween.MoveTo (GameObject.Find ("bar"), 
			iTween.Hash ("y", 8f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
            Mainmenu.moveSounds();
        // For example, color 3 with c 2 puts redsp2[1] on sh and redsp1[1] on fill1.
        if (PlayerPrefs.GetInt ("color") == 1) {
			GameObject.Find ("sh").GetComponent<SpriteRenderer> ().sprite = bluesp2 [c - 1];
			GameObject.Find ("fill1").GetComponent<SpriteRenderer> ().sprite = bluesp1 [c - 1];
		} else if (PlayerPrefs.GetInt ("color") == 2) {
			
			GameObject.Find ("sh").GetComponent<SpriteRenderer> ().sprite = greensp2 [c - 1];
			GameObject.Find ("fill1").GetComponent<SpriteRenderer> ().sprite = greensp1 [c - 1];
		} else if (PlayerPrefs.GetInt ("color") == 3) {
			
			GameObject.Find ("sh").GetComponent<SpriteRenderer> ().sprite = redsp2 [c - 1];
			GameObject.Find ("fill1").GetComponent<SpriteRenderer> ().sprite = redsp1 [c - 1];
		} else if (PlayerPrefs.GetInt ("color") == 4) {
			
			GameObject.Find ("sh").GetComponent<SpriteRenderer> ().sprite = yellowsp2 [c - 1];
			GameObject.Find ("fill1").GetComponent<SpriteRenderer> ().sprite = yellowsp1 [c - 1];
		}
		GameObject.Find ("s1").GetComponent<SpriteRenderer> ().sprite = shapeinmac [c - 1];
		GameObject.Find ("s1").GetComponent<SpriteRenderer> ().enabled = true;
        Mainmenu.apriciationSounds();
        yield return new WaitForSeconds (1f);
		// Enabling MoveBtns fires its OnEnable, which animates the back button in.
		GameObject.Find ("back").GetComponent<MoveBtns> ().enabled = true;
		iTween.MoveTo (GameObject.Find ("bowl"), 
			iTween.Hash ("x", 1.3f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
            Mainmenu.moveSounds();
        yield return new WaitForSeconds (1f);
		// The bowl becomes clickable only after its 1 s slide in has finished, and ind is then
		// placed and animated beside it.
		GameObject.Find ("bowl").GetComponent<tk2dButton> ().enabled = true;
		ind.transform.localPosition = new Vector3 (2.4f, 0.4f);
		ind.GetComponent<Animator> ().enabled = true;
	}
	IEnumerator pourLiq ()
	{
		// Turns the bowl button off before the pour so it is not active during this sequence.
		GameObject.Find ("bowl").GetComponent<tk2dButton> ().enabled = false;
		GameObject.Find ("bowlpar").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("pS").GetComponent<AudioSource>().Play();
		ind.SetActive (false);
		ind.GetComponent<Animator> ().enabled = false;
		yield return new WaitForSeconds (1f);
		// Tilts the bowl to 62.448 degrees over 1 s; it returns to 0 before sliding out to x 8.8.
		iTween.RotateTo (GameObject.Find ("bowl"), 
			iTween.Hash ("z", 62.448f, "time", 1f, "Easetype", iTween.EaseType.linear));
        Mainmenu.effectSounds();
        yield return new WaitForSeconds (1f);
		GameObject.Find ("mixpar").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("jellyfall").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds (1f);
		// fill1 and mixer both animate over 4 s, matching the 4 s wait before the pour particles
		// and sound stop.
		iTween.ScaleTo (GameObject.Find ("fill1"), 
			iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 4f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (GameObject.Find ("mixer"), 
			iTween.Hash ("y", 0.5f, "time", 4f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (4f);
		GameObject.Find ("mixpar").GetComponent<ParticleSystem> ().Stop ();
		GameObject.Find ("jellyfall").GetComponent<AudioSource>().Stop();
		yield return new WaitForSeconds (1f);
		iTween.RotateTo (GameObject.Find ("bowl"), 
			iTween.Hash ("z", 0f, "time", 1f, "Easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		iTween.MoveTo (GameObject.Find ("bowl"), 
			iTween.Hash ("x", 8.8f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
            Mainmenu.moveSounds();
        GameObject.Find("Ending celebrations").GetComponent<ParticleSystem>().Play();
        GameObject.Find("particle2").GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds (1f);

		iTween.MoveTo (GameObject.Find ("maccover"), 
			iTween.Hash ("x", 2.1f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
            Mainmenu.moveSounds();
        yield return new WaitForSeconds (1f);
		// maccover becomes clickable only after its slide in; it then pulses while ind loops
		// downward from y 2.9 to -1.59.
		GameObject.Find ("maccover").GetComponent<BoxCollider> ().enabled = true;
		iTween.ScaleTo (GameObject.Find ("maccover"), 
			iTween.Hash ("x", 1.1f, "y", 1.1f, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		ind.transform.localPosition = new Vector3 (1.8f, 2.9f);
		ind.SetActive (true);
		iTween.MoveTo (ind, 
			iTween.Hash ("y", -1.59f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));

	}
	IEnumerator StartMachine ()
	{
        
		yield return new WaitForSeconds (0.8f);

		// Parenting maccover under machine makes it follow the 5 s shake; it is moved back under
		// bg before it is rotated on its own.
		GameObject.Find ("maccover").transform.parent = GameObject.Find ("machine").transform;
		yield return new WaitForSeconds (0.2f);
		GameObject.Find ("steamS").GetComponent<AudioSource>().Play();
        iTween.ShakeRotation (GameObject.Find ("machine"), 
			iTween.Hash ("amount", new Vector3 (1f, 1f, 1f), "time", 5f, "islocal", true, "easetype", iTween.EaseType.spring));
		// While the machine shakes, sh replaces the fill1 and s1 sprites.
		GameObject.Find ("sh").GetComponent<SpriteRenderer> ().enabled = true;
		GameObject.Find ("fill1").GetComponent<SpriteRenderer> ().enabled = false;
		GameObject.Find ("s1").GetComponent<SpriteRenderer> ().enabled = false;
		// Matches the 5 s shake before the steam sound stops.
		yield return new WaitForSeconds (5f);
		GameObject.Find ("steamS").GetComponent<AudioSource>().Stop();
		GameObject.Find ("maccover").transform.parent = GameObject.Find ("bg").transform;
		yield return new WaitForSeconds (0.2f);
		iTween.RotateTo (GameObject.Find ("maccover"), 
			iTween.Hash ("z", -92.716f, "time", 1f, "Easetype", iTween.EaseType.linear));
        Mainmenu.effectSounds();
        st.GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds (1f);
		GameObject.Find ("macPart").GetComponent<ParticleSystem> ().Play ();
		// sh rises to local y 1.17 a second after the cover starts rotating open.
		iTween.MoveTo (GameObject.Find ("sh"), 
			iTween.Hash ("y", 1.17f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
        st.GetComponent<ParticleSystem>().Stop();
        yield return new WaitForSeconds (1f);
		// sh's Animator is switched on only here, after sh has reached its raised position.
		GameObject.Find ("sh").GetComponent<Animator> ().enabled = true;
        Mainmenu.moveSounds();

        yield return new WaitForSeconds (2f);
		// Rotates the cover further to -233.52 degrees, then slides it to local (4.08, -2.37).
		iTween.RotateTo (GameObject.Find ("maccover"), 
			iTween.Hash ("z", -233.52f, "time", 1f, "Easetype", iTween.EaseType.linear));
        Mainmenu.effectSounds();
        yield return new WaitForSeconds (1f);
		iTween.MoveTo (GameObject.Find ("maccover"), 
			iTween.Hash ("x", 4.08f, "y", -2.37f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
            Mainmenu.apriciationSounds();

    }
	/// <summary>
	/// Sets DProjectManager.isFormGamePlay, then loads scene 5 right after starting the nextPar
	/// effect.
	/// </summary>
	public void next()
	{    DProjectManager.isFormGamePlay = true;
        Mainmenu.ClickSounds();
        GameObject.Find ("nextPar").GetComponent<ParticleSystem> ().Play ();
        SceneManager.LoadScene(5);

	}
	/// <summary>
	/// Loads scene 2 in the same call that starts the backPar effect.
	/// </summary>
	public void back()
	{
		Mainmenu.ClickSounds();
        GameObject.Find ("backPar").GetComponent<ParticleSystem> ().Play ();
        SceneManager.LoadScene (2);

	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
