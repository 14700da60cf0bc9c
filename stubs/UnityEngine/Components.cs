// Part of the plain stand-in for the game engine (UnityEngine), written for this project: the
// built-in components. Nothing is rendered or heard: drawing and sound are state only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	/// <summary>Its world box is axis-aligned, from the transform's position and scale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds {
			get {
				Vector3 s = transform.localScale;
				for (Transform p = transform.parent; !(p is null); p = p.parent) s = Vector3.Scale(s, p.localScale);
				Vector3 world = Vector3.Scale(size, s);
				return new Bounds(transform.position + Vector3.Scale(center, s),
					new Vector3(Math.Abs(world.x), Math.Abs(world.y), Math.Abs(world.z)));
			}
		}
	}

	public class CharacterController : Component
	{
		public float radius = 0.5f;
		public float stepOffset = 0.3f;

		public bool isGrounded { get; private set; }

		/// <summary>Moves, then stands on the top of the highest collider beneath it.</summary>
		public void Move (Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			float top = float.NegativeInfinity;
			foreach (Collider c in Engine.Colliders()) {
				if (c.gameObject == gameObject || c.isTrigger) continue;
				Bounds b = c.bounds;
				Vector3 min = b.min, max = b.max;
				if (to.x >= min.x && to.x <= max.x && to.z >= min.z && to.z <= max.z && max.y <= from.y + stepOffset && max.y > top)
					top = max.y;
			}
			isGrounded = to.y <= top;
			if (isGrounded) to.y = top;
			transform.position = to;
		}
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();

		public void SetTextureOffset (string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureOffset (string property) { return offsets.GetValueOrDefault(property); }
		public void SetTextureScale (string property, Vector2 scale) { scales[property] = scale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };

		public Material material { get { return materials[0]; } }

		internal override void CopyFrom (Component original)
		{
			base.CopyFrom(original);
			materials = Array.ConvertAll(materials, m => new Material { name = m.name, color = m.color });
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1;
		internal bool playing;
	}

	/// <summary>Clips by name, each with its state; nothing moves.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		/// <summary>Host: gives the animation a clip of that name.</summary>
		public void AddClip (string clip) { states.Add(new AnimationState { name = clip }); }

		public AnimationState this [string clip] { get { return states.Find(s => s.name == clip); } }

		/// <summary>Plays the clip and stops the others.</summary>
		public bool Play (string clip)
		{
			if (this[clip] == null) return false;
			foreach (AnimationState s in states) s.playing = s.name == clip;
			return true;
		}

		public void Stop (string clip)
		{
			if (this[clip] != null) this[clip].playing = false;
		}

		public bool IsPlaying (string clip) { return this[clip] != null && this[clip].playing; }
		public IEnumerator GetEnumerator () { return states.GetEnumerator(); }

		internal override void CopyFrom (Component original)
		{
			base.CopyFrom(original);
			foreach (AnimationState s in (Animation)original) AddClip(s.name);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Light : Behaviour
	{
		public float shadowStrength = 1;
	}

	public class Camera : Behaviour
	{
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c && c.enabled) return c;
				}
				return null;
			}
		}
	}

	public class Texture : Object
	{
	}

	/// <summary>A flat screen picture; pixelInset is in screen pixels, y from the bottom.</summary>
	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Rect GetScreenRect () { return pixelInset; }
	}

	public static class Resources
	{
		/// <summary>The picture at Resources/path.png beside the program, or null when none is there.</summary>
		public static Object Load (string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			return File.Exists(file) ? new Texture { name = path } : null;
		}
	}
}
