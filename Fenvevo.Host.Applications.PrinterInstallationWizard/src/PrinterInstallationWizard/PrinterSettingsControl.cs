/*
 * Collects the per-printer and per-host installation settings on the last wizard page and hands
 * them to the parent dialog on Finish. ClearHB rebuilds one HostPrinterProperty per host and
 * chosen printer, in the order of printerPropertyNames, and DisplayTree shows them as host and
 * printer nodes. The field `selected` links the tree to the edit fields: AfterSelect copies an
 * entry into the fields, and StoreSelected writes the fields back before the selection changes,
 * before Finish and before the dialogs, export and import. The settings dialogs work on the
 * selected entry, the "All printers" dialog on every entry. Export and import write or read an XML
 * DataSet on a worker thread.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation;
using Fenvevo.Host.Applications.PrinterInstallationWizard.CreateConfigurePrinter;
using Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationFromDeviceView;
using Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.AdministratorSettings;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;
using log4net;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// The last page of the installation wizards: one printer entry per host and chosen printer,
    /// in the order of printerPropertyNames, with its name, port, share name, default flag,
    /// comment and additional driver; what to do with an existing printer, driver, share name or
    /// a port that is not available; the settings dialogs of the selected printer; and the
    /// export and import of the settings. Finish hands the parameters to the installation.
    /// </summary>
    internal class PrinterSettingsControl : BaseHostViewControl
    {
        /// <summary>
        /// Debug logging of the Finish step.
        /// </summary>
        private ILog logger = LogManager.GetLogger("fenvevo.log");

        /// <summary>
        /// Top level nodes carry a HostParam in Tag, their children a HostPrinterProperty; the
        /// settings dialogs and SelectedPrinter rely on this.
        /// </summary>
        private readonly TreeView treePrinters = new TreeView();
        private readonly TextBox textPrinterName = new TextBox();
        private readonly TextBox textPort = new TextBox();
        private readonly CheckBox checkShared = new CheckBox();
        private readonly TextBox textShareName = new TextBox();
        private readonly CheckBox checkDefault = new CheckBox();
        private readonly CheckBox checkAddDriver = new CheckBox();
        private readonly TextBox textComment = new TextBox();
        private readonly ComboBox comboPrinterExists = new ComboBox();
        private readonly ComboBox comboDriverExists = new ComboBox();
        private readonly ComboBox comboSharedName = new ComboBox();
        private readonly ComboBox comboPortNotAvailable = new ComboBox();
        /// <summary>
        /// The entry whose values the edit fields show; null while a host node or nothing is
        /// selected, and reset by DisplayTree.
        /// </summary>
        private HostPrinterProperty selected;
        /// <summary>
        /// Path chosen in the export or import dialog, read by SaveExportedfile and Importfile from
        /// the page they are given.
        /// </summary>
        private string settingsFile;

        public PrinterSettingsControl()
        {
            labelBaseTopCaption.Text = LocalizeManager.GetLocalized("Printer settings");
            labelBaseTopDescription.Text = LocalizeManager.GetLocalized("Set the name, port and sharing of each printer, then click Finish.");
            labelBasePanelDescription.Visible = false;

            // The tree takes the left column; labels start at x 208 and input boxes at x 300.
            treePrinters.SetBounds(8, 8, 190, 140);
            // Keeps the chosen printer highlighted while focus is in the edit fields.
            treePrinters.HideSelection = false;
            treePrinters.AfterSelect += treePrinters_AfterSelect;
            // Before the tree switches nodes, the current field values are saved into the entry
            // still in `selected`, so edits are not lost when another printer is picked.
            treePrinters.BeforeSelect += delegate { StoreSelected(); };
            AddRow(LocalizeManager.GetLocalized("Printer name:"), textPrinterName, 8);
            AddRow(LocalizeManager.GetLocalized("Port:"), textPort, 34);
            // The port comes from CreateEntry and is only shown here.
            textPort.ReadOnly = true;
            checkShared.Text = StringResources.shared_name;
            checkShared.SetBounds(208, 60, 90, 20);
            textShareName.SetBounds(300, 58, 290, 20);
            // The share name can be typed only while Shared is checked; AfterSelect sets the same
            // state when an entry is shown.
            checkShared.CheckedChanged += delegate { textShareName.Enabled = checkShared.Checked; };
            checkDefault.Text = StringResources.default_printer;
            checkDefault.SetBounds(208, 86, 190, 20);
            checkAddDriver.Text = LocalizeManager.GetLocalized("Additional driver");
            checkAddDriver.SetBounds(400, 86, 190, 20);
            AddRow(LocalizeManager.GetLocalized("Comment:"), textComment, 112);
            panelBaseCenter.Controls.AddRange(new Control[] { treePrinters, checkShared, textShareName, checkDefault, checkAddDriver });

            AddOption(LocalizeManager.GetLocalized("If the printer exists:"), comboPrinterExists, 8, 156, StringResources.rio_pexists_ks, StringResources.rio_pexists_ovr);
            AddOption(LocalizeManager.GetLocalized("If the driver exists:"), comboDriverExists, 300, 156, StringResources.rio_dexists_dn, StringResources.rio_dexists_up);
            AddOption(LocalizeManager.GetLocalized("If the share name is used:"), comboSharedName, 8, 182, StringResources.rio_snexists_fail, StringResources.rio_snexists_noshare, StringResources.rio_snexists_adds);
            // The first item of each list is the preselected default, because AddOption sets index
            // 0.
            AddOption(LocalizeManager.GetLocalized("If the port is not available:"), comboPortNotAvailable, 300, 182, StringResources.rio_pn_fail, StringResources.file, StringResources.lpt1);

            AddButton(LocalizeManager.GetLocalized("Export..."), 8, 208, buttonExport_Click);
            AddButton(LocalizeManager.GetLocalized("Import..."), 92, 208, buttonImport_Click);
            AddButton(LocalizeManager.GetLocalized("All printers..."), 8, 240, buttonMultiSetting_Click);
            AddButton(LocalizeManager.GetLocalized("Plug-ins..."), 92, 240, buttonPlugIn_Click);
            AddButton(LocalizeManager.GetLocalized("User..."), 176, 240, buttonUserSettings_Click);
            AddButton(LocalizeManager.GetLocalized("Compatible..."), 260, 240, buttonCompatibility_Click);
            AddButton(LocalizeManager.GetLocalized("Options..."), 344, 240, buttonDeviceOptions_Click);
            AddButton(LocalizeManager.GetLocalized("PDF..."), 428, 240, buttonPdf_Click);
            AddButton(LocalizeManager.GetLocalized("Admin..."), 512, 240, buttonAdministrator_Click);

            treePrinters.Name = "treePrinters";
            textPrinterName.Name = "textPrinterName";
            checkShared.Name = "checkShared";
            textShareName.Name = "textShareName";
            comboPrinterExists.Name = "comboPrinterExists";
            comboSharedName.Name = "comboSharedName";
            // Finish on this page runs buttonNext_Click.
            this.NextClick += new EventHandler<NextClickEventArgs>(buttonNext_Click);
        }

        /// <summary>
        /// Puts a 90 pixel label at x 208 and the box at x 300 on row y; the label is 2 pixels
        /// lower to line up with the text.
        /// </summary>
        private void AddRow(string text, TextBox box, int y)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(208, y + 2, 90, 20);
            box.SetBounds(300, y, 290, 20);
            panelBaseCenter.Controls.Add(label);
            panelBaseCenter.Controls.Add(box);
        }

        /// <summary>
        /// DropDownList keeps the user to the given items, and index 0 makes sure StoreOptions
        /// never reads a null item from a freshly built page.
        /// </summary>
        private void AddOption(string text, ComboBox combo, int x, int y, params string[] items)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(x, y + 3, 150, 20);
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Items.AddRange(items);
            combo.SelectedIndex = 0;
            combo.SetBounds(x + 150, y, 140, 21);
            panelBaseCenter.Controls.Add(label);
            panelBaseCenter.Controls.Add(combo);
        }

        /// <summary>
        /// All buttons are 80 by 24 and take their Click handler here.
        /// </summary>
        private void AddButton(string text, int x, int y, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.SetBounds(x, y, 80, 24);
            button.Click += click;
            panelBaseCenter.Controls.Add(button);
        }

        /// <summary>
        /// No next step: this is the last page.
        /// </summary>
        public override Type NextStepType
        {
            get { return null; }
        }

        public override Type PrevStepType
        {
            // Going back returns to the page the current flow came from: the INF selection when
            // creating a new queue, the driver selection for a host view without a device,
            // otherwise the model selection.
            get
            {
                if (parameters != null && parameters.ViewType == ViewType.CreateNewQueue)
                {
                    return typeof(SelectINF);
                }
                if (parameters != null && parameters.ViewType == ViewType.HostView && parameters.SourceType == SourceType.NoDevice)
                {
                    return typeof(DriverSelection);
                }
                return typeof(SelectPrinterModel);
            }
        }

        /// <summary>
        /// Builds the printer entries of every host anew from the chosen printers, when the
        /// wizard has given the page its parameters.
        /// </summary>
        public override void ClearHB()
        {
            // The printer-exists choice always gets a value, the stored option or the keep-setting
            // item; the other three lists keep their current selection when no option is stored.
            comboPrinterExists.SelectedItem = parameters.PrinterExistsOption ?? StringResources.rio_pexists_ks;
            if (parameters.DriverExistsOption != null)
            {
                comboDriverExists.SelectedItem = parameters.DriverExistsOption;
            }
            if (parameters.SharedNameOptions != null)
            {
                comboSharedName.SelectedItem = parameters.SharedNameOptions;
            }
            if (parameters.PortNotAvailableOption != null)
            {
                comboPortNotAvailable.SelectedItem = parameters.PortNotAvailableOption;
            }
            // Each host's list is emptied and refilled, so entry i of every host belongs to
            // printerPropertyNames[i]; SelectedPrinter and buttonMultiSetting_Click depend on that
            // order.
            foreach (HostParam host in parameters.hostproperty)
            {
                host.Host_PrinterProperty.Clear();
                foreach (PrinterParameters printer in parameters.printerPropertyNames)
                {
                    host.Host_PrinterProperty.Add(CreateEntry(host, printer));
                }
            }
            DisplayTree();
        }

        /// <summary>
        /// Builds the default entry of one printer on one host: unique name, port, sharing off, no
        /// default, no additional driver, empty comment, and the administration settings from
        /// DeviceSettingsHelper.
        /// </summary>
        private HostPrinterProperty CreateEntry(HostParam host, PrinterParameters printer)
        {
            HostPrinterProperty entry = new HostPrinterProperty();
            entry.Key_PrinterName = printer.PrinterName;
            entry.Key_DeviceIP = printer.DeviceIp;
            // Two printers of the same model on one host get "(2)", "(3)"... after the name.
            string name = printer.PrinterName;
            // Only entries already added to this host are compared. Example: with "Model A"
            // present, the name becomes "Model A (2)"; if that is taken too, "Model A (3)".
            for (int n = 2; host.Host_PrinterProperty.Exists(p => p.User_PrinterName == name); n++)
            {
                name = printer.PrinterName + " (" + n + ")";
            }
            entry.User_PrinterName = name;
            // The device address serves as printer port; the LPT1 item makes a local port,
            // anything else a TCP/IP port whose name pic builds from host and address.
            entry.PrinterPort = printer.DeviceIp;
            if (printer.DeviceIp == StringResources.lpt1)
            {
                entry.Port_Type = PortType.Localport.ToString();
                entry.PortName = printer.DeviceIp;
            }
            else
            {
                entry.Port_Type = PortType.TCPIP.ToString();
                entry.PortName = pic.CreatePortName(host.HostName, printer.DeviceIp);
            }
            entry.SharedSet = StringResources.no;
            // The share name starts as the printer name, cut to its first 80 characters.
            entry.SharedName = name.Length > 80 ? name.Substring(0, 80) : name;
            entry.DefaultValues = StringResources.no;
            entry.AddDrivers = StringResources.no;
            entry.Comment = "";
            entry.AdditionalDriverParam.DriverType = host.Bit_Type;
            // The additional driver is the other bitness: an x64 host gets the 32-bit file path,
            // any other host the 64-bit one.
            entry.AdditionalDriverParam.Filepath = host.Bit_Type == DriverType.x64.ToString() ? printer.FilePath_32Bit : printer.FilePath_64Bit;
            entry.DefaultProfileParam.DefaultSelected = StringResources.no;
            entry.DriverCategory = printer.DriverCategory.ToString();
            // The returned settings object replaces the entry's DeviceSettings.
            entry.DeviceSettings = DeviceSettingsHelper.GetAdministrationSettingParams(printer, host, entry.DeviceSettings);
            return entry;
        }

        /// <summary>
        /// The hosts, each with its printers; the first printer is selected.
        /// </summary>
        private void DisplayTree()
        {
            // Cleared first so that the BeforeSelect fired while nodes are replaced does not write
            // the old field values over entries that were just rebuilt or imported.
            selected = null;
            treePrinters.Nodes.Clear();
            foreach (HostParam host in parameters.hostproperty)
            {
                TreeNode hostNode = treePrinters.Nodes.Add(host.HostName);
                hostNode.Tag = host;
                foreach (HostPrinterProperty entry in host.Host_PrinterProperty)
                {
                    hostNode.Nodes.Add(entry.User_PrinterName).Tag = entry;
                }
            }
            treePrinters.ExpandAll();
            // Selecting the first printer of the first host raises AfterSelect, which fills the
            // fields; with no hosts or no printers the fields keep their last values.
            if (treePrinters.Nodes.Count > 0 && treePrinters.Nodes[0].Nodes.Count > 0)
            {
                treePrinters.SelectedNode = treePrinters.Nodes[0].Nodes[0];
            }
        }

        private void treePrinters_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Host nodes carry a HostParam, so the cast gives null and the fields stay as they
            // are.
            selected = e.Node.Tag as HostPrinterProperty;
            if (selected == null)
            {
                return;
            }
            textPrinterName.Text = selected.User_PrinterName;
            textPort.Text = selected.PortName;
            // Flags are kept as the localized yes and no strings; anything else shows as
            // unchecked.
            checkShared.Checked = selected.SharedSet == StringResources.yes;
            textShareName.Text = selected.SharedName;
            textShareName.Enabled = checkShared.Checked;
            checkDefault.Checked = selected.DefaultValues == StringResources.yes;
            checkAddDriver.Checked = selected.AddDrivers == StringResources.yes;
            textComment.Text = selected.Comment;
        }

        /// <summary>
        /// Writes the fields into the selected entry.
        /// </summary>
        private void StoreSelected()
        {
            if (selected == null)
            {
                return;
            }
            // Names are stored trimmed, so a name of only blanks becomes empty and is caught on
            // Finish.
            selected.User_PrinterName = textPrinterName.Text.Trim();
            selected.SharedSet = checkShared.Checked ? StringResources.yes : StringResources.no;
            selected.SharedName = textShareName.Text.Trim();
            selected.DefaultValues = checkDefault.Checked ? StringResources.yes : StringResources.no;
            selected.AddDrivers = checkAddDriver.Checked ? StringResources.yes : StringResources.no;
            // once changed, the comment stays to be written, also when it is shown again unchanged
            selected.CommentChanged |= selected.Comment != textComment.Text;
            selected.Comment = textComment.Text;
            // Called from BeforeSelect, the node is still the one of this entry, so its label
            // follows an edited name.
            if (treePrinters.SelectedNode != null && treePrinters.SelectedNode.Tag == selected)
            {
                treePrinters.SelectedNode.Text = selected.User_PrinterName;
            }
        }

        /// <summary>
        /// Copies the four option lists into the wizard parameters for the installation and the
        /// export.
        /// </summary>
        private void StoreOptions()
        {
            parameters.PrinterExistsOption = (string)comboPrinterExists.SelectedItem;
            parameters.DriverExistsOption = (string)comboDriverExists.SelectedItem;
            parameters.SharedNameOptions = (string)comboSharedName.SelectedItem;
            parameters.PortNotAvailableOption = (string)comboPortNotAvailable.SelectedItem;
        }

        private void buttonNext_Click(object sender, NextClickEventArgs e)
        {
            // The fields are stored first so that the check below sees the last edits of the shown
            // printer.
            StoreSelected();
            StoreOptions();
            NextClickEventArgs args = new NextClickEventArgs();
            args.AllowProceed = true;
            foreach (HostParam host in parameters.hostproperty)
            {
                foreach (HostPrinterProperty entry in host.Host_PrinterProperty)
                {
                    // An entry fails when its name is empty, or when it is shared with an empty
                    // share name; one failing entry is enough to set AllowProceed false.
                    if (entry.User_PrinterName.Length == 0 || (entry.SharedSet == StringResources.yes && entry.SharedName.Length == 0))
                    {
                        args.AllowProceed = false;
                    }
                }
            }
            if (!args.AllowProceed)
            {
                MessageBox.Show(this.ParentForm, LocalizeManager.GetLocalized("Enter a printer name and, for a shared printer, a share name."), StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            logger.Debug("PrinterSettingsControl: finish with " + parameters.hostproperty.Count + " hosts, " + parameters.printerPropertyNames.Count + " printers");
            // BeginInvoke runs buttonNextClickExecuted from the message queue after this handler
            // returns, with the outcome of the check in args.
            this.BeginInvoke(new EventHandler<NextClickEventArgs>(buttonNextClickExecuted), this, args);
        }

        private void buttonNextClickExecuted(object sender, NextClickEventArgs args)
        {
            // The result goes to whichever of the three wizard dialogs hosts this page; with
            // another parent nothing is called.
            if (this.ParentForm is BaseHostViewDlg)
            {
                ((BaseHostViewDlg)this.ParentForm).NextClickExecuted(this, args);
            }
            else if (this.ParentForm is CreateQueueDlg)
            {
                ((CreateQueueDlg)this.ParentForm).NextClickExecuted(this, args);
            }
            else if (this.ParentForm is BaseInstallFromDVdlg)
            {
                ((BaseInstallFromDVdlg)this.ParentForm).NextClickExecuted(this, args);
            }
        }

        #region Settings dialogs

        /// <summary>
        /// Gives the host of the selected printer node and the printer parameters at the same index
        /// as `selected` in that host's list; both are null when a host node or nothing is
        /// selected.
        /// </summary>
        private PrinterParameters SelectedPrinter(out HostParam host)
        {
            host = treePrinters.SelectedNode == null ? null : treePrinters.SelectedNode.Parent == null ? null : (HostParam)treePrinters.SelectedNode.Parent.Tag;
            if (host == null || selected == null)
            {
                return null;
            }
            return parameters.printerPropertyNames[host.Host_PrinterProperty.IndexOf(selected)];
        }

        private string DriverVersion(HostParam host, PrinterParameters printer)
        {
            // An x86 host uses the 32-bit driver version, any other host the 64-bit one.
            return host.Bit_Type == DriverType.x86.ToString() ? printer.DriverVer_32Bit : printer.DriverVer_64Bit;
        }

        private void buttonMultiSetting_Click(object sender, EventArgs e)
        {
            // Saved first so the dialog, which works on all parameters, sees the current fields.
            StoreSelected();
            MultiSetting dialog = new MultiSetting();
            dialog.mparameters = parameters;
            if (dialog.ShowDialog(this.ParentForm) != DialogResult.OK)
            {
                return;
            }
            foreach (HostParam host in parameters.hostproperty)
            {
                for (int i = 0; i < host.Host_PrinterProperty.Count; i++)
                {
                    // The values set per printer in the dialog apply to that printer on every
                    // host, paired by index.
                    MultiSetParameters multi = parameters.printerPropertyNames[i].MultiSetParameters;
                    HostPrinterProperty entry = host.Host_PrinterProperty[i];
                    // A comment that differs from the current one marks the entry's comment as
                    // changed; a null comment is stored as empty.
                    entry.CommentChanged |= multi.Comment != entry.Comment;
                    entry.Comment = multi.Comment ?? "";
                    entry.DefaultProfileParam.SelectedProfile = multi.SelectedProfile;
                    entry.DefaultProfileParam.FilePath = dialog.ProfilePath;
                    // The default profile is "yes" only for a profile that is set and is not the
                    // "no" item.
                    entry.DefaultProfileParam.DefaultSelected = string.IsNullOrEmpty(multi.SelectedProfile) || multi.SelectedProfile == StringResources.no ? StringResources.no : StringResources.yes;
                    entry.PlugInValues.ColorOptimizer = multi.MultiPlugInValue.ColorOptimizer;
                    entry.PlugInValues.Output = multi.MultiPlugInValue.OutputToPDF;
                    entry.PlugInValues.SecurityWatermark = multi.MultiPlugInValue.SecurityWaterMark;
                    entry.PlugInValues.KnpmPlg = multi.MultiPlugInValue.KnpmPlg;
                    entry.PlugInValues.ColorEnabled = multi.MultiPlugInValue.ColorEnabled;
                }
            }
            // Shows the shown printer's values again, since the loop may have changed its comment.
            treePrinters_AfterSelect(treePrinters, new TreeViewEventArgs(treePrinters.SelectedNode));
        }

        private void buttonPlugIn_Click(object sender, EventArgs e)
        {
            HostParam host;
            PrinterParameters printer = SelectedPrinter(out host);
            if (printer == null)
            {
                return;
            }
            // The host's bitness picks the driver name and file path from which
            // DeviceSettingsHelper finds the manufacturer for the plug-in dialog.
            bool is32Bit = host.Bit_Type == DriverType.x86.ToString();
            PlugInSetting dialog = new PlugInSetting(DeviceSettingsHelper.GetDriverManufacturer(host.HostName, is32Bit ? printer.DriverName_32Bit : printer.DriverName_64Bit, is32Bit ? printer.FilePath_32Bit : printer.FilePath_64Bit, is32Bit));
            dialog.plparameters = parameters;
            dialog.HostName = host.HostName;
            // The dialog gets the key printer name and device address, not the user's printer
            // name.
            dialog.PrinterName = selected.Key_PrinterName;
            dialog.DeviceIP = selected.Key_DeviceIP;
            dialog.DriverVersion = DriverVersion(host, printer);
            dialog.ShowDialog(this.ParentForm);
        }

        private void buttonUserSettings_Click(object sender, EventArgs e)
        {
            HostParam host;
            PrinterParameters printer = SelectedPrinter(out host);
            if (printer == null)
            {
                return;
            }
            AdministrationSettingsDlg dialog = new AdministrationSettingsDlg(DriverVersion(host, printer), false);
            dialog.Settings = selected.AdministrationSettings;
            if (dialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                // Only an OK result replaces the entry's settings and sets IsLoaded on them.
                selected.AdministrationSettings = dialog.Settings;
                selected.AdministrationSettings.IsLoaded = true;
            }
        }

        private void buttonCompatibility_Click(object sender, EventArgs e)
        {
            if (selected == null)
            {
                return;
            }
            CompatibilitySettings dialog = new CompatibilitySettings();
            dialog.Settings = selected.CompatibilitySettings;
            if (dialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                selected.CompatibilitySettings = dialog.Settings;
                // The result is kept both on the entry and in its DeviceSettings, which is then
                // marked loaded.
                selected.DeviceSettings.Settings.CompatibilitySettingObject = dialog.Settings;
                selected.DeviceSettings.IsLoaded = true;
            }
        }

        private void buttonDeviceOptions_Click(object sender, EventArgs e)
        {
            if (selected == null)
            {
                return;
            }
            // The dialog gets the model's gray flag and edits the device options only on OK.
            DeviceOptionsDlg dialog = new DeviceOptionsDlg(selected.DeviceSettings.IsModelGrayCheckCass1);
            dialog.Options = selected.DeviceSettings.Settings.DeviceOptionObject.DeviceOptions;
            if (dialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                selected.DeviceSettings.Settings.DeviceOptionObject.DeviceOptions = dialog.Options;
                selected.DeviceSettings.IsLoaded = true;
            }
        }

        private void buttonPdf_Click(object sender, EventArgs e)
        {
            if (selected == null)
            {
                return;
            }
            // GetPdlOption looks up the PDF option in the entry's option list; the dialog edits
            // the option it returns.
            PdlOptionList options = selected.DeviceSettings.Settings.PdlSettingObject.PDLOptionList;
            PdlOption option = DeviceSettingsHelper.GetPdlOption(options, PdlSettingsObject.EPDLType.SETTING_PDL_ID_PDF);
            PdfSettings dialog = new PdfSettings(option, selected.DeviceSettings.PdfEncryptionType);
            if (dialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                // a printer whose list has no option yet gets the edited one as its PDF option
                if (!options.Contains(option))
                {
                    option.PdlType = PdlSettingsObject.EPDLType.SETTING_PDL_ID_PDF;
                    options.Add(option);
                }
                selected.DeviceSettings.IsLoaded = true;
            }
        }

        private void buttonAdministrator_Click(object sender, EventArgs e)
        {
            HostParam host;
            PrinterParameters printer = SelectedPrinter(out host);
            if (printer == null)
            {
                return;
            }
            // Collects the host, driver and model capabilities the administrator dialog needs.
            AdministratorSettingsControlParams controlParams = new AdministratorSettingsControlParams();
            controlParams.HostName = host.HostName;
            controlParams.PrinterName = selected.User_PrinterName;
            controlParams.DriverVersion = DriverVersion(host, printer);
            controlParams.Caption = selected.User_PrinterName;
            controlParams.ParentFormCaption = this.ParentForm == null ? "" : this.ParentForm.Text;
            controlParams.Is32BitDriver = host.Bit_Type == DriverType.x86.ToString();
            controlParams.DriverCategory = selected.DriverCategory;
            controlParams.IsSnmpEnabled = selected.DeviceSettings.IsSnmpEnabled;
            controlParams.IsModelSupportUserLogin = selected.DeviceSettings.IsModelSupportUserLogin;
            controlParams.IsModelFrontPanel = selected.DeviceSettings.IsModelFrontPanel;
            controlParams.IsModelJobEmailNotification = selected.DeviceSettings.IsModelJobEmailNotification;
            controlParams.IsModelSupportJobAccountAndPanel = selected.DeviceSettings.IsModelSupportJobAccountAndPanel;
            controlParams.UserLoginIdLength = selected.DeviceSettings.UserLoginIdLength;
            controlParams.ExtUserLogin = selected.DeviceSettings.ExtUserLogin;
            controlParams.PolicyUserTxtlength = selected.DeviceSettings.PolicyUserTxtlength;
            controlParams.MaxUserName = selected.DeviceSettings.MaxUserName;
            // The dialog receives the entry's own Settings and PlugInValues objects; nothing is
            // copied back after OK, only IsLoaded is set.
            AdministratorSettingsDlg dialog = new AdministratorSettingsDlg(selected.DeviceSettings.Settings, controlParams, selected.PlugInValues);
            if (dialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                selected.DeviceSettings.IsLoaded = true;
            }
        }

        #endregion

        #region Export and import

        private void buttonExport_Click(object sender, EventArgs e)
        {
            // Fields and options are stored first so the file holds what the page shows.
            StoreSelected();
            StoreOptions();
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = StringResources.Save_the_export;
            dialog.Filter = LocalizeManager.GetLocalized("XML files (*.xml)|*.xml");
            if (dialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                settingsFile = dialog.FileName;
                // The export helper's StartWriting runs on a new thread with this page as its
                // argument, so the UI stays responsive while writing.
                new Thread(new PrinterSettingsExportImportHelper().StartWriting).Start(this);
            }
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            // Stores the shown fields before the file is read; DisplayTree afterwards shows the
            // imported values.
            StoreSelected();
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = LocalizeManager.GetLocalized("XML files (*.xml)|*.xml");
            if (dialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                settingsFile = dialog.FileName;
                // The import helper's StartReading runs on a new thread with this page as its
                // argument.
                new Thread(new PrinterSettingsExportImportHelper().StartReading).Start(this);
            }
        }

        /// <summary>
        /// Reads the settings file of the page (sender) and applies its values to the page's
        /// entries of the same host, printer and device, and its options; the page then shows
        /// them. Runs on a worker thread.
        /// </summary>
        public void Importfile(object sender)
        {
            // The page arrives as the thread argument; its settingsFile was set by
            // buttonImport_Click.
            PrinterSettingsControl page = (PrinterSettingsControl)sender;
            DataSet settings = new DataSet();
            settings.ReadXml(page.settingsFile);
            // Each Printer row is matched to entries by host name, key printer name and device
            // address; rows with no match are skipped, and entries with no row keep their values.
            foreach (DataRow row in settings.Tables["Printer"].Rows)
            {
                foreach (HostParam host in page.parameters.hostproperty)
                {
                    foreach (HostPrinterProperty entry in host.Host_PrinterProperty)
                    {
                        if (host.HostName == (string)row["Host"] && entry.Key_PrinterName == (string)row["Printer"] && entry.Key_DeviceIP == (string)row["Device"])
                        {
                            entry.User_PrinterName = (string)row["Name"];
                            entry.SharedSet = (string)row["Shared"];
                            entry.SharedName = (string)row["ShareName"];
                            entry.DefaultValues = (string)row["Default"];
                            entry.AddDrivers = (string)row["AddDrivers"];
                            // An imported comment that differs marks the entry's comment as
                            // changed, as StoreSelected does.
                            entry.CommentChanged |= entry.Comment != (string)row["Comment"];
                            entry.Comment = (string)row["Comment"];
                        }
                    }
                }
            }
            // The options come from the first row of the Options table, and only when that table
            // exists in the file.
            if (settings.Tables["Options"] != null)
            {
                DataRow options = settings.Tables["Options"].Rows[0];
                page.parameters.PrinterExistsOption = (string)options["PrinterExists"];
                page.parameters.DriverExistsOption = (string)options["DriverExists"];
                page.parameters.SharedNameOptions = (string)options["SharedName"];
                page.parameters.PortNotAvailableOption = (string)options["PortNotAvailable"];
            }
            // Control changes are marshalled to the UI thread with Invoke; the worker waits until
            // the page has shown the imported values.
            page.Invoke(new MethodInvoker(delegate
            {
                page.comboPrinterExists.SelectedItem = page.parameters.PrinterExistsOption;
                page.comboDriverExists.SelectedItem = page.parameters.DriverExistsOption;
                page.comboSharedName.SelectedItem = page.parameters.SharedNameOptions;
                page.comboPortNotAvailable.SelectedItem = page.parameters.PortNotAvailableOption;
                page.DisplayTree();
            }));
        }

        /// <summary>
        /// Writes the entries and options of the page (sender) to its settings file. Runs on a
        /// worker thread.
        /// </summary>
        public void SaveExportedfile(object sender)
        {
            // The page arrives as the thread argument; its settingsFile was set by
            // buttonExport_Click.
            PrinterSettingsControl page = (PrinterSettingsControl)sender;
            DataSet settings = new DataSet("PrinterSettings");
            DataTable printers = settings.Tables.Add("Printer");
            foreach (string column in new string[] { "Host", "Printer", "Device", "Name", "Shared", "ShareName", "Default", "AddDrivers", "Comment" })
            {
                printers.Columns.Add(column);
            }
            foreach (HostParam host in page.parameters.hostproperty)
            {
                foreach (HostPrinterProperty entry in host.Host_PrinterProperty)
                {
                    // One row per host and printer, keyed by host name, key printer name and
                    // device address, the keys Importfile matches on.
                    printers.Rows.Add(host.HostName, entry.Key_PrinterName, entry.Key_DeviceIP, entry.User_PrinterName, entry.SharedSet, entry.SharedName, entry.DefaultValues, entry.AddDrivers, entry.Comment);
                }
            }
            DataTable options = settings.Tables.Add("Options");
            foreach (string column in new string[] { "PrinterExists", "DriverExists", "SharedName", "PortNotAvailable" })
            {
                options.Columns.Add(column);
            }
            // A single Options row holds the four choices stored by StoreOptions.
            options.Rows.Add(page.parameters.PrinterExistsOption, page.parameters.DriverExistsOption, page.parameters.SharedNameOptions, page.parameters.PortNotAvailableOption);
            // WriteSchema puts the table layout into the file, so ReadXml recreates both tables
            // with their columns, also when the Printer table has no rows.
            settings.WriteXml(page.settingsFile, XmlWriteMode.WriteSchema);
        }

        #endregion
    }
}
