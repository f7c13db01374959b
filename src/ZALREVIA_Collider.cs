using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ZALREVIA/ZALREVIA Collider")]
[RequireComponent(typeof(ZALREVIA_Container))]
public class ZALREVIA_Collider : MonoBehaviour
{
	/// <summary>
	/// Filled by OnEnable and emptied by OnDisable, so only enabled colliders can be hit.
	/// </summary>
	public static List<ZALREVIA_Collider> Colliders = new List<ZALREVIA_Collider>();
	
	public static ZALREVIA_Collider LastClicked;
	
	public List<ZALREVIA_Press> Presses = new List<ZALREVIA_Press>();
	public List<ZALREVIA_Hover> Hovers  = new List<ZALREVIA_Hover>();
	
	// Each flag keeps the frame that raised it, so it reads true for the rest of that frame
	// (LateUpdate and OnGUI included) and false from the next frame on.
	public bool Pressed   {get {return pressedFrame   == Time.frameCount;} set {pressedFrame   = value == true ? Time.frameCount : -1;}}
	public bool Released  {get {return releasedFrame  == Time.frameCount;} set {releasedFrame  = value == true ? Time.frameCount : -1;}}
	public bool Clicked   {get {return clickedFrame   == Time.frameCount;} set {clickedFrame   = value == true ? Time.frameCount : -1;}}
	public bool Hovered   {get {return hoveredFrame   == Time.frameCount;} set {hoveredFrame   = value == true ? Time.frameCount : -1;}}
	public bool Unhovered {get {return unhoveredFrame == Time.frameCount;} set {unhoveredFrame = value == true ? Time.frameCount : -1;}}
	
	private int pressedFrame   = -1;
	private int releasedFrame  = -1;
	private int clickedFrame   = -1;
	private int hoveredFrame   = -1;
	private int unhoveredFrame = -1;
	
	private ZALREVIA_Container container;
	
	/// <summary>
	/// Nearest first, by depth in front of the camera, so the first hit in Colliders is the
	/// front one.
	/// </summary>
	public static void SortToCamera(Camera camera)
	{
		Colliders.Sort((a, b) =>
		{
			var depthA = camera.WorldToScreenPoint(a.transform.position).z;
			var depthB = camera.WorldToScreenPoint(b.transform.position).z;
			
			return depthA.CompareTo(depthB);
		});
	}
	
	/// <summary>
	/// Hits the segment from start to end on the container's FinalRect, which lies on the local
	/// z = 0 plane. position is the world hit point, uv runs 0..1 across the rect and distance is
	/// measured from start.
	/// </summary>
	public bool Intersect(LayerMask mask, Vector3 start, Vector3 end, ref Vector3 position, ref Vector2 uv, ref float distance)
	{
		if ((mask.value & (1 << gameObject.layer)) != 0)
		{
			var localStart = transform.InverseTransformPoint(start);
			var localEnd   = transform.InverseTransformPoint(end);
			
			if (localStart.z != localEnd.z)
			{
				var t = localStart.z / (localStart.z - localEnd.z);
				
				if (t >= 0.0f && t <= 1.0f)
				{
					var point = Vector3.Lerp(localStart, localEnd, t);
					var rect  = container.FinalRect;
					
					if (rect.Contains(point) == true)
					{
						position = transform.TransformPoint(point);
						uv.x     = (point.x - rect.x) / rect.width;
						uv.y     = (point.y - rect.y) / rect.height;
						distance = (position - start).magnitude;
						
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	protected virtual void Awake()
	{
		container = GetComponent<ZALREVIA_Container>();
	}
	
	protected virtual void OnEnable()
	{
		Colliders.Add(this);
	}
	
	protected virtual void OnDisable()
	{
		Colliders.Remove(this);
	}
}
