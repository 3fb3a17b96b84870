/*
 * Register binds three stage names to builders in order, and the tests load them as 0, 1 and 2,
 * with 1 showing "First Roll". Every builder calls Rig first and then lays out its own pieces. Rig
 * wires the player through shared handles: one Rigidbody2D and one PlayerMovement that several
 * scripts read, and a SceneShifter on the root that holds the rest. Make, Solid, Box, Particles
 * and Text are the small builders everything else goes through.
 */
using UnityEngine;

/// <summary>
/// The example's stages, built in code as Unity's scene files would build them: objects made,
/// components added and their public fields set before Awake. Every stage builds the player rig
/// first; the first rig persists (SceneShifter.Awake) and later copies destroy themselves.
/// </summary>
public static class Stages
{
	public static void Register()
	{
		Engine.AddScene("Title", () => { Rig(); Title(); });
		Engine.AddScene("First Roll", () => { Rig(); FirstRoll(); });
		Engine.AddScene("Lost Shore", () => { Rig(); LostShore(); });
	}

	static void Title()
	{
		// The floor rides a small circle around the pivot; its top starts at y = -0.5.
		GameObject mover = Make("Mover", Make("Pivot", null, -0.5f, 0).transform, 0.5f, 0);
		// Mover sits 0.5 from Pivot, the radius Rotate keeps while turning it about Pivot; the
		// tests find it at 20 degrees after 60 frames.
		mover.AddComponent<Rotate>().angularVelocity = 20;
		Solid("Floor", mover.transform, 0, -1, 16, 1).tag = "Moving";
	}

	static void FirstRoll()
	{
		// Centre 12 and width 36 span x -6 to 30; with height 1 at y -1 its top is y -0.5, where a
		// 0.5-radius ball at the origin rests.
		Solid("Floor", null, 12, -1, 36, 1);
		Solid("Wall", null, -6.5f, 3, 1, 8);
		GameObject zone = Make("Ground Zone", null, 12, -0.5f);
		zone.AddComponent<Ground>();
		// The trigger spans x -8 to 32 and y -1.5 to 0.5, past the floor's end at 30, so a ball at
		// x 31 still counts as grounded.
		Box(zone, 40, 2).isTrigger = true;

		CubeShift cube = Make("Cube", null, 0, 12).AddComponent<CubeShift>();
		cube.time = 1;
		cube.rotateSpeed = 180;
		Make("Spinner", null, -3, 12).AddComponent<Spin>().spinSpeed = 90;

		GameObject goalObject = Make("Goal", null, 9, 0.5f);
		// Spanning x 8.5 to 9.5 and y -0.5 to 1.5, the trigger lies across the floor's top, so a
		// ball rolling right runs into it.
		Box(goalObject, 1, 2).isTrigger = true;
		Goal goal = goalObject.AddComponent<Goal>();
		goal.initialSpeedMult = 0.5f;
		goal.minSpeed = 1;
		goal.speedAcc = 10;
		goal.angularSpeedAcc = 500;
		goal.p1 = Particles(Make("Goal Glow", goalObject.transform), 10);
		goal.p2 = Particles(Make("Goal Sparks", goalObject.transform), 10);
	}

	static void LostShore()
	{
		Solid("Floor", null, 12, -1, 36, 1);
		GameObject endObject = Make("End", null, 6, 0.5f);
		Box(endObject, 1, 2).isTrigger = true;
		EndGame end = endObject.AddComponent<EndGame>();
		end.zoomStartTime = 0.5f;
		end.text1Time = 1.5f;
		end.text2Time = 3;
		end.disable = Make("Exit Sign", null, 8, 2);
		end.text1 = Text(Make("Thanks", null, 6, 4), "Thank you for playing").gameObject;
		end.text2 = Text(Make("Credits", null, 6, 3), "The end").gameObject;
		end.text1.SetActive(false);
		end.text2.SetActive(false);
	}

