/*
 * Expands and collapses three share buttons as a chained animation. Each iTween step names the
 * next method in its oncomplete, called on this object. Expanding runs facebook, TwitterIn,
 * EmailIn, InComplete while the coin rises. Collapsing runs email, EmailOut, TwitterOut,
 * OutComplete while the coin drops back. clickIn marks the expanded state and clicked a running
 * chain, so clicks made mid-chain do nothing.
 */
using UnityEngine;

public class BtnFriends : MonoBehaviour
{
	const float LINE_FULL_SIZE = 66;
	const float LINE_SMALL_SIZE = 1f;
	const float LINE_RESIZE_SPEED = 0.1f;
	
	/// <summary>
	/// clickIn is true only between InComplete and the next collapse; clicked is set by OnClick and
	/// cleared only by InComplete or OutComplete.
	/// </summary>
	bool clickIn, clicked;
	
	public GameObject btnFacebook;
	public GameObject btnFacebookLine;
	
	public GameObject btnTwitter;
	public GameObject btnTwitterLine;
	
	public GameObject btnEmail;
	public GameObject btnEmailLine;
	
	public GameObject coin;
	public GameObject shareText;

	/// <summary>
	/// Resting positions, captured on the first click; Vector3.zero in facebookPos means they have
	/// not been captured yet.
	/// </summary>
	Vector3 facebookPos = Vector3.zero;
	Vector3 twitterPos = Vector3.zero;
	Vector3 emailPos = Vector3.zero;
	Vector3 coinPos = Vector3.zero;
	
	iTween.EaseType easeIn = iTween.EaseType.spring;
	iTween.EaseType easeOut = iTween.EaseType.easeInOutSine;
	iTween.EaseType easeInCoin = iTween.EaseType.easeInOutSine;
	iTween.EaseType easeOutCoin = iTween.EaseType.easeInSine;
	
	/// <summary>
	/// Scales every tween time and delay, so a 0.25f step lasts 0.175 s and the coin's rise lasts
	/// 0.7 s.
	/// </summary>
	float speed = 0.7f;

	void OnClick()
	{
		// The capture runs once, before any tween has moved the buttons, so the stored values are
		// the layout positions.
		if(facebookPos == Vector3.zero)
		{
			facebookPos = btnFacebook.transform.position;
			emailPos = btnEmail.transform.position;
			twitterPos = btnTwitter.transform.position;
			coinPos = coin.transform.position;
		}
		
		if(!clickIn && !clicked)
		{
			// A collapse leaves each button at the toggle's height, and MoveFrom animates back to
			// the current position, so the resting spots must be restored first.
			btnFacebook.transform.position = facebookPos;
			btnTwitter.transform.position = twitterPos;
			btnEmail.transform.position = emailPos;
			
			clicked = true;
			
			btnFacebook.SetActiveRecursively(true);			
			// The button starts at 90% of the toggle's y and springs back to its resting spot;
			// when it lands, TwitterIn continues the chain.
			iTween.MoveFrom(btnFacebook,
				iTween.Hash(
					"y",transform.position.y * 0.9,
					"time", 0.25f*speed,
					"delay", 0.2f*speed,
					"oncomplete", "TwitterIn",
					"oncompletetarget", gameObject,
					"easetype" , easeIn));
			
			// The coin rises to 0.35 above the email button's resting y while the buttons come
			// out.
			iTween.MoveTo(coin,
				iTween.Hash(
					"y", emailPos.y + 0.35,
					"time", 1*speed,
					"easetype" , easeInCoin));
		}
		
		else if(clickIn && !clicked)
		{
			// The collapse reverses the order, starting with the email button sliding to the
			// toggle's y while its line shrinks.
			clicked = true;
			
			iTween.MoveTo(btnEmail,
				iTween.Hash(
					"y",transform.position.y,
					"time", 0.25f*speed,
					"oncomplete", "EmailOut",
					"oncompletetarget", gameObject,
					"easetype" , easeOut));
			
			// Shrinks the connecting line to a y scale of 1 over 0.1 s, unscaled by speed.
			iTween.ScaleTo(btnEmailLine,
				iTween.Hash(
					"y",LINE_SMALL_SIZE,
					"time", LINE_RESIZE_SPEED,
					"easetype" , easeInCoin));
			
			iTween.MoveTo(coin,
				iTween.Hash(
					"y", coinPos.y,
					"time", 0.75f*speed,
					"easetype" , easeOutCoin));
		}
	}
	
	/// <summary>
	/// Hides the email button once it reaches the toggle, then sends the twitter button in and
	/// shrinks its line.
	/// </summary>
	void EmailOut()
	{
		btnEmail.SetActiveRecursively(false);
		
		iTween.MoveTo(btnTwitter,
			iTween.Hash(
				"y",transform.position.y,
				"time", 0.25f*speed,
				"oncomplete", "TwitterOut",
				"oncompletetarget", gameObject,
				"easetype" , easeOut));
		
		iTween.ScaleTo(btnTwitterLine,
			iTween.Hash(
				"y",LINE_SMALL_SIZE,
				"time", LINE_RESIZE_SPEED,
				"easetype" , easeInCoin));
	}
	
	void TwitterOut()
	{
		btnTwitter.SetActiveRecursively(false);
		
		iTween.MoveTo(btnFacebook,
			iTween.Hash(
				"y",transform.position.y * 0.9,
				"time", 0.25f*speed,
				"oncomplete", "OutComplete",
				"oncompletetarget", gameObject,
				"easetype" , easeOut));
	}
	
	/// <summary>
	/// Ends the collapse: hides the last button and the share text, and clears both flags so the
	/// next click expands again.
	/// </summary>
	void OutComplete()
	{
		btnFacebook.SetActiveRecursively(false);
		shareText.active = false;
		clickIn = false;
		clicked = false;
	}
	
	/// <summary>
	/// Second expand step: the twitter button slides in from the toggle's y while its line grows to
	/// the full 66.
	/// </summary>
	void TwitterIn()
	{
		btnTwitter.SetActiveRecursively(true);
		iTween.MoveFrom(btnTwitter,
			iTween.Hash(
				"y",transform.position.y,
				"time", 0.25f*speed,
				"oncomplete", "EmailIn",
				"oncompletetarget", gameObject,
				"easetype" , easeIn));
		
		iTween.ScaleTo(btnTwitterLine,
			iTween.Hash(
				"y",LINE_FULL_SIZE,
				"time", LINE_RESIZE_SPEED,
				"easetype" , easeInCoin));
	}
	
	void EmailIn()
	{
		btnEmail.SetActiveRecursively(true);
		iTween.MoveFrom(btnEmail,
			iTween.Hash(
				"y",transform.position.y,
				"time", 0.25f*speed,
				"oncomplete", "InComplete",
				"oncompletetarget", gameObject,
				"easetype" , easeIn));
		
		iTween.ScaleTo(btnEmailLine,
			iTween.Hash(
				"y",LINE_FULL_SIZE,
				"time", LINE_RESIZE_SPEED,
				"easetype" , easeInCoin));
	}
	
	/// <summary>
	/// Ends the expand: shows the share text, marks the menu open and accepts clicks again.
	/// </summary>
	void InComplete()
	{
		shareText.active = true;
		clickIn = true;
		clicked = false;
	}
}
