using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The match, on the main camera of GamePlay.
/// </summary>
public class Main : MonoBehaviour {
	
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
	
	public void Restart () {
	}
	
	public void DismissBanner () {
		TapJoy.instance.DismissBanner();
	}
	
	void GameCenterOK () {
	}
	
	void FacebookOK () {
	}
	
	void ClearItems () {
	}
	
	void HideConnectHighscoreButton () {
	}
}
