// Part of the plain stand-in for the game engine (UnityEngine), written for this project: the
// immediate-mode GUI. Nothing is drawn: each call is recorded in Engine.gui for the host to print.
using System;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public float fixedWidth, fixedHeight;

		/// <summary>The style of that name in the current skin.</summary>
		public static implicit operator GUIStyle (string name)
		{
			GUIStyle style = Array.Find(GUI.skin.customStyles, s => s.name == name);
			return style ?? new GUIStyle { name = name };
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Matrix4x4 matrix;

		static void Record (string kind, Rect rect, string text, GUIStyle style)
		{
			Engine.gui.Add(new GuiCall { kind = kind, rect = rect, text = text, style = style == null ? null : style.name });
		}

		public static void Label (Rect rect, string text, GUIStyle style) { Record("Label", rect, text, style); }

		/// <summary>True on the frame the left button goes down with the pointer inside.</summary>
		public static bool Button (Rect rect, string text, GUIStyle style)
		{
			Record("Button", rect, text, style);
			Vector3 p = Input.mousePosition;
			return Engine.button && !Engine.lastButton && rect.Contains(new Vector2(p.x, Screen.height - p.y));
		}

		public static void DrawTexture (Rect rect, Texture image)
		{
			if (!image) throw new ArgumentException("null texture passed to GUI.DrawTexture");
			Record("Texture", rect, image.name, null);
		}

		public static float VerticalSlider (Rect rect, float value, float top, float bottom, GUIStyle slider, GUIStyle thumb)
		{
			Record("Slider", rect, value.ToString("0.#"), slider);
			return value;
		}
	}

	public static class GUIUtility
	{
		/// <summary>Turns what is drawn after it; nothing is drawn here.</summary>
		public static void RotateAroundPivot (float angle, Vector2 pivot) { }
	}
}
