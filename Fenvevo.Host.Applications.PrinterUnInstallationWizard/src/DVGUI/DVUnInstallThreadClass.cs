using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using Fenvevo.Host.Applications.PrinterInstallationWizard;
using Fenvevo.Host.Applications.PrinterUnInstallationWizard.Resources;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterUnInstallationWizard.DVGUI
{
    /// <summary>
    /// Removes the drivers of one host of the parameters on a pool thread: for each driver first
    /// the queues that use it, then the driver of the host's own environment and the additional
    /// driver of the other one. Each result is added under the host's node of the driver's node in
    /// the wizard's tree, and the host's summary is appended to the log file that the wizard saves.
    /// A host whose account is refused gets "access denied" under each of its drivers.
    /// </summary>
    class DVUnInstallThreadClass
    {
        /// <summary>
        /// Win32 error of a driver the host does not have: the host has no additional driver.
        /// </summary>
        private const int ERROR_UNKNOWN_PRINTER_DRIVER = 1797;
        /// <summary>
        /// The jobs of a wizard share one log file, so they append to it one at a time.
        /// </summary>
        private static object logLock = new object();
        private ILog logger = LogManager.GetLogger("fenvevo.log");
        private UnInstallationParam parameters;
        private int hostIndex;
        /// <summary>
        /// The root nodes of the wizard's tree: one per driver name, with one child per host.
        /// Every change goes through the tree view's Invoke, because this class runs off the UI
        /// thread.
        /// </summary>
        private TreeNodeCollection rootNodes;
        private ProgressBar progressbar;
        private string logFilePath;
        private PrinterInstallationController pic;
        private delegate void AddToTreeNode(TreeNode tnode, string text);

        /// <summary>
        /// Raised once when the host's job is over, also after an error, so the wizard can count
        /// the finished hosts.
        /// </summary>
        public event EventHandler CheckThread;

        public DVUnInstallThreadClass(UnInstallationParam param, int hostIndex, TreeNodeCollection nodes, ProgressBar progressBar, string logPath)
        {
            parameters = param;
            this.hostIndex = hostIndex;
            rootNodes = nodes;
            progressbar = progressBar;
            logFilePath = logPath;
            pic = new PrinterInstallationController(parameters.HostPropertyList[hostIndex].HostName);
        }

        /// <summary>
        /// Thread entry point; state is not used and the result is always null.
        /// </summary>
        public object PrinterUnInstall(object state)
        {
            UnInstallHostProperty host = parameters.HostPropertyList[hostIndex];
            string line = "";
            try
            {
                bool authorized = pic.IsHostAuthorized(host.HostName);
                PrinterList printers = new PrinterList();
                DriverType hostType = DriverType.x64;
                if (authorized)
                {
                    printers = pic.PrinterList(host.HostName);
                    if (pic.isHost32bit(host.HostName))
                    {
                        hostType = DriverType.x86;
                    }
                }
                DriverType otherType = hostType == DriverType.x86 ? DriverType.x64 : DriverType.x86;
                for (int i = 0; i < host.PrinterDriverProperties.Count; i++)
                {
                    string driverName = host.PrinterDriverProperties[i].DriverName;
                    TreeNode hostNode = FindHostNode(driverName, host.HostName);
                    line = line + Environment.NewLine + "\t" + host.HostName + "\\" + driverName;
                    if (!authorized)
                    {
                        line = line + "\\" + Report(hostNode, StringResources.acess_denied);
                        continue;
                    }
                    // The queues go first, as the host keeps a driver that a queue uses.
                    foreach (PrinterObject printer in printers)
                    {
                        if (string.Equals(printer.DriverName, driverName, StringComparison.OrdinalIgnoreCase))
                        {
                            int printerResult = pic.printerUnInstallation(host.HostName, printer.PrinterName);
                            logger.Debug("DVUnInstallThreadClass: queue " + printer.PrinterName + " on " + host.HostName + ": " + printerResult);
                            line = line + "\\" + Report(hostNode, printer.PrinterName + ": " + (printerResult == 0 ? StringResources.un_installed_printer : StringResources.un_Installed_printerfailed));
                        }
                    }
                    // driverUnInstallation removes the driver of the environment other than the
                    // bit type it is given: the other type gives the host's own driver, the host's
                    // type its additional driver.
                    int driverResult = pic.driverUnInstallation(driverName, host.HostName, otherType.ToString());
                    logger.Debug("DVUnInstallThreadClass: driver " + driverName + " on " + host.HostName + ": " + driverResult);
                    line = line + "\\" + Report(hostNode, driverResult == 0 ? StringResources.un_installed_driver : StringResources.un_Installed_driverfailed);
                    int addlResult = pic.driverUnInstallation(driverName, host.HostName, hostType.ToString());
                    if (addlResult != ERROR_UNKNOWN_PRINTER_DRIVER)
                    {
                        line = line + "\\" + Report(hostNode, addlResult == 0 ? StringResources.un_installed_addldriver : StringResources.un_installed_addldriverfailed);
                    }
                }
                lock (logLock)
                {
                    using (StreamWriter file = new StreamWriter(logFilePath, true))
                    {
                        file.WriteLine(line);
                    }
                }
            }
            catch (Exception e)
            {
                logger.Debug("DVUnInstallThreadClass: Exception: ", e);
            }
            finally
            {
                if (CheckThread != null)
                {
                    CheckThread.Invoke(this, EventArgs.Empty);
                }
            }
            return null;
        }

        /// <summary>
        /// The host's node under the driver's root node.
        /// </summary>
        private TreeNode FindHostNode(string driverName, string hostName)
        {
            foreach (TreeNode driverNode in rootNodes)
            {
                if (driverNode.Text == driverName)
                {
                    foreach (TreeNode hostNode in driverNode.Nodes)
                    {
                        if (hostNode.Text == hostName)
                        {
                            return hostNode;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the text under the host's node on the UI thread and returns it for the log.
        /// </summary>
        private string Report(TreeNode hostNode, string text)
        {
            hostNode.TreeView.Invoke(new AddToTreeNode(AddSubNode), hostNode, text);
            return text;
        }

        private void AddSubNode(TreeNode tnode, string text)
        {
            tnode.Nodes.Add(text);
            tnode.TreeView.ExpandAll();
        }
    }
}
