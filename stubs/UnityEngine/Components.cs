// Stand-in for the Unity engine: the camera, text, trail, animator, audio and particle components,
// holding only the state that the game's scripts set and read. Nothing is drawn or heard.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main => Engine.Find<Camera>(camera => camera.tag == "MainCamera");
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TrailRenderer : Component
	{
		public float time;
	}

	public class Animator : Behaviour
	{
		/// <summary>The last trigger set.</summary>
		public string trigger;

		public void SetTrigger(string name)
		{
			trigger = name;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1, panStereo;
		public bool isPlaying;
		/// <summary>The last clip given to PlayOneShot, and the dspTime given to PlayScheduled.</summary>
		public AudioClip oneShotClip;
		public double scheduledTime;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			oneShotClip = clip;
		}

		public void PlayScheduled(double time)
		{
			scheduledTime = time;
			Play();
		}
	}

	public static class AudioSettings
	{
		/// <summary>Real seconds since the start, whatever the time scale.</summary>
		public static double dspTime;
	}

	public enum ParticleSystemSimulationSpace
	{
		Local, World
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		float startSize, rate;
		ParticleSystemSimulationSpace space;

		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);

		public void Play()
		{
			isPlaying = true;
		}

		public struct MinMaxCurve
		{
			public float constant;

			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
		}

		/// <summary>Holds the system, so a write through a copy reaches it, as in Unity.</summary>
		public struct MainModule
		{
			readonly ParticleSystem system;

			internal MainModule(ParticleSystem system)
			{
				this.system = system;
			}

			public MinMaxCurve startSize
			{
				get => system.startSize;
				set => system.startSize = value.constant;
			}

			public ParticleSystemSimulationSpace simulationSpace
			{
				get => system.space;
				set => system.space = value;
			}
		}

		/// <summary>rateOverTime and rateOverTimeMultiplier are one value here.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system)
			{
				this.system = system;
			}

			public MinMaxCurve rateOverTime
			{
				get => system.rate;
				set => system.rate = value.constant;
			}

			public float rateOverTimeMultiplier
			{
				get => system.rate;
				set => system.rate = value;
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
	}
}
