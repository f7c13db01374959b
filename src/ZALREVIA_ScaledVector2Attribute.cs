using UnityEngine;

// A vector in units of the atlas resolution; the inspector can show it in pixels
public class ZALREVIA_ScaledVector2Attribute : PropertyAttribute
{
}
