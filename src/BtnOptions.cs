/*
 * Expands and collapses the language, sound and info buttons as chained animations, like the share
 * menu. It also fades the language group's widgets in or out through UpdateAlpha. Expanding runs
 * language, SoundIn, InfoIn, InComplete. Collapsing runs info, InfoOut, SoundOut, OutComplete.
 * clickIn marks the expanded state and clicked a running chain. The alpha fade runs beside the
 * chain and is not tracked by these flags.
 */
using UnityEngine;

public class BtnOptions : MonoBehaviour
{
	const float LINE_FULL_SIZE = 66;
	const float LINE_SMALL_SIZE = 1f;
	const float LINE_RESIZE_SPEED = 0.1f;
	
	/// <summary>
	/// clickIn is true only between InComplete and the next collapse; clicked blocks clicks while
	/// either chain is running.
	/// </summary>
	bool clickIn, clicked;
	
	public GameObject btnLanguage;
	public GameObject btnLanguageLine;
	public GameObject btnSound;
	public GameObject btnSoundLine;
	public GameObject btnInfo;
	public GameObject btnInfoLine;
	
	public GameObject languageGroup;
	
	/// <summary>
	/// Resting positions captured on the first click; Vector3.zero in languagePos means not yet
	/// captured.
	/// </summary>
	Vector3 languagePos = Vector3.zero;
	Vector3 soundPos = Vector3.zero;
	Vector3 infoPos = Vector3.zero;
	
	iTween.EaseType easeIn = iTween.EaseType.spring;
	iTween.EaseType easeOut = iTween.EaseType.easeInOutSine;
	iTween.EaseType easeInCoin = iTween.EaseType.easeInOutSine;
	iTween.EaseType easeOutCoin = iTween.EaseType.easeInSine;
	
	float speed = 0.7f;
	
	void OnClick()
	{
		// Captured before any tween moves the buttons, so these are the layout positions.
		if(languagePos == Vector3.zero)
		{
			languagePos = btnLanguage.transform.position;	
			soundPos = btnSound.transform.position;
			infoPos = btnInfo.transform.position;
		}
		
		if(!clickIn && !clicked)
		{
			// Fades the language group from 0 to 1 over 0.5 s after a 0.3 s delay, calling
			// UpdateAlpha each frame.
			iTween.ValueTo(gameObject,
				iTween.Hash(
					"from", 0.0f,
					"to", 1.0f,
					"delay", 0.3f,
					"time", 0.5f,
					"onupdate", "UpdateAlpha",
					"onupdatetarget", gameObject,
					"easetype", iTween.EaseType.easeOutSine));
			
			// A collapse leaves the buttons at the toggle's height, so they are restored before
			// MoveFrom animates back to them.
			btnLanguage.transform.position = languagePos;
			btnSound.transform.position = soundPos;
			btnInfo.transform.position = infoPos;
			
			clicked = true;
			
			btnLanguage.SetActiveRecursively(true);
			// Starts at 90% of the toggle's y with a 0.14 s delay (0.2 × 0.7); on landing, SoundIn
			// continues the chain.
			iTween.MoveFrom(btnLanguage,
				iTween.Hash(
					"y",transform.position.y * 0.9,
					"time", 0.25f*speed,
					"delay", 0.2f*speed,
					"oncomplete", "SoundIn",
					"oncompletetarget", gameObject,
					"easetype" , easeIn));
		}
		
		else if(clickIn && !clicked)
		{
			// The fade out starts at once with no delay, so the group dims while the buttons slide
			// in.
			iTween.ValueTo(gameObject,
				iTween.Hash(
					"from", 1.0f,
					"to", 0.0f,
					"time", 0.5f,
					"onupdate", "UpdateAlpha",
					"onupdatetarget", gameObject,
					"easetype", iTween.EaseType.easeOutSine));
			
			clicked = true;
			
			// The collapse reverses the order, starting with the info button sliding to the
			// toggle's y.
			iTween.MoveTo(btnInfo,
				iTween.Hash(
					"y",transform.position.y,
					"time", 0.25f*speed,
					"oncomplete", "InfoOut",
					"oncompletetarget", gameObject,
					"easetype" , easeOut));
			
			iTween.ScaleTo(btnInfoLine,
				iTween.Hash(
					"y",LINE_SMALL_SIZE,
					"time", LINE_RESIZE_SPEED,
					"easetype" , easeInCoin));
		}
	}
	
