using UnityEngine;

// A container's size as a share of its parent's, (0, 0) to (1, 1)
public class ZALREVIA_RelativeSizeAttribute : PropertyAttribute
{
}
