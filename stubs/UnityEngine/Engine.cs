// Part of the plain stand-in for the game engine (UnityEngine), written for this project: the frame
// loop and the small host API (frame step, input, level builder hook, GUI record, log, prefabs,
// layer table, random seed) that the Player and the tests drive it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the GUI drew in the last frame: kind, rect (y from the top), text, style.</summary>
	public class GuiCall
	{
		public string kind, text, style;
		public Rect rect;
	}

	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float at;
			public int frame;
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static string pendingLevel;
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal static int frameCount;

		/// <summary>The layer table of the project settings: name to number.</summary>
		public static Dictionary<string, int> layers = new Dictionary<string, int>();
		/// <summary>Builds the objects of the named level, as the engine loads a scene file.</summary>
		public static Action<string> builder;
		/// <summary>Every line logged (Debug.Log, the plug-ins, opened URLs, quitting, exceptions).</summary>
		public static List<string> log = new List<string>();
		public static Action<string> onLog;
		public static List<GuiCall> gui = new List<GuiCall>();
		public static float frameStep = 1 / 60f;
		public static bool quit;

		public static void Log (string line)
		{
			log.Add(line);
			if (onLog != null) onLog(line);
		}

		public static void Seed (int seed) { Random.source = new System.Random(seed); }

		/// <summary>Takes the object and its children out of the scene: a prefab to instantiate.</summary>
		public static GameObject Prefab (GameObject go)
		{
			go.prefab = true;
			scene.Remove(go);
			foreach (Transform child in go.transform) Prefab(child.gameObject);
			return go;
		}

		internal static IEnumerable<GameObject> Live ()
		{
			foreach (GameObject go in scene.ToArray()) if (!go.destroyed && go.activeInHierarchy) yield return go;
		}

		/// <summary>Loads a level now: every scene object not kept goes, the builder makes the new ones.</summary>
		public static void Load (string level)
		{
			foreach (GameObject go in scene.ToArray()) if (!go.transform.root.gameObject.kept) DestroyNow(go);
			touching.Clear();
			pendingLevel = null;
			Application.loadedLevelName = level;
			builder(level);
		}

		// Input as the host sets it, and as it stood last frame.
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		internal static bool button, lastButton;
		internal static Vector3 pointer;
		/// <summary>A finger on the screen: where, whether it is down now and whether it was last frame.</summary>
		internal class Finger
		{
			public Vector2 at;
			public bool down, was;
		}
		/// <summary>The touches in index order: fingers down, and those lifted this frame.</summary>
		internal static List<Finger> fingers = new List<Finger>();

		public static void Key (KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
		/// <summary>The pointer, in GUI pixels from the top left.</summary>
		public static void Pointer (float x, float y) { pointer = new Vector3(x, Screen.height - y, 0); }
		public static void Button (bool held) { button = held; }
		/// <summary>One more finger down at GUI pixels from the top left.</summary>
		public static void Touch (float x, float y) { fingers.Add(new Finger { at = new Vector2(x, Screen.height - y), down = true }); }
		/// <summary>Lifts the finger of that touch index, or every finger.</summary>
		public static void Lift (int index = -1)
		{
			for (int i = 0; i < fingers.Count; i++) if (index < 0 || i == index) fingers[i].down = false;
		}
		public static void Tilt (Vector3 reading) { Input.acceleration = reading; }
		public static void Orient (DeviceOrientation orientation) { Input.deviceOrientation = orientation; }

		public static void Frames (int count)
		{
			for (int i = 0; i < count && !quit; i++) Frame();
		}

		/// <summary>One frame: Start, contacts, Update, coroutines, OnGUI, destroys and level load,
		/// then time advances. Contacts come from the poses the last frame left, before Update, as the
		/// engine's physics step runs before Update: what a hit destroys is still there for Update.</summary>
		public static void Frame ()
		{
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
			Contacts();
			foreach (MonoBehaviour b in behaviours) if (b.started && Alive(b)) Send(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (r.frame < frameCount && Time.time >= r.at) { routines.Remove(r); Resume(r); }
			gui.Clear();
			foreach (MonoBehaviour b in Behaviours()) if (b.started && Alive(b)) Send(b, "OnGUI");
			while (pendingDestroy.Count > 0) {
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLevel != null) Load(pendingLevel);
			lastKeys = new HashSet<KeyCode>(keys);
			lastButton = button;
			fingers.RemoveAll(f => !f.down);
			foreach (Finger f in fingers) f.was = true;
			frameCount++;
			Time.time += Time.deltaTime;
			Time.deltaTime = Time.smoothDeltaTime = frameStep * Time.timeScale;
		}

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				foreach (Component c in go.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Alive (Behaviour b) { return !b.destroyed && b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy; }

		internal static void Resume (Routine r)
		{
			if (!r.owner || !Send(r.owner, null, r.body)) return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.at = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frameCount;
			routines.Add(r);
		}

		/// <summary>Calls a message method, found by name whatever its access; an exception is logged
		/// and the frame goes on, as in the engine. With no name it steps the routine given.</summary>
		internal static bool Send (Component c, string message, object arg = null)
		{
			try {
				if (message == null) return ((IEnumerator)arg).MoveNext();
				MethodInfo m = Message(c.GetType(), message);
				if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch (Exception e) {
				Exception inner = e is TargetInvocationException ? e.InnerException : e;
				Log(string.Format("{0}: {1} ({2}.{3})", inner.GetType().Name, inner.Message, c.GetType().Name, message ?? "coroutine"));
			}
			return false;
		}

		static MethodInfo Message (Type type, string name)
		{
			MethodInfo m;
			if (messages.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != null; t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			return messages[(type, name)] = m;
		}

		internal static void Awaken (GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Awaken(c);
			foreach (Transform child in go.transform) Awaken(child.gameObject);
		}

		internal static void Awaken (Component c)
		{
			if (!(c is MonoBehaviour)) return;
			Send(c, "Awake");
			if (((Behaviour)c).enabled) Send(c, "OnEnable");
		}

		internal static void DestroyNow (Object o)
		{
			if (!o) return;
			GameObject go = o as GameObject;
			if (go == null) {
				Component c = (Component)o;
				Send(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Send(c, "OnDestroy");
			foreach (Transform child in go.transform) DestroyNow(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.Detach();
			scene.Remove(go);
		}

		internal static List<Collider> Colliders ()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Live())
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).enabled) list.Add((Collider)c);
			return list;
		}

		/// <summary>Pairs of colliders whose boxes start to overlap this frame get OnTriggerEnter or
		/// OnCollisionEnter on both objects.</summary>
		static void Contacts ()
		{
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> starts = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || Physics.Ignored(a.gameObject.layer, b.gameObject.layer)) continue;
					if (!Overlap(a.bounds, b.bounds)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) starts.Add((a, b));
				}
			}
			touching = now;
			foreach ((Collider a, Collider b) in starts) {
				if (!a || !b || !a.enabled || !b.enabled) continue;
				if (a.isTrigger || b.isTrigger) {
					Deliver(a.gameObject, "OnTriggerEnter", b);
					Deliver(b.gameObject, "OnTriggerEnter", a);
				} else {
					Deliver(a.gameObject, "OnCollisionEnter", new Collision(b));
					Deliver(b.gameObject, "OnCollisionEnter", new Collision(a));
				}
			}
		}

		static void Deliver (GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Send(c, message, arg);
		}

		static bool Overlap (Bounds a, Bounds b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
		}
	}
}
