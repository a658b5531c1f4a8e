/*
 * Destroys its own GameObject immediately in Start; no condition is checked.
 */
using UnityEngine;

public class NotInAndroid : MonoBehaviour 
{
	void Start () 
	{
		DestroyImmediate(gameObject);
	}
}
