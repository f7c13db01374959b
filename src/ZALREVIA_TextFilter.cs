using UnityEngine;

/// <summary>
/// Rewrites a font renderer's text before it is tokenized. Sequence goes up with every change to
/// the filter, so the renderers using it rebuild.
/// </summary>
public abstract class ZALREVIA_TextFilter : MonoBehaviour
{
	public int Sequence;
	
	public void MarkAsDirty()
	{
		Sequence += 1;
	}
	
	public abstract string Convert(string text);
}
