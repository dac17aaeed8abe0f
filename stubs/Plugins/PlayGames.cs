// Stand-in for the Play Games services plugin: the player is never signed in, so nothing is sent or shown.
using System;

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
}

public static class PlayGameServices
{
	/// <summary>
	/// Fixed false; the plugin reports the real sign-in state.
	/// </summary>
	public static bool isSignedIn()
	{
		return false;
	}

	public static void authenticate()
	{
	}

	public static void submitScore(string leaderboardId, long score)
	{
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
	}

	public static void showLeaderboards()
	{
	}

	public static void showAchievements()
	{
	}
}
