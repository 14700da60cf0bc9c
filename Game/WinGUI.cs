/*
 * Shows a mission-complete screen with one button that returns to the main menu. Start scales the
 * button font, finds click and hover sounds by clip name, then builds the button in the 1280x760
 * reference space that resizeGUI maps to device pixels; OnGUI draws the heading and polls the
 * button each GUI pass.
 */
using UnityEngine;

public class WinGUI : MonoBehaviour
{
	public GUISkin skin;

	protected Vector2 position = new Vector2(0f, 200f);

	protected Vector2 size = new Vector2(370f, 50f);

	protected float distance;

	protected AudioSource clickSound;

	protected AudioSource hoverSound;

	protected Button mainMenu;

	private void Start()
	{
		// Starting from the constant 25 keeps the result at 25 × WidthPixels/1280, whatever size
		// the skin held before.
		skin.button.fontSize = 25;
		Rect rect = resizeGUI(new Rect(1f, 1f, 1f, 1f));
		float fontButtonSize = skin.button.fontSize;
		fontButtonSize *= rect.width;
		skin.button.fontSize = (int)fontButtonSize;
		position.x = Screen.width / 2 - size.x / 2f;
		position.y = Screen.height - 80f - size.y;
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
		// Spans x 370–870 and y 600–680 of the 1280x760 reference frame.
		mainMenu = new Button(resizeGUI(new Rect(370f, 600f, 500f, 80f)), "MAIN MENU", skin.button, clickSound, hoverSound);
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
		// The heading is styled by the skin's second custom style across the top 800x160 reference
		// area.
		GUI.Label(resizeGUI(new Rect(0f, 0f, 800f, 160f)), "MISSION ACCOMPLISHED", skin.customStyles[1]);
		mainMenu.Over();
		if (mainMenu.Click())
		{
			Application.LoadLevel("MainMenu");
		}
	}

	private Rect resizeGUI(Rect _rect)
	{
		float sx = _rect.width / 1280f;
		float rw = sx * DisplayMetricsAndroid.WidthPixels;
		float sy = _rect.height / 760f;
		float rh = sy * DisplayMetricsAndroid.HeightPixels;
		float rx = _rect.x / 1280f * DisplayMetricsAndroid.WidthPixels;
		float ry = _rect.y / 760f * DisplayMetricsAndroid.HeightPixels;
		return new Rect(rx, ry, rw, rh);
	}
}
