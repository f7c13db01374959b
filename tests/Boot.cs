// Starts a scene through the console host, with the engine's global state set back first.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Boot
{
	public static Host Scene(string name)
	{
		PlayerPrefs.DeleteAll();
		Application.OpenedURLs.Clear();
		AdmobAd.Instance().Log.Clear();
		Input.Clear();
		Time.timeScale = 1;
		Screen.width = 1024;
		Screen.height = 768;
		Debug.Quiet = true;
		Debug.Messages.Clear();
		Host host = new Host();
		host.Start(name);
		return host;
	}

	public static GameObject Find(string name) { return Host.Find(name); }

	public static void Seconds(this Host host, float seconds) { host.Frames(Mathf.CeilToInt(seconds / Host.FrameTime)); }
}
