/*
 * Covers four small scripts, each in a scene laid out by Open: tilt rotation, particle multiplier,
 * timed hiding and screen-size conversion. Time is advanced with Host.Run or counted frames, and
 * input comes from Host.acceleration and Host.SetScreen.
 */
using UnityEngine;
using UnityStandardAssets.Effects;
using Xunit;

/// <summary>Tilt, particle multiplier, timed hiding and screen conversions.</summary>
public class SmallPartsTests : Stage
{
	[Fact]
	public void TiltTurnsObjectOnceMakingStartsDownToItsLimit()
	{
		Transform board = null;
		Open(3, () => {
			MainCamera();
			SoundHelpers();
			Make("bowl");
			Make("colorIcon");
			Make("make").AddComponent<Make>();
			board = Make("board").transform;
			board.gameObject.AddComponent<tiltScr>();
		});
		// An x acceleration of 0.04 is too small to turn the board at all.
		Host.acceleration = new Vector3(0.04f, 0, 0);
		Host.Run(0.5f);
		Assert.Equal(0, board.eulerAngles.z);

		Host.acceleration = new Vector3(0.26f, 0, 0);
		Host.Run(100 * Frame);
		// At 0.26 the board turns 1.4/3 degrees a frame, so after 100 frames z is 360 − 46.67 ≈
		// 313.33.
		AssertNear(360 - 100 * 1.4f / 3, board.eulerAngles.z, 0.05f);
		Host.Run(300 * Frame);
		// 300 more frames would turn it far further, so a stop between 252.5 and 253 shows the
		// rotation is clamped at that limit.
		Assert.InRange(board.eulerAngles.z, 252.5f, 253f);
	}

	[Fact]
	public void MultiplierScalesChildParticleSystems()
	{
		ParticleSystem[] systems = new ParticleSystem[2];
		Open(4, () => {
			MainCamera();
			GameObject poof = Make("poof");
			poof.AddComponent<ParticleSystemMultiplier>().multiplier = 2;
			systems[0] = Particles("a", poof);
			systems[1] = Particles("b", poof);
		});
		Host.Frame();
		foreach (ParticleSystem ps in systems) {
			// Size and speed are doubled by the multiplier of 2. Lifetime is scaled by 1.5,
			// halfway between 1 and the multiplier.
			Assert.Equal(2, ps.startSize);
			Assert.Equal(10, ps.startSpeed);
			Assert.Equal(7.5f, ps.startLifetime);
			Assert.True(ps.isPlaying);
		}
	}

	[Fact]
	public void HidesAfterEndTimeCountedFromEachEnable()
	{
		GameObject note = null;
		Open(4, () => {
			MainCamera();
			note = Make("note");
			note.AddComponent<deactivationAfterTime>().endTime = 1;
		});
		Host.Run(0.9f);
		Assert.True(note.activeSelf);
		Host.Run(0.2f);
		Assert.False(note.activeSelf);
		// Turning the object on again restarts its 1 s count, so it again lasts past 0.9 s and is
		// gone by 1.1 s.
		note.SetActive(true);
		Host.Run(0.9f);
		Assert.True(note.activeSelf);
		Host.Run(0.2f);
		Assert.False(note.activeSelf);
	}

	[Fact]
	public void ScreenConversionsScaleFromReferenceSize()
	{
		Host.SetScreen(1080, 1920);
		// At 1080×1920 both axes scale by 1.5 (360 → 540, 640 → 960), and getRWidth and getRHeight
		// undo that. The height is compared to 3 decimal places.
		Assert.Equal(540, CCAppController.getMWidth(360));
		Assert.Equal(960, CCAppController.getMHeight(640));
		Assert.Equal(360, CCAppController.getRWidth(540));
		Assert.Equal(640, CCAppController.getRHeight(960), 3);
	}
}
