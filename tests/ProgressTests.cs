/*
 * Ends levels through PlayerProgressDM3D and checks the saved stars, the opening of the next
 * level, location unlocking and achievements. Pass sets the location and level, then ends that
 * level with the given stars and points.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	static void Pass(int location, int level, STAR_COUNT stars, int points)
	{
		PlayerProgressDM3D.SetCurrentLocation(location);
		PlayerProgressDM3D.SetCurrentLevel(level);
		PlayerProgressDM3D.EndLevel(new LevelStatistic(stars, points, 2, new int[2], new int[3], new int[3]));
	}

	[Fact]
	public void EndLevelSavesStarsAndPointsAndOpensTheNextLevel()
	{
		Fresh.Start();
		Pass(0, 0, STAR_COUNT.TWO, 3000);
		Pass(0, 1, STAR_COUNT.SKIP, 0);

		// Level 0 has two stars, the skipped level 1 counts zero, level 2 is opened with zero, and
		// the rest stay locked at -1.
		Assert.Equal(new[] { 2, 0, 0, -1, -1 }, PlayerProgressDM3D.GetStars(0)[0..5]);
		Assert.Equal("3 3000 0 0 0 0 0 0 0 0 0", PlayerPrefs.GetString("dm3d_hol_level_statistic_0_0"));
		Assert.Equal(2, PlayerProgressDM3D.GetLocationStars(0));
		Assert.Equal(-1, PlayerProgressDM3D.GetStars(1)[1]);
	}

	[Fact]
	public void EnoughStarsUnlockALocationAndAchievementsAreSaved()
	{
		Fresh.Start();
		for (int level = 0; level < 14; level++)
		{
			Pass(0, level, STAR_COUNT.THREE, 5000);
		}
		// Fourteen levels with three stars give 42, too few; the fifteenth brings 45, so Paris
		// must unlock, though it is not yet unlocked.
		Assert.False(PlayerProgressDM3D.MustLocationUnlock(1));

		Pass(0, 14, STAR_COUNT.THREE, 5000);

		Assert.True(PlayerProgressDM3D.MustLocationUnlock(1));
		Assert.False(PlayerProgressDM3D.IsLocationUnlock(1));
		Assert.False(PlayerProgressDM3D.MustLocationUnlock(2));
		string achievements = PlayerPrefs.GetString("dm3d_hol_ach");
		Assert.Equal('1', achievements[(int)ACHIEVEMENT.Novice]);
		Assert.Equal('1', achievements[(int)ACHIEVEMENT.Medalist]);
		Assert.Equal('1', achievements[(int)ACHIEVEMENT.HelloLondon]);
		Assert.Equal('0', achievements[(int)ACHIEVEMENT.Legend]);
	}

	[Fact]
	public void ZoneAchievementsCountGreenAndRedZonesApart()
	{
		Fresh.Start();
		PlayerProgressDM3D.SetCurrentLocation(0);
		for (int level = 0; level < 20; level++)
		{
			PlayerProgressDM3D.SetCurrentLevel(level);
			// Twenty one-star levels, each with the same last group of counts, earn Smile but not
			// Persistent.
			PlayerProgressDM3D.EndLevel(new LevelStatistic(STAR_COUNT.ONE, 1000, 2, new int[2], new int[3], new int[] { 0, 1, 0 }));
		}

		string achievements = PlayerPrefs.GetString("dm3d_hol_ach");
		Assert.Equal('1', achievements[(int)ACHIEVEMENT.Smile]);
		Assert.Equal('0', achievements[(int)ACHIEVEMENT.Persistent]);
	}
}
