/*
 * Throttles interstitial ads through ChartboostAndroid, acting only on the Android build and only
 * while no "AdManager" preference exists. Init must run first: it starts the SDK, caches a
 * "default" interstitial and hooks the cache, fail and finish events. Show marks an ad as wanted
 * and displays at once if one is cached and the wait has elapsed; otherwise it requests caching,
 * and a later cache completion may display it. A finished ad restarts the wait and caches the next
 * one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdManager
{
    public enum LOCATION
    {
        UNKNOWN = -1,
        START,
        LEVEL,
        LEVEL_RESTART,
        LEVEL_EXIT,
        QUIT
    }

    /// <summary>
    /// Set by Show and cleared when an ad is displayed, so a later cache completion knows an ad is
    /// still wanted.
    /// </summary>
    private static bool _mustShow = false;
    /// <summary>
    /// Earliest UTC time for the next ad; starting at load time lets the first request show at
    /// once.
    /// </summary>
    private static DateTime _nextTime = DateTime.UtcNow;

    /// <summary>
    /// True while a cache request is in flight so _Show does not issue another; the success and
    /// failure handlers clear it.
    /// </summary>
    private static bool _chartboostLoading = false;

    private static float timerchartboost = 0f;
    private static float delayfortimer = 60f;

    //-----------------------------------------------
    //        ADCOLONY
    //-----------------------------------------------
    private static Dictionary<LOCATION, string> _adcolonyZones = new Dictionary<LOCATION, string>()
    {
        {LOCATION.START, "YOUR_ADCOLONY_ZONE_START"},
        {LOCATION.LEVEL, "YOUR_ADCOLONY_ZONE_LEVEL"},
        {LOCATION.LEVEL_RESTART, "YOUR_ADCOLONY_ZONE_LEVEL"},
        {LOCATION.LEVEL_EXIT, "YOUR_ADCOLONY_ZONE_LEVEL"},
        {LOCATION.QUIT, "YOUR_ADCOLONY_ZONE_QUIT"}
    };

    private static Dictionary<LOCATION, string> _admobUnits = new Dictionary<LOCATION, string>()
    {
        {LOCATION.START, string.Empty},
        {LOCATION.LEVEL_EXIT, string.Empty},
        {LOCATION.LEVEL_RESTART, string.Empty},
        {LOCATION.LEVEL, "YOUR_ADMOB_UNIT_ID"},
        {LOCATION.QUIT, string.Empty}
    };

    private static Dictionary<LOCATION, bool> _admobLoading = new Dictionary<LOCATION, bool>()
    {
        {LOCATION.START , false},
        {LOCATION.LEVEL_EXIT, false},
        {LOCATION.LEVEL_RESTART, false},
        {LOCATION.LEVEL, false},
        {LOCATION.QUIT, false}
    };

    public static void TurnOff()
    {
        Debug.Log("AdManager >> TurnOff");
        // Any stored value, this 0 included, turns ads off, because _isOff only tests that the key
        // exists.
        PlayerPrefs.SetInt("AdManager", 0);
    }

    private static bool _isOff
    {
        get
        {
            bool result = PlayerPrefs.HasKey("AdManager");
            if (result)
            {
                Debug.Log("AdManager >> TurnedOff");
            }

            return result;
        }
    }

    private static void WasShown()
    {
        Debug.Log("AdManager >> WasShown");
        // E.g. with a period of 3, an ad finished at 10:00 blocks further ads until 10:03.
        _nextTime = DateTime.UtcNow.AddMinutes(CONST.AD_PERIOD);
    }

    private static bool _canShow
    {
        get
        {
            TimeSpan diff = _nextTime - DateTime.UtcNow;
            // Only a negative difference means the deadline has passed; exactly zero still counts
            // as waiting.
            bool result = diff.CompareTo(TimeSpan.Zero) < 0;

            if (!result)
            {
                Debug.Log("AdManager >> Wait " + diff.Minutes + ":" + diff.Seconds);
            }

            return result;
        }
    }

    private static LOCATION GetKeyByValue(Dictionary<LOCATION, string> dict, string location)
    {
        foreach (var pair in dict)
        {
            if (pair.Value == location)
            {
                return pair.Key;
            }
        }

        return LOCATION.UNKNOWN;
    }

    public static void cache()
    {
        _chartboostLoading = true;
        ChartboostAndroid.cacheInterstitial("default");
    }

    public static void Init()
    {
        if (_isOff)
        {
            return;
        }

        if (PlayerProgressDM3D.version != GAME_VERSION.Android)
        {
            return;
        }

        ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
        ChartboostAndroid.setImpressionsUseActivities(true);
        cache();

        ChartboostAndroidManager.didCacheInterstitialEvent += location =>
        {
            Debug.Log("ChartboostAndroidManager >> didCacheInterstitialEvent " + location);
            _chartboostLoading = false;

            // Displays a request that arrived before anything was cached; WasShown is left to the
            // finish handler.
            if (!_isOff && _mustShow && _canShow)
            {
                _mustShow = false;
                ChartboostAndroid.showInterstitial(location);
            }
        };

        ChartboostAndroidManager.didFailToCacheInterstitialEvent += (location, error) =>
        {
            Debug.Log("ChartboostAndroidManager >> didFailToCacheInterstitialEvent " + location + " " + error);
            _chartboostLoading = false;
        };

        ChartboostAndroidManager.didFinishInterstitialEvent += (location, reason) =>
        {
            Debug.Log("ChartboostAndroidManager >> didFinishInterstitialEvent " + location + " " + reason);
            WasShown();
            // The wait is measured from when the ad closed, and the next ad is cached right away.
            _chartboostLoading = true;
            ChartboostAndroid.cacheInterstitial(location);
        };
    }

    public static void Show(LOCATION location)
    {
        Debug.Log(location);

        if (_isOff)
        {
            return;
        }

        // Raised before the platform check, so the flag is set on every build though only Android
        // displays.
        _mustShow = true;

        if (PlayerProgressDM3D.version != GAME_VERSION.Android)
        {
            return;
        }

        _Show(location);
    }

    static bool hasCachedInterstitial(string location)
    {
        // Any plugin exception is swallowed and reported as no cache, which makes _Show request a
        // new one.
        try
        {
            return ChartboostAndroid.hasCachedInterstitial(location);
        }
        catch
        {
            Debug.Log("<<< FIX: ChartboostAndroid.hasCachedInterstitial >>>");
        }

        return false;
    }

    private static void _Show(LOCATION location)
    {
        int shown = -1;

        Debug.Log("show " + location);
        
        // The location argument is only logged; every display uses the "default" interstitial.
        if (hasCachedInterstitial("default"))
        {
            if (_canShow)
            {
                _mustShow = false;

                ChartboostAndroid.showInterstitial("default");
                WasShown();
                shown = 0;
            }
        }
        else
        {
            Debug.Log("No caches");
        }

        // Caches again when nothing was shown, whether from no cache or an unfinished wait, unless
        // a load is running.
        if (shown != 0 && !_chartboostLoading)
        {
            _chartboostLoading = true;
            ChartboostAndroid.cacheInterstitial("default");
        }
    }
}
