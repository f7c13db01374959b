public class TargetType
{
	public static string[] ALL_TYPES = { "crate" };
	
	public static string GetTypeByIndex(int index)
	{
		return ALL_TYPES[index];
	}
}
