using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SoundTests {
	[Fact]
	public void TapOnTheSoundButtonMutesAndSavesIt() {
		Engine.prefsPath = System.IO.Path.GetTempFileName();
		PlayerPrefs.DeleteAll();
		BtnSoundsConfig button = null;
		Engine.buildScene = name => {
			GameObject camera = new GameObject("Camera");
			camera.AddComponent<Camera>();
			camera.AddComponent<UICamera>();
			GameObject go = new GameObject("BtnSound");
			go.transform.parent = camera.transform;
			go.AddComponent<BoxCollider>();
			button = go.AddComponent<BtnSoundsConfig>();
			button.img = go.AddComponent<UISprite>();
			button.btn = go.AddComponent<UIImageButton>();
		};
		Engine.Load("MainMenu");
		Engine.Frame();
		Assert.Equal(1, AudioListener.volume);

		Assert.True(UICamera.Click(button.gameObject));

		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("Icon_button_sound_off", button.img.spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundsOff"));
	}
}
