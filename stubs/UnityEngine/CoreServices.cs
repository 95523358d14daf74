// Stand-in for Unity's static services: Time (a fixed simulated step), Random, Debug (to stdout),
// Application (scenes through Engine), PlayerPrefs (saved under GAME_DATA_DIR), Screen, Input and
// QualitySettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			unscaledTime += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>
		/// NextDouble never reaches 1, so value and the float Range never return their upper bound.
		/// Unity's value and float Range include it.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static bool isQuitting { get; internal set; }

		public static void LoadLevel(string name) { Engine.RequestScene(name, null); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestScene(name, op);
			return op;
		}
		/// <summary>
		/// The address is only logged and nothing is opened, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[Application] OpenURL " + url); }
		public static void Quit()
		{
			Debug.Log("[Application] Quit");
			Engine.Broadcast("OnApplicationQuit", null);
			isQuitting = true;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
		internal static string loadedPath;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, JsonElement> Values
		{
			get
			{
				string path = FilePath;
				if (loadedPath != path)
				{
					loadedPath = path;
					values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}
		static void Put(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) { JsonElement e; return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { JsonElement e; return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : defaultValue; }
		public static void SetInt(string key, int value) { Put(key, value); }
		public static void SetFloat(string key, float value) { Put(key, value); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static int sleepTimeout { get; set; }
		public static bool lockCursor { get; set; }
	}

	public struct Touch { }

	// The touch screen is the NGUI replacement's; this keyboard only knows the keys a host or test lets go of.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		/// <summary>
		/// The touch list is always empty and GetMouseButtonDown below is always false, so no touch
		/// or mouse input ever arrives through this class.
		/// </summary>
		public static Touch[] touches { get { return new Touch[0]; } }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		// Lets go of a key: GetKeyUp answers true for the next frame.
		public static void ReleaseKey(KeyCode key)
		{
			keysUp.Add(key);
			Engine.Step();
			keysUp.Remove(key);
		}
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}
}
