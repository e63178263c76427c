/*
 * Fetches promotion settings at startup and copies them into PlayerPrefs for the banner and icon
 * scripts. With no network, and unless RemoveAds is 1, both promotion flags are stored as "NO".
 * Otherwise GetUrl downloads mainServerUrl, and manipulateXMLString turns the plist-style XML into
 * a key-to-value dictionary. Links then copies numbered keys such as Banner1StoreUrl, and
 * ResolutionTypeName chooses which banner image keys are copied. The object is kept across scene
 * loads, so the download can finish after the scene changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class GetLink : MonoBehaviour {
	public static ResolutionType ResolutionTypeName;


	WWW www;
	public static string mainServerUrl;
	public static string myRatingUrl;

	Dictionary<string,string> ratingDictionary = new Dictionary<string, string>();

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
		if (Application.internetReachability == NetworkReachability.NotReachable) {
            if (PlayerPrefs.GetInt("RemoveAds") != 1)
            {
                PlayerPrefs.SetString("CanshowPromotionIcons", "NO");
                PlayerPrefs.SetString("CanShowPromotionBanner", "NO");
                Debug.Log("Error. Check internet connection!");
            }
		} else {
            Debug.Log("internet connection is available : " + GetLink.mainServerUrl);
            if (PlayerPrefs.GetInt("RemoveAds") != 1)
            {
                StartCoroutine(GetUrl(GetLink.mainServerUrl));
            }
        }
	}

	IEnumerator GetUrl(string url) {

        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            www = new WWW(url);

            yield return www;

            // A failed request writes nothing, so flags stored on an earlier run stay in
            // PlayerPrefs.
            if (string.IsNullOrEmpty(www.error))
            {
                ratingDictionary = manipulateXMLString(www.text);

                // The dictionary indexer throws KeyNotFoundException when the response lacks a
                // key; that ends the coroutine, and keys after it are not written.
                PlayerPrefs.SetString("SwapBanners", ratingDictionary["SwapBanners"]);
                PlayerPrefs.SetString("CanshowPromotionIcons", ratingDictionary["CanshowPromotionIcons"]);
                PlayerPrefs.SetString("CanShowPromotionBanner", ratingDictionary["CanShowPromotionBanner"]);

                switch (ResolutionTypeName)
                {

                    case ResolutionType.Portrait:
                        // Portrait copies image URLs for bottom and dialog banners 1 and 2;
                        // LandScape copies only LandScapeBanner1 and 2, and any other value copies
                        // none.
                        Links("PortraitBottomBanner", 2, "ImageUrl");
                        Links("PortraitDialgueBanner", 2, "ImageUrl");
                        break;
                    case ResolutionType.LandScape:
                        Links("LandScapeBanner", 2, "ImageUrl");
                        break;
                }

                Links("Banner", 2, "StoreUrl");
                Links("Image", 7, "Url");
                Links("Dialog", 7, "BannerImageUrl");
                Links("Dialog", 7, "BannerStoreUrl");
            }
        }
    }

	/// <summary>
	/// Keys are before + index + after for index 1 to count: Links("Dialog", 7, "BannerImageUrl")
	/// writes Dialog1BannerImageUrl through Dialog7BannerImageUrl, the keys DialogueBanners reads.
	/// </summary>
	void Links(string before, int count, string after) {

        if (PlayerPrefs.GetInt("RemoveAds") != 1)
        {
            for (int i = 1; i <= count; i++)
            {
                PlayerPrefs.SetString(before + i + after, ratingDictionary[before + i + after]);
            }
        }
	}
   
    Dictionary<string, string> manipulateXMLString(string xmlFile)
    {
    
        List<string> ListOfKeys = new List<string>();
        List<string> ListOfValues = new List<string>();

        Dictionary<string, string> keyValue = new Dictionary<string, string>();

        string key = string.Empty;
        string value = string.Empty;

        // Splitting on the opening tags leaves each piece holding a tag's text followed by its
        // closing tag, such as "SwapBanners</key>" plus whitespace for a key.
        string[] xmlSplit = xmlFile.Split(new string[]{ "<key>", "<string>", "<integer>" }, System.StringSplitOptions.None);

        foreach (string node in xmlSplit)
        {
                  
            if (node.Contains("</key>"))
            {
                key = node.Replace("</key>", string.Empty);
                key = key.Trim();

                ListOfKeys.Add(key);

            }

            if (node.Contains("</string>"))
            {
                // A value that ends a dict shares its piece with "</dict>", so only the text
                // before the first "</" is kept; a value with nothing before that tag is not
                // added.
                if (node.Contains("</dict>"))
                {
                    int index = node.IndexOf("</");
                    string tag = node;

                    if (index > 0)
                    {
                        tag = tag.Substring(0, index);
                        tag = tag.Trim();
                        ListOfValues.Add(tag);
                    }
                }
                else
                {
                    value = node.Replace("</string>", string.Empty);
                    value = value.Trim();
                    ListOfValues.Add(value);
                }

            }
            else if (node.Contains("</integer>"))
            {
                if (node.Contains("</dict>"))
                {
                    int index = node.IndexOf("</");
                    string tag = node;

                    if (index > 0)
                    {
                        tag = tag.Substring(0, index);
                        tag = tag.Trim();
                        ListOfValues.Add(tag);
                    }
                }
                else
                {
                    value = node.Replace("</integer>", string.Empty);
                    value = value.Trim();
                    ListOfValues.Add(value);
                }
            }
        }

        // Keys and values are paired by position. Dictionary.Add throws on a repeated key, and
        // fewer values than keys throws an index error.
        for (int i = 0; i < ListOfKeys.Count; i++)
        {
            keyValue.Add(ListOfKeys[i], ListOfValues[i]);
        }

        return keyValue;
    }
    
}
