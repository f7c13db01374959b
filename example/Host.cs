// The console host's commands: each line drives the running scene the way a player and Unity
// would, and says what it did.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Drives a loaded scene from text commands. Each command sends a message, sets simulated input or
/// moves an object, then steps the engine a fixed number of frames and returns a one-line report.
/// </summary>
public class Host
{
	public const string Commands = "frames N, click NAME, call NAME.METHOD, press NAME, release NAME, touch X Y, lift, tap NAME, key KEY, axis NAME VALUE, move NAME X Y Z, type TEXT, paste TEXT, show [NAME], quit";
	/// <summary>
	/// One frame advances time by 1/60 s, so "frames 60" moves Time.time on by one second.
	/// </summary>
	public const float FrameTime = 1 / 60f;

	public Host()
	{
		// The scenes are registered here so that Start can load any of them by name.
		Scenes.Register();
	}

	public void Start(string scene)
	{
		Engine.LoadScene(scene);
		// One frame runs right after loading, before any command is read.
		Frames(1);
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame(FrameTime);
	}

	public string Run(string line)
	{
		// The line must hold at least one word. rest is the text after the first word, so "call
		// crane.Start" gives a words[0] of "call" and a rest of "crane.Start".
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Trim().Substring(words[0].Length).Trim();
		try
		{
			switch (words[0])
			{
				case "frames":
					Frames(int.Parse(words[1]));
					return "ran " + words[1] + " frames, scene " + Application.loadedLevelName + ", time " + Time.time.ToString("f2", CultureInfo.InvariantCulture);
				case "click":
					Find(rest).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
					Frames(1);
					return "clicked " + rest;
				case "call":
					// The last dot splits the text, so "a.b.Do" calls Do on object "a.b". With no
					// dot, Substring(0, -1) throws, and the catch below reports the error.
					int dot = rest.LastIndexOf('.');
					return Call(Find(rest.Substring(0, dot)), rest.Substring(dot + 1));
				case "press":
				case "release":
					// press and release share one branch. The OnPress argument is true only for
					// "press".
					Find(rest).SendMessage("OnPress", words[0] == "press", SendMessageOptions.DontRequireReceiver);
					Frames(1);
					return (words[0] == "press" ? "pressed " : "released ") + rest;
				case "touch":
					Input.SetTouch(0, new Vector2(Number(words[1]), Number(words[2])));
					Frames(1);
					return "finger down at " + words[1] + " " + words[2];
				case "lift":
					Input.LiftTouch(0);
					Frames(1);
					return "finger lifted";
				case "tap":
					// A tap is a finger down at the element's screen centre for one frame, then a
					// lift followed by two frames.
					Vector3 centre = ScreenCentre(Find(rest).GetComponent<ZALREVIA_Container>());
					Input.SetTouch(0, centre);
					Frames(1);
					Input.LiftTouch(0);
					Frames(2);
					return "tapped " + rest + " at " + (int)centre.x + " " + (int)centre.y;
				case "type":
					TouchScreenKeyboard.Current.text += rest;
					Frames(1);
					return "typed \"" + rest + "\"";
				case "paste":
					GUIUtility.systemCopyBuffer = rest;
					// LeftControl is held around a nested "key v", so that command's two frames
					// see Ctrl+V with the clipboard already set. The nested result string is
					// dropped.
					Input.SetKey(KeyCode.LeftControl, true);
					Run("key v");
					Input.SetKey(KeyCode.LeftControl, false);
					return "pasted \"" + rest + "\"";
				case "key":
					// The key is held for one frame, then released for one more.
					KeyCode key = Input.KeyFromName(rest);
					Input.SetKey(key, true);
					Frames(1);
					Input.SetKey(key, false);
					Frames(1);
					return "pressed key " + key;
				case "axis":
					// axis and move run no frame, so their effect shows only on the next command
					// that steps the engine.
					Input.SetAxis(words[1], Number(words[2]));
					return "axis " + words[1] + " = " + words[2];
				case "move":
					Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
					return "moved " + words[1] + " to " + Find(words[1]).transform.position;
				case "show":
					return rest.Length > 0 ? Describe(Find(rest)) : Show();
				default:
					return "unknown command; commands: " + Commands;
			}
		}
		catch (Exception e) when (!(e is OutOfMemoryException))
		{
			// Every exception except OutOfMemoryException becomes a reply line, so one bad command
			// does not end the input loop.
			return "error: " + e.Message;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>An active scene object by name, or an inactive one when no active one has it.</summary>
	public static GameObject Find(string name)
	{
		// GameObject.Find returns only active objects. The scan then also finds inactive ones,
		// taking the first name match. A name that is not found throws, and Run reports it as
		// "error: no object named ...".
		GameObject found = GameObject.Find(name);
		if (found != null) return found;
		foreach (GameObject go in Engine.SceneObjects())
			if (go.name == name) return go;
		throw new ArgumentException("no object named " + name);
	}

	/// <summary>Where a touch GUI element's centre is on the screen.</summary>
	public static Vector3 ScreenCentre(ZALREVIA_Container container)
	{
		// FinalRect's centre is in the container's local space. TransformPoint moves it to world
		// space, and the canvas camera projects it to screen pixels.
		Vector3 world = container.transform.TransformPoint(container.FinalRect.center);
		return container.FinalCanvas.Camera.WorldToScreenPoint(world);
	}

	static string Call(GameObject go, string method)
	{
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
		{
			// Only the first component with a parameterless instance method of that name, public
			// or not, is invoked, followed by one frame.
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length > 0) continue;
			m.Invoke(script, null);
			Engine.Frame(FrameTime);
			return "called " + script.GetType().Name + "." + method + " on " + go.name;
		}
		return "no handler " + method + " on " + go.name;
	}

	public string Show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("scene: " + Application.loadedLevelName + "  time scale: " + Time.timeScale);
		List<string> windows = new List<string>();
		List<string> labels = new List<string>();
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!go.activeInHierarchy) continue;
			// Windows are active objects whose name contains "window" in any case, or the one
			// named exactly "karanlik".
			if (go.name.ToLowerInvariant().Contains("window") || go.name == "karanlik") windows.Add(go.name);
			UILabel label = go.GetComponent<UILabel>();
			if (label != null) labels.Add(go.name + "=\"" + label.text + "\"");
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled) labels.Add(go.name + "=\"" + text.text + "\"");
		}
		s.AppendLine("active windows: " + string.Join(", ", windows));
		s.AppendLine("labels: " + string.Join(", ", labels));
		List<string> prefs = new List<string>();
		foreach (KeyValuePair<string, object> p in PlayerPrefs.Values) prefs.Add(p.Key + "=" + p.Value);
		s.AppendLine("prefs: " + string.Join(", ", prefs));
		s.AppendLine("urls opened: " + string.Join(", ", Application.OpenedURLs));
		List<string> ads = AdmobAd.Instance().Log;
		// The report shows at most the last six ad calls. With 10 calls it takes GetRange(4, 6),
		// and with 3 calls it takes GetRange(0, 3).
		s.AppendLine("ads: " + ads.Count + " calls, the last: " + string.Join(", ", ads.GetRange(Math.Max(0, ads.Count - 6), Math.Min(6, ads.Count))));
		if (ScoreFlash.Messages.Length > 0) s.AppendLine("score flash: " + string.Join(", ", ScoreFlash.Messages));
		s.Append("drawn: " + GUI.Drawn.Count);
		foreach (GUIDrawn d in GUI.Drawn) s.Append("\n  " + d);
		return s.ToString();
	}

	public static string Describe(GameObject go)
	{
		StringBuilder s = new StringBuilder(go.name + (go.activeInHierarchy ? " (active)" : " (inactive)") + " tag " + go.tag + " at " + go.transform.position + " rotation " + go.transform.eulerAngles);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			s.Append("\n  " + c.GetType().Name);
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				s.Append("\n    " + f.Name + " = " + Value(f.GetValue(c)));
			// DeclaredOnly limits the list to properties declared on the component's own type.
			// Indexers and write-only properties are skipped.
			foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				if (p.GetIndexParameters().Length == 0 && p.CanRead)
					s.Append("\n    " + p.Name + " = " + Value(p.GetValue(c)));
		}
		return s.ToString();
	}

	static string Value(object v)
	{
		// Unity objects are shown by name, using their bool conversion for the null check.
		// Collections are shown only by their count.
		if (v is UnityEngine.Object o) return o ? o.name : "null";
		if (v is System.Collections.ICollection list) return "[" + list.Count + "]";
		return v == null ? "null" : v.ToString();
	}
}
