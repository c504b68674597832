/*
 * Builds table views of hosts, print queues and drivers from a HostInfoDataSet for display. The
 * constructor loads the data, rewrites MAC addresses, links queue and driver rows to their host
 * (and queues to drivers by driver name plus host name), then creates join tables through
 * DataSetHelper and fills the driver and queue views. The host view starts as a copy of the host
 * table and is rebuilt by RefreshHostData, either from every host or from hosts matched by a
 * search. Callers receive the tables themselves, and each refresh method locks its table while
 * clearing and refilling it. HostDataConstant holds the table, column and status names.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Fenvevo.Host.Data.HostInfoData
{
	public class HostInfoDataSource
	{
		private HostInfoDataSet hostDataSet;
		private DataSetHelper helper;
		private DataTable joinedHostTable;
		private DataTable joinedQueueTable;
		private DataTable joinedDriverTable;
		private DataTable joinedAllTable;
		
		public HostInfoDataSource(HostInfoDataSet hostDataSet)
		{
			this.hostDataSet = hostDataSet;
			// Both loads run before the relations are added, because adding a relation with
			// default constraints checks existing rows: host names must be unique in the host
			// table, and every queue or driver host name must exist there, or Add throws.
			hostDataSet.InitDataFile();
			hostDataSet.InitData();

			// Do not use ":", because Excel cannot handle ":" in a cell
			foreach (DataRow row in hostDataSet.HostTable.Rows)
			{
				string mac = row["MAC_ADDRESS"].ToString();
				if (mac.Contains(":"))
				{
					// For example "00:1A:2B:3C:4D:5E" becomes "00-1A-2B-3C-4D-5E"; values without
					// a colon are left unchanged.
					row["MAC_ADDRESS"] = mac.Replace(":", "-");
				}
			}


			helper = new DataSetHelper(hostDataSet.HostDataSet);

			// 1:n relationships
			hostDataSet.HostDataSet.Relations.Add("HostQueue", hostDataSet.HostTable.Columns["HOST_NAME"], hostDataSet.QueueTable.Columns["HOST_NAME"]);
			hostDataSet.HostDataSet.Relations.Add("HostDriver", hostDataSet.HostTable.Columns["HOST_NAME"], hostDataSet.DriverTable.Columns["HOST_NAME"]);
			// A composite key, so a queue matches a driver only when both the driver name and the
			// host name agree.
			hostDataSet.HostDataSet.Relations.Add("DriverQueue",
				new DataColumn[] {
								   hostDataSet.DriverTable.Columns["DRIVER_NAME"], 
								   hostDataSet.DriverTable.Columns["HOST_NAME"]
							   }, 
				new DataColumn[] {
									hostDataSet.QueueTable.Columns["DRIVER_NAME"],
									hostDataSet.QueueTable.Columns["HOST_NAME"]
								});

			// The prefixed columns, such as HostQueue.OS_INFO, name the relations added above, so
			// these tables can only be created after those relations exist.
			joinedQueueTable = helper.CreateJoinTable("JOINED_QUEUE", hostDataSet.QueueTable, "QUEUE_NAME, SHARE_NAME, DRIVER_NAME, HOST_NAME, HostQueue.OS_INFO, HostQueue.BIT_TYPE");
			joinedDriverTable = helper.CreateJoinTable("JOINED_DRIVER", hostDataSet.DriverTable, "DRIVER_NAME, DRIVER_VERSION, HOST_NAME, HostDriver.OS_INFO, HostDriver.BIT_TYPE");
			// This table is never returned to callers; RefreshHostData uses it as scratch space
			// for search results.
			joinedAllTable = helper.CreateJoinTable("JOINED_ALL", hostDataSet.QueueTable, "QUEUE_NAME, SHARE_NAME, DRIVER_NAME, DriverQueue.DRIVER_VERSION, HOST_NAME, HostQueue.OS_INFO, HostQueue.BIT_TYPE, HostQueue.IP_ADDRESS, HostQueue.IP_ADDRESS_FOR_SORT, HostQueue.MAC_ADDRESS, HostQueue.STATUS, HostQueue.MEMORY");
			// Copy takes both schema and rows, so later changes to the host table show up here
			// only after RefreshHostData runs.
			joinedHostTable = hostDataSet.HostTable.Copy();

			RefreshDriverData();
			RefreshQueueData();
		}

		public DataView GetExcludedHostViewData()
		{
			return hostDataSet.ExcludedHostTable.DefaultView;
		}

		public DataTable GetHostViewData()
		{
			return joinedHostTable;
		}

		public DataTable GetQueueViewData()
		{
			return joinedQueueTable;
		}

		public DataTable GetDriverViewData()
		{
			return joinedDriverTable;
		}

		public void Refresh()
		{

		}

		public void RefreshHostData(string searchCriteria)
		{
			// The lock guards only against another refresh running at the same time; the getters
			// hand out this table without locking it.
			lock (joinedHostTable)
			{
				joinedHostTable.Rows.Clear();

				// A null or empty search restores the full host list.
				if (searchCriteria == null || searchCriteria.Length<1)
				{
					foreach (DataRow row in hostDataSet.HostTable.Rows)
						joinedHostTable.ImportRow(row);
				}
				else
				{
					List<string> addedHosts = new List<string>();

					//──────────────────────────────────────────────────────

					joinedAllTable.Rows.Clear();		// Clear() method is needed because GetHostsBySearchCriteria adds its rows to the table.
					addedHosts.Clear();

					// The joined rows come from the queue table, so a host with several matching
					// queues appears once for each of them; for example, two matching queues on
					// host A give two rows but one host row.
					hostDataSet.GetHostsBySearchCriteria(joinedAllTable, searchCriteria);

					foreach (DataRow row in joinedAllTable.Rows)
					{
						string hostName = row["HOST_NAME"].ToString();
						// The first joined row for each host supplies the copied values, and later
						// rows for that host are skipped.
						if (addedHosts.Contains(hostName))
							continue;

						DataRow newRow = joinedHostTable.NewRow();
						newRow["HOST_NAME"]			= row["HOST_NAME"];
						newRow["IP_ADDRESS"]		= row["IP_ADDRESS"];
						newRow["IP_ADDRESS_FOR_SORT"] = row["IP_ADDRESS_FOR_SORT"];
						newRow["MAC_ADDRESS"]		= row["MAC_ADDRESS"];
						newRow["OS_INFO"]			= row["OS_INFO"];
						newRow["BIT_TYPE"]			= row["BIT_TYPE"];
						newRow["MEMORY"]			= row["MEMORY"];
						newRow["STATUS"]			= row["STATUS"];

						joinedHostTable.Rows.Add(newRow);
						addedHosts.Add(hostName);
					}
					//──────────────────────────────────────────────────────
				}
			}
		}

		public void RefreshDriverData()
		{
			lock (joinedDriverTable)
			{
				joinedDriverTable.Rows.Clear();
				// The driver view is rebuilt from the current driver table, which picks up OS and
				// bit type through the HostDriver relation.
				helper.InsertJoinInto(joinedDriverTable, hostDataSet.DriverTable, "DRIVER_NAME, DRIVER_VERSION, HOST_NAME, HostDriver.OS_INFO, HostDriver.BIT_TYPE", "", "");
			}
		}

		public void RefreshQueueData()
		{
			lock (joinedQueueTable)
			{
				joinedQueueTable.Rows.Clear();
				// The same rebuild for queues, with host details taken through the HostQueue
				// relation.
				helper.InsertJoinInto(joinedQueueTable, hostDataSet.QueueTable, "QUEUE_NAME, SHARE_NAME, DRIVER_NAME, HOST_NAME, HostQueue.OS_INFO, HostQueue.BIT_TYPE", "", "");
			}
		}

		public void WriteXml(string xmlName)
		{
			hostDataSet.WriteXml(xmlName);
		}

		public void ReadXml(string xmlName)
		{
			hostDataSet.ReadXml(xmlName);
		}
    }

	/// <summary>
	/// Table names, column names and status strings shared with the data set and its callers.
	/// </summary>
	public class HostDataConstant
	{
		// table name
		public const string TBL_HOST_HOST_INFO	= "HOST_HOST_INFO";
		public const string TBL_HOST_QUEUE_INFO = "HOST_QUEUE_INFO";
		public const string TBL_HOST_DRIVER_INFO = "HOST_DRIVER_INFO";
		public const string TBL_EXCLUDED_HOST	= "HOST_EXCLUDED_HOST";

		// column name
		// HostTable
		public const string COL_HOST_NAME				= "HOST_NAME";
		public const string COL_IP_ADDRESS				= "IP_ADDRESS";
        public const string COL_IP_ADDRESS_FOR_SORT     = "IP_ADDRESS_FOR_SORT";
        public const string COL_OS_INFO					= "OS_INFO";
		public const string COL_BIT_TYPE				= "BIT_TYPE";
		public const string COL_MAC_ADDRESS				= "MAC_ADDRESS";
		public const string COL_STATUS					= "STATUS";
        public const string COL_MEMORY                  = "MEMORY";

        // QueueTable
        public const string COL_QUEUE_ID                = "QUEUE_ID";
        public const string COL_QUEUE_NAME				= "QUEUE_NAME";
		public const string COL_DRIVER_NAME				= "DRIVER_NAME";
		public const string COL_SHARE_NAME				= "SHARE_NAME";
		public const string COL_PORT_NAME				= "PORT_NAME";
		public const string COL_COMMENTS				= "COMMENTS";
		public const string COL_DEFAULT					= "DEFAULT";
		public const string COL_OUTPUT_PDF				= "OUTPUT_PDF";
		public const string COL_SECURITY_PACK			= "SECURITY_PACK";
		public const string COL_COLOR_OPTIMIZER			= "COLOR_OPTIMIZER";

		// DriverTable
		public const string COL_DRIVER_VERSION			= "DRIVER_VERSION";
		public const string COL_CATEGORY				= "CATEGORY";
		public const string COL_PLUGIN					= "PLUGIN";

        // Host Status
        public const string STATUS_CONNECTED            = "Connected";
        public const string STATUS_NOT_CONNECTED        = "Disconnected";

        /// <summary>
        /// The same comma, given once as a string and once as a char.
        /// </summary>
        public const string KEY_SEPARATOR = ",";
        public const char CHAR_KEY_SEPARATOR = ','; 
	}
}
