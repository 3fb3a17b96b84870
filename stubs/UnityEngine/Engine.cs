// Stand-in for the Unity engine: the host side that Unity's player loop and scene files do. This is
// the stand-in's own API, not Unity's: scenes are registered as code that builds them, keys are held
// by the caller, and Step() runs one frame of 1/60 s.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Turns true when Application.Quit() is called.</summary>
		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly Scene kept = new Scene { name = "DontDestroyOnLoad", buildIndex = -1 };
		internal static Scene active;
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static HashSet<KeyCode> holding = new HashSet<KeyCode>();
		static AsyncOperation pending;
		static double time, fixedTime;

		class Invocation
		{
			public MonoBehaviour behaviour;
			public string method;
			public double at;
			public float repeat;
		}

		/// <summary>Registers a scene; its build index is its order.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add((name, build));
		}

		/// <summary>Destroys the active scene's objects, then builds the scene, wakes it and raises sceneLoaded.</summary>
		public static void LoadScene(int index)
		{
			foreach (GameObject gameObject in objects.Where(o => o.scene.buildIndex == active.buildIndex).ToList())
				Destroy(gameObject);
			Purge();
			active = new Scene { name = scenes[index].name, buildIndex = index };
			scenes[index].build();
			Wake();
			SceneManager.Loaded(active);
		}

		/// <summary>The keys held from the next frame on.</summary>
		public static void Hold(params KeyCode[] keys)
		{
			holding = new HashSet<KeyCode>(keys);
		}

		/// <summary>The first live component of that type that matches.</summary>
		public static T Find<T>(Func<T, bool> match = null) where T : Component
		{
			return components.OfType<T>().FirstOrDefault(c => Live(c) && (match == null || match(c)));
		}

		/// <summary>Clears all engine state (objects, scenes, time, keys, prefs) for the next run.</summary>
		public static void Reset()
		{
			objects.Clear();
			components.Clear();
			scenes.Clear();
			invocations.Clear();
			contacts.Clear();
			PlayerPrefs.DeleteAll();
			SceneManager.Clear();
			active = default;
			pending = null;
			quit = false;
			time = fixedTime = 0;
			holding = new HashSet<KeyCode>();
			held = new HashSet<KeyCode>();
			down.Clear();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			AudioSettings.dspTime = 0;
			Application.isPlaying = true;
			Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
		}

		/// <summary>One frame: a pending load, Awake and Start, fixed steps, Update, Invokes, LateUpdate.</summary>
		public static void Step()
		{
			if (pending != null && pending.allowSceneActivation)
			{
				int index = pending.buildIndex;
				pending = null;
				LoadScene(index);
			}
			down = new HashSet<KeyCode>(holding.Except(held));
			held = new HashSet<KeyCode>(holding);
			Wake();
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.awoken && !behaviour.started && behaviour.enabled && Live(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}

			Time.deltaTime = Time.timeScale / 60;
			time += Time.deltaTime;
			Time.time = (float)time;
			AudioSettings.dspTime += 1.0 / 60;
			while (fixedTime + Time.fixedDeltaTime <= time + 1e-6)
			{
				fixedTime += Time.fixedDeltaTime;
				Each("FixedUpdate");
				PhysicsStep();
			}

			Each("Update");
			foreach (Invocation invocation in invocations.Where(i => i.at <= time).ToList())
			{
				if (!invocations.Contains(invocation))
					continue;
				if (invocation.repeat > 0)
					invocation.at += invocation.repeat;
				else
					invocations.Remove(invocation);
				Call(invocation.behaviour, invocation.method);
			}
			Each("LateUpdate");

			down.Clear();
			Purge();
		}

		internal static Vector3 Turn(Vector3 v, float degrees)
		{
			float cos = Mathf.Cos(degrees * Mathf.Deg2Rad), sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}

		internal static void Destroy(GameObject gameObject)
		{
			gameObject.destroyed = true;
			foreach (Transform child in gameObject.transform.children)
				Destroy(child.gameObject);
		}

		internal static void MoveToScene(GameObject gameObject, Scene scene)
		{
			gameObject.scene = scene;
			foreach (Transform child in gameObject.transform.children)
				MoveToScene(child.gameObject, scene);
		}

		internal static AsyncOperation Request(int index)
		{
			if (index < 0 || index >= scenes.Count)
				return null;
			pending = new AsyncOperation { buildIndex = index };
			return pending;
		}

		internal static void Invoke(MonoBehaviour behaviour, string method, float delay, float repeat)
		{
			invocations.Add(new Invocation { behaviour = behaviour, method = method, at = time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour behaviour)
		{
			invocations.RemoveAll(i => i.behaviour == behaviour);
		}

		static bool Live(Component component) => !component.gameObject.destroyed && component.gameObject.activeInHierarchy;

		static List<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();

		// Awake on the behaviours of live objects that have not had it yet.
		static void Wake()
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!behaviour.awoken && Live(behaviour))
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
			}
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && behaviour.enabled && Live(behaviour))
					Call(behaviour, method);
		}

		// Trigger and collision messages reach every behaviour of a live object, enabled or not.
		static void Send(GameObject gameObject, string method, object argument)
		{
			if (gameObject.destroyed || !gameObject.activeInHierarchy)
				return;
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
				Call(behaviour, method, argument);
		}

		// Lifecycle and message methods are found by name, private ones included; what they throw is not caught.
		static void Call(MonoBehaviour behaviour, string method, params object[] arguments)
		{
			if (behaviour.gameObject.destroyed)
				return;
			MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, found.GetParameters().Length == 0 ? null : arguments, null);
		}

		static void Purge()
		{
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.gameObject.destroyed);
			invocations.RemoveAll(i => i.behaviour.gameObject.destroyed);
		}

		// Bodies move by their forces; each circle on a body then meets every other live collider.
		static void PhysicsStep()
		{
			float dt = Time.fixedDeltaTime;
			List<Collider2D> colliders = components.OfType<Collider2D>().Where(Live).ToList();
			HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
			foreach (Rigidbody2D body in components.OfType<Rigidbody2D>().Where(Live).ToList())
			{
				body.velocity += body.force * dt;
				body.angularVelocity += body.torque * dt;
				body.angularVelocity *= 1 / (1 + body.angularDrag * dt);
				body.transform.position += (Vector3)(body.velocity * dt);
				body.transform.localEulerAngles += new Vector3(0, 0, body.angularVelocity * dt);
				body.force = Vector2.zero;
				body.torque = 0;
				foreach (CircleCollider2D circle in body.gameObject.components.OfType<CircleCollider2D>())
					foreach (Collider2D other in colliders.Where(c => c.gameObject != body.gameObject))
						Touch(body, circle, other, touching);
			}
			foreach ((Collider2D circle, Collider2D other) in contacts.Where(pair => !touching.Contains(pair)))
				Message(circle, other, "Exit", new ContactPoint2D[0]);
			contacts = touching;
		}

		static void Touch(Rigidbody2D body, CircleCollider2D circle, Collider2D other, HashSet<(Collider2D, Collider2D)> touching)
		{
			Vector2 centre = body.transform.position;
			Vector2 point = other.Closest(centre, out bool inside);
			if (!inside && (centre - point).magnitude >= circle.radius)
				return;
			if (!circle.isTrigger && !other.isTrigger)
			{
				// Pushed out along the normal; the velocity into the surface goes, and the velocity
				// along it is the spin's rolling speed (counter-clockwise rolls left on a floor).
				Vector2 normal = inside ? (point - centre).normalized : (centre - point).normalized;
				body.transform.position = point + normal * circle.radius;
				float away = body.velocity.x * normal.x + body.velocity.y * normal.y;
				float rolling = body.angularVelocity * Mathf.Deg2Rad * circle.radius;
				body.velocity = normal * (away > 0 ? away : 0) + new Vector2(-normal.y, normal.x) * rolling;
			}
			touching.Add((circle, other));
			Message(circle, other, contacts.Contains((circle, other)) ? "Stay" : "Enter", new[] { new ContactPoint2D { point = point } });
		}

		static void Message(Collider2D circle, Collider2D other, string phase, ContactPoint2D[] points)
		{
			if (circle.isTrigger || other.isTrigger)
			{
				Send(circle.gameObject, "OnTrigger" + phase + "2D", other);
				Send(other.gameObject, "OnTrigger" + phase + "2D", circle);
			}
			else
			{
				Send(circle.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = other.gameObject, contacts = points });
				Send(other.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = circle.gameObject, contacts = points });
			}
		}
	}
}
