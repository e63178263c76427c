/*
 * Loads a dialog banner image and opens its store link on tap, using URLs that GetLink stored
 * under "Dialog" + itemNumber keys. If that slot's store URL equals AdsIds.appId, slot 7's image
 * and link are used instead. The same flag set in ChangeIcon is read again by ImageClicked, so the
 * link matches the image shown. Nothing is loaded when RemoveAds is 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DialogueBanners : MonoBehaviour {
    public int itemNumber;

    public Image myBanner;

    private bool same;

    private WWW www;


    void Awake()
    {
    }

	// Use this for initialization
	void Start () {

        if(PlayerPrefs.GetInt("RemoveAds")!=1) {
		    ChangeIcon();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void ChangeIcon() {

        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            same = false;

            // With itemNumber 3, the key read here is "Dialog3BannerStoreUrl".
            if (PlayerPrefs.GetString("Dialog" + itemNumber + "BannerStoreUrl") == AdsIds.appId)
            {
                same = true;
            }

            if (!same)
            {
                StartCoroutine(downloadImg(PlayerPrefs.GetString("Dialog" + itemNumber + "BannerImageUrl")));
            }
            else
            {
                StartCoroutine(downloadImg(PlayerPrefs.GetString("Dialog7" + "BannerImageUrl")));
            }

        }
	}

    public void ImageClicked()
    {
        if (!same)
        {
            Application.OpenURL(PlayerPrefs.GetString("Dialog" + itemNumber + "BannerStoreUrl"));
        }
        else
        {
            Application.OpenURL(PlayerPrefs.GetString("Dialog7" + "BannerStoreUrl"));
        }
    }
	private IEnumerator downloadImg(string url){

        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
	        // LoadImageIntoTexture resizes this 1x1 texture to the downloaded image, so the Rect
	        // below covers the whole image and the pivot sits at its center.
	        Texture2D texture = new Texture2D(1,1);
	        WWW www = new WWW(url);
	        yield return www;
	        www.LoadImageIntoTexture(texture);
	        www.Dispose();
            Sprite image = Sprite.Create(texture,new Rect(0,0,texture.width,texture.height),new Vector2(0.5f,0.5f));
	        // overrideSprite changes what the Image displays while leaving its assigned sprite in
	        // place.
	        myBanner.overrideSprite = image;
        }
	}
}
