/*
 * Launches the game's pieces (chickens, eggs, bombs, kids, coins and power-ups) by taking pooled
 * Rigidbodies held by Main, making them dynamic, placing them at the bottom of the screen and
 * pushing them up with AddForce. Update advances the timers and starts a new wave only when the
 * delay has passed and main.pecasRound is empty. Every launched piece except power-ups is added to
 * main.pecasRound, so the list gates the next wave. In challenge mode each wave is a rigid
 * formation from formationGroup. Otherwise SpawnGroup raises round, tightens the timing and picks
 * a scripted, formation or random wave. Start must run before Update, and Restart resets a match
 * without redoing Start's scaling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawner : MonoBehaviour {

	/// <summary>
	/// Counted seconds per levelN step. SpawnChalenge1 also divides a formation's horizontal force
	/// by this value.
	/// </summary>
	private const float LEVEL_UP_TIME = 10f;

	public Texture2D[] galinhas;
	public Transform[] powerUp;
	private Main main;
	/// <summary>
	/// Power-ups with level above zero, rebuilt in Start and Restart. When it is empty, no
	/// power-ups are drawn and SpawnPowerUp returns early.
	/// </summary>
	public List<Transform> tmpPowerUp = new List<Transform>();
	/// <summary>
	/// Both timers grow only while canStartCount is true, at five times the rate when the time
	/// scale is not 0.9.
	/// </summary>
	private float timeToLevelUp = 0f;
	public float timeToSpawn = 0f;
	private float spawnMoment;
	/// <summary>
	/// A power-up with frequency 3 goes into all three lists, 2 into the first two, and 1 into the
	/// first only, so higher frequencies sit in more draw pools.
	/// </summary>
	private List<PowerUp> powerupFrequenceLevel1 = new List<PowerUp>();
	private List<PowerUp> powerupFrequenceLevel2 = new List<PowerUp>();
	private List<PowerUp> powerupFrequenceLevel3 = new List<PowerUp>();
	public int levelN = 1;
	/// <summary>
	/// Delay before a wave, lowered by SpawnGroup as round passes 10, 20 and 30. Restart sets it
	/// back to 2.5.
	/// </summary>
	private float SPAWN_TIME = 2.5f;
	private float spawn_time_1 = 1.75f;
	private float spawn_time_2 = 1.16f;
	private float spawn_time_3 = 0.5f;
	/// <summary>
	/// Pause before each piece in a non-simultaneous wave, lowered in the same round brackets as
	/// SPAWN_TIME.
	/// </summary>
	private float timeToWait = 0.75f;
	private float time_to_wait_1 = 0.5f;
	private float time_to_wait_2 = 0.30f;
	private float time_to_wait_3 = 0.15f;
	public bool canStartCount = true;
	public bool chickenRain = false;
	/// <summary>
	/// Power-ups launch from x = -10 or x = +10.
	/// </summary>
	private float powerupPos = 10f;
	public AudioClip lauch;
	public AudioClip lauchCoin;
	public Transform[] formationGroup;
	/// <summary>
	/// Selects the challenge script. Only the value 1 launches a formation, but chalengeRound still
	/// advances for other values.
	/// </summary>
	public int chalenge=1;
	private int chalengeRound;

	private float chanceForPowerUp;
	
	/// <summary>
	/// Wave counter raised by SpawnGroup. Normal_Blue starts at 14, so its first wave is round 15
	/// and skips the scripted early rounds.
	/// </summary>
	private int round = 0;
	/// <summary>
	/// Eight horizontal launch slots in three orders. SpawnGroup refills them every wave, and
	/// simultaneous waves use positions[i] for the i-th piece.
	/// </summary>
	private float[] positions1  = new float[8];
	private float[] positions2  = new float[8];
	private float[] positions3  = new float[8];
	/// <summary>
	/// Parallel to idxPowerupList: idxPowerupList[i] is the round in which powerupList[i] should
	/// launch.
	/// </summary>
	private PowerUp[] powerupList;
	private int[] idxPowerupList;
	
	/// <summary>
	/// Single launches start at y = -5, z = -1. MIN equals MAX, so the vertical force is fixed, 230
	/// after Start's division.
	/// </summary>
	private int LAYER1_Y = -5;
	private int LAYER1_MIN = 690;
	private int LAYER1_MAX = 690;
	private int LAYER1_Z = -1;
	
	/// <summary>
	/// Horizontal launch force, 34 after Start. SpawnGroup rewrites forceMax as forceMin plus 15%.
	/// </summary>
	private float forceMin = 102f;
	private float forceMax = 102f;

	/// <summary>
	/// Vertical force for pieces of simultaneous waves, 220 to 230 after Start.
	/// </summary>
	private float forceGroupMin = 660;
	private float forceGroupMax = 690;
	
	private float forceFormationMin = 750;
	private float forceFormationMax = 762;
	
	/// <summary>
	/// After Start this is (140, 220), and the x part is negated for right-side launches.
	/// </summary>
	private Vector2 powerupForce = new Vector2(420, 660);

		
	/// <summary>
	/// Divides every force and range by 3, so it must run exactly once: Restart does not repeat it,
	/// and a second call would shrink the forces again. Camera.main must carry a Main component.
	/// </summary>
	void Start () {
		
		// Integer division: 690 / 3 gives exactly 230.
		LAYER1_MAX = LAYER1_MAX / 3 ;
		LAYER1_MIN = LAYER1_MIN / 3 ;
		
		forceMax = forceMax / 3;
		forceMin = forceMin / 3;
		
		forceGroupMax= forceGroupMax / 3;
		forceGroupMin = forceGroupMin / 3;
		
		forceFormationMax = forceFormationMax / 3 ;
		forceFormationMin = forceFormationMin / 3 ;
		
		powerupForce = new Vector2( powerupForce.x / 3 , powerupForce.y / 3);
		
		tmpPowerUp.Clear();
		powerupFrequenceLevel1.Clear();
		powerupFrequenceLevel2.Clear();
		powerupFrequenceLevel3.Clear();
		
		
		main = Camera.main.gameObject.GetComponent<Main>();
		
		foreach(Transform pUp in powerUp){
			if(pUp.GetComponent<PowerUp>().level > 0){
				tmpPowerUp.Add (pUp);
			}
		}
		
		// Buckets each available power-up by GetFrequence into the three cumulative draw pools.
		foreach(Transform transPUp in tmpPowerUp){
			PowerUp pUp = transPUp.GetComponent<PowerUp>();
			if(pUp.GetFrequence()>=1){
				powerupFrequenceLevel1.Add(pUp);
			}
			
			if(pUp.GetFrequence()>=2){
				powerupFrequenceLevel2.Add(pUp);
			}
			
			if(pUp.GetFrequence()==3){
				powerupFrequenceLevel3.Add(pUp);
			}
		}
		
		// Enlarges every child body of each formation by 1.2 in x and y except those on layer 11,
		// and attaches a Formation component to each child.
		for(int i=0;i<formationGroup.Length;i++){
				foreach (Rigidbody rigBox  in formationGroup[i].GetComponentsInChildren<Rigidbody>()) {
					if(rigBox.gameObject.layer != 11){
						rigBox.transform.localScale = new Vector3(rigBox.transform.localScale.x*1.2f, rigBox.transform.localScale.y*1.2f, rigBox.transform.localScale.z*1f);       
					} 
					rigBox.gameObject.AddComponent<Formation>();
				}			
		}
		
		if(GameSettings.mode == GameSettings.GameMode.Normal_Blue){
			round = 14;
		}

	}
	
	/// <summary>
	/// Picks one formation at random and uses the first N bodies of each Main pool, by index, for
	/// its N slots. Each Main list must be at least as long as the matching Formation array, or
	/// indexing fails. The pieces are parented under the formation and launched, and their
	/// inFormation flag is cleared after a hold.
	/// </summary>
	private IEnumerator SpawnFormation(Transform[] formation) {
	
		// Snapshots the pools so the clearing loop at the end walks the same bodies even if Main's
		// lists change during the wait.
		Rigidbody[] lCoins = main.lCoins.ToArray();
		Rigidbody[] lEggs = main.lEggs.ToArray();
		Rigidbody[] lBombs = main.lBombs.ToArray();
		Rigidbody[] lChickens = main.lChickens.ToArray();
		Rigidbody[] lKids = main.lKids.ToArray();

				
		main.inFormation = true;
		
		// Integer Random.Range excludes the upper bound, so every index is valid.
		int idx = Random.Range(0, formation.Length); 
		Formation form = formation[idx].GetComponent<Formation>();
		
		if(!main.gameOver){
			//Ativa as galinhas
			for(int i = 0;i<form.chickens.Length;i++){
				main.pecasRound.Add(lChickens[i]);
				lChickens[i].GetComponentInChildren<Animation>().enabled = true;
				lChickens[i].GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
				lChickens[i].GetComponent<BulletTimeFX> ().inFormation = true;
				lChickens[i].transform.parent = formation[idx];
				lChickens[i].transform.localPosition = form.chickens[i].transform.localPosition;
				lChickens[i].isKinematic = false;
				lChickens[i].gameObject.layer = lChickens[i].GetComponent<BulletTimeFX>().layer;
				lChickens[i].transform.eulerAngles = new Vector3(0,0,0);
				SmoothMoves.BoneAnimation anim = lChickens[i].GetComponentInChildren<SmoothMoves.BoneAnimation>();

				if (anim != null){
					anim.Stop();
					anim.wrapMode = WrapMode.Loop;
					anim.Play("flying_up");
				}
				
				// Every piece gets the formation's horizontal force, with a vertical force between
				// force.y and force.y + 2. The small spread keeps the shape while letting it drift
				// a little.
				Vector3 force = new Vector3(formation[idx].GetComponent<Formation>().force.x, 
				                            Random.Range(formation[idx].GetComponent<Formation>().force.y,formation[idx].GetComponent<Formation>().force.y+2),0);
					
				lChickens[i].angularVelocity = new Vector3(0,0,Random.Range(-6f,6f));
				
				lChickens[i].AddForce(force); 
			}
				
			// Ativa os ovos
			for(int i=0; i<form.eggs.Length;i++){
				main.pecasRound.Add(lEggs[i]);
				lEggs[i].GetComponent<BulletTimeFX> ().inFormation = true;
				lEggs[i].transform.parent = formation[idx];
				lEggs[i].transform.localPosition = form.eggs[i].transform.localPosition;
				lEggs[i].isKinematic = false;
				lEggs[i].gameObject.layer = lEggs[i].GetComponent<BulletTimeFX>().layer;

				
				Vector3 force = new Vector3(formation[idx].GetComponent<Formation>().force.x, 
				                            Random.Range(formation[idx].GetComponent<Formation>().force.y, formation[idx].GetComponent<Formation>().force.y+2),0);
					
				lEggs[i].angularVelocity = new Vector3(0,0,Random.Range(-6f,6f));

				lEggs[i].AddForce(force); 
				
			}
	
			//Adiciona as Bombas na formation			
			if(GameSettings.mode == GameSettings.GameMode.Normal_Red || GameSettings.mode == GameSettings.GameMode.Normal_Green){
				for(int i=0; i<form.bombs.Length;i++){
					main.pecasRound.Add(lBombs[i]);
					lBombs[i].GetComponent<BulletTimeFX> ().inFormation = true;
					lBombs[i].transform.parent = formation[idx];
					lBombs[i].transform.localPosition = form.bombs[i].transform.localPosition;
					lBombs[i].isKinematic = false;
					lBombs[i].gameObject.layer = lBombs[i].GetComponent<BulletTimeFX>().layer;
					
					SmoothMoves.BoneAnimation anim = lBombs[i].GetComponentInChildren<SmoothMoves.BoneAnimation>();
										
					if (anim != null){
						anim.Stop();
						anim.wrapMode = WrapMode.Loop;
						anim.Play("flying_up");
					}
					
					Vector3 force = new Vector3(formation[idx].GetComponent<Formation>().force.x, 
					                            Random.Range(formation[idx].GetComponent<Formation>().force.y, formation[idx].GetComponent<Formation>().force.y+2),0);
					
					lBombs[i].angularVelocity = new Vector3(0,0,Random.Range(-6f,6f));
					
					lBombs[i].AddForce(force); 
					
				}	
			}else{
				for(int i=0; i<form.bombs.Length;i++){
					main.pecasRound.Add(lKids[i]);
					lKids[i].GetComponent<BulletTimeFX> ().inFormation = true;
					lKids[i].transform.parent = formation[idx];
					lKids[i].transform.localPosition = form.bombs[i].transform.localPosition;
					lKids[i].isKinematic = false;
					lKids[i].gameObject.layer = lKids[i].GetComponent<BulletTimeFX>().layer;
					
					Vector3 force = new Vector3(formation[idx].GetComponent<Formation>().force.x, 
					                            Random.Range(formation[idx].GetComponent<Formation>().force.y, formation[idx].GetComponent<Formation>().force.y+2),0);
					
					lKids[i].angularVelocity = new Vector3(0,0,Random.Range(-6f,6f));
					
					lKids[i].AddForce(force); 
					
				}	
			}

			
			
			for(int i=0; i<form.coins.Length;i++){
				main.pecasRound.Add(lCoins[i]);
				lCoins[i].GetComponent<BulletTimeFX>().inFormation = true;
				lCoins[i].transform.parent = formation[idx];
				lCoins[i].transform.localPosition = form.coins[i].transform.localPosition;
				lCoins[i].isKinematic = false;
				lCoins[i].gameObject.layer = lCoins[i].GetComponent<BulletTimeFX>().layer;

				
				Vector3 force = new Vector3(formation[idx].GetComponent<Formation>().force.x,
				                            Random.Range(formation[idx].GetComponent<Formation>().force.y,formation[idx].GetComponent<Formation>().force.y+2),0);
				
				lCoins[i].angularVelocity = new Vector3(0,0,Random.Range(-6f,6f));
				
				lCoins[i].AddForce(force); 
			}
		}
				
		audio.clip = lauch;
		audio.Play();
		
		
		// At time scale 0.9 the hold lasts 1 second; at any other scale it lasts 2 scaled seconds.
		if(Time.timeScale == 0.9f){
			yield return new WaitForSeconds(1f);
		}else{
			yield return new WaitForSeconds(2f);
		}
		
		
		// Clears inFormation on every body in the snapshots, including ones this formation did not
		// use. It is skipped if the game ended during the hold.
		if(!main.gameOver){
			foreach (Rigidbody rig in lChickens) {
				rig.GetComponent<BulletTimeFX>().inFormation = false;
			}
			foreach (Rigidbody rig in lCoins) {
				rig.GetComponent<BulletTimeFX>().inFormation = false;
			}
			foreach (Rigidbody rig in lEggs) {
				rig.GetComponent<BulletTimeFX>().inFormation = false;
			}
			foreach (Rigidbody rig in lBombs) {
				rig.GetComponent<BulletTimeFX>().inFormation = false;
			}
			foreach (Rigidbody rig in lKids) {
				rig.GetComponent<BulletTimeFX>().inFormation = false;
			}
		}
	}
	
	/// <summary>
	/// Plays challenge round idx with the formation formationGroup[idx]. All its pieces are made
	/// kinematic children of the formation root, which gets its own Rigidbody, so the whole group
	/// flies as one rigid body.
	/// </summary>
	private IEnumerator SpawnChalenge1(Transform[] formation, int idx) {
		
	// Adds the root Rigidbody on first use only, so later rounds reuse it.
	if (formation[idx].GetComponent<Rigidbody>() == null) {
		formation[idx].gameObject.AddComponent<Rigidbody>();
	}
	
	formation[idx].rigidbody.interpolation = RigidbodyInterpolation.Interpolate;  
	Rigidbody[] lCoins = main.lCoins.ToArray();
	Rigidbody[] lEggs = main.lEggs.ToArray();
	Rigidbody[] lBombs = main.lBombs.ToArray();
	Rigidbody[] lChickens = main.lChickens.ToArray();
	Rigidbody[] lKids = main.lKids.ToArray();

			
	main.inFormation = true;
	Formation form = formation[idx].GetComponent<Formation>();
	
	if(!main.gameOver) {
		//Ativa as galinhas
		for(int i = 0;i<form.chickens.Length;i++){
			main.pecasRound.Add(lChickens[i]);
			lChickens[i].GetComponentInChildren<Animation>().enabled = true;
			lChickens[i].GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
			lChickens[i].GetComponent<BulletTimeFX> ().inFormation = true;
			lChickens[i].transform.parent = formation[idx];
			lChickens[i].transform.localPosition = form.chickens[i].transform.localPosition;
			lChickens[i].gameObject.layer = lChickens[i].GetComponent<BulletTimeFX>().layer;
			lChickens[i].transform.eulerAngles = new Vector3(0,0,0);
			lChickens[i].interpolation = RigidbodyInterpolation.None;
			
			// Clears the velocities before switching to kinematic, only for bodies that were still
			// moving. This stops leftover motion from carrying into the group.
			if(!lChickens[i].isKinematic){
				lChickens[i].velocity = Vector3.zero;
				lChickens[i].angularVelocity = Vector3.zero;
				lChickens[i].isKinematic = true;
			}
			
			SmoothMoves.BoneAnimation anim = lChickens[i].GetComponentInChildren<SmoothMoves.BoneAnimation>();

			if (anim != null){
				anim.Stop();
				anim.wrapMode = WrapMode.Loop;
				anim.Play("flying_up");
			}
		}
			
		// Ativa os ovos
		for(int i=0; i<form.eggs.Length;i++){
			main.pecasRound.Add(lEggs[i]);
			
			lEggs[i].GetComponent<BulletTimeFX> ().inFormation = true;
			lEggs[i].transform.parent = formation[idx];
			lEggs[i].transform.localPosition = form.eggs[i].transform.localPosition;
			lEggs[i].gameObject.layer = lEggs[i].GetComponent<BulletTimeFX>().layer;
			lEggs[i].interpolation = RigidbodyInterpolation.None;
			if(!lEggs[i].isKinematic){
				lEggs[i].velocity = Vector3.zero;
				lEggs[i].angularVelocity = Vector3.zero;
				lEggs[i].isKinematic = true;
			}
		}

		//Adiciona as Bombas na formation			
		for(int i=0; i<form.bombs.Length;i++){
			main.pecasRound.Add(lBombs[i]);
			lBombs[i].GetComponent<BulletTimeFX> ().inFormation = true;
			lBombs[i].transform.parent = formation[idx];
			lBombs[i].transform.localPosition = form.bombs[i].transform.localPosition;
			lBombs[i].gameObject.layer = lBombs[i].GetComponent<BulletTimeFX>().layer;
			lBombs[i].interpolation = RigidbodyInterpolation.None;
			if(!lBombs[i].isKinematic){
				lBombs[i].velocity = Vector3.zero;
				lBombs[i].angularVelocity = Vector3.zero;
				lBombs[i].isKinematic = true;
			}
			

			lBombs[i].transform.eulerAngles = new Vector3(0,0,0);
		}	

		for(int i=0; i<form.coins.Length;i++){
			main.pecasRound.Add(lCoins[i]);
			lCoins[i].GetComponent<BulletTimeFX>().inFormation = true;
			lCoins[i].transform.parent = formation[idx];
			lCoins[i].transform.localPosition = form.coins[i].transform.localPosition;
			lCoins[i].gameObject.layer = lCoins[i].GetComponent<BulletTimeFX>().layer;
			
			lCoins[i].interpolation = RigidbodyInterpolation.None;
			if(!lCoins[i].isKinematic){
				lCoins[i].velocity = Vector3.zero;
				lCoins[i].angularVelocity = Vector3.zero;
				lCoins[i].isKinematic = true;
			}
		}
	}
		
	// Adds the force totalPecas times in a single frame, so the push grows with the piece count.
	// For example, 8 pieces apply 8 × (force.x / 10, force.y / 9). Angular velocity is set to the
	// same value on every pass.
	for(int i=0;i < formation[idx].GetComponent<Formation>().totalPecas; i++){
		formation[idx].rigidbody.isKinematic = false;
		Vector3 force = new Vector3(formation[idx].GetComponent<Formation>().force.x/LEVEL_UP_TIME,formation[idx].GetComponent<Formation>().force.y/9f,0);
		formation[idx].rigidbody.angularVelocity = new Vector3(0,0,formation[idx].GetComponent<Formation>().angularVelocity/9f);
		formation[idx].rigidbody.AddForce(force); 
	}
					
	audio.clip = lauch;
	audio.Play();
	
	if(Time.timeScale == 0.9f){
		yield return new WaitForSeconds(1f);
	}else{
		yield return new WaitForSeconds(2f);
	}
	
	
	if(!main.gameOver){
		foreach (Rigidbody rig in lChickens) {
		rig.GetComponent<BulletTimeFX>().inFormation = false;
		}
		foreach (Rigidbody rig in lCoins) {
		rig.GetComponent<BulletTimeFX>().inFormation = false;
		}
		foreach (Rigidbody rig in lEggs) {
		rig.GetComponent<BulletTimeFX>().inFormation = false;
		}
		foreach (Rigidbody rig in lBombs) {
		rig.GetComponent<BulletTimeFX>().inFormation = false;
		}
		foreach (Rigidbody rig in lKids) {
		rig.GetComponent<BulletTimeFX>().inFormation = false;
		}
	}
}
	
/// <summary>
/// Ends every coroutine of this behaviour, including SpawnChicken loops still searching for a free
/// chicken and SpawnGroup sequences part-way through their waits.
/// </summary>
public void StopSpawning() {
		StopAllCoroutines();
	}
	
/// <summary>
/// Resets match state for a new game. It resets the power-ups, rebuilds the draw pools as Start
/// does (without scaling), and restores round, the timers, the challenge counter and time scale
/// 0.9. levelN and timeToLevelUp are left unchanged.
/// </summary>
public void Restart() {
		chickenRain = false;
		foreach(Transform pUp in powerUp){
			pUp.GetComponent<PowerUp>().Reset();
		}
		tmpPowerUp.Clear();
		powerupFrequenceLevel1.Clear();
		powerupFrequenceLevel2.Clear();
		powerupFrequenceLevel3.Clear();
		
		foreach(Transform pUp in powerUp){
			if(pUp.GetComponent<PowerUp>().level > 0){
				tmpPowerUp.Add (pUp);
			}
		}
		
		foreach(Transform t in tmpPowerUp){
			PowerUp pUp = t.GetComponent<PowerUp>();
			if(pUp.GetFrequence()>=1){
				powerupFrequenceLevel1.Add(pUp);
			}
			
			if(pUp.GetFrequence()>=2){
				powerupFrequenceLevel2.Add(pUp);
			}
			
			if(pUp.GetFrequence()==3){
				powerupFrequenceLevel3.Add(pUp);
			}
		}
		
		// A match that reached round 20 changed forceMin; the next one starts from Start's value.
		if(round >= 20){
			forceMin = 102f / 3;
		}
		
		// Normal_Blue restarts at round 14 with the short 0.3 s gap. Other modes start at round 0
		// with a 1 s gap.
		if(GameSettings.mode == GameSettings.GameMode.Normal_Blue){
			round = 14;
			timeToWait = 0.3f;
			timeToSpawn= 0f;
		}else{
			timeToSpawn = 0f;
			round = 0;
			timeToWait = 1f;
		}
		
		
		
		timeToSpawn = 0f;
		chalengeRound = 0;
		SPAWN_TIME = 2.5f;
		canStartCount = true;
		spawnMoment = SPAWN_TIME;
		Time.timeScale = 0.9f;
		
	}
	
	/// <summary>
	/// Does nothing until main.started. It then advances the timers and launches either a chicken
	/// rain or a wave.
	/// </summary>
	void Update () {
		if(!main.started){
			return;
		}
		
		if(canStartCount){
			if(Time.timeScale == 0.9f){
				timeToLevelUp +=Time.deltaTime;
				timeToSpawn += Time.deltaTime;
			}else{
				timeToLevelUp +=Time.deltaTime*5;
				timeToSpawn += Time.deltaTime*5;
			}
		}
		
		// levelN rises by one every 10 counted seconds.
		if(timeToLevelUp >= LEVEL_UP_TIME){
			levelN ++;
			timeToLevelUp = 0f;
		}
		
		// At other time scales the timer runs five times faster but the threshold is 4.1 times
		// larger. For example, 2.5 becomes 10.25, which is reached after 2.05 scaled seconds.
		spawnMoment = Time.timeScale == 0.9f ? SPAWN_TIME : SPAWN_TIME*4.1f;

		if(spawnMoment < 0.5f){
			spawnMoment = 0.5f;
		}
		
		// During a chicken rain, one chicken launches every 0.25 counted seconds, whatever is in
		// pecasRound, and counting is kept on.
		if(chickenRain){
			canStartCount = true;
			if(timeToSpawn >= 0.25f ){
				timeToSpawn = 0;
				if(!main.gameOver){
					StartCoroutine(SpawnChicken(0.0f,999));
				}
			}
		}else{
			// Once the delay is reached, counting stops and timeToSpawn stays over the threshold,
			// so the check repeats each frame until pecasRound empties. The wave or challenge
			// coroutine turns counting back on.
			if(timeToSpawn >= spawnMoment){
				canStartCount = false;
				if(!main.gameOver && main.pecasRound.Count == 0){
					if(GameSettings.mode == GameSettings.GameMode.Chalenge){
						// Challenge mode plays rounds 0 to 6, each with
						// formationGroup[chalengeRound], so at least seven formations are needed.
						// Reaching 7 ends the game.
						if(chalengeRound == 7){
							main.gameOver = true;
							Debug.Log("CHALENGE COMPLETE");
						}else {
							if(chalenge == 1){
								StartCoroutine(SpawnChalenge1(formationGroup,chalengeRound));
							}
							chalengeRound++;
							canStartCount = true;
						}
					}else{
						StartCoroutine(SpawnGroup(levelN, true));
					}
					timeToSpawn = 0f;
				}
			}
		}
	}
	
	/// <summary>
	/// Draws power-ups with replacement, the number per pool set by PowerUpController, so the same
	/// power-up can be drawn more than once. Empty pools are skipped.
	/// </summary>
	private PowerUp[] SorteiaPowerUps(){
		List<PowerUp> lPowerups = new List<PowerUp>();
		Transform[] _powerupFrequenceLevel0 = tmpPowerUp.ToArray();
		PowerUp[] _powerupFrequenceLevel1 = powerupFrequenceLevel1.ToArray();
		PowerUp[] _powerupFrequenceLevel2 = powerupFrequenceLevel2.ToArray();
		PowerUp[] _powerupFrequenceLevel3 = powerupFrequenceLevel3.ToArray();
		
		//Sorteia Level 0 powerups
		for(int i=0;i<PowerUpController.totalLevel0 ;i++){
			int idx = Random.Range(0, _powerupFrequenceLevel0.Length);
			if(_powerupFrequenceLevel0.Length > 0){
				lPowerups.Add(tmpPowerUp[idx].GetComponent<PowerUp>());
			}
		}
		
		//Sorteia Level 1 powerups
		for(int i=0;i<PowerUpController.totalLevel1 ;i++){
			int idx = Random.Range(0, _powerupFrequenceLevel1.Length);
			if(_powerupFrequenceLevel1.Length > 0){
				lPowerups.Add(_powerupFrequenceLevel1[idx]);
			}
		}
		//Sorteia Level 2 powerups
		for(int i=0;i<PowerUpController.totalLevel2 ;i++){
			int idx = Random.Range(0, _powerupFrequenceLevel2.Length);
			if(_powerupFrequenceLevel2.Length > 0){
				lPowerups.Add(_powerupFrequenceLevel2[idx]);
			}
		}
		//Sorteia Level 3 powerups
		for(int i=0;i<PowerUpController.totalLevel3 ;i++){
			int idx = Random.Range(0, _powerupFrequenceLevel3.Length);
			if(_powerupFrequenceLevel3.Length > 0){
				lPowerups.Add(_powerupFrequenceLevel3[idx]);
			}
		}
		
		return lPowerups.ToArray();
	}
	
	/// <summary>
	/// Gives each drawn power-up a launch round in [round, round + roundPass - 1]. For example, at
	/// round 10 with roundPass 5 the choices are 10 to 14.
	/// </summary>
	private int[] SorteiaRound(PowerUp[] powerupsToSpawn){
		int[] idxPU = new int[powerupsToSpawn.Length];
		for(int i=0;i<powerupsToSpawn.Length;i++){
			idxPU[i] = Random.Range(round, round+PowerUpController.roundPass);
		}
		return idxPU;
	}

									
	/// <summary>
	/// Runs one wave. The simultaneous argument is replaced by a coin flip, and level is used only
	/// for the power-up chance. canStartCount is set back to true once every piece of the wave has
	/// been started.
	/// </summary>
	public IEnumerator SpawnGroup(int level,bool simultaneous){
		round ++;
		// From round 20, forceMin grows by 15% but is capped at 30. Starting from 34, it becomes
		// 39.1, is cut to 30, and then stays 30 with forceMax at 34.5.
		if(round >= 20){
			forceMin += forceMin*0.15f;
			if(forceMin > 30){
				forceMin = 30;
			}
		}
		
		forceMax = forceMin + (forceMin*0.15f);
		
		int posType = 0;		
		int totalChicken = 0;
		
		// Every roundPass rounds a new draw replaces the old schedule. Only the mixed branch reads
		// it, so power-ups scheduled for scripted or formation rounds are never launched.
		if(round%PowerUpController.roundPass == 0 && tmpPowerUp.Count > 0){
			powerupList = SorteiaPowerUps();
			idxPowerupList = SorteiaRound(powerupList);
		}
		
		positions1[0] = -7;
		positions1[1] = 7;
		positions1[2] = -5;
		positions1[3] = 5;
		positions1[4] = -3;
		positions1[5] = 3;
		positions1[6] = -1;
		positions1[7] = 1 ;
		
		positions2[0] = -1; 
		positions2[1] = 1;
		positions2[2] = -3;
		positions2[3] = 3;
		positions2[4] = -5;
		positions2[5] = 5;
		positions2[6] = -7;
		positions2[7] = 7;
		
		positions3[0] = -5; 
		positions3[1] = 5;
		positions3[2] = -7;
		positions3[3] = 7;
		positions3[4] = -3;
		positions3[5] = 3;
		positions3[6] = -1;
		positions3[7] = 1 ;
		
		
		// Values run from 1 to 99, so a simultaneous wave has a 50-in-99 chance.
		int waveType = Random.Range(1, 100);
		if(waveType <= 50){
			simultaneous = true;
		}else{
			simultaneous = false;
		}
		
		posType = Random.Range(0, 3);
		float[] positions = new float[8];
		if(posType == 0){
			positions = positions1;
		}else if(posType == 1){
			positions = positions2;
		}else{
			positions = positions3;
		}

		// Rounds 1 to 7 are scripted: a single chicken, then pairs, then a bomb and chicken mixes,
		// and finally seven chickens 0.3 s apart. In Yellow and Blue modes SpawnBomb sends a
		// chicken instead.
		if( round <= 2){
			StartCoroutine(SpawnChicken(0,999));						
			canStartCount = true;
		}else if(round == 3){
			totalChicken = 2;
			for(int i=0; i< totalChicken; i++){
					StartCoroutine(SpawnChicken(Random.Range(forceGroupMin,forceGroupMax), positions[i]));
					
			}
			canStartCount = true;
			
		}else if(round == 4){
			
			SpawnBomb(0,999);
			canStartCount = true;
			
		}else if(round == 5){
			totalChicken = 2;
			for(int i=0; i< totalChicken; i++){
				if(i== 0 ){
					StartCoroutine(SpawnChicken(Random.Range(forceGroupMin,forceGroupMax), positions[i]));
				}else{
					SpawnBomb(Random.Range(forceGroupMin,forceGroupMax), positions[i]);
				}
			}
			canStartCount = true;
		}else if(round == 6){
			totalChicken = 3;
			for(int i=0; i< totalChicken; i++){
				if(i<= 1){
					StartCoroutine(SpawnChicken(Random.Range(forceGroupMin,forceGroupMax), positions[i]));
				}else{
					SpawnBomb(Random.Range(forceGroupMin,forceGroupMax), positions[i]);
				}
			}
			canStartCount = true;
		}else if(round == 7){
			totalChicken = 7;
			for(int i=0; i< totalChicken; i++){
				StartCoroutine(SpawnChicken(Random.Range(forceGroupMin,forceGroupMax), positions[i]));
				yield return new WaitForSeconds(0.3f);
			}
			canStartCount = true;
		}else if(round%4==0 && round >8){	
				StartCoroutine(SpawnFormation(formationGroup));
				canStartCount = true;
		}else {
		
			if(round >= 10 && round < 20){
				this.SPAWN_TIME = spawn_time_1;
				timeToWait = time_to_wait_1;
			}
			
			if(round >= 20 && round < 30){
				this.SPAWN_TIME = spawn_time_2;
				timeToWait = time_to_wait_2;
			}
			
			if(round >= 30){
				this.SPAWN_TIME = spawn_time_3;
				timeToWait = time_to_wait_3;
			}
			// Integer ranges exclude the top, giving 4 to 7 pieces in sequence or 2 to 7 at once.
			if(!simultaneous){
				totalChicken = Random.Range(4, 8);
			}else{
				totalChicken = Random.Range(2,8);
			}
			
			// Zero to two bomb chances per wave. Coins come only on rounds divisible by 3 above 7,
			// zero to two of them.
			int totalBomb = Random.Range(0,3); 
			int totalCoins = 0;
			if(round%3==0 && round > 7){
				totalCoins = Random.Range(0,3);
			}
			
			if(simultaneous){
				if(totalChicken <= 1 ){
					totalChicken = 2;
				}
				if(totalChicken > 8){
					totalChicken = 8;
				}
			}
			
			//Controle do PowerUp
			int totalPowerup = 0;
			List<PowerUp> roundPowerups = new List<PowerUp>();
			if(powerupList != null){
				for(int i=0;i < powerupList.Length; i++){
					// At most two of the power-ups scheduled for this round are launched. Any
					// others scheduled for it are dropped.
					if(idxPowerupList[i] == round && totalPowerup < 2){
						totalPowerup ++;
						roundPowerups.Add(powerupList[i]);
					}
				}
			}
			
			
			chanceForPowerUp = level*5;
			
			if(chanceForPowerUp > 20){
				chanceForPowerUp = 20;
			}

			bool canPowerup = true;

			// Each slot takes the first match in this order: a pending power-up, a coin, a 30% egg
			// (a float above 70 out of 0 to 100), a bomb while any remain (spawnB 76 to 99, 24 in
			// 100), or else a chicken.
			for(int i=0; i< totalChicken; i ++){
				if(totalPowerup > 0){					
						// Passes the remaining count, so with two power-ups the first gets 2 (left
						// side) and the second gets 1 (right side). Power-ups launch without the
						// timeToWait pause.
						SpawnPowerUp(roundPowerups[totalPowerup-1], totalPowerup);
						totalPowerup --;
				}else if(totalCoins > 0 && !chickenRain){
					if(!simultaneous){
						yield return new WaitForSeconds(timeToWait);
							SpawnCoin(0,999);
					}else{
						SpawnCoin(Random.Range(forceGroupMin,forceGroupMax),positions[i]);
					}
					totalCoins --;
				}else{
					bool isEgg = false;
					float eggChance = Random.Range(0f,100f);	
					
					if(eggChance > 70){
						isEgg = true;
					}
					
					if(isEgg){
						if(!simultaneous){
							yield return new WaitForSeconds(timeToWait);
							SpawnEgg(0,999);
						}else{
							SpawnEgg(Random.Range(forceGroupMin,forceGroupMax),positions[i]);
						}
					}else{
					float spawnB = Random.Range (0, 100);
						if(totalBomb >0 && !chickenRain && spawnB > 75){
							if(!simultaneous){
								yield return new WaitForSeconds(timeToWait);
									SpawnBomb(0,999);
							}else{
								SpawnBomb(Random.Range(forceGroupMin,forceGroupMax),positions[i]);
							}
							
							totalBomb --;
						}else{
							if(!simultaneous){
								yield return new WaitForSeconds(timeToWait);
								StartCoroutine(SpawnChicken(0,999));
							}else{
								StartCoroutine(SpawnChicken(Random.Range(forceGroupMin,forceGroupMax), positions[i]));
							}
						}
					}
				}
			}
			canStartCount = true;
		}
	}
	
	/// <summary>
	/// Returns 1 for 50 of the 99 values, 2 for 30, and 3 for 19.
	/// </summary>
	private int LayerChance(){
		int layer = Random.Range(1, 100);
		if(layer >= 1 && layer <= 50){
			return 1;
		}else if(layer >= 51 && layer <= 80){
			return 2;
		}else{
			return 3;
		}
	}
	
	/// <summary>
	/// A posX of 999 means a random side: Random.Range(-7, 7) on ints gives -7 to 6.
	/// </summary>
	private IEnumerator SpawnChicken(float forceGroup, float posX){
		
		float side = 0;
		
		if(posX == 999){
			side = Random.Range(-7, 7);
		}else{
			side = posX;
		}
		
		
		//galinha seja colocada no lado que estipulado , caso contrario sera spawnada em qualquer lado do jogo
		
		bool check = true;

		// Tries a random pool index each frame until it finds a kinematic chicken parked beyond x
		// = 100 that is not dead. It gives up only when the game ends or the coroutine is stopped.
		while(check){
			
			if(main.gameOver){
				yield break;
			}

			int i = Random.Range(0, main.rigChickens.Length);

			if(main.rigChickens[i].isKinematic){
				if(main.rigChickens[i].transform.position.x > 100 && !main.rigChickens[i].GetComponentInChildren<ChickenAnimation>().death){
					// Makes the x scale positive first, then flips it if the chicken moves right,
					// so a negative x scale always means rightward travel.
					if(main.rigChickens[i].transform.localScale.x < 0){
						main.rigChickens[i].transform.localScale = new Vector3(-main.rigChickens[i].transform.localScale.x, main.rigChickens[i].transform.localScale.y, main.rigChickens[i].transform.localScale.z);
					}
					
					main.pecasRound.Add(main.rigChickens[i]);						
					
					main.rigChickens[i].GetComponentInChildren<Animation>().enabled = true;
					main.rigChickens[i].GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
						
					main.rigChickens[i].gameObject.layer = 10;
				
					main.rigChickens[i].transform.rotation = Quaternion.identity;
					
					
					main.rigChickens[i].isKinematic = false;
					
					main.rigChickens[i].transform.position = new Vector3(side, LAYER1_Y, LAYER1_Z);
					
				    SmoothMoves.BoneAnimation anim = main.rigChickens[i].GetComponentInChildren<SmoothMoves.BoneAnimation>();
										
					anim.Stop();
					anim.wrapMode = WrapMode.Loop;
					anim.Play("flying_up");
						
					
					Vector3 force;
					
					// A zero forceGroup means a single launch with the fixed LAYER1 vertical
					// force. Otherwise the group value becomes the vertical force.
					if(forceGroup == 0){
					force = new Vector3(Random.Range(forceMin,forceMax), Random.Range(LAYER1_MIN,LAYER1_MAX), 0);
					}else{
						force = new Vector3(Random.Range(forceMin,forceMax), forceGroup, 0);
					}
					
					// Pieces starting right of centre are pushed left. Side 0, which the random
					// range can give, goes right.
					if(side > 0){
						force = new Vector3(force.x*-1, force.y, 0);
					}
					
					main.rigChickens[i].AddForce(force); 
					
					if(force.x > 0 ){
						main.rigChickens[i].transform.localScale = new Vector3(-main.rigChickens[i].transform.localScale.x, main.rigChickens[i].transform.localScale.y, main.rigChickens[i].transform.localScale.z);
					}
					
					check = false; 
					
					audio.clip = lauch;
					audio.Play();
					
					// Trails are added only at time scale 0.9, and only once per body, because an
					// existing tmpTrail is kept.
					if(Time.timeScale == 0.9f){
						Transform ball1Trail = main.rigChickens[i].transform.GetComponentInChildren<BulletTimeFX>().tmpTrail;
						if(ball1Trail == null){
							main.rigChickens[i].GetComponent<BulletTimeFX>().tmpTrail = Instantiate(main.rigChickens[i].GetComponent<BulletTimeFX>().trail, main.rigChickens[i].transform.position, Quaternion.identity) as Transform;
							main.rigChickens[i].GetComponent<BulletTimeFX>().tmpTrail.parent = main.rigChickens[i].transform;
							main.rigChickens[i].GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
						}
					}
				}
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Launches the first kinematic bomb in pool order. Unlike eggs and coins, it does not check
	/// that the bomb is parked beyond x = 100. If none is free, nothing launches and the call still
	/// returns normally.
	/// </summary>
	private void SpawnBomb(float forceGroup, float posX){
		
		if(main.gameOver){
			return;
		}

		if(GameSettings.mode == GameSettings.GameMode.Normal_Yellow || GameSettings.mode == GameSettings.GameMode.Normal_Blue ){
			StartCoroutine(SpawnChicken(forceGroup,posX));
			return;
		}
		
		int layer = 1;
		
		float side = 0;
		
		if(posX == 999){
			side = Random.Range(-7, 7);
		}else{
			side = posX;
		}
		
		if(layer == 1){
			foreach (Rigidbody rig in main.rigBombs) {
				if(rig.isKinematic){
					main.pecasRound.Add(rig);
					rig.isKinematic = false;
					rig.transform.position = new Vector3(side, LAYER1_Y, LAYER1_Z);
					Animation anim = rig.GetComponentInChildren<Animation>();
					
					Vector3 force;
					
					if(forceGroup == 0){
					force = new Vector3(Random.Range(forceMin,forceMax), Random.Range(LAYER1_MIN,LAYER1_MAX), 0);
					}else{
						force = new Vector3(Random.Range(forceMin,forceMax), forceGroup, 0);
					
					}
					rig.angularVelocity = new Vector3(0,0,Random.Range(-6f,6f));
					if(side > 0){
						force = new Vector3(force.x*-1, force.y, 0);
					}
					
					rig.AddForce(force); 
					
					if(Time.timeScale == 0.9f){
						Transform ball1Trail = rig.transform.GetComponentInChildren<BulletTimeFX>().tmpTrail;
						if(ball1Trail == null){
							rig.GetComponent<BulletTimeFX>().tmpTrail = Instantiate(rig.GetComponent<BulletTimeFX>().trail, rig.transform.position, Quaternion.identity) as Transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.parent = rig.transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
						}
					}
					
					audio.clip = lauch;
					audio.Play();
					
					// The bomb's "fuse" child plays its own sound on top of the launch clip.
					rig.transform.Find("fuse").audio.Play();
					
					break;
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Launches the first kinematic egg parked beyond x = 100 on layer 11. If none qualifies,
	/// nothing happens.
	/// </summary>
	private void SpawnEgg(float forceGroup, float posX){
		if(main.gameOver){
			return;
		}
		
		int layer = 1;
		
		float side = 0;
		
		if(posX == 999){
			side = Random.Range(-7, 7);
		}else{
			side = posX;
		}
		
		if(layer == 1){
			foreach (Rigidbody rig in main.rigEggs) {
				if(rig.isKinematic){
					if(rig.transform.position.x > 100){
					main.pecasRound.Add(rig);
						rig.gameObject.layer = 11;
						rig.isKinematic = false;
						rig.transform.position = new Vector3(side, LAYER1_Y, LAYER1_Z);
						
						Vector3 force;
						
						if(forceGroup == 0){
						force = new Vector3(Random.Range(forceMin,forceMax), Random.Range(LAYER1_MIN,LAYER1_MAX), 0);
						}else{
							force = new Vector3(Random.Range(forceMin,forceMax), forceGroup, 0);
						}
						rig.angularVelocity = new Vector3(0,0,Random.Range(-6f,6f));
						
						if(side > 0){
						force = new Vector3(force.x*-1, force.y, 0);
						}
						
						rig.AddForce(force); 
						audio.clip = lauch;
						audio.Play();
						if(Time.timeScale == 0.9f){
							Transform ball1Trail = rig.transform.GetComponentInChildren<BulletTimeFX>().tmpTrail;
							if(ball1Trail == null){
								rig.GetComponent<BulletTimeFX>().tmpTrail = Instantiate(rig.GetComponent<BulletTimeFX>().trail, rig.transform.position, Quaternion.identity) as Transform;
								rig.GetComponent<BulletTimeFX>().tmpTrail.parent = rig.transform;
								rig.GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
							}
						}
						break;
					}
				}
			}
		}
	}
		
	/// <summary>
	/// Same selection as eggs, on layer 9, and plays the coin launch clip instead.
	/// </summary>
	private void SpawnCoin(float forceGroup, float posX){
		if(main.gameOver){
			return;
		}
		
		int layer = 1;
		
		float side = 0; 
		if(posX == 999){
			side = Random.Range(-7, 7);
		}else{
			side = posX;
		}
		
		if(layer == 1){
			foreach (Rigidbody rig in main.rigCoins) {
				if(rig.isKinematic){
					 if(rig.transform.position.x > 100){
						main.pecasRound.Add(rig);
						rig.gameObject.layer = 9;
						rig.isKinematic = false;
						rig.transform.position = new Vector3(side, LAYER1_Y, LAYER1_Z);
						
						Vector3 force;
						
						if(forceGroup == 0){
						force = new Vector3(Random.Range(forceMin,forceMax), Random.Range(LAYER1_MIN,LAYER1_MAX), 0);
						}else{
							force = new Vector3(Random.Range(forceMin,forceMax), forceGroup, 0);
						}
						rig.angularVelocity = new Vector3(0,0,Random.Range(-6f,6f));
						
						if(side > 0){
							force = new Vector3(force.x*-1, force.y, 0);
						}
						
						rig.AddForce(force); 
						
						if(Time.timeScale == 0.9f){
							Transform ball1Trail = rig.transform.GetComponentInChildren<BulletTimeFX>().tmpTrail;
							if(ball1Trail == null){
								rig.GetComponent<BulletTimeFX>().tmpTrail = Instantiate(rig.GetComponent<BulletTimeFX>().trail, rig.transform.position, Quaternion.identity) as Transform;
								rig.GetComponent<BulletTimeFX>().tmpTrail.parent = rig.transform;
								rig.GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
							}
						}
						
						audio.clip= lauchCoin;
						audio.Play();
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Launches power-up p from x = -10 when totalPowerup is even and from +10 when it is odd. It
	/// is not added to pecasRound, so it never holds back the next wave.
	/// </summary>
	private void SpawnPowerUp(PowerUp p, int totalPowerup){
		if(main.gameOver){
			return;
		}
		
		
		float posSide = 1;
		
		if(totalPowerup%2==0){
			posSide = -1;
		}else{
			posSide = 1;
		}
		
		float side = 0;
		
		if(posSide < 0){
			side = powerupPos * -1;
		}else{
			side = powerupPos;
		}
		
		if(tmpPowerUp.Count < 1){
			return;
		}
		
		foreach (Transform pUp in powerUp) {
			// Launches only when p is parked (kinematic) and not in use. If p is already in
			// flight, it is skipped without retrying.
			if ( pUp.rigidbody.isKinematic && pUp == p.transform && !pUp.GetComponent<PowerUp>().inUse && !main.gameOver) {
				
				pUp.rigidbody.isKinematic = false;
				pUp.position = new Vector3(side, LAYER1_Y, LAYER1_Z);
				audio.clip = lauch;
				audio.Play ();
				
				// Turns it 180° about y before launch. The horizontal force is negated on the
				// right, so both sides aim toward the centre.
				pUp.eulerAngles = new Vector3(0,180,0);
				
				
				Vector3 force = new Vector3(powerupForce.x, powerupForce.y, 0);
                
                pUp.rigidbody.angularVelocity = new Vector3(0,0,Random.Range(-6f,6f));
                
                if(side > 0){
					force = new Vector3(force.x*-1, force.y, 0);
				}
				
				pUp.rigidbody.AddForce(force); 
				
				pUp.gameObject.layer = LayerMask.NameToLayer("PowerUpLayer");
            }
		}
	}
}
