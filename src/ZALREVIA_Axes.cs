public enum ZALREVIA_Axes
{
	Both,
	Horizontal,
	Vertical
}
