using UnityEngine;
using System.Collections.Generic;

// Wake up this component when you want the camera to check for colliders via touch input
[RequireComponent(typeof(Camera))]
[AddComponentMenu("ZALREVIA/ZALREVIA Touch Input")]
public class ZALREVIA_TouchInput : MonoBehaviour
{
	// This will make the touch presses also perform physics raycasts
	public bool PhysicsRaycast;
	
	// This specifies all layers that this touch input will check for when raycasting
	public LayerMask ColliderMask = -1;

	// This allows you to set the max distance between the start (position of finger on near clip) and end (position of finger on far clip).
	public float MaxDistance = float.PositiveInfinity;
	
	// This list stores all touches currently holding onto ZALREVIA_Colliders on the currently selected camera
	[SerializeField]
	public List<ZALREVIA_Press> presses = new List<ZALREVIA_Press>();
	
	protected virtual void Update()
	{
		// Mark must run before the touch loop and Sweep after it. Sweep marks for death any press
		// still flagged, so the order is load-bearing.
		Mark();
		
		var camera = GetComponent<Camera>();
		
		// Is there a camera and at least one touch?
		if (camera != null && Input.touchCount > 0)
		{
			// Sort the collider list for this camera
			ZALREVIA_Collider.SortToCamera(camera);
				
			// Loop through all touches
			for (var i = 0; i < Input.touchCount; i++)
			{
				var touch = Input.GetTouch(i);
				var index = touch.fingerId;
				
				// Is inside screen rect?
				if (camera.pixelRect.Contains(touch.position) == true)
				{
					// This input fires events when the finger touches down, or remains held down, on the object
					if (touch.phase == TouchPhase.Began || 
						touch.phase == TouchPhase.Moved || 
						touch.phase == TouchPhase.Stationary)
					{
						var zNear  = camera.nearClipPlane;
						// The far point is clamped to the range from the near to the far plane.
						// With near 0.3, MaxDistance 10 and far 1000, zFar is 10.3. The infinite
						// default gives the far plane.
						var zFar   = Mathf.Clamp(camera.nearClipPlane + MaxDistance, camera.nearClipPlane, camera.farClipPlane);
						var start  = ZALREVIA_Helper.NewVector3(touch.position, zNear);
						    start  = camera.ScreenToWorldPoint(start);
						var end    = ZALREVIA_Helper.NewVector3(touch.position, zFar);
						    end    = camera.ScreenToWorldPoint(end);
						// Keying by finger id makes each finger reuse its press across frames.
						// Find creates a press only when no live one matches, so a finger put
						// down again the frame after it lifted starts a new press.
						var name   = "Touch " + index;
						var press  = Find(name);
						
						press.Camera         = camera;
						press.PhysicsRaycast = PhysicsRaycast;
						press.ColliderMask   = ColliderMask;
						
						press.SetPosition(start, end, touch.position);
					}
				}
			}
		}
		
		Sweep();
	}

	protected virtual void OnDestroy()
	{
		foreach (var press in presses)
		{
			if (press != null)
			{
				// The hit collider is cleared before Kill, so nothing stays held by a destroyed
				// input.
				press.SetHitCollider(null, Vector3.zero);
				press.Kill();
			}
		}

		presses.Clear();
	}

	protected virtual void OnDrawGizmos()
	{
		Gizmos.color = new Color(1.0f, 0.5f, 0.5f, 0.5f);

		foreach (var press in presses)
		{
			if (press != null)
			{
				Gizmos.DrawLine(press.StartPosition, press.EndPosition);
			}
		}
	}

	private ZALREVIA_Press Find(string name)
	{
		var press = presses.Find(p => p.Name == name && p.Death == false);

		if (press == null)
		{
			press = new ZALREVIA_Press(); presses.Add(press);

			press.Name = name;
		}

		return press;
	}

	private void Mark()
	{
		foreach (var press in presses)
		{
			if (press != null)
			{
				press.Marked = true;
			}
		}
	}

	private void Sweep()
	{
		foreach (var press in presses)
		{
			if (press != null && press.Death == true)
			{
				press.Kill();
			}
		}

		// Dead presses are killed first, then dropped together with any null entries.
		presses.RemoveAll(p => p == null || p.Death == true);

		foreach (var press in presses)
		{
			if (press.Marked == true)
			{
				press.MarkForDeath();
			}
		}
	}
}
