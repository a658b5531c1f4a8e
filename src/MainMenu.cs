/*
 * Runs the main menu's start-up calls and its background chicken animation. Start sets a 45 fps
 * target, authenticates the user, requests a reward placement, shows an interstitial under the
 * AD_REMOVAL model, restores purchases unless the saved RestoreSuccess flag is 1, and fetches
 * points one second later. Update launches back chickens in turn every 3 seconds and plays a
 * random top chicken in a 6-second cycle. FixedUpdate parks chickens that have fallen.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public SmoothMoves.BoneAnimation[] chickensTop;
	public Rigidbody[] chickensBack;
	
	float timeToAnimate;
	bool animating;
	SmoothMoves.BoneAnimation tmpChicken;
	
	float timeToFly;
	int idxToFly = -1;

	void Start()
	{
		Application.targetFrameRate = 45;
		GameCenter.instance.AuthenticateUser();
		TapJoy.instance.StartMe();
		Invoke("GetTapPoints",1);
		PlayHavenPlugin.instance.Request("main_menu_reward","main_menu");
		if(Constants.businessModel == Constants.BUSINESS_MODEL.AD_REMOVAL)
		{
			ChartBoost.instance.ShowInterstitial("main_menu");
		}
		if(PlayerPrefs.GetInt("RestoreSuccess",0)!=1)
		{
			IAP.instance.RestoreAllTransactions();
		}
	}
	
	void GetTapPoints()
	{
		TapJoy.instance.GetTapPoints();
	}
	
	void Update()
	{
		timeToFly+=Time.deltaTime;
		timeToAnimate+=Time.deltaTime;
		
		if(timeToFly>=3f)
		{
			idxToFly++;

			// The index starts at -1, so the first launch uses element 0; with three chickens it
			// runs 0,1,2,0.
			if(idxToFly>chickensBack.Length - 1) idxToFly = 0;
			bool isLeft = false;
			int rndSide = Random.Range(0,2);

			if(rndSide==0)
			{
				isLeft = true;
			}

			// A left launch faces 0°, starts at x=1 and is pushed toward -x. A right launch turns
			// 180° about y, starts at x=-1 and is pushed toward +x. Both get an upward force of
			// 180.
			if(isLeft)
			{
				chickensBack[idxToFly].transform.eulerAngles = new Vector3(0f,0f,0f);
				chickensBack[idxToFly].isKinematic = false;
				chickensBack[idxToFly].transform.position = new Vector3(1f,-2f,0.8831816f);
				chickensBack[idxToFly].AddForce(new Vector3(-100f,180f,0f));
			}
			else
			{
				chickensBack[idxToFly].transform.eulerAngles = new Vector3(0f,180f,0f);
				chickensBack[idxToFly].isKinematic = false;
				chickensBack[idxToFly].transform.position = new Vector3(-1f,-2f,0.8831816f);
				chickensBack[idxToFly].AddForce(new Vector3(100f,180f,0f));
			}
			timeToFly = 0f; 
		}
		
		if(timeToAnimate>=4f && !animating)
		{
			animating = true;
			// The integer Random.Range excludes its upper bound, so only entries 0, 1 or 2 are
			// picked.
			tmpChicken = chickensTop[Random.Range(0,3)];
			tmpChicken.Play();
		}
		
		// The timer keeps counting while the animation plays, so it runs from second 4 to second 6
		// before resetting.
		if(timeToAnimate>=6f && animating)
		{
			tmpChicken.Stop();
			animating = false;
			timeToAnimate = 0f;
		}
	}
	
	
	void FixedUpdate() 
	{
		 foreach (Rigidbody chicken in chickensBack)
		 {
			if(!chicken.isKinematic)
			{
				// Below y=-5 the chicken is moved to x=-999, stopped and made kinematic. This
				// keeps it parked until Update launches it again.
				if(chicken.transform.position.y <-5)
				{
					chicken.transform.position = new Vector3(-999f,0f,0f);
						
					if(!chicken.isKinematic){
						chicken.velocity = Vector3.zero;
						chicken.angularVelocity = Vector3.zero;
						chicken.isKinematic = true;
					}
				}	
				else if(chicken.position.x< -900f)
				{
					chicken.position = new Vector3(-999f,0f,0f);
				}		
			}		
		}
	}
}
