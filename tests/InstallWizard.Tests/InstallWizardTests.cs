using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Device.Applications.DeviceList;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.HostInfo.Gui;
using Fenvevo.Host.Applications.PrinterInstallationWizard;
using ICSharpCode.Core;
using RemoteHosts;
using Xunit;
using static UiTests.UiSteps;

namespace InstallWizard.Tests
{
	/// <summary>
	/// The three install wizards run from the workbench's tool bar over hosts and devices the
	/// tests write, page by page as a user clicks through them, up to the install worker's
	/// report; and the install worker's rules for existing printers and used share names. The UI
	/// runs on one thread with a message loop, driven by a timer through the modal forms.
	/// </summary>
	public class InstallWizardTests : IClassFixture<InstallWizardTests.Fixture>
	{
		private static readonly string workspace = Path.Combine(Path.GetTempPath(), "installwizard-tests-" + Guid.NewGuid().ToString("N"));
		private static readonly string package = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DriverPackage");
		private static readonly List<string> messages = new List<string>();

		public sealed class Fixture : IDisposable
		{
			private readonly Thread thread;

			public Fixture()
			{
				thread = StartWorkbench();
			}

			public void Dispose()
			{
				// The device list that the tool bar's brand condition keeps.
				StopUi(thread, delegate
				{
					Control devices = (Control) typeof(PrinterInstallParameter).Assembly.GetType("Fenvevo.Host.Applications.PrinterInstallationWizard.DeviceListControl")
						.GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
					if (devices != null)
						devices.Dispose();
				});
			}
		}

		public InstallWizardTests(Fixture fixture)
		{
			messages.Clear();
		}

		private static Thread StartWorkbench()
		{
			Directory.CreateDirectory(workspace);
			string hosts = Path.Combine(workspace, "hosts.xml");
			File.WriteAllText(hosts, "<RemoteHosts>" + Host("HOST-64", 1, true, "") + Host("HOST-32", 2, false, "") + Host("HOST-ND", 3, true, "")
				+ Host("HOST-DV", 4, true, "") + Host("HOST-NQ", 5, true, "") + Host("HOST-DENY", 6, true, "") + Host("HOST-MS", 8, true, "")
				+ Host("HOST-RULES", 7, true, "<Driver name='Old KX' version='1.0.0.0' category='KX' manufacturer='Jalrovik' />"
					+ "<Driver name='Jalrovik P-4020 KX' version='8.0.0.0' category='KX' manufacturer='Jalrovik' />"
					+ "<Queue name='Lobby' driver='Old KX' port='LPT1:' share='FRONT' comment='' default='false' />")
				+ "</RemoteHosts>");
			string devices = Path.Combine(workspace, "devices.xml");
			File.WriteAllText(devices, "<Devices><Device DEVICE_ID='dev-1' DISPLAY_NAME='Hall' IP_ADDRESS='127.0.80.1' MODEL_NAME='P-4020' BRAND_NAME='Jalrovik' />"
				+ "<Device DEVICE_ID='dev-2' DISPLAY_NAME='Office' IP_ADDRESS='127.0.80.2' MODEL_NAME='C-2550' BRAND_NAME='Jalrovik' />"
				+ "<Device DEVICE_ID='dev-3' DISPLAY_NAME='Store' IP_ADDRESS='127.0.80.3' MODEL_NAME='M-3050[KX]' BRAND_NAME='Jalrovik' /></Devices>");
			Environment.SetEnvironmentVariable("FENVEVO_REMOTE_HOSTS", hosts);
			Environment.SetEnvironmentVariable("FENVEVO_DEVICE_DATA", devices);
			Environment.SetEnvironmentVariable("FENVEVO_WORKSPACE", workspace);

			List<string> names = new List<string> { "HOST-64", "HOST-32", "HOST-ND", "HOST-DV", "HOST-NQ", "HOST-DENY", "HOST-RULES", "HOST-MS" };
			return StartUi(names, () => HostInfoManager.Instance.GetAllHosts().FindAll(h => h.IsConnected).Count == names.Count);
		}

