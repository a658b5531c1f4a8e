/*
 * Exists only in debug mode; each click adds 10000 to the stored coin total.
 */
using UnityEngine;

public class BtnMoreCoins : MonoBehaviour 
{
	void Awake() 
	{
		if (!Constants.debugMode) {
			Destroy(gameObject);
		}
	}

	void OnClick()
	{
		PlayerPrefs.SetInt("TotalCoins", 10000 + PlayerPrefs.GetInt("TotalCoins"));
	}
}
