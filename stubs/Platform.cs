// Stand-in for the Unity engine's platform services: Unity itself is not rebuilt.
// Application's folders, the system's language, PlayerPrefs kept in memory and Resources read
// from the files under Application.dataPath + "/Resources/"; only what src/ and the start call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Japanese,
		Korean,
		Unknown
	}

	public static class Application
	{
		static string persistentPath = Folder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityPlayer"));
		static string dataFolder = Folder(AppContext.BaseDirectory);

		public static int targetFrameRate = -1;
		public static bool runInBackground = true;

		public static string persistentDataPath
		{
			get { return persistentPath; }
			set { persistentPath = Folder(value); }
		}

		public static string dataPath
		{
			get { return dataFolder; }
			set { dataFolder = Folder(value); }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
				case "ja":
					return SystemLanguage.Japanese;
				case "ko":
					return SystemLanguage.Korean;
				}
				return SystemLanguage.Unknown;
			}
		}

		static string Folder(string path)
		{
			Directory.CreateDirectory(path);
			return path;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return Get(key, 0);
		}

		public static float GetFloat(string key)
		{
			return Get(key, 0f);
		}

		public static string GetString(string key)
		{
			return Get(key, "");
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			prefs[key] = value;
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
	}

	public static class Resources
	{
		// Only TextAssets are loaded: the bytes of the file path + ".bytes", or null where there is none.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(Application.dataPath, "Resources", path + ".bytes");
			if (!File.Exists(file))
				return null;
			TextAsset asset = new TextAsset();
			asset.bytes = File.ReadAllBytes(file);
			return asset;
		}
	}
}
