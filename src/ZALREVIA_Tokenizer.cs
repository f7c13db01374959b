using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Splits a font renderer's text into glyphs, spaces, line breaks and colour changes. Colour markup
/// is "[rrggbb]" with six hex digits, for example "[ff8000]": the glyphs after it take that colour
/// (times the container colour) until the next one, and "[ffffff]" goes back to plain. Any other
/// bracket is drawn as text.
/// </summary>
public static class ZALREVIA_Tokenizer
{
	public struct Token
	{
		public ZALREVIA_TokenizerType Type;
		public ZALREVIA_PackedSprite  Sprite;
		public float                  Width;
		public Color                  Colour;
	}
	
	public static List<Token> Tokens     = new List<Token>();
	public static List<float> LineWidths = new List<float>();
	public static float       HighestPoint;
	
	private static float kerning;
	private static float spaceWidth;
	
	/// <summary>
	/// scale sizes the glyphs; finalScale is the container's, which sizes kerning, leading and
	/// spaces the way the renderer does.
	/// </summary>
	public static void Tokenize(ZALREVIA_FontRenderer renderer, ZALREVIA_TextFilter filter, float scale, float width, float finalScale)
	{
		var packedFont = ZALREVIA_Gui.GetPackedFont(renderer.FontName);
		var text       = filter != null ? filter.Convert(renderer.Text) : renderer.Text;
		var leading    = renderer.Leading * finalScale;
		var lineStart  = 0;
		var colour     = default(Color);
		
		kerning    = renderer.Kerning    * finalScale;
		spaceWidth = renderer.SpaceWidth * finalScale;
		
		if (renderer.Snap == true)
		{
			kerning = Mathf.Round(kerning);
		}
		
		Tokens.Clear();
		
		for (var i = 0; i < text.Length; i++)
		{
			var c = text[i];
			
			if (c == '\n')
			{
				Tokens.Add(NewToken(ZALREVIA_TokenizerType.Line));
				
				lineStart = Tokens.Count;
			}
			else if (c == ' ')
			{
				Tokens.Add(NewToken(ZALREVIA_TokenizerType.Space));
			}
			else if (ReadColour(text, i, out colour) == true)
			{
				var token = NewToken(ZALREVIA_TokenizerType.Colour);
				
				token.Colour = colour;
				
				Tokens.Add(token);
				
				i += 7;
			}
			else
			{
				var packedSprite = FindGlyph(packedFont, c);
				
				// Characters the font has no glyph for are skipped.
				if (packedSprite != null)
				{
					var token = NewToken(ZALREVIA_TokenizerType.Sprite);
					
					token.Sprite = packedSprite;
					token.Width  = packedSprite.TrimmedWidth * scale;
					
					if (renderer.Snap == true)
					{
						token.Width = Mathf.Round(token.Width);
					}
					
					Tokens.Add(token);
					
					if (renderer.Wrap != ZALREVIA_TextWrap.None)
					{
						// A word break can leave the last word still too wide, so it is broken again
						// by character; a lone glyph wider than the box stays as it is.
						while (LineWidth(lineStart, Tokens.Count) > width)
						{
							var newLineStart = WrapLine(renderer.Wrap, lineStart);
							
							if (newLineStart == lineStart)
							{
								break;
							}
							
							lineStart = newLineStart;
						}
					}
				}
			}
		}
		
		// Heights are measured from the first baseline; each line sits leading below the one before.
		var line     = 0;
		var highest  = 0.0f;
		var lowest   = 0.0f;
		var maxWidth = 0.0f;
		
		LineWidths.Clear();
		
		lineStart = 0;
		
		for (var i = 0; i <= Tokens.Count; i++)
		{
			if (i == Tokens.Count || Tokens[i].Type == ZALREVIA_TokenizerType.Line)
			{
				var lineWidth = LineWidth(lineStart, i);
				
				LineWidths.Add(lineWidth);
				
				maxWidth  = Mathf.Max(maxWidth, lineWidth);
				lineStart = i + 1;
				line     += 1;
			}
			else if (Tokens[i].Type == ZALREVIA_TokenizerType.Sprite)
			{
				foreach (var position in Tokens[i].Sprite.Positions)
				{
					var y = position.y * scale - leading * line;
					
					highest = Mathf.Max(highest, y);
					lowest  = Mathf.Min(lowest, y);
				}
			}
		}
		
		// Empty lines at the end still take their room.
		lowest = Mathf.Min(lowest, -leading * (line - 1));
		
		HighestPoint       = highest;
		renderer.TotalSize = new Vector2(maxWidth, highest - lowest);
	}
	
	private static Token NewToken(ZALREVIA_TokenizerType type)
	{
		var token = new Token();
		
		token.Type = type;
		
		return token;
	}
	
	private static bool ReadColour(string text, int index, out Color colour)
	{
		var value = 0;
		
		colour = default(Color);
		
		if (text[index] == '[' && index + 7 < text.Length && text[index + 7] == ']')
		{
			if (int.TryParse(text.Substring(index + 1, 6), System.Globalization.NumberStyles.AllowHexSpecifier, null, out value) == true)
			{
				colour = new Color(((value >> 16) & 255) / 255.0f, ((value >> 8) & 255) / 255.0f, (value & 255) / 255.0f, 1.0f);
				
				return true;
			}
		}
		
		return false;
	}
	
	private static ZALREVIA_PackedSprite FindGlyph(ZALREVIA_PackedFont packedFont, char c)
	{
		foreach (var glyph in packedFont.Glyphs)
		{
			if (glyph.Name.Length == 1 && glyph.Name[0] == c)
			{
				return glyph;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// The advance of the tokens from start up to end, with kerning between them as the renderer
	/// places it.
	/// </summary>
	private static float LineWidth(int start, int end)
	{
		var lineWidth = 0.0f;
		var count     = 0;
		
		for (var i = start; i < end; i++)
		{
			switch (Tokens[i].Type)
			{
				case ZALREVIA_TokenizerType.Sprite: lineWidth += Tokens[i].Width; count += 1; break;
				case ZALREVIA_TokenizerType.Space:  lineWidth += spaceWidth;      count += 1; break;
			}
		}
		
		if (count > 1)
		{
			lineWidth += kerning * (count - 1);
		}
		
		return lineWidth;
	}
	
	/// <summary>
	/// Breaks the current line before its last token, or for Word at its last space, and returns
	/// where the new line starts. Returns start when there is nothing before to break from.
	/// </summary>
	private static int WrapLine(ZALREVIA_TextWrap wrap, int start)
	{
		var last = Tokens.Count - 1;
		
		if (wrap == ZALREVIA_TextWrap.Word)
		{
			for (var i = last - 1; i > start; i--)
			{
				if (Tokens[i].Type == ZALREVIA_TokenizerType.Space && LineWidth(start, i) > 0.0f)
				{
					Tokens[i] = NewToken(ZALREVIA_TokenizerType.Line);
					
					return i + 1;
				}
			}
		}
		
		if (LineWidth(start, last) > 0.0f)
		{
			Tokens.Insert(last, NewToken(ZALREVIA_TokenizerType.Line));
			
			return last + 1;
		}
		
		return start;
	}
}
