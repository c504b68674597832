/*
 * A wizard step in which the user adds printer models from INF files with the Have Disk button,
 * ticks them in a list view, and turns the ticked models into printer parameter entries before the
 * wizard moves on. On load it builds host entries from the selected hosts, runs
 * HostAuthorizationProcess inside a progress window, and counts 32-bit and 64-bit hosts into
 * static counters; those counters decide which INF paths each entry must have. Two static
 * DataTables hold state across searches and instances: dt keeps every listed model and dtchecked
 * the ticked ones, so addItems can rebuild a filtered list and restore its check marks. The
 * skipChecks flag mutes the check handlers while code changes check states, and the Next handler
 * reports its outcome to the parent wizard through BeginInvoke.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using log4net;

using Fenvevo.Core.Workbench;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Properties;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;

#endregion

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    internal partial class DriverSelection : BaseHostViewControl
    {
        #region Variable Declarations

        /// <summary>
        /// Hosts that pass the RPC check in HostAuthorizationProcess but are refused authorization.
        /// Its count is compared with the total host count to tell "denied by all" from "denied by
        /// some".
        /// </summary>
        private List<string> deniedHosts = new List<string>();
        /// <summary>
        /// Control collection of the parent form, looked up by the name "buttonNext".
        /// checkNextButton and DriverSelection_Load reload it from ParentForm before each use.
        /// </summary>
        private Control.ControlCollection ctrl;

        /// <summary>
        /// Rows for every model added through Have Disk, with the item text in column 0 as the key.
        /// It is static, so it outlives this control until deallocModelLists replaces it, and
        /// reopening the step rebuilds the list from it.
        /// </summary>
        private static DataTable dt = new DataTable();
        /// <summary>
        /// Texts of the ticked models, keyed by column 0. It is kept apart from the list view
        /// because addItems clears and refills the list on every search; without it, check marks on
        /// models hidden by the filter would be lost.
        /// </summary>
        private static DataTable dtchecked = new DataTable();
        private log4net.ILog logger = log4net.LogManager.GetLogger("fenvevo.log");
        /// <summary>
        /// Host counts by bit type, filled in DriverSelection_Load and reset by ClearHB. They are
        /// static and shared by every instance. The three combinations (only 32-bit, only 64-bit,
        /// both) decide which INF paths a printer entry needs and which INF files Have Disk
        /// accepts.
        /// </summary>
        private static int no_32bit = 0, no_64bit = 0;
        /// <summary>
        /// Copy of the search text set in SearchTextBox_TextChanged; addItems filters on
        /// SearchTextBox.Text directly.
        /// </summary>
        private String searchstr = String.Empty;
        /// <summary>
        /// Set to true while code changes check states, so that displayCheckedItems_ItemChecked and
        /// selectAllBox_CheckedChanged ignore the events those changes raise and do not alter
        /// dtchecked or call selectAll again.
        /// </summary>
        private bool skipChecks;

        public delegate void InvokeProgressDelegate();
        /// <summary>
        /// Matches buttonNextClickExecuted, so the handler can be queued with BeginInvoke and its
        /// arguments passed as an object array.
        /// </summary>
        private delegate void NextClickExecutedDelegate(object sender, NextClickEventArgs args);

        #endregion

        #region Public Methods

        /// <summary>
        /// Wires the wizard's NextClick and BackClick events to this step's handlers once the
        /// designer controls exist. buttonNext_Click can then run its checks and report back
        /// through NextClickExecuted.
        /// </summary>
        public DriverSelection()
        {
            InitializeComponent();
            NextClick += new EventHandler<NextClickEventArgs>(buttonNext_Click);
            BackClick += new EventHandler<EventArgs>(buttonBack_Click);
        }

        /// <summary>Checks that the selected hosts support remote configuration and authorize the user</summary>
        /// <param name="progress">IProgressSender object</param>
        public void HostAuthorizationProcess(Fenvevo.Device.Applications.CommonDeviceProperties.IProgressSender progress)
        {
            // Makes the UI culture match the current culture on whichever thread the progress
            // window uses to run this method, so the localized resources match the rest of the
            // wizard.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            ViewType type = parameters.ViewType;
            var rpcUnsupportedHosts = new List<string>();
            // Hosts are checked in list order. No exit code is set until every host has been
            // asked, unless an exception stops the loop first.
            for (int i = 0; i < parameters.hostproperty.Count; i++)
            {
                try
                {
                    // A host that fails the RPC check goes into rpcUnsupportedHosts, and its
                    // authorization is never asked. Only hosts that pass RPC but are refused end up
                    // in deniedHosts.
                    if (!pic.IsRPCsupported(parameters.hostproperty[i].HostName))
                        rpcUnsupportedHosts.Add(parameters.hostproperty[i].HostName);
                    else if (!pic.IsHostAuthorized(parameters.hostproperty[i].HostName))
                        deniedHosts.Add(parameters.hostproperty[i].HostName);
                }
                catch (NullReferenceException)
                {
                    // A NullReferenceException from any host check ends the run with AbortInstall.
                    // DriverSelection_Load then closes the wizard with no message.
                    progress.Result = ExitCode.AbortInstall;
                    progress.CloseProgress();
                    return;
                }
            }
            // Result precedence: any RPC-unsupported host, then denial by all hosts, then denial
            // by some hosts, then success. Each branch sets Result and closes the progress window
            // before returning.
            if ((deniedHosts.Count != 0) || (rpcUnsupportedHosts.Count != 0))
            {
                // One host without RPC support is enough for HostNotSupportConfig, even when the
                // other hosts passed or were denied.
                if (rpcUnsupportedHosts.Count > 0)
                {
                    progress.Result = ExitCode.HostNotSupportConfig;
                    progress.CloseProgress();
                    return;
                }
                string hostlist = "";
                for (int i = 0; i < deniedHosts.Count; i++)
                {
                    hostlist = hostlist + " " + deniedHosts[i];
                }
                // Denial by every host is recognized by equal counts. For example, with 3 hosts
                // and 3 denials the result is HostNotAuthorizedToAll; with 3 hosts and 1 denial it
                // falls through to the partial case below.
                if (deniedHosts.Count == parameters.hostproperty.Count)
                {
                    progress.Result = ExitCode.HostNotAuthorizedToAll;
                    progress.CloseProgress();
                    return;
                }
                lbMsg.Visible = false;
                // Partial denial gets its own code. DriverSelection_Load still treats it as a
                // failure: it shows a login failure message and closes the wizard.
                progress.Result = ExitCode.DontHaveAccessToSomePrinterNames;
                progress.CloseProgress();
                return;
            }
            else
            {
                // Reached only when no host was denied and every host supports RPC.
                progress.Result = ExitCode.PassHostAuthentication;
                progress.CloseProgress();
                return;
            }
        }

        /// <summary>
        /// Parses the version string (like "1.0.2222.0" or "3.1.6002.4") into a sequence of numbers
        /// </summary>
        /// <param name="version">the version string to parse</param>
        /// <returns>the version numbers followed by one trailing zero</returns>
        public Int32[] parseAndconvert(String version)
        {
            // Splits on dots only and converts each part. "3.1.6002.4" gives 4 parts and an array
            // of length 5, {3, 1, 6002, 4, 0}, because the extra last slot keeps its default 0. A
            // part that is not a number, or an empty part as in "1..2" or "", makes
            // Convert.ToInt32 throw; a null version throws at Split.
            char[] delimiters = new char[] {'.'};
            string[] vernum = version.Split(delimiters);
            int[] versionnumber = new int[vernum.Length + 1];
            for (int i = 0; i < vernum.Length; i++)
            {
                versionnumber[i] = Convert.ToInt32(vernum[i]);
            }
            return versionnumber;
        }

        #endregion

        #region BaseHostViewControl Properties

        /// <summary>
        /// The wizard moves from this step to PrinterSettingsControl on Next and back to
        /// SelectionStep on Back.
        /// </summary>
        public override Type NextStepType
        {
            get { return typeof (PrinterSettingsControl); }
        }

        public override Type PrevStepType
        {
            get { return typeof (SelectionStep); }
        }

        #endregion

        #region Private Methods

        #region Events

        /// <summary>
        /// Stores the current check marks in dtchecked before the wizard leaves this step, so
        /// returning to it restores them through addItems in DriverSelection_Load.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            updateCheckedList();
            this.NextButtonEnable = true;
        }

        private void buttonHaveDisk_Click(object sender, EventArgs e)
        {
            // Clearing the search text first raises SearchTextBox_TextChanged, which refills the
            // list with every row of dt. New models are therefore added to the full list, not to a
            // filtered view.
            HaveDiskDlg diskDlg = new HaveDiskDlg();
            this.SearchTextBox.Text = string.Empty;
            diskDlg.FileFilter = StringResources.inf_dialog_filter;
            if (diskDlg.ShowDialog() == DialogResult.OK)
            {
                // The INF's environment decides where its models go. Its ToString is matched
                // against the 32-bit and 64-bit resource strings, or against "none" for a generic
                // INF.
                HostController.HostController.EEnvironment driverenviron = HostController.HostController.Instance.GetInfDriverType(diskDlg.FilePath);
                // When every host is 32-bit, an INF for 64-bit is refused with a message, and the
                // next check refuses the reverse case. With a mix of hosts both kinds are
                // accepted.
                if ((no_32bit > 0) && (no_64bit == 0))
                {
                    if (driverenviron.ToString().Contains(StringResources.x_sixtyfour_bit))
                    {
                        MessageBox.Show(StringResources.selctedinf_bit_desonot_support, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                if ((no_64bit > 0) && (no_32bit == 0))
                {
                    if (driverenviron.ToString().Contains(StringResources.x_thirtytwo_bit))
                    {
                        MessageBox.Show(StringResources.selctedinf_bit_desonot_support, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                var models = pic.getPrinterModels(diskDlg.FilePath);
                // Each model is listed as its name, the environment in brackets and a U+200E
                // left-to-right mark. The Tag keeps the bare model name, which is the key into
                // DriverPath_32 and DriverPath_64.
                if (driverenviron.ToString().Contains(StringResources.x_thirtytwo_bit))
                {
                    for (int i = 0; i < models.Count; i++)
                    {
                        var item = new ListViewItem(models[i] + "[" + driverenviron + "]" + '\u200E');
                        // With an empty path table the model is added directly. Otherwise it is
                        // added only if its name is not yet a key, so a model already loaded from
                        // another INF keeps its first path and is not listed twice. The test does
                        // not depend on j, so the inner loop acts as a single ContainsKey check.
                        if (parameters.DriverPath_32.Count == 0)
                        {
                            displayCheckedItems.Items.Add(item);
                            item.Tag = models[i].ToString();
                            parameters.DriverPath_32[models[i].ToString()] = diskDlg.FilePath;
                        }
                        else
                        {
                            for (int j = 0; j < parameters.DriverPath_32.Count; j++)
                            {
                                if (!parameters.DriverPath_32.ContainsKey(models[i].ToString()))
                                {
                                    displayCheckedItems.Items.Add(item);
                                    item.Tag = models[i].ToString();
                                    parameters.DriverPath_32[models[i].ToString()] = diskDlg.FilePath;
                                    break;
                                }
                            }
                        }
                    }
                }
                // Same handling for 64-bit INFs, using DriverPath_64. A model name can have both a
                // 32-bit and a 64-bit entry, listed as two items.
                if (driverenviron.ToString().Contains(StringResources.x_sixtyfour_bit))
                {
                    for (int i = 0; i < models.Count; i++)
                    {
                        var item = new ListViewItem(models[i] + "[" + driverenviron + "]" + '\u200E');
                        if (parameters.DriverPath_64.Count == 0)
                        {
                            displayCheckedItems.Items.Add(item);
                            item.Tag = models[i].ToString();
                            parameters.DriverPath_64[models[i].ToString()] = diskDlg.FilePath;
                        }
                        else
                        {
                            for (int j = 0; j < parameters.DriverPath_64.Count; j++)
                            {
                                if (!parameters.DriverPath_64.ContainsKey(models[i].ToString()))
                                {
                                    displayCheckedItems.Items.Add(item);
                                    item.Tag = models[i].ToString();
                                    parameters.DriverPath_64[models[i].ToString()] = diskDlg.FilePath;
                                    break;
                                }
                            }
                        }
                    }
                }
                // An INF with no architecture lists plain model names with no bracket or mark and
                // records its path in MiniDriver. The message is shown only when CheckForOSSupport
                // returns true.
                if (driverenviron.ToString().Contains("none"))
                {
                    if (pic.CheckForOSSupport(parameters,driverenviron.ToString()))
                    {
                        MessageBox.Show(this.ParentForm, StringResources.inffile_generic, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    for (int i = 0; i < models.Count; i++)
                    {
                        var item = new ListViewItem(models[i].ToString());
                        if (parameters.MiniDriver.Count == 0)
                        {
                            displayCheckedItems.Items.Add(item);
                            item.Tag = models[i].ToString();
                            parameters.MiniDriver[models[i].ToString()] = diskDlg.FilePath;
                        }
                        else
                        {
                            for (int j = 0; j < parameters.MiniDriver.Count; j++)
                            {
                                if (!parameters.MiniDriver.ContainsKey(models[i].ToString()))
                                {
                                    displayCheckedItems.Items.Add(item);
                                    item.Tag = models[i].ToString();
                                    parameters.MiniDriver[models[i].ToString()] = diskDlg.FilePath;
                                    break;
                                }
                            }
                        }
                    }
                }
                // Temp_Alldrivers refers to this list view itself, so later reads of it see the
                // list as it is at that moment.
                parameters.Temp_Alldrivers = displayCheckedItems;
                // dt is updated only when the list holds more items than dt has rows. Columns are
                // added first, one for the text and one for each subitem; subitem 0 of a
                // ListViewItem carries the item text, so a plain item gives the row [text, text].
                // Items[0] exists here because the count is above a non-negative row count.
                if (displayCheckedItems.Items.Count > dt.Rows.Count)
                {
                    dt.Columns.Add();
                    foreach (ListViewItem.ListViewSubItem s in displayCheckedItems.Items[0].SubItems)
                    {
                        dt.Columns.Add();
                    }
                    foreach (ListViewItem i in displayCheckedItems.Items)
                    {
                        var rowExists = false;
                        var rowData = new List<String>();
                        rowData.Add(i.Text);
                        int index = 0;
                        foreach (ListViewItem.ListViewSubItem s in i.SubItems)
                        {
                            rowData.Add(i.SubItems[index].Text);
                            index++;
                        }
                        // A model already in dt (same column-0 text) is not added again, so
                        // repeated Have Disk runs do not duplicate rows.
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr[0].ToString() == i.Text)
                            {
                                rowExists = true;
                            }
                        }
                        if (!rowExists)
                            dt.Rows.Add(rowData.ToArray());
                    }
                    // dtchecked gets as many new columns as dt, so rows built from list items fit
                    // both tables.
                    dtchecked.Columns.Add();
                    foreach (ListViewItem.ListViewSubItem s in displayCheckedItems.Items[0].SubItems)
                    {
                        dtchecked.Columns.Add();
                    }
                }
                NextButtonEnable = true;
            }
            // Runs whether or not the dialog was confirmed. It sets the real Next button from the
            // current checks and paths, and that result can override the NextButtonEnable value
            // set just above.
            checkNextButton();
        }

        /// <summary>
        /// Hands the outcome to the parent wizard. Callers queue this with BeginInvoke, so the
        /// wizard gets the answer after the Next handler has returned.
        /// </summary>
        private void buttonNextClickExecuted(object sender, NextClickEventArgs e)
        {
            ((BaseHostViewDlg) ParentForm).NextClickExecuted.Invoke(this, e);
        }

        /// <summary>Validates the selected drivers and fills in the printer parameters before the next step</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNext_Click(object sender, NextClickEventArgs e)
        {
            try
            {
                // The checks are saved and the search cleared first. The clear refills the list
                // from dt and re-ticks from dtchecked, so CheckedItems below also includes models
                // the filter had hidden.
                updateCheckedList();
                this.SearchTextBox.Text = "";
                var args = new NextClickEventArgs();
                args.AllowProceed = true;

                // More than 10 ticked models ask for confirmation, for example 11. Right-to-left
                // UI cultures get a right-aligned, RTL-reading box. Any answer but Yes reports
                // AllowProceed false and the step stays.
                if (displayCheckedItems.CheckedItems.Count > 10)
                {
                    DialogResult answer;
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft == true)
                    {
                        answer = MessageBox.Show(StringResources.large_num_devices_selected, StringResources.driver_installation_msg_title,
                                                      MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Warning,
                                                      MessageBoxDefaultButton.Button1,
                                                      MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        answer = MessageBox.Show(StringResources.large_num_devices_selected, StringResources.driver_installation_msg_title,
                                                      MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Warning);
                    }

                    if (!answer.Equals(DialogResult.Yes))
                    {
                        args.AllowProceed = false;
                        if (((BaseHostViewDlg) ParentForm).NextClickExecuted != null)
                        {
                            NextClickExecutedDelegate nextDelegate = buttonNextClickExecuted;
                            this.BeginInvoke(nextDelegate, new object[] {this, args});
                        }
                        return;
                    }
                }
                // An empty list and a list with nothing ticked get different messages. Both report
                // AllowProceed false through the queued callback when one is set.
                if (displayCheckedItems.Items.Count == 0)
                {
                    args.AllowProceed = false;
                    MessageBox.Show(StringResources.select_pathfirst, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    if (((BaseHostViewDlg) ParentForm).NextClickExecuted != null)
                    {
                        NextClickExecutedDelegate nextDelegate = buttonNextClickExecuted;
                        this.BeginInvoke(nextDelegate, new object[] {this, args});
                    }
                    return;
                }
                else if (displayCheckedItems.CheckedItems.Count == 0)
                {
                    args.AllowProceed = false;
                    MessageBox.Show(StringResources.select_driver, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    if (((BaseHostViewDlg) ParentForm).NextClickExecuted != null)
                    {
                        NextClickExecutedDelegate nextDelegate = buttonNextClickExecuted;
                        this.BeginInvoke(nextDelegate, new object[] {this, args});
                    }
                    return;
                }
                // One host without RPC support stops the step: an error is shown, the refusal is
                // reported, and the whole wizard is closed.
                for (int i = 0; i < parameters.hostproperty.Count; i++)
                {
                    if (!pic.IsRPCsupported(parameters.hostproperty[i].HostName))
                    {
                        lbMsg.Visible = false;
                        ShowErrorMessage();
                        args.AllowProceed = false;
                        var wizard = (BaseHostViewDlg) ParentForm;
                        if (((BaseHostViewDlg) ParentForm).NextClickExecuted != null)
                        {
                            NextClickExecutedDelegate nextDelegate = buttonNextClickExecuted;
                            this.BeginInvoke(nextDelegate, new object[] {this, args});
                        }
                        wizard.Close();
                        return;
                    }
                }
                // A live view of the list's checked items. It is used twice below, once to prune
                // old entries and once to add or refresh entries.
                ListView.CheckedListViewItemCollection modelsCheckedNow = displayCheckedItems.CheckedItems;
                int alldrivers = parameters.Temp_Alldrivers.Items.Count;
                parameters.Temp_Alldrivers = displayCheckedItems;
                // Removes each printer entry whose driver name is no longer ticked. After a
                // removal, i is stepped back so the next entry is not skipped: with entries [A, B,
                // C] and A and C ticked, B is removed at i = 1 and C is then checked at i = 1.
                for (int i = 0; i < parameters.printerPropertyNames.Count && parameters.printerPropertyNames.Count > 0; i++)
                {
                    Boolean found = false;
                    foreach (ListViewItem item in modelsCheckedNow)
                    {
                        // Items rebuilt by addItems carry no Tag, so one is derived from the text.
                        // If the text contains either bit marker, its last six characters are
                        // dropped; otherwise the whole text is used.
                        if (item.Tag == null)
                        {
                            if (item.Text.Contains(StringResources.x_sixtyfour_bit) || item.Text.Contains(StringResources.x_thirtytwo_bit))
                            {
                                item.Tag = item.Text.Substring(0, item.Text.Length - 6);
                            }
                            else
                                item.Tag = item.Text;
                        }
                        String driverNameToCheck = item.Tag.ToString();

                        // An entry matches only when both of its driver names equal the tag.
                        // Entries created below always set both names to the same value.
                        if (driverNameToCheck == parameters.printerPropertyNames[i].DriverName_32Bit && driverNameToCheck == parameters.printerPropertyNames[i].DriverName_64Bit)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        parameters.printerPropertyNames.Remove(parameters.printerPropertyNames[i]);
                        i--;
                    }
                }
                foreach (ListViewItem item in modelsCheckedNow)
                {
                    if (item.Tag == null)
                    {
                        if (item.Text.Contains(StringResources.x_sixtyfour_bit) || item.Text.Contains(StringResources.x_thirtytwo_bit))
                        {
                            item.Tag = item.Text.Substring(0, item.Text.Length - 6);
                        }
                        else
                            item.Tag = item.Text;
                    }
                    String driverNameToCheck = item.Tag.ToString();

                    bool found = false;
                    for (int i = 0; i < parameters.printerPropertyNames.Count; i++)
                    {
                        if (driverNameToCheck == parameters.printerPropertyNames[i].DriverName_32Bit && driverNameToCheck == parameters.printerPropertyNames[i].DriverName_64Bit)
                        {
                            found = true;
                            break;
                        }
                    }
                    // A ticked model with no entry gets a new PrinterParameters. A UPD driver uses
                    // its own name as the printer name; any other driver gets a name from
                    // GetModelFromDriver. The device address is the lpt1 resource string.
                    if (!found)
                    {
                        var printerProperty = new PrinterParameters();
                        if (HostController.HostController.Instance.IsUPD(driverNameToCheck))
                        {
                            printerProperty.PrinterName = driverNameToCheck;
                            printerProperty.DriverName_32Bit = driverNameToCheck;
                            printerProperty.DriverName_64Bit = driverNameToCheck;
                        }
                        else
                        {
                            printerProperty.PrinterName = pic.GetModelFromDriver(driverNameToCheck);
                            printerProperty.DriverName_32Bit = driverNameToCheck;
                            printerProperty.DriverName_64Bit = driverNameToCheck;
                        }
                        printerProperty.DeviceIp = StringResources.lpt1;
                        // inftype starts at the enum's zero value. The 32-bit branch sets it first
                        // and the 64-bit branch can overwrite it, and the FilePath assignments
                        // further down follow the value it ends with.
                        HostController.HostController.EEnvironment inftype = 0;
                        if (parameters.DriverPath_32.Count != 0 && item.Text.Contains(StringResources.x_thirtytwo_bit))
                        {
                            inftype = HostController.HostController.Instance.GetInfDriverType(parameters.DriverPath_32[driverNameToCheck].ToString());
                            String filepath = string.Empty;

                            if (parameters.DriverPath_32.Contains(printerProperty.DriverName_32Bit))
                            {
                                filepath = parameters.DriverPath_32[printerProperty.DriverName_32Bit].ToString();
                                printerProperty.DriverVer_32Bit = HostController.HostController.Instance.GetInfVersion(filepath);
                            }
                        }
                        if (parameters.DriverPath_64.Count != 0 && item.Text.Contains(StringResources.x_sixtyfour_bit))
                        {
                            inftype = HostController.HostController.Instance.GetInfDriverType(parameters.DriverPath_64[driverNameToCheck].ToString());
                            String filepath = string.Empty;
                            if (parameters.DriverPath_64.Contains(printerProperty.DriverName_64Bit))
                            {
                                filepath = parameters.DriverPath_64[printerProperty.DriverName_64Bit].ToString();
                                printerProperty.DriverVer_64Bit = HostController.HostController.Instance.GetInfVersion(filepath);
                            }
                        }
                        // For a model listed without a bit marker, the same MiniDriver INF path
                        // serves as both the 32-bit and the 64-bit file path, and its driver
                        // category comes from that file.
                        if (parameters.MiniDriver.Count != 0 && (!item.Text.Contains(StringResources.x_sixtyfour_bit) && !item.Text.Contains(StringResources.x_thirtytwo_bit)))
                        {
                            printerProperty.DriverCategory = HostController.HostController.Instance.GetInfDriverCategory(parameters.MiniDriver[driverNameToCheck].ToString());
                            printerProperty.FilePath_32Bit = parameters.MiniDriver[driverNameToCheck].ToString();
                            printerProperty.FilePath_64Bit = parameters.MiniDriver[driverNameToCheck].ToString();
                        }
                        // The driver category is overwritten in order (mini driver, then 32-bit,
                        // then 64-bit), so the last matching INF decides it.
                        if (inftype.ToString().Contains(StringResources.x_thirtytwo_bit))
                        {
                            printerProperty.FilePath_32Bit = parameters.DriverPath_32[driverNameToCheck].ToString();
                            printerProperty.DriverCategory = HostController.HostController.Instance.GetInfDriverCategory(parameters.DriverPath_32[driverNameToCheck].ToString());
                        }
                        if (inftype.ToString().Contains(StringResources.x_sixtyfour_bit))
                        {
                            printerProperty.FilePath_64Bit = parameters.DriverPath_64[driverNameToCheck].ToString();
                            printerProperty.DriverCategory = HostController.HostController.Instance.GetInfDriverCategory(parameters.DriverPath_64[driverNameToCheck].ToString());
                        }
                        parameters.printerPropertyNames.Add(printerProperty);
                    }

                    else
                    {
                        // An existing entry is refreshed instead of replaced. Its file paths are
                        // reassigned from the path tables where the item's marker and the INF type
                        // agree, and its versions are read again from the paths it now holds.
                        for (int i = 0; i < parameters.printerPropertyNames.Count; i++)
                        {
                            if (driverNameToCheck == parameters.printerPropertyNames[i].DriverName_32Bit && driverNameToCheck == parameters.printerPropertyNames[i].DriverName_64Bit)
                            {
                                HostController.HostController.EEnvironment inftype = 0;
                                if (parameters.DriverPath_32.Count != 0 && parameters.DriverPath_32.ContainsKey(driverNameToCheck))
                                {
                                    if (item.Text.Contains(StringResources.x_thirtytwo_bit))
                                    {
                                        inftype = HostController.HostController.Instance.GetInfDriverType(parameters.DriverPath_32[driverNameToCheck].ToString());
                                    }
                                    if (inftype.ToString().Contains(StringResources.x_thirtytwo_bit))
                                    {
                                        parameters.printerPropertyNames[i].FilePath_32Bit = parameters.DriverPath_32[driverNameToCheck].ToString();
                                    }
                                    // The version is read from FilePath_32Bit even when this pass
                                    // did not assign it, so an earlier path keeps supplying the
                                    // version.
                                    parameters.printerPropertyNames[i].DriverVer_32Bit = HostController.HostController.Instance.GetInfVersion(parameters.printerPropertyNames[i].FilePath_32Bit);
                                }
                                if (parameters.DriverPath_64.Count != 0 && parameters.DriverPath_64.ContainsKey(driverNameToCheck))
                                {
                                    if (item.Text.Contains(StringResources.x_sixtyfour_bit))
                                    {
                                        inftype = HostController.HostController.Instance.GetInfDriverType(parameters.DriverPath_64[driverNameToCheck].ToString());
                                    }
                                    if (inftype.ToString().Contains(StringResources.x_sixtyfour_bit))
                                    {
                                        parameters.printerPropertyNames[i].FilePath_64Bit = parameters.DriverPath_64[driverNameToCheck].ToString();
                                    }
                                    parameters.printerPropertyNames[i].DriverVer_64Bit = HostController.HostController.Instance.GetInfVersion(parameters.printerPropertyNames[i].FilePath_64Bit);
                                }
                                if (parameters.MiniDriver.Count != 0 && parameters.MiniDriver.ContainsKey(driverNameToCheck) && (!item.Text.Contains(StringResources.x_sixtyfour_bit) && !item.Text.Contains(StringResources.x_thirtytwo_bit)))
                                {

                                    parameters.printerPropertyNames[i].FilePath_32Bit = parameters.MiniDriver[driverNameToCheck].ToString();
                                    parameters.printerPropertyNames[i].FilePath_64Bit = parameters.MiniDriver[driverNameToCheck].ToString();
                                    parameters.printerPropertyNames[i].DriverVer_64Bit = HostController.HostController.Instance.GetInfVersion(parameters.printerPropertyNames[i].FilePath_64Bit);
                                    parameters.printerPropertyNames[i].DriverVer_32Bit = HostController.HostController.Instance.GetInfVersion(parameters.printerPropertyNames[i].FilePath_32Bit);
                                }
                            }
                        }
                    }
                }

                // Final validation of every entry. The host counters decide which paths are
                // required, then any path that is set must point to an existing file. The first
                // failure shows a message and returns, leaving later entries unchecked.
                for (int i = 0; i < parameters.printerPropertyNames.Count; i++)
                {
                    logger.Debug("Install without device" + parameters.printerPropertyNames[i].DriverCategory.ToString());
                    logger.Debug("Install without device" + parameters.printerPropertyNames[i].PrinterName);

                    if ((no_32bit > 0) && (no_64bit == 0))
                    {
                        if ((parameters.printerPropertyNames[i].FilePath_32Bit == null) || (parameters.printerPropertyNames[i].FilePath_32Bit.Length < 0))
                        {
                            args.AllowProceed = false;
                            MessageBox.Show(String.Format(StringResources.must_select_inffile, StringResources.thirtytwo_bit, parameters.printerPropertyNames[i].DriverName_64Bit), StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        logger.Debug("Install without device" + parameters.printerPropertyNames[i].DriverName_32Bit + " " + parameters.printerPropertyNames[i].FilePath_32Bit);
                    }
                    else if ((no_64bit > 0) && (no_32bit == 0))
                    {
                        if ((parameters.printerPropertyNames[i].FilePath_64Bit == null) || (parameters.printerPropertyNames[i].FilePath_64Bit.Length < 0))
                        {
                            args.AllowProceed = false;
                            MessageBox.Show(String.Format(StringResources.must_select_inffile, StringResources.sixtyfour_bit, parameters.printerPropertyNames[i].DriverName_64Bit), StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        logger.Debug("Install without device" + parameters.printerPropertyNames[i].DriverName_64Bit + " " + parameters.printerPropertyNames[i].FilePath_64Bit);
                    }
                    else if ((no_64bit > 0) && (no_32bit > 0))
                    {
                        // With mixed hosts both paths are required. When one is missing,
                        // SelectCorrespondingbitModel ticks the list items whose Tag equals the
                        // missing driver name, and the refusal is reported to the wizard.
                        if ((parameters.printerPropertyNames[i].FilePath_32Bit == null) || (parameters.printerPropertyNames[i].FilePath_32Bit.Length < 0))
                        {
                            args.AllowProceed = false;
                            MessageBox.Show(String.Format(StringResources.must_select_inffile, StringResources.thirtytwo_bit, parameters.printerPropertyNames[i].DriverName_32Bit), StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            SelectCorrespondingbitModel(parameters.printerPropertyNames[i].DriverName_32Bit);
                            if (((BaseHostViewDlg) ParentForm).NextClickExecuted != null)
                            {
                                NextClickExecutedDelegate nextDelegate = buttonNextClickExecuted;
                                this.BeginInvoke(nextDelegate, new object[] {this, args});
                            }
                            return;
                        }
                        logger.Debug("Install without device" + parameters.printerPropertyNames[i].DriverName_32Bit + " " + parameters.printerPropertyNames[i].FilePath_32Bit);
                        if ((parameters.printerPropertyNames[i].FilePath_64Bit == null) || (parameters.printerPropertyNames[i].FilePath_64Bit.Length < 0))
                        {
                            args.AllowProceed = false;
                            MessageBox.Show(String.Format(StringResources.must_select_inffile, StringResources.sixtyfour_bit, parameters.printerPropertyNames[i].DriverName_64Bit), StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            SelectCorrespondingbitModel(parameters.printerPropertyNames[i].DriverName_64Bit);
                            if (((BaseHostViewDlg) ParentForm).NextClickExecuted != null)
                            {
                                NextClickExecutedDelegate nextDelegate = buttonNextClickExecuted;
                                this.BeginInvoke(nextDelegate, new object[] {this, args});
                            }
                            return;
                        }
                        logger.Debug("Install without device" + parameters.printerPropertyNames[i].DriverName_64Bit + " " + parameters.printerPropertyNames[i].FilePath_64Bit);
                    }

                    // Paths are checked as an else-if chain: if a set 32-bit path does not exist,
                    // the 64-bit path of that entry is not looked at.
                    if ((parameters.printerPropertyNames[i].FilePath_32Bit != null) && (parameters.printerPropertyNames[i].FilePath_32Bit != "") && !new FileInfo(parameters.printerPropertyNames[i].FilePath_32Bit).Exists)
                    {
                        args.AllowProceed = false;
                        MessageBox.Show(String.Format(StringResources.applysetting_addldriver_warmsg, StringResources.thirtytwo_bit, parameters.printerPropertyNames[i].DriverName_32Bit), StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        if (((BaseHostViewDlg) ParentForm).NextClickExecuted != null)
                        {
                            NextClickExecutedDelegate nextDelegate = buttonNextClickExecuted;
                            this.BeginInvoke(nextDelegate, new object[] {this, args});
                        }
                        return;
                    }

                    else if ((parameters.printerPropertyNames[i].FilePath_64Bit != null) && (parameters.printerPropertyNames[i].FilePath_64Bit != "") && !new FileInfo(parameters.printerPropertyNames[i].FilePath_64Bit).Exists)
                    {
                        args.AllowProceed = false;
                        MessageBox.Show(String.Format(StringResources.applysetting_addldriver_warmsg, StringResources.sixtyfour_bit, parameters.printerPropertyNames[i].DriverName_64Bit), StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        if (((BaseHostViewDlg) ParentForm).NextClickExecuted != null)
                        {
                            NextClickExecutedDelegate nextDelegate = buttonNextClickExecuted;
                            this.BeginInvoke(nextDelegate, new object[] {this, args});
                        }
                        return;
                    }
                }
                // Every check passed: the wait label is hidden, which enables Next through
                // lbMsg_VisibleChanged, and AllowProceed true is queued to the wizard.
                lbMsg.Visible = false;
                if (((BaseHostViewDlg) ParentForm).NextClickExecuted != null)
                {
                    args.AllowProceed = true;
                    NextClickExecutedDelegate nextDelegate = buttonNextClickExecuted;
                    this.BeginInvoke(nextDelegate, new object[] {this, args});
                }
            }
            catch (Exception)
            {
                // A failure keeps the step, reported as the failed checks above are.
                ShowErrorMessage();
                if (((BaseHostViewDlg) ParentForm).NextClickExecuted != null)
                {
                    NextClickExecutedDelegate nextDelegate = buttonNextClickExecuted;
                    this.BeginInvoke(nextDelegate, new object[] {this, new NextClickEventArgs {AllowProceed = false}});
                }
            }
        }

        private void DriverSelection_Load(object sender, EventArgs e)
        {
            // The label is shown while loading; lbMsg_VisibleChanged disables Next for as long as
            // it stays visible.
            lbMsg.Visible = true;
            List<Fenvevo.Host.Data.HostInfoData.HostValue> selectedhosts = HostInfoManager.Instance.GetSelectedHosts();
            parameters.ViewType = ViewType.HostView;
            toolStripButtonClearSearch.Enabled = false;
            // When the step is reopened and dt still has rows, the list is rebuilt from them with
            // their saved check marks.
            if (dt.Rows.Count > 0)
            {
                addItems();
            }
            // Host entries are built and authorized only while hostproperty is empty, so
            // revisiting the step skips authorization and goes straight to counting hosts.
            if (parameters.hostproperty.Count == 0)
            {
                if ((selectedhosts.Count != 0) || (selectedhosts != null))
                {
                    var hosts = new List<string>();
                    for (int i = 0; i < selectedhosts.Count; i++)
                    {
                        hosts.Add(selectedhosts[i].HostName);
                    }
                    for (int i = 0; i < hosts.Count; i++)
                    {
                        var hostparam = new HostParam();
                        hostparam.HostName = hosts[i];
                        // The bit type maps to "x86" or "x64" when the resource string contains
                        // the host's value. The 64-bit test runs after the 32-bit one, so a value
                        // matching both ends as x64. The second pair of tests repeats the first
                        // and gives the same result.
                        if (StringResources.thirtytwo_bit.Contains(selectedhosts[i].BitType))
                        {
                            hostparam.Bit_Type = DriverType.x86.ToString();
                        }
                        if (StringResources.sixtyfour_bit.Contains(selectedhosts[i].BitType))
                        {
                            hostparam.Bit_Type = DriverType.x64.ToString();
                        }
                        if (StringResources.thirtytwo_bit.Contains(selectedhosts[i].BitType))
                        {
                            hostparam.Bit_Type = DriverType.x86.ToString();
                        }
                        if (StringResources.sixtyfour_bit.Contains(selectedhosts[i].BitType))
                        {
                            hostparam.Bit_Type = DriverType.x64.ToString();
                        }
                        // The OS tests run in order and a later match overwrites an earlier one.
                        // Text containing both "XP" and "2003" ends as w2003, and text containing
                        // "2008" always ends as R2.
                        if (selectedhosts[i].OsInfo.Contains(OSType.Vista.ToString()))
                        {
                            hostparam.OS_Type = OSType.Vista.ToString();
                        }
                        if (selectedhosts[i].OsInfo.Contains("Windows 7"))
                        {
                            hostparam.OS_Type = OSType.Windows7.ToString();
                        }
                        if (selectedhosts[i].OsInfo.Contains(OSType.XP.ToString()))
                        {
                            hostparam.OS_Type = OSType.XP.ToString();
                        }
                        if (selectedhosts[i].OsInfo.Contains("2003"))
                        {
                            hostparam.OS_Type = OSType.w2003.ToString();
                        }
                        if (selectedhosts[i].OsInfo.Contains("2008"))
                        {
                            hostparam.OS_Type = OSType.R2.ToString();
                        }
                        parameters.hostproperty.Add(hostparam);
                    }
                }
                // A modal progress window runs HostAuthorizationProcess with a marquee bar and no
                // cancel button. The wizard is disabled while the window is open.
                var hostauth = new LoadingWindow();
                parameters.ViewType = ViewType.HostView;
                try
                {
                    hostauth.SetWindowCaption(StringResources.authorization);
                    hostauth.SetHeaderText(StringResources.wait_while_host_authorizing);
                    hostauth.ProcessDelegate = HostAuthorizationProcess;
                    hostauth.SetProgressType(ProgressBarStyle.Marquee);
                    string[] PRINT_PROGRESS_COLUMNS = "MsProgressColumns".Split(';');
                    hostauth.EnanleCancel = false;
                    hostauth.SetColumns(PRINT_PROGRESS_COLUMNS);
                    var wizard = (BaseHostViewDlg) ParentForm;
                    wizard.Enabled = false;
                    lbMsg.Visible = false;
                    hostauth.ShowDialog();
                    wizard.Enabled = true;
                    // A result that is still null, meaning no exit code was set, closes the wizard
                    // with no message.
                    if (hostauth.Result == null)
                    {
                        ((BaseHostViewDlg) ParentForm).Close();
                        return;
                    }
                    // Lack of remote configuration support and partial denial both show the
                    // localized login failure message and close the wizard; they differ only in
                    // the caption.
                    if ((hostauth.Result != null) && (((ExitCode) hostauth.Result) == ExitCode.HostNotSupportConfig))
                    {
                        wizard.Enabled = false;
                        MessageBox.Show(LocalizeManager.GetLocalized("login_fail"), LocalizeManager.GetLocalized("driver_installation_msg_title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ((BaseHostViewDlg) ParentForm).Close();
                        return;
                    }
                    if ((hostauth.Result != null) && (((ExitCode) hostauth.Result) == ExitCode.DontHaveAccessToSomePrinterNames))
                    {
                        wizard.Enabled = false;
                        MessageBox.Show(LocalizeManager.GetLocalized("login_fail"), WorkbenchForm.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ((BaseHostViewDlg) ParentForm).Close();
                        return;
                    }
                    // When every host refused, the wizard is closed first and the message is shown
                    // afterwards.
                    if ((hostauth.Result != null) && (((ExitCode) hostauth.Result) == ExitCode.HostNotAuthorizedToAll))
                    {
                        wizard.Enabled = false;
                        ((BaseHostViewDlg) ParentForm).Close();
                        MessageBox.Show(StringResources.access_denied_to_all, WorkbenchForm.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if ((hostauth.Result != null) && (((ExitCode) hostauth.Result) == ExitCode.AbortInstall))
                    {
                        ((BaseHostViewDlg) ParentForm).Close();
                        return;
                    }
                    // Only a passed authentication lets the load carry on to counting hosts.
                    if ((hostauth.Result != null) && (((ExitCode) hostauth.Result) == ExitCode.PassHostAuthentication))
                    {
                        hostauth.CloseProgress();
                    }
                }
                catch (NullReferenceException)
                {
                    // A NullReferenceException during the authorization sequence closes the
                    // progress window and then the wizard.
                    lbMsg.Visible = false;
                    hostauth.CloseProgress();
                    ((BaseHostViewDlg) ParentForm).Close();
                    return;
                }
            }
            // Every host whose Bit_Type is not exactly "x86" counts as 64-bit, including one whose
            // bit type matched neither test above. The static counters are added to on every load
            // until ClearHB resets them.
            for (int i = 0; i < parameters.hostproperty.Count; i++)
            {
                if (parameters.hostproperty[i].Bit_Type == DriverType.x86.ToString())
                {
                    no_32bit++;
                }
                else
                {
                    no_64bit++;
                }
            }
            lbMsg.Visible = false;
            selectAllBox.Visible = true;
            // Ticks select-all when every listed item is checked and the list is not empty.
            // skipChecks is false here, so the CheckedChanged event calls selectAll(true), which
            // ticks every item and runs addItems.
            if (displayCheckedItems.CheckedItems.Count == displayCheckedItems.Items.Count && displayCheckedItems.Items.Count != 0)
            {
                selectAllBox.Checked = true;
            }
            // With nothing ticked, Next is disabled and focus goes to Have Disk; otherwise focus
            // goes to Next.
            if (this.ParentForm != null)
            {
                ctrl = this.ParentForm.Controls;
                if (displayCheckedItems.CheckedItems.Count == 0)
                {
                    ctrl["buttonNext"].Enabled = false;
                    this.NextButtonEnable = false;
                    buttonHaveDisk.Select();
                    return;
                }
                ctrl["buttonNext"].Select();
            }
        }

        /// <summary>Resets the counters of 32-bit and 64-bit hosts</summary>
        public override void ClearHB()
        {
            // Sets both static host counters to zero so the next load counts the hosts from
            // scratch.
            if (no_32bit != 0)
            {
                no_32bit = 0;
            }
            if (no_64bit != 0)
            {
                no_64bit = 0;
            }
        }

        /// <summary>
        /// Moving the mouse over the step re-evaluates Next, so the button follows changes in
        /// checks, paths and files on disk.
        /// </summary>
        private void DriverSelection_MouseMove(object sender, MouseEventArgs e)
        {
            checkNextButton();
        }
        /// <summary>
        /// Disables Next first and enables it only at the end, after every check has passed. The
        /// checks mirror buttonNext_Click's validation without messages: a non-empty list, at least
        /// one tick, RPC support on every host, the paths each host mix requires, and existing
        /// files. IsRPCsupported is called for each host every time this runs.
        /// </summary>
        private void checkNextButton()
        {
            if (this.ParentForm != null)
            {
                ctrl = this.ParentForm.Controls;
                ctrl["buttonNext"].Enabled = false;
                if (displayCheckedItems.Items.Count == 0 || displayCheckedItems.Items == null)
                {
                    ctrl["buttonNext"].Enabled = false;
                    return;
                }
                else if (displayCheckedItems.CheckedItems.Count == 0)
                {
                    ctrl["buttonNext"].Enabled = false;
                    return;
                }
                for (int i = 0; i < parameters.hostproperty.Count; i++)
                {
                    if (!pic.IsRPCsupported(parameters.hostproperty[i].HostName))
                    {
                        ctrl["buttonNext"].Enabled = false;
                        return;
                    }
                }
                for (int i = 0; i < parameters.printerPropertyNames.Count; i++)
                {
                    if ((no_32bit > 0) && (no_64bit == 0))
                    {
                        if ((parameters.printerPropertyNames[i].FilePath_32Bit == null) || (parameters.printerPropertyNames[i].FilePath_32Bit.Length < 0))
                        {
                            ctrl["buttonNext"].Enabled = false;
                            return;
                        }
                    }
                    else if ((no_64bit > 0) && (no_32bit == 0))
                    {
                        if ((parameters.printerPropertyNames[i].FilePath_64Bit == null) || (parameters.printerPropertyNames[i].FilePath_64Bit.Length < 0))
                        {
                            ctrl["buttonNext"].Enabled = false;
                            return;
                        }
                    }
                    else if ((no_64bit > 0) && (no_32bit > 0))
                    {
                        if ((parameters.printerPropertyNames[i].FilePath_32Bit == null) || (parameters.printerPropertyNames[i].FilePath_32Bit.Length < 0))
                        {
                            ctrl["buttonNext"].Enabled = false;
                            return;
                        }
                        if ((parameters.printerPropertyNames[i].FilePath_64Bit == null) || (parameters.printerPropertyNames[i].FilePath_64Bit.Length < 0))
                        {
                            ctrl["buttonNext"].Enabled = false;
                            return;
                        }
                    }

                    if ((parameters.printerPropertyNames[i].FilePath_32Bit != null) && (parameters.printerPropertyNames[i].FilePath_32Bit != "") && !new FileInfo(parameters.printerPropertyNames[i].FilePath_32Bit).Exists)
                    {
                        ctrl["buttonNext"].Enabled = false;
                        return;
                    }
                    else if ((parameters.printerPropertyNames[i].FilePath_64Bit != null) && (parameters.printerPropertyNames[i].FilePath_64Bit != "") && !new FileInfo(parameters.printerPropertyNames[i].FilePath_64Bit).Exists)
                    {
                        ctrl["buttonNext"].Enabled = false;
                        return;
                    }
                }
                ctrl["buttonNext"].Enabled = true;
            }
        }
        private void SearchTextBox_TextChanged(object sender, EventArgs e)
        {
            searchstr = SearchTextBox.Text;
            // Unticks select-all under skipChecks, so selectAll does not run and clear every check
            // mark.
            skipChecks = true;
            selectAllBox.Checked = false;
            skipChecks = false;
            // The clear button is enabled only while there is search text, for example one
            // character or more.
            if (SearchTextBox.Text.Length > 0)
                toolStripButtonClearSearch.Enabled = true;
            else
                toolStripButtonClearSearch.Enabled = false;
            this.addItems();
        }

        /// <summary>
        /// Refills the list view with the models matching the search text and restores their checked state.
        /// </summary>
        /// <remarks></remarks>
        private void addItems()
        {
            // Stores the current ticks in dtchecked, then rebuilds the list from dt according to
            // the search text, then re-ticks from dtchecked. skipChecks stays true throughout so
            // the re-ticking does not fire the ItemChecked logic.
            skipChecks = true;
            foreach (ListViewItem i in displayCheckedItems.CheckedItems)
            {
                var rowData = new List<String>();
                rowData.Add(i.Text);
                // Despite its name, this flag is true while the text is not yet in dtchecked, and
                // only then is a row added.
                bool rowExists = true;
                int index = 0;
                foreach (ListViewItem.ListViewSubItem s in i.SubItems)
                {
                    rowData.Add(i.SubItems[index].Text);
                    index++;
                }

                foreach (DataRow dr in dtchecked.Rows)
                {
                    if (dr[0].ToString() == i.Text)
                    {
                        rowExists = false;
                    }
                }
                if (rowExists)
                {
                    int columnCountCurrent = dtchecked.Columns.Count;
                    // DataTable.Rows.Add throws when a row has more values than the table has
                    // columns, so missing columns are added first. For example, 2 columns and a
                    // 3-value row add 1 column.
                    if (columnCountCurrent < rowData.ToArray().Length)
                    {
                        int colDifference = rowData.Count - columnCountCurrent;
                        for (int z = 0; z < colDifference; z++)
                        {
                            dtchecked.Columns.Add();
                        }
                    }
                    dtchecked.Rows.Add(rowData.ToArray());
                }
            }
            /*code to remove extra items*/
            if (displayCheckedItems.Items.Count != dtchecked.Rows.Count && displayCheckedItems.Items.Count > dtchecked.Rows.Count && SearchTextBox.Text.Length > 0 && displayCheckedItems.Items.Count == dt.Rows.Count)
            {
                foreach (DataRow dr in dtchecked.Select())
                {
                    bool rowAvail = false;
                    foreach (ListViewItem i in displayCheckedItems.CheckedItems)
                    {
                        if (dr[0].ToString() == i.Text)
                        {
                            rowAvail = true;
                        }
                    }
                    if (!rowAvail)
                        dtchecked.Rows.Remove(dr);
                }
            }
            // The list is refilled from dt with a case-insensitive substring match on column 0;
            // empty search text lists every row. Rebuilt items carry only text and no Tag, which
            // is why buttonNext_Click derives a Tag from the text.
            displayCheckedItems.Items.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                if (dr[0].ToString().ToLower().Contains(SearchTextBox.Text.ToLower()))
                {
                    var lvItem = new ListViewItem(dr[0].ToString());
                    if (!displayCheckedItems.Items.Contains(lvItem))
                        displayCheckedItems.Items.Add(lvItem);
                }
            }
            // Check marks are restored by comparing texts with the rows of dtchecked.
            foreach (ListViewItem i in displayCheckedItems.Items)
            {
                foreach (DataRow dr in dtchecked.Rows)
                {
                    if (dr[0].ToString() == i.Text)
                    {
                        i.Checked = true;
                    }
                }
            }
            skipChecks = false;
        }

        /// <summary>This function clears the search text</summary>
        /// <remarks></remarks>
        private void toolStripButtonClearSearch_Click(object sender, EventArgs e)
        {
            // Clearing the text raises SearchTextBox_TextChanged, which lists every model again
            // before Next is re-evaluated.
            this.SearchTextBox.Text = string.Empty;
            toolStripButtonClearSearch.Enabled = false;
            this.checkNextButton();
        }

        /// <summary>
        /// Replaces both static tables so that the next use of the step starts with empty model
        /// lists. The host counters are reset separately by ClearHB.
        /// </summary>
        public void deallocModelLists()
        {
            dt = new DataTable();
            dtchecked = new DataTable();
            this.NextButtonEnable = true;
        }

        /// <summary>
        /// Adds to dtchecked every ticked item whose text is not stored yet. It neither removes
        /// unticked items nor adds columns, so each row has to fit the columns the table already
        /// has.
        /// </summary>
        private void updateCheckedList()
        {
            foreach (ListViewItem i in displayCheckedItems.CheckedItems)
            {
                Boolean found = false;
                foreach (DataRow dr in dtchecked.Rows)
                {
                    if (dr[0].ToString() == i.Text)
                    {
                        found = true;
                    }
                }
                if (!found)
                {
                    var rowData = new List<String>();
                    rowData.Add(i.Text);
                    int index = 0;
                    foreach (ListViewItem.ListViewSubItem s in i.SubItems)
                    {
                        rowData.Add(i.SubItems[index].Text);
                        index++;
                    }
                    dtchecked.Rows.Add(rowData.ToArray());
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Next follows the visibility of the wait label: disabled while the label shows and
        /// enabled as soon as it hides, with no other checks. ParentForm must be set when this
        /// fires.
        /// </summary>
        private void lbMsg_VisibleChanged(object sender, EventArgs e)
        {
            Control.ControlCollection control = this.ParentForm.Controls;
            if (lbMsg.Visible == true)
            {
                control["buttonNext"].Enabled = false;
            }
            else
            {
                control["buttonNext"].Enabled = true;
            }
        }

        public void CtrlAFunction()
        {
            // Toggling the box raises selectAllBox_CheckedChanged, which also calls selectAll with
            // the same value when skipChecks is false, before the explicit call here.
            selectAllBox.Checked = !selectAllBox.Checked;
            selectAll(selectAllBox.Checked);
        }

        public void CtrlFFunction()
        {
            // Selects the existing search text so typing replaces it.
            SearchTextBox.SelectAll();
            SearchTextBox.Focus();
        }

        /// <summary>
        /// Runs only for user changes, since code that changes checks sets skipChecks. It sets Next
        /// from whether anything is ticked, stores newly ticked items in dtchecked, and removes
        /// stored rows whose visible item is now unticked.
        /// </summary>
        private void displayCheckedItems_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!skipChecks)
            {
                if (this.ParentForm != null)
                {
                    Control.ControlCollection control = this.ParentForm.Controls;
                    if (displayCheckedItems.CheckedItems.Count == 0)
                    {
                        control["buttonNext"].Enabled = false;
                    }
                    else
                    {
                        control["buttonNext"].Enabled = true;
                    }
                }
                foreach (ListViewItem i in displayCheckedItems.CheckedItems)
                {
                    var rowData = new List<String>();
                    rowData.Add(i.Text);
                    bool rowExists = true;
                    int index = 0;
                    foreach (ListViewItem.ListViewSubItem s in i.SubItems)
                    {
                        rowData.Add(i.SubItems[index].Text);
                        index++;
                    }

                    foreach (DataRow dr in dtchecked.Rows)
                    {
                        if (dr[0].ToString() == i.Text)
                        {
                            rowExists = false;
                        }
                    }
                    if (rowExists)
                    {
                        int columnCountCurrent = dtchecked.Columns.Count;
                        if (columnCountCurrent < rowData.ToArray().Length)
                        {
                            int colDifference = rowData.Count - columnCountCurrent;
                            for (int z = 0; z < colDifference; z++)
                            {
                                dtchecked.Columns.Add();
                            }
                        }
                        dtchecked.Rows.Add(rowData.ToArray());

                    }
                }

                // Only rows matching a visible, unticked item are removed, so models hidden by the
                // current filter keep their stored tick. Stepping i back after a removal keeps the
                // next row from being skipped.
                for (int i = 0; i < dtchecked.Rows.Count; i++)
                {
                    bool found = true;
                    foreach (ListViewItem item in displayCheckedItems.Items)
                    {
                        if (dtchecked.Rows[i][0].ToString() == item.Text && item.Checked == false)
                            found = false;
                    }
                    if (!found)
                    {
                        dtchecked.Rows.Remove(dtchecked.Rows[i]);
                        i--;
                    }
                }
            }
        }

        private void selectAllBox_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the event when the box was changed by code under skipChecks, as
            // SearchTextBox_TextChanged does.
            if (!skipChecks)
                selectAll(selectAllBox.Checked);
        }

        /// <summary>
        /// Applies one check state to every visible item, with the item handler muted. Unticking
        /// removes the matching rows from dtchecked; ticking runs addItems, which stores the ticks
        /// and rebuilds the list for the current search. It ends by setting Next from the resulting
        /// ticks.
        /// </summary>
        private void selectAll(bool allSelected)
        {
            skipChecks = true;

            foreach (ListViewItem item in displayCheckedItems.Items)
            {
                item.Checked = allSelected;
            }
            // Rows for models hidden by the filter do not match any visible item and stay in
            // dtchecked.
            if (!allSelected)
            {
                for (int i = 0; i < dtchecked.Rows.Count; i++)
                {
                    bool found = true;
                    foreach (ListViewItem item in displayCheckedItems.Items)
                    {
                        if (dtchecked.Rows[i][0].ToString() == item.Text && item.Checked == false)
                            found = false;
                    }
                    if (!found)
                    {
                        dtchecked.Rows.Remove(dtchecked.Rows[i]);
                        i--;
                    }
                }
            }
            else
            {
                this.addItems();
            }
            skipChecks = false;
            if (this.ParentForm != null)
            {
                Control.ControlCollection control = this.ParentForm.Controls;
                if (displayCheckedItems.CheckedItems.Count == 0)
                {
                    control["buttonNext"].Enabled = false;
                }
                else
                {
                    control["buttonNext"].Enabled = true;
                }
            }
        }
        /// <summary>
        /// Ticks every listed item whose Tag equals the driver name, so buttonNext_Click can point
        /// the user to the model that still lacks an INF for one architecture.
        /// </summary>
        private void SelectCorrespondingbitModel(String drivername)
        {
            foreach (ListViewItem item in displayCheckedItems.Items)
            {
                if (item.Tag.ToString() == drivername)
                {
                    item.Checked = true;
                }
            }
        }
    }
}
