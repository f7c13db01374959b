/*
 * Plain data for one font variant: source font, resolution, cell size, font size, characters and a
 * hidden texture, with no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("")]
[RequireComponent(typeof(ZALREVIA_Font))]
public class ZALREVIA_FontVariant : MonoBehaviour
{
	[HideInInspector] public Texture2D Texture;
	
	public Font      Font;
	[ZALREVIA_Resolution] public int   Resolution;
	[ZALREVIA_Range(4, 128)] public int CellSize = 32;
	[ZALREVIA_Range(2, 100)] public int FontSize = 16;
	[Multiline] public string Characters = string.Empty;
}
