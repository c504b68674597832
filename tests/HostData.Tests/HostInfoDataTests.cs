/*
 * Tests the host inventory store. HostDataManager's singleton writes polled hosts with their
 * drivers and queues into a HostInfoDataSet, and HostInfoDataSource builds joined queue, driver
 * and host views over it. HostDataManager.Instance.DataSet must point at the data set under test
 * before UpdateHost is called, and the Refresh calls must run before the views are read. Each test
 * instance sets FENVEVO_WORKSPACE to a fresh temporary directory and deletes it in Dispose, so a
 * store written by one test is never loaded by another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Fenvevo.Host.Data.HostInfoData;
using Xunit;

namespace HostData.Tests
{
	public class HostInfoDataTests : IDisposable
	{
		/// <summary>
		/// The GUID in "N" form (32 hex digits) makes the directory unique per test instance.
		/// </summary>
		private string workspace = Path.Combine(Path.GetTempPath(), "HostData.Tests." + Guid.NewGuid().ToString("N"));

		public HostInfoDataTests()
		{
			Environment.SetEnvironmentVariable("FENVEVO_WORKSPACE", workspace);
		}

		public void Dispose()
		{
			if (Directory.Exists(workspace))
				Directory.Delete(workspace, true);
		}

		// As the host inventory starts (the data source over the stored data set) and then stores two
		// polled hosts: pc01 (32-bit) with two queues, one of them on a driver the driver list
		// lacks, and pc02 (64-bit) with a driver and no queue.
		private static HostInfoDataSource StartAndPoll(HostInfoDataSet data)
		{
			HostInfoDataSource source = new HostInfoDataSource(data);
			HostDataManager.Instance.DataSet = data;
			HostDataManager.Instance.UpdateHost(
				new HostValue { HostName = "pc01", IpAddress = "127.0.0.11", OsInfo = "Windows XP SP3", BitType = "32", MacAddress = "00:1A:2B:3C:4D:5E", Status = "Connected", Memory = 512 },
				new List<DriverValue> { new DriverValue { HostName = "pc01", DriverName = "Driver A", DriverVersion = "1.0" } },
				new List<QueueValue> {
					new QueueValue { HostName = "pc01", QueueName = "Queue1", DriverName = "Driver A", PortName = "IP_127.0.0.5", Default = true },
					new QueueValue { HostName = "pc01", QueueName = "Queue2", DriverName = "Driver X", ShareName = "q2" } });
			HostDataManager.Instance.UpdateHost(
				new HostValue { HostName = "pc02", IpAddress = "127.0.0.12", OsInfo = "Windows 7", BitType = "64", MacAddress = "00:1A:2B:3C:4D:5F", Status = "Connected", Memory = 2048 },
				new List<DriverValue> { new DriverValue { HostName = "pc02", DriverName = "Driver B", DriverVersion = "2.0", Category = 4 } },
				new List<QueueValue>());
			// Rebuilds the driver, queue and host views after the updates; a null host filter
			// keeps every host.
			source.RefreshDriverData();
			source.RefreshQueueData();
			source.RefreshHostData(null);
			return source;
		}

		private static string[] Rows(DataTable table, params string[] columns)
		{
			// With no columns given, every column is used in table order.
			if (columns.Length == 0)
				columns = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
			// Each row becomes its values joined by "|", e.g. "pc01|00-1A-2B-3C-4D-5E", and the
			// strings are sorted so row order does not matter.
			return table.Rows.Cast<DataRow>().Select(r => string.Join("|", columns.Select(c => r[c].ToString()))).OrderBy(s => s).ToArray();
		}

		[Fact]
		public void DataSourceJoinsQueuesAndDriversWithTheirHostAndFindsHosts()
		{
			HostInfoDataSource source = StartAndPoll(new HostInfoDataSet());

			Assert.Equal(new[] { "Queue1|Driver A|pc01|Windows XP SP3|32", "Queue2|Driver X|pc01|Windows XP SP3|32" },
				Rows(source.GetQueueViewData(), "QUEUE_NAME", "DRIVER_NAME", "HOST_NAME", "OS_INFO", "BIT_TYPE"));
			// Driver X has no driver row of its own, only pc01's queue, so it shows with an empty
			// version and pc01's host columns.
			Assert.Equal(new[] { "Driver A|1.0|pc01|Windows XP SP3|32", "Driver B|2.0|pc02|Windows 7|64", "Driver X||pc01|Windows XP SP3|32" },
				Rows(source.GetDriverViewData()));
			// Colons in the MAC address become dashes in the host view.
			Assert.Equal(new[] { "pc01|00-1A-2B-3C-4D-5E", "pc02|00-1A-2B-3C-4D-5F" }, Rows(source.GetHostViewData(), "HOST_NAME", "MAC_ADDRESS"));

			// One row per host, whether found by a queue, by a queue's driver or, without queues, by its own columns.
			source.RefreshHostData("QUEUE_NAME LIKE 'queue*'");
			// 'queue*' matches Queue1 and Queue2 regardless of case, but both belong to pc01, so
			// the host appears once.
			Assert.Equal(new[] { "pc01|127.0.0.11|Windows XP SP3" }, Rows(source.GetHostViewData(), "HOST_NAME", "IP_ADDRESS", "OS_INFO"));
			source.RefreshHostData("DRIVER_NAME = 'Driver X'");
			Assert.Equal(new[] { "pc01" }, Rows(source.GetHostViewData(), "HOST_NAME"));
			source.RefreshHostData("BIT_TYPE = '64'");
			Assert.Equal(new[] { "pc02|127.000.000.012|2048" }, Rows(source.GetHostViewData(), "HOST_NAME", "IP_ADDRESS_FOR_SORT", "MEMORY"));
		}

		[Fact]
		public void StoreWrittenAsXmlIsLoadedAtTheNextStart()
		{
			HostInfoDataSet data = new HostInfoDataSet();
			HostInfoDataSource source = StartAndPoll(data);
			// An exclusion is added for a host that was never polled before the store is written.
			HostDataManager.Instance.ExcludeHost("pc09");
			source.WriteXml(HostInfoDataSet.DATA_FILE_NAME);

			HostInfoDataSet loaded = new HostInfoDataSet();
			// A new source over an empty data set reads back what was written, which is why each
			// test needs its own workspace.
			HostInfoDataSource loadedSource = new HostInfoDataSource(loaded);

			for (int i = 0; i < 4; i++)
				Assert.Equal(Rows(data.HostDataSet.Tables[i]), Rows(loaded.HostDataSet.Tables[i]));
			Assert.Equal(Rows(source.GetQueueViewData()), Rows(loadedSource.GetQueueViewData()));
		}

		[Fact]
		public void PollingAHostAgainReplacesItsRowsAndExcludingItRemovesThem()
		{
			HostInfoDataSet data = new HostInfoDataSet();
			StartAndPoll(data);
			HostDataManager manager = HostDataManager.Instance;

			// A host name in a different case still matches pc01: its driver and queues go because
			// the new lists are empty, while its host row stays as Disconnected, so there are
			// still two hosts.
			manager.UpdateHost(new HostValue { HostName = "PC01", IpAddress = "127.0.0.11", Status = "Disconnected" }, new List<DriverValue>(), new List<QueueValue>());
			Assert.False(manager.GetHostById("pc01").IsConnected);
			Assert.Null(manager.GetDriverById("Driver A", "pc01"));
			Assert.Equal(0, data.QueueTable.Rows.Count);
			Assert.Equal(2, data.HostTable.Rows.Count);

			Assert.Equal(4, manager.GetDriverById("Driver B", "pc02").Category);
			// Exclusion matches the host by name in any case and by IP address, and removes the
			// host together with its drivers.
			manager.ExcludeHost("pc02");
			Assert.True(manager.IsHostExcluded("PC02"));
			Assert.True(manager.IsHostExcluded("127.0.0.12"));
			Assert.False(manager.IsHostExcluded("pc01"));
			Assert.Null(manager.GetHostById("pc02"));
			Assert.Null(manager.GetDriverById("Driver B", "pc02"));
		}
	}
}