	/// <summary>
	/// Sets one alpha on every label, sliced sprite and sprite under the language group, and
	/// switches its box colliders on or off at the ends of the fade.
	/// </summary>
	public void UpdateAlpha(float a)
	{
		// hide or show language group buttons
		UILabel[] allLanguageLabelInChildren = languageGroup.gameObject.GetComponentsInChildren<UILabel> ();
		// Without the includeInactive argument, GetComponentsInChildren returns only components on
		// active objects.
		foreach(UILabel label in allLanguageLabelInChildren)
		{
			label.alpha = a;
		}
		
		UISlicedSprite[] allLanguageSlicedSpriteInChildren = languageGroup.gameObject.GetComponentsInChildren<UISlicedSprite> ();
		foreach(UISlicedSprite sprite in allLanguageSlicedSpriteInChildren)
		{
			sprite.alpha = a;
		}
		
		UISprite[] allLanguageSprites = languageGroup.gameObject.GetComponentsInChildren<UISprite> ();
		foreach(UISprite sprite in allLanguageSprites)
		{
			sprite.alpha = a;
		}
		
        // Colliders change only when a is exactly 1 or 0, so frames in between leave them as they
        // were; during a 1 to 0 fade they stay enabled until a reaches 0.
        if(a == 1)
        {
            BoxCollider[] allLanguageCollidersInChildren = languageGroup.GetComponentsInChildren<BoxCollider>();
		    foreach(BoxCollider boxCollider in allLanguageCollidersInChildren)
		    {
			    boxCollider.enabled = true;
		    }
        }
        
        if(a == 0)
        {
            BoxCollider[] allLanguageCollidersInChildren = languageGroup.GetComponentsInChildren<BoxCollider>();
		    foreach(BoxCollider boxCollider in allLanguageCollidersInChildren)
		    {
                boxCollider.enabled = false;
		    }
        }
	}
	
	/// <summary>
	/// Hides the info button once it reaches the toggle, then sends the sound button in and shrinks
	/// its line.
	/// </summary>
	void InfoOut()
	{
		btnInfo.SetActiveRecursively(false);
		
		iTween.MoveTo(btnSound,
			iTween.Hash(
				"y",transform.position.y,
				"time", 0.25f*speed,
				"oncomplete", "SoundOut",
				"oncompletetarget", gameObject,
				"easetype" , easeOut));
		
		iTween.ScaleTo(btnSoundLine,
			iTween.Hash(
				"y",LINE_SMALL_SIZE,
				"time", LINE_RESIZE_SPEED,
				"easetype" , easeInCoin));
	}
	
	/// <summary>
	/// The language button goes to 90% of the toggle's y, the same point it expanded from.
	/// </summary>
	void SoundOut()
	{
		btnSound.SetActiveRecursively(false);
		
		iTween.MoveTo(btnLanguage,
			iTween.Hash(
				"y",transform.position.y * 0.9,
				"time", 0.25f*speed,
				"oncomplete", "OutComplete",
				"oncompletetarget", gameObject,
				"easetype" , easeOut));
	}
	
	/// <summary>
	/// Ends the collapse and clears both flags, so the next click expands again.
	/// </summary>
	void OutComplete()
	{
		btnLanguage.SetActiveRecursively(false);
		clickIn = false;
		clicked = false;
	}
	
	/// <summary>
	/// Second expand step: the sound button slides in from the toggle's y while its line grows to
	/// 66.
	/// </summary>
	void SoundIn()
	{
		btnSound.SetActiveRecursively(true);
		iTween.MoveFrom(btnSound,
			iTween.Hash(
				"y",transform.position.y,
				"time", 0.25f*speed,
				"oncomplete", "InfoIn",
				"oncompletetarget", gameObject,
				"easetype" , easeIn));
		
		iTween.ScaleTo(btnSoundLine,
			iTween.Hash(
				"y",LINE_FULL_SIZE,
				"time", LINE_RESIZE_SPEED,
				"easetype" , easeInCoin));
	}
	
	void InfoIn()
	{
		btnInfo.SetActiveRecursively(true);
		iTween.MoveFrom(btnInfo,
			iTween.Hash(
				"y",transform.position.y,
				"time", 0.25f*speed,
				"oncomplete", "InComplete",
				"oncompletetarget", gameObject,
				"easetype" , easeIn));
		
		iTween.ScaleTo(btnInfoLine,
			iTween.Hash(
				"y",LINE_FULL_SIZE,
				"time", LINE_RESIZE_SPEED,
				"easetype" , easeInCoin));
	}
	
	/// <summary>
	/// Ends the expand: marks the menu open and accepts clicks again.
	/// </summary>
	void InComplete()
	{
		clickIn = true;
		clicked = false;
	}
}
