using System;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.DVChangeSettings
{
    /// <summary>
    /// The first page of the driver view's change-settings dialog: the settings of the queues of
    /// the selected drivers. Placeholder page: it has no step after it.
    /// </summary>
    internal class DVConfigureSettings : BaseConfigurePrinterControl
    {
        public override Type NextStepType
        {
            get { return null; }
        }
    }
}
