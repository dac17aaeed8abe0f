/*
 * Keeps one persistent instance that holds per-level statistics, the current location and level,
 * and achievement flags. All of it is loaded from and written back through AM_Code under keys
 * starting with _PREFIX. Each static entry point first calls AddPlayerProgressDM3D, which creates
 * the GameObject and runs _Awake and then Init on first use, so no scene setup is needed. Init
 * also starts the platform services chosen by version: sign-in, purchases, ads, rewarded video and
 * analytics. EndLevel merges a finished level into the stored statistic, submits leaderboard
 * totals when it improves, logs an event and re-evaluates every achievement and location unlock
 * from the stored star counts and counters.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerProgressDM3D : MonoBehaviour 
{
	/// <summary>
	/// Selects which platform branches run in Init, NewHighScore, UnlockAchievements,
	/// UnlockAchievement and the GC_ methods. Init reads it only once, so set it before the first
	/// static call.
	/// </summary>
	public static GAME_VERSION version = GAME_VERSION.Android;
	/// <summary>
	/// Prefix for every progress key. Data saved under an earlier prefix is not read back after
	/// this value changes.
	/// </summary>
	public static string _PREFIX = "dm3d_hol_";
	/// <summary>
	/// Singleton instance. It stays null until AddPlayerProgressDM3D runs and is cleared again in
	/// OnDestroy.
	/// </summary>
	private static PlayerProgressDM3D _this;
	/// <summary>
	/// Indexed [location, level]. Init fills every cell for CONST.LOCATION_COUNT by
	/// CONST.LEVEL_COUNT, so indices outside those ranges throw.
	/// </summary>
	private LevelStatistic[,] levelStatistics;

    /// <summary>
    /// -1 means not read yet. The getters load the stored value lazily, defaulting to 0.
    /// </summary>
    private int _currentLocation = -1;
    private int _currentLevel = -1;

    private string[] locationLeaderboardID = { "london", "paris", "newyork", "cairo", "scores" };
    /// <summary>
    /// Indexed by the ACHIEVEMENT value in UnlockAchievement, so entries must stay in the same
    /// order as the enum.
    /// </summary>
    private string[] achievementsIDgc = {	"CgkI8IqkrLEXEAIQBg", "CgkI8IqkrLEXEAIQBw", "CgkI8IqkrLEXEAIQCA", "CgkI8IqkrLEXEAIQCQ", "CgkI8IqkrLEXEAIQCg", 
											"CgkI8IqkrLEXEAIQCw", "CgkI8IqkrLEXEAIQDA", "CgkI8IqkrLEXEAIQDQ", "CgkI8IqkrLEXEAIQDg", "CgkI8IqkrLEXEAIQDw", 
											"CgkI8IqkrLEXEAIQEA", "CgkI8IqkrLEXEAIQEQ", "CgkI8IqkrLEXEAIQEg", "CgkI8IqkrLEXEAIQEw", "CgkI8IqkrLEXEAIQFA",
											"CgkI8IqkrLEXEAIQFQ", "CgkI8IqkrLEXEAIQFg", "CgkI8IqkrLEXEAIQFw", "CgkI8IqkrLEXEAIQGA", "CgkI8IqkrLEXEAIQGQ", 
											"CgkI8IqkrLEXEAIQGg", "CgkI8IqkrLEXEAIQGw", "CgkI8IqkrLEXEAIQHA", "CgkI8IqkrLEXEAIQHQ", "CgkI8IqkrLEXEAIQHg", 
											"CgkI8IqkrLEXEAIQHw", "CgkI8IqkrLEXEAIQIA", "CgkI8IqkrLEXEAIQIQ", "CgkI8IqkrLEXEAIQIg", "CgkI8IqkrLEXEAIQIw"
											};
	private const int achievementCount = (int)ACHIEVEMENT.TOTAL;
	/// <summary>
	/// One entry per ACHIEVEMENT. 0 means locked and a positive value means unlocked; the array is
	/// persisted as a digit string by SaveAchievements.
	/// </summary>
	private int[] achievements = new int[achievementCount];

	private string gameCenterPrefix = string.Empty;


	/// <summary>
	/// Called explicitly by AddPlayerProgressDM3D, since Unity does not invoke a method with this
	/// name. A second instance is destroyed at once, and the return keeps DontDestroyOnLoad from
	/// running on it.
	/// </summary>
	public void _Awake () 
    {
        if (_this == null) 
        {
            _this = this;
            Init();
        } 
        else 
        {
            DestroyImmediate(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void OnDestroy() 
    {
        // The identity check lets a duplicate destroyed in _Awake leave the registered singleton
        // in place.
        if (_this != null && _this == this) 
        {
            _this = null;
        }
    }

    public static void AddPlayerProgressDM3D () 
    {
        if (_this == null) 
        {
            GameObject go = new GameObject("PlayerProgressDM3D");
            go.AddComponent<PlayerProgressDM3D>()._Awake();
        }
    }

    public static int GetCurrentLocation ()
    {
        AddPlayerProgressDM3D();
        if (_this._currentLocation < 0)
        {
            // Cached after the first read, so later calls skip storage until SetCurrentLocation
            // changes the value.
            _this._currentLocation = AM_Code.GetInt(_PREFIX + "current_location", 0);
        }

        return _this._currentLocation;
    }
    
    public static void SetCurrentLocation (int value)
    {
        AddPlayerProgressDM3D();
        // Out-of-range values are silently ignored, and neither the cache nor storage changes.
        if (value >= 0 && value < CONST.LOCATION_COUNT)
        {
            _this._currentLocation = value;
            AM_Code.SetInt(_PREFIX + "current_location", _this._currentLocation);
        }
    }

    public static int GetCurrentLevel ()
    {
        AddPlayerProgressDM3D();
        if (_this._currentLevel < 0)
        {
            _this._currentLevel = AM_Code.GetInt(_PREFIX + "current_level", 0);
        }
        
        return _this._currentLevel;
    }
    
    public static void SetCurrentLevel (int value)
    {
        AddPlayerProgressDM3D();
        // Same range rule as SetCurrentLocation, checked against CONST.LEVEL_COUNT.
        if (value >= 0 && value < CONST.LEVEL_COUNT)
        {
            _this._currentLevel = value;
            AM_Code.SetInt(_PREFIX + "current_level", _this._currentLevel);
        }
    }

	private void LoadAchievements ()
	{
		string data = AM_Code.GetString(_PREFIX + "ach", string.Empty);
		// Each character is parsed as one digit in enum order. For example, "101" unlocks the
		// first and third entries and leaves the rest at 0. Extra characters are ignored, and a
		// non-digit makes int.Parse throw.
		for (int i = 0; i < data.Length && i < achievementCount; i++)
		{
			achievements[i] = int.Parse(data[i].ToString());
		}
	}

	private void SaveAchievements ()
	{
		string data = string.Empty;
		// Loaded values are single digits and UnlockAchievement raises 0 only to 1, so each entry
		// writes as one character. The string lines up with LoadAchievements.
		for (int i = 0; i < achievementCount; i++)
		{
			data += achievements[i].ToString("0");
		}
		AM_Code.SetString(_PREFIX + "ach", data);
	}

    static public void ProcessAuthentication(bool success) 
    {
        // Only logs the outcome; nothing else depends on it in this class.
        if (success) 
		{
            Debug.Log("ProcessAuthentication: ok");
		}
		else
		{
			Debug.Log("ProcessAuthentication: fail");
		}
    }

    private void Init ()
    {
		// Each cell is rebuilt from its stored string under "level_statistic_{location}_{level}".
		// Levels never saved get an empty string.
		levelStatistics = new LevelStatistic[CONST.LOCATION_COUNT, CONST.LEVEL_COUNT];
        for (byte locations = 0; locations < CONST.LOCATION_COUNT; locations++)
        {
			for (byte levels = 0; levels < CONST.LEVEL_COUNT; levels++)
			{
				levelStatistics[locations, levels] = new LevelStatistic(AM_Code.GetString(_PREFIX + "level_statistic_" + locations + "_" + levels, string.Empty));
			}
        }

		LoadAchievements();

		// GAME CENTER ==================================================================
		switch (version)
		{
			case GAME_VERSION.iOS:
			case GAME_VERSION.Android:
			case GAME_VERSION.Amazon:
				// All three known platforms share this prefix, which is later handed to
				// DM3D_Purchase.Init.
				gameCenterPrefix = "dml.";
				break;
			default:
				gameCenterPrefix = "unknown.";
				break;
		}

		if (version == GAME_VERSION.Android)
		{
			// Re-runs UnlockAchievements after sign-in so that achievements earned while signed
			// out are pushed to PlayGameServices. Init runs once per singleton, so the handler is
			// added once.
			GPGManager.authenticationSucceededEvent += (param) => { _this.UnlockAchievements(); };
			if (!PlayGameServices.isSignedIn()) PlayGameServices.authenticate();
		}
		// ==============================================================================


		// SHOP =========================================================================
		AM_Purchase.SHOP_TYPE shopType = (AM_Purchase.SHOP_TYPE)(-1);
		// shopType keeps the out-of-enum value -1 for iOS and any other version, because only
		// Android and Amazon map to a SHOP_TYPE.
		switch (version)
		{
			case GAME_VERSION.Android:
				shopType = AM_Purchase.SHOP_TYPE.GooglePlay;
				break;
			case GAME_VERSION.Amazon:
				shopType = AM_Purchase.SHOP_TYPE.Amazon;
				break;
		}
		// Logs the value returned by Init right away; the callback logs the asynchronous result
		// later.
		Debug.Log("DM3D_Purchase.Init " + DM3D_Purchase.Init((result) => {
			Debug.Log("DM3D_Purchase.Init" + (result ? "SUCCESS" : "FAILED"));
		},
		gameCenterPrefix,
		shopType));
		// ==============================================================================
		

		// CHARTBOOST ==================================================================
		if (version == GAME_VERSION.Android)
		{
			ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
			ChartboostAndroid.setImpressionsUseActivities(true);
			
			// Предварительная загрузка видео
			ChartboostAndroid.cacheInterstitial("LevelComplete");
			ChartboostAndroid.cacheInterstitial("Quit");
			
			// On the first launch only the key is written. Every later launch shows the "Startup"
			// interstitial. This uses PlayerPrefs directly rather than AM_Code.
			if (PlayerPrefs.HasKey ("Chartboost"))
			{
				ChartboostAndroid.showInterstitial("Startup");
			}
			else
			{
				PlayerPrefs.SetString ("Chartboost", "show");
			}
		}
		// ==============================================================================


		// REWARDED VIDEO ================================================================
        if (version == GAME_VERSION.Android)
        {
            RewardedVideo.Init("YOUR_REWARDED_VIDEO_APP_KEY");        
            TapjoyOffers.Instance.Init(
                "YOUR_TAPJOY_APP_ID",
                "YOUR_TAPJOY_SECRET_KEY",
                (result) => { Debug.Log("Tapjoy init " + (result ? "SUCCESS" : "FAILED")); },
                (points) => { 
                    Debug.Log("Tapjoy points " + points);
                    // Each reported point grants one LEVEL_SKIP purchase, so 3 points make three
                    // calls and zero or negative points grant nothing.
                    for (; points > 0; points--)
                    {
                        DM3D_Purchase.ItemWasPurchase(DM3D_ITEM.LEVEL_SKIP);
                    }
                }, false
            );
        }
		// ==============================================================================


		// GOOGLE ANALYTICS =============================================================
		switch (version)
		{
			case GAME_VERSION.Android:
				// Only Android and Amazon get analytics; other versions skip initialization.
				GoogleAnalytics.Init("UA-XXXXXXXX-1", GoogleAnalytics.LogLevel.None, 30);
				break;
			case GAME_VERSION.Amazon:
				GoogleAnalytics.Init("UA-XXXXXXXX-2", GoogleAnalytics.LogLevel.None, 30);
				break;
		}
		// ==============================================================================
    }

	public static int GetHighScore ()
	{
		AddPlayerProgressDM3D();
		
		// Returns the stored points for the current location and level, which are loaded lazily if
		// needed.
		return _this.levelStatistics[GetCurrentLocation(), GetCurrentLevel()].points;
	}
	
	public static void EndLevel (LevelStatistic levelStatistic)
	{
        AddPlayerProgressDM3D();

		LevelStatistic oldLevelStatistic = _this.levelStatistics[GetCurrentLocation(), GetCurrentLevel()];
		// isWin and firstTime are taken before Update, which may overwrite
		// oldLevelStatistic.points. A first win means the stored points were 0 and this run
		// scored.
		bool isWin = levelStatistic.points > 0;
		bool firstTime = (oldLevelStatistic.points == 0) && isWin;
        // When Update reports an improvement, leaderboard totals are resubmitted. On level indices
        // 9 and 19 the rate prompt may also run.
        if (oldLevelStatistic.Update(levelStatistic))
        {
            _this.NewHighScore(GetCurrentLocation());

            if (GetCurrentLevel() == 9 || GetCurrentLevel() == 19)
            {
                // One key per location and level, with no _PREFIX. For example, location 1 and
                // level 9 give "Rate_0109". The prompt runs at most once per key, and never once
                // the global "rate" key is positive.
                string key = "Rate_" + GetCurrentLocation().ToString("00") + GetCurrentLevel().ToString("00");
                if (AM_Code.GetInt(key, 0) <= 0 && AM_Code.GetInt("rate", 0) <= 0)
                {
                    AM_Code.SetInt(key, 1);
                    RateApp();
                }
            }
        }
		// The merged statistic is saved whether or not Update reported an improvement.
		AM_Code.SetString(_PREFIX + "level_statistic_" + GetCurrentLocation() + "_" + GetCurrentLevel(), _this.levelStatistics[GetCurrentLocation(), GetCurrentLevel()].ToString());


		// ---[ FLURRY ]----->>
		if (levelStatistic.starCount != STAR_COUNT.SKIP)
		{
			// Skipped levels log no event. Result is "Win_Uniq" for a first win, "Win_Replay" for
			// any other win, and "Lose" otherwise.
			string eventType = "End_Level";
			Dictionary<string, string> param = new Dictionary<string, string>();
			param.Add( "Result",    		isWin ? firstTime ? "Win_Uniq" : "Win_Replay" : "Lose" );
			// The flat level index comes first because the integers are added before the string is
			// joined. Location 2 and level 5 with a level count of 20 give "45_" followed by the
			// STAR_COUNT name. Stars_uniq is filled only on a first win, and Stars_all on every
			// other result.
			param.Add( "Stars_uniq",       	firstTime  ? GetCurrentLocation() * CONST.LEVEL_COUNT + GetCurrentLevel() + "_" + levelStatistic.starCount : "NO" );
			param.Add( "Stars_all", 		!firstTime ? GetCurrentLocation() * CONST.LEVEL_COUNT + GetCurrentLevel() + "_" + levelStatistic.starCount : "NO" );
			Flurry.LogEvent(eventType, param, null);
		}
		// <<-----------------
		

		// ACHIEVEMENTS ----------->>
		_this.UnlockAchievements();
		// <<-----------------
	}

	public static void LoseLevel (int redActivatedCount)
	{
        // Keeps the largest red-zone count reached in any lost attempt, then saves it. It reads
        // _this before any call that would create it, so the singleton must already exist.
        _this.levelStatistics[GetCurrentLocation(), GetCurrentLevel()].zoneCount[(int)ZONE_TYPE.RED] = Mathf.Max(_this.levelStatistics[GetCurrentLocation(), GetCurrentLevel()].zoneCount[(int)ZONE_TYPE.RED], redActivatedCount);
        AM_Code.SetString(_PREFIX + "level_statistic_" + GetCurrentLocation() + "_" + GetCurrentLevel(), _this.levelStatistics[GetCurrentLocation(), GetCurrentLevel()].ToString());
	}

    /// <summary>
    /// Recomputes all location totals regardless of the argument. For example, totals of 120, 80, 0
    /// and 0 submit those four values to their per-location leaderboards, then 200 to the overall
    /// one.
    /// </summary>
    private void NewHighScore(int location)
    {
		int allscore = 0;
		for (location = 0; location < CONST.LOCATION_COUNT; location++)
		{
			int score = 0;
			for (int level = 0; level < CONST.LEVEL_COUNT; level++)
			{
				LevelStatistic levelStatistic = levelStatistics[location, level];
				score += levelStatistic.points;
			}

			// GAME CENTER ----------->>
			if (version == GAME_VERSION.Android)
			{
				// The inline array holds one leaderboard per location, indexed by the loop
				// variable.
				PlayGameServices.submitScore(new string[] { "CgkI8IqkrLEXEAIQAQ",
				                             "CgkI8IqkrLEXEAIQAg",
				                             "CgkI8IqkrLEXEAIQAw",
				                             "CgkI8IqkrLEXEAIQBA" }
				                             [location], score);
			}
			// <<-----------------

			allscore += score;
		}

		// GAME CENTER ----------->>
		if (version == GAME_VERSION.Android)
		{
			PlayGameServices.submitScore("CgkI8IqkrLEXEAIQAA", allscore);
		}
		// <<-----------------
    }

    private void UnlockAchievement(ACHIEVEMENT id)
    {
        // Logs only the first time. Storing at least 1 keeps any higher loaded value.
        if (achievements[(int)id] <= 0)
        {
            Debug.Log(">>> Unlock ACHIEVEMENT : " + id + " <<<");
        }
		achievements[(int)id] = Mathf.Max(achievements[(int)id], 1);

		
		// GAME CENTER ----------->>
		if (version == GAME_VERSION.Android)
		{
			// On Android every call resends the unlock, even for achievements already unlocked.
			// Saving is left to UnlockAchievements.
			PlayGameServices.unlockAchievement(achievementsIDgc[(int)id], true);
		}
		// <<-----------------
    }

    private static bool IsAchievementUnlock (ACHIEVEMENT id)
    {
        AddPlayerProgressDM3D();
        return _this.achievements[(int)id] > 0;
    }

    private void UnlockAchievements()
    {
		// On iOS and Android, a location from 1 upward whose lock is still positive (default 1)
		// gets -1 once the star total reaches CONST.locationPrice. That is the pending state that
		// MustLocationUnlock reports. With a price of 30 and 32 stars, the key becomes -1.
		bool unlockAll = version == GAME_VERSION.iOS || version == GAME_VERSION.Android;
		int allStarCount = GetAllStars();
		if (unlockAll)
		{
			for (int location = 1; location < CONST.LOCATION_COUNT; location++)
			{
				if (allStarCount >= CONST.locationPrice[location] && AM_Code.GetInt(_PREFIX + "location_lock_" + location, 1) > 0)
				{
					AM_Code.SetInt(_PREFIX + "location_lock_" + location, -1);
				}
			}
		}


		// LEVELS ACHIEVEMENTS ================
		int[] regularCount = new int[CONST.LOCATION_COUNT];
		// regulars counts levels with at least 3 stars, so THREE and SUPER both qualify. levels
		// counts levels with at least 1 star.
		int regulars = 0;
		int[] levelsCount = new int[CONST.LOCATION_COUNT];
		int levels = 0;
		// Sized 2, 3 and 3 and indexed by casts of BEAM_TYPE, BOMB_TYPE and ZONE_TYPE.
		int[] beams = new int[2];
		int[] bombs = new int[3];
		int[] zones = new int[3];
		for (int i = 0; i < CONST.LOCATION_COUNT; i++)
		{
			int[] location_stars = GetStars(i);
			// Index 0 of GetStars is the location's first level, so one star there triggers that
			// location's Hello achievement. Cases cover indices 0 to 3 only.
			if (location_stars[0] >= 1)
            {
                switch (i)
                {
                    case 0: {
						UnlockAchievement(ACHIEVEMENT.HelloLondon);
						break; }
                    case 1: {
						UnlockAchievement(ACHIEVEMENT.HelloParis);
						break; }
                    case 2: {
						UnlockAchievement(ACHIEVEMENT.HelloNewYork);
						break; }
                    case 3: {
						UnlockAchievement(ACHIEVEMENT.HelloCairo);
						break; }
                }
			}

			regularCount[i] = 0;
			levelsCount[i] = 0;

			for (int j = 0; j < CONST.LEVEL_COUNT; j++)
			{
				if (location_stars[j] >= 3)
				{
					regularCount[i]++;
				}
				if (location_stars[j] >= 1)
				{
					levelsCount[i]++;
				}

				LevelStatistic levelStatistic = levelStatistics[i, j];
				beams[(int)BEAM_TYPE.BLUE] += levelStatistic.beamCount[(int)BEAM_TYPE.BLUE];
				// Green beams and blue bombs are summed only from location index 3; every other
				// counter sums across all locations.
				if (i == 3)
					beams[(int)BEAM_TYPE.GREEN] += levelStatistic.beamCount[(int)BEAM_TYPE.GREEN];
				bombs[(int)BOMB_TYPE.YELLOW] += levelStatistic.bombCount[(int)BOMB_TYPE.YELLOW];
				bombs[(int)BOMB_TYPE.RED] += levelStatistic.bombCount[(int)BOMB_TYPE.RED];
				if (i == 3)
					bombs[(int)BOMB_TYPE.BLUE] += levelStatistic.bombCount[(int)BOMB_TYPE.BLUE];
				zones[(int)ZONE_TYPE.GREEN] += levelStatistic.zoneCount[(int)ZONE_TYPE.GREEN];
				zones[(int)ZONE_TYPE.RED] += levelStatistic.zoneCount[(int)ZONE_TYPE.RED];
				zones[(int)ZONE_TYPE.BLUE] += levelStatistic.zoneCount[(int)ZONE_TYPE.BLUE];
			}

			regulars += regularCount[i];
			levels += levelsCount[i];
		}
		
	
		// START
		if (regulars >= 3)
		{
			UnlockAchievement(ACHIEVEMENT.Novice);
		}
	
		int AMATEUR_LEVEL_COUNT = 6;
		if (regulars >= AMATEUR_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.Amateur);
		}

		int MEDALIST_LEVEL_COUNT = 15;
        // Medalist counts regular completions in location 0 only, while the other ranks use the
        // total across locations.
        if (regularCount[0] >= MEDALIST_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.Medalist);
        }

		int HONORABLE_LEVEL_COUNT = 25;
		if (regulars >= HONORABLE_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.Honorable);
		}

		int EXPERT_LEVEL_COUNT = 40;
		if (regulars >= EXPERT_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.Expert);
        }

		int LEGENDARY_LEVEL_COUNT = 60;
        if (regulars >= LEGENDARY_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.Legend);
        }

		// LONDON
		int GOODBY_LEVEL_COUNT = 20;
		// Levels with at least one star in each location decide that location's Goodby
		// achievement.
		if (levelsCount[0] >= GOODBY_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.GoodbyLondon);
        }
        // PARIS
		if (levelsCount[1] >= GOODBY_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.GoodbyParis);
        }
        // NEW YORK
		if (levelsCount[2] >= GOODBY_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.GoodbyNewYork);
        }
        // CAIRO
		if (levelsCount[3] >= GOODBY_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.GoodbyCairo);
        }
	
		// LONDON
		int GOLD_LEVEL_COUNT = 20;
		// Same per-location check as above, but counting levels with at least 3 stars.
		if (regularCount[0] >= GOLD_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.GoldLondon);
        }
        // PARIS
		if (regularCount[1] >= GOLD_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.GoldParis);
        }
        // NEW YORK
		if (regularCount[2] >= GOLD_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.GoldNewYork);
        }
        // CAIRO
		if (regularCount[3] >= GOLD_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.GoldCairo);
        }


		int ADVANCED_LEVEL_COUNT = 25;
		if (levels >= ADVANCED_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.Advanced);
        }

		int THE_BEST_LEVEL_COUNT = 50;
        if (levels >= THE_BEST_LEVEL_COUNT)
        {
            UnlockAchievement(ACHIEVEMENT.TheBest);
		}
		// ===================================



		// CAIRO ACHIEVEMENTS =================
		if (zones[(int)ZONE_TYPE.BLUE] >= 4)
		{
			UnlockAchievement(ACHIEVEMENT.HighPressure);
		}
		if (beams[(int)BEAM_TYPE.BLUE] >= 20)
        {
            UnlockAchievement(ACHIEVEMENT.ChipsAreFlying);
        }
        if (beams[(int)BEAM_TYPE.GREEN] >= 8)
        {
            UnlockAchievement(ACHIEVEMENT.Bender);
        }
        if (bombs[(int)BOMB_TYPE.YELLOW] >= 10)
        {
            UnlockAchievement(ACHIEVEMENT.Spark);
        }
        if (bombs[(int)BOMB_TYPE.BLUE] >= 4)
        {
            UnlockAchievement(ACHIEVEMENT.Twinkle);
        }
        if (bombs[(int)BOMB_TYPE.RED] >= 45)
        {
            UnlockAchievement(ACHIEVEMENT.Flame);
        }
        if (zones[(int)ZONE_TYPE.GREEN] >= 20)
        {
            UnlockAchievement(ACHIEVEMENT.Smile);
        }
        if (zones[(int)ZONE_TYPE.GREEN] >= 30)
        {
			UnlockAchievement(ACHIEVEMENT.Joy);
        }
        if (zones[(int)ZONE_TYPE.GREEN] >= 50)
        {
            UnlockAchievement(ACHIEVEMENT.Delight);
        }
        if (zones[(int)ZONE_TYPE.RED] >= 20)
        {
            UnlockAchievement(ACHIEVEMENT.Persistent);
        }
        // <<----------------


        SaveAchievements();
	}
	
	public static int GetSkipCount ()
	{
        AddPlayerProgressDM3D();

        int locationIndex = GetCurrentLocation();
        int levelIndex = GetCurrentLevel();
        // Returns -1 when the current level's starCount ranks above LOCKED in the enum, or when it
        // is the last level of the location. Otherwise it returns the purchased skip count.
        if (_this.levelStatistics[locationIndex, levelIndex].starCount > STAR_COUNT.LOCKED || levelIndex == CONST.LEVEL_COUNT - 1)
		{
			return -1;
		}

		return DM3D_Purchase.skipCount;
    }

	public static int GetAllStars()
	{
		int stars = 0;
		for (int locationIndex = 0; locationIndex < CONST.LOCATION_COUNT; locationIndex++)
		{
			stars += GetLocationStars(locationIndex);
		}
		
		return stars;
	}

	public static int GetLocationStars (int location)
	{
		AddPlayerProgressDM3D();

		int[] stars = GetStars(location);

		int sumStars = 0;
		for (int i = 0; i < CONST.LEVEL_COUNT; i++)
		{
            // Locked levels report -1 from GetStars and are excluded here so they do not lower the
            // sum.
            if (stars[i] > 0)
            {
                sumStars += stars[i];
            }
		}
		return sumStars;
	}

    public static int GetLocationLevels(int location)
	{
        AddPlayerProgressDM3D();

		int[] stars = GetStars(location);

		int sum = 0;
		for (int i = 0; i < CONST.LEVEL_COUNT; i++)
		{
            // Counts levels with at least one star; 0 and -1 entries are both excluded.
            if (stars[i] > 0)
			{
                sum++;
            }
		}
		return sum;
    }

	public static int[] GetStars (int location)
	{
		AddPlayerProgressDM3D();

		int[] stars = new int[CONST.LEVEL_COUNT];
		for (int i = 0; i < CONST.LEVEL_COUNT; i++)
		{
			LevelStatistic levelStatistic = _this.levelStatistics[location, i];
			switch (levelStatistic.starCount)
			{
				case STAR_COUNT.LOCKED:
					// A LOCKED level gives 0 when it is the first level or follows a level that is
					// not LOCKED, marking it as the next playable one. Any deeper locked level
					// gives -1. For example, ONE, LOCKED, LOCKED yields 1, 0, -1.
					if ((i == 0) || (_this.levelStatistics[location, i - 1].starCount != STAR_COUNT.LOCKED))
						stars[i] = 0;
					else
						stars[i] = -1;
					break;
				case STAR_COUNT.SKIP:
					// Skipped levels count as zero stars, so they add nothing to totals or
					// completion counts.
					stars[i] = 0;
					break;
				case STAR_COUNT.ONE:
					stars[i] = 1;
					break;
				case STAR_COUNT.TWO:
					stars[i] = 2;
					break;
				case STAR_COUNT.THREE:
					stars[i] = 3;
					break;
				case STAR_COUNT.SUPER:
					// SUPER is counted as 3, the same as THREE.
					stars[i] = 3;
					break;
			}
		}
		return stars;
	}

    public static bool IsLocationUnlock(int location)
    {
        // Location 0 is always open. The stored value is 1 for locked by default, -1 for pending
        // after enough stars, and 0 for unlocked.
        bool unlock = (location == 0) || (AM_Code.GetInt(_PREFIX + "location_lock_" + location, 1) == 0);
        return unlock;
    }

    public static void UnlockLocation(int location)
    {
        // Writing 0 is the only path to the unlocked state that IsLocationUnlock checks.
        AM_Code.SetInt(_PREFIX + "location_lock_" + location, 0);
    }

    public static bool MustLocationUnlock(int location)
	{
        // True only in the pending -1 state that UnlockAchievements sets.
        return AM_Code.GetInt(_PREFIX + "location_lock_" + location, 1) < 0;
    }

	public static void GC_OpenLeaderboard ()
	{
		Debug.Log("GameCenter: Open Leaderboard");
		// ! Здесь открываем игровой центр и выводим окно Lederboard !
		if (version == GAME_VERSION.Android)
		{
			PlayGameServices.showLeaderboards();
		}
	}
	
	public static void GC_OpenAchievements ()
	{
		Debug.Log("GameCenter: Open Achievements");
		// ! Здесь открываем игровой центр и выводим окно Achievements !
		if (version == GAME_VERSION.Android)
		{
			PlayGameServices.showAchievements();
		}
	}

	public static void RateApp()
	{
	}

}
