// Stands in for Unity's 3D physics, reduced to what a shot needs: each fixed step moves every Rigidbody by its velocity
// under Physics.gravity (drag, forces, constraints), in sub-steps so a fast ball cannot skip a thin collider; a collider
// touched by a moving body sends OnTriggerEnter/OnTriggerExit (either side a trigger) or OnCollisionEnter/OnCollisionExit
// to the MonoBehaviours of both sides, and a solid contact pushes the body out and bounces it (PhysicMaterial.bounciness,
// 0.6 when none is set; no bounce under Physics.bounceThreshold) and slows its sliding along the surface by the
// material's dynamicFriction (none when not set). Shapes are boxes (axis-aligned bounds) and spheres.
// Raycast tests rays against the same shapes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		[SerializeField] Vector3 m_Velocity, m_AngularVelocity;
		[SerializeField] float m_Mass = 1f, m_Drag, m_AngularDrag = 0.05f;
		[SerializeField] bool m_UseGravity = true, m_IsKinematic;
		[SerializeField] RigidbodyInterpolation m_Interpolate;
		[SerializeField] RigidbodyConstraints m_Constraints;
		internal Vector3 m_Force, m_Accel;

		public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
		public Vector3 angularVelocity { get => m_AngularVelocity; set => m_AngularVelocity = value; }
		public float mass { get => m_Mass; set => m_Mass = Mathf.Max(value, 1e-7f); }
		public float drag { get => m_Drag; set => m_Drag = value; }
		public float angularDrag { get => m_AngularDrag; set => m_AngularDrag = value; }
		public bool useGravity { get => m_UseGravity; set => m_UseGravity = value; }
		public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
		public bool freezeRotation { get => (m_Constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; set => m_Constraints = value ? m_Constraints | RigidbodyConstraints.FreezeRotation : m_Constraints & ~RigidbodyConstraints.FreezeRotation; }
		public RigidbodyConstraints constraints { get => m_Constraints; set => m_Constraints = value; }
		public RigidbodyInterpolation interpolation { get => m_Interpolate; set => m_Interpolate = value; }
		public bool detectCollisions { get; set; } = true;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void Sleep() { m_Velocity = Vector3.zero; m_AngularVelocity = Vector3.zero; }

		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: m_Force += force; break;
				case ForceMode.Acceleration: m_Accel += force; break;
				case ForceMode.Impulse: m_Velocity += force / m_Mass; break;
				case ForceMode.VelocityChange: m_Velocity += force; break;
			}
		}
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z), ForceMode.Force);
		public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
		public float bounciness { get; set; }
		public float dynamicFriction { get; set; }
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;
		[SerializeField] PhysicMaterial m_Material;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
		/// <summary>
		/// Both properties read and write one field, so material hands back the shared asset
		/// itself; in Unity, reading material gives a copy owned by this collider, and editing it
		/// leaves the shared material untouched.
		/// </summary>
		public PhysicMaterial material { get => m_Material; set => m_Material = value; }
		public PhysicMaterial sharedMaterial { get => m_Material; set => m_Material = value; }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_Parent)
				{
					var rb = t.m_GameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
		internal bool Live => !m_Destroyed && m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
		internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }
		internal virtual bool IsSphere(out Vector3 center, out float radius) { center = default; radius = 0f; return false; }
		public Bounds bounds
		{
			get
			{
				if (IsSphere(out var c, out var r)) return new Bounds(c, new Vector3(2 * r, 2 * r, 2 * r));
				LocalBox(out var lc, out var ls);
				Vector3 e = ls * 0.5f;
				var b = new Bounds(transform.TransformPoint(lc), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(lc + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return b;
			}
		}
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			if (!Physics.RayTest(this, ray, out float d) || d > maxDistance) return false;
			hitInfo = new RaycastHit { m_Point = ray.GetPoint(d), m_Distance = d, m_Collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] Vector3 m_Size = new Vector3(1f, 1f, 1f);
		public Vector3 center { get => m_Center; set => m_Center = value; }
		public Vector3 size { get => m_Size; set => m_Size = value; }
		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = m_Center; s = m_Size; }
	}

	public class SphereCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] float m_Radius = 0.5f;
		public Vector3 center { get => m_Center; set => m_Center = value; }
		public float radius { get => m_Radius; set => m_Radius = value; }
		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = m_Center; s = new Vector3(2 * m_Radius, 2 * m_Radius, 2 * m_Radius); }
		internal override bool IsSphere(out Vector3 c, out float r)
		{
			c = transform.TransformPoint(m_Center);
			Vector3 ls = transform.lossyScale;
			r = m_Radius * Mathf.Max(Mathf.Abs(ls.x), Mathf.Max(Mathf.Abs(ls.y), Mathf.Abs(ls.z)));
			return true;
		}
	}

	public struct ContactPoint
	{
		internal Vector3 m_Point, m_Normal;
		internal Collider m_This, m_Other;
		public Vector3 point => m_Point;
	}

	public class Collision
	{
		internal Collider m_Collider;
		internal Rigidbody m_Rigidbody;
		internal ContactPoint[] m_Contacts;
		internal Vector3 m_RelativeVelocity, m_Impulse;
		public Transform transform => m_Rigidbody != null ? m_Rigidbody.transform : m_Collider?.transform;
		public GameObject gameObject => m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider?.gameObject;
		public ContactPoint[] contacts => m_Contacts;
		public Vector3 impulse => m_Impulse;
	}

	public struct RaycastHit
	{
		internal Vector3 m_Point, m_Normal;
		internal float m_Distance;
		internal Collider m_Collider;
		public Vector3 point { get => m_Point; set => m_Point = value; }
		public float distance { get => m_Distance; set => m_Distance = value; }
		public Transform transform => m_Collider != null ? m_Collider.transform : null;
	}

	public class Physics
	{
		protected Physics() { }
		public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		public static float bounceThreshold { get; set; } = 2f;
		public static bool queriesHitTriggers { get; set; } = true;
		internal const float DefaultBounce = 0.6f;
		static readonly HashSet<(Collider, Collider)> s_Ignored = new HashSet<(Collider, Collider)>();

		// ---- raycasts ----
		public static bool Raycast(Ray ray) => Raycast(ray, out _, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, float maxDistance, int layerMask = DefaultRaycastLayers) => Raycast(ray, out _, maxDistance, layerMask);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			hitInfo = default;
			bool any = false;
			foreach (var c in Engine.s_Colliders.ToArray())
			{
				if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.isTrigger && (q == QueryTriggerInteraction.Ignore || q == QueryTriggerInteraction.UseGlobal && !queriesHitTriggers)) continue;
				if (!RayTest(c, ray, out float d) || d > maxDistance || any && d >= hitInfo.m_Distance) continue;
				any = true;
				hitInfo = new RaycastHit { m_Point = ray.GetPoint(d), m_Distance = d, m_Collider = c, m_Normal = -ray.direction };
			}
			return any;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction) => Raycast(new Ray(origin, direction), out _, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

		internal static bool RayTest(Collider c, Ray ray, out float dist)
		{
			dist = 0f;
			Vector3 o = ray.origin, d = ray.direction;
			if (c.IsSphere(out var sc, out var r))
			{
				Vector3 m = o - sc;
				float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - r * r;
				if (cc > 0f && b > 0f) return false;
				float disc = b * b - cc;
				if (disc < 0f) return false;
				// A ray whose origin lies inside the sphere hits it at distance 0, as the box test
				// below does with tmin starting at 0; Unity's raycasts do not report a collider
				// that contains the ray origin.
				dist = Mathf.Max(0f, -b - Mathf.Sqrt(disc));
				return true;
			}
			Bounds bb = c.bounds; Vector3 mn = bb.min, mx = bb.max;
			float tmin = 0f, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			dist = tmin;
			return true;
		}

		// ---- simulation ----
		sealed class Contact { public Collider A, B; public bool Trigger; public Vector3 Point, Normal, RelVel; }
		static Dictionary<(Collider, Collider), Contact> s_Prev = new Dictionary<(Collider, Collider), Contact>();
		const float Skin = 0.005f;

		static bool Overlap(Collider a, Collider b, out Vector3 normal, out float pen, out Vector3 point)
		{
			normal = Vector3.up; pen = 0f; point = Vector3.zero;
			bool sa = a.IsSphere(out var ca, out var ra), sb = b.IsSphere(out var cb, out var rb);
			if (sa && sb)
			{
				Vector3 d = ca - cb; float m = d.magnitude;
				if (m > ra + rb + Skin) return false;
				normal = m > 1e-6f ? d / m : Vector3.up; pen = ra + rb - m; point = cb + normal * rb;
				return true;
			}
			if (sa || sb)
			{
				Vector3 c = sa ? ca : cb; float r = sa ? ra : rb;
				Bounds box = (sa ? b : a).bounds; Vector3 mn = box.min, mx = box.max;
				Vector3 q = new Vector3(Mathf.Clamp(c.x, mn.x, mx.x), Mathf.Clamp(c.y, mn.y, mx.y), Mathf.Clamp(c.z, mn.z, mx.z));
				Vector3 d = c - q; float m = d.magnitude;
				if (m > r + Skin) return false;
				if (m > 1e-6f) { normal = d / m; pen = r - m; }
				else { BoxPush(c, mn, mx, out normal, out pen); pen += r; }
				if (!sa) normal = -normal;
				point = q;
				return true;
			}
			Bounds ab = a.bounds, bb = b.bounds;
			Vector3 amn = ab.min, amx = ab.max, bmn = bb.min, bmx = bb.max;
			float best = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o1 = amx[i] - bmn[i], o2 = bmx[i] - amn[i];
				if (o1 < -Skin || o2 < -Skin) return false;
				float o = Mathf.Min(o1, o2);
				if (o < best) { best = o; var n = Vector3.zero; n[i] = o1 < o2 ? -1f : 1f; normal = n; }
			}
			pen = best; point = ab.center;
			return true;
		}
		static void BoxPush(Vector3 c, Vector3 mn, Vector3 mx, out Vector3 normal, out float pen)
		{
			normal = Vector3.up; pen = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float dlo = c[i] - mn[i], dhi = mx[i] - c[i];
				if (dlo < pen) { pen = dlo; var n = Vector3.zero; n[i] = -1f; normal = n; }
				if (dhi < pen) { pen = dhi; var n = Vector3.zero; n[i] = 1f; normal = n; }
			}
		}

		internal static void Simulate(float dt)
		{
			var now = new Dictionary<(Collider, Collider), Contact>();
			var colliders = Engine.s_Colliders.FindAll(c => c.Live);
			foreach (var body in Engine.s_Bodies.ToArray())
			{
				if (body.m_Destroyed || !body.gameObject.activeInHierarchy) continue;
				var own = colliders.FindAll(c => c.attachedRigidbody == body);
				Vector3 v = body.velocity;
				bool dynamic = !body.isKinematic;
				if (dynamic)
				{
					if (body.useGravity) v += gravity * dt;
					v += (body.m_Force / body.mass + body.m_Accel) * dt;
					v *= Mathf.Clamp01(1f - body.drag * dt);
					var k = body.constraints;
					if ((k & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
					if ((k & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
					if ((k & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
					Vector3 w = body.angularVelocity * Mathf.Clamp01(1f - body.angularDrag * dt);
					body.angularVelocity = w;
					if (w.sqrMagnitude > 1e-10f && !body.freezeRotation)
						body.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w.normalized) * body.transform.rotation;
				}
				body.m_Force = Vector3.zero; body.m_Accel = Vector3.zero;
				float minExtent = 0.5f;
				foreach (var c in own) { var e = c.bounds.extents; minExtent = Mathf.Min(minExtent, Mathf.Min(e.x, Mathf.Min(e.y, e.z))); }
				int steps = dynamic ? Mathf.Clamp(Mathf.CeilToInt(v.magnitude * dt / Mathf.Max(0.01f, minExtent)), 1, 32) : 1;
				float h = dt / steps;
				for (int s = 0; s < steps; s++)
				{
					if (dynamic) body.transform.position += v * h;
					if (!body.detectCollisions) continue;
					foreach (var a in own)
						foreach (var b in colliders)
						{
							if (b == a || own.Contains(b) || s_Ignored.Contains((a, b)) || !b.Live || !a.Live) continue;
							Rigidbody brb = b.attachedRigidbody;
							bool trigger = a.isTrigger || b.isTrigger;
							bool bDynamic = brb != null && !brb.isKinematic;
							if (!trigger && !dynamic && !bDynamic) continue;
							if (!Overlap(a, b, out var n, out var pen, out var pt)) continue;
							var key = a.m_InstanceID < b.m_InstanceID ? (a, b) : (b, a);
							if (!now.ContainsKey(key))
								now[key] = new Contact { A = a, B = b, Trigger = trigger, Point = pt, Normal = n, RelVel = v - (brb != null ? brb.velocity : Vector3.zero) };
							if (trigger || !dynamic) continue;
							if (pen > 0f) body.transform.position += n * pen;
							float vn = Vector3.Dot(v, n);
							if (vn < 0f)
							{
								float e = -vn < bounceThreshold ? 0f : Bounce(a, b);
								Vector3 vt = v - vn * n;
								// Friction takes the larger dynamicFriction and counts a missing
								// material as 0; Unity's default material has a dynamic friction
								// of 0.6, and its default combine mode averages the two colliders'
								// values.
								float f = -(1f + e) * vn * Mathf.Max(a.material != null ? a.material.dynamicFriction : 0f, b.material != null ? b.material.dynamicFriction : 0f);
								v -= (1f + e) * vn * n + (vt.magnitude > f ? vt.normalized * f : vt);
							}
						}
				}
				if (dynamic) body.velocity = v;
			}
			var prev = s_Prev;
			s_Prev = now;
			// Only enter and exit messages are produced; Unity also sends OnTriggerStay and
			// OnCollisionStay on each fixed step while a pair keeps touching.
			foreach (var kv in now) if (!prev.ContainsKey(kv.Key)) Dispatch(kv.Value, true);
			foreach (var kv in prev)
				if (!now.ContainsKey(kv.Key) && Object.IsAlive(kv.Value.A) && Object.IsAlive(kv.Value.B)) Dispatch(kv.Value, false);
		}

		static float Bounce(Collider a, Collider b)
		{
			// Unity's default material has a bounciness of 0, so a pair with no materials does not
			// bounce there, while here it bounces with 0.6.
			if (a.material == null && b.material == null) return DefaultBounce;
			// The larger bounciness wins; Unity's default bounce combine mode averages the two
			// values.
			return Mathf.Max(a.material != null ? a.material.bounciness : 0f, b.material != null ? b.material.bounciness : 0f);
		}

		static void Dispatch(Contact c, bool enter)
		{
			if (c.Trigger)
			{
				string m = enter ? "OnTriggerEnter" : "OnTriggerExit";
				Deliver(c.A, m, c.B);
				Deliver(c.B, m, c.A);
				return;
			}
			string name = enter ? "OnCollisionEnter" : "OnCollisionExit";
			Deliver(c.A, name, MakeCollision(c.A, c.B, c.Point, c.Normal, c.RelVel));
			Deliver(c.B, name, MakeCollision(c.B, c.A, c.Point, -c.Normal, -c.RelVel));
		}
		static Collision MakeCollision(Collider self, Collider other, Vector3 point, Vector3 normal, Vector3 relVel)
		{
			var rb = self.attachedRigidbody;
			return new Collision
			{
				m_Collider = other, m_Rigidbody = other.attachedRigidbody, m_RelativeVelocity = relVel,
				m_Impulse = normal * Mathf.Abs(Vector3.Dot(relVel, normal)) * (rb != null ? rb.mass : 1f),
				m_Contacts = new[] { new ContactPoint { m_Point = point, m_Normal = normal, m_This = self, m_Other = other } }
			};
		}
		static void Deliver(Collider self, string message, object arg)
		{
			if (self.m_GameObject == null || self.m_GameObject.m_Destroyed) return;
			Messages.SendToObject(self.m_GameObject, message, arg);
			var rb = self.attachedRigidbody;
			if (rb != null && rb.m_GameObject != self.m_GameObject && !rb.m_GameObject.m_Destroyed) Messages.SendToObject(rb.m_GameObject, message, arg);
		}

		internal static void EngineReset()
		{
			s_Prev.Clear(); s_Ignored.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}
	}
}
