using System;
using System.Data;
using System.IO;
using Fenvevo.Core.Services.Configuration;

namespace Fenvevo.Host.Data.HostInfoData
{
	/// <summary>
	/// The host inventory: the host, driver, queue and excluded-host tables of HostDataConstant,
	/// kept as an XML file in the workspace folder. Drivers and queues are keyed by their name and
	/// their host's name; names compare case-insensitively, as Windows does.
	/// </summary>
	public class HostInfoDataSet
	{
		public const string DATA_FILE_NAME = "HostInfoData.xml";

		private DataSet hostDataSet = new DataSet("HOST_INFO_DATA");
		private string dataFile;

		public HostInfoDataSet()
		{
			// Parents come before children, so the XML file lists hosts before their drivers and
			// drivers before their queues.
			DataTable table = AddTable(HostDataConstant.TBL_HOST_HOST_INFO, HostDataConstant.COL_HOST_NAME, HostDataConstant.COL_IP_ADDRESS,
				HostDataConstant.COL_IP_ADDRESS_FOR_SORT, HostDataConstant.COL_OS_INFO, HostDataConstant.COL_BIT_TYPE,
				HostDataConstant.COL_MAC_ADDRESS, HostDataConstant.COL_STATUS);
			table.Columns.Add(HostDataConstant.COL_MEMORY, typeof(int));
			table.PrimaryKey = new DataColumn[] { table.Columns[HostDataConstant.COL_HOST_NAME] };

			table = AddTable(HostDataConstant.TBL_HOST_DRIVER_INFO, HostDataConstant.COL_DRIVER_NAME, HostDataConstant.COL_DRIVER_VERSION, HostDataConstant.COL_HOST_NAME);
			table.Columns.Add(HostDataConstant.COL_CATEGORY, typeof(int));
			table.PrimaryKey = new DataColumn[] { table.Columns[HostDataConstant.COL_DRIVER_NAME], table.Columns[HostDataConstant.COL_HOST_NAME] };

			table = AddTable(HostDataConstant.TBL_HOST_QUEUE_INFO, HostDataConstant.COL_QUEUE_NAME, HostDataConstant.COL_SHARE_NAME, HostDataConstant.COL_DRIVER_NAME,
				HostDataConstant.COL_HOST_NAME, HostDataConstant.COL_PORT_NAME, HostDataConstant.COL_COMMENTS);
			foreach (string column in new string[] { HostDataConstant.COL_DEFAULT, HostDataConstant.COL_OUTPUT_PDF, HostDataConstant.COL_SECURITY_PACK, HostDataConstant.COL_COLOR_OPTIMIZER })
				table.Columns.Add(column, typeof(bool));
			table.PrimaryKey = new DataColumn[] { table.Columns[HostDataConstant.COL_QUEUE_NAME], table.Columns[HostDataConstant.COL_HOST_NAME] };

			table = AddTable(HostDataConstant.TBL_EXCLUDED_HOST, HostDataConstant.COL_HOST_NAME, HostDataConstant.COL_IP_ADDRESS);
			table.PrimaryKey = new DataColumn[] { table.Columns[HostDataConstant.COL_HOST_NAME] };
		}

		private DataTable AddTable(string tableName, params string[] stringColumns)
		{
			DataTable table = hostDataSet.Tables.Add(tableName);
			foreach (string column in stringColumns)
				table.Columns.Add(column, typeof(string));
			return table;
		}

		public DataSet HostDataSet
		{
			get { return hostDataSet; }
		}

		public DataTable HostTable
		{
			get { return hostDataSet.Tables[HostDataConstant.TBL_HOST_HOST_INFO]; }
		}

		public DataTable QueueTable
		{
			get { return hostDataSet.Tables[HostDataConstant.TBL_HOST_QUEUE_INFO]; }
		}

		public DataTable DriverTable
		{
			get { return hostDataSet.Tables[HostDataConstant.TBL_HOST_DRIVER_INFO]; }
		}

		public DataTable ExcludedHostTable
		{
			get { return hostDataSet.Tables[HostDataConstant.TBL_EXCLUDED_HOST]; }
		}

		/// <summary>
		/// Picks the store: DATA_FILE_NAME in the workspace folder.
		/// </summary>
		public void InitDataFile()
		{
			dataFile = Path.Combine(Configuration.WorkspaceDirectory, DATA_FILE_NAME);
		}

		/// <summary>
		/// Loads the store; the tables stay empty when it does not exist yet.
		/// </summary>
		public void InitData()
		{
			if (File.Exists(dataFile))
				ReadXml(dataFile);
		}

		/// <summary>
		/// Fills joinedAll (the JOINED_ALL table of HostInfoDataSource) with one row per queue of each
		/// host, or one row for a host without queues, keeps the rows matching the DataTable.Select
		/// filter and sorts them by host name. Needs the data source's relations.
		/// </summary>
		public void GetHostsBySearchCriteria(DataTable joinedAll, string searchCriteria)
		{
			DataTable joined = joinedAll.Clone();
			lock (this)
			{
				foreach (DataRow hostRow in HostTable.Rows)
				{
					DataRow[] queueRows = hostRow.GetChildRows("HostQueue");
					if (queueRows.Length == 0)
						queueRows = new DataRow[] { null };

					foreach (DataRow queueRow in queueRows)
					{
						DataRow[] sources = { queueRow, queueRow == null ? null : queueRow.GetParentRow("DriverQueue"), hostRow };
						DataRow row = joined.NewRow();
						foreach (DataColumn column in joined.Columns)
						{
							// The first of queue, driver and host that has the column gives its value.
							foreach (DataRow source in sources)
							{
								if (source != null && source.Table.Columns.Contains(column.ColumnName))
								{
									row[column] = source[column.ColumnName];
									break;
								}
							}
						}
						joined.Rows.Add(row);
					}
				}
			}

			foreach (DataRow row in joined.Select(searchCriteria, HostDataConstant.COL_HOST_NAME))
				joinedAll.ImportRow(row);
		}

		/// <summary>
		/// Writes the four tables (not the joined views that share the DataSet) to xmlName; a
		/// relative name is taken in the workspace folder.
		/// </summary>
		public void WriteXml(string xmlName)
		{
			DataSet store = new DataSet(hostDataSet.DataSetName);
			lock (this)
			{
				foreach (DataTable table in new DataTable[] { HostTable, DriverTable, QueueTable, ExcludedHostTable })
					store.Tables.Add(table.Copy());
			}
			store.WriteXml(Path.Combine(Configuration.WorkspaceDirectory, xmlName));
		}

		/// <summary>
		/// Replaces the rows of the four tables with those of xmlName.
		/// </summary>
		public void ReadXml(string xmlName)
		{
			lock (this)
			{
				foreach (DataTable table in new DataTable[] { QueueTable, DriverTable, HostTable, ExcludedHostTable })
					table.Clear();
				hostDataSet.ReadXml(Path.Combine(Configuration.WorkspaceDirectory, xmlName), XmlReadMode.IgnoreSchema);
			}
		}
	}
}
