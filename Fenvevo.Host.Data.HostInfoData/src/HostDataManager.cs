using System;
using System.Collections.Generic;
using System.Data;
using System.Net;

namespace Fenvevo.Host.Data.HostInfoData
{
	/// <summary>
	/// Looks hosts and drivers up in the inventory and changes a host's rows. The inventory is the
	/// HostInfoDataSet that its owner hands over through DataSet; until then nothing is found.
	/// Every call locks the data set.
	/// </summary>
	public class HostDataManager
	{
		private static HostDataManager instance = new HostDataManager();

		public static HostDataManager Instance
		{
			get { return instance; }
		}

		private log4net.ILog logger = log4net.LogManager.GetLogger("fenvevo.log");
		private HostInfoDataSet dataSet;

		public HostInfoDataSet DataSet
		{
			get { return dataSet; }
			set { dataSet = value; }
		}

		/// <summary>
		/// The stored host of this name, or null.
		/// </summary>
		public HostValue GetHostById(string hostName)
		{
			HostInfoDataSet data = dataSet;
			if (data == null)
				return null;
			lock (data)
			{
				DataRow row = data.HostTable.Rows.Find(hostName);
				if (row == null)
					return null;

				HostValue host = new HostValue();
				host.HostName = Text(row, HostDataConstant.COL_HOST_NAME);
				host.IpAddress = Text(row, HostDataConstant.COL_IP_ADDRESS);
				host.OsInfo = Text(row, HostDataConstant.COL_OS_INFO);
				host.BitType = Text(row, HostDataConstant.COL_BIT_TYPE);
				host.MacAddress = Text(row, HostDataConstant.COL_MAC_ADDRESS);
				host.Status = Text(row, HostDataConstant.COL_STATUS);
				host.Memory = row.IsNull(HostDataConstant.COL_MEMORY) ? 0 : (int) row[HostDataConstant.COL_MEMORY];
				return host;
			}
		}

		/// <summary>
		/// The stored driver of this name on this host, or null.
		/// </summary>
		public DriverValue GetDriverById(string driverName, string hostName)
		{
			HostInfoDataSet data = dataSet;
			if (data == null)
				return null;
			lock (data)
			{
				DataRow row = data.DriverTable.Rows.Find(new object[] { driverName, hostName });
				if (row == null)
					return null;

				DriverValue driver = new DriverValue();
				driver.DriverName = Text(row, HostDataConstant.COL_DRIVER_NAME);
				driver.HostName = Text(row, HostDataConstant.COL_HOST_NAME);
				driver.DriverVersion = Text(row, HostDataConstant.COL_DRIVER_VERSION);
				driver.Category = row.IsNull(HostDataConstant.COL_CATEGORY) ? 0 : (int) row[HostDataConstant.COL_CATEGORY];
				return driver;
			}
		}

