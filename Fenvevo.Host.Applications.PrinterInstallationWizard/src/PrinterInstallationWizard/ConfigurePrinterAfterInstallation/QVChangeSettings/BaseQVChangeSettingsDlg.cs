using Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.DVChangeSettings;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.QVChangeSettings
{
    /// <summary>
    /// The queue view's change-settings dialog: the driver view's dialog starting from the
    /// selected queues.
    /// </summary>
    internal class BaseQVChangeSettingsDlg : BaseDVChangeSettingsDlg
    {
        public BaseQVChangeSettingsDlg() : base(new QVConfigureSettings())
        {
            Name = "BaseQVChangeSettingsDlg";
            Text = StringResources.configure_printer_settings_msg_title;
        }
    }
}
