/*
 * Runs the game from standard input: level 0 starts, then each line's first word picks a host
 * action and its second gives the name or number, until input ends or the game quits.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads level 0 and reads commands, one a line, until the end of input or a quit.
/// </summary>
public static class Program
{
	public static void Main()
	{
		// Invariant culture lets float.Parse read 0.5 with a dot on any machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Start(0);
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			string name = words.Length > 1 ? words[1] : null;
			switch (words[0])
			{
				case "wait":
					Host.Wait(float.Parse(name));
					break;
				case "click":
					Host.Click(name);
					break;
				case "drag":
					Host.Drag(name, words.Skip(2).Select(float.Parse).ToArray());
					break;
				case "key":
					Host.Key(name);
					break;
				case "show":
					Host.Show(name);
					break;
				case "load":
					// LoadLevel only queues the level; this frame performs the load at its end.
					Application.LoadLevel(int.Parse(name));
					Engine.Frame(Host.Step);
					break;
				default:
					Console.WriteLine("commands: wait S, click [NAME], drag NAME X Y [X Y ...], key NAME, show [NAME], load N");
					break;
			}
		}
	}
}
