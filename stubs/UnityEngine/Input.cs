// Stand-in for Unity's Input: axes, keys, the mouse and touches, fed by the console host. A touch
// also reads as mouse button 0 and the mouse position, as on a phone.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
		static readonly Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();
		static readonly List<Touch> touchList = new List<Touch>();
		static readonly List<Event> events = new List<Event>();
		static bool mouseHeld;
		static Vector3 mouse;

		// What the host sets.
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		public static void SetMouse(Vector2 position, bool button) { mouse = position; mouseHeld = button; }
		public static void SetTouch(int fingerId, Vector2 position) { fingers[fingerId] = position; }
		public static void LiftTouch(int fingerId) { fingers.Remove(fingerId); }
		public static void Clear()
		{
			axes.Clear(); held.Clear(); heldBefore.Clear(); fingers.Clear(); touchList.Clear();
			mouseHeld = mouseDown = false;
		}

		internal static void BeginFrame()
		{
			List<Touch> next = new List<Touch>();
			foreach (KeyValuePair<int, Vector2> f in fingers)
			{
				Touch old = touchList.Find(t => t.fingerId == f.Key && t.phase != TouchPhase.Ended);
				bool known = touchList.Exists(t => t.fingerId == f.Key && t.phase != TouchPhase.Ended);
				Touch t = new Touch();
				t.fingerId = f.Key;
				t.position = f.Value;
				t.phase = !known ? TouchPhase.Began : (f.Value == old.position ? TouchPhase.Stationary : TouchPhase.Moved);
				next.Add(t);
			}
			foreach (Touch old in touchList)
			{
				if (old.phase == TouchPhase.Ended || fingers.ContainsKey(old.fingerId)) continue;
				Touch t = old;
				t.phase = TouchPhase.Ended;
				next.Add(t);
			}
			touchList.Clear();
			touchList.AddRange(next);

			events.Clear();
			events.Add(new Event(EventType.Layout));
			if (touchList.Count > 0) mouse = touchList[0].position;
			bool wasDown = mouseDown;
			mouseDown = touchList.Exists(t => t.phase != TouchPhase.Ended) || mouseHeld;
			if (mouseDown && !wasDown) events.Add(MouseEvent(EventType.MouseDown));
			if (!mouseDown && wasDown) events.Add(MouseEvent(EventType.MouseUp));
			foreach (KeyCode key in held)
			{
				if (heldBefore.Contains(key)) continue;
				Event e = new Event(EventType.KeyDown);
				e.keyCode = key;
				e.control = held.Contains(KeyCode.LeftControl) || held.Contains(KeyCode.RightControl);
				e.command = held.Contains(KeyCode.LeftCommand) || held.Contains(KeyCode.RightCommand);
				e.shift = held.Contains(KeyCode.LeftShift) || held.Contains(KeyCode.RightShift);
				e.alt = held.Contains(KeyCode.LeftAlt) || held.Contains(KeyCode.RightAlt);
				events.Add(e);
			}
			events.Add(new Event(EventType.Repaint));
		}

		static bool mouseDown;

		static Event MouseEvent(EventType type)
		{
			Event e = new Event(type);
			e.mousePosition = new Vector2(mouse.x, Screen.height - mouse.y);
			return e;
		}

		internal static List<Event> GuiEvents() { return new List<Event>(events); }

		internal static void EndFrame()
		{
			heldBefore.Clear();
			foreach (KeyCode k in held) heldBefore.Add(k);
		}

		/// <summary>
		/// An axis never set gives 0 in this stub, unlike Unity, which throws an ArgumentException
		/// for an axis name that is not set up.
		/// </summary>
		public static float GetAxisRaw(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }

		/// <summary>Unity's key names: "escape", "space", "a", "left ctrl", "f9".</summary>
		public static KeyCode KeyFromName(string name)
		{
			string n = name.Replace(" ", "").ToLowerInvariant();
			if (n == "leftctrl") n = "leftcontrol";
			if (n == "rightctrl") n = "rightcontrol";
			if (n == "enter") n = "return";
			if (n.Length == 1 && char.IsDigit(n[0])) n = "alpha" + n;
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
				if (k.ToString().ToLowerInvariant() == n) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		/// <summary>
		/// Only button 0 can read as held here; Unity also reports the right and middle buttons for
		/// 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static Vector3 mousePosition { get { return mouse; } }

		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Pause, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, RightCommand, LeftCommand,
		Menu, Mouse0, Mouse1, Mouse2
	}
}
