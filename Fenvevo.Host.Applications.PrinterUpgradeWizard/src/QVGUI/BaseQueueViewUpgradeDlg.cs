using System.Windows.Forms;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource;
using Fenvevo.Host.Data.HostInfoData;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard.QVGUI
{
    /// <summary>
    /// Upgrades the drivers of the queues selected in the queue view: a row per host and driver
    /// with the selected queues that use it.
    /// </summary>
    public class BaseQueueViewUpgradeDlg : PrinterUpgradeDlg
    {
        public BaseQueueViewUpgradeDlg() : base(StringResources.title_qv_upgrade)
        {
        }

        protected override void AddRows()
        {
            foreach (QueueValue queue in HostInfoManager.Instance.GetSelectedQueues())
            {
                AddQueueRow(queue, false);
            }
        }

        protected override Form CreateProcessForm(PrinterUpgradeParam param)
        {
            return new QVUpgradeProcess(param);
        }
    }
}
