/*
 * Checks the GamePlay match by sending Play commands to the host: scripted waves and later
 * formations, per-mode starts, the challenge run, tap scoring, replay, home, shop and sharing.
 * Each test begins with Play.Fresh, so preferences are empty and the mode is Normal_Red unless a
 * mode command follows. Match.Until advances in tenth-second waits until its condition holds, and
 * Match.Private reads the spawner's private counters through reflection.
 */
using System.Collections.Generic;
using UnityEngine;
using SmoothMoves;
using Xunit;

public class GamePlayTests {
	/// <summary>
	/// Names the round's pieces by kind: trailing digits are trimmed and the result sorted, so
	/// Chicken3, Bomb0 and Chicken1 give "Bomb Chicken Chicken", and launch order does not matter.
	/// </summary>
	static string Kinds() {
		List<string> kinds = new List<string>();
		foreach (Rigidbody piece in Match.main.pecasRound) kinds.Add(piece.name.TrimEnd("0123456789".ToCharArray()));
		kinds.Sort();
		return string.Join(" ", kinds);
	}

	[Fact]
	public void WavesFollowTheScriptThenFormationsEveryFourthRoundPastEight() {
		Play.Fresh("mode Normal_Red", "load GamePlay");
		// Indexed by round, so entry 0 is never compared; rounds 1 to 7 are checked against it and
		// rounds 8 to 12 are not.
		string[] script = { "", "Chicken", "Chicken", "Chicken Chicken", "Bomb", "Bomb Chicken", "Bomb Chicken Chicken", "Chicken Chicken Chicken Chicken Chicken Chicken Chicken" };
		for (int round = 1; round <= 12; round++) {
			Match.Until(() => Match.round == round);
			// The next wave waits until this one's pieces are gone.
			Play.Run("wait 2.5");
			Assert.Equal(round, Match.round);
			if (round < script.Length) Assert.Equal(script[round], Kinds());
		}
		// Round 12 is the fourth round past eight, so every piece is a formation group, and the
		// pace has tightened to 1.75 from the 2.5 the replay test expects at the start.
		Assert.All(Match.main.pecasRound, piece => Assert.StartsWith("Formation", piece.name));
		Assert.Equal(1.75f, Match.Private<float>(Match.spawner, "SPAWN_TIME"));
		Assert.True(Match.spawner.levelN > 1);
	}

	[Fact]
	public void YellowLaunchesChickensForBombs() {
		Play.Fresh("mode Normal_Yellow", "load GamePlay");
		// In Normal_Red round 6 is "Bomb Chicken Chicken"; Yellow launches a chicken for the bomb,
		// giving three.
		Match.Until(() => Match.round == 6);
		Play.Run("wait 1");
		Assert.Equal("Chicken Chicken Chicken", Kinds());
	}

	[Fact]
	public void BlueStartsAtRoundFourteenAndReplaysFromThere() {
		Play.Fresh("mode Normal_Blue", "load GamePlay", "wait 0.1");
		Assert.Equal(14, Match.round);
		Match.Until(() => Match.round == 15);
		// Forcing gameOver skips playing to the end; after replay the round goes back to 14, not
		// to 0 as in Normal_Red.
		Match.main.gameOver = true;
		Play.Run("wait 0.1", "click BtnReplay", "wait 1.2");
		Assert.Equal(14, Match.round);
	}

	[Fact]
	public void AChallengeIsSevenGroupsPushedAsOneBodyThenTheMatchIsOver() {
		Play.Fresh("mode Chalenge", "load GamePlay");
		Match.Until(() => Match.main.pecasRound.Count > 0);
		Rigidbody group = Engine.Find("Formation0").GetComponent<Rigidbody>();
		// The group's own body moves while its pieces are kinematic children of it, so they are
		// pushed together.
		Assert.False(group.isKinematic);
		Assert.All(Match.main.pecasRound, piece => Assert.True(piece.isKinematic && piece.transform.parent == group.transform));

		string output = Match.Until(() => Match.main.gameOver);
		Assert.Contains("CHALENGE COMPLETE", output);
		Assert.Equal(7, Match.Private<int>(Match.spawner, "chalengeRound"));
		Play.Run("wait 0.1");
		Assert.True(Engine.Find("PostMatch").active);

		// Replayed, the challenge launches the seven groups again from the first, on screen.
		Play.Run("click BtnReplay", "wait 1.2");
		List<string> launched = new List<string>();
		output = Match.Until(() => {
			foreach (Transform formation in Match.spawner.formationGroup) {
				// Adds each formation once, the first time it is moving and above y -7, so the
				// list keeps launch order.
				if (!formation.rigidbody.isKinematic && formation.position.y > -7 && !launched.Contains(formation.name)) launched.Add(formation.name);
			}
			return Match.main.gameOver;
		});
		Assert.Equal("Formation0 Formation1 Formation2 Formation3 Formation4 Formation5 Formation6", string.Join(" ", launched));
		Assert.Contains("CHALENGE COMPLETE", output);
	}

