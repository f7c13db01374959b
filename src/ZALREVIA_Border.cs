// How a panel's packed border is filled: left clear, or with its edge pixels repeated
public enum ZALREVIA_Border
{
	Transparent,
	Clamp
}
