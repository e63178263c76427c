/*
 * Runs the promotion, banner, ad-dialog and music scripts against an HttpListener on a free
 * loopback port, serving a generated property list and small image files. The constructor builds
 * the list and every image up front and points GetLink and AdsIds at them. Images differ only in
 * width, so a test can tell which banner or icon is shown by reading its texture width. Promotions
 * starts the game in scene 0 with a GetLink, and each test then loads scene 1, where CheckLink and
 * the banner scripts read the stored PlayerPrefs. Await lets frames run until a real-time download
 * lands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Music, and promotions and ads against a server on loopback.</summary>
public class PromotionTests : Stage
{
	/// <summary>
	/// Maps a request path without its slashes to the bytes served for it.
	/// </summary>
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
	readonly string root;

	public PromotionTests()
	{
		// Binding to port 0 lets the OS pick a free port. The probe is stopped so the HttpListener
		// can take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(root);
		listener.Start();
		// The serving loop runs on a thread-pool thread until Dispose closes the listener.
		Task.Run(Serve);
		StringBuilder list = new StringBuilder("<plist><dict>");
		// Appends one key/string pair to the list; the values reach PlayerPrefs under the same
		// keys.
		Action<string, string> key = (k, v) => list.Append("<key>" + k + "</key><string>" + v + "</string>");
		key("SwapBanners", "YES");
		key("CanshowPromotionIcons", "YES");
		for (int i = 1; i <= 7; i++) {
			key("Image" + i + "Url", Image("icon" + i, 100 + i, 100 + i));
			key("Dialog" + i + "BannerImageUrl", Image("dialog" + i, 200 + i, 50));
			key("Dialog" + i + "BannerStoreUrl", "store://dialog" + i);
		}
		// Bottom banners are 321 and 322 wide and box banners 301 and 302, so the rotation tests
		// can tell banner 1 from banner 2.
		for (int i = 1; i <= 2; i++) {
			key("PortraitBottomBanner" + i + "ImageUrl", Image("bottom" + i, 320 + i, 50));
			key("PortraitDialgueBanner" + i + "ImageUrl", Image("box" + i, 300 + i, 250));
			key("Banner" + i + "StoreUrl", "store://banner" + i);
		}
		list.Append("<key>CanShowPromotionBanner</key><string>YES</string></dict></plist>");
		files["list"] = Encoding.UTF8.GetBytes(list.ToString());
		GetLink.mainServerUrl = root + "list";
		// No served store URL equals this, so nothing counts as the game's own app until a test
		// changes appId.
		AdsIds.appId = "store://self";
	}

	/// <summary>
	/// Width is written big-endian into bytes 18 and 19 and height only into byte 23, so heights
	/// must stay at 255 or below. For width 321, byte 18 is 1 and byte 19 is 65.
	/// </summary>
	string Image(string name, int width, int height)
	{
		byte[] png = new byte[33];
		new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(png, 0);
		png[18] = (byte)(width >> 8);
		png[19] = (byte)width;
		png[23] = (byte)height;
		files[name] = png;
		return root + name;
	}

	void Serve()
	{
		while (listener.IsListening) {
			try {
				HttpListenerContext context = listener.GetContext();
				byte[] body;
				// A request for /bottom2 looks up "bottom2". Unknown names get a 404 with an empty
				// body.
				if (!files.TryGetValue(context.Request.Url.AbsolutePath.Trim('/'), out body)) {
					context.Response.StatusCode = 404;
					body = new byte[0];
				}
				context.Response.OutputStream.Write(body, 0, body.Length);
				// Closing sends the response; without it the client would keep waiting.
				context.Response.Close();
			} catch (HttpListenerException) {
			} catch (ObjectDisposedException) {
			}
		}
	}

	public override void Dispose()
	{
		// Closed first so the serving thread stops before the base class deletes the prefs file.
		listener.Close();
		base.Dispose();
	}

	/// <summary>Runs frames, as the network answers in real time, until done holds.</summary>
	static void Await(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done()) {
			// A wall-clock limit, unlike RunUntil's game-time one, since the loopback server
			// answers in real time.
			Assert.True(watch.Elapsed.TotalSeconds < 10, "no answer from the loopback server");
			Thread.Sleep(2);
			Host.Frame();
		}
	}

	static int Width(Image image)
	{
		// Gives 0 until a download has set the sprite, so awaiting a width waits for that image to
		// arrive.
		return image.overrideSprite == null ? 0 : image.overrideSprite.texture.width;
	}

	GameObject moreGames, promotion;

	void HomeWithPromotions()
	{
		MainCamera();
		CheckLink check = Make("Check Links").AddComponent<CheckLink>();
		// Starts inactive so the tests can see whether CheckLink switches it on.
		check.moreGames = moreGames = Inactive(Make("moreGames"));
		moreGames.AddComponent<MoreGamesForMenu>().promotionImage = moreGames;
		moreGames.AddComponent<Image>();
		check.promotionBanner = promotion = Inactive(Make("promotion"));
		MoreGamesBanner banner = promotion.AddComponent<MoreGamesBanner>();
		banner.bottomBannerImage = Make("bottom", promotion).AddComponent<Image>();
		banner.dialogBannerImage = Make("box", promotion).AddComponent<Image>();
	}

	void Promotions()
	{
		// Only scene 1 has the promotion layout. The game starts in scene 0, where GetLink fetches
		// the list, and the test loads scene 1 later.
		Scenes(1, HomeWithPromotions);
		Host.Start(0);
		Make("links").AddComponent<GetLink>();
		Host.Frame();
	}

	[Fact]
	public void PropertyListLandsInPrefsAndBannersRotateSkippingOwnApp()
	{
		Promotions();
		// Waits until the fetched list has been written to PlayerPrefs.
		Await(() => PlayerPrefs.GetString("Dialog7BannerStoreUrl") != string.Empty);
		Assert.Equal(root + "bottom2", PlayerPrefs.GetString("PortraitBottomBanner2ImageUrl"));
		Assert.Equal("YES", PlayerPrefs.GetString("CanShowPromotionBanner"));
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		AdMob.bannerShown = true;
		Host.Run(2.05f);
		// After about 2 s in the home scene with promotions on, the ad banner is hidden.
		Assert.False(AdMob.bannerShown);
		Image bottom = GameObject.Find("bottom").GetComponent<Image>(), box = GameObject.Find("box").GetComponent<Image>();
		Image icon = moreGames.GetComponent<Image>();
		// 321, 301 and 101 are the first bottom banner, box banner and icon.
		Await(() => Width(bottom) == 321 && Width(box) == 301 && Width(icon) == 101);
		Assert.Equal(50, bottom.overrideSprite.texture.height);
		Sprite shown = bottom.overrideSprite, shownIcon = icon.overrideSprite;
		promotion.GetComponent<MoreGamesBanner>().Clicked();
		Assert.Equal("OpenURL store://banner1", Host.log[Host.log.Count - 1]);

		// After 10 s the bottom banner moves on to the second image, 322 wide, and its click opens
		// banner2.
		Host.Run(10f);
		Await(() => Width(bottom) == 322);
		promotion.GetComponent<MoreGamesBanner>().Clicked();
		Assert.Equal("OpenURL store://banner2", Host.log[Host.log.Count - 1]);
		Await(() => Width(icon) == 102);
		// Unity's == reports destroyed objects as null, so this checks the sprites and textures
		// shown before the rotation were destroyed, not kept.
		Assert.True(shown == null && shown.texture == null && shownIcon == null && shownIcon.texture == null);

		// With banner1 now the game's own app, the click after another rotation still opens
		// banner2.
		AdsIds.appId = "store://banner1";
		Host.Run(10f);
		promotion.GetComponent<MoreGamesBanner>().Clicked();
		Assert.Equal("OpenURL store://banner2", Host.log[Host.log.Count - 1]);

		PlayerPrefs.SetString("Dialog3BannerStoreUrl", "store://banner1");
		Host.Run(5f);
		// Width 107 means the icon has come round to the seventh image.
		Await(() => Width(icon) == 107);
		Host.Run(15f);
		// After the rotation time runs out, promotions are turned off, the ad banner comes back
		// and the promotion object is hidden.
		Assert.Equal("NO", PlayerPrefs.GetString("CanShowPromotionBanner"));
		Assert.True(AdMob.bannerShown);
		Assert.False(promotion.activeSelf);
	}

	[Fact]
	public void WithoutNetworkPromotionsAreOffAndRemoveAdsTurnsAllOff()
	{
		// With no network, GetLink stores NO for both flags instead of fetching the list.
		Host.internetReachability = NetworkReachability.NotReachable;
		Promotions();
		Assert.Equal("NO", PlayerPrefs.GetString("CanShowPromotionBanner"));
		Assert.Equal("NO", PlayerPrefs.GetString("CanshowPromotionIcons"));
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		Host.Run(1.1f);
		Assert.True(AdMob.bannerShown);
		Assert.False(moreGames.activeSelf || promotion.activeSelf);

		// Restart reads PlayerPrefs back from this test's file, so RemoveAds persists across the
		// new start.
		Restart();
		AdMob.bannerShown = false;
		PlayerPrefs.SetInt("RemoveAds", 1);
		Promotions();
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		Host.Run(3f);
		Assert.False(PlayerPrefs.HasKey("CanShowPromotionBanner"));
		Assert.False(AdMob.bannerShown || promotion.activeSelf);
	}

	[Fact]
	public void DialogueBannerShowsItsImageOrTheSeventhForOwnApp()
	{
		Promotions();
		Await(() => PlayerPrefs.GetString("Dialog7BannerStoreUrl") != string.Empty);
		// Marking Dialog3 as the game's own app makes the second banner, item 3, fall back to the
		// seventh image.
		PlayerPrefs.SetString("Dialog3BannerStoreUrl", AdsIds.appId);
		DialogueBanners[] banners = new DialogueBanners[2];
		for (int i = 0; i < 2; i++) {
			banners[i] = Make("dialog").AddComponent<DialogueBanners>();
			banners[i].itemNumber = 2 + i;
			banners[i].myBanner = banners[i].gameObject.AddComponent<Image>();
		}
		// 202 is dialog 2's image. 207 shows item 3 was replaced by the seventh because its store
		// URL equals appId.
		Await(() => Width(banners[0].myBanner) == 202 && Width(banners[1].myBanner) == 207);
		banners[0].ImageClicked();
		Assert.Equal("OpenURL store://dialog2", Host.log[Host.log.Count - 1]);
		banners[1].ImageClicked();
		Assert.Equal("OpenURL store://dialog7", Host.log[Host.log.Count - 1]);
	}

	[Fact]
	public void AdDialogBlocksButtonsAndHidesBannerUntilClosed()
	{
		AdDialogHandler handler = null;
		PlayerPrefs.SetString("CanShowPromotionBanner", "YES");
		Open(1, () => {
			MainCamera();
			handler = Make("ads").AddComponent<AdDialogHandler>();
			GameObject button = Make("play");
			button.AddComponent<ClickedDetactorAds>();
			handler.Buttons = new[] { button };
			handler.mainBanner = Make("banner");
			handler.adDialog = Inactive(Make("dialog"));
			Make("panel", handler.adDialog);
		});
		handler.ShowAdDialogHelper();
		GameObject play = GameObject.Find("play");
		// While the dialog opens, every listed button loses both its collider and its click
		// script, so nothing behind it can be tapped.
		Assert.False(play.GetComponent<BoxCollider2D>().enabled || play.GetComponent<ClickedDetactorAds>().enabled);
		// The dialog appears and the main banner hides only after about 1 s, not at once.
		Host.Run(1.05f);
		Assert.True(handler.adDialog.activeSelf);
		Assert.False(handler.mainBanner.activeSelf);

		handler.HideAdDialogHelper();
		// Hiding re-enables the buttons at once; the dialog itself closes 0.55 s later.
		Assert.True(play.GetComponent<BoxCollider2D>().enabled && play.GetComponent<ClickedDetactorAds>().enabled);
		Host.Run(0.55f);
		// The first child is shrunk to zero on x and y before the dialog is turned off.
		Assert.Equal(new Vector3(0, 0, 1), handler.adDialog.transform.GetChild(0).localScale);
		Assert.False(handler.adDialog.activeSelf);
		Assert.True(handler.mainBanner.activeSelf);

		// With promotion banners off, the dialog hides the AdMob banner instead of the main
		// banner, and closing it shows the AdMob banner again.
		PlayerPrefs.SetString("CanShowPromotionBanner", "NO");
		AdMob.bannerShown = true;
		handler.ShowAdDialogHelper();
		Host.Run(1.05f);
		Assert.False(AdMob.bannerShown);
		handler.HideAdDialogHelper();
		Host.Run(0.55f);
		Assert.True(AdMob.bannerShown);
	}

	[Fact]
	public void AdsObjectKeptOnceAndTopGamesHiddenPastHome()
	{
		Scenes(1, () => {
			MainCamera();
			GameObject ads = Make("ads");
			DontDestroyObjectOnLoad keep = ads.AddComponent<DontDestroyObjectOnLoad>();
			keep.TopGames = Make("topGames", ads);
			keep.BannerBase = Make("bannerBase", ads);
			ads.AddComponent<ActiveThisInScene>().TopGames = keep.TopGames;
		});
		Host.Start(1);
		Host.Frame();
		// After the first frame in scene 1 this static flag is false; Stage sets it to true before
		// each test.
		Assert.False(WatchVideo.ForMainMenuAdsData);
		DontDestroyObjectOnLoad.DestroyBannerBase();
		Assert.Null(GameObject.Find("bannerBase"));
		// Reloading scene 1 makes a second ads object. Only one stays, and the kept one still has
		// topGames in the home scene.
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		Host.Frame();
		Host.Frame();
		Assert.Equal(1, Count("ads"));
		Assert.NotNull(GameObject.Find("topGames"));
		// In scene 2 the kept ads object survives, but ActiveThisInScene hides topGames outside
		// the home scene.
		UnityEngine.SceneManagement.SceneManager.LoadScene(2);
		Host.Frame();
		Host.Frame();
		Assert.NotNull(GameObject.Find("ads"));
		Assert.Null(GameObject.Find("topGames"));
	}

	[Fact]
	public void DroppedAdsCopyLeavesKeptBannerBaseAndTopGames()
	{
		Scenes(1, () => {
			MainCamera();
			DontDestroyObjectOnLoad keep = Make("ads").AddComponent<DontDestroyObjectOnLoad>();
			keep.TopGames = Make("topGames", keep.gameObject);
			keep.BannerBase = Make("bannerBase", keep.gameObject);
		});
		Host.Start(1);
		// Going to scene 2 and back to 1 brings in a second copy that is dropped. The static
		// destroy calls below must still reach the children of the copy that was kept.
		foreach (int scene in new[] { 2, 1 }) {
			UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
			Host.Frame();
			Host.Frame();
		}
		DontDestroyObjectOnLoad.DestroyBannerBase();
		DontDestroyObjectOnLoad.DestroyTopGames();
		Assert.Null(GameObject.Find("bannerBase"));
		Assert.Null(GameObject.Find("topGames"));
	}

	[Fact]
	public void MusicStartsOnceLivesThroughLoadsAndAudioLetsItStartAgain()
	{
		Host.AddScene("Splash", () => MainCamera());
		Host.AddScene("Home", () => {
			MainCamera();
			Make("GamePlayM").AddComponent<SoundInit>();
			Make("tune").AddComponent<SoundInit1>();
			Make("jingle").AddComponent<AudioSource>().gameObject.AddComponent<MusicOn>();
		});
		Host.AddScene("Selection", () => {
			MainCamera();
			Make("audio").AddComponent<Audio>();
			Make("menuMusic").AddComponent<SoundInit>();
		});
		Host.Start(1);
		Host.Frame();
		AudioSource music = GameObject.Find("GamePlayM").GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.loop);
		Assert.True(GameObject.Find("tune").GetComponent<AudioSource>().isPlaying);
		Assert.True(GameObject.Find("jingle").GetComponent<AudioSource>().isPlaying);
		// After reloading Home there are two of each, the kept player and the new copy, and the
		// first music source is still playing.
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		Host.Frame();
		Assert.Equal(2, Count("GamePlayM"));
		Assert.Equal(2, Count("tune"));
		Assert.True(music.isPlaying);

		UnityEngine.SceneManagement.SceneManager.LoadScene(2);
		Host.Frame();
		Host.Frame();
		// Loading Selection removes GamePlayM, and the menuMusic SoundInit plays there.
		Assert.Null(GameObject.Find("GamePlayM"));
		Assert.True(GameObject.Find("menuMusic").GetComponent<AudioSource>().isPlaying);

		// Clearing AudioBegin and turning every sound flag off before the new start means the
		// SoundInit scripts add no AudioSource and MusicOn leaves the jingle silent.
		SoundInit.AudioBegin = false;
		SoundInit1.AudioBegin = false;
		CCAppController.volume = false;
		CCAppController.IsMusick = false;
		CCAppController.music = false;
		Restart();
		Host.AddScene("Home", () => {
			Make("GamePlayM").AddComponent<SoundInit>();
			Make("tune").AddComponent<SoundInit1>();
			Make("jingle").AddComponent<AudioSource>().gameObject.AddComponent<MusicOn>();
		});
		Host.Start(0);
		Host.Frame();
		Assert.Null(GameObject.Find("GamePlayM").GetComponent<AudioSource>());
		Assert.Null(GameObject.Find("tune").GetComponent<AudioSource>());
		Assert.False(GameObject.Find("jingle").GetComponent<AudioSource>().isPlaying);
	}
}
