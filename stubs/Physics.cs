// Stand-in for the Unity engine, to run the game's scripts here: colliders with world bounds, trigger
// and collision messages from overlapping bounds, raycasts, the character controller. No solver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Bounds bounds { get { return Bounds.FromPoints (Corners ()); } }

		internal virtual Vector3[] Corners ()
		{
			return new Vector3[0];
		}

		internal Vector3[] Box (Vector3 center, Vector3 size)
		{
			var p = new Vector3[8];
			for (int i = 0; i < 8; i++)
				p [i] = transform.TransformPoint (center + Vector3.Scale (size * 0.5f, new Vector3 ((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
			return p;
		}

		public bool Raycast (Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit ();
			float d;
			if (!Hit (ray, out d) || d > distance)
				return false;
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * d, distance = d };
			return true;
		}

		// Distance along the ray to where it enters this collider; a ray that starts inside misses.
		internal virtual bool Hit (Ray ray, out float distance)
		{
			Bounds b = bounds;
			return Slab (ray, b.min, b.max, out distance);
		}

		internal static bool Slab (Ray ray, Vector3 lo, Vector3 hi, out float distance)
		{
			float near = float.MinValue, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] l = { lo.x, lo.y, lo.z }, h = { hi.x, hi.y, hi.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (d [i]) < 1e-8f) {
					if (o [i] < l [i] || o [i] > h [i]) {
						distance = 0;
						return false;
					}
					continue;
				}
				float t1 = (l [i] - o [i]) / d [i], t2 = (h [i] - o [i]) / d [i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			distance = near;
			return near <= far && near >= 0;
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.isAsset; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal override Vector3[] Corners ()
		{
			return Box (center, size);
		}

		internal override bool Hit (Ray ray, out float distance)
		{
			var local = new Ray (transform.InverseTransformPoint (ray.origin), transform.InverseTransformPoint (ray.origin + ray.direction) - transform.InverseTransformPoint (ray.origin));
			float d;
			if (!Slab (local, center - size * 0.5f, center + size * 0.5f, out d)) {
				distance = 0;
				return false;
			}
			distance = Vector3.Distance (transform.TransformPoint (local.origin + local.direction * d), ray.origin);
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3[] Corners ()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max (Math.Abs (s.x), Math.Max (Math.Abs (s.y), Math.Abs (s.z)));
			Vector3 c = transform.TransformPoint (center);
			return new[] { c - Vector3.one * r, c + Vector3.one * r };
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;

		internal override Vector3[] Corners ()
		{
			return Box (center, new Vector3 (radius * 2, Math.Max (height, radius * 2), radius * 2));
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		internal override Vector3[] Corners ()
		{
			return sharedMesh == null ? new Vector3[0] : sharedMesh.vertices.Select (v => transform.TransformPoint (v)).ToArray ();
		}

		// Nearest triangle that the ray crosses (Moller-Trumbore).
		internal override bool Hit (Ray ray, out float distance)
		{
			distance = float.MaxValue;
			if (sharedMesh == null)
				return false;
			Vector3[] v = Corners ();
			int[] t = sharedMesh.triangles;
			for (int i = 0; i + 2 < t.Length; i += 3) {
				Vector3 a = v [t [i]], e1 = v [t [i + 1]] - a, e2 = v [t [i + 2]] - a;
				Vector3 p = Vector3.Cross (ray.direction, e2);
				float det = Vector3.Dot (e1, p);
				if (Math.Abs (det) < 1e-8f)
					continue;
				Vector3 s = ray.origin - a;
				float u = Vector3.Dot (s, p) / det;
				Vector3 q = Vector3.Cross (s, e1);
				float w = Vector3.Dot (ray.direction, q) / det, d = Vector3.Dot (e2, q) / det;
				if (u >= 0 && w >= 0 && u + w <= 1 && d >= 0 && d < distance)
					distance = d;
			}
			return distance < float.MaxValue;
		}
	}

	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4,
		CollidedSides = 1,
		CollidedAbove = 2,
		CollidedBelow = 4
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		internal bool isGrounded;

		public Vector3 velocity { get; private set; }

		// The capsule stays upright whatever the transform's rotation, as in Unity.
		internal override Vector3[] Corners ()
		{
			Vector3 s = transform.lossyScale, c = transform.TransformPoint (center);
			float r = radius * Math.Max (Math.Abs (s.x), Math.Abs (s.z)), h = Math.Max (height * Math.Abs (s.y), r * 2) / 2;
			return new[] { c - new Vector3 (r, h, r), c + new Vector3 (r, h, r) };
		}

		// Moves by motion; moving down onto a collider stops on its top and reports CollidedBelow.
		public CollisionFlags Move (Vector3 motion)
		{
			// Unlike Unity, which sweeps the capsule and stops it at walls, ceilings and slopes,
			// this stub jumps straight to the new position and then only lifts it onto colliders
			// beneath, so Sides and Above are never returned.
			Vector3 start = transform.position;
			float bottom = bounds.min.y;
			transform.position = start + motion;
			CollisionFlags flags = CollisionFlags.None;
			if (motion.y <= 0) {
				Bounds b = bounds;
				foreach (Collider c in Physics.All ())
					if (c != this && !c.isTrigger) {
						Bounds o = c.bounds;
						float top = o.max.y;
						if (b.min.x < o.max.x && b.max.x > o.min.x && b.min.z < o.max.z && b.max.z > o.min.z
							&& top <= bottom + 1e-3f && top >= b.min.y - 1e-3f) {
							transform.position += new Vector3 (0, top - bounds.min.y, 0);
							flags |= CollisionFlags.CollidedBelow;
							b = bounds;
						}
					}
			}
			isGrounded = (flags & CollisionFlags.CollidedBelow) != 0;
			velocity = (transform.position - start) / Time.deltaTime;
			return flags;
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePosition = 14,
		FreezeRotation = 112
	}

	/// <summary>
	/// Unlike Unity, this Rigidbody is never simulated: nothing falls under useGravity, and the
	/// constraints are only stored.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Collision
	{
		internal Collider other;

		public Transform transform { get { return other.transform; } }
	}

	public static class Physics
	{
		internal static Dictionary<KeyValuePair<Collider, Collider>, bool> pairs = new Dictionary<KeyValuePair<Collider, Collider>, bool> ();

		internal static Collider[] All ()
		{
			return Engine.Live ().Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider> ()).Where (c => c.Live).ToArray ();
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			return Raycast (ray.origin, ray.direction, out hitInfo, float.MaxValue);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit ();
			bool any = false;
			foreach (Collider c in All ()) {
				RaycastHit h;
				if (c.Raycast (new Ray (origin, direction), out h, distance) && (!any || h.distance < hitInfo.distance)) {
					hitInfo = h;
					any = true;
				}
			}
			return any;
		}

		// Each frame: overlapping pairs send the trigger messages (one a trigger) or the collision
		// message (neither a trigger, one with a Rigidbody or CharacterController).
		internal static void Step ()
		{
			Collider[] all = All ();
			var now = new Dictionary<KeyValuePair<Collider, Collider>, bool> ();
			// Unlike Unity, which tests each collider's real shape, this stub decides overlap only
			// by world bounding boxes, so spheres, capsules and rotated boxes touch wherever their
			// boxes do.
			Bounds[] b = all.Select (c => c.bounds).ToArray ();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++) {
					Collider x = all [i], y = all [j];
					if (x.gameObject == y.gameObject || !b [i].Intersects (b [j]))
						continue;
					bool trigger = x.isTrigger || y.isTrigger;
					// Unlike Unity, which needs a Rigidbody or CharacterController on one side
					// before triggers fire, this stub sends trigger messages for any overlapping
					// pair that includes a trigger.
					if (!trigger && !Body (x) && !Body (y))
						continue;
					var key = new KeyValuePair<Collider, Collider> (x, y);
					now [key] = trigger;
					if (!pairs.ContainsKey (key)) {
						if (trigger)
							Send (x, y, "OnTriggerEnter");
						else {
							// Unity also sends OnCollisionStay and OnCollisionExit; this stub only
							// ever sends OnCollisionEnter, and only on the first frame a pair
							// touches.
							Send (x.gameObject, "OnCollisionEnter", new Collision { other = y });
							Send (y.gameObject, "OnCollisionEnter", new Collision { other = x });
						}
					} else if (trigger)
						Send (x, y, "OnTriggerStay");
				}
			foreach (var old in pairs)
				if (old.Value && !now.ContainsKey (old.Key) && old.Key.Key.Live && old.Key.Value.Live)
					Send (old.Key.Key, old.Key.Value, "OnTriggerExit");
			pairs = now;
		}

		static bool Body (Collider c)
		{
			return c.GetComponent<Rigidbody> () != null || c is CharacterController;
		}

		static void Send (Collider x, Collider y, string message)
		{
			Send (x.gameObject, message, y);
			Send (y.gameObject, message, x);
		}

		// As in Unity, disabled behaviours get these messages too.
		static void Send (GameObject o, string message, object arg)
		{
			if (o.destroyed)
				return;
			foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour> ().ToArray ())
				if (!m.destroyed && m.awoken)
					Engine.Call (m, message, arg);
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];

		public Bounds bounds { get { return Bounds.FromPoints (vertices); } }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		public Mesh mesh {
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}
	}
}
