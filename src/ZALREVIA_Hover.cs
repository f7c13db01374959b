/*
 * Tracks one pointer's ray into the GUI and the ZALREVIA_Collider it rests on. Each SetPosition
 * call clears the per-frame flags, shortens the ray at an optional physics hit and then at the
 * first collider it hits, and updates HitCollider, setting enter and leave flags on both the hover
 * and the collider. From the second call on, it records deltas against the previous call; the Old*
 * properties subtract those deltas to get the previous values back. The first call adds the hover
 * to the static Hovers list, and Kill takes it out.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZALREVIA_Hover
{
	public static List<ZALREVIA_Hover> Hovers = new List<ZALREVIA_Hover>();
	
	public string Name;
	
	// Settings
	public LayerMask ColliderMask = -1;
	public Camera Camera;
	public bool PhysicsRaycast;
	
	// Public fields
	public bool Marked;
	public bool Warm;
	public float Age;
	public Vector3 ScreenPosition;
	public Vector3 ScreenPositionDelta;
	public Vector3 ScreenPositionScaledDelta;
	public Vector3 StartPosition;
	public Vector3 EndPosition;
	public Vector3 StartPositionDelta;
	public Vector3 EndPositionDelta;
	public Vector3 TotalScreenDelta;
	public float TotalScreenMagnitude;
	public float TotalScaledScreenMagnitude;
	
	// Flags
	public bool Birth;
	public bool Death;
	public bool Hovered;
	public bool Unhovered;
	
	// Hit info
	public Vector3 HitPosition;
	public Vector2 HitUV;
	public float HitDistance;
	public ZALREVIA_Collider HitCollider;
	
	/// <summary>
	/// Example: ScreenPosition (110,50) with delta (10,0) gives (100,50).
	/// </summary>
	public Vector3 OldScreenPosition
	{
		get
		{
			return ScreenPosition - ScreenPositionDelta;
		}
	}
	
	public Vector3 OldStartPosition
	{
		get
		{
			return StartPosition - StartPositionDelta;
		}
	}
	
	public Vector3 OldEndPosition
	{
		get
		{
			return EndPosition - EndPositionDelta;
		}
	}
	
	public static ZALREVIA_Hover FindHover(string name)
	{
		return Hovers.Find((h) => h.Name == name);
	}
	
	/// <summary>
	/// Vector3.normalized of a zero vector is zero, so when start and end match this returns
	/// StartPosition.
	/// </summary>
	public Vector3 WorldPosition(float distance)
	{
		return StartPosition + (EndPosition - StartPosition).normalized * distance;
	}
	
	public Vector3 OldWorldPosition(float distance)
	{
		return OldStartPosition + (OldEndPosition - OldStartPosition).normalized * distance;
	}
	
	public Vector3 WorldDelta(float distance)
	{
		return WorldPosition(distance) - OldWorldPosition(distance);
	}
	
	/// <summary>
	/// Unlike MarkForDeath, this also unlinks the hover from its collider's list.
	/// </summary>
	public virtual void Kill()
	{
		Hovers.Remove(this);
		
		if (HitCollider != null)
		{
			HitCollider.Hovers.Remove(this);
			HitCollider = null;
		}
	}
	
	public virtual void MarkForDeath()
	{
		// Only sets flags; the hover stays in Hovers until Kill.
		Death = true;
		
		if (HitCollider != null)
		{
			HitCollider.Unhovered = true;
			Unhovered             = true;
		}
	}
	
	public virtual void SetHitCollider(ZALREVIA_Collider newHitCollider, Vector3 newScreenPosition)
	{
		// Leaving flags the old collider Unhovered and entering flags the new one Hovered; a
		// repeated collider changes nothing.
		if (newHitCollider != HitCollider)
		{
			if (HitCollider != null)
			{
				HitCollider.Hovers.Remove(this);
				HitCollider.Unhovered = true;
				Unhovered             = true;
			}
			
			HitCollider = newHitCollider;
			
			if (HitCollider != null)
			{
				HitCollider.Hovers.Add(this);
				HitCollider.Hovered = true;
				Hovered             = true;
			}
		}
	}
	
	public virtual void SetPosition(Vector3 start, Vector3 end, Vector3 point)
	{
		ClearFlags();
		
		Vector3    ray = end - start;
		RaycastHit hit;
		
		hit = new RaycastHit();
		
		ZALREVIA_Collider newHitCollider = null;
		
		// The physics hit moves end, so the collider test covers only the segment up to that hit.
		if (PhysicsRaycast == true && Physics.Raycast(start, ray.normalized, out hit, ray.magnitude, ColliderMask) == true)
		{
			end = hit.point;
		}
		
		// The first collider in ZALREVIA_Collider.Colliders order that reports an intersection
		// wins, and end becomes its hit point.
		foreach (ZALREVIA_Collider collider in ZALREVIA_Collider.Colliders)
		{
			if (collider != null)
			{
				if (collider.Intersect(ColliderMask, start, end, ref HitPosition, ref HitUV, ref HitDistance) == true)
				{
					end            = HitPosition;
					newHitCollider = collider;
					
					break;
				}
				else if (newHitCollider != null)
				{
					break;
				}
			}
		}

		SetHitCollider(newHitCollider, point);
		
		// Example: from ScreenPosition (100,50) to point (110,50), the delta is (10,0) and
		// TotalScreenMagnitude grows by 10.
		if (Warm == true)
		{
			StartPositionDelta        = start - StartPosition;
			EndPositionDelta          = end   - EndPosition;
			ScreenPositionDelta       = point - ScreenPosition;
			TotalScreenDelta         += ScreenPositionDelta;
			TotalScreenMagnitude     += ScreenPositionDelta.magnitude;
			TotalScaledScreenMagnitude = TotalScreenMagnitude * ZALREVIA_Gui.ResolutionReciprocal;
			ScreenPositionScaledDelta.x = ScreenPositionDelta.x * ZALREVIA_Gui.ResolutionReciprocal;
			ScreenPositionScaledDelta.y = ScreenPositionDelta.y * ZALREVIA_Gui.ResolutionReciprocal;
			ScreenPositionScaledDelta.z = ScreenPositionDelta.z * ZALREVIA_Gui.ResolutionReciprocal;
			Age                       += ZALREVIA_Gui.GetDeltaTime(true);
		}
		else
		{
			// On the first call no deltas are computed; the hover registers and raises Birth.
			Hovers.Add(this);

			Warm  = true;
			Birth = true;
		}

		StartPosition = start;
		EndPosition   = end;
		ScreenPosition = point;
	}
	
	void ClearFlags()
	{
		Birth    = false;
		Marked   = false;
		Hovered  = false;
		Unhovered = false;
	}
}
