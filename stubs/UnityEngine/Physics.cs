// Stand-in for the Unity engine (no Unity here): physics enough for the runner. Colliders are
// axis-aligned boxes taken from their transform; each frame OnTriggerEnter/Stay/Exit go between a
// moving body (a CharacterController or a Rigidbody) and the triggers it overlaps;
// CharacterController.Move stops on solid colliders; Raycast, CheckSphere and OverlapSphere test
// the same boxes. Rigidbodies fall with gravity but do not collide.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public partial struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "JumpingWall" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
	}

	public partial struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public partial class Collider : Component
	{
		internal static readonly List<Collider> all = new List<Collider>();
		public bool enabled = true;
		public bool isTrigger;

		internal override void Added() { all.Add(this); }
		internal override void Removed() { all.Remove(this); }

		internal bool Active { get { return enabled && !destroyed && go.Live; } }

		/// <summary>The collider's world box.</summary>
		public Bounds bounds { get { return BoxOf(LocalCenter, LocalExtents); } }
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalExtents { get { return Vector3.one * 0.5f; } }

		internal Bounds BoxOf(Vector3 center, Vector3 extents)
		{
			Vector3 c = transform.TransformPoint(center), min = c, max = c;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -extents.x : extents.x, (i & 2) == 0 ? -extents.y : extents.y, (i & 4) == 0 ? -extents.z : extents.z));
				min = Vector3.Min(min, corner);
				max = Vector3.Max(max, corner);
			}
			Bounds b = new Bounds();
			b.center = (min + max) * 0.5f;
			b.extents = (max - min) * 0.5f;
			return b;
		}

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		public new Rigidbody rigidbody { get { return attachedRigidbody; } }
		/// <summary>A body that moves and so sets off triggers.</summary>
		internal bool IsBody { get { return this is CharacterController || attachedRigidbody != null; } }
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalExtents { get { return size * 0.5f; } }
	}

	public partial class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalExtents { get { return Vector3.one * radius; } }
	}

	public partial class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalExtents
		{
			get
			{
				Vector3 e = Vector3.one * radius;
				e[direction] = Math.Max(radius, height * 0.5f);
				return e;
			}
		}
	}

	public partial class CharacterController : Collider
	{
		public Vector3 center;
		/// <summary>
		/// skinWidth and slopeLimit are never read in this stub, so Move climbs any slope and keeps
		/// no skin gap, unlike Unity, where both shape how the controller moves.
		/// </summary>
		public float radius = 0.5f, height = 2f, skinWidth = 0.08f, stepOffset = 0.3f, slopeLimit = 45f;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		public Vector3 velocity { get; private set; }
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalExtents { get { return new Vector3(radius, Math.Max(radius, height * 0.5f), radius); } }

		/// <summary>Moves axis by axis (up/down first), stopping at the face of each solid collider
		/// in the way and stepping up ledges no higher than stepOffset.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position, pos = start;
			CollisionFlags flags = CollisionFlags.None;
			Collider[] solids = Collider.all.Where(c => c != this && !c.isTrigger && c.Active && !c.transform.IsChildOf(transform)).ToArray();
			foreach (int axis in new[] { 1, 0, 2 })
			{
				if (motion[axis] == 0) continue;
				pos[axis] += motion[axis];
				foreach (Collider c in solids)
				{
					Bounds me = Box(pos), other = c.bounds;
					if (!Overlaps(me, other)) continue;
					if (axis != 1 && other.max.y - me.min.y <= stepOffset)
					{
						Vector3 up = pos;
						up.y += other.max.y - me.min.y + 0.001f;
						if (!solids.Any(s => Overlaps(Box(up), s.bounds))) { pos = up; continue; }
					}
					float offset = pos[axis] - me.center[axis];
					pos[axis] = motion[axis] > 0 ? other.min[axis] - me.extents[axis] + offset : other.max[axis] + me.extents[axis] + offset;
					flags |= axis != 1 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
				}
			}
			transform.position = pos;
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			velocity = Time.deltaTime > 0 ? (pos - start) / Time.deltaTime : Vector3.zero;
			return flags;
		}

		Bounds Box(Vector3 position)
		{
			Vector3 saved = transform.position;
			transform.position = position;
			Bounds b = bounds;
			transform.position = saved;
			return b;
		}

		static bool Overlaps(Bounds a, Bounds b)
		{
			const float eps = 0.001f;
			return a.min.x < b.max.x - eps && a.max.x > b.min.x + eps && a.min.y < b.max.y - eps && a.max.y > b.min.y + eps && a.min.z < b.max.z - eps && a.max.z > b.min.z + eps;
		}
	}

	public partial class Rigidbody : Component
	{
		/// <summary>
		/// drag and angularDrag are never read here, so velocity does not decay, unlike Unity,
		/// which damps it by drag each physics step; mass is read only by AddExplosionForce.
		/// </summary>
		public float mass = 1f, drag, angularDrag;
		public bool useGravity = true, isKinematic;
		public Vector3 velocity;
		/// <summary>A push away from the explosion that fades to nothing at its radius.</summary>
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			Vector3 d = transform.position - (position - Vector3.up * upwardsModifier);
			float dist = d.magnitude;
			if (radius > 0 && dist > radius) return;
			float f = radius > 0 ? force * (1 - dist / radius) : force;
			// The push goes straight into velocity as force divided by mass, as an impulse would,
			// whereas Unity's default force mode spreads a force over the physics step; with force
			// 10, mass 2, radius 5 and the body 2.5 away, velocity grows by 2.5 away from the
			// centre.
			velocity += (dist > 0 ? d / dist : Vector3.up) * f / mass;
		}
	}

	public static partial class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~4;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Once a frame before Update: rigidbodies fall, then the trigger messages go out.</summary>
		internal static void Simulate()
		{
			float dt = Time.deltaTime;
			// Bodies here move by velocity alone and pass through every collider, with no rotation
			// at all, unlike Unity, where non-kinematic rigidbodies collide, stop and spin.
			foreach (Rigidbody r in Engine.AllObjects.SelectMany(o => o.GetComponents<Rigidbody>()).ToArray())
				if (!r.isKinematic && r.gameObject.activeInHierarchy)
				{
					if (r.useGravity) r.velocity += gravity * dt;
					r.transform.position += r.velocity * dt;
				}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			Collider[] active = Collider.all.Where(c => c.Active).OrderBy(c => c.GetInstanceID()).ToArray();
			for (int i = 0; i < active.Length; i++)
				for (int j = i + 1; j < active.Length; j++)
				{
					Collider a = active[i], b = active[j];
					if (!(a.isTrigger || b.isTrigger) || !(a.IsBody || b.IsBody)) continue;
					if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
					if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
				}
			foreach ((Collider, Collider) pair in now)
				Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider, Collider) pair in touching)
				if (!now.Contains(pair) && pair.Item1.Active && pair.Item2.Active) Send(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send((Collider, Collider) pair, string message)
		{
			Deliver(pair.Item2, pair.Item1, message);
			if (pair.Item1.Active && pair.Item2.Active) Deliver(pair.Item1, pair.Item2, message);
		}

		static void Deliver(Collider to, Collider other, string message)
		{
			if (!to.Active) return;
			to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = to.attachedRigidbody;
			if (r != null && r.gameObject != to.gameObject) r.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}

		static IEnumerable<Collider> Candidates(int layerMask)
		{
			return Collider.all.Where(c => c.Active && (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }

		/// <summary>The nearest box the ray enters within maxDistance; boxes holding the origin are not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Candidates(layerMask))
			{
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float tmin = 0, tmax = best;
				int hitAxis = -1;
				bool miss = false;
				for (int a = 0; a < 3 && !miss; a++)
				{
					if (Math.Abs(d[a]) < 1e-8f) { miss = origin[a] < b.min[a] || origin[a] > b.max[a]; continue; }
					float t1 = (b.min[a] - origin[a]) / d[a], t2 = (b.max[a] - origin[a]) / d[a];
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					if (t1 > tmin) { tmin = t1; hitAxis = a; }
					tmax = Math.Min(tmax, t2);
					miss = tmin > tmax;
				}
				if (miss || hitAxis < 0 || tmin > best) continue;
				best = tmin;
				found = true;
				Vector3 n = Vector3.zero;
				n[hitAxis] = d[hitAxis] > 0 ? -1 : 1;
				hitInfo = new RaycastHit { collider = c, point = origin + d * tmin, normal = n, distance = tmin };
			}
			return found;
		}

		public static bool CheckSphere(Vector3 position, float radius) { return CheckSphere(position, radius, DefaultRaycastLayers); }
		public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask).Length > 0; }
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, DefaultRaycastLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Candidates(layerMask).Where(c => (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
		}
	}
}
