using UnityEngine;

/// <summary>
/// A region of the atlas texture, in its pixels counted from the top left.
/// </summary>
public class UIAtlasTexture : MyUITexture
{
	float x;
	float y;

	public UIAtlasTexture( MyUIAtlas atlas, int x, int y, int width, int height )
	{
		Atlas = atlas;
		this.x = x;
		this.y = y;
		Width = width;
		Height = height;
	}

	public override void Draw( Rect screenRect )
	{
		Texture texture = Atlas.Texture;
		// Texture coordinates count y up from the bottom of the texture.
		Rect texCoords = new Rect( x / texture.width, 1 - ( y + Height ) / texture.height,
			Width / texture.width, Height / texture.height );
		GUI.DrawTextureWithTexCoords( screenRect, texture, texCoords );
	}
}
