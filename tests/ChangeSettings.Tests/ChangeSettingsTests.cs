using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.HostInfo.Gui;
using ICSharpCode.Core;
using RemoteHosts;
using Xunit;
using static UiTests.UiSteps;

namespace ChangeSettings.Tests
{
	/// <summary>
	/// The change-settings commands of the driver, queue and host views, run from the workbench's
	/// tool bar over stand-in hosts: the dialog's pages, then the process form and its worker. The
	/// UI runs on a thread of its own, driven by a timer through the modal forms.
	/// </summary>
	public class ChangeSettingsTests : IClassFixture<ChangeSettingsTests.Fixture>
	{
		/// <summary>
		/// The driver name given to every host's driver and every queue, so every queue belongs to
		/// that one driver.
		/// </summary>
		private const string KX = "Jalrovik P-4020 KX";
		private const string PROCESS = "QVProcessWizard";
		/// <summary>
		/// Static, so the fixture and the tests share one folder; the Guid keeps separate runs
		/// apart.
		/// </summary>
		private static readonly string workspace = Path.Combine(Path.GetTempPath(), "changesettings-tests-" + Guid.NewGuid().ToString("N"));

		public sealed class Fixture : IDisposable
		{
			private readonly Thread thread;

			public Fixture()
			{
				Directory.CreateDirectory(workspace);
				string hosts = Path.Combine(workspace, "hosts.xml");
				// Seven queues in all (2 + 1 + 3 + 1). An empty share leaves a queue without a
				// share name.
				File.WriteAllText(hosts, "<RemoteHosts>"
					+ Host("HOST-A", 1, Queue("A One", "A1") + Queue("A Two", ""))
					+ Host("HOST-B", 2, Queue("B One", "B1"))
					+ Host("HOST-H", 3, Queue("H One", "") + Queue("H Two", "") + Queue("H Three", ""))
					+ Host("HOST-DENY", 4, Queue("D One", "D1"))
					+ "</RemoteHosts>");
				Environment.SetEnvironmentVariable("FENVEVO_REMOTE_HOSTS", hosts);
				Environment.SetEnvironmentVariable("FENVEVO_WORKSPACE", workspace);
				// The readiness check waits for exactly the seven queues written above.
				thread = StartUi(new List<string> { "HOST-A", "HOST-B", "HOST-H", "HOST-DENY" }, () => HostInfoManager.Instance.GetAllQueues().Count == 7);
			}

			public void Dispose()
			{
				StopUi(thread);
			}
		}

		/// <summary>
		/// Takes the fixture only so that xUnit creates it once for the whole class and disposes it
		/// after the last test.
		/// </summary>
		public ChangeSettingsTests(Fixture fixture)
		{
		}

		private static string Host(string name, int n, string queues)
		{
			// n gives each host its own address and MAC address, 127.0.80.n and ...:80:0n. Every
			// host has the same admin account, which Printer and Data use.
			return string.Format("<Host name='{0}' ip='127.0.80.{1}' os='Windows 10' servicePack='' systemType='x64-based PC' memoryMB='4096' mac='00:11:22:33:80:0{1}' remoteAccess='true'>"
				+ "<Account user='admin' password='Right-1' domain='LAB' admin='true' /><Driver name='{2}' version='7.2.1015.0' category='KX' manufacturer='Jalrovik' />{3}</Host>", name, n, KX, queues);
		}

		private static string Queue(string name, string share)
		{
			return "<Queue name='" + name + "' driver='" + KX + "' port='FILE:' share='" + share + "' comment='' default='false' />";
		}

		#region Driving the UI

		/// <summary>
		/// Runs the tool bar command of the view with the ids selected, then each step once its
		/// form is ready; a step may open a modal form, whose loop runs the next steps.
		/// </summary>
		private static void Run(string viewId, string tool, string[] selectedIds, params Step[] steps)
		{
			OnUi(delegate
			{
				Activate(viewId, selectedIds);
				// MenuStrip derives from ToolStrip, so it is excluded to find the tool bar that
				// holds the item.
				ToolStripItem item = workbench.Controls.OfType<ToolStrip>().First(s => !(s is MenuStrip) && s.Items[tool] != null).Items[tool];
				// The workbench refreshes tool button states only on a timer, so the states are
				// updated here before the enabled check.
				MenuService.UpdateStatus(item.Owner.Items);
				Assert.True(item.Enabled && item.Available, tool + " is not enabled");
				Drive(item.PerformClick, steps);
			});
		}

