using System.Windows.Forms;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.HVGUI;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource;
using Fenvevo.Host.Data.HostInfoData;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard.QVAddGUI
{
    /// <summary>
    /// Installs, for the queues selected in the queue view, their driver of the host's other
    /// Windows version (x86 on a 64-bit host, x64 on a 32-bit one) as an additional driver, so
    /// that clients of the shared queue with that version can take the driver from the host.
    /// </summary>
    public class BaseQVAddlDlg : PrinterUpgradeDlg
    {
        public BaseQVAddlDlg() : base(StringResources.title_qv_addl)
        {
        }

        protected override void AddRows()
        {
            foreach (QueueValue queue in HostInfoManager.Instance.GetSelectedQueues())
            {
                AddQueueRow(queue, true);
            }
        }

        protected override Form CreateProcessForm(PrinterUpgradeParam param)
        {
            return new UpgradeInstallProcess(param);
        }
    }
}
