// Stand-in for the AdMob ad service: no ads are served here. It keeps whether the banner would
// show, and a rewarded video completes at once and hands back its reward.
using System;

public static class AdMob
{
	public static bool bannerShown;

	public static void RequestBanner()
	{
		bannerShown = true;
	}

	public static void HideBanner()
	{
		bannerShown = false;
	}

	public static void ShowRewardedVideo(Action rewarded)
	{
		rewarded();
	}
}
