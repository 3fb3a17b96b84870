/*
 * Tests the pure helpers directly and the stage rules through Load and Run: skipping, falling,
 * jumping and records. The assembly attribute turns off parallel test runs, since every test
 * shares the engine's static state and SceneShifter's statics.
 */
using UnityEngine;
using Xunit;
using static Play;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
	[Fact]
	public void AnglesWrapAndTurnTheShortWay()
	{
		// A plain C# remainder would give -90; trueMod keeps the result in 0 to 360.
		Assert.Equal(270, MathHelper.trueMod(-90, 360), 3);
		// From 350 to 10 is +20 the short way, not -340.
		Assert.Equal(20, MathHelper.getAngleDifference(350, 10), 3);
		Assert.Equal(-20, MathHelper.getAngleDifference(10, 350), 3);
	}

	[Fact]
	public void TimeTextFoldsHoursIntoMinutes()
	{
		// 75340 milliseconds is 1 minute, 15 seconds and 34 hundredths; 3723000 is 62 minutes and
		// 3 seconds, with no hours field.
		Assert.Equal("01:15:34", PlayerTimer.formatTime(75340));
		Assert.Equal("00:05:00", PlayerTimer.formatTime(5000));
		Assert.Equal("62:03:00", PlayerTimer.formatTime(3723000));
	}

	[Fact]
	public void SkipAndBackKeepToTheirLimits()
	{
		Load(1);
		Run(1, KeyCode.N);
		Run(40);
		Assert.Equal(2, Scene);
		// N on the last stage, index 2, starts no shift, and P on Title does the same further
		// down.
		Run(1, KeyCode.N);
		Assert.False(SceneShifter.shifting);
		Run(1, KeyCode.P);
		Run(40);
		Assert.Equal(1, Scene);
		Load(0);
		Run(5);
		Run(1, KeyCode.P);
		Assert.False(SceneShifter.shifting);
	}

	[Fact]
	public void FallingBelowTheStageReloadsIt()
	{
		Load(1);
		Run(5);
		Teleport(0, -80);
		Run(40);
		Assert.Equal(1, Scene);
		// A ball dropped to y -80 reloads the stage and starts again at y 0.
		Assert.Equal(0, Ball.transform.position.y, 1);
	}

	[Fact]
	public void NoJumpInTheAir()
	{
		Load(1);
		Run(10);
		Run(1, KeyCode.Space);
		Run(3);
		Ball.sfxSource.oneShotClip = null;
		float rising = Body.velocity.y;
		Run(1, KeyCode.Space);
		Assert.Null(Ball.sfxSource.oneShotClip);
		// A second Space in the air plays no sound, and the rise keeps slowing.
		Assert.True(Body.velocity.y < rising);
	}

	[Fact]
	public void LeavingASurfaceReleasesUnlessAGroundZoneOverlaps()
	{
		Load(1);
		Run(10);
		Teleport(0, 6);
		Run(6);
		Assert.False(Ball.isGrounded());
		Assert.Equal(-147.15f, Ball.gravity.y, 2);
		Load(1);
		Run(10);
		// x 31 is past the floor's end at 30 but inside the ground zone, which reaches 32.
		Teleport(31, 0);
		Run(10);
		Assert.True(Ball.isGrounded());
	}

	[Fact]
	public void GoalCountsOnce()
	{
		Load(1);
		Run(90, KeyCode.RightArrow);
		Assert.Equal(0.5f, Body.angularDrag);
		Teleport(0, 0);
		Run(5);
		Teleport(9, 0.5f);
		Run(5);
		// Re-entering the goal leaves angularDrag at 0.5, so the goal fired only once.
		Assert.Equal(0.5f, Body.angularDrag);
	}

	[Fact]
	public void NewRecordShowsOnlyWhenBeaten()
	{
		Load(1);
		GameObject banner = SceneShifter.instance.timer.newHighScoreObject;
		Run(20);
		Run(90, KeyCode.RightArrow);
		Run(1, KeyCode.Space);
		Run(60);
		Run(1, KeyCode.P);
		Run(40);
		Run(90, KeyCode.RightArrow);
		Assert.True(banner.activeSelf);
		Run(1, KeyCode.Space);
		Run(60);
		Run(1, KeyCode.P);
		Run(60);
		Run(90, KeyCode.RightArrow);
		Assert.False(banner.activeSelf);
	}

	[Fact]
	public void RestartAtTheEndOnlyBeforeTheZoom()
	{
		Load(2);
		Run(50, KeyCode.RightArrow);
		Run(1, KeyCode.R);
		Run(40);
		Assert.True(Ball.enabled);
		Assert.Equal(0, Ball.transform.position.x);
		Run(50, KeyCode.RightArrow);
		Run(40);
		Run(1, KeyCode.R);
		Assert.False(SceneShifter.shifting);
	}

	[Fact]
	public void TitleIsBlankOnTitleAndKeepsFadingOnReload()
	{
		Load(0);
		Run(1);
		Assert.Equal("", LevelName.instance.numberText.text);
		Load(1);
		Run(1);
		Run(1, KeyCode.R);
		Run(40);
		Assert.Equal("Stage 1", LevelName.instance.numberText.text);
		Assert.InRange(LevelName.instance.numberText.color.a, 0.5f, 0.95f);
	}
}
