// Which atlas resolution to pick when none equals the screen's: the next higher or the next lower
public enum ZALREVIA_AtlasPriority
{
	Higher,
	Lower
}
