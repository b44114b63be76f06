// Stand-in for Unity's physics types: colliders, Rigidbody, Ray, RaycastHit, Physics, Physics2D, Collision (engine not available here).
using System;

namespace UnityEngine
{
	public struct Ray
	{
		internal Vector3 origin, direction;

		/// <summary>
		/// The direction is kept as given, while Unity's Ray normalizes it, so box hits report
		/// distance in multiples of the direction's length.
		/// </summary>
		internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		Collider hitCollider;
		internal float distance;

		internal RaycastHit(Collider c, float d) { hitCollider = c; distance = d; }

		public Collider collider { get { return hitCollider; } }

		// The hit body's transform: its Rigidbody's if the collider belongs to one, as in Unity.
		public Transform transform
		{
			get {
				if (hitCollider == null) return null;
				for (Transform t = hitCollider.transform; t != null; t = t.parentT)
					if (t.go.GetComponent<Rigidbody>() != null) return t;
				return hitCollider.transform;
			}
		}
	}

	// Bounds: an axis-aligned box of one unit scaled by the lossy scale around the transform's position.
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		internal virtual void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 p = transform.position, s = transform.LossyScale;
			Vector3 h = new Vector3(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2);
			min = p - h;
			max = p + h;
		}

		internal virtual bool Hit(Ray ray, out float dist)
		{
			Bounds(out Vector3 min, out Vector3 max);
			float t0 = 0, t1 = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			dist = 0;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				if (a > b) { float t = a; a = b; b = t; }
				t0 = Math.Max(t0, a);
				t1 = Math.Min(t1, b);
				if (t0 > t1) return false;
			}
			dist = t0;
			return true;
		}

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Bounds(out Vector3 min, out Vector3 max);
			return new Vector3(Math.Max(min.x, Math.Min(max.x, position.x)), Math.Max(min.y, Math.Min(max.y, position.y)), Math.Max(min.z, Math.Min(max.z, position.z)));
		}
	}

	// A sphere of radius times the largest lossy scale.
	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;

		float R
		{
			get {
				Vector3 s = transform.LossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 p = transform.position;
			float r = R;
			min = p - new Vector3(r, r, r);
			max = p + new Vector3(r, r, r);
		}

		internal override bool Hit(Ray ray, out float dist)
		{
			Vector3 m = ray.origin - transform.position, d = ray.direction;
			float a = Vector3.Dot(d, d), b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - R * R;
			dist = 0;
			if (a == 0) return false;
			float disc = b * b - a * c;
			if (disc < 0) return false;
			float sq = (float)Math.Sqrt(disc);
			float t = (-b - sq) / a;
			if (t < 0) t = (-b + sq) / a;
			if (t < 0) return false;
			dist = t * (float)Math.Sqrt(a);
			return true;
		}
	}

	/// <summary>
	/// It is hit-tested as the inherited unit box, while Unity tests against the actual mesh.
	/// </summary>
	public class MeshCollider : Collider { }

	// A box of one unit scaled by the lossy scale around the position, in x and y.
	public class Collider2D : Behaviour
	{
		internal bool Contains(Vector2 p)
		{
			Vector3 c = transform.position, s = transform.LossyScale;
			return Math.Abs(p.x - c.x) <= Math.Abs(s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(s.y) / 2;
		}
	}

	public partial class Collision
	{
		public Transform transform { get; }
	}

	public enum ForceMode { Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotation = 112, FreezeAll = 126
	}

	// Not simulated: it keeps what is set. A force changes the velocity by one step of 1/60 s (mass 1).
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public Vector3 angularVelocity { get; set; }

		public RigidbodyConstraints constraints { get; set; }

		public bool isKinematic { get; set; }

		public bool useGravity { get; set; } = true;

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set {
				if (value) constraints |= RigidbodyConstraints.FreezeRotation;
				else constraints &= ~RigidbodyConstraints.FreezeRotation;
			}
		}

		/// <summary>
		/// The mode is ignored and every call adds force * Time.step to velocity; Unity scales by
		/// mass and its fixed timestep according to the mode.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + Vector3.Mul(force, Time.step); }

		public void AddRelativeForce(float x, float y, float z)
		{
			velocity = velocity + Vector3.Mul(transform.Rotation * new Vector3(x, y, z), Time.step);
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Layer masks and triggers are not considered, and a ray that starts inside a collider
		/// still hits it, at 0 for boxes or at the exit point for spheres, while Unity skips
		/// colliders that contain the origin.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (GameObject go in Engine.objects) {
				if (!go.ActiveInHierarchy) continue;
				foreach (Component c in go.components) {
					if (!(c is Collider col) || !col.enabled || c.destroyed) continue;
					if (col.Hit(ray, out float d) && d <= maxDistance && (!any || d < hitInfo.distance)) {
						hitInfo = new RaycastHit(col, d);
						any = true;
					}
				}
			}
			return any;
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach (GameObject go in Engine.objects) {
				if (!go.ActiveInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is Collider2D col && col.enabled && !c.destroyed && col.Contains(point)) return col;
			}
			return null;
		}
	}
}
