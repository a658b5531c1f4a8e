/*
 * Shows the rate label briefly to returning players and, on click, opens the store page chosen by
 * Constants.version.
 */
using UnityEngine;
using System.Collections;

public class BtnRate : MonoBehaviour
{
	public UILabel rate;
	
	void Start()
	{
		// With no matches played the label is hidden at once; otherwise it stays for seven
		// seconds.
		if(PlayerPrefs.GetInt("MatchesPlayed", 0) == 0)
			rate.enabled = false;
		else
			StartCoroutine (FinishLabel());
	}
	
	IEnumerator FinishLabel()
	{
		yield return new WaitForSeconds(7.0f);
		
		rate.enabled = false;
	}
    void OnClick()
    {
        // A Constants.version outside the three checked values makes the click do nothing.
        if (Constants.version == Constants.VERSION.ANDROID)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.seldelia.zombiechickens");
        }
        else if (Constants.version == Constants.VERSION.IOS)
        {
            Application.OpenURL("https://itunes.apple.com/us/app/zombie-chickens/id567902475?ls=1&mt=8");
        }
        else if (Constants.version == Constants.VERSION.AMAZON)
        {
            Application.OpenURL("http://www.amazon.com/");
        }
    }
}
