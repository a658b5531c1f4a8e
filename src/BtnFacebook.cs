/*
 * Posts to Facebook on click, with a store link for the current platform. The Home type uses the
 * main-menu title, with a separate key for premium builds. PostMatch formats the saved best score
 * into the post-match message.
 */
using UnityEngine;

public class BtnFacebook : MonoBehaviour {
	
	public enum FaceType {
		Home = 0,
		PostMatch = 1
	}
	
	public FaceType myType;
	
	void OnClick () {
		Localization loc = Localization.instance;
		
		// Left empty when the version matches no case.
		string url = string.Empty;
		switch (Constants.version) {
		case Constants.VERSION.IOS:
			url = "https://ios.store.example/app/zombie-chickens";
			break;
		case Constants.VERSION.ANDROID:
			url = "https://android.store.example/app/zombie-chickens";
			break;
		case Constants.VERSION.FACEBOOK:
			url = "https://social.example/zombiechickens";
			break;
		case Constants.VERSION.AMAZON:
			url = "http://www.amazon.com/";
			break;
		}
		
		if (myType == FaceType.Home) {
			if (Constants.businessModel == Constants.BUSINESS_MODEL.PREMIUM) {
				FacebookPlugin.instance.FacebookLoginPost(url, loc.Get("post_mainmenu_title_premium"), loc.Get("post_mainmenu_message"));
			} else {
				FacebookPlugin.instance.FacebookLoginPost(url, loc.Get("post_mainmenu_title"), loc.Get("post_mainmenu_message"));
			}
		} else {
			// The best score fills the {0} placeholder of the localized message and is 0 if none
			// was saved.
			string msg = string.Format(loc.Get("post_postmatch_message"), PlayerPrefs.GetInt("BestScore"));
			FacebookPlugin.instance.FacebookLoginPost(url, loc.Get("post_postmatch_title"), msg);
		}
	}
}
