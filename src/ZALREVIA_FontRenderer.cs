/*
 * Builds a text mesh from a packed font, using its container's final rect, colour and scale.
 * Regenerate tokenizes Text through ZALREVIA_Tokenizer, walks the tokens line by line, and emits
 * one four-vertex quad per visible sprite into shared static buffers. Those buffers are copied to
 * the mesh and cleared. Each setter dirties the renderer only when its value changes, and
 * LateUpdate also dirties it when the filter's sequence moves past the one seen at the last
 * rebuild.
 */
#pragma warning disable 0162

using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("ZALREVIA/ZALREVIA Font Renderer")]
public class ZALREVIA_FontRenderer : ZALREVIA_Renderer
{
	[ZALREVIA_FontName] public string FontName;
	public ZALREVIA_Anchor.Enum Anchor;
	public ZALREVIA_TextWrap    Wrap;
	public ZALREVIA_TextFilter  Filter;
	[ZALREVIA_ScaledFloat] public float Kerning       = 0.0025f;
	[ZALREVIA_ScaledFloat] public float Leading       = 0.01f;
	[ZALREVIA_ScaledFloat] public float SpaceWidth    = 0.0025f;
	[ZALREVIA_ScaledFloat] public float BaselineShift = 0.0f;
	public float                   Scale         = 1.0f;
	public bool                    Smooth;
	public bool                    Snap;
	public Vector2                 TotalSize;
	[Multiline] public string      Text = string.Empty;
	/// <summary>
	/// Sequence of Filter captured at the last Regenerate, or -1 while no filter is set;
	/// serialized, so it persists with the component.
	/// </summary>
	[SerializeField] private int   expectedFilterSequence = -1;
	
	/// <summary>
	/// Shared by every font renderer; Regenerate fills them and clears them before returning, so
	/// they hold nothing between rebuilds.
	/// </summary>
	private static List<Vector3> positions = new List<Vector3>();
	private static List<Vector3> normals   = new List<Vector3>();
	private static List<Vector2> coords    = new List<Vector2>();
	private static List<Color>   colours   = new List<Color>();
	private static List<int>     indices   = new List<int>();
	
