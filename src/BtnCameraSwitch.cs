/*
 * On click, turns a UI camera's event handling and its underlying camera on or off, or toggles
 * them, according to the switch type.
 */
using UnityEngine;

public class BtnCameraSwitch : MonoBehaviour {
	
	public enum SwitchType {
		On, 
		Off,
		Alternate
	}
	
	public UICamera camera;
	public SwitchType switchType;
	
	void OnClick () {
		
		switch (switchType) {
		case SwitchType.On:
			camera.enabled = true;
			camera.cachedCamera.enabled = true;
			break;
		case SwitchType.Off:
			camera.enabled = false;
			camera.cachedCamera.enabled = false;
			break;
		case SwitchType.Alternate:
			camera.enabled = !camera.enabled;
			// Copies the flipped flag so both components end up in the same state even if they
			// differed before.
			camera.cachedCamera.enabled = camera.enabled;
			break;
		}
	}
}
