// Stand-in for the ScoreFlash plug-in, which flashes short messages on screen: each pushed text
// is kept for two seconds of real time in a list the host can read.
using UnityEngine;
using System.Collections.Generic;

public static class ScoreFlash
{
	static List<string> texts = new List<string>();
	static List<float> times = new List<float>();

	public static void Push(string text, Color color)
	{
		texts.Add(text);
		times.Add(Time.realtimeSinceStartup);
	}

	// The texts pushed in the last two seconds, oldest first.
	public static string[] Messages
	{
		get
		{
			while (times.Count > 0 && Time.realtimeSinceStartup - times[0] > 2f)
			{
				texts.RemoveAt(0);
				times.RemoveAt(0);
			}
			return texts.ToArray();
		}
	}
}
