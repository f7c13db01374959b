// The console host's start: registers the scenes, loads the one named on the command line
// (default "menu") and runs the commands read from standard input, one a line.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Host host = new Host();
		host.Start(args.Length > 0 ? args[0] : "menu");
		Console.WriteLine("scene " + UnityEngine.Application.loadedLevelName + " started; commands: " + Host.Commands);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			if (line.Trim().Length > 0) Console.WriteLine(host.Run(line));
		}
	}
}
