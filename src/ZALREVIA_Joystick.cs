/*
 * Keeps a container's offset within Radius and eases it back to zero while no press is on its
 * collider. Vector reports the offset divided by Radius. This Update does not call the base one,
 * so no parent-rect clamping runs.
 */
using UnityEngine;

[AddComponentMenu("ZALREVIA/ZALREVIA Joystick")]
[RequireComponent(typeof(ZALREVIA_Container))]
[RequireComponent(typeof(ZALREVIA_Collider))]
[ExecuteInEditMode]
public class ZALREVIA_Joystick : ZALREVIA_KeepContained
{
	ZALREVIA_Collider collider;
	
	[ZALREVIA_ScaledFloat]
	public float Radius = 0.05f;

	[ZALREVIA_Range(0.0f, 20.0f)]
	public float Dampening = 10.0f;

	public Vector2 Vector
	{
		get
		{
			if (container != null)
			{
				// Example: Radius 0.05 and position (0.1,0) are clamped to (0.05,0), which gives
				// Vector (1,0).
				Vector2 offset = container.AbsolutePosition;
				
				offset = Vector2.ClampMagnitude(offset, Radius);
				
				return ZALREVIA_Helper.Divide2(offset, Radius);
			}
			
			return Vector2.zero;
		}
	}
	
	protected override void Awake()
	{
		base.Awake();

		collider = GetComponent<ZALREVIA_Collider>();
	}
	
	protected override void Update()
	{
		float magnitude = container.AbsolutePosition.magnitude;
		
		// Example: magnitude 0.1 with Radius 0.05 scales the position by 0.5.
		if (magnitude > Radius)
		{
			container.SetAbsolutePosition(container.AbsolutePosition * ZALREVIA_Helper.Divide(Radius, magnitude));
		}
		
		if (collider.Presses.Count == 0)
		{
			container.SetAbsolutePosition(ZALREVIA_Helper.Dampen2(container.AbsolutePosition, Vector2.zero, Dampening, Time.deltaTime));
		}
	}
}
