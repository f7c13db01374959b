using UnityEngine;

// A float in units of the atlas resolution; the inspector can show it in pixels
public class ZALREVIA_ScaledFloatAttribute : PropertyAttribute
{
}
