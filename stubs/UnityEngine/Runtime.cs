// Stand-in for the Unity engine: time, input, application, screen and saved preferences, with only
// the members that the game's scripts call. Engine.cs moves time and keys on.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		LeftArrow, RightArrow, UpArrow, Space, LeftShift, RightShift, R, N, P, M, T
	}

	public static class Time
	{
		public static float deltaTime, time;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
		/// <summary>True in the first frame that a key is held after a frame it was not.</summary>
		public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static bool isPlaying = true;

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
	}

	/// <summary>Held for the run only.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out string value) ? value : defaultValue;

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}
}
