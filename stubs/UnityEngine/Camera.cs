// Stand-in for Unity's Camera: real orthographic and perspective projection between world,
// screen and viewport points (the camera looks along its transform's forward). Renders nothing.

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Depth = 3 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public float orthographicSize = 5;
		public bool orthographic;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);

		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		/// <summary>
		/// Always pixel width over pixel height here and read-only; Unity also lets aspect be set.
		/// </summary>
		public float aspect { get { return pixelRect.width / pixelRect.height; } }

		// Half the view's height at depth z, in world units.
		float HalfHeight(float z)
		{
			return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 p = transform.InverseTransformPoint(world);
			Vector3 s = transform.lossyScale;
			p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
			float h = HalfHeight(p.z);
			if (h == 0) return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(p.x / (h * aspect) * 0.5f + 0.5f, p.y / h * 0.5f + 0.5f, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			float h = HalfHeight(viewport.z);
			Vector3 local = new Vector3((viewport.x - 0.5f) * 2 * h * aspect, (viewport.y - 0.5f) * 2 * h, viewport.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 v = WorldToViewportPoint(world);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Rect r = pixelRect;
			return ViewportToWorldPoint(new Vector3((screen.x - r.x) / r.width, (screen.y - r.y) / r.height, screen.z));
		}
	}
}
