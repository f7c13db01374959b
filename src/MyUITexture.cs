using UnityEngine;

/// <summary>
/// A picture of Width x Height pixels of an atlas, as a UIGraphic draws it.
/// </summary>
public abstract class MyUITexture
{
	public MyUIAtlas Atlas;
	public float Width;
	public float Height;

	public abstract void Draw( Rect screenRect );
}