	/// <summary>
	/// Each setter compares with the current value, marks the renderer dirty only on a change, and
	/// returns whether it changed; SetFilter compares filter references.
	/// </summary>
	public bool SetText(string n)
	{
		if (n != Text)
		{
			Text = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}

	public bool SetFontName(string n)
	{
		if (n != FontName)
		{
			FontName = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}
	
	public bool SetAnchor(ZALREVIA_Anchor.Enum n)
	{
		if (n != Anchor)
		{
			Anchor = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}

	public bool SetWrap(ZALREVIA_TextWrap n)
	{
		if (n != Wrap)
		{
			Wrap = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}

	public bool SetFilter(ZALREVIA_TextFilter n)
	{
		if (n != Filter)
		{
			Filter = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}

	public bool SetKerning(float n)
	{
		if (n != Kerning)
		{
			Kerning = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}
	
	public bool SetLeading(float n)
	{
		if (n != Leading)
		{
			Leading = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}

	public bool SetSpaceWidth(float n)
	{
		if (n != SpaceWidth)
		{
			SpaceWidth = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}

	public bool SetBaselineShift(float n)
	{
		if (n != BaselineShift)
		{
			BaselineShift = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}

	public bool SetScale(float n)
	{
		if (n != Scale)
		{
			Scale = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}

	public bool SetSmooth(bool n)
	{
		if (n != Smooth)
		{
			Smooth = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}
	
	public bool SetSnap(bool n)
	{
		if (n != Snap)
		{
			Snap = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Adds a container and a font renderer to a new object; a non-empty font name also becomes the
	/// object's name.
	/// </summary>
	public static ZALREVIA_FontRenderer CreateTextContainer(Transform parent, string fontName = "")
	{
		var gameObject = ZALREVIA_Helper.CreateGameObject("Text", parent);
		
		gameObject.AddComponent<ZALREVIA_Container>();
		
		var renderer = gameObject.AddComponent<ZALREVIA_FontRenderer>();
		
		if (string.IsNullOrEmpty(fontName) == false)
		{
			gameObject.name = fontName;
			
			renderer.SetFontName(fontName);
		}
		
		return renderer;
	}

	protected override void Regenerate()
	{
		// Recording the sequence here lets LateUpdate tell whether the filter changed since this
		// mesh was built.
		if (Filter != null)
		{
			expectedFilterSequence = Filter.Sequence;
		}

		var packedFont = ZALREVIA_Gui.GetPackedFont(FontName);
		
		// The mesh is cleared instead of built when the font is not found, or when the final alpha
		// times 255 floors to 0, which holds for any alpha under 1/255.
		if (packedFont != null && Mathf.FloorToInt(container.FinalColour.a * 255.0f) > 0)
		{
			var mesh        = GetMesh(packedFont.Texture);
			var vertexCount = 0;
			var finalScale  = Scale;
			
			// Glyphs shrink with a container scale below 1 but are not enlarged above it, while
			// kerning, leading and space width follow the container scale both ways.
			if (container.FinalScale < 1.0f)
			{
				finalScale *= container.FinalScale;
			}
			
			var finalRect      = container.FinalRect;
			var position       = Vector3.zero;
			var currentColour  = container.FinalColour;
			var kerning        = Kerning    * container.FinalScale;
			var leading        = Leading    * container.FinalScale;
			var spaceWidth     = SpaceWidth * container.FinalScale;
			var line           = 0;
			var lineTokenCount = 0;
			
			ZALREVIA_Tokenizer.Tokenize(this, Filter, finalScale, finalRect.width, container.FinalScale);
			
			// LineWidths holds one width per line, taken in order here for the first line and then
			// at each Line token.
			position.x = HorizontalAlign(finalRect, ZALREVIA_Tokenizer.LineWidths[line++]);
			position.y = VerticalAlign(finalRect);
			
			// Snapping rounds kerning, the start of the first line and each glyph's offset; later
			// line starts and token widths are not rounded.
			if (Snap == true)
			{
				kerning    = Mathf.Round(kerning);
				position.x = Mathf.Round(position.x);
				position.y = Mathf.Round(position.y);
			}
			
			foreach (var token in ZALREVIA_Tokenizer.Tokens)
			{
				switch (token.Type)
				{
					case ZALREVIA_TokenizerType.Sprite:
					{
						var packedSprite = token.Sprite;
						
						// Kerning goes between tokens on a line, never before the first one.
						if (lineTokenCount > 0)
						{
							position.x += kerning;
						}
						
						// A fully transparent colour emits no quad but still advances the pen, so
						// the text after it keeps its place.
						if (currentColour.a > 0.0f)
						{
							var pos = position;
							
							// The glyph is shifted left by its scaled OffsetX; Smooth picks the
							// second set of positions and coordinates.
							pos.x -= Snap == true ? Mathf.Round(packedSprite.OffsetX * finalScale) : packedSprite.OffsetX * finalScale;
							
							if (Smooth == true)
							{
								positions.Add(packedSprite.Positions2[0] * finalScale + pos);
								positions.Add(packedSprite.Positions2[1] * finalScale + pos);
								positions.Add(packedSprite.Positions2[2] * finalScale + pos);
								positions.Add(packedSprite.Positions2[3] * finalScale + pos);
								coords.AddRange(packedSprite.Coords2);
							}
							else
							{
								positions.Add(packedSprite.Positions[0] * finalScale + pos);
								positions.Add(packedSprite.Positions[1] * finalScale + pos);
								positions.Add(packedSprite.Positions[2] * finalScale + pos);
								positions.Add(packedSprite.Positions[3] * finalScale + pos);
								coords.AddRange(packedSprite.Coords);
							}
							
							normals.Add(Vector3.forward);
							normals.Add(Vector3.forward);
							normals.Add(Vector3.forward);
							normals.Add(Vector3.forward);
							
							colours.Add(currentColour);
							colours.Add(currentColour);
							colours.Add(currentColour);
							colours.Add(currentColour);
							
							// Two triangles per quad, (0, 1, 2) and (3, 2, 1), over the four
							// vertices just added; vertexCount is the index of the quad's first
							// vertex.
							indices.Add(vertexCount);
							indices.Add(vertexCount + 1);
							indices.Add(vertexCount + 2);
							indices.Add(vertexCount + 3);
							indices.Add(vertexCount + 2);
							indices.Add(vertexCount + 1);

							vertexCount += 4;
						}
						
						position.x += token.Width;
						
						lineTokenCount++;
					}
					break;
					
					case ZALREVIA_TokenizerType.Space:
					{
						if (lineTokenCount > 0)
						{
							position.x += kerning;
						}
						
						position.x += spaceWidth;
						
						lineTokenCount++;
					}
					break;
					
					case ZALREVIA_TokenizerType.Line:
					{
						position.x = HorizontalAlign(finalRect, ZALREVIA_Tokenizer.LineWidths[line++]);
						// A new line restarts at its own aligned x and moves down by leading; its
						// first token gets no kerning.
						position.y -= leading;
						
						lineTokenCount = 0;
					}
					break;
					
					case ZALREVIA_TokenizerType.Colour:
					{
						// Each colour token replaces the previous colour rather than compounding
						// it, always applied on top of the container's final colour.
						currentColour = container.FinalColour * token.Colour;
					}
					break;
				}
			}
			
			// Each buffer is copied to the mesh and then cleared, so the next rebuild starts
			// empty.
			mesh.vertices = positions.ToArray();
			positions.Clear();

			mesh.normals = normals.ToArray();
			normals.Clear();
				
			mesh.uv = coords.ToArray();
			coords.Clear();
				
			mesh.colors = colours.ToArray();
			colours.Clear();
				
			mesh.triangles = indices.ToArray();
			indices.Clear();
		}
		else
		{
			ClearMesh();
		}
	}
	
	protected override void LateUpdate()
	{
		if (Filter != null)
		{
			// A filter whose sequence moved on forces a rebuild even when nothing else changed.
			if (expectedFilterSequence != Filter.Sequence)
			{
				MarkAsDirty();
			}
		}
		else
		{
			expectedFilterSequence = -1;
		}
		
		base.LateUpdate();
	}

	private float HorizontalAlign(Rect finalRect, float lineWidth)
	{
		var align = ZALREVIA_Anchor.Values2[(int)Anchor];
		
		// Example: rect width 200, line width 120 and align.x 0.5 start the line at xMin + 40,
		// centring it.
		return finalRect.xMin + (finalRect.width - lineWidth) * align.x;
	}

	private float VerticalAlign(Rect finalRect)
	{
		var align = ZALREVIA_Anchor.Values3[(int)Anchor];
		
		// Starts at the rect's top, moves down by the spare height times the anchor's y factor,
		// with TotalSize.y used as the text height, then subtracts
		// ZALREVIA_Tokenizer.HighestPoint.
		return finalRect.yMax - (finalRect.height - TotalSize.y) * align.y - ZALREVIA_Tokenizer.HighestPoint;
	}
}
