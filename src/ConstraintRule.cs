public enum ConstraintRule
{
	// The smaller of the horizontal and vertical ratios.
	TakeMin
}
