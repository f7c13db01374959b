// Stand-ins for Unity's assets: textures (blank, with a size), fonts, shaders, materials, meshes
// and audio clips. Nothing is drawn or played; sizes, lengths and properties are kept.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Keeps no pixels here, unlike Unity's Texture2D; only the width, the height and an empty
		/// name are stored.
		/// </summary>
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
	}

	public class Font : Object
	{
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader named after it in this stub, so Find never returns null as
		/// Unity does for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public readonly List<string> Keywords = new List<string>();

		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source) { CopyPropertiesFromMaterial(source); name = source.name; }

		public void CopyPropertiesFromMaterial(Material source)
		{
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			properties.Clear();
			foreach (KeyValuePair<string, object> p in source.properties) properties[p.Key] = p.Value;
			Keywords.Clear();
			Keywords.AddRange(source.Keywords);
		}

		public void EnableKeyword(string keyword) { if (!Keywords.Contains(keyword)) Keywords.Add(keyword); }
		public void SetMatrix(string property, Matrix4x4 m) { properties[property] = m; }
		public void SetTexture(string property, Texture t) { properties[property] = t; }
		public Matrix4x4 GetMatrix(string property) { object v; return properties.TryGetValue(property, out v) ? (Matrix4x4)v : Matrix4x4.identity; }
	}

	public class Mesh : Object
	{
		Vector3[] verticesField = new Vector3[0];
		Vector2[] uvField = new Vector2[0];
		Color[] colorsField = new Color[0];
		Vector3[] normalsField = new Vector3[0];
		int[] trianglesField = new int[0];

		// Copied on the way in, as Unity does, so a caller's reused buffer doesn't change the mesh later.
		public Vector3[] vertices { get { return verticesField; } set { verticesField = (Vector3[])value.Clone(); } }
		/// <summary>
		/// Unlike Unity, whose mesh array getters return a fresh copy, these getters hand out the
		/// stored array, so writing to its elements changes the mesh.
		/// </summary>
		public Vector2[] uv { get { return uvField; } set { uvField = (Vector2[])value.Clone(); } }
		public Color[] colors { get { return colorsField; } set { colorsField = (Color[])value.Clone(); } }
		public Vector3[] normals { get { return normalsField; } set { normalsField = (Vector3[])value.Clone(); } }
		public int[] triangles { get { return trianglesField; } set { trianglesField = (int[])value.Clone(); } }
		public Bounds bounds { get; set; }
		public int vertexCount { get { return vertices.Length; } }

		public Mesh() { name = ""; }

		public void Clear()
		{
			triangles = new int[0];
			vertices = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			normals = new Vector3[0];
		}

		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}
}
