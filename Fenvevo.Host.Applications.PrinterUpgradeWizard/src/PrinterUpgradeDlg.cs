/*
 * Lists the host drivers that a command will upgrade, lets the user pick the new INF files, and
 * passes the rows that pass the checks to a process form. Subclasses fill rows in AddRows, which
 * runs on Load, often through QueuesOf or AddQueueRow. Load then copies rows into the list view in
 * the same order. Upgrade runs Check on every row: it asks each host once, picks the INF through
 * InfFor and compares versions through IsNewer. It writes each status into the list and builds a
 * PrinterUpgradeParam from the rows that passed, for the form that CreateProcessForm returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterInstallationWizard;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource;
using Fenvevo.Host.Data.HostInfoData;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    /// <summary>
    /// The one page of the upgrade dialogs: it lists what the command works on (a row per host and
    /// driver, with the queues that use the driver), takes the new driver's INF files from Have Disk,
    /// and on Upgrade checks each row (the host answers and its account administers it, the INF of
    /// the row's Windows version has the driver and is newer than the installed one), shows the
    /// result in the row's status and runs the process form with the rows that passed. The rows that
    /// did not pass change nothing.
    /// </summary>
    public abstract class PrinterUpgradeDlg : Form
    {
        /// <summary>
        /// A driver of a host to upgrade; Additional: the driver of the host's other environment.
        /// </summary>
        protected class UpgradeRow
        {
            public string HostName = "";
            /// <summary>
            /// Set from Is64Bit, so a host missing from the host data counts as 32-bit.
            /// </summary>
            public bool Is64Bit;
            public string DriverName = "";
            public string Version = "";
            public List<string> Queues = new List<string>();
            public bool Additional;
            /// <summary>
            /// Empty until Check runs on an Upgrade click, and set again on every click.
            /// </summary>
            public string InfPath = "";
            /// <summary>
            /// Shown in the fifth list column and rewritten on each Upgrade click.
            /// </summary>
            public string Status = "";

            /// <summary>
            /// The driver to install is a 64-bit one.
            /// </summary>
            public bool IsX64Driver
            {
                // Example: a 64-bit host with Additional set gives true != true, which is false,
                // so it installs the x86 driver; a 32-bit host with Additional set gives true.
                get { return Is64Bit != Additional; }
            }
        }

        /// <summary>
        /// Filled by AddRows during Load. Its order matches the list view items, and
        /// buttonUpgrade_Click relies on that to update item i for row i.
        /// </summary>
        protected readonly List<UpgradeRow> rows = new List<UpgradeRow>();
        protected readonly PrinterInstallationController pic = new PrinterInstallationController();
        private ILog logger = LogManager.GetLogger("fenvevo.log");

        private ListView listSelection;
        private TextBox textInf32;
        private TextBox textInf64;
        private Button buttonHaveDisk32;
        private Button buttonHaveDisk64;
        private Button buttonUpgrade;
        private Button buttonCancel;
        private Label labelMessage;

        protected PrinterUpgradeDlg(string title)
        {
            InitializeComponent();
            Text = title;
            WindowManager.SetFormIcon(this);
            // AddRows runs on Load, after construction has finished, not from this constructor.
            Load += new EventHandler(PrinterUpgradeDlg_Load);
        }

        /// <summary>
        /// Adds the rows of what the command works on.
        /// </summary>
        protected abstract void AddRows();

        /// <summary>
        /// The process form that runs the upgrade of the parameters.
        /// </summary>
        protected abstract Form CreateProcessForm(PrinterUpgradeParam param);

        /// <summary>
        /// The text shown when there is no row.
        /// </summary>
        protected virtual string NothingSelectedText
        {
            get { return StringResources.nothing_selected; }
        }

        protected static bool Is64Bit(string hostName)
        {
            HostValue host = HostDataManager.Instance.GetHostById(hostName);
            // Only the exact string "64" counts as 64-bit, and an unknown host counts as 32-bit.
            return host != null && host.BitType == "64";
        }

        /// <summary>
        /// The host's queues of the inventory that use the driver.
        /// </summary>
        protected static List<string> QueuesOf(string hostName, string driverName)
        {
            List<string> queues = new List<string>();
            // Scans the whole queue inventory on every call, comparing host and driver names
            // exactly.
            foreach (QueueValue queue in HostInfoManager.Instance.GetAllQueues())
            {
                if (queue.HostName == hostName && queue.DriverName == driverName)
                {
                    queues.Add(queue.QueueName);
                }
            }
            return queues;
        }

        /// <summary>
        /// The row of the host's driver (added when there is none) with the queue in its queues.
        /// </summary>
        protected UpgradeRow AddQueueRow(QueueValue queue, bool additional)
        {
            // The match includes Additional, so a host's own driver and its other-environment
            // driver of the same name stay as separate rows.
            UpgradeRow row = rows.Find(delegate(UpgradeRow r) { return r.HostName == queue.HostName && r.DriverName == queue.DriverName && r.Additional == additional; });
            if (row == null)
            {
                row = new UpgradeRow();
                row.HostName = queue.HostName;
                row.Is64Bit = Is64Bit(queue.HostName);
                row.DriverName = queue.DriverName;
                row.Additional = additional;
                DriverValue driver = HostDataManager.Instance.GetDriverById(queue.DriverName, queue.HostName);
                if (additional)
                {
                    // the inventory holds the drivers of the host's own environment: the host is asked
                    // for the other one
                    var installed = pic.IsDriverInstalled(row.HostName, row.DriverName, "", !row.IsX64Driver);
                    if (installed != null)
                    {
                        row.Version = installed.DisplayVersion;
                    }
                }
                else if (driver != null)
                {
                    row.Version = driver.DriverVersion;
                }
                rows.Add(row);
            }
            // A queue reached twice is listed once.
            if (!row.Queues.Contains(queue.QueueName))
            {
                row.Queues.Add(queue.QueueName);
            }
            return row;
        }

        private void PrinterUpgradeDlg_Load(object sender, EventArgs e)
        {
            AddRows();
            foreach (UpgradeRow row in rows)
            {
                // Additional rows show the other environment after the name. For example, a 64-bit
                // host gives EnvironmentName(false), which is "x86".
                string driver = row.DriverName + (row.Additional ? " (" + EnvironmentName(!row.Is64Bit) + ")" : "");
                listSelection.Items.Add(new ListViewItem(new string[] { row.HostName, driver, row.Version, string.Join(", ", row.Queues.ToArray()), row.Status }));
            }
            // With no rows, both Have Disk buttons are disabled, so no INF can be picked and
            // Upgrade stays off.
            if (rows.Count == 0)
            {
                labelMessage.Text = NothingSelectedText;
                buttonHaveDisk32.Enabled = false;
                buttonHaveDisk64.Enabled = false;
            }
            // Upgrade stays disabled until an INF path appears and textInf_TextChanged turns it
            // on.
            buttonUpgrade.Enabled = false;
        }

        private static string EnvironmentName(bool x64)
        {
            return x64 ? DriverType.x64.ToString() : DriverType.x86.ToString();
        }

        /// <summary>
        /// Takes the INF file of the new driver for one Windows version from Have Disk (an INF for
        /// both versions is taken on the 32-bit side).
        /// </summary>
        private void buttonHaveDisk_Click(object sender, EventArgs e)
        {
            // One handler serves both buttons. The sender decides the side, and only that side's
            // browse button is enabled in Have Disk.
            bool x64 = sender == buttonHaveDisk64;
            using (HaveDiskDlg haveDisk = new HaveDiskDlg())
            {
                haveDisk.FileFilter = StringResources.inf_filter;
                haveDisk.Browse_32.Enabled = !x64;
                haveDisk.Browse_64.Enabled = x64;
                if (haveDisk.ShowDialog(this) == DialogResult.OK)
                {
                    if (x64)
                    {
                        textInf64.Text = haveDisk.Filepath_64bit;
                    }
                    else
                    {
                        textInf32.Text = haveDisk.Filepath_32bit;
                    }
                }
            }
        }

        private void textInf_TextChanged(object sender, EventArgs e)
        {
            // One INF path is enough to enable Upgrade, even when it only covers some rows. Check
            // then refuses the rows with no INF with status_no_inf.
            buttonUpgrade.Enabled = rows.Count > 0 && (textInf32.Text.Length > 0 || textInf64.Text.Length > 0);
        }

        /// <summary>
        /// The INF file of the row's Windows version; one for both versions can only be picked on
        /// the 32-bit side of Have Disk.
        /// </summary>
        private string InfFor(UpgradeRow row)
        {
            if (!row.IsX64Driver)
            {
                // Rows that install a 32-bit driver only ever use the 32-bit path, which may be
                // empty.
                return textInf32.Text;
            }
            // A 64-bit row falls back to the 32-bit INF only when no 64-bit path is set and
            // GetInfDriverType reports none for that file. Otherwise it gets the 64-bit text,
            // which may be empty.
            if (textInf64.Text.Length == 0 && textInf32.Text.Length > 0
                && HostController.HostController.Instance.GetInfDriverType(textInf32.Text) == HostController.HostController.EEnvironment.none)
            {
                return textInf32.Text;
            }
            return textInf64.Text;
        }

        /// <summary>
        /// Null when the row can be upgraded, else why not. The host is asked once.
        /// </summary>
        private string Check(UpgradeRow row, Dictionary<string, string> hostChecks)
        {
            string refused;
            // Host results are cached by host name in the caller's dictionary, which ignores case.
            // A stored null means the host passed, so the host is not asked again.
            if (!hostChecks.TryGetValue(row.HostName, out refused))
            {
                // Reachability is checked before rights, and a host that is not reachable is never
                // asked about rights.
                if (!pic.IsRPCsupported(row.HostName))
                {
                    refused = StringResources.status_no_access;
                }
                else if (!pic.IsHostAuthorized(row.HostName))
                {
                    refused = StringResources.status_not_admin;
                }
                hostChecks[row.HostName] = refused;
            }
            if (refused != null)
            {
                return refused;
            }
            // Stored on the row so that buttonUpgrade_Click passes this same file into the
            // parameters.
            row.InfPath = InfFor(row);
            if (row.InfPath.Length == 0)
            {
                return StringResources.status_no_inf;
            }
            // The row's driver must be among the model names that pic.getPrinterModels reads from
            // the INF.
            if (!pic.getPrinterModels(row.InfPath).Contains(row.DriverName))
            {
                return StringResources.status_not_in_inf;
            }
            string infVersion = pic.GetInfVersion(row.InfPath, row.HostName);
            var installed = pic.IsDriverInstalled(row.HostName, row.DriverName, row.InfPath, !row.IsX64Driver);
            // A driver the host does not report (installed is null) passes without a version
            // comparison. An installed one passes only when IsNewer says the INF version is above
            // it.
            if (installed != null && !IsNewer(infVersion, installed.Version))
            {
                return string.Format(StringResources.status_not_newer, infVersion, installed.Version);
            }
            return null;
        }

        /// <summary>
        /// True when the version is above the installed one; versions that cannot be compared are
        /// not newer.
        /// </summary>
        private bool IsNewer(string version, string installedVersion)
        {
            try
            {
                // Calls IsVersionUP with the installed version first and negates the result. A
                // comparison that throws is logged and counts as not newer, so that row is
                // refused.
                return !pic.IsVersionUP(installedVersion, version);
            }
            catch (Exception e)
            {
                logger.Debug("PrinterUpgradeDlg: cannot compare " + version + " with " + installedVersion, e);
                return false;
            }
        }

        private void buttonUpgrade_Click(object sender, EventArgs e)
        {
            PrinterUpgradeParam param = new PrinterUpgradeParam();
            // Made once per click, so hosts are asked again on every Upgrade but only once per
            // host within a click, with names that differ only in case sharing a result.
            Dictionary<string, string> hostChecks = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Cursor = Cursors.WaitCursor;
            // Every row is checked and given its status before anything runs. Refused rows stay
            // out of param.
            for (int i = 0; i < rows.Count; i++)
            {
                UpgradeRow row = rows[i];
                string refused = Check(row, hostChecks);
                row.Status = refused ?? StringResources.status_ready;
                // Index 4 is the status column. Items[i] is row i because Load filled both in the
                // same order.
                listSelection.Items[i].SubItems[4].Text = row.Status;
                if (refused != null)
                {
                    logger.Debug("PrinterUpgradeDlg: " + row.HostName + " " + row.DriverName + " not upgraded: " + refused);
                    continue;
                }
                // Additional rows go to AddlDriverParam with no version or queues. Main rows go to
                // Printer_DriverParam with their version, queues and INF.
                HostUpgradeProperty host = param.GetHost(row.HostName, row.Is64Bit);
                if (row.Additional)
                {
                    AddlDriverUpgradeParam driver = new AddlDriverUpgradeParam();
                    driver.AddlDriverName = row.DriverName;
                    driver.InfPath = row.InfPath;
                    host.AddlDriverParam.Add(driver);
                }
                else
                {
                    DriverUpgradeParam driver = new DriverUpgradeParam();
                    driver.DriverName = row.DriverName;
                    driver.Driver_Version = row.Version;
                    driver.QueueList.AddRange(row.Queues);
                    driver.InfPath = row.InfPath;
                    host.Printer_DriverParam.Add(driver);
                }
            }
            Cursor = Cursors.Default;
            // When every row is refused, the dialog stays open with the reasons shown, so the user
            // can pick other INF files and try again.
            if (param.HostPropertyList.Count == 0)
            {
                labelMessage.Text = StringResources.nothing_to_upgrade;
                return;
            }
            // The process form is modal and is disposed when it returns. The dialog then closes
            // with OK whatever the process did.
            using (Form process = CreateProcessForm(param))
            {
                process.ShowDialog(this);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Designer
        /// <summary>
        /// Builds the controls in code, at fixed positions in a fixed-size dialog. Both INF boxes
        /// are read-only, so only Have Disk fills them, and their TextChanged events keep Upgrade
        /// enabled or disabled. Cancel closes the dialog through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            Label labelSelection = new Label();
            Label labelInf32 = new Label();
            Label labelInf64 = new Label();
            listSelection = new ListView();
            textInf32 = new TextBox();
            textInf64 = new TextBox();
            buttonHaveDisk32 = new Button();
            buttonHaveDisk64 = new Button();
            buttonUpgrade = new Button();
            buttonCancel = new Button();
            labelMessage = new Label();
            SuspendLayout();

            labelSelection.Text = StringResources.selected_items;
            labelSelection.Location = new Point(12, 12);
            labelSelection.Size = new Size(600, 18);

            listSelection.Name = "listSelection";
            listSelection.Location = new Point(12, 32);
            listSelection.Size = new Size(680, 200);
            listSelection.View = View.Details;
            listSelection.FullRowSelect = true;
            listSelection.Columns.Add(StringResources.col_host, 110);
            listSelection.Columns.Add(StringResources.col_driver, 160);
            listSelection.Columns.Add(StringResources.col_version, 90);
            listSelection.Columns.Add(StringResources.col_queues, 120);
            listSelection.Columns.Add(StringResources.col_status, 196);

            labelInf32.Text = StringResources.inf_32;
            labelInf32.Location = new Point(12, 247);
            labelInf32.Size = new Size(110, 18);
            textInf32.Name = "textInf32";
            textInf32.ReadOnly = true;
            textInf32.Location = new Point(124, 244);
            textInf32.Size = new Size(468, 20);
            textInf32.TextChanged += new EventHandler(textInf_TextChanged);

            labelInf64.Text = StringResources.inf_64;
            labelInf64.Location = new Point(12, 275);
            labelInf64.Size = new Size(110, 18);
            textInf64.Name = "textInf64";
            textInf64.ReadOnly = true;
            textInf64.Location = new Point(124, 272);
            textInf64.Size = new Size(468, 20);
            textInf64.TextChanged += new EventHandler(textInf_TextChanged);

            buttonHaveDisk32.Name = "buttonHaveDisk32";
            buttonHaveDisk32.Text = StringResources.have_disk;
            buttonHaveDisk32.Location = new Point(602, 243);
            buttonHaveDisk32.Size = new Size(90, 23);
            buttonHaveDisk32.Click += new EventHandler(buttonHaveDisk_Click);

            buttonHaveDisk64.Name = "buttonHaveDisk64";
            buttonHaveDisk64.Text = StringResources.have_disk;
            buttonHaveDisk64.Location = new Point(602, 271);
            buttonHaveDisk64.Size = new Size(90, 23);
            buttonHaveDisk64.Click += new EventHandler(buttonHaveDisk_Click);

            labelMessage.Name = "labelMessage";
            labelMessage.Text = StringResources.select_inf_msg;
            labelMessage.Location = new Point(12, 304);
            labelMessage.Size = new Size(680, 32);

            buttonUpgrade.Name = "buttonUpgrade";
            buttonUpgrade.Text = StringResources.upgrade;
            buttonUpgrade.Location = new Point(526, 344);
            buttonUpgrade.Size = new Size(80, 23);
            buttonUpgrade.Click += new EventHandler(buttonUpgrade_Click);

            buttonCancel.Name = "buttonCancel";
            buttonCancel.Text = StringResources.cancel;
            buttonCancel.Location = new Point(612, 344);
            buttonCancel.Size = new Size(80, 23);
            buttonCancel.DialogResult = DialogResult.Cancel;

            ClientSize = new Size(704, 379);
            Controls.AddRange(new Control[] { labelSelection, listSelection, labelInf32, textInf32, labelInf64, textInf64, buttonHaveDisk32, buttonHaveDisk64, labelMessage, buttonUpgrade, buttonCancel });
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
        #endregion
    }
}
