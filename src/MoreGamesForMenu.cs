/*
 * Cycles a promotional icon through slots 1 to 6 every 12 s while the RemoveAds preference is not
 * 1. Each image URL comes from PlayerPrefs. A slot whose dialog store link equals this app's id is
 * replaced by the Image7Url picture. OnEnable must run first because it caches the Image that
 * downloadImg updates.
 */
using UnityEngine;
using System.Collections;

public class MoreGamesForMenu : MonoBehaviour {


	/// <summary>
	/// Static, so every instance shares one rotation across scenes. It goes 1 to 6 and then wraps
	/// back to 1.
	/// </summary>
	static int currentIcon =0;
	float timer;

	public GameObject promotionImage;
	UnityEngine.UI.Image render;

	bool same;
	WWW www;

	float changeIconTimer = 12f;

	void Awake(){
		


	}
	
	void OnEnable(){
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            render = promotionImage.GetComponent<UnityEngine.UI.Image>();
            ChangeIcon();

        }
	}

	void Update(){

        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            timer = timer + Time.deltaTime;

            if (timer >= changeIconTimer)
            {
                timer = 0;
                ChangeIcon();



            }

        }
	}
	
	void ChangeIcon(){

        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            same = false;

            if (currentIcon < 6)
            {
                currentIcon = currentIcon + 1;
            }
            else
            {
                currentIcon = 1;
            }

            // Compares this slot's store link with AdsIds.appId. A match is detected, and
            // Image7Url is shown instead.
            if (PlayerPrefs.GetString("Dialog" + currentIcon + "BannerStoreUrl") == AdsIds.appId)
            {
                same = true;
              
                Debug.Log("Caught Same");

            }

            if (same == false)
            {
                StartCoroutine(downloadImg(PlayerPrefs.GetString("Image" + currentIcon + "Url")));
              
            }
            else
            {
             
                Debug.Log("Get Image 7");
                StartCoroutine(downloadImg(PlayerPrefs.GetString("Image7Url")));
            }

        }


		
	}

	
	IEnumerator downloadImg( string url ){

        // This runs only when RemoveAds is exactly 0. Its callers check for != 1, so any other
        // stored value passes the callers and then stops here.
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            Texture2D texture = new Texture2D(1, 1);

            WWW www = new WWW(url);

            yield return www;

            // The 1×1 placeholder texture is resized to the downloaded image's size.
            www.LoadImageIntoTexture(texture);
            www.Dispose();

            Sprite image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height),
                new Vector2(0.5f, 0.5f));

            // The icon this one replaces was made here too, so it is freed with its texture.
            if (render.overrideSprite != render.sprite)
            {
                Destroy(render.overrideSprite.texture);
                Destroy(render.overrideSprite);
            }
            render.overrideSprite = image;
        }


	}


} 
