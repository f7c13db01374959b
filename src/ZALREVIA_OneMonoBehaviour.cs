using UnityEngine;

// A GameObject keeps only the first component of each kind deriving from this; any later one removes itself
public abstract class ZALREVIA_OneMonoBehaviour : MonoBehaviour
{
	protected virtual void Awake()
	{
		if (GetComponent(GetType()) != this)
		{
			ZALREVIA_Helper.Destroy(this);
		}
	}
}
