/*
 * Each test loads a stage with Load, drives frames with Run while holding keys, then reads the rig
 * through Ball, Body and SceneShifter.instance. Expected numbers come from values that Stages
 * sets, such as maxSpeed 1000 or minLeanAngle 10. The tests share the engine's static state, so
 * each one starts from Load or Reset.
 */
using UnityEngine;
using Xunit;
using static Play;

// One short test for each thing the game does, through the example's stages and the engine stand-in.
public class GameTests
{
	[Fact]
	public void RollsBrakesAndSteersInTheAir()
	{
		Load(1);
		Run(30, KeyCode.RightArrow);
		// Rolling right spins clockwise, so the angular velocity is negative, within 70 of Rig's
		// maxSpeed of 1000.
		Assert.InRange(Body.angularVelocity, -1070, -930);
		Assert.True(Body.velocity.x > 7 && Ball.transform.position.x > 2);
		Run(20, KeyCode.RightArrow, KeyCode.LeftShift);
		// Shift caps the spin near maxSlowSpeed 300.
		Assert.InRange(Body.angularVelocity, -360, -240);
		Run(1, KeyCode.Space);
		Run(2);
		float drift = Body.velocity.x;
		// Two frames after Space the ball is airborne, so Left here is air steering and must cut
		// the x velocity by more than 1.
		Run(3, KeyCode.LeftArrow);
		Assert.True(Body.velocity.x < drift - 1);
	}

	[Fact]
	public void JumpsFromTheGround()
	{
		Load(1);
		Run(20, KeyCode.RightArrow);
		Run(1, KeyCode.Space);
		Assert.False(Ball.isGrounded());
		Assert.Equal("Bounce", Ball.ballAnimator.trigger);
		Assert.Same(Ball.jumpClip, Ball.sfxSource.oneShotClip);
		Assert.True(Ball.jumpParticles.isPlaying);
		Run(5);
		Assert.True(Ball.transform.position.y > 0.5f);
	}

	[Fact]
	public void SticksToTheWallItRollsInto()
	{
		Load(1);
		Run(60, KeyCode.LeftArrow);
		Assert.True(Ball.gravity.x < -100 && Mathf.Abs(Ball.gravity.y) < 1);
		Assert.True(Ball.transform.position.y > 1);
		Run(30);
		Assert.Equal(-90, SceneShifter.instance.gravityRotate.angle, 1);
	}

	[Fact]
	public void RidesMovingGroundAndKeepsItsMomentum()
	{
		Load(0);
		Run(60);
		Assert.Equal("Mover", Ball.transform.parent.name);
		Assert.NotEqual(0, Ball.transform.position.x);
		Vector2 groundVelocity = Engine.Find<Ground>().velocity;
		Run(1, KeyCode.Space);
		Assert.Null(Ball.transform.parent);
		// Leaving by a jump unparents the ball and hands it the ground's x velocity, to two
		// decimal places.
		Assert.Equal(groundVelocity.x, Body.velocity.x, 2);
	}

	[Fact]
	public void TheLookFollowsTheBall()
	{
		Load(1);
		Run(30, KeyCode.LeftArrow);
		Transform sprite = Ball.playerAnimation.transform;
		// A negative x scale faces the sprite left, and Lean has passed minLeanAngle 10.
		Assert.True(sprite.localScale.x < 0 && sprite.parent.localEulerAngles.z > 10);
		Assert.Equal(Ball.transform.position.x, SceneShifter.instance.gravityRotate.transform.parent.position.x, 3);
		Assert.True(Ball.dustParticles.emission.rateOverTimeMultiplier > 0);
		PlayerTrail trail = Engine.Find<PlayerTrail>();
		Assert.Null(trail.transform.parent);
		Run(1, KeyCode.Space);
		Run(1);
		Assert.Equal(360, Mathf.Abs(SceneShifter.instance.gravityRotate.goalAngle));
		Run(10);
		Assert.Same(Ball.transform, trail.transform.parent);
	}

	[Fact]
	public void TimerKeepsTheBestPerStage()
	{
		Load(1);
		Run(30);
		PlayerTimer timer = SceneShifter.instance.timer;
		// The text is minutes, seconds and hundredths, so this reads half a second.
		Assert.Equal("00:00:50", timer.scoreText.text);
		Run(30);
		Run(90, KeyCode.RightArrow);
		Assert.Equal(timer.scoreText.text, timer.highScoreText.text);
		// A clear stores the time under Score1, and with no earlier record the banner stays
		// hidden.
		Assert.NotNull(PlayerPrefs.GetString("Score1", null));
		Assert.False(timer.newHighScoreObject.activeSelf);
		Run(1, KeyCode.Space);
		Run(60);
		Run(1, KeyCode.T);
		Assert.Null(PlayerPrefs.GetString("Score1", null));
	}

