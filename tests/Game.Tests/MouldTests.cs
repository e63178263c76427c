/*
 * Builds the mould scene in code around a PlayScr component, with sprite arrays named "<colour>
 * fill N", "<colour> shape N" and "mould N" so tests can tell from names which colour and shape
 * were chosen. Type and colour go into PlayerPrefs before Open(4, MouldScene), so the scene starts
 * with them already saved. The main test follows the flow from shape choice to pouring the bowl,
 * dragging the cover onto the machine, ending the animation and tapping next.
 */
using UnityEngine;
using Xunit;

/// <summary>The mould scene, from the shape choice to the machine and the next button.</summary>
public class MouldTests : Stage
{
	PlayScr play;
	/// <summary>
	/// Stored colour c maps to Colors[c - 1]; for example, 3 gives red.
	/// </summary>
	static readonly string[] Colors = { "blue", "green", "red", "yellow" };

	/// <summary>
	/// Names run prefix1 to prefix4, so shape n uses index n - 1.
	/// </summary>
	static Sprite[] Sprites(string prefix)
	{
		Sprite[] sprites = new Sprite[4];
		for (int i = 0; i < 4; i++) {
			sprites[i] = new Sprite { name = prefix + (i + 1) };
		}
		return sprites;
	}

	void MouldScene()
	{
		MainCamera();
		SoundHelpers();
		foreach (string name in new[] { "particle1", "particle2", "pS", "jellyfall", "steamS" }) {
			Sound(name);
		}
		foreach (string name in new[] { "mixpar", "mixstar", "bowlpar", "macPart", "Ending celebrations", "starPar", "nextPar", "backPar" }) {
			Particles(name);
		}
		play = Make("play").AddComponent<PlayScr>();
		play.blue = new Sprite { name = "blue" };
		play.green = new Sprite { name = "green" };
		play.red = new Sprite { name = "red" };
		play.yellow = new Sprite { name = "yellow" };
		play.bluesp1 = Sprites("blue fill");
		play.greensp1 = Sprites("green fill");
		play.redsp1 = Sprites("red fill");
		play.yellowsp1 = Sprites("yellow fill");
		play.bluesp2 = Sprites("blue shape");
		play.greensp2 = Sprites("green shape");
		play.redsp2 = Sprites("red shape");
		play.yellowsp2 = Sprites("yellow shape");
		play.shapeinmac = Sprites("mould");
		play.ind = Make("ind");
		play.ind.AddComponent<Animator>();
		play.st = Particles("steam");

		GameObject bar = Make("bar", null, 0, 8);
		for (int i = 1; i <= 4; i++) {
			// The shape buttons sit at x -1.8 to 1.8 under the bar and send selectShape with their
			// number.
			Button(Make("shape" + i, bar, -3 + 1.2f * i, -3), play.gameObject, "selectShape", i);
		}
		// The bowl button starts disabled; the main test waits for it after choosing a shape.
		Button(Make("bowl", null, 6, -2), play.gameObject, "pourLiq").enabled = false;
		Make("machine");
		GameObject bg = Make("bg");
		GameObject cover = Make("maccover", null, 6, 3);
		cover.AddComponent<Drag>();
		// The cover cannot be dragged until its collider turns on after the pour.
		cover.GetComponent<BoxCollider>().enabled = false;
		Particles("puff", cover);
		GameObject sh = Sprite("sh", bg);
		sh.GetComponent<SpriteRenderer>().enabled = false;
		sh.AddComponent<Animator>().enabled = false;
		sh.AddComponent<AnimationEvent>();
		Sprite("fill1").transform.localScale = new Vector3(1, 0, 1);
		Sprite("s1").GetComponent<SpriteRenderer>().enabled = false;
		Sprite("mixer");
		Slides(Make("back", null, -5, 4.5f), -2, 4.5f);
		Slides(Button(Make("next", null, 5, -4), play.gameObject, "next").gameObject, 2, -4);
	}

	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	[Fact]
	public void ShapePourMachineCelebrationThenNext()
	{
		PlayerPrefs.SetInt("type", 2);
		PlayerPrefs.SetInt("color", 3);
		Open(4, MouldScene);
		Host.Frame();
		Assert.True(Find("mixstar").GetComponent<ParticleSystem>().isPlaying);
		// For type 2 the star particles play, and colour 3 sets a red component of 253/255 on the
		// mix particles.
		Assert.Equal(253 / 255f, Find("mixpar").GetComponent<ParticleSystem>().startColor.r);

		// The bar drops from y 8 to 5.4 before a shape is tapped.
		RunUntil(() => Find("bar").transform.localPosition.y == 5.4f);
		Tap(Find("shape2"));
		Assert.Equal(2, PlayerPrefs.GetInt("shape"));
		RunUntil(() => Find("bowl").GetComponent<tk2dButton>().enabled);
		Assert.Equal("red shape2", Find("sh").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("red fill2", Find("fill1").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("mould2", Find("s1").GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(Find("s1").GetComponent<SpriteRenderer>().enabled);
		Assert.True(Find("back").GetComponent<MoveBtns>().enabled);

		Tap(Find("bowl"));
		Assert.False(Find("bowl").GetComponent<tk2dButton>().enabled);
		RunUntil(() => Find("maccover").GetComponent<BoxCollider>().enabled);
		Assert.Equal(Vector3.one, Find("fill1").transform.localScale);

		Drag(Find("maccover").transform.position, new Vector3(1, 0, 0));
		// The dropped cover snaps to (2.1, 0.16) and is later moved under bg, then slides to
		// (4.08, -2.37).
		Assert.Equal(new Vector3(2.1f, 0.16f, 0), Find("maccover").transform.localPosition);
		RunUntil(() => Find("maccover").transform.parent == Find("machine").transform);
		RunUntil(() => Find("sh").GetComponent<Animator>().enabled);
		Assert.True(Find("sh").GetComponent<SpriteRenderer>().enabled);
		Assert.False(Find("fill1").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(Find("bg").transform, Find("maccover").transform.parent);
		RunUntil(() => Find("maccover").transform.localPosition == new Vector3(4.08f, -2.37f, 0));

		// endfunc is sent directly in place of the animation's end.
		Find("sh").SendMessage("endfunc");
		Assert.False(Find("sh").GetComponent<Animator>().enabled);
		RunUntil(() => Find("next").GetComponent<MoveBtns>().enabled);
		Assert.True(Find("starPar").GetComponent<ParticleSystem>().isPlaying);
		Assert.True(Find("particle1").GetComponent<AudioSource>().isPlaying);
		RunUntil(() => Find("next").transform.localPosition == new Vector3(2, -4, 0));
		Tap(Find("next"));
		Assert.Equal(5, Application.loadedLevel);
		Assert.True(DProjectManager.isFormGamePlay);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void StoredColourPicksMixerAndShapeSprites()
	{
		for (int c = 1; c <= 4; c++) {
			Restart();
			PlayerPrefs.SetInt("type", 1);
			PlayerPrefs.SetInt("color", c);
			Open(4, MouldScene);
			Host.Frame();
			// Type 1 leaves the star particles off, and the mixer sprite is named by colour alone.
			Assert.Equal(Colors[c - 1], Find("mixer").GetComponent<SpriteRenderer>().sprite.name);
			Assert.False(Find("mixstar").GetComponent<ParticleSystem>().isPlaying);
			play.SendMessage("selectShape", 3);
			Host.Run(0.25f);
			Assert.Equal(Colors[c - 1] + " shape3", Find("sh").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(Colors[c - 1] + " fill3", Find("fill1").GetComponent<SpriteRenderer>().sprite.name);
		}
		// After the loop the stored colour is 4, yellow, whose mix particles get a blue component
		// of 106/255.
		Assert.Equal(106 / 255f, Find("mixpar").GetComponent<ParticleSystem>().startColor.b);
	}

	[Fact]
	public void BackLoadsSelection()
	{
		Open(4, MouldScene);
		// back is called on PlayScr directly, since the back object here has no button.
		play.back();
		Host.Frame();
		Assert.Equal(2, Application.loadedLevel);
	}
}
