using UnityEngine;

/// <summary>
/// Rewarded video on the mini-game's replay dialogue. MiniGame sends ShowRewardedAd; the reward
/// moves on through MiniGame.VideoWatched as a won round does.
/// </summary>
public class WatchVideo : MonoBehaviour {

	/// <summary>
	/// True until the first DontDestroyObjectOnLoad takes it, so only that one is kept.
	/// </summary>
	public static bool ForMainMenuAdsData = true;

	void ShowRewardedAd() {
		AdMob.ShowRewardedVideo(VideoRewarded);
	}

	void VideoRewarded() {
		DProjectManager.miniGame.VideoWatched();
	}
}
