// Stand-in for Unity's PlayerPrefs: key/value settings kept in memory; the host loads and saves them as a text file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value ?? "";

		public static int GetInt(string key, int defaultValue = 0) =>
			values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") =>
			values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();

		// host API. One entry a line: type letter (i, s), tab, key, tab, value;
		// backslash, tab, CR, LF and lone surrogate halves in keys and values are written as \\ \t \r \n \uXXXX.
		public static void LoadFile(string path)
		{
			values.Clear();
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]), text = Unescape(parts[2]);
				switch (parts[0])
				{
					case "i": values[key] = int.Parse(text, CultureInfo.InvariantCulture); break;
					case "s": values[key] = text; break;
				}
			}
		}

		public static void SaveFile(string path)
		{
			var sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "i" : "s";
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
			}
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s)
		{
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\') sb.Append("\\\\");
				else if (c == '\t') sb.Append("\\t");
				else if (c == '\r') sb.Append("\\r");
				else if (c == '\n') sb.Append("\\n");
				else if (char.IsHighSurrogate(c) && i + 1 < s.Length && char.IsLowSurrogate(s[i + 1])) sb.Append(c).Append(s[++i]);
				else if (char.IsSurrogate(c)) sb.Append("\\u").Append(((int)c).ToString("X4")); // a lone half has no UTF-8 form
				else sb.Append(c);
			}
			return sb.ToString();
		}

		static string Unescape(string s)
		{
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					if (n == 'u' && i + 4 < s.Length)
					{
						sb.Append((char)int.Parse(s.Substring(i + 1, 4), NumberStyles.HexNumber));
						i += 4;
					}
					else
						sb.Append(n == 't' ? '\t' : n == 'r' ? '\r' : n == 'n' ? '\n' : n);
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
