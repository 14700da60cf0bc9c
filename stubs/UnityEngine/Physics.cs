// Part of the plain stand-in for the game engine (UnityEngine), written for this project: plain
// physics with no solver. Rays test the axis-aligned boxes of enabled colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
	}

	public class Collision
	{
		public Collision (Collider other) { collider = other; }

		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		/// <summary>Every layer but 2, Ignore Raycast.</summary>
		const int DefaultMask = ~(1 << 2);
		static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		/// <summary>
		/// Fixed and without a setter, unlike Unity, whose Physics.gravity defaults to this value
		/// but can be set.
		/// </summary>
		public static Vector3 gravity { get { return new Vector3(0, -9.81f, 0); } }

		/// <summary>
		/// Unity's method takes a third argument that can undo the ignore; this stub can only add
		/// pairs, stored with the smaller layer first.
		/// </summary>
		public static void IgnoreLayerCollision (int a, int b) { ignored.Add((Math.Min(a, b), Math.Max(a, b))); }
		internal static bool Ignored (int a, int b) { return ignored.Contains((Math.Min(a, b), Math.Max(a, b))); }

		public static bool Raycast (Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Cast(origin, direction.normalized, distance, layerMask, out hit);
		}

		public static bool Linecast (Vector3 start, Vector3 end) { return Linecast(start, end, DefaultMask); }

		public static bool Linecast (Vector3 start, Vector3 end, int layerMask)
		{
			RaycastHit hit;
			return Linecast(start, end, out hit, layerMask);
		}

		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hit, int layerMask)
		{
			Vector3 d = end - start;
			return Cast(start, d.normalized, d.magnitude, layerMask, out hit);
		}

		/// <summary>The nearest box on the masked layers along the ray; a box that holds the start is
		/// not hit.</summary>
		static bool Cast (Vector3 origin, Vector3 dir, float distance, int mask, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.PositiveInfinity;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
			foreach (Collider c in Engine.Colliders()) {
				if ((mask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
				float enter = 0, exit = distance;
				int axis = -1;
				bool inside = true, miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					if (o[i] < min[i] || o[i] > max[i]) inside = false;
					if (Math.Abs(d[i]) < 1e-9f) {
						miss = o[i] < min[i] || o[i] > max[i];
						continue;
					}
					float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > enter) { enter = t1; axis = i; }
					exit = Math.Min(exit, t2);
					miss = enter > exit;
				}
				if (miss || inside || axis < 0 || enter >= nearest) continue;
				nearest = enter;
				float[] n = new float[3];
				n[axis] = d[axis] > 0 ? -1 : 1;
				hit = new RaycastHit { point = origin + dir * enter, normal = new Vector3(n[0], n[1], n[2]), collider = c };
			}
			return hit.collider != null;
		}
	}
}
