/*
 * Keeps one component alive across scene loads and connects it to the static ad events of
 * MmediaAdAgent, covering plain, interstitial and prestitial callbacks plus shown and hidden
 * notices. Awake runs first and calls MmediaAd.Instance(). OnEnable then subscribes every handler,
 * and OnDisable removes the same seventeen. Each handler logs its name, plus the error text where
 * one is passed, while _debug is true. The interstitial receive handler also raises the static
 * receivedInt flag.
 */
using UnityEngine;

public class MmediaAdListener : MonoBehaviour {
	/// <summary>
	/// Gates every log line in the handlers below; it starts true and nothing in this class changes
	/// it.
	/// </summary>
	bool _debug = true;
	/// <summary>
	/// Static, so it is shared by every instance and survives scene changes; this class only sets
	/// it from false to true, when an interstitial arrives, and nothing here clears it.
	/// </summary>
	public static bool receivedInt = false;
	void Awake () {
		// Keeps this object when a new scene loads, so the event subscriptions made in OnEnable
		// persist across levels.
		DontDestroyOnLoad(this);
		MmediaAd.Instance();
	}
	void OnEnable () { 
		// The events are static, so they hold a reference to this component until the matching
		// removal in OnDisable runs; each += here needs its -= there.
		MmediaAdAgent.OnReceiveAd += OnReceiveAd;
		MmediaAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
		MmediaAdAgent.OnPresentScreen += OnPresentScreen;
		MmediaAdAgent.OnDismissScreen += OnDismissScreen;
		MmediaAdAgent.OnLeaveApplication += OnLeaveApplication;
		MmediaAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
		MmediaAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
		MmediaAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
		MmediaAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
		MmediaAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
		MmediaAdAgent.OnReceiveAdPrestitial += OnReceiveAdPrestitial;
		MmediaAdAgent.OnFailedToReceiveAdPrestitial += OnFailedToReceiveAdPrestitial;
		MmediaAdAgent.OnPresentScreenPrestitial += OnPresentScreenPrestitial;
		MmediaAdAgent.OnDismissScreenPrestitial += OnDismissScreenPrestitial;
		MmediaAdAgent.OnLeaveApplicationPrestitial += OnLeaveApplicationPrestitial;
		MmediaAdAgent.OnAdShown += OnAdShown;
		MmediaAdAgent.OnAdHidden += OnAdHidden;
	}
	void OnDisable () {
		// Removes exactly the set added in OnEnable, so a disabled or destroyed listener stops
		// receiving callbacks.
		MmediaAdAgent.OnReceiveAd -= OnReceiveAd;
		MmediaAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
		MmediaAdAgent.OnPresentScreen -= OnPresentScreen;
		MmediaAdAgent.OnDismissScreen -= OnDismissScreen;
		MmediaAdAgent.OnLeaveApplication -= OnLeaveApplication;
		MmediaAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
		MmediaAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
		MmediaAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
		MmediaAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
		MmediaAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
		MmediaAdAgent.OnReceiveAdPrestitial -= OnReceiveAdPrestitial;
		MmediaAdAgent.OnFailedToReceiveAdPrestitial -= OnFailedToReceiveAdPrestitial;
		MmediaAdAgent.OnPresentScreenPrestitial -= OnPresentScreenPrestitial;
		MmediaAdAgent.OnDismissScreenPrestitial -= OnDismissScreenPrestitial;
		MmediaAdAgent.OnLeaveApplicationPrestitial -= OnLeaveApplicationPrestitial;
		MmediaAdAgent.OnAdShown -= OnAdShown;
		MmediaAdAgent.OnAdHidden -= OnAdHidden;
	}
	void OnReceiveAd () { 
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnReceiveAd() Fired."); 
		}
	}
	/// <summary>
	/// The error string from the agent is appended to the log line unchanged.
	/// </summary>
	void OnFailedToReceiveAd (string err) {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + err); 
		}
	}
	void OnPresentScreen () {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnPresentScreen() Fired."); 
		}
	}
	void OnDismissScreen () {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnDismissScreen() Fired."); 
		}
	}
	void OnLeaveApplication () {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnLeaveApplication() Fired."); 
		}
	}
	void OnReceiveAdInterstitial () {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnReceiveAdInterstitial() Fired."); 
		}
		// Set outside the _debug check, so the flag is raised even when logging is off.
		receivedInt = true;
	}
	void OnFailedToReceiveAdInterstitial (string err) {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err); 
		}
	} 
	void OnPresentScreenInterstitial () {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnPresentScreenInterstitial() Fired."); 
		}
	}
	void OnDismissScreenInterstitial () {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnDismissScreenInterstitial() Fired."); 
		}
	}
	void OnLeaveApplicationInterstitial () {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired."); 
		}
	}
	void OnReceiveAdPrestitial () {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnReceiveAdPrestitial() Fired."); 
		}
	}
	void OnFailedToReceiveAdPrestitial (string err) {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnFailedToReceiveAdPrestitial() Fired. Error: " + err); 
		}
	}
	void OnPresentScreenPrestitial () {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnPresentScreenPrestitial() Fired."); 
		}
	}
	void OnDismissScreenPrestitial () {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnDismissScreenPrestitial() Fired."); 
		}
	}
	void OnLeaveApplicationPrestitial () {
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnLeaveApplicationPrestitial() Fired."); 
		}
	}
	void OnAdShown () { 
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnAdShown() Fired."); 
		}
	}
	void OnAdHidden () { 
		if (_debug) { 
			Debug.Log(GetType().ToString() + " - OnAdHidden() Fired."); 
		}
	}
}
