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
		// DoNotVerify returns the path even when the folder does not exist yet; without it
		// GetFolderPath would return an empty string.
		PlayerPrefs.UseFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "DM3D", "Demolition 3D", "prefs.json"));
		Start();
		string line;
		while (!Engine.isQuitRequested && (line = Console.ReadLine()) != null)
		{
			int comment = line.IndexOf('#');
			// Text after # is removed before trimming, so a line holding only a comment counts as
			// empty and is skipped without an echo.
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
		// The caller must pass at least one word: an empty or all-space command makes words[0]
		// throw.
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
				// A refused click returns before this step, so no frame passes for it.
				Engine.Step();
				break;
			case "bomb":
			case "tap":
			case "move":
			case "drag":
			case "zoom":
				string refused = Touch(words);
				if (refused != null)
				{
					return refused;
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

	// The finger on the 3D view: the event system hands every touch there to the bomb control (the camera
	// control while the building falls); on the location menu, a drag goes to the location strip.
	static string Touch(string[] words)
	{
		BombControl control = UnityEngine.Object.FindObjectOfType<BombControl>();
		PointerEventData pointer = new PointerEventData(null);
		// This is the start point for drags and zooms: mid-width, at 0.9 of the height. An 800 by
		// 600 screen gives (400, 540).
		pointer.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.9f);
		if (words[0] == "drag" || words[0] == "zoom")
		{
			// The bomb control comes first, then the camera control. The location strip takes
			// drags only, never zooms.
			MonoBehaviour view = control != null ? (MonoBehaviour)control : UnityEngine.Object.FindObjectOfType<CameraControl>();
			if (view == null && words[0] == "drag")
			{
				view = UnityEngine.Object.FindObjectOfType<ScrollRectAM>();
			}
			if (view == null)
			{
				return "no 3D view on the screen";
			}
			if (words[0] == "zoom")
			{
				pointer.scrollDelta = new Vector2(0f, float.Parse(words[1]));
				((IScrollHandler)view).OnScroll(pointer);
				return null;
			}
			Drag(view, pointer, pointer.position + new Vector2(float.Parse(words[1]), float.Parse(words[2])));
			return null;
		}
		if (control == null)
		{
			return "no bombs on the screen";
		}
		if (words[0] == "move" && words.Length < 3)
		{
			return "move N M, or move N off";
		}
		// Move names its source beam in word 1, while bomb and tap name the beam last. So "bomb 2
		// 7" uses button 2 and beam 7, and "bomb 7" uses 7 for both.
		string number = words[words[0] == "move" ? 1 : words.Length - 1];
		BeamClass beam = Beam(number);
		if (beam == null)
		{
			return "no beam " + number;
		}
		Vector2 target = Camera.main.WorldToScreenPoint(beam.transform.position);
		if (words[0] == "move")
		{
			if (beam.bomb == null)
			{
				return "no bomb on beam " + number;
			}
			BeamClass to = words[2] == "off" ? null : Beam(words[2]);
			if (to == null && words[2] != "off")
			{
				return "no beam " + words[2];
			}
			pointer.position = Camera.main.WorldToScreenPoint(beam.bomb.transform.position);
			// With off, the bomb is dragged back to the button of its own type.
			target = to != null ? (Vector2)Camera.main.WorldToScreenPoint(to.transform.position) : (Vector2)control.bombButtons[(int)beam.bomb.type].transform.position;
			Drag(control, pointer, target);
			return null;
		}
		if (words[0] == "tap")
		{
			pointer.position = target;
			// This is a press and release with no drag between them.
			control.OnInitializePotentialDrag(pointer);
			control.OnEndDrag(pointer);
			return null;
		}
		BombButton button = control.bombButtons[int.Parse(words[1])];
		if (!button.gameObject.activeInHierarchy)
		{
			return "no " + Scenes.BOMBS[int.Parse(words[1])] + " bombs in this level";
		}
		pointer.position = button.transform.position;
		// pointerPress is set after the press, so every drag call sees the button as the pressed
		// object.
		button.OnPointerDown(pointer);
		pointer.pointerPress = button.gameObject;
		Drag(control, pointer, target);
		button.OnPointerUp(pointer);
		return null;
	}

	// The beam of that number, or null when there is none.
	static BeamClass Beam(string number)
	{
		int index = int.Parse(number);
		// Negative or too-large numbers give null; text that is not a number throws.
		return index >= 0 && index < BeamClass.allBeams.Count ? BeamClass.allBeams[index] : null;
	}

	// A drag in ten moves from where the pointer is to the target.
	static void Drag(MonoBehaviour view, PointerEventData pointer, Vector2 target)
	{
		((IInitializePotentialDragHandler)view).OnInitializePotentialDrag(pointer);
		((IBeginDragHandler)view).OnBeginDrag(pointer);
		// Each move covers a tenth of the way: from (400, 540) to (450, 440) the steps are (5,
		// -10).
		Vector2 step = (target - pointer.position) / 10f;
		for (int i = 0; i < 10; i++)
		{
			pointer.delta = step;
			pointer.position += step;
			((IDragHandler)view).OnDrag(pointer);
		}
		((IEndDragHandler)view).OnEndDrag(pointer);
	}

	// Presses the button or toggle wired to the handler, as the player's finger would.
	static string Click(string handler)
	{
		List<Behaviour> list;
		if (!Kit.handlers.TryGetValue(handler, out list))
		{
			return "no button calls " + handler;
		}
		// When several entries share the handler, the first live and active one wins.
		Behaviour clickable = list.FirstOrDefault(s => s != null && s.gameObject.activeInHierarchy);
		if (clickable == null)
		{
			return "no button on the screen calls " + handler;
		}
		if (clickable is Selectable && !((Selectable)clickable).interactable)
		{
			return "the button that calls " + handler + " is disabled";
		}
		((IPointerClickHandler)clickable).OnPointerClick(new PointerEventData(null));
		return null;
	}
}
