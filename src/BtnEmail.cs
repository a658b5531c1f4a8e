/*
 * On click, opens an email composer with no recipient, a title chosen by business model, and a
 * message followed by a store link for the current platform.
 */
using UnityEngine;

public class BtnEmail : MonoBehaviour {
	
	void OnClick () {
		
		Localization loc = Localization.instance;
		
		// Stays empty if the version matches none of the cases, so the message then ends in a bare
		// newline.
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
		
		// Premium builds use their own title key, while the message key is the same for both.
		if (Constants.businessModel == Constants.BUSINESS_MODEL.PREMIUM) {
			Etcetera.instance.EmailComposer (string.Empty, loc.Get("post_mainmenu_title_premium"), loc.Get("post_mainmenu_message")+"\n"+url);
		} else {
			Etcetera.instance.EmailComposer (string.Empty, loc.Get("post_mainmenu_title"), loc.Get("post_mainmenu_message")+"\n"+url);
		}
	}
}
