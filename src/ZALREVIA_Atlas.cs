using System.Collections.Generic;

[System.Serializable]
public class ZALREVIA_Atlas
{
	/// <summary>
	/// Starts empty, never null.
	/// </summary>
	public List<ZALREVIA_AtlasVariant> AtlasVariants = new List<ZALREVIA_AtlasVariant>();
}
