using UnityEngine;

// Tooltip UI element
[RequireComponent(typeof(ZALREVIA_Container))]
[AddComponentMenu("ZALREVIA/ZALREVIA Tooltip")]
public class ZALREVIA_Tooltip : MonoBehaviour
{
	// Public
	public bool IsOpen;
	public float Distance = 10.0f;
	public ZALREVIA_ChangeColour Fade;

	// Private
	private ZALREVIA_Container container;
	/// <summary>
	/// Set on the first Update while open and cleared when a closed tooltip is opened again; until
	/// then, presses are not checked and the fade-out branch is skipped.
	/// </summary>
	private bool warm;

	// This will open the tooltip
	public void Open(ZALREVIA_Hover hover)
	{
		if (hover != null)
		{
			if (container == null) container = GetComponent<ZALREVIA_Container>();
			
			if (IsOpen == false) warm = false;
			
			if (Fade != null)
			{
				// Only a tooltip that has not updated since it was opened starts from transparent
				// and fades in.
				if (warm == false) container.SetColourA(0.0f);
				
				var colour = container.Colour; colour.a = 1.0f;
				
				Fade.SetTargetColour(colour);
			}
			
			gameObject.SetActive(true);
			
			IsOpen = true;
			
			var finalCanvas = container.FinalCanvas;
			
			if (finalCanvas != null)
			{
				var camera = finalCanvas.Camera;
				
				if (camera != null)
				{
					var screenPosition = hover.ScreenPosition; screenPosition.z = camera.nearClipPlane + Distance;
				
					transform.position = camera.ScreenToWorldPoint(screenPosition);
				}
			}
			else
			{
				transform.position = hover.HitPosition;
			}
		}
	}

	protected virtual void Update()
	{
		if (container == null) container = GetComponent<ZALREVIA_Container>();
		
		if (IsOpen == true)
		{
			if (warm == true)
			{
				foreach (var press in ZALREVIA_Press.Presses)
				{
					if (press.Birth == true)
					{
						// A new press that hits nothing, or lands outside this tooltip, closes it.
						if (press.StartHitCollider == null || container.IsAncestorOf(press.StartHitCollider) == false)
						{
							IsOpen = false; break;
						}
					}
				}
			}
			else
			{
				warm = true;
			}
		}
		else if (Fade != null && warm == true)
		{
			// The transparent target is set once, not every frame.
			if (Fade.TargetColourSet == false || Fade.TargetColour.a > 0.0f)
			{
				var colour = container.Colour; colour.a = 0.0f;
				
				Fade.SetTargetColour(colour);
			}
			
			if (container.Colour.a <= 0.0f)
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
