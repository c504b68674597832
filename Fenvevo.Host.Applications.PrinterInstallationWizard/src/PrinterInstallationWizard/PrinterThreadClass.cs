/*
 * Installs and configures the printers of one host on a worker thread, then reports each outcome
 * to a shared tree view, progress bar and report stream. The constructor binds an instance to one
 * entry of parameters.hostproperty and builds a PrinterInstallationController for that host.
 * PrinterInstall matches each printer of the host to a root tree node by text and tag. For each
 * match it creates the port, checks or upgrades the driver and installs the printer, then applies
 * the share name, default printer, additional drivers, comment, profile, administration, plugin
 * and device settings in that order. Tree and progress updates are posted with BeginInvoke, and
 * the gathered report text is written under a lock before CheckThread is raised.
 */
using log4net;
using Fenvevo.Core.Common.ErrorHandle;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;
using System;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// One instance serves a single host index. All of its state is set in the constructor and then
    /// read by PrinterInstall. The printer steps change PortName on entries of the parameters they
    /// were given, so later readers of those entries see the changed port.
    /// </summary>
    class PrinterThreadClass
    {
        /// <summary>
        /// Index into parameters.hostproperty. Every host name, Bit_Type, OS_Type and printer list
        /// lookup in PrinterInstall goes through it, and the constructor already needs it to be
        /// valid.
        /// </summary>
        private int hostpropertyindex;
        /// <summary>
        /// Wizard input. Host_PrinterProperty and printerPropertyNames are both read with the same
        /// index i, so the two lists must line up entry by entry for the driver names and file
        /// paths to belong to the right printer.
        /// </summary>
        private PrinterInstallParameter parameters;
        /// <summary>
        /// Advanced only through SetProgressBarValue on the bar's own thread. The bar's Maximum
        /// must cover every step of every printer, because ProgressBar.Value rejects values above
        /// Maximum with an ArgumentOutOfRangeException.
        /// </summary>
        private ProgressBar printerprogressbar;
        string file = "";
        private ILog logger = LogManager.GetLogger("fenvevo.log");
        /// <summary>
        /// Controller created once per instance for this host's name. Every port, driver, printer
        /// and setting call below goes through it.
        /// </summary>
        private PrinterInstallationController pic;
        /// <summary>
        /// Report stream that other callers may share. PrinterInstall locks on this writer object
        /// for its single write, so any other code writing to it must lock on the same instance to
        /// keep lines from interleaving.
        /// </summary>
        private System.IO.StreamWriter fileWriter;
        /// <summary>
        /// Root nodes of the result tree. A printer is matched to a node by the node's Text and
        /// Tag, and its result nodes are added under that node. Each node's TreeView is read
        /// directly, so every node must already belong to a tree.
        /// </summary>
        TreeNodeCollection rootnode;
        /// <summary>
        /// One delegate to achieve the progress bar suining the thread
        /// </summary>
        /// <param name="Value"></param>
        public delegate void InvokeProgressDelegate(int Value);

        /// <summary>
        /// Stores the arguments and creates the controller from the host name at
        /// host_propertyindex. An index out of range fails here, when the object is built, rather
        /// than later in PrinterInstall.
        /// </summary>
        public PrinterThreadClass(int host_propertyindex, PrinterInstallParameter param, ProgressBar printer_progressbar, TreeNodeCollection _rootnode, System.IO.StreamWriter _file)
        {
            parameters = param;
            hostpropertyindex = host_propertyindex;
            printerprogressbar = printer_progressbar;
            rootnode = _rootnode;
            fileWriter = _file;
            pic = new PrinterInstallationController(parameters.hostproperty[hostpropertyindex].HostName);

        }

        public delegate void SetProgressBarControl(int Value);

        /// <summary>
        /// Splits a dotted version into integers for CheckVersion.
        /// </summary>
        public int[] parseAndconvert(string version)
        {
            char[] delimiter = new char[]
                    {
                            '.'
                    };

            string[] subVersionNumbers = version.Split(delimiter);
            // Holds one slot more than the number of parts, and that last slot stays 0.
            // "6.1.7600.16385" gives {6, 1, 7600, 16385, 0}, and "5.2.1" gives {5, 2, 1, 0}, which
            // lets CheckVersion read index 3 for a three-part version.
            int[] parsedParams = new int[subVersionNumbers.Length + 1];
            for (int y = 0; y < subVersionNumbers.Length; y++)
            {
                // Convert.ToInt32 throws FormatException for a part that is not a number,
                // including the empty part that "" or "1..2" produce. It throws OverflowException
                // for a part above Int32.MaxValue.
                parsedParams[y] = Convert.ToInt32(subVersionNumbers[y]);
            }
            return parsedParams;
        }
        /// <summary>
        /// Signature used to post AddChildNode to the tree's thread with the node to add and the
        /// index of its root node.
        /// </summary>
        public delegate void AddToTreeNode(TreeNode tnode, int pc);
        /// <summary>
        /// Reads the version of the driver file at path on the host and compares it with version,
        /// the installed one, returning true when the file's version is equal or higher. Both
        /// strings need at least three parts, because indexes 0 to 3 are read and parseAndconvert
        /// pads only one zero.
        /// </summary>
        public bool CheckVersion(string path, string version, string hostname, string drivername)
        {
            string infversion = pic.GetInfVersion(path, hostname);
            int[] infNumbers = parseAndconvert(infversion);
            bool isSameOrNewer = false;
            int[] installedNumbers = parseAndconvert(version);
            for (int i = 0; i <= 3; i++)
            {
                if (infNumbers[i] > installedNumbers[i])
                {
                    isSameOrNewer = true;
                    break;
                }
                if (infNumbers[i] == installedNumbers[i])
                {
                    isSameOrNewer = true;
                }
                if (infNumbers[i] < installedNumbers[i])
                {
                    isSameOrNewer = false;
                    break;
                }
            }
            return isSameOrNewer;
        }
        /// <summary>
        /// Raised once at the end of PrinterInstall, after a normal run and after a caught
        /// exception alike. It fires on the worker thread that ran PrinterInstall, so a handler
        /// that touches controls has to marshal the call itself.
        /// </summary>
        public event EventHandler CheckThread;
        /// <summary>
        /// Signature that TreeViewExpandAll uses to repost itself onto the tree's thread.
        /// </summary>
        private delegate void TreeViewExpandAllDelegate(int pc);
        /// <summary>
        /// Expands the whole tree that root node pc belongs to. Off the UI thread it reposts itself
        /// with BeginInvoke and returns at once, so the expansion happens later on the control's
        /// thread. On that thread it expands directly.
        /// </summary>
        void TreeViewExpandAll(int pc)
        {
            if (rootnode[pc].TreeView.InvokeRequired)
            {
                rootnode[pc].TreeView.BeginInvoke(new TreeViewExpandAllDelegate(TreeViewExpandAll), pc);
            }
            else
            {
                rootnode[pc].TreeView.ExpandAll();
            }
        }
        /// <summary>
        /// Worker entry point for this host. The state argument is not read, and the result is
        /// always null. It posts results to the tree and progress bar as each step ends, then
        /// writes the report and raises CheckThread. An exception stops all remaining printers of
        /// this host and skips the report write, but CheckThread is still raised.
        /// </summary>
        public object PrinterInstall(object state)
        {
            // StringResources texts are resolved through the thread's CurrentUICulture, so this
            // worker's UI culture is set to its formatting culture before any message text is
            // read.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // Report text for the whole host, written in one piece at the end. Each matched
                // printer starts a segment with "\n\t" followed by host\Bit_Type\device IP\printer
                // name. Later steps add "\" and a message, and the final status ends the segment
                // with "\r".
                string line = "";
                // Every root node is tested for every printer of the host. A printer that matches
                // several nodes with the right tag is therefore processed once for each of those
                // nodes.
                for (int i = 0; i < parameters.hostproperty[hostpropertyindex].Host_PrinterProperty.Count; i++)
                {

                    for (int j = 0; j < rootnode.Count; j++)
                    {
                        // Runs for every pair of printer and node, not only for matches. Off the
                        // UI thread, each call queues one more ExpandAll on the tree.
                        TreeViewExpandAll(j);
                        string printerName = parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].Key_PrinterName;
                        string port = parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PrinterPort;
                        // A substring test: a node whose text holds the printer name inside a
                        // longer name also passes. The exact Tag comparison below is what ties the
                        // node to this printer.
                        if (rootnode[j].Text.Contains(printerName) && rootnode[j].Text.Contains(port))
                        {
                            // The expected tag always uses the 32-bit driver name plus the printer
                            // key, on 64-bit hosts as well, so the tree's nodes must have been
                            // tagged the same way.
                            string expectedTag = parameters.printerPropertyNames[i].DriverName_32Bit + parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].Key_PrinterName;
                            if (rootnode[j].Tag.ToString() == expectedTag)
                            {
                                line = line + "\n\t" + parameters.hostproperty[hostpropertyindex].HostName + "\\" + parameters.hostproperty[hostpropertyindex].Bit_Type + "\\" + parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].Key_DeviceIP + "\\" + parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].Key_PrinterName;
                                logger.Debug("FENVEVO ---- Create Port printer port : " +parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PrinterPort);
                                logger.Debug("thread class printernode" + rootnode[j].Text + "----------" + parameters.hostproperty[hostpropertyindex].HostName);
                                logger.Debug("FENVEVO ---- Create Port keydeviceip: " + parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].Key_DeviceIP);
                                logger.Debug("FENVEVO ---- Create Port name : " + pic.CreatePortName(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PrinterPort));
                                // Port_Type is compared with the enum member's name as text. A
                                // local port is created from PortName alone. Any other type
                                // creates a port from PortName and the PrinterPort value.
                                if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].Port_Type == PortType.Localport.ToString())
                                { 
                                    pic.CreateLocalPort(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName);
                                }
                                else
                                {
                                    pic.CreatePort(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PrinterPort);
                                }
                                // perrorcode takes the install result and can be changed later by
                                // the port retry, the rename and the share steps. Its final value
                                // alone picks the status node at the end. drivererrorcode is set
                                // only in the upgrade branch.
                                int perrorcode = 0;
                                int drivererrorcode = 0;
                                DriverObject driver = new DriverObject();
                                string driverVersion = "";
                                // Bit_Type is compared with the name of DriverType.x86. Any other
                                // text, not only "x64", takes the 64-bit names, paths and false
                                // flag in the else branch.
                                if (parameters.hostproperty[hostpropertyindex].Bit_Type == DriverType.x86.ToString())
                                {
                                    // Looks the driver up by name together with its file path. The
                                    // last argument is true here and false in the matching 64-bit
                                    // call below. A null result means the driver was not found.
                                    driver = pic.IsDriverInstalled(parameters.hostproperty[hostpropertyindex].HostName, parameters.printerPropertyNames[i].DriverName_32Bit, parameters.printerPropertyNames[i].FilePath_32Bit, true);
                                    // When the driver is already installed, its reported version
                                    // is kept. Otherwise the version of the driver file is used,
                                    // so driverVersion always holds some version for the QuickTab
                                    // check near the end.
                                    if (driver != null)
                                    {
                                        logger.Debug("FENVEVO installation process---- saved the existing driverversion 32 : " + driver.Version.ToString());
                                        driverVersion = driver.Version;
                                    }
                                    else
                                    {
                                        driverVersion = pic.GetInfVersion(parameters.printerPropertyNames[i].FilePath_32Bit, parameters.hostproperty[hostpropertyindex].HostName);
                                        logger.Debug("FENVEVO installation process 32 ---- if the driver is not there always take up the inf file version : " + driverVersion.ToString());
                                    }
                                }
                                else
                                {
                                    driver = pic.IsDriverInstalled(parameters.hostproperty[hostpropertyindex].HostName, parameters.printerPropertyNames[i].DriverName_64Bit, parameters.printerPropertyNames[i].FilePath_64Bit, false);
                                    if (driver != null)
                                    {
                                        logger.Debug("FENVEVO installation process---- saved the existing driverversion 64 : " + driver.Version.ToString());
                                        driverVersion = driver.Version;
                                    }
                                    else
                                    {
                                        driverVersion = pic.GetInfVersion(parameters.printerPropertyNames[i].FilePath_64Bit, parameters.hostproperty[hostpropertyindex].HostName);
                                        logger.Debug("FENVEVO installation process 64 ---- if the driver is not there always take up the inf file version : " + driverVersion.ToString());
                                    }
                                }
                                // With the upgrade option, an installed driver is replaced only
                                // when its file's version is equal or higher than the installed
                                // version. If no driver is installed this block does nothing, and
                                // the printer install below runs with the same driver name and
                                // file path.
                                if (parameters.DriverExistsOption == StringResources.rio_dexists_up)
                                {
                                    if (parameters.hostproperty[hostpropertyindex].Bit_Type == DriverType.x86.ToString())
                                    {
                                        if (driver != null)
                                        {
                                            // CheckVersion reads the file version again on the
                                            // host. Equal versions count as an upgrade, so a
                                            // driver with an identical version is installed again.
                                            bool upgrade = CheckVersion(parameters.printerPropertyNames[i].FilePath_32Bit, driver.Version, parameters.hostproperty[hostpropertyindex].HostName, parameters.printerPropertyNames[i].DriverName_32Bit);
                                            logger.Debug("Host Printer InstallationPrinter thread class" + upgrade.ToString() + "----" + parameters.printerPropertyNames[i].DriverName_32Bit + "----" + parameters.printerPropertyNames[i].FilePath_32Bit);
                                            if (upgrade)
                                            {
                                                // The first argument is false in this 32-bit branch
                                                // and true in the 64-bit one. The last argument is
                                                // true for upgrades and false for the
                                                // additional-driver installs further down.
                                                drivererrorcode = pic.driverInstallation(false, parameters.printerPropertyNames[i].DriverName_32Bit, parameters.hostproperty[hostpropertyindex].HostName, parameters.printerPropertyNames[i].FilePath_32Bit,true);
                                                // 0x12, 0x242 and 0x247 are 18, 578 and 583, the
                                                // same three codes that the final status maps to the
                                                // unsigned-driver message. The upgrade and install
                                                // steps therefore report these codes alike.
                                                if (drivererrorcode == 0x00000012 || drivererrorcode == 0x00000242 || drivererrorcode == 0x00000247)
                                                {
                                                    TreeNode temp = new TreeNode(StringResources.driverup_fail_unsigned, 1, 1);
                                                    line = line + "\\" + temp.Text;
                                                    // Nodes reach the tree only through BeginInvoke when
                                                    // InvokeRequired is true, which holds on this worker
                                                    // thread. AddChildNode then runs on the control's
                                                    // thread and appends the node under root node j.
                                                    // Called on the UI thread itself, this pattern would
                                                    // add no node.
                                                    if (rootnode[j].TreeView.InvokeRequired)
                                                    {
                                                        rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                                    }

                                                }
                                                else if (drivererrorcode == 2)
                                                {
                                                    // Code 2 gets its own message. Any other non-zero
                                                    // code falls through to the general
                                                    // driverupgrade_failed message below.
                                                    TreeNode temp = new TreeNode(StringResources.new_string_for_unsigned, 1, 1);
                                                    line = line + "\\" + temp.Text;
                                                    if (rootnode[j].TreeView.InvokeRequired)
                                                    {
                                                        rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                                    }

                                                }
                                                else if (drivererrorcode != 0) // driver Installation fails
                                                {
                                                    TreeNode temp = new TreeNode(StringResources.driverupgrade_failed, 1, 1);
                                                    line = line + "\\" + temp.Text;
                                                    if (rootnode[j].TreeView.InvokeRequired)
                                                    {
                                                        rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                                    }
                                                }
                                                else
                                                {
                                                    // After a successful upgrade, driverVersion is read
                                                    // again from the file. The QuickTab version test
                                                    // near the end then sees the new driver's version
                                                    // instead of the one it replaced.
                                                    driverVersion = pic.GetInfVersion(parameters.printerPropertyNames[i].FilePath_32Bit, parameters.hostproperty[hostpropertyindex].HostName);
                                                    TreeNode temp = new TreeNode(StringResources.driverupgrade_sucess, 0, 0);
                                                    line = line + "\\" + temp.Text;
                                                    if (rootnode[j].TreeView.InvokeRequired)
                                                    {
                                                        rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // When the file version is lower, the installed
                                                // driver is left alone and only
                                                // driver_upgrade_lowerfile is recorded. The printer
                                                // install still follows.
                                                TreeNode temp = new TreeNode(StringResources.driver_upgrade_lowerfile, 1, 1);
                                                line = line + "\\" + temp.Text;
                                                if (rootnode[j].TreeView.InvokeRequired)
                                                {
                                                    rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                                }
                                            }
                                        }

                                    }
                                    else
                                    {
                                        if (driver != null)
                                        {
                                            // Works like the 32-bit branch above, but with the
                                            // 64-bit driver name and file path. The install call
                                            // passes true as its first argument.
                                            bool upgrade = CheckVersion(parameters.printerPropertyNames[i].FilePath_64Bit, driver.Version, parameters.hostproperty[hostpropertyindex].HostName, parameters.printerPropertyNames[i].DriverName_64Bit);
                                            logger.Debug("Host Printer InstallationPrinter thread class" + upgrade.ToString() + "----" + parameters.printerPropertyNames[i].DriverName_32Bit + "----" + parameters.printerPropertyNames[i].FilePath_32Bit);
                                            if (upgrade)
                                            {
                                                drivererrorcode = pic.driverInstallation(true, parameters.printerPropertyNames[i].DriverName_64Bit, parameters.hostproperty[hostpropertyindex].HostName, parameters.printerPropertyNames[i].FilePath_64Bit,true);
                                                if (drivererrorcode == 0x00000012 || drivererrorcode == 0x00000242 || drivererrorcode == 0x00000247)
                                                {
                                                    TreeNode temp = new TreeNode(StringResources.driverup_fail_unsigned, 1, 1);
                                                    line = line + "\\" + temp.Text;
                                                    if (rootnode[j].TreeView.InvokeRequired)
                                                    {
                                                        rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                                    }

                                                }
                                                else if (drivererrorcode == 2)
                                                {
                                                    TreeNode temp = new TreeNode(StringResources.new_string_for_unsigned, 1, 1);
                                                    line = line + "\\" + temp.Text;
                                                    if (rootnode[j].TreeView.InvokeRequired)
                                                    {
                                                        rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                                    }

                                                }
                                                else if (drivererrorcode != 0)
                                                {
                                                    TreeNode temp = new TreeNode(StringResources.driverupgrade_failed, 1, 1);
                                                    line = line + "\\" + temp.Text;
                                                    if (rootnode[j].TreeView.InvokeRequired)
                                                    {
                                                        rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                                    }
                                                }
                                                else
                                                {
                                                    driverVersion = pic.GetInfVersion(parameters.printerPropertyNames[i].FilePath_64Bit, parameters.hostproperty[hostpropertyindex].HostName);
                                                    TreeNode temp = new TreeNode(StringResources.driverupgrade_sucess, 0, 0);
                                                    line = line + "\\" + temp.Text;
                                                    if (rootnode[j].TreeView.InvokeRequired)
                                                    {
                                                        rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                TreeNode temp = new TreeNode(StringResources.driver_upgrade_lowerfile, 1, 1);
                                                line = line + "\\" + temp.Text;
                                                if (rootnode[j].TreeView.InvokeRequired)
                                                {
                                                    rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                                }
                                            }
                                        }
                                    }

                                }
                                // First progress step of a matched printer. It is posted after the
                                // port and driver phase, whether or not an upgrade ran.
                                if (printerprogressbar.InvokeRequired)
                                {
                                    printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                }

                                if(parameters.hostproperty[hostpropertyindex].Bit_Type == DriverType.x86.ToString())
                                {
                                    // Installs the printer under User_PrinterName on PortName,
                                    // using the driver's file path and name. The trailing false,
                                    // "", false, "" arguments are the same in every install call
                                    // here. The driver name is added to the report before the
                                    // result is examined.
                                    perrorcode = pic.PrinterInstallation(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.printerPropertyNames[i].FilePath_32Bit, parameters.printerPropertyNames[i].DriverName_32Bit, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName, false, "", false, "");
                                    line = line + "\\" + parameters.printerPropertyNames[i].DriverName_32Bit;
                                    logger.Debug("FENVEVO installation process 32 ---thread class perrorcode for" + parameters.hostproperty[hostpropertyindex].HostName + perrorcode.ToString());
                                    logger.Debug("FENVEVO installation process 32 ---thread class perrorcode for" + parameters.printerPropertyNames[i].DriverName_32Bit);
                                    // For code 1796, PortNotAvailableOption decides the retry.
                                    // With the file or lpt1 option, PortName is replaced in the
                                    // parameters and the install is repeated. With any other
                                    // option, the install is repeated on the same port and a port
                                    // failure node is added.
                                    if (perrorcode == 1796)
                                    {
                                        if (parameters.PortNotAvailableOption == StringResources.file)
                                        {
                                            // The new PortName stays in the parameters object
                                            // after this run. The rename path below overwrites it
                                            // again if the printer then turns out to exist.
                                            parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName = "File:";
                                            perrorcode = pic.PrinterInstallation(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.printerPropertyNames[i].FilePath_32Bit, parameters.printerPropertyNames[i].DriverName_32Bit, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName, false, "", false, "");
                                        }
                                        else if (parameters.PortNotAvailableOption == StringResources.lpt1)
                                        {
                                            parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName = StringResources.lpt1;
                                            perrorcode = pic.PrinterInstallation(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.printerPropertyNames[i].FilePath_32Bit, parameters.printerPropertyNames[i].DriverName_32Bit, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName, false, "", false, "");
                                        }
                                        else
                                        {
                                            perrorcode = pic.PrinterInstallation(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.printerPropertyNames[i].FilePath_32Bit, parameters.printerPropertyNames[i].DriverName_32Bit, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName, false, "", false, "");
                                            TreeNode temp = new TreeNode(StringResources.printer_install_failed_due_to_port, 1, 1);
                                            line = line + "\\" + temp.Text;
                                            if (rootnode[j].TreeView.InvokeRequired)
                                            {
                                                rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp, j);
                                                   
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // In the 64-bit branch these log lines run before the install,
                                    // so the logged perrorcode is still 0. The driver name is
                                    // added to the report only after the install.
                                    logger.Debug("FENVEVO installation process 64 ---thread class perrorcode for" + parameters.hostproperty[hostpropertyindex].HostName + perrorcode.ToString());
                                    logger.Debug("FENVEVO installation process 64 ---thread class perrorcode for" + parameters.printerPropertyNames[i].DriverName_64Bit);
                                    perrorcode = pic.PrinterInstallation(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.printerPropertyNames[i].FilePath_64Bit, parameters.printerPropertyNames[i].DriverName_64Bit, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName, false, "", false, "");
                                    line = line + "\\" + parameters.printerPropertyNames[i].DriverName_64Bit;
                                    if (perrorcode == 1796)
                                    {
                                        if (parameters.PortNotAvailableOption == StringResources.file)
                                        {
                                            parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName = "File:";
                                            perrorcode = pic.PrinterInstallation(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.printerPropertyNames[i].FilePath_64Bit, parameters.printerPropertyNames[i].DriverName_64Bit, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName, false, "", false, "");
                                        }
                                        else if (parameters.PortNotAvailableOption == StringResources.lpt1)
                                        {
                                            parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName = StringResources.lpt1;
                                            perrorcode = pic.PrinterInstallation(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.printerPropertyNames[i].FilePath_64Bit, parameters.printerPropertyNames[i].DriverName_64Bit, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName, false, "", false, "");
                                        }
                                        else
                                        {
                                            // As in the 32-bit branch, the retry's result is kept.
                                            perrorcode = pic.PrinterInstallation(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.printerPropertyNames[i].FilePath_64Bit, parameters.printerPropertyNames[i].DriverName_64Bit, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName, false, "", false, "");
                                            TreeNode temp = new TreeNode(StringResources.printer_install_failed_due_to_port, 1, 1);
                                            line = line + "\\" + temp.Text;
                                            if (rootnode[j].TreeView.InvokeRequired)
                                            {
                                                rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp, j);
                                            }
                                        }
                                    }
                                }

                                // Access denied adds a node and report text but does not stop the
                                // printer. The following steps still run, and the final status
                                // step picks its message from the same perrorcode.
                                if (perrorcode == (int)ERROR_ERRORS.ERROR_ACCESS_DENIED)
                                {
                                    TreeNode temp = new TreeNode(StringResources.acess_denied, 1, 1);
                                    line = line + "\\" + StringResources.acess_denied;
                                    if (rootnode[j].TreeView.InvokeRequired)
                                    {
                                        rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                    }

                                }
                                // For code 1802, PrinterExistsOption decides. The keep option
                                // reports the existing printer, advances the bar and skips to the
                                // next root node, so none of the later steps run for this node.
                                // Any other option takes the rename path below.
                                if (perrorcode == 1802)
                                {
                                    if (parameters.PrinterExistsOption == StringResources.rio_pexists_ks)
                                    {
                                        TreeNode temp = new TreeNode(StringResources.installation_failed_as_printer_exists, 1, 1);
                                        line = line + "\\" + temp.Text;
                                        if (rootnode[j].TreeView.InvokeRequired)
                                        {
                                            rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                        }
                                        if (printerprogressbar.InvokeRequired)
                                        {
                                            // This 8, added to the 1 posted before the install,
                                            // makes 9 steps for a skipped printer.
                                            printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 8);
                                        }
                                        continue;
                                    }
                                    else
                                    {
                                        // Starts non-zero so that the loop body runs at least
                                        // once.
                                        int error = -1;
                                        // Renames the printer, then rebuilds PortName from
                                        // PrinterPort and tries to set it. A port failure only
                                        // adds a node. A failed rename ends the loop, as the same
                                        // call would fail again.
                                        while (error != 0)
                                        {
                                            string printername = parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName;
                                            error = pic.SetPrinterName(parameters.hostproperty[hostpropertyindex].HostName, printername, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName);
                                            if (error != 0)
                                            {
                                                break;
                                            }
                                            // The body runs at most once, because a zero rename
                                            // result ends the loop after this port step. PortName
                                            // is rebuilt from the host name and PrinterPort,
                                            // replacing any file or lpt1 value set above, and is
                                            // then assigned to the renamed printer.
                                            parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName = pic.CreatePortName(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PrinterPort);
                                            if (pic.setPrinterPort(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PortName) != 0)
                                            {
                                                // A port failure adds a node but no report text, and
                                                // it leaves perrorcode unchanged.
                                                TreeNode temp = new TreeNode(StringResources.port_notset, 1, 1);
                                                if (rootnode[j].TreeView.InvokeRequired)
                                                {
                                                    rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                                }
                                            }
                                        }
                                        // After a rename, perrorcode is reset. The printer is then
                                        // treated as installed for the share, comment and final
                                        // status steps; after a failed one it stays 1802 and is
                                        // reported as not installed.
                                        if (error == 0)
                                        {
                                            perrorcode = 0;
                                        }
                                    }
                                }
                                // Second progress step, taken by every printer that gets this far.
                                if (printerprogressbar.InvokeRequired)
                                {
                                    printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                }
                                // The share step runs whether or not the install succeeded. Only
                                // the share-fail option below looks at perrorcode.
                                if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].SharedSet == StringResources.yes)
                                {
                                    int suffix = 1;
                                    int errorcode = pic.setSharedName(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].SharedName);
                                    if (errorcode == 0)
                                    {
                                        if (printerprogressbar.InvokeRequired)
                                        {
                                            printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                        }
                                    }
                                    else
                                    {
                                        if (parameters.SharedNameOptions == StringResources.rio_snexists_fail)
                                        {
                                            // While perrorcode is still 1802 the printer is not
                                            // uninstalled. Otherwise it is removed and perrorcode
                                            // is set to -1.
                                            if (perrorcode != 1802)
                                            {
                                                pic.printerUnInstallation(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName);
                                                perrorcode = -1;
                                            }
                                            TreeNode temp = new TreeNode(StringResources.installationfailed_sharedname, 1, 1);
                                            line = line + "\\" + StringResources.shared_name + ":" + temp.Text;
                                            if (rootnode[j].TreeView.InvokeRequired)
                                            {
                                                rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                            }
                                            if (printerprogressbar.InvokeRequired)
                                            {
                                                printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                            }
                                            logger.Debug("Printer Override-shared name removing" + perrorcode + "  " + rootnode[j].Text + "  " + temp.Text);
                                            // Skips the default printer, additional driver,
                                            // comment, profile, settings and final status steps,
                                            // so the share failure node is the last one added for
                                            // this printer.
                                            continue;
                                        }
                                        else if (parameters.SharedNameOptions == StringResources.rio_snexists_noshare)
                                        {
                                            // Sets an empty share name and counts one progress
                                            // step, whatever that call returns.
                                            pic.setSharedName(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName, "");
                                            if (printerprogressbar.InvokeRequired)
                                            {
                                                printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                            }
                                        }
                                        else if (parameters.SharedNameOptions == StringResources.rio_snexists_adds)
                                        {
                                            // Tries share names with a rising bracket suffix. The
                                            // base is the original SharedName cut at its first "["
                                            // and trimmed, so "Office [1]" and "Office" both give
                                            // "Office[1]", then "Office[2]", and so on. The loop
                                            // repeats only while the result is 1215. Success or
                                            // any other code ends it, and another code adds no
                                            // node.
                                            do
                                            {
                                                string[] array = parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].SharedName.Split(new string[] { "[" }, StringSplitOptions.None);
                                                array[0] = array[0].Trim();
                                                array[0] = array[0] + "[" + suffix.ToString() + "]";
                                                suffix++;
                                                errorcode = pic.setSharedName(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName, array[0]);
                                                if (errorcode == 0)
                                                {
                                                    if (printerprogressbar.InvokeRequired)
                                                    {
                                                        printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                                    }
                                                }
                                            } while (errorcode == 1215);

                                        }
                                    }
                                }
                                else
                                {
                                    // Without sharing, the share name is set to an empty string,
                                    // and the bar advances whatever that returns.
                                    pic.setSharedName(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName, "");
                                    if (printerprogressbar.InvokeRequired)
                                    {
                                        printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                    }
                                }
                                // Sets this printer as the host's default only when DefaultValues
                                // is yes. Success and failure each advance the bar by one.
                                if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].DefaultValues == StringResources.yes)
                                {
                                    int res = pic.setDefaultPrinter(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName);
                                    if (res == 0)
                                    {
                                        if (printerprogressbar.InvokeRequired)
                                        {
                                            printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                        }
                                    }
                                    else
                                    {
                                        TreeNode temp = new TreeNode(StringResources.failed_default, 1, 1);
                                        // Default printer failures appear in the report with a
                                        // default_printer label before the message.
                                        line = line + "\\" + StringResources.default_printer + ":" + temp.Text;
                                        if (rootnode[j].TreeView.InvokeRequired)
                                        {
                                            rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                        }
                                        if (printerprogressbar.InvokeRequired)
                                        {
                                            printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                        }
                                    }
                                }
                                else
                                {
                                    if (printerprogressbar.InvokeRequired)
                                    {
                                        printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                    }
                                }
                                // Success text for additional drivers goes into this separate
                                // line. It is added to the report only when the printer is finally
                                // reported as installed.
                                string additionalDriverLine = "\n\t" + parameters.hostproperty[hostpropertyindex].HostName;
                                bool additionalDriversIncluded = false;
                                if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AddDrivers == StringResources.yes)
                                {
                                    // When the additional driver's type is x64, the call passes
                                    // true with the 32-bit driver name, and the report labels it
                                    // x64. For any other type it passes false with the 64-bit
                                    // name, labelled x86. Both cases take the file path from
                                    // AdditionalDriverParam.
                                    if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdditionalDriverParam.DriverType == DriverType.x64.ToString())
                                    {
                                        int driverresult;
                                        driverresult = pic.driverInstallation(true, parameters.printerPropertyNames[i].DriverName_32Bit, parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdditionalDriverParam.Filepath,false);
                                        // 0 marks success and enables additionalDriverLine. 2 gets
                                        // the file-not-found message, and any other code gets the
                                        // general failure message. Every outcome advances the bar
                                        // by one.
                                        if (driverresult == 0)
                                        {
                                            additionalDriversIncluded = true;
                                            TreeNode temp = new TreeNode(StringResources.add_driver_installed, 0, 0);
                                            additionalDriverLine = additionalDriverLine + "\\" + DriverType.x64.ToString() + "\\" + parameters.printerPropertyNames[i].DriverName_32Bit + "\\" + temp.Text;
                                            if (rootnode[j].TreeView.InvokeRequired)
                                            {
                                                rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                            }
                                            if (printerprogressbar.InvokeRequired)
                                            {
                                                printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                            }
                                        }
                                        else if (driverresult == 2)
                                        {
                                            TreeNode temp = new TreeNode(StringResources.addl_driverfile_notfound, 1, 1);
                                            line = line + "\\" + temp.Text;
                                            if (rootnode[j].TreeView.InvokeRequired)
                                            {
                                                rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                            }
                                            if (printerprogressbar.InvokeRequired)
                                            {
                                                printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                            }
                                        }
                                        else
                                        {
                                            TreeNode temp = new TreeNode(StringResources.failed_adddriver, 1, 1);
                                            line = line + "\\" + temp.Text;
                                            if (rootnode[j].TreeView.InvokeRequired)
                                            {
                                                rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                            }
                                            if (printerprogressbar.InvokeRequired)
                                            {
                                                printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        int driverresult;
                                        driverresult = pic.driverInstallation(false, parameters.printerPropertyNames[i].DriverName_64Bit, parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdditionalDriverParam.Filepath,false);
                                        if (driverresult == 0)
                                        {
                                            additionalDriversIncluded = true;
                                            TreeNode temp = new TreeNode(StringResources.add_driver_installed, 0, 0);
                                            additionalDriverLine = additionalDriverLine + "\\" + DriverType.x86.ToString() + "\\" + parameters.printerPropertyNames[i].DriverName_64Bit + "\\" + temp.Text;
                                            if (rootnode[j].TreeView.InvokeRequired)
                                            {
                                                rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                            }
                                            if (printerprogressbar.InvokeRequired)
                                            {
                                                printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                            }
                                        }
                                        else if (driverresult == 2)
                                        {
                                            TreeNode temp = new TreeNode(StringResources.addl_driverfile_notfound, 1, 1);
                                            line = line + "\\" + temp.Text;
                                            if (rootnode[j].TreeView.InvokeRequired)
                                            {
                                                rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                            }
                                            if (printerprogressbar.InvokeRequired)
                                            {
                                                printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                            }
                                        }
                                        else
                                        {
                                            TreeNode temp = new TreeNode(StringResources.failed_adddriver, 1, 1);
                                            line = line + "\\" + temp.Text;
                                            if (rootnode[j].TreeView.InvokeRequired)
                                            {
                                                rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                            }
                                            if (printerprogressbar.InvokeRequired)
                                            {
                                                printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Without additional drivers and with the overwrite option, a
                                    // driver is removed: the 64-bit name when
                                    // AdditionalDriverParam.DriverType is x64, the 32-bit name
                                    // otherwise, passing the host's Bit_Type. Results 0 and 1797
                                    // both count as fine. Any other result goes only to the log
                                    // and report line, with no tree node.
                                    if (parameters.PrinterExistsOption.ToString() == StringResources.rio_pexists_ovr)
                                    {
                                        if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdditionalDriverParam.DriverType == DriverType.x64.ToString())
                                        {
                                            int driverresult = pic.driverUnInstallation(parameters.printerPropertyNames[i].DriverName_64Bit, parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Bit_Type);
                                            switch (driverresult)
                                            {
                                                case 0:
                                                case 1797:
                                                    break;

                                                default:
                                                    if (driverresult != 0)
                                                    {
                                                        TreeNode temp = new TreeNode(StringResources.failed_adddriver, 1, 1);
                                                        line = line + "\\" + temp.Text;
                                                        logger.Debug("Printer Override-Addl driver removing-64 bit type" + driverresult + "  " + rootnode[j].Text + "  " + temp.Text);
                                                    }
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            int driverresult = pic.driverUnInstallation(parameters.printerPropertyNames[i].DriverName_32Bit, parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Bit_Type);
                                            if (driverresult != 1797 && driverresult != 0)
                                            {
                                                TreeNode temp = new TreeNode(StringResources.failed_adddriver, 1, 1);
                                                logger.Debug("Printer Override-Addl driver removing-32 bit type" + driverresult + "  " + rootnode[j].Text + "  " + temp.Text);
                                                line = line + "\\" + temp.Text;
                                            }
                                        }
                                    }
                                    // One progress step for this branch, whether or not anything
                                    // was removed.
                                    if (printerprogressbar.InvokeRequired)
                                    {
                                        printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                    }
                                }
                                // A changed comment is written, and any failure is reported. An
                                // unchanged one is cleared to an empty string; a failure there is
                                // reported only when perrorcode is 0. With another code, that
                                // failure adds neither a node nor a progress step.
                                if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].CommentChanged)
                                {
                                    int res = pic.setComment(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].Comment);
                                    if (res == 0)
                                    {
                                        if (printerprogressbar.InvokeRequired)
                                        {
                                            printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                        }
                                    }
                                    else
                                    {
                                        TreeNode temp = new TreeNode(StringResources.failed_setcomment, 1, 1);
                                        line = line + "\\" + temp.Text;
                                        if (rootnode[j].TreeView.InvokeRequired)
                                        {
                                            rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                        }
                                        if (printerprogressbar.InvokeRequired)
                                        {
                                            printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                        }
                                    }
                                }
                                else
                                {
                                    if (pic.setComment(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName, "") == 0)
                                    {
                                        if (printerprogressbar.InvokeRequired)
                                        {
                                            printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                        }
                                    }
                                    else
                                    {
                                        if (perrorcode == 0)
                                        {
                                            TreeNode temp = new TreeNode(StringResources.failed_setcomment, 1, 1);
                                            line = line + "\\" + temp.Text;
                                            if (rootnode[j].TreeView.InvokeRequired)
                                            {
                                                rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                            }
                                            if (printerprogressbar.InvokeRequired)
                                            {
                                                printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                            }
                                        }
                                    }
                                }
                                // Applies the chosen default profile from its file when
                                // DefaultSelected is yes. A failure adds a node and report text,
                                // and both outcomes advance the bar.
                                if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].DefaultProfileParam.DefaultSelected == StringResources.yes)
                                {
                                    int result = pic.setDefaultProfile(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].DefaultProfileParam.FilePath, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].DefaultProfileParam.SelectedProfile);
                                    if (result == 0)
                                    {
                                        if (printerprogressbar.InvokeRequired)
                                        {
                                            printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                        }
                                    }
                                    else
                                    {
                                        TreeNode temp = new TreeNode(StringResources.failed_defaultprofile, 1, 1);
                                        line = line + "\\" + temp.Text;
                                        if (rootnode[j].TreeView.InvokeRequired)
                                        {
                                            rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                        }
                                        if (printerprogressbar.InvokeRequired)
                                        {
                                            printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                        }
                                    }
                                }
                                else
                                {
                                    if (printerprogressbar.InvokeRequired)
                                    {
                                        printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                    }
                                }
                                // With the upgrade option and a non-null driverVersion,
                                // ShowQuickTab runs only when IsDriverVersionNotLessMinimum
                                // returns false for both "5.2" and "5.0". driverVersion is the
                                // installed, file or freshly upgraded version chosen earlier. This
                                // call can run in addition to the one in the administration block
                                // below.
                                if (parameters.DriverExistsOption == StringResources.rio_dexists_up)
                                {
                                    if (driverVersion != null)
                                    {
                                        logger.Debug("Host Management Driver upgrade during PrinterInstallation: Driver version used: " + driverVersion);
                                        if(!DeviceSettingsHelper.IsDriverVersionNotLessMinimum(driverVersion, "5.2") && !DeviceSettingsHelper.IsDriverVersionNotLessMinimum(driverVersion, "5.0"))
                                        pic.ShowQuickTab(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdministrationSettings.ShowPrintTab, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdministrationSettings.HideOtherTab, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdministrationSettings.PrintAsDefault);
                                    }
                                }    
                                // Loaded administration settings apply the QuickTab options,
                                // status monitor and colour page count. The QuickTab call and the
                                // monitor switch each add one progress step.
                                if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdministrationSettings.IsLoaded)
                                {
                                    pic.ShowQuickTab(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdministrationSettings.ShowPrintTab, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdministrationSettings.HideOtherTab, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdministrationSettings.PrintAsDefault);
                                    if (printerprogressbar.InvokeRequired)
                                    {
                                        printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                    }
                                    if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdministrationSettings.EnableStatusMonitor)
                                    {
                                        pic.EnableStatus(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName);
                                        if (printerprogressbar.InvokeRequired)
                                        {
                                            printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                        }
                                    }
                                    else
                                    {
                                        pic.DisableStatusMonitor(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName);
                                        if (printerprogressbar.InvokeRequired)
                                        {
                                            printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                        }
                                    }
                                    // Colour page counting is switched on or off without a
                                    // progress step.
                                    if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AdministrationSettings.ColorPageCount)
                                    {
                                        pic.EnableColorPageCount(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName);
                                    }
                                    else
                                    {
                                        pic.DisableColorPageCount(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName);
                                    }
                                }
                                else
                                {
                                    // Without loaded administration settings, only the status
                                    // monitor is turned off. QuickTab and colour page count are
                                    // left as they are.
                                    pic.DisableStatusMonitor(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName);

                                }
                                // The plugin switches run only for drivers whose DriverCategory equals
                                // the KX category name. Other categories keep their plugin state
                                // as it was.
                                if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].DriverCategory == HostController.HostController.EDriverCategory.KX.ToString())
                                {
                                    // Only an enabled output plugin advances the bar. The other
                                    // plugin switches add no progress step.
                                    if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PlugInValues.Output)
                                    {
                                        pic.EnableOutputPlugin(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName);
                                        if (printerprogressbar.InvokeRequired)
                                        {
                                            printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), 1);
                                        }
                                    }
                                    else
                                    {
                                        pic.DisableOutputPlugin(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName);
                                    }
                                    if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PlugInValues.KnpmPlg)
                                    {
                                        pic.EnableKnpmPlugin(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName);
                                    }
                                    else
                                    {
                                        pic.DisableKnpmPlugin(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName);
                                    }
                                    if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PlugInValues.SecurityWatermark)
                                    {
                                        pic.EnableSecurityWMPlugin(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName);
                                    }
                                    else
                                    {
                                        pic.DisableSecurityWMPlugin(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName);
                                    }
                                    logger.Debug("PrinterThreadClass.PrinterInstall() ColorOptimizier = " + parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PlugInValues.ColorOptimizer.ToString());
                                    logger.Debug("PrinterThreadClass.PrinterInstall() ColorEnabled = " + parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PlugInValues.ColorEnabled.ToString());
                                    // The colour plugin is changed only when ColorEnabled is true.
                                    // Then ColorOptimizer picks on or off, and with ColorEnabled
                                    // false neither call is made.
                                    if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PlugInValues.ColorOptimizer && parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PlugInValues.ColorEnabled)
                                    {
                                        logger.Debug("PrinterThreadClass.PrinterInstall() Calling EnableColorPlugin...");
                                        pic.EnableColorPlugin(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName);
                                    }
                                    else if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].PlugInValues.ColorEnabled)
                                    {
                                        logger.Debug("PrinterThreadClass.PrinterInstall() Calling DisableColorPlugin...");
                                        pic.DisableColorPlugin(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName, parameters.hostproperty[hostpropertyindex].HostName);
                                    }
                                }
                                // Device settings receive the whole printer entry and add no node
                                // or progress step.
                                if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].DeviceSettings.IsLoaded)
                                {
                                    pic.SetDeviceSettings(parameters.hostproperty[hostpropertyindex].HostName, parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i]);
                                }
                                // perrorcode now holds the install result as changed by the port
                                // retry and rename steps, and it picks one final status node.
                                // Throughout this method, image index 0 marks success nodes and 1
                                // marks failure nodes.
                                if (perrorcode == 0)
                                {
                                    TreeNode temp = new TreeNode(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName + " " + StringResources.printer_installed, 0, 0);
                                    line = line + "\\" + temp.Text + "\r";
                                    // The additional-driver line is appended only here, so it
                                    // never appears for a printer that ends in a failure status.
                                    if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].AddDrivers == StringResources.yes && additionalDriversIncluded)
                                    {
                                        line = line + additionalDriverLine;
                                    }
                                    if (rootnode[j].TreeView.InvokeRequired)
                                    {
                                        rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                    }

                                }
                                else if (perrorcode == 9999)
                                {
                                    // 9999 gets the busy status message instead of the general
                                    // failure.
                                    TreeNode temp = new TreeNode(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName + " " + StringResources.busystatus, 1, 1);
                                    line = line + "\\" + temp.Text + "\r";
                                    if (rootnode[j].TreeView.InvokeRequired)
                                    {
                                        rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                    }

                                }else if (perrorcode == 18 || perrorcode == 578 || perrorcode == 583)
                                    {
                                    // The same unsigned-driver codes that the upgrade step checks
                                    // in hex.
                                    TreeNode temp = new TreeNode(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName + " " + StringResources.printer_fail_unsigned, 1, 1);
                                    line = line + "\\" + temp.Text + "\r";
                                    if (rootnode[j].TreeView.InvokeRequired)
                                    {
                                        rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp,j);
                                    }

                                } else
                                {
                                    // 0x3F2 is 1010, which matches the errorcode_1010 resource.
                                    // This node is built without image indexes, so it shows the
                                    // tree's default image.
                                    if (perrorcode == 0x000003F2)
                                    {
                                        TreeNode temp = new TreeNode(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName + " " + StringResources.errorcode_1010);
                                        line = line + "\\" + temp.Text + "\r";
                                        if (rootnode[j].TreeView.InvokeRequired)
                                        {
                                            rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp, j);
                                        }
                                    }
                                    else
                                    {
                                        TreeNode temp = new TreeNode(parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].User_PrinterName + " " + StringResources.printer_not_installed, 1, 1);
                                        line = line + "\\" + temp.Text + "\r";
                                        // Control.Invoke is synchronous, so the worker waits here
                                        // until the user closes the error box. Because the call
                                        // waits, the lambda's captured j and temp still hold this
                                        // iteration's values. The box is owned by the form that
                                        // holds the tree.
                                        rootnode[j].TreeView.Invoke(new MethodInvoker(() => MessageBox.Show(rootnode[j].TreeView.FindForm(), temp.Text, "KM NetViewer", MessageBoxButtons.OK, MessageBoxIcon.Error)));
                                        if (rootnode[j].TreeView.InvokeRequired)
                                        {
                                            rootnode[j].TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), temp, j);
                                            // For OS_Type "XP" or "w2003", the inffile_generic
                                            // text is added to the report for any driver category,
                                            // but shown as a sub-node only for DOPA or BRK. The
                                            // sub-node call is queued after AddChildNode on the
                                            // same control, so temp is already in the tree when
                                            // the text is added under it.
                                            if ((parameters.hostproperty[hostpropertyindex].OS_Type == "XP") || (parameters.hostproperty[hostpropertyindex].OS_Type == "w2003"))
                                            {
                                                if (parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].DriverCategory == HostController.HostController.EDriverCategory.DOPA.ToString() || parameters.hostproperty[hostpropertyindex].Host_PrinterProperty[i].DriverCategory == HostController.HostController.EDriverCategory.BRK.ToString())
                                                {
                                                    rootnode[j].TreeView.BeginInvoke(new AddToSubNode(AddSubNode), temp, StringResources.inffile_generic);
                                                }
                                                line = line + "\\" + StringResources.inffile_generic + "\r";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The whole host report is written as one WriteLine under a lock on the shared
                // writer and then flushed. Reports from several hosts therefore do not interleave,
                // and each reaches the underlying stream once its host is done.
                lock (fileWriter)
                {
                    fileWriter.WriteLine(line);
                    fileWriter.Flush();
                }
                // Signals that this host is finished.
                if (CheckThread != null)
                {
                    CheckThread.Invoke(this, EventArgs.Empty);
                }

            }
            catch (Exception e)
            {
                // The text gathered in line is not written here, because the write above was
                // skipped. Only the exception goes to the log.
                logger.Debug("PrinterInstall.PrinterThreadClass: Exception: ",e);
                // The host counts as done, so the wizard can still finish.
                if (CheckThread != null)
                {
                    CheckThread.Invoke(this, EventArgs.Empty);
                }
            }
            return null;
        }
        //Function created to achive progress bar if multiple threads are created
        private static object progressLock = new object();
        /// <summary>
        /// Adds Value to the bar's current value. It is reached through BeginInvoke and runs on the
        /// bar's thread. The sum must stay within the bar's Maximum, or ProgressBar throws an
        /// ArgumentOutOfRangeException on that thread.
        /// </summary>
        public void SetProgressBarValue(int Value)
        {
            lock (progressLock)
            {
                printerprogressbar.Value = printerprogressbar.Value + Value;
            }
        }
        /// <summary>
        /// Adds text as a new child node of tnode. It is meant to run on the tree's thread, reached
        /// through BeginInvoke with AddToSubNode.
        /// </summary>
        private void AddSubNode(TreeNode tnode, string text)
        {
            tnode.Nodes.Add(text);
        }
        /// <summary>
        /// Appends tnode under the root node at index pc. It must run on the tree's thread, which
        /// PrinterInstall ensures by posting it through BeginInvoke with AddToTreeNode.
        /// </summary>
        private void AddChildNode(TreeNode tnode,int pc)
        {
            rootnode[pc].Nodes.Add(tnode);
        }

        /// <summary>
        /// Signature used to post AddSubNode with a parent node and the text of its new child.
        /// </summary>
        public delegate void AddToSubNode(TreeNode tnode, string text);
    }
}
