using UnityEngine;

/// <summary>
/// Sits on txtPowerUp; PowerUp.PowerUpEffect tweens AlphaMult to fade the power-up's name in and out.
/// </summary>
public class TxtPowerUp : MonoBehaviour {
	
	UILabel label;
	float baseAlpha;
	
	void Awake () {
		label = GetComponentInChildren<UILabel>();
		baseAlpha = label.alpha;
	}
	
	void AlphaMult (float a) {
		label.alpha = baseAlpha * a;
	}
}
