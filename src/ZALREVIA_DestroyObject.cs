/*
 * Destroys Object after DestroyDelay seconds once triggered. The trigger is setting DestroySet, or
 * a press or a click on the collider, which is taken from this object when none is assigned.
 */
using UnityEngine;

[AddComponentMenu("ZALREVIA/ZALREVIA Destroy Object")]
public class ZALREVIA_DestroyObject : MonoBehaviour
{
	public UnityEngine.Object Object;
	public bool               ImmuneToPause;
	public ZALREVIA_Collider       Collider;
	public bool               OnPressed;
	public bool               OnClicked;
	
	public bool  DestroySet;
	public float DestroyDelay = 1.0f;
	
	protected virtual void Update()
	{
		if (Collider == null)
		{
			Collider = GetComponent<ZALREVIA_Collider>();
		}
		
		if (DestroySet == false)
		{
			if (OnPressed == true)
			{
				if (Collider != null && Collider.Pressed == true)
				{
					DestroySet = true;
				}
			}

			if (OnClicked == true)
			{
				if (Collider != null && Collider.Clicked == true)
				{
					DestroySet = true;
				}
			}
		}

		if (DestroySet == true)
		{
			// The delay counts down only after triggering, using unpaused or paused time as
			// ImmuneToPause chooses.
			DestroyDelay -= ZALREVIA_Gui.GetDeltaTime(ImmuneToPause);
			
			if (DestroyDelay <= 0.0f)
			{
				ZALREVIA_Helper.Destroy(Object);
			}
		}
	}
}
