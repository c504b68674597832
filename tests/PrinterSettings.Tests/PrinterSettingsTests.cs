/*
 * Tests that the printer settings dialogs of the installation wizard reject bad input and save
 * what they edit into the lists and option objects they are given. Each test builds a dialog,
 * queues one answer for each modal window it expects, and wraps the click that opens those windows
 * in Drive. During the modal loop a timer records every message box text, accepts it, and passes
 * each other new modal form to the next queued answer in FIFO order. The install tests create the
 * settings page by reflection, give it parameters, run the wizard, and read the stored settings
 * back from the host controller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Fenvevo.Host.Applications.PrinterInstallationWizard;
using Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.AdministratorSettings;
using Fenvevo.Host.HostController;
using Xunit;
using Workbench = PrinterInstallation.Tests.Workbench;

namespace PrinterSettings.Tests
{
	/// <summary>
	/// xUnit creates one instance for the test class and disposes it after the class's last test,
	/// so every form the tests left open is closed at the end.
	/// </summary>
	public class WorkbenchFixture : IDisposable
	{
		public void Dispose()
		{
			// ToList copies the collection first, because disposing a form removes it from
			// Application.OpenForms while the loop would still be enumerating it.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				form.Dispose();
		}
	}

	/// <summary>
	/// The printer settings dialogs of the install pages, each opened with what the page passes.
	/// </summary>
	public class PrinterSettingsTests : IClassFixture<WorkbenchFixture>
	{
		/// <summary>
		/// Static, so every test instance shares one folder; the "N" format gives 32 hex digits
		/// without hyphens, so separate runs get separate folders.
		/// </summary>
		private static readonly string folder = Path.Combine(Path.GetTempPath(), "printersettings-tests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// xUnit creates a new instance for each test, so this list starts empty in every test, and
		/// assertions that compare the whole list depend on that.
		/// </summary>
		private readonly List<string> messages = new List<string>();
		/// <summary>
		/// Consumed in FIFO order, one answer per new modal form that is not a message box, so
		/// answers must be queued in the order their windows open.
		/// </summary>
		private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();

		public PrinterSettingsTests()
		{
			// CreateDirectory does nothing when the folder already exists, so every test
			// constructor can call it.
			Directory.CreateDirectory(folder);
			Assert.NotNull(Workbench.Form);
		}

		/// <summary>
		/// Runs the action with a timer that records and closes each message box and hands every
		/// other new modal window to the next answer.
		/// </summary>
		private void Drive(Action action)
		{
			// Forms already open before the action count as seen, so only windows opened by the
			// action get an answer.
			HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			// This is the Windows Forms timer, so Tick runs on the UI thread, including inside the
			// nested message loop of a ShowDialog call. That lets it reach dialogs while action is
			// still blocked.
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				// Visible and Modal skip the dialogs a test opened itself with Show; ToList guards
				// against answers that close forms during the loop.
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !seen.Contains(f)).ToList())
				{
					// Marked as seen at once, so the next tick 100 ms later does not answer the
					// same form a second time.
					seen.Add(form);
					if (Workbench.MessageBoxText(form) != null)
					{
						messages.Add(Workbench.MessageBoxText(form));
						// Replace strips the mnemonic marker, so a button labelled "&Yes" also
						// matches.
						Button yes = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
						// The click is posted to the form's queue and runs after this tick
						// returns; a box without a Yes button is simply closed.
						form.BeginInvoke((MethodInvoker) delegate { if (yes != null) yes.PerformClick(); else form.Close(); });
					}
					else if (answers.Count > 0)
					{
						// If no answer is queued, the form is left alone and the action keeps
						// waiting on it.
						Action<Form> answer = answers.Dequeue();
						form.BeginInvoke((MethodInvoker) delegate { answer(form); });
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				// Stopping in finally keeps a throwing action from leaving the timer running into
				// the test's later steps.
				timer.Stop();
			}
		}

		/// <summary>
		/// Find with true searches nested containers by Name and takes the first match; no match
		/// throws at [0], and a control of another type fails the cast.
		/// </summary>
		private static T Field<T>(Control form, string name) where T : Control
		{
			return (T) form.Controls.Find(name, true)[0];
		}

		private static void Click(Control form, string name)
		{
			Field<Button>(form, name).PerformClick();
		}

		/// <summary>
		/// Fills the named text boxes of a dialog and clicks its button.
		/// </summary>
		private Action<Form> Fill(string button, params string[] namesAndTexts)
		{
			// namesAndTexts holds pairs of control name and text, so its length must be even or
			// the last name indexes past the end.
			return form =>
			{
				for (int i = 0; i < namesAndTexts.Length; i += 2)
					Field<TextBox>(form, namesAndTexts[i]).Text = namesAndTexts[i + 1];
				Click(form, button);
			};
		}

		/// <summary>
		/// Answers Mono's file dialog with a path.
		/// </summary>
		private static Action<Form> PickFile(string path)
		{
			// The whole control tree is walked recursively because the file dialog's fields sit
			// inside nested containers.
			return form =>
			{
				List<Control> all = new List<Control>();
				Action<Control> walk = null;
				// walk is declared as null first so the lambda can call itself.
				walk = c => { foreach (Control child in c.Controls) { all.Add(child); walk(child); } };
				walk(form);
				// The exact type check skips ComboBox subclasses, and DropDown is the editable
				// style where a path can be typed.
				all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
				// Matches the labels with and without the mnemonic marker, so one helper answers
				// both save and open dialogs.
				all.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open" || b.Text == "&Save" || b.Text == "&Open").PerformClick();
			};
		}

		[Fact]
		public void CheckersRefuseBadFieldsAndSaveNothing()
		{
			// The list already holds this login name, so typing the same name later makes a
			// duplicate.
			List<UserValue> users = new List<UserValue> { new UserValue { LoginUserName = "ann" } };
			UserProperties user = new UserProperties(users);
			user.Show();
			// The first click is made with an empty login name; the checker marks the field by
			// changing its colour, which the next line compares with a default TextBox.
			Drive(() => Click(user, "buttonOperation"));
			Assert.NotEqual(new TextBox().BackColor, Field<TextBox>(user, "tbxLoginUserName").BackColor);
			Field<TextBox>(user, "tbxLoginUserName").Text = "ann";
			// The duplicate is refused: DialogResult stays None and the list keeps its single
			// entry.
			Drive(() => Click(user, "buttonOperation"));
			Assert.Equal(DialogResult.None, user.DialogResult);

			List<CustomBox> boxes = new List<CustomBox>();
			CustomBoxProperties box = new CustomBoxProperties(boxes);
			box.Show();
			// A box number in this form is rejected, so nothing is added to the list.
			Field<TextBox>(box, "tbxBoxNumber").Text = "1:2";
			Drive(() => Click(box, "buttonOperation"));
			Assert.Equal(DialogResult.None, box.DialogResult);

			PdlOption option = new PdlOption();
			PdfSecuritySettings security = new PdfSecuritySettings(option, PdfEncryptionType.PdfWithAESEncryption);
			security.Show();
			// The order in Controls is taken as owner, owner confirmation, user, user
			// confirmation; the two message texts checked below confirm that order.
			TextBox[] passwords = security.Controls.OfType<TextBox>().ToArray();
			passwords[0].Text = "Owner-1";
			passwords[1].Text = "Owner-2";
			Drive(() => Click(security, "buttonOk"));
			passwords[1].Text = "Owner-1";
			passwords[2].Text = passwords[3].Text = "Owner-1";
			Drive(() => Click(security, "buttonOk"));
			Assert.Equal(DialogResult.None, security.DialogResult);
			Assert.Equal("", option.Security_OwnerPassword);
			// Skip(Count - 2) keeps the last two messages: first the mismatched owner pair, then
			// the owner and user passwords being equal.
			Assert.Equal(new[] { "The passwords do not match.", "The owner password and the user password must be different." }, messages.Skip(messages.Count - 2));
			passwords[2].Text = passwords[3].Text = "User-1";
			// Clicked without Drive because no message box is expected; acceptance sets the
			// option's encryption to the user-defined value.
			Click(security, "buttonOk");
			Assert.Equal(PdlSettingsObject.EPDL_PDF_OPTION_ENCRYPTION.EPDL_PDF_OPTION_ENCRYPTION_USERDEF, option.Security_Encryption);
			Assert.Single(users);
			Assert.Empty(boxes);
			user.Dispose();
			box.Dispose();
			security.Dispose();
		}

		/// <summary>
		/// The dialogs load what they are given as it is: an account without a user-name list, a
		/// stored colour page count of a driver other than 5.0, an option without a value, and the
		/// colour capability of the printer picked among other changed printers of the host.
		/// </summary>
		[Fact]
		public void SettingsDialogsShowAndKeepWhatTheyAreGiven()
		{
			// The account has a null user-name list, and adding a name must still work and show
			// it.
			AccountProperties account = Open(new AccountProperties(new List<AccountValue> { new AccountValue { AccountID = "1", UserNames = null } }, "7.2.1015.0"));
			Field<TextBox>(account, "txtbxUserName").Text = "ann";
			Drive(() => Click(account, "btnAddUserName"));
			Assert.Equal(new[] { "ann" }, Field<ListBox>(account, "lstbxUserNames").Items.Cast<string>());
			account.Dispose();

			AdministrationSettings settings = new AdministrationSettings { ColorPageCount = true };
			AdministrationSettingsDlg administration = new AdministrationSettingsDlg("7.2.1015.0", false) { Settings = settings };
			Open(administration);
			// DoEvents runs any messages the dialog posted while loading before OK reads its
			// fields back into Settings.
			Application.DoEvents();
			Click(administration, "btnOk");
			Assert.True(settings.ColorPageCount);
			administration.Dispose();

			// An empty Value must load as unchecked and "1" as checked, in the same order as the
			// options.
			DeviceOptionsDlg options = Open(new DeviceOptionsDlg { Options = new List<DeviceOption> { new DeviceOption { ID = "PF1", Name = "PF1", Value = "" }, new DeviceOption { ID = "HDD", Name = "HDD", Value = "1" } } });
			Assert.Equal(new[] { false, true }, Field<Panel>(options, "pnlDeviceOptions").Controls.OfType<CustomCheckBox>().Select(b => b.Checked));
			options.Dispose();

			PrinterInstallParameter parameters = new PrinterInstallParameter();
			HostParam host = new HostParam { HostName = "HOST-A" };
			// Both printers are marked as changed, but only the first is colour-enabled, so the
			// optimizer's state shows that the dialog read the printer named in PrinterName.
			foreach (string name in new[] { "Colour", "Mono" })
			{
				HostPrinterProperty printer = new HostPrinterProperty { Key_PrinterName = name };
				printer.PlugInValues.ChangeSetting = true;
				printer.PlugInValues.ColorEnabled = name == "Colour";
				host.Host_PrinterProperty.Add(printer);
			}
			parameters.hostproperty.Add(host);
			PlugInSetting plugIns = Open(new PlugInSetting(DeviceSettingsHelper.DriverManufacturer.Jalrovik) { plparameters = parameters, HostName = "HOST-A", PrinterName = "Colour" });
			Assert.True(plugIns.ColorOptimizer.Enabled);
			plugIns.Dispose();
		}

		[Fact]
		public void LoginListAddsEditsRemovesAndBringsItsUsersBackFromCsv()
		{
			List<UserValue> users = new List<UserValue>();
			LoginListDlg list = new LoginListDlg("Printer", users);
			list.Show();
			ToolStrip bar = Workbench.Find<ToolStrip>(list);
			// Queued before the click that opens the add dialog; Fill types the three fields and
			// confirms.
			answers.Enqueue(Fill("buttonOperation", "tbxLoginUserName", "ann", "tbxUserName", "Ann", "tbxPassword", "a-1"));
			Drive(() => bar.Items["toolStripButtonAdd"].PerformClick());
			answers.Enqueue(Fill("buttonOperation", "tbxLoginUserName", "bob", "tbxUserName", "Bob", "tbxPassword", "b-1"));
			Drive(() => bar.Items["toolStripButtonAdd"].PerformClick());
			Assert.Equal(new[] { "ann", "bob" }, users.Select(u => u.LoginUserName));

			string csv = Path.Combine(folder, "users.csv");
			answers.Enqueue(PickFile(csv));
			Drive(() => bar.Items["toolStripButtonExport"].PerformClick());
			// The file may be written after Drive returns, so the test waits for it before going
			// on.
			Workbench.WaitFor(() => File.Exists(csv));
			DataGridView grid = Workbench.Find<DataGridView>(list);
			// Only the first row is selected, so the removal, confirmed by Drive through its Yes
			// box, deletes just that user.
			grid.ClearSelection();
			grid.Rows[0].Selected = true;
			Drive(() => bar.Items["toolStripButtonRemove"].PerformClick());
			Assert.Equal(new[] { "bob" }, users.Select(u => u.LoginUserName));

			answers.Enqueue(PickFile(csv));
			Drive(() => bar.Items["toolStripButtonImport"].PerformClick());
			// The import may finish later, so the test waits for both users to be present again.
			Workbench.WaitFor(() => users.Count == 2);
			Assert.Equal(new[] { "ann:Ann:a-1", "bob:Bob:b-1" }, users.Select(u => u.LoginUserName + ":" + u.UserName + ":" + u.Password));
			list.Dispose();
		}

		[Fact]
		public void CustomBoxListBringsItsBoxesBackFromCsv()
		{
			List<CustomBox> boxes = new List<CustomBox>();
			CustomBoxListDlg list = new CustomBoxListDlg("Printer", boxes);
			list.Show();
			ToolStrip bar = Workbench.Find<ToolStrip>(list);
			answers.Enqueue(form =>
			{
				// The password option is ticked before Fill, so the box is saved with a password
				// that the CSV round trip must carry.
				Field<CheckBox>(form, "cbxRequirePassword").Checked = true;
				Fill("buttonOperation", "tbxBoxNumber", "7", "tbxBoxName", "Scans", "tbxUserName", "ann", "tbxPassword", "s-1")(form);
			});
			Drive(() => bar.Items["toolStripButtonAdd"].PerformClick());
			string csv = Path.Combine(folder, "boxes.csv");
			answers.Enqueue(PickFile(csv));
			Drive(() => bar.Items["toolStripButtonExport"].PerformClick());
			Workbench.WaitFor(() => File.Exists(csv));
			// The single added box is the only row, so no ClearSelection is needed before Remove.
			Workbench.Find<DataGridView>(list).Rows[0].Selected = true;
			Drive(() => bar.Items["toolStripButtonRemove"].PerformClick());
			Assert.Empty(boxes);
			answers.Enqueue(PickFile(csv));
			Drive(() => bar.Items["toolStripButtonImport"].PerformClick());
			Workbench.WaitFor(() => boxes.Count == 1);
			Assert.Equal("7:Scans:ann:s-1", boxes[0].ID + ":" + boxes[0].BoxName + ":" + boxes[0].BoxUsername + ":" + boxes[0].Password);
			list.Dispose();
		}

		/// <summary>
		/// The wizard's assembly, used to reach the settings page and the installation wizard by
		/// name through reflection.
		/// </summary>
		private static readonly System.Reflection.Assembly wizard = typeof(PlugInSetting).Assembly;

		/// <summary>
		/// A wizard's parameters with one printer of the sample x64 INF for HOST-A, its entry built
		/// by the printer settings page as the wizard shows it.
		/// </summary>
		private static PrinterInstallParameter Install(string name, string device)
		{
			// Same as the overload below, with the page thrown away.
			object page;
			return Install(name, device, out page);
		}

		private static PrinterInstallParameter Install(string name, string device, out object page)
		{
			PrinterInstallParameter parameters = new PrinterInstallParameter();
			// The INF is found relative to the test output folder, four levels up, and GetFullPath
			// resolves the ".." parts.
			string inf = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/DriverPackage/KX_x64.inf"));
			// The driver version is read from the INF by the host controller, so the printer entry
			// carries the INF's real version.
			parameters.printerPropertyNames.Add(new PrinterParameters { PrinterName = name, DriverName_32Bit = "Jalrovik P-4020 KX", DriverName_64Bit = "Jalrovik P-4020 KX", FilePath_64Bit = inf, DriverVer_64Bit = HostController.Instance.GetInfVersion(inf), DeviceIp = device, DriverCategory = HostController.EDriverCategory.KX });
			parameters.hostproperty.Add(new HostParam { HostName = "HOST-A", Bit_Type = "x64" });
			// GetType returns null for a wrong name, and CreateInstance then throws, so a renamed
			// page fails here.
			page = Activator.CreateInstance(wizard.GetType("Fenvevo.Host.Applications.PrinterInstallationWizard.PrinterSettingsControl"));
			// Parameters must be set before ClearHB, which builds the host's printer entry from
			// them.
			page.GetType().GetProperty("Parameters").SetValue(page, parameters);
			page.GetType().GetMethod("ClearHB").Invoke(page, null);
			return parameters;
		}

		/// <summary>
		/// Show is non-modal, so the test keeps running and drives the dialog itself; the dialog is
		/// returned so it can be used inline.
		/// </summary>
		private static T Open<T>(T dialog) where T : Form
		{
			dialog.Show();
			return dialog;
		}

		[Fact]
		public void InstallAppliesWhatTheSettingsDialogsEdited()
		{
			object page;
			PrinterInstallParameter parameters = Install("Settings P4020", "127.0.40.9", out page);
			// The entry exists only because ClearHB built it inside Install.
			HostPrinterProperty entry = parameters.hostproperty[0].Host_PrinterProperty[0];
			Form window = new Form();
			// The page is placed in a shown form so its controls are created and its event
			// handlers run.
			window.Controls.Add((Control) page);
			window.Show();
			System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			// A comment typed for the printer stays when another node is picked and the printer again.
			TreeView tree = Field<TreeView>((Control) page, "treePrinters");
			((TextBox) page.GetType().GetField("textComment", flags).GetValue(page)).Text = "Room 5";
			tree.SelectedNode = tree.Nodes[0];
			tree.SelectedNode = tree.Nodes[0].Nodes[0];

			// The answers follow the button order of the loop below, with the PDF security dialog
			// in between. It opens from inside the PDF answer, and the timer hands it the next
			// answer before the PDF dialog's OK runs.
			answers.Enqueue(form => { ((PlugInSetting) form).Output.Checked = true; Click(form, "buttonOk"); });
			answers.Enqueue(form =>
			{
				Field<CheckBox>(form, "chkShowsQuickPrintTab").Checked = true;
				Field<CheckBox>(form, "chkSetQuickPrintAsDefault").Checked = true;
				Field<CheckBox>(form, "chkEnableStatusMonitor").Checked = true;
				Click(form, "btnOk");
			});
			answers.Enqueue(form => { Field<CheckBox>(form, "chkIgnoreAppCollation").Checked = true; Click(form, "btnOk"); });
			// The model's options of the INF: the second feeder needs the first, the RAM disk and the
			// hard disk exclude each other.
			int optionCount = 0;
			answers.Enqueue(form =>
			{
				List<CustomCheckBox> boxes = new List<CustomCheckBox>();
				Action<Control> walk = null;
				// The check boxes are collected in tree order, so index 0 is the first feeder and
				// indexes 2 and 3 are the RAM disk and the hard disk.
				walk = c => { foreach (Control child in c.Controls) { if (child is CustomCheckBox) boxes.Add((CustomCheckBox) child); walk(child); } };
				walk(form);
				optionCount = boxes.Count;
				// With any other count nothing is ticked, and the assertion on optionCount fails
				// the test.
				if (optionCount == 4)
				{
					boxes[2].Checked = true;
					boxes[3].Checked = true;
					// Tracing the clicks: the RAM disk is ticked, then the hard disk is refused
					// because it excludes the RAM disk, then the first feeder is ticked. That
					// gives the stored "PF1:1 PF2:0 RAMDISK:1 HDD:0" checked below.
					boxes[0].Checked = true;
				}
				Click(form, "btnOperation");
			});
			answers.Enqueue(form =>
			{
				Field<CheckBox>(form, "chkEmbedFonts").Checked = true;
				Field<CheckBox>(form, "chkSecuritySettings").Checked = true;
				Click(form, "btnSecuritySettings");
				Click(form, "btnOk");
			});
			answers.Enqueue(form =>
			{
				TextBox[] passwords = form.Controls.OfType<TextBox>().ToArray();
				passwords[0].Text = passwords[1].Text = "Own-1";
				passwords[2].Text = passwords[3].Text = "Use-1";
				Click(form, "buttonOk");
			});
			answers.Enqueue(form =>
			{
				Workbench.Find<TabControl>(form).TabPages["tabLock"].Controls.OfType<CheckBox>().First().Checked = true;
				Click(form, "btnOK");
			});
			// Each button is found by its text inside panelBaseCenter and clicked inside its own
			// Drive.
			foreach (string button in new[] { "Plug-ins...", "User...", "Compatible...", "Options...", "PDF...", "Admin..." })
				Drive(() => ((Control) page).Controls.Find("panelBaseCenter", true)[0].Controls.OfType<Button>().First(b => b.Text == button).PerformClick());
			// An empty queue shows that every expected dialog opened and took its answer.
			Assert.Empty(answers);
			Assert.Equal(4, optionCount);
			// The private handler is invoked directly to commit the page into the parameters
			// before the installation runs.
			page.GetType().GetMethod("buttonNext_Click", flags).Invoke(page, new object[] { page, null });

			Form install = (Form) Activator.CreateInstance(wizard.GetType("Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationWizard"), parameters);
			// ShowDialog blocks until done, so this timer clicks button2 once it is enabled and
			// reads "OK", which ends the wizard.
			Timer finish = new Timer { Interval = 200 };
			finish.Tick += delegate
			{
				Button ok = Field<Button>(install, "button2");
				if (ok.Enabled && ok.Text == "OK")
					ok.PerformClick();
			};
			finish.Start();
			install.ShowDialog();
			finish.Stop();
			window.Dispose();

			HostController controller = HostController.Instance;
			Assert.True(controller.IsPlugInOn("HOST-A", "admin", "Right-1", "LAB", "Settings P4020", HostController.EPLUGIN.OutputPDFPlugin).Status);
			Assert.True(controller.IsStatusMonitorEnabled("HOST-A", "admin", "Right-1", "LAB", "Settings P4020").Status);
			PrinterObject printer = new PrinterObject();
			controller.GetPrinterInfo("HOST-A", "admin", "Right-1", "LAB", "Settings P4020", ref printer);
			Assert.Equal("Room 5", printer.Comment);
			DeviceSettingsObject stored;
			controller.GetDeviceSettings("HOST-A", "admin", "Right-1", "LAB", "Settings P4020", out stored);
			Assert.True(stored.CompatibilitySettingObject.IgnoreAppCollate);
			Assert.True(stored.AdministratorSettingsObject.LockSettings.BlackWhiteMode);
			Assert.True(stored.AdministratorSettingsObject.ShowQuickPrintParams.SetQuickTabAsDefault);
			// The joined options keep their stored order and show the feeder dependency and the
			// disk exclusion resolved as traced above.
			Assert.Equal("PF1:1 PF2:0 RAMDISK:1 HDD:0", string.Join(" ", stored.DeviceOptionObject.DeviceOptions.Select(o => o.ID + ":" + o.Value)));
			Assert.True(stored.PdlSettingObject.PDLOptionList[0].EmbedFonts);
			Assert.Equal("Own-1", stored.PdlSettingObject.PDLOptionList[0].Security_OwnerPassword);
		}

		[Fact]
		public void AdministratorSettingsRefuseBadFieldsAndTheWrongDevicePassword()
		{
			// Sets the device's administrator password on the remote host; with password
			// protection on, the dialog checks the typed password against it.
			RemoteHosts.RemoteHostNetwork.Instance.SetPrinterData("HOST-A", "admin", "Right-1", "LAB", "Alpha Queue", "AdministratorPassword", "Adm-1");
			DeviceSettingsObject settings = new DeviceSettingsObject();
			settings.AdministratorSettingsObject.PasswordProtectAdministratorSettings = true;
			AdministratorSettingsDlg dialog = Open(new AdministratorSettingsDlg(settings, new AdministratorSettingsControlParams { HostName = "HOST-A", PrinterName = "Alpha Queue", Caption = "Alpha Queue" }, new PlugInSettingParam()));
			TabControl tabs = Workbench.Find<TabControl>(dialog);
			tabs.TabPages["tabJobAccounting"].Controls.OfType<CheckBox>().First().Checked = true;
			// Accounting is enabled with an empty account ID, which brings up the first of the two
			// expected messages.
			tabs.TabPages["tabJobAccounting"].Controls.OfType<ComboBox>().First().SelectedIndex = 2;
			Drive(() => Click(dialog, "btnOK"));
			tabs.TabPages["tabJobAccounting"].Controls.OfType<TextBox>().First().Text = "1234";
			tabs.TabPages["tabGeneral"].Controls.OfType<TextBox>().First().Text = "Wrong";
			// The account ID is valid now but the password is wrong, which brings up the second
			// message.
			Drive(() => Click(dialog, "btnOK"));
			// Comparing the whole list proves that exactly these two boxes appeared, in this
			// order.
			Assert.Equal(new[] { "The account ID is not valid.", "The administrator settings password is incorrect." }, messages);
			Assert.False(settings.AdministratorSettingsObject.JobAccountingParams.EnableAccounting);
			tabs.SelectedTab = tabs.TabPages["tabJobAccounting"];
			answers.Enqueue(Fill("buttonOperation", "tbxAccountID", "1234", "tbxDescription", "Sales"));
			Drive(() => Click(dialog, "btnAddAccount"));
			tabs.TabPages["tabGeneral"].Controls.OfType<TextBox>().First().Text = "Adm-1";
			// No message box is expected with the right password, so the click runs without Drive.
			Click(dialog, "btnOK");
			Assert.Equal(DialogResult.OK, dialog.DialogResult);
			Assert.Equal("1234", settings.AdministratorSettingsObject.JobAccountingParams.AccountID);
			Assert.Equal("Sales", settings.AdministratorSettingsObject.JobAccountingParams.Accounts.Single(a => a.AccountID == "1234").Description);
			dialog.Dispose();
		}

		[Fact]
		public void MultiSettingSavesItsKvpAndLoadsItIntoANewInstall()
		{
			MultiSetting save = Open(new MultiSetting { mparameters = Install("Multi A", "127.0.40.11") });
			save.Comments = "Second floor";
			Field<CheckBox>(save, "checkBoxOutput").Checked = true;
			string kvp = Path.Combine(folder, "multi.kvp");
			answers.Enqueue(PickFile(kvp));
			Drive(() => Click(save, "buttonSavesetting"));
			Assert.True(File.Exists(kvp));
			// A profile file removed since it was picked: the save fails and says so.
			save.ProfilePath = Path.Combine(folder, "gone.kxp");
			string failed = Path.Combine(folder, "failed.kvp");
			answers.Enqueue(PickFile(failed));
			Drive(() => Click(save, "buttonSavesetting"));
			Assert.False(File.Exists(failed));
			// The list holds only this failure, so the first save showed no message box.
			Assert.Equal(new[] { "The printer settings could not be exported." }, messages);

			PrinterInstallParameter second = Install("Multi B", "127.0.40.12");
			MultiSetting load = Open(new MultiSetting { mparameters = second });
			// The open dialog is answered by typing the path into its first text box and pressing
			// its accept button.
			answers.Enqueue(form =>
			{
				form.Controls.OfType<TextBox>().First().Text = kvp;
				((Button) form.AcceptButton).PerformClick();
			});
			Drive(() => Click(load, "buttonOpenSetting"));
			// Apply copies the loaded values into the second install's settings, which the next
			// lines check.
			Click(load, "buttonApply");
			Assert.Equal("Second floor", second.printerPropertyNames[0].MultiSetParameters.Comment);
			Assert.True(second.printerPropertyNames[0].MultiSetParameters.MultiPlugInValue.OutputToPDF);
			save.Dispose();
			load.Dispose();
		}

		[Fact]
		public void PageSettingsExportedToAFileComeBackInAnotherInstall()
		{
			object first, second;
			// Both pages share a printer name and a device, but only the first entry's comment is
			// set, so the comment can arrive in the other only through the file.
			Install("Export P", "127.0.40.13", out first).hostproperty[0].Host_PrinterProperty[0].Comment = "Lobby";
			PrinterInstallParameter other = Install("Export P", "127.0.40.13", out second);
			Form window = new Form();
			window.Controls.Add((Control) first);
			window.Controls.Add((Control) second);
			window.Show();
			string file = Path.Combine(folder, "settings.xml");
			System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			answers.Enqueue(PickFile(file));
			// The handlers are private and are invoked directly with a null sender.
			Drive(() => first.GetType().GetMethod("buttonExport_Click", flags).Invoke(first, new object[] { null, EventArgs.Empty }));
			// The file can exist before any content is written, so the test waits for a non-empty
			// file.
			Workbench.WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 0);
			System.Threading.Thread.Sleep(200);
			answers.Enqueue(PickFile(file));
			Drive(() => second.GetType().GetMethod("buttonImport_Click", flags).Invoke(second, new object[] { null, EventArgs.Empty }));
			// The import runs asynchronously, so the test waits for the comment to appear in the
			// other install's entry.
			Workbench.WaitFor(() => other.hostproperty[0].Host_PrinterProperty[0].Comment == "Lobby");
			window.Dispose();
		}
	}
}
