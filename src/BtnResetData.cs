/*
 * A debug-only button: outside Constants.debugMode it destroys itself in Awake. A click zeroes the
 * coin total, every item key listed and four best-score keys in PlayerPrefs.
 */
using UnityEngine;

public class BtnResetData : MonoBehaviour 
{
	void Awake() 
	{
		// Awake runs before any click can arrive, so in other builds the button never responds.
		if (!Constants.debugMode) {
			Destroy(gameObject);
		}
	}

	void OnClick()
	{
		// Reset Player Data
		PlayerPrefs.SetInt("TotalCoins", 0);
        PlayerPrefs.SetInt("bulletTime", 0);
        PlayerPrefs.SetInt("chickenRain", 0);
        PlayerPrefs.SetInt("extraLife", 0);
        PlayerPrefs.SetInt("revive", 0);
        PlayerPrefs.SetInt("shield", 0);
        PlayerPrefs.SetInt("star", 0);
        PlayerPrefs.SetInt("x2", 0);
        PlayerPrefs.SetInt("lifeDoubler", 0);
        PlayerPrefs.SetInt("coinsDoubler", 0);
		
		// Reset Best Scores
		PlayerPrefs.SetInt("BestScore",  0);
		PlayerPrefs.SetInt("GraveyardScore",  0);
		PlayerPrefs.SetInt("KidsScore",  0);
		PlayerPrefs.SetInt("TimedScore",  0);

	}
}
