using UnityEngine;

public class DontDestroyObjectOnLoad : MonoBehaviour {
    public GameObject TopGames;
    public GameObject BannerBase;
    private static GameObject topgames;
    private static GameObject bannerbase;

	void Awake() {
        // Only one instance is kept per setting of the flag, because the flag is cleared here.
        // Destroy is deferred to the end of the frame, so a dropped copy returns at once and the
        // statics keep the kept object's children.
        if (WatchVideo.ForMainMenuAdsData)
        {
            WatchVideo.ForMainMenuAdsData = false;
        }
        else
        {
            Destroy(gameObject); 
            return;
        }
        if(BannerBase) {
            bannerbase = BannerBase;
        }
        if(TopGames) {
            topgames = TopGames;
        }
		DontDestroyOnLoad (gameObject); 

	}

    /// <summary>
    /// Needs an earlier Awake to have set bannerbase.
    /// </summary>
    public static void DestroyBannerBase() {
        bannerbase.SetActive(false);
    }

    /// <summary>
    /// Needs an earlier Awake to have set topgames.
    /// </summary>
    public static void DestroyTopGames() {
        topgames.SetActive(false);
    }
}
