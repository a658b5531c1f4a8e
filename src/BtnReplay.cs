/*
 * Restarts a match from the post-match or pause screen. OnClick marks the game over, stops
 * spawning and hides the shop list. It then fades the post-match UI out over one second, starts
 * the Restart coroutine and parks every physics body. FinishPostMatch runs when the fade ends: it
 * parks the bodies again, resets the HUD and shop state, and calls main.Restart. main.menuClicked
 * stays set from the click until FinishPostMatch, so other menu buttons that check it ignore
 * clicks during the fade.
 */
using UnityEngine;

public class BtnReplay : MonoBehaviour 
{
	public Transform parent;
	public UICamera shopList;
	Main main;
	public Loading loading;
	public GameObject pausePanel;
	Spawner spawner;

	void Start()
	{
		main = Camera.main.GetComponent<Main>();
		spawner = Camera.main.GetComponent<Spawner>();
	}
	
	void OnClick()
	{
		if (main.menuClicked) {
			return;
		}
		
		main.menuClicked = true;
		
		Time.timeScale = 0.9f;
		main.gameOver = true;
		// Zeroing timeToSpawn and stopping the spawner keeps new objects from appearing while the
		// match is torn down.
		spawner.timeToSpawn = 0;
		spawner.StopSpawning();
		
		if(GameSettings.mode == GameSettings.GameMode.Timed)
		{
			// gameTime is set one above the shown 90 in Timed mode.
			main.gameTime = 91;
			main.txtTimer.text = "90";		
		}

        // The shop list camera is optional; both the camera and its UICamera are disabled so it
        // neither draws nor takes input.
        if(shopList)
		{
			shopList.cachedCamera.enabled = false;
			shopList.enabled = false;
		}

		// Stops camera tweens still running from the match.
		iTween.Stop(Camera.main.gameObject);
		
		// Linear 1 to 0 over 1 s through UpdateAlphaPostMatch; on completion FinishPostMatch is
		// called on this object.
		iTween.ValueTo(gameObject,
			iTween.Hash(
				"from", 1.0f,
				"to", 0.0f,
				"time", 1.0f,
				"onupdate", "UpdateAlphaPostMatch",
				"onupdatetarget", gameObject,
				"easetype", iTween.EaseType.linear,
				"oncomplete", "FinishPostMatch"));
		
		StartCoroutine(loading.Restart());
		main.DismissBanner();
		
		// Each body is parked at (999,0,0). Velocities are zeroed before it is made kinematic,
		// because a kinematic body is no longer moved by physics.
		foreach(Rigidbody rigBomb in main.rigBombs)
		{
			// A bomb's fuse child must exist with an AudioSource; its sound is stopped before the
			// bomb is parked.
			rigBomb.transform.Find("fuse").audio.Stop();
			
			rigBomb.transform.position = new Vector3(999,0,0);
			
			if(!rigBomb.isKinematic)
			{
				rigBomb.velocity = Vector3.zero;
				rigBomb.angularVelocity = Vector3.zero;
				rigBomb.isKinematic = true;
			}
		}
	
		foreach(Transform powerup in spawner.powerUp)
		{
			powerup.position = new Vector3(999, 0, 0);
			
			// Unlike the other loops, power-ups are set kinematic even when they already were.
			if(!powerup.rigidbody.isKinematic)
			{
				powerup.rigidbody.velocity = Vector3.zero;
				powerup.rigidbody.angularVelocity = Vector3.zero;
			}
			
			powerup.rigidbody.isKinematic = true;
		}
		

		foreach(Rigidbody eggs in main.rigEggs)
		{
			eggs.transform.position = new Vector3(999,0,0);
			
			if(!eggs.isKinematic)
			{
				eggs.velocity = Vector3.zero;
				eggs.angularVelocity = Vector3.zero;
				eggs.isKinematic = true;
			}
		}
		
		foreach(Rigidbody chicken in main.rigChickens)
		{
			chicken.transform.position = new Vector3(999,0,0);
			
			if(!chicken.isKinematic)
			{
				chicken.velocity = Vector3.zero;
				chicken.angularVelocity = Vector3.zero;
				chicken.isKinematic = true;
			}
		}
		
		foreach(Rigidbody coin in main.rigCoins)
		{
			coin.transform.position = new Vector3(999,0,0);
			
			if(!coin.isKinematic)
			{
				coin.velocity = Vector3.zero;
				coin.angularVelocity = Vector3.zero;
				coin.isKinematic = true;
			}
		}

		// Stops timer tweens and resets its colour to opaque white and its scale to 76.
		iTween.Stop(main.txtTimer.gameObject);
		main.txtTimer.color = new Color(1,1,1,1);
		main.txtTimer.transform.localScale = new Vector3(76, 76, main.txtTimer.transform.localScale.z);
	}
	
