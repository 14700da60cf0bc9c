using UnityEngine;

/// <summary>
/// The size of the device's screen in pixels, which every menu scales its 1280x760 layout to.
/// </summary>
public class DisplayMetricsAndroid
{
	public static int WidthPixels {
		get { return Screen.width; }
	}

	public static int HeightPixels {
		get { return Screen.height; }
	}
}
