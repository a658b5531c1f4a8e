using UnityEngine;

/// <summary>
/// Sits on a chicken's child. death is set while a hit chicken falls and cleared when it is parked,
/// so Spawner launches only live chickens.
/// </summary>
public class ChickenAnimation : MonoBehaviour {
	
	public bool death;
}
