// Stand-in for Unity's immediate-mode GUI: OnGUI gets Event.current for Layout, each input event
// and Repaint; what GUI draws on Repaint is recorded in GUI.Drawn for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, Repaint = 7, Layout = 8 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter }
	public enum TextClipping { Overflow }

	public class Event
	{
		public static Event current;

		public EventType type;
		public Vector2 mousePosition;
		public KeyCode keyCode;
		public bool control, command, shift, alt;

		public Event(EventType type) { this.type = type; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public TextAnchor alignment;
		public TextClipping clipping;

		public GUIStyle() { }
	}

	/// <summary>One thing drawn on the last Repaint: a texture (with its source region) or a label.</summary>
	public class GUIDrawn
	{
		public Texture texture;
		public Rect texCoords = new Rect(0, 0, 1, 1);
		public Rect screenRect;
		public string text;
		public Color color;
		public Matrix4x4 matrix;

		public override string ToString()
		{
			string what = text != null ? "label \"" + text + "\"" : "texture " + (texture != null ? texture.name : "null") + " region " + texCoords;
			return what + " at " + screenRect + (color != Color.white ? " colour " + color : "");
		}
	}

	public static class GUI
	{
		public static readonly List<GUIDrawn> Drawn = new List<GUIDrawn>();

		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;

		internal static void BeginRepaint()
		{
			Drawn.Clear();
		}

		static void Record(GUIDrawn d)
		{
			if (Event.current == null || Event.current.type != EventType.Repaint) return;
			d.color = color;
			d.matrix = matrix;
			Drawn.Add(d);
		}

		public static void DrawTexture(Rect position, Texture image) { Record(new GUIDrawn { texture = image, screenRect = position }); }

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			Record(new GUIDrawn { texture = image, screenRect = position, texCoords = texCoords });
		}

		public static void Label(Rect position, string text) { Record(new GUIDrawn { text = text, screenRect = position }); }
		/// <summary>
		/// The style is ignored in this stub, so its font, alignment and text colour never reach
		/// GUI.Drawn, whereas Unity draws the label with them.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer = "";

		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			Vector3 p = new Vector3(pivot.x, pivot.y, 0);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
