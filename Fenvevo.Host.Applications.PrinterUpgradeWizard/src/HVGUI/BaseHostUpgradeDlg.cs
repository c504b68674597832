using System.Windows.Forms;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterInstallationWizard;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard.HVGUI
{
    /// <summary>
    /// Upgrades the drivers of the hosts selected in the host view: a row per driver of the host,
    /// and one per additional driver the host has of its other Windows version. The rows whose
    /// driver the INF files have are upgraded.
    /// </summary>
    public class BaseHostUpgradeDlg : PrinterUpgradeDlg
    {
        public BaseHostUpgradeDlg() : base(StringResources.title_hv_upgrade)
        {
        }

        protected override void AddRows()
        {
            foreach (HostValue host in HostInfoManager.Instance.GetSelectedHosts())
            {
                bool is64Bit = host.BitType == "64";
                foreach (DriverValue driver in HostInfoManager.Instance.GetAllDrivers())
                {
                    if (driver.HostName != host.HostName)
                    {
                        continue;
                    }
                    UpgradeRow row = new UpgradeRow();
                    row.HostName = host.HostName;
                    row.Is64Bit = is64Bit;
                    row.DriverName = driver.DriverName;
                    row.Version = driver.DriverVersion;
                    row.Queues = QueuesOf(host.HostName, driver.DriverName);
                    rows.Add(row);
                }
                foreach (DriverObject driver in pic.DriverList(host.HostName, is64Bit ? DriverType.x86.ToString() : DriverType.x64.ToString()))
                {
                    UpgradeRow row = new UpgradeRow();
                    row.HostName = host.HostName;
                    row.Is64Bit = is64Bit;
                    row.DriverName = driver.DriverName;
                    row.Version = driver.Version;
                    row.Additional = true;
                    rows.Add(row);
                }
            }
        }

        protected override Form CreateProcessForm(PrinterUpgradeParam param)
        {
            return new UpgradeInstallProcess(param);
        }
    }
}