	[Fact]
	public void GoalEndsTheStageAndSpaceGoesOn()
	{
		Load(1);
		Run(90, KeyCode.RightArrow);
		SceneShifter rig = SceneShifter.instance;
		Assert.True(rig.completeText.activeSelf);
		Assert.False(Ball.enabled || rig.cameraZoom.enabled || Ball.playerAnimation.enabled);
		Run(60);
		// The goal slows the ball to its minSpeed of 1.
		Assert.Equal(1, Body.velocity.magnitude, 3);
		Run(1, KeyCode.Space);
		Run(60);
		Assert.Equal(2, Scene);
		Assert.False(rig.completeText.activeSelf);
		Assert.True(Ball.enabled && rig.cameraZoom.enabled);
		Assert.Equal(0, Ball.transform.position.x);
	}

	[Fact]
	public void LastStageZoomsOutAndQuits()
	{
		Load(2);
		Run(50, KeyCode.RightArrow);
		Assert.False(Ball.enabled);
		float entered = Time.time, size = Camera.main.orthographicSize;
		Run(60);
		Assert.True(Camera.main.orthographicSize > size + 1);
		while (!Engine.quit && Time.time < entered + 5)
			Run(1);
		// The end trigger at x 6 zooms the camera out, and the game quits about 3.5 seconds after
		// the ball enters.
		Assert.InRange(Time.time - entered, 3.4f, 3.6f);
	}

	[Fact]
	public void RestartReloadsTheStageWithOneRig()
	{
		Load(1);
		Run(30, KeyCode.RightArrow);
		string before = SceneShifter.instance.timer.scoreText.text;
		Run(1, KeyCode.R);
		Run(20);
		Assert.True(Camera.main.GetComponent<ParticleFade>().particles.main.startSize.constant > 0.5f);
		Run(20);
		Assert.Equal(1, Scene);
		Assert.Equal(0, Ball.transform.position.x);
		// Fixed-width mm:ss:cc text sorts like the time it shows, so a smaller string means the
		// timer restarted.
		Assert.True(string.Compare(SceneShifter.instance.timer.scoreText.text, before) < 0);
		Assert.Null(Engine.Find<SceneShifter>(copy => copy != SceneShifter.instance));
	}

	[Fact]
	public void StageTitleShowsThenFades()
	{
		Load(1);
		Run(1);
		LevelName title = LevelName.instance;
		Assert.Equal("Stage 1", title.numberText.text);
		Assert.Equal("First Roll", title.nameText.text);
		Assert.Equal(1, title.nameText.color.a);
		Run(130);
		Assert.Equal(0, title.numberText.color.a);
	}

	[Fact]
	public void CameraWidensWithSpeedAndTextsFollow()
	{
		Load(1);
		Screen.currentResolution = new Resolution { width = 2560, height = 1080 };
		Run(40, KeyCode.RightArrow);
		TextScaler texts = Engine.Find<TextScaler>();
		Assert.True(Camera.main.orthographicSize > 6.5f);
		Assert.Equal(Camera.main.orthographicSize / 6, texts.transform.localScale.x, 4);
		// With the 2560 by 1080 screen, x -7 is stretched by that aspect over 16:9: -7 × 2.370 /
		// 1.778 ≈ -9.33.
		Assert.Equal(-7 * (2560f / 1080) / (16f / 9), texts.scoreTransform.localPosition.x, 4);
	}

	[Fact]
	public void MovingPiecesTurnOrbitAndSpin()
	{
		Load(1);
		Run(100);
		Assert.Equal(90, Engine.Find<CubeShift>().transform.eulerAngles.z);
		Transform spinner = Engine.Find<Spin>().transform;
		Assert.Equal(Time.time * 90, spinner.eulerAngles.z, 1);
		Load(0);
		Transform mover = Engine.Find<Rotate>().transform;
		Run(60);
		Assert.Equal(0.5f, mover.localPosition.magnitude, 4);
		// The mover keeps its 0.5 radius and reaches 20 degrees, turning at the angularVelocity of
		// 20 that Title sets.
		Assert.Equal(20, MathHelper.getAngle(mover.localPosition), 0);
	}

	[Fact]
	public void GroundSizingFollowsTheRectOnlyOutsidePlay()
	{
		Reset();
		GameObject ground = new GameObject("Ground");
		RectTransform rect = ground.AddComponent<RectTransform>();
		rect.sizeDelta = new Vector2(6, 4);
		BoxCollider2D box = ground.AddComponent<BoxCollider2D>();
		GroundScaling scaling = ground.AddComponent<GroundScaling>();
		Application.isPlaying = false;
		Run(1);
		Assert.Equal(-2, box.offset.y);
		// Outside play GroundScaling copies the rect onto the box: width 6, and an offset of y -2,
		// half of the height 4, downward.
		Assert.Equal(6, box.size.x);
		Application.isPlaying = true;
		scaling = ground.AddComponent<GroundScaling>();
		Run(1);
		// In play a newly added GroundScaling turns itself off.
		Assert.False(scaling.enabled);
	}
}
