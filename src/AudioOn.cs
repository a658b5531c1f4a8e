/*
 * On start, mutes all audio if the saved SoundsOff preference is nonzero, otherwise sets full
 * volume.
 */
using UnityEngine;

public class AudioOn : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		bool soundOff = PlayerPrefs.GetInt("SoundsOff", 0) != 0;
		if (soundOff) {
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}
	}
}
