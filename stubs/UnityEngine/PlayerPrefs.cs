// Stand-in for Unity's PlayerPrefs: the values are kept in the file PlayerPrefs.json of
// Application.persistentDataPath, written on each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		public static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
					s_Values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return s_Values;
			}
		}

		/// <summary>Reads the file again at the next use.</summary>
		public static void Reload() { s_Values = null; }

		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
		/// <summary>
		/// A key set with SetString whose text parses as an integer gives that integer here; Unity
		/// keeps the types apart and returns defaultValue.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
	}
}
