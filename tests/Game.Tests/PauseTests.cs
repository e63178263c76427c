/*
 * Drives the pause and replay scripts through a tapped or keyed scene and checks the scene loaded,
 * time scale and CCAppController flags afterwards. GameScene builds a hidden pause panel with
 * resume and back buttons, a MultiRes that gets the panel and a scene number, and a hint that
 * hides itself after one second. Escape and Tap send input through Host one frame at a time, so
 * each assertion sees the state after whole frames. The last three tests lay out their own replay
 * and start buttons instead.
 */
using UnityEngine;
using Xunit;

/// <summary>Escape pauses or goes home; resume, back, replay and start buttons.</summary>
public class PauseTests : Stage
{
	/// <summary>
	/// Set by GameScene when the scene is laid out, so they are read only after Open has loaded it.
	/// </summary>
	GameObject panel;
	GameObject hint;

	/// <summary>
	/// Unlike Stage's tk2dButton helper, this gives a plain object at (x, y) a BoxCollider2D for a
	/// tap to land on.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y)
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<BoxCollider2D>();
		return go;
	}

	/// <summary>
	/// The number given to MultiRes decides what Escape does: the tests pass 0 where Escape pauses
	/// and 1 where it goes home.
	/// </summary>
	void GameScene(int current)
	{
		MainCamera();
		panel = Make("pause");
		// ToPlay is handed the panel so resuming can hide it again.
		Button("resume", panel, 0, 0).AddComponent<ToPlay>().parent = panel;
		Button("back", panel, 0, -2).AddComponent<BackOrNot>();
		// Hidden at the start so the first Escape is what shows it.
		panel.SetActive(false);
		MultiRes res = Make("res").AddComponent<MultiRes>();
		res.current = current;
		res.off = panel;
		hint = Make("hint");
		hint.AddComponent<deactivationAfterTime>().endTime = 1;
	}

	/// <summary>
	/// Holds Escape down for exactly one frame, so the key is seen pressed once.
	/// </summary>
	static void Escape()
	{
		Host.SetKey(KeyCode.Escape, true);
		Host.Frame();
		Host.SetKey(KeyCode.Escape, false);
	}

	[Fact]
	public void EscapePausesAndResumeGoesOn()
	{
		Open(4, () => GameScene(0));
		Host.Frame();
		Escape();
		Assert.True(panel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.True(CCAppController.backScreen);
		Host.Run(2f);
		// The hint outlasts its 1 s endTime while timeScale is 0, so its countdown does not
		// advance while paused.
		Assert.True(hint.activeSelf);

		Tap(GameObject.Find("resume"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(panel.activeSelf);
		Assert.False(CCAppController.backScreen);
		// After resume timeScale is 1 again, so 1.1 s passes the hint's endTime of 1 and hides it.
		Host.Run(1.1f);
		Assert.False(hint.activeSelf);
	}

	[Fact]
	public void BackOnPausePanelLoadsSelection()
	{
		Open(4, () => GameScene(0));
		Escape();
		Tap(GameObject.Find("back"));
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.False(CCAppController.backScreen);
	}

	[Fact]
	public void EscapeInFirstSceneGoesHomeAfterResettingScores()
	{
		CCAppController.Cscore = 40;
		// Cscore is 40 before load and 0 after, so opening scene 2 with MultiRes set to 1 resets
		// the score.
		Open(2, () => GameScene(1));
		Assert.Equal(0, CCAppController.Cscore);
		Escape();
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(CCAppController.chartBoostMainMenu);
	}

	[Fact]
	public void ReplayButtonsLoadSelection()
	{
		CCAppController.Cscore = 120;
		CCAppController.volume = false;
		DProjectManager.requiredScore = 100;
		Open(4, () => {
			MainCamera();
			// The replay button sits on layer 8 and CRestart's mask 1 << 8 (256) selects that
			// layer, so the tap is accepted.
			GameObject replay = Button("replay", null, 0, 0);
			replay.layer = 8;
			replay.AddComponent<CRestart>().layer = 1 << 8;
		});
		Tap(GameObject.Find("replay"));
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(CCAppController.gameOver);
		// The Cscore of 120 is what ends up saved as CHighScore.
		Assert.Equal(120, PlayerPrefs.GetInt("CHighScore"));

		// A new start of the game on the same prefs file, so the FRestart check begins with
		// nothing laid out.
		Restart();
		Open(4, () => {
			MainCamera();
			Button("again", null, 0, 0).AddComponent<FRestart>();
		});
		Tap(GameObject.Find("again"));
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(CCAppController.gameOver);
	}

	[Fact]
	public void ReplayButtonIgnoresTapsOnOtherLayerOrWhilePaused()
	{
		CCAppController.Cscore = 120;
		Open(4, () => {
			MainCamera();
			// Left on the default layer while its mask asks for layer 8, so this tap must be
			// ignored.
			Button("replay", null, 0, 0).AddComponent<CRestart>().layer = 1 << 8;
			Button("again", null, 0, 2).AddComponent<FRestart>();
		});
		Tap(GameObject.Find("replay"));
		Assert.Equal(4, Application.loadedLevel);
		// backScreen marks a pause, and FRestart ignores the tap while it is set.
		CCAppController.backScreen = true;
		Tap(GameObject.Find("again"));
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void StartButtonsClosePanelAndTurnOnObjectsWithSound()
	{
		GameObject[] objects = new GameObject[2];
		Open(4, () => {
			MainCamera();
			objects[0] = Make("bucket");
			objects[1] = Make("fruit");
			foreach (GameObject go in objects) {
				go.SetActive(false);
			}
			GameObject start = Button("start", Make("bucketPanel"), 0, 0);
			start.layer = 8;
			CPlay play = start.AddComponent<CPlay>();
			// CPlay turns on only the objects in arr and FPlay only those in plays, so each
			// button's effect can be seen apart.
			play.arr = new[] { objects[0] };
			// Same layer trick as the replay button: the start object is on layer 8, and 1 << 8
			// selects only that layer.
			play.lay = 1 << 8;
			Button("go", Make("fruitPanel"), 0, 2).AddComponent<FPlay>().plays = new[] { objects[1] };
		});
		Tap(GameObject.Find("start"));
		Assert.True(objects[0].activeSelf);
		Assert.Null(GameObject.Find("bucketPanel"));

		// With volume off, FPlay still removes its panel but leaves its object inactive.
		CCAppController.volume = false;
		Tap(GameObject.Find("go"));
		Assert.False(objects[1].activeSelf);
		Assert.Null(GameObject.Find("fruitPanel"));
	}
}
