using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: arguments are the platform (Android or IPhonePlayer) and the screen size; then one
/// command a line from standard input until quit or the end of input.
/// </summary>
public static class Program
{
	public static void Main ( string[] _args )
	{
		RuntimePlatform platform = _args.Length > 0 ? Enum.Parse<RuntimePlatform>(_args[0]) : RuntimePlatform.Android;
		int width = _args.Length > 2 ? int.Parse(_args[1]) : 1024;
		int height = _args.Length > 2 ? int.Parse(_args[2]) : 768;
		Viewer.RealTime = true;
		Viewer.Launch(platform, width, height, Path.Combine(Directory.GetCurrentDirectory(), "player-data"));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Viewer.Command(line))
			{
				return;
			}
		}
		Viewer.Command("quit");
	}
}
