// Stand-in for the Unity engine (UnityEngine): Time, PlayerPrefs, Application, Screen, Input/Touch, Physics, Debug and the attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>Advanced by EngineLoop.Step.</summary>
	public static class Time
	{
		public static float time => (float)EngineLoop.now;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	/// <summary>Kept in memory; when FilePath is set, read from and written to that file (one "type key value" line each, tab-separated).</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;
		public static string FilePath
		{
			get => file;
			set
			{
				file = value;
				prefs.Clear();
				if (file == null || !File.Exists(file)) return;
				foreach (string line in File.ReadAllLines(file))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string v = Unescape(p[2]);
					prefs[Unescape(p[1])] = p[0] == "I" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "F" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteKey(string key) { prefs.Remove(key); Save(); }
		public static void DeleteAll() { prefs.Clear(); Save(); }

		/// <summary>
		/// Each Set, DeleteKey and DeleteAll rewrites the whole file at once whenever FilePath is
		/// set; Unity keeps changes in memory until Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value) { prefs[key] = value; Save(); }
		public static void Save()
		{
			if (file == null) return;
			var sb = new StringBuilder();
			foreach (var kv in prefs)
				sb.Append(kv.Value is int ? "I" : kv.Value is float ? "F" : "S").Append('\t').Append(Escape(kv.Key)).Append('\t')
					.Append(Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
			File.WriteAllText(file, sb.ToString());
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		/// <summary>
		/// This is fixed at false here, whereas Unity gives true when running inside the editor.
		/// </summary>
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>Does not end the process: sets EngineLoop.QuitRequested.</summary>
		public static void Quit() => EngineLoop.QuitRequested = true;
		/// <summary>
		/// This only prints the URL; Unity opens it with the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
		/// <summary>Destroys the scene's objects not kept by DontDestroyOnLoad, then raises EngineLoop.LevelRequested.</summary>
		public static void LoadLevel(string name) => EngineLoop.LoadLevel(name);
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are settable fixed sizes here; in Unity they are read-only and report
		/// the actual screen or window.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>No touch screen, mouse or keyboard here: no touches, no buttons down.</summary>
	public static class Input
	{
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
		public static Touch GetTouch(int index) => touches[index];
		public static Vector3 mousePosition => Vector3.zero;
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
	}

	/// <summary>No physics: rays hit nothing.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray, out hitInfo);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		/// <summary>
		/// The context object is ignored; Unity uses it to highlight the object when the message is
		/// selected in the editor console.
		/// </summary>
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	/// <summary>AddComponent adds the named components first when the object lacks them.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}
}
