// Stand-in for NGUI's UICamera and UIDraggableCamera: a tap reaches a widget as NGUI delivers it, and
// a draggable list camera scrolls and is held inside its list's bounds.
using UnityEngine;

public class UICamera : MonoBehaviour {
	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	/// <summary>
	/// Sends OnClick to the tapped object if it is active, its collider is on and the UICamera above
	/// it is on; false when the tap is not delivered.
	/// </summary>
	public static bool Click(GameObject target) {
		UICamera camera = null;
		for (Transform t = target.transform; t != null && camera == null; t = t.parent) camera = t.GetComponent<UICamera>();
		Collider collider = target.GetComponent<Collider>();
		if (!target.active || collider == null || !collider.enabled || camera == null || !camera.enabled) return false;
		target.Send("OnClick", null);
		return true;
	}
}

public class UIDraggableCamera : MonoBehaviour {
	/// <summary>The list; its children are the sections, laid out downwards.</summary>
	public Transform rootForBounds;

	public void Scroll(float delta) {
		transform.position = transform.position - new Vector3(0, delta, 0);
	}

	public void ConstrainToBounds(bool immediate) {
		float top = float.MinValue, bottom = float.MaxValue;
		foreach (Transform section in rootForBounds.children) {
			top = System.Math.Max(top, section.position.y);
			bottom = System.Math.Min(bottom, section.position.y);
		}
		Vector3 p = transform.position;
		transform.position = new Vector3(p.x, System.Math.Min(top, System.Math.Max(bottom, p.y)), p.z);
	}
}
