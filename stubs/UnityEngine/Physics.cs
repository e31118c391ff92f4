// Stand-in for Unity's 2D physics: axis-aligned boxes, Linecast, trigger messages and falling bodies
// (see ENGINE.md).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Treats every enabled BoxCollider2D on an active object as an axis-aligned box: Linecast
	/// returns the nearest box on a masked layer that the segment crosses, and Step moves
	/// non-kinematic bodies, then sends trigger enter and exit messages by comparing this frame's
	/// overlaps with the last frame's.
	/// </summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);

		internal Vector2 Min => Center - Half;
		internal Vector2 Max => Center + Half;
		Vector3 Center => transform.position + Vector3.Scale (offset, transform.lossyScale);
		Vector3 Half {
			get {
				Vector3 scale = transform.lossyScale;
				return new Vector3 (System.Math.Abs (size.x * scale.x) / 2, System.Math.Abs (size.y * scale.y) / 2);
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float gravityScale = 1;
		public Vector2 velocity;
		float angularVelocity;

		/// <summary>
		/// Divides by a fixed 60 with no mass, whereas Unity's default force mode scales by the
		/// fixed time step over mass.
		/// </summary>
		public void AddForce (Vector2 force) => velocity = (Vector3)velocity + (Vector3)force / 60f;
		public void AddTorque (float torque) => angularVelocity += torque / 60f;

		internal void Move ()
		{
			velocity.y -= 9.81f * gravityScale * Time.deltaTime;
			// Bodies get no collision response, so solid boxes do not stop them as they would in
			// Unity.
			transform.position += (Vector3)velocity * Time.deltaTime;
			transform.Rotate (new Vector3 (0, 0, angularVelocity * Time.deltaTime));
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 normal;
		public float distance;
		public Transform transform => collider?.transform;
		public static implicit operator bool (RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		/// <summary>Every enabled box on an active object.</summary>
		internal static List<BoxCollider2D> Colliders () =>
			Engine.components.OfType<BoxCollider2D> ().Where (c => c.enabled && c.gameObject.activeInHierarchy).ToList ();

		/// <summary>The nearest box of a layer in the mask that the segment crosses or starts in.</summary>
		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask)
		{
			var best = new RaycastHit2D { distance = float.MaxValue };
			float dx = end.x - start.x, dy = end.y - start.y, length = (float)System.Math.Sqrt (dx * dx + dy * dy);
			foreach (var c in Colliders ().Where (c => (layerMask & (1 << c.gameObject.layer)) != 0)) {
				float enter = 0, exit = 1;
				var normal = new Vector2 ();
				if (!Clip (start.x, dx, c.Min.x, c.Max.x, ref enter, ref exit, ref normal, new Vector2 (dx > 0 ? -1 : 1, 0))
				    || !Clip (start.y, dy, c.Min.y, c.Max.y, ref enter, ref exit, ref normal, new Vector2 (0, dy > 0 ? -1 : 1))
				    || enter * length >= best.distance)
					continue;
				best = new RaycastHit2D { collider = c, normal = normal, distance = enter * length };
			}
			return best.collider == null ? new RaycastHit2D () : best;
		}

		static bool Clip (float from, float delta, float min, float max, ref float enter, ref float exit, ref Vector2 normal, Vector2 side)
		{
			if (delta == 0)
				return from >= min && from <= max;
			float t0 = (min - from) / delta, t1 = (max - from) / delta;
			if (t0 > t1)
				(t0, t1) = (t1, t0);
			if (t0 > enter) {
				enter = t0;
				normal = side;
			}
			exit = System.Math.Min (exit, t1);
			return enter <= exit;
		}

		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();

		/// <summary>Moves the falling bodies, then sends trigger enter and exit messages.</summary>
		internal static void Step ()
		{
			foreach (var body in Engine.components.OfType<Rigidbody2D> ().Where (b => !b.isKinematic && b.gameObject.activeInHierarchy).ToList ())
				body.Move ();
			var boxes = Colliders ().Where (c => !c.Gone ()).ToList ();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes [i], b = boxes [j];
					if ((a.isTrigger || b.isTrigger) && !a.transform.IsUnder (b.transform) && !b.transform.IsUnder (a.transform)
					    && a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y)
						now.Add ((a, b));
				}
			foreach (var pair in now.Where (p => !touching.Contains (p)).ToList ())
				Notify (pair, "OnTriggerEnter2D");
			foreach (var pair in touching.Where (p => !now.Contains (p)).ToList ())
				Notify (pair, "OnTriggerExit2D");
			touching = now;
		}

		internal static void Reset () => touching.Clear ();

		static void Notify ((BoxCollider2D a, BoxCollider2D b) pair, string message)
		{
			Tell (pair.a, pair.b, message);
			Tell (pair.b, pair.a, message);
		}

		static void Tell (BoxCollider2D self, BoxCollider2D other, string message)
		{
			if (self.destroyed)
				return;
			var receivers = new List<GameObject> { self.gameObject };
			for (Transform t = self.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody2D> () != null) {
					if (t.gameObject != self.gameObject)
						receivers.Add (t.gameObject);
					break;
				}
			foreach (var go in receivers)
				foreach (var script in go.components.OfType<MonoBehaviour> ().ToList ())
					Engine.Send (script, message, other);
		}
	}
}
