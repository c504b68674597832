namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation
{
    /// <summary>
    /// A page of the change-settings dialogs: the wizard page BaseHostViewControl.
    /// </summary>
    internal class BaseConfigurePrinterControl : BaseHostViewControl
    {
    }
}
