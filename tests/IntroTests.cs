/*
 * Checks the Intro scene: skipping needs ShowButton and four seconds, and Escape quits.
 */
using UnityEngine;
using Xunit;

public class IntroTests {
	[Fact]
	public void SkipWorksOnlyAfterShowButtonAndFourSeconds() {
		Play.Fresh("load Intro", "wait 4.1");
		// Without ShowButton the click is reported as not delivered, even after 4.1 seconds.
		Assert.Contains("not delivered", Play.Run("click BtnFinishIntro"));

		Play.Run("load Intro", "send BtnFinishIntro ShowButton", "wait 3.9", "click BtnFinishIntro");
		// At 3.9 seconds the click does nothing; at 4.1 it shows the loading screen.
		Assert.False(Play.Get<UILabel>("LoadingLabel").enabled);

		Play.Run("wait 0.2", "click BtnFinishIntro");
		Assert.True(Play.Get<UILabel>("LoadingLabel").enabled);
		Assert.Equal(1, Play.Get<UISlicedSprite>("LoadingChicken").alpha);
		Assert.Equal(1, Play.Get<Renderer>("LoadingBackground").material.color.a);
		Play.Run("wait 0.1");
		Assert.Equal("MainMenu", Engine.scene);
	}

	[Fact]
	public void EscapeQuits() {
		Assert.Contains("QUIT APP", Play.Fresh("load Intro", "key Escape"));
		Assert.True(Engine.quit);
	}
}
