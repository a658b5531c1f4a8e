/*
 * Destroys the object once its particle system, child systems included, is no longer alive,
 * checking only after 60 fixed steps.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	void FixedUpdate()
	{
		countCheck ++;
		if (countCheck > 60 && !particleSystem.IsAlive(true))
			Destroy(gameObject);
	}

	int countCheck = 0;
}
