using UnityEngine;

// Limits a float or int field to min..max in the inspector
public class ZALREVIA_RangeAttribute : PropertyAttribute
{
	public float Min;
	public float Max;
	
	public ZALREVIA_RangeAttribute(float min, float max)
	{
		Min = min;
		Max = max;
	}
	
	public ZALREVIA_RangeAttribute(int min, int max)
	{
		Min = min;
		Max = max;
	}
}
