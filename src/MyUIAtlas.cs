using UnityEngine;

/// <summary>
/// A texture holding many UI pictures, made for a screen of Width x Height pixels.
/// </summary>
public class MyUIAtlas
{
	public Texture Texture;
	public int Width;
	public int Height;

	public MyUIAtlas( Texture texture, int width, int height )
	{
		Texture = texture;
		Width = width;
		Height = height;
	}
}
