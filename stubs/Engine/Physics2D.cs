// Stand-in for Unity's 2D physics (UnityEngine): Physics2D, Rigidbody2D, Collider2D (Box, Edge), Collision2D.
// Plain: bodies integrate gravity and velocity each fixed step; colliders are world AABBs; overlapping solid
// pairs push the dynamic body out along the axis of least penetration and stop it (full friction); Enter/Stay/Exit messages as Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public static class Physics2D
	{
		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

		sealed class Contact { public Collider2D a, b; public bool trigger; public Collision2D forA, forB; }
		static readonly Dictionary<(Collider2D, Collider2D), Contact> s_Contacts = new Dictionary<(Collider2D, Collider2D), Contact>();

		internal static void Reset()
		{
			gravity = new Vector2(0f, -9.81f);
			s_Contacts.Clear();
		}

		static bool Live(Collider2D c)
		{
			if (c.m_Destroyed || !c.isActiveAndEnabled) return false;
			Rigidbody2D rb = c.attachedRigidbody;
			return rb == null || rb.simulated;
		}

		static bool Dynamic(Rigidbody2D rb) => rb != null && !rb.isKinematic;

		internal static void Step(float dt)
		{
			foreach (Rigidbody2D rb in Engine.s_Components.OfType<Rigidbody2D>().ToArray())
				if (!rb.m_Destroyed && rb.simulated && rb.gameObject.activeInHierarchy) rb.Integrate(dt);

			Collider2D[] cols = Engine.s_Components.OfType<Collider2D>().Where(Live).ToArray();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					if (!Live(a) || !Live(b)) continue;
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb) continue;
					var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
					s_Contacts.TryGetValue(key, out Contact contact);
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !Dynamic(ra) && !Dynamic(rb))
					{
						if (contact != null) End(key, contact);
						continue;
					}
					Bounds ba = a.bounds, bb = b.bounds;
					bool overlap = ba.min.x <= bb.max.x && ba.max.x >= bb.min.x && ba.min.y <= bb.max.y && ba.max.y >= bb.min.y;
					if (!overlap) { if (contact != null) End(key, contact); continue; }
					if (trigger)
					{
						if (contact != null) continue;
						s_Contacts[key] = new Contact { a = a, b = b, trigger = true };
						SendBoth(a, b, "OnTriggerEnter2D", b, a);
						continue;
					}
					Collision2D ca, cb;
					Resolve(a, b, ra, rb, ba, bb, out ca, out cb);
					if (contact == null)
					{
						s_Contacts[key] = new Contact { a = a, b = b, forA = ca, forB = cb };
						SendBoth(a, b, "OnCollisionEnter2D", ca, cb);
					}
					else
					{
						bool same = contact.a == a;
						contact.forA = same ? ca : cb;
						contact.forB = same ? cb : ca;
						SendBoth(a, b, "OnCollisionStay2D", ca, cb);
					}
				}

			// Pairs whose collider was disabled, deactivated or destroyed end (Exit for collisions).
			foreach (var kv in s_Contacts.ToArray())
				if (!Live(kv.Value.a) || !Live(kv.Value.b)) End(kv.Key, kv.Value);
		}

		static void End((Collider2D, Collider2D) key, Contact c)
		{
			s_Contacts.Remove(key);
			if (c.trigger) SendBoth(c.a, c.b, "OnTriggerExit2D", c.b, c.a);
			else SendBoth(c.a, c.b, "OnCollisionExit2D", c.forA, c.forB);
		}

		// Triggers end silently when a side is gone; collisions send Exit as Unity.
		static void SendBoth(Collider2D a, Collider2D b, string message, object argA, object argB)
		{
			if (message == "OnTriggerExit2D" && (!Live(a) || !Live(b))) return;
			SendTo(a, message, argA);
			SendTo(b, message, argB);
		}

		static void SendTo(Collider2D c, string message, object arg)
		{
			if (!c.m_GameObject.activeInHierarchy) return;
			Engine.Send(c.m_GameObject, message, arg);
			Rigidbody2D rb = c.attachedRigidbody;
			if (rb != null && rb.m_GameObject != c.m_GameObject) Engine.Send(rb.m_GameObject, message, arg);
		}

		// Pushes the dynamic side(s) out along the axis of least penetration and builds both sides' Collision2D.
		static void Resolve(Collider2D a, Collider2D b, Rigidbody2D ra, Rigidbody2D rb, Bounds ba, Bounds bb, out Collision2D ca, out Collision2D cb)
		{
			float px = Mathf.Min(ba.max.x - bb.min.x, bb.max.x - ba.min.x);
			float py = Mathf.Min(ba.max.y - bb.min.y, bb.max.y - ba.min.y);
			// A dynamic side whose centre is beyond the other's ends is on a corner: it slides off sideways.
			bool corner = Dynamic(ra) && (ba.center.x < bb.min.x || ba.center.x > bb.max.x)
				|| Dynamic(rb) && (bb.center.x < ba.min.x || bb.center.x > ba.max.x);
			int axis = corner || px < py ? 0 : 1;
			float pen = axis == 0 ? px : py;
			float dir = ba.center[axis] < bb.center[axis] ? -1f : 1f;   // the way a moves away from b
			Vector3 normalA = Vector3.zero;
			normalA[axis] = dir;
			Vector2 relative = (ra != null ? ra.velocity : Vector2.zero) - (rb != null ? rb.velocity : Vector2.zero);
			float shareA = Dynamic(ra) ? (Dynamic(rb) ? 0.5f : 1f) : 0f, shareB = Dynamic(rb) ? 1f - shareA : 0f;
			if (shareA > 0f) Push(ra, normalA, pen * shareA);
			if (shareB > 0f) Push(rb, -normalA, pen * shareB);

			// The contact point: the touching surface on the contact axis, the overlap's centre on the other.
			int other = 1 - axis;
			Vector3 point = Vector3.zero;
			point[other] = (Mathf.Max(ba.min[other], bb.min[other]) + Mathf.Min(ba.max[other], bb.max[other])) * 0.5f;
			point[axis] = (dir > 0 ? bb.max[axis] : bb.min[axis]) - dir * pen * shareB;
			ca = new Collision2D(b, a, rb, new ContactPoint2D(point, normalA, b, a), relative);
			cb = new Collision2D(a, b, ra, new ContactPoint2D(point, -normalA, a, b), -relative);
		}

		static void Push(Rigidbody2D body, Vector3 normal, float distance)
		{
			body.transform.position += normal * distance;
			// A body moving into the surface stops there: no bounce, and full friction along it.
			if (Vector2.Dot(body.velocity, normal) < 0f) body.velocity = Vector2.zero;
		}
	}

	public sealed class Rigidbody2D : Component
	{
		public float gravityScale = 1f, mass = 1f, drag, angularVelocity;
		public bool isKinematic, simulated = true;
		Vector2 m_Velocity;
		[NonSerialized] bool m_Sleeping;

		public Vector2 velocity { get => m_Velocity; set { m_Velocity = value; m_Sleeping = false; } }
		public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
		public void MovePosition(Vector2 p) => position = p;
		public void Sleep() => m_Sleeping = true;
		public void WakeUp() => m_Sleeping = false;

		public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (isKinematic) return;
			velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
		}

		internal void Integrate(float dt)
		{
			if (isKinematic || m_Sleeping) return;
			m_Velocity += Physics2D.gravity * gravityScale * dt;
			m_Velocity *= Mathf.Clamp01(1f - drag * dt);
			transform.position += (Vector3)(m_Velocity * dt);
			if (angularVelocity != 0f) transform.Rotate(0f, 0f, angularVelocity * dt);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();
		public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);

		protected static Bounds Around(Transform t, IEnumerable<Vector2> localPoints)
		{
			Bounds? b = null;
			foreach (Vector2 p in localPoints)
			{
				Vector3 w = t.TransformPoint(p);
				if (b == null) b = new Bounds(w, Vector3.zero);
				else { Bounds x = b.Value; x.Encapsulate(w); b = x; }
			}
			return b ?? new Bounds(t.position, Vector3.zero);
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public override Bounds bounds
		{
			get
			{
				Vector2 h = size * 0.5f;
				return Around(transform, new[] { offset - h, offset + h, offset + new Vector2(h.x, -h.y), offset + new Vector2(-h.x, h.y) });
			}
		}
	}

	public sealed class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
		public float edgeRadius = 0.01f;
		public int pointCount => points.Length;
		public override Bounds bounds
		{
			get
			{
				Bounds b = Around(transform, points.Select(p => p + offset));
				b.extents += new Vector3(edgeRadius, edgeRadius, 0f);
				return b;
			}
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; }
		public Vector2 normal { get; }
		public Collider2D collider { get; }
		public Collider2D otherCollider { get; }
		internal ContactPoint2D(Vector2 point, Vector2 normal, Collider2D collider, Collider2D otherCollider)
		{
			this.point = point; this.normal = normal; this.collider = collider; this.otherCollider = otherCollider;
		}
	}

	// As seen by one side: gameObject, collider, rigidbody and transform are the other side's.
	public class Collision2D
	{
		public Collider2D collider { get; }
		public Collider2D otherCollider { get; }
		public Rigidbody2D rigidbody { get; }
		public ContactPoint2D[] contacts { get; }
		public Vector2 relativeVelocity { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;

		internal Collision2D(Collider2D collider, Collider2D otherCollider, Rigidbody2D rigidbody, ContactPoint2D contact, Vector2 relativeVelocity)
		{
			this.collider = collider;
			this.otherCollider = otherCollider;
			this.rigidbody = rigidbody;
			contacts = new[] { contact };
			this.relativeVelocity = relativeVelocity;
		}
	}
}
