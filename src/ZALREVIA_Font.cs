/*
 * Replaces itself at start with a text container under the same parent, named after this object,
 * and destroys its own game object.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("")]
public class ZALREVIA_Font : MonoBehaviour
{
	[ZALREVIA_Range(0.0f, 0.5f)]
	public float BorderSize = 0.0f;
	public bool  Premultiply;
	public bool  Trim = true;
	
	protected virtual void Start()
	{
		ZALREVIA_FontRenderer.CreateTextContainer(transform.parent, name);
		ZALREVIA_Helper.Destroy(gameObject);
	}
}
