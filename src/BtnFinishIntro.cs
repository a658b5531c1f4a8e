/*
 * Ignores clicks until four seconds after the level loads; after that a click shows the loading
 * label, the chicken sprite and an opaque black background, then loads MainMenu.
 */
using UnityEngine;

public class BtnFinishIntro : MonoBehaviour 
{
	public UISprite[] spriteButtons;
	public UILabel loadingLabel;	
    public Transform loadingBackground;
	public UISlicedSprite chicken;
	float enableToskipTime;
	
	void Start()
	{
		// The deadline is in level time, so a Start at 0.3 s allows skipping from 4.3 s.
		enableToskipTime = Time.timeSinceLevelLoad + 4;
	}
	
	void OnClick()
	{
		if(Time.timeSinceLevelLoad > enableToskipTime)
		{
			Debug.Log(gameObject);
			loadingLabel.enabled = true;
			loadingLabel.alpha = 1;
			chicken.enabled = true;
			chicken.alpha = 1;
			loadingBackground.renderer.material.color = new Color(0, 0, 0, 1);
			Application.LoadLevel("MainMenu");
		}
	}

	void ShowButton()
	{
		collider.enabled = true;
		foreach(UISprite s in spriteButtons)
		{
			s.enabled = true;
		}
	}
}
