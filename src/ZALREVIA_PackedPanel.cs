using UnityEngine;

/// <summary>
/// A panel packed into an atlas texture. Left, Right, Bottom and Top are its border sizes in
/// packed pixels; Coords are the 4x4 grid row by row from the bottom-left.
/// </summary>
[System.Serializable]
public class ZALREVIA_PackedPanel
{
	public string    Name;
	public Texture   Texture;
	public float     Left;
	public float     Right;
	public float     Bottom;
	public float     Top;
	public Vector2[] Coords = new Vector2[16];
}
