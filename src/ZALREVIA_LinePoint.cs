/*
 * Serializable line point holding a position, a size and a colour.
 */
using UnityEngine;

[System.Serializable]
public class ZALREVIA_LinePoint
{
	[ZALREVIA_ScaledVector2]
	public Vector3 Position;
	[ZALREVIA_ScaledFloat]
	public float   Size   = 0.01f;
	public Color   Colour = Color.white;
}
