using UnityEngine;

// Limits both components of a Vector2 field to min..max in the inspector
public class ZALREVIA_Vector2RangeAttribute : PropertyAttribute
{
	public float Min;
	public float Max;
	
	public ZALREVIA_Vector2RangeAttribute(float min, float max)
	{
		Min = min;
		Max = max;
	}
}
