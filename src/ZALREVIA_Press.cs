/*
 * Extends a hover with a press lifecycle. While Warm is false, SetHitCollider adds it to Presses
 * and records the collider it started on, and SetPosition records the start screen point.
 * MarkForDeath sets Released, and sets Clicked when the press ends on its start collider within
 * StaticDriftLimit. Kill removes it from the static list and from its start collider's list.
 * ClearFlags runs in SetPosition and MarkForDeath, so Pressed, Released and Clicked last only
 * until the next of those calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZALREVIA_Press : ZALREVIA_Hover
{
	public bool        Pressed;
	public bool        Released;
	public bool        Clicked;
	public ZALREVIA_Collider StartHitCollider;
	public Vector3     StartScreenPosition;
	
	public static List<ZALREVIA_Press> Presses = new List<ZALREVIA_Press>();
	
	public static ZALREVIA_Press FindPress(string name)
	{
		return Presses.Find(p => p.Name == name);
	}
	
	public override void Kill()
	{
		base.Kill();
		
		Presses.Remove(this);
		
		if (StartHitCollider != null)
		{
			StartHitCollider.Presses.Remove(this);
		}
	}
	
	public override void MarkForDeath()
	{
		ClearFlags();
		
		base.MarkForDeath();
		
		Released = true;
		
		if (HitCollider != null)
		{
			HitCollider.Released = true;
		}
		
		// Ending over no collider after starting over none also counts as a click, which leaves
		// LastClicked null.
		if (HitCollider == StartHitCollider && TotalScaledScreenMagnitude <= ZALREVIA_Gui.StaticDriftLimit)
		{
			Clicked = true; ZALREVIA_Collider.LastClicked = HitCollider;
			
			if (HitCollider != null)
			{
				HitCollider.Clicked = true;
			}
		}
	}
	
	public override void SetHitCollider(ZALREVIA_Collider newHitCollider, Vector3 newScreenPosition)
	{
		if (Warm == false)
		{
			Presses.Add(this); Pressed = true;
			
			if (newHitCollider != null)
			{
				StartHitCollider        = newHitCollider;
				StartHitCollider.Pressed = true;
				
				StartHitCollider.Presses.Add(this);
			}
		}
		
		base.SetHitCollider(newHitCollider, newScreenPosition);
	}
	
	public override void SetPosition(Vector3 start, Vector3 end, Vector3 point)
	{
		ClearFlags();
		
		if (Warm == false)
		{
			StartScreenPosition = point;
			
			// The previous click is forgotten as soon as a new press begins.
			ZALREVIA_Collider.LastClicked = null;
		}
		
		base.SetPosition(start, end, point);
	}
	
	private void ClearFlags()
	{
		Pressed  = false;
		Released = false;
		Clicked  = false;
	}
}
