/*
 * Builds a plain-text picture of the screen from live scene objects, all appended to one
 * StringBuilder in the order Show calls its helpers. The order is the BaseMenu objects, then the
 * active panels under each Canvas, then the sound objects, then the centred location, and last the
 * level when a LevelGame exists. Describe walks a panel's children. Contents folds a button or
 * toggle and everything under it into one line, and Shows reads one object's own text and sprite.
 * FindObjectsOfType returns only active objects, so inactive menus, sounds and zones leave no
 * trace.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The screen as text: the active menus with what they show, the sounds, the location the strip is centred on,
// and in the game the level.
public static class Display
{
	public static string Show()
	{
		StringBuilder screen = new StringBuilder();
		foreach (BaseMenu menu in Object.FindObjectsOfType<BaseMenu>())
		{
			screen.Append("== ").Append(menu.name).Append(" ==\n");
			Describe(menu.transform, screen);
		}
		// A panel that carries a MenuController is skipped, because the menus under it were
		// already printed as BaseMenus by the loop above. Other direct children of a canvas, such
		// as the tasks panel, are printed here.
		foreach (Canvas canvas in Object.FindObjectsOfType<Canvas>())
		{
			foreach (Transform panel in canvas.transform)
			{
				if (panel.gameObject.activeSelf && panel.GetComponent<MenuController>() == null)
				{
					Animator animator = panel.GetComponent<Animator>();
					// Marked hidden only when the panel has an Animator whose isHidden bool is
					// true. A panel with no Animator is never marked.
					screen.Append("== ").Append(panel.name).Append(animator != null && animator.GetBool("isHidden") ? " == (hidden)\n" : " ==\n");
					Describe(panel, screen);
				}
			}
		}
		// The sound names are collected first, so the line is written only when at least one
		// exists, for example "sounds: ClickSound on, Music off".
		List<string> sounds = new List<string>();
		foreach (SoundMusic sound in Object.FindObjectsOfType<SoundMusic>())
		{
			sounds.Add(sound.name + (sound.audio.enabled ? " on" : " off"));
		}
		if (sounds.Count > 0)
		{
			screen.Append("sounds: ").Append(string.Join(", ", sounds)).Append('\n');
		}
		ScrollRectAM strip = Object.FindObjectOfType<ScrollRectAM>();
		// A negative index prints nothing. Any other index must be below the length of LOCATIONS,
		// which has four entries.
		if (strip != null && strip.currentLocation >= 0)
		{
			screen.Append("centred: ").Append(Scenes.LOCATIONS[strip.currentLocation]).Append('\n');
		}
		LevelGame level = Object.FindObjectOfType<LevelGame>();
		if (level != null)
		{
			Level(level, screen);
		}
		return screen.ToString();
	}

	/// <summary>
	/// Indexed by the beam type cast to int, so the order must follow that enum.
	/// </summary>
	static readonly string[] BEAMS = { "wood", "steel", "unbreakable" };

	// The level: each beam with its number, type, position and bomb, the zones, the height.
	static void Level(LevelGame level, StringBuilder screen)
	{
		// The level is printed from one, so a saved level 0 reads "level 1".
		screen.Append("-- ").Append(Scenes.LOCATIONS[PlayerProgressDM3D.GetCurrentLocation()]).Append(", level ").Append(PlayerProgressDM3D.GetCurrentLevel() + 1).Append(" --\n");
		// The beam number is its index in allBeams, so skipped beams leave gaps. If beam 2 is null
		// or inactive, the output goes from "beam 1" to "beam 3".
		for (int i = 0; i < BeamClass.allBeams.Count; i++)
		{
			BeamClass beam = BeamClass.allBeams[i];
			if (beam == null || !beam.gameObject.activeInHierarchy)
			{
				continue;
			}
			screen.Append("beam ").Append(i).Append(": ").Append(BEAMS[(int)beam.type]).Append(beam.startStrut != null || beam.endStrut != null ? " strut" : string.Empty);
			screen.Append(" at ").Append(Position(beam.transform.position));
			if (beam.bomb != null)
			{
				screen.Append(", bomb ").Append(Scenes.BOMBS[(int)beam.bomb.type]);
			}
			screen.Append('\n');
		}
		foreach (ZoneClass zone in Object.FindObjectsOfType<ZoneClass>())
		{
			// NONE prints "hit", GREEN prints "green", and every other type prints "red".
			string type = zone.type == ZONE_TYPE.NONE ? "hit" : zone.type == ZONE_TYPE.GREEN ? "green" : "red";
			screen.Append("zone: ").Append(type).Append(" at ").Append(Position(zone.transform.position)).Append('\n');
		}
		foreach (DeepMineClass mine in Object.FindObjectsOfType<DeepMineClass>())
		{
			screen.Append("deep mine at ").Append(Position(mine.transform.position)).Append('\n');
		}
		// Camera.main finds the camera tagged MainCamera, which the game scene sets.
		Camera camera = Camera.main;
		screen.Append("camera: at ").Append(Position(camera.transform.position)).Append(", turned ").Append(Position(camera.transform.eulerAngles)).Append('\n');
		screen.Append("height: ").Append(HeightPlaneClass.GetValue().ToString("0.00"));
		// A height parameter of zero or below adds no task text.
		if (level.heightParameter > 0f)
		{
			screen.Append(" (task: under ").Append(level.heightParameter.ToString("0.00")).Append(')');
		}
		screen.Append('\n');
	}

	/// <summary>
	/// Each component gets two decimals, so (1.5, 0, -2) becomes "(1.50, 0.00, -2.00)".
	/// </summary>
	static string Position(Vector3 position)
	{
		return "(" + position.x.ToString("0.00") + ", " + position.y.ToString("0.00") + ", " + position.z.ToString("0.00") + ")";
	}

	// A line for each button or toggle with all it shows, and one for each other text or picture.
	static void Describe(Transform parent, StringBuilder screen)
	{
		foreach (Transform child in parent)
		{
			// Inactive children are skipped together with their whole subtree. Nested BaseMenus
			// are skipped because Show prints each of them on its own.
			if (!child.gameObject.activeSelf || child.GetComponent<BaseMenu>() != null)
			{
				continue;
			}
			Selectable selectable = child.GetComponent<Selectable>();
			if (selectable != null)
			{
				// A button whose Label child shows "Play" gives `  [ "Play" ]`. A toggle that is
				// on and not interactable gives `  [ "No sound" ] on (disabled)`.
				StringBuilder line = new StringBuilder("  [");
				Contents(child, line);
				line.Append(" ]");
				Toggle toggle = selectable as Toggle;
				if (toggle != null)
				{
					line.Append(toggle.isOn ? " on" : " off");
				}
				if (!selectable.interactable)
				{
					line.Append(" (disabled)");
				}
				screen.Append(line).Append('\n');
				// Describe does not descend into the selectable here, because Contents has already
				// folded its subtree into the line.
				continue;
			}
			// A plain object prints a "name:" line only when it shows text or a sprite itself, for
			// example `  Text: "Loading..."`. Its children are visited either way.
			StringBuilder own = new StringBuilder();
			Shows(child, own);
			if (own.Length > 0)
			{
				screen.Append("  ").Append(child.name).Append(':').Append(own).Append('\n');
			}
			Describe(child, screen);
		}
	}

	/// <summary>
	/// Walks depth first through the item and its active descendants, adding each one's text and
	/// sprite to the same line.
	/// </summary>
	static void Contents(Transform item, StringBuilder line)
	{
		Shows(item, line);
		foreach (Transform child in item)
		{
			if (child.gameObject.activeSelf)
			{
				Contents(child, line);
			}
		}
	}

	static void Shows(Transform item, StringBuilder line)
	{
		Text text = item.GetComponent<Text>();
		// Disabled components and empty strings add nothing. Text is quoted, while a sprite adds
		// its name unquoted.
		if (text != null && text.enabled && text.text.Length > 0)
		{
			line.Append(" \"").Append(text.text).Append('"');
		}
		Image image = item.GetComponent<Image>();
		if (image != null && image.enabled && image.sprite != null)
		{
			line.Append(' ').Append(image.sprite.name);
		}
	}
}
