/*
 * Toolbar command that opens BaseDeviceViewUpgrade from the FromDeviceView namespace as a modal
 * dialog and returns once it closes.
 */
using Fenvevo.Core.Extension;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.HVGUI.FromDeviceView;
namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    public class UpgradePrinterFromDeviceViewCommand : AbstractKMToolCommand
    {
        public override void Run()
        {
            new BaseDeviceViewUpgrade().ShowDialog();
        }

    }
}
