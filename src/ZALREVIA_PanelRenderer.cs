/*
 * Draws a nine-slice panel as a 4×4 grid of vertices over the container's rect, with the inner
 * lines inset by the packed panel's border sizes. This gives nine quads, stretching the centre and
 * edges while the corners keep their size. Regenerate writes into static arrays shared by all
 * instances and hands them to the mesh.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("ZALREVIA/ZALREVIA Panel Renderer")]
public class ZALREVIA_PanelRenderer : ZALREVIA_Renderer
{
	[ZALREVIA_PanelNameAttribute]
	public string PanelName;
	
	/// <summary>
	/// Multiplies the packed border sizes, not the rect.
	/// </summary>
	public float Scale = 1.0f;
	
	public bool SetPanelName(string n) {if (n != PanelName) {PanelName = n; MarkAsDirty(); return true;} return false;}
	public bool SetScale    (float  n) {if (n != Scale   ) {Scale    = n; MarkAsDirty(); return true;} return false;}
	
	/// <summary>
	/// Creates a "Panel" object holding a container and this renderer; a non-empty panelName also
	/// renames the object and sets the panel.
	/// </summary>
	public static ZALREVIA_PanelRenderer CreatePanelContainer(Transform parent, string panelName = "")
	{
		var go        = ZALREVIA_Helper.CreateGameObject("Panel", parent);
		go.AddComponent<ZALREVIA_Container>();
		var panel     = go.AddComponent<ZALREVIA_PanelRenderer>();
		
		if (string.IsNullOrEmpty(panelName) == false)
		{
			go.name = panelName; panel.SetPanelName(panelName);
		}
		
		return panel;
	}
	
	/// <summary>
	/// Vertex index is row·4 + column, with row 0 at yMin and column 0 at xMin.
	/// </summary>
	private static Vector3[] positions = new Vector3[16];
	private static Vector3[] normals   = new Vector3[16]
	{
		Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
		Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
		Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
		Vector3.forward, Vector3.forward, Vector3.forward, Vector3.forward,
	};
	private static Color[] colours = new Color[16];
	/// <summary>
	/// Nine quads of six indices each. The quad whose bottom-left vertex is a uses (a, a+1, a+4)
	/// and (a+5, a+4, a+1); the centre quad, a=5, uses 5,6,9 and 10,9,6.
	/// </summary>
	private static int[] indices = new int[54]
	{
		0, 1, 4, 5, 4, 1,
		1, 2, 5, 6, 5, 2,
		2, 3, 6, 7, 6, 3,
		4, 5, 8, 9, 8, 5,
		5, 6, 9, 10, 9, 6,
		6, 7, 10, 11, 10, 7,
		8, 9, 12, 13, 12, 9,
		9, 10, 13, 14, 13, 10,
		10, 11, 14, 15, 14, 11,
	};
	
	protected override void Regenerate ()
	{
		var packed = ZALREVIA_Gui.GetPackedPanel(PanelName);
		
		if (packed != null)
		{
			var mesh  = GetMesh(packed.Texture);
			var scale = Scale;
			
			// Borders shrink when the container scale is below 1 and never grow; Left 10 at
			// FinalScale 0.5 puts x2 at xMin+5.
			if (container.FinalScale < 1.0f)
			{
				scale *= container.FinalScale;
			}
			
			var rect = container.FinalRect;
			// No clamping is applied, so a rect narrower than both scaled borders puts x2 past x3.
			var x1   = rect.xMin;
			var x2   = rect.xMin + packed.Left   * scale;
			var x3   = rect.xMax - packed.Right  * scale;
			var x4   = rect.xMax;
			var y1   = rect.yMin;
			var y2   = rect.yMin + packed.Bottom * scale;
			var y3   = rect.yMax - packed.Top    * scale;
			var y4   = rect.yMax;
			
			positions[ 0] = new Vector3(x1, y1, 0.0f);
			positions[ 1] = new Vector3(x2, y1, 0.0f);
			positions[ 2] = new Vector3(x3, y1, 0.0f);
			positions[ 3] = new Vector3(x4, y1, 0.0f);
			positions[ 4] = new Vector3(x1, y2, 0.0f);
			positions[ 5] = new Vector3(x2, y2, 0.0f);
			positions[ 6] = new Vector3(x3, y2, 0.0f);
			positions[ 7] = new Vector3(x4, y2, 0.0f);
			positions[ 8] = new Vector3(x1, y3, 0.0f);
			positions[ 9] = new Vector3(x2, y3, 0.0f);
			positions[10] = new Vector3(x3, y3, 0.0f);
			positions[11] = new Vector3(x4, y3, 0.0f);
			positions[12] = new Vector3(x1, y4, 0.0f);
			positions[13] = new Vector3(x2, y4, 0.0f);
			positions[14] = new Vector3(x3, y4, 0.0f);
			positions[15] = new Vector3(x4, y4, 0.0f);
			
			for (var i = 0; i < 16; i++)
			{
				colours[i] = container.FinalColour;
			}
			
			mesh.vertices  = positions;
			mesh.normals   = normals;
			// Unity needs the uv array length to match the 16 vertices, so packed.Coords is
			// expected to follow the same row-by-column order.
			mesh.uv        = packed.Coords;
			mesh.colors    = colours;
			mesh.triangles = indices;
		}
		else ClearMesh();
	}
}
