using UnityEngine;

/// <summary>
/// A sprite packed into an atlas texture. Quads run bottom-left, bottom-right, top-left, top-right;
/// positions are in packed pixels, coords in texture space.
/// </summary>
[System.Serializable]
public class ZALREVIA_PackedSprite
{
	public string    Name;
	public Texture   Texture;
	public Vector3[] Positions = new Vector3[4];
	public Vector2[] Coords    = new Vector2[4];
	
	// The same quad for smooth drawing
	public Vector3[] Positions2 = new Vector3[4];
	public Vector2[] Coords2    = new Vector2[4];
	
	// Shifts a glyph left of the pen position
	public float OffsetX;
	
	// The size left after the transparent edges were trimmed
	public float TrimmedWidth;
	public float TrimmedHeight;
	
	// The bottom-left coord and the coord spans across and up the trimmed sprite
	public Vector2 CoordCorner;
	public Vector2 CoordRight;
	public Vector2 CoordUp;
	public Vector2 CoordCentre;
}
