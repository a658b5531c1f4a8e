// Part of the host: the GamePlay scene, with Main and Spawner on the main camera, the pools of
// pieces, the formation groups, the power-ups, the sceneries, the HUD, the post-match panel, the shop
// and the effect prefabs. Blank placeholders, no art.
using System.Collections.Generic;
using UnityEngine;
using SmoothMoves;

public static partial class Scenes {
	/// <summary>The formation groups' slots: C chicken, E egg, B bomb, $ coin.</summary>
	static readonly string[] formations = { "CCCCCCC$$", "CCCCCCEB$", "CCCCCCCCB$", "CCCCCEEBB$", "CCCCCCCC$$", "CCCCEEEB$", "CCCCCCBB$$" };

	static void GamePlay() {
		GameObject eye = Obj("MainCamera", null);
		eye.tag = "MainCamera";
		// The camera sits ten units in front of the z 0 plane that Obj puts every piece and slot
		// on.
		eye.transform.position = new Vector3(0, 0, -10);
		eye.AddComponent<Camera>();
		eye.AddComponent<AudioSource>();
		eye.AddComponent<AndroidEscape>();
		// Main looks up Spawner with GetComponent on its own object in Awake, so both must sit on
		// this camera.
		Main main = eye.AddComponent<Main>();
		Spawner spawner = eye.AddComponent<Spawner>();
		spawner.lauch = new AudioClip { name = "launch" };
		spawner.lauchCoin = new AudioClip { name = "launch_coin" };
		Languages();
		// Each scenery gets a root object and three tree children with a BoneAnimation.
		foreach (string scenery in new[] { "Floresta", "Cemiterio" }) {
			GameObject root = Obj(scenery, null);
			for (int i = 0; i < 3; i++) Obj(scenery + "Tree" + i, root).AddComponent<BoneAnimation>();
		}

		// The ghost object goes through Engine.Asset once and is then handed to every pooled piece
		// as its BulletTimeFX trail effect.
		GameObject ghost = Obj("Ghost", null);
		ghost.tag = "FX";
		ghost.AddComponent<Renderer>();
		ghost.AddComponent<BulletTimeFX>();
		Engine.Asset(ghost);
		// Chicken rain's levels 1 to 5 (frequenceLevel runs to 5) last this many seconds.
		float[] rainTimes = { 3, 5, 7, 9, 11 };
		// Enough chickens for a wave and a chicken every 0.25 s of the longest rain.
		main.rigChickens = Pool("Chicken", 8 + 4 * (int)rainTimes[rainTimes.Length - 1], 10, ghost).ToArray();
		// The layers match what Formation.Awake and the slots below use: 10 for chickens, 11 for
		// eggs and 9 for coins. Bombs get layer 0 and are told apart by the Bomb tag that Pool
		// sets.
		main.rigEggs = Pool("Egg", 6, 11, ghost).ToArray();
		// Main.Pieces gathers the rig arrays and the l lists alike, so every piece made here is
		// parked on Restart and can be tapped.
		main.rigBombs = Pool("Bomb", 4, 0, ghost).ToArray();
		main.rigCoins = Pool("Coin", 4, 9, ghost).ToArray();
		main.lChickens = Pool("FormationChicken", 8, 10, ghost);
		main.lEggs = Pool("FormationEgg", 4, 11, ghost);
		main.lBombs = Pool("FormationBomb", 4, 0, ghost);
		main.lCoins = Pool("FormationCoin", 4, 9, ghost);
		// A kid's name holds neither Chicken nor Bomb, so it gets no parts and no tag. Main.Hit
		// falls through to its last branch for it, and a tapped kid ends the match as a bomb does.
		main.lKids = Pool("Kid", 4, 0, ghost);
		// There is one group per formation string, in the same order.
		spawner.formationGroup = new Transform[formations.Length];
		for (int i = 0; i < formations.Length; i++) {
			// The group starts at y -6, below Main's launch line of -5. Main.Start records this
			// position and rotation, and FixedUpdate puts a falling group back there.
			GameObject group = Obj("Formation" + i, null, 0, -6);
			spawner.formationGroup[i] = group.transform;
			Formation formation = group.AddComponent<Formation>();
			// Even groups push right and odd ones left: group 0 gets (30, 230) and group 1 gets
			// (-30, 230).
			formation.force = new Vector2(i % 2 == 0 ? 30 : -30, 230);
			formation.angularVelocity = 1;
			for (int k = 0; k < formations[i].Length; k++) {
				char kind = formations[i][k];
				// There are five slots per row, 1.2 apart and centred on the group. Slot 0 is at
				// (-2.4, 0), slot 4 at (2.4, 0), slot 5 at (-2.4, -1.2), and slot 9 of a
				// ten-letter string at (2.4, -1.2).
				GameObject slot = Obj("Slot" + k, group, k % 5 * 1.2f - 2.4f, k / 5 * -1.2f);
				// Formation.Awake finds its slots through their Rigidbody, so a slot without one
				// would be left out of its arrays and totalPecas.
				slot.AddComponent<Rigidbody>().isKinematic = true;
				// A 'B' slot keeps layer 0, but Formation checks the Bomb tag before any layer.
				slot.layer = kind == 'C' ? 10 : kind == 'E' ? 11 : kind == '$' ? 9 : 0;
				if (kind == 'B') slot.tag = "Bomb";
			}
		}

		// The combo light is an Effect with no particle children, carrying a Light of intensity 2
		// and a 0.5 s fade.
		main.comboFX = Effect("ComboLight", 0);
		main.comboFX.gameObject.AddComponent<Light>().intensity = 2;
		CFX_LightIntensityFade fade = main.comboFX.gameObject.AddComponent<CFX_LightIntensityFade>();
		fade.duration = 0.5f;
		fade.autodestruct = true;
		// Both power-ups share this two-child effect through PowerUp.effect.
		Transform powerEffect = Effect("PowerUpEffect", 2);
		powerEffect.gameObject.AddComponent<CFX_AutodestructWhenNoChildren>();
		// Puff has no children, so Particles is put on its root instead.
		Transform puff = Effect("Puff", 0);
		Particles(puff.gameObject);
		// The rain object is a child of the camera, placed far outside the view, and is handed to
		// the chicken rain.
		GameObject rain = Obj("RainEffect", eye, 9999, 9999);
		rain.AddComponent<CFX2_AutoRotate>();
		Rigidbody bulletTime = PowerUp<PowerBulletTime>("PowerBulletTime", "power_bullet_time", new float[] { 4, 6, 8 }, new int[] { 1, 2, 3 }, powerEffect);
		// rainTimes serves as this power-up's level data and also sizes the chicken pool from its
		// last entry: 8 + 4 × 11 = 52 chickens. Changing the array changes both.
		Rigidbody chickenRain = PowerUp<PowerChickenRain>("PowerChickenRain", "power_chicken_rain", rainTimes, new int[] { 1, 3, 5 }, powerEffect);
		// GetComponent finds PowerChickenRain because PowerUp<T> added T to the same object.
		chickenRain.GetComponent<PowerChickenRain>().puffFX = puff;
		chickenRain.GetComponent<PowerChickenRain>().rainEffect = rain.transform;
		// Both arrays list bullet time first, then chicken rain.
		main.rigPowerups = new[] { bulletTime, chickenRain };
		spawner.powerUp = new[] { bulletTime.transform, chickenRain.transform };

		GameObject ui = UICam("UICamera", UIRoot());
		// One loading screen is shared by the replay and home buttons.
		Loading loading = LoadingScreen(ui);
		GameObject powerUpText = Obj("txtPowerUp", ui);
		powerUpText.AddComponent<UIAnchor>();
		Obj("Name", powerUpText).AddComponent<UILabel>();
		powerUpText.AddComponent<TxtPowerUp>();
		main.hudInGame = Obj("HudInGame", ui).transform;
		// Main.Restart writes "90" here in Timed mode, and Update counts it down.
		main.txtTimer = Obj("TxtTimer", main.hudInGame.gameObject, 0, 5).AddComponent<UILabel>();
		main.txtTimer.transform.localScale = new Vector3(76, 76, 1);

		// The shop's camera shows its list, which scrolls.
		GameObject shopCamera = UICam("ShopCamera", ui);
		// The input UICamera and its rendering Camera are both turned off, as
		// DraggableCameraManager.HideCameras does. The shop list therefore neither shows nor takes
		// input until it is opened.
		UICamera shopList = shopCamera.GetComponent<UICamera>();
		shopList.enabled = shopList.cachedCamera.enabled = false;
		UIDraggableCamera packages = shopCamera.AddComponent<UIDraggableCamera>();
		// ShopList starts inactive. Its sections sit four units apart, at y 0, -4 and -8.
		packages.rootForBounds = Closed(Obj("ShopList", ui)).transform;
		string[] sections = { "PowerUpsSection", "UpgradesSection", "PackagesSection" };
		for (int i = 0; i < sections.Length; i++) Obj(sections[i], packages.rootForBounds.gameObject, 0, i * -4);
		// The manager's only camera is the shop list's.
		Obj("DraggableCameraManager", null).AddComponent<DraggableCameraManager>().cameras = new[] { shopList };
		// The shop panel starts inactive.
		main.shop = Closed(Obj("Shop", ui)).transform;
		Obj("Principal", main.shop.gameObject).AddComponent<UISlicedSprite>();
		Obj("PlayerMoneyShop", main.shop.gameObject).AddComponent<UILabel>();
		// This home button gets the same fields as the post-match one in the loop below, parent
		// included.
		BtnHome shopHome = Button("BtnShopHome", main.shop.gameObject).AddComponent<BtnHome>();

		// The panel starts inactive. Main.Restart also switches it off, and Main.EndMatch switches
		// it on and sets its widgets' alpha to 1.
		main.postMatch = Closed(Obj("PostMatch", ui)).transform;
		GameObject post = main.postMatch.gameObject;
		post.AddComponent<PostMatch>();
		Obj("PostMatchBackground", post).AddComponent<UISlicedSprite>();
		Obj("PostMatchTitle", post).AddComponent<UILabel>().text = "Game over";
		// Replay, shop and home buttons form a row at y -3, at x -3, 0 and 3.
		BtnReplay replay = Button("BtnReplay", post, -3, -3).AddComponent<BtnReplay>();
		replay.parent = main.postMatch;
		replay.shopList = shopList;
		replay.loading = loading;
		BtnShop shop = Button("BtnShop", post, 0, -3).AddComponent<BtnShop>();
		shop.parent = main.postMatch;
		shop.shop = main.shop;
		shop.shopCamera = shopList;
		shop.shopDraggableCamera = packages;
		shop.shopList = packages.rootForBounds.gameObject;
		foreach (BtnHome home in new[] { Button("BtnHome", post, 3, -3).AddComponent<BtnHome>(), shopHome }) {
			home.parent = main.postMatch;
			home.loading = loading;
			home.shopListCamera = shopList;
		}
		BtnPlusMoney plusMoney = Button("BtnPlusMoney", post, 4, 3).AddComponent<BtnPlusMoney>();
		plusMoney.btnShop = shop;
		plusMoney.packagesPanel = packages;
		// Main.EndMatch sends PrepareButton to this button, and Main.HideConnectHighscoreButton
		// switches it off.
		main.btnConnect = Button("BtnConnect", post, 0, 2).AddComponent<BtnConnect>();
		main.btnConnect.isDualButton = true;
		Obj("Icon", main.btnConnect.gameObject).AddComponent<UISlicedSprite>();
		// Main.ClearItems switches the grid off, and the Facebook button inside it goes with it.
		// Main.FacebookOK sends OnClick to that button.
		main.grid = Obj("Grid", post, 0, 0);
		main.btnFacebook = Button("BtnFacebookPost", main.grid).AddComponent<BtnFacebook>();
		main.btnFacebook.myType = BtnFacebook.FaceType.PostMatch;

		// An extra camera at x 5 turns around FXCenter, which sits at the origin.
		GameObject demo = Obj("FXCamera", null, 5, 0);
		demo.AddComponent<Camera>();
		demo.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = Obj("FXCenter", null).transform;
	}

