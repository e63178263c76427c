/*
 * Builds the making scene's objects in code around one Make component, then plays it through taps,
 * drags and stirs, checking positions, scales, sounds and scene loads after each step. OpenMaking
 * stores the chosen type in PlayerPrefs before it hands MakingScene to Open, so the scene starts
 * with that type already saved. The step helpers Starch, Color, Water, Glue and Foam each wait for
 * an object to slide to a fixed spot before they act. They must therefore run in the order the
 * tests call them. The beads array is shared with the Make component, so the type three test can
 * watch the beads the component moves.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The making scene for each type, on taps and drags as the player gives them.</summary>
public class MakingTests : Stage
{
	/// <summary>
	/// The Make component created in MakingScene; tests later read its ind and pjar fields
	/// directly.
	/// </summary>
	Make make;
	/// <summary>
	/// The same array instance is handed to make.beads, so positions and parents checked here are
	/// those of the beads the component works on.
	/// </summary>
	GameObject[] beads = new GameObject[16];
	/// <summary>
	/// Index c - 1 gives the colour for swatch c: 1 blue, 2 green, 3 red, 4 yellow. The colour test
	/// and the animator controller names both rely on this order.
	/// </summary>
	static readonly string[] Colors = { "blue", "green", "red", "yellow" };

	/// <summary>
	/// Gives the object a Drag component plus a "hand" child and a "drop" particle child, and
	/// returns it so callers can also attach a button.
	/// </summary>
	static GameObject Draggable(string name, float x, float y)
	{
		GameObject go = Make(name, null, x, y);
		go.AddComponent<Drag>();
		Make("hand", go);
		Particles("drop", go);
		return go;
	}

	/// <summary>
	/// Each colour's assets are named "&lt;colour&gt; powder", "&lt;colour&gt; mix",
	/// "&lt;colour&gt; jar" and "&lt;colour&gt; glitter", so the colour test can tell from a
	/// sprite's name which one the component assigned.
	/// </summary>
	void MakingScene()
	{
		MainCamera();
		SoundHelpers();
		foreach (string name in new[] { "pS", "selectcolor", "powderS", "waterSnd", "glueS", "sprayfoam", "mixingS", "particle2",
			"beadcontainerS", "beadsS", "letsmakepaste", "wowshiningglitter" }) {
			Sound(name);
		}
		foreach (string name in new[] { "stpar", "clpar", "waterpar", "shavPar", "tpar", "spi", "spi2", "bjpar", "starPar",
			"Ending celebrations", "nextPar", "backPar", "starchPar", "spoonpar1", "glitterpar" }) {
			// A renderer is added so the colour test can read the material name on starchPar,
			// spoonpar1 and glitterpar.
			Particles(name).gameObject.AddComponent<ParticleSystemRenderer>();
		}
		make = Make("make").AddComponent<Make>();
		make.red = new Material { name = "red" };
		make.yellow = new Material { name = "yellow" };
		make.green = new Material { name = "green" };
		make.blue = new Material { name = "blue" };
		make.redsp = new Sprite { name = "red powder" };
		make.yellowsp = new Sprite { name = "yellow powder" };
		make.greensp = new Sprite { name = "green powder" };
		make.bluesp = new Sprite { name = "blue powder" };
		make.rmix = new Sprite { name = "red mix" };
		make.ymix = new Sprite { name = "yellow mix" };
		make.gmix = new Sprite { name = "green mix" };
		make.bmix = new Sprite { name = "blue mix" };
		make.jarR = new Sprite { name = "red jar" };
		make.jarY = new Sprite { name = "yellow jar" };
		make.jarG = new Sprite { name = "green jar" };
		make.jarB = new Sprite { name = "blue jar" };
		make.Rglit = new Sprite { name = "red glitter" };
		make.Yglit = new Sprite { name = "yellow glitter" };
		make.Gglit = new Sprite { name = "green glitter" };
		make.Bglit = new Sprite { name = "blue glitter" };
		// The four controllers are named after Colors, so the mixer's controller name shows which
		// colour was picked.
		make.ani = new RuntimeAnimatorController[4];
		for (int i = 0; i < 4; i++) {
			make.ani[i] = new RuntimeAnimatorController { name = Colors[i] };
		}
		make.bluep = Particles("bluep");
		make.greenp = Particles("greenp");
		make.redp = Particles("redp");
		make.yellowp = Particles("yellowp");
		make.ind = Make("ind1", null, 3, -1);
		make.ind.AddComponent<Animator>();
		make.arrowind = Make("arrowind");
		make.arrowind.SetActive(false);
		make.im = Make("im").AddComponent<Image>();
		make.im.fillAmount = 0;

		GameObject bowl = Make("bowl", null, 5, -1);
		Sprite("bowlfr");
		Button(Sprite("starchIcon", null, -5, 3), make.gameObject, "putStarch");
		Make("hand11", null, -9, -2);
		foreach (string name in new[] { "starchpowder", "colorpowder", "water", "glue", "foam", "glitt", "glit2" }) {
			// Each layer starts with y scale 0, and the helpers treat y reaching 1 as the end of a
			// pour (Starch waits on starchpowder, Water on colorpowder).
			Sprite(name).transform.localScale = new Vector3(1, 0, 1);
		}
		// The glitter starts fully transparent; the type two test waits for alpha to reach 0.9.
		Sprite("glitterinbowl").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		GameObject gel = Sprite("tubegell", null, 0.09f, -0.87f);
		// The gel stays hidden until the toothpaste tap; the type three test waits for this
		// renderer to turn on.
		gel.GetComponent<SpriteRenderer>().enabled = false;
		gel.AddComponent<BoxCollider>();
		gel.AddComponent<ColliderScr>();
		GameObject mixer = Sprite("mixer");
		mixer.GetComponent<SpriteRenderer>().enabled = false;
		// The mixer sprite and animator start off; the mixing test expects the sprite on after
		// stirring and the animator off again once stirring stops.
		mixer.AddComponent<Animator>().enabled = false;

		Button(Sprite("colorIcon", null, 5, 0), make.gameObject, "showcolors");
		GameObject bar = Make("colorBar", null, 0, 8.02f);
		// Swatches c1 to c4 sit at x = -3 + 1.2c, which is -1.8, -0.6, 0.6 and 1.8. Each one sends
		// selectColor with its own number.
		for (int c = 1; c <= 4; c++) {
			GameObject swatch = Make("c" + c, bar, -3 + 1.2f * c, -4);
			Particles("sparkle", swatch);
			Button(swatch, make.gameObject, "selectColor", c);
		}

		Draggable("bottle", 5, 2);
		Draggable("gluebottle", 6, 2);
		// The foam and toothpaste buttons start disabled; Foam and the type three test wait on
		// ButtonOn before they tap.
		Button(Sprite("shavingFoam", null, 6, 0.46f), make.gameObject, "AddFoam").enabled = false;
		GameObject toothpaste = Sprite("toothpaste", null, 6, 3);
		Button(toothpaste, make.gameObject, "pourtoothPaste").enabled = false;
		GameObject paste = Make("paste", toothpaste);
		paste.AddComponent<SpriteRenderer>();
		paste.AddComponent<BoxCollider>().enabled = false;
		paste.transform.localScale = new Vector3(1, 0, 1);
		Button(Draggable("GlitterJar", -6, 2.5f), make.gameObject, "pourGlitter").enabled = false;
		GameObject jar = Draggable("beadsJar", -6, 1.5f);
		Button(jar, make.gameObject, "PourBeads").enabled = false;
		foreach (string name in new[] { "b5 (1)", "b1 (1)", "b5", "b6 (1)", "b1" }) {
			Make(name, jar);
		}
		Make("spoon", null, 7, 1);
		GameObject mixerHand = Draggable("handmixer", 6, 0);
		// The mixer hand cannot be grabbed until its collider is switched on; MixAndGoNext waits
		// for that before it stirs.
		mixerHand.GetComponent<BoxCollider>().enabled = false;

		// The two path nodes at y 3.5 and 3.7 bound the area where the type three test expects
		// every bead once the beads are poured.
		iTweenPath path = Make("path").AddComponent<iTweenPath>();
		path.pathName = "beadpath";
		path.nodes.Add(new Vector3(0, 3.5f, 0));
		path.nodes.Add(new Vector3(1, 3.7f, 0));
		make.beads = beads;
		// All sixteen beads start at the beads jar's spot (-6, 1.5), each with a disabled
		// MoveBeads on "beadpath" with t of 2.
		for (int i = 0; i < 16; i++) {
			beads[i] = Sprite("bead" + i, null, -6, 1.5f);
			MoveBeads moving = beads[i].AddComponent<MoveBeads>();
			moving.pathname = "beadpath";
			moving.t = 2;
			moving.enabled = false;
		}

		// Back and next slide in from off their rest spots to (-2.3, 4.5) and (2, -4);
		// MixAndGoNext waits for next to reach (2, -4).
		GameObject back = Button(Make("back", null, -5, 4.5f), make.gameObject, "back").gameObject;
		Slides(back, -2.3f, 4.5f);
		GameObject next = Button(Make("next", null, 5, -4), make.gameObject, "next").gameObject;
		Slides(next, 2, -4);
	}

	void OpenMaking(int type)
	{
		PlayerPrefs.SetInt("type", type);
		Open(3, MakingScene);
	}

	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>
	/// Tweened positions stop near but not exactly on their targets, so x is compared within 0.01.
	/// </summary>
	static bool At(string name, float x)
	{
		return Math.Abs(Find(name).transform.localPosition.x - x) < 0.01f;
	}

	static bool ButtonOn(string name)
	{
		return Find(name).GetComponent<tk2dButton>().enabled;
	}

	void Starch()
	{
		// The icon must finish sliding in to x -1.57 before a tap can reach it.
		RunUntil(() => At("starchIcon", -1.57f));
		Tap(Find("starchIcon"));
		RunUntil(() => Find("starchpowder").transform.localScale.y == 1);
	}

	void Color(int c)
	{
		RunUntil(() => At("colorIcon", 1.9f));
		Tap(Find("colorIcon"));
		// The colour bar drops from y 8.02 to 5.16 before a swatch is tapped.
		RunUntil(() => Math.Abs(Find("colorBar").transform.localPosition.y - 5.16f) < 0.01f);
		Tap(Find("c" + c));
	}

	void Water()
	{
		// The bottle is dragged to (0, 1) only after it has arrived and the colour powder is full.
		// The glue bottle arriving at the same x then marks the water step as done.
		RunUntil(() => At("bottle", 2.85f) && Find("colorpowder").transform.localScale.y == 1);
		Drag(Find("bottle").transform.position, new Vector3(0, 1, 0));
		RunUntil(() => At("gluebottle", 2.85f));
		Assert.Equal(Vector3.one, Find("water").transform.localScale);
	}

	void Glue()
	{
		Drag(Find("gluebottle").transform.position, new Vector3(0, 1, 0));
		// The glue counts as poured once it is reparented under the bowl.
		RunUntil(() => Find("glue").transform.parent == Find("bowl").transform);
		Assert.Equal(1, Find("glue").transform.localScale.y);
	}

	void Foam()
	{
		// Two taps are needed: the first moves the can to (1.96, 0.79) and re-enables its button,
		// and the second pours the foam.
		RunUntil(() => ButtonOn("shavingFoam"));
		Tap(Find("shavingFoam"));
		RunUntil(() => ButtonOn("shavingFoam"));
		Assert.Equal(new Vector3(1.96f, 0.79f, 0), Find("shavingFoam").transform.localPosition);
		Tap(Find("shavingFoam"));
		RunUntil(() => Find("foam").transform.localScale == Vector3.one);
	}

	/// <summary>Presses the mixer and stirs it round inside the bowl zone for frames frames.</summary>
	static void Stir(int frames, bool release = true)
	{
		// Stir presses on the mixer and then moves it each frame to start + (0.3 sin a, 0.2 - 0.2
		// cos a) with a = 0.3i. For example, i = 1 gives about (0.089, 0.009). The hand therefore
		// stays within 0.3 sideways and 0 to 0.4 upward of where it began.
		Vector3 start = Find("handmixer").transform.position;
		Host.Press(ScreenPoint(start));
		Host.Frame();
		for (int i = 1; i <= frames; i++) {
			float a = i * 0.3f;
			Host.Move(ScreenPoint(start + new Vector3(0.3f * (float)Math.Sin(a), 0.2f - 0.2f * (float)Math.Cos(a), 0)));
			Host.Frame();
		}
		// Passing release as false leaves the press held, so a test can check the state mid-stir
		// or keep stirring.
		if (release) {
			Host.Release();
			Host.Frame();
		}
	}

	void MixAndGoNext()
	{
		RunUntil(() => Find("handmixer").GetComponent<BoxCollider>().enabled);
		// After 100 stir frames the shared counter reads 100.
		Stir(100);
		Assert.Equal(100, GameManager.Instance.ctr);
		RunUntil(() => Find("next").transform.localPosition == new Vector3(2, -4, 0));
		// Mixing leaves the water layer with scale (0, 0, 1).
		Assert.Equal(new Vector3(0, 0, 1), Find("water").transform.localScale);
		Assert.True(Find("Ending celebrations").GetComponent<ParticleSystem>().isPlaying);
		Tap(Find("next"));
		// Tapping next loads level 4 and sets the flag that marks arrival from gameplay.
		Assert.Equal(4, Application.loadedLevel);
		Assert.True(DProjectManager.isFormGamePlay);
	}

	[Fact]
	public void TypeOneStarchColourWaterGlueFoamMixingThenNext()
	{
		OpenMaking(1);
		Starch();
		Color(1);
		Water();
		Glue();
		Foam();
		MixAndGoNext();
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TypeTwoPoursGlitterInsteadOfFoam()
	{
		OpenMaking(2);
		Starch();
		Color(2);
		Water();
		Glue();
		// Type two gets glitter instead of foam, so the foam button stays off. The jar snaps to
		// (-1.77, 2.917) when it is dropped, and green particles play because colour 2 is green.
		RunUntil(() => At("GlitterJar", -2.6f) && make.ind.activeSelf);
		Assert.False(ButtonOn("shavingFoam"));
		Drag(Find("GlitterJar").transform.position, new Vector3(-1.5f, 3, 0));
		Assert.Equal(new Vector3(-1.77f, 2.917f, 0), Find("GlitterJar").transform.localPosition);
		Assert.True(Find("greenp").GetComponent<ParticleSystem>().isPlaying);
		Tap(Find("GlitterJar"));
		RunUntil(() => Find("glitterinbowl").GetComponent<SpriteRenderer>().color.a >= 0.9f);
		// One more frame is needed before the glitter sound reports as playing.
		Host.Frame();
		Assert.True(Find("wowshiningglitter").GetComponent<AudioSource>().isPlaying);
		MixAndGoNext();
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void TypeThreeAddsToothpasteAndBeadsThatRideTheBowl()
	{
		OpenMaking(3);
		// The starch icon stays at its start x of -5 for type three, so the test skips Starch.
		Assert.Equal(-5, Find("starchIcon").transform.localPosition.x);
		Color(4);
		Water();
		Glue();
		Foam();
		RunUntil(() => ButtonOn("toothpaste"));
		Tap(Find("toothpaste"));
		RunUntil(() => Find("tubegell").GetComponent<SpriteRenderer>().enabled);
		Assert.False(Find("paste").GetComponent<SpriteRenderer>().enabled);

		RunUntil(() => At("beadsJar", -2.32f) && make.ind.activeSelf);
		Drag(Find("beadsJar").transform.position, new Vector3(-1.5f, 3, 0));
		Tap(Find("beadsJar"));
		// The last bead reaching the bowl means all have landed. Each must then sit within x -0.11
		// to 2.18 and y 3.51 to 3.71.
		RunUntil(() => beads[15].transform.parent == Find("bowl").transform);
		foreach (GameObject bead in beads) {
			Assert.InRange(bead.transform.position.x, -0.11f, 2.18f);
			Assert.InRange(bead.transform.position.y, 3.51f, 3.71f);
		}

		RunUntil(() => Find("handmixer").GetComponent<BoxCollider>().enabled);
		Vector3 before = beads[0].transform.position;
		// Sixty held frames leave the beads moving and partly faded. Forty more reach 100, after
		// which MoveBeads is off once next starts moving.
		Stir(60, false);
		Assert.True(beads[0].GetComponent<MoveBeads>().enabled);
		Assert.NotEqual(before, beads[0].transform.position);
		Assert.InRange(beads[0].GetComponent<SpriteRenderer>().color.a, 0.6f, 0.8f);
		Stir(40);
		RunUntil(() => Find("next").GetComponent<MoveBtns>().enabled);
		Assert.False(beads[0].GetComponent<MoveBeads>().enabled);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ColourChoiceStoresColourAndRecolours()
	{
		OpenMaking(1);
		GameObject maker = Find("make");
		for (int c = 1; c <= 4; c++) {
			// selectColor is sent directly, skipping the colour bar, for each of the four numbers.
			maker.SendMessage("selectColor", c);
			string color = Colors[c - 1];
			Assert.Equal(c, PlayerPrefs.GetInt("color"));
			Assert.True(Find("c" + c).transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
			foreach (string particles in new[] { "starchPar", "spoonpar1", "glitterpar" }) {
				Assert.Equal(color, Find(particles).GetComponent<ParticleSystemRenderer>().material.name);
			}
			Assert.Equal(color + " powder", Find("colorpowder").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(color + " jar", Find("glitt").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(color + " jar", Find("glit2").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(color + " glitter", Find("glitterinbowl").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(color + " mix", Find("mixer").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(color, Find("mixer").GetComponent<Animator>().runtimeAnimatorController.name);
			// pjar ends up as the particle object named "<colour>p", one of bluep, greenp, redp or
			// yellowp.
			Assert.Equal(color + "p", make.pjar.name);
		}
	}

	[Fact]
	public void BottleLetGoOutsideBowlGoesBackAndCanBeDraggedAgain()
	{
		OpenMaking(3);
		Color(1);
		RunUntil(() => At("bottle", 2.85f) && Find("colorpowder").transform.localScale.y == 1);
		Vector3 start = Find("bottle").transform.position;
		// A drop at (2.5, -3) is outside the bowl: the bottle returns to its start, the indicator
		// shows, and the Drag component stays.
		Drag(start, new Vector3(2.5f, -3, 0));
		Assert.Equal(start, Find("bottle").transform.position);
		Assert.True(make.ind.activeSelf);
		Assert.NotNull(Find("bottle").GetComponent<Drag>());

		Drag(start, new Vector3(0, 1, 0));
		Host.Frame();
		// A drop over the bowl removes Drag after one frame and disables the collider, so the
		// bottle cannot be dragged a second time.
		Assert.Null(Find("bottle").GetComponent<Drag>());
		Assert.False(Find("bottle").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void MixingCountsOnlyStirringFramesInsideBowlUntilHundred()
	{
		OpenMaking(3);
		GameObject hand = Find("handmixer");
		// Placing the hand and enabling its collider by hand skips the earlier steps.
		hand.transform.position = new Vector3(0.48f, 2.6f, 0);
		hand.GetComponent<BoxCollider>().enabled = true;
		Stir(60);
		Assert.Equal(60, GameManager.Instance.ctr);
		Assert.True(Find("mixer").GetComponent<SpriteRenderer>().enabled);
		Assert.False(Find("next").GetComponent<MoveBtns>().enabled);

		Host.Press(ScreenPoint(hand.transform.position));
		Host.Frame();
		// Ten frames held at (0.5, 4.5) add nothing to the counter, and the hand returns to where
		// it was pressed.
		Host.Move(ScreenPoint(new Vector3(0.5f, 4.5f, 0)));
		Host.Run(10 * Frame);
		Host.Release();
		Host.Frame();
		Assert.Equal(60, GameManager.Instance.ctr);
		Assert.Equal(new Vector3(0.48f, 2.6f, 0), hand.transform.position);
		// After 1.1 seconds without stirring, the mixer animation and mixing sound are stopped.
		Host.Run(1.1f);
		Assert.False(Find("mixer").GetComponent<Animator>().enabled);
		Assert.False(Find("mixingS").GetComponent<AudioSource>().isPlaying);

		Stir(40, false);
		Assert.Equal(100, GameManager.Instance.ctr);
		// At 100 the collider turns off even while the press is still held. Next starts moving
		// only after release and another 1.1 seconds.
		Assert.False(hand.GetComponent<BoxCollider>().enabled);
		Host.Release();
		Host.Run(1.1f);
		Assert.True(Find("next").GetComponent<MoveBtns>().enabled);
	}

	[Fact]
	public void BackLoadsSelection()
	{
		OpenMaking(1);
		Tap(Find("back"));
		Assert.Equal(2, Application.loadedLevel);
	}
}
