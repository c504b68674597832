/*
 * Menu command that opens BaseDVUpgradeDlg as a modal dialog and returns when it closes.
 */
using Fenvevo.Core.Extension;
using Fenvevo.Core.Workbench;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    public class DVUpgradePrinterCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            new BaseDVUpgradeDlg().ShowDialog();
        }
    }
}
