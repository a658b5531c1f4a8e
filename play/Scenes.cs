// Part of the host: builds each scene's objects with the components and references the game's
// scripts expect, since the project's Unity scenes are not in this code. Blank placeholders, no art.
using System;
using System.IO;
using UnityEngine;
using SmoothMoves;

public static partial class Scenes {
	/// <summary>
	/// Each name is both a slot in Localization.languages, in this order, and a file name under
	/// Localization next to the program.
	/// </summary>
	static readonly string[] languages = { "English", "Portuguese", "Spanish", "German", "French", "Italian", "Turkish", "Russian", "Chinese", "Korean", "Japanese" };

	/// <summary>
	/// Host.Start sets this as Engine.buildScene. An unknown scene name prints a line and builds
	/// nothing.
	/// </summary>
	public static void Build(string scene) {
		Console.WriteLine("-- scene " + scene);
		switch (scene) {
		case "Intro":
			Intro();
			break;
		case "MainMenu":
			MainMenu();
			break;
		case "GamePlay":
			GamePlay();
			break;
		default:
			Console.WriteLine("no scene named " + scene);
			break;
		}
	}

	static void Intro() {
		// Intro uses a bare UIRoot object, without the SwitchFont that UIRoot() adds.
		GameObject ui = UICam("UICamera", Obj("UIRoot", null));
		ui.AddComponent<AndroidEscape>();
		Loading loading = LoadingScreen(ui);
		// Hidden until the intro's animation sends ShowButton.
		GameObject skip = Button("BtnFinishIntro", ui, 6, -5);
		// The collider is off and both sprites go through Hidden, which disables them and sets
		// their alpha to 0. No tap reaches the button and nothing shows until it is shown.
		skip.GetComponent<Collider>().enabled = false;
		BtnFinishIntro finish = skip.AddComponent<BtnFinishIntro>();
		finish.spriteButtons = new UISprite[] { Hidden(Obj("SkipBackground", skip).AddComponent<UISprite>()), Hidden(Obj("SkipArrow", skip).AddComponent<UISprite>()) };
		// The button receives the loading screen's three parts, not the Loading component itself.
		finish.loadingLabel = loading.loadingLabel;
		finish.chicken = loading.chicken;
		finish.loadingBackground = loading.loadingBackground;
	}

