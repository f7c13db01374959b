/*
 * Draws a sprite as a pie slice: a fan of triangles centred at the container rect's x,y, sweeping
 * Range degrees clockwise from straight up, starting at Angle. Each edge direction is pushed out
 * to a square, so a full sweep covers the whole trimmed sprite rectangle. The sweep is split at
 * the diagonals 45, 135, 225 and 315 so every triangle lies against one side of the box. UVs
 * follow the same directions out from the sprite's centre coordinate. The scratch lists are static
 * and cleared at the start of every Regenerate.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[AddComponentMenu("ZALREVIA/ZALREVIA Pie Renderer")]
public class ZALREVIA_PieRenderer : ZALREVIA_SpriteRenderer
{
	public float Angle;
	public float Range = 360.0f;
	
	public bool SetAngle(float n) {if (n != Angle) {Angle = n; MarkAsDirty(); return true;} return false;}
	public bool SetRange(float n) {if (n != Range) {Range = n; MarkAsDirty(); return true;} return false;}
	
	public static ZALREVIA_PieRenderer CreatePieContainer(Transform parent, string spriteName = "")
	{
		var go        = ZALREVIA_Helper.CreateGameObject("Pie", parent);
		go.AddComponent<ZALREVIA_Container>();
		var pie       = go.AddComponent<ZALREVIA_PieRenderer>();
		
		if (string.IsNullOrEmpty(spriteName) == false)
		{
			go.name = spriteName; pie.SetSpriteName(spriteName);
		}
		
		return pie;
	}
	
	private static List<Vector3> positions = new List<Vector3>();
	private static List<Vector2> coords    = new List<Vector2>();
	private static List<Vector3> normals   = new List<Vector3>();
	private static List<Color>   colours   = new List<Color>();
	private static List<int>     indices   = new List<int>();
	
	protected override void Regenerate ()
	{
		var packed = ZALREVIA_Gui.GetPackedSprite(SpriteName);
		
		if (packed != null)
		{
			var mesh   = GetMesh(packed.Texture);
			var scale  = Scale;
			
			// As in the panel renderer, the container scale only ever shrinks the pie.
			if (container.FinalScale < 1.0f)
			{
				scale *= container.FinalScale;
			}
			
			var rect   = container.FinalRect;
			var start  = Vector3.zero;
			// A negative Range moves the start back and sweeps forward: Angle 90 with Range -30
			// gives angle1 60 and angle2 90. Wrap keeps the start in 0..360, so angle2 may pass
			// 360.
			var minus  = Range < 0.0f ? Range : 0.0f;
			var angle1 = ZALREVIA_Helper.Wrap(Angle + minus, 0.0f, 360.0f);
			var angle2 = angle1 + Mathf.Abs(Range);
			var coord  = packed.CoordCentre;
			var coordRight = packed.CoordRight;
			var coordUp    = packed.CoordUp;
			// Vertex offsets are at most half of this size after BoxCast, so the slice stays
			// inside the trimmed sprite area.
			var size   = new Vector2(packed.TrimmedWidth, packed.TrimmedHeight) * scale;
			
			start.x = rect.x;
			start.y = rect.y;

			positions.Clear();
			coords.Clear();
			normals.Clear();
			colours.Clear();
			indices.Clear();

			var finish = false;
			
			// Each pass emits one triangle from angle1 to the next diagonal or to angle2. For
			// 0..100, NextAngle(0) is 45, and NextAngle(45) is 135, which is capped at 100, giving
			// two triangles. A Range of 0 still emits one flat triangle.
			while (finish == false)
			{
				var angle3 = NextAngle(angle1);

				if (angle3 >= angle2)
				{
					angle3 = angle2; finish = true;
				}

				var rad1 = angle1 * Mathf.Deg2Rad;
				var rad3 = angle3 * Mathf.Deg2Rad;
				var sin1 = Mathf.Sin(rad1);
				var cos1 = Mathf.Cos(rad1);
				var sin3 = Mathf.Sin(rad3);
				var cos3 = Mathf.Cos(rad3);

				BoxCast(ref sin1, ref cos1);
				BoxCast(ref sin3, ref cos3);
				
				indices.Add(positions.Count + 0);
				indices.Add(positions.Count + 1);
				indices.Add(positions.Count + 2);
				
				positions.Add(start);
				positions.Add(start + new Vector3(sin1 * size.x, cos1 * size.y, 0.0f));
				positions.Add(start + new Vector3(sin3 * size.x, cos3 * size.y, 0.0f));
				
				coords.Add(coord);
				coords.Add(coord + coordRight * sin1 + coordUp * cos1);
				coords.Add(coord + coordRight * sin3 + coordUp * cos3);
				
				normals.Add(Vector3.forward);
				normals.Add(Vector3.forward);
				normals.Add(Vector3.forward);
				
				colours.Add(container.FinalColour);
				colours.Add(container.FinalColour);
				colours.Add(container.FinalColour);
				
				angle1 = angle3;
			}
			
			mesh.vertices  = positions.ToArray();
			mesh.uv        = coords   .ToArray();
			mesh.normals   = normals  .ToArray();
			mesh.colors    = colours  .ToArray();
			mesh.triangles = indices  .ToArray();
		}
		else ClearMesh();
	}
	
	/// <summary>
	/// Returns the first diagonal strictly after a: 0 gives 45 and 45 gives 135, so the loop always
	/// advances.
	/// </summary>
	private float NextAngle(float a)
	{
		return Mathf.FloorToInt((a + 45.0f) / 90.0f) * 90.0f + 45.0f;
	}
	
	/// <summary>
	/// Scales the pair so its larger absolute component becomes 0.5, which places the direction on
	/// a square of half-size 0.5. At 45°, sin and cos of about 0.707 both become 0.5, the corner;
	/// at 0° the result is (0, 0.5).
	/// </summary>
	private void BoxCast(ref float x, ref float y)
	{
		var ax = Mathf.Abs(x);
		var ay = Mathf.Abs(y);
		var max = ax > ay ? ax : ay;
		var factor = ZALREVIA_Helper.Divide(0.5f, max);
		
		x *= factor;
		y *= factor;
	}
}
