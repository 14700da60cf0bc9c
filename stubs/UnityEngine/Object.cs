// Part of the plain stand-in for the game engine (UnityEngine), written for this project: the object
// model (objects, game objects, components, behaviours, the transform hierarchy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects, game objects, components and transforms as the engine models them. A destroyed
	/// object compares equal to null, lookups skip destroyed components, and cloning builds new
	/// game objects, copies component fields and recurses into children.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>False for null and for a destroyed object.</summary>
		public static implicit operator bool (Object o) { return !(o is null) && !o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			bool aLive = a, bLive = b;
			if (!aLive || !bLive) return aLive == bLive;
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>A new, active scene copy of a game object and its children.</summary>
		public static Object Instantiate (Object original)
		{
			// Only a game object can be copied here, and a component throws an invalid cast, while
			// the engine copies the component's game object and returns the copied component.
			GameObject copy = ((GameObject)original).Clone(null);
			Engine.Awaken(copy);
			return copy;
		}

		/// <summary>Destroys at the end of the frame.</summary>
		public static void Destroy (Object obj)
		{
			if (obj) Engine.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate (Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : (GameObject)obj;
			go.transform.root.gameObject.kept = true;
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.Live()) {
				if (type == typeof(GameObject)) found.Add(go);
				else foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public override string ToString () { return name; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent (Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent (string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T> () where T : Component { return gameObject.GetComponents<T>(); }

		/// <summary>What a copy takes over from the original: the public fields, as the engine
		/// copies a component's settings.</summary>
		internal virtual void CopyFrom (Component original)
		{
			// Public fields are copied and references are kept as they are, so a field pointing
			// into the original's hierarchy still points there; the engine also copies serialized
			// private fields and redirects such references to the copies.
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					f.SetValue(this, f.GetValue(original));
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine to its first yield; it goes on after a WaitForSeconds of game
		/// time, or the next frame after a null.</summary>
		public void StartCoroutine (IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, body = routine }); }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		internal List<Component> components = new List<Component>();
		internal bool active = true, prefab, kept;

		public GameObject () : this("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes, while the engine also runs OnEnable or OnDisable on the
		/// behaviours.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		public Component GetComponent (string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T> () where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) found.Add((T)c);
			return found.ToArray();
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the required components first; Awake and OnEnable run at once in a scene.</summary>
		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Exists(c => r.type.IsInstanceOfType(c))) AddComponent(r.type);
			Component c = Attach(type);
			if (!prefab) Engine.Awaken(c);
			return c;
		}

		Component Attach (Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		internal GameObject Clone (Transform parent)
		{
			GameObject copy = new GameObject(parent is null ? name + "(Clone)" : name);
			copy.tag = tag;
			copy.layer = layer;
			copy.active = active;
			copy.transform.Place(parent, transform.localPosition, transform.localRotation, transform.localScale);
			foreach (Component c in components)
				if (!(c is Transform) && !c.destroyed) copy.Attach(c.GetType()).CopyFrom(c);
			foreach (Transform child in transform) child.gameObject.Clone(copy.transform);
			return copy;
		}

		static GameObject First (Func<GameObject, bool> match)
		{
			foreach (GameObject go in Engine.Live()) if (match(go)) return go;
			return null;
		}

		public static GameObject Find (string name) { return First(go => go.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here, unlike the engine, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return First(go => go.tag == tag); }
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.Live()) if (go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}

	public enum Space { World, Self }

	/// <summary>A local pose under the parent; the world pose follows the parent.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		internal void Place (Transform parent, Vector3 position, Quaternion rotation, Vector3 scale)
		{
			parentTransform = parent;
			if (!(parent is null)) parent.children.Add(this);
			localPosition = position;
			localRotation = rotation;
			localScale = scale;
		}

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (!(parentTransform is null)) parentTransform.children.Remove(this);
				parentTransform = value;
				if (!(value is null)) value.children.Add(this);
				// Only position and rotation are restored, and localScale is left as it was, so
				// the world scale changes under a scaled parent, while the engine keeps it.
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

		Vector3 lossyScale {
			get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 TransformPoint (float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 s = lossyScale, q = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
		}

		public void Translate (Vector3 v, Space space = Space.Self)
		{
			position += space == Space.World ? v : rotation * v;
		}

		public void Translate (float x, float y, float z, Space space = Space.Self) { Translate(new Vector3(x, y, z), space); }

		public void Rotate (float x, float y, float z, Space space = Space.Self)
		{
			if (space == Space.Self) localRotation = localRotation * Quaternion.Euler(x, y, z);
			else rotation = Quaternion.Euler(x, y, z) * rotation;
		}

		public void LookAt (Vector3 target)
		{
			if (target != position) rotation = Quaternion.LookRotation(target - position);
		}

		public Transform Find (string name)
		{
			foreach (Transform c in children) if (c.gameObject.name == name && !c.gameObject.destroyed) return c;
			return null;
		}

		public Transform FindChild (string name) { return Find(name); }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }

		internal void Detach ()
		{
			if (!(parentTransform is null)) parentTransform.children.Remove(this);
		}
	}
}