	static void MainMenu() {
		GameObject eye = Obj("MainCamera", null);
		eye.tag = "MainCamera";
		eye.AddComponent<Camera>();
		eye.AddComponent<AudioOn>();
		eye.AddComponent<AndroidEscape>();
		MainMenu menu = eye.AddComponent<MainMenu>();
		menu.chickensTop = new BoneAnimation[3];
		// Three top birds sit at y 4, at x -4, 0 and 4.
		for (int i = 0; i < menu.chickensTop.Length; i++) menu.chickensTop[i] = Obj("TopBird" + i, null, i * 4 - 4, 4).AddComponent<BoneAnimation>();
		menu.chickensBack = new Rigidbody[4];
		for (int i = 0; i < menu.chickensBack.Length; i++) {
			// The back birds start far to the left and kinematic.
			menu.chickensBack[i] = Obj("BackBird" + i, null, -999, 0).AddComponent<Rigidbody>();
			menu.chickensBack[i].isKinematic = true;
		}
		Languages();
		GameObject ui = UICam("UICamera", UIRoot());
		Loading loading = LoadingScreen(ui);
		Button("BtnPlay", ui).AddComponent<BtnPlay>().loading = loading;

		// The options column is at x -6. Its buttons are at y -2, 0 and 2 and start inactive, and
		// its lines sit between them at -3, -1 and 1.
		BtnOptions options = Button("BtnOptions", ui, -6, -4).AddComponent<BtnOptions>();
		// BtnLanguage is made with Obj, so unlike the sound and info buttons it has no collider.
		options.btnLanguage = Closed(Obj("BtnLanguage", ui, -6, -2));
		options.btnSound = Closed(Button("BtnSound", ui, -6, 0));
		BtnSoundsConfig sound = options.btnSound.AddComponent<BtnSoundsConfig>();
		sound.img = Obj("SoundIcon", options.btnSound).AddComponent<UISprite>();
		sound.btn = options.btnSound.AddComponent<UIImageButton>();
		options.btnInfo = Closed(Button("BtnInfo", ui, -6, 2));
		options.btnLanguageLine = Obj("LanguageLine", ui, -6, -3);
		options.btnSoundLine = Obj("SoundLine", ui, -6, -1);
		options.btnInfoLine = Obj("InfoLine", ui, -6, 1);
		// Faded out, its buttons switched off, until the options open.
		options.languageGroup = Obj("LanguageGroup", ui, -3, -2);
		// Faded returns the widget, so one line can add it, fade it and keep it.
		UISprite flag = Faded(Obj("Flag", options.languageGroup).AddComponent<UISprite>());
		Faded(Obj("LanguageTitle", options.languageGroup).AddComponent<UILabel>()).text = "Language";
		foreach (string name in new[] { "BtnLanguageNext", "BtnLanguageBack" }) {
			GameObject arrow = Button(name, options.languageGroup);
			arrow.GetComponent<Collider>().enabled = false;
			Faded(arrow.AddComponent<UISlicedSprite>());
			BtnChangeLanguage change = arrow.AddComponent<BtnChangeLanguage>();
			change.flag = flag;
			// Only BtnLanguageBack gets back set to true. Both arrows share the same flag sprite.
			change.back = name == "BtnLanguageBack";
		}
		AboutInfo about = Obj("About", ui).AddComponent<AboutInfo>();
		about.label = about.gameObject.AddComponent<UILabel>();
		// The text keeps two format slots, {0} and {1}.
		about.label.text = "Version {0}\nCredits:\n{1}";

		// The friends column mirrors the options column at x 6, with lines at -3, -1 and 1 between
		// its closed buttons.
		BtnFriends friends = Button("BtnFriends", ui, 6, -4).AddComponent<BtnFriends>();
		friends.btnFacebook = Closed(Button("BtnFacebook", ui, 6, -2));
		friends.btnFacebook.AddComponent<BtnFacebook>().myType = BtnFacebook.FaceType.Home;
		friends.btnTwitter = Closed(Button("BtnTwitter", ui, 6, 0));
		friends.btnEmail = Closed(Button("BtnEmail", ui, 6, 2));
		friends.btnEmail.AddComponent<BtnEmail>();
		friends.btnFacebookLine = Obj("FacebookLine", ui, 6, -3);
		friends.btnTwitterLine = Obj("TwitterLine", ui, 6, -1);
		friends.btnEmailLine = Obj("EmailLine", ui, 6, 1);
		friends.coin = Obj("ShareCoin", ui, 5, -4);
		friends.shareText = Closed(Obj("ShareText", ui, 3, 0));
		friends.shareText.AddComponent<UILabel>().text = "Share";

		GameObject rate = Button("BtnRate", ui, 0, -4);
		rate.AddComponent<BtnRate>().rate = Obj("RateLabel", rate).AddComponent<UILabel>();
		Button("BtnLeaderboard", ui).AddComponent<BtnLeaderabord>();
		Button("BtnMoreCoins", ui).AddComponent<BtnMoreCoins>();
		Button("BtnResetData", ui).AddComponent<BtnResetData>();
		Obj("NotInAndroid", ui).AddComponent<NotInAndroid>();
		// The no-ads button and its label are built and listed in objectsToDestroy.
		Obj("NotInPremium", ui).AddComponent<NotInPremium>().objectsToDestroy = new[] { Button("BtnNoAds", ui), Obj("NoAdsLabel", ui) };

		// A second UI camera for the extras, switched by the camera buttons of the first.
		GameObject extras = UICam("ExtrasCamera", ui);
		Button("BtnAchievements", extras).AddComponent<BtnAchievements>();
		Button("BtnTapJoy", extras).AddComponent<BtnTapJoy>();
		// One switch button is made per SwitchType value, named after it. Each gets the extras
		// camera's UICamera and its own type.
		foreach (BtnCameraSwitch.SwitchType type in Enum.GetValues(typeof(BtnCameraSwitch.SwitchType))) {
			BtnCameraSwitch button = Button("BtnExtras" + type, ui).AddComponent<BtnCameraSwitch>();
			button.camera = extras.GetComponent<UICamera>();
			button.switchType = type;
		}
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to the parent, or world
	/// coordinates when there is no parent. z is always 0.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// The BoxCollider is what lets a UICamera tap, such as Host's click command, reach the button.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x = 0, float y = 0) {
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>
	/// This sets the object's own active flag, not that of its children.
	/// </summary>
	static GameObject Closed(GameObject go) {
		go.active = false;
		return go;
	}

	/// <summary>
	/// Hidden disables the widget and makes it transparent, while Faded only sets its alpha to 0.
	/// </summary>
	static T Hidden<T>(T widget) where T : UIWidget {
		widget.enabled = false;
		return Faded(widget);
	}

	static T Faded<T>(T widget) where T : UIWidget {
		widget.alpha = 0;
		return widget;
	}

	/// <summary>
	/// Each UI camera pairs a Camera with an NGUI UICamera.
	/// </summary>
	static GameObject UICam(string name, GameObject parent) {
		GameObject go = Obj(name, parent);
		go.AddComponent<Camera>();
		go.AddComponent<UICamera>();
		return go;
	}

	/// <summary>The UI root, with SwitchFont and its two blank fonts.</summary>
	static GameObject UIRoot() {
		GameObject root = Obj("UIRoot", null);
		SwitchFont fonts = root.AddComponent<SwitchFont>();
		// Both fonts go through Engine.Asset and have no parent.
		fonts.latinFont = Engine.Asset(new GameObject("LatinFont")).AddComponent<UIFont>();
		fonts.unicodeFont = Engine.Asset(new GameObject("UnicodeFont")).AddComponent<UIFont>();
		return root;
	}

	static void Languages() {
		Localization localization = Obj("Localization", null).AddComponent<Localization>();
		localization.languages = new TextAsset[languages.Length];
		for (int i = 0; i < languages.Length; i++) {
			// Each file is read in full as the scene is built, and File.ReadAllText throws if a
			// language's file is missing.
			localization.languages[i] = new TextAsset { name = languages[i], text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Localization", languages[i] + ".txt")) };
		}
	}

	/// <summary>The loading label, chicken and black background, hidden.</summary>
	static Loading LoadingScreen(GameObject parent) {
		Loading loading = Obj("Loading", parent).AddComponent<Loading>();
		// The label and chicken start disabled and transparent, and the background starts black
		// with alpha 0. This is the state Loading.Show(false) leaves them in.
		loading.loadingLabel = Hidden(Obj("LoadingLabel", loading.gameObject).AddComponent<UILabel>());
		loading.loadingLabel.text = "Loading...";
		loading.chicken = Hidden(Obj("LoadingChicken", loading.gameObject).AddComponent<UISlicedSprite>());
		loading.loadingBackground = Obj("LoadingBackground", loading.gameObject).transform;
		loading.loadingBackground.gameObject.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
		return loading;
	}
}
