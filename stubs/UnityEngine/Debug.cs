// Stand-in for Unity's Debug: messages go to the console and are kept for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static readonly List<string> Messages = new List<string>();
		public static bool Quiet;

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception e) { Write("Exception: " + e); }

		static void Write(string text)
		{
			Messages.Add(text);
			if (!Quiet) Console.Error.WriteLine(text);
		}
	}
}
