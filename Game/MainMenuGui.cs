/*
 * Sets up ads when the menu scene wakes, then lays out and runs the main menu. Awake starts the ad
 * SDKs, asks both for an interstitial and shows a bottom banner from just one of the two
 * providers. Start scales the button font and builds four stacked buttons in a 1280x760 reference
 * layout, each converted to device pixels by resizeGUI. OnGUI draws a header and polls every
 * button each GUI pass, loading a scene or opening a web page on click.
 */
using System;
using UnityEngine;

public class MainMenuGui : MonoBehaviour
{
	public GUISkin skin;

	protected Vector2 position = new Vector2(0f, 150f);

	protected Vector2 size = new Vector2(530f, 90f);

	protected bool startGame;

	protected float distance;

	protected AudioSource clickSound;

	protected AudioSource hoverSound;

	protected Button startWar;

	protected Button startSurvival;

	protected Button playMoreGames;

	protected Button addThisGame;

	protected Button playSettings;

	protected bool adDone;

	private static AndroidJavaClass myObj;

	private static AndroidJavaClass myRequest;

	private static AndroidJavaClass myMMSDK;

	private void Awake()
	{
		AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
		MmediaAd.Instance().LoadInterstitialAd(true);

		// Integer Range excludes 10, so 0–7 of the values 0–9 choose this branch.
		if (UnityEngine.Random.Range(0, 10) < 8) // 80 % admob
		{
			MmediaAd.Instance().DestroyBannerAd();
			AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
			AdMobAndroid.hideBanner(false);
		}
		else // 20 % mmedia
		{
			MmediaAd.Instance().LoadBannerAd(MmediaAd.BannerAdType.BlueStyle, MmediaAd.AdLayout.Bottom);
			AdMobAndroid.hideBanner(true);
		}
	}

	private void Start()
	{
		adDone = false;
		// A unit rect's scaled width is WidthPixels/1280; e.g. 1920 px gives 1.5, so font 25
		// becomes 37.
		Rect rect = resizeGUI(new Rect(1f, 1f, 1f, 1f));
		skin.button.fontSize = 25;
		float fontButtonSize = skin.button.fontSize;
		fontButtonSize *= rect.width;
		skin.button.fontSize = (int)fontButtonSize;
		startGame = true;
		position.x = 50f;
		position.y = 230f;
		// Sounds are matched by clip name; a later match overwrites an earlier one, and an
		// unmatched field stays null.
		AudioSource[] components = GetComponents<AudioSource>();
		int i = 0;
		while (i < components.Length)
		{
			AudioSource audioSource = components[i];
			if (audioSource.clip.name == "ButtonClick")
			{
				clickSound = audioSource;
			}
			if (audioSource.clip.name == "ButtonOver")
			{
				hoverSound = audioSource;
			}
			i++;
		}
		// distance keeps its default 0, so rows sit size.y apart at y = 230, 320, 410, 500
		// reference units.
		startWar = new Button(resizeGUI(new Rect(position.x, position.y, size.x, size.y)), "START WAR", skin.button, clickSound, hoverSound);
		playSettings = new Button(resizeGUI(new Rect(position.x, position.y + distance + size.y, size.x, size.y)), "SETTINGS", skin.button, clickSound, hoverSound);
		startSurvival = new Button(resizeGUI(new Rect(position.x, position.y + 2f * distance + 2f * size.y, size.x, size.y)), "START SURVIVAL MODE", skin.button, clickSound, hoverSound);
		playMoreGames = new Button(resizeGUI(new Rect(position.x, position.y + 3f * distance + 3f * size.y, size.x, size.y)), "PLAY MORE GAMES", skin.button, clickSound, hoverSound);
		rect = resizeGUI(new Rect(1f, 1f, 1f, 1f));
		// Recomputed from the constant 25, so it gives the same size as before instead of
		// compounding.
		skin.button.fontSize = (int)(25 * rect.width);
	}

	private Rect resizeGUI(Rect _rect)
	{
		// Scales x and width by WidthPixels/1280, and y and height by HeightPixels/760; e.g. y 230
		// on a 1080-high display gives about 327.
		float sx = _rect.width / 1280f;
		float rw = sx * DisplayMetricsAndroid.WidthPixels;
		float sy = _rect.height / 760f;
		float rh = sy * DisplayMetricsAndroid.HeightPixels;
		float rx = _rect.x / 1280f * DisplayMetricsAndroid.WidthPixels;
		float ry = _rect.y / 760f * DisplayMetricsAndroid.HeightPixels;
		return new Rect(rx, ry, rw, rh);
	}

	private void onAPIReady(bool success)
	{
		startGame = true;
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
		// The label has no text; what it shows comes from the skin's first custom style.
		GUI.Label(resizeGUI(new Rect(350f, 0f, 600f, 250f)), string.Empty, skin.customStyles[0]);
		startWar.Over();
		// Click() is left of &&, so it runs every pass even when startGame is false.
		if (startWar.Click() && startGame)
		{
			Application.LoadLevel("Mission01");
		}
		playSettings.Over();
		if (playSettings.Click())
		{
			Application.LoadLevel("Calibrate");
		}
		startSurvival.Over();
		if (startSurvival.Click() && startGame)
		{
			Application.LoadLevel("Survival");
		}
		playMoreGames.Over();
		if (playMoreGames.Click())
		{
			Application.OpenURL("http://www.freeonlinegames.com/tag/Helicopter-games//?utm_source=freeonlinegames.com&utm_medium=api-game&utm_campaign=YOUR_CAMPAIGN_ID");
		}
	}
}
