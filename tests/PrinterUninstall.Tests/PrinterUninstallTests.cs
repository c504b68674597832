/*
 * Runs the driver view's uninstall command end to end and checks which drivers and queues remain
 * on each host. The static constructor writes a hosts XML file into a temporary workspace and sets
 * two environment variables to it. This happens before the fixture loads the add-ins, discovers
 * the four hosts and selects the driver view, which every test shares through static fields.
 * Uninstall selects driver ids and clicks the context menu entry, while a timer answers the
 * warning and reads the process wizard's result tree and report before closing it. Remote lists
 * what is left on a host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.HostInfo.Gui;
using ICSharpCode.Core;
using RemoteHosts;
using Xunit;
using static UiTests.UiSteps;

namespace PrinterUninstall.Tests
{
	/// <summary>
	/// The driver view's uninstall command, its warning, the process wizard and its workers, in the
	/// workbench with the add-ins, over the remote-host stand-in with hosts the tests write.
	/// </summary>
	public class PrinterUninstallTests : IClassFixture<PrinterUninstallTests.Workbench>
	{
		/// <summary>
		/// The workbench with the add-ins, the four hosts discovered, the driver view shown.
		/// </summary>
		public class Workbench : IDisposable
		{
			/// <summary>
			/// Touching admin and the static fields runs the static constructor first, so the
			/// environment variables are set before the add-ins load.
			/// </summary>
			public Workbench()
			{
				workbench = new WorkbenchForm();
				workbench.LoadAddIns(AppDomain.CurrentDomain.BaseDirectory);
				workbench.Show();
				HostInfoManager.Instance.DiscoverHosts(new List<string> { "HOST-A", "HOST-B", "HOST-C", "HOST-D" }, admin);
				// The XML holds six Driver elements, two of them Alpha Driver on HOST-A in
				// different environments; discovery counts as finished when five drivers are
				// listed.
				WaitFor(() => HostInfoManager.Instance.GetAllDrivers().Count == 5);
				TreeView navigation = Find<TreeView>(workbench);
				// Selecting the node whose Tag is the driver manager view makes it the active view
				// that the next line reads.
				foreach (TreeNode node in navigation.Nodes)
					if (node.Tag is DriverManagerView)
						navigation.SelectedNode = node;
				driverView = (BaseViewControl) workbench.ActiveManagerView.Content;
			}

			public void Dispose()
			{
				// Each view's content is disposed before the workbench closes.
				foreach (AbstractManagerView view in workbench.ManagerViews)
					view.Content.Dispose();
				workbench.Close();
			}
		}

		private static readonly string workspace = Path.Combine(Path.GetTempPath(), "uninstall-tests-" + Guid.NewGuid().ToString("N"));
		private static readonly HostLoginInfo admin = new HostLoginInfo { UserName = "admin", Password = "Right-1", Domain = "LAB" };
		/// <summary>
		/// Static, so the fixture sets these once and every per-test instance reads the same
		/// workbench and view.
		/// </summary>
		private static WorkbenchForm workbench;
		private static BaseViewControl driverView;

		private readonly List<string> messages = new List<string>();
		private readonly List<string> tree = new List<string>();
		/// <summary>
		/// Stays null until the wizard finishes, which also keeps AnswerDialogs from reading the
		/// wizard twice.
		/// </summary>
		private string report;

		static PrinterUninstallTests()
		{
			Directory.CreateDirectory(workspace);
			string hosts = Path.Combine(workspace, "hosts.xml");
			// HOST-A also holds a driver and queue that must survive; HOST-B's driver category
			// differs from the others.
			File.WriteAllText(hosts,
@"<RemoteHosts>
  <Host name='HOST-A' ip='127.0.30.1' os='Windows 10 Pro' servicePack='' systemType='x64-based PC' memoryMB='8192' mac='00:11:22:33:44:01' remoteAccess='true'>
    <Account user='admin' password='Right-1' domain='LAB' admin='true' />
    <Driver name='Alpha Driver' version='1.0.0.0' category='KX' manufacturer='Alpha' />
    <Driver name='Alpha Driver' version='1.0.0.0' category='KX' manufacturer='Alpha' environment='Windows NT x86' />
    <Driver name='Keep Driver' version='1.0.0.0' category='KX' manufacturer='Alpha' />
    <Queue name='Alpha Queue' driver='Alpha Driver' port='LPT1:' share='' comment='' default='true' />
    <Queue name='Keep Queue' driver='Keep Driver' port='LPT1:' share='' comment='' default='false' />
  </Host>
  <Host name='HOST-B' ip='127.0.30.2' os='Windows 7 Professional' servicePack='' systemType='X86-based PC' memoryMB='4096' mac='00:11:22:33:44:02' remoteAccess='true'>
    <Account user='admin' password='Right-1' domain='LAB' admin='true' />
    <Driver name='Beta Driver' version='2.0.0.0' category='UNKNOWN' manufacturer='Beta' />
    <Queue name='Beta Queue' driver='Beta Driver' port='LPT1:' share='' comment='' default='true' />
  </Host>
  <Host name='HOST-C' ip='127.0.30.3' os='Windows 10 Pro' servicePack='' systemType='x64-based PC' memoryMB='8192' mac='00:11:22:33:44:03' remoteAccess='true'>
    <Account user='admin' password='Right-1' domain='LAB' admin='true' />
    <Driver name='Gamma Driver' version='3.0.0.0' category='KX' manufacturer='Gamma' />
    <Queue name='Gamma Queue' driver='Gamma Driver' port='LPT1:' share='' comment='' default='true' />
  </Host>
  <Host name='HOST-D' ip='127.0.30.4' os='Windows 7 Professional' servicePack='' systemType='X86-based PC' memoryMB='4096' mac='00:11:22:33:44:04' remoteAccess='true'>
    <Account user='admin' password='Right-1' domain='LAB' admin='true' />
    <Driver name='Delta Driver' version='4.0.0.0' category='KX' manufacturer='Delta' />
    <Queue name='Delta Queue' driver='Delta Driver' port='LPT1:' share='' comment='' default='true' />
  </Host>
</RemoteHosts>");
			Environment.SetEnvironmentVariable("FENVEVO_REMOTE_HOSTS", hosts);
			Environment.SetEnvironmentVariable("FENVEVO_WORKSPACE", workspace);
		}

		/// <summary>
		/// Searches direct children only and returns the first control of type T, or null when
		/// there is none.
		/// </summary>
		private static T Find<T>(Control parent) where T : Control
		{
			foreach (Control control in parent.Controls)
				if (control is T)
					return (T) control;
			return null;
		}

		/// <summary>
		/// Selects the drivers ("driver,host") in the driver view and runs the uninstall entry of its
		/// context menu, answering the warning and keeping the wizard's tree and report.
		/// </summary>
		private void Uninstall(DialogResult answer, params string[] driverIds)
		{
			// Ids take the form "driver,host", matching the ids the view lists.
			driverView.SetSelectedItems(new List<string>(driverIds));
			ContextMenuStrip menu = Find<DataGridView>(driverView).ContextMenuStrip;
			// Recomputes the enabled state of the menu items for the new selection, so the
			// assertion below checks this selection.
			MenuService.UpdateStatus(menu.Items);
			ToolStripItem item = menu.Items["DVUnInstallDriverContext"];
			Assert.True(item.Enabled);
			// The Windows Forms timer ticks inside the nested message loops that PerformClick
			// enters for the warning and the wizard.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate { AnswerDialogs(answer); };
			timer.Start();
			try
			{
				item.PerformClick();
			}
			finally
			{
				timer.Dispose();
			}
		}

		private void AnswerDialogs(DialogResult answer)
		{
			List<Form> forms = new List<Form>();
			// The forms are copied first, because setting DialogResult on a modal form closes it
			// and changes the collection.
			foreach (Form form in Application.OpenForms)
				forms.Add(form);
			foreach (Form form in forms)
			{
				// Message boxes are recognised by their private text field; the None check answers
				// each one only once.
				FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				if (text != null && form.Visible && form.DialogResult == DialogResult.None)
				{
					messages.Add((string) text.GetValue(form));
					form.DialogResult = answer;
				}
				// An enabled button2 means the wizard has finished processing.
				if (form.Name == "DVUnInstallationProcessWizard" && form.Controls["button2"].Enabled && report == null)
				{
					foreach (TreeNode driver in Find<TreeView>(form).Nodes)
						foreach (TreeNode host in driver.Nodes)
							foreach (TreeNode result in host.Nodes)
								tree.Add(result.FullPath);
					report = File.ReadAllText((string) form.GetType().GetField("savefilepath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
					((Button) form.Controls["button2"]).PerformClick();
				}
			}
		}

		/// <summary>
		/// Lists drivers as "name/environment" across all environments, followed by the printer
		/// names, so leftover extra-environment drivers show up too.
		/// </summary>
		private static List<string> Remote(string host)
		{
			List<string> names = new List<string>();
			List<RemoteDriver> drivers;
			List<RemotePrinter> printers;
			RemoteHostNetwork.Instance.EnumDrivers(host, "admin", "Right-1", "LAB", RemoteHost.ENV_ALL, out drivers);
			RemoteHostNetwork.Instance.EnumPrinters(host, "admin", "Right-1", "LAB", out printers);
			foreach (RemoteDriver driver in drivers)
				names.Add(driver.Name + "/" + driver.Environment);
			foreach (RemotePrinter printer in printers)
				names.Add(printer.Name);
			return names;
		}

		[Fact]
		public void UninstallRemovesTheSelectedDriversAndTheirQueuesOnEachHost()
		{
			Uninstall(DialogResult.OK, "Alpha Driver,HOST-A", "Beta Driver,HOST-B");

			// The first message is the warning that the drivers are used by print queues.
			Assert.Contains("used by print queues", messages[0]);
			// Both Alpha Driver entries and Alpha Queue are gone, while the second driver and
			// queue on HOST-A remain.
			Assert.Equal(new List<string> { "Keep Driver/Windows x64", "Keep Queue" }, Remote("HOST-A"));
			Assert.Empty(Remote("HOST-B"));
			Assert.Contains(@"Alpha Driver\HOST-A\Alpha Queue: Printer uninstalled", tree);
			Assert.Contains(@"Alpha Driver\HOST-A\Additional driver uninstalled", tree);
			Assert.Contains(@"Beta Driver\HOST-B\Driver uninstalled", tree);
			Assert.Contains(@"HOST-A\Alpha Driver\Alpha Queue: Printer uninstalled\Driver uninstalled\Additional driver uninstalled", report);
			Assert.Contains(@"HOST-B\Beta Driver\Beta Queue: Printer uninstalled\Driver uninstalled", report);
			// The wizard polls the hosts again, and the driver view follows.
			WaitFor(() => !driverView.GetAllItemIds().Contains("Alpha Driver,HOST-A") && !driverView.GetAllItemIds().Contains("Beta Driver,HOST-B"));
			Assert.Contains("Keep Driver,HOST-A", driverView.GetAllItemIds());
		}

		[Fact]
		public void ARefusedHostIsReportedAndTheOtherHostGoesOnWhileCancelRemovesNothing()
		{
			// HOST-C's stored login no longer matches the account in the XML, so that host refuses
			// access during the uninstall.
			HostInfoManager.Instance.SetHostLoginInfo("HOST-C", new HostLoginInfo { UserName = "admin", Password = "Changed-1", Domain = "LAB" });
			// Cancelling the warning never opens the wizard, so no report exists and HOST-D keeps
			// its queue.
			Uninstall(DialogResult.Cancel, "Gamma Driver,HOST-C", "Delta Driver,HOST-D");
			Assert.Single(messages);
			Assert.Null(report);
			Assert.Contains("Delta Queue", Remote("HOST-D"));

			Uninstall(DialogResult.OK, "Gamma Driver,HOST-C", "Delta Driver,HOST-D");
			// The refused host keeps its driver and queue, while HOST-D, processed in the same
			// run, is emptied.
			Assert.Equal(new List<string> { "Gamma Driver/Windows x64", "Gamma Queue" }, Remote("HOST-C"));
			Assert.Empty(Remote("HOST-D"));
			Assert.Contains(@"Gamma Driver\HOST-C\Access denied", tree);
			Assert.Contains(@"Delta Driver\HOST-D\Driver uninstalled", tree);
			Assert.Contains(@"HOST-C\Gamma Driver\Access denied", report);
		}
	}
}
