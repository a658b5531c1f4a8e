using System.Linq;
using UnityEngine;
using SmoothMoves;
using Xunit;

public class PowerUpTests {
	/// <summary>Plays Blue with these levels until the power-up flies; its first draw is at round 20.</summary>
	static Rigidbody Launched(string name, int bulletTime, int chickenRain) {
		Play.Fresh();
		PlayerPrefs.SetInt("bulletTime", bulletTime);
		PlayerPrefs.SetInt("chickenRain", chickenRain);
		Play.Run("mode Normal_Blue", "load GamePlay");
		Rigidbody powerUp = Play.Get<Rigidbody>(name);
		Match.Until(() => !powerUp.isKinematic);
		return powerUp;
	}

	/// <summary>Taps the power-up until it is used; a piece flying nearer may take a tap.</summary>
	static void Use(Rigidbody powerUp) {
		for (int i = 0; i < 30 && !powerUp.GetComponent<PowerUp>().inUse; i++) Play.Run("tap " + powerUp.name);
		Assert.True(powerUp.GetComponent<PowerUp>().inUse);
	}

	[Fact]
	public void OnlyLevelledPowerUpsAreDrawnByFrequencyEveryTenRoundsAndLaunchedFromASide() {
		Rigidbody powerUp = Launched("PowerBulletTime", 2, 0);
		// Three from every levelled power-up, two from frequency 1 and two from frequency 2:
		// level 2 reaches two of the thresholds 1, 2, 3.
		PowerUp[] drawn = Match.Private<PowerUp[]>(Match.spawner, "powerupList");
		Assert.Equal(7, drawn.Length);
		Assert.All(drawn, p => Assert.Equal("PowerBulletTime", p.name));
		Assert.All(Match.Private<int[]>(Match.spawner, "idxPowerupList"), round => Assert.InRange(round, 20, 29));
		Assert.InRange(System.Math.Abs(powerUp.position.x), 9.5f, 10);
	}

	[Fact]
	public void BulletTimeSlowsTimeLeavesGhostsDimsTheSceneryAndRestoresItAll() {
		Rigidbody powerUp = Launched("PowerBulletTime", 1, 0);
		Use(powerUp);
		Assert.Equal(0.5f, Time.timeScale);
		Play.Run("wait 1.1");
		BoneAnimation tree = Play.Get<BoneAnimation>("FlorestaTree0");
		Assert.Equal(0.3f, tree.meshColor.r, 3);
		// Ghost copies of whatever flies.
		Match.Until(() => GameObject.FindGameObjectsWithTag("FX").Length > 0, 2.5f);

		// Level 1 lasts 4 counted seconds; the scenery fades back over the last two.
		Match.Until(() => Time.timeScale == 0.9f, 6);
		Play.Run("wait 0.1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("FX"));
		Assert.Equal(1, tree.meshColor.r);
		Assert.False(tree.updateColors);
		Assert.All(Match.main.pecasRound, piece => Assert.True(piece.GetComponent<BulletTimeFX>().tmpTrail != null));
	}

	/// <summary>The chickens on the launch line: launched since the last physics step.</summary>
	static Rigidbody[] OnTheLaunchLine() {
		Play.Run("wait 0.002");
		return System.Array.FindAll(Match.main.rigChickens, chicken => !chicken.isKinematic && chicken.position.y == -5);
	}

	[Fact]
	public void ChickenRainPuffsEggsAwayThenRainsChickensForItsTime() {
		Rigidbody powerUp = Launched("PowerChickenRain", 0, 5);
		Use(powerUp);
		Assert.True(Match.spawner.chickenRain);
		Assert.All(Match.main.rigEggs, egg => Assert.True(egg.isKinematic && egg.position.x == 999));
		Assert.DoesNotContain(Match.main.pecasRound, piece => piece.name.StartsWith("Egg"));
		Assert.NotNull(Engine.Find("Puff(Clone)"));

		// The top level, 5, rains a chicken every 0.25 s for 11 counted seconds, and no more after.
		float start = Time.time;
		int launched = 0;
		Rigidbody[] onTheLine = { };
		void Count() {
			Rigidbody[] before = onTheLine;
			onTheLine = OnTheLaunchLine();
			launched += onTheLine.Except(before).Count();
		}
		while (Match.spawner.chickenRain && Time.time - start < 12) Count();
		Assert.Equal(11, Time.time - start, 1);
		// A try that finds its chicken flying tries again the next frame, so the last may land a frame or two late.
		for (int frame = 0; frame < 6; frame++) Count();
		Assert.InRange(launched, 43, 51);
		for (int frame = 0; frame < 60; frame++) Assert.Empty(OnTheLaunchLine().Except(onTheLine));
		Assert.False(powerUp.GetComponent<PowerUp>().inUse);
	}

	[Fact]
	public void ThePowerUpsNameShowsInCapitalsFadesAndShrinks() {
		Use(Launched("PowerChickenRain", 0, 1));
		UILabel name = Play.Get<UILabel>("Name");
		Transform text = Engine.Find("txtPowerUp").transform;
		Assert.Equal("CHICKEN RAIN", name.text);
		Assert.Equal(6, text.localScale.x);
		Play.Run("wait 0.5");
		Assert.Equal(1, text.localScale.y, 3);
		Assert.Equal(1, name.alpha);
		Play.Run("wait 1");
		Assert.Equal(0, name.alpha);
	}

	[Fact]
	public void EffectsSpinFadeAndGoWhenTheirParticlesDie() {
		Use(Launched("PowerChickenRain", 0, 1));
		GameObject effect = Engine.Find("PowerUpEffect(Clone)");
		GameObject light = Engine.Find("ComboLight(Clone)");
		Transform rain = Engine.Find("RainEffect").transform;
		float spin = rain.eulerAngles.y;
		Play.Run("wait 0.3");
		Assert.InRange(light.GetComponent<Light>().intensity, 0.1f, 1.9f);
		Assert.NotEqual(spin, rain.eulerAngles.y);
		Play.Run("wait 0.5");
		Assert.True(light == null);
		Assert.True(effect != null);
		Play.Run("wait 1");
		Assert.True(effect == null);
	}

	[Fact]
	public void TheDemoCameraCirclesItsCentreWhileRotatingIsOn() {
		Play.Fresh("load GamePlay", "wait 0.1");
		Transform demo = Engine.Find("FXCamera").transform;
		Vector3 before = demo.position;
		Play.Run("wait 1");
		Assert.NotEqual(before, demo.position);
		Assert.Equal(5, System.Math.Sqrt(demo.position.x * demo.position.x + demo.position.z * demo.position.z), 3);
		CFX_Demo_RotateCamera.rotating = false;
		before = demo.position;
		Play.Run("wait 1");
		Assert.Equal(before, demo.position);
	}
}
