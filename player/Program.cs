// The start: does the host's part of Unity's player. It holds the scene table (Scenes.cs), loads the first scene and
// runs the engine stand-in's frame loop, reading keys from standard input and showing the GUI text on standard output.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	static string[] shown = new string[0];

	public static int Main(string[] args)
	{
		Scenes.Register();
		FrameLoop.Start(args.Length > 0 ? args[0] : "Title");
		FrameLoop.RunSeconds(0.5f);
		Show();
		string line;
		while (!FrameLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Command(line.Trim());
			Show();
		}
		if (!FrameLoop.QuitRequested)
		{
			FrameLoop.RunSeconds(1f);
			Show();
		}
		FrameLoop.Shutdown();
		return 0;
	}

	// A KeyCode name is held for one frame and released, then the game runs on for 0.5 s;
	// "hold <KeyCode> <seconds>" holds a key; "wait <seconds>" runs the game on.
	static void Command(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		KeyCode key;
		float seconds;
		if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			FrameLoop.RunSeconds(seconds);
		}
		else if (words[0] == "hold" && words.Length == 3 && Enum.TryParse(words[1], out key)
			&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			Input.SetKey(key, true);
			FrameLoop.RunSeconds(seconds);
			Input.SetKey(key, false);
			FrameLoop.Step();
		}
		else if (words.Length == 1 && Enum.TryParse(words[0], out key))
		{
			Input.SetKey(key, true);
			FrameLoop.Step();
			Input.SetKey(key, false);
			FrameLoop.RunSeconds(0.5f);
		}
		else
		{
			Console.Error.WriteLine("unknown command: " + line);
		}
	}

	static void Show()
	{
		string[] lines = GUIRecorder.Lines;
		if (string.Join("\n", lines) == string.Join("\n", shown)) return;
		shown = lines;
		Console.WriteLine("----");
		foreach (string text in lines) Console.WriteLine(text);
		Console.Out.Flush();
	}
}
