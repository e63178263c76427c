/*
 * Drives the main menu. Start runs MoveJelly, which bounces the "green" object with sounds and
 * then chains movebuttons. movebuttons brings in the buttons and logo at half-second steps.
 * btnsfunc carries out a button's action based on its number. The static helpers play a random
 * clip from Resources through named AudioSources, so those objects must exist in whichever scene
 * calls them.
 */
using UnityEngine;
using System.Collections;

public class Mainmenu : MonoBehaviour
{
    /// <summary>
    /// Each static field holds the last clip its helper loaded. Each helper overwrites its field on
    /// every call.
    /// </summary>
    public static AudioClip audio;
    public static AudioClip audio1;
    public static AudioClip audio2;
    public static AudioClip audio3;
    public Sprite on;
    public Sprite off;
	void Start () {
		StartCoroutine("MoveJelly");
        }

   /// <summary>
   /// Moves to local y -2.4 over 1 s, then up to -0.2 over 0.5 s, then back to -2.4. The waits
   /// match the tween times, so each move finishes before the next starts.
   /// </summary>
   IEnumerator MoveJelly ()
   {
       iTween.MoveTo(GameObject.Find("green"),iTween.Hash("y",-2.4f, "time",1f, "islocal",true, "easetype",iTween.EaseType.linear)); 
       yield return new WaitForSeconds(1f);
       GameObject.Find("jelly1").GetComponent<AudioSource>().Play();
       iTween.MoveTo(GameObject.Find("green"),iTween.Hash("y",-0.2f, "time",0.5f, "islocal",true, "easetype",iTween.EaseType.linear)); 
       yield return new WaitForSeconds(0.5f);
       iTween.MoveTo(GameObject.Find("green"),iTween.Hash("y",-2.4f, "time",1f, "islocal",true, "easetype",iTween.EaseType.linear)); 
       GameObject.Find("jelly1").GetComponent<AudioSource>().Play();
       yield return new WaitForSeconds(1f);
       // myobjectScaling is enabled only after the bounce ends.
       GameObject.Find("green").GetComponent<myobjectScaling>().enabled=true;
       StartCoroutine("movebuttons");
   }
        IEnumerator movebuttons(){
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("noadd").GetComponent<MoveBtns>().enabled=true;
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("rateus").GetComponent<MoveBtns>().enabled=true;
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(GameObject.Find("logo"),iTween.Hash("x",0f, "time",1f, "islocal",true, "easetype",iTween.EaseType.easeInOutBack)); 
        GameObject.Find("play").GetComponent<MoveBtns>().enabled=true;
        GameObject.Find("starPar").GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(1f);
        // The logo rocks between its current angle and -7.4 degrees on z indefinitely because of
        // pingPong.
        iTween.RotateTo(GameObject.Find("logo"), iTween.Hash("z",-7.4f, "time",1f,"Easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
        GameObject.Find("Line_004").GetComponent<ParticleSystem>().Play();
      


        }
        /// <summary>
        /// x chooses the action. 1 mutes, 2 loads scene index 2, 3 and 4 only play particles, and 5
        /// unmutes. Every case first plays a click sound and then waits 0.5 s.
        /// </summary>
        IEnumerator btnsfunc(int x){
        ClickSounds();
        switch(x)
        {
           case 1:GameObject.Find("soundPar").GetComponent<ParticleSystem>().Play();
           yield return new WaitForSeconds(0.5f);
           // AudioListener.volume scales every source, so setting it to 0 silences the whole game.
           // The 0.5 s wait before it leaves time for the click sound and particles.
           AudioListener.volume=0;
		  
           Debug.Log("sound Vol 0");
           GameObject.Find("sound").GetComponent<SpriteRenderer>().sprite=off;
           // The sound button's itemNumber is swapped between 5 and 1 so the next press calls the
           // opposite case.
           GameObject.Find("sound").GetComponent < tk2dButton > ().itemNumber=5; 
           break;
           
           case 2:GameObject.Find("playPar").GetComponent<ParticleSystem>().Play();
           yield return new WaitForSeconds(0.5f);
           // Scene index 2 must be listed in the build settings.
           Application.LoadLevel(2);
           break;
           
           case 3:GameObject.Find("ratePar").GetComponent<ParticleSystem>().Play();
           yield return new WaitForSeconds(0.5f);
           break;
           
           case 4:GameObject.Find("addPar").GetComponent<ParticleSystem>().Play();
           yield return new WaitForSeconds(0.5f);
           break;
           
           case 5:GameObject.Find("soundPar").GetComponent<ParticleSystem>().Play();
           yield return new WaitForSeconds(0.5f);
           GameObject.Find("sound").GetComponent<SpriteRenderer>().sprite=on;
           GameObject.Find("sound").GetComponent < tk2dButton > ().itemNumber = 1; 
           GameObject.Find("mainmenuS").GetComponent<AudioSource>().Play();
           Debug.Log("sound Vol 1");
           AudioListener.volume=1;
           break;
        }
        }
          public static void apriciationSounds()
  {
    // Random.Range with int arguments excludes the maximum, so this loads a clip named 1 to 19
    // from Resources/Sound. A missing clip loads as null.
    int rand = Random.Range(1, 20);
    audio = Resources.Load("Sound/" + rand, typeof(AudioClip)) as AudioClip;
    GameObject.Find("AppSnd").GetComponent<AudioSource>().clip = audio;
    GameObject.Find("AppSnd").GetComponent<AudioSource>().Play();     
  }
   /// <summary>
   /// Picks click1 to click6. Changing the clip on the shared "Sndclick" source cuts off any click
   /// still playing.
   /// </summary>
   public static void ClickSounds()
  {
    int rand = Random.Range(1, 7);
    audio1 = Resources.Load("Sound/click" + rand, typeof(AudioClip)) as AudioClip;
    GameObject.Find("Sndclick").GetComponent<AudioSource>().clip = audio1;
    GameObject.Find("Sndclick").GetComponent<AudioSource>().Play(); 
  }
      /// <summary>
      /// Picks effect1 to effect10 and plays it on the "effclick" source.
      /// </summary>
      public static void effectSounds()
  {
    int rand = Random.Range(1, 11);
    audio2 = Resources.Load("Sound/effect" + rand, typeof(AudioClip)) as AudioClip;
    GameObject.Find("effclick").GetComponent<AudioSource>().clip = audio2;
    GameObject.Find("effclick").GetComponent<AudioSource>().Play(); 
  }
     /// <summary>
     /// Picks move1 to move7 and plays it on the "moveclick" source.
     /// </summary>
     public static void moveSounds()
  {
    int rand = Random.Range(1, 8);
    audio3 = Resources.Load("Sound/move" + rand, typeof(AudioClip)) as AudioClip;
    GameObject.Find("moveclick").GetComponent<AudioSource>().clip = audio3;
    GameObject.Find("moveclick").GetComponent<AudioSource>().Play(); 
  }    
	void Update () {
	
		}
}
