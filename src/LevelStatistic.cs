/*
 * Holds one level's result (a star rating, points, a height value and three fixed-size count
 * arrays) and converts it to and from a single space-separated line. ToString writes the 11 fields
 * in the same order that the string constructor reads them back. Update merges another result into
 * this one, field by field.
 */
using System;

public class LevelStatistic
{
	public STAR_COUNT	starCount;
	public int			points;
	public float		heightValue;

	public int[]		beamCount	= new int[2];
	public int[]		bombCount	= new int[3];
	public int[]		zoneCount	= new int[3];

	public LevelStatistic()
	{
		new LevelStatistic(STAR_COUNT.LOCKED, 0, 0f, new int[2], new int[3], new int[3]);
	}

	public LevelStatistic(STAR_COUNT starCount, int points, float heightValue, int[] beamCount, int[] bombCount, int[] zoneCount)
	{
		this.starCount = starCount;
		this.points = points;
		this.heightValue = heightValue;
		this.beamCount = beamCount;
		this.bombCount = bombCount;
		this.zoneCount = zoneCount;
	}
	
	public LevelStatistic(string data)
	{
		string[] items = data.Split(new char[]
		{
			' '
		});
		// Any other field count leaves the field initializers in place: numeric fields and the
		// star enum at 0, and arrays of zeros. For example, '3 150 2.5 1 0 2 0 1 0 0 4' gives
		// points 150, beamCount {1,0}, bombCount {2,0,1} and zoneCount {0,0,4}.
		if (items.Length == 11)
		{
			this.starCount = (STAR_COUNT)int.Parse(items[0]);
			this.points = int.Parse(items[1]);
			this.heightValue = float.Parse(items[2]);
			this.beamCount = new int[]
			{
				int.Parse(items[3]),
				int.Parse(items[4])
			};
			this.bombCount = new int[]
			{
				int.Parse(items[5]),
				int.Parse(items[6]),
				int.Parse(items[7])
			};
			this.zoneCount = new int[]
			{
				int.Parse(items[8]),
				int.Parse(items[9]),
				int.Parse(items[10])
			};
		}
	}
	
	/// <summary>
	/// Star count and points can only rise, height can only fall, and each count slot can only
	/// rise. Returns true only when points increased. Both objects' arrays need at least 2, 3 and 3
	/// elements.
	/// </summary>
	public bool Update(LevelStatistic levelStatistic)
	{
		bool result = false;
		if (levelStatistic.starCount > this.starCount)
		{
			this.starCount = levelStatistic.starCount;
		}
		// A result at or below LOCKED contributes nothing beyond the star comparison above.
		if (levelStatistic.starCount > STAR_COUNT.LOCKED)
		{
			if (levelStatistic.points > this.points)
			{
				this.points = levelStatistic.points;
				result = true;
			}
			if (levelStatistic.heightValue < this.heightValue)
			{
				this.heightValue = levelStatistic.heightValue;
			}
			// Counts are merged only from results below COMPLETE, so a COMPLETE or higher result
			// leaves them unchanged.
			if (levelStatistic.starCount < STAR_COUNT.COMPLETE)
			{
				for (int i = 0; i < 2; i++)
				{
					if (levelStatistic.beamCount[i] > this.beamCount[i])
					{
						this.beamCount[i] = levelStatistic.beamCount[i];
					}
				}
				for (int j = 0; j < 3; j++)
				{
					if (levelStatistic.bombCount[j] > this.bombCount[j])
					{
						this.bombCount[j] = levelStatistic.bombCount[j];
					}
				}
				for (int k = 0; k < 3; k++)
				{
					if (levelStatistic.zoneCount[k] > this.zoneCount[k])
					{
						this.zoneCount[k] = levelStatistic.zoneCount[k];
					}
				}
			}
		}
		return result;
	}
	
	public override string ToString()
	{
		string text = string.Empty;
		// The "d" format writes the enum's underlying integer, which the string constructor casts
		// back.
		text = text + ((int)this.starCount).ToString("d") + " ";
		text = text + this.points.ToString() + " ";
		text += this.heightValue.ToString();
		for (int i = 0; i < 2; i++)
		{
			text = text + " " + this.beamCount[i].ToString();
		}
		for (int j = 0; j < 3; j++)
		{
			text = text + " " + this.bombCount[j].ToString();
		}
		for (int k = 0; k < 3; k++)
		{
			text = text + " " + this.zoneCount[k].ToString();
		}
		return text;
	}
}
