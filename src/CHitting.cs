/*
 * Handles a tap on one spawned item, choosing the effect by characterType. Type 1 adds 5 to the
 * score, 2 adds 2 seconds to the Timmer object's CTimer, and 3 adds 20. Type 4 is a bomb that
 * resets the round and reloads the scene. Taps are ignored while the back screen is open, time is
 * over or a bomb is being handled.
 */
using UnityEngine;

public class CHitting : MonoBehaviour {

	public int characterType;
	public GameObject parent;
	private Animator anim;
	public GameObject bomb;
	private GameObject objectinstantiate;
	public GameObject charscore;
	public GameObject coinscore;
	public GameObject time;
    private GameObject inst;
	
	bool coin = false;
	bool character = false;
	bool clock = false;
	// Use this for initialization
	void Awake () 
	{
		anim = parent.GetComponent<Animator>();
	}
	// Use this for initialization
	void Start () 
	{
  
    }

	/// <summary>
	/// Clearing the flag on each enable lets a reused item score once per appearance. Until the
	/// object is disabled and enabled again, the flag blocks repeat taps.
	/// </summary>
	void OnEnable()
	{

		if(characterType == 3)
		{
			coin = false;
		}
		if(characterType == 1)
		{
			character = false;
		}
		if(characterType == 2)
		{
			clock = false;
		}
	}
	void OnDisable()
	{
    }
	
	// Update is called once per frame
	void Update () 
	{
		
		if(!CCAppController.backScreen && !CCAppController.Ctimeover && !CCAppController.Cbombing && Utility.isClicked_2D(GetComponent<Collider2D>()))
        {
            // The tap sound starts only when sound is on and it is not already playing, so rapid
            // taps do not restart it.
            if (CCAppController.volume && !GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }

            //Bomb
            if (characterType == 4)
            {
                Debug.LogError("Inside Character Type == 4");
                // isReplay makes MiniGame.Start open the replay dialogue after the reload below.
                DProjectManager.isReplay = true;
                CCAppController.Cbombing = true;
                objectinstantiate = Instantiate(bomb, transform.position, transform.rotation);

                gameObject.GetComponentInParent<CGeneratingObjects>().alreadyGenerate = false;
                GetComponent<Renderer>().enabled = false;
                Debug.LogError("Application Reloaded");
                // The shared flags are reset by hand before LoadLevel because static fields keep
                // their values across scene loads.
                CCAppController.Cscore = 0;
                
                CCAppController.Ctimeover = false;
                CCAppController.Cbombing = false;
                CCAppController.gameOver = false;
                Application.LoadLevel(Application.loadedLevel);
            }
            else
            {
                //character add
                if (characterType == 1 && !character)
                {

                    CCAppController.Cscore = CCAppController.Cscore + 5;
                    character = true;
                    anim.SetTrigger("Scale");
                    inst = Instantiate(charscore, transform.position, transform.rotation);
                }
                //Clock Add
                if (characterType == 2 && !clock)
                {

                    anim.SetTrigger("Scale");
                    clock = true;
                    GameObject t = GameObject.Find("Timmer");
                    t.GetComponent<CTimer>().timer = t.GetComponent<CTimer>().timer + 2;
                    inst = Instantiate(time, transform.position, transform.rotation);
                }

                //Coin Add
                if (characterType == 3 && !coin)
                {
                    CCAppController.Cscore = CCAppController.Cscore + 20;
                    coin = true;
                    anim.SetTrigger("Scale");
                    inst = Instantiate(coinscore, transform.position, transform.rotation);
                }
            }
            
        }
	}
}
