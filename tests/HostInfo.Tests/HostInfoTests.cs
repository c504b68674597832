/*
 * Tests the host add-in end to end. The static constructor writes an XML list of three remote
 * hosts into a temporary workspace and points FENVEVO_REMOTE_HOSTS and FENVEVO_WORKSPACE at it.
 * Discover runs a single discovery shared by every test, guarded by a static flag, and waits until
 * the manager holds three hosts. Later tests read that shared state, and the refresh test also
 * changes it by adding a queue to HOST-B. WaitFor pumps the Windows Forms message queue while it
 * waits, because views and dialogs update through it. Host and FindRow look up rows in the views
 * the manager exposes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Fenvevo.Core.Services.Messaging;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.HostInfo.Gui;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Host.Services.HostPolling;
using Xunit;

namespace HostInfo.Tests
{
	/// <summary>
	/// The host add-in over the remote-host stand-in, with hosts and a workspace the tests write.
	/// </summary>
	public class HostInfoTests
	{
		/// <summary>
		/// Static, so every test in the class shares one workspace and one hosts file.
		/// </summary>
		private static readonly string workspace = Path.Combine(Path.GetTempPath(), "hostinfo-tests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Matches the account on HOST-A and HOST-B; HOST-C only accepts "other", so it is refused.
		/// </summary>
		private static readonly HostLoginInfo admin = new HostLoginInfo { UserName = "admin", Password = "Right-1", Domain = "LAB" };
		/// <summary>
		/// Not locked, because xUnit runs the tests of one class one after another.
		/// </summary>
		private static bool discovered;

		static HostInfoTests()
		{
			Directory.CreateDirectory(workspace);
			string hosts = Path.Combine(workspace, "hosts.xml");
			File.WriteAllText(hosts,
@"<RemoteHosts>
  <Host name='HOST-A' ip='127.0.30.1' os='Windows 10 Pro' servicePack='' systemType='x64-based PC' memoryMB='8192' mac='00:11:22:33:44:01' remoteAccess='true'>
    <Account user='admin' password='Right-1' domain='LAB' admin='true' />
    <Port name='IP_127.0.40.1' address='127.0.40.1' />
    <Driver name='Alpha Driver' version='1.2.0.0' category='KX' manufacturer='Alpha' />
    <Queue name='Alpha Queue' driver='Alpha Driver' port='IP_127.0.40.1' share='AQ' comment='first floor' default='true' />
  </Host>
  <Host name='HOST-B' ip='127.0.30.2' os='Windows 7 Professional' servicePack='Service Pack 1' systemType='X86-based PC' memoryMB='4096' mac='00:11:22:33:44:02' remoteAccess='true'>
    <Account user='admin' password='Right-1' domain='LAB' admin='true' />
    <Driver name='Beta Driver' version='2.0.0.0' category='UNKNOWN' manufacturer='Beta' />
    <Queue name='Beta Queue' driver='Beta Driver' port='LPT1:' share='' comment='' default='false' />
  </Host>
  <Host name='HOST-C' ip='127.0.30.3' os='Windows 10 Pro' servicePack='' systemType='x64-based PC' memoryMB='8192' mac='00:11:22:33:44:03' remoteAccess='true'>
    <Account user='other' password='Other-1' domain='LAB' admin='true' />
    <Driver name='Gamma Driver' version='3.0.0.0' category='KX' manufacturer='Gamma' />
  </Host>
</RemoteHosts>");
			Environment.SetEnvironmentVariable("FENVEVO_REMOTE_HOSTS", hosts);
			Environment.SetEnvironmentVariable("FENVEVO_WORKSPACE", workspace);
		}

		private static void WaitFor(Func<bool> condition)
		{
			// Up to 600 tries 50 ms apart, about 30 seconds; the final assert evaluates the
			// condition once more.
			for (int i = 0; i < 600 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			Assert.True(condition());
		}

		private static DataRow Host(string name)
		{
			// Tries the view's primary key first and, when that returns null, scans HOST_NAME.
			return HostInfoManager.Instance.GetHostViewData().Rows.Find(name) ?? FindRow(HostInfoManager.Instance.GetHostViewData(), "HOST_NAME", name);
		}

		private static DataRow FindRow(DataTable table, string column, string value)
		{
			foreach (DataRow row in table.Rows)
				if (value.Equals(row[column]))
					return row;
			return null;
		}

		/// <summary>
		/// HOST-A and HOST-B with the right account, HOST-C with an account it refuses.
		/// </summary>
		private static void Discover()
		{
			if (discovered)
				return;
			discovered = true;
			// HOST-B is reached by its IP address, while the others are reached by name.
			HostInfoManager.Instance.DiscoverHosts(new List<string> { "HOST-A", "127.0.30.2", "HOST-C" }, admin);

			// With no workbench window the responses are stored on the polling threads, under the manager.
			WaitFor(() => { lock (HostInfoManager.Instance) return HostInfoManager.Instance.GetAllHosts().Count == 3; });
		}

		[Fact]
		public void DiscoveryListsTheHostsWithTheirDriversAndQueues()
		{
			Discover();
			Assert.Equal("Connected", Host("HOST-A")["STATUS"]);
			// "x64-based PC" gives bit type 64, and colons in the MAC become dashes.
			Assert.Equal("64", Host("HOST-A")["BIT_TYPE"]);
			Assert.Equal("00-11-22-33-44-01", Host("HOST-A")["MAC_ADDRESS"]);
			Assert.Equal("Connected", Host("HOST-B")["STATUS"]);
			// HOST-C refused the account but is still listed as Disconnected, and none of its
			// drivers are stored.
			Assert.Equal("Disconnected", Host("HOST-C")["STATUS"]);

			DataRow queue = FindRow(HostInfoManager.Instance.GetQueueViewData(), "QUEUE_NAME", "Beta Queue");
			Assert.Equal("HOST-B", queue["HOST_NAME"]);
			// Queue rows carry their host's bit type; HOST-B's "X86-based PC" gives 32.
			Assert.Equal("32", queue["BIT_TYPE"]);
			Assert.Equal("1.2.0.0", FindRow(HostInfoManager.Instance.GetDriverViewData(), "DRIVER_NAME", "Alpha Driver")["DRIVER_VERSION"]);
			Assert.Null(FindRow(HostInfoManager.Instance.GetDriverViewData(), "DRIVER_NAME", "Gamma Driver"));
			// The account that found the host is kept for it; none for the refused one.
			Assert.Equal("admin", HostInfoManager.Instance.GetHostLoginInfo("HOST-A").UserName);
		}

		[Fact]
		public void QuickSearchNarrowsTheHostViewByQueueOrDriverName()
		{
			Discover();
			BaseViewControl control = (BaseViewControl) new HostManagerView().Content;
			// Quick search matches part of a queue or driver name regardless of case; an empty
			// text shows all three hosts again.
			control.QuickSearchText = "beta q";
			Assert.Equal(new[] { "HOST-B" }, control.GetAllItemIds());
			control.QuickSearchText = "alpha DRIVER";
			Assert.Equal(new[] { "HOST-A" }, control.GetAllItemIds());
			control.QuickSearchText = "";
			Assert.Equal(3, control.GetAllItemIds().Count);
		}

		[Fact]
		public void RefreshShowsTheHostsChangeAndTheInventoryIsReadBackAtTheNextStart()
		{
			Discover();
			// Adds a queue "Beta Second" on HOST-B; a return of 0 is required. RefreshHost polls
			// in the background, hence the wait.
			Assert.Equal(0, RemoteHosts.RemoteHostNetwork.Instance.AddPrinter("HOST-B", "admin", "Right-1", "LAB", "Beta Second", "Beta Driver", "LPT1:"));
			HostInfoManager.Instance.RefreshHost("HOST-B");
			WaitFor(() => FindRow(HostInfoManager.Instance.GetQueueViewData(), "QUEUE_NAME", "Beta Second") != null);

			// A new data source reads the stored inventory back: 3 hosts and 3 queues (Alpha
			// Queue, Beta Queue, Beta Second).
			HostInfoDataSet restarted = new HostInfoDataSet();
			new HostInfoDataSource(restarted);
			Assert.Equal(3, restarted.HostTable.Rows.Count);
			Assert.Equal(3, restarted.QueueTable.Rows.Count);
		}

		[Fact]
		public void QueueDetailsShowTheHostsQueues()
		{
			Discover();
			using (QueueInfoDialog dlg = new QueueInfoDialog("HOST-A", null))
			{
				dlg.Show();
				Control detail = dlg.Controls["txbDetail"];
				// The details are filled in the background, so the test waits for the text.
				WaitFor(() => detail.Text.Contains("Alpha Queue"));
				Assert.Contains("127.0.30.1", detail.Text);
				Assert.Contains("IP_127.0.40.1", detail.Text);
			}

			// Opened with no host selected, the dialog lets a host's response pass.
			HostManagerView view = HostInfoManager.Instance.HostView;
			// Clearing HostView opens the dialog with no host selected; the finally block restores
			// it, since the manager is shared.
			HostInfoManager.Instance.HostView = null;
			try
			{
				using (QueueInfoDialog dlg = new QueueInfoDialog())
				{
					dlg.Show();
					GlobalEventArgs response = new GlobalEventArgs(PollingManager.EVENT_HOST_POLLING_RESPONSE);
					response["host"] = HostDataManager.Instance.GetHostById("HOST-A");
					response["queue-list"] = new List<QueueValue>();
					// The response is handed to the dialog directly; with an empty queue list its
					// details stay empty.
					dlg.HandlePollingResponse(PollingManager.Instance, response);
					Assert.Equal("", dlg.Controls["txbDetail"].Text);
				}
			}
			finally
			{
				HostInfoManager.Instance.HostView = view;
			}
		}

		[Fact]
		public void ExportsTheHostsAndTheCurrentViewToXmlAndCsv()
		{
			Discover();
			ExportHost export = new ExportHost();
			string xml = Path.Combine(workspace, "hosts-export.xml");
			// The export is a serialized List<HostXml>, one entry per host with its queues and
			// drivers.
			export.StartExportHosts(xml);
			List<HostXml> hosts;
			using (FileStream stream = File.OpenRead(xml))
				hosts = (List<HostXml>) new XmlSerializer(typeof(List<HostXml>)).Deserialize(stream);
			HostXml hostA = hosts.Find(h => h.Host.HostName == "HOST-A");
			Assert.Equal("Alpha Queue", hostA.Queues[0].QueueName);
			Assert.Equal("Alpha Driver", hostA.Drivers[0].DriverName);

			// The workbench shows the host add-in's first view, the host view.
			using (WorkbenchForm form = new WorkbenchForm())
			{
				// Loads the add-ins from the test directory; the view exports below use the
				// workbench's active view.
				form.LoadAddIns(AppDomain.CurrentDomain.BaseDirectory);
				string csv = Path.Combine(workspace, "hosts-export.csv");
				export.StartExportHostsCsv(csv);
				string[] rows = File.ReadAllLines(csv);
				// The CSV starts with a header row, and the OS column joins the OS name with the
				// service pack.
				Assert.Equal("Status,Host name,IP address,Operating system,Bit type,MAC address,Memory (MB)", rows[0]);
				Assert.Contains("Connected,HOST-B,127.0.30.2,Windows 7 Professional Service Pack 1,32,00-11-22-33-44-02,4096", rows);

				Assert.IsType<HostManagerView>(form.ActiveManagerView);
				string viewCsv = Path.Combine(workspace, "view.csv");
				export.ExportViewCsv(viewCsv);
				string[] lines = File.ReadAllLines(viewCsv);
				// The header plus one line per host, three in all.
				Assert.Equal(4, lines.Length);
				Assert.Contains("Host name", lines[0]);
				Assert.Contains(lines, line => line.Contains("HOST-B,") && line.Contains("Disconnected") == false);
				string viewXml = Path.Combine(workspace, "view.xml");
				export.ExportViewXml(viewXml);
				Assert.Contains("<HOST_NAME>HOST-C</HOST_NAME>", File.ReadAllText(viewXml));
			}
		}
	}
}
