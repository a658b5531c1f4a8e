/*
 * Checks the MainMenu start: the service calls and their order, what premium and a restored
 * purchase skip, and the timing of the background birds and the loading screen.
 */
using UnityEngine;
using SmoothMoves;
using Xunit;

public class MainMenuTests {
	[Fact]
	public void StartSignsInAndAsksTheServicesOnce() {
		string output = Play.Fresh("load MainMenu", "wait 0.9");
		Assert.Equal(45, Application.targetFrameRate);
		// One Contains over the joined lines pins the order of the five calls, and the points
		// query comes only between 0.9 and 1.1 seconds.
		Assert.Contains("GameCenter.AuthenticateUser\nTapJoy.StartMe\nPlayHaven.Request main_menu_reward main_menu\nChartBoost.ShowInterstitial main_menu\nIAP.RestoreAllTransactions", output);
		Assert.DoesNotContain("GetTapPoints", output);
		Assert.Contains("TapJoy.GetTapPoints", Play.Run("wait 0.2"));
	}

	[Fact]
	public void PremiumShowsNoInterstitialAndARestoredPurchaseIsNotRestoredAgain() {
		Play.Fresh("premium");
		PlayerPrefs.SetInt("RestoreSuccess", 1);
		string output = Play.Run("load MainMenu", "wait 0.1");
		Assert.DoesNotContain("ChartBoost", output);
		Assert.DoesNotContain("IAP", output);
	}

	[Fact]
	public void BirdsFlyEveryThreeSecondsAndAreParkedBelowTheScreen() {
		Play.Fresh("load MainMenu", "wait 3.05");
		Rigidbody bird = Play.Get<Rigidbody>("BackBird0");
		Assert.False(bird.isKinematic);
		// Launched from one side towards the other.
		Assert.InRange(System.Math.Abs(bird.position.x), 0.5f, 1f);
		// Position and velocity have opposite signs on x, so the bird heads to the other side.
		Assert.True(bird.position.x * bird.velocity.x < 0);
		Assert.True(Play.Get<Rigidbody>("BackBird1").isKinematic);
		Play.Run("wait 6");
		Assert.True(bird.isKinematic);
		// A parked bird is kinematic at x -999, while the next one is launched.
		Assert.Equal(-999, bird.position.x);
		Assert.False(Play.Get<Rigidbody>("BackBird1").isKinematic);
	}

	[Fact]
	public void ATopBirdAnimatesFromFourToSixSeconds() {
		Play.Fresh("load MainMenu", "wait 3.9");
		Assert.DoesNotContain(TopBirds(), b => b.playing != null);
		Play.Run("wait 0.2");
		// Exactly one of the three is animating between 4.1 and 6.1 seconds.
		Assert.Single(TopBirds(), b => b.playing != null);
		Play.Run("wait 2");
		Assert.DoesNotContain(TopBirds(), b => b.playing != null);
	}

	static BoneAnimation[] TopBirds() {
		return new[] { Play.Get<BoneAnimation>("TopBird0"), Play.Get<BoneAnimation>("TopBird1"), Play.Get<BoneAnimation>("TopBird2") };
	}

	[Fact]
	public void PlayShowsTheLoadingScreenThenLoadsGamePlay() {
		Play.Fresh("load MainMenu", "wait 0.1", "click BtnPlay");
		Assert.True(Play.Get<UILabel>("LoadingLabel").enabled);
		Play.Run("wait 0.1");
		Assert.Equal("GamePlay", Engine.scene);
	}
}