	static void Rig()
	{
		GameObject root = Make("Player");
		GameObject ball = Make("Player Ball", root.transform);
		// The one body that every speed-driven part reads: trail, animation, skid particles, sound
		// and camera zoom.
		Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
		body.angularDrag = 1;
		ball.AddComponent<CircleCollider2D>().radius = 0.5f;
		ParticleSystem dust = Particles(Make("Dust", root.transform), 20);
		ParticleSystem jump = Particles(Make("Jump", Make("Jump Holder", root.transform).transform), 0);

		GameObject trailObject = Make("Trail", ball.transform);
		PlayerTrail trail = trailObject.AddComponent<PlayerTrail>();
		trail.trailActivationTime = 0.1f;
		trail.trail = trailObject.AddComponent<TrailRenderer>();
		trail.trail.time = 0.5f;
		trail.particles = Particles(trailObject, 10);
		trail.playerBody = body;

		// A sibling of the ball, not its child, so the rolling body's rotation never reaches the
		// camera and sprite below; PlayerStayUpright is given the ball transform, and the tests
		// find Upright at the ball's x.
		GameObject upright = Make("Upright", root.transform);
		upright.AddComponent<PlayerStayUpright>().ballTransform = ball.transform;
		GameObject turn = Make("Gravity Turn", upright.transform);
		PlayerGravityRotate gravityRotate = turn.AddComponent<PlayerGravityRotate>();
		gravityRotate.rotateSpeed = 720;
		gravityRotate.flipSpeedMult = 2;
		GameObject sprite = Make("Sprite", Make("Lean", turn.transform).transform);
		PlayerAnimation animation = sprite.AddComponent<PlayerAnimation>();
		animation.minLeanAngle = 10;
		animation.maxLeanAngle = 25;
		animation.minLeanVelocity = 300;
		animation.maxLeanVelocity = 1000;
		animation.leanSpeed = 90;
		animation.playerBody = body;
		animation.playerSpriteAnimator = sprite.AddComponent<Animator>();

		PlayerMovement movement = ball.AddComponent<PlayerMovement>();
		// These are the angular speeds the tests see: about -1000 holding Right and about -300
		// with Shift added, negative because a roll to the right is clockwise.
		movement.moveTorque = 3000;
		movement.maxSpeed = 1000;
		movement.maxSlowSpeed = 300;
		movement.reverseMult = 2;
		movement.dampenTorque = 50;
		movement.airMoveForce = 30;
		movement.airMoveReverseMult = 2;
		movement.maxAirMoveSpeed = 8;
		movement.groundVelocityJumpMult = 1;
		movement.minJumpForce = 1000;
		movement.maxJumpForce = 1200;
		movement.maxJumpSpeed = 15;
		movement.minJumpParticleSpeed = 1;
		movement.jumpParticles = jump;
		movement.trailParticles = trail.particles;
		movement.ballAnimator = ball.AddComponent<Animator>();
		movement.playerAnimation = animation;
		movement.dustParticles = dust;
		movement.sfxSource = ball.AddComponent<AudioSource>();
		movement.jumpClip = new AudioClip { name = "jump" };
		// Trail, gravity turn and animation were built before the movement existed, so their
		// references are filled in now, all pointing at the same instance.
		trail.playerMovement = gravityRotate.playerMovement = animation.playerMovement = movement;

		PlayerParticleGenerator skid = ball.AddComponent<PlayerParticleGenerator>();
		skid.skidActivationSpeed = 500;
		skid.playerBody = body;
		skid.skidParticles = dust;
		skid.playerMovement = movement;

		SoundPlayer sound = ball.AddComponent<SoundPlayer>();
		sound.rollSource = ball.AddComponent<AudioSource>();
		sound.rollClip = new AudioClip { name = "roll" };
		sound.playerMovement = movement;
		sound.playerBody = body;
		sound.distancePerSound = 1;
		sound.pitchRange = new Vector2(0.8f, 1.2f);
		// angVelocity 0 to 1000 maps onto pitch 0.8 to 1.2, so at 500 the roll plays at pitch 1.0,
		// as the sound test works out.
		sound.angVelocityRange = new Vector2(0, 1000);

		GameObject cameraObject = Make("Main Camera", upright.transform);
		cameraObject.tag = "MainCamera";
		Camera camera = cameraObject.AddComponent<Camera>();
		// Starts at minCamSize; the zoom widens it toward 10 as the body's speed runs from 2
		// toward 15, and TextScaler scales the texts by size over 6.
		camera.orthographicSize = 6;
		CameraZoom zoom = cameraObject.AddComponent<CameraZoom>();
		zoom.zoomAcc = 0.05f;
		zoom.minCamSize = 6;
		zoom.maxCamSize = 10;
		zoom.minVelocity = 2;
		zoom.maxVelocity = 15;
		zoom.playerBody = body;
		MusicControl music = cameraObject.AddComponent<MusicControl>();
		music.musicSource = cameraObject.AddComponent<AudioSource>();
		music.musicSource.Play();
		ParticleFade fade = cameraObject.AddComponent<ParticleFade>();
		fade.particles = Particles(cameraObject, 0);
		fade.sizeIncreaseSpeed = 2;
		fade.rateIncreaseSpeed = 100;

		GameObject texts = Make("Texts", cameraObject.transform);
		TextScaler scaler = texts.AddComponent<TextScaler>();
		scaler.camera = camera;
		PlayerTimer timer = ball.AddComponent<PlayerTimer>();
		timer.scoreText = Text(Make("Score", texts.transform, -7, 5), "");
		timer.highScoreText = Text(Make("Best", texts.transform, -7, 4), "");
		timer.resultsObject = Text(Make("Results", texts.transform, 0, 2), "Stage clear! Space for the next").gameObject;
		timer.newHighScoreObject = Text(Make("New Record", timer.resultsObject.transform, 0, -1), "New record!").gameObject;
		timer.resultsObject.SetActive(false);
		timer.newHighScoreObject.SetActive(false);
		// TextScaler moves the score text for wide screens: at 2560 by 1080, x -7 becomes -7 ×
		// (2560/1080) / (16/9) ≈ -9.33.
		scaler.scoreTransform = timer.scoreText.transform;
		LevelName levelName = texts.AddComponent<LevelName>();
		levelName.fadeStartTime = 1;
		levelName.fadeSpeed = 1;
		levelName.numberText = Text(Make("Stage Number", texts.transform, 0, 4), "");
		levelName.nameText = Text(Make("Stage Name", texts.transform, 0, 3), "");

		SceneShifter shifter = root.AddComponent<SceneShifter>();
		shifter.player = movement;
		shifter.cameraZoom = zoom;
		shifter.gravityRotate = gravityRotate;
		shifter.completeText = timer.resultsObject;
		shifter.timer = timer;
		shifter.blocker = Make("Blocker", cameraObject.transform);
		shifter.blocker.SetActive(false);
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject made = new GameObject(name);
		// The parent is set while the object still sits at the origin, and only then the local
		// position, so x and y are read relative to the parent; the reverse order would keep the
		// world point and shift the local one.
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, 0);
		return made;
	}

	// Ground that the ball sticks to.
	static GameObject Solid(string name, Transform parent, float x, float y, float width, float height)
	{
		GameObject solid = Make(name, parent, x, y);
		solid.AddComponent<Ground>().gravityMult = 2;
		Box(solid, width, height);
		return solid;
	}

	static BoxCollider2D Box(GameObject owner, float width, float height)
	{
		BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	static ParticleSystem Particles(GameObject owner, float rate)
	{
		ParticleSystem particles = owner.AddComponent<ParticleSystem>();
		// The emission module is a struct, but as in Unity it writes through to the system, so
		// setting rateOverTime on this local copy takes effect; setting it on particles.emission
		// directly would not compile.
		ParticleSystem.EmissionModule emission = particles.emission;
		emission.rateOverTime = rate;
		return particles;
	}

	static TextMesh Text(GameObject owner, string text)
	{
		TextMesh mesh = owner.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}
}