		private static string Host(string name, int n, bool x64, string content)
		{
			return string.Format("<Host name='{0}' ip='127.0.70.{1}' os='Windows 10' servicePack='' systemType='{2}-based PC' memoryMB='4096' mac='00:11:22:33:70:0{1}' remoteAccess='true'>"
				+ "<Account user='admin' password='Right-1' domain='LAB' admin='true' />{3}</Host>", name, n, x64 ? "x64" : "X86", content);
		}

		#region Driving the UI

		/// <summary>
		/// Starts the command on the UI thread and runs each step once its form is ready; a step
		/// may open a modal form, whose loop runs the next steps. Message boxes are noted and
		/// closed.
		/// </summary>
		private static void Drive(MethodInvoker start, params Step[] steps)
		{
			OnUi(delegate
			{
				int next = 0;
				Exception error = null;
				DateTime end = DateTime.Now.AddSeconds(60);
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 50;
				HashSet<Control> seen = new HashSet<Control>();
				timer.Tick += delegate
				{
					// The wizards and their pages, which nothing disposes: disposed at the end,
					// here, not later by the finalizer.
					foreach (Form open in OpenForms().Where(f => f != workbench && f.GetType().Name != "MessageBoxForm"))
					{
						seen.Add(open);
						foreach (Control page in open.Controls)
							seen.Add(page);
					}
					foreach (Form box in OpenForms().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm" && f.Tag == null))
					{
						box.Tag = "seen";
						messages.Add((string) box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box));
						box.BeginInvoke((MethodInvoker) box.Close);
					}
					if (next >= steps.Length)
						return;
					Form form = steps[next].Ready();
					if (form == null && DateTime.Now < end)
						return;
					Step step = steps[next++];
					ui.BeginInvoke((MethodInvoker) delegate
					{
						try
						{
							if (form == null)
								throw new TimeoutException("step " + next + " did not get its form; messages: " + string.Join(" | ", messages));
							step.Act(form);
						}
						catch (Exception e)
						{
							error = error ?? e;
							next = steps.Length;
							// Disposed, not closed: a process form refuses to close until its work is
							// done.
							foreach (Form open in OpenForms())
								if (open != workbench)
									open.Dispose();
						}
					});
				};
				timer.Start();
				try
				{
					start();
				}
				finally
				{
					timer.Dispose();
					foreach (Control control in seen)
						control.Dispose();
				}
				if (error != null)
					ExceptionDispatchInfo.Capture(error).Throw();
				Assert.Equal(steps.Length, next);
			});
		}

		/// <summary>
		/// The wizard form once it is the top form, enabled, showing the page.
		/// </summary>
		private static Form Page(string page)
		{
			Form top = OpenForms().Find(f => f.Visible);
			if (top == null || !top.Enabled || top.GetType().Name == "MessageBoxForm")
				return null;
			foreach (Control control in top.Controls)
				if (control.GetType().Name == page && control.Visible)
					return top;
			return null;
		}

