// Stands in for the Unity engine's services: time, screen, input, application, prefs and random
// numbers. Not Unity's code; the host drives them through Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 480 by 800 here, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
		public static int sleepTimeout;
	}

	public static class Input
	{
		internal static readonly List<string> pressed = new List<string>();
		internal static readonly List<Touch> touches = new List<Touch>();

		public static bool GetButtonDown(string buttonName) { return pressed.Contains(buttonName); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void Clear()
		{
			pressed.Clear();
			touches.Clear();
		}
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage
		{
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English; }
		}

		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		/// <summary>
		/// This only sets the flag that the host loop checks. Unity ends the player.
		/// </summary>
		public static void Quit() { Engine.QuitCalled = true; }
		/// <summary>
		/// This only prints the address, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return values.TryGetValue(key, out object value) && value is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object value) && value is float f ? f : 0; }
		public static string GetString(string key) { return values.TryGetValue(key, out object value) && value is string s ? s : ""; }
		public static void DeleteKey(string key) { values.Remove(key); }
	}

	public static class Random
	{
		static readonly System.Random numbers = new System.Random();

		public static float Range(float min, float max) { return min + (float)numbers.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return numbers.Next(min, max); }
	}
}
