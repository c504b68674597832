/*
 * Menu command that opens BaseQueueViewUpgradeDlg as a modal dialog and returns once the dialog
 * has closed.
 */
using Fenvevo.Core.Extension;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.QVGUI;
namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    public class QVUpgradePrinterCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            new BaseQueueViewUpgradeDlg().ShowDialog();
        }
    }
}
