using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ZALREVIA/ZALREVIA Mouse Input")]
[RequireComponent(typeof(Camera))]
public class ZALREVIA_MouseInput : MonoBehaviour
{
	public bool      PhysicsRaycast;
	public LayerMask ColliderMask  = -1;
	public float     MaxDistance   = float.PositiveInfinity;
	
	/// <summary>
	/// Serialized so the hover list survives serialization even though it is private.
	/// </summary>
	[SerializeField]
	private List<ZALREVIA_Hover> hovers = new List<ZALREVIA_Hover>();
	
	/// <summary>
	/// Works like ZALREVIA_TouchInput: the "Mouse" hover follows the pointer over the camera, and
	/// the "Mouse 0" press lives while the left button is held. Whatever is not updated this frame
	/// is marked for death by Sweep.
	/// </summary>
	protected virtual void Update()
	{
		Mark();
		
		var camera = GetComponent<Camera>();
		
		// While a finger is down the pointer is left to ZALREVIA_TouchInput, so one finger never
		// makes two presses.
		if (camera != null && Input.touchCount == 0 && camera.pixelRect.Contains(Input.mousePosition) == true)
		{
			ZALREVIA_Collider.SortToCamera(camera);
			
			var zNear = camera.nearClipPlane;
			var zFar  = Mathf.Clamp(camera.nearClipPlane + MaxDistance, camera.nearClipPlane, camera.farClipPlane);
			var point = Input.mousePosition;
			var start = camera.ScreenToWorldPoint(ZALREVIA_Helper.NewVector3(point, zNear));
			var end   = camera.ScreenToWorldPoint(ZALREVIA_Helper.NewVector3(point, zFar));
			
			SetPosition(Find<ZALREVIA_Hover>("Mouse"), camera, start, end, point);
			
			if (Input.GetMouseButton(0) == true)
			{
				SetPosition(Find<ZALREVIA_Press>("Mouse 0"), camera, start, end, point);
			}
		}
		
		Sweep();
	}
	
	protected virtual void OnDestroy()
	{
		foreach (var hover in hovers)
		{
			if (hover != null)
			{
				hover.SetHitCollider(null, Vector3.zero);
				hover.Kill();
			}
		}
		
		hovers.Clear();
	}
	
	private void SetPosition(ZALREVIA_Hover hover, Camera camera, Vector3 start, Vector3 end, Vector3 point)
	{
		hover.Camera         = camera;
		hover.PhysicsRaycast = PhysicsRaycast;
		hover.ColliderMask   = ColliderMask;
		
		hover.SetPosition(start, end, point);
	}
	
	// A hover already marked for death is not reused, so a new press starts at once.
	private T Find<T>(string name)
		where T : ZALREVIA_Hover, new()
	{
		var hover = hovers.Find(h => h.Name == name && h.Death == false);
		
		if (hover == null)
		{
			hover = new T(); hovers.Add(hover);
			
			hover.Name = name;
		}
		
		return (T)hover;
	}
	
	private void Mark()
	{
		foreach (var hover in hovers)
		{
			if (hover != null)
			{
				hover.Marked = true;
			}
		}
	}
	
	private void Sweep()
	{
		foreach (var hover in hovers)
		{
			if (hover != null && hover.Death == true)
			{
				hover.Kill();
			}
		}
		
		hovers.RemoveAll(h => h == null || h.Death == true);
		
		foreach (var hover in hovers)
		{
			if (hover.Marked == true)
			{
				hover.MarkForDeath();
			}
		}
	}
}
