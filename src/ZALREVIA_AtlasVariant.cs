using System.Collections.Generic;

// The sprites, panels and fonts of an atlas packed for one resolution (the shorter screen side it suits)
[System.Serializable]
public class ZALREVIA_AtlasVariant
{
	public int                         Resolution;
	public List<ZALREVIA_PackedSprite> PackedSprites = new List<ZALREVIA_PackedSprite>();
	public List<ZALREVIA_PackedPanel>  PackedPanels  = new List<ZALREVIA_PackedPanel>();
	public List<ZALREVIA_PackedFont>   PackedFonts   = new List<ZALREVIA_PackedFont>();
}
