using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Fenvevo.Host.HostController
{
	/// <summary>
	/// A setup information (INF) file read into its sections: each line a key and a value, with the
	/// %tokens% of the [Strings] section put in, comments and line continuations taken out. Section
	/// and key names are compared without case.
	/// </summary>
	internal class InfFile
	{
		private readonly Dictionary<string, List<KeyValuePair<string, string>>> sections = new Dictionary<string, List<KeyValuePair<string, string>>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The file read as an INF; null when it cannot be read.
		/// </summary>
		public static InfFile Read(string path)
		{
			string text;
			try
			{
				text = File.ReadAllText(path, Encoding.Default);
			}
			catch (Exception)
			{
				return null;
			}
			InfFile inf = new InfFile();
			List<KeyValuePair<string, string>> section = null;
			string pending = "";
			foreach (string rawLine in text.Split('\n'))
			{
				string line = pending + StripComment(rawLine).Trim();
				pending = "";
				if (line.EndsWith("\\"))
				{
					pending = line.Substring(0, line.Length - 1);
					continue;
				}
				if (line.Length == 0)
				{
					continue;
				}
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					string name = line.Substring(1, line.Length - 2).Trim();
					if (!inf.sections.TryGetValue(name, out section))
					{
						section = new List<KeyValuePair<string, string>>();
						inf.sections[name] = section;
					}
					continue;
				}
				if (section == null)
				{
					// Text before the first section: no INF file.
					return null;
				}
				int equals = IndexOutsideQuotes(line, '=');
				string key = equals < 0 ? "" : line.Substring(0, equals).Trim();
				string value = equals < 0 ? line : line.Substring(equals + 1).Trim();
				section.Add(new KeyValuePair<string, string>(key, value));
			}
			inf.ExpandStrings();
			return inf;
		}

		/// <summary>
		/// True for the INF of a printer driver: a [Version] section with an INF signature and the
		/// Printer class.
		/// </summary>
		public bool IsPrinterDriverInf
		{
			get
			{
				string signature = Unquote(Value("Version", "Signature") ?? "");
				return string.Equals(Unquote(Value("Version", "Class") ?? ""), "Printer", StringComparison.OrdinalIgnoreCase) &&
					(string.Equals(signature, "$Windows NT$", StringComparison.OrdinalIgnoreCase) || string.Equals(signature, "$Chicago$", StringComparison.OrdinalIgnoreCase));
			}
		}

		/// <summary>
		/// The lines of a section, in order; empty when the file has no such section.
		/// </summary>
		public List<KeyValuePair<string, string>> Section(string name)
		{
			List<KeyValuePair<string, string>> section;
			return sections.TryGetValue(name, out section) ? section : new List<KeyValuePair<string, string>>();
		}

		/// <summary>
		/// The value of the first line of the section with this key; null when there is none.
		/// </summary>
		public string Value(string section, string key)
		{
			foreach (KeyValuePair<string, string> line in Section(section))
			{
				if (string.Equals(Unquote(line.Key), key, StringComparison.OrdinalIgnoreCase))
				{
					return line.Value;
				}
			}
			return null;
		}

		/// <summary>
		/// The comma-separated fields of a value, each trimmed and without its quotes.
		/// </summary>
		public static List<string> Fields(string value)
		{
			List<string> fields = new List<string>();
			int comma;
			while ((comma = IndexOutsideQuotes(value, ',')) >= 0)
			{
				fields.Add(Unquote(value.Substring(0, comma)));
				value = value.Substring(comma + 1);
			}
			fields.Add(Unquote(value));
			return fields;
		}

		public static string Unquote(string text)
		{
			text = text.Trim();
			if (text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\""))
			{
				text = text.Substring(1, text.Length - 2).Replace("\"\"", "\"");
			}
			return text;
		}

		private static string StripComment(string line)
		{
			int semicolon = IndexOutsideQuotes(line, ';');
			return semicolon < 0 ? line : line.Substring(0, semicolon);
		}

		private static int IndexOutsideQuotes(string text, char c)
		{
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '"')
				{
					quoted = !quoted;
				}
				else if (text[i] == c && !quoted)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Puts the values of the [Strings] section in for the %tokens% of every other line; %% is a
		/// percent sign.
		/// </summary>
		private void ExpandStrings()
		{
			Dictionary<string, string> strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (KeyValuePair<string, string> line in Section("Strings"))
			{
				strings[Unquote(line.Key)] = Unquote(line.Value);
			}
			foreach (KeyValuePair<string, List<KeyValuePair<string, string>>> section in sections)
			{
				if (string.Equals(section.Key, "Strings", StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				for (int i = 0; i < section.Value.Count; i++)
				{
					section.Value[i] = new KeyValuePair<string, string>(Expand(section.Value[i].Key, strings), Expand(section.Value[i].Value, strings));
				}
			}
		}

		private static string Expand(string text, Dictionary<string, string> strings)
		{
			StringBuilder result = new StringBuilder();
			int start = 0;
			int open;
			while ((open = text.IndexOf('%', start)) >= 0)
			{
				int close = text.IndexOf('%', open + 1);
				if (close < 0)
				{
					break;
				}
				result.Append(text, start, open - start);
				string token = text.Substring(open + 1, close - open - 1);
				string value;
				if (token.Length == 0)
				{
					result.Append('%');
				}
				else if (strings.TryGetValue(token, out value))
				{
					result.Append(value);
				}
				else
				{
					result.Append(text, open, close - open + 1);
				}
				start = close + 1;
			}
			result.Append(text, start, text.Length - start);
			return result.ToString();
		}
	}
}
