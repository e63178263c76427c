/*
 * Collects the ten inspector arrays into the static charList in order, so charList[0] is
 * character1 and charList[9] is character10.
 */
using UnityEngine;
using System.Collections;

public class FCharacterList : MonoBehaviour {
    
    public GameObject[] character1;
    public GameObject[] character2;
    public GameObject[] character3;
    public GameObject[] character4;
    public GameObject[] character5;
    public GameObject[] character6;
    public GameObject[] character7;
    public GameObject[] character8;
    public GameObject[] character9;
    public GameObject[] character10;

    /// <summary>
    /// Being static, the list outlives this object and is shared. Each Start appends ten more
    /// entries instead of replacing the old ones.
    /// </summary>
    public static ArrayList charList = new ArrayList();

	// Use this for initialization
	void Start () {
        charList.Add(character1);
        charList.Add(character2);
        charList.Add(character3);
        charList.Add(character4);
        charList.Add(character5);
        charList.Add(character6);
        charList.Add(character7);
        charList.Add(character8);
        charList.Add(character9);
        charList.Add(character10);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
