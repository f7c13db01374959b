/*
 * Tiles a packed sprite across the container's final rect, building one quad per tile into a mesh
 * and cropping the last column and row at the rect's edge. Regenerate looks up the sprite, works
 * out how many tiles fit, and has BuildArrays append each quad's data to static lists shared by
 * every instance. It then copies those lists into the mesh and clears them, leaving them empty for
 * the next renderer. SetQuadCap changes the tile limit that Regenerate checks.
 */
using UnityEngine;
using System.Collections.Generic;

// This component allows you to render a texture across a given area, repeated as many times as possible in that area
[ExecuteInEditMode]
[AddComponentMenu("ZALREVIA/ZALREVIA Wallpaper Renderer")]
public class ZALREVIA_WallpaperRenderer : ZALREVIA_SpriteRenderer
{
	// The amount of wallpaper quads that you can draw in a single renderer
	public int QuadCap = 1000;

	/// <summary>
	/// Returns true only when the value differs, after calling MarkAsDirty; passing the current cap
	/// changes nothing.
	/// </summary>
	public bool SetQuadCap(int n)
	{
		if (n != QuadCap)
		{
			QuadCap = n;

			MarkAsDirty();

			return true;
		}

		return false;
	}

	public static ZALREVIA_WallpaperRenderer CreateWallpaperContainer(Transform parent, string spriteName = "")
	{
		var gameObject = ZALREVIA_Helper.CreateGameObject("Wallpaper", parent);
		
		gameObject.AddComponent<ZALREVIA_Container>();
		
		var renderer = gameObject.AddComponent<ZALREVIA_WallpaperRenderer>();

		if (!string.IsNullOrEmpty(spriteName))
		{
			gameObject.name = spriteName; renderer.SetSpriteName(spriteName);
		}
		
		return renderer;
	}

	// Internal
	private static List<Vector3> positions = new List<Vector3>();
	private static List<Vector3> normals   = new List<Vector3>();
	private static List<Vector2> coords    = new List<Vector2>();
	private static List<Color  > colours   = new List<Color  >();
	private static List<int    > indices   = new List<int    >();
	
	/// <summary>This will regenerate the mesh specifically for this renderer and these settings.</summary>
	protected override void Regenerate()
	{
		var packed = ZALREVIA_Gui.GetPackedSprite(SpriteName);
		
		if (packed != null)
		{
			var mesh  = GetMesh(packed.Texture);
			// A container FinalScale below 1 shrinks the tiles, but one above 1 never enlarges
			// them.
			var scale = Scale; if (container.FinalScale < 1.0f) scale *= container.FinalScale;
			var rect  = container.FinalRect;
			var start = new Vector3(rect.x, rect.y, 0.0f); if (Snap == true) { start.x = Mathf.Round(start.x); start.y = Mathf.Round(start.y); }
			
			// -- Build --
			if (rect.width > 0.0f && rect.height > 0.0f)
			{
				// modX counts the tiles that fit across and may be fractional: a 250-wide rect
				// with a 100-wide trimmed sprite at scale 1 gives 2.5.
				var modX = ZALREVIA_Helper.Divide(rect.width , packed.TrimmedWidth  * scale);
				var modY = ZALREVIA_Helper.Divide(rect.height, packed.TrimmedHeight * scale);
				
				if (modX > 0.0f && modY > 0.0f)
				{
					// Rounding up turns 2.5 into 3 columns; sliceX crops the third one below.
					var countX = Mathf.CeilToInt(modX);
					var countY = Mathf.CeilToInt(modY);
					var cornerX = new Vector3(packed.TrimmedWidth * scale, 0.0f, 0.0f);
					var cornerY = new Vector3(0.0f, packed.TrimmedHeight * scale, 0.0f);
					
					// Over the cap, it logs an error and returns before touching the mesh, so the
					// mesh keeps its previous contents.
					if (countX * countY > QuadCap)
					{
						Debug.LogError("The '" + name + "' wallpaper is trying to draw too many triangles!");
						
						return;
					}
					
					for (var y = 0; y < countY; y++)
					{
						for (var x = 0; x < countX; x++)
						{
							// In the 2.5 example, x is 2 in the last column, so sliceX is 0.5.
							// That halves both the quad's width and its UV span, so the tile is
							// cropped rather than squashed.
							var sliceX = Mathf.Min(1.0f, modX - x);
							var sliceY = Mathf.Min(1.0f, modY - y);
							var corner = new Vector3(start.x + x * cornerX.x, start.y + y * cornerY.y, 0.0f);
							
							BuildArrays(packed, corner, cornerX * sliceX, cornerY * sliceY, sliceX, sliceY, container.FinalColour);
						}
					}
				}
			}

			mesh.vertices  = positions.ToArray(); positions.Clear();
			mesh.normals   = normals  .ToArray(); normals  .Clear();
			mesh.uv        = coords   .ToArray(); coords   .Clear();
			mesh.colors    = colours  .ToArray(); colours  .Clear();
			mesh.triangles = indices  .ToArray(); indices  .Clear();
		}
		else
		{
			ClearMesh();
		}
	}

	private void BuildArrays(ZALREVIA_PackedSprite packed, Vector3 corner, Vector3 width, Vector3 height, float sliceX, float sliceY, Color colour)
	{
		// Each quad has its own four vertices. The offset by the current vertex count builds
		// triangles 0,1,2 and 3,2,1 from them. The position order below must match the order of
		// the UV corners.
		indices.Add(positions.Count + 0);
		indices.Add(positions.Count + 1);
		indices.Add(positions.Count + 2);
		indices.Add(positions.Count + 3);
		indices.Add(positions.Count + 2);
		indices.Add(positions.Count + 1);
		normals.Add(Vector3.forward);
		normals.Add(Vector3.forward);
		normals.Add(Vector3.forward);
		normals.Add(Vector3.forward);
		colours.Add(colour);
		colours.Add(colour);
		colours.Add(colour);
		colours.Add(colour);
		positions.Add(corner);
		positions.Add(corner + width);
		positions.Add(corner + height);
		positions.Add(corner + width + height);
		coords.Add(packed.CoordCorner);
		coords.Add(packed.CoordCorner + packed.CoordRight * sliceX);
		coords.Add(packed.CoordCorner + packed.CoordUp    * sliceY);
		coords.Add(packed.CoordCorner + packed.CoordRight * sliceX + packed.CoordUp * sliceY);
	}
}
