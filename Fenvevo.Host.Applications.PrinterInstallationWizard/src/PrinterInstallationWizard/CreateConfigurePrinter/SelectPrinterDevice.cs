using System;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.CreateConfigurePrinter
{
    /// <summary>
    /// The new-queue wizard's page that picks the printing devices of the queues: the device list
    /// page, between the host list and the INF selection. The device list page does the work:
    /// it lists the discovered devices and, on Next, keeps the checked ones in
    /// printerPropertyNames for the hosts the host list chose.
    /// </summary>
    internal class SelectPrinterDevice : DeviceListControl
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
