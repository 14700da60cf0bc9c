// Stand-in for the Millennial Media ad plug-in, written for this project: no network; every call is
// logged to the engine's log and raises the agent's events as a served ad would.
using System;
using UnityEngine;

public class MmediaAd
{
	public enum BannerAdType { BlueStyle }

	public enum AdLayout { Bottom }

	static MmediaAd instance;
	bool interstitialLoaded;

	public static MmediaAd Instance () { return instance ?? (instance = new MmediaAd()); }

	public void LoadInterstitialAd (bool autoShow)
	{
		Debug.Log("MmediaAd.LoadInterstitialAd(" + autoShow + ")");
		interstitialLoaded = true;
		MmediaAdAgent.Raise(MmediaAdAgent.OnReceiveAdInterstitial);
	}

	public void ShowInterstitialAd ()
	{
		Debug.Log("MmediaAd.ShowInterstitialAd()");
		if (!interstitialLoaded) return;
		interstitialLoaded = false;
		MmediaAdAgent.Raise(MmediaAdAgent.OnPresentScreenInterstitial);
		MmediaAdAgent.Raise(MmediaAdAgent.OnDismissScreenInterstitial);
	}

	public void LoadBannerAd (BannerAdType type, AdLayout layout)
	{
		Debug.Log("MmediaAd.LoadBannerAd(" + type + ", " + layout + ")");
		MmediaAdAgent.Raise(MmediaAdAgent.OnReceiveAd);
	}

	public void DestroyBannerAd () { Debug.Log("MmediaAd.DestroyBannerAd()"); }
}

/// <summary>The plug-in's events, which MmediaAdListener subscribes to.</summary>
public static class MmediaAdAgent
{
	public static Action OnReceiveAd, OnPresentScreen, OnDismissScreen, OnLeaveApplication;
	public static Action OnReceiveAdInterstitial, OnPresentScreenInterstitial, OnDismissScreenInterstitial, OnLeaveApplicationInterstitial;
	public static Action OnReceiveAdPrestitial, OnPresentScreenPrestitial, OnDismissScreenPrestitial, OnLeaveApplicationPrestitial;
	public static Action OnAdShown, OnAdHidden;
	public static Action<string> OnFailedToReceiveAd, OnFailedToReceiveAdInterstitial, OnFailedToReceiveAdPrestitial;

	internal static void Raise (Action handlers)
	{
		if (handlers != null) handlers();
	}
}
