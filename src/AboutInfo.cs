/*
 * Fills the label's own text, used as a format string, with a version string and a list of names.
 */
using UnityEngine;

public class AboutInfo : MonoBehaviour {
	
	public UILabel label;
	
	void UpdateInfo () {
	
		label.text = string.Format( label.text, "1.01 (450)",
			"Alex Sample\n"+
			"Bruno Example\n"+
			"Carla Placeholder\n" +
			"Dario Testname\n" +
			"Elena Mockwell\n" +
			"Felix Demoson\n"
		);
	}
}
