/*
 * Shows the mission-failed screen with quit and replay buttons. Start scales the button font,
 * picks the click and hover sounds by clip name and builds both buttons on the 1280x760 design
 * canvas. OnGUI draws the title and polls the buttons. Either click shows an interstitial ad, then
 * loads the main menu or the level named by Globals.FAILED_MISSION.
 */
using UnityEngine;
using System.Collections;

public class LoseGUI : MonoBehaviour {
	
	// Unity's ScriptableObject containing common GUI elements
    public GUISkin skin;
    
    // Private members
    protected float distance;
    protected AudioSource clickSound;
	protected AudioSource hoverSound;
	protected Button quit;
    protected Button replay;
    protected bool requestInt;
    protected bool intReady;
    protected Vector2 quitPosition = new Vector2(0, 250);
    protected Vector2 replayPosition = new Vector2(0, 250);
    protected Vector2 size = new Vector2(370, 50);

    private void Start() {
    	requestInt = false;
    	intReady = false;
		quitPosition.x = 220;
		quitPosition.y = 550;
		replayPosition.x  = 670;
		replayPosition.y  = 550;
		// The base size is written before the width factor is applied, so a repeat visit to this
		// screen does not compound it.
		skin.button.fontSize = 25;
		Rect scaleRect = resizeGUI(new Rect(1, 1, 1, 1));
		float fontButtonSize = skin.button.fontSize;
		fontButtonSize *= scaleRect.width;
		skin.button.fontSize = (int)fontButtonSize;
		
		AudioSource[] audios = GetComponents<AudioSource>();
        for (int i = 0; i < audios.Length; i++) {
			AudioSource audio = audios[i];
			if (audio.clip.name == "ButtonClick") {
				clickSound = audio;
			}
			if (audio.clip.name == "ButtonOver") {
				hoverSound = audio;
			}
    	}

        quit = new Button(resizeGUI(new Rect(quitPosition.x, quitPosition.y, size.x, size.y)), "QUIT", skin.button, clickSound, hoverSound);
        replay = new Button(resizeGUI(new Rect(replayPosition.x, replayPosition.y, size.x, size.y)), "REPLAY MISSION", skin.button, clickSound, hoverSound);
    }

    private void Update() {
		
    }
    
    Rect resizeGUI(Rect _rect) {
		float sx = _rect.width / 1280;
		float rw = sx * DisplayMetricsAndroid.WidthPixels;
		float sy = _rect.height / 760;
		float rh = (sy * DisplayMetricsAndroid.HeightPixels);
		float rx = (_rect.x / 1280) * DisplayMetricsAndroid.WidthPixels;
		float ry = (_rect.y / 760) * DisplayMetricsAndroid.HeightPixels;
		// Now you've got your resize, so adjust the position to match.
		return new Rect(rx, ry, rw, rh);
	}

    private void OnGUI() {
		// The title rect is in raw pixels across the full screen width and is not passed through
		// resizeGUI.
		GUI.Label(new Rect(0, 0, Screen.width, 160), "MISSION FAILED", skin.customStyles[1]);

    	quit.Over();
    	if (quit.Click()) {
    		displayFullScAd(Random.Range(0, 10));
			Application.LoadLevel("MainMenu");
		}
		
		replay.Over();
		if (replay.Click()) {
			displayFullScAd(Random.Range(0, 10));
			Application.LoadLevel(Globals.FAILED_MISSION);
		}
    }
    
    /// <summary>
    /// Random.Range with int bounds excludes the upper one, so ind runs 0 to 9. Values 0 and 1, a
    /// 2-in-10 chance, go straight to MmediaAd. The rest use the AdMobAndroid interstitial when it
    /// is ready and fall back to MmediaAd otherwise. Both are then asked to load a fresh
    /// interstitial.
    /// </summary>
    private void displayFullScAd(int ind) {
		if (ind < 2) {
			MmediaAd.Instance().ShowInterstitialAd();
		} else {
			if (AdMobAndroid.isInterstitalReady()) {
				AdMobAndroid.displayInterstital();
			} else {
				MmediaAd.Instance().ShowInterstitialAd();
			}
		}
		MmediaAd.Instance().LoadInterstitialAd(true);
		AdMobAndroid.requestInterstital("YOUR_ADMOB_PUBLISHER_ID");
	}
	
	IEnumerator waitRoutine() {
		yield return new WaitForSeconds(3);
		quit = new Button(new Rect(quitPosition.x, quitPosition.y, size.x, size.y), "QUIT", skin.button, clickSound, hoverSound);
        replay = new Button(new Rect(replayPosition.x, replayPosition.y, size.x, size.y), "REPLAY MISSION", skin.button, clickSound, hoverSound);
	}
}
