/*
 * Plays scene 5 through the host pointer, where Press, Move, Release and Frame stand for a touch.
 * DecoratingScene sets up a jelly template for playJelly, a next button that slides in, and a
 * Drag_Item whose pieces are kept inside the bounds xG..xL and yG..yL. OpenDecorating saves a
 * shape and color before opening, so a stored jelly shows. The item and board fields let the tests
 * drive the list and find kept pieces.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The decorating scene: the stored jelly, swiped pieces, splits, jelly drag, toggles.</summary>
public class DecoratingTests : Stage
{
	Drag_Item item;
	GameObject board;

	void DecoratingScene()
	{
		MainCamera();
		SoundHelpers();
		foreach (string name in new[] { "particle1", "particle2", "taptodestroyjelly" }) {
			Sound(name);
		}
		Particles("splitPar");
		Particles("nextPar");
		Make("Container");
		Make("bg");

		GameObject jelly = Host.Prefab(Make("jellyPrefab"));
		jelly.AddComponent<SpriteRenderer>();
		jelly.AddComponent<DragJelly>();
		jelly.AddComponent<_2dxFX_Jelly>();
		jelly.AddComponent<_2dxFX_Liquid>().enabled = false;
		playJelly play = Make("jelly").AddComponent<playJelly>();
		play.jellyprefab = new Transform[17];
		// Only slot 10 is filled, and the stored-jelly test expects its clone, so the saved shape
		// 3 and color 2 must lead to this slot.
		play.jellyprefab[10] = jelly.transform;
		play.ind = Make("ind");
		play.ind.SetActive(false);
		// The next button starts at x 5; the stored-jelly test waits for it to reach (2, -4).
		Slides(Button(Make("next", null, 5, -4), play.gameObject, "next").gameObject, 2, -4);

		GameObject piece = Host.Prefab(Make("heart"));
		piece.tag = "jelly";
		piece.AddComponent<SpriteRenderer>();
		board = Make("board");
		item = Make("item").AddComponent<Drag_Item>();
		item.srct = Make("list").AddComponent<ScrollRect>();
		item.preFabInst = piece;
		item.down = true;
		// The scale the swipe test expects on a piece made by an up, left or right swipe.
		item.scl = new Vector3(0.5f, 0.5f, 1);
		item.obj = board;
		item.xG = -2;
		item.xL = 2;
		item.yG = -3;
		item.yL = 3;
		item.particl = Particles("itemPar");
		item.i_layer = 5;
	}

	void OpenDecorating()
	{
		PlayerPrefs.SetInt("shape", 3);
		PlayerPrefs.SetInt("color", 2);
		Open(5, DecoratingScene);
		Host.Frame();
	}

	/// <summary>Presses the list item, swipes down a third of the screen, carries the piece to drop and lets go.</summary>
	void SwipePiece(Vector2 drop)
	{
		Host.Press(new Vector2(360, 1100));
		Host.Frame();
		// Called by hand between the press frame and the first move, the order in which a real
		// press would reach the item.
		item.OnPointerDown(new PointerEventData(null));
		Host.Move(new Vector2(360, 600));
		Host.Frame();
		// The list's scrolling must be off while a piece is carried.
		Assert.False(item.srct.enabled);
		Host.Move(drop);
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	[Fact]
	public void StoredJellyAppearsAndNextComesAfterFifteenSeconds()
	{
		OpenDecorating();
		GameObject jelly = GameObject.Find("jellyPrefab(Clone)");
		Assert.Equal(GameObject.Find("bg").transform, jelly.transform.parent);
		Assert.True(GameObject.Find("jelly").GetComponent<playJelly>().ind.activeSelf);
		// The next button must be enabled between 14.9 and 15.1 seconds.
		Host.Run(14.9f);
		Assert.False(GameObject.Find("next").GetComponent<MoveBtns>().enabled);
		Host.Run(0.2f);
		Assert.True(GameObject.Find("next").GetComponent<MoveBtns>().enabled);
		Assert.Equal(11.48f, GameObject.Find("Container").transform.localPosition.x);
		RunUntil(() => GameObject.Find("next").transform.localPosition == new Vector3(2, -4, 0));
		Tap(GameObject.Find("next"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(DProjectManager.isFormGamePlay);
	}

	[Fact]
	public void SwipedPieceStaysInsideBoardElseFallsAway()
	{
		OpenDecorating();
		// The screen point (360, 640) lands on world (0, 0), inside the bounds, so the piece is
		// kept as myjelly1 under board with sortingOrder i_layer.
		SwipePiece(new Vector2(360, 640));
		SwipePiece(new Vector2(200, 700));
		GameObject first = GameObject.Find("myjelly1");
		Assert.Equal(board.transform, first.transform.parent);
		Assert.Equal(new Vector3(0, 0, 0), first.transform.position);
		Assert.Equal(5, first.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.NotNull(GameObject.Find("myjelly2"));
		Assert.True(GameObject.Find("taptodestroyjelly").GetComponent<AudioSource>().isPlaying);
		Assert.True(item.srct.enabled);

		// A drop outside the bounds keeps the name heart(Clone) at scale 0.3, falls, and is gone
		// within 1.1 seconds.
		SwipePiece(new Vector2(700, 100));
		GameObject lost = GameObject.Find("heart(Clone)");
		Assert.Equal(0.3f, lost.transform.localScale.x);
		float y = lost.transform.position.y;
		Host.Run(0.5f);
		Assert.True(lost.transform.position.y < y);
		Host.Run(0.6f);
		Assert.True(lost == null);
		Assert.Null(GameObject.Find("myjelly3"));
	}

	[Fact]
	public void SwipeUpLeftOrRightMakesAScaledPieceOnlyPastAQuarterOfTheScreen()
	{
		OpenDecorating();
		item.down = false;
		foreach (Vector2 way in new[] { new Vector2(0, 1), new Vector2(-1, 0), new Vector2(1, 0) }) {
			item.up = way.y > 0;
			item.left = way.x < 0;
			item.right = way.x > 0;
			Host.Press(new Vector2(360, 600));
			Host.Frame();
			item.OnPointerDown(new PointerEventData(null));
			// A 50-pixel move must make nothing; 200 pixels sideways or 350 up must make a piece
			// at scl.
			Host.Move(new Vector2(360 + way.x * 50, 600 + way.y * 50));
			Host.Frame();
			Assert.Null(GameObject.Find("heart(Clone)"));
			Host.Move(new Vector2(360 + way.x * 200, 600 + way.y * 350));
			Host.Frame();
			Assert.Equal(item.scl, GameObject.Find("heart(Clone)").transform.localScale);
			Host.Release();
			Host.Frame();
		}
	}

	[Fact]
	public void DoubleTapSplitsIntoThreeThatJumpApartAndVanish()
	{
		OpenDecorating();
		GameObject star = Make("star", null, 1, 1);
		star.AddComponent<DoubleClick>();
		Tap(star);
		// Thread.Sleep is used because the split follows wall-clock time, not the host clock. Taps
		// 600 ms apart do not split, nor do two taps in the same instant, but taps 150 ms apart
		// do.
		Thread.Sleep(600);
		Tap(star);
		Tap(star);
		Assert.Null(GameObject.Find("star(Clone)"));

		Thread.Sleep(150);
		Tap(star);
		Assert.True(GameObject.Find("particle2").GetComponent<AudioSource>().isPlaying);
		Host.Run(1f);
		Assert.True(star == null);
		List<Vector3> ends = new List<Vector3>();
		// Each copy is renamed once checked so that Find returns the next one; copies come back in
		// the order up 1.5, right 2, left 2.5 from (1, 1).
		for (GameObject copy = GameObject.Find("star(Clone)"); copy != null; copy = GameObject.Find("star(Clone)")) {
			ends.Add(copy.transform.position);
			AssertNear(0.3f, copy.transform.localScale.x);
			copy.name = "seen";
		}
		Assert.Equal(new[] { new Vector3(1, 2.5f, 0), new Vector3(3, 1, 0), new Vector3(-1.5f, 1, 0) }, ends);
		Host.Run(0.2f);
		Assert.Null(GameObject.Find("seen"));
	}

	[Fact]
	public void PressingJellySwapsItsEffectsWhileDragged()
	{
		OpenDecorating();
		GameObject jelly = GameObject.Find("jellyPrefab(Clone)");
		// The jelly clone sits at the world origin, so this press lands on it.
		Host.Press(ScreenPoint(Vector3.zero));
		Host.Frame();
		Assert.False(jelly.GetComponent<_2dxFX_Jelly>().enabled);
		Assert.True(jelly.GetComponent<_2dxFX_Liquid>().enabled);
		Assert.False(Cursor.visible);
		Host.Move(ScreenPoint(new Vector3(1, -1, 0)));
		Host.Frame();
		Assert.Equal(new Vector3(1, -1, 0), jelly.transform.position);
		Host.Release();
		Host.Frame();
		Assert.True(jelly.GetComponent<_2dxFX_Jelly>().enabled);
		Assert.False(jelly.GetComponent<_2dxFX_Liquid>().enabled);
		Assert.True(Cursor.visible);
	}

	[Fact]
	public void ToggleSpriteSwapsEveryInterval()
	{
		Toggle_Sprite toggle = null;
		Open(5, () => {
			MainCamera();
			GameObject lamp = Make("lamp");
			lamp.AddComponent<SpriteRenderer>();
			lamp.AddComponent<AudioSource>();
			toggle = lamp.AddComponent<Toggle_Sprite>();
			toggle.spritesToToggle = new[] { new Sprite { name = "off" }, new Sprite { name = "on" } };
		});
		SpriteRenderer sprite = toggle.GetComponent<SpriteRenderer>();
		// After 1.05 seconds the sprite reads on, silently; after one more second it reads off,
		// with sound.
		Host.Run(1.05f);
		Assert.Equal("on", sprite.sprite.name);
		Assert.False(toggle.GetComponent<AudioSource>().isPlaying);
		Host.Run(1f);
		Assert.Equal("off", sprite.sprite.name);
		Assert.True(toggle.GetComponent<AudioSource>().isPlaying);
	}
}
