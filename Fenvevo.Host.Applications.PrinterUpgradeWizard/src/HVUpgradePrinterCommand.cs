/*
 * Menu command that opens BaseHostUpgradeDlg as a modal dialog and returns when it closes.
 */
using Fenvevo.Core.Extension;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.HVGUI;
namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    public class HVUpgradePrinterCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            new BaseHostUpgradeDlg().ShowDialog();
        }
    }
}
