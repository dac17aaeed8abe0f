// Stand-ins for the ad SDKs: Chartboost (interstitials), Vungle (rewarded video) and Tapjoy (offers).
// No ad is ever available here: Chartboost fails to cache, Vungle has no video, Tapjoy is not signed in.
// Only a test's own call to ChartboostAndroid.SetAdsAvailable lets Chartboost cache and show.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CBLocation
{
	public const string Startup = "Startup";
	public const string LevelComplete = "LevelComplete";
}

public static class ChartboostAndroidManager
{
	public static event Action<string> didCacheInterstitialEvent;
	public static event Action<string, string> didFailToCacheInterstitialEvent;
	public static event Action<string, string> didFinishInterstitialEvent;

	internal static void Raise(Action<string, string> handler, string location, string reason)
	{
		if (handler != null)
		{
			handler(location, reason);
		}
	}

	internal static void FailToCache(string location) { Raise(didFailToCacheInterstitialEvent, location, "no ad"); }
	internal static void Finish(string location) { Raise(didFinishInterstitialEvent, location, "closed"); }

	internal static void Cache(string location)
	{
		if (didCacheInterstitialEvent != null)
		{
			didCacheInterstitialEvent(location);
		}
	}
}

public static class ChartboostAndroid
{
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		// This stub only logs and ignores its arguments. The Chartboost plugin starts a session
		// with these credentials.
		Debug.Log("Chartboost: init");
	}

	public static void setImpressionsUseActivities(bool useActivities)
	{
	}

	static bool _available;
	static readonly HashSet<string> _cached = new HashSet<string>();

	public static void SetAdsAvailable(bool available)
	{
		_available = available;
		_cached.Clear();
	}

	public static void cacheInterstitial(string location)
	{
		if (!_available)
		{
			ChartboostAndroidManager.FailToCache(location);
		}
		else if (_cached.Add(location))
		{
			ChartboostAndroidManager.Cache(location);
		}
	}

	public static bool hasCachedInterstitial(string location)
	{
		return _cached.Contains(location);
	}

	// A cached interstitial is shown and closed at once.
	public static void showInterstitial(string location)
	{
		if (!_cached.Remove(location))
		{
			Debug.Log("Chartboost: no interstitial for " + location);
			return;
		}
		Debug.Log("Chartboost: interstitial shown for " + location);
		ChartboostAndroidManager.Finish(location);
	}
}

public static class Vungle
{
	public static event Action onAdStartedEvent;

	public static void init(string androidAppId, string iosAppId)
	{
		Debug.Log("Vungle: init");
	}
}

public static class VungleAndroid
{
	public static bool isVideoAvailable()
	{
		return false;
	}

	/// <summary>
	/// The body is empty, so no video plays and onAdStartedEvent is never raised. The Vungle plugin
	/// plays the video and reports its start.
	/// </summary>
	public static void playAd(bool incentivized, string user)
	{
	}
}

public class TapjoyOffers
{
	public static readonly TapjoyOffers Instance = new TapjoyOffers();

	public void Init(string appId, string secretKey, Action<bool> initCallback, Action<int> pointsCallback, bool debug)
	{
		initCallback(false);
	}

	public void ShowOffers(Action<bool> callback)
	{
		callback(false);
	}
}
