/*
 * Declares five named ad size options as a plain enum.
 */
using UnityEngine;

public enum AdMobAndroidAd
{ 
	/// <summary>
	/// Values number from zero in listed order, so smartBanner is 4.
	/// </summary>
	phone320x50, tablet300x250, tablet468x60, tablet728x90, smartBanner 
}
