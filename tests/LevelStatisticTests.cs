/*
 * Checks the text form of a level statistic and how Update merges a new result into the best one.
 * The text holds the star count, the points, one more number, then groups of two, three and three
 * counts.
 */
using Xunit;

public class LevelStatisticTests
{
	[Fact]
	public void SavedTextIsReadBackAndAnyOtherTextIsALockedLevel()
	{
		LevelStatistic statistic = new LevelStatistic(STAR_COUNT.THREE, 4200, 1.5f, new[] { 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 7, 8 });

		Assert.Equal("4 4200 1.5 1 2 3 4 5 6 7 8", statistic.ToString());
		Assert.Equal(statistic.ToString(), new LevelStatistic(statistic.ToString()).ToString());
		// Text with too few fields reads as a locked level.
		Assert.Equal(STAR_COUNT.LOCKED, new LevelStatistic("4 4200").starCount);
	}

	[Fact]
	public void UpdateKeepsTheBestAndTellsANewHighScore()
	{
		LevelStatistic best = new LevelStatistic(STAR_COUNT.TWO, 3000, 2f, new[] { 1, 0 }, new[] { 1, 0, 0 }, new[] { 0, 1, 0 });

		Assert.False(best.Update(new LevelStatistic(STAR_COUNT.ONE, 2000, 1f, new[] { 0, 3 }, new[] { 0, 0, 2 }, new[] { 1, 0, 0 })));
		// The merge keeps the higher points, the lower third field and, count by count, the larger
		// value: {1,0} and {0,3} give {1,3}. Update returns false because 2000 is not above 3000.
		Assert.Equal("3 3000 1 1 3 1 0 2 1 1 0", best.ToString());
		Assert.True(best.Update(new LevelStatistic(STAR_COUNT.THREE, 3500, 1.5f, new int[2], new int[3], new int[3])));
		Assert.Equal(STAR_COUNT.THREE, best.starCount);
		// A locked result changes nothing, even with 9000 points.
		Assert.False(best.Update(new LevelStatistic(STAR_COUNT.LOCKED, 9000, 0f, new[] { 9, 9 }, new int[3], new int[3])));
		Assert.Equal("4 3500 1 1 3 1 0 2 1 1 0", best.ToString());
	}
}
