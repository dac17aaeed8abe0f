// Stand-ins for the analytics SDKs, Flurry's agent and Google Analytics: they write what they get to the log.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();

	/// <summary>
	/// The API key is ignored and no session reaches the service, whereas the real agent starts a
	/// session with it.
	/// </summary>
	public void onStartSession(string apiKey)
	{
		Debug.Log("Flurry: session started");
	}

	public void onEndSession()
	{
		Debug.Log("Flurry: session ended");
	}

	public void logEvent(string eventId)
	{
		Debug.Log("Flurry: " + eventId);
	}

	public void logEvent(string eventId, Dictionary<string, string> parameters)
	{
		List<string> items = new List<string>();
		foreach (KeyValuePair<string, string> pair in parameters)
		{
			items.Add(pair.Key + "=" + pair.Value);
		}
		Debug.Log("Flurry: " + eventId + " " + string.Join(", ", items));
	}
}

public static class GoogleAnalytics
{
	public enum LogLevel
	{
		None = 0
	}

	public static void Init(string trackingId, LogLevel logLevel, int dispatchPeriod)
	{
		Debug.Log("GoogleAnalytics: init " + trackingId);
	}

	public static void StartSession()
	{
		Debug.Log("GoogleAnalytics: session started");
	}

	public static void StopSession()
	{
		Debug.Log("GoogleAnalytics: session stopped");
	}
}
