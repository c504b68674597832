/*
 * Toolbar command that opens the same BaseHostUpgradeDlg as HVUpgradePrinterCommand, as a modal
 * dialog.
 */
using Fenvevo.Core.Extension;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.HVGUI;
namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    public class HostUpgradePrinterToolCommand : AbstractKMToolCommand
    {
        public override void Run()
        {
            new BaseHostUpgradeDlg().ShowDialog();
        }

    }
}
