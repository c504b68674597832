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

		[Fact]
		public void RenameQueueRefusesBadAndUsedNamesThenRenamesTheHostsPrinter()
		{
			Select("HostQueueView", "Alpha Text,HOST-A");
			Queue<string> names = new Queue<string>(new[] { " ", "Text, A", "Hi!", "alpha\\b", "Alpha Queue", "Alpha Renamed" });
			List<string> messages = new List<string>();
			HashSet<Form> answered = new HashSet<Form>();
			bool pending = false;
			// Types each name into the dialog and clicks Change (Finish at the end), and answers
			// its message boxes, from the modal loops the clicks open.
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
				if (pending || edit == null || !edit.Enabled || (edit.Text != "Finish" && names.Count == 0))
					return;
				if (edit.Text != "Finish")
					dialog.Controls.Find("textBoxQueueName", true)[0].Text = names.Dequeue();
				pending = true;
				dialog.BeginInvoke((MethodInvoker) delegate
				{
					edit.PerformClick();
					pending = false;
				});
			};
			driver.Start();
			Workbench.MenuItem("ConfigurePrinterName").PerformClick();
			driver.Stop();

			string badName = "The queue name must not contain the characters \\ , or !.";
			Assert.Equal(new[] { "Enter a new queue name.", badName, badName, badName, "The printer \"Alpha Queue\" already exists on HOST-A." }, messages);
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
