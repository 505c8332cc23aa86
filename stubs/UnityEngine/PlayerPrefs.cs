// Stand-in for the Unity engine's PlayerPrefs (UnityEngine): preferences kept as key=value lines in a
// plain text file the host names, so a later run finds what an earlier one stored; in memory when none is.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string file;
		/// <summary>Host-facing: every stored preference.</summary>
		public static SortedDictionary<string, string> all = new SortedDictionary<string, string>(StringComparer.Ordinal);

		internal static void Open(string path)
		{
			file = path;
			all.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int split = line.IndexOf('=');
				if (split > 0) all[line.Substring(0, split)] = line.Substring(split + 1);
			}
		}

		static void set(string key, string value)
		{
			all[key] = value;
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in all) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key) { return all.ContainsKey(key); }

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return all.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			float value;
			return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) { set(key, value); }
		public static void SetInt(string key, int value) { set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { set(key, value.ToString(CultureInfo.InvariantCulture)); }
	}
}