		private static T Find<T>(Control parent, string name = null) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				if (control is T && (name == null || control.Name == name))
					return (T) control;
				T found = Find<T>(control, name);
				if (found != null)
					return found;
			}
			return null;
		}

		private static void Click(Form form, string button)
		{
			Find<Button>(form, button).PerformClick();
		}

		/// <summary>
		/// Checks the items of the page's list whose text (or first column) is given, then Next.
		/// </summary>
		private static Step Check(string page, string list, params string[] items)
		{
			return new Step
			{
				Ready = () => { Form f = Page(page); return f != null && Find<ListView>(f, list).Items.Count > 0 ? f : null; },
				Act = f =>
				{
					foreach (ListViewItem item in Find<ListView>(f, list).Items)
						item.Checked = items.Any(t => item.Text.StartsWith(t));
					Click(f, "buttonNext");
				}
			};
		}

		private static Step Next(string page)
		{
			return new Step { Ready = () => Page(page), Act = f => Click(f, "buttonNext") };
		}

		/// <summary>
		/// Once a message box has been shown: notes the pages of the open forms at that moment.
		/// </summary>
		private static Step Shown(List<string> pages)
		{
			return new Step
			{
				Ready = () =>
				{
					if (messages.Count == 0)
						return null;
					foreach (Form open in OpenForms())
						foreach (Control page in open.Controls)
							pages.Add(page.GetType().Name);
					return workbench;
				},
				Act = f => { }
			};
		}

		/// <summary>
		/// Have Disk on the page, then the INF file of the sample package in the dialog's box.
		/// </summary>
		private static Step[] HaveDisk(string page, string box, string inf)
		{
			return new[]
			{
				new Step { Ready = () => Page(page), Act = f => Click(f, "buttonHaveDisk") },
				new Step
				{
					Ready = () => OpenForms().Find(f => f.Visible && f is HaveDiskDlg),
					Act = f =>
					{
						Find<RichTextBox>(f, box).Text = Path.Combine(package, inf);
						Click(f, "buttonOk");
					}
				}
			};
		}

		/// <summary>
		/// The settings page: the first printer of the first host shared under the name, then
		/// Finish; then the install report once every host is done, as paths "host/printer/result".
		/// </summary>
		private static Step[] Finish(string shareName, List<string> report)
		{
			return new[]
			{
				new Step
				{
					Ready = () => Page("PrinterSettingsControl"),
					Act = f =>
					{
						if (shareName != null)
						{
							Find<CheckBox>(f, "checkShared").Checked = true;
							Find<TextBox>(f, "textShareName").Text = shareName;
						}
						Click(f, "buttonNext");
					}
				},
				Report(report)
			};
		}

		/// <summary>
		/// The settings page's button of the text, then the answer in the dialog it opens.
		/// </summary>
		private static Step[] Dialog(string button, Func<Form, bool> isDialog, Action<Form> answer)
		{
			return new[]
			{
				new Step
				{
					Ready = () => Page("PrinterSettingsControl"),
					Act = f =>
					{
						Control page = f.Controls.Cast<Control>().First(c => c.GetType().Name == "PrinterSettingsControl");
						Find<Panel>(page, "panelBaseCenter").Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
					}
				},
				new Step { Ready = () => OpenForms().Find(f => f.Visible && isDialog(f)), Act = answer }
			};
		}

		private static Step Report(List<string> report)
		{
			return new Step
			{
				Ready = () => OpenForms().Find(f => f.Visible && f.Name == "InstallationWizard" && f.Controls["button2"].Enabled),
				Act = f =>
				{
					report.AddRange(Paths(Find<TreeView>(f).Nodes, ""));
					Click(f, "button2");
				}
			};
		}

		private static IEnumerable<string> Paths(TreeNodeCollection nodes, string prefix)
		{
			foreach (TreeNode node in nodes)
			{
				yield return prefix + node.Text.Replace("\u200E", "");
				foreach (string path in Paths(node.Nodes, prefix + node.Text.Replace("\u200E", "") + "/"))
					yield return path;
			}
		}

		private static MethodInvoker Tool(string viewId, string id, params string[] selectedIds)
		{
			return delegate
			{
				foreach (Control control in workbench.Controls)
				{
					TreeView navigation = control as TreeView;
					if (navigation == null)
						continue;
					foreach (TreeNode node in navigation.Nodes)
						if (((AbstractManagerView) node.Tag).ViewId.StartsWith(viewId))
							navigation.SelectedNode = node;
				}
				AbstractManagerView view = workbench.ActiveManagerView;
				if (view is DeviceManagerView)
					((DeviceManagerView) view).SetSelectedItemIds(new List<string>(selectedIds));
				else
					((BaseViewControl) view.Content).SetSelectedItems(new List<string>(selectedIds));
				ToolStripItem item = null;
				foreach (Control control in workbench.Controls)
				{
					ToolStrip strip = control as ToolStrip;
					if (strip != null && strip.Items[id] != null)
						item = strip.Items[id];
				}
				MenuService.UpdateStatus(item.Owner.Items);
				Assert.True(item.Enabled && item.Available, id + " is not enabled");
				item.PerformClick();
			};
		}

		#endregion

		/// <summary>
		/// The host's queues as "name|port|share".
		/// </summary>
		private static List<string> Queues(string host)
		{
			List<RemotePrinter> printers;
			Assert.Equal(0, RemoteHostNetwork.Instance.EnumPrinters(host, "admin", "Right-1", "LAB", out printers));
			return printers.Select(p => p.Name + "|" + p.PortName + "|" + p.ShareName).OrderBy(q => q).ToList();
		}

		[Fact]
		public void HostViewWithDevicesInstallsDriversPortsAndPrintersOnEachHost()
		{
			List<string> report = new List<string>();
			Drive(Tool("HostView", "InstallPrinterTool", "HOST-64", "HOST-32"),
				new[] { Next("SelectionStep"), Check("DeviceListControl", "getList", "P-4020", "C-2550") }
				.Concat(HaveDisk("SelectPrinterModel", "textBoxFile_64", "KX_x64.inf"))
				.Concat(HaveDisk("SelectPrinterModel", "textBoxFile_32", "KX_x86.inf"))
				.Concat(new[] { Next("SelectPrinterModel") })
				.Concat(Finish("Hall", report)).ToArray());

			Assert.Empty(messages);
			// The first printer of the first host is shared as Hall.
			List<string> queues = Queues("HOST-64").Concat(Queues("HOST-32")).ToList();
			Assert.Single(queues, q => q.EndsWith("|Hall"));
			Assert.Equal(new[] { "C-2550|IP_127.0.80.2|", "P-4020|IP_127.0.80.1|" }, Queues("HOST-64").Select(q => q.Replace("Hall", "")));
			Assert.Equal(new[] { "C-2550|IP_127.0.80.2|", "P-4020|IP_127.0.80.1|" }, Queues("HOST-32").Select(q => q.Replace("Hall", "")));
			Assert.Contains("HOST-32/C-2550(127.0.80.2)/C-2550 installed", report);
			Assert.Contains("HOST-64/P-4020(127.0.80.1)/P-4020 installed", report);
			OnUi(() => WaitFor(() => HostInfoManager.Instance.GetQueueViewData().Select("QUEUE_NAME = 'C-2550'").Length == 2));
		}

		[Fact]
		public void HostViewWithoutDeviceInstallsThePrinterOnLpt1()
		{
			List<string> report = new List<string>();
			Drive(Tool("HostView", "InstallPrinterTool", "HOST-ND"),
				new[] { new Step { Ready = () => Page("SelectionStep"), Act = f => { Find<RadioButton>(f).Parent.Controls.OfType<RadioButton>().Last().Checked = true; Click(f, "buttonNext"); } } }
				.Concat(HaveDisk("DriverSelection", "textBoxFile_64", "KX_x64.inf"))
				.Concat(new[] { Check("DriverSelection", "displayCheckedItems", "Jalrovik P-4020 KX") })
				.Concat(Finish(null, report)).ToArray());

			Assert.Empty(messages);
			Assert.Equal(new[] { "P-4020|LPT1:|" }, Queues("HOST-ND"));
			Assert.Contains("HOST-ND/P-4020(LPT1:)/P-4020 installed", report);
		}

		/// <summary>
		/// Hosts of both kinds, a 64-bit file only, the list searched and cleared, then Next: the
		/// missing 32-bit file is reported, and so is the failure that follows it.
		/// </summary>
		[Fact]
		public void HostViewWithoutDeviceReportsAFailedNext()
		{
			Drive(Tool("HostView", "InstallPrinterTool", "HOST-64", "HOST-32"),
				new[] { new Step { Ready = () => Page("SelectionStep"), Act = f => { Find<RadioButton>(f).Parent.Controls.OfType<RadioButton>().Last().Checked = true; Click(f, "buttonNext"); } } }
				.Concat(HaveDisk("DriverSelection", "textBoxFile_64", "KX_x64.inf"))
				.Concat(new[]
				{
					new Step
					{
						Ready = () => Page("DriverSelection"),
						Act = f =>
						{
							Control page = f.Controls.Cast<Control>().First(c => c.GetType().Name == "DriverSelection");
							object search = page.GetType().GetField("SearchTextBox", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);
							search.GetType().GetProperty("Text").SetValue(search, "4020");
							search.GetType().GetProperty("Text").SetValue(search, "");
						}
					},
					Check("DriverSelection", "displayCheckedItems", "Jalrovik P-4020 KX"),
					new Step { Ready = () => messages.Count >= 2 ? Page("DriverSelection") : null, Act = f => Click(f, "buttonCancel") }
				}).ToArray());

			Assert.Contains(StringResourcesText("error_case_check"), messages);
		}

		[Fact]
		public void DeviceViewInstallsPrintersOfTheSelectedDevicesOnTheChosenHosts()
		{
			List<string> report = new List<string>();
			Drive(Tool("Device", "InstallPrinterFromDeviceTool", "dev-1"),
				new[] { Check("HostList", "getList", "HOST-DV"), Next("DeviceListControl") }
				.Concat(HaveDisk("SelectPrinterModel", "textBoxFile_64", "KX_x64.inf"))
				.Concat(new[] { Next("SelectPrinterModel") })
				.Concat(Finish(null, report)).ToArray());

			Assert.Empty(messages);
			Assert.Equal(new[] { "P-4020|IP_127.0.80.1|" }, Queues("HOST-DV"));
		}

		[Fact]
		public void NewQueueCreatesAQueueForTheDeviceOnTheChosenHost()
		{
			List<string> report = new List<string>();
			Drive(Tool("HostQueueView", "NewQueueTool"),
				new[] { Check("HostListControl", "listView_hostlist", "HOST-NQ"), Check("SelectPrinterDevice", "getList", "C-2550") }
				.Concat(HaveDisk("SelectINF", "textBoxFile_64", "KX_x64.inf"))
				.Concat(new[] { Next("SelectINF") })
				.Concat(Finish(null, report)).ToArray());

			Assert.Empty(messages);
			Assert.Equal(new[] { "C-2550|IP_127.0.80.2|" }, Queues("HOST-NQ"));
		}

		/// <summary>
		/// One INF for both kinds (its environment "none"): the file page reads its version too,
		/// so the settings page's Plug-ins... opens.
		/// </summary>
		[Fact]
		public void NewQueueWithAnInfForBothKindsOpensThePlugInSettings()
		{
			Drive(Tool("HostQueueView", "NewQueueTool"),
				new[] { Check("HostListControl", "listView_hostlist", "HOST-NQ"), Check("SelectPrinterDevice", "getList", "C-2550") }
				.Concat(HaveDisk("SelectINF", "textBoxFile_32", "Mini_x86_x64.inf"))
				.Concat(new[] { Next("SelectINF") })
				.Concat(Dialog("Plug-ins...", f => f is PlugInSetting, f => Click(f, "buttonOk")))
				.Concat(new[] { new Step { Ready = () => Page("PrinterSettingsControl"), Act = f => Click(f, "buttonCancel") } }).ToArray());
		}

		/// <summary>
		/// All printers... applied with its default profile left at "No": the install sets no
		/// default profile, and the comment reaches the queue.
		/// </summary>
		[Fact]
		public void AllPrintersWithTheDefaultProfileNoSetsNoProfile()
		{
			List<string> report = new List<string>();
			Drive(Tool("HostView", "InstallPrinterTool", "HOST-MS"),
				new[] { Next("SelectionStep"), Check("DeviceListControl", "getList", "C-2550") }
				.Concat(HaveDisk("SelectPrinterModel", "textBoxFile_64", "KX_x64.inf"))
				.Concat(new[] { Next("SelectPrinterModel") })
				.Concat(Dialog("All printers...", f => f is MultiSetting, f => { ((MultiSetting) f).Comments = "Second floor"; Click(f, "buttonApply"); }))
				.Concat(Finish(null, report)).ToArray());

			Assert.Equal(new[] { "HOST-MS", "HOST-MS/C-2550(127.0.80.2)", "HOST-MS/C-2550(127.0.80.2)/C-2550 installed" }, report);
			List<RemotePrinter> printers;
			RemoteHostNetwork.Instance.EnumPrinters("HOST-MS", "admin", "Right-1", "LAB", out printers);
			Assert.Equal("Second floor", printers.Single().Comment);
		}

		/// <summary>
		/// The new queue wizard's file page with two printers: a file for both, then one for the
		/// second printer only, then Next and Back; each printer's node keeps its own file.
		/// </summary>
		[Fact]
		public void NewQueueFilePageShowsEachPrintersOwnFile()
		{
			List<List<string>> trees = new List<List<string>>();
			Func<Step> tree = () => new Step { Ready = () => Page("SelectINF"), Act = f => trees.Add(Paths(Find<TreeView>(f).Nodes, "").ToList()) };
			Drive(Tool("HostQueueView", "NewQueueTool"),
				new[] { Check("HostListControl", "listView_hostlist", "HOST-NQ"), Check("SelectPrinterDevice", "getList", "P-4020", "C-2550") }
				.Concat(HaveDisk("SelectINF", "textBoxFile_64", "KX_x64.inf"))
				.Concat(new[] { tree() })
				.Concat(HaveDisk("SelectINF", "textBoxFile_32", "Mini_x86_x64.inf"))
				.Concat(new[] { tree(), Next("SelectINF"), new Step { Ready = () => Page("PrinterSettingsControl"), Act = f => Click(f, "buttonBack") }, tree() })
				.Concat(new[] { new Step { Ready = () => Page("SelectINF"), Act = f => Click(f, "buttonCancel") } }).ToArray());

			string kx = Path.Combine(package, "KX_x64.inf"), mini = Path.Combine(package, "Mini_x86_x64.inf");
			Assert.Equal(new[] { "C-2550", "C-2550/x64", "C-2550/x64/" + kx, "P-4020", "P-4020/x64", "P-4020/x64/" + kx }, trees[0]);
			List<string> second = new List<string> { "C-2550", "C-2550/x64", "C-2550/x64/" + mini, "P-4020", "P-4020/x64", "P-4020/x64/" + kx };
			Assert.Equal(second, trees[1]);
			Assert.Equal(second, trees[2]);
		}

		/// <summary>
		/// A page keeps the Back state set on it, and the new-queue dialog hides and shows its
		/// buttons as a page asks, leaving Next enabled.
		/// </summary>
		[Fact]
		public void PagesAndDialogsKeepTheButtonStatesSetOnThem()
		{
			OnUi(delegate
			{
				System.Reflection.Assembly wizard = typeof(PrinterInstallParameter).Assembly;
				using (Control page = (Control) System.Activator.CreateInstance(wizard.GetType("Fenvevo.Host.Applications.PrinterInstallationWizard.SelectionStep")))
				{
					page.GetType().GetProperty("BackButtonEnable").SetValue(page, false);
					Assert.False((bool) page.GetType().GetProperty("BackButtonEnable").GetValue(page));
				}
				using (Form dialog = (Form) System.Activator.CreateInstance(wizard.GetType("Fenvevo.Host.Applications.PrinterInstallationWizard.CreateConfigurePrinter.CreateQueueDlg")))
				{
					dialog.Show();
					Button next = Find<Button>(dialog, "buttonNext");
					System.Reflection.PropertyInfo visible = dialog.GetType().GetProperty("NavigationButtonsVisible", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
					visible.SetValue(dialog, false);
					Assert.Equal(new[] { false, true }, new[] { next.Visible, next.Enabled });
					visible.SetValue(dialog, true);
					Assert.True((bool) visible.GetValue(dialog));
				}
			});
		}

		/// <summary>
		/// The first pages check the chosen hosts on worker threads, which hand the pages' controls
		/// and message boxes back to the dialog's thread (as the check of cross-thread calls holds
		/// them to): a host that refuses the account stops the wizard at that page, with its
		/// message, and the wizard closes.
		/// </summary>
		[Fact]
		public void FirstPagesStopAtAHostThatRefusesTheAccount()
		{
			bool check = Control.CheckForIllegalCrossThreadCalls;
			Control.CheckForIllegalCrossThreadCalls = true;
			try
			{
				List<string> pages = new List<string>();
				Drive(Tool("Device", "InstallPrinterFromDeviceTool", "dev-1"), Check("HostList", "getList", "HOST-DENY"), Shown(pages));
				Assert.Equal(new[] { "The operation could not be completed. Check the host and try again." }, messages);
				Assert.Contains("HostList", pages);

				messages.Clear();
				Drive(Tool("HostQueueView", "NewQueueTool"), Check("HostListControl", "listView_hostlist", "HOST-DENY"), Shown(pages));
				Assert.Equal(new[] { "Access was denied on all the selected hosts. Check the user name and password and try again." }, messages);

				messages.Clear();
				Drive(Tool("HostView", "InstallPrinterTool", "HOST-DENY"), Next("SelectionStep"), Shown(pages));
				Assert.Equal(new[] { "The operation could not be completed. Check the host and try again." }, messages);
			}
			finally
			{
				Control.CheckForIllegalCrossThreadCalls = check;
			}
		}

		/// <summary>
		/// A device whose model text holds a '[' (stored as the text before it) stays checked when
		/// the user comes back to the device page; Next on that page, whose checks run on a worker
		/// thread, stops the wizard with its message when the host no longer takes the account.
		/// </summary>
		[Fact]
		public void DevicePageKeepsItsChoiceAndStopsAtAHostThatNoLongerAnswers()
		{
			List<string> chosen = new List<string>();
			bool check = Control.CheckForIllegalCrossThreadCalls;
			try
			{
				Drive(Tool("HostView", "InstallPrinterTool", "HOST-ND"),
					Next("SelectionStep"),
					Check("DeviceListControl", "getList", "M-3050"),
					new Step { Ready = () => Page("SelectPrinterModel"), Act = f => Click(f, "buttonBack") },
					new Step
					{
						Ready = () => Page("DeviceListControl"),
						Act = f =>
						{
							chosen.AddRange(Find<ListView>(f, "getList").CheckedItems.Cast<ListViewItem>().Select(i => i.Text));
							Assert.Equal(new[] { "M-3050[KX]" }, chosen);
							HostInfoManager.Instance.SetHostLoginInfo("HOST-ND", new HostLoginInfo { UserName = "admin", Password = "Old-1", Domain = "LAB" });
							Control.CheckForIllegalCrossThreadCalls = true;
							Click(f, "buttonNext");
						}
					},
					Shown(new List<string>()));
			}
			finally
			{
				Control.CheckForIllegalCrossThreadCalls = check;
				HostInfoManager.Instance.SetHostLoginInfo("HOST-ND", new HostLoginInfo { UserName = "admin", Password = "Right-1", Domain = "LAB" });
			}
			Assert.Equal(new[] { "The operation could not be completed. Check the host and try again." }, messages);
		}

		/// <summary>
		/// The install worker on a host that has the printer "Lobby" shared as FRONT and a P-4020
		/// driver newer than the INF's (8.0.0.0 against 7.2.1015.0), and on one that refuses the
		/// account: first keeping existing printers and numbering a used share name, then taking
		/// over the existing printer (whose share is dropped) and installing without a share when
		/// the name is used; the newer driver is never replaced by the older file.
		/// </summary>
		[Fact]
		public void ExistingPrinterAndUsedShareNameFollowTheChosenOptions()
		{
			List<string> report = new List<string>();
			Install(StringResourcesText("rio_pexists_ks"), StringResourcesText("rio_snexists_adds"), "FRONT", Rules, new[] { Report(report) }, "Lobby", "Second");
			Assert.Equal(new[] { "Lobby|LPT1:|FRONT", "Second|IP_127.0.80.2|FRONT[1]" }, Queues("HOST-RULES"));
			Assert.Contains("HOST-RULES/P-4020(127.0.80.1)/Installation failed: the printer already exists", report);
			Assert.Contains("HOST-DENY/P-4020(127.0.80.1)/Access denied", report);
			Assert.Contains("Second could not be installed", messages);
			Assert.Contains("HOST-RULES/P-4020(127.0.80.1)/" + StringResourcesText("driver_upgrade_lowerfile"), report);
			List<RemoteDriver> drivers;
			RemoteHostNetwork.Instance.EnumDrivers("HOST-RULES", "admin", "Right-1", "LAB", null, out drivers);
			Assert.Equal("8.0.0.0", drivers.Single(d => d.Name == "Jalrovik P-4020 KX").Version);

			report.Clear();
			Install(StringResourcesText("rio_pexists_ovr"), StringResourcesText("rio_snexists_noshare"), "FRONT[1]", Rules, new[] { Report(report) }, "Lobby", "Third");
			Assert.Equal(new[] { "Lobby|IP_127.0.80.1|", "Second|IP_127.0.80.2|FRONT[1]", "Third|IP_127.0.80.2|" }, Queues("HOST-RULES"));
			Assert.Contains("HOST-RULES/P-4020(127.0.80.1)/Lobby installed", report);
		}

		private static readonly string[] Rules = { "HOST-RULES", "HOST-DENY" };

		/// <summary>
		/// The same host listed twice: its one node in the report gets both entries' results; the
		/// report is saved, and the form's temp file is gone once the form closes.
		/// </summary>
		[Fact]
		public void AHostListedTwiceReportsUnderItsOneNodeAndTheSavedReportOutlivesTheTempFile()
		{
			List<string> report = new List<string>();
			string saved = Path.Combine(workspace, "install-report.txt");
			string temp = null;
			Step done = Report(report);
			Install(StringResourcesText("rio_pexists_ks"), StringResourcesText("rio_snexists_adds"), "", new[] { "HOST-DENY", "HOST-DENY" }, new[]
			{
				new Step
				{
					Ready = done.Ready,
					Act = f =>
					{
						temp = (string) f.GetType().GetField("savefilepath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f);
						Click(f, "button1");
					}
				},
				new Step
				{
					Ready = () => OpenForms().Find(f => f.Visible && f.Text == "Save the Report"),
					Act = f =>
					{
						f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = saved;
						f.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
					}
				},
				done
			}, "Fourth", "Fifth");

			Assert.Equal(new[] { "HOST-DENY" }, report.Where(path => !path.Contains("/")));
			Assert.Contains("HOST-DENY/P-4020(127.0.80.1)/Access denied", report);
			Assert.Contains("HOST-DENY", File.ReadAllText(saved));
			Assert.False(File.Exists(temp));
		}

		private static string StringResourcesText(string key)
		{
			Type type = typeof(PrinterInstallParameter).Assembly.GetType("Fenvevo.Host.Applications.PrinterInstallationWizard.Resources.StringResources");
			return (string) type.GetProperty(key, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(null);
		}

		/// <summary>
		/// Runs the install worker through the installation form for the two devices' printers,
		/// named as given, the second shared under the name, on the hosts given, upgrading installed
		/// drivers; then the steps.
		/// </summary>
		private static void Install(string printerExists, string sharedName, string share, string[] hosts, Step[] steps, params string[] names)
		{
			PrinterInstallParameter parameters = new PrinterInstallParameter();
			parameters.PrinterExistsOption = printerExists;
			parameters.SharedNameOptions = sharedName;
			parameters.DriverExistsOption = StringResourcesText("rio_dexists_up");
			string[] models = { "P-4020", "C-2550" };
			for (int i = 0; i < 2; i++)
			{
				PrinterParameters printer = new PrinterParameters();
				printer.PrinterName = models[i];
				printer.DeviceIp = "127.0.80." + (i + 1);
				printer.DriverName_64Bit = printer.DriverName_32Bit = "Jalrovik " + models[i] + " KX";
				printer.FilePath_64Bit = Path.Combine(package, "KX_x64.inf");
				parameters.printerPropertyNames.Add(printer);
			}
			foreach (string host in hosts)
			{
				HostParam hostParam = new HostParam();
				hostParam.HostName = host;
				hostParam.Bit_Type = "x64";
				for (int i = 0; i < 2; i++)
				{
					HostPrinterProperty entry = new HostPrinterProperty();
					entry.Key_PrinterName = models[i];
					entry.Key_DeviceIP = entry.PrinterPort = parameters.printerPropertyNames[i].DeviceIp;
					entry.PortName = "IP_" + entry.PrinterPort;
					entry.Port_Type = "TCPIP";
					entry.User_PrinterName = names[i];
					entry.SharedSet = i == 1 ? StringResourcesText("yes") : StringResourcesText("no");
					entry.SharedName = share;
					entry.DefaultValues = entry.AddDrivers = StringResourcesText("no");
					entry.Comment = "";
					hostParam.Host_PrinterProperty.Add(entry);
				}
				parameters.hostproperty.Add(hostParam);
			}
			Type wizard = typeof(PrinterInstallParameter).Assembly.GetType("Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationWizard");
			Drive(() => ((Form) System.Activator.CreateInstance(wizard, parameters)).ShowDialog(workbench), steps);
		}
	}
}
