// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, in memory and, once the host names a file (Load), kept in it as "key<TAB>type<TAB>value" lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string path;
		static CultureInfo inv = CultureInfo.InvariantCulture;

		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		/// <summary>
		/// Each Set rewrites the whole file at once in this stub, once Load has named one, while
		/// Unity keeps changes in memory until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { prefs[key] = value; Save(); }
		public static void SetFloat(string key, float value) { prefs[key] = value; Save(); }
		public static void SetString(string key, string value) { prefs[key] = value ?? ""; Save(); }
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		internal static void Clear() { prefs.Clear(); path = null; }

		public static void Load(string file) {
			Clear();
			path = file;
			if (File.Exists(file))
				foreach (var p in Array.ConvertAll(File.ReadAllLines(file), l => l.Split('\t')))
					if (p.Length == 3) {
						string k = Unescape(p[0]), v = Unescape(p[2]);
						prefs[k] = p[1] == "int" ? int.Parse(v, inv) : p[1] == "float" ? float.Parse(v, inv) : (object)v;
					}
		}

		public static void Save() {
			if (path == null) return;
			var sb = new StringBuilder();
			foreach (var kv in prefs)
				sb.Append(Escape(kv.Key) + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + Escape(string.Format(inv, "{0}", kv.Value)) + "\n");
			File.WriteAllText(path, sb.ToString());
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s) => Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value);
	}
}
