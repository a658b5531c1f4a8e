using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour {
	public float speed = 30;
	public Transform rotationCenter;
	/// <summary>
	/// Static, so one flag pauses or resumes every instance at once.
	/// </summary>
	void Update ()
	{	
		if (rotating) {
		transform.RotateAround (rotationCenter.position, Vector3.up, speed * Time.deltaTime);
		}
	}
	static public bool rotating = true;
}
