// Stand-ins for the ad SDKs: Chartboost (interstitials), Vungle (rewarded video) and Tapjoy (offers).
// No ad is ever available here: Chartboost fails to cache, Vungle has no video, Tapjoy is not signed in.
using System;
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

	internal static void FailToCache(string location)
	{
		if (didFailToCacheInterstitialEvent != null)
		{
			didFailToCacheInterstitialEvent(location, "no ad");
		}
	}
}

public static class ChartboostAndroid
{
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		Debug.Log("Chartboost: init");
	}

	public static void setImpressionsUseActivities(bool useActivities)
	{
	}

	public static void cacheInterstitial(string location)
	{
		ChartboostAndroidManager.FailToCache(location);
	}

	public static bool hasCachedInterstitial(string location)
	{
		return false;
	}

	public static void showInterstitial(string location)
	{
		Debug.Log("Chartboost: no interstitial for " + location);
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
