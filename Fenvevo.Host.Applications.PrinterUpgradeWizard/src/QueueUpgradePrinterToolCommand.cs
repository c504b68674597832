/*
 * Toolbar command that opens the same BaseQueueViewUpgradeDlg as QVUpgradePrinterCommand, as a
 * modal dialog.
 */
using Fenvevo.Core.Extension;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.QVGUI;
namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    public class QueueUpgradePrinterToolCommand : AbstractKMToolCommand
    {
        public override void Run()
        {
            new BaseQueueViewUpgradeDlg().ShowDialog();
        }
    }
}
