/*
 * Checks the analytics and ad wrappers through the lines they write to the log kept by Fresh. The
 * tests cover once-keyed events, session start and stop around pause and quit, button events, and
 * the interstitial limit. Each test resets the state first. The assertions compare whole log
 * lines, so any change to the logged wording breaks them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
	[Fact]
	public void AnEventWithAOnceKeyIsSentOnlyOnce()
	{
		Fresh.Start();

		// The second call repeats once key "1", so only the first reaches the log; the third uses
		// key "2" and, with null parameters, logs just the event name.
		Flurry.LogEvent("End_Location", new Dictionary<string, string> { { "Location1", "45" } }, "1");
		Flurry.LogEvent("End_Location", new Dictionary<string, string> { { "Location1", "46" } }, "1");
		Flurry.LogEvent("End_Location", null, "2");

		Assert.Equal(new[] { "Flurry: End_Location Location1=45", "Flurry: End_Location" }, Fresh.log);
	}
}

public class SessionTests
{
	[Fact]
	public void SessionsFollowThePauseAndTheQuitAndButtonsAreLogged()
	{
		Fresh.Boot();
		Fresh.Do("wait 0.2");
		Fresh.Do("click MainMenu.OpenShop");
		Assert.Contains("Flurry: Push_The_Button Reason=Shop", Fresh.log);

		// Clears the boot lines so the exact sequence below covers only pause, resume and quit.
		Fresh.log.Clear();
		Engine.Broadcast("OnApplicationPause", true);
		Engine.Broadcast("OnApplicationPause", false);
		Engine.Quit();

		Assert.Equal(new[] { "Flurry: session ended", "GoogleAnalytics: session stopped", "Flurry: session started", "GoogleAnalytics: session started", "Flurry: session ended", "GoogleAnalytics: session stopped" }, Fresh.log);
	}

	[Fact]
	public void AnInterstitialIsShownAtMostOncePerPeriod()
	{
		Fresh.Start();
		ChartboostAndroid.SetAdsAvailable(true);
		AdManager.Init();

		AdManager.Show(AdManager.LOCATION.LEVEL);
		AdManager.Show(AdManager.LOCATION.LEVEL);
		ChartboostAndroid.SetAdsAvailable(true);
		AdManager.cache();

		Assert.Single(Fresh.log.FindAll(line => line.StartsWith("Chartboost: interstitial shown")));
		Assert.Contains(Fresh.log, line => line.StartsWith("AdManager >> Wait 2:"));
	}
}
