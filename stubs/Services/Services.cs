// Stand-ins for the device and online services the game calls (not to be had here): Game Center
// sign-in, TapJoy offers and banner, PlayHaven, ChartBoost ads, in-app purchases, the e-mail composer
// and Facebook posting. Each prints what it was asked, one line a call, and does nothing else: no one
// signs in, no ad shows, and billing answers unpaid (nothing is ever restored).
using UnityEngine;

public class GameCenter {
	public static readonly GameCenter instance = new GameCenter();
	public void AuthenticateUser() { Debug.Log("GameCenter.AuthenticateUser"); }
	public void GetAchievements() { Debug.Log("GameCenter.GetAchievements"); }
	public void GetLeaderBoards() { Debug.Log("GameCenter.GetLeaderBoards"); }
}

public class TapJoy {
	public static readonly TapJoy instance = new TapJoy();
	public void StartMe() { Debug.Log("TapJoy.StartMe"); }
	public void GetTapPoints() { Debug.Log("TapJoy.GetTapPoints"); }
	public void ShowOfferWall() { Debug.Log("TapJoy.ShowOfferWall"); }
	public void DismissBanner() { Debug.Log("TapJoy.DismissBanner"); }
}

public class PlayHavenPlugin {
	public static readonly PlayHavenPlugin instance = new PlayHavenPlugin();
	public void Request(string placement, string tag) { Debug.Log("PlayHaven.Request " + placement + " " + tag); }
}

public class ChartBoost {
	public static readonly ChartBoost instance = new ChartBoost();
	public void ShowInterstitial(string location) { Debug.Log("ChartBoost.ShowInterstitial " + location); }
}

public class IAP {
	public static readonly IAP instance = new IAP();
	public void RestoreAllTransactions() { Debug.Log("IAP.RestoreAllTransactions: nothing restored"); }
}

public class Etcetera {
	public static readonly Etcetera instance = new Etcetera();
	public void EmailComposer(string to, string subject, string body) { Debug.Log("Etcetera.EmailComposer to=" + to + " subject=" + subject + " body=" + body.Replace("\n", "\\n")); }
}

public class FacebookPlugin {
	public static readonly FacebookPlugin instance = new FacebookPlugin();
	public void FacebookLoginPost(string url, string title, string message) { Debug.Log("FacebookPlugin.FacebookLoginPost url=" + url + " title=" + title + " message=" + message); }
}
