/*
 * Tracks rewarded-video plays and caps them at REWARDED_VIDEO_COUNT per day, saving the count and
 * the start of the current window in PlayerPrefs. Show keeps a single pending callback. In the
 * Windows or macOS editor a coroutine fakes a result after one second; on other platforms the
 * Vungle Android plugin plays an ad. The ad-started handler, the unavailable handler and the
 * imitation each call that callback once and then clear it, and a positive result increments the
 * count. Init has to run before Show on a device.
 */
using System;
using System.Collections;
using UnityEngine;

public static class RewardedVideo
{
    public const float REWARDED_VIDEO_PERIOD = 1;
    public const int REWARDED_VIDEO_COUNT = 5;      // attempt per period

    public const int NO_COINS = 0;                  // no coin
    public const int NO_DATA = -1;                  // no date
    public const int ERROR = -2;                    // some problems

    /// <summary>
    /// Pending result handler; while it is non-null a show is in progress.
    /// </summary>
    private static Action<float> _callback = null;

    public static void Init(string vungleAppId)
    {
        Vungle.init(vungleAppId, "test");
        // The ad-start event is what counts the view and reports 1 (NO_DATA + 2) to the caller.
        Vungle.onAdStartedEvent += OnVungleAdEnd;
    }

    private static void OnVungleAdEnd()
    {
        if (_callback != null)
        {
            ++_count;
            _callback(NO_DATA + 2);
            _callback = null;
        }
    }

    private static void OnVungleAdUnavailable(string str)
    {
        if (_callback != null)
        {
            _callback(NO_DATA);
            _callback = null;
        }
    }

    private static IEnumerator ImitationCallback()
    {
        // NO_DATA + 2 = 1, so the fake ad lasts one second.
        yield return new WaitForSeconds(NO_DATA + 2);

        if (_callback != null)
        {
            // A Random.value of 0.5 gives (int)1.5 = 1, and 1 minus 1 = 0. Results start at -1,
            // and only positive ones count as a view.
            float result = (int)(UnityEngine.Random.value * (NO_COINS + 3)) - (NO_DATA + 2);
            Debug.Log("RewardedVideo ImitationCallback result " + result);

            if (result > 0)
            {
                ++_count;
            }

            _callback(result);
            _callback = null;
        }
    }

    public static bool Show(Action<float> callback)
    {
        // A second call while one is pending is rejected: the new callback gets ERROR at once and
        // the pending one is kept.
        if (_callback != null)
        {
            callback(ERROR);
            return false;
        }

        Debug.Log("Show vungle");

        _callback = callback;

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            Debug.Log("Immitation");
            // The coroutine runs on whichever MonoBehaviour FindObjectOfType returns from the
            // scene.
            MonoBehaviour.FindObjectOfType<MonoBehaviour>().StartCoroutine(ImitationCallback());
        }
        else 
        {
            if (VungleAndroid.isVideoAvailable())
            {
                VungleAndroid.playAd(false, string.Empty);
            }
            else 
            {
                OnVungleAdUnavailable(null);
            }
        }

        return true;
    }

    private static DateTime _dt
    {
        get
        {
            DateTime dt = DateTime.UtcNow;

            long ticks;
            // A missing or unparsable value falls back to "0", which fails the positive check, so
            // the current time is saved and becomes the window start.
            if (long.TryParse(PlayerPrefs.GetString("RewardedVideoTime", NO_COINS.ToString()), out ticks) && 0 < ticks)
            {
                dt = new DateTime(ticks);
            }
            else
            {
                _dt = dt;
            }

            return dt;
        }

        set
        {
            PlayerPrefs.SetString("RewardedVideoTime", value.Ticks.ToString());
            PlayerPrefs.Save();
        }
    }

    private static int _count
    {
        get
        {
            int count = PlayerPrefs.GetInt("RewardedVideoCount", NO_COINS);

            // Once a full day has passed since the window start, the window restarts now and the
            // count is reset to 0 and saved.
            if (DateTime.UtcNow > _dt.AddDays(1))
            {
                _dt = DateTime.UtcNow;
                count = NO_COINS;
                _count = count;
            }

            return count;
        }

        set
        {
            PlayerPrefs.SetInt("RewardedVideoCount", value);
            PlayerPrefs.Save();
        }
    }

    public static bool canShow
    {
        get 
        {
            // With REWARDED_VIDEO_COUNT at 5, counts 0 to 4 allow another show.
            return _count < REWARDED_VIDEO_COUNT;
        }
    }
    
}
