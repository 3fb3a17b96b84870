using UnityEngine;

public class AudioHelper
{
	/**
	 * <summary>Compensates for Time.timeScale to play the audio source at the right time.</summary>
	 * <param name="source">The associated AudioSource object</param>
	 * <param name="time">The time (after the last frame) to play the audio source in real life.</param>
	 */
	public static void playScheduled(AudioSource source, float time)
	{
		// Divides by timeScale to convert to DSP time. Time 1 at timeScale 0.5 schedules 2 s
		// ahead. A timeScale of 0 makes the delay infinite.
		source.PlayScheduled(AudioSettings.dspTime + time / Time.timeScale);
	}

	/** <param name="extreme">
	 * The cap on the audio panning; the result is clamped to between -extreme and extreme.
	 * </param>
	 * <param name="camera">The camera to check relative position</param>
	 * <param name="xPosition">The x-position of the object.</param>
	 */
	public static float getAudioPan(float xPosition, Camera camera, float extreme = 1f)
	{
		xPosition -= camera.transform.position.x;
		// Pan is the raw world-unit x offset. 0.4 right gives 0.4, and 3 right gives 1 with the
		// default extreme.
		return Mathf.Clamp(xPosition, -extreme, extreme);
	}

	public static float getAudioPan(float xPosition, float extreme = 1f)
	{
		return getAudioPan(xPosition, Camera.main, extreme);
	}
}
