/*
 * Builds a mesh of quads along a polyline of points, one quad for each pair of neighbouring
 * points, with texture coordinates taken from a packed sprite. Regenerate fills static scratch
 * lists shared by every instance in a fixed order. GenerateStretchedCoords cuts the sprite UVs
 * into Stretch strips, GenerateSegments offsets each pair of points sideways by each point's Size,
 * and WeldSegments moves the shared corners of neighbouring segments to where their edges meet.
 * The quads are then written to the mesh. The setters mark the renderer dirty only when the value
 * actually changes.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[AddComponentMenu("ZALREVIA/ZALREVIA Line Renderer")]
public class ZALREVIA_LineRenderer : ZALREVIA_SpriteRenderer
{
	/// <summary>
	/// WeldSegments turns this from the 0..180 range into a minimum dot product, remapped onto
	/// 1..-1, and compares it against the turn between segment directions; 0 disables welding
	/// entirely.
	/// </summary>
	[ZALREVIA_RangeAttribute(0.0f, 180.0f)]
	public float WeldThreshold = 100.0f;
	
	/// <summary>
	/// Segment i takes UV strip i % Stretch, so the sprite is spread across Stretch consecutive
	/// segments and then repeats; with Stretch 3, segment 3 starts again at strip 0.
	/// </summary>
	[ZALREVIA_RangeAttribute(1, 128)]
	public int Stretch = 1;
	
	public List<ZALREVIA_LinePoint> Points = new List<ZALREVIA_LinePoint>();
	
	public bool SetWeldThreshold(float n)
	{
		if (n != WeldThreshold)
		{
			WeldThreshold = n; MarkAsDirty(); return true;
		}
		return false;					
	}

	public bool SetStretch(int n)
	{
		if (n != Stretch)
		{
			Stretch = n; MarkAsDirty(); return true;
		}
		return false;					
	}
	
	/// <summary>
	/// New entries are default-constructed line points; the mesh is only marked dirty when the
	/// count really changes.
	/// </summary>
	public void SetPointCount(int count)
	{
		if (Points.Count != count)
		{
			ZALREVIA_Helper.ResizeArrayTo(ref Points, count, n => new ZALREVIA_LinePoint(), null);
			
			MarkAsDirty();
		}
	}
	
	/// <summary>
	/// Creates a "Line" object holding a container and this renderer; a non-empty spriteName also
	/// renames the object and sets the sprite.
	/// </summary>
	public static ZALREVIA_LineRenderer CreateLineContainer(Transform parent, string spriteName = "")
	{
		var go        = ZALREVIA_Helper.CreateGameObject("Line", parent);
		go.AddComponent<ZALREVIA_Container>();
		var line      = go.AddComponent<ZALREVIA_LineRenderer>();
		
		if (string.IsNullOrEmpty(spriteName) == false)
		{
			go.name = spriteName; line.SetSpriteName(spriteName);
		}
		
		return line;
	}
	
	/// <summary>
	/// Shared by all line renderers. segments and stretchedCoords only grow and are overwritten in
	/// place, while the other lists are emptied after each mesh write.
	/// </summary>
	private static List<ZALREVIA_LineSegment> segments = new List<ZALREVIA_LineSegment>();
	private static List<Vector2[]> stretchedCoords = new List<Vector2[]>();
	private static List<Vector3> positions = new List<Vector3>();
	private static List<Vector3> normals = new List<Vector3>();
	private static List<Vector2> coords = new List<Vector2>();
	private static List<Color> colours = new List<Color>();
	private static List<int> indices = new List<int>();
	
	protected override void Regenerate ()
	{
		var packed = ZALREVIA_Gui.GetPackedSprite(SpriteName);
		
		if (packed != null)
		{
			var mesh = GetMesh(packed.Texture);
			var scale = 1.0f;
			
			// Only a container scale above 1 enlarges the line; smaller scales leave positions
			// unscaled.
			if (container.FinalScale > 1.0f)
			{
				scale *= container.FinalScale;
			}
			
			var index = 0;
			
			GenerateStretchedCoords(packed);
			GenerateSegments(scale);
			WeldSegments();
			
			// Goes from the last segment to the first. Each segment adds corners A, B at p1 and C,
			// D at p2, tinted by p1's colour and p2's colour respectively, plus triangles (0,1,2)
			// and (3,2,1) offset by index; the second quad written uses vertices 4..7. With a
			// single point no quad is written.
			for (var i = Points.Count - 2; i >= 0; i--)
			{
				var segment = segments[i];
				var p1 = Points[i];
				var p2 = Points[i + 1];;
				
				positions.Add(segment.A * scale);
				positions.Add(segment.B * scale);
				positions.Add(segment.C * scale);
				positions.Add(segment.D * scale);
				
				colours.Add(container.FinalColour * p1.Colour);
				colours.Add(container.FinalColour * p1.Colour);
				colours.Add(container.FinalColour * p2.Colour);
				colours.Add(container.FinalColour * p2.Colour);
				
				// The four strip UVs line up with A, B, C, D in that order.
				coords.AddRange(stretchedCoords[i % Stretch]);
				
				indices.Add(index + 0);
				indices.Add(index + 1);
				indices.Add(index + 2);
				indices.Add(index + 3);
				indices.Add(index + 2);
				indices.Add(index + 1);
				
				index += 4;
			}
			
			mesh.vertices  = positions.ToArray(); positions.Clear();
			mesh.normals   = normals  .ToArray(); normals  .Clear();
			mesh.uv        = coords   .ToArray(); coords   .Clear();
			mesh.colors    = colours  .ToArray(); colours  .Clear();
			mesh.triangles = indices  .ToArray(); indices  .Clear();
		}
		else ClearMesh();
	}
	
	/// <summary>
	/// Strip i runs from fraction i/Stretch to (i+1)/Stretch between Coords[0]→Coords[2] and
	/// Coords[1]→Coords[3]; with Stretch 2, strip 0 covers 0..0.5 and strip 1 covers 0.5..1.
	/// </summary>
	private void GenerateStretchedCoords(ZALREVIA_PackedSprite packed)
	{
		ZALREVIA_Helper.ResizeArrayToAtLeast(ref stretchedCoords, Stretch, n => new Vector2[4]);
		
		for (var i = 0; i < Stretch; i++)
		{
			var invStretch = ZALREVIA_Helper.Reciprocal(Stretch);
			var lerp1      = invStretch *  i;
			var lerp2      = invStretch * (i + 1);
			var coord      = stretchedCoords[i];
			
			coord[0] = Vector2.Lerp(packed.Coords[0], packed.Coords[2], lerp1);
			coord[1] = Vector2.Lerp(packed.Coords[1], packed.Coords[3], lerp1);
			coord[2] = Vector2.Lerp(packed.Coords[0], packed.Coords[2], lerp2);
			coord[3] = Vector2.Lerp(packed.Coords[1], packed.Coords[3], lerp2);
		}
	}
	
	/// <summary>
	/// The direction is flattened to the XY plane and normalised, and side is its perpendicular
	/// times Scale. For p1 (0,0) and p2 (10,0), ab is (1,0,0) and side is (0,-1,0)·Scale, so A sits
	/// at (0, Size·Scale) and B at (0, -Size·Scale). Two equal points give a zero direction, so all
	/// four corners collapse onto the points.
	/// </summary>
	private void GenerateSegments(float finalScale)
	{
		ZALREVIA_Helper.ResizeArrayToAtLeast(ref segments, Points.Count - 1, n => new ZALREVIA_LineSegment());
		
		for (var i = Points.Count - 2; i >= 0; i--)
		{
			var segment = segments[i];
			var p1      = Points[i];
			var p2      = Points[i + 1];
			var ab      = (p2.Position - p1.Position); ab.z = 0.0f; ab = ab.normalized;
			var side    = Vector3.Cross(ab, Vector3.forward) * Scale;
			
			segment.AB = ab;
			segment.A  = p1.Position - side * p1.Size;
			segment.B  = p1.Position + side * p1.Size;
			segment.C  = p2.Position - side * p2.Size;
			segment.D  = p2.Position + side * p2.Size;
		}
	}
	
	/// <summary>
	/// Needs at least three points. For each joint, the left edges (C along s1, A along s2) and the
	/// right edges (D, B) are intersected, and both segments share the result; z is kept from s1's
	/// corner. Nearly straight joints, with a dot product of at least 0.9999, are skipped because
	/// their edges barely cross.
	/// </summary>
	private void WeldSegments()
	{
		if (WeldThreshold > 0.0f && Points.Count > 2)
		{
			var minDot = ZALREVIA_Helper.Remap(0.0f, 180.0f, WeldThreshold, 1.0f, -1.0f);
			
			for (var i = Points.Count - 3; i >= 0; i--)
			{
				var s1  = segments[i];
				var s2  = segments[i + 1];
				var dot = Vector3.Dot(s1.AB, s2.AB);
				
				if (dot > minDot && dot < 0.9999f)
				{
					var i1 = ZALREVIA_Helper.NewVector3(ZALREVIA_Helper.IntersectLines(s1.C, s1.AB, s2.A, s2.AB), s1.C.z);
					var i2 = ZALREVIA_Helper.NewVector3(ZALREVIA_Helper.IntersectLines(s1.D, s1.AB, s2.B, s2.AB), s1.D.z);
					
					s1.C = i1;
					s2.A = i1;
					s1.D = i2;
					s2.B = i2;
				}
			}
		}
	}
}
