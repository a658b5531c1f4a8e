/*
 * Destroys the object on the first frame it has no children left.
 */
using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour
{
	void Update()
	{
		if (transform.GetChildCount() == 0)
			Destroy(gameObject);
	}
}
