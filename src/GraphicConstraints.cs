/// <summary>
/// How a graphic is scaled. With HorizontalSize and VerticalSize (screen pixels) it fits into that
/// box; without them it scales with the screen.
/// </summary>
public class GraphicConstraints
{
	public ConstraintRule constraintRule;
	public float HorizontalSize;
	public float VerticalSize;
}
