using UnityEngine;

/// <summary>
/// Shows DefaultSpriteName; a click on the collider makes ClickedSpriteName the default, so a
/// script can set DefaultSpriteName back later (MyGUIScript turns the handbrake on again this way).
/// </summary>
[AddComponentMenu("ZALREVIA/ZALREVIA Change Sprite Name")]
[RequireComponent(typeof(ZALREVIA_SpriteRenderer))]
[RequireComponent(typeof(ZALREVIA_Collider))]
public class ZALREVIA_ChangeSpriteName : MonoBehaviour
{
	public string DefaultSpriteName;
	public string ClickedSpriteName;
	
	private ZALREVIA_SpriteRenderer spriteRenderer;
	private ZALREVIA_Collider       collider;
	
	protected virtual void Awake()
	{
		spriteRenderer = GetComponent<ZALREVIA_SpriteRenderer>();
		collider       = GetComponent<ZALREVIA_Collider>();
	}
	
	// LateUpdate, so a click raised by the input components this frame is always seen.
	protected virtual void LateUpdate()
	{
		if (collider.Clicked == true)
		{
			DefaultSpriteName = ClickedSpriteName;
		}
		
		spriteRenderer.SetSpriteName(DefaultSpriteName);
	}
}
