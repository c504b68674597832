using System;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.CreateConfigurePrinter
{
    /// <summary>
    /// The new-queue wizard's page that picks the printing devices of the queues: the device list
    /// page, between the host list and the INF selection. Placeholder page.
    /// </summary>
    internal class SelectPrinterDevice : BaseHostViewControl
    {
        public override Type NextStepType
        {
            get { return typeof(SelectINF); }
        }

        public override Type PrevStepType
        {
            get { return typeof(HostListControl); }
        }
    }
}
