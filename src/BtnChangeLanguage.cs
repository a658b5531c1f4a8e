/*
 * Cycles the game language through eleven entries and shows the matching flag sprite, keeping the
 * index in PlayerPrefs under idxLanguage. Start restores the saved index. Each click steps the
 * index forward, or backward when back is set, wrapping at both ends, then refreshes fonts, the
 * flag and the current language.
 */
using UnityEngine;

public class BtnChangeLanguage : MonoBehaviour {
	
	public UISprite flag;
	public bool back;
	
	private Localization localization;
	/// <summary>
	/// The same saved index selects both a flag here and an entry in localization.languages, so the
	/// two orders must match.
	/// </summary>
	private string[] flags = new string[11];
	
	private int index;
	
	private Main main;
	
	void Start () {
		
		localization = Localization.instance;
		
		flags[0] = "icon_flag_emglish";
		flags[1] = "icon_flag_brasil";
		flags[2] = "icon_flag_espanha";
		flags[3] = "icon_flag_alemanha";
		flags[4] = "icon_flag_france";
		flags[5] = "icon_flag_italia";
		flags[6] = "icon_flag_turca";
		flags[7] = "icon_flag_russia";
		flags[8] = "icon_flag_china";
		flags[9] = "icon_flag_korea";
		flags[10] = "icon_flag_japan";
		
		// Gives 0 when no language was ever saved.
		int value = PlayerPrefs.GetInt("idxLanguage");
		flag.spriteName = flags[value];
		localization.currentLanguage = localization.languages[value].name;
	}

	void OnClick () {
		
		if (!back) {
			PlayerPrefs.SetInt("idxLanguage", PlayerPrefs.GetInt("idxLanguage") + 1);
			// Example: from index 10, stepping forward gives 11, which exceeds 10 and wraps to 0.
			if (PlayerPrefs.GetInt("idxLanguage") > flags.Length - 1) {
				PlayerPrefs.SetInt("idxLanguage", 0);
			}
		} else {
			PlayerPrefs.SetInt("idxLanguage", PlayerPrefs.GetInt("idxLanguage") - 1);
			// Example: from index 0, stepping back gives -1, which wraps to 10.
			if (PlayerPrefs.GetInt("idxLanguage") < 0) {
				PlayerPrefs.SetInt("idxLanguage", flags.Length - 1);
			}
		}
		
		SwitchFont.instance.UpdateFonts();
		
		int value = PlayerPrefs.GetInt("idxLanguage");
		flag.spriteName = flags[value];
		localization.currentLanguage = localization.languages[value].name;
	}
}
