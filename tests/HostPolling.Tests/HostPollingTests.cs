/*
 * Tests host polling and the driver file readers. The constructor writes Hosts to a temporary
 * file, points FENVEVO_REMOTE_HOSTS at it and gives HostDataManager a fresh data set; Dispose
 * clears the variable and deletes the file. Poll makes one synchronous PollHost call of a chosen
 * type. The discovery test instead queues StartPolling calls under a session and counts the
 * response and finished events the event manager raises for that session. The theory and the last
 * test read files from a DriverPackage folder under the test's base directory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Fenvevo.Core.Services.Messaging;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Host.HostController;
using Fenvevo.Host.Services.HostPolling;
using Xunit;

namespace HostPolling.Tests
{
	public class HostPollingTests : IDisposable
	{
		/// <summary>
		/// PC-A64 has an administrator and a non-administrator account plus two copies of KX One
		/// for different environments. PC-B32 is an x86 host, and PC-OFF has remote access turned
		/// off.
		/// </summary>
		private const string Hosts = @"<RemoteHosts>
  <Host name='PC-A64' ip='127.0.30.1' os='Windows 10 Pro' servicePack='' systemType='x64-based PC' memoryMB='8192' mac='00:11:22:33:44:01'>
    <Account user='admin' password='pw' domain='LAB' admin='true' />
    <Account user='clerk' password='pw' domain='LAB' admin='false' />
    <Port name='IP_127.0.40.1' address='127.0.40.1' />
    <Driver name='KX One' version='7.2.1.0' category='KX' manufacturer='Jalrovik' />
    <Driver name='KX One' version='7.0.0.0' category='KX' manufacturer='Jalrovik' environment='Windows NT x86' />
    <Driver name='Mini' version='3.0.0.1' category='V3_EMF_MINI_DRIVER' manufacturer='Jalrovik' />
    <Queue name='Q1' driver='KX One' port='IP_127.0.40.1' share='Q1S' comment='hall' default='true'>
      <Setting name='Plugin.OutputPDF' value='1' />
      <Setting name='Plugin.ColorOptimizer' value='1' />
    </Queue>
    <Queue name='Q2' driver='Mini' port='LPT1:' share='' comment='' default='false'>
      <Setting name='Plugin.OutputPDF' value='1' />
    </Queue>
  </Host>
  <Host name='PC-B32' ip='127.0.30.2' os='Windows 7 Professional' servicePack='Service Pack 1' systemType='X86-based PC' memoryMB='4096' mac='00:11:22:33:44:02'>
    <Account user='admin' password='pw' domain='LAB' admin='true' />
    <Driver name='KX One' version='7.0.0.0' category='KX' manufacturer='Jalrovik' />
    <Queue name='Q3' driver='KX One' port='LPT1:' share='' comment='' default='true' />
  </Host>
  <Host name='PC-OFF' ip='127.0.30.3' os='Windows 10 Pro' servicePack='' systemType='x64-based PC' memoryMB='8192' mac='00:11:22:33:44:03' remoteAccess='false'>
    <Account user='admin' password='pw' domain='LAB' admin='true' />
  </Host>
</RemoteHosts>";

		/// <summary>
		/// GetTempFileName creates an empty file with a unique name for each test instance; the
		/// constructor then fills it.
		/// </summary>
		private readonly string dataFile = Path.GetTempFileName();

		public HostPollingTests()
		{
			File.WriteAllText(dataFile, Hosts);
			Environment.SetEnvironmentVariable("FENVEVO_REMOTE_HOSTS", dataFile);
			HostDataManager.Instance.DataSet = new HostInfoDataSet();
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("FENVEVO_REMOTE_HOSTS", null);
			File.Delete(dataFile);
		}

		/// <summary>
		/// The user defaults to admin, and the domain is always LAB.
		/// </summary>
		private static PollingResponse Poll(string host, string password, int type, string user = "admin")
		{
			PollingParam param = new PollingParam();
			param.HostNameOrIP = host;
			param.UserName = user;
			param.Password = password;
			param.Domain = "LAB";
			param.PollingType = type;
			return PollingManager.Instance.PollHost(param);
		}

		[Fact]
		public void PollingAnAdministeredHostReturnsItConnectedWithDriversAndQueues()
		{
			PollingResponse response = Poll("127.0.30.1", "pw", PollingParam.POLLING_TYPE_REFRESH_EXTRA);
			HostValue host = response.HostValue;
			// OsInfo is compared trimmed: it is built from the OS and the service pack, as PC-B32
			// below shows, and this host's service pack is empty.
			Assert.Equal(new[] { "PC-A64", "127.0.30.1", "Windows 10 Pro", "64", "00:11:22:33:44:01", "Connected" },
				new[] { host.HostName, host.IpAddress, host.OsInfo.Trim(), host.BitType, host.MacAddress, host.Status });
			Assert.Equal(8192, host.Memory);
			// The x86 copy of the KX driver is not the host's own environment, so each driver is listed once.
			Assert.Equal(new[] { "KX One 7.2.1.0 0", "Mini 3.0.0.1 2" }, response.DriverList.ConvertAll(d => d.DriverName + " " + d.DriverVersion + " " + d.Category));
			QueueValue q1 = response.QueueList.Find(q => q.QueueName == "Q1");
			QueueValue q2 = response.QueueList.Find(q => q.QueueName == "Q2");
			// Q1's OutputPDF and ColorOptimizer settings are 1 and so read as true; it has no
			// security pack setting, so that reads false.
			Assert.Equal(new object[] { "KX One", "IP_127.0.40.1", "Q1S", "hall", true, true, false, true },
				new object[] { q1.DriverName, q1.PortName, q1.ShareName, q1.Comments, q1.Default, q1.OutputPdf, q1.SecurityPack, q1.ColorOptimizer });
			// Plug-ins are read for KX drivers only.
			Assert.False(q2.Default || q2.OutputPdf);

			PollingResponse lab = Poll("PC-B32", "pw", PollingParam.POLLING_TYPE_REFRESH);
			// "X86-based PC" gives 32, and the service pack is appended to the OS name.
			Assert.Equal(new[] { "32", "Windows 7 Professional Service Pack 1" }, new[] { lab.HostValue.BitType, lab.HostValue.OsInfo });
			Assert.Equal("KX One 7.0.0.0", lab.DriverList[0].DriverName + " " + lab.DriverList[0].DriverVersion);
		}

		[Fact]
		public void HostsThatCannotBeAdministeredAreDisconnectedOrLeftOut()
		{
			// A wrong password: the host answers access denied and keeps its name and address.
			PollingResponse denied = Poll("127.0.30.1", "wrong", PollingParam.POLLING_TYPE_DISCOVERY);
			// The same result comes back whether the host is addressed by IP or by name.
			Assert.Equal(new[] { "PC-A64", "127.0.30.1", "Disconnected" }, new[] { denied.HostValue.HostName, denied.HostValue.IpAddress, denied.HostValue.Status });
			denied = Poll("PC-A64", "wrong", PollingParam.POLLING_TYPE_REFRESH);
			Assert.Equal(new[] { "PC-A64", "127.0.30.1", "Disconnected" }, new[] { denied.HostValue.HostName, denied.HostValue.IpAddress, denied.HostValue.Status });
			// An account that may log on but not administer.
			PollingResponse clerk = Poll("127.0.30.1", "pw", PollingParam.POLLING_TYPE_REFRESH, "clerk");
			Assert.Equal(new[] { "PC-A64", "127.0.30.1", "Disconnected" }, new[] { clerk.HostValue.HostName, clerk.HostValue.IpAddress, clerk.HostValue.Status });
			Assert.Empty(clerk.QueueList);

			// Remote access off, or no such host: left out of a discovery, Disconnected on a refresh.
			foreach (string host in new[] { "PC-OFF", "127.0.30.9" })
			{
				// A discovery returns null for these hosts, while a refresh returns a Disconnected
				// host under the name it was asked for.
				Assert.Null(Poll(host, "pw", PollingParam.POLLING_TYPE_DISCOVERY));
				PollingResponse refresh = Poll(host, "pw", PollingParam.POLLING_TYPE_REFRESH);
				Assert.Equal(new[] { host, "Disconnected" }, new[] { refresh.HostValue.HostName, refresh.HostValue.Status });
			}

			HostDataManager.Instance.ExcludeHost("PC-B32");
			// PC-B32 was excluded by name, yet discovering it by IP still returns null.
			Assert.Null(Poll("127.0.30.2", "pw", PollingParam.POLLING_TYPE_DISCOVERY));
		}

		[Fact]
		public void DiscoveryFiresOneResponsePerHostFoundAndOneFinishedEvent()
		{
			List<string> found = new List<string>();
			int finished = 0;
			ManualResetEvent done = new ManualResetEvent(false);
			// The session id lets the handlers ignore events from other sessions.
			string session = PollingManager.Instance.StartPollingSession();
			GlobalEventHandler onResponse = delegate(object sender, GlobalEventArgs e)
			{
				// The handlers run on polling threads, so the list is locked.
				lock (found)
					if ((string) e["session"] == session)
						found.Add(((HostValue) e["host"]).HostName);
			};
			GlobalEventHandler onFinished = delegate(object sender, GlobalEventArgs e)
			{
				if ((string) e["session"] == session)
				{
					Interlocked.Increment(ref finished);
					done.Set();
				}
			};
			IEventManager events = EventManagerFactory.GetEventManager();
			events.AddHandler(PollingManager.EVENT_HOST_POLLING_RESPONSE, onResponse);
			events.AddHandler(PollingManager.EVENT_HOST_POLLING_FINISHED, onFinished);
			try
			{
				// The stand-in's host list is held while the polls are queued, so that none ends
				// before the last one is queued (the session would finish in between).
				object remoteHosts = typeof(RemoteHosts.RemoteHostNetwork).GetField("hosts",
					System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(RemoteHosts.RemoteHostNetwork.Instance);
				lock (remoteHosts)
					foreach (string host in new[] { "127.0.30.1", "127.0.30.2", "127.0.30.3", "127.0.30.9" })
					{
						PollingParam param = new PollingParam();
						param.HostNameOrIP = host;
						param.UserName = "admin";
						param.Password = "pw";
						param.Domain = "LAB";
						param.PollingType = PollingParam.POLLING_TYPE_DISCOVERY;
						param.Session = session;
						PollingManager.Instance.StartPolling(param);
					}
				Assert.True(done.WaitOne(10000));
				// The pause gives a second finished event time to arrive before the count is
				// checked.
				Thread.Sleep(500);
				Assert.False(PollingManager.Instance.HasOngoingPolling(session));
				Assert.Equal(1, finished);
				lock (found)
				{
					found.Sort();
					// Only PC-A64 and PC-B32 answer; PC-OFF and the unknown address raise no
					// response event.
					Assert.Equal(new[] { "PC-A64", "PC-B32" }, found);
				}
			}
			finally
			{
				events.RemoveHandler(PollingManager.EVENT_HOST_POLLING_RESPONSE, onResponse);
				events.RemoveHandler(PollingManager.EVENT_HOST_POLLING_FINISHED, onFinished);
				// Handlers are removed and the session stopped even if an assert fails, because
				// the event manager and polling manager are shared.
				PollingManager.Instance.StopPollingSession(session);
			}
		}

		/// <summary>
		/// The environment, category, version and models come from the INF; the .mdx file gives
		/// Unknown, UNKNOWN and empty values.
		/// </summary>
		[Theory]
		[InlineData("KX_x86.inf", HostController.EEnvironment.x86, HostController.EDriverCategory.KX, "7.2.1015.0", "Jalrovik P-4020 KX|Jalrovik C-2550 KX")]
		[InlineData("KX_x64.inf", HostController.EEnvironment.x64, HostController.EDriverCategory.KX, "7.2.1015.0", "Jalrovik P-4020 KX|Jalrovik C-2550 KX")]
		[InlineData("Mini_x86_x64.inf", HostController.EEnvironment.none, HostController.EDriverCategory.V3_EMF_MINI_DRIVER, "3.2.0.0", "Jalrovik C-2550 Mini")]
		[InlineData("P4020.mdx", HostController.EEnvironment.Unknown, HostController.EDriverCategory.UNKNOWN, "", "")]
		public void InfReadersGiveEnvironmentCategoryVersionAndModels(string file, HostController.EEnvironment environment, HostController.EDriverCategory category, string version, string models)
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DriverPackage", file);
			HostController controller = HostController.Instance;
			ArrayList found = new ArrayList();
			controller.GetInfModels(path, ref found);
			Assert.Equal(environment, controller.GetInfDriverType(path));
			Assert.Equal(category, controller.GetInfDriverCategory(path));
			Assert.Equal(version, controller.GetInfVersion(path));
			Assert.Equal(models, string.Join("|", (string[]) found.ToArray(typeof(string))));
			// A manufacturer is expected only for the .inf files.
			Assert.Equal(file.EndsWith(".inf") ? "Jalrovik" : "", controller.GetManufacturer(path));
		}

		[Fact]
		public void ModelReadersReadTheModelsCapabilitiesFromTheInfAndTheModelFile()
		{
			HostController controller = HostController.Instance;
			string inf = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DriverPackage", "KX_x64.inf");
			string mdx = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DriverPackage", "P4020.mdx");
			// For the C-2550 KX model: colour, PDF version 17, login ID length 64, front panel,
			// extended user login 1 and maximum user name 0.
			Assert.Equal(new object[] { true, 17, 64, true, 1, 0 }, new object[] { controller.IsKxModelColor(inf, "Jalrovik C-2550 KX"), controller.GetKxModelPdfVersion(inf, "Jalrovik C-2550 KX"),
				controller.GetModelUserLoginIDLength(inf, "Jalrovik C-2550 KX"), controller.IsModelFrontPanel(inf, "Jalrovik C-2550 KX"), controller.GetModelExtUserLogin(inf, "Jalrovik C-2550 KX"), controller.GetModelMaxUserName(inf, "Jalrovik C-2550 KX") });
			Assert.Equal(new object[] { false, 16, 32, true }, new object[] { controller.IsKxModelColor(inf, "Jalrovik P-4020 KX"), controller.GetKxModelPdfVersion(inf, "Jalrovik P-4020 KX"),
				controller.GetModelMaxUserName(inf, "Jalrovik P-4020 KX"), controller.IsModelDisableReverseOrder(inf, "Jalrovik P-4020 KX") });
			Assert.Equal(new object[] { false, 16, 32, true, true }, new object[] { controller.IsMdxColor(mdx), controller.GetMdxPdfVersion(mdx),
				controller.GetMdxMaxUserName(mdx), controller.IsMdxSnmpSupport(mdx), controller.IsMdxDisableReverseOrder(mdx) });
			// A model the INF does not have, and a file that is no model description.
			Assert.False(controller.IsKxModelSnmpSupport(inf, "No Such Model"));
			// Asking an INF for an MDX PDF version gives 0.
			Assert.Equal(0, controller.GetMdxPdfVersion(inf));
		}
	}
}
