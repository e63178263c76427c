/*
 * Plays three minigames of scene 4 by building each scene in code inside Open, stepping the host
 * clock with Frame and Run, and asserting on what the game's scripts change. Cloud builds the
 * jumping game, Balloons a spawner that clones a balloon template, and Pairs a board of 22 covered
 * cards. The fields keep the built objects so the assertions can reach them once the scene is
 * running. Reaching a game's target shows up as Application.loadedLevel leaving 4.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Jumping cloud, balloons and matching pairs.</summary>
public class ArcadeTests : Stage
{
	/// <summary>
	/// X positions of the three platforms, indexed by platform. The character starts over
	/// Platforms[0], and the tests expect each landing to be over the next entry, wrapping from 2
	/// back to 0.
	/// </summary>
	static readonly float[] Platforms = { -2.14f, -0.41f, 1.36f };
	GameObject character;
	GameObject[] backgrounds = new GameObject[3];
	Sprite[] items;

	/// <summary>
	/// The BoxCollider2D is what a tap hits, and the AudioSource is there for a script to play.
	/// </summary>
	static GameObject Tappable(string name, GameObject parent, float x, float y, float z = 0)
	{
		GameObject go = Make(name, parent, x, y, z);
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<AudioSource>();
		return go;
	}

	static Text Label(string name, GameObject parent = null)
	{
		return Make(name, parent).AddComponent<Text>();
	}

	/// <summary>
	/// Backgrounds are stacked 12.8 apart in y, and each holds three platforms 4.267 apart starting
	/// at y 1. Items go only on platforms 1 and 2 of the first background, so the start platform
	/// stays empty.
	/// </summary>
	void Cloud(bool withItems)
	{
		GameObject camera = MainCamera();
		Hub(100);
		GameObject buttons = Make("buttons", camera, 0, 0, 10);
		TimerJump timer = Make("timer").AddComponent<TimerJump>();
		timer.RequiredScore = 10;
		timer.TimerText = Label("time");
		timer.FinalScore = Label("final");
		timer.GameOverPanel = Inactive(Make("cloudOver"));
		character = Make("Character", null, Platforms[0], 2.4f);
		character.AddComponent<BoxCollider2D>();
		CollsionScore score = character.AddComponent<CollsionScore>();
		score.scoreText = Label("score");
		score.GamePlayTimer = timer.gameObject;
		score.ParticlesBlast = Inactive(Make("blast"));
		score.ButtonTapOff = buttons;
		timer.CharacterOff = character;
		timer.ButtonTapOff = buttons;
		// Twelve distinct sprites let a test tell which one RandomItem picked; the first test
		// expects items[1] exactly when the item is named bomb.
		items = new Sprite[12];
		for (int i = 0; i < 12; i++) {
			items[i] = new Sprite { name = "item" + i };
		}
		for (int b = 0; b < 3; b++) {
			backgrounds[b] = Make("bg" + b, null, 0, 12.8f * b);
			Make("sky", backgrounds[b]);
			for (int p = 0; p < 3; p++) {
				GameObject platform = Make("plat" + p, backgrounds[b], 0, 1 + 4.267f * p);
				platform.AddComponent<AudioSource>();
				if (withItems && b == 0 && p > 0) {
					GameObject item = Tappable("item", platform, Platforms[p], 1.4f);
					item.AddComponent<SpriteRenderer>();
					item.AddComponent<RandomItem>().Items = items;
				}
			}
		}
		// i 0 makes the single jump button at x -1, and i 1 makes the double one at x 1; both
		// drive the same character and backgrounds.
		for (int i = 0; i < 2; i++) {
			JumpSingel jump = Tappable(i == 0 ? "single" : "double", buttons, -1 + 2 * i, -4).AddComponent<JumpSingel>();
			jump.Character = character;
			jump.Backgrounds = backgrounds;
			jump.doubeltap = i == 1;
		}
		Tappable("reply", camera, 0, 4, 10).AddComponent<ReplyGame>();
	}

	/// <summary>
	/// Child 0 of a background is sky, so child platform + 1 is that platform, and its first child
	/// is the item Cloud placed there. This works only for platforms 1 and 2.
	/// </summary>
	Transform Item(int platform)
	{
		return backgrounds[0].transform.GetChild(platform + 1).GetChild(0);
	}

	/// <summary>
	/// Half a second of game time is taken as enough for one jump to land.
	/// </summary>
	void Jump(string button)
	{
		Tap(GameObject.Find(button));
		Host.Run(0.5f);
	}

	[Fact]
	public void CloudJumpsCollectItemsUntilTargetThenMovesOn()
	{
		Open(4, () => Cloud(true));
		Host.Frame();
		for (int p = 1; p <= 2; p++) {
			Assert.Equal(Item(p).name == "bomb", Item(p).GetComponent<SpriteRenderer>().sprite == items[1]);
			// Renaming both items means neither counts as a bomb, whatever RandomItem chose.
			Item(p).name = "24";
		}
		Assert.Equal(":59 sec", GameObject.Find("time").GetComponent<Text>().text);
		Tap(GameObject.Find("single"));
		Jump("single");
		// Two taps in the same frame still land one platform up: 2.4 + 4.267 = 6.667.
		Assert.Equal(new Vector3(Platforms[1], 6.667f, 0), character.transform.position);
		Assert.Equal(5, CollsionScore.Score);
		Assert.Equal("5", GameObject.Find("score").GetComponent<Text>().text);
		Assert.False(Item(1).gameObject.activeSelf);
		Assert.True(Item(1).parent.GetComponent<AudioSource>().isPlaying);
		// The camera follows by one platform step.
		AssertNear(4.267f, Camera.main.transform.position.y);
		// A second item brings the score to 5 + 5 = 10, the RequiredScore, so the game moves to
		// level 5.
		Jump("single");
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void DoubleTapJumpsTwoPlatformsAndBackgroundsRecycle()
	{
		Open(4, () => Cloud(false));
		Host.Frame();
		Jump("double");
		// Two platforms up: 2.4 + 2 × 4.267 = 10.934, with the camera at 2 × 4.267 = 8.534.
		Assert.Equal(new Vector3(Platforms[2], 10.934f, 0), character.transform.position);
		AssertNear(8.534f, Camera.main.transform.position.y);
		Jump("single");
		// 10.934 + 4.267 ≈ 15.2, wrapping to Platforms[0]. The first background is expected on top
		// of the other two at 3 × 12.8 = 38.4.
		Assert.Equal(new Vector3(Platforms[0], 15.2f, 0), character.transform.position);
		AssertNear(38.4f, backgrounds[0].transform.position.y);
		Tap(GameObject.Find("reply"));
		// Looked up by name rather than through the field; replay must leave a Character back at
		// its start.
		Assert.Equal(new Vector3(Platforms[0], 2.4f, 0), GameObject.Find("Character").transform.position);
	}

	[Fact]
	public void BombBlastsAndEndsRoundASecondLater()
	{
		Open(4, () => Cloud(true));
		Host.Frame();
		Item(1).name = "bomb";
		Tap(GameObject.Find("single"));
		// A jump onto the bomb must hide the character within a second, remove the buttons and
		// show the blast at the character's position.
		RunUntil(() => !character.activeSelf, 1);
		Assert.Null(GameObject.Find("buttons"));
		Assert.Equal(character.transform.position, GameObject.Find("blast").transform.position);
		// The replay dialogue must appear between 0.95 and 1.05 seconds after the blast.
		Host.Run(0.95f);
		Assert.Null(GameObject.Find("replayDialogue"));
		Host.Run(0.1f);
		Assert.NotNull(GameObject.Find("replayDialogue"));
		Assert.NotNull(GameObject.Find("Character"));
	}

	void Balloons(float seconds)
	{
		MainCamera();
		Hub(100);
		// The balloon is a template the spawner clones under "balloons". Its child 0 is letter and
		// child 1 is pop, which the later test reads by index.
		GameObject balloon = Host.Prefab(Tappable("balloon", null, 0, 0));
		balloon.AddComponent<SpriteRenderer>();
		balloon.AddComponent<Rigidbody2D>();
		Make("letter", balloon).AddComponent<AudioSource>();
		ScoreAndMovementController mover = balloon.AddComponent<ScoreAndMovementController>();
		mover.speed = 2;
		mover.Blast = Inactive(Make("pop", balloon));
		balloon.AddComponent<BallonsAssigning>().Ballons = new Sprite[8];
		InstatiatingBallons spawner = Make("spawner").AddComponent<InstatiatingBallons>();
		spawner.Ballons = balloon;
		spawner.ColneParent = Make("balloons");
		Timer timer = Make("timer").AddComponent<Timer>();
		timer.time = seconds;
		timer.RequiredScore = 10;
		timer.TimerText = Label("time");
		timer.ScoreText = Label("score");
		timer.FinalScore = Label("final");
		timer.GameOverPanel = Inactive(Make("balloonOver"));
		timer.BallonsOff = spawner.gameObject;
	}

	static Transform Balloon(int index)
	{
		return GameObject.Find("balloons").transform.GetChild(index);
	}

	[Fact]
	public void BalloonPopsScoreUntilTargetThenMovesOn()
	{
		Open(4, () => Balloons(60));
		// Each pass waits for a clone to rise above y -4.5, taps it, then pauses two seconds so
		// new balloons arrive. The loop continues until the level changes.
		while (Application.loadedLevel == 4) {
			RunUntil(() => GameObject.Find("balloons").transform.childCount > 0 && Balloon(0).position.y > -4.5f);
			int before = Timer.scoreCal;
			Tap(Balloon(0).position);
			if (Application.loadedLevel == 4) {
				Assert.True(Timer.scoreCal > before);
				Assert.Equal("Score: " + Timer.scoreCal, GameObject.Find("score").GetComponent<Text>().text);
				Host.Run(2f);
			}
		}
		// The saved high score must be at least the target of 10.
		Assert.InRange(PlayerPrefs.GetInt("BallonsHighScore"), 10, 19);
	}

	[Fact]
	public void TappedBalloonFallsAndGoesWhileOthersGoAfterFiveSeconds()
	{
		// A stored 30 must survive the lower score of 2 reached here.
		PlayerPrefs.SetInt("BallonsHighScore", 30);
		Open(4, () => Balloons(60));
		Host.Run(0.6f);
		Transform first = Balloon(0), second = Balloon(1);
		// Both balloons are moved below the screen so neither can be tapped by chance before the
		// test does.
		first.position = new Vector3(-2, -6, 0);
		second.position = new Vector3(3, -7, 0);
		first.name = "Empty";
		Assert.Equal(first.GetChild(1).gameObject, first.GetComponent<ScoreAndMovementController>().Blast);
		Assert.True(first.GetComponent<Rigidbody2D>().velocity.y > 0);
		Host.Press(ScreenPoint(first.position));
		Host.Frame();
		// The pop shows while the pointer is held, and it is hidden again two frames after
		// release.
		Assert.True(first.GetChild(1).gameObject.activeSelf);
		Host.Release();
		Host.Frame();
		Host.Frame();
		Assert.False(first.GetChild(1).gameObject.activeSelf);
		Assert.False(first.GetComponent<SpriteRenderer>().enabled);
		Assert.True(first.GetComponent<Rigidbody2D>().velocity.y < 0);
		Assert.Equal(2, Timer.scoreCal);
		// A second tap on the falling balloon must add nothing.
		Tap(first.position);
		Assert.Equal(2, Timer.scoreCal);
		Assert.Equal(30, PlayerPrefs.GetInt("BallonsHighScore"));
		// With the frames already run, this ends about two seconds after the press, when the
		// tapped balloon must be gone.
		Host.Run(2f - 2 * Frame);
		Assert.True(first == null);
		// The untapped balloon must last past 4.8 more seconds and be gone by 5.
		Host.Run(2.8f);
		Assert.False(second == null);
		Host.Run(0.2f);
		Assert.True(second == null);
	}

	[Fact]
	public void BalloonTimeOutReplays()
	{
		// With a three-second timer, the text reads 01 at 1.5 seconds and the dialogue appears
		// between 1.5 and 2.05 seconds.
		Open(4, () => Balloons(3));
		Host.Run(1.5f);
		Assert.Equal("Time: 01 sec", GameObject.Find("time").GetComponent<Text>().text);
		Assert.Null(GameObject.Find("replayDialogue"));
		Host.Run(0.55f);
		Assert.NotNull(GameObject.Find("replayDialogue"));
	}

	PanelController panels;
	GameHandler board;
	GameObject[] cards = new GameObject[22];

	/// <summary>
	/// Card i is named card(i/2 + 1), so cards 2k and 2k+1 form pair k. Its child 0 is the cover,
	/// and objectPosition[i] = (i, -i) makes the placement after a shuffle checkable. gamePlay
	/// starts inactive, so nothing runs before Play.
	/// </summary>
	void Pairs(int countdown)
	{
		MainCamera();
		Hub(100);
		panels = Make("panels").AddComponent<PanelController>();
		panels.play = Make("playPanel");
		panels.gamePlay = Make("gamePlay");
		panels.gameOver = Inactive(Make("gameOver"));
		panels.gameComplete = Inactive(Make("gameComplete"));
		TextController final = Make("final", panels.gameOver).AddComponent<TextController>();
		final.mytext = final.gameObject.AddComponent<Text>();
		final.gameOver = true;
		board = panels.gamePlay.AddComponent<GameHandler>();
		board.mySystem = Make("EventSystem").AddComponent<EventSystem>();
		board.scoreText = Label("pairs", panels.gamePlay);
		board.objectPosition = new Vector2[22];
		for (int i = 0; i < 22; i++) {
			cards[i] = Make("card" + (i / 2 + 1), panels.gamePlay);
			cards[i].AddComponent<Image>();
			Make("cover", cards[i]);
			board.objectPosition[i] = new Vector2(i, -i);
		}
		// The board gets a copy so that cards keeps the build order while the board's array is
		// shuffled.
		board.objectArray = (GameObject[])cards.Clone();
		TextController clock = Make("countdown", panels.gamePlay).AddComponent<TextController>();
		clock.mytext = clock.gameObject.AddComponent<Text>();
		clock.start = countdown;
		clock.delayForChangingText = 1;
		Inactive(panels.gamePlay);
	}

	/// <summary>
	/// Selects the card in the board's EventSystem first and only then runs CheckMatch, the order a
	/// click would give.
	/// </summary>
	void Press(GameObject card)
	{
		board.mySystem.SetSelectedGameObject(card);
		board.CheckMatch();
	}

	static bool Covered(GameObject card)
	{
		return card.transform.GetChild(0).gameObject.activeSelf;
	}

	/// <summary>
	/// Both cards must be uncovered at once, and both must be gone within 1.25 seconds.
	/// </summary>
	void Match(int pair)
	{
		Press(cards[2 * pair]);
		Press(cards[2 * pair + 1]);
		Assert.False(Covered(cards[2 * pair]) || Covered(cards[2 * pair + 1]));
		Host.Run(1.25f);
		Assert.False(cards[2 * pair].activeSelf || cards[2 * pair + 1].activeSelf);
	}

	[Fact]
	public void PairsShuffleMatchElevenThenMoveOn()
	{
		Open(4, () => Pairs(60));
		Host.Frame();
		panels.Play();
		Host.Frame();
		Assert.False(panels.play.activeSelf);
		// After the shuffle, objectArray[i] must sit at objectPosition[i].
		Assert.Equal(board.objectPosition, Array.ConvertAll(board.objectArray, c => (Vector2)c.transform.localPosition));
		Assert.NotEqual(cards, board.objectArray);

		// Cards 0 and 2 belong to pairs 1 and 2, so they show and then cover again within 1.25
		// seconds.
		Press(cards[0]);
		Press(cards[2]);
		Assert.False(Covered(cards[0]) || Covered(cards[2]));
		Host.Run(1.25f);
		Assert.True(Covered(cards[0]) && Covered(cards[2]));
		for (int pair = 0; pair < 11; pair++) {
			Match(pair);
		}
		Assert.Equal(11, board.score);
		Assert.Equal("11", board.scoreText.text);
		RunUntil(() => panels.gameComplete.activeSelf, 1);
		RunUntil(() => Application.loadedLevel == 5, 1);
	}

	[Fact]
	public void PairsCountdownEndsGameShowingScoreAndReplays()
	{
		Open(4, () => Pairs(3));
		Host.Frame();
		panels.Play();
		Host.Frame();
		Text clock = GameObject.Find("countdown").GetComponent<Text>();
		Assert.Equal("3", clock.text);
		// Two matches take 2.5 seconds, so the countdown from 3 reads 1; the final text then shows
		// the 2 pairs.
		Match(0);
		Match(1);
		Assert.Equal("1", clock.text);
		RunUntil(() => panels.gameOver.activeSelf, 1);
		Assert.Equal("2", GameObject.Find("final").GetComponent<Text>().text);
		PanelController ended = panels;
		Host.Run(0.5f);
		// Half a second after game over, a new PanelController must hold _instance, and its
		// MainMenu loads level 1.
		Assert.NotSame(ended, PanelController._instance);
		PanelController._instance.MainMenu();
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}
}
