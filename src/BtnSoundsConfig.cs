/*
 * Sound toggle stored in PlayerPrefs under SoundsOff, where nonzero means off. Start applies the
 * stored state and each click flips it. Either way the code sets AudioListener.volume to 0 or 1
 * and points the image and all three button states at the matching sprite name.
 */
using UnityEngine;

public class BtnSoundsConfig : MonoBehaviour
{
	private bool soundsOff = false;
	
	public UISprite img;
	public UIImageButton btn;
	
	string txtOn = "icon_button_sound_on";
	string txtOff = "Icon_button_sound_off";
	
	void Start()
	{
		// With no stored key the default 0 leaves sound on.
		soundsOff = PlayerPrefs.GetInt("SoundsOff", 0) != 0;
		
		if(soundsOff)
		{
			AudioListener.volume = 0;
			
			img.spriteName = txtOff;
			btn.hoverSprite = txtOff;
			btn.normalSprite = txtOff;
			btn.pressedSprite = txtOff;
		}
		
		else 
		{
			AudioListener.volume = 1;
			
			img.spriteName = txtOn;
			btn.hoverSprite = txtOn;
			btn.normalSprite = txtOn;
			btn.pressedSprite = txtOn;
		}
	}
	
	void OnClick()
	{
		soundsOff = !soundsOff;
		
		if(soundsOff)
		{
			AudioListener.volume = 0;
		
			img.spriteName = txtOff;
			btn.hoverSprite = txtOff;
			btn.normalSprite = txtOff;
			btn.pressedSprite = txtOff;
		}
		
		else 
		{
			AudioListener.volume = 1;
			
			img.spriteName = txtOn;
			btn.hoverSprite = txtOn;
			btn.normalSprite = txtOn;
			btn.pressedSprite = txtOn;
		}
		
		// Saved after every flip so the next Start restores the same state.
		PlayerPrefs.SetInt("SoundsOff", (soundsOff) ? 1 : 0);
	}
}
