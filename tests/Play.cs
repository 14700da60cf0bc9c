using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the Player does: loads a level with the Player's builders, sets input, steps
/// frames.
/// </summary>
public static class Play
{
	public static readonly Vector3 Rest = new Vector3(0, -0.45f, -0.89f);

	public static void Load (string level)
	{
		Levels.Setup();
		Engine.Seed(7);
		Engine.quit = false;
		Screen.width = 1280;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Time.timeScale = 1;
		foreach (KeyCode key in Enum.GetValues<KeyCode>()) {
			Engine.Key(key, false);
		}
		Engine.Button(false);
		Engine.Lift();
		Engine.Pointer(0, 0);
		Engine.Tilt(Rest);
		Globals.setMute(false);
		CalibrateMenuGui.qualityVal = true;
		CalibrateMenuGui.fwdAngle = -0.4;
		CalibrateMenuGui.bwdAngle = -0.5;
		Engine.log.Clear();
		Engine.Load(level);
	}

	/// <summary>
	/// Loads a mission, presses START MISSION and waits out the fade-in.
	/// </summary>
	public static GameObject Begin (string mission)
	{
		Load(mission);
		Engine.Frame();
		Click(640, 570);
		Engine.Frames(125);
		return Find("MI24");
	}

	public static void Click (float x, float y)
	{
		Engine.Pointer(x, y);
		Engine.Button(true);
		Engine.Frame();
		Engine.Button(false);
		Engine.Frame();
	}

	/// <summary>
	/// Steps frames until the condition holds; false when it did not within the limit.
	/// </summary>
	public static bool Until (Func<bool> condition, int limit = 3000)
	{
		for (int i = 0; i < limit; i++) {
			if (condition()) {
				return true;
			}
			Engine.Frame();
		}
		return condition();
	}

	public static GameObject Find (string name) { return GameObject.Find(name); }
	public static HelicopterController Heli { get { return Find("MI24").GetComponent<HelicopterController>(); } }
	public static bool Shows (string text) { return Engine.gui.Exists(g => g.text == text); }
	public static bool Logged (string text) { return Engine.log.Exists(l => l.Contains(text)); }
	public static int Count (Type type) { return Object.FindObjectsOfType(type).Length; }
	public static string Level { get { return Application.loadedLevelName; } }

	/// <summary>
	/// Runs the helicopter's OnGUI once more in each frame, as the engine does for each GUI event
	/// (layout, then repaint).
	/// </summary>
	public class RepaintEvent : MonoBehaviour
	{
		void OnGUI ()
		{
			typeof(HelicopterController).GetMethod("OnGUI", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Heli, null);
		}
	}

	public static void Place (GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
	}

	/// <summary>
	/// Clears the named enemies, as the player's guns would.
	/// </summary>
	public static void Clear (string tag)
	{
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag(tag)) {
			Object.Destroy(enemy);
		}
		Engine.Frame();
	}
}
