// Not a Unity type: the stand-in's frame loop, the part of the engine that the console host
// drives. It loads the scenes that the host registered, sends Unity's messages in Unity's order
// (Awake, OnEnable, Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, OnDisable,
// OnDestroy), moves rigidbodies and destroys objects at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> delayed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		static string pendingScene;
		static float fixedTime;

		public static string LoadedScene { get; private set; }

		/// <summary>Registers the code that builds a scene, as a scene file would in Unity.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>A GameObject that stays out of the scene until it is instantiated.</summary>
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			return go;
		}

		static MonoBehaviour runner;

		/// <summary>The engine's own script, kept across loads, that runs its coroutines.</summary>
		internal static MonoBehaviour Runner()
		{
			if (runner == null)
			{
				GameObject go = new GameObject("Engine");
				go.keptOnLoad = true;
				runner = go.AddComponent<EngineRunner>();
				runner.awoken = runner.started = true;
			}
			return runner;
		}

		internal class EngineRunner : MonoBehaviour { }

		internal static void RequestScene(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			pendingScene = name;
		}

		public static void LoadScene(string name)
		{
			RequestScene(name);
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
			destroyQueue.Clear();
			delayed.Clear();
			LoadedScene = name;
			fixedTime = 0;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.isPrefab && !go.destroyed) Activate(go);
		}

		/// <summary>Runs one frame of dt seconds of real time.</summary>
		public static void Frame(float dt)
		{
			if (pendingScene != null) LoadScene(pendingScene);
			Time.Advance(dt);
			Input.BeginFrame();

			foreach (Behaviour b in Live())
			{
				if (b.started || !Alive(b)) continue;
				b.started = true;
				Send(b, "Start");
			}

			fixedTime += Time.deltaTime;
			while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				foreach (Behaviour b in Live()) if (b.started && Alive(b)) Send(b, "FixedUpdate");
				foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Step(Time.fixedDeltaTime);
			}

			foreach (Behaviour b in Live()) if (b.started && Alive(b)) Send(b, "Update");
			// Only enabled scripts on active objects are stepped, and deactivating an object
			// leaves its coroutines in place, so they pause and later resume. Unity keeps a
			// disabled script's coroutines running and stops them for good when the object is
			// deactivated.
			foreach (Behaviour b in Live())
				if (b is MonoBehaviour mb && Alive(b))
					foreach (Coroutine c in mb.routines.ToArray()) c.Step();
			foreach (Behaviour b in Live()) if (b.started && Alive(b)) Send(b, "LateUpdate");

			foreach (Event e in Input.GuiEvents())
			{
				Event.current = e;
				if (e.type == EventType.Repaint) GUI.BeginRepaint();
				foreach (Behaviour b in Live()) if (b.started && Alive(b)) Send(b, "OnGUI");
			}
			Event.current = null;

			foreach (KeyValuePair<Object, float> pair in delayed.ToArray())
				if (Time.time >= pair.Value) { delayed.Remove(pair); destroyQueue.Add(pair.Key); }
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			Input.EndFrame();
		}

		static bool Alive(Behaviour b) { return !b.destroyed && b.enabledField && b.gameObject.activeInHierarchy; }

		static List<Behaviour> Live()
		{
			List<Behaviour> all = new List<Behaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Behaviour b && b.enabledField && b.awoken) all.Add(b);
			return all;
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.isPrefabPart) yield return go;
		}

		internal static void Awaken(Component c)
		{
			if (building || !(c is Behaviour b) || b.awoken) return;
			b.awoken = true;
			Send(b, "Awake");
			if (b.enabledField && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			if (building || go.isPrefabPart || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour b && !b.awoken) Awaken(b);
				else if (c is Behaviour e && e.enabledField) Send(e, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && b.awoken && b.enabledField) Send(b, "OnDisable");
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
		}

		internal static void DestroyLater(Object o, float delay) { delayed.Add(new KeyValuePair<Object, float>(o, Time.time + delay)); }

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.transform.SetParentRaw(null);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is Behaviour b && b.awoken)
				{
					if (b.enabledField && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
					Send(b, "OnDestroy");
				}
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				// A Transform destroyed on its own stays in place and is not marked destroyed.
				// Unity refuses this too but logs an error, which this stub does not.
				if (c is Transform) return;
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
			if (o is GameObject g) g.transform.destroyed = true;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
			}
			methods[key] = m;
			return m;
		}

		/// <summary>Sends a message to one script, as the engine does; an exception is logged, as Unity does.</summary>
		internal static void Send(Behaviour b, string message)
		{
			MethodInfo m = FindMethod(b.GetType(), message);
			if (m == null || m.GetParameters().Length > 0) return;
			try
			{
				object result = m.Invoke(b, null);
				// Any message that returns an IEnumerator is started as a coroutine here, Update
				// and LateUpdate included. Unity does this for Start but rejects an Update
				// coroutine with an error.
				if (result is IEnumerator routine && b is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		readonly IEnumerator routine;
		readonly MonoBehaviour owner;
		object waitingFor;
		internal bool done;

		internal Coroutine(IEnumerator routine, MonoBehaviour owner)
		{
			this.routine = routine;
			this.owner = owner;
		}

		internal void Step()
		{
			if (done) return;
			if (waitingFor is WaitForSeconds w && Time.time < w.until) return;
			if (waitingFor is AsyncOperation a && !a.isDone) return;
			if (waitingFor is Coroutine c && !c.done) return;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more)
			{
				done = true;
				owner.routines.Remove(this);
				return;
			}
			waitingFor = routine.Current;
			if (waitingFor is WaitForSeconds wait) wait.until = Time.time + wait.seconds;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A scene loading in the background: progress grows by a tenth each frame, then the scene loads.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;

		public float progress { get; internal set; }
		public bool isDone { get; internal set; }

		internal IEnumerator Run()
		{
			while (progress < 1)
			{
				yield return null;
				progress = Mathf.Min(1, progress + 0.1f);
			}
			// isDone turns true before the scene is loaded, which only happens when the next Frame
			// begins. In Unity, isDone means the load has finished.
			isDone = true;
			Engine.RequestScene(scene);
		}
	}
}
