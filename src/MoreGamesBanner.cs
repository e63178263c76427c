/*
 * Rotates promotional banners every 10 s unless the RemoveAds preference is 1. Links and image
 * locations are read as PlayerPrefs strings built from a prefix, a banner number and a suffix.
 * ChangeIcon advances the shared banner number, runs Links to spot the entry that points at this
 * app, and downloads the images. Clicked then opens the store link for the banner number that was
 * last chosen.
 */
using UnityEngine;
using System.Collections;

public class MoreGamesBanner : MonoBehaviour
{

    public UnityEngine.UI.Image bottomBannerImage;
    public UnityEngine.UI.Image dialogBannerImage;


    public ResolutionType ResolutionTypeName;

    /// <summary>
    /// Holds the banner slot, 1 or 2, whose store link equals AdsIds.appId. Links only ever sets it
    /// and never clears it, so once found it keeps steering DownloadImage.
    /// </summary>
    int sameNumber;
    int count = 0;
    /// <summary>
    /// Static, so every instance shares one rotation, and it carries over between scenes.
    /// </summary>
    static int currentBanner = 0;
    float changeIconTimer = 10f;
    float timer;
    bool same;
    WWW www;
    /// <summary>
    /// Only the string "YES" turns on the promotion-banner toggling in ChangeIcon.
    /// </summary>
    string swapable = "NO";

    void Awake()
    {


    }
    /// <summary>
    /// Shows a banner as soon as the object is enabled instead of waiting for the first 10 s tick.
    /// </summary>
    void OnEnable()
    {
    


        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            swapable = PlayerPrefs.GetString("SwapBanners");
            ChangeIcon();

        }

    }

    void Update()
    {

        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

            timer += Time.deltaTime;
            if (timer >= changeIconTimer)
            {
                timer = 0;
                ChangeIcon();
            }
        }
    }

    /// <summary>
    /// With swapping on, the 5th call sets CanShowPromotionBanner to NO and the 10th sets it to YES
    /// and restarts the count. Both times CheckLink is told to CheckNow.
    /// </summary>
    void ChangeIcon()
    {

        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {



            if (swapable == "YES")
            {

                count++;

                if (count == 5)
                {
                    PlayerPrefs.SetString("CanShowPromotionBanner", "NO");
                    GameObject.Find("Check Links").GetComponent<CheckLink>().SendMessage("CheckNow");



                }

                if (count == 10)
                {
                    PlayerPrefs.SetString("CanShowPromotionBanner", "YES");
                    count = 0;

                    GameObject.Find("Check Links").GetComponent<CheckLink>().SendMessage("CheckNow");



                }
            }


            // Starting from 0, the sequence runs 1, 2, 1, 2, and so on.
            if (currentBanner < 2)
            {
                currentBanner++;
            }
            else
            {
                currentBanner = 1;
            }

            // Runs before the downloads so that sameNumber is current when DownloadImage picks a
            // slot.
            Links("Banner", 2, "StoreUrl");


            // Landscape uses one banner set for both images. Any other ResolutionType value
            // downloads nothing.
            switch (ResolutionTypeName)
            {


                case ResolutionType.Portrait:
                    DownloadImage("PortraitBottomBanner", "ImageUrl", bottomBannerImage);
                    DownloadImage("PortraitDialgueBanner", "ImageUrl", dialogBannerImage);
                    break;


                case ResolutionType.LandScape:
                    DownloadImage("LandScapeBanner", "ImageUrl", bottomBannerImage);
                    DownloadImage("LandScapeBanner", "ImageUrl", dialogBannerImage);
                    break;


            }


        

        }

    }


    /// <summary>
    /// Opens the link for currentBanner. DownloadImage may have changed currentBanner, so the link
    /// matches the image on show.
    /// </summary>
    public void Clicked()
    {
        Application.OpenURL(PlayerPrefs.GetString("Banner" + currentBanner + "StoreUrl"));

    }





    void DownloadImage(string before, string after, UnityEngine.UI.Image img)
    {

        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

            string url;
            // The slot that links to this app is skipped. For example, with sameNumber 1 and
            // prefix "PortraitBottomBanner", the key is "PortraitBottomBanner2ImageUrl" and
            // currentBanner becomes 2.
            if (sameNumber == 1)
            {
                url = before + 2 + after;
                currentBanner = 2;
            }
            else if (sameNumber == 2)
            {
                url = before + 1 + after;
                currentBanner = 1;
            }
            else
            {
                url = before + currentBanner + after;
            }

            // The built key is looked up to get the actual image URL. A missing key gives an empty
            // string.
            url = PlayerPrefs.GetString(url);
            StartCoroutine(downloadImg(url, img));
        }
    }

    /// <summary>
    /// Checks slots 1 to count. If several match, the last one wins.
    /// </summary>
    void Links(string before, int count, string after)
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {

            for (int h = 1; h <= count; h++)
            {
                if (PlayerPrefs.GetString(before + h + after) == AdsIds.appId)
                {
                    sameNumber = h;
                }
            }

        }
    }



    IEnumerator downloadImg(string url, UnityEngine.UI.Image img)
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            Texture2D texture = new Texture2D(1, 1);

            WWW www = new WWW(url);

            yield return www;

            // LoadImageIntoTexture resizes the 1×1 placeholder to the downloaded image's size.
            www.LoadImageIntoTexture(texture);
            www.Dispose();

            Sprite image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height),
                new Vector2(0.5f, 0.5f));

            // The banner this one replaces was made here too, so it is freed with its texture.
            if (img.overrideSprite != img.sprite)
            {
                Destroy(img.overrideSprite.texture);
                Destroy(img.overrideSprite);
            }
            img.overrideSprite = image;

        }
    }
} 
