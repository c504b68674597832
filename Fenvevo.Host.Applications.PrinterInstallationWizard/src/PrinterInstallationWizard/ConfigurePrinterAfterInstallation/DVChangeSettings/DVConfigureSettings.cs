/*
 * On load, collects the target queues, reads each queue's settings from its host into
 * parameters.hostproperty grouped by host, and shows them as a tree. Selecting any node shows its
 * queue in the side editors, whose handlers write straight into that queue's HostPrinterProperty.
 * A double-click or the settings button opens the dialog named by a setting node's Tag. The
 * showing flag keeps filling the editors apart from user edits, and IsLoaded and CommentChanged
 * mark what was edited. Next proceeds only when a host is listed and hands the click to the parent
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.AdministratorSettings;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Host.HostController;
using log4net;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.DVChangeSettings
{
    /// <summary>
    /// The first page of the driver view's change-settings dialog: the settings of the queues of
    /// the selected drivers, read from their hosts into one HostPrinterProperty each and shown as a
    /// host → queue → setting tree. The share name, comment and status monitor of the selected
    /// queue are edited on the page; the other settings open their dialogs (after installation).
    /// The queue and host views' pages only choose other queues.
    /// </summary>
    internal class DVConfigureSettings : BaseConfigurePrinterControl
    {
        /// <summary>
        /// Tags of the setting nodes. OpenSettings switches on them, and a string Tag is what marks
        /// a node as opening a dialog.
        /// </summary>
        private const string NODE_PLUGIN = "plugin";
        private const string NODE_ADMINISTRATION = "administration";
        private const string NODE_DEVICE = "device";
        private const string NODE_COMPATIBILITY = "compatibility";

        private static ILog logger = LogManager.GetLogger("fenvevo.log");

        private TreeView treeViewSettings;
        private Button buttonSettings;
        private Label labelShareName;
        private TextBox textBoxShareName;
        private Label labelComment;
        private TextBox textBoxComment;
        private CheckBox checkBoxStatusMonitor;
        /// <summary>
        /// True while ShowPrinter fills the editors, so the change handlers ignore those changes
        /// instead of storing them as edits.
        /// </summary>
        private bool showing;
        /// <summary>
        /// The driver manufacturer of each queue, keyed by its HostPrinterProperty and filled by
        /// ReadPrinter. A queue whose read failed before that point has no entry and counts as
        /// Unknown.
        /// </summary>
        private Dictionary<HostPrinterProperty, DeviceSettingsHelper.DriverManufacturer> manufacturers = new Dictionary<HostPrinterProperty, DeviceSettingsHelper.DriverManufacturer>();

        public DVConfigureSettings()
        {
            labelBaseTopCaption.Text = StringResources.configure_printer_settings_msg_title;
            labelBaseTopDescription.Text = StringResources.printer_settings;
            labelBasePanelDescription.Text = StringResources.select_queue;

            treeViewSettings = new TreeView();
            treeViewSettings.Name = "treeViewSettings";
            treeViewSettings.HideSelection = false;
            treeViewSettings.SetBounds(16, 30, 360, 232);
            treeViewSettings.AfterSelect += treeViewSettings_AfterSelect;
            // A double-click on a host, queue, share name or comment node does nothing, because
            // OpenSettings acts only on nodes tagged with a setting kind.
            treeViewSettings.NodeMouseDoubleClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { OpenSettings(e.Node); };
            buttonSettings = new Button();
            buttonSettings.Name = "buttonSettings";
            buttonSettings.Text = StringResources.printer_settings + "...";
            buttonSettings.SetBounds(392, 30, 192, 24);
            buttonSettings.Click += delegate { OpenSettings(treeViewSettings.SelectedNode); };
            labelShareName = new Label();
            labelShareName.Text = StringResources.shared_name;
            labelShareName.SetBounds(392, 64, 192, 16);
            textBoxShareName = new TextBox();
            textBoxShareName.Name = "textBoxShareName";
            textBoxShareName.SetBounds(392, 82, 192, 20);
            textBoxShareName.TextChanged += textBoxShareName_TextChanged;
            labelComment = new Label();
            labelComment.Text = StringResources.comment;
            labelComment.SetBounds(392, 110, 192, 16);
            textBoxComment = new TextBox();
            textBoxComment.Name = "textBoxComment";
            textBoxComment.SetBounds(392, 128, 192, 20);
            textBoxComment.TextChanged += textBoxComment_TextChanged;
            checkBoxStatusMonitor = new CheckBox();
            checkBoxStatusMonitor.Name = "checkBoxStatusMonitor";
            checkBoxStatusMonitor.Text = StringResources.node_enable_status_monitor;
            checkBoxStatusMonitor.SetBounds(392, 158, 192, 24);
            checkBoxStatusMonitor.CheckedChanged += checkBoxStatusMonitor_CheckedChanged;
            panelBaseCenter.Controls.AddRange(new Control[] { treeViewSettings, buttonSettings, labelShareName, textBoxShareName, labelComment, textBoxComment, checkBoxStatusMonitor });
            // With nothing selected, the editors and the settings button start empty and disabled.
            ShowPrinter(null);

            // Raised when the base page's buttonNext_click forwards a Next click.
            NextClick += DVConfigureSettings_NextClick;
        }

        public override Type NextStepType
        {
            get { return null; }
        }

        /// <summary>
        /// The queues whose settings the page changes: those of the drivers selected in the driver
        /// view.
        /// </summary>
        protected virtual List<QueueValue> SelectedQueues()
        {
            // A queue is included when its host and driver names both equal a selected driver's.
            // The order follows the selected drivers, then the inventory.
            List<QueueValue> queues = new List<QueueValue>();
            List<QueueValue> allQueues = HostInfoManager.Instance.GetAllQueues();
            foreach (DriverValue driver in HostInfoManager.Instance.GetSelectedDrivers())
            {
                foreach (QueueValue queue in allQueues)
                {
                    if (queue.HostName == driver.HostName && queue.DriverName == driver.DriverName)
                        queues.Add(queue);
                }
            }
            return queues;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Without parameters there is nowhere to keep settings, so nothing is read and the
            // tree stays empty.
            if (parameters == null)
                return;
            // Reading contacts each queue's host, hence the wait cursor. The cursor is restored
            // before the tree is built.
            Cursor = Cursors.WaitCursor;
            LoadSettings(SelectedQueues());
            Cursor = Cursors.Default;
            ShowTree();
        }

        /// <summary>
        /// Reads each queue's current settings from its host into parameters.hostproperty. The
        /// administration and device settings are then marked not loaded: the worker applies them
        /// only once a dialog of the page has changed them. A queue whose host cannot be read keeps
        /// empty settings, and the worker reports it.
        /// </summary>
        private void LoadSettings(List<QueueValue> queues)
        {
            // Both collections are cleared so that loading again does not add to earlier results.
            parameters.hostproperty.Clear();
            manufacturers.Clear();
            foreach (QueueValue queue in queues)
            {
                // Queues are grouped by host in first-seen order. For (A,q1), (B,q2), (A,q3) there
                // are two HostParams: A holds q1 and q3, and B holds q2.
                HostParam host = parameters.hostproperty.Find(delegate(HostParam h) { return h.HostName == queue.HostName; });
                if (host == null)
                {
                    host = new HostParam();
                    host.HostName = queue.HostName;
                    parameters.hostproperty.Add(host);
                }
                // The inventory's names and texts fill the property first. ReadPrinter overwrites
                // share name and comment with the host's current values when it gets that far.
                HostPrinterProperty printer = new HostPrinterProperty();
                printer.Key_PrinterName = queue.QueueName;
                printer.User_PrinterName = queue.QueueName;
                printer.PrimaryDriver = queue.DriverName;
                printer.SharedName = queue.ShareName;
                printer.Comment = queue.Comments;
                printer.PlugInValues.ChangeSetting = true;
                host.Host_PrinterProperty.Add(printer);
                try
                {
                    ReadPrinter(host.HostName, printer);
                }
                catch (Exception ex)
                {
                    // A failed read is logged and the queue stays listed with the values read so
                    // far; the page shows no error.
                    logger.Debug("DVConfigureSettings.LoadSettings: " + queue.HostName + " " + queue.QueueName, ex);
                }
            }
        }

        private void ReadPrinter(string hostName, HostPrinterProperty printer)
        {
            string printerName = printer.Key_PrinterName;
            PrinterObject info = pic.GetPrinterInfo(printerName, hostName);
            printer.SharedName = info.ShareName;
            printer.Comment = info.Comment;
            DriverObject driver = DeviceSettingsHelper.GetDriverVersion(hostName, printerName);
            printer.Driver = new DriverInfo(driver.Version, driver.DriverCategory.ToString());
            printer.DriverCategory = driver.DriverCategory.ToString();
            // Only the two names compared here map to known manufacturers. Any other string,
            // including another spelling, maps to Unknown.
            manufacturers[printer] = driver.Manufacturer == "Jalrovik" ? DeviceSettingsHelper.DriverManufacturer.Jalrovik
                : (driver.Manufacturer == "CALSANIA/TA" ? DeviceSettingsHelper.DriverManufacturer.TaCalsania : DeviceSettingsHelper.DriverManufacturer.Unknown);

            HostLoginInfo login = HostInfoManager.Instance.GetHostLoginInfo(hostName);
            HostController.HostController controller = HostController.HostController.Instance;
            PlugInSettingParam plugIns = printer.PlugInValues;
            // Output and colour optimizer are read as plug-in states, while the watermark and
            // print-management flags are read as printer data values.
            plugIns.Output = controller.IsPlugInOn(hostName, login.UserName, login.Password, login.Domain, printerName, HostController.HostController.EPLUGIN.OutputPDFPlugin).Status;
            plugIns.ColorOptimizer = controller.IsPlugInOn(hostName, login.UserName, login.Password, login.Domain, printerName, HostController.HostController.EPLUGIN.ColorOptimizerPlugin).Status;
            plugIns.SecurityWatermark = IsValueOn(controller, login, hostName, printerName, "Plugin.SecurityWatermark");
            plugIns.KnpmPlg = IsValueOn(controller, login, hostName, printerName, "Plugin.Knpm");
            // The colour optimizer needs driver 5.0 or later, print management 5.3 or later, as
            // at installation.
            bool versionKnown = !string.IsNullOrEmpty(driver.Version);
            // An empty version disables both. For example, "5.1" enables the colour optimizer but
            // not print management.
            plugIns.ColorEnabled = versionKnown && DeviceSettingsHelper.IsDriverVersionNotLessMinimum(driver.Version, "5.0");
            plugIns.KNPMEnabled = versionKnown && DeviceSettingsHelper.IsDriverVersionNotLessMinimum(driver.Version, "5.3");

            printer.AdministrationSettings = DeviceSettingsHelper.GetAdministrationSettings(hostName, printerName);
            printer.AdministrationSettings.IsLoaded = false;
            printer.DeviceSettings = DeviceSettingsHelper.GetDeviceSettings(hostName, printerName);
            printer.DeviceSettings.IsLoaded = false;
        }

        private static bool IsValueOn(HostController.HostController controller, HostLoginInfo login, string hostName, string printerName, string valueName)
        {
            string value;
            controller.GetPrinterData(hostName, login.UserName, login.Password, login.Domain, printerName, valueName, out value);
            // Only the exact string "1" counts as on; "0", other text or no value count as off.
            return value == "1";
        }

        /// <summary>
        /// Host → queue → the queue's settings; the nodes of the settings dialogs carry their name.
        /// </summary>
        private void ShowTree()
        {
            // BeginUpdate and EndUpdate keep the control from redrawing for each node added.
            treeViewSettings.BeginUpdate();
            treeViewSettings.Nodes.Clear();
            foreach (HostParam host in parameters.hostproperty)
            {
                TreeNode hostNode = treeViewSettings.Nodes.Add(host.HostName);
                foreach (HostPrinterProperty printer in host.Host_PrinterProperty)
                {
                    TreeNode printerNode = hostNode.Nodes.Add(printer.Key_PrinterName);
                    printerNode.Tag = printer;
                    // Share name and comment are always the first two children, and ShowValues
                    // writes their text by index 0 and 1. Any new node must go after them.
                    printerNode.Nodes.Add(new TreeNode(StringResources.tree_sharedname));
                    printerNode.Nodes.Add(new TreeNode(StringResources.tree_comment));
                    AddSettingNode(printerNode, StringResources.plug_in_setting, NODE_PLUGIN);
                    AddSettingNode(printerNode, StringResources.Administration_settings, NODE_ADMINISTRATION);
                    // Device and compatibility settings appear only for driver categories that
                    // support device settings; both dialogs edit printer.DeviceSettings.
                    if (DeviceSettingsHelper.IsDriverSupportDeviceSettings(printer.DriverCategory))
                    {
                        AddSettingNode(printerNode, StringResources.Administrator_Settings, NODE_DEVICE);
                        AddSettingNode(printerNode, StringResources.Compatibility_settings, NODE_COMPATIBILITY);
                    }
                    ShowValues(printerNode);
                }
            }
            treeViewSettings.ExpandAll();
            treeViewSettings.EndUpdate();
            // Selecting the first queue of the first host raises AfterSelect, which fills the
            // editors.
            if (treeViewSettings.Nodes.Count > 0 && treeViewSettings.Nodes[0].Nodes.Count > 0)
                treeViewSettings.SelectedNode = treeViewSettings.Nodes[0].Nodes[0];
            // Next is enabled exactly when at least one host is listed, the same test the Next
            // click applies.
            EnableNextButton(treeViewSettings.Nodes.Count > 0);
        }

        private static void AddSettingNode(TreeNode printerNode, string text, string kind)
        {
            TreeNode node = printerNode.Nodes.Add(text);
            node.Tag = kind;
        }

        private static void ShowValues(TreeNode printerNode)
        {
            HostPrinterProperty printer = (HostPrinterProperty) printerNode.Tag;
            printerNode.Nodes[0].Text = StringResources.tree_sharedname + ": " + printer.SharedName;
            printerNode.Nodes[1].Text = StringResources.tree_comment + ": " + printer.Comment;
        }

        private void EnableNextButton(bool enable)
        {
            if (enableNext != null)
                enableNext(this, new PrinterInstallationWizard.BoolEventArgs(enable));
        }

        private TreeNode PrinterNode(TreeNode node)
        {
            // Walks up to the queue node: a setting node yields its parent, a queue node yields
            // itself, and a host node, being untagged and top level, yields null.
            while (node != null && !(node.Tag is HostPrinterProperty))
                node = node.Parent;
            return node;
        }

        private void treeViewSettings_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode printerNode = PrinterNode(e.Node);
            // Selecting a host clears and disables the editors.
            ShowPrinter(printerNode == null ? null : (HostPrinterProperty) printerNode.Tag);
        }

        private void ShowPrinter(HostPrinterProperty printer)
        {
            showing = true;
            // All four controls are enabled together, and only when a queue is selected.
            textBoxShareName.Enabled = textBoxComment.Enabled = checkBoxStatusMonitor.Enabled = buttonSettings.Enabled = printer != null;
            textBoxShareName.Text = printer == null ? "" : printer.SharedName;
            textBoxComment.Text = printer == null ? "" : printer.Comment;
            checkBoxStatusMonitor.Checked = printer != null && printer.AdministrationSettings.EnableStatusMonitor;
            showing = false;
        }

        private HostPrinterProperty SelectedPrinter()
        {
            TreeNode printerNode = PrinterNode(treeViewSettings.SelectedNode);
            return printerNode == null ? null : (HostPrinterProperty) printerNode.Tag;
        }

        private void textBoxShareName_TextChanged(object sender, EventArgs e)
        {
            HostPrinterProperty printer = SelectedPrinter();
            // Skipped while ShowPrinter fills the box, so showing a queue never writes its values
            // back as an edit.
            if (showing || printer == null)
                return;
            // Stored trimmed, so "  a  " becomes "a". The tree label is then refreshed from the
            // stored value.
            printer.SharedName = textBoxShareName.Text.Trim();
            ShowValues(PrinterNode(treeViewSettings.SelectedNode));
        }

        private void textBoxComment_TextChanged(object sender, EventArgs e)
        {
            HostPrinterProperty printer = SelectedPrinter();
            if (showing || printer == null)
                return;
            printer.Comment = textBoxComment.Text;
            // The flag records that the comment was edited here, even when the text ends up as the
            // host's original.
            printer.CommentChanged = true;
            ShowValues(PrinterNode(treeViewSettings.SelectedNode));
        }

        private void checkBoxStatusMonitor_CheckedChanged(object sender, EventArgs e)
        {
            HostPrinterProperty printer = SelectedPrinter();
            if (showing || printer == null)
                return;
            printer.AdministrationSettings.EnableStatusMonitor = checkBoxStatusMonitor.Checked;
            // Marking the administration settings loaded makes the worker apply them, the status
            // monitor included.
            printer.AdministrationSettings.IsLoaded = true;
        }

        /// <summary>
        /// Opens the settings dialog of the node's setting for its queue; what the dialog changes
        /// stays in the queue's HostPrinterProperty until the worker applies it.
        /// </summary>
        private void OpenSettings(TreeNode node)
        {
            TreeNode printerNode = PrinterNode(node);
            // Only setting nodes, which have a string Tag, open a dialog. Share name, comment,
            // queue and host nodes are ignored.
            if (printerNode == null || !(node.Tag is string))
                return;
            HostPrinterProperty printer = (HostPrinterProperty) printerNode.Tag;
            // A queue node's parent is always its host node, whose text is the host name.
            string hostName = printerNode.Parent.Text;
            // A queue whose read failed may have no Driver and then passes an empty version.
            string driverVersion = printer.Driver == null ? "" : printer.Driver.DriverVersion;
            switch ((string) node.Tag)
            {
                case NODE_PLUGIN:
                    PlugInSettingParam plugIns = printer.PlugInValues;
                    using (PlugInSetting dialog = new PlugInSetting(Manufacturer(printer)))
                    {
                        dialog.plparameters = parameters;
                        dialog.HostName = hostName;
                        dialog.PrinterName = printer.Key_PrinterName;
                        dialog.DriverVersion = driverVersion;
                        // The host's values: a changed flag means the current value is the other one.
                        dialog.Org_Opt = plugIns.SettingChanged_Opt != plugIns.Output;
                        // For example, ColorOptimizer on with SettingChanged_Col set means the
                        // host had it off, so Org_Col is false.
                        dialog.Org_Col = plugIns.SettingChanged_Col != plugIns.ColorOptimizer;
                        dialog.Org_Sec = plugIns.SettingChanged_Sec != plugIns.SecurityWatermark;
                        dialog.Org_Knpm = plugIns.SettingChanged_Knpm != plugIns.KnpmPlg;
                        dialog.Output.Checked = plugIns.Output;
                        dialog.ColorOptimizer.Checked = plugIns.ColorOptimizer;
                        dialog.SecurityWaterMark.Checked = plugIns.SecurityWatermark;
                        dialog.KNPM.Checked = plugIns.KnpmPlg;
                        dialog.ShowDialog(ParentForm);
                    }
                    break;
                case NODE_ADMINISTRATION:
                    // The dialog edits a copy of these five fields, so Cancel leaves the queue's
                    // settings untouched.
                    AdministrationSettings copy = new AdministrationSettings();
                    copy.ShowPrintTab = printer.AdministrationSettings.ShowPrintTab;
                    copy.HideOtherTab = printer.AdministrationSettings.HideOtherTab;
                    copy.PrintAsDefault = printer.AdministrationSettings.PrintAsDefault;
                    copy.EnableStatusMonitor = printer.AdministrationSettings.EnableStatusMonitor;
                    copy.ColorPageCount = printer.AdministrationSettings.ColorPageCount;
                    using (AdministrationSettingsDlg dialog = new AdministrationSettingsDlg(MinimumVersion(driverVersion), true))
                    {
                        dialog.Settings = copy;
                        if (dialog.ShowDialog(ParentForm) == DialogResult.OK)
                        {
                            copy.IsLoaded = true;
                            // Only on OK does the copy replace the settings and get marked for the
                            // worker; ShowPrinter then refreshes the status monitor box.
                            printer.AdministrationSettings = copy;
                            ShowPrinter(printer);
                        }
                    }
                    break;
                case NODE_DEVICE:
                    AdministratorSettingsControlParams controlParams = new AdministratorSettingsControlParams();
                    controlParams.HostName = hostName;
                    controlParams.PrinterName = printer.Key_PrinterName;
                    controlParams.DriverVersion = driverVersion;
                    controlParams.DriverCategory = printer.DriverCategory;
                    controlParams.Caption = printer.Key_PrinterName;
                    controlParams.Manufacturer = Manufacturer(printer);
                    controlParams.IsSecurityWatermarkenabled = printer.PlugInValues.SecurityWatermark;
                    controlParams.IsSnmpEnabled = printer.DeviceSettings.IsSnmpEnabled;
                    controlParams.IsModelSupportUserLogin = printer.DeviceSettings.IsModelSupportUserLogin;
                    controlParams.IsModelSupportJobAccountAndPanel = printer.DeviceSettings.IsModelSupportJobAccountAndPanel;
                    controlParams.IsModelFrontPanel = printer.DeviceSettings.IsModelFrontPanel;
                    controlParams.IsModelJobEmailNotification = printer.DeviceSettings.IsModelJobEmailNotification;
                    controlParams.UserLoginIdLength = printer.DeviceSettings.UserLoginIdLength;
                    controlParams.ExtUserLogin = printer.DeviceSettings.ExtUserLogin;
                    controlParams.MaxUserName = printer.DeviceSettings.MaxUserName;
                    controlParams.PolicyUserTxtlength = printer.DeviceSettings.PolicyUserTxtlength;
                    // OK marks the device settings for the worker. After Cancel, IsLoaded keeps
                    // whatever value it had.
                    using (AdministratorSettingsDlg dialog = new AdministratorSettingsDlg(printer.DeviceSettings.Settings, controlParams, printer.PlugInValues))
                    {
                        if (dialog.ShowDialog(ParentForm) == DialogResult.OK)
                            printer.DeviceSettings.IsLoaded = true;
                    }
                    break;
                case NODE_COMPATIBILITY:
                    using (CompatibilitySettings dialog = new CompatibilitySettings(hostName, printer.Key_PrinterName))
                    {
                        // Compatibility settings are part of DeviceSettings, so OK here sets the
                        // same IsLoaded flag as the device dialog.
                        dialog.Settings = printer.DeviceSettings.Settings.CompatibilitySettingObject;
                        if (dialog.ShowDialog(ParentForm) == DialogResult.OK)
                            printer.DeviceSettings.IsLoaded = true;
                    }
                    break;
            }
        }

        private DeviceSettingsHelper.DriverManufacturer Manufacturer(HostPrinterProperty printer)
        {
            DeviceSettingsHelper.DriverManufacturer manufacturer;
            // Unknown when ReadPrinter never stored a manufacturer for this queue.
            return manufacturers.TryGetValue(printer, out manufacturer) ? manufacturer : DeviceSettingsHelper.DriverManufacturer.Unknown;
        }

        /// <summary>
        /// The feature level of the driver as the administration settings dialog reads it: "5.0"
        /// (colour page count) from 5.0 on.
        /// </summary>
        private static string MinimumVersion(string driverVersion)
        {
            // "6.1" gives "5.0" and "4.2" gives "4.2". A null version is checked as an empty
            // string.
            return DeviceSettingsHelper.IsDriverVersionNotLessMinimum(driverVersion ?? "", "5.0") ? "5.0" : driverVersion;
        }

        private void DVConfigureSettings_NextClick(object sender, NextClickEventArgs e)
        {
            // Proceeds only when at least one host is listed. The parent form must be a
            // BaseChangeSettingsDlg, which then takes over the click.
            e.AllowProceed = parameters.hostproperty.Count > 0;
            ((BaseChangeSettingsDlg) ParentForm).NextClickExecuted(this, e);
        }
    }
}
