/*
 * Reads level text into a LevelBase and writes it back, in three cases: a version 3 text with
 * every section, a version 2 text that is converted, and the same text under a culture with a
 * decimal comma. Level only exposes the parsed beam, zone and pile arrays for the asserts.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTextTests
{
	const string V3 = "[VERSION]\nv.3.0\n[BOMBS]\n1 2 3 1\n[HEIGHT]\n1.5\n[CAMERA]\n10 20 5 1\n"
		+ "[BEAMS]\n1 0.1 0 0 0.5 0 0 0 0 0 // beam_00\n2 0.12 1 0.5 1 0 0 0 90 1\n1.5 0.1 2 -0.5 0.75 0 0 0 0 0\n"
		+ "[ZONES_COUNT]\n1\n[ZONES]\n0 0 1 1 0.5 1 45 1\n2 0 0 1 0.5 1 0 0\n"
		+ "[PILES]\n0.2 1 0 1 0 90 0\n[DECOR]\n0 2 0 2 1 1 1 0 30 0\n-1 0 0 -1 1 1 1 0 0 0\n"
		+ "[ZONE_OBJ]\n1 0 0 1 1 1 1 45 0\n[POINTS]\n5000 7000\n";

	class Level : LevelBase
	{
		public BeamParameter[] beams { get { return beamParameters; } }
		public ZoneParameter[] zones { get { return zoneParameters; } }
		public PileParameter[] piles { get { return pileParameters; } }
	}

	static Level Read(string text)
	{
		Level level = new GameObject("level").AddComponent<Level>();
		level.FromString(text);
		return level;
	}

	[Fact]
	public void EverySectionIsReadAndWrittenBack()
	{
		Fresh.Start();
		Level level = Read(V3);
		string written = level.ToString();

		// Reading the written text again must give the same text. The writer also adds a name
		// comment to each decor and zone object line.
		Assert.Equal(written, Read(written).ToString());
		Assert.Equal(3, level.beams.Length);
		Assert.Equal(BEAM_TYPE.UNBREAKABLE, level.beams[2].type);
		Assert.True(level.beams[1].isStrut);
		Assert.Equal(1.5f, level.heightParameter);
		Assert.True(level.bombCountParameter.destroyAll);
		Assert.Equal(new[] { 5000, 7000 }, level.starPoints);
		Assert.Contains("[DECOR]\n0 2 0 2 1 1 1 0 30 0 // decor_00\n-1 0 0 -1 1 1 1 0 0 0 // decor_01\n", written);
		Assert.Contains("[ZONE_OBJ]\n1 0 0 1 1 1 1 45 0 // zone_object_00\n", written);
		Assert.Contains("[CAMERA]\n10 20 5 1\n", written);
	}

	[Fact]
	public void AVersion2TextIsConverted()
	{
		Fresh.Start();
		Level level = Read("v.2.0\nparameters\n0.8 1.2\ncamera\n1 2 3\nbeams\n1 0.1 3 0 0.5 0 0 0 0 1\nzones\n0 0 0 1 0.5 1 30 2\n1 0 0 1 0.5 1 0 1\npiles\n0.2 1 0 1 0 0 0\nhints\n1 2 3\n");

		// The first value of the version 2 parameters line becomes the height.
		Assert.Equal(0.8f, level.heightParameter);
		Assert.Equal(BEAM_TYPE.STEEL, level.beams.Single().type);
		Assert.True(level.beams[0].isStrut);
		Assert.Equal(new[] { (int)ZONE_TYPE.GREEN, (int)ZONE_TYPE.RED }, level.zones.Select(z => z.type));
		Assert.Equal(30f, level.zones[0].angle);
		Assert.Equal(0.2f, level.piles.Single().width);
		// The version 2 camera values are not kept; the written camera section holds 0 0 5 1.
		Assert.Contains("[CAMERA]\n0 0 5 1\n", level.ToString());
	}

	[Fact]
	public void ATextReadsAndWritesTheSameOnACommaDecimalDevice()
	{
		Fresh.Start();
		string expected = Read(V3).ToString();
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Level level = Read(V3);

			Assert.Equal(1.5f, level.heightParameter);
			Assert.Equal(0.12f, level.beams[1].width);
			Assert.Equal(expected, level.ToString());
		}
		finally
		{
			// Restores the culture even when an assert fails, since later tests run in the same
			// process one after another.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}
	}
}
