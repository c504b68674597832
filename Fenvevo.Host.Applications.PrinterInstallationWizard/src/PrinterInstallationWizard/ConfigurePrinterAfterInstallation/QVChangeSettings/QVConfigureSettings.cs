using System.Collections.Generic;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.DVChangeSettings;
using Fenvevo.Host.Data.HostInfoData;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.QVChangeSettings
{
    /// <summary>
    /// The first page of the queue view's change-settings dialog: the settings page of the
    /// driver view for the queues selected in the queue view.
    /// </summary>
    internal class QVConfigureSettings : DVConfigureSettings
    {
        protected override List<QueueValue> SelectedQueues()
        {
            return HostInfoManager.Instance.GetSelectedQueues();
        }
    }
}
