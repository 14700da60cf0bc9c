// Stand-in for the AdMob Android plug-in, written for this project: no network; every call is logged
// to the engine's log. An interstitial is ready once requested and until displayed.
using UnityEngine;

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
	static bool interstitialReady;

	public static void init (string publisherId) { Debug.Log("AdMobAndroid.init(" + publisherId + ")"); }

	public static void requestInterstital (string interstitialId)
	{
		interstitialReady = true;
		Debug.Log("AdMobAndroid.requestInterstital(" + interstitialId + ")");
	}

	public static bool isInterstitalReady () { return interstitialReady; }

	public static void displayInterstital ()
	{
		interstitialReady = false;
		Debug.Log("AdMobAndroid.displayInterstital()");
	}

	public static void createBanner (AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Debug.Log("AdMobAndroid.createBanner(" + type + ", " + placement + ")");
	}

	public static void hideBanner (bool hide) { Debug.Log("AdMobAndroid.hideBanner(" + hide + ")"); }
	public static void refreshAd () { Debug.Log("AdMobAndroid.refreshAd()"); }
}
