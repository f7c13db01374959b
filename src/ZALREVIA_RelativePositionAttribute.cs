using UnityEngine;

// A container's position as a share of its parent's size, (-0.5, -0.5) to (0.5, 0.5)
public class ZALREVIA_RelativePositionAttribute : PropertyAttribute
{
}
