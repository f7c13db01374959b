using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("ZALREVIA/ZALREVIA Sprite Renderer")]
public class ZALREVIA_SpriteRenderer : ZALREVIA_Renderer
{
	public string SpriteName;
	public float  Scale = 1.0f;
	public bool   Snap;
	
	public bool SetSpriteName(string n) {if (n != SpriteName) {SpriteName = n; MarkAsDirty(); return true;} return false;}
	
	/// <summary>
	/// Shared static buffers, filled by every sprite and handed to its mesh as they are.
	/// </summary>
	private static Vector3[] positions = new Vector3[4];
	private static Vector3[] normals   = new Vector3[4] { Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward };
	private static Color[]   colours   = new Color[4];
	private static int[]     indices   = new int[6] { 0, 1, 2, 3, 2, 1 };
	
	/// <summary>
	/// One quad stretched over the container's rect: bottom left, bottom right, top left, top
	/// right, the same corner order as the packed coords.
	/// </summary>
	protected override void Regenerate()
	{
		var packed = ZALREVIA_Gui.GetPackedSprite(SpriteName);
		
		if (packed != null)
		{
			var mesh = GetMesh(packed.Texture);
			var rect = container.FinalRect;
			var x1   = rect.xMin;
			var x2   = rect.xMax;
			var y1   = rect.yMin;
			var y2   = rect.yMax;
			
			if (Snap == true)
			{
				x1 = Mathf.Round(x1);
				x2 = Mathf.Round(x2);
				y1 = Mathf.Round(y1);
				y2 = Mathf.Round(y2);
			}
			
			positions[0] = new Vector3(x1, y1, 0.0f);
			positions[1] = new Vector3(x2, y1, 0.0f);
			positions[2] = new Vector3(x1, y2, 0.0f);
			positions[3] = new Vector3(x2, y2, 0.0f);
			
			for (var i = 0; i < 4; i++)
			{
				colours[i] = container.FinalColour;
			}
			
			mesh.vertices  = positions;
			mesh.normals   = normals;
			mesh.uv        = packed.Coords;
			mesh.colors    = colours;
			mesh.triangles = indices;
		}
		else ClearMesh();
	}
}
