/*
 * Places a container over a world point each frame and scales it by TargetRadius divided by the
 * camera distance, clamped between MinScale and MaxScale. A point behind the camera hides the
 * label at scale 0.
 */
using UnityEngine;

[AddComponentMenu("ZALREVIA/ZALREVIA Label")]
[RequireComponent(typeof(ZALREVIA_Container))]
[ExecuteInEditMode]
public class ZALREVIA_Label : MonoBehaviour
{
	public Camera       Camera;
	public GameObject            Target;
	public Vector3               TargetPosition;
	public float                 TargetRadius = 1.0f;
	public float                 MinScale     = 1.0f;
	public float                 MaxScale     = 1.0f;
	public bool                  Sort;
	public float                 SortScale    = 0.001f;

	ZALREVIA_Container container;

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
			if (Target != null)
			{
				TargetPosition = Target.transform.position;
			}

			Vector3 viewportPosition = Camera.WorldToViewportPoint(TargetPosition);
			// Subtracting 0.5 centres the viewport, so (0.75,0.5) becomes (0.25,0).
			Vector2 localPosition = new Vector2(viewportPosition.x - 0.5f, viewportPosition.y - 0.5f);
			
			if (viewportPosition.z > 0.0f)
			{
				container.SetRelativePosition(localPosition.x, localPosition.y);

				float realDistance = (TargetPosition - Camera.transform.position).magnitude;
				float localScale = ZALREVIA_Helper.Divide(TargetRadius, realDistance);
				
				// Example: radius 1 at distance 4 gives 0.25, but the default MinScale and
				// MaxScale of 1 keep the scale at 1.
				localScale = Mathf.Clamp(localScale, MinScale, MaxScale);
				
				ZALREVIA_Helper.SetLocalScale(transform, localScale);
				
				if (Sort == true)
				{
					// With Sort on, farther targets get a larger local z, scaled by SortScale.
					ZALREVIA_Helper.SetLocalPositionZ(transform, realDistance * SortScale);
				}
			}
			else
			{
				ZALREVIA_Helper.SetLocalScale(transform, 0.0f);
			}
		}
	}
}
