/*
 * Finds the upgrade rows from the devices selected in the active manager view. It reads each
 * device's IP_ADDRESS property and keeps every inventory queue whose port is that address or the
 * port name that pic.CreatePortName builds for the queue's host and that address. The matching
 * queues go through AddQueueRow, so queues of one host that share a driver end up in a single row.
 * An UpgradeInstallProcess form then runs the upgrade.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Device.Applications.DeviceInfo;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource;
using Fenvevo.Host.Data.HostInfoData;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard.HVGUI.FromDeviceView
{
    /// <summary>
    /// Upgrades the drivers of the queues of known hosts that print to the devices selected in
    /// the device view (the queue's port is the device's standard TCP/IP port or its address).
    /// </summary>
    public class BaseDeviceViewUpgrade : PrinterUpgradeDlg
    {
        public BaseDeviceViewUpgrade() : base(StringResources.title_device_upgrade)
        {
        }

        /// <summary>
        /// Replaces the generic empty-list text, since an empty list here means no known queue
        /// prints to the selected devices.
        /// </summary>
        protected override string NothingSelectedText
        {
            get { return StringResources.no_queue_for_devices; }
        }

        protected override void AddRows()
        {
            List<string> addresses = new List<string>();
            // With no workbench or no active view, no rows are added and the dialog shows
            // NothingSelectedText.
            AbstractManagerView view = WorkbenchForm.Instance == null ? null : WorkbenchForm.Instance.ActiveManagerView;
            if (view == null)
            {
                return;
            }
            foreach (string deviceId in view.SelectedItemIds)
            {
                string address = DeviceInfo.Instance.GetDevicePropertyByDeviceId(deviceId, "IP_ADDRESS");
                // Devices without an address are skipped, so they can never match a queue.
                if (!string.IsNullOrEmpty(address))
                {
                    addresses.Add(address);
                }
            }
            foreach (QueueValue queue in HostInfoManager.Instance.GetAllQueues())
            {
                foreach (string address in addresses)
                {
                    // A queue matched by more than one address still appears once, because
                    // AddQueueRow skips queue names that its row already lists.
                    if (queue.PortName == address || queue.PortName == pic.CreatePortName(queue.HostName, address))
                    {
                        AddQueueRow(queue, false);
                    }
                }
            }
        }

        protected override Form CreateProcessForm(PrinterUpgradeParam param)
        {
            return new UpgradeInstallProcess(param);
        }
    }
}
