/*
 * Checks that the roll sound takes its pitch from the body's spin and its pan from the ball's x
 * against the camera's, that M toggles the music, and that AudioHelper.playScheduled stretches a
 * delay by the time scale.
 */
using UnityEngine;
using Xunit;
using static Play;

public class SoundTests
{
	[Fact]
	public void RollPitchFollowsTheSpinAndPanTheBallsX()
	{
		Load(1);
		Run(5);
		SoundPlayer sound = Engine.Find<SoundPlayer>();
		Body.angularVelocity = 500;
		sound.Invoke("makeRollSound", 0);
		Run(1);
		// A spin of 500 out of 1000 gives Lerp(0.8, 1.2, 0.5) = 1.0.
		float pitch = Mathf.Lerp(0.8f, 1.2f, Body.angularVelocity / 1000);
		Assert.Equal(pitch, sound.rollSource.pitch, 4);
		Assert.Same(sound.rollClip, sound.rollSource.oneShotClip);
		Body.angularVelocity = 0;
		Camera.main.transform.localPosition = new Vector3(0.4f, 0, 0);
		Run(3);
		Assert.Equal(pitch, sound.rollSource.pitch, 4);
		Assert.Equal(Ball.transform.position.x - Camera.main.transform.position.x, sound.rollSource.panStereo, 4);
		Camera.main.transform.localPosition = new Vector3(-3, 0, 0);
		Run(1);
		// The ball sits about 3 right of the camera, so the pan is capped at 1.
		Assert.Equal(1, sound.rollSource.panStereo);
	}

	[Fact]
	public void MusicTogglesWithM()
	{
		Load(1);
		AudioSource music = Camera.main.GetComponent<MusicControl>().musicSource;
		Run(1, KeyCode.M);
		Assert.False(music.isPlaying);
		Run(1);
		Run(1, KeyCode.M);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void ScheduledSoundAllowsForTheTimeScale()
	{
		Load(1);
		Run(3);
		AudioSource source = Camera.main.GetComponent<AudioSource>();
		Time.timeScale = 0.5f;
		AudioHelper.playScheduled(source, 1);
		// At time scale 0.5, a delay of 1 becomes 2 seconds of DSP time.
		Assert.Equal(AudioSettings.dspTime + 2, source.scheduledTime, 6);
		Assert.True(source.isPlaying);
	}
}
