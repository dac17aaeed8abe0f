/*
 * Creates in code what a scene needs: named objects, UI elements, labels, pictures, blank sprites,
 * clips and materials, and buttons or toggles with their listener. Button and Toggle add the
 * listener and call Wire in one step. Wire records each clickable object in the static handlers
 * map under a handler string, so a click by that string can find it. Field and Set read and write
 * serialized fields by reflection, whatever their access.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// What the editor gives a scene: objects, UI elements, blank art, and buttons wired to their handlers.
// Each button and toggle is listed under the handler it calls, so that `click` presses it.
public static class Kit
{
	/// <summary>
	/// The map is static, so it lasts across scene builds. Destroyed entries are purged only when
	/// the same key is wired again.
	/// </summary>
	public static readonly Dictionary<string, List<Behaviour>> handlers = new Dictionary<string, List<Behaviour>>();

	public static GameObject Object(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			// Passing false keeps the default local position instead of preserving a world
			// position.
			go.transform.SetParent(parent, false);
		}
		return go;
	}

	public static T Object<T>(string name, Transform parent) where T : Component
	{
		return Object(name, parent).AddComponent<T>();
	}

	public static GameObject UI(string name, Transform parent)
	{
		GameObject go = Object(name, parent);
		// Adding a RectTransform replaces the plain Transform, which UI components need.
		go.AddComponent<RectTransform>();
		return go;
	}

	public static T UI<T>(string name, Transform parent) where T : Component
	{
		return UI(name, parent).AddComponent<T>();
	}

	public static Text Label(string name, Transform parent, string text)
	{
		Text label = UI<Text>(name, parent);
		label.text = text;
		return label;
	}

	public static Image Picture(string name, Transform parent, Sprite sprite)
	{
		Image image = UI<Image>(name, parent);
		image.sprite = sprite;
		return image;
	}

	public static void Wire(Behaviour clickable, string handler)
	{
		List<Behaviour> list;
		if (!handlers.TryGetValue(handler, out list))
		{
			handlers[handler] = list = new List<Behaviour>();
		}
		// Unity's == treats destroyed objects as null, so objects from an earlier scene are
		// dropped. Nothing checks for duplicates, so wiring the same object twice lists it twice.
		list.RemoveAll(s => s == null);
		list.Add(clickable);
	}

	// A serialized field that the scene sets, as the editor would, private or not.
	public static object Field(object target, string name)
	{
		// A missing field makes GetField return null, and the next call then throws. Private
		// fields declared on a base class are not found.
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	public static void Set(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	public static T Button<T>(string name, Transform parent, string label, string handler, UnityAction onClick) where T : Button
	{
		T button = UI<T>(name, parent);
		if (label != null)
		{
			Label("Label", button.transform, label);
		}
		button.onClick.AddListener(onClick);
		Wire(button, handler);
		return button;
	}

	public static Button Button(string name, Transform parent, string label, string handler, UnityAction onClick)
	{
		return Button<Button>(name, parent, label, handler, onClick);
	}

	public static ToggleOnlyLeft Toggle(string name, Transform parent, string label, string handler, UnityAction<bool> onChange)
	{
		ToggleOnlyLeft toggle = UI<ToggleOnlyLeft>(name, parent);
		Label("Label", toggle.transform, label);
		toggle.onValueChanged.AddListener(onChange);
		Wire(toggle, handler);
		return toggle;
	}

	public static Sprite Sprite(string name)
	{
		// A 64 by 64 texture carries the name. The sprite covers all of it with a centred pivot.
		Texture2D texture = new Texture2D(64, 64);
		texture.name = name;
		return UnityEngine.Sprite.Create(texture, new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f));
	}

	public static AudioClip Clip(string name)
	{
		// 44100 samples at 44100 Hz in one channel make a clip one second long.
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	public static Material Material(string name)
	{
		Material material = new Material(Shader.Find("Diffuse"));
		material.name = name;
		return material;
	}

	public static SoundMusic Sound(string name, Transform parent, SoundMusic.TYPE type)
	{
		SoundMusic sound = Object<SoundMusic>(name, parent);
		sound.type = type;
		// The clip is named after the sound object.
		sound.audio.clip = Clip(name);
		return sound;
	}
}
