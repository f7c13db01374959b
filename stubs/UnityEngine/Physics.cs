// Stand-in for Unity's physics: Rigidbody velocity moves its object each FixedUpdate (no gravity
// or collisions), box Colliders have bounds that follow their transform, and Physics.Raycast hits
// those bounds.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		internal void Step(float dt)
		{
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float d;
			if (!bounds.IntersectRay(ray, out d)) return false;
			if (d < 0) d = 0;
			if (d > distance) return false;
			hit.collider = this;
			hit.distance = d;
			hit.point = ray.GetPoint(d);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>The world-space box around the collider's eight turned and scaled corners.</summary>
		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					b.Encapsulate(transform.TransformPoint(corner));
				}
				return b;
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			bool any = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				RaycastHit h;
				if (c.Raycast(new Ray(origin, direction), out h, distance) && (!any || h.distance < hit.distance))
				{
					hit = h;
					any = true;
				}
			}
			return any;
		}
	}
}
