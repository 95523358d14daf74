// Stand-in for Unity's physics: colliders, Rigidbody, Collision and Physics queries that test
// each active collider as the sphere around its bounds. Nothing is simulated.
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); }
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float d = radius * 2f * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d));
			}
		}
	}

	public class CharacterController : Collider
	{
		public Vector3 velocity;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Velocity changes at once here, unlike Unity, which applies forces during the next
			// physics step.
			velocity += Change(force, mode);
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			// Torque is scaled only by mass here, with no inertia tensor, unlike Unity.
			angularVelocity += Change(transform.TransformDirection(torque), mode);
		}

		Vector3 Change(Vector3 v, ForceMode mode)
		{
			if (isKinematic)
			{
				return Vector3.zero;
			}
			switch (mode)
			{
			case ForceMode.Impulse: return v / mass;
			case ForceMode.VelocityChange: return v;
			case ForceMode.Acceleration: return v * Time.deltaTime;
			default: return v / mass * Time.deltaTime;
			}
		}
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			var found = new System.Collections.Generic.List<Collider>();
			foreach (Collider c in Candidates(layerMask))
			{
				Bounds b = c.bounds;
				if (Vector3.Distance(b.center, position) <= b.extents.magnitude + radius)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			hitInfo.distance = Mathf.Infinity;
			Vector3 dir = direction.normalized;
			foreach (Collider c in Candidates(layerMask))
			{
				Bounds b = c.bounds;
				float r = b.extents.magnitude;
				float reach = r + radius;
				Vector3 toCenter = b.center - origin;
				if (toCenter.sqrMagnitude <= reach * reach)
				{
					continue;
				}
				float along = Vector3.Dot(toCenter, dir);
				float miss = toCenter.sqrMagnitude - along * along;
				if (along < 0f || miss > reach * reach)
				{
					continue;
				}
				float t = along - Mathf.Sqrt(reach * reach - miss);
				if (t <= maxDistance && t < hitInfo.distance)
				{
					Vector3 normal = (origin + dir * t - b.center).normalized;
					hitInfo.collider = c;
					hitInfo.distance = t;
					hitInfo.normal = normal;
					hitInfo.point = b.center + normal * r;
				}
			}
			if (hitInfo.collider == null)
			{
				hitInfo = new RaycastHit();
				return false;
			}
			return true;
		}

		static System.Collections.Generic.IEnumerable<Collider> Candidates(int layerMask)
		{
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
				{
					yield return c;
				}
			}
		}
	}
}
