/*
 * Opens the assigned tooltip when an input touches this object's collider. Depending on the
 * enabled flags, it checks current hovers first, then presses whose Birth is set, then clicked
 * presses. When NameContains is set, an input counts only if its name contains that text, so
 * "Mouse" matches both "Mouse" and "Mouse 0". At most one popup opens per Update, and
 * OnPopupOpened is sent before Tooltip.Open.
 */
using UnityEngine;

[RequireComponent(typeof(ZALREVIA_Collider))]
[AddComponentMenu("ZALREVIA/ZALREVIA Open Tooltip")]
public class ZALREVIA_OpenTooltip : MonoBehaviour
{
	public ZALREVIA_Tooltip Tooltip;
	public bool        OnHovered;
	public bool        OnPressed;
	public bool        OnClicked;
	public string      NameContains;
	
	private ZALREVIA_Collider collider;
	
	protected virtual void Update()
	{
		// The collider is looked up once and cached.
		if (this.collider == null)
		{
			this.collider = GetComponent<ZALREVIA_Collider>();
		}
		
		if (Tooltip != null)
		{
			if (OnHovered == true)
			{
				foreach (var hover in ZALREVIA_Hover.Hovers)
				{
					if (hover.HitCollider == this.collider)
					{
						if (string.IsNullOrEmpty(NameContains) == false)
						{
							if (hover.Name.Contains(NameContains) == false)
							{
								continue;
							}
						}
						
						OpenPopup(hover); return;
					}
				}
			}
			
			if (OnPressed == true)
			{
				foreach (var press in ZALREVIA_Press.Presses)
				{
					// A press is matched by the collider it started on, not the one it is over
					// now.
					if (press.Birth == true)
					{
						if (press.StartHitCollider == this.collider)
						{
							if (string.IsNullOrEmpty(NameContains) == false)
							{
								if (press.Name.Contains(NameContains) == false)
								{
									continue;
								}
							}
							
							OpenPopup(press); return;
						}
					}
				}
			}
			
			if (OnClicked == true)
			{
				foreach (var press in ZALREVIA_Press.Presses)
				{
					if (press.Clicked == true)
					{
						if (press.StartHitCollider == this.collider)
						{
							if (string.IsNullOrEmpty(NameContains) == false)
							{
								if (press.Name.Contains(NameContains) == false)
								{
									continue;
								}
							}
							
							OpenPopup(press); return;
						}
					}
				}
			}		
		}
	}
	
	/// <summary>
	/// DontRequireReceiver lets the message go out even when no component handles it.
	/// </summary>
	private void OpenPopup(ZALREVIA_Hover hover)
	{
		SendMessage("OnPopupOpened", SendMessageOptions.DontRequireReceiver);
		
		Tooltip.Open(hover);
	}
}
