using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The start: does the engine's part. Loads the first scene, runs the frames, takes the player's commands
// from standard input (one a line, # starts a comment) and prints the screen after each.
public static class Program
{
	public static void Main(string[] args)
	{
		PlayerPrefs.UseFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "DM3D", "Demolition 3D", "prefs.json"));
		Start();
		string line;
		while (!Engine.isQuitRequested && (line = Console.ReadLine()) != null)
		{
			int comment = line.IndexOf('#');
			line = (comment >= 0 ? line.Substring(0, comment) : line).Trim();
			if (line.Length == 0)
			{
				continue;
			}
			Console.WriteLine("> " + line);
			Console.WriteLine(Run(line));
		}
		Engine.Quit();
	}

	// Loads the first scene, as Unity does.
	public static void Start()
	{
		Scenes.Register();
		Engine.LoadScene("00_loader", false);
	}

	// Carries out one command and returns the screen after it, or why it could not be done.
	public static string Run(string command)
	{
		string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "wait":
				Engine.Run(float.Parse(words[1]));
				break;
			case "click":
				string problem = Click(string.Join(" ", words.Skip(1)));
				if (problem != null)
				{
					return problem;
				}
				Engine.Step();
				break;
			case "key":
				if (words.Length < 2 || words[1] != "escape")
				{
					return "unknown key";
				}
				Engine.PressKey(KeyCode.Escape);
				Engine.Step();
				break;
			default:
				return "unknown command: " + words[0];
		}
		return Display.Show();
	}

	// Presses the button or toggle wired to the handler, as the player's finger would.
	static string Click(string handler)
	{
		List<Selectable> list;
		if (!Kit.handlers.TryGetValue(handler, out list))
		{
			return "no button calls " + handler;
		}
		Selectable selectable = list.FirstOrDefault(s => s != null && s.gameObject.activeInHierarchy);
		if (selectable == null)
		{
			return "no button on the screen calls " + handler;
		}
		if (!selectable.interactable)
		{
			return "the button that calls " + handler + " is disabled";
		}
		((IPointerClickHandler)selectable).OnPointerClick(new PointerEventData(null));
		return null;
	}
}
