using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ZALREVIA/ZALREVIA Mouse Input")]
[RequireComponent(typeof(Camera))]
public class ZALREVIA_MouseInput : MonoBehaviour
{
	public bool      PhysicsRaycast;
	public LayerMask ColliderMask  = -1;
	public float     MaxDistance   = float.PositiveInfinity;
	
	/// <summary>
	/// Serialized so the hover list survives serialization even though it is private.
	/// </summary>
	[SerializeField]
	private List<ZALREVIA_Hover> hovers = new List<ZALREVIA_Hover>();
}
