using UnityEngine;

/// <summary>
/// Sits on the UI root and gives every label under it the font that has the letters of the chosen
/// language.
/// </summary>
public class SwitchFont : MonoBehaviour {
	
	public static SwitchFont instance;
	
	public UIFont latinFont;
	public UIFont unicodeFont;
	
	void Awake () {
		instance = this;
	}
	
	void Start () {
		UpdateFonts();
	}
	
	public void UpdateFonts () {
		// Languages 0 to 6 are written in Latin letters; Russian, Chinese, Korean and Japanese (7 to
		// 10) need the other font.
		UIFont font = PlayerPrefs.GetInt("idxLanguage") <= 6 ? latinFont : unicodeFont;
		foreach (UILabel label in GetComponentsInChildren<UILabel>(true)) {
			label.font = font;
		}
	}
}
