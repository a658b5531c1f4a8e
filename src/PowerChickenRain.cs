/*
 * Runs a timed power-up that removes Main's bombs and eggs from play and sets the Spawner's
 * chickenRain flag until the level's duration runs out. The duration is counted down with scaled
 * frame time. The rain effect is shown by moving it to the local origin and hidden by moving it to
 * 9999, 9999, keeping its z.
 */
using UnityEngine;

public class PowerChickenRain : MonoBehaviour {
	Main main;
	Spawner spawner;
	float timeToFinish;
	bool effectEnabled;
	public Transform puffFX;
	PowerUp powerup;
	public Transform rainEffect;
	
	void Awake() {
		main = Camera.main.GetComponent<Main>();
		spawner = Camera.main.GetComponent<Spawner>();
		powerup = GetComponent<PowerUp>();
		powerup.level = PlayerPrefs.GetInt("chickenRain");
		StopAllCoroutines();
	}
	
	void Restart() {
		powerup = GetComponent<PowerUp>();
		powerup.level = PlayerPrefs.GetInt("chickenRain");
		rainEffect.localPosition = new Vector3(9999, 9999, rainEffect.localPosition.z);
		StopAllCoroutines();
		effectEnabled = false;
		spawner.chickenRain = false;
	}
	
	public void UseChickenRain() {
		powerup.inUse = true;
		rainEffect.localPosition = new Vector3(0, 0, rainEffect.localPosition.z);
		// Each bomb and egg gets a puff at its spot, is parked at x 999 and removed from
		// pecasRound. Moving ones are frozen by zeroing their velocities and making them
		// kinematic. Bombs also stop their fuse child's audio.
		foreach(Rigidbody rig in main.rigBombs) {
			Instantiate(puffFX, rig.transform.position, Quaternion.identity);
			rig.transform.position = new Vector3(999, 0, 0);
			main.pecasRound.Remove(rig);
			if(!rig.isKinematic) {
				rig.velocity = Vector3.zero;
				rig.angularVelocity = Vector3.zero;
				rig.isKinematic = true;
			}
			rig.transform.Find("fuse").audio.Stop();
		}
		
		foreach(Rigidbody rig in main.rigEggs) {
			Instantiate(puffFX, rig.transform.position, Quaternion.identity);
			rig.transform.position = new Vector3(999, 0, 0);
			main.pecasRound.Remove(rig);
			if(!rig.isKinematic) {
				rig.velocity = Vector3.zero;
				rig.angularVelocity = Vector3.zero;
				rig.isKinematic = true;
			}
		}
		
		spawner.chickenRain = true;
		// level must be at least 1; the value is counted down against Time.deltaTime in Update.
		timeToFinish = powerup.levelData[powerup.level - 1];
		effectEnabled = true;
		powerup.PowerUpEffect();
	}
	
	void Update() {
		if(effectEnabled) {
			timeToFinish -= Time.deltaTime;
			if(timeToFinish <= 0) {
				rainEffect.localPosition = new Vector3(9999, 9999, rainEffect.localPosition.z);
				spawner.timeToSpawn = -1;
				effectEnabled = false;
				timeToFinish = 0;
				spawner.chickenRain = false;
				powerup.inUse = false;
			}
		}
	}
}
