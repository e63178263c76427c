/*
 * Shows one item in a bucket each time it receives the Generate message. It hides the first four
 * objects, activates parent and turns on a single object. Further Generate calls are ignored until
 * alreadyGenerate is cleared, which CAnimationReset and the bomb tap in CHitting do.
 */
using UnityEngine;

public class CGeneratingObjects : MonoBehaviour {

	public GameObject[] objects;
	public GameObject parent;
	private Animator anim;
	int x;
	int k;
	[HideInInspector]public bool alreadyGenerate;

	// Use this for initialization
	void Awake () {
		anim = parent.GetComponent<Animator>();
	}

        // Use this for initialization
    void Start () 
	{

	}

	// Update is called once per frame
	void Update () {
		

	}
    
    void Generate()
    {
        if(CCAppController.Ctimeover == false && alreadyGenerate == false)
        {
            for(int i = 0;i<4;i++)
            {
                objects[i].SetActive(false);
            }
            parent.SetActive(true);
            // k starts at 0. Calls one to six raise it to 6 and show index 0, 1 or 2. The seventh
            // call sees 6, shows index 3 (Range(3,4) always gives 3) and resets k.
            if(k >= 6)
            {
                x = Random.Range(3,4);
                objects[x].SetActive(true);
                alreadyGenerate = true;
                k = 0;
            }
            else
            {
                k++;
                x = Random.Range(0,3);
                objects[x].SetActive(true);
                alreadyGenerate = true;
            }
        }

    }

	void Down()
	{

			anim.SetTrigger("Down");

	}
}
