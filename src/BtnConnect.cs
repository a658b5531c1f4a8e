using UnityEngine;

public class BtnConnect : MonoBehaviour {
	
	public enum _type {
		GameCenter,
		Facebook
	}
	
	public bool isDualButton;
	public _type type;
	
	/// <summary>
	/// Activates the button and sets its type and Icon sprite; it needs a child named Icon.
	/// </summary>
	void PrepareButton (_type type) {
		gameObject.SetActiveRecursively(true);
		this.type = type;
		
		switch (type) {
		case _type.GameCenter:
			transform.FindChild("Icon").GetComponent<UISlicedSprite>().spriteName = "icon_button_gamecenter";
			break;
		case _type.Facebook:
			transform.FindChild("Icon").GetComponent<UISlicedSprite>().spriteName = "icon_button_facebook";
			break;
		}
	}
	
	void OnClick () {
		switch (type) {
		case _type.GameCenter:
			Camera.main.SendMessage("GameCenterOK");
			break;
		case _type.Facebook:
			Camera.main.SendMessage("FacebookOK");
			break;
		}
		
		// A dual button hides itself after one use, and also hides Grid if it is active.
		if (isDualButton) {
			gameObject.SetActiveRecursively(false);
			if (GameObject.Find("Grid") != null && GameObject.Find("Grid").active == true)
				GameObject.Find("Grid").SetActiveRecursively(false);
		}
	}
}