		private static void Activate(string viewId, string[] selectedIds)
		{
			// The navigation tree is the only TreeView among the workbench's direct controls.
			TreeView navigation = workbench.Controls.OfType<TreeView>().First();
			foreach (TreeNode node in navigation.Nodes)
			{
				AbstractManagerView view = (AbstractManagerView) node.Tag;
				if (view.ViewId != viewId)
					continue;
				// Selecting the node makes the workbench show the view through its AfterSelect
				// handler, before the items are selected in the view's content.
				navigation.SelectedNode = node;
				((BaseViewControl) view.Content).SetSelectedItems(new List<string>(selectedIds));
				// Confirms that the view took up every requested selection.
				Assert.Equal(selectedIds.Length, view.SelectedItemIds.Count);
			}
		}

		private static Form Open(string name)
		{
			// LastOrDefault takes the most recently opened visible match; matching on Text lets a
			// step find a form by its title, such as "Save the Report".
			return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && (f.Name == name || f.Text == name));
		}

		private static T Find<T>(Form form, string name) where T : Control
		{
			// Controls.Find searches nested controls, and a missing name throws on [0], which
			// fails the step.
			return (T) form.Controls.Find(name, true)[0];
		}

		private static Step On(string form, Action<Form> act)
		{
			return new Step { Ready = () => Open(form), Act = act };
		}

		/// <summary>
		/// The settings page: each queue's node selected, then the edit made.
		/// </summary>
		private static Step Edit(string dialog, Action<Form, TreeNode> edit)
		{
			return On(dialog, form =>
			{
				TreeView tree = Find<TreeView>(form, "treeViewSettings");
				// Visits every second-level node, the children of each top-level node, selecting
				// each one before the edit so the edit applies to that queue.
				foreach (TreeNode printer in tree.Nodes.Cast<TreeNode>().SelectMany(h => h.Nodes.Cast<TreeNode>()))
				{
					tree.SelectedNode = printer;
					edit(form, printer);
				}
			});
		}

		private static Step Click(string form, string button)
		{
			// Waits until the button is enabled, not just until the form is visible.
			return new Step { Ready = () => Ready(form, button), Act = f => Find<Button>(f, button).PerformClick() };
		}

		private static Form Ready(string name, string button)
		{
			Form form = Open(name);
			return form != null && Find<Button>(form, button).Enabled ? form : null;
		}

		/// <summary>
		/// The process form once every host is done: its tree as paths "queue/host/result".
		/// </summary>
		private static Step Done(List<string> paths)
		{
			// The process form counts as done once button2 is enabled.
			return new Step { Ready = () => Ready(PROCESS, "button2"), Act = form => paths.AddRange(Paths(Find<TreeView>(form, "treeViewInstall").Nodes, "")) };
		}

		private static IEnumerable<string> Paths(TreeNodeCollection nodes, string prefix)
		{
			foreach (TreeNode node in nodes)
			{
				// A leaf yields its full path, for example "A One/HOST-A/A One The printer
				// settings were applied."
				if (node.Nodes.Count == 0)
					yield return prefix + node.Text;
				foreach (string path in Paths(node.Nodes, prefix + node.Text + "/"))
					yield return path;
			}
		}

		private static RemotePrinter Printer(string host, string queue)
		{
			RemotePrinter printer;
			// GetPrinter must return 0 for the printer to count as read.
			Assert.Equal(0, RemoteHostNetwork.Instance.GetPrinter(host, "admin", "Right-1", "LAB", queue, out printer));
			return printer;
		}

		private static string Data(string host, string queue, string valueName)
		{
			string value;
			RemoteHostNetwork.Instance.GetPrinterData(host, "admin", "Right-1", "LAB", queue, valueName, out value);
			return value;
		}

		#endregion

