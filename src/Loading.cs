using UnityEngine;
using System.Collections;

/// <summary>
/// The loading screen: label, chicken and black background.
/// </summary>
public class Loading : MonoBehaviour {
	
	public UILabel loadingLabel;
	public UISlicedSprite chicken;
	public Transform loadingBackground;
	
	public IEnumerator LoadIn (string level) {
		Show(true);
		// One frame passes so the loading screen shows before the level loads.
		yield return null;
		Application.LoadLevel(level);
	}
	
	/// <summary>
	/// BtnReplay runs this on itself, and the post-match panel it sits in is switched off when the
	/// match restarts after its one second fade, so the screen is hidden again before that.
	/// </summary>
	public IEnumerator Restart () {
		Show(true);
		yield return new WaitForSeconds(0.5f);
		Show(false);
	}
	
	void Show (bool show) {
		float alpha = show ? 1 : 0;
		loadingLabel.enabled = show;
		loadingLabel.alpha = alpha;
		chicken.enabled = show;
		chicken.alpha = alpha;
		loadingBackground.renderer.material.color = new Color(0, 0, 0, alpha);
	}
}
