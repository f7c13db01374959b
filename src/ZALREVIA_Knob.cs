/*
 * Turns this object's transform about z by the angle each press on the collider sweeps around
 * Target's screen position. Limit clamps the angles, Magnet eases TargetAngle toward MagnetAngle
 * while nothing presses, and Dampening eases CurrentAngle toward TargetAngle.
 */
using UnityEngine;

[AddComponentMenu("ZALREVIA/ZALREVIA Knob")]
[RequireComponent(typeof(ZALREVIA_Collider))]
public class ZALREVIA_Knob : MonoBehaviour
{
	public Transform      Target;
	public ZALREVIA_Collider     Collider;
	public float          Dampening      = 5.0f;
	public float          CurrentAngle;
	public float          TargetAngle;
	
	public bool           Limit;
	public float          LimitMin       = -90.0f;
	public float          LimitMax       = 90.0f;
	
	public bool           Magnet;
	public float          MagnetAngle;
	public float          MagnetDampening = 2.0f;
	
	ZALREVIA_Collider              collider;
	
	protected virtual void Update()
	{
		if (Target == null)
		{
			// Target defaults to this transform, so the knob turns around its own screen position.
			Target = transform;
		}

		if (collider == null)
		{
			collider = GetComponent<ZALREVIA_Collider>();
		}

		if (Target != null)
		{
			// Only the presses that started on this collider turn the knob.
			foreach (ZALREVIA_Press press in collider.Presses)
			{
				if (press.Camera != null)
				{
					Vector2 knobPosition = ZALREVIA_Helper.VectorXY(press.Camera.WorldToScreenPoint(Target.position));
					Vector2 oldDirection = ZALREVIA_Helper.VectorXY(press.OldScreenPosition) - knobPosition;
					Vector2 newDirection = ZALREVIA_Helper.VectorXY(press.ScreenPosition) - knobPosition;

					float oldAngle = ZALREVIA_Helper.Atan2(oldDirection) * Mathf.Rad2Deg;
					float newAngle = ZALREVIA_Helper.Atan2(newDirection) * Mathf.Rad2Deg;

					// Mathf.DeltaAngle takes the short way: going from 170 to -170 adds 20, not
					// -340, so crossing ±180 causes no jump.
					TargetAngle += Mathf.DeltaAngle(oldAngle, newAngle);
				}
			}

			if (Limit == true)
			{
				TargetAngle  = Mathf.Clamp(TargetAngle , LimitMin, LimitMax);
				CurrentAngle = Mathf.Clamp(CurrentAngle, LimitMin, LimitMax);
				// MagnetAngle is clamped too, so the magnet cannot pull past the limits.
				MagnetAngle = Mathf.Clamp(MagnetAngle, LimitMin, LimitMax);
			}

			if (Magnet == true && collider.Presses.Count == 0)
			{
				TargetAngle = ZALREVIA_Helper.Dampen(TargetAngle, MagnetAngle, MagnetDampening, Time.deltaTime);
			}
			
			// A Dampening of zero or below snaps CurrentAngle straight to TargetAngle.
			if (Dampening > 0.0f)
			{
				CurrentAngle = ZALREVIA_Helper.Dampen(CurrentAngle, TargetAngle, Dampening, Time.deltaTime);
			}
			else
			{
				CurrentAngle = TargetAngle;
			}
			

			ZALREVIA_Helper.SetLocalRotation(transform, Quaternion.Euler(0.0f, 0.0f, -CurrentAngle));
		}
	}
}
