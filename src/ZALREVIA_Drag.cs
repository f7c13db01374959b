/*
 * Moves Target by dragging with the first press on this object's collider. The press's world
 * movement accumulates in targetDelta, currentDelta eases toward it, and the target is placed at
 * its start position plus currentDelta. The resulting local position is then corrected for
 * perspective, z and the chosen axis. Target.UpdateContainer then folds the move into the
 * container's AbsolutePosition, so the layout keeps it.
 */
using UnityEngine;

[RequireComponent(typeof(ZALREVIA_Collider))]
[RequireComponent(typeof(ZALREVIA_Container))]
[AddComponentMenu("ZALREVIA/ZALREVIA Drag")]
public class ZALREVIA_Drag : MonoBehaviour
{
	public ZALREVIA_Axes      Axes;
	public ZALREVIA_Container Target;
	[ZALREVIA_Range(0, 20)] public float Dampening;
	public bool          ImmuneToPause;

	private ZALREVIA_Press       press;
	private float           startDistance;
	private Vector3         targetDelta;
	private Vector3         startPosition;
	private Vector3         currentDelta;
	private ZALREVIA_Container   container;
	private ZALREVIA_Collider    collider;

	protected virtual void Reset()
	{
		if (Target == null)
		{
			Target = GetComponent<ZALREVIA_Container>();
		}
	}

	protected virtual void Awake()
	{
		if (Target == null)
		{
			Target = GetComponent<ZALREVIA_Container>();
		}

		container = GetComponent<ZALREVIA_Container>();
		collider  = GetComponent<ZALREVIA_Collider>();
	}

	protected virtual void Update()
	{
		if (Target != null)
		{
			// A finished press is released but targetDelta is kept, so damped motion still settles
			// after the drag ends.
			if (press != null && press.Death == true)
			{
				press = null;
			}

			if (press == null && collider.Presses.Count > 0 && collider.Presses[0].Death == false)
			{
				// Only the first press drives the drag; any others on the collider are ignored. A
				// press lifted this frame stays listed until it is killed, and is not taken up again.
				press         = collider.Presses[0];
				startDistance = press.HitDistance;
				startPosition = Target.transform.position;
				currentDelta  = Vector3.zero;
				targetDelta   = Vector3.zero;
			}

			if (press != null)
			{
				targetDelta += press.WorldDelta(startDistance);
			}

			if (currentDelta != targetDelta)
			{
				if (Dampening > 0.0f)
				{
					currentDelta = ZALREVIA_Helper.Dampen3(currentDelta, targetDelta, Dampening, ZALREVIA_Gui.GetDeltaTime(ImmuneToPause), 0.1f);
				}
				else
				{
					currentDelta = targetDelta;
				}

				var prevLocalPosition = Target.transform.localPosition;

				Target.transform.position = startPosition + currentDelta;

				var localPosition = Target.transform.localPosition;
				var canvas        = container.FinalCanvas;

				if (canvas != null)
				{
					var camera = canvas.Camera;

					// With a perspective camera, the local z change caused by the world placement
					// is multiplied by the camera-to-target direction, taken in the target's local
					// axes, and subtracted from x and y; z is then restored.
					if (camera != null && camera.isOrthoGraphic == false)
					{
						var delta = localPosition - prevLocalPosition;
						var dist  = Target.transform.InverseTransformDirection(Target.transform.position - camera.transform.position);

						localPosition.x -= dist.x * delta.z;
						localPosition.y -= dist.y * delta.z;
					}

					localPosition.z = prevLocalPosition.z;
				}

				// Horizontal keeps y and Vertical keeps x from before this frame's move; any other
				// value moves both.
				switch (Axes)
				{
					case ZALREVIA_Axes.Horizontal: localPosition.y = prevLocalPosition.y; break;
					case ZALREVIA_Axes.Vertical:   localPosition.x = prevLocalPosition.x; break;
				}

				Target.transform.localPosition = localPosition;

				Target.UpdateContainer(true, false);
			}
		}
	}
}
