/*
 * On click, calls GetAchievements on the shared GameCenter instance.
 */
using UnityEngine;

public class BtnAchievements : MonoBehaviour {
	
	void OnClick () {
		GameCenter.instance.GetAchievements();
	}
}
