// Stand-in for the Unity engine's input, GUI, settings and page calls: what a player would see or hear prints one line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Engine.log.Add(message?.ToString());
	}

	public enum KeyCode { Escape }

	/// <summary>Answers what the host holds: axes until changed, a key for one frame.</summary>
	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) => values.TryGetValue(key, out var v) ? (int)v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out var v) ? (string)v : "";
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Time
	{
		public static float timeScale = 1, fixedDeltaTime = 0.02f;
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	public class GUISkin : Object { }

	public class Texture : Object { }

	/// <summary>Records what each frame draws; a button is true once when the host holds a click on its text, a slider takes the value the host holds.</summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static List<string> drawn = new List<string>();
		public static string click;
		public static float? slider;

		public static void Label(Rect position, string text) => drawn.Add(text);
		public static void DrawTexture(Rect position, Texture image) { }

		public static bool Button(Rect position, string text)
		{
			drawn.Add("[" + text + "]");
			if (click != text)
				return false;
			click = null;
			return true;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			value = slider == null ? value : Mathf.Clamp(slider.Value, leftValue, rightValue);
			drawn.Add($"<slider {value} of {leftValue}-{rightValue}>");
			return value;
		}
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		static QualityLevel level = QualityLevel.Good;

		public static QualityLevel currentLevel { get => level; set => Debug.Log("quality: " + (level = value)); }
	}

	/// <summary>The web page that would host the game is not here: its calls print.</summary>
	public static class Application
	{
		public static string loadedLevelName;
		public static string[] levels;
		public static Action<string> build;
		internal static string pending;

		/// <summary>Takes effect after the frame.</summary>
		public static void LoadLevel(string name) => Debug.Log("load level: " + (pending = name));
		public static void LoadLevel(int index) => LoadLevel(levels[index]);
		public static void ExternalCall(string functionName, params object[] args) => Debug.Log($"page call: {functionName}({string.Join(", ", args)})");
		public static void ExternalEval(string script) => Debug.Log("page eval: " + script);
	}
}
