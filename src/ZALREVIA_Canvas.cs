using UnityEngine;

/// <summary>
/// Keeps its root container facing the camera, Distance in front of the near plane, and sized to
/// the camera's pixel rect so that one local unit is one screen pixel.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("ZALREVIA/ZALREVIA Canvas")]
[RequireComponent(typeof(ZALREVIA_Container))]
public class ZALREVIA_Canvas : MonoBehaviour
{
	public Camera Camera;
	public float  Distance = 10.0f;
	
	private ZALREVIA_Container container;
	
	protected virtual void Awake()
	{
		container = GetComponent<ZALREVIA_Container>();
	}
	
	protected virtual void Update()
	{
		if (Camera == null)
		{
			Camera = ZALREVIA_Helper.FindCamera();
		}
		
		if (Camera != null)
		{
			var pixelRect = Camera.pixelRect;
			var centre    = new Vector3(pixelRect.x + pixelRect.width * 0.5f, pixelRect.y + pixelRect.height * 0.5f, Camera.nearClipPlane + Distance);
			var position  = Camera.ScreenToWorldPoint(centre);
			
			// The world size of one pixel at this depth becomes the scale of one unit.
			centre.x += 1.0f;
			
			var pixelSize = (Camera.ScreenToWorldPoint(centre) - position).magnitude;
			
			transform.position = position;
			transform.rotation = Camera.transform.rotation;
			
			ZALREVIA_Helper.SetLocalScale(transform, pixelSize);
			
			// A root canvas multiplies its AbsoluteSize by the resolution, so the pixel size is
			// divided by it here.
			container.SetAbsoluteSize(pixelRect.width * ZALREVIA_Gui.ResolutionReciprocal, pixelRect.height * ZALREVIA_Gui.ResolutionReciprocal);
		}
	}
}
