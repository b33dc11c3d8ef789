// Stand-in for UnityEngine.PlayerPrefs, kept in a text file (one "key<TAB>type<TAB>value" a line,
// type i, f or s; \, tab and newline escaped). FilePath null keeps them in memory only.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public static string FilePath;
		static readonly Dictionary<string, (char type, string value)> map = new Dictionary<string, (char, string)>();
		static bool loaded;
		static string loadedFrom;

		static Dictionary<string, (char type, string value)> Map
		{
			get
			{
				if (!loaded || loadedFrom != FilePath)
				{
					map.Clear();
					loaded = true;
					loadedFrom = FilePath;
					if (FilePath != null && File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] f = line.Split('\t');
							if (f.Length == 3 && f[1].Length == 1)
								map[Unescape(f[0])] = (f[1][0], Unescape(f[2]));
						}
				}
				return map;
			}
		}

		internal static void Unload() => loaded = false;

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}

		static string Get(string key, char type) => Map.TryGetValue(key, out var v) && v.type == type ? v.value : null;

		static void Set(string key, char type, string value)
		{
			Map[key] = (type, value);
			// Writes the file on every change; Unity keeps changes in memory until Save or quit.
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) => int.TryParse(Get(key, 'i'), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;

		public static float GetFloat(string key, float defaultValue = 0f) => float.TryParse(Get(key, 'f'), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;

		public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;

		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));

		public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));

		public static void SetString(string key, string value) => Set(key, 's', value ?? "");

		public static bool HasKey(string key) => Map.ContainsKey(key);

		public static void Save()
		{
			var m = Map;
			if (FilePath == null)
				return;
			var b = new StringBuilder();
			foreach (var p in m)
				b.Append(Escape(p.Key)).Append('\t').Append(p.Value.type).Append('\t').Append(Escape(p.Value.value)).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, b.ToString());
		}
	}
}
