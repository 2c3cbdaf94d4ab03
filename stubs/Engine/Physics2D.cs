// Stand-in for Unity's 2D physics (UnityEngine): Physics2D, Rigidbody2D, Collider2D (Box, Edge), Collision2D.
// Plain: bodies integrate gravity and velocity each fixed step; colliders are world AABBs; overlapping solid
// pairs push the dynamic body out along the axis of least penetration and stop it (full friction); Enter/Exit messages
// as Unity, for triggers Enter only.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Impulse }

	public static class Physics2D
	{
		public static Vector2 gravity { get; } = new Vector2(0f, -9.81f);

		sealed class Contact { public Collider2D a, b; public bool trigger; public Collision2D forA, forB; }
		static readonly Dictionary<(Collider2D, Collider2D), Contact> s_Contacts = new Dictionary<(Collider2D, Collider2D), Contact>();

		internal static void Reset()
		{
			s_Contacts.Clear();
		}

		static bool Live(Collider2D c) => !c.m_Destroyed && c.isActiveAndEnabled;

		static bool Dynamic(Rigidbody2D rb) => rb != null && !rb.isKinematic;

		internal static void Step(float dt)
		{
			foreach (Rigidbody2D rb in Engine.s_Components.OfType<Rigidbody2D>().ToArray())
				if (!rb.m_Destroyed && rb.gameObject.activeInHierarchy) rb.Integrate(dt);

			Collider2D[] cols = Engine.s_Components.OfType<Collider2D>().Where(Live).ToArray();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					if (!Live(a) || !Live(b)) continue;
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb) continue;
					var key = (a, b);   // the registry keeps its order, so a pair always comes the same way round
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
				}

			// Pairs whose collider was disabled, deactivated or destroyed end (Exit for collisions).
			foreach (var kv in s_Contacts.ToArray())
				if (!Live(kv.Value.a) || !Live(kv.Value.b)) End(kv.Key, kv.Value);
		}

		// Collisions send Exit as Unity; triggers end silently.
		static void End((Collider2D, Collider2D) key, Contact c)
		{
			s_Contacts.Remove(key);
			if (!c.trigger) SendBoth(c.a, c.b, "OnCollisionExit2D", c.forA, c.forB);
		}

		static void SendBoth(Collider2D a, Collider2D b, string message, object argA, object argB)
		{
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
			float shareA = Dynamic(ra) ? (Dynamic(rb) ? 0.5f : 1f) : 0f, shareB = Dynamic(rb) ? 1f - shareA : 0f;
			if (shareA > 0f) Push(ra, normalA, pen * shareA);
			if (shareB > 0f) Push(rb, -normalA, pen * shareB);

			// The contact point: the touching surface on the contact axis, the overlap's centre on the other.
			int other = 1 - axis;
			Vector3 point = Vector3.zero;
			point[other] = (Mathf.Max(ba.min[other], bb.min[other]) + Mathf.Min(ba.max[other], bb.max[other])) * 0.5f;
			point[axis] = (dir > 0 ? bb.max[axis] : bb.min[axis]) - dir * pen * shareB;
			ca = new Collision2D(b, new ContactPoint2D(point));
			cb = new Collision2D(a, new ContactPoint2D(point));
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
		public float gravityScale = 1f, mass = 1f;
		public bool isKinematic;
		public Vector2 velocity { get; set; }

		public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / mass;   // an impulse, the one mode

		internal void Integrate(float dt)
		{
			if (isKinematic) return;
			velocity += Physics2D.gravity * gravityScale * dt;
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();
		public abstract Bounds bounds { get; }

		protected static Bounds Around(Transform t, Vector2[] localPoints)
		{
			Bounds b = new Bounds(t.TransformPoint(localPoints[0]), Vector3.zero);
			for (int i = 1; i < localPoints.Length; i++) b.Encapsulate(t.TransformPoint(localPoints[i]));
			return b;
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
				return Around(transform, new[] { new Vector2(-h.x, -h.y), h, new Vector2(h.x, -h.y), new Vector2(-h.x, h.y) });
			}
		}
	}

	public sealed class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
		public override Bounds bounds
		{
			get
			{
				Bounds b = Around(transform, points);
				b.extents += new Vector3(0.01f, 0.01f, 0f);   // the edge's radius
				return b;
			}
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; }
		internal ContactPoint2D(Vector2 point) { this.point = point; }
	}

	// As seen by one side: collider and gameObject are the other side's.
	public class Collision2D
	{
		public Collider2D collider { get; }
		public ContactPoint2D[] contacts { get; }
		public GameObject gameObject => collider.gameObject;

		internal Collision2D(Collider2D collider, ContactPoint2D contact)
		{
			this.collider = collider;
			contacts = new[] { contact };
		}
	}
}
