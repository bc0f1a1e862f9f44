// Stand-in for the Unity engine's physics, not the engine: bodies that slide to rest, box colliders,
// trigger messages and raycasts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 Corner(int sign)
		{
			Vector3 s = transform.localScale;
			Vector3 half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) / 2;
			return transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z) + half * sign;
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Step()
		{
			// Bodies here feel no gravity and lose 6 units/s of speed each second until they stop,
			// unlike a Unity Rigidbody, which falls under gravity by default.
			foreach (var body in Object.FindObjectsOfType<Rigidbody>())
			{
				body.transform.position += body.velocity * Time.deltaTime;
				float speed = body.velocity.magnitude, slowed = System.Math.Max(0, speed - 6 * Time.deltaTime);
				body.velocity = speed > 0 ? body.velocity * (slowed / speed) : body.velocity;
			}
			var boxes = Object.FindObjectsOfType<Collider>().Where(c => c.enabled)
				.Select(c => (collider: c, min: c.Corner(-1), max: c.Corner(1), body: c.GetComponent<Rigidbody>() != null)).ToList();
			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var a = boxes[i];
					var b = boxes[j];
					// Only pairs holding a trigger and a body are tested, so solid boxes never
					// push each other apart here, unlike in Unity.
					if ((a.collider.isTrigger || b.collider.isTrigger) && a.collider.gameObject != b.collider.gameObject && (a.body || b.body)
						&& a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)
						touching.Add((a.collider, b.collider));
				}
			foreach (var p in touching)
				Send(p, contacts.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in contacts.Where(p => !touching.Contains(p) && p.Item1.Live && p.Item2.Live).ToList())
				Send(p, "OnTriggerExit");
			contacts = touching;
		}

		static void Send((Collider a, Collider b) p, string message)
		{
			foreach (var m in p.a.gameObject.components.OfType<MonoBehaviour>().ToList())
				Host.Call(m, message, p.b);
			foreach (var m in p.b.gameObject.components.OfType<MonoBehaviour>().ToList())
				Host.Call(m, message, p.a);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		// The nearest box along the ray on the mask's layers, skipping one that holds the origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = ~4)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			Vector3 d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0))
			{
				Vector3 lo = c.Corner(-1), hi = c.Corner(1);
				float[] min = { lo.x, lo.y, lo.z }, max = { hi.x, hi.y, hi.z };
				float near = 0, far = maxDistance;
				bool inside = true;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					inside &= o[i] >= min[i] && o[i] <= max[i];
					if (dir[i] == 0)
					{
						if (o[i] < min[i] || o[i] > max[i])
							near = float.PositiveInfinity;
						continue;
					}
					float t1 = (min[i] - o[i]) / dir[i], t2 = (max[i] - o[i]) / dir[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (!inside && near <= far && near < hitInfo.distance)
					hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
			}
			return hitInfo.collider != null;
		}
	}
}
