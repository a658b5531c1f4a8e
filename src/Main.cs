using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The match, on the main camera of GamePlay: it parks the pieces that fall back, takes the taps,
/// counts the Timed mode down and ends the match.
/// </summary>
public class Main : MonoBehaviour {
	
	/// <summary>
	/// Spawner launches every piece from this height.
	/// </summary>
	const float LAUNCH_Y = -5;
	/// <summary>
	/// How far from a piece a tap still hits it.
	/// </summary>
	const float REACH = 1;
	
	public bool menuClicked;
	public bool started;
	public bool gameOver;
	public bool shopOpen;
	public bool inFormation;
	public bool powerBulletTimeInUse;
	public bool powerStarInUse;
	
	public float Score;
	public int totalCoin;
	public float gameTime;
	public UILabel txtTimer;
	
	public Transform shop;
	public Transform hudInGame;
	public Transform comboFX;
	public Transform postMatch;
	public GameObject grid;
	public BtnConnect btnConnect;
	public BtnFacebook btnFacebook;
	
	public Rigidbody[] rigChickens;
	public Rigidbody[] rigEggs;
	public Rigidbody[] rigBombs;
	public Rigidbody[] rigCoins;
	public Rigidbody[] rigPowerups;
	
	public List<Rigidbody> lChickens = new List<Rigidbody>();
	public List<Rigidbody> lEggs = new List<Rigidbody>();
	public List<Rigidbody> lBombs = new List<Rigidbody>();
	public List<Rigidbody> lCoins = new List<Rigidbody>();
	public List<Rigidbody> lKids = new List<Rigidbody>();
	public List<Rigidbody> pecasRound = new List<Rigidbody>();
	
	Spawner spawner;
	bool matchOver;
	Vector3[] groupPositions;
	Quaternion[] groupRotations;
	
	void Awake () {
		spawner = GetComponent<Spawner>();
	}
	
	void Start () {
		// Where the scene placed the challenge's groups.
		groupPositions = new Vector3[spawner.formationGroup.Length];
		groupRotations = new Quaternion[spawner.formationGroup.Length];
		for (int i = 0; i < groupPositions.Length; i++) {
			groupPositions[i] = spawner.formationGroup[i].position;
			groupRotations[i] = spawner.formationGroup[i].rotation;
		}
		Restart();
	}
	
	public void Restart () {
		Score = 0;
		totalCoin = 0;
		gameOver = false;
		matchOver = false;
		shopOpen = false;
		inFormation = false;
		
		foreach (Rigidbody rig in Pieces(true)) {
			Park(rig);
		}
		pecasRound.Clear();
		
		if (GameSettings.mode == GameSettings.GameMode.Timed) {
			gameTime = 91;
			txtTimer.text = "90";
		}
		
		postMatch.gameObject.SetActiveRecursively(false);
		spawner.Restart();
		started = true;
	}
	
	public void DismissBanner () {
		TapJoy.instance.DismissBanner();
	}
	
