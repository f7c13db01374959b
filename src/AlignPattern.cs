public enum AlignPattern
{
	TopLeft,
	TopCenter,
	MiddleCenter,
	BottomLeft,
	BottomCenter,
	BottomRight
}
