/*
 * Checks the main menu buttons: the options and share panels sliding in and out, language and
 * sound settings with their saved keys, About, share text, the rate label, debug buttons, UI
 * cameras and objects removed by business model. Play.Fresh sets AD_REMOVAL and empties the
 * preferences, so idxLanguage and TotalCoins start at 0.
 */
using UnityEngine;
using Xunit;

public class MenuButtonTests {
	[Fact]
	public void OptionsSlideInOneAfterAnotherAndOutInReverse() {
		Play.Fresh("load MainMenu", "wait 0.1", "click BtnOptions", "click BtnOptions", "wait 0.15");
		// 0.15 seconds after opening only the first button has slid in, and its arrow collider
		// stays off until the slide ends.
		Assert.True(Engine.Find("BtnLanguage").active);
		Assert.False(Engine.Find("BtnSound").active);
		Assert.False(Play.Get<BoxCollider>("BtnLanguageNext").enabled);
		Play.Run("wait 1");
		Assert.True(Engine.Find("BtnInfo").active);
		Assert.Equal(1, Play.Get<UISprite>("Flag").alpha);
		Assert.True(Play.Get<BoxCollider>("BtnLanguageNext").enabled);

		// The second tap of the pair above was dropped, so this one closes.
		Play.Run("click BtnOptions", "wait 0.2");
		// Closing runs backwards: the last button, BtnInfo, goes first and BtnLanguage about a
		// second later.
		Assert.False(Engine.Find("BtnInfo").active);
		Assert.True(Engine.Find("BtnLanguage").active);
		Play.Run("wait 1");
		Assert.False(Engine.Find("BtnLanguage").active);
		Assert.Equal(0, Play.Get<UILabel>("LanguageTitle").alpha);
		Assert.False(Play.Get<BoxCollider>("BtnLanguageBack").enabled);
	}

	[Fact]
	public void LanguageStepsWrapAroundBothWaysAndEverythingFollows() {
		Play.Fresh("load MainMenu", "wait 0.1", "click BtnOptions", "wait 1.5", "click BtnLanguageBack");
		// Back from index 0 wraps to 10, so there are eleven languages; two Next taps then step 10
		// to 0 to 1.
		Assert.Equal(10, PlayerPrefs.GetInt("idxLanguage"));
		Assert.Equal("icon_flag_japan", Play.Get<UISprite>("Flag").spriteName);
		Assert.Equal("Japanese", Localization.instance.currentLanguage);
		Assert.Equal("新記録！", Localization.instance.Get("post_postmatch_title"));
		// The share text switches font with the language: UnicodeFont for Japanese and Korean,
		// LatinFont for Portuguese.
		Assert.Equal("UnicodeFont", Play.Get<UILabel>("ShareText").font.name);

		Play.Run("click BtnLanguageNext", "click BtnLanguageNext");
		Assert.Equal(1, PlayerPrefs.GetInt("idxLanguage"));
		Assert.Equal("icon_flag_brasil", Play.Get<UISprite>("Flag").spriteName);
		Assert.Equal("Novo recorde!", Localization.instance.Get("post_postmatch_title"));
		Assert.Equal("LatinFont", Play.Get<UILabel>("ShareText").font.name);
	}

	[Fact]
	public void TheSavedLanguageAppliesAtStart() {
		Play.Fresh();
		// A saved index of 9 is applied at load, before any button is touched.
		PlayerPrefs.SetInt("idxLanguage", 9);
		Play.Run("load MainMenu", "wait 0.1");
		Assert.Equal("icon_flag_korea", Play.Get<UISprite>("Flag").spriteName);
		Assert.Equal("Korean", Localization.instance.currentLanguage);
		Assert.Equal("UnicodeFont", Play.Get<UILabel>("ShareText").font.name);
	}

	[Fact]
	public void SoundToggleIsSavedAndAppliesAtTheNextStart() {
		Play.Fresh("load MainMenu", "wait 0.1", "click BtnOptions", "wait 1.5", "click BtnSound");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("Icon_button_sound_off", Play.Get<UIImageButton>("BtnSound").normalSprite);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundsOff"));

		// Volume is put back to 1 by hand so that the next load has to apply SoundsOff itself.
		AudioListener.volume = 1;
		Play.Run("load MainMenu", "wait 0.1");
		Assert.Equal(0, AudioListener.volume);
		Play.Run("click BtnOptions", "wait 1.5", "click BtnSound");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundsOff"));
	}

	[Fact]
	public void AboutFillsItsFormatOnce() {
		// UpdateInfo is sent twice; splitting the text on the first credited name must give
		// exactly one part with the second, so the format was filled once.
		Play.Fresh("load MainMenu", "send About UpdateInfo", "send About UpdateInfo");
		string text = Play.Get<UILabel>("About").text;
		Assert.StartsWith("Version 1.01 (450)\nCredits:\nAlex Sample\n", text);
		Assert.Single(text.Split("Alex"), part => part.Contains("Bruno"));
	}

