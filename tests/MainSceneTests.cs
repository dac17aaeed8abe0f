/*
 * Boots the game from its first scene and checks the main, location, level select and shop menus
 * through the text commands. It also checks the saved toggles, the progress and the services
 * started on boot. Won sets a location and ends its first levels with the given stars, which feeds
 * the star totals the menus show.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MainSceneTests
{
	static string Do(string command) { return Fresh.Do(command); }

	static void Won(int location, int levels, STAR_COUNT stars)
	{
		PlayerProgressDM3D.SetCurrentLocation(location);
		for (int level = 0; level < levels; level++)
		{
			PlayerProgressDM3D.SetCurrentLevel(level);
			PlayerProgressDM3D.EndLevel(new LevelStatistic(stars, 5000, 0, new int[2], new int[3], new int[3]));
		}
	}

	[Fact]
	public void StartLoadsTheProgressStartsTheServicesAndOpensTheMainMenu()
	{
		Fresh.Start();
		// A three star statistic for the first London level is saved before starting, so the
		// location list shows 3 of 60 stars.
		PlayerPrefs.SetString("dm3d_hol_level_statistic_0_0", "4 5000 0 0 0 0 0 0 0 0 0");
		Program.Start();

		Assert.StartsWith("== Menu_Main ==", Do("wait 0.5"));
		Assert.Equal("01_main_env", Application.loadedLevelName);
		Assert.Contains("Flurry: session started", Fresh.log);
		Assert.Contains("Chartboost: init", Fresh.log);
		Assert.Contains("GoogleAnalytics: init UA-XXXXXXXX-1", Fresh.log);
		Assert.Contains("[ \"London\" \"3/60\" ]", Do("click MainMenu.Play"));
	}

	[Fact]
	public void TogglesAreSavedAndAppliedToTheSounds()
	{
		Fresh.Boot();
		Do("wait 0.2");

		string screen = Do("click MainMenu.ToggleSound");
		// Sound off is saved as 0 under am_d3d_sound; music stays on until its own toggle.
		Assert.Contains("[ \"No sound\" ] on", screen);
		Assert.Contains("ClickSound off, Music on", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("am_d3d_sound", 1));

		screen = Do("click MainMenu.ToggleMusic");
		Assert.Contains("ClickSound off, Music off", screen);
		Do("click MainMenu.ToggleVibro");
		Assert.Equal(0, PlayerPrefs.GetInt("am_d3d_vibro", 1));

		// Turning sound back on saves 1 and leaves music off.
		Assert.Contains("ClickSound on, Music off", Do("click MainMenu.ToggleSound"));
		Assert.Equal(1, PlayerPrefs.GetInt("am_d3d_sound", 0));
	}

	[Fact]
	public void MainMenuOpensAboutAndPlayGamesAndQuitsThroughItsConfirmation()
	{
		Fresh.Boot();
		Do("wait 0.2");

		Assert.StartsWith("== Menu_Credits ==", Do("click MainMenu.About"));
		Assert.StartsWith("== Menu_Main ==", Do("click BaseMenu.ClickBackButton"));
		Do("click MainMenu.Achievements");
		Do("click MainMenu.Leaderboards");
		Assert.Contains("GameCenter: Open Achievements", Fresh.log);
		Assert.Contains("GameCenter: Open Leaderboard", Fresh.log);

		Assert.Contains("QuitText: \"Do you really want to quit?\"", Do("key escape"));
		Assert.StartsWith("== Menu_Main ==", Do("click BaseMenu.ClickBackButton"));
		// CofirmQuit does not request a quit; only Exit does.
		Do("click MainMenu.CofirmQuit");
		Assert.False(Engine.isQuitRequested);
		Do("click MainMenu.Exit");
		Assert.True(Engine.isQuitRequested);
	}

	[Fact]
	public void StarsUnlockALocationThatIsScrolledToAndOpened()
	{
		Fresh.Boot();
		Do("wait 0.2");
		// Fifteen three star levels give 45 stars, which opens Paris but not New York, shown as 45
		// of 85.
		Won(0, 15, STAR_COUNT.THREE);

		string screen = Do("click MainMenu.Play");
		Assert.Contains("[ \"London\" \"45/60\" ]", screen);
		Assert.Contains("[ \"Paris\" \"0/60\" ]", screen);
		Assert.Contains("[ \"New York\" \"45/85\" ] (disabled)", screen);
		Assert.Equal("the button that calls LocationSelectMenu.SelectLocation 2 is disabled", Do("click LocationSelectMenu.SelectLocation 2"));

		// The first select only scrolls to Paris; after the scroll settles, the same select opens
		// its level list.
		Do("click LocationSelectMenu.SelectLocation 1");
		Do("wait 1");
		Assert.StartsWith("== Menu_LevelSelect ==", Do("click LocationSelectMenu.SelectLocation 1"));
		Assert.Equal(1, PlayerProgressDM3D.GetCurrentLocation());
	}

	[Fact]
	public void UnlockingAllLocationsUnpaidShowsTheFailureAndGoesBack()
	{
		Fresh.Boot();
		Do("wait 0.2");
		Do("click MainMenu.Play");

		// With the store unpaid, the unlock fails and the failure shows; the list then comes back
		// with Paris still locked at 0 of 45.
		Assert.Contains("TextMiddle: \"Purchase failed.\"", Do("click LocationSelectMenu.Unlock"));
		string screen = Do("wait 1.5");
		Assert.StartsWith("== Menu_LocationSelect ==", screen);
		Assert.Contains("[ \"Paris\" \"0/45\" ] (disabled)", screen);
		Assert.False(DM3D_Purchase.WasUpgrade());
	}

	[Fact]
	public void LevelSelectShowsStarsAndLocksAndALevelOpensTheGame()
	{
		Fresh.Boot();
		Do("wait 0.2");
		Won(0, 2, STAR_COUNT.TWO);
		Do("click MainMenu.Play");

		string screen = Do("click LocationSelectMenu.SelectLocation 0");
		// Two levels were won with two stars and show them; the third level is open and empty, and
		// the fourth is locked.
		Assert.Contains("[ \"1\" star star no_star ]", screen);
		Assert.Contains("[ \"3\" no_star no_star no_star ]", screen);
		Assert.Contains("[ \"4\" no_star no_star no_star lock ] (disabled)", screen);

		Do("click LevelSelectMenu.SelectLevel 2");
		Assert.Equal("02_game", Application.loadedLevelName);
		Assert.Equal(2, PlayerProgressDM3D.GetCurrentLevel());
	}

	[Fact]
	public void TheShopAnswersUnpaidAndHasNoVideo()
	{
		Fresh.Boot();
		Do("wait 0.2");
		Assert.Contains("SuperBombCount: \"0\"", Do("click MainMenu.OpenShop"));

		Assert.Contains("TextMiddle: \"Purchase failed.\"", Do("click ShopMenu.Buy 2"));
		Assert.StartsWith("== Menu_Shop ==", Do("wait 1.2"));
		Assert.Contains("TextMiddle: \"Purchase failed.\"", Do("click ShopMenu.Buy 4"));
		Do("wait 1.2");
		Do("click ShopMenu.Buy 5");
		// Item 5 leads to an offers call, which fails here and is logged.
		Assert.Contains("TapjoyOffers.ShowOffers FAILED", Fresh.log);
		Assert.StartsWith("== Menu_Main ==", Do("click BaseMenu.ClickBackButton"));
		Assert.Equal(0, DM3D_Purchase.superBombCount);
	}

	[Fact]
	public void TheVideoIsOfferedFiveTimesADay()
	{
		Fresh.Boot();
		Do("wait 0.2");
		PlayerPrefs.SetInt("RewardedVideoCount", 5);
		// Five videos stamped now disable the button; stamped two days earlier, it is enabled
		// again and the count is reset to zero.
		PlayerPrefs.SetString("RewardedVideoTime", System.DateTime.UtcNow.Ticks.ToString());
		Assert.Contains("[ \"Watch a video\" ] (disabled)", Do("click MainMenu.OpenShop"));

		Do("click BaseMenu.ClickBackButton");
		PlayerPrefs.SetString("RewardedVideoTime", System.DateTime.UtcNow.AddDays(-2).Ticks.ToString());
		Assert.Contains("[ \"Watch a video\" ]\n", Do("click MainMenu.OpenShop"));
		Assert.Equal(0, PlayerPrefs.GetInt("RewardedVideoCount", -1));
	}

	[Fact]
	public void AFlingScrollsToTheNextLocationAndASlowDragFallsBack()
	{
		Fresh.Boot();
		Do("wait 0.2");
		Do("click MainMenu.Play");
		ScrollRectAM scroll = Object.FindObjectOfType<ScrollRectAM>();

		PointerEventData pointer = new PointerEventData(null);
		// A single drag of 100 pixels, with one engine step before its end, moves on to Paris.
		pointer.delta = new Vector2(-100f, 0f);
		scroll.OnInitializePotentialDrag(pointer);
		scroll.OnBeginDrag(pointer);
		scroll.OnDrag(pointer);
		Engine.Step();
		scroll.OnEndDrag(pointer);
		Assert.Contains("centred: Paris", Do("wait 1"));

		// A 300 pixel drag from Paris falls back, while a 400 pixel drag carries on to New York.
		Do("drag -300 0");
		Assert.Contains("centred: Paris", Do("wait 1"));
		Do("drag -400 0");
		Assert.Contains("centred: New York", Do("wait 1"));
	}

	[Fact]
	public void TheCanvasIsScaledToTheScreenHeight()
	{
		Fresh.Boot();
		Do("wait 0.2");

		Assert.Equal(Screen.height / 1280f, Object.FindObjectOfType<Canvas>().scaleFactor);
	}
}
