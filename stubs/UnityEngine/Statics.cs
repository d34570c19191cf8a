// Stand-in of the Unity engine for running the game's scripts outside Unity: Time, Debug, Application, Screen, SystemInfo, Input, Random, PlayerPrefs and Gizmos.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	#region Time
	/// <summary>
	/// Frame time, advanced by EngineHost.Step. Scaled time stands still while timeScale is 0.
	/// </summary>
	public static class Time
	{
		// Kept in double so that long runs do not drift; read as float like the engine's.
		internal static double s_time;
		internal static double s_unscaledTime;
		static float s_timeScale = 1f;

		public static float time { get { return (float)s_time; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float unscaledTime { get { return (float)s_unscaledTime; } }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)s_unscaledTime; } }
		public static int frameCount { get; internal set; }

		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value < 0f ? 0f : value; }
		}

		internal static void Reset()
		{
			s_time = 0;
			s_unscaledTime = 0;
			s_timeScale = 1f;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}

		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt * s_timeScale;
			unscaledDeltaTime = dt;
			s_time += deltaTime;
			s_unscaledTime += dt;
		}
	}
	#endregion

	#region Debug
	/// <summary>
	/// Logging into EngineHost.Log (and the console while EngineHost.Echo is on).
	/// </summary>
	public static class Debug
	{
		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		public static void Log(object message) { EngineHost.Write(Text(message)); }
		public static void LogWarning(object message) { EngineHost.Write("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { EngineHost.Write("Warning: " + Text(message)); }
		public static void LogError(object message) { EngineHost.Write("Error: " + Text(message)); }
	}
	#endregion

	#region Application, screen and device
	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsEditor,
		Android
	}

	/// <summary>
	/// The running program: platform, levels, paths.
	/// </summary>
	public static class Application
	{
		static string s_persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		/// <summary>Name of the last loaded level (settable by the host).</summary>
		public static string loadedLevelName { get; set; } = "";
		/// <summary>Counts the levels loaded since the reset (settable by the host).</summary>
		public static int loadedLevel { get; set; }
		public static bool isLoadingLevel { get; internal set; }
		public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		public static string persistentDataPath
		{
			get { return s_persistentDataPath; }
			set { s_persistentDataPath = value; }
		}

		/// <summary>Loads the level at the end of the frame (see EngineHost.Step).</summary>
		public static void LoadLevel(string name)
		{
			EngineHost.RequestLevel(name);
		}
	}

	public enum ScreenOrientation
	{
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3
	}

	public static class SleepTimeout
	{
		public const int SystemSetting = -2;
	}

	/// <summary>
	/// The device's screen; the host sets it.
	/// </summary>
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static float dpi { get; set; } = 320f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		internal static void Reset()
		{
			width = 1280;
			height = 720;
			orientation = ScreenOrientation.LandscapeLeft;
			dpi = 320f;
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	/// <summary>
	/// Facts about the device; the host sets them.
	/// </summary>
	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = "Stand-in Device";
		public static string operatingSystem { get; set; } = "Android OS 4.4.2 / API-19";
		public static int graphicsMemorySize { get; set; } = 512;
		public static int systemMemorySize { get; set; } = 2048;
		public static string deviceUniqueIdentifier { get; set; } = "stand-in-device-0001";

		internal static void Reset()
		{
			deviceModel = "Stand-in Device";
			operatingSystem = "Android OS 4.4.2 / API-19";
			graphicsMemorySize = 512;
			systemMemorySize = 2048;
			deviceUniqueIdentifier = "stand-in-device-0001";
		}
	}
	#endregion

	#region Input
	public enum KeyCode
	{
		Escape,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow
	}

	/// <summary>
	/// Keys and mouse buttons held, as the host sets them. "Down" means held in this frame and not
	/// in the previous one; "Up" the other way round.
	/// </summary>
	public static class Input
	{
		static HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_keysNow = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_keysBefore = new HashSet<KeyCode>();
		static HashSet<int> s_buttons = new HashSet<int>();
		static HashSet<int> s_buttonsNow = new HashSet<int>();
		static HashSet<int> s_buttonsBefore = new HashSet<int>();

		public static Vector3 mousePosition { get; set; }

		#region Host side
		public static void SetKey(KeyCode key, bool held)
		{
			if (held)
			{
				s_keys.Add(key);
			}
			else
			{
				s_keys.Remove(key);
			}
		}

		public static void SetMouseButton(int button, bool held)
		{
			if (held)
			{
				s_buttons.Add(button);
			}
			else
			{
				s_buttons.Remove(button);
			}
		}

		internal static void NextFrame()
		{
			s_keysBefore = s_keysNow;
			s_keysNow = new HashSet<KeyCode>(s_keys);
			s_buttonsBefore = s_buttonsNow;
			s_buttonsNow = new HashSet<int>(s_buttons);
		}

		internal static void Reset()
		{
			s_keys.Clear();
			s_keysNow.Clear();
			s_keysBefore.Clear();
			s_buttons.Clear();
			s_buttonsNow.Clear();
			s_buttonsBefore.Clear();
			mousePosition = Vector3.zero;
		}
		#endregion

		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_keysNow.Contains(key) && !s_keysBefore.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return s_buttonsNow.Contains(button) && !s_buttonsBefore.Contains(button); }
	}
	#endregion

	#region Random
	/// <summary>
	/// Seedable random numbers.
	/// </summary>
	public static class Random
	{
		static System.Random s_random = new System.Random(0);
		static int s_seed;

		public static int seed
		{
			get { return s_seed; }
			set
			{
				s_seed = value;
				s_random = new System.Random(value);
			}
		}

		/// <summary>From 0 to 1, both included.</summary>
		public static float value
		{
			get { return (float)(s_random.Next() / (double)(int.MaxValue - 1)); }
		}

		/// <summary>From min (included) to max (excluded); min when they are equal.</summary>
		public static int Range(int min, int max)
		{
			if (max > min)
			{
				return s_random.Next(min, max);
			}
			if (max < min)
			{
				return s_random.Next(max + 1, min + 1);
			}
			return min;
		}

		/// <summary>From min to max, both included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}
	}
	#endregion

	#region PlayerPrefs
	/// <summary>
	/// Saved settings, written through to PlayerPrefs.txt under Application.persistentDataPath.
	/// One line per key: kind (i, f or s), key and value separated by tabs, escaped with backslashes.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FILE_NAME = "PlayerPrefs.txt";

		static Dictionary<string, KeyValuePair<char, string>> s_values;
		static string s_loadedFrom;

		internal static void Drop()
		{
			s_values = null;
			s_loadedFrom = null;
		}

		static Dictionary<string, KeyValuePair<char, string>> Values
		{
			get
			{
				string dir = Application.persistentDataPath;
				if (s_values == null || s_loadedFrom != dir)
				{
					s_values = new Dictionary<string, KeyValuePair<char, string>>();
					s_loadedFrom = dir;
					Load(Path.Combine(dir, FILE_NAME));
				}
				return s_values;
			}
		}

		static void Load(string file)
		{
			if (!File.Exists(file))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3 || parts[0].Length != 1)
				{
					continue;
				}
				s_values[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
			}
		}

		static void Write()
		{
			string dir = s_loadedFrom;
			Directory.CreateDirectory(dir);
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> e in s_values)
			{
				sb.Append(e.Value.Key).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(e.Value.Value)).Append('\n');
			}
			File.WriteAllText(Path.Combine(dir, FILE_NAME), sb.ToString());
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		static void Set(string key, char kind, string value)
		{
			Values[key] = new KeyValuePair<char, string>(kind, value);
			Write();
		}

		static bool TryGet(string key, char kind, out string value)
		{
			KeyValuePair<char, string> v;
			if (Values.TryGetValue(key, out v) && v.Key == kind)
			{
				value = v.Value;
				return true;
			}
			value = null;
			return false;
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int v;
			return TryGet(key, 'i', out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string s;
			float v;
			return TryGet(key, 'f', out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			string s;
			return TryGet(key, 's', out s) ? s : defaultValue;
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Write();
		}

		public static void Save()
		{
			if (Values != null)
			{
				Write();
			}
		}
	}
	#endregion

	#region Gizmos
	/// <summary>
	/// Editor drawing; DrawRay calls are recorded in Rays for the host.
	/// </summary>
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static List<(Vector3 from, Vector3 dir, Color color)> Rays = new List<(Vector3 from, Vector3 dir, Color color)>();

		public static void DrawRay(Vector3 from, Vector3 direction)
		{
			Rays.Add((from, direction, color));
		}
	}
	#endregion
}
