/*
 * Sets invariant culture, calls Levels.Setup so the engine has its builder, routes the engine's
 * log through Print, sets a resting tilt and loads the first level. It then reads one command a
 * line, stopping on quit, on end of input or when the game sets Engine.quit. Commands set input
 * through the Engine API or step frames; Frames reports each level change, and Print folds log
 * lines repeated back to back into a count. Malformed commands print a question mark with the line
 * and the loop goes on.
 */
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Starts the game at MainMenu (or the level named first) and plays it from typed commands, one a
/// line; prints the engine's log and each level load as they happen.
/// </summary>
public static class Program
{
	/// <summary>
	/// level is the name last reported; lastLine and repeats hold Print's folding state.
	/// </summary>
	static string level, lastLine;
	static int repeats;

	public static void Main (string[] args)
	{
		// Numbers then parse and print with a dot whatever the system locale, so "0.5" always
		// reads as one half.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Levels.Setup();
		Engine.onLog = Print;
		// A device held at rest in landscape: neither forward nor backward, no turn.
		Engine.Tilt(new Vector3(0, -0.45f, -0.89f));
		level = args.Length > 0 ? args[0] : "MainMenu";
		Console.WriteLine("level " + level);
		Engine.Load(level);
		string line;
		// The engine can end the loop by setting Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// Empty entries are dropped, so extra spaces do no harm and blank lines are skipped.
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) {
				continue;
			}
			try {
				if (w[0] == "quit") {
					break;
				}
				Command(w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine("? " + line);
			}
		}
		// Flushes a pending repeat count before exiting.
		Print(null);
	}

	static float F (string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Command (string[] w)
	{
		switch (w[0]) {
		case "frames": Frames(int.Parse(w[1])); break;
		case "key": Engine.Key(Enum.Parse<KeyCode>(w[1]), true); break;
		case "unkey": Engine.Key(Enum.Parse<KeyCode>(w[1]), false); break;
		case "tilt": Engine.Tilt(new Vector3(F(w[1]), F(w[2]), F(w[3]))); break;
		case "orient": Engine.Orient(Enum.Parse<DeviceOrientation>(w[1])); break;
		case "mouse": Engine.Pointer(F(w[1]), F(w[2])); break;
		case "press": Engine.Button(true); break;
		case "release": Engine.Button(false); break;
		// The button is down for exactly one frame and released before the next, so the game sees
		// a full press.
		case "click":
			Engine.Pointer(F(w[1]), F(w[2]));
			Engine.Button(true);
			Frames(1);
			Engine.Button(false);
			break;
		case "touch": Engine.Touch(F(w[1]), F(w[2])); break;
		// With no index, every finger is lifted.
		case "lift": Engine.Lift(w.Length > 1 ? int.Parse(w[1]) : -1); break;
		case "move":
			GameObject go = GameObject.Find(w[1]);
			if (go) {
				go.transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4]));
			} else {
				Console.WriteLine("no object " + w[1]);
			}
			break;
		case "show": Show(); break;
		// Unknown commands reach the catch in Main and print "? line".
		default: throw new FormatException();
		}
	}

	/// <summary>
	/// Level loads happen inside Engine.Frame, so the level name is checked after each frame;
	/// Print(null) first flushes any repeat count before the level line.
	/// </summary>
	static void Frames (int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++) {
			Engine.Frame();
			if (Application.loadedLevelName != level) {
				Print(null);
				Console.WriteLine("level " + (level = Application.loadedLevelName));
			}
		}
	}

	/// <summary>
	/// Prints a log line; a line repeated at once is counted, not printed again.
	/// </summary>
	static void Print (string line)
	{
		// A null line is never a repeat: it only flushes. For A, A, A, B, the first A prints, the
		// next two are counted, and B prints after "(2 more times)".
		if (line != null && line == lastLine) {
			repeats++;
			return;
		}
		if (repeats > 0) {
			Console.WriteLine("  (" + repeats + " more times)");
		}
		repeats = 0;
		lastLine = line;
		if (line != null) {
			Console.WriteLine("log " + line);
		}
	}

	static void Show ()
	{
		Print(null);
		Console.WriteLine("level " + level + ", time " + Time.time.ToString("0.00") + ", timeScale " + Time.timeScale.ToString("0.##"));
		// Lists what OnGUI drew in the last frame, with newlines shown as \n so each call stays on
		// one line.
		foreach (GuiCall call in Engine.gui) {
			Console.WriteLine("  " + call.kind + " " + call.rect + " \"" + call.text.Replace("\n", "\\n") + "\"" + (call.style == null ? "" : " [" + call.style + "]"));
		}
		GameObject mi24 = GameObject.Find("MI24");
		if (mi24) {
			HelicopterController h = mi24.GetComponent<HelicopterController>();
			Console.WriteLine("  MI24 at " + mi24.transform.position + " heading " + mi24.transform.eulerAngles.y.ToString("0") + " life " + mi24.GetComponent<Character>().Life.ToString("0.##")
				+ " weapon " + h.Weapon + " missiles " + h.NumOfMissiles + " homing " + h.NumOfHomingMissiles + " passengers " + h.NumberOfPassengers);
		}
		// Every other Character in the scene, the helicopter excepted, with its tag and share of
		// health left.
		foreach (Character c in Object.FindObjectsOfType(typeof(Character))) {
			if (c.gameObject != mi24) {
				Console.WriteLine("  " + c.gameObject.name + " [" + c.tag + "] at " + c.transform.position + " life " + c.Life.ToString("0.##"));
			}
		}
	}
}
