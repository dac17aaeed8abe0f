using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The screen as text: the active menus with what they show, the sounds, and in the game the level.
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
		List<string> sounds = new List<string>();
		foreach (SoundMusic sound in Object.FindObjectsOfType<SoundMusic>())
		{
			sounds.Add(sound.name + (sound.audio.enabled ? " on" : " off"));
		}
		if (sounds.Count > 0)
		{
			screen.Append("sounds: ").Append(string.Join(", ", sounds)).Append('\n');
		}
		return screen.ToString();
	}

	// A line for each button or toggle with all it shows, and one for each other text or picture.
	static void Describe(Transform parent, StringBuilder screen)
	{
		foreach (Transform child in parent)
		{
			if (!child.gameObject.activeSelf || child.GetComponent<BaseMenu>() != null)
			{
				continue;
			}
			Selectable selectable = child.GetComponent<Selectable>();
			if (selectable != null)
			{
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
				continue;
			}
			StringBuilder own = new StringBuilder();
			Shows(child, own);
			if (own.Length > 0)
			{
				screen.Append("  ").Append(child.name).Append(':').Append(own).Append('\n');
			}
			Describe(child, screen);
		}
	}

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
