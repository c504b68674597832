using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Device.Applications.DeviceList;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.HostInfo.Gui;
using ICSharpCode.Core;
using Xunit;

namespace PrinterInstallation.Tests
{
	public class WorkbenchFixture : IDisposable
	{
		public void Dispose()
		{
			// The views not on show are no child of the workbench, and the device list that the
			// brand condition keeps belongs to none: disposed here, not later by the finalizer.
			foreach (AbstractManagerView view in Workbench.Form.ManagerViews)
				view.Content.Dispose();
			Control devices = (Control) typeof(Fenvevo.Host.Applications.PrinterInstallationWizard.PrinterInstallParameter).Assembly
				.GetType("Fenvevo.Host.Applications.PrinterInstallationWizard.DeviceListControl")
				.GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
			if (devices != null)
				devices.Dispose();
			Workbench.Form.Close();
			Workbench.Form.Dispose();
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
	}

	/// <summary>
	/// The printer installation add-in as the workbench loads it, over discovered stand-in hosts.
	/// </summary>
	public class PrinterInstallationTests : IClassFixture<WorkbenchFixture>
	{
		private static void Select(string viewId, params string[] ids)
		{
			AbstractManagerView view = Workbench.Show(viewId);
			if (view is DeviceManagerView)
				((DeviceManagerView) view).SetSelectedItemIds(ids.ToList());
			else
				((BaseViewControl) view.Content).SetSelectedItems(ids.ToList());
		}

		private static string State(ToolStripItem item)
		{
			return item.Available ? (item.Enabled ? "enabled" : "disabled") : "hidden";
		}

		private static string State(string evaluator)
		{
			ConditionFailedAction action;
			return Workbench.Holds(evaluator, out action) ? "holds" : action.ToString();
		}

		/// <summary>
		/// Types each name into the rename dialog of the queue and clicks Change (Finish at the
		/// end), and answers its message boxes, from the modal loops the clicks open; the
		/// messages shown.
		/// </summary>
		private static List<string> Rename(string queue, params string[] names)
		{
			Select("HostQueueView", queue);
			Queue<string> pending = new Queue<string>(names);
			List<string> messages = new List<string>();
			HashSet<Form> answered = new HashSet<Form>();
			bool clicking = false;
			Timer driver = new Timer { Interval = 200 };
			driver.Tick += delegate
			{
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && Workbench.MessageBoxText(f) != null && answered.Add(f)).ToList())
				{
					messages.Add(Workbench.MessageBoxText(box));
					box.BeginInvoke((MethodInvoker) box.Close);
				}
				Form dialog = Application.OpenForms["EditQueueName"];
				Button edit = dialog == null ? null : (Button) dialog.Controls.Find("buttonEdit", true)[0];
				if (clicking || edit == null || !edit.Enabled || (edit.Text != "Finish" && pending.Count == 0))
					return;
				if (edit.Text != "Finish")
					dialog.Controls.Find("textBoxQueueName", true)[0].Text = pending.Dequeue();
				clicking = true;
				dialog.BeginInvoke((MethodInvoker) delegate
				{
					edit.PerformClick();
					clicking = false;
				});
			};
			driver.Start();
			Workbench.MenuItem("ConfigurePrinterName").PerformClick();
			driver.Stop();
			return messages;
		}

		/// <summary>
		/// The rename's host call runs on a worker thread: the dialog's controls and its message
		/// boxes are handled on the dialog's own thread, which the check of cross-thread calls
		/// holds to.
		/// </summary>
		[Fact]
		public void RenameQueueRefusesBadAndUsedNamesRenamesTheHostsPrinterAndReportsTheHostsRefusal()
		{
			bool check = Control.CheckForIllegalCrossThreadCalls;
			Control.CheckForIllegalCrossThreadCalls = true;
			try
			{
				List<string> messages = Rename("Alpha Text,HOST-A", " ", "Text, A", "Hi!", "alpha\\b", "Alpha Queue", "Alpha Renamed");
				string badName = "The queue name must not contain the characters \\ , or !.";
				Assert.Equal(new[] { "Enter a new queue name.", badName, badName, badName, "The printer \"Alpha Queue\" already exists on HOST-A." }, messages);
				// A name that differs from a printer's only in case passes the dialog; the host refuses it.
				Assert.Equal(new[] { "The queue name could not be changed." }, Rename("Alpha Fax,HOST-A", "alpha queue"));
			}
			finally
			{
				Control.CheckForIllegalCrossThreadCalls = check;
			}
			List<RemoteHosts.RemotePrinter> printers;
			RemoteHosts.RemoteHostNetwork.Instance.EnumPrinters("HOST-A", "admin", "Right-1", "LAB", out printers);
			Assert.Equal(new[] { "Alpha Queue", "Alpha Fax", "Alpha Renamed" }, printers.Select(p => p.Name));
			Workbench.WaitFor(() => HostInfoManager.Instance.GetQueueViewData().Select("QUEUE_NAME = 'Alpha Renamed'").Length == 1);
		}

