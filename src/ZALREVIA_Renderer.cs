using UnityEngine;

/// <summary>
/// Base of every mesh drawing component. The mesh is rebuilt by Regenerate in LateUpdate, only
/// after MarkAsDirty, and drawn with the shared ZALREVIA_Material for its material, texture and
/// mask.
/// </summary>
[RequireComponent(typeof(ZALREVIA_Container))]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public abstract class ZALREVIA_Renderer : ZALREVIA_OneMonoBehaviour
{
	public Material Material;
	
	protected ZALREVIA_Container container;
	
	private bool              dirty;
	private Mesh              mesh;
	private ZALREVIA_Material material;
	private ZALREVIA_Mask     mask;
	private MeshFilter        meshFilter;
	private MeshRenderer      meshRenderer;
	
	public void MarkAsDirty()
	{
		dirty = true;
	}
	
	public void SetMask(ZALREVIA_Mask n)
	{
		if (n != mask)
		{
			mask = n;
			
			MarkAsDirty();
		}
	}
	
	protected abstract void Regenerate();
	
	/// <summary>
	/// The new material is fetched before the old one is released, so a material that stays the
	/// same is never destroyed and cloned again.
	/// </summary>
	protected Mesh GetMesh(Texture texture)
	{
		var newMaterial = ZALREVIA_Material.GetMaterial(Material, texture, mask);
		
		if (material != null)
		{
			material.DecRef();
		}
		
		material = newMaterial;
		
		if (mesh == null)
		{
			mesh = new Mesh();
			
			mesh.hideFlags = HideFlags.DontSave;
		}
		else
		{
			mesh.Clear();
		}
		
		meshFilter.sharedMesh       = mesh;
		meshRenderer.sharedMaterial = material.ClonedMaterial;
		
		return mesh;
	}
	
	protected void ClearMesh()
	{
		if (mesh != null)
		{
			mesh.Clear();
		}
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		container    = GetComponent<ZALREVIA_Container>();
		meshFilter   = GetComponent<MeshFilter>();
		meshRenderer = GetComponent<MeshRenderer>();
	}
	
	protected virtual void OnEnable()
	{
		MarkAsDirty();
	}
	
	// A disabled renderer draws nothing; OnEnable rebuilds the mesh.
	protected virtual void OnDisable()
	{
		ClearMesh();
	}
	
	protected virtual void LateUpdate()
	{
		if (dirty == true)
		{
			dirty = false;
			
			Regenerate();
			
			if (mesh != null)
			{
				mesh.RecalculateBounds();
			}
		}
	}
	
	protected virtual void OnDestroy()
	{
		if (material != null)
		{
			material.DecRef();
			
			material = null;
		}
		
		ZALREVIA_Helper.Destroy(mesh);
	}
}
