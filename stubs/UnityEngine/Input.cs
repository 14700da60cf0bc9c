// Part of the plain stand-in for the game engine (UnityEngine), written for this project: input as
// the host sets it, the screen, time, the application, quality settings and the log.
namespace UnityEngine
{
	public enum KeyCode { A, D, N, P, S, W, Escape }

	public enum TouchPhase { Began, Stationary, Ended }

	public enum DeviceOrientation { Unknown, Portrait, LandscapeLeft, LandscapeRight }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 acceleration { get; internal set; }
		public static DeviceOrientation deviceOrientation { get; internal set; }
		/// <summary>Pixels, y from the bottom.</summary>
		public static Vector3 mousePosition { get { return Engine.pointer; } }

		public static bool GetKey (KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return Engine.keys.Contains(key) && !Engine.lastKeys.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return !Engine.keys.Contains(key) && Engine.lastKeys.Contains(key); }
		public static bool GetMouseButton (int button) { return button == 0 && Engine.button; }

		/// <summary>The fingers down, each still counted on the frame it is lifted.</summary>
		public static int touchCount { get { return Engine.fingers.Count; } }

		public static Touch GetTouch (int index)
		{
			Engine.Finger finger = Engine.fingers[index];
			TouchPhase phase = !finger.down ? TouchPhase.Ended : finger.was ? TouchPhase.Stationary : TouchPhase.Began;
			return new Touch { position = finger.at, phase = phase };
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 1280, height = 760;

		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 1 / 60f;
		public static float smoothDeltaTime { get; internal set; } = 1 / 60f;
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>A desktop unless the host says otherwise.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel (string name) { Engine.pendingLevel = name; }

		public static void Quit ()
		{
			Engine.quit = true;
			Engine.Log("Application.Quit()");
		}

		public static void OpenURL (string url) { Engine.Log("Application.OpenURL(" + url + ")"); }
	}

	public static class QualitySettings
	{
		static int level = 3;

		public static void SetQualityLevel (int index) { level = index; }
		public static int GetQualityLevel () { return level; }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>Editor drawing: nothing to do here.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawLine (Vector3 from, Vector3 to) { }
	}

	/// <summary>Declared by the game for its Android calls, which it never makes.</summary>
	public class AndroidJavaClass
	{
	}
}
