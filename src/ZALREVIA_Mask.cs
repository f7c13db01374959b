/*
 * Defines a clipping region from its container's rect, optionally shaped by a texture, and assigns
 * itself to renderers below a transform. Matrix maps world space into the mask's own rect space,
 * which ZALREVIA_Material sends to shaders as _ClipMatrix. Awake caches the container that Matrix
 * reads.
 */
using UnityEngine;

[AddComponentMenu("ZALREVIA/ZALREVIA Mask")]
[RequireComponent(typeof(ZALREVIA_Container))]
[ExecuteInEditMode]
public class ZALREVIA_Mask : ZALREVIA_OneMonoBehaviour
{
	public Texture2D Shape;
	public bool      Visualise;
	
	private ZALREVIA_Container container;
	
	/// <summary>
	/// Inverts localToWorld · translate(rect origin) · scale(rect size). With a Shape, the rect's
	/// bottom-left maps to (0,0) and its top-right to (1,1). Without one, an extra half-unit shift
	/// maps the rect centre to (0,0) and its corners to ±0.5.
	/// </summary>
	public Matrix4x4 Matrix
	{
		get
		{
			var m = transform.localToWorldMatrix;
			
			m *= ZALREVIA_Helper.TranslationMatrix(container.FinalRect.x    , container.FinalRect.y     , 0.0f);
			m *= ZALREVIA_Helper.ScalingMatrix    (container.FinalRect.width, container.FinalRect.height, 1.0f);
			
			if (Shape == null)
			{
				m *= ZALREVIA_Helper.TranslationMatrix(0.5f, 0.5f, 0.0f);
			}
			
			return m.inverse;
		}
	}
	
	/// <summary>
	/// Sets this mask on each renderer in the hierarchy. The walk stops at any transform that has
	/// no ZALREVIA_Container, so its children are not visited either.
	/// </summary>
	public void ApplyTo(Transform transform, bool recursive = true)
	{
		var container = transform.GetComponent<ZALREVIA_Container>();
		
		if (container != null)
		{
			var renderer = container.GetComponent<ZALREVIA_Renderer>();
			
			if (renderer != null)
			{
				renderer.SetMask(this);
			}
			
			if (recursive == true)
			{
				foreach (Transform t in transform)
				{
					ApplyTo(t, true);
				}
			}
		}
	}
	
	/// <summary>
	/// A texture that is not a Texture2D leaves Shape null, which gives a solid mask.
	/// </summary>
	public static ZALREVIA_Mask CreateMaskContainer(Transform parent, Texture texture = null)
	{
		var go        = ZALREVIA_Helper.CreateGameObject("Mask", parent);
		go.AddComponent<ZALREVIA_Container>();
		var mask      = go.AddComponent<ZALREVIA_Mask>();
		
		mask.Shape = texture as Texture2D;
		
		return mask;
	}
	
	/// <summary>
	/// Matrix dereferences container, so it can only be read after Awake has run.
	/// </summary>
	protected override void Awake ()
	{
		base.Awake();
		
		container = GetComponent<ZALREVIA_Container>();
	}
}
