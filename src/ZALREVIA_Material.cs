/*
 * Keeps a static list of cloned materials keyed by base material, main texture and mask, with a
 * reference count on each. GetMaterial reuses a matching entry or clones the base material, keeps
 * the clone out of the inspector and out of saves, and applies mask keywords. Each call adds one
 * reference, and DecRef releases it, destroying the clone at zero. UpdateMaterials copies the base
 * properties into every live clone again, so changes to materials and masks take effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZALREVIA_Material
{
	public int         ReferenceCount;
	public ZALREVIA_Mask    Mask;
	/// <summary>
	/// Records whether the mask was enabled at the last update. Match uses it, so an entry with a
	/// disabled mask only matches a request that passes a null mask.
	/// </summary>
	public bool        MaskSet;
	public Material    BaseMaterial;
	public Material    ClonedMaterial;
	public Texture     MainTexture;
	
	private static List<ZALREVIA_Material> materials = new List<ZALREVIA_Material>();
	
	public static void UpdateMaterials()
	{
		foreach (var material in materials)
		{
			if (material != null && material.BaseMaterial != null && material.ClonedMaterial != null)
			{
				material.UpdateMaterial();
			}
		}
	}
	
	/// <summary>
	/// A null base material creates an entry without a clone, which UpdateMaterials then skips.
	/// </summary>
	public static ZALREVIA_Material GetMaterial(Material baseMaterial, Texture mainTexture, ZALREVIA_Mask mask)
	{
		var material = materials.Find(m => m.Match(baseMaterial, mainTexture, mask));
		
		if (material == null)
		{
			material = new ZALREVIA_Material();
			
			materials.Add(material);
			
			material.BaseMaterial = baseMaterial;
			material.MainTexture  = mainTexture;
			material.Mask         = mask;
			material.MaskSet      = ZALREVIA_Helper.Enabled(mask);
			
			if (baseMaterial != null)
			{
				material.ClonedMaterial = ZALREVIA_Helper.Clone(baseMaterial, true);
				
				material.ClonedMaterial.hideFlags = HideFlags.HideInInspector | HideFlags.DontSave;
				material.UpdateMaterial();
			}
		}
		
		material.ReferenceCount++; return material;
	}
	
	/// <summary>
	/// Copies the base properties, then overrides mainTexture. Enables SHAPE_MASK when the enabled
	/// mask has a Shape, SOLID_MASK when it has none, or NO_MASK when the mask is absent or
	/// disabled.
	/// </summary>
	public void UpdateMaterial()
	{
		ClonedMaterial.CopyPropertiesFromMaterial(BaseMaterial);
		ClonedMaterial.mainTexture = MainTexture;
		
		if (ZALREVIA_Helper.Enabled(Mask))
		{
			if (Mask.Shape != null)
			{
				ClonedMaterial.EnableKeyword("SHAPE_MASK");
			}
			else
			{
				ClonedMaterial.EnableKeyword("SOLID_MASK");
			}
			
			ClonedMaterial.SetMatrix ("_ClipMatrix", Mask.Matrix);
			ClonedMaterial.SetTexture("_ClipTex"   , Mask.Shape);
			
			MaskSet = true;
		}
		else
		{
			ClonedMaterial.EnableKeyword("NO_MASK");
			
			MaskSet = false;
		}	
	}
	
	/// <summary>
	/// At zero or below, the clone is destroyed and the entry leaves the registry, so the next
	/// GetMaterial with the same key builds a fresh one.
	/// </summary>
	public void DecRef()
	{
		ReferenceCount--;
		
		if (ReferenceCount <= 0)
		{
			ZALREVIA_Helper.Destroy(ClonedMaterial);
			
			materials.Remove(this);
		}
	}
	
	private bool Match(Material baseMaterial, Texture mainTexture, ZALREVIA_Mask mask)
	{
		return BaseMaterial == baseMaterial && MainTexture == mainTexture && (MaskSet == false && mask == null || MaskSet == true && Mask != null && Mask == mask);
	}
}
