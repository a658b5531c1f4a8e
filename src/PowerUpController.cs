/*
 * Static fields shared through the class: a gameplay flag, a round count and four per-level
 * totals.
 */
using UnityEngine;

public class PowerUpController : MonoBehaviour 
{
	public static bool fromGameplay;
	
	public static int roundPass = 10;
	public static int totalLevel0 = 3;
	public static int totalLevel1 = 2;
	public static int totalLevel2 = 2;
	public static int totalLevel3 = 1;
}
