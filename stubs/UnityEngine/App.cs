// Stand-in for the engine's application services (UnityEngine: Time, Screen, Application, Debug, PlayerPrefs,
// Resources, TextAsset, Font, SystemLanguage, HideInInspector).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class Time
	{
		internal static float t, levelStart;
		public static int frameCount { get; private set; }
		public static float time => t;
		/// <summary>
		/// realtimeSinceStartup is the same frame-stepped clock as time in this stub, whereas Unity
		/// gives wall-clock time since startup.
		/// </summary>
		public static float realtimeSinceStartup => t;
		/// <summary>
		/// Every frame has the same fixed length here, unlike Unity, where deltaTime follows the
		/// real frame time.
		/// </summary>
		public static float deltaTime => Engine.FrameTime;
		public static float timeSinceLevelLoad => t - levelStart;
		internal static void Advance() { frameCount++; t += Engine.FrameTime; }
		internal static void Reset() { t = levelStart = 0; frameCount = 0; }
	}

	public class Screen
	{
		public static int width => Engine.ScreenWidth;
		public static int height => Engine.ScreenHeight;
	}

	public enum SystemLanguage { English }

	public class Application
	{
		public static string loadedLevelName => Engine.CurrentScene;
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath => Engine.DataPath;
		/// <summary>
		/// Always English in this stub, whatever the device language.
		/// </summary>
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static void OpenURL(string url) => Engine.OpenedUrls.Add(url);
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		public static void Quit() { PlayerPrefs.Save(); Engine.QuitRequested = true; }
	}

	public class Debug
	{
		public static void Log(object message) => Engine.Log.Add(message?.ToString() ?? "Null");
	}

	public class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string File => Path.Combine(Engine.DataPath, "PlayerPrefs.json");
		static Dictionary<string, string> P { get { if (prefs is null) Load(); return prefs; } }
		internal static void Load() => prefs = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
		public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(P));
		public static void SetInt(string key, int value) => P[key] = "i" + value;
		public static int GetInt(string key, int defaultValue = 0) => P.TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
		public static void SetString(string key, string value) => P[key] = "s" + value;
		public static string GetString(string key, string defaultValue = "") => P.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : defaultValue;
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text => Encoding.UTF8.GetString(bytes);
	}

	public class Font : Object { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Resources
	{
		internal static Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) => Load(path, null);
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (cache.TryGetValue((path, systemTypeInstance), out Object o)) return o;
			string full = Path.Combine(Engine.ResourcesPath, path), dir = Path.GetDirectoryName(full);
			string file = System.IO.File.Exists(full) ? full : Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault() : null;
			string ext = file is null ? "" : Path.GetExtension(file).ToLowerInvariant();
			// A path with no file still gives a blank 64×64 Texture2D when a texture or no type is
			// asked for, where Unity's Resources.Load returns null.
			Type t = systemTypeInstance ?? (file is null || ext == ".png" ? typeof(Texture2D) : ext == ".ttf" || ext == ".otf" ? typeof(Font) : typeof(TextAsset));
			if (t == typeof(Texture)) t = typeof(Texture2D);
			if (t == typeof(TextAsset)) o = file is null ? null : new TextAsset { bytes = System.IO.File.ReadAllBytes(file) };
			else if (t == typeof(Texture2D))
			{
				var tex = new Texture2D(64, 64);
				if (ext == ".png") tex.LoadImage(System.IO.File.ReadAllBytes(file));
				o = tex;
			}
			else if (typeof(Object).IsAssignableFrom(t) && !typeof(GameObject).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t))
				o = (Object)Activator.CreateInstance(t, true);
			if (o is not null) o.name = path;
			return cache[(path, systemTypeInstance)] = o;
		}
	}
}