	[Fact]
	public void TapsScoreChickensAndABombEndsTheMatch() {
		Play.Fresh("mode Normal_Red", "load GamePlay", "tap 0 3");
		Match.Until(() => Match.Flying("Chicken") != null);
		Play.Run("tap " + Match.Flying("Chicken").name);
		Assert.Equal(1, Match.main.Score);
		Match.Until(() => Match.Flying("Bomb") != null);
		// A bomb tap ends the match: the post-match panel replaces the HUD and the single point
		// becomes the best score.
		Play.Run("tap " + Match.Flying("Bomb").name, "wait 0.1");
		Assert.True(Engine.Find("PostMatch").active);
		Assert.False(Engine.Find("HudInGame").active);
		Assert.Equal(1, Play.Get<UILabel>("PostMatchTitle").alpha);
		Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("MatchesPlayed"));
	}

	[Fact]
	public void ReplayParksEverythingAndStartsANewMatchAfterTheFade() {
		Play.Fresh("mode Normal_Red", "load GamePlay");
		Match.Until(() => Match.round >= 21 && Match.Flying("Chicken") != null);
		Match.main.gameOver = true;
		// BtnReplay is clicked twice, and the checks below, MatchesPlayed staying at 1 among them,
		// must still hold.
		Play.Run("wait 0.1", "click BtnReplay", "click BtnReplay", "wait 0.5");
		Assert.All(Match.main.rigChickens, piece => Assert.True(piece.isKinematic && piece.position.x == 999));
		// Half a second into the fade the title is partly transparent; by 1.2 seconds the panel is
		// hidden and the match reset.
		Assert.InRange(Play.Get<UILabel>("PostMatchTitle").alpha, 0.3f, 0.7f);
		Play.Run("wait 0.7");
		Assert.False(Engine.Find("PostMatch").active);
		Assert.False(Match.main.gameOver);
		Assert.Equal(0, Match.round);
		// The first rounds' pace and push again, though the last match reached round 21.
		Assert.Equal(2.5f, Match.Private<float>(Match.spawner, "SPAWN_TIME"));
		Assert.Equal(34f, Match.Private<float>(Match.spawner, "forceMin"));
		Assert.Equal(1, PlayerPrefs.GetInt("MatchesPlayed"));
	}

	[Fact]
	public void HomeRestoresTimeHidesTheShopListAndLoadsTheMenu() {
		Play.Fresh("mode Normal_Red", "load GamePlay", "wait 0.1");
		Match.main.gameOver = true;
		string output = Play.Run("wait 0.1", "click BtnShop", "click BtnShopHome");
		// Home prints the banner dismissal, leaves the time scale at 1 and turns the shop's UI
		// camera off before the menu loads.
		Assert.Contains("TapJoy.DismissBanner", output);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Get<UICamera>("ShopCamera").enabled);
		Play.Run("wait 0.1");
		Assert.Equal("MainMenu", Engine.scene);
	}

	[Fact]
	public void ShopOpensWithTheCoinsAndPlusMoneyScrollsToThePackages() {
		Play.Fresh();
		PlayerPrefs.SetInt("TotalCoins", 250);
		Play.Run("load GamePlay", "wait 0.1");
		Match.main.gameOver = true;
		Play.Run("wait 0.1", "click BtnPlusMoney");
		Assert.True(Match.main.shopOpen);
		Assert.Equal("250", Play.Get<UILabel>("PlayerMoneyShop").text);
		Assert.False(Engine.Find("PostMatch").active);
		Play.Run("wait 0.15");
		Assert.Equal(Engine.Find("PackagesSection").transform.position.y, Engine.Find("ShopCamera").transform.position.y);
	}

	[Fact]
	public void PostMatchFacebookAndConnectPostTheBestScore() {
		Play.Fresh();
		PlayerPrefs.SetInt("BestScore", 120);
		Play.Run("load GamePlay", "wait 0.1");
		Match.main.gameOver = true;
		Play.Run("wait 0.1");
		Assert.Contains("title=New record! message=I scored 120 points. Can you beat me?", Play.Run("click BtnFacebookPost"));
		Assert.Equal("icon_button_facebook", Play.Get<UISlicedSprite>("Icon").spriteName);

		Assert.Contains("I scored 120 points", Play.Run("click BtnConnect"));
		// After posting, the connect button and the grid are hidden; sending PrepareButton with
		// GameCenter turns the next click into a sign-in request.
		Assert.False(Engine.Find("BtnConnect").active);
		Assert.False(Engine.Find("Grid").active);
		Assert.Contains("GameCenter.AuthenticateUser", Play.Run("send BtnConnect PrepareButton GameCenter", "click BtnConnect"));
	}
}
