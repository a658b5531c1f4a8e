/*
 * Sends a GameCenterOK or FacebookOK message to the main camera on click, depending on the
 * button's connect type. PrepareButton activates the object, stores the type and sets the sprite
 * on the Icon child.
 */
using UnityEngine;

public class BtnConnect : MonoBehaviour {
	
	public enum ConnectType {
		GameCenter,
		Facebook
	}
	
	public bool isDualButton;
	public ConnectType type;
	
	void PrepareButton (ConnectType type) {
		gameObject.SetActiveRecursively(true);
		this.type = type;
		
		switch (type) {
		case ConnectType.GameCenter:
			transform.FindChild("Icon").GetComponent<UISlicedSprite>().spriteName = "icon_button_gamecenter";
			break;
		case ConnectType.Facebook:
			transform.FindChild("Icon").GetComponent<UISlicedSprite>().spriteName = "icon_button_facebook";
			break;
		}
	}
	
	void OnClick () {
		switch (type) {
		case ConnectType.GameCenter:
			Camera.main.SendMessage("GameCenterOK");
			break;
		case ConnectType.Facebook:
			Camera.main.SendMessage("FacebookOK");
			break;
		}
		
		// A dual button hides itself after use and also deactivates any active object named Grid.
		if (isDualButton) {
			gameObject.SetActiveRecursively(false);
			if (GameObject.Find("Grid") != null && GameObject.Find("Grid").active == true)
				GameObject.Find("Grid").SetActiveRecursively(false);
		}
	}
}
