/*
 * Pushes one host's queue changes on a worker and reports each queue in the shared process tree,
 * the progress bar and a log file. PrinterInstall checks the host account once. For each queue it
 * then calls Apply and turns the failure texts into a success node (image 0) or a failure node
 * (image 1). It posts that node and a progress step to the UI thread through BeginInvoke. The
 * host's result line is written under a lock shared by all instances, because they share one
 * StreamWriter. CheckThread fires at the end in every case.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;
using log4net;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.QVChangeSettings
{
    /// <summary>
    /// Applies the changed settings of one host's queues on a worker thread: share name, comment,
    /// default profile, quick print tab, status monitor, colour page count, plug-ins and device
    /// settings, each only when it differs from what the host has. Each queue's result goes under
    /// its host's node of the queue → host tree, the progress bar moves 9 steps per queue, and the
    /// host's lines go to the shared log.
    /// </summary>
    internal class QVConfigureThreadClass
    {
        /// <summary>
        /// Each queue moves the bar by this much, whether or not it succeeded; a host with 3 queues
        /// adds 27, capped at Maximum.
        /// </summary>
        private const int STEPS_PER_PRINTER = 9;

        /// <summary>
        /// Static, so every instance writing to the one log writer takes turns, and each host's
        /// line is written in one piece.
        /// </summary>
        private static object logLock = new object();
        private static object progressLock = new object();

        private ILog logger = LogManager.GetLogger("fenvevo.log");
        /// <summary>
        /// Index into parameters.hostproperty. The constructor and PrinterInstall both read the
        /// entry through it, so the list must not change while the workers run.
        /// </summary>
        private int hostpropertyindex;
        private PrinterInstallParameter parameters;
        private ProgressBar printerprogressbar;
        /// <summary>
        /// Root nodes of the process tree, with queue names at the top and host names below them,
        /// as FindHostNode expects.
        /// </summary>
        private TreeNodeCollection rootnode;
        private StreamWriter fileWriter;
        private PrinterInstallationController pic;

        public event EventHandler CheckThread;

        public delegate void AddToTreeNode(TreeNode hostNode, TreeNode result);
        public delegate void InvokeProgressDelegate(int value);

        public QVConfigureThreadClass(int hostPropertyIndex, PrinterInstallParameter parameters, ProgressBar progressBar, TreeNodeCollection rootNodes, StreamWriter logWriter)
        {
            this.hostpropertyindex = hostPropertyIndex;
            this.parameters = parameters;
            this.printerprogressbar = progressBar;
            this.rootnode = rootNodes;
            this.fileWriter = logWriter;
            // The controller is bound to this host when the instance is built, before
            // PrinterInstall runs.
            pic = new PrinterInstallationController(parameters.hostproperty[hostPropertyIndex].HostName);
        }

        /// <summary>
        /// Always returns null; results leave only through the tree, the progress bar, the log and
        /// CheckThread.
        /// </summary>
        public object PrinterInstall(object state)
        {
            HostParam host = parameters.hostproperty[hostpropertyindex];
            string line = host.HostName;
            try
            {
                // A host that refuses its account changes nothing; each of its queues is reported.
                bool authorized = pic.IsHostAuthorized(host.HostName);
                foreach (HostPrinterProperty printer in host.Host_PrinterProperty)
                {
                    // Starts as the authorization failure, so on a refused host every queue
                    // reports host_auth without Apply being called. Each failure text begins with
                    // ", " so it can follow the status in the node text.
                    string failures = ", " + StringResources.host_auth;
                    try
                    {
                        if (authorized)
                            failures = Apply(host.HostName, printer);
                    }
                    catch (Exception e)
                    {
                        logger.Debug("QVConfigureThreadClass.PrinterInstall: " + host.HostName + " " + printer.Key_PrinterName, e);
                        // An exception is recorded against this queue only, and the loop goes on
                        // to the next queue.
                        failures = ", " + e.Message;
                    }
                    // Empty failures means every checked step returned 0. If, say, the share name
                    // and the comment both fail, the node reads the queue name,
                    // printer_not_configured, then both texts.
                    TreeNode result = failures.Length == 0
                        ? new TreeNode(printer.Key_PrinterName + " " + StringResources.printersetting_succ, 0, 0)
                        : new TreeNode(printer.Key_PrinterName + " " + StringResources.printer_not_configured + failures, 1, 1);
                    // The log line is the host name, followed by a backslash and the result text
                    // for each queue, each ended by a carriage return.
                    line = line + "\\" + result.Text + "\r";
                    TreeNode hostNode = FindHostNode(printer.Key_PrinterName, host.HostName);
                    // Without a matching node, the result still reaches the log and the progress
                    // bar.
                    if (hostNode != null && hostNode.TreeView != null)
                    {
                        // BeginInvoke queues AddChildNode on the tree's UI thread and returns at
                        // once, so tree nodes are changed only there.
                        hostNode.TreeView.BeginInvoke(new AddToTreeNode(AddChildNode), hostNode, result);
                    }
                    // The step is posted only when running off the UI thread; on the UI thread the
                    // bar is not moved here.
                    if (printerprogressbar.InvokeRequired)
                    {
                        printerprogressbar.BeginInvoke(new InvokeProgressDelegate(SetProgressBarValue), STEPS_PER_PRINTER);
                    }
                }
                // Written once per host after all of its queues, so an exception before this point
                // leaves no line for the host.
                lock (logLock)
                {
                    fileWriter.WriteLine(line);
                    fileWriter.Flush();
                }
            }
            catch (Exception e)
            {
                // Errors outside a single queue, such as the authorization call or the log write,
                // go only to the debug log, and any remaining queues are not reported.
                logger.Debug("QVConfigureThreadClass.PrinterInstall: Exception: ", e);
            }
            finally
            {
                // Raised from finally, so it fires exactly once per run, even when an exception
                // got through.
                if (CheckThread != null)
                {
                    CheckThread(this, EventArgs.Empty);
                }
            }
            return null;
        }

        /// <summary>
        /// Applies the queue's changes; returns the texts of the steps that failed, each after a
        /// separator, or an empty string.
        /// </summary>
        private string Apply(string hostName, HostPrinterProperty printer)
        {
            string failures = "";
            string printerName = printer.Key_PrinterName;
            // current is used only for the share name comparison; the other settings are decided
            // by flags or by fresh reads below.
            PrinterObject current = pic.GetPrinterInfo(printerName, hostName);
            // Null and empty share names count as equal, and the name is set only when they
            // differ. A nonzero return from the controller counts as a failure.
            if ((printer.SharedName ?? "") != (current.ShareName ?? "") && pic.setSharedName(printerName, hostName, printer.SharedName ?? "") != 0)
            {
                failures += ", " + StringResources.failed_sharedname;
            }
            // The comment is written only when the page flagged it as changed.
            if (printer.CommentChanged && pic.setComment(printerName, hostName, printer.Comment ?? "") != 0)
            {
                failures += ", " + StringResources.failed_setcomment;
            }
            // The choice is compared with the localized yes text that the page stores.
            if (printer.DefaultProfileParam.DefaultSelected == StringResources.yes
                && pic.setDefaultProfile(hostName, printerName, printer.DefaultProfileParam.FilePath, printer.DefaultProfileParam.SelectedProfile) != 0)
            {
                failures += ", " + StringResources.failed_defaultprofile;
            }
            // The page marks the device settings loaded once a device settings dialog changed them.
            // They go first, as the quick print tab below is kept in them too.
            if (printer.DeviceSettings.IsLoaded)
            {
                // Neither this call nor those below add to failures; they can only mark the queue
                // failed by throwing into the caller's catch.
                pic.SetDeviceSettings(hostName, printer);
            }
            // The page marks the administration settings loaded once the user changed them.
            AdministrationSettings wanted = printer.AdministrationSettings;
            if (wanted.IsLoaded)
            {
                // Reads the host's current values and sends only the groups that differ. For
                // example, wanted monitor on and had off calls EnableStatus, while equal values
                // leave it alone. The three tab options go in one call if any of them differs.
                AdministrationSettings had = DeviceSettingsHelper.GetAdministrationSettings(hostName, printerName);
                if (had.ShowPrintTab != wanted.ShowPrintTab || had.HideOtherTab != wanted.HideOtherTab || had.PrintAsDefault != wanted.PrintAsDefault)
                {
                    pic.ShowQuickTab(hostName, printerName, wanted.ShowPrintTab, wanted.HideOtherTab, wanted.PrintAsDefault);
                }
                if (had.EnableStatusMonitor != wanted.EnableStatusMonitor)
                {
                    if (wanted.EnableStatusMonitor)
                        pic.EnableStatus(hostName, printerName);
                    else
                        pic.DisableStatusMonitor(hostName, printerName);
                }
                if (had.ColorPageCount != wanted.ColorPageCount)
                {
                    if (wanted.ColorPageCount)
                        pic.EnableColorPageCount(hostName, printerName);
                    else
                        pic.DisableColorPageCount(hostName, printerName);
                }
            }
            PlugInSettingParam plugIns = printer.PlugInValues;
            // Each plug-in is switched only when its own SettingChanged flag is set: the flag
            // decides whether to act, and the value picks enable or disable.
            if (plugIns.SettingChanged_Opt)
            {
                if (plugIns.Output)
                    pic.EnableOutputPlugin(printerName, hostName);
                else
                    pic.DisableOutputPlugin(printerName, hostName);
            }
            // The colour optimizer also needs ColorEnabled; otherwise it is left as it is, even
            // when flagged.
            if (plugIns.SettingChanged_Col && plugIns.ColorEnabled)
            {
                if (plugIns.ColorOptimizer)
                    pic.EnableColorPlugin(printerName, hostName);
                else
                    pic.DisableColorPlugin(printerName, hostName);
            }
            if (plugIns.SettingChanged_Sec)
            {
                if (plugIns.SecurityWatermark)
                    pic.EnableSecurityWMPlugin(printerName, hostName);
                else
                    pic.DisableSecurityWMPlugin(printerName, hostName);
            }
            if (plugIns.SettingChanged_Knpm)
            {
                if (plugIns.KnpmPlg)
                    pic.EnableKnpmPlugin(printerName, hostName);
                else
                    pic.DisableKnpmPlugin(printerName, hostName);
            }
            // Empty when nothing that reports a result failed.
            return failures;
        }

        /// <summary>
        /// The host's node under the queue's node of the process tree.
        /// </summary>
        private TreeNode FindHostNode(string queueName, string hostName)
        {
            // Returns the first host node that matches both names, or null. Every queue node with
            // the queue's name is searched until the host matches.
            foreach (TreeNode queueNode in rootnode)
            {
                if (queueNode.Text != queueName)
                    continue;
                foreach (TreeNode hostNode in queueNode.Nodes)
                {
                    if (hostNode.Text == hostName)
                        return hostNode;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs on the UI thread. The host node takes the image of the result just added, so with
        /// several results it shows the last one.
        /// </summary>
        private void AddChildNode(TreeNode hostNode, TreeNode result)
        {
            hostNode.Nodes.Add(result);
            hostNode.ImageIndex = hostNode.SelectedImageIndex = result.ImageIndex;
        }

        private void SetProgressBarValue(int value)
        {
            lock (progressLock)
            {
                // Adds to the current value and caps at Maximum, so extra steps never overflow.
                // For example, Value 95 with Maximum 100 plus 9 gives 100.
                printerprogressbar.Value = Math.Min(printerprogressbar.Maximum, printerprogressbar.Value + value);
            }
        }
    }
}
