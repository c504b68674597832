using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using log4net;
using Fenvevo.Host.Applications.PrinterInstallationWizard;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    /// <summary>
    /// Upgrades one host of the parameters on a pool thread: installs each driver from its INF file
    /// through PrinterInstallationController (a driver of the same name is replaced, so the queues
    /// that used the old version print with the new one), reads each of those queues back to report
    /// the driver it now uses, and installs the additional drivers. Each result is added to the
    /// process form's tree on the form's thread and the host's block is written to the shared report
    /// at the end. CheckThread is raised once the host is done, also after a failure.
    /// </summary>
    internal abstract class PrinterUpgradeThread
    {
        protected readonly int hostIndex;
        protected readonly PrinterUpgradeParam parameters;
        protected readonly TreeNodeCollection rootNodes;
        private readonly ProgressBar progressBar;
        private readonly StreamWriter report;
        private readonly PrinterInstallationController pic;
        private ILog logger = LogManager.GetLogger("fenvevo.log");

        public event EventHandler CheckThread;

        protected PrinterUpgradeThread(int hostIndex, PrinterUpgradeParam param, TreeNodeCollection nodes, ProgressBar bar, StreamWriter file)
        {
            this.hostIndex = hostIndex;
            parameters = param;
            rootNodes = nodes;
            progressBar = bar;
            report = file;
            pic = new PrinterInstallationController(param.HostPropertyList[hostIndex].HostName);
        }

        protected HostUpgradeProperty Host
        {
            get { return parameters.HostPropertyList[hostIndex]; }
        }

        /// <summary>
        /// The tree nodes that take the results of the host's driver (called on the form's thread).
        /// </summary>
        protected abstract List<TreeNode> DriverNodes(int driverIndex);

        /// <summary>
        /// The tree nodes that take the result of a queue of the host's driver.
        /// </summary>
        protected virtual List<TreeNode> QueueNodes(int driverIndex, string queueName)
        {
            return DriverNodes(driverIndex);
        }

        protected virtual List<TreeNode> AddlDriverNodes(int addlDriverIndex)
        {
            return new List<TreeNode>();
        }

        public object PrinterUpgrade(object state)
        {
            HostUpgradeProperty host = Host;
            StringBuilder block = new StringBuilder(host.HostName);
            try
            {
                for (int j = 0; j < host.Printer_DriverParam.Count; j++)
                {
                    int driverIndex = j;
                    DriverUpgradeParam driver = host.Printer_DriverParam[j];
                    int error = pic.driverInstallation(host.Is64Bit, driver.DriverName, host.HostName, driver.InfPath, true);
                    string result = error == 0 ? string.Format(StringResources.driver_upgraded, pic.GetInfVersion(driver.InfPath, host.HostName)) : string.Format(StringResources.driver_upgrade_failed, error);
                    Report(block, driver.DriverName + " (" + driver.Driver_Version + ")", result, delegate { return DriverNodes(driverIndex); });

                    foreach (string queueName in driver.QueueList)
                    {
                        PrinterObject printer = pic.GetPrinterInfo(queueName, host.HostName);
                        Report(block, queueName, string.Format(StringResources.queue_uses_driver, queueName, printer.DriverName, printer.DisplayVersion), delegate { return QueueNodes(driverIndex, queueName); });
                    }
                }
                for (int k = 0; k < host.AddlDriverParam.Count; k++)
                {
                    int addlIndex = k;
                    AddlDriverUpgradeParam driver = host.AddlDriverParam[k];
                    int error = pic.driverInstallation(host.Is64Bit, driver.AddlDriverName, host.HostName, driver.InfPath, false);
                    string environment = host.Is64Bit ? DriverType.x86.ToString() : DriverType.x64.ToString();
                    string result = error == 0 ? string.Format(StringResources.addl_driver_installed, environment, pic.GetInfVersion(driver.InfPath, host.HostName)) : string.Format(StringResources.driver_upgrade_failed, error);
                    Report(block, driver.AddlDriverName + " (" + environment + ")", result, delegate { return AddlDriverNodes(addlIndex); });
                }
            }
            catch (Exception e)
            {
                logger.Debug("PrinterUpgradeThread: upgrade on " + host.HostName + " failed", e);
                block.Append(Environment.NewLine + "\t" + e.Message);
            }
            // One block per host; the workers of the other hosts write to the same report.
            lock (report)
            {
                report.WriteLine(block.ToString());
            }
            if (CheckThread != null)
            {
                CheckThread(this, EventArgs.Empty);
            }
            return null;
        }

        private delegate List<TreeNode> NodeFinder();

        /// <summary>
        /// Adds the result to the report block and, on the form's thread, under the nodes.
        /// </summary>
        private void Report(StringBuilder block, string subject, string result, NodeFinder nodes)
        {
            block.Append(Environment.NewLine + "\t" + subject + ": " + result);
            MethodInvoker add = delegate
            {
                foreach (TreeNode node in nodes())
                {
                    node.Nodes.Add(result);
                }
            };
            if (progressBar.InvokeRequired)
            {
                progressBar.Invoke(add);
            }
            else
            {
                add();
            }
        }

        /// <summary>
        /// The nodes of the collections whose text is the text.
        /// </summary>
        protected static List<TreeNode> Find(IEnumerable<TreeNodeCollection> collections, string text)
        {
            List<TreeNode> found = new List<TreeNode>();
            foreach (TreeNodeCollection nodes in collections)
            {
                foreach (TreeNode node in nodes)
                {
                    if (node.Text == text)
                    {
                        found.Add(node);
                    }
                }
            }
            return found;
        }

        protected static List<TreeNode> Find(List<TreeNode> parents, string text)
        {
            return Find(parents.ConvertAll(delegate(TreeNode parent) { return parent.Nodes; }), text);
        }
    }

    /// <summary>
    /// The worker of DVUpgradeProcess: its tree is "Driver (version)" → host.
    /// </summary>
    internal class DVUpgradeThreadClass : PrinterUpgradeThread
    {
        public DVUpgradeThreadClass(int hostIndex, PrinterUpgradeParam param, TreeNodeCollection nodes, ProgressBar bar, StreamWriter file)
            : base(hostIndex, param, nodes, bar, file)
        {
        }

        protected override List<TreeNode> DriverNodes(int driverIndex)
        {
            DriverUpgradeParam driver = Host.Printer_DriverParam[driverIndex];
            return Find(Find(new TreeNodeCollection[] { rootNodes }, driver.DriverName + " (" + driver.Driver_Version + ")"), Host.HostName);
        }
    }

    /// <summary>
    /// The worker of QVUpgradeProcess: its tree is queue → "Driver (version)" → host; the driver's
    /// result goes under the host node of each of its queues.
    /// </summary>
    internal class QVUpgradeThreadClass : PrinterUpgradeThread
    {
        public QVUpgradeThreadClass(int hostIndex, PrinterUpgradeParam param, TreeNodeCollection nodes, ProgressBar bar, StreamWriter file)
            : base(hostIndex, param, nodes, bar, file)
        {
        }

        protected override List<TreeNode> DriverNodes(int driverIndex)
        {
            List<TreeNode> nodes = new List<TreeNode>();
            foreach (string queue in Host.Printer_DriverParam[driverIndex].QueueList)
            {
                nodes.AddRange(QueueNodes(driverIndex, queue));
            }
            return nodes;
        }

        protected override List<TreeNode> QueueNodes(int driverIndex, string queueName)
        {
            DriverUpgradeParam driver = Host.Printer_DriverParam[driverIndex];
            return Find(Find(Find(new TreeNodeCollection[] { rootNodes }, queueName), driver.DriverName + " (" + driver.Driver_Version + ")"), Host.HostName);
        }
    }

    /// <summary>
    /// The worker of UpgradeInstallProcess: its nodes are the host node's children, a node per
    /// driver and the "Additional Driver" node with a node per additional driver.
    /// </summary>
    internal class HVUpgradeThreadClass : PrinterUpgradeThread
    {
        // The text UpgradeInstallProcess gives the node of the additional drivers.
        private const string ADDITIONAL_DRIVER_NODE = "Additional Driver";

        public HVUpgradeThreadClass(int hostIndex, PrinterUpgradeParam param, TreeNodeCollection nodes, ProgressBar bar, StreamWriter file)
            : base(hostIndex, param, nodes, bar, file)
        {
        }

        protected override List<TreeNode> DriverNodes(int driverIndex)
        {
            return Find(new TreeNodeCollection[] { rootNodes }, Host.Printer_DriverParam[driverIndex].DriverName);
        }

        protected override List<TreeNode> AddlDriverNodes(int addlDriverIndex)
        {
            return Find(Find(new TreeNodeCollection[] { rootNodes }, ADDITIONAL_DRIVER_NODE), Host.AddlDriverParam[addlDriverIndex].AddlDriverName);
        }
    }
}
