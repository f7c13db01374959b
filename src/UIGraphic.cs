using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A picture drawn from OnGUI, placed by Align and scaled by Constraints, with text areas over it.
/// It can also be drawn as a button that answers the mouse and touches.
/// </summary>
public class UIGraphic
{
	public GraphicAlign Align;
	public GraphicConstraints Constraints = new GraphicConstraints();
	public int Variation;

	Dictionary<string, MyUITexture> textures;

	Dictionary<string, GUIStyle> textStyles = new Dictionary<string, GUIStyle>();
	Dictionary<string, Rect> textRects = new Dictionary<string, Rect>();
	Dictionary<string, string> texts = new Dictionary<string, string>();

	bool variationsAllowed = false;
	// The variations the pointer went down on and has not come up from yet.
	HashSet<int> pressed = new HashSet<int>();

	bool bounded = false;
	Rect boundingRect;

	public UIGraphic( Dictionary<string, MyUITexture> variations )
	{
		textures = variations;
	}

	// The area the graphic is aligned in: the whole screen unless set.
	public Rect BoundingRect
	{
		get
		{
			if ( bounded )
			{
				return boundingRect;
			}
			return new Rect( 0, 0, Screen.width, Screen.height );
		}
		set
		{
			boundingRect = value;
			bounded = true;
		}
	}

	public float ScreenWidth
	{
		get { return BoundingRect.width; }
	}

	public float ScreenHeight
	{
		get { return BoundingRect.height; }
	}

	// Screen pixels per design unit.
	public float ScreenScale
	{
		get { return ScreenScaleOf( textures["normal"] ); }
	}

	// Screen pixels per pixel of the texture.
	public float TextureScale
	{
		get { return TextureScaleOf( textures["normal"] ); }
	}

	public Rect PositionOnScreen
	{
		get { return Position( textures["normal"] ); }
	}

	public void AddText( string name, GUIStyle style, Rect rect )
	{
		textStyles[name] = style;
		textRects[name] = rect;
		texts[name] = string.Empty;
	}

	public void SetText( string name, string text )
	{
		texts[name] = text;
	}

	// From now on each Variation keeps its own button state.
	public void AllowVariations()
	{
		variationsAllowed = true;
	}

	public void DrawTexture()
	{
		MyUITexture texture = textures["normal"];
		Draw( texture, Position( texture ) );
	}

	public ButtonResult DrawButton()
	{
		return DrawButton( "normal" );
	}

	public ButtonResult DrawButton( string variationName )
	{
		MyUITexture texture = textures[variationName];
		Rect rect = Position( texture );
		Draw( texture, rect );

		ButtonResult result = new ButtonResult();
		bool over = rect.Contains( Event.current.mousePosition );
		if ( Event.current.type == EventType.MouseDown )
		{
			result.Pressed = over;
			if ( over )
			{
				pressed.Add( StateKey );
			}
			else
			{
				pressed.Remove( StateKey );
			}
		}
		else if ( Event.current.type == EventType.MouseUp )
		{
			result.Released = pressed.Remove( StateKey ) && over;
		}
		return result;
	}

	// The pointer coming up next gives no Released.
	public void SkipNextRelease()
	{
		pressed.Remove( StateKey );
	}

	int StateKey
	{
		get { return variationsAllowed ? Variation : 0; }
	}

	float ScreenScaleOf( MyUITexture texture )
	{
		Rect area = BoundingRect;
		// ConstraintRule.TakeMin: the smaller of the two ratios to the atlas's design resolution.
		return Mathf.Min( area.width / texture.Atlas.Width, area.height / texture.Atlas.Height );
	}

	float TextureScaleOf( MyUITexture texture )
	{
		if ( Constraints.HorizontalSize > 0 )
		{
			return Mathf.Min( Constraints.HorizontalSize / texture.Width, Constraints.VerticalSize / texture.Height );
		}
		return ScreenScaleOf( texture );
	}

	Rect Position( MyUITexture texture )
	{
		Rect area = BoundingRect;
		float offsetScale = ScreenScaleOf( texture );
		float scale = TextureScaleOf( texture );
		float width = texture.Width * scale;
		float height = texture.Height * scale;
		float x = area.x + Align.OffsetX * offsetScale;
		float y = area.y + Align.OffsetY * offsetScale;

		switch ( Align.Pattern )
		{
		case AlignPattern.TopCenter:
		case AlignPattern.MiddleCenter:
		case AlignPattern.BottomCenter:
			x += ( area.width - width ) / 2;
			break;
		case AlignPattern.BottomRight:
			x += area.width - width;
			break;
		}

		switch ( Align.Pattern )
		{
		case AlignPattern.MiddleCenter:
			y += ( area.height - height ) / 2;
			break;
		case AlignPattern.BottomLeft:
		case AlignPattern.BottomCenter:
		case AlignPattern.BottomRight:
			y += area.height - height;
			break;
		}

		return new Rect( x, y, width, height );
	}

	protected virtual void Draw( MyUITexture texture, Rect rect )
	{
		texture.Draw( rect );

		float scale = rect.width / texture.Width;
		foreach ( KeyValuePair<string, string> text in texts )
		{
			Rect textRect = textRects[text.Key];
			GUI.Label( new Rect( rect.x + textRect.x * scale, rect.y + textRect.y * scale,
				textRect.width * scale, textRect.height * scale ), text.Value, textStyles[text.Key] );
		}
	}
}