	/// <summary>Pieces parked at x 999, each with its trail and ghost; chickens and bombs with their parts.</summary>
	static List<Rigidbody> Pool(string name, int count, int layer, GameObject ghost) {
		List<Rigidbody> pool = new List<Rigidbody>();
		for (int i = 0; i < count; i++) {
			// x 999 is the spot Main.Park uses, so a new piece starts out as if already parked.
			GameObject go = Obj(name + i, null, 999, 0);
			go.layer = layer;
			Rigidbody rig = go.AddComponent<Rigidbody>();
			// While a piece is kinematic and not in pecasRound, Main.Hit does not count it as
			// flying, so a parked piece cannot be tapped.
			rig.isKinematic = true;
			go.AddComponent<Renderer>();
			go.AddComponent<BulletTimeFX>().trailEffect = ghost;
			GameObject trail = Obj("Trail", go);
			trail.AddComponent<TrailRenderer>().enabled = false;
			// "Chicken" matches both Chicken and FormationChicken. Main.Hit calls
			// GetComponentInChildren<ChickenAnimation>() on a hit chicken without a null check, so
			// each chicken needs this Body.
			if (name.Contains("Chicken")) {
				GameObject body = Obj("Body", go);
				body.AddComponent<Animation>();
				body.AddComponent<SkinnedMeshRenderer>();
				body.AddComponent<BoneAnimation>();
				body.AddComponent<ChickenAnimation>();
			}
			// This matches both Bomb and FormationBomb. The tag is what Formation reads.
			if (name.Contains("Bomb")) {
				go.tag = "Bomb";
				Obj("gas", trail);
				Obj("fuse", go).AddComponent<AudioSource>();
			}
			pool.Add(rig);
		}
		return pool;
	}

