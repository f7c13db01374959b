// Stand-in for Unity's immediate-mode GUI: OnGUI gets Event.current for Layout, each input event
// and Repaint; what GUI draws on Repaint is recorded in GUI.Drawn for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextClipping { Overflow, Clip }

	public class Event
	{
		public static Event current;

		public EventType type;
		public Vector2 mousePosition;
		public KeyCode keyCode;
		public char character;
		public int button;
		public bool control, command, shift, alt;

		public Event() { }
		public Event(EventType type) { this.type = type; }

		public void Use() { type = EventType.Used; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public TextClipping clipping;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			normal.textColor = other.normal.textColor;
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
		}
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
		public static Color backgroundColor = Color.white;
		public static Color contentColor = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static bool enabled = true;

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
		public static void DrawTexture(Rect position, Texture image, ScaleMode mode) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode mode, bool alphaBlend) { DrawTexture(position, image); }

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			Record(new GUIDrawn { texture = image, screenRect = position, texCoords = texCoords });
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend)
		{
			DrawTextureWithTexCoords(position, image, texCoords);
		}

		public static void Label(Rect position, string text) { Record(new GUIDrawn { text = text, screenRect = position }); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Box(Rect position, string text) { Label(position, text); }

		/// <summary>True when a mouse press comes up inside the rect.</summary>
		public static bool Button(Rect position, string text)
		{
			Label(position, text);
			Event e = Event.current;
			return e != null && e.type == EventType.MouseUp && position.Contains(e.mousePosition);
		}
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer = "";

		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			Vector3 p = new Vector3(pivot.x, pivot.y, 0);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
		{
			Vector3 p = new Vector3(pivot.x, pivot.y, 0);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, new Vector3(scale.x, scale.y, 1)) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
