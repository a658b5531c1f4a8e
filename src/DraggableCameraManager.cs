using UnityEngine;

public class DraggableCameraManager : MonoBehaviour {
	
	public static DraggableCameraManager instance;
	
	/// <summary>
	/// The cameras of the draggable lists, such as the shop's.
	/// </summary>
	public UICamera[] cameras;
	
	void Awake () {
		instance = this;
	}
	
	/// <summary>
	/// Input handling and the rendering Camera are switched off together, as BtnReplay does for the
	/// shop list.
	/// </summary>
	public void HideCameras () {
		foreach (UICamera camera in cameras) {
			camera.cachedCamera.enabled = false;
			camera.enabled = false;
		}
	}
}
