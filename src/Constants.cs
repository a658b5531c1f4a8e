using UnityEngine;

/// <summary>
/// The build's edition: the store it ships to, how it earns and whether it is a debug build. These
/// are the release build's values.
/// </summary>
public class Constants {
	
	public enum VERSION {
		IOS,
		ANDROID,
		FACEBOOK,
		AMAZON
	}
	
	public enum BUSINESS_MODEL {
		PREMIUM,
		AD_REMOVAL
	}
	
	public static VERSION version = VERSION.ANDROID;
	public static BUSINESS_MODEL businessModel = BUSINESS_MODEL.AD_REMOVAL;
	public static bool debugMode = false;
}
