using UnityEngine;

// A container's pivot as a share of its size, (0, 0) to (1, 1)
public class ZALREVIA_RelativePivotAttribute : PropertyAttribute
{
}