	/// <summary>
	/// Main.Hit calls PowerChickenRain on any power-up that lacks PowerBulletTime, so T is meant to
	/// be one of those two types.
	/// </summary>
	static Rigidbody PowerUp<T>(string name, string title, float[] levelData, int[] frequenceLevel, Transform effect) where T : MonoBehaviour, new() {
		// Like pooled pieces, a power-up starts kinematic at x 999.
		GameObject go = Obj(name, null, 999, 0);
		Rigidbody rig = go.AddComponent<Rigidbody>();
		rig.isKinematic = true;
		go.AddComponent<Renderer>().material.mainTexture = new Texture2D { name = name };
		PowerUp powerUp = go.AddComponent<PowerUp>();
		powerUp.levelData = levelData;
		powerUp.frequenceLevel = frequenceLevel;
		powerUp.powerUpName = title;
		powerUp.effect = effect;
		go.AddComponent<T>();
		return rig;
	}

	/// <summary>An effect prefab with that many particle children.</summary>
	static Transform Effect(string name, int children) {
		// A plain GameObject is used rather than Obj, so the root gets no parent and no position
		// set here. Its children are named after it with an index.
		GameObject go = new GameObject(name);
		for (int i = 0; i < children; i++) Particles(Obj(name + "Particles" + i, go));
		return Engine.Asset(go).transform;
	}

	/// <summary>
	/// Each particle object gets a Renderer, a ParticleSystem and a CFX_AutoDestructShuriken.
	/// </summary>
	static void Particles(GameObject go) {
		go.AddComponent<Renderer>();
		go.AddComponent<ParticleSystem>();
		go.AddComponent<CFX_AutoDestructShuriken>();
	}
}
