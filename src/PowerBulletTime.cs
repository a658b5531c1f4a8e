/*
 * Runs a timed slow-motion power-up: UsePowerBulletTime halves Time.timeScale, darkens the
 * scenery's bone animations through an iTween fade, and strips the live trails from moving bodies
 * in Main's lists. Update then leaves fading sparkle copies behind each non-kinematic body at a
 * fixed interval and counts the level's duration down. Two units before the end it fades the
 * scenery back. At zero it gives moving bodies fresh trails, clears objects tagged FX and sets
 * timeScale to 0.9. Awake must cache Main, Spawner and PowerUp before Start or any use, and
 * Restart returns colors and flags to idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerBulletTime : MonoBehaviour {
	Main main;
	PowerUp powerup;
	/// <summary>
	/// Remaining duration, set from the level's data and lowered by 1.9 times the scaled frame
	/// time; reaching 2 starts the fade back, reaching 0 ends the effect.
	/// </summary>
	float timeToFinish;
	/// <summary>
	/// effectEnabled gates all per-frame work in Update; didFadeBack lets the fade back start once
	/// per use and is cleared at the end and in Restart.
	/// </summary>
	bool effectEnabled, didFadeBack;
	Spawner spawner;
	Transform pCenario;
	/// <summary>
	/// Bone animations under the chosen scenery root, filled once in Start; every color change in
	/// this class walks this list.
	/// </summary>
	List<SmoothMoves.BoneAnimation> cenario = new List<SmoothMoves.BoneAnimation>();
	/// <summary>
	/// Accumulator for the sparkle interval; it is not reset when the effect ends, so leftover time
	/// carries into the next use.
	/// </summary>
	float timeToSpawn;

	void Start() {
		// Survival and no-damage modes use the Cemiterio root, every other mode uses Floresta;
		// GameObject.Find returns null when the name is absent, so that object must exist in the
		// scene.
		if(GameSettings.mode == GameSettings.GameMode.SURVIVAL || GameSettings.mode == GameSettings.GameMode.NO_DAMAGE) {
			pCenario = GameObject.Find("Cemiterio").transform;
		}
		else {
			pCenario = GameObject.Find("Floresta").transform;
		}
		foreach(SmoothMoves.BoneAnimation sm in pCenario.GetComponentsInChildren<SmoothMoves.BoneAnimation>()) {
			cenario.Add(sm);
		}
	}

	/// <summary>
	/// Unity runs Awake before Start, so these references exist before the scenery list is built;
	/// PlayerPrefs.GetInt gives 0 when the key is unset.
	/// </summary>
	void Awake() {
		main = Camera.main.GetComponent<Main>();
		spawner = Camera.main.GetComponent<Spawner>();
		powerup = GetComponent<PowerUp>();
		powerup.level = PlayerPrefs.GetInt("bulletTime");
	}
	
	/// <summary>
	/// Resets the scenery to plain white, cancels coroutines and clears both local flags and Main's
	/// in-use flag; Time.timeScale and object trails are left as they are.
	/// </summary>
	void Restart() {
		powerup = GetComponent<PowerUp>();
		powerup.level = PlayerPrefs.GetInt("bulletTime");
		UpdateColorC(new Color(1, 1, 1, 1));
		StopAllCoroutines();
		effectEnabled = false;
		didFadeBack = false;
		main.powerBulletTimeInUse = false;
	}
	
	/// <summary>
	/// The seven trail passes below skip kinematic bodies and all bomb lists; bomb trails are
	/// handled in Update instead.
	/// </summary>
	public void UsePowerBulletTime() {
		powerup.inUse = true;
		main.powerBulletTimeInUse = true;
		powerup.PowerUpEffect();
		spawner.canStartCount = true;
		
		foreach(Rigidbody rig in main.rigChickens) {
			if(!rig.isKinematic) {
				Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
				if(tmpT != null) {
					Destroy(tmpT.gameObject);
				}
			}
		}
		
		foreach(Rigidbody rig in main.rigEggs) {
			if(!rig.isKinematic) {
				Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
				if(tmpT != null) {
					Destroy(tmpT.gameObject);
				}
			}
		}
		
		foreach(Rigidbody rig in main.rigCoins) {
			if(!rig.isKinematic) {
				Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
				if(tmpT != null) {
					Destroy(tmpT.gameObject);
				}
			}
		}
		
		foreach(Rigidbody rig in main.lChickens) {
			if(!rig.isKinematic) {
				Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
				if(tmpT != null) {
					Destroy(tmpT.gameObject);
				}
			}
		}
		
		foreach(Rigidbody rig in main.lEggs) {
			if(!rig.isKinematic) {
				Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
				if(tmpT != null) {
					Destroy(tmpT.gameObject);
				}
			}
		}
		
		foreach(Rigidbody rig in main.lCoins) {
			if(!rig.isKinematic) {
				Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
				if(tmpT != null) {
					Destroy(tmpT.gameObject);
				}
			}
		}
		
		foreach(Rigidbody rig in main.lKids) {
			if(!rig.isKinematic) {
				Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
				if(tmpT != null) {
					Destroy(tmpT.gameObject);
				}
			}
		}
		
		// Turned on before the tween starts calling UpdateColor; DisableColor turns it off again
		// after the fade back.
		foreach(SmoothMoves.BoneAnimation bean in cenario) {
			bean.updateColors = true;
		}
		
		// iTween calls UpdateColor by name on each step with a value going from 1 down to 0.3 over
		// 0.5, so renaming that method stops the darkening.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0.3f, "time", 0.5f, "onupdate", "UpdateColor", "onupdatetarget", gameObject, "easetype", iTween.EaseType.linear));
		// levelData is indexed from level 1, so level must be at least 1; a level of 3 reads
		// levelData[2].
		timeToFinish = powerup.levelData[powerup.level - 1];
		effectEnabled = true;
		// Halving timeScale halves Time.deltaTime, which Update's 1.9 factor nearly cancels, so
		// both countdowns run at about 0.95 of real time.
		Time.timeScale = 0.5f;
	}
	
	void Update() {
		if(effectEnabled) {
			// Worked: at 60 real frames a second and timeScale 0.5, deltaTime is about 0.0083,
			// each frame adds about 0.0158, and the 0.25 threshold passes on the 16th frame, about
			// 0.27 real seconds.
			timeToSpawn += Time.deltaTime*1.9f;
			if(timeToSpawn > 0.25f) {
				foreach(Rigidbody rig in main.rigChickens) {
					if(!rig.isKinematic) {
						// Each sparkle is a copy of the body's trailEffect at its position offset
						// by 1 along z, half transparent; the body's own trail is destroyed at the
						// same time.
						GameObject sparkle = Instantiate(rig.GetComponent<BulletTimeFX>().trailEffect, new Vector3(rig.transform.position.x, rig.transform.position.y, rig.transform.position.z + 1), rig.transform.rotation) as GameObject;
						Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
						if(tmpT != null) {
							Destroy(tmpT.gameObject);
						}
						// Chicken sparkles are turned to 180 degrees about y and, when the body is
						// mirrored with a negative x scale, the copy's scale is negated on all
						// three axes to match.
						sparkle.transform.eulerAngles = new Vector3(0, 180, 0);
						sparkle.renderer.material.color = new Color(1, 1, 1, 0.5f);
						sparkle.GetComponent<BulletTimeFX>().Fade();
						
						if(rig.transform.localScale.x < 0) {
							sparkle.transform.localScale = new Vector3(sparkle.transform.localScale.x*-1, sparkle.transform.localScale.y*-1, sparkle.transform.localScale.z*-1);
						}
						
						// Only the chicken passes give their sparkles a timed Destroy.
						Destroy(sparkle, 0.5f);
					}
				}
				
				foreach(Rigidbody rig in main.rigBombs) {
					if(!rig.isKinematic) {
						GameObject sparkle = Instantiate(rig.GetComponent<BulletTimeFX>().trailEffect, new Vector3(rig.transform.position.x, rig.transform.position.y, rig.transform.position.z + 1), rig.transform.rotation) as GameObject;
						Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
						if(tmpT != null) {
							// Bomb trails are only disabled, not destroyed, and let go, so that the
							// restore pass below or the next launch gives the bomb a new one.
							tmpT.GetComponent<TrailRenderer>().enabled = false;
							rig.GetComponent<BulletTimeFX>().tmpTrail = null;
						}
						sparkle.renderer.material.color = new Color(1, 1, 1, 0.5f);
						sparkle.GetComponent<BulletTimeFX>().Fade();
					}
				}
				
				// Egg, coin and kid sparkles get neither the rotation, the mirroring nor a timed
				// Destroy here.
				foreach(Rigidbody rig in main.rigEggs) {
					if(!rig.isKinematic) {
						GameObject sparkle = Instantiate(rig.GetComponent<BulletTimeFX>().trailEffect, new Vector3(rig.transform.position.x, rig.transform.position.y, rig.transform.position.z + 1), rig.transform.rotation) as GameObject;
						Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
						if(tmpT != null) {
							Destroy(tmpT.gameObject);
						}
						sparkle.renderer.material.color = new Color(1, 1, 1, 0.5f);
						sparkle.GetComponent<BulletTimeFX>().Fade();
					}
				}
				
				foreach(Rigidbody rig in main.rigCoins) {
					if(!rig.isKinematic) {
						GameObject sparkle = Instantiate(rig.GetComponent<BulletTimeFX>().trailEffect, new Vector3(rig.transform.position.x, rig.transform.position.y, rig.transform.position.z + 1), rig.transform.rotation) as GameObject;
						Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
						if(tmpT != null) {
							Destroy(tmpT.gameObject);
						}
						sparkle.renderer.material.color = new Color(1, 1, 1, 0.5f);
						sparkle.GetComponent<BulletTimeFX>().Fade();
					}
				}
				
				// The l lists repeat the same passes as the rig lists above, with the same special
				// handling for chickens and bombs.
				foreach(Rigidbody rig in main.lChickens) {
					if(!rig.isKinematic) {
						GameObject sparkle = Instantiate(rig.GetComponent<BulletTimeFX>().trailEffect, new Vector3(rig.transform.position.x, rig.transform.position.y, rig.transform.position.z + 1), rig.transform.rotation) as GameObject;
						Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
						if(tmpT != null) {
							Destroy(tmpT.gameObject);
						}
						sparkle.transform.eulerAngles = new Vector3(0, 180, 0);
						sparkle.renderer.material.color = new Color(1, 1, 1, 0.5f);
						sparkle.GetComponent<BulletTimeFX>().Fade();
						
						if(rig.transform.localScale.x < 0) {
							sparkle.transform.localScale = new Vector3(sparkle.transform.localScale.x*-1, sparkle.transform.localScale.y*-1, sparkle.transform.localScale.z*-1);
						}
						
						Destroy(sparkle, 0.5f);
					}
				}
				
				foreach(Rigidbody rig in main.lBombs) {
					if(!rig.isKinematic) {
						GameObject sparkle = Instantiate(rig.GetComponent<BulletTimeFX>().trailEffect, new Vector3(rig.transform.position.x, rig.transform.position.y, rig.transform.position.z + 1), rig.transform.rotation) as GameObject;
						Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
						if(tmpT != null) {
							tmpT.GetComponent<TrailRenderer>().enabled = false;
							rig.GetComponent<BulletTimeFX>().tmpTrail = null;
						}
						sparkle.renderer.material.color = new Color(1, 1, 1, 0.5f);
						sparkle.GetComponent<BulletTimeFX>().Fade();
					}
				}
				
				foreach(Rigidbody rig in main.lEggs) {
					if(!rig.isKinematic) {
						GameObject sparkle = Instantiate(rig.GetComponent<BulletTimeFX>().trailEffect, new Vector3(rig.transform.position.x, rig.transform.position.y, rig.transform.position.z + 1), rig.transform.rotation) as GameObject;
						Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
						if(tmpT != null) {
							Destroy(tmpT.gameObject);
						}
						sparkle.renderer.material.color = new Color(1, 1, 1, 0.5f);
						sparkle.GetComponent<BulletTimeFX>().Fade();
					}
				}
				
				foreach(Rigidbody rig in main.lCoins) {
					if(!rig.isKinematic) {
						GameObject sparkle = Instantiate(rig.GetComponent<BulletTimeFX>().trailEffect, new Vector3(rig.transform.position.x, rig.transform.position.y, rig.transform.position.z + 1), rig.transform.rotation) as GameObject;
						Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
						if(tmpT != null) {
							Destroy(tmpT.gameObject);
						}
						sparkle.renderer.material.color = new Color(1, 1, 1, 0.5f);
						sparkle.GetComponent<BulletTimeFX>().Fade();
					}
				}
				
				foreach(Rigidbody rig in main.lKids) {
					if(!rig.isKinematic) {
						GameObject sparkle = Instantiate(rig.GetComponent<BulletTimeFX>().trailEffect, new Vector3(rig.transform.position.x, rig.transform.position.y, rig.transform.position.z + 1), rig.transform.rotation) as GameObject;
						Transform tmpT = rig.GetComponent<BulletTimeFX>().tmpTrail;
						if(tmpT != null) {
							Destroy(tmpT.gameObject);
						}
						sparkle.renderer.material.color = new Color(1, 1, 1, 0.5f);
						sparkle.GetComponent<BulletTimeFX>().Fade();
					}
				}
				// Reset only after a spawn, so each interval starts from zero and drops the
				// overshoot.
				timeToSpawn = 0;
			}
		
			// Worked: a levelData value of 5 at timeScale 0.5 lasts about 5 / 0.95 ≈ 5.3 real
			// seconds, and the fade back begins about 3 / 0.95 ≈ 3.2 real seconds in.
			timeToFinish -= Time.deltaTime*1.9f;
			// The first frame at or below 2 starts the fade back; didFadeBack stops later frames
			// from starting it again.
			if(timeToFinish <= 2.0f && !didFadeBack) {
				didFadeBack = true;
				// While the star power is in use the scenery is set straight to a fixed tint, with
				// no tween and no DisableColor call, so updateColors stays on.
				if(main.powerStarInUse) {
					UpdateColorC(new Color(1, 0.96484375f, 0.66796875f, 1));
				}
				else {
					// Fades the tint from 0.3 back to 1 over 1, then iTween calls DisableColor by
					// name.
					iTween.ValueTo(gameObject, iTween.Hash("from", 0.3f, "to", 1f, "time", 1, "onupdate", "UpdateColor", "onupdatetarget", gameObject, "easetype", iTween.EaseType.linear, "oncomplete", "DisableColor"));
				}
			}
			// Each non-kinematic body in all nine lists, bombs included, that has no trail gets a
			// new trail instance parented to it and enabled. This replaces the trails destroyed or
			// released during the effect.
			if(timeToFinish <= 0) {
				foreach(Rigidbody rig in main.rigEggs) {
					if(!rig.isKinematic) {
						Transform tmpT = rig.GetComponentInChildren<BulletTimeFX>().tmpTrail;
						if(tmpT == null) {
							rig.GetComponent<BulletTimeFX>().tmpTrail = Instantiate(rig.GetComponent<BulletTimeFX>().trail, rig.transform.position, Quaternion.identity) as Transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.parent = rig.transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
						}
					}
				}
				
				foreach(Rigidbody rig in main.rigChickens) {
					if(!rig.isKinematic) {
						Transform tmpT = rig.GetComponentInChildren<BulletTimeFX>().tmpTrail;
						if(tmpT == null) {
							rig.GetComponent<BulletTimeFX>().tmpTrail = Instantiate(rig.GetComponent<BulletTimeFX>().trail, rig.transform.position, Quaternion.identity) as Transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.parent = rig.transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
						}
					}
				}
				
				foreach(Rigidbody rig in main.rigBombs) {
					if(!rig.isKinematic) {
						Transform tmpT = rig.GetComponentInChildren<BulletTimeFX>().tmpTrail;
						if(tmpT == null) {
							rig.GetComponent<BulletTimeFX>().tmpTrail = Instantiate(rig.GetComponent<BulletTimeFX>().trail, rig.transform.position, Quaternion.identity) as Transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.parent = rig.transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
						}
					}
				}
				
				foreach(Rigidbody rig in main.rigCoins) {
					if(!rig.isKinematic) {
						Transform tmpT = rig.GetComponentInChildren<BulletTimeFX>().tmpTrail;
						if(tmpT == null) {
							rig.GetComponent<BulletTimeFX>().tmpTrail = Instantiate(rig.GetComponent<BulletTimeFX>().trail, rig.transform.position, Quaternion.identity) as Transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.parent = rig.transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
						}
					}
				}
				
				foreach(Rigidbody rig in main.lEggs) {
					if(!rig.isKinematic) {
						Transform tmpT = rig.GetComponentInChildren<BulletTimeFX>().tmpTrail;
						if(tmpT == null) {
							rig.GetComponent<BulletTimeFX>().tmpTrail = Instantiate(rig.GetComponent<BulletTimeFX>().trail, rig.transform.position, Quaternion.identity) as Transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.parent = rig.transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
						}
					}
				}
				
				foreach(Rigidbody rig in main.lChickens) {
					if(!rig.isKinematic) {
						Transform tmpT = rig.GetComponentInChildren<BulletTimeFX>().tmpTrail;
						if(tmpT == null) {
							rig.GetComponent<BulletTimeFX>().tmpTrail = Instantiate(rig.GetComponent<BulletTimeFX>().trail, rig.transform.position, Quaternion.identity) as Transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.parent = rig.transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
						}
					}
				}
				
				foreach(Rigidbody rig in main.lBombs) {
					if(!rig.isKinematic) {
						Transform tmpT = rig.GetComponentInChildren<BulletTimeFX>().tmpTrail;
						if(tmpT == null) {
							rig.GetComponent<BulletTimeFX>().tmpTrail = Instantiate(rig.GetComponent<BulletTimeFX>().trail, rig.transform.position, Quaternion.identity) as Transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.parent = rig.transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
						}
					}
				}
				
				foreach(Rigidbody rig in main.lCoins) {
					if(!rig.isKinematic) {
						Transform tmpT = rig.GetComponentInChildren<BulletTimeFX>().tmpTrail;
						if(tmpT == null) {
							rig.GetComponent<BulletTimeFX>().tmpTrail = Instantiate(rig.GetComponent<BulletTimeFX>().trail, rig.transform.position, Quaternion.identity) as Transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.parent = rig.transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
						}
					}
				}
				
				foreach(Rigidbody rig in main.lKids) {
					if(!rig.isKinematic) {
						Transform tmpT = rig.GetComponentInChildren<BulletTimeFX>().tmpTrail;
						if(tmpT == null) {
							rig.GetComponent<BulletTimeFX>().tmpTrail = Instantiate(rig.GetComponent<BulletTimeFX>().trail, rig.transform.position, Quaternion.identity) as Transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.parent = rig.transform;
							rig.GetComponent<BulletTimeFX>().tmpTrail.GetComponent<TrailRenderer>().enabled = true;
						}
					}
				}
				
				// Clears the in-use flags and leaves timeScale at 0.9, not 1.
				powerup.inUse = false;
				main.powerBulletTimeInUse = false;
				effectEnabled = false;
				timeToFinish = 0;
				Time.timeScale = 0.9f;
				// Removes every object tagged FX in the scene, not only the sparkles made here.
				foreach(GameObject go in GameObject.FindGameObjectsWithTag("FX")) {
					Destroy(go);
				}
				didFadeBack = false;
			}
		}
	}
	
	/// <summary>
	/// iTween's onupdate target: sets every scenery mesh to grey c with full alpha, so 1 is white
	/// and 0.3 is 30 percent brightness.
	/// </summary>
	void UpdateColor(float c) {
		foreach(SmoothMoves.BoneAnimation bean in cenario) {
			bean.SetMeshColor(new Color(c, c, c, 1));
		}
	}
	
	/// <summary>
	/// Sets an exact color; used for the white reset in Restart and the star-power tint.
	/// </summary>
	void UpdateColorC(Color c) {
		foreach(SmoothMoves.BoneAnimation bean in cenario) {
			bean.SetMeshColor(c);
		}
	}
	
	/// <summary>
	/// iTween's oncomplete target after the fade back; turns the scenery's updateColors flag off.
	/// </summary>
	void DisableColor() {
		foreach(SmoothMoves.BoneAnimation bean in cenario) {
			bean.updateColors = false;
		}
	}
}