	/// <summary>
	/// Sets one alpha on every active label, sliced sprite and sprite under parent; called each
	/// frame of the fade.
	/// </summary>
	void UpdateAlphaPostMatch(float a)
	{
		UILabel[] postMatchParentLabelChildren = parent.gameObject.GetComponentsInChildren<UILabel> ();
		foreach(UILabel label in postMatchParentLabelChildren)
		{
			label.alpha = a;
		}
		
		UISlicedSprite[] postMatchParentSlicedSpriteChildren = parent.gameObject.GetComponentsInChildren<UISlicedSprite> ();
		foreach(UISlicedSprite sprite in postMatchParentSlicedSpriteChildren)
		{
			sprite.alpha = a;
		}
		
		UISprite[] postMatchParentSpriteChildren = parent.gameObject.GetComponentsInChildren<UISprite> ();
		foreach(UISprite sprite in postMatchParentSpriteChildren)
		{
			sprite.alpha = a;
		}
	}
	
	/// <summary>
	/// Sets one alpha on the active widgets under main.shop; FinishPostMatch calls it with 1.
	/// </summary>
	void UpdateAlphaShop(float a)
	{
		UILabel[] mainShopLabelChildren = main.shop.GetComponentsInChildren<UILabel> ();
		foreach(UILabel label in mainShopLabelChildren)
		{
			label.alpha = a;
		}
		
		UISlicedSprite[] mainShopSlicedSpriteChildren = main.shop.gameObject.GetComponentsInChildren<UISlicedSprite> ();
		foreach(UISlicedSprite sprite in mainShopSlicedSpriteChildren)
		{
			sprite.alpha = a;
		}
		
		UISprite[] mainShopSpriteChildren = main.shop.gameObject.GetComponentsInChildren<UISprite> ();
		foreach(UISprite sprite in mainShopSpriteChildren)
		{
			sprite.alpha = a;
		}
	}
	
	/// <summary>
	/// Runs after the one-second fade. It repeats the parking so bodies moved during the fade end
	/// up parked too, and it also parks main.rigPowerups.
	/// </summary>
	void FinishPostMatch()
	{		
		foreach(Rigidbody rigBomb in main.rigBombs)
		{
			rigBomb.transform.position = new Vector3(999,0,0);
			
			if(!rigBomb.isKinematic)
			{
				rigBomb.velocity = Vector3.zero;
				rigBomb.angularVelocity = Vector3.zero;
				rigBomb.isKinematic = true;
			}
		}
		
		foreach(Transform powerup in spawner.powerUp)
		{
			powerup.position = new Vector3(999, 0, 0);
			
			if(!powerup.rigidbody.isKinematic)
			{
				powerup.rigidbody.velocity = Vector3.zero;
				powerup.rigidbody.angularVelocity = Vector3.zero;
				powerup.rigidbody.isKinematic = true;
			}
		}
		
		foreach(Rigidbody powerUps in main.rigPowerups)
		{
			powerUps.transform.position = new Vector3(999,0,0);
			
			if(!powerUps.isKinematic)
			{
				powerUps.velocity = Vector3.zero;
				powerUps.angularVelocity = Vector3.zero;
				powerUps.isKinematic = true;
			}
		}
		
		foreach(Rigidbody eggs in main.rigEggs)
		{
			eggs.transform.position = new Vector3(999,0,0);
			
			if(!eggs.isKinematic)
			{
				eggs.velocity = Vector3.zero;
				eggs.angularVelocity = Vector3.zero;
				eggs.isKinematic = true;
			}
		}
		
		foreach(Rigidbody chicken in main.rigChickens)
		{
			chicken.transform.position = new Vector3(999,0,0);
			
			if(!chicken.isKinematic)
			{
				chicken.velocity = Vector3.zero;
				chicken.angularVelocity = Vector3.zero;
				chicken.isKinematic = true;
			}
		}
		
		foreach(Rigidbody coin in main.rigCoins)
		{
			coin.transform.position = new Vector3(999,0,0);
			
			if(!coin.isKinematic)
			{
				coin.velocity = Vector3.zero;
				coin.angularVelocity = Vector3.zero;
				coin.isKinematic = true;
			}
		}
		
		if(pausePanel)
			pausePanel.SetActiveRecursively(false);
		
		// Shop widgets are restored to full alpha before the shop's Principal child is
		// deactivated.
		UpdateAlphaShop(1);

		main.shop.transform.Find("Principal").gameObject.SetActiveRecursively(false);
		
		main.hudInGame.gameObject.SetActiveRecursively(true);
		
		// Clearing menuClicked here re-enables other menu buttons only once the restart is under
		// way, and started is cleared before main.Restart runs.
		main.menuClicked = false;
		main.started = false;

		main.Restart();
		
	}
}
