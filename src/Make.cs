/*
 * Runs one scene's step-by-step craft sequence. A bowl slides in, then each ingredient is brought
 * on screen, poured with particles, sound and iTween motion, and sent off before the next one
 * appears. The saved PlayerPrefs "type" picks the path: types 1 and 2 start with starch and then
 * colour, and other values start with colour alone. After glue, types 1 and 3 take shaving foam
 * and the rest take glitter; after foam, type 1 goes to mixing while type 3 adds toothpaste and
 * beads first. Steps chain through StartCoroutine by name and through public button handlers, and
 * GameManager flags shared with Update drive the mixing ring fill and the glitter fade-in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Each step finds its scene objects by name with GameObject.Find on every use, so a renamed or
/// inactive object makes that lookup return null and the step throws partway through. Inspector
/// fields supply the colour assets, beads, hint pointer and fill image.
/// </summary>
public class Make : MonoBehaviour
{
	private bool fg;
	/// <summary>
	/// Must hold at least 16 entries, because PourBeads, stopanimator, moveHandBack and enableColl
	/// all index 0 through 15.
	/// </summary>
	public GameObject[] beads;
	/// <summary>
	/// One material per colour, applied by selectColor to the powder, glitter and spoon particle
	/// renderers (1 blue, 2 green, 3 red, 4 yellow).
	/// </summary>
	public Material red,yellow,green,blue;
	public Sprite redsp,yellowsp,greensp,bluesp;
	public Sprite rmix,ymix,bmix,gmix;
	/// <summary>
	/// Jar sprites go on both glitt and glit2, so the jar and its contents show the chosen colour.
	/// </summary>
	public Sprite jarR,jarB,jarG,jarY;
	/// <summary>
	/// Set on glitterinbowl, whose alpha Update fades in once flag2 is raised.
	/// </summary>
	public Sprite Rglit,Bglit,Gglit,Yglit;
	
	/// <summary>
	/// ind is the hint pointer that each step repositions and then animates, either with a looping
	/// tween or with its own Animator; arrowind is shown when mixing stops.
	/// </summary>
	public GameObject ind,arrowind;
	/// <summary>
	/// Indexed 0 blue, 1 green, 2 red, 3 yellow by selectColor, so it needs at least four entries.
	/// </summary>
	public RuntimeAnimatorController[] ani;
	/// <summary>
	/// imc is 0 while the next stopanimator call may reset the ring and show the arrow. That call
	/// sets it to 1, and Update sets it back to 0 each time the ring fills.
	/// </summary>
	public Image im;int imc;
	/// <summary>
	/// pjar is replaced in selectColor by one of the four colour systems, and pourGlitter later
	/// plays whichever one is held.
	/// </summary>
	public ParticleSystem pjar,redp,bluep,greenp,yellowp;
	void Start ()
	{
		// These resets give Update and the coroutines known values. flag true makes the first
		// AddFoam press only position the can, and flag1 and flag2 false keep the ring fill and
		// the glitter fade idle.
		imc = 0;
		GameManager.Instance.fg3 = false;
		GameManager.Instance.beadfg = false;
		GameManager.Instance.fg = false;
		GameManager.Instance.flag = true;
		GameManager.Instance.flag1 = false;
		GameManager.Instance.flag2 = false;
		GameManager.Instance.ctr = 0;
		// fg is cleared a few lines up and set again here, so it ends true.
		GameManager.Instance.fg = true;
		// The bowl slide takes 2 s, which is the same delay moveIcon waits before bringing the
		// starch icon in.
		iTween.MoveTo(GameObject.Find("bowl"), iTween.Hash("x", 0.04f, "time", 2f, "islocal",true, "easetype", iTween.EaseType.linear));
		// Any type other than 1 or 2 skips starch and goes straight to colour selection.
		if(PlayerPrefs.GetInt("type") == 1 || PlayerPrefs.GetInt("type") == 2)
		{
			StartCoroutine("moveIcon");	
		}
		else
		{
			StartCoroutine("MoveColorIcon");
		}
	}
	IEnumerator moveIcon()
	{
		yield return new WaitForSeconds(2);
		iTween.MoveTo(GameObject.Find("starchIcon"), iTween.Hash("x", -1.57f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.easeInOutBack));
		yield return new WaitForSeconds(1);
		// The pulse loops until putStarch scales the icon back to 1.
		iTween.ScaleTo(GameObject.Find("starchIcon"), iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1), "time", 1f, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
	}
	
	public void putStarch()
	{
		Mainmenu.ClickSounds();
		GameObject.Find ("stpar").GetComponent<ParticleSystem> ().Play ();
		// Disabling the button keeps a second tap from starting sprinklePar again while the pour
		// runs.
		GameObject.Find("starchIcon").GetComponent<tk2dButton> ().enabled = false;
		iTween.ScaleTo (GameObject.Find ("starchIcon"), iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("hand11"), iTween.Hash("x", -1.97f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		StartCoroutine("sprinklePar");
	}
	
	/// <summary>
	/// Slides the colour bar down to y 5.16; selectColor slides it back up to 8.02.
	/// </summary>
	public void showcolors()
	{
		Mainmenu.ClickSounds();
		GameObject.Find ("clpar").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find("colorIcon").GetComponent<tk2dButton> ().enabled = false;
		iTween.MoveTo(GameObject.Find("colorBar"), iTween.Hash("y", 5.16f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.effectSounds();
		iTween.ScaleTo (GameObject.Find ("colorIcon"), iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.1f, "easetype", iTween.EaseType.linear));
		GameObject.Find ("selectcolor").GetComponent<AudioSource> ().Play ();
	}
	/// <summary>
	/// c 1 to 4 choose blue, green, red or yellow. For any other value no branch runs, so the
	/// earlier materials and sprites stay, but the hand still moves in and sprinklePar2 still
	/// starts.
	/// </summary>
	public void selectColor(int c)
	{
		GameObject.Find("pS").GetComponent<AudioSource>().Play();
		iTween.MoveTo(GameObject.Find("colorBar"), iTween.Hash("y", 8.02f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.effectSounds();
		if(c == 1)
		{
			// Stores the choice under the "color" key so it outlives this scene.
			PlayerPrefs.SetInt("color", 1);
			GameObject.Find("c1").transform.GetChild(0).GetComponent<ParticleSystem>().Play();
			// starchPar is the stream that sprinklePar2 plays for the colour powder, so
			// recolouring it here makes that stream match the choice.
			GameObject.Find("starchPar").GetComponent<ParticleSystemRenderer>().material = blue;
			GameObject.Find("spoonpar1").GetComponent<ParticleSystemRenderer>().material = blue;
			// Hands the matching particle system to pourGlitter.
			pjar = bluep;
			GameObject.Find("glitterpar").GetComponent<ParticleSystemRenderer>().material = blue;
			GameObject.Find("colorpowder").GetComponent<SpriteRenderer>().sprite = bluesp;
			GameObject.Find("glitt").GetComponent<SpriteRenderer>().sprite = jarB;
			GameObject.Find("glit2").GetComponent<SpriteRenderer>().sprite = jarB;
			GameObject.Find ("glitterinbowl").GetComponent<SpriteRenderer> ().sprite = Bglit;
			GameObject.Find("mixer").GetComponent<SpriteRenderer>().sprite = bmix;
			GameObject.Find("mixer").GetComponent<Animator>().runtimeAnimatorController = ani[0];
		}
		else if(c == 2)
		{
			GameObject.Find("c2").transform.GetChild(0).GetComponent<ParticleSystem>().Play();
			PlayerPrefs.SetInt("color", 2);
			GameObject.Find("starchPar").GetComponent<ParticleSystemRenderer>().material = green;
			GameObject.Find("glitterpar").GetComponent<ParticleSystemRenderer>().material = green;
			GameObject.Find("spoonpar1").GetComponent<ParticleSystemRenderer>().material = green;
			GameObject.Find("spoonpar1").GetComponent<ParticleSystemRenderer>().material = green;
			pjar = greenp;
			GameObject.Find("glitt").GetComponent<SpriteRenderer>().sprite = jarG;
			GameObject.Find("glit2").GetComponent<SpriteRenderer>().sprite = jarG;
			GameObject.Find ("glitterinbowl").GetComponent<SpriteRenderer> ().sprite = Gglit;
			GameObject.Find("colorpowder").GetComponent<SpriteRenderer>().sprite = greensp;
			GameObject.Find("mixer").GetComponent<SpriteRenderer>().sprite = gmix;
			GameObject.Find("mixer").GetComponent<Animator>().runtimeAnimatorController = ani[1];
		}
		else if(c == 3)
		{
			GameObject.Find("c3").transform.GetChild(0).GetComponent<ParticleSystem>().Play();
			PlayerPrefs.SetInt("color", 3);
			GameObject.Find("starchPar").GetComponent<ParticleSystemRenderer>().material = red;
			GameObject.Find("glitterpar").GetComponent<ParticleSystemRenderer>().material = red;
			GameObject.Find("spoonpar1").GetComponent<ParticleSystemRenderer>().material = red;
			pjar = redp;
			GameObject.Find("glitt").GetComponent<SpriteRenderer>().sprite = jarR;
			GameObject.Find("glit2").GetComponent<SpriteRenderer>().sprite = jarR;
			GameObject.Find ("glitterinbowl").GetComponent<SpriteRenderer> ().sprite = Rglit;
			GameObject.Find("colorpowder").GetComponent<SpriteRenderer>().sprite = redsp;
			GameObject.Find("mixer").GetComponent<SpriteRenderer>().sprite = rmix;
			GameObject.Find("mixer").GetComponent<Animator>().runtimeAnimatorController = ani[2];
		}
		else if(c == 4)
		{
			GameObject.Find("c4").transform.GetChild(0).GetComponent<ParticleSystem>().Play();
			PlayerPrefs.SetInt("color", 4);
			GameObject.Find("starchPar").GetComponent<ParticleSystemRenderer>().material = yellow;
			GameObject.Find("glitterpar").GetComponent<ParticleSystemRenderer>().material = yellow;
			GameObject.Find("spoonpar1").GetComponent<ParticleSystemRenderer>().material = yellow;
			pjar = yellowp;
			GameObject.Find("glitt").GetComponent<SpriteRenderer>().sprite = jarY;
			GameObject.Find("glit2").GetComponent<SpriteRenderer>().sprite = jarY;
			GameObject.Find ("glitterinbowl").GetComponent<SpriteRenderer> ().sprite = Yglit;
			GameObject.Find("colorpowder").GetComponent<SpriteRenderer>().sprite = yellowsp;
			GameObject.Find("mixer").GetComponent<SpriteRenderer>().sprite = ymix;
			GameObject.Find("mixer").GetComponent<Animator>().runtimeAnimatorController = ani[3];
		}
		// Shared by all four choices: the hand arrives in 1 s, which is the same wait sprinklePar2
		// starts with.
		iTween.MoveTo(GameObject.Find("hand11"), iTween.Hash("x", -1.97f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		StartCoroutine("sprinklePar2");
	}
	
	/// <summary>
	/// Timeline: 1 s for the hand to arrive, then the stream plays for about 5 s while the pile
	/// grows, a 1 s pause, the hand and icon leave, and the colour icon is brought in.
	/// </summary>
	IEnumerator sprinklePar()
	{
		yield return new WaitForSeconds(1);
		GameObject.Find("starchPar").GetComponent<ParticleSystem>().Play();
		GameObject.Find("powderS").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.1f);
		// Only the y axis is tweened, so the pile grows upward from whatever y scale it starts
		// with and ends at 1 after 5 s.
		iTween.ScaleTo(GameObject.Find("starchpowder"), iTween.Hash("y", 1f,"time",5f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(5);
		GameObject.Find("starchPar").GetComponent<ParticleSystem>().Stop();
		GameObject.Find("powderS").GetComponent<AudioSource>().Stop();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("hand11"), iTween.Hash("x", -9.16f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("starchIcon"), iTween.Hash("x", -9.82f, "time", 0.2f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		Mainmenu.apriciationSounds();
		// Types 1 and 2 reach colour selection through this call rather than from Start.
		StartCoroutine("MoveColorIcon");
	}
	IEnumerator MoveColorIcon()
	{
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("colorIcon"), iTween.Hash("x", 1.9f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.easeInOutBack));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		// Keeps pulsing until showcolors scales the icon back to 1.
		iTween.ScaleTo(GameObject.Find("colorIcon"), iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1), "time", 1f, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
	}
	
	/// <summary>
	/// Same pour pattern as sprinklePar, but it fills colorpowder. It then clears the hand and
	/// icon, brings the water bottle in, and points the hint at it.
	/// </summary>
	IEnumerator sprinklePar2()
	{
		yield return new WaitForSeconds(1);
		// Enabling MoveBtns on the back button here makes it available once colour has been
		// chosen.
		GameObject.Find("back").GetComponent<MoveBtns>().enabled = true;
		GameObject.Find("starchPar").GetComponent<ParticleSystem>().Play();
		GameObject.Find("powderS").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.2f);
		iTween.ScaleTo(GameObject.Find("colorpowder"), iTween.Hash("y", 1f,"time",5f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(5);
		GameObject.Find("starchPar").GetComponent<ParticleSystem>().Stop();
		GameObject.Find("powderS").GetComponent<AudioSource>().Stop();
		Mainmenu.apriciationSounds();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("hand11"), iTween.Hash("x", -9.16f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("colorIcon"), iTween.Hash("x", -9.16f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.effectSounds();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("bottle"), iTween.Hash("x", 2.85f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		// The pointer jumps to the bottle and repeats a 1 s move to the bowl point (1.1, -1.12),
		// because looptype loop restarts it from the start position each time.
		ind.transform.localPosition = new Vector3(3.04f,-0.06f);
		iTween.MoveTo(ind, iTween.Hash("position", new Vector3(1.1f, -1.12f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
	}
	
	/// <summary>
	/// Moves the bottle over the bowl and tilts it to 123.76 degrees. Water scales to 1 over 4 s
	/// while the stream plays, then the bottle tilts back and leaves. The glue bottle then enters
	/// and the pointer loops from it to the bowl.
	/// </summary>
	IEnumerator GiveWater()
	{
		iTween.MoveTo(GameObject.Find("bottle"), iTween.Hash("position", new Vector3(1.42f, 2.15f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		Debug.Log("in rot");
		iTween.RotateTo(GameObject.Find("bottle"), iTween.Hash("z", 123.76f, "time", 1f, "Easetype", iTween.EaseType.linear));
		Mainmenu.effectSounds();
		yield return new WaitForSeconds(1);
		GameObject.Find("waterpar").GetComponent<ParticleSystem>().Play();
		GameObject.Find("waterSnd").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(0.1f);
		iTween.ScaleTo(GameObject.Find("water"), iTween.Hash("scale", new Vector3(1, 1, 1),"time",4f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(4);
		GameObject.Find("waterpar").GetComponent<ParticleSystem>().Stop();
		GameObject.Find("waterSnd").GetComponent<AudioSource> ().Stop ();
		yield return new WaitForSeconds(1);
		iTween.RotateTo(GameObject.Find("bottle"), iTween.Hash("z", 0f, "time", 1f, "Easetype", iTween.EaseType.linear));
		Mainmenu.effectSounds();
		yield return new WaitForSeconds(1);
		// Position (7.1, 2.15) is to the right of the scene, taking the bottle away.
		iTween.MoveTo(GameObject.Find("bottle"), iTween.Hash("position", new Vector3(7.1f, 2.15f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.apriciationSounds();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("gluebottle"), iTween.Hash("x", 2.85f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		ind.SetActive(true);
		ind.transform.localPosition = new Vector3(3.56f,0.65f);
		// Same looping hint as for the water bottle, but starting from the glue bottle's spot.
		iTween.MoveTo(ind, iTween.Hash("position", new Vector3(1.1f,-1.12f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
		
	}
	
	/// <summary>
	/// Brings the glue bottle over the bowl, turns it over, bobs it, grows and drops the glue into
	/// the bowl, then rights it and sends it off before branching by type.
	/// </summary>
	IEnumerator pourGlue()
	{
		iTween.MoveTo(GameObject.Find("gluebottle"), iTween.Hash("position", new Vector3(0.03f,2.47f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		iTween.RotateTo(GameObject.Find("gluebottle"), iTween.Hash("z", 179.73f, "time", 1f, "Easetype", iTween.EaseType.linear));
		Mainmenu.effectSounds();
		yield return new WaitForSeconds(1);
		// A pingpong tween never finishes by itself, so the bob runs until iTween.Stop two seconds
		// later.
		iTween.MoveTo(GameObject.Find("gluebottle"), iTween.Hash("y", 1.66f, "time", 0.5f, "islocal",true, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		Mainmenu.effectSounds();
		yield return new WaitForSeconds(2);
		// iTween.Stop halts every tween on the bottle, which ends the bob before the glue grows.
		iTween.Stop(GameObject.Find("gluebottle"));
		iTween.ScaleTo(GameObject.Find("glue"), iTween.Hash("y", 1f,"time",1f, "easetype", iTween.EaseType.linear));
		GameObject.Find ("glueS").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("glue"), iTween.Hash("y", 2.15f, "time", 0.5f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(0.7f);
		// This runs after the 0.5 s drop has had 0.7 s to finish, and reparenting makes the glue
		// move with the bowl from then on.
		GameObject.Find("glue").transform.parent = GameObject.Find("bowl").transform;
		yield return new WaitForSeconds(0.2f);
		iTween.RotateTo(GameObject.Find("gluebottle"), iTween.Hash("z", 0f, "time", 1f, "Easetype", iTween.EaseType.linear));
		Mainmenu.effectSounds();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("gluebottle"), iTween.Hash("x", 6.19f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		Mainmenu.apriciationSounds();
		yield return new WaitForSeconds(1);
		// Types 1 and 3 go to shaving foam; type 2 and any other value go to glitter.
		if(PlayerPrefs.GetInt("type") == 1 || PlayerPrefs.GetInt("type") == 3)
		{
		StartCoroutine("MoveShavingFoam");
		}
		else
		{
			StartCoroutine("moveGlitter");
		}
	}

	/// <summary>
	/// Brings in the glitter jar and spoon, then loops the pointer upward from below toward the
	/// jar, from (-0.9, -4.78) to (-0.63, 1.35).
	/// </summary>
	IEnumerator moveGlitter()
	{
		iTween.MoveTo(GameObject.Find("GlitterJar"), iTween.Hash("x", -2.6f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
        Mainmenu.moveSounds();
		yield return new WaitForSeconds (1);
		GameObject.Find ("spi2").GetComponent<ParticleSystem> ().Play ();
		iTween.MoveTo(GameObject.Find("spoon"), iTween.Hash("x", 1.36f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
        Mainmenu.moveSounds();
		yield return new WaitForSeconds (1);
		ind.transform.localPosition = new Vector3(-0.9f, -4.78f);
		ind.SetActive (true);
		iTween.MoveTo(ind, iTween.Hash("position", new Vector3(-0.63f, 1.35f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
		
	}
	
	/// <summary>
	/// Unlike the earlier hints, this one uses the pointer's Animator instead of a looping tween,
	/// and it enables the can's button so AddFoam can be triggered.
	/// </summary>
	IEnumerator MoveShavingFoam()
	{
		iTween.MoveTo(GameObject.Find("shavingFoam"), iTween.Hash("x", 2.17f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
        Mainmenu.moveSounds();
		yield return new WaitForSeconds (1);
		GameObject.Find("shavingFoam").GetComponent<tk2dButton>().enabled = true;
		ind.transform.localPosition = new Vector3(2.8f,0.46f);
		ind.SetActive (true);
		ind.GetComponent<Animator> ().enabled = true;
		
			
	}
	
	/// <summary>
	/// Runs once per press of the shaving foam can, and GameManager.flag tells the two presses
	/// apart. The button and pointer are switched off first so a press during the animation is
	/// ignored.
	/// </summary>
	IEnumerator AddFoam()
	{
		GameObject.Find("shavingFoam").GetComponent<tk2dButton>().enabled = false;
		ind.SetActive(false);
		ind.GetComponent<Animator> ().enabled = false;
		// On the first press flag is still true from Start. Clearing it means the next press takes
		// the spray branch, after the can has been tilted to 117 degrees and positioned with its
		// button re-enabled.
		if(GameManager.Instance.flag)
		{
			GameManager.Instance.flag = false;
			iTween.RotateTo(GameObject.Find("shavingFoam"), iTween.Hash("z", 117f, "time", 1f, "Easetype", iTween.EaseType.linear));
			Mainmenu.effectSounds();
			yield return new WaitForSeconds(1);
			iTween.MoveTo(GameObject.Find("shavingFoam"), iTween.Hash("position", new Vector3(1.96f, 0.79f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (1);
			GameObject.Find("shavingFoam").GetComponent<tk2dButton>().enabled = true;
			ind.SetActive (true);
			ind.GetComponent<Animator> ().enabled = true;
		}
		else
		{
			// On the second press the can lifts, foam particles and sound play, and foam scales to
			// 1 over 3 s. The can then returns upright and leaves.
			iTween.MoveTo(GameObject.Find("shavingFoam"), iTween.Hash("y", 1.3f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
			GameObject.Find("shavPar").GetComponent<ParticleSystem>().Play();
			GameObject.Find("sprayfoam").GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(0.5f);
			iTween.ScaleTo(GameObject.Find("foam"), iTween.Hash("scale", new Vector3(1, 1, 1),"time",3f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(3);
			GameObject.Find("shavPar").GetComponent<ParticleSystem>().Stop();
			GameObject.Find("sprayfoam").GetComponent<AudioSource>().Stop();
			yield return new WaitForSeconds(2);
			iTween.MoveTo(GameObject.Find("shavingFoam"), iTween.Hash("x", 2.17f, "time", 0.5f, "islocal",true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.5f);
			iTween.RotateTo(GameObject.Find("shavingFoam"), iTween.Hash("z", 0f, "time", 1f, "Easetype", iTween.EaseType.linear));
			Mainmenu.effectSounds();
			yield return new WaitForSeconds(1);
			iTween.MoveTo(GameObject.Find("shavingFoam"), iTween.Hash("x", 7.1f, "time", 0.5f, "islocal",true, "easetype", iTween.EaseType.linear));
			Mainmenu.moveSounds();
			yield return new WaitForSeconds(1);
			Mainmenu.apriciationSounds();
			// Type 1 goes to mixing and type 3 goes to toothpaste. Any other type stops here with
			// nothing further started.
			if(PlayerPrefs.GetInt("type") == 1)
			{
				StartCoroutine("MixAllIngredients");
			}
			else if(PlayerPrefs.GetInt("type") == 3)
			{
				iTween.MoveTo(GameObject.Find("toothpaste"), iTween.Hash("x", 0.09f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
				Mainmenu.moveSounds();
				// The paste collider is switched on here, as the tube arrives.
				GameObject.Find("paste").GetComponent<BoxCollider>().enabled = true;
				yield return new WaitForSeconds(1);
				GameObject.Find("toothpaste").GetComponent<tk2dButton>().enabled = true;
				ind.transform.localPosition = new Vector3(1.15f,2.56f);
				ind.SetActive(true);
				ind.GetComponent<Animator> ().enabled = true;
			}
			
		}
	}
	
	/// <summary>
	/// Squeezes the tube by narrowing its x scale to 0.7 while the paste grows to y 1. It then
	/// shakes the tube, drops the paste to y -3.87, restores the tube and sends it off. Finally it
	/// brings the bead jar in with a looping pointer.
	/// </summary>
	IEnumerator pourtoothPaste()
	{
		GameObject.Find("tpar").GetComponent<ParticleSystem>().Play();
		GameObject.Find("pS").GetComponent<AudioSource>().Play();
		ind.SetActive(false);
		ind.GetComponent<Animator> ().enabled = false;
		GameObject.Find("toothpaste").GetComponent<tk2dButton>().enabled = false;
		iTween.ScaleTo(GameObject.Find("toothpaste"), iTween.Hash("x", 0.7f,"time",1f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(GameObject.Find("paste"), iTween.Hash("y", 1f,"time",1f, "easetype", iTween.EaseType.linear));
		GameObject.Find ("glueS").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(1);
		iTween.ShakeRotation(GameObject.Find("toothpaste"), iTween.Hash("amount", new Vector3(1,1,1),"time",1f, "islocal",true, "easetype", iTween.EaseType.spring));
		Mainmenu.effectSounds();
		iTween.MoveTo(GameObject.Find("paste"), iTween.Hash("y", -3.87f, "time", 0.2f, "islocal",true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(GameObject.Find("toothpaste"), iTween.Hash("x", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("toothpaste"), iTween.Hash("x", 6.32f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		Mainmenu.apriciationSounds();
		iTween.MoveTo(GameObject.Find("beadsJar"), iTween.Hash("x", -2.32f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		GameObject.Find("spi").GetComponent<ParticleSystem>().Play();
		GameObject.Find("particle2").GetComponent<AudioSource>().Play();
		ind.transform.localPosition = new Vector3(-0.63f,-3.84f);
		ind.SetActive (true);
		iTween.MoveTo(ind, iTween.Hash("position", new Vector3(-0.63f, 1.35f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
		
		
	}
	
	/// <summary>
	/// After 1 s the bowl front's sorting order is set to 27, and the hand mixer moves across and
	/// then down. Its collider is enabled and flag1 is raised, which starts the ring fill in
	/// Update.
	/// </summary>
	IEnumerator MixAllIngredients()
	{
		yield return new WaitForSeconds(1);
		// A higher sortingOrder draws bowlfr over sprites with lower orders in the same sorting
		// layer.
		GameObject.Find("bowlfr").GetComponent<SpriteRenderer>().sortingOrder = 27;
		iTween.MoveTo(GameObject.Find("handmixer"), iTween.Hash("x", 0.48f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("handmixer"), iTween.Hash("y", 2.6f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		GameObject.Find("handmixer").GetComponent<BoxCollider>().enabled = true;
		GameManager.Instance.flag1 = true;
	}
	
	/// <summary>
	/// Ends a mixing pass. It clears fg3, waits 1 s, stops the mixer animation and sound, and for
	/// type 3 freezes all 16 beads. After 2 more seconds it may reset the ring.
	/// </summary>
	IEnumerator stopanimator()
	{
		GameManager.Instance.fg3 = false;
		yield return new WaitForSeconds(1);
		GameObject.Find("mixer").GetComponent<Animator>().enabled = false;
        GameObject.Find ("mixingS").GetComponent<AudioSource> ().Stop ();
		if(PlayerPrefs.GetInt("type") == 3)
		{
			GameManager.Instance.beadfg = false;
			// Disabling MoveBeads and stopping each bead's tweens leaves every bead where it is.
			for(int a = 0; a < 16; a++)
			{
				beads[a].GetComponent<MoveBeads>().enabled = false;
				iTween.Stop(beads[a]);
			}
		}
		yield return new WaitForSeconds(2);
		Debug.Log("In stopAnim");
		// Only the first call after the ring last completed resets it and shows the arrow.
		// Repeated calls before Update sets imc back to 0 leave the ring running as it is.
		if(imc == 0)
		{
			imc++;
			im.GetComponent<Image>().fillAmount = 0;
			arrowind.SetActive(true);
			GameManager.Instance.flag1 = true;
		}
	}
	/// <summary>
	/// Restarts the ring 0.3 s after Update saw it full, so with flag1 set again the fill repeats
	/// from 0.
	/// </summary>
	IEnumerator showRoundInd()
	{
		yield return new WaitForSeconds(0.3f);
		im.GetComponent<Image>().fillAmount = 0;
		GameManager.Instance.flag1 = true;
	}
	
	/// <summary>
	/// Final step: freezes the beads for type 3, lifts the mixer to y 4 and slides it off to x 7.3.
	/// It then plays the celebration particles and sounds and enables the next button's MoveBtns.
	/// </summary>
	IEnumerator moveHandBack()
	{
		if(PlayerPrefs.GetInt("type") == 3)
		{
			GameManager.Instance.beadfg = false;
			for(int a = 0; a < 16; a++)
			{
				beads[a].GetComponent<MoveBeads>().enabled = false;
				iTween.Stop(beads[a]);
			}
		}
		iTween.MoveTo(GameObject.Find("handmixer"), iTween.Hash("y", 4f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("handmixer"), iTween.Hash("x", 7.3f, "time", 2f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds ();
		GameObject.Find("Ending celebrations").GetComponent<ParticleSystem>().Play();
		GameObject.Find("particle2").GetComponent<AudioSource>().Play();
		Mainmenu.apriciationSounds();
		GameObject.Find("next").GetComponent<MoveBtns>().enabled = true;
	}
	/// <summary>
	/// Stops the mixer animation and sound, and the beads for type 3, after only 0.1 s. Unlike
	/// stopanimator it leaves the ring, arrow and imc as they are.
	/// </summary>
	IEnumerator enableColl()
	{
		yield return new WaitForSeconds(0.1f);
		GameObject.Find("mixer").GetComponent<Animator>().enabled = false;
        GameObject.Find ("mixingS").GetComponent<AudioSource> ().Stop ();
		if(PlayerPrefs.GetInt("type") == 3)
		{
			GameManager.Instance.beadfg = false;
			for(int a = 0; a < 16; a++)
			{
				beads[a].GetComponent<MoveBeads>().enabled = false;
				iTween.Stop(beads[a]);
			}
		}
		yield return new WaitForSeconds(0.5f);
		
	}
	/// <summary>
	/// Plays the colour system chosen in selectColor and tilts the jar to -106 degrees. glit2
	/// scales to (0.526, 0.334) over 3 s while glitter falls. The jar then rights itself, the spoon
	/// shakes while glit2 shrinks to y 0.1, and both props leave before mixing starts.
	/// </summary>
	IEnumerator pourGlitter()
	{
		pjar.GetComponent<ParticleSystem>().Play();
		Mainmenu.ClickSounds();
		// Disabling the jar's button keeps a second tap from restarting the pour.
		GameObject.Find("GlitterJar").GetComponent<tk2dButton>().enabled = false;
		ind.SetActive (false);
		ind.GetComponent<Animator>().enabled = false;
		iTween.RotateTo(GameObject.Find("GlitterJar"), iTween.Hash("z", -106f, "time", 1f, "Easetype", iTween.EaseType.linear));
		Mainmenu.effectSounds();
		yield return new WaitForSeconds(1.1f);
		GameObject.Find("glitterpar").GetComponent<ParticleSystem>().Play();
		GameObject.Find("powderS").GetComponent<AudioSource>().Play();
		iTween.ScaleTo(GameObject.Find("glit2"), iTween.Hash("scale", new Vector3(0.526f, 0.334f, 1f),"time",3f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(3);
		GameObject.Find("glitterpar").GetComponent<ParticleSystem>().Stop();
		GameObject.Find("powderS").GetComponent<AudioSource>().Stop();
		yield return new WaitForSeconds(1);
		iTween.RotateTo(GameObject.Find("GlitterJar"), iTween.Hash("z", 0f, "time", 1f, "Easetype", iTween.EaseType.linear));
		Mainmenu.effectSounds();
		yield return new WaitForSeconds(1);
		// Raising flag2 makes Update add 0.1 to glitterinbowl's alpha each frame until it reaches
		// 0.9.
		GameManager.Instance.flag2 = true;
		iTween.ShakeRotation(GameObject.Find("spoon"), iTween.Hash("amount", new Vector3(1,1,1),"time",3f, "islocal",true, "easetype", iTween.EaseType.spring));
		Mainmenu.effectSounds();
		iTween.ScaleTo(GameObject.Find("glit2"), iTween.Hash("scale", new Vector3(0.526f, 0.1f, 1f),"time",2.5f, "easetype", iTween.EaseType.linear));
		GameObject.Find("spoonpar1").GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(3);
		GameObject.Find("spoonpar1").GetComponent<ParticleSystem>().Stop();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("spoon"), iTween.Hash("x", 7.76f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("GlitterJar"), iTween.Hash("x", -6.62f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		Mainmenu.apriciationSounds();

		
		StartCoroutine("MixAllIngredients");
	}
	
	/// <summary>
	/// Tilts the bead jar in three steps (-55.57, -101.174, -143.49 degrees) while the named beads
	/// inside shift to follow the tilt. It then throws all 16 beads out one by one, reparents them
	/// to the bowl, rights the jar, sends it off and starts mixing.
	/// </summary>
	IEnumerator PourBeads()
	{
		GameObject.Find ("bjpar").GetComponent<ParticleSystem>().Play();
		GameObject.Find("pS").GetComponent<AudioSource>().Play();
		GameObject.Find("beadsJar").GetComponent<tk2dButton>().enabled = false;
		ind.SetActive (false);
		ind.GetComponent<Animator>().enabled = false;
		iTween.RotateTo(GameObject.Find("beadsJar"), iTween.Hash("z", -55.57f, "time", 1f, "Easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("b5 (1)"), iTween.Hash("position", new Vector3(0.14f, 0.58f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("b1 (1)"), iTween.Hash("position", new Vector3(-0.34f, 0.11f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("b5"), iTween.Hash("position", new Vector3(-0.39f, -0.36f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		
		
		yield return new WaitForSeconds(1);
		
		
		GameObject.Find("beadcontainerS").GetComponent<AudioSource>().Play();
		
		iTween.RotateTo(GameObject.Find("beadsJar"), iTween.Hash("z", -  101.174f, "time", 1f, "Easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("b5 (1)"), iTween.Hash("position", new Vector3(0.29f, 1.06f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("b6 (1)"), iTween.Hash("position", new Vector3(0.31f, 0.66f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("b1 (1)"), iTween.Hash("position", new Vector3(-0.06f, 0.78f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("b5"), iTween.Hash("position", new Vector3(-0.18f, 0.3f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(GameObject.Find("b1"), iTween.Hash("position", new Vector3(-0.36f, -0.45f), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1);
		GameObject.Find("beadcontainerS").GetComponent<AudioSource>().Play();
		
		
		iTween.RotateTo(GameObject.Find("beadsJar"), iTween.Hash("z", -  143.49f, "time", 1f, "Easetype", iTween.EaseType.linear));
		Mainmenu.effectSounds();
		
		for(int i=0;i<16;i++)
		{
			
			// Gives a random x near the jar mouth between -0.26 and 0.23.
			float tx = UnityEngine.Random.Range(0.23f, -0.26f);
			
			iTween.MoveTo(beads[i], iTween.Hash("position", new Vector3(tx, 1.05f), "time", 0.4f, "islocal",true, "easetype", iTween.EaseType.linear));
			// The landing move is issued 0.3 s into the 0.4 s move to the mouth. With the 0.1 s
			// wait below, each bead takes 0.4 s, so all 16 take about 6.4 s.
			yield return new WaitForSeconds(0.3f);
			// Gives a landing spot with x between -0.1 and 2.17 and y between 3.52 and 3.70, in
			// the bead's local space.
			float xbd=UnityEngine.Random.Range(2.17f,-0.1f);
			float ybd=UnityEngine.Random.Range(3.52f,3.70f);
			iTween.MoveTo(beads[i], iTween.Hash("position", new Vector3(xbd, ybd), "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.1f);
			GameObject.Find("beadsS").GetComponent<AudioSource>().Play();
		}
		yield return new WaitForSeconds(1);
		Mainmenu.apriciationSounds();
		for(int a=0;a<16;a++)
		{
			
			
			// Reparenting makes the beads move with the bowl, and it happens only after the last
			// landing tween has had 1 s to finish.
			beads[a].transform.parent = GameObject.Find("bowl").transform;
		}
		yield return new WaitForSeconds(0.1f);
		iTween.RotateTo(GameObject.Find("beadsJar"), iTween.Hash("z", 0f, "time", 1f, "Easetype", iTween.EaseType.linear));
		Mainmenu.effectSounds();
		yield return new WaitForSeconds(1);
		iTween.MoveTo(GameObject.Find("beadsJar"), iTween.Hash("x", -13.7f, "time", 1f, "islocal",true, "easetype", iTween.EaseType.linear));
		Mainmenu.moveSounds();
		yield return new WaitForSeconds(1);
		GameObject.Find("letsmakepaste").GetComponent<AudioSource>().Play();
		 StartCoroutine("MixAllIngredients");
	}
	
	/// <summary>
	/// Sets DProjectManager.isFormGamePlay and then loads the scene at build index 4.
	/// </summary>
	public void next()
	{
		DProjectManager.isFormGamePlay = true;
		Mainmenu.ClickSounds();
		GameObject.Find ("nextPar").GetComponent<ParticleSystem>().Play();
		SceneManager.LoadScene (4);
	}
	
	/// <summary>
	/// Loads the scene at build index 2.
	/// </summary>
	public void back()
	{
		Mainmenu.ClickSounds();
		GameObject.Find ("backPar").GetComponent<ParticleSystem>().Play();
		SceneManager.LoadScene (2);
	}
	
	void Update ()
	{
			if(GameManager.Instance.flag1)
			{
				// Adds 0.02 each frame, so a ring from 0 fills in about 50 frames, under a second
				// at 60 frames per second. Because the step is per frame, the fill time depends on
				// the frame rate.
				if (im.fillAmount < 1) 
				{
					im.GetComponent<Image>().fillAmount += 0.02f;
				} 
				else 
				{
					// Clearing flag1 stops the fill, imc 0 lets the next stopanimator reset the
					// ring again, and showRoundInd restarts it after 0.3 s.
					GameManager.Instance.flag1 = false;
					imc = 0;
					StartCoroutine("showRoundInd");
				}
			}
		if(GameManager.Instance.flag2)
		{
			// This forces the colour to white on every frame and raises only the alpha. Starting
			// from 0, the alpha reaches the 0.9 check after about nine or ten frames, depending on
			// float rounding.
			GameObject.Find("glitterinbowl").GetComponent<SpriteRenderer>().color = new Color(1,1,1, GameObject.Find("glitterinbowl").GetComponent<SpriteRenderer>().color.a + 0.1f);
			if(GameObject.Find("glitterinbowl").GetComponent<SpriteRenderer>().color.a >=0.9f)
			{
				GameObject.Find("starPar").GetComponent<ParticleSystem>().Play();
				GameObject.Find ("wowshiningglitter").GetComponent<AudioSource>().Play();
				// Clearing flag2 stops the fade, so the star particles and sound play only once
				// per glitter pour.
				GameManager.Instance.flag2 = false;
			}
		}
	}
}