	[Fact]
	public void ShareButtonsSlideInChainedAndCloseOnTheSecondTap() {
		Play.Fresh("load MainMenu", "wait 0.1", "click BtnFriends", "wait 0.15");
		Assert.True(Engine.Find("BtnFacebook").active);
		Assert.False(Engine.Find("BtnEmail").active);
		Play.Run("wait 1");
		Assert.True(Engine.Find("BtnEmail").active);
		Assert.True(Engine.Find("ShareText").active);
		// The coin moves with the panel, to y 2.35 when open and -4 when closed, compared to three
		// decimals.
		Assert.Equal(2.35f, Engine.Find("ShareCoin").transform.position.y, 3);

		Play.Run("click BtnFriends", "wait 1");
		Assert.False(Engine.Find("BtnFacebook").active);
		Assert.False(Engine.Find("ShareText").active);
		Assert.Equal(-4, Engine.Find("ShareCoin").transform.position.y, 3);
	}

	[Fact]
	public void FacebookAndEmailShareTheLocalizedTextAndTheStoreUrl() {
		Play.Fresh("load MainMenu", "wait 0.1", "click BtnFriends", "wait 1.2");
		Assert.Contains("FacebookLoginPost url=https://android.store.example/app/zombie-chickens title=Play with me! message=Tap the flying chickens", Play.Run("click BtnFacebook"));
		Assert.Contains("EmailComposer to= subject=Play with me! body=Tap the flying chickens, dodge the bombs and catch the coins.\\nhttps://android.store.example/app/zombie-chickens", Play.Run("click BtnEmail"));

		// Set directly; the next Play.Fresh puts AD_REMOVAL back.
		Constants.businessModel = Constants.BUSINESS_MODEL.PREMIUM;
		Assert.Contains("title=Play the full game with me!", Play.Run("click BtnFacebook"));
	}

	[Fact]
	public void RateLabelShowsForSevenSecondsOnlyAfterAMatch() {
		Play.Fresh("load MainMenu", "wait 0.1");
		Assert.False(Play.Get<UILabel>("RateLabel").enabled);
		PlayerPrefs.SetInt("MatchesPlayed", 1);
		// MatchesPlayed at 1 makes the label show; it is on at 6.9 seconds and off by 7.1.
		Play.Run("load MainMenu", "wait 6.9");
		Assert.True(Play.Get<UILabel>("RateLabel").enabled);
		Play.Run("wait 0.2");
		Assert.False(Play.Get<UILabel>("RateLabel").enabled);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.seldelia.zombiechickens", Play.Run("click BtnRate"));
	}

	[Fact]
	public void AchievementsAndOfferWallOpenAndTheLeaderboardButtonIsGone() {
		Assert.Contains("GameCenter.GetAchievements", Play.Fresh("load MainMenu", "wait 0.1", "click BtnAchievements"));
		Assert.Contains("TapJoy.ShowOfferWall", Play.Run("click BtnTapJoy"));
		// The leaderboard button is absent from the scene altogether.
		Assert.Null(Engine.Find("BtnLeaderboard"));
	}

	[Fact]
	public void DebugButtonsWorkInADebugBuildOnly() {
		Play.Fresh("load MainMenu", "wait 0.1");
		Assert.Null(Engine.Find("BtnMoreCoins"));
		Assert.Null(Engine.Find("BtnResetData"));

		PlayerPrefs.SetInt("BestScore", 50);
		Play.Run("debug", "load MainMenu", "wait 0.1", "click BtnMoreCoins", "click BtnMoreCoins");
		// Two clicks from an empty store give 20000, so 10000 a click.
		Assert.Equal(20000, PlayerPrefs.GetInt("TotalCoins"));
		Play.Run("click BtnResetData");
		Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void CameraButtonsSwitchTheUICameraAndItsCameraTogether() {
		Play.Fresh("load MainMenu", "wait 0.1", "click BtnExtrasOff");
		UICamera extras = Play.Get<UICamera>("ExtrasCamera");
		Assert.False(extras.enabled || extras.cachedCamera.enabled);
		// With the extras camera off, the click on BtnAchievements is not delivered.
		Assert.Contains("not delivered", Play.Run("click BtnAchievements"));
		Play.Run("click BtnExtrasAlternate");
		Assert.True(extras.enabled && extras.cachedCamera.enabled);
		// Alternate toggles, so this second one turns both off again, and BtnExtrasOn turns them
		// back on.
		Play.Run("click BtnExtrasAlternate", "click BtnExtrasOn");
		Assert.True(extras.enabled && extras.cachedCamera.enabled);
	}

	[Fact]
	public void EditionObjectsAreRemovedAtStart() {
		Play.Fresh("load MainMenu", "wait 0.1");
		// Under AD_REMOVAL these edition objects are gone; the premium run keeps BtnNoAds.
		Assert.Null(Engine.Find("NotInAndroid"));
		Assert.Null(Engine.Find("BtnNoAds"));

		Play.Run("premium", "load MainMenu", "wait 0.1");
		Assert.NotNull(Engine.Find("BtnNoAds"));
	}
}
