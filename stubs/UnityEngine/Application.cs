// Stand-in for the Unity player services: Application, PlayerPrefs, Debug, Resources, Mathf.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		private static readonly Dictionary<string, SystemLanguage> languageCodes = new Dictionary<string, SystemLanguage>
		{
			{ "en", SystemLanguage.English }, { "fr", SystemLanguage.French }, { "es", SystemLanguage.Spanish },
			{ "it", SystemLanguage.Italian }, { "pl", SystemLanguage.Polish }, { "pt", SystemLanguage.Portuguese }
		};

		public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Launcher_Data");
		/// <summary>
		/// Always empty here; Unity returns the version set in the player settings.
		/// </summary>
		public static string version = "";
		public static SystemLanguage systemLanguage = FromLang(Environment.GetEnvironmentVariable("LANG"));
		public static string lastOpenedURL;
		public static bool quitRequested;

		private static SystemLanguage FromLang(string lang)
		{
			SystemLanguage l;
			return lang != null && lang.Length >= 2 && languageCodes.TryGetValue(lang.Substring(0, 2).ToLower(), out l) ? l : SystemLanguage.Unknown;
		}

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("OpenURL (no browser here): " + url);
		}

		/// <summary>
		/// Only sets quitRequested, and the host must check it; Unity shuts the player down.
		/// </summary>
		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public static class PlayerPrefs
	{
		private static string loadedFile;
		private static Dictionary<string, string> values = new Dictionary<string, string>();

		private static Dictionary<string, string> Values
		{
			get
			{
				string file = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Application.dataPath)), "PlayerPrefs.json");
				if (file != loadedFile)
				{
					loadedFile = file;
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		/// <summary>
		/// Each change rewrites the whole file at once, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		private static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(loadedFile));
			File.WriteAllText(loadedFile, JsonSerializer.Serialize(values));
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue(key, out v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, "s:" + value);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "i:" + value);
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
			{
				File.WriteAllText(loadedFile, JsonSerializer.Serialize(values));
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Only finds a .png of that name in the Resources folder beside the executable; Unity
		/// loads any asset built into the player.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file))
			{
				return null;
			}
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(File.ReadAllBytes(file));
			if (systemTypeInstance == typeof(Sprite))
			{
				return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			}
			return texture;
		}
	}

	public static class Mathf
	{
		public static float Round(float f)
		{
			return (float)Math.Round(f);
		}

		public static float Clamp01(float value)
		{
			return value < 0f ? 0f : value > 1f ? 1f : value;
		}
	}
}
