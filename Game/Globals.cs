using UnityEngine;

/// <summary>
/// Values shared by every scene: flight height, enemy alert distances, the mission to replay after
/// a defeat, and the sound switch.
/// </summary>
public class Globals
{
	/// <summary>
	/// Cruise height of the helicopter and height of dropped power-ups; projectiles vanish above 150.
	/// </summary>
	public const float HELICOPTER_Y = 40.0f;
	/// <summary>
	/// Enemies alert closer than ALERT_RANGE and forget farther than UNALERT_RANGE.
	/// </summary>
	public const float ALERT_RANGE = 300.0f;
	public const float UNALERT_RANGE = 400.0f;

	public static string FAILED_MISSION = "Mission01";

	protected static bool mute = false;

	public static float getVolume ()
	{
		return mute ? 0.0f : 1.0f;
	}

	public static bool getMute ()
	{
		return mute;
	}

	public static void setMute (bool value)
	{
		mute = value;
	}
}
