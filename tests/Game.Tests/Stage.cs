using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine for each test, with its own PlayerPrefs file and the game's statics put back to
/// their start; helpers lay out objects and give input as the host would.
/// </summary>
public abstract class Stage : IDisposable
{
	public static readonly string[] SceneNames = { "Splash", "Home", "Selection", "Making", "Mould", "Decorating" };
	protected const float Frame = 1f / 60f;
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	protected Stage()
	{
		Restart();
		CCAppController.volume = true;
		CCAppController.music = true;
		CCAppController.IsMusick = true;
		CCAppController.backScreen = false;
		CCAppController.gameOver = false;
		CCAppController.chartBoostShow = false;
		CCAppController.Cscore = 0;
		CCAppController.Chighscore = 0;
		CCAppController.Ctimeover = false;
		CCAppController.Cbombing = false;
		CCAppController.Fscore = 0;
		CCAppController.Fhighscore = 0;
		CCAppController.Ftimeover = false;
		DProjectManager.isReplay = false;
		DProjectManager.isFormGamePlay = false;
		DProjectManager.requiredScore = 100;
		DProjectManager.loadSceneName = string.Empty;
		SoundInit.AudioBegin = false;
		SoundInit1.AudioBegin = false;
		WatchVideo.ForMainMenuAdsData = true;
		FSpriteClick.isClicked = false;
		AdMob.bannerShown = false;
		GameManager.Instance.fg = false;
	}

	/// <summary>A new start of the game: nothing laid out, PlayerPrefs read back from the file.</summary>
	protected void Restart()
	{
		Host.Reset(prefsFile);
		Host.echo = false;
	}

	public virtual void Dispose()
	{
		File.Delete(prefsFile);
	}

	/// <summary>The six scenes of the build list; the one at index holds layout, the rest a camera.</summary>
	protected static void Scenes(int index, Action layout)
	{
		for (int i = 0; i < SceneNames.Length; i++) {
			Host.AddScene(SceneNames[i], i == index ? layout : (Action)(() => MainCamera()));
		}
	}

	/// <summary>Lays out scene index with layout and loads it.</summary>
	protected static void Open(int index, Action layout)
	{
		Scenes(index, layout);
		Host.Start(index);
	}

	protected static GameObject MainCamera()
	{
		GameObject camera = Make("Main Camera", null, 0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	protected static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent.transform);
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	protected static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>A tk2dButton on go that sends message with item to target.</summary>
	protected static tk2dButton Button(GameObject go, GameObject target, string message, int item = 0)
	{
		go.AddComponent<BoxCollider>();
		tk2dButton button = go.AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message;
		button.itemNumber = item;
		return button;
	}

	/// <summary>A button that MoveBtns slides to (x, y) once a script enables it.</summary>
	protected static void Slides(GameObject go, float x, float y)
	{
		MoveBtns move = go.AddComponent<MoveBtns>();
		move.pos = new Vector3(x, y, 0);
		move.enabled = false;
	}

	protected static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>The scene's MiniGame with its panels, each inactive; a win loads scene 5.</summary>
	protected static MiniGame Hub(int targetScore)
	{
		MiniGame hub = Make("hub").AddComponent<MiniGame>();
		hub.targetScore = targetScore;
		hub.loadSceneName = "Decorating";
		hub.BucketMiniGame = Inactive(Make("bucketGame"));
		hub.TapOddMiniGame = Inactive(Make("oddGame"));
		hub.JumpingCloudMiniGame = Inactive(Make("cloudGame"));
		hub.JumpingCloudButtons = Inactive(Make("cloudButtons"));
		hub.BallonsMiniGame = Inactive(Make("balloonGame"));
		hub.MatchingMiniGame = Inactive(Make("pairsGame"));
		hub.replayDialogue = Inactive(Make("replayDialogue"));
		hub.miniGameOptions = Make("options");
		hub.adsMiniGameOption = Inactive(Make("adsOption"));
		return hub;
	}

	/// <summary>How many active objects have that name.</summary>
	protected static int Count(string name)
	{
		System.Collections.Generic.List<GameObject> found = new System.Collections.Generic.List<GameObject>();
		for (GameObject go = GameObject.Find(name); go != null; go = GameObject.Find(name)) {
			found.Add(go);
			go.name = "counted";
		}
		foreach (GameObject go in found) {
			go.name = name;
		}
		return found.Count;
	}

	/// <summary>An object with an AudioSource, as the sound objects the scripts find by name.</summary>
	protected static AudioSource Sound(string name)
	{
		return Make(name).AddComponent<AudioSource>();
	}

	protected static ParticleSystem Particles(string name, GameObject parent = null)
	{
		return Make(name, parent).AddComponent<ParticleSystem>();
	}

	/// <summary>The objects Mainmenu's sound helpers play through.</summary>
	protected static void SoundHelpers()
	{
		foreach (string name in new[] { "AppSnd", "Sndclick", "effclick", "moveclick" }) {
			Sound(name);
		}
	}

	protected static Vector2 ScreenPoint(Vector3 world)
	{
		return Camera.main.WorldToScreenPoint(world);
	}

	/// <summary>A finger down on the world point for one frame, then lifted for one.</summary>
	protected static void Tap(Vector3 world)
	{
		Host.Press(ScreenPoint(world));
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	protected static void Tap(GameObject target)
	{
		Tap(target.transform.position);
	}

	/// <summary>Presses on from, moves to to over frames, then lets go.</summary>
	protected static void Drag(Vector3 from, Vector3 to, int frames = 10)
	{
		Host.Press(ScreenPoint(from));
		Host.Frame();
		for (int i = 1; i <= frames; i++) {
			Host.Move(ScreenPoint(Vector3.Lerp(from, to, (float)i / frames)));
			Host.Frame();
		}
		Host.Release();
		Host.Frame();
	}

	/// <summary>Runs frames until done holds; fails after seconds of game time.</summary>
	protected static void RunUntil(Func<bool> done, float seconds = 30)
	{
		for (float waited = 0; !done(); waited += Frame) {
			Assert.True(waited < seconds, "still waiting after " + seconds + " s");
			Host.Frame();
		}
	}

	protected static void AssertNear(float expected, float actual, float within = 0.01f)
	{
		Assert.InRange(actual, expected - within, expected + within);
	}
}
