// Stand-in for the Unity engine (UnityEngine): the clock, touch input, the immediate-mode GUI,
// Application, PlayerPrefs and Resources. The GUI draws nothing: it lists what would be drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A virtual clock: a frame is 1/60 second of real time, scaled by timeScale.</summary>
	public static class Time
	{
		public static float timeScale = 1;

		public static float fixedDeltaTime => 0.02f;
		public static float deltaTime => Engine.inFixedStep ? fixedDeltaTime : timeScale / 60f;
		public static float time => (float)Engine.gameTime;
		public static float realtimeSinceStartup => (float)Engine.realtime;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public int fingerId;
		/// <summary>Screen point, bottom-left origin.</summary>
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount => Engine.touches.Length;
		public static Touch[] touches => (Touch[])Engine.touches.Clone();
		public static Touch GetTouch(int index) => Engine.touches[index];
	}

	public enum ScaleMode { StretchToFill }

	public sealed class GUIStyle
	{
		public static implicit operator GUIStyle(string styleName) => new GUIStyle();
	}

	/// <summary>
	/// Immediate-mode GUI. Each call adds to the frame's draw list; a control takes the frame's click
	/// (top-left origin) when it lies inside and no earlier control took it.
	/// </summary>
	public static class GUI
	{
		public static int depth;
		public static GUISkin skin;

		static Rect ToScreen(Rect r)
		{
			Vector2 o = Engine.groups.Count == 0 ? new Vector2(0, 0) : Engine.groups.Peek();
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
		}

		static bool Take(Rect screenRect)
		{
			if (Engine.click is Vector2 c && screenRect.Contains(c))
			{
				Engine.click = null;
				return true;
			}
			return false;
		}

		public static void BeginGroup(Rect position)
		{
			Rect r = ToScreen(position);
			Engine.groups.Push(new Vector2(r.x, r.y));
		}

		public static void EndGroup() => Engine.groups.Pop();

		public static void DrawTexture(Rect position, Texture image) =>
			Engine.drawn.Add(new Drawn { Kind = "texture", Name = image == null ? "missing" : image.name, Rect = ToScreen(position) });

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => DrawTexture(position, image);

		public static bool Button(Rect position, string text) => Button(position, text, null);

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = ToScreen(position);
			Engine.drawn.Add(new Drawn { Kind = "button", Name = "\"" + text + "\"", Rect = r });
			return Take(r);
		}

		/// <summary>A click inside sets the value at the click's x.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Rect r = ToScreen(position);
			Engine.drawn.Add(new Drawn { Kind = "slider", Name = value.ToString("0.00", CultureInfo.InvariantCulture), Rect = r });
			float x = Engine.click?.x ?? 0;
			if (!Take(r)) return value;
			return leftValue + (rightValue - leftValue) * Math.Max(0, Math.Min(1, (x - r.x) / r.width));
		}
	}

	public static class Application
	{
		public static string loadedLevelName => Engine.level;

		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingLevel = name;

		public static void OpenURL(string url) => Console.WriteLine("open URL " + url);

		public static void Quit() => Engine.quit = true;
	}

	/// <summary>Saved values, kept in memory; with a file, read at start and written by Save.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>Points PlayerPrefs at a file (or none) and reads it.</summary>
		internal static void Use(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] part = line.Split('\t');
				if (part.Length != 3) continue;
				values[part[1]] = part[0] == "int" ? int.Parse(part[2], CultureInfo.InvariantCulture)
					: part[0] == "float" ? float.Parse(part[2], CultureInfo.InvariantCulture) : (object)part[2];
			}
		}

		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.Select(v => (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + v.Key + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();

		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;

		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	}

	/// <summary>
	/// Assets by path: one the host registered, else the file Resources/&lt;path&gt; next to the program
	/// (.png a Texture, .wav an AudioClip, .txt a TextAsset), named by its path; null when there is none.
	/// </summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!assets.TryGetValue(path, out Object asset))
			{
				string stem = Path.Combine(AppContext.BaseDirectory, "Resources", path);
				if (File.Exists(stem + ".png")) asset = new Texture();
				else if (File.Exists(stem + ".wav")) asset = new AudioClip();
				else if (File.Exists(stem + ".txt")) asset = new TextAsset { text = File.ReadAllText(stem + ".txt") };
				if (asset == null) return null;
				asset.name = path;
				assets[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static void UnloadAsset(Object assetToUnload) { }

		public static void UnloadUnusedAssets() { }
	}
}
