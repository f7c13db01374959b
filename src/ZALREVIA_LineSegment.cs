/*
 * Serializable group of five Vector3 values named A, B, C, D and AB.
 */
using UnityEngine;

[System.Serializable]
public class ZALREVIA_LineSegment
{
	public Vector3 A;
	public Vector3 B;
	public Vector3 C;
	public Vector3 D;
	public Vector3 AB;
}
