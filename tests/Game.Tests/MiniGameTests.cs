/*
 * Builds the mini-game hub together with the bucket game or the odd-one game in code, then plays
 * them by taps and direct messages. Scores, time-over flags and high scores live in
 * CCAppController statics, DProjectManager flags and PlayerPrefs, and tests read them between
 * steps. The bucket game's pop objects and items are recorded in pops and kinds, and Shown picks a
 * visible item by kind. Game objects start inactive until a start tap activates them; a finished
 * round loads level 5, and a lost one sets up the replay dialogue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The mini-game hub, the pop-up bucket and tap the odd one.</summary>
public class MiniGameTests : Stage
{
	/// <summary>
	/// One pop object per bucket, in bucket order 0 to 8.
	/// </summary>
	readonly List<GameObject> pops = new List<GameObject>();
	/// <summary>
	/// Maps each bucket item to its kind: 1 character, 2 clock, 3 coin, 4 bomb.
	/// </summary>
	readonly Dictionary<GameObject, int> kinds = new Dictionary<GameObject, int>();
	CTimer timer;

	/// <summary>
	/// Places a button at y -4 that sends message to the hub when it is clicked.
	/// </summary>
	static void Detector(string name, MiniGame hub, string message, float x)
	{
		ClickedDetactorAds detector = Make(name, null, x, -4).AddComponent<ClickedDetactorAds>();
		detector.TragetObject = hub.gameObject;
		detector.SendMessageToTraget = message;
	}

	static GameObject Tappable(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<BoxCollider2D>();
		return go;
	}

	/// <summary>
	/// Score pop-ups are prefabs, so tapped items create clones such as "plus20(Clone)".
	/// </summary>
	static GameObject ScorePrefab(string name)
	{
		GameObject go = Host.Prefab(Make(name));
		go.AddComponent<CDestroyscoreanim>();
		return go;
	}

	void BucketGame()
	{
		GameObject blast = Host.Prefab(Make("blast"));
		GameObject plus5 = ScorePrefab("plus5"), plus20 = ScorePrefab("plus20"), plus2s = ScorePrefab("plus2s");
		GameObject over = Make("timeOver");
		Tappable("replay", over, 0, -4).AddComponent<CRestart>().layer = 1;
		CFinalScore final = over.AddComponent<CFinalScore>();
		final.fontSize = 40;
		final.ScorePos = new Vector2(100, 200);
		over.AddComponent<CFinalHighScore>().ScorePos = new Vector2(100, 300);
		// The time-over panel stays hidden until the timer hands it over.
		Inactive(over);
		timer = Inactive(Make("Timmer")).AddComponent<CTimer>();
		timer.timeOver = over;
		timer.timer = 30;
		CActivateObjects activator = Inactive(Make("activator")).AddComponent<CActivateObjects>();
		activator.buckets = new GameObject[9];
		for (int i = 0; i < 9; i++) {
			// The nine buckets form a 3 by 3 grid: i % 3 picks x -1.8, 0 or 1.8, and i / 3 picks y
			// -2, 0 or 2. For example, i = 5 gives (1.8, 0).
			GameObject bucket = activator.buckets[i] = Make("bucket" + i, null, -1.8f + 1.8f * (i % 3), -2 + 2 * (i / 3));
			GameObject pop = Inactive(Make("pop" + i, bucket));
			pop.AddComponent<Animator>();
			pop.AddComponent<CAnimationReset>();
			pops.Add(pop);
			CGeneratingObjects slot = bucket.AddComponent<CGeneratingObjects>();
			slot.parent = pop;
			slot.objects = new GameObject[4];
			for (int kind = 1; kind <= 4; kind++) {
				// Item order under each pop is character, clock, coin, bomb, so child index kind -
				// 1 finds a kind.
				GameObject item = slot.objects[kind - 1] = Inactive(Tappable(new[] { "character", "clock", "coin", "bomb" }[kind - 1], pop));
				item.AddComponent<SpriteRenderer>();
				item.AddComponent<AudioSource>();
				CHitting hitting = item.AddComponent<CHitting>();
				hitting.characterType = kind;
				hitting.parent = pop;
				hitting.bomb = blast;
				hitting.charscore = plus5;
				hitting.coinscore = plus20;
				hitting.time = plus2s;
				kinds[item] = kind;
			}
		}
		CPlay play = Tappable("start", Make("startPanel"), 0, -4.5f).AddComponent<CPlay>();
		// Tapping start activates the spawner and the timer.
		play.arr = new[] { activator.gameObject, timer.gameObject };
		play.lay = 1;
		GameObject score = Make("score");
		CHighScore label = score.AddComponent<CHighScore>();
		label.fontSize = 40;
		label.ScorePos = new Vector2(100, 50);
		score.AddComponent<CGamePlayCount>();
		score.AddComponent<Animator>();
		score.AddComponent<CmultiRez>();
	}

	void OpenBucket(int target)
	{
		Open(4, () => {
			MainCamera();
			Hub(target);
			BucketGame();
		});
		Host.Frame();
	}

	GameObject Shown(int kind)
	{
		foreach (KeyValuePair<GameObject, int> item in kinds) {
			// Kind 0 matches any item but a bomb. The first active match in dictionary order is
			// returned, or null when none is shown.
			if (item.Key.activeInHierarchy && (kind == 0 ? item.Value != 4 : item.Value == kind)) {
				return item.Key;
			}
		}
		return null;
	}

	static bool Has(string text)
	{
		return Host.labels.Exists(l => l.text == text);
	}

	[Fact]
	public void HubOpensGamesAndOptionsAndRewardedVideoMovesOn()
	{
		CCAppController.Fscore = 40;
		MiniGame hub = null;
		Open(4, () => {
			MainCamera();
			hub = Hub(50);
			Detector("bucketBtn", hub, "BucketGame", -2);
			Detector("cloudBtn", hub, "JumpingGame", -0.5f);
			Detector("optionsBtn", hub, "MiniGamesOption", 1);
			Detector("videoBtn", hub, "WatchVideoCaller", 2.5f);
			Make("RewardedVideoCaller").AddComponent<WatchVideo>();
		});
		Host.Frame();
		Assert.Equal(0, CCAppController.Fscore);
		Assert.Equal(50, DProjectManager.requiredScore);
		Assert.Equal("Decorating", DProjectManager.loadSceneName);
		Tap(GameObject.Find("bucketBtn"));
		Assert.True(hub.BucketMiniGame.activeSelf);
		Assert.False(hub.miniGameOptions.activeSelf);
		Tap(GameObject.Find("cloudBtn"));
		Assert.True(hub.JumpingCloudMiniGame.activeSelf && hub.JumpingCloudButtons.activeSelf);
		Tap(GameObject.Find("optionsBtn"));
		Assert.True(hub.miniGameOptions.activeSelf);
		Tap(GameObject.Find("videoBtn"));
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void AfterLostRoundHubOpensOnReplayAndSelectionLoadsMaking()
	{
		DProjectManager.isReplay = true;
		MiniGame hub = null;
		Open(4, () => {
			MainCamera();
			hub = Hub(50);
			Detector("selectBtn", hub, "SceneSelection", 0);
		});
		Host.Frame();
		Assert.True(hub.replayDialogue.activeSelf);
		Assert.False(hub.miniGameOptions.activeSelf);
		Assert.False(DProjectManager.isReplay);
		Tap(GameObject.Find("selectBtn"));
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void BucketRoundScoresTapsUntilTargetThenMovesOn()
	{
		Host.SetScreen(1080, 2160);
		OpenBucket(40);
		Assert.Equal(0.5625f, Camera.main.aspect);
		Tap(GameObject.Find("start"));
		Assert.True(GameObject.Find("activator").activeSelf);
		// The loop taps every non-bomb item as it shows until the time-over panel appears. Each
		// item is checked for its score step (+5 character, 0 clock, +20 coin), and a clock must
		// add more than 1.9 seconds.
		while (!GameObject.Find("timeOver")) {
			RunUntil(() => Shown(0) != null || Shown(4) != null);
			GameObject item = Shown(0);
			if (item != null) {
				int score = CCAppController.Cscore;
				float time = timer.timer;
				Tap(item);
				Assert.Equal(score + new[] { 5, 0, 20 }[kinds[item] - 1], CCAppController.Cscore);
				Assert.True(kinds[item] != 2 || timer.timer > time + 1.9f);
			}
			// Pops are reset at once to hurry the next showing; one holding a bomb is reset
			// without a tap.
			foreach (GameObject pop in pops) {
				if (pop.activeSelf && (item == null || item.transform.parent == pop.transform)) {
					pop.SendMessage("Reset");
				}
			}
		}
		// With a target of 40, the score ends between 40 and 59, at most one +20 coin past 39.
		Assert.InRange(CCAppController.Cscore, 40, 59);
		Assert.True(CCAppController.Ctimeover);
		Assert.Null(GameObject.Find("Timmer"));
		Assert.Equal(CCAppController.Cscore, PlayerPrefs.GetInt("CHighScore"));
		Host.Frame();
		Assert.True(Has("Score : " + CCAppController.Cscore));
		// The final score label is drawn at (150, 337.5) rather than its ScorePos of (100, 200),
		// with a font size from getMWidth(40) on this screen.
		Assert.True(Host.labels.Exists(l => l.text == CCAppController.Cscore.ToString()
			&& Math.Abs(l.position.x - 150) < 0.01f && Math.Abs(l.position.y - 337.5f) < 0.01f && l.fontSize == Mathf.FloorToInt(CCAppController.getMWidth(40))));
		Host.Run(0.5f);
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void ItemScoresOncePerShowingAndClockAddsTwoSeconds()
	{
		OpenBucket(100);
		timer.gameObject.SetActive(true);
		pops[0].SetActive(true);
		GameObject coin = pops[0].transform.GetChild(2).gameObject;
		coin.SetActive(true);
		// A second tap on the same showing scores nothing; hiding and reshowing the coin lets it
		// score again.
		Tap(coin);
		Tap(coin);
		Assert.Equal(20, CCAppController.Cscore);
		Assert.Equal("Scale", pops[0].GetComponent<Animator>().triggers[0]);
		Assert.NotNull(GameObject.Find("plus20(Clone)"));
		coin.SetActive(false);
		coin.SetActive(true);
		Tap(coin);
		Assert.Equal(40, CCAppController.Cscore);

		GameObject clock = pops[0].transform.GetChild(1).gameObject;
		coin.SetActive(false);
		clock.SetActive(true);
		float time = timer.timer;
		Tap(clock);
		// The clock adds 2 seconds, less the two frames the timer has counted down, within 0.001.
		AssertNear(time + 2 - 2 * Frame, timer.timer, 0.001f);
	}

	[Fact]
	public void SlotShowsOneItemAtATimeAndTheBombEverySeventh()
	{
		OpenBucket(100);
		GameObject bucket = GameObject.Find("bucket4");
		// Each showing gives one item and a second Generate changes nothing while it shows. The
		// seventh showing is a bomb, and a reset hides the pop.
		for (int showing = 1; showing <= 7; showing++) {
			bucket.SendMessage("Generate");
			GameObject shown = showing < 7 ? Shown(0) : Shown(4);
			Assert.NotNull(shown);
			bucket.SendMessage("Generate");
			Assert.True(shown.activeSelf);
			Assert.Equal(1, kinds.Keys.Count(k => k.activeInHierarchy));
			pops[4].SendMessage("Reset");
			Assert.False(pops[4].activeSelf);
		}
		CCAppController.Ctimeover = true;
		// Once time is over, Generate no longer opens the pop.
		bucket.SendMessage("Generate");
		Assert.False(pops[4].activeSelf);
	}

	[Fact]
	public void TappingBombReplaysAtOnce()
	{
		OpenBucket(100);
		CCAppController.Cscore = 25;
		pops[0].SetActive(true);
		pops[0].transform.GetChild(3).gameObject.SetActive(true);
		// Tapping the bomb zeroes the score, reloads level 4 and opens the replay dialogue.
		Tap(pops[0].transform.GetChild(3).gameObject);
		Assert.Equal(0, CCAppController.Cscore);
		Assert.Equal(4, Application.loadedLevel);
		Assert.True(GameObject.Find("replayDialogue").activeSelf);
	}

	[Fact]
	public void BlastEndsRoundAndLossKeepsHighScoreAndReplays()
	{
		PlayerPrefs.SetInt("CHighScore", 70);
		OpenBucket(100);
		Assert.Equal(70, CCAppController.Chighscore);
		CCAppController.Cbombing = true;
		Host.Frame();
		Assert.Contains("Jerk", GameObject.Find("score").GetComponent<Animator>().triggers);
		CCAppController.Cbombing = false;
		timer.gameObject.SetActive(true);
		CCAppController.Cscore = 10;
		// A blast ends the round. A loss of 10 leaves the stored high score at 70, sets the replay
		// flag and clears the score.
		Make("bombBlast").AddComponent<CBombDestroy>().SendMessage("Dest");
		Assert.True(CCAppController.Ctimeover);
		Host.Frame();
		Assert.Equal(70, PlayerPrefs.GetInt("CHighScore"));
		Assert.True(DProjectManager.isReplay);
		Assert.Equal(0, CCAppController.Cscore);
		Host.Frame();
		Assert.True(GameObject.Find("replayDialogue").activeSelf);
	}

	void OddGame(float seconds)
	{
		// Each set is a plain and an odd prefab, each with a hidden tick child; the spawner gets
		// ten sets.
		GameObject[] Set()
		{
			GameObject[] set = new GameObject[2];
			for (int i = 0; i < 2; i++) {
				set[i] = Host.Prefab(Make(i == 0 ? "plain" : "odd"));
				set[i].AddComponent<BoxCollider2D>();
				set[i].AddComponent<AudioSource>();
				set[i].AddComponent<FSpriteClick>().isOdd = i == 1;
				Inactive(Make("tick", set[i]));
			}
			return set;
		}
		GameObject over = Make("oddOver");
		over.AddComponent<FFinalHighScore>();
		over.AddComponent<FFinalScore>();
		Tappable("again", over, 0, -4).AddComponent<FRestart>();
		Inactive(over);
		FTimer clock = Inactive(Make("clock")).AddComponent<FTimer>();
		clock.timeOver = over;
		clock.timer = seconds;
		FSpawner spawner = Inactive(Make("spawner")).AddComponent<FSpawner>();
		spawner.character1 = Set();
		spawner.character2 = Set();
		spawner.character3 = Set();
		foreach (string field in new[] { "character4", "character5", "character6", "character7", "character8", "character9", "character10" }) {
			// The remaining seven sets are assigned through reflection by public field name.
			typeof(FSpawner).GetField(field).SetValue(spawner, Set());
		}
		Tappable("go", Make("oddPanel"), 0, -4.5f).AddComponent<FPlay>().plays = new[] { spawner.gameObject, clock.gameObject };
		Make("oddCount").AddComponent<FGamePlayCount>();
		GameObject background = Make("background");
		background.AddComponent<SpriteRenderer>();
		background.AddComponent<FBackgroundChange>().backgrounds = new[] { new Sprite { name = "day" }, new Sprite { name = "night" } };
	}

	[Fact]
	public void OddOneScoresAndGridGrowsUntilTargetThenMovesOn()
	{
		Open(4, () => {
			MainCamera();
			Hub(100);
			OddGame(60);
		});
		Host.Frame();
		Tap(GameObject.Find("go"));
		FSpawner spawner = GameObject.Find("spawner").GetComponent<FSpawner>();
		Assert.Same(spawner.character3, spawner.charList[2]);
		// The grid has 4, 4, 6, 6, 9, 9, 12, 12, 16, 16 and 16 tiles, one of them odd each round.
		// Fscore after each round's taps equals 10 × round, so the last round (index 10) gives
		// 100, the target.
		int[] sizes = { 4, 4, 6, 6, 9, 9, 12, 12, 16, 16, 16 };
		for (int round = 0; round < sizes.Length; round++) {
			Assert.Equal(1, Count("odd(Clone)"));
			Assert.Equal(sizes[round] - 1, Count("plain(Clone)"));
			// In the first round the plain tile is tapped before the odd one.
			Tap(GameObject.Find(round == 0 ? "plain(Clone)" : "odd(Clone)"));
			if (round == 0) {
				Tap(GameObject.Find("odd(Clone)"));
			}
			Assert.Equal(10 * round, CCAppController.Fscore);
			Host.Run(0.5f);
		}
		Assert.True(CCAppController.Ftimeover);
		Assert.Equal(0, Count("plain(Clone)"));
		Assert.Equal(100, PlayerPrefs.GetInt("FHighScore"));
		RunUntil(() => Application.loadedLevel == 5, 0.1f);
	}

	[Fact]
	public void OddOneTimeOutKeepsHighScoreAndReplays()
	{
		PlayerPrefs.SetInt("FHighScore", 50);
		Open(4, () => {
			MainCamera();
			Hub(100);
			OddGame(1);
		});
		Host.Frame();
		Assert.Equal(50, CCAppController.Fhighscore);
		Assert.Contains(GameObject.Find("background").GetComponent<SpriteRenderer>().sprite.name, new[] { "day", "night" });
		Tap(GameObject.Find("go"));
		// With a one-second timer, the timer label shows "00" right after start.
		Assert.True(Has("00"));
		RunUntil(() => DProjectManager.isReplay, 2);
		// Running out of time keeps the stored high score of 50 and sets the replay flag.
		Assert.Equal(50, PlayerPrefs.GetInt("FHighScore"));
		Host.Frame();
		Assert.True(GameObject.Find("replayDialogue").activeSelf);
	}
}
