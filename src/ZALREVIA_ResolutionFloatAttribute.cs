using UnityEngine;

// A float in units of the atlas resolution
public class ZALREVIA_ResolutionFloatAttribute : PropertyAttribute
{
}
