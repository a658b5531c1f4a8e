/*
 * Home button. Only the first click acts, guarded by main.menuClicked. It restores normal time,
 * dismisses the banner, starts loading MainMenu and hides the draggable cameras. In Kids mode it
 * also saves a better score and adds the match's coins to the stored total.
 */
using UnityEngine;

public class BtnHome : MonoBehaviour
{
	public Transform parent;
	public Loading loading;
	Main main;
	public UICamera shopListCamera;
	
	void Start()
	{
		main = Camera.main.GetComponent<Main>();		
	}

	void OnClick()
	{
		if (main.menuClicked) {
			return;
		}
		
		main.menuClicked = true;
		
		Time.timeScale = 1;
		
		main.DismissBanner();
		
		StartCoroutine(loading.LoadIn("MainMenu"));
		
		if(DraggableCameraManager.instance != null)
			DraggableCameraManager.instance.HideCameras();
	
		if(GameSettings.mode == GameSettings.GameMode.Kids)
		{
			if((int)main.Score > PlayerPrefs.GetInt("KidsScore"))
				PlayerPrefs.SetInt("KidsScore", (int)main.Score);
			
			PlayerPrefs.SetInt("TotalCoins", main.totalCoin + PlayerPrefs.GetInt("TotalCoins"));
		}
	}
}
