/*
 * Quits the application when Escape, the Android back button, is pressed.
 */
using UnityEngine;

public class AndroidEscape : MonoBehaviour {

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			print("QUIT APP");
			Application.Quit();
		}
	}
}
