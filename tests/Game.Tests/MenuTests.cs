/*
 * Builds the home menu in code around a Mainmenu component, whose buttons send btnsfunc with 1 for
 * sound, 2 for play, 3 for rate and 4 for removing ads. Tests then move time forward and check the
 * intro animation, mute toggling, particles and scene loads. The two selection-scene tests build
 * that scene inline around selectionScr, with buttons sending selectType or Home.
 */
using UnityEngine;
using Xunit;

/// <summary>The home menu and type selection, driven by taps on their buttons.</summary>
public class MenuTests : Stage
{
	/// <summary>
	/// Set by HomeScene; holds the on and off sprites the sound button switches between.
	/// </summary>
	Mainmenu menu;

	void HomeScene()
	{
		MainCamera();
		SoundHelpers();
		Sound("jelly1");
		Sound("mainmenuS");
		menu = Make("mainmenu").AddComponent<Mainmenu>();
		menu.on = new Sprite { name = "on" };
		menu.off = new Sprite { name = "off" };
		// The jelly starts above the screen at y 8 with scaling disabled; the intro expects it
		// near -2.4 after one second and scaling switched on later.
		Make("green", null, 0, 8).AddComponent<myobjectScaling>().enabled = false;
		Make("logo", null, -6, 4);
		foreach (string name in new[] { "starPar", "Line_004", "soundPar", "playPar", "ratePar", "addPar" }) {
			Particles(name);
		}
		Button(Sprite("sound", null, 2, 4), menu.gameObject, "btnsfunc", 1);
		// Slides moves each button from its start to its rest spot; the intro test checks these
		// rest spots after seven seconds.
		Slides(Button(Sprite("noadd", null, -6, -3), menu.gameObject, "btnsfunc", 4).gameObject, -1.5f, -3);
		Slides(Button(Sprite("rateus", null, 6, -3), menu.gameObject, "btnsfunc", 3).gameObject, 1.5f, -3);
		Slides(Button(Sprite("play", null, 0, -8), menu.gameObject, "btnsfunc", 2).gameObject, 0, -1);
	}

	static bool Playing(string name)
	{
		return GameObject.Find(name).GetComponent<ParticleSystem>().isPlaying;
	}

	[Fact]
	public void IntroDropsJellyAndSlidesButtonsIn()
	{
		Open(1, HomeScene);
		Host.Run(1f);
		AssertNear(-2.4f, GameObject.Find("green").transform.localPosition.y);
		Host.Frame();
		Assert.True(GameObject.Find("jelly1").GetComponent<AudioSource>().isPlaying);
		Host.Run(6f);
		Transform green = GameObject.Find("green").transform;
		Assert.True(green.GetComponent<myobjectScaling>().enabled);
		Assert.InRange(green.position.y, -2.41f, -1.99f);
		Assert.InRange(green.localScale.x, 0.94f, 1.21f);
		Assert.Equal(new Vector3(-1.5f, -3, 0), GameObject.Find("noadd").transform.localPosition);
		Assert.Equal(new Vector3(1.5f, -3, 0), GameObject.Find("rateus").transform.localPosition);
		Assert.Equal(new Vector3(0, -1, 0), GameObject.Find("play").transform.localPosition);
		Assert.InRange(GameObject.Find("play").transform.localScale.x, 1f, 1.2f);
		Transform logo = GameObject.Find("logo").transform;
		AssertNear(0, logo.localPosition.x);
		// Rotation z reads 0 or at least 352.59, so the logo is level or tilted by at most about
		// 7.4 degrees the other way.
		Assert.True(logo.eulerAngles.z == 0 || logo.eulerAngles.z >= 352.59f);
		Assert.True(Playing("starPar") && Playing("Line_004"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void SoundButtonMutesUnmutesAndMutesAgain()
	{
		Open(1, HomeScene);
		// Seven seconds let the intro finish before taps.
		Host.Run(7f);
		GameObject sound = GameObject.Find("sound");
		Tap(sound);
		Assert.True(Playing("soundPar"));
		Host.Run(0.5f);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("off", sound.GetComponent<SpriteRenderer>().sprite.name);
		// After muting, the button's item number reads 5 rather than the 1 it was built with.
		Assert.Equal(5, sound.GetComponent<tk2dButton>().itemNumber);

		Tap(sound);
		Host.Run(0.5f);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("on", sound.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(GameObject.Find("mainmenuS").GetComponent<AudioSource>().isPlaying);

		// The third tap mutes again: a second later level 1 is still loaded and volume is back to
		// 0.
		Tap(sound);
		Host.Run(1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void PlayLoadsSelectionAndRateAndRemoveAdsPlayParticles()
	{
		Open(1, HomeScene);
		Host.Run(7f);
		Tap(GameObject.Find("rateus"));
		Tap(GameObject.Find("noadd"));
		Assert.True(Playing("ratePar") && Playing("addPar"));
		Tap(GameObject.Find("play"));
		Assert.True(Playing("playPar"));
		Host.Run(0.5f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void TypeButtonsStoreTypeAndLoadMaking()
	{
		for (int type = 1; type <= 3; type++) {
			// Restart clears saved state each pass, so the type reads 0 until the delayed save.
			Restart();
			Open(2, () => {
				MainCamera();
				SoundHelpers();
				Make("Container", null, 0, 0);
				GameObject selection = Make("selection");
				selection.AddComponent<selectionScr>();
				foreach (string name in new[] { "simPar", "gliPar", "beadPar" }) {
					Particles(name);
				}
				for (int i = 1; i <= 3; i++) {
					Button(Sprite("type" + i, null, -2 + 2 * (i - 1), 0), selection, "selectType", i);
				}
			});
			Host.Run(1f);
			// The container slides to x 12.845 within the first second.
			AssertNear(12.845f, GameObject.Find("Container").transform.localPosition.x);
			Tap(GameObject.Find("type" + type));
			Assert.True(Playing(new[] { "simPar", "gliPar", "beadPar" }[type - 1]));
			// The type is saved only after a delay, checked here before and after half a second.
			Assert.Equal(0, PlayerPrefs.GetInt("type"));
			Host.Run(0.5f);
			Assert.Equal(type, PlayerPrefs.GetInt("type"));
			Assert.Equal(3, Application.loadedLevel);
		}
	}

	[Fact]
	public void HomeButtonLoadsHome()
	{
		Open(2, () => {
			MainCamera();
			Make("Container");
			Sound("pS");
			Particles("Hit_03");
			Button(Sprite("home", null, 0, -4), Make("selection").AddComponent<selectionScr>().gameObject, "Home", 0);
		});
		Tap(GameObject.Find("home"));
		Assert.Equal(1, Application.loadedLevel);
	}
}
