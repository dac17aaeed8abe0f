using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh start for each test: no objects, no saved values, the store unpaid, no ads, sound on.
public static class Fresh
{
	/// <summary>
	/// The log and the engine state are static and shared, which is why the assembly turns off
	/// parallel test runs.
	/// </summary>
	public static readonly List<string> log = new List<string>();

	static Fresh()
	{
		// Debug output is dropped here, but messages still reach the log through
		// logMessageReceived.
		Debug.writer = System.IO.TextWriter.Null;
		Application.logMessageReceived += (text, stack, type) => log.Add(text);
	}

	public static void Start()
	{
		Engine.Reset();
		SoundMusic.isOnSound = SoundMusic.isOnMusic = SoundMusic.isOnVibro = true;
		PlayerPrefs.DeleteAll();
		AM_Purchase.AnswerPaid(false);
		ChartboostAndroid.SetAdsAvailable(false);
		MenuController.startMenuIndex = -1;
		// The log is cleared last, so messages from the reset steps above are not counted.
		log.Clear();
	}

	// The game started as the player starts it.
	public static void Boot()
	{
		Start();
		Program.Start();
	}

	public static string Do(string command) { return Program.Run(command); }
}
