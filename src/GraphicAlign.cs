/// <summary>
/// Where a graphic sits on screen: a corner, edge or centre, moved by offsets in the 2048x1536
/// design units (x to the right, y down).
/// </summary>
public class GraphicAlign
{
	public AlignPattern Pattern;
	public float OffsetX;
	public float OffsetY;

	public GraphicAlign( AlignPattern pattern ) : this( pattern, 0, 0 )
	{
	}

	public GraphicAlign( AlignPattern pattern, float offsetX, float offsetY )
	{
		Pattern = pattern;
		OffsetX = offsetX;
		OffsetY = offsetY;
	}
}
