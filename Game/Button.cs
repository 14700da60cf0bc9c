/*
 * Wraps an immediate-mode GUI button that plays sounds at the global volume. The click sound plays
 * when it is pressed and the hover sound when the mouse first enters it.
 */
using UnityEngine;

public class Button
{
	protected GUIStyle style;
	protected string text;
	protected Rect rect;
	protected AudioSource click;
	protected AudioSource hover;
	
	protected bool over;

	public Button(Rect rect, string text, GUIStyle style, AudioSource click, AudioSource hover)
	{ 
		this.rect = rect;	
		this.text = text;
		this.style = style;
		this.click = click;
		this.hover = hover;
		over = false;
	}

	public bool Click()
	{
		bool flag = GUI.Button(rect, text, style);
		if (flag)	// If button has been clicked, play click sound
		{
			click.volume = Globals.getVolume();
			click.Play();
		}
		return flag;
	}

	public bool Over()
	{
		// Flips the mouse y, because Input measures from the bottom-left and GUI rects from the
		// top-left.
		bool flag = rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		if(flag && !over) // If mouse is above button, play hover sound
		{
			over = flag;
			hover.volume = Globals.getVolume();
			hover.Play();
			return true;
		}	
		
		else
		{
			over = flag;
			return false;
		}
	}
}
