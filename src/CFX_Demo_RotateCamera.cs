/*
 * Orbits the object around rotationCenter about the world up axis at speed degrees per second.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour {
	public float speed = 30;
	public Transform rotationCenter;
	void Update ()
	{	
		if (rotating) {
		transform.RotateAround (rotationCenter.position, Vector3.up, speed * Time.deltaTime);
		}
	}
	/// <summary>
	/// Static, so this one flag pauses every instance.
	/// </summary>
	static public bool rotating = true;
}
