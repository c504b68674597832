/*
 * Writes host inventory to files in three forms: an XML document of every known host with its
 * drivers and queues attached, a CSV table of host attributes, and whatever XML or CSV the active
 * host manager view produces. StartExportHosts fills resultHostList, groups drivers and queues
 * under the host whose name matches, then serializes the list. The CSV paths share a delimiter
 * chosen from the current thread's culture and quote fields through Str2CSV.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

using Fenvevo.Core.Workbench;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Device.Applications.CommonDeviceProperties;

namespace Fenvevo.Host.Applications.HostInfo
{
	#region member class HostXml declaration
	/// <summary>
	/// One host entry in the XML export; Timestamp defaults to the moment the object is created.
	/// </summary>
	public class HostXml
	{
		private HostValue host;
		public HostValue Host
		{
			set 
			{
				host = value;
			}
			get 
			{
				return host;
			}
		}
		
		private List<DriverValue> drivers = new List<DriverValue>();
		public List<DriverValue> Drivers
		{
			set
			{
				drivers = value;
			}
			get
			{
				return drivers;
			}
		}
		
		private List<QueueValue> queues = new List<QueueValue>();
		public List<QueueValue> Queues
		{
			set
			{
				queues = value;
			}
			get
			{
				return queues;
			}
		}
		
		
		private DateTime timestamp = DateTime.Now;
		public DateTime Timestamp
		{
			set
			{
				timestamp = value;
			}
			get
			{
				return timestamp;
			}
		}
	}
	#endregion
	
	public class ExportHost
	{
		/// <summary>
		/// targetPath and resultHostList are set by StartExportHosts and read by ExportHostToFile,
		/// so that method must only run after both are filled.
		/// </summary>
		private string targetPath;
		private List<HostXml> resultHostList;
		private string session;

		public ExportHost()
		{
			resultHostList = new List<HostXml>();
		}

		private void ExportHostToFile()
		{
			// The extra types are listed so the serializer knows the element types reachable from
			// List<HostXml>.
			XmlSerializer serializer = new XmlSerializer(typeof(List<HostXml>), 
			                                             new Type[] {typeof(HostXml), 
			                                             			typeof(HostValue), 
			                                             			typeof(List<string>),
			                                             			typeof(List<DriverValue>),
			                                             			typeof(List<QueueValue>),
			                                             			typeof(DriverValue),
			                                             			typeof(QueueValue)
			                                             			}
			                                            );
			
			// FileMode.Create truncates any existing file, and FileShare.None keeps other readers
			// and writers out while serializing.
			using(Stream stream = new FileStream(targetPath, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				serializer.Serialize(stream, resultHostList); 
			}
		}

		public void StartExportHosts(string targetPath)
		{
			this.targetPath = targetPath;
			// Clearing first means repeated exports on the same instance do not accumulate hosts
			// from earlier runs.
			resultHostList.Clear();
			
			List<HostValue> hostCollection = HostInfoManager.Instance.GetAllHosts();
			List<DriverValue> driverCollection = HostInfoManager.Instance.GetAllDrivers();
			List<QueueValue> queueCollection = HostInfoManager.Instance.GetAllQueues();
			
			foreach(HostValue host in hostCollection)
			{
				HostXml hostXml = new HostXml();
				hostXml.Host = host;
				resultHostList.Add(hostXml);
			}
			
			// Host names are compared case-sensitively, and a driver goes only to the first entry
			// with the same name; a driver whose host name matches no entry is left out of the
			// export.
			foreach(DriverValue driver in driverCollection)
			{
				foreach(HostXml hostXml in resultHostList)
				{
					if(driver.HostName.Equals(hostXml.Host.HostName))
					{
						hostXml.Drivers.Add(driver);
						break;
					}
				}
			}	
			
			foreach(QueueValue queue in queueCollection)
			{
				foreach(HostXml hostXml in resultHostList)
				{
					if(queue.HostName.Equals(hostXml.Host.HostName))
					{
						hostXml.Queues.Add(queue);
						break;
					}
				}
			}
			
			ExportHostToFile();
		}
		
		public void StartExportHostsCsv(string targetPath)
		{
			List<HostValue> hostCollection = HostInfoManager.Instance.GetAllHosts();
			
			List<string> exportColumns = new List<string>();
			exportColumns.Add(LocalizeManager.GetLocalized("STATUS"));
			exportColumns.Add(LocalizeManager.GetLocalized("HOST_NAME"));
			exportColumns.Add(LocalizeManager.GetLocalized("IP_ADDRESS"));
			exportColumns.Add(LocalizeManager.GetLocalized("OS_INFO"));
			exportColumns.Add(LocalizeManager.GetLocalized("BIT_TYPE"));
			exportColumns.Add(LocalizeManager.GetLocalized("MAC_ADDRESS"));
			exportColumns.Add(LocalizeManager.GetLocalized("MEMORY"));
			
			// The header row is built from the localized column titles in the same order as the
			// fields written for each host below.
			string csvDelimiter = GetCsvDelimiter();
			string csvText = string.Empty;
			foreach(string column in exportColumns)
				csvText += Str2CSV(column) + csvDelimiter;
			// Drops the trailing delimiter; the delimiter is always one character, so one removal
			// suffices, e.g. "A,B," becomes "A,B".
			csvText = csvText.Remove(csvText.Length - 1);
			csvText += Environment.NewLine;
			
			
			
			foreach(HostValue host in hostCollection)
			{
				// Each data row needs no trim, because the last field is appended without a
				// delimiter before the line break.
				csvText += Str2CSV(host.Status) + csvDelimiter +
								Str2CSV(host.HostName) + csvDelimiter +
								Str2CSV(host.IpAddress) + csvDelimiter +
								Str2CSV(host.OsInfo) + csvDelimiter + 
								Str2CSV(host.BitType) + csvDelimiter +
								Str2CSV(host.MacAddress) + csvDelimiter +
								Str2CSV(host.Memory.ToString()) +
								Environment.NewLine;
			}	
					
			// The file is overwritten, since append is false, and written as UTF-8.
			StreamWriter sw = new StreamWriter(targetPath, false, System.Text.Encoding.UTF8);
			sw.Write(csvText);
			sw.Close();
		}

		/// <summary>
		/// The value must not be null. It is quoted only when it contains the delimiter, with embedded
		/// quotes doubled, so a"b,c becomes "a""b,c".
		/// </summary>
		internal static string Str2CSV(string value)
		{
			// The delimiter is looked up again on each call, so it follows the culture of the
			// calling thread.
			string csvDelimiter = GetCsvDelimiter();
			
			if (!value.Contains(csvDelimiter))
			    return value;
			else
			    return "\"" + value.Replace("\"", "\"\"") + "\"";
		}
		
		/// <summary>
		/// Returns a semicolon for cultures named "no", "nb-NO" or "nn-NO" and a comma for every
		/// other culture; the names are compared exactly, so e.g. "nb" alone gets a comma.
		/// </summary>
		internal static string GetCsvDelimiter()
		{
			string csvDelimiter = ",";
			string threadCurrentCultureName = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
			
			if(threadCurrentCultureName.Equals("no") || threadCurrentCultureName.Equals("nb-NO") || threadCurrentCultureName.Equals("nn-NO"))
				csvDelimiter = ";";
			
			return csvDelimiter;
		}
		
		public void ExportViewXml(string targetPath)
		{
			// Only a DefaultHostManagerView can export; if the active view is another type or
			// there is none, no file is written.
			DefaultHostManagerView manager = WorkbenchForm.Instance.ActiveManagerView as DefaultHostManagerView;
			if(manager != null)
			{
				string xml = manager.ExportViewXml();
				StreamWriter sw = new StreamWriter(targetPath, false, System.Text.Encoding.UTF8);
				sw.Write(xml);
				sw.Close();
			}
		}
		
		public void ExportViewCsv(string targetPath)
		{
			DefaultHostManagerView manager = WorkbenchForm.Instance.ActiveManagerView as DefaultHostManagerView;
			if(manager != null)
			{
				// The view builds the CSV itself, given the same culture-based delimiter the host
				// export uses.
				string csvDelimiter = GetCsvDelimiter();
				string csvString = manager.ExportViewCsv(csvDelimiter);
				StreamWriter sw = new StreamWriter(targetPath, false, System.Text.Encoding.UTF8);
				sw.Write(csvString);
				sw.Close();
			}
		}
	}
}
