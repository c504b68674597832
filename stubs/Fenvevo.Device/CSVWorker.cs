// Stand-in for the workbench's device-side list export and import (Fenvevo.Device common dialog
// kit): writes objects to a CSV file, one column per mapped property, and reads them back.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;

namespace Fenvevo.Device.Applications.CommonDeviceProperties.ExportImport
{
	public class CSVWorker
	{
		private static log4net.ILog logger = log4net.LogManager.GetLogger("fenvevo.log");

		private readonly string fileName;
		private readonly Dictionary<string, string> columnMapping;
		private readonly Type itemType;
		private readonly IProgressSender sender;

		/// <summary>
		/// columnMapping: the column headers of the file, each with the name of the item
		/// property it holds.
		/// </summary>
		public CSVWorker(string fileName, Dictionary<string, string> columnMapping, Type itemType, IProgressSender sender)
		{
			this.fileName = fileName;
			this.columnMapping = columnMapping;
			this.itemType = itemType;
			this.sender = sender;
		}

		/// <summary>
		/// The first lines of an exported file: what wrote it and when.
		/// </summary>
		public static string CreateHeader()
		{
			return "Exported:," + Quote(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + Environment.NewLine;
		}

		/// <summary>
		/// Writes the header text, the column headers and a line per item. On failure the sender
		/// gets the error and Result false.
		/// </summary>
		public void WriteToFile(List<object> items, string header)
		{
			try
			{
				StringBuilder sb = new StringBuilder(header);
				List<string> cells = new List<string>();
				foreach (string column in columnMapping.Keys)
					cells.Add(Quote(column));
				sb.Append(string.Join(",", cells.ToArray())).Append(Environment.NewLine);
				foreach (object item in items)
				{
					cells.Clear();
					foreach (string property in columnMapping.Values)
					{
						object value = itemType.GetProperty(property).GetValue(item, null);
						cells.Add(Quote(Convert.ToString(value)));
					}
					sb.Append(string.Join(",", cells.ToArray())).Append(Environment.NewLine);
				}
				File.WriteAllText(fileName, sb.ToString(), Encoding.UTF8);
				if (sender != null)
					sender.Result = true;
			}
			catch (Exception e)
			{
				Fail(0, e.Message);
			}
		}

		/// <summary>
		/// Reads the items after the line of column headers; each must have every mapped column.
		/// Null when the file cannot be read or a line is wrong (the sender gets the line and the
		/// error).
		/// </summary>
		public List<object> ReadCSV()
		{
			string[] lines;
			try
			{
				lines = File.ReadAllLines(fileName, Encoding.UTF8);
			}
			catch (Exception e)
			{
				Fail(0, e.Message);
				return null;
			}
			Dictionary<string, int> indexes = null;
			List<object> items = new List<object>();
			for (int n = 0; n < lines.Length; n++)
			{
				if (lines[n].Trim().Length == 0)
					continue;
				List<string> cells = Split(lines[n]);
				if (indexes == null)
				{
					// The lines before the column headers are the export's header text.
					if (!cells.Contains(new List<string>(columnMapping.Keys)[0]))
						continue;
					indexes = Indexes(cells, n + 1);
					if (indexes == null)
						return null;
					continue;
				}
				try
				{
					object item = Activator.CreateInstance(itemType);
					foreach (KeyValuePair<string, string> column in columnMapping)
					{
						PropertyInfo property = itemType.GetProperty(column.Value);
						string text = indexes[column.Key] < cells.Count ? cells[indexes[column.Key]] : "";
						property.SetValue(item, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text), null);
					}
					items.Add(item);
				}
				catch (Exception e)
				{
					Fail(n + 1, e.Message);
					return null;
				}
			}
			if (indexes == null)
			{
				Fail(0, LocalizeManager.GetLocalized("The file has no line of column headers."));
				return null;
			}
			return items;
		}

		private Dictionary<string, int> Indexes(List<string> cells, int lineNumber)
		{
			Dictionary<string, int> indexes = new Dictionary<string, int>();
			foreach (string column in columnMapping.Keys)
			{
				int index = cells.IndexOf(column);
				if (index < 0)
				{
					Fail(lineNumber, LocalizeManager.GetLocalized("Missing column:") + " " + column);
					return null;
				}
				indexes[column] = index;
			}
			return indexes;
		}

		private void Fail(int lineNumber, string message)
		{
			logger.Debug("CSVWorker " + fileName + ":" + lineNumber + ": " + message);
			if (sender == null)
				return;
			sender.Result = false;
			sender.SendMessage(Path.GetFileName(fileName) + "\t" + (lineNumber > 0 ? lineNumber.ToString() : "") + "\t" + message, ProgressSenderIconList.Error);
		}

		private static string Quote(string text)
		{
			if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
				return text;
			return "\"" + text.Replace("\"", "\"\"") + "\"";
		}

		/// <summary>
		/// The cells of a CSV line; quoted cells may hold commas and doubled quotes.
		/// </summary>
		private static List<string> Split(string line)
		{
			List<string> cells = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
					{
						cell.Append('"');
						i++;
					}
					else if (c == '"')
						quoted = false;
					else
						cell.Append(c);
				}
				else if (c == '"')
					quoted = true;
				else if (c == ',')
				{
					cells.Add(cell.ToString());
					cell.Length = 0;
				}
				else
					cell.Append(c);
			}
			cells.Add(cell.ToString());
			return cells;
		}
	}

	public static class CommonOperations
	{
		/// <summary>
		/// Gives the progress window the columns of the file messages: file, line, message.
		/// </summary>
		public static void SetProgressFileColumns(LoadingWindow window)
		{
			window.SetColumns(new string[] { LocalizeManager.GetLocalized("File"), LocalizeManager.GetLocalized("Line"), LocalizeManager.GetLocalized("Message") });
		}
	}
}
