// Stand-in for Unity's Application: LoadLevel and LoadLevelAsync start the scene that the host
// registered under that name, at the start of the next frame; OpenURL and Quit are recorded.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool QuitCalled;

		public static string loadedLevelName { get { return Engine.LoadedScene; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }

		public static void LoadLevel(string name) { Engine.RequestScene(name); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			operation.scene = name;
			Engine.Runner().StartCoroutine(operation.Run());
			return operation;
		}

		public static void OpenURL(string url) { OpenedURLs.Add(url); }
		public static void Quit() { QuitCalled = true; }
	}
}
