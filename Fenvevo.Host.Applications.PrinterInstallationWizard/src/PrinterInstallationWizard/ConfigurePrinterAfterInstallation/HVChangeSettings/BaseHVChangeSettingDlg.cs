using Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.DVChangeSettings;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.HVChangeSettings
{
    /// <summary>
    /// The host view's change-settings dialog: the driver view's dialog whose first page picks
    /// the queues of the selected hosts.
    /// </summary>
    internal class BaseHVChangeSettingDlg : BaseDVChangeSettingsDlg
    {
        public BaseHVChangeSettingDlg() : base(new HVSelectPrinters())
        {
            Name = "BaseHVChangeSettingDlg";
            Text = StringResources.configure_printer_settings_msg_title;
        }
    }
}