		[Fact]
		public void DriverViewChangesCommentAndPlugInOfTheDriversQueuesAndSavesTheReport()
		{
			List<string> tree = new List<string>();
			string report = Path.Combine(workspace, "driver-report.txt");
			Run("HostDriverView", "DriverViewChangeSettingsTool", new[] { KX + ",HOST-A" },
				Edit("BaseDVChangeSettingsDlg", (form, printer) => Find<TextBox>(form, "textBoxComment").Text = "Changed by driver"),
				On("BaseDVChangeSettingsDlg", form =>
				{
					TreeView settings = Find<TreeView>(form, "treeViewSettings");
					// The second queue (A Two) under the first top-level node; its child tagged
					// "plugin" opens the plug-in settings, which is why only A Two gets
					// Plugin.OutputPDF.
					settings.SelectedNode = settings.Nodes[0].Nodes[1].Nodes.Cast<TreeNode>().First(n => (string) n.Tag == "plugin");
					Find<Button>(form, "buttonSettings").PerformClick();
				}),
				On("PlugInSetting", form =>
				{
					Find<CheckBox>(form, "checkBoxOutput").Checked = true;
					Find<Button>(form, "buttonOk").PerformClick();
				}),
				Click("BaseDVChangeSettingsDlg", "buttonNext"),
				Done(tree),
				Click(PROCESS, "button1"),
				On("Save the Report", form =>
				{
					// The file name box of the save dialog is its DropDown-style combo box.
					form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = report;
					form.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
				}),
				Click(PROCESS, "button2"));

			Assert.Equal(new[] { "A One/HOST-A/A One The printer settings were applied.", "A Two/HOST-A/A Two The printer settings were applied." }, tree);
			Assert.Equal(new[] { "Changed by driver", "Changed by driver" }, new[] { Printer("HOST-A", "A One").Comment, Printer("HOST-A", "A Two").Comment });
			// The plug-in changed on the queue whose dialog changed it only.
			Assert.Equal(new[] { null, "1" }, new[] { Data("HOST-A", "A One", "Plugin.OutputPDF"), Data("HOST-A", "A Two", "Plugin.OutputPDF") });
			Assert.Contains("HOST-A\\A One The printer settings were applied.", File.ReadAllText(report));
			WaitFor(() => HostInfoManager.Instance.GetAllQueues().Count(q => q.Comments == "Changed by driver") == 2);
		}

		[Fact]
		public void QueueViewChangesShareNameAndStatusMonitorOnEachHostAndReportsTheRefusedOne()
		{
			List<string> tree = new List<string>();
			Run("HostQueueView", "QueueViewChangeSettingsTool", new[] { "A Two,HOST-A", "B One,HOST-B", "D One,HOST-DENY" },
				Edit("BaseQVChangeSettingsDlg", (form, printer) =>
				{
					Find<TextBox>(form, "textBoxShareName").Text = "S-" + printer.Text.Replace(" ", "");
					Find<CheckBox>(form, "checkBoxStatusMonitor").Checked = true;
				}),
				Click("BaseQVChangeSettingsDlg", "buttonNext"),
				Done(tree),
				Click(PROCESS, "button2"));

			Assert.Equal(new[] { "A Two/HOST-A/A Two The printer settings were applied.", "B One/HOST-B/B One The printer settings were applied.",
				"D One/HOST-DENY/D One The printer is not configured., Host authorization" }, tree.OrderBy(p => p));
			// The refused queue keeps its original share name and gets no StatusMonitor value.
			Assert.Equal(new[] { "S-ATwo", "S-BOne", "D1" }, new[] { Printer("HOST-A", "A Two").ShareName, Printer("HOST-B", "B One").ShareName, Printer("HOST-DENY", "D One").ShareName });
			Assert.Equal(new[] { "1", "1", null }, new[] { Data("HOST-A", "A Two", "StatusMonitor"), Data("HOST-B", "B One", "StatusMonitor"), Data("HOST-DENY", "D One", "StatusMonitor") });
		}

		[Fact]
		public void HostViewChangesTheSettingOfThePickedPrintersOfTheHost()
		{
			List<string> tree = new List<string>();
			List<DialogResult> closedWith = new List<DialogResult>();
			Run("HostView", "HostViewChangeSettingsTool", new[] { "HOST-H" },
				On("BaseHVChangeSettingDlg", form =>
				{
					// Records every close of the dialog, so the test can check that it closed
					// exactly once.
					form.FormClosed += delegate { closedWith.Add(form.DialogResult); };
					TreeView printers = Find<TreeView>(form, "treeViewPrinters");
					Assert.Equal(new[] { "H One", "H Two", "H Three" }, printers.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
					// Checks H One and H Three only, so H Two keeps its empty comment.
					printers.Nodes[0].Nodes[0].Checked = printers.Nodes[0].Nodes[2].Checked = true;
					Find<Button>(form, "buttonNext").PerformClick();
				}),
				Edit("BaseHVChangeSettingDlg", (form, printer) => Find<TextBox>(form, "textBoxComment").Text = "Picked"),
				Click("BaseHVChangeSettingDlg", "buttonNext"),
				Done(tree),
				Click(PROCESS, "button2"));

			Assert.Equal(2, tree.Count);
			// Finish closes the dialog once, as accepted, not first as cancelled.
			Assert.Equal(new[] { "OK" }, closedWith.Select(r => r.ToString()));
			Assert.Equal(new[] { "Picked", "", "Picked" }, new[] { "H One", "H Two", "H Three" }.Select(q => Printer("HOST-H", q).Comment));
		}
	}
}
