/*
 * Opens the first level, takes its first beam and checks the beam rules: where a bomb lands, where
 * one is refused, what a cut leaves, and how UnhideAll restores a bent beam's material.
 */
using UnityEngine;
using Xunit;

public class BeamRuleTests
{
	static BeamClass Post()
	{
		GameSceneTests.Open(0, 0);
		return BeamClass.allBeams[0];
	}

	[Fact]
	public void ABombTakesTheNearestSideAndStaysOffTheEnds()
	{
		BeamClass beam = Post();

		// Each point is given in the beam's local space. The result is the position along the beam
		// and the side nearest the offset: 1 for +x, 2 for +z, 3 for -x, 4 for -z. Positions -0.9
		// and 0.7 are clamped to -0.45 and 0.45.
		Assert.Equal(new Vector2(0.3f, 1f), beam.GetBombPositionAndRotation(beam.transform.TransformPoint(new Vector3(0.05f, 0.3f, 0.01f))));
		Assert.Equal(new Vector2(0.3f, 2f), beam.GetBombPositionAndRotation(beam.transform.TransformPoint(new Vector3(0.01f, 0.3f, 0.05f))));
		Assert.Equal(new Vector2(-0.45f, 3f), beam.GetBombPositionAndRotation(beam.transform.TransformPoint(new Vector3(-0.05f, -0.9f, 0.01f))));
		Assert.Equal(new Vector2(0.45f, 4f), beam.GetBombPositionAndRotation(beam.transform.TransformPoint(new Vector3(0.01f, 0.7f, -0.05f))));
	}

	[Fact]
	public void NoBombWhereAnotherBeamCrosses()
	{
		BeamClass beam = Post();
		BeamClass.CreateBeam(new BeamParameter("1 0.1 0 0 0.6 -0.09 0 0 90 0"), beam.transform.parent);

		Assert.False(beam.CanSetBombInPosition(new Vector3(0f, 0.6f, -0.05f)));
		Assert.True(beam.CanSetBombInPosition(new Vector3(0f, 0.3f, -0.05f)));
	}

	[Fact]
	public void ACutLeavesTwoPiecesApartByTheCut()
	{
		BeamClass beam = Post();
		BeamClass[] pieces = beam.Cut(0.1f);

		Assert.DoesNotContain(beam, BeamClass.allBeams);
		// The numbers fit a beam running from 0 to 1.2 with its middle at 0.6: a cut 0.1 above the
		// middle gives pieces 0.7 and 0.5 long, centred at 0.35 and 0.95.
		Assert.Equal(0.7f, pieces[0].endLength - pieces[0].startLength, 4);
		Assert.Equal(0.5f, pieces[1].endLength - pieces[1].startLength, 4);
		Assert.Equal(0.35f, pieces[0].transform.position.y, 4);
		Assert.Equal(0.95f, pieces[1].transform.position.y, 4);
		Assert.True(pieces[1].gameObject.activeInHierarchy);
	}

	[Fact]
	public void ABentBeamTakesItsMaterialBackWithTheOthers()
	{
		BeamClass bent = Post().Bend(0f, 1);
		bent.renderer.sharedMaterial = LevelGame.GetTransparentMaterial((int)bent.type);
		BeamClass.UnhideAll();

		Assert.Equal(LevelGame.GetMaterial((int)bent.type), bent.renderer.sharedMaterial);
	}
}
