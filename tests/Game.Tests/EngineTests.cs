/*
 * Uses the game's own scripts to probe engine behavior the game depends on: timing of a scene
 * load, inactive and disabled scripts, SendMessage, deferred Destroy, objects kept across loads,
 * and saved prefs.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The splash, and the engine rules the game rests on, through the game's own scripts.</summary>
public class EngineTests : Stage
{
	static void SplashScene()
	{
		MainCamera();
		Make("Splash").AddComponent<Splash>();
	}

	[Fact]
	public void SplashLoadsHomeAfterTwoSecondsAndNotBefore()
	{
		Open(0, SplashScene);
		// Two seconds alone leave level 0; the load comes on the next frame.
		Host.Run(2f);
		Assert.Equal(0, Application.loadedLevel);
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("Home", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Null(GameObject.Find("Splash"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ScriptOnInactiveObjectWaitsUntilActivated()
	{
		GameObject splash = null;
		Open(0, () => {
			MainCamera();
			splash = Make("Splash");
			splash.AddComponent<Splash>();
			splash.SetActive(false);
		});
		// The three seconds while inactive don't count; the two-second wait starts on activation.
		Host.Run(3f);
		Assert.Equal(0, Application.loadedLevel);
		splash.SetActive(true);
		Host.Run(2f);
		Assert.Equal(0, Application.loadedLevel);
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MessageStartsPrivateCoroutineOfDisabledScript()
	{
		Splash splash = null;
		Open(0, () => {
			MainCamera();
			splash = Make("Splash").AddComponent<Splash>();
			splash.enabled = false;
		});
		Host.Run(3f);
		Assert.Equal(0, Application.loadedLevel);
		// The message names Splash's coroutine; a disabled script must still receive it.
		splash.SendMessage("load");
		Host.Run(2f);
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MessageWithoutReceiverLogsError()
	{
		Open(0, SplashScene);
		GameObject.Find("Splash").SendMessage("Generate");
		Assert.Contains(Host.errors, e => e.Contains("Generate"));
	}

	[Fact]
	public void DestroyTakesEffectAtEndOfFrame()
	{
		Open(0, () => {
			MainCamera();
			Make("score").AddComponent<CDestroyscoreanim>();
		});
		GameObject score = GameObject.Find("score");
		score.SendMessage("Destroy");
		Assert.NotNull(GameObject.Find("score"));
		Host.Frame();
		Assert.Null(GameObject.Find("score"));
		Assert.True(score == null);
	}

	[Fact]
	public void KeptObjectOutlivesSceneLoadAndOthersGo()
	{
		Open(0, () => {
			SplashScene();
			Make("music").AddComponent<BgSoundScript>();
		});
		Host.Run(2.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("music"));
		Assert.Null(GameObject.Find("Splash"));
	}

	[Fact]
	public void SavedHighScoreIsReadBackOnNextStart()
	{
		// The score saved by FRestart must be in prefsFile, so FGamePlayCount reads 30 back after
		// Restart, even though Fhighscore was zeroed.
		CCAppController.Fscore = 30;
		Open(1, () => {
			MainCamera();
			Make("restart").AddComponent<FRestart>();
		});
		Host.Frame();
		Assert.True(File.Exists(prefsFile));

		Restart();
		CCAppController.Fhighscore = 0;
		Open(1, () => {
			MainCamera();
			Make("count").AddComponent<FGamePlayCount>();
		});
		Host.Frame();
		Assert.Equal(30, CCAppController.Fhighscore);
	}
}
