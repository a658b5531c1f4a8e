/*
 * Checks per-mode match rules: the Timed countdown, the score keys of the Timed, Graveyard and
 * Kids modes, coins and kids in Normal_Blue, and how fallen and hit pieces are parked.
 */
using UnityEngine;
using Xunit;

public class MatchRuleTests {
	[Fact]
	public void TimedCountsDownFromNinetyAndEndsAtZero() {
		Play.Fresh("mode Timed", "load GamePlay", "wait 0.1");
		UILabel timer = Play.Get<UILabel>("TxtTimer");
		Assert.Equal("90", timer.text);
		Play.Run("wait 1.2");
		Assert.Equal("89", timer.text);
		Match.main.Score = 3;
		// A 110-second cap leaves room past the 90-second timer.
		Match.Until(() => Match.main.gameOver, 110);
		Assert.Equal("0", timer.text);
		Play.Run("wait 0.1");
		// Timed keeps its score apart from BestScore.
		Assert.Equal(3, PlayerPrefs.GetInt("TimedScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void GraveyardModesKeepTheirOwnBestScore() {
		Play.Fresh("mode SURVIVAL", "load GamePlay", "wait 0.1");
		Match.main.Score = 4;
		Match.main.gameOver = true;
		Play.Run("wait 0.1");
		Assert.Equal(4, PlayerPrefs.GetInt("GraveyardScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void KidsSavesItsScoreAndCoinsOnlyOnHome() {
		Play.Fresh();
		PlayerPrefs.SetInt("TotalCoins", 5);
		Play.Run("mode Kids", "load GamePlay", "wait 0.1");
		Match.main.Score = 7;
		Match.main.totalCoin = 3;
		Match.main.gameOver = true;
		Play.Run("wait 0.1");
		// Game over alone saves nothing in Kids; BtnHome then writes the score and adds the 3
		// coins to the stored 5, giving 8.
		Assert.Equal(0, PlayerPrefs.GetInt("KidsScore"));
		Assert.Equal(5, PlayerPrefs.GetInt("TotalCoins"));
		Play.Run("click BtnHome");
		Assert.Equal(7, PlayerPrefs.GetInt("KidsScore"));
		Assert.Equal(8, PlayerPrefs.GetInt("TotalCoins"));
	}

	[Fact]
	public void ACoinAddsToTheCoinsAndAKidInABombSlotEndsTheMatch() {
		Play.Fresh("mode Normal_Blue", "load GamePlay");
		Match.Until(() => Match.Flying("FormationCoin") != null);
		Play.Run("tap " + Match.Flying("FormationCoin").name);
		Assert.Equal(1, Match.main.totalCoin);
		Match.Until(() => Match.Flying("Kid") != null);
		Play.Run("tap " + Match.Flying("Kid").name, "wait 0.1");
		Assert.True(Engine.Find("PostMatch").active);
		// Fresh preferences start empty, so the one coin tapped becomes TotalCoins 1 at the end.
		Assert.Equal(1, PlayerPrefs.GetInt("TotalCoins"));
	}

	[Fact]
	public void PiecesThatFallBackAreParkedAndLeaveTheRound() {
		Play.Fresh("mode Normal_Red", "load GamePlay");
		Match.Until(() => Match.main.pecasRound.Count == 1);
		// No next wave, which could launch the parked chicken again at once.
		Match.spawner.canStartCount = false;
		Rigidbody chicken = Match.main.pecasRound[0];
		Match.Until(() => chicken.isKinematic, 10);
		// A piece that falls back is parked kinematic at x 999 and leaves pecasRound.
		Assert.Equal(999, chicken.position.x);
		Assert.DoesNotContain(chicken, Match.main.pecasRound);
	}

	[Fact]
	public void AHitChickenFallsDeadAndLivesAgainWhenParked() {
		Play.Fresh("mode Normal_Red", "load GamePlay", "tap 0 3");
		Assert.Equal(0, Match.main.Score);
		Match.Until(() => Match.Flying("Chicken") != null);
		Rigidbody chicken = Match.Flying("Chicken");
		// Two taps on the same chicken score 1 and mark it dead, which also hides it from Flying.
		Play.Run("tap " + chicken.name, "tap " + chicken.name);
		Assert.Equal(1, Match.main.Score);
		Assert.True(chicken.GetComponentInChildren<ChickenAnimation>().death);
		Play.Run("wait 0.1");
		Assert.True(chicken.velocity.y < 0);
		Match.Until(() => chicken.isKinematic, 10);
		// Once parked, the death flag is cleared so the chicken can fly again.
		Assert.False(chicken.GetComponentInChildren<ChickenAnimation>().death);
	}
}
