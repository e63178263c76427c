using UnityEngine;

public class BgSoundScript : MonoBehaviour
{
    void Start()
    {
    
       
      
        // Keeps the background music object alive across scene loads.
        DontDestroyOnLoad(gameObject);
       
    }
    // Update is called once per frame
    void Update()
    {
       

    }

}
