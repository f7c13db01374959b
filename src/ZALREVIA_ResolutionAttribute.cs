using UnityEngine;

// An int atlas resolution, the shorter screen side a variant is packed for
public class ZALREVIA_ResolutionAttribute : PropertyAttribute
{
}
