/*
 * Reset clears the engine and the static instance and shifting state that the scripts keep between
 * stages; Load then registers the stages and opens one by index. Run holds the given keys through
 * every frame it steps. Ball and Body reach through SceneShifter.instance, so they need a loaded
 * rig.
 */
using UnityEngine;

// Runs the example's stages on the engine stand-in, as the example does.
static class Play
{
	public static void Reset()
	{
		Engine.Reset();
		SceneShifter.instance = null;
		SceneShifter.shifting = false;
		LevelName.instance = null;
	}

	public static void Load(int scene)
	{
		Reset();
		Stages.Register();
		Engine.LoadScene(scene);
	}

	public static void Run(int frames, params KeyCode[] keys)
	{
		Engine.Hold(keys);
		for (int frame = 0; frame < frames; frame++)
			Engine.Step();
	}

	public static PlayerMovement Ball => SceneShifter.instance.player;
	public static Rigidbody2D Body => Ball.GetComponent<Rigidbody2D>();
	public static int Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

	public static void Teleport(float x, float y)
	{
		Ball.transform.position = new Vector3(x, y, 0);
	}
}
