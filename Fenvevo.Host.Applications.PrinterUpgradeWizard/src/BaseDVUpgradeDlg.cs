/*
 * Builds one upgrade row for each driver selected in the driver view. Each row takes the driver's
 * host, name and version, the host's bitness, and the inventory queues that use that driver. The
 * rows that pass the checks are handed to a DVUpgradeProcess form.
 */
using System.Windows.Forms;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource;
using Fenvevo.Host.Data.HostInfoData;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    /// <summary>
    /// Upgrades the drivers selected in the driver view on their hosts, with the queues that use
    /// them.
    /// </summary>
    public class BaseDVUpgradeDlg : PrinterUpgradeDlg
    {
        public BaseDVUpgradeDlg() : base(StringResources.title_dv_upgrade)
        {
        }

        protected override void AddRows()
        {
            // Rows made here are never Additional, so each one installs the driver of the host's
            // own environment, and each selected driver gives its own row.
            foreach (DriverValue driver in HostInfoManager.Instance.GetSelectedDrivers())
            {
                UpgradeRow row = new UpgradeRow();
                row.HostName = driver.HostName;
                row.Is64Bit = Is64Bit(driver.HostName);
                row.DriverName = driver.DriverName;
                row.Version = driver.DriverVersion;
                // Queues are matched by exact host and driver name, so a driver that no inventory
                // queue uses gets an empty queue list and is still listed.
                row.Queues = QueuesOf(driver.HostName, driver.DriverName);
                rows.Add(row);
            }
        }

        protected override Form CreateProcessForm(PrinterUpgradeParam param)
        {
            return new DVUpgradeProcess(param);
        }
    }
}
