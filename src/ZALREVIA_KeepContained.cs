/*
 * Each Update shifts this object's local position on the chosen axes so that the container's
 * RelativeRect stays inside its parent's FinalRect. A container larger than its parent is instead
 * kept covering the parent.
 */
using UnityEngine;

[AddComponentMenu("ZALREVIA/ZALREVIA Keep Contained")]
[RequireComponent(typeof(ZALREVIA_Container))]
[ExecuteInEditMode]
public class ZALREVIA_KeepContained : ZALREVIA_OneMonoBehaviour
{
	public ZALREVIA_Axes Axes;

	protected ZALREVIA_Container container;

	protected override void Awake()
	{
		base.Awake();

		container = GetComponent<ZALREVIA_Container>();
	}
	
	protected virtual void Update()
	{
		ZALREVIA_Container parent = container.Parent;

		if (parent != null)
		{
			Rect parentRect    = parent.FinalRect;
			Rect containerRect = container.RelativeRect;
			Vector3 localPosition = transform.localPosition;

			// Horizontal
			if (Axes == ZALREVIA_Axes.Both || Axes == ZALREVIA_Axes.Horizontal)
			{
				bool wider = containerRect.width > parentRect.width;
				// At most one correction fires per axis, since a and b pointing opposite ways
				// would contradict the width comparison.
				float a = containerRect.xMin - parentRect.xMin;
				float b = containerRect.xMax - parentRect.xMax;

				// Example: parent 0..100 and container -10..40 give a = -10, so x moves 10 right;
				// a container 10..150 gives a = 10, so x moves 10 left.
				if (wider ? a > 0.0f : a < 0.0f) localPosition.x -= a;
				if (wider ? b < 0.0f : b > 0.0f) localPosition.x -= b;
			}

			// Vertical
			if (Axes == ZALREVIA_Axes.Both || Axes == ZALREVIA_Axes.Vertical)
			{
				bool taller = containerRect.height > parentRect.height;
				float a = containerRect.yMin - parentRect.yMin;
				float b = containerRect.yMax - parentRect.yMax;

				if (taller ? a > 0.0f : a < 0.0f) localPosition.y -= a;
				if (taller ? b < 0.0f : b > 0.0f) localPosition.y -= b;
			}

			ZALREVIA_Helper.SetLocalPosition(transform, localPosition);
		}
	}
}
