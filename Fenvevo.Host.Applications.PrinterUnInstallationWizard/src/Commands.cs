/*
 * Uninstalls the drivers selected in the driver view. Run groups the selected drivers by host into
 * an UnInstallationParam and notes whether any queue uses one of them. It then runs CheckAccounts
 * in a progress window, which returns the hosts that refuse their account. If every host refuses,
 * it warns and stops. Otherwise it asks for confirmation when queues would be deleted, then hands
 * the same parameters to the process wizard.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterInstallationWizard;
using Fenvevo.Host.Applications.PrinterUnInstallationWizard.DVGUI;
using Fenvevo.Host.Applications.PrinterUnInstallationWizard.Resources;
using Fenvevo.Host.Data.HostInfoData;

namespace Fenvevo.Host.Applications.PrinterUnInstallationWizard
{
    /// <summary>
    /// Uninstalls the drivers selected in the driver view, host by host: checks the hosts'
    /// accounts, warns when queues use the drivers (they are deleted with them) and shows the
    /// process wizard that removes them.
    /// </summary>
    public class DVUnInstallDriverCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            UnInstallationParam parameters = new UnInstallationParam();
            List<QueueValue> queues = HostInfoManager.Instance.GetAllQueues();
            bool driverInUse = false;
            foreach (DriverValue driver in HostInfoManager.Instance.GetSelectedDrivers())
            {
                // Host names are matched with exact string equality. For example, drivers A and B
                // on host H1 give one host entry holding both drivers, while "h1" would get an
                // entry of its own.
                UnInstallHostProperty host = parameters.HostPropertyList.Find(delegate(UnInstallHostProperty h) { return h.HostName == driver.HostName; });
                if (host == null)
                {
                    host = new UnInstallHostProperty();
                    host.HostName = driver.HostName;
                    parameters.HostPropertyList.Add(host);
                }
                UnInstallDriverProperty driverProperty = new UnInstallDriverProperty();
                driverProperty.DriverName = driver.DriverName;
                host.PrinterDriverProperties.Add(driverProperty);
                // Once one driver is found in use, the short-circuit skips the queue scan for the
                // rest. A match needs both the host name and the driver name.
                driverInUse = driverInUse || queues.Exists(delegate(QueueValue q) { return q.HostName == driver.HostName && q.DriverName == driver.DriverName; });
            }

            List<string> refusedHosts;
            // The progress window passes parameters to CheckAccounts as prms[0], and Result is
            // read after the dialog closes.
            using (LoadingWindow progress = LoadingWindow.CreateProgress(StringResources.wait_while_host_authorizing, true, false, new ProgressRoutineDelegateParams(CheckAccounts), parameters))
            {
                progress.ShowDialog();
                refusedHosts = (List<string>) progress.Result;
            }
            // With no selected driver both counts are 0, so this branch also ends the command. If
            // only some hosts refuse, the command goes on, and the wizard reports access denied
            // for those hosts' drivers.
            if (refusedHosts.Count == parameters.HostPropertyList.Count)
            {
                MessageBox.Show(StringResources.access_denied_to_all, StringResources.warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Cancel or closing the box stops the command before anything is removed.
            if (driverInUse && MessageBox.Show(StringResources.driver_in_use + Environment.NewLine + StringResources.delete_queue, StringResources.warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
            {
                return;
            }
            using (DVUnInstallationProcessWizard wizard = new DVUnInstallationProcessWizard(parameters))
            {
                wizard.ShowDialog();
            }
        }

        /// <summary>
        /// Gives the progress the hosts that refuse their stored account.
        /// </summary>
        private void CheckAccounts(IProgressSender progress, object[] prms)
        {
            List<string> refusedHosts = new List<string>();
            foreach (UnInstallHostProperty host in ((UnInstallationParam) prms[0]).HostPropertyList)
            {
                if (!new PrinterInstallationController(host.HostName).IsHostAuthorized(host.HostName))
                {
                    refusedHosts.Add(host.HostName);
                }
            }
            // Result is filled before ThreadFinished is called, because Run reads it once the
            // progress dialog returns.
            progress.Result = refusedHosts;
            progress.ThreadFinished();
        }
    }
}
