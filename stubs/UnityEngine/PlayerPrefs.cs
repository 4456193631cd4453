// Stand-in for Unity's PlayerPrefs (typed key/value store kept in a text file the host names): not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Each value keeps its type: reading a key as another type gives the default, as Unity does.
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		static string path;

		// null keeps the store in memory only; a path loads that file (when it exists) and every change writes it.
		public static string FilePath
		{
			get { return path; }
			set
			{
				path = value;
				if (path == null) return;
				store.Clear();
				if (File.Exists(path)) Load();
			}
		}

		public static float GetFloat(string key) { return store.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static int GetInt(string key) { return store.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static string GetString(string key) { return store.TryGetValue(key, out object v) && v is string s ? s : ""; }

		public static void SetFloat(string key, float value) { Put(key, value); }
		public static void SetInt(string key, int value) { Put(key, value); }
		public static void SetString(string key, string value) { Put(key, value ?? ""); }

		public static void DeleteAll()
		{
			store.Clear();
			Save();
		}

		public static void Reset()
		{
			store.Clear();
			path = null;
		}

		static void Put(string key, object value)
		{
			if (key == null) throw new ArgumentNullException(nameof(key));
			store[key] = value;
			Save();
		}

		// File format: one entry a line, "f|i|s <TAB> key <TAB> value"; keys and strings escaped
		// (backslash as \\, control and surrogate characters as \uXXXX); floats in round-trip form.
		static void Save()
		{
			if (path == null) return;
			var keys = new List<string>(store.Keys);
			keys.Sort(StringComparer.Ordinal);
			var sb = new StringBuilder();
			foreach (string key in keys)
			{
				object v = store[key];
				if (v is float f) sb.Append('f').Append('\t').Append(Escape(key)).Append('\t').Append(f.ToString("R", CultureInfo.InvariantCulture));
				else if (v is int i) sb.Append('i').Append('\t').Append(Escape(key)).Append('\t').Append(i.ToString(CultureInfo.InvariantCulture));
				else sb.Append('s').Append('\t').Append(Escape(key)).Append('\t').Append(Escape((string)v));
				sb.Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			string tmp = path + ".tmp";
			File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
			File.Move(tmp, path, true);
		}

		static void Load()
		{
			foreach (string line in File.ReadAllText(path, Encoding.UTF8).Split('\n'))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3 || parts[0].Length != 1) continue;
				string key = Unescape(parts[1]);
				switch (parts[0][0])
				{
					case 'f':
						if (float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) store[key] = f;
						break;
					case 'i':
						if (int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) store[key] = i;
						break;
					case 's':
						store[key] = Unescape(parts[2]);
						break;
				}
			}
		}

		static string Escape(string s)
		{
			var sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c == '\\') sb.Append("\\\\");
				else if (c < ' ' || c == '\x7f' || char.IsSurrogate(c)) sb.Append("\\u").Append(((int)c).ToString("X4"));
				else sb.Append(c);
			}
			return sb.ToString();
		}

		static string Unescape(string s)
		{
			var sb = new StringBuilder(s.Length);
			for (int k = 0; k < s.Length; k++)
			{
				char c = s[k];
				if (c != '\\' || k + 1 >= s.Length) { sb.Append(c); continue; }
				char n = s[++k];
				if (n == 'u' && k + 4 < s.Length)
				{
					sb.Append((char)int.Parse(s.Substring(k + 1, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
					k += 4;
				}
				else sb.Append(n);
			}
			return sb.ToString();
		}
	}
}
