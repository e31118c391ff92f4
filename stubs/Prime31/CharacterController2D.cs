// Small working replacement for Prime31's CharacterController2D, written from its callers: move() slides
// the object's box along x, then y, stopping at the solid boxes of the platform layers (see ENGINE.md).
using System;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class CharacterController2D : MonoBehaviour
	{
		const float skin = 0.0001f;
		public LayerMask platformMask;
		public LayerMask oneWayPlatformMask;
		public bool ignoreOneWayPlatformsThisFrame;
		public bool isGrounded;
		public Vector3 velocity;

		public event Action<RaycastHit2D> onControllerCollidedEvent;
		public event Action<Collider2D> onTriggerEnterEvent;
		public event Action<Collider2D> onTriggerExitEvent;

		public void move (Vector3 deltaMovement)
		{
			isGrounded = false;
			var moved = new Vector3 (Sweep (0, deltaMovement.x), 0);
			transform.position += moved;
			moved.y = Sweep (1, deltaMovement.y);
			transform.position += new Vector3 (0, moved.y);
			ignoreOneWayPlatformsThisFrame = false;
			if (Time.deltaTime > 0)
				velocity = moved / Time.deltaTime;
		}

		/// <summary>How far the box can go along the axis (0 for x, 1 for y) before it meets a solid box.</summary>
		float Sweep (int axis, float distance)
		{
			if (distance == 0)
				return 0;
			var box = GetComponent<BoxCollider2D> ();
			float[] min = { box.Min.x, box.Min.y }, max = { box.Max.x, box.Max.y };
			int other = 1 - axis;
			float away = distance > 0 ? -1 : 1;
			BoxCollider2D met = null;
			foreach (var c in Physics2D.Colliders ().Where (c => !c.isTrigger && !c.transform.IsUnder (transform))) {
				float[] cMin = { c.Min.x, c.Min.y }, cMax = { c.Max.x, c.Max.y };
				bool solid = (platformMask & (1 << c.gameObject.layer)) != 0;
				bool oneWay = (oneWayPlatformMask & (1 << c.gameObject.layer)) != 0 && axis == 1 && distance < 0 && !ignoreOneWayPlatformsThisFrame;
				if (!solid && !oneWay || cMin [other] >= max [other] - skin || cMax [other] <= min [other] + skin)
					continue;
				float gap = distance > 0 ? cMin [axis] - max [axis] : cMax [axis] - min [axis];
				if (distance > 0 ? gap >= -skin && gap < distance : gap <= skin && gap > distance) {
					distance = distance > 0 ? Math.Max (gap, 0) : Math.Min (gap, 0);
					met = c;
				}
			}
			if (met != null) {
				var hit = new RaycastHit2D { collider = met, distance = Math.Abs (distance), normal = axis == 0 ? new Vector2 (away, 0) : new Vector2 (0, away) };
				isGrounded |= axis == 1 && away > 0;
				onControllerCollidedEvent?.Invoke (hit);
			}
			return distance;
		}

		void OnTriggerEnter2D (Collider2D col) => onTriggerEnterEvent?.Invoke (col);

		void OnTriggerExit2D (Collider2D col) => onTriggerExitEvent?.Invoke (col);
	}
}