		[Fact]
		public void HostViewCommandsNeedEverySelectedHostConnected()
		{
			Select("HostView", "HOST-A");
			Assert.Equal("enabled", State(Workbench.MenuItem("InstallPrinter")));
			Assert.Equal("enabled", State(Workbench.ToolItem("HostViewChangeSettingsTool")));
			Select("HostView", "HOST-A", "HOST-C");
			Assert.Equal("disabled", State(Workbench.MenuItem("InstallPrinter")));
			Assert.Equal("disabled", State(Workbench.ToolItem("HostViewChangeSettingsTool")));
			// Outside the host view the install command is greyed out, the settings command hidden.
			Select("HostQueueView", "Alpha Queue,HOST-A");
			Assert.Equal("disabled", State(Workbench.MenuItem("InstallPrinter")));
			Assert.Equal("hidden", State(Workbench.MenuItem("HostViewChangeSettings")));
		}

		[Fact]
		public void DriverAndQueueCommandsFollowTheSelectedDriversCategoryAndHost()
		{
			Select("HostDriverView", "Alpha KX,HOST-A");
			Assert.Equal("enabled", State(Workbench.MenuItem("DriverViewChangeSettings")));
			Assert.Equal("holds", State("CDSForUpgrade"));
			// An UNKNOWN (10) driver cannot be upgraded but its settings can be changed.
			Select("HostDriverView", "Alpha Text,HOST-A");
			Assert.Equal("Disable", State("CDSForUpgrade"));
			Assert.Equal("enabled", State(Workbench.ToolItem("DriverViewChangeSettingsTool")));
			Assert.Equal("hidden", State(Workbench.MenuItem("QueueViewChangeSettings")));
			Assert.Equal("Exclude", State("CQSForUpgrade"));

			Select("HostQueueView", "Alpha Queue,HOST-A");
			Assert.Equal("enabled", State(Workbench.MenuItem("ConfigurePrinterName")));
			Assert.Equal("enabled", State(Workbench.ToolItem("NewQueueTool")));
			Assert.Equal("holds", State("CQSForUpgrade"));
			Assert.Equal("holds", State("CQSForAddlDriver"));
			// A fax driver (4) takes no additional driver.
			Select("HostQueueView", "Alpha Fax,HOST-A");
			Assert.Equal("holds", State("CQSForUpgrade"));
			Assert.Equal("Exclude", State("CQSForAddlDriver"));
			Select("HostQueueView");
			Assert.Equal("disabled", State(Workbench.MenuItem("QueueViewChangeSettings")));
		}

		[Fact]
		public void DeviceViewCommandsFollowTheSelectedDevicesBrand()
		{
			Select("Device", "dev-0001");
			Assert.Equal("enabled", State(Workbench.ToolItem("InstallPrinterFromDeviceTool")));
			Assert.Equal("enabled", State(Workbench.MenuItem("InstallPrinterFromDevice")));
			Assert.Equal("holds", State("IsDevice"));
			Select("Device", "dev-0004");
			Assert.Equal("disabled", State(Workbench.ToolItem("InstallPrinterFromDeviceTool")));

			Select("HostView", "HOST-A");
			Assert.Equal("hidden", State(Workbench.ToolItem("InstallPrinterFromDeviceTool")));
			Assert.Equal("Exclude", State("IsDevice"));
		}
	}
}
