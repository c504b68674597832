/*
 * Toolbar command that opens the same BaseDVUpgradeDlg as DVUpgradePrinterCommand, modally.
 */
using Fenvevo.Core.Extension;
using Fenvevo.Core.Workbench;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    public class DriverUpgradePrinterToolCommand : AbstractKMToolCommand
    {
        public override void Run()
        {
            new BaseDVUpgradeDlg().ShowDialog();
        }

    }
}
