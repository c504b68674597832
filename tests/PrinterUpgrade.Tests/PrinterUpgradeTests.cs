/*
 * Runs the printer-upgrade commands end to end against seven written-out hosts and one device,
 * checking each command's result tree, saved report and driver versions. StartWorkbench writes the
 * data files and starts the UI once per test class, through the fixture. Each test runs on the UI
 * thread: Activate selects items in a view, and Drive runs a list of steps. Tool clicks the
 * command; Dialog, Done, Click and SaveAs each wait for their form, then act on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Device.Applications.DeviceList;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.HostInfo.Gui;
using Fenvevo.Host.Applications.PrinterInstallationWizard;
using Fenvevo.Host.Data.HostInfoData;
using ICSharpCode.Core;
using RemoteHosts;
using Xunit;
using static UiTests.UiSteps;

namespace PrinterUpgrade.Tests
{
	/// <summary>
	/// The upgrade commands run from the workbench's tool bars over hosts, devices and a workspace
	/// the tests write. Each dialog gets the sample package's INF files as Have Disk leaves them;
	/// the UI runs on one thread with a message loop, driven by a timer through the modal forms.
	/// </summary>
	public class PrinterUpgradeTests : IClassFixture<PrinterUpgradeTests.Fixture>
	{
		private const string KX = "Jalrovik P-4020 KX";
		private const string MINI = "Jalrovik C-2550 Mini";
		/// <summary>
		/// Form name shared by the host, device and add-driver commands; the driver and queue views
		/// use their own process forms.
		/// </summary>
		private const string PROCESS = "UpgradeInstallProcess";
		/// <summary>
		/// One directory per run: the "N" format is 32 hex digits without hyphens, so test runs
		/// never share data files. Static, so the fixture and every test see the same path.
		/// </summary>
		private static readonly string workspace = Path.Combine(Path.GetTempPath(), "upgrade-tests-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// For the test class: the data files, the UI thread, the workbench with its add-ins and the
		/// hosts found; at the end the workbench closes and the UI thread ends.
		/// </summary>
		public sealed class Fixture : IDisposable
		{
			/// <summary>
			/// The UI thread that StartWorkbench returns. Dispose needs it to stop the message
			/// loop.
			/// </summary>
			private readonly Thread thread;

			public Fixture()
			{
				thread = StartWorkbench();
			}

			public void Dispose()
			{
				StopUi(thread);
			}
		}

		/// <summary>
		/// Taking the fixture makes xUnit build it before the first test. The same instance serves
		/// every test in the class.
		/// </summary>
		public PrinterUpgradeTests(Fixture fixture)
		{
		}

		private static Thread StartWorkbench()
		{
			// Every path below sits in this directory, so it must exist before the files are
			// written.
			Directory.CreateDirectory(workspace);
			string hosts = Path.Combine(workspace, "hosts.xml");
			// Seven hosts, one per scenario. For example, HOST-SAME already has the INF's version
			// 7.2.1015.0, and HOST-HV also carries a fax driver that no INF names.
			File.WriteAllText(hosts, "<RemoteHosts>"
				+ Host("HOST-DV", 1, true, Driver(KX, "7.1.830.0") + Queue("DV Queue", KX, ""))
				+ Host("HOST-QV", 2, false, Driver(KX, "7.1.830.0") + Queue("QV Queue", KX, ""))
				+ Host("HOST-HV", 3, true, Driver(MINI, "3.1.0.4") + Driver(MINI, "3.1.0.4' environment='Windows NT x86") + Driver("Jalrovik Fax", "2.0.0.7") + Queue("HV Color", MINI, ""))
				+ Host("HOST-DEV", 4, false, Driver(KX, "7.1.830.0") + Queue("Device Queue", KX, ""))
				+ Host("HOST-ADD", 5, true, Driver(KX, "7.2.1015.0") + Queue("Shared P-4020", KX, "SP"))
				+ Host("HOST-SAME", 6, true, Driver(KX, "7.2.1015.0"))
				+ Host("HOST-DENY", 7, true, Driver(KX, "7.1.830.0"))
				+ "</RemoteHosts>");
			string devices = Path.Combine(workspace, "devices.xml");
			File.WriteAllText(devices, "<Devices><Device DEVICE_ID='dev-9' DISPLAY_NAME='Hall' IP_ADDRESS='127.0.70.4' MODEL_NAME='P-4020' BRAND_NAME='Jalrovik' /></Devices>");
			// Set before StartUi, so the workbench started there is given these files and this
			// workspace.
			Environment.SetEnvironmentVariable("FENVEVO_REMOTE_HOSTS", hosts);
			Environment.SetEnvironmentVariable("FENVEVO_DEVICE_DATA", devices);
			Environment.SetEnvironmentVariable("FENVEVO_WORKSPACE", workspace);

			List<string> names = new List<string> { "HOST-DV", "HOST-QV", "HOST-HV", "HOST-DEV", "HOST-ADD", "HOST-SAME", "HOST-DENY" };
			// The UI counts as ready only when all seven hosts report connected. A host that never
			// connects leaves the readiness condition false.
			return StartUi(names, () => HostInfoManager.Instance.GetAllHosts().FindAll(h => h.IsConnected).Count == names.Count);
		}

		private static string Host(string name, int n, bool x64, string content)
		{
			return string.Format("<Host name='{0}' ip='127.0.60.{1}' os='Windows 10' servicePack='' systemType='{2}-based PC' memoryMB='4096' mac='00:11:22:33:60:0{1}' remoteAccess='true'>"
				+ "<Account user='admin' password='Right-1' domain='LAB' admin='true' />{3}</Host>", name, n, x64 ? "x64" : "X86", content.Replace("IP_", "IP_127.0.70." + n));
		}

		private static string Driver(string name, string version)
		{
			return "<Driver name='" + name + "' version='" + version + "' category='" + (name.EndsWith("Mini") ? "V3_EMF_MINI_DRIVER" : "KX") + "' manufacturer='Jalrovik' />";
		}

		private static string Queue(string name, string driver, string share)
		{
			return "<Queue name='" + name + "' driver='" + driver + "' port='IP_' share='" + share + "' comment='' default='false' />";
		}

		#region Driving the UI

		private static Form Open(string name)
		{
			// Matches a visible form by control name, type name or title. Returns null while none
			// is open, so a step keeps waiting.
			return OpenForms().Find(f => f.Visible && (f.Name == name || f.GetType().Name == name || f.Text == name));
		}

		/// <summary>
		/// The command of the tool bar item, as a click on it runs it once its condition holds.
		/// </summary>
		private static MethodInvoker Tool(Control owner, string id)
		{
			// Built now but run later as Drive's first step, so the item is looked up only when
			// the step runs.
			return delegate
			{
				ToolStripItem item = FindItem(owner, id);
				// Re-evaluates the conditions of every item in the strip, so Enabled and Available
				// reflect the current selection before the assertion. An id that is not found
				// gives a null item, and this line throws.
				MenuService.UpdateStatus(item.Owner.Items);
				Assert.True(item.Enabled && item.Available, id + " is not enabled");
				item.PerformClick();
			};
		}

		private static ToolStripItem FindItem(Control parent, string id)
		{
			// Depth-first search. A ToolStrip that lacks the id is still searched through its own
			// child controls. The first match wins, and null means no strip in the tree has the
			// id.
			foreach (Control control in parent.Controls)
			{
				ToolStrip strip = control as ToolStrip;
				ToolStripItem found = strip != null && strip.Items[id] != null ? strip.Items[id] : FindItem(control, id);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// The dialog of the command: Have Disk has given the INF file, Upgrade is clicked.
		/// </summary>
		private static Step Dialog(string dialog, string infBox, string inf, Action<Form> after = null)
		{
			return new Step { Ready = () => Open(dialog), Act = form =>
			{
				// Stands in for Have Disk by typing the INF's full path from the DriverPackage
				// folder beside the test binaries.
				form.Controls[infBox].Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DriverPackage", inf);
				((Button) form.Controls["buttonUpgrade"]).PerformClick();
				// Runs on the same form after Upgrade. The refusal test uses it to read the rows
				// and cancel while the dialog is still open.
				if (after != null)
					after(form);
			} };
		}

		/// <summary>
		/// The process form once every host is done: its tree as paths "node/child/...".
		/// </summary>
		private static Step Done(string process, string treeView, List<string> paths)
		{
			// Enabled button2 is taken as the sign that every host has finished. Only then is the
			// tree read.
			return new Step { Ready = () => Ready(process, "button2"), Act = form => paths.AddRange(Paths(((TreeView) form.Controls[treeView]).Nodes, "")) };
		}

		private static Step Click(string form, string button)
		{
			return new Step { Ready = () => Ready(form, button), Act = f => ((Button) f.Controls[button]).PerformClick() };
		}

		private static Form Ready(string name, string button)
		{
			Form form = Open(name);
			// Looks up the button among the form's direct children only. Until it is enabled the
			// step sees null and waits.
			return form != null && form.Controls[button].Enabled ? form : null;
		}

		/// <summary>
		/// The save dialog of the report: the file name is typed and Save clicked.
		/// </summary>
		private static Step SaveAs(string file)
		{
			return new Step { Ready = () => Open("Save the Report"), Act = form =>
			{
				// The exact-type check skips ComboBox subclasses, and only an editable DropDown
				// box takes the file name.
				foreach (Control control in form.Controls)
					if (control.GetType() == typeof(ComboBox) && ((ComboBox) control).DropDownStyle == ComboBoxStyle.DropDown)
						control.Text = file;
				foreach (Control control in form.Controls)
					if (control is Button && control.Text == "Save")
						((Button) control).PerformClick();
			} };
		}

		/// <summary>
		/// Pre-order walk: a node "A" with child "B", which has child "C", yields "A", "A/B" and
		/// "A/B/C". The tests' Contains checks rely on these full paths.
		/// </summary>
		private static IEnumerable<string> Paths(TreeNodeCollection nodes, string prefix)
		{
			foreach (TreeNode node in nodes)
			{
				yield return prefix + node.Text;
				foreach (string path in Paths(node.Nodes, prefix + node.Text + "/"))
					yield return path;
			}
		}

		private static AbstractManagerView Activate(string viewId, params string[] selectedIds)
		{
			foreach (Control control in workbench.Controls)
			{
				TreeView navigation = control as TreeView;
				if (navigation == null)
					continue;
				foreach (TreeNode node in navigation.Nodes)
				{
					// Every navigation node must carry a manager view in its Tag; any other tag
					// throws InvalidCastException.
					AbstractManagerView view = (AbstractManagerView) node.Tag;
					if (view.ViewId != viewId)
						continue;
					navigation.SelectedNode = node;
					// The device view takes ids through the view itself. Every other view takes
					// them through its content control.
					if (view is DeviceManagerView)
						((DeviceManagerView) view).SetSelectedItemIds(new List<string>(selectedIds));
					else
						((BaseViewControl) view.Content).SetSelectedItems(new List<string>(selectedIds));
					// Fails unless every id matched an item. Ids follow the view's form, for
					// example "driver,host".
					Assert.Equal(selectedIds.Length, view.SelectedItemIds.Count);
					return view;
				}
			}
			throw new InvalidOperationException("no view " + viewId);
		}

		private static string Version(string host, string driver)
		{
			DriverValue value = HostDataManager.Instance.GetDriverById(driver, host);
			// Null when the host's data has no driver of that name.
			return value == null ? null : value.DriverVersion;
		}

		#endregion

		[Fact]
		public void DriverViewUpgradeInstallsTheNewerDriverForItsQueuesAndSavesTheReport()
		{
			List<string> tree = new List<string>();
			string report = Path.Combine(workspace, "driver-report.txt");
			OnUi(delegate
			{
				// The driver view's item ids are "driver,host".
				AbstractManagerView view = Activate("HostDriverView", KX + ",HOST-DV");
				// Order matters: button1 leads to the save dialog that SaveAs waits for, and
				// button2 closes the process form last.
				Drive(Tool(view.Content, "DriverUpgradePrinterTool"),
					Dialog("BaseDVUpgradeDlg", "textInf64", "KX_x64.inf"),
					Done("DVUpgradeProcess", "treeView_Up_Process", tree),
					Click("DVUpgradeProcess", "button1"),
					SaveAs(report),
					Click("DVUpgradeProcess", "button2"));
				// The process refreshes the host, and the driver view shows the new version.
				WaitFor(() => Version("HOST-DV", KX) == "7.2.1015.0");
			});
			// Tree paths read driver (old version) / host / result.
			Assert.Contains(KX + " (7.1.830.0)/HOST-DV/Driver upgraded to version 7.2.1015.0", tree);
			Assert.Contains(KX + " (7.1.830.0)/HOST-DV/Queue DV Queue uses " + KX + " version 7.2.1015.0", tree);
			string saved = File.ReadAllText(report);
			Assert.Contains("HOST-DV", saved);
			Assert.Contains("Queue DV Queue uses " + KX + " version 7.2.1015.0", saved);
		}

		[Fact]
		public void QueueViewUpgradeInstallsTheNewerDriverOfTheSelectedQueue()
		{
			List<string> tree = new List<string>();
			OnUi(delegate
			{
				AbstractManagerView view = Activate("HostQueueView", "QV Queue,HOST-QV");
				// HOST-QV is an x86 host, so the 32-bit box gets the x86 INF.
				Drive(Tool(view.Content, "QueueUpgradePrinterTool"),
					Dialog("BaseQueueViewUpgradeDlg", "textInf32", "KX_x86.inf"),
					Done("QVUpgradeProcess", "treeView_qv_upgrade", tree),
					Click("QVUpgradeProcess", "button2"));
				WaitFor(() => Version("HOST-QV", KX) == "7.2.1015.0");
			});
			// Queue-view trees have the queue as an extra top level above the driver.
			Assert.Contains("QV Queue/" + KX + " (7.1.830.0)/HOST-QV/Driver upgraded to version 7.2.1015.0", tree);
			Assert.Contains("QV Queue/" + KX + " (7.1.830.0)/HOST-QV/Queue QV Queue uses " + KX + " version 7.2.1015.0", tree);
		}

		[Fact]
		public void HostViewUpgradeInstallsTheHostsDriversOfTheInfAndItsAdditionalDriver()
		{
			List<string> tree = new List<string>();
			OnUi(delegate
			{
				AbstractManagerView view = Activate("HostView", "HOST-HV");
				// One INF for 32-bit and 64-bit Windows: Have Disk takes it on its 32-bit side.
				Drive(Tool(view.Content, "HostUpgradePrinterTool"),
					Dialog("BaseHostUpgradeDlg", "textInf32", "Mini_x86_x64.inf"),
					Done(PROCESS, "treeViewUpgradeProcess", tree),
					Click(PROCESS, "button2"));
			});
			Assert.Contains("HOST-HV/" + MINI + "/Driver upgraded to version 3.2.0.0", tree);
			Assert.Contains("HOST-HV/" + MINI + "/Queue HV Color uses " + MINI + " version 3.2.0.0", tree);
			Assert.Contains("HOST-HV/Additional Driver/" + MINI + "/Additional driver for x86 installed, version 3.2.0.0", tree);
			// The fax driver is not in the INF file and is left alone.
			Assert.DoesNotContain(tree, path => path.Contains("Fax"));
		}

		[Fact]
		public void DeviceViewUpgradeInstallsTheNewerDriverOfTheQueuesPrintingToTheDevice()
		{
			List<string> tree = new List<string>();
			OnUi(delegate
			{
				Activate("DeviceView", "dev-9");
				// This command's tool bar belongs to the workbench, not the view's content.
				Drive(Tool(workbench, "UpgradePrinterFromDeviceView"),
					Dialog("BaseDeviceViewUpgrade", "textInf32", "KX_x86.inf"),
					Done(PROCESS, "treeViewUpgradeProcess", tree),
					Click(PROCESS, "button2"));
			});
			Assert.Contains("HOST-DEV/" + KX + "/Driver upgraded to version 7.2.1015.0", tree);
			Assert.Contains("HOST-DEV/" + KX + "/Queue Device Queue uses " + KX + " version 7.2.1015.0", tree);
		}

		[Fact]
		public void AddingTheX86DriverToASharedQueueOfA64BitHostListsItAsAdditionalDriver()
		{
			List<string> tree = new List<string>();
			OnUi(delegate
			{
				// HOST-ADD is 64-bit and its queue is shared, so the x86 INF installs as an
				// additional driver.
				AbstractManagerView view = Activate("HostQueueView", "Shared P-4020,HOST-ADD");
				Drive(Tool(view.Content, "QueueAddDriverTool"),
					Dialog("BaseQVAddlDlg", "textInf32", "KX_x86.inf"),
					Done(PROCESS, "treeViewUpgradeProcess", tree),
					Click(PROCESS, "button2"));
			});
			Assert.Contains("HOST-ADD/Additional Driver/" + KX + "/Additional driver for x86 installed, version 7.2.1015.0", tree);
			// Reads the host through the installation controller, independently of the result
			// tree, to confirm the installed version.
			var added = new PrinterInstallationController().IsDriverInstalled("HOST-ADD", KX, null, true);
			Assert.Equal("7.2.1015.0", added.Version);
		}

		[Fact]
		public void AnInfNotNewerAndARefusedAccountAreReportedAndChangeNothing()
		{
			List<string> rows = new List<string>();
			string message = null;
			OnUi(delegate
			{
				// Two rows that both fail: one already has the INF's version, the other's account
				// is refused.
				AbstractManagerView view = Activate("HostDriverView", KX + ",HOST-SAME", KX + ",HOST-DENY");
				Drive(Tool(view.Content, "DriverUpgradePrinterTool"),
					Dialog("BaseDVUpgradeDlg", "textInf64", "KX_x64.inf", form =>
					{
						foreach (ListViewItem item in ((ListView) form.Controls["listSelection"]).Items)
							rows.Add(item.Text + ": " + item.SubItems[4].Text);
						message = form.Controls["labelMessage"].Text;
						((Button) form.Controls["buttonCancel"]).PerformClick();
					}));
			});
			Assert.Contains("HOST-SAME: The INF file's version 7.2.1015.0 is not newer than the installed version 7.2.1015.0", rows);
			Assert.Contains("HOST-DENY: The host does not answer or refuses its account", rows);
			Assert.Equal("Nothing can be upgraded: see the status of each row.", message);
			List<RemoteDriver> drivers;
			// Queries HOST-DENY directly with its account to show the cancelled dialog left the
			// old version in place.
			RemoteHostNetwork.Instance.EnumDrivers("HOST-DENY", "admin", "Right-1", "LAB", null, out drivers);
			Assert.Equal("7.1.830.0", drivers.Find(d => d.Name == KX).Version);
		}
	}
}
