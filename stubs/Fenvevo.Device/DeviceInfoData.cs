// Stand-in for the workbench's discovered-device cache (Fenvevo.Device.Data.DeviceInfoData): the
// devices of a data file (FENVEVO_DEVICE_DATA, or DeviceData/devices.xml beside this assembly) in
// an in-memory table, with each device's properties by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace Fenvevo.Device.Data.DeviceInfoData
{
	public static class DeviceInfoDBConstant
	{
		public const string DEVICE_INFO_TABLE = "DEV_DEVICE_INFO";
		public const string DEVICE_ID = "DEVICE_ID";

		/// <summary>
		/// The property name of a device table column: IP_ADDRESS is DEV_IPADDRESS.
		/// </summary>
		public static string GetPropertyName(string columnName)
		{
			return "DEV_" + columnName.Replace("_", "");
		}
	}

	/// <summary>
	/// A device's properties by property name.
	/// </summary>
	public class PropertyCollection
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public object this[string name]
		{
			get
			{
				object value;
				return values.TryGetValue(name, out value) ? value : null;
			}
			set { values[name] = value; }
		}

		public bool Contains(string name)
		{
			return values.ContainsKey(name);
		}

		public IEnumerable PropertyNames
		{
			get { return new List<string>(values.Keys); }
		}
	}

	public class ObjectEntry
	{
		private readonly string id;
		private readonly PropertyCollection properties = new PropertyCollection();

		public ObjectEntry(string id)
		{
			this.id = id;
		}

		public string ID
		{
			get { return id; }
		}

		public PropertyCollection Properties
		{
			get { return properties; }
		}
	}

	public static class DeviceInfoMemoryDB
	{
		public const string DataFileSetting = "FENVEVO_DEVICE_DATA";

		private static readonly object sync = new object();
		private static DataSet cacheDataSet;

		/// <summary>
		/// The cache: the table DEV_DEVICE_INFO, one row per device, a string column per property.
		/// </summary>
		public static DataSet CacheDataSet
		{
			get
			{
				lock (sync)
				{
					if (cacheDataSet == null)
						cacheDataSet = Load(DataFile);
					return cacheDataSet;
				}
			}
		}

		public static string DataFile
		{
			get
			{
				string file = Environment.GetEnvironmentVariable(DataFileSetting);
				if (string.IsNullOrEmpty(file))
					file = Path.Combine(Path.Combine(Path.GetDirectoryName(typeof(DeviceInfoMemoryDB).Assembly.Location), "DeviceData"), "devices.xml");
				return file;
			}
		}

		public static List<string> GetAllDeviceIds()
		{
			List<string> ids = new List<string>();
			lock (sync)
				foreach (DataRow row in DeviceTable.Rows)
					ids.Add((string) row[DeviceInfoDBConstant.DEVICE_ID]);
			return ids;
		}

		/// <summary>
		/// The device's properties by property name; null for an unknown device.
		/// </summary>
		public static ObjectEntry GetDeviceInfoEntry(string id)
		{
			lock (sync)
			{
				DataRow row = FindRow(id);
				if (row == null)
					return null;
				ObjectEntry entry = new ObjectEntry(id);
				foreach (DataColumn column in row.Table.Columns)
					if (!row.IsNull(column))
						entry.Properties[DeviceInfoDBConstant.GetPropertyName(column.ColumnName)] = row[column];
				return entry;
			}
		}

		/// <summary>
		/// The value of a column of the device's row; null for an unknown device or column.
		/// </summary>
		public static object GetPropertyByColumnName(string id, string columnName)
		{
			lock (sync)
			{
				DataRow row = FindRow(id);
				if (row == null || !row.Table.Columns.Contains(columnName) || row.IsNull(columnName))
					return null;
				return row[columnName];
			}
		}

		private static DataTable DeviceTable
		{
			get { return CacheDataSet.Tables[DeviceInfoDBConstant.DEVICE_INFO_TABLE]; }
		}

		private static DataRow FindRow(string id)
		{
			if (id == null)
				return null;
			return DeviceTable.Rows.Find(id);
		}

		/// <summary>
		/// Reads the Device elements of the file: each attribute is a column. A missing file gives
		/// an empty cache.
		/// </summary>
		private static DataSet Load(string file)
		{
			DataSet dataSet = new DataSet("DeviceInfo");
			DataTable table = dataSet.Tables.Add(DeviceInfoDBConstant.DEVICE_INFO_TABLE);
			table.PrimaryKey = new DataColumn[] { table.Columns.Add(DeviceInfoDBConstant.DEVICE_ID, typeof(string)) };
			if (!File.Exists(file))
			{
				log4net.LogManager.GetLogger("fenvevo.log").Debug("DeviceInfoMemoryDB: no device data " + file);
				return dataSet;
			}
			XmlDocument document = new XmlDocument();
			document.Load(file);
			foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("Device"))
			{
				DataRow row = table.NewRow();
				foreach (XmlAttribute attribute in element.Attributes)
				{
					if (!table.Columns.Contains(attribute.Name))
						table.Columns.Add(attribute.Name, typeof(string));
					row[attribute.Name] = attribute.Value;
				}
				table.Rows.Add(row);
			}
			return dataSet;
		}
	}
}