		/// <summary>
		/// True when an excluded host has this name or IP address (case-insensitive).
		/// </summary>
		public bool IsHostExcluded(string hostNameOrIp)
		{
			HostInfoDataSet data = dataSet;
			if (data == null)
				return false;
			lock (data)
			{
				foreach (DataRow row in data.ExcludedHostTable.Rows)
				{
					if (string.Equals(Text(row, HostDataConstant.COL_HOST_NAME), hostNameOrIp, StringComparison.OrdinalIgnoreCase)
						|| string.Equals(Text(row, HostDataConstant.COL_IP_ADDRESS), hostNameOrIp, StringComparison.OrdinalIgnoreCase))
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Stores a polled host with its drivers and queues, replacing the rows it had. All rows
		/// take the host's name; a queue whose driver is not listed gets a driver row, so every
		/// queue has its (driver, host) row.
		/// </summary>
		public void UpdateHost(HostValue host, List<DriverValue> drivers, List<QueueValue> queues)
		{
			lock (dataSet)
			{
				RemoveHostRows(host.HostName);

				DataRow row = dataSet.HostTable.NewRow();
				row[HostDataConstant.COL_HOST_NAME] = host.HostName;
				row[HostDataConstant.COL_IP_ADDRESS] = Value(host.IpAddress);
				row[HostDataConstant.COL_IP_ADDRESS_FOR_SORT] = Value(IpAddressForSort(host.IpAddress));
				row[HostDataConstant.COL_OS_INFO] = Value(host.OsInfo);
				row[HostDataConstant.COL_BIT_TYPE] = Value(host.BitType);
				// Stored as HostInfoDataSource shows it: "-" instead of ":".
				row[HostDataConstant.COL_MAC_ADDRESS] = host.MacAddress == null ? (object) DBNull.Value : host.MacAddress.Replace(":", "-");
				row[HostDataConstant.COL_STATUS] = Value(host.Status);
				row[HostDataConstant.COL_MEMORY] = host.Memory;
				dataSet.HostTable.Rows.Add(row);

				foreach (DriverValue driver in drivers)
					AddDriver(host.HostName, driver.DriverName, driver.DriverVersion, driver.Category);

				foreach (QueueValue queue in queues)
				{
					AddDriver(host.HostName, queue.DriverName, null, 0);

					row = dataSet.QueueTable.NewRow();
					row[HostDataConstant.COL_QUEUE_NAME] = queue.QueueName;
					row[HostDataConstant.COL_SHARE_NAME] = Value(queue.ShareName);
					row[HostDataConstant.COL_DRIVER_NAME] = queue.DriverName;
					row[HostDataConstant.COL_HOST_NAME] = host.HostName;
					row[HostDataConstant.COL_PORT_NAME] = Value(queue.PortName);
					row[HostDataConstant.COL_COMMENTS] = Value(queue.Comments);
					row[HostDataConstant.COL_DEFAULT] = queue.Default;
					row[HostDataConstant.COL_OUTPUT_PDF] = queue.OutputPdf;
					row[HostDataConstant.COL_SECURITY_PACK] = queue.SecurityPack;
					row[HostDataConstant.COL_COLOR_OPTIMIZER] = queue.ColorOptimizer;
					dataSet.QueueTable.Rows.Add(row);
				}
			}
		}

		/// <summary>
		/// Removes a host with its drivers and queues.
		/// </summary>
		public void DeleteHost(string hostName)
		{
			lock (dataSet)
			{
				RemoveHostRows(hostName);
			}
		}

		/// <summary>
		/// Adds the host to the excluded hosts, with its stored IP address, and removes its rows, so
		/// that polling leaves it out from now on.
		/// </summary>
		public void ExcludeHost(string hostName)
		{
			lock (dataSet)
			{
				DataRow hostRow = dataSet.HostTable.Rows.Find(hostName);
				string ipAddress = hostRow == null ? "" : Text(hostRow, HostDataConstant.COL_IP_ADDRESS);
				RemoveHostRows(hostName);

				if (dataSet.ExcludedHostTable.Rows.Find(hostName) == null)
					dataSet.ExcludedHostTable.Rows.Add(hostName, ipAddress);
				logger.Debug("HostDataManager: excluded host " + hostName + " " + ipAddress);
			}
		}

		/// <summary>
		/// Adds the driver row unless the host has a driver of that name already.
		/// </summary>
		private void AddDriver(string hostName, string driverName, string driverVersion, int category)
		{
			if (dataSet.DriverTable.Rows.Find(new object[] { driverName, hostName }) != null)
				return;

			DataRow row = dataSet.DriverTable.NewRow();
			row[HostDataConstant.COL_DRIVER_NAME] = driverName;
			row[HostDataConstant.COL_DRIVER_VERSION] = Value(driverVersion);
			row[HostDataConstant.COL_HOST_NAME] = hostName;
			row[HostDataConstant.COL_CATEGORY] = category;
			dataSet.DriverTable.Rows.Add(row);
		}

		/// <summary>
		/// Removes the rows at once (not just marks them deleted), children first.
		/// </summary>
		private void RemoveHostRows(string hostName)
		{
			foreach (DataTable table in new DataTable[] { dataSet.QueueTable, dataSet.DriverTable, dataSet.HostTable })
			{
				for (int i = table.Rows.Count - 1; i >= 0; i--)
				{
					if (string.Equals(Text(table.Rows[i], HostDataConstant.COL_HOST_NAME), hostName, StringComparison.OrdinalIgnoreCase))
						table.Rows.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Each part of an IPv4 address padded to three digits, so that the text sorts as the
		/// address does: "127.0.0.10" becomes "127.000.000.010". Other text is kept.
		/// </summary>
		private static string IpAddressForSort(string ipAddress)
		{
			IPAddress address;
			if (ipAddress == null || !IPAddress.TryParse(ipAddress, out address) || address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
				return ipAddress;

			byte[] bytes = address.GetAddressBytes();
			return string.Format("{0:000}.{1:000}.{2:000}.{3:000}", bytes[0], bytes[1], bytes[2], bytes[3]);
		}

		private static string Text(DataRow row, string column)
		{
			return row.IsNull(column) ? "" : (string) row[column];
		}

		private static object Value(string text)
		{
			return text == null ? (object) DBNull.Value : text;
		}
	}
}
