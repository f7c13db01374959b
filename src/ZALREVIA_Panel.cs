/*
 * Stands in as a placeholder. On Start it creates a panel renderer container under the same
 * parent, named after this object, and then destroys its own game object; its fields are not read
 * here.
 */
using UnityEngine;

[AddComponentMenu("")]
[ExecuteInEditMode]
public class ZALREVIA_Panel : MonoBehaviour
{
	public ZALREVIA_Border BorderType;
	public bool       Premultiply;
	
	[ZALREVIA_Vector2RangeAttribute(0.0f, 1.0f)]
	public Vector2 LeftRight = new Vector2(0.5f, 0.5f);
	
	[ZALREVIA_Vector2RangeAttribute(0.0f, 1.0f)]
	public Vector2 BottomTop = new Vector2(0.5f, 0.5f);
	
	[ZALREVIA_RangeAttribute(0.0f, 0.5f)]
	public float BorderSize = 0.1f;
	
	protected virtual void Start()
	{
		ZALREVIA_PanelRenderer.CreatePanelContainer(transform.parent, name);

		ZALREVIA_Helper.Destroy(gameObject);
	}
}
