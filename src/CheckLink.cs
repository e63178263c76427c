/*
 * After a one-second delay, and only while RemoveAds is not 1, picks the scene's banner from flags
 * that GetLink stores. A "YES" flag hides the AdMob banner and shows the promotion banner a second
 * later; otherwise AdMob is requested and the promotion object is turned off.
 */
using UnityEngine;

public class CheckLink : MonoBehaviour {
	public GameObject moreGames;

	public GameObject promotionBanner;
	// Use this for initialization
	void Start () {
        if(PlayerPrefs.GetInt("RemoveAds")!=1)
		    Invoke ("CheckNow", 1.0f);
	}

	void CheckNow() {
        // RemoveAds is read again because the value can change during the one-second Invoke delay.
        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            if (PlayerPrefs.GetString("CanShowPromotionBanner") == "YES")
            {
                AdMob.HideBanner();
                Invoke("ShowPromotionBanner", 1.0f);
            }
            else
            {
                AdMob.RequestBanner();
                promotionBanner.SetActive(false);
            }

            // The more-games object is shown only in scene index 1 when promotion icons are
            // allowed.
            if(PlayerPrefs.GetString ("CanshowPromotionIcons")=="YES" && Application.loadedLevel == 1) {
                moreGames.SetActive(true);
            }
        }
	}

	void ShowPromotionBanner() {
		promotionBanner.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
