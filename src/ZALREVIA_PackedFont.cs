using UnityEngine;
using System.Collections.Generic;

// A font packed into an atlas texture, one packed sprite a glyph, named by its character
[System.Serializable]
public class ZALREVIA_PackedFont
{
	public string                      Name;
	public Texture                     Texture;
	public List<ZALREVIA_PackedSprite> Glyphs = new List<ZALREVIA_PackedSprite>();
}