	void Update () {
		// Spawner's challenge, a bomb and the timer all end the match through gameOver.
		if (gameOver) {
			if (!matchOver) {
				EndMatch();
			}
			return;
		}
		
		if (!started) {
			return;
		}
		
		if (GameSettings.mode == GameSettings.GameMode.Timed) {
			gameTime -= Time.deltaTime;
			// 91 shows 90 during the first second, and the match ends when it shows 0.
			int secondsLeft = Mathf.CeilToInt(gameTime) - 1;
			txtTimer.text = secondsLeft.ToString();
			if (secondsLeft <= 0) {
				gameOver = true;
			}
		}
		
		if (Input.GetMouseButtonDown(0)) {
			Hit(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}
	}
	
	void FixedUpdate () {
		// A piece that falls back below the launch line is parked until it is launched again.
		foreach (Rigidbody rig in Pieces(true)) {
			if (rig.position.y < LAUNCH_Y && Falling(rig)) {
				Park(rig);
			}
		}
		// So is a challenge's group that falls back, after the pieces on it: back where the scene
		// placed it.
		for (int i = 0; i < groupPositions.Length; i++) {
			Rigidbody group = spawner.formationGroup[i].rigidbody;
			if (group != null && group.position.y < LAUNCH_Y && Falling(group)) {
				Park(group);
				group.transform.position = groupPositions[i];
				group.transform.rotation = groupRotations[i];
			}
		}
	}
	
	/// <summary>
	/// A piece in a challenge is kinematic and rides its group's body.
	/// </summary>
	bool Falling (Rigidbody rig) {
		if (rig.isKinematic && rig.transform.parent != null) {
			rig = rig.transform.parent.rigidbody;
		}
		return rig != null && !rig.isKinematic && rig.velocity.y < 0;
	}
	
	void Park (Rigidbody rig) {
		rig.transform.parent = null;
		rig.transform.position = new Vector3(999, 0, 0);
		if (!rig.isKinematic) {
			rig.velocity = Vector3.zero;
			rig.angularVelocity = Vector3.zero;
			rig.isKinematic = true;
		}
		pecasRound.Remove(rig);
		ChickenAnimation chicken = rig.GetComponentInChildren<ChickenAnimation>();
		if (chicken != null) {
			chicken.death = false;
		}
	}
	
	/// <summary>
	/// Every pooled piece; eggs cannot be tapped.
	/// </summary>
	List<Rigidbody> Pieces (bool withEggs) {
		List<Rigidbody> pieces = new List<Rigidbody>();
		pieces.AddRange(rigChickens);
		pieces.AddRange(lChickens);
		pieces.AddRange(rigCoins);
		pieces.AddRange(lCoins);
		pieces.AddRange(rigBombs);
		pieces.AddRange(lBombs);
		pieces.AddRange(lKids);
		pieces.AddRange(rigPowerups);
		if (withEggs) {
			pieces.AddRange(rigEggs);
			pieces.AddRange(lEggs);
		}
		return pieces;
	}
	
	/// <summary>
	/// The tap hits the flying piece nearest to it, within reach.
	/// </summary>
	void Hit (Vector2 touch) {
		Rigidbody hit = null;
		float nearest = REACH;
		foreach (Rigidbody rig in Pieces(false)) {
			bool flying = !rig.isKinematic || pecasRound.Contains(rig);
			ChickenAnimation chicken = rig.GetComponentInChildren<ChickenAnimation>();
			float distance = Vector2.Distance(rig.position, touch);
			if (flying && (chicken == null || !chicken.death) && distance < nearest) {
				hit = rig;
				nearest = distance;
			}
		}
		
		if (hit == null) {
			return;
		}
		
		if (new List<Rigidbody>(rigChickens).Contains(hit) || lChickens.Contains(hit)) {
			// A hit chicken scores and falls dead until it is parked.
			Score++;
			hit.GetComponentInChildren<ChickenAnimation>().death = true;
			hit.transform.parent = null;
			hit.isKinematic = false;
			hit.velocity = Vector3.zero;
		} else if (new List<Rigidbody>(rigCoins).Contains(hit) || lCoins.Contains(hit)) {
			totalCoin++;
			Park(hit);
		} else if (new List<Rigidbody>(rigPowerups).Contains(hit)) {
			if (hit.GetComponent<PowerBulletTime>() != null) {
				hit.GetComponent<PowerBulletTime>().UsePowerBulletTime();
			} else {
				hit.GetComponent<PowerChickenRain>().UseChickenRain();
			}
			Park(hit);
		} else {
			// A bomb, or a kid in a bomb's slot.
			gameOver = true;
		}
	}
	
	void EndMatch () {
		matchOver = true;
		postMatch.gameObject.SetActiveRecursively(true);
		foreach (UIWidget widget in postMatch.GetComponentsInChildren<UIWidget>()) {
			widget.alpha = 1;
		}
		hudInGame.gameObject.SetActiveRecursively(false);
		
		string scoreKey = ScoreKey();
		if (scoreKey != null && (int)Score > PlayerPrefs.GetInt(scoreKey)) {
			PlayerPrefs.SetInt(scoreKey, (int)Score);
		}
		// Kids saves its score and coins through BtnHome.
		if (GameSettings.mode != GameSettings.GameMode.Kids) {
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + totalCoin);
		}
		PlayerPrefs.SetInt("MatchesPlayed", PlayerPrefs.GetInt("MatchesPlayed") + 1);
		
		btnConnect.SendMessage("PrepareButton", Constants.version == Constants.VERSION.IOS ? BtnConnect.ConnectType.GameCenter : BtnConnect.ConnectType.Facebook);
	}
	
	string ScoreKey () {
		switch (GameSettings.mode) {
		case GameSettings.GameMode.Kids:
			return null;
		case GameSettings.GameMode.Timed:
			return "TimedScore";
		case GameSettings.GameMode.SURVIVAL:
		case GameSettings.GameMode.NO_DAMAGE:
			return "GraveyardScore";
		default:
			return "BestScore";
		}
	}
	
	void GameCenterOK () {
		GameCenter.instance.AuthenticateUser();
	}
	
	/// <summary>
	/// Posts the best score, as the post-match Facebook button does.
	/// </summary>
	void FacebookOK () {
		btnFacebook.SendMessage("OnClick");
	}
	
	void ClearItems () {
		grid.SetActiveRecursively(false);
	}
	
	void HideConnectHighscoreButton () {
		btnConnect.gameObject.SetActiveRecursively(false);
	}
}
