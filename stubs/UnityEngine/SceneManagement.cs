// Stand-in for the Unity engine: scenes and their loading. Engine.cs holds the scenes and loads them.
using System;

namespace UnityEngine
{
	public class AsyncOperation
	{
		public bool allowSceneActivation = true;
		internal int buildIndex;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public enum LoadSceneMode
	{
		Single, Additive
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => Engine.active;

		/// <summary>Null where no scene has that index.</summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.Request(sceneBuildIndex);

		internal static void Loaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);

		internal static void Clear() => sceneLoaded = null;
	}
}
