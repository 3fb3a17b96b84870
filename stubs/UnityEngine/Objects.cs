// Stand-in for the Unity engine: objects, components, behaviours and transforms, with only the
// members that the game's scripts call. Engine.cs runs them.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static void Destroy(Object obj)
		{
			// Only GameObjects work here: a component passed in fails the cast, where Unity
			// destroys just that component.
			Engine.Destroy((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Engine.MoveToScene((GameObject)target, Engine.kept);
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		public Scene scene;
		public bool activeSelf { get; private set; } = true;
		internal bool destroyed;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			scene = SceneManager.GetActiveScene();
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			// Sets the flag only; Unity also runs OnEnable or OnDisable on the object's scripts.
			activeSelf = value;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return null;
		}

		/// <summary>Self first, then the children, depth first; active objects only.</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy)
				return null;
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				found ??= child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>A RectTransform replaces the transform; add it before any parent or child is set.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			if (component is Transform replacement)
			{
				components.Remove(transform);
				transform = replacement;
			}
			components.Add(component);
			Engine.components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Invoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Engine.CancelInvoke(this);
		}

		public static void print(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting it keeps the world position and moves the object into the parent's scene.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
					Engine.MoveToScene(gameObject, value.gameObject.scene);
				}
				position = world;
			}
		}

		public Transform root => parentTransform == null ? this : parentTransform.root;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		/// <summary>Angles add up from parent to child.</summary>
		public Vector3 eulerAngles
		{
			// The sum is never wrapped, so angles can pass 360 or drop below 0, where Unity's
			// getter keeps them in 0 to 360; the spinner test relies on this.
			get => parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles;
			set => localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles;
		}

		// A point of this transform's space in world space: scaled, turned by the z angle and moved,
		// then the same again for each parent.
		Vector3 TransformPoint(Vector3 point)
		{
			Vector3 scaled = new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
			// Only the z angle turns the point; Unity's transform also applies x and y rotation.
			Vector3 local = localPosition + Engine.Turn(scaled, localEulerAngles.z);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 local = parentTransform == null ? world : parentTransform.InverseTransformPoint(world);
			Vector3 turned = Engine.Turn(local - localPosition, -localEulerAngles.z);
			return new Vector3(turned.x / localScale.x, turned.y / localScale.y, turned.z / localScale.z);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
