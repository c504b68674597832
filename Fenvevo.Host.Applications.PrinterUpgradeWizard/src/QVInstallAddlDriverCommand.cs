/*
 * Menu command that opens BaseQVAddlDlg as a modal dialog and returns once the dialog has closed.
 */
using Fenvevo.Core.Extension;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.QVAddGUI;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    public class QVInstallAddlDriverCommand : AbstractKMMenuCommand
    {
        public override void Run()
        {
            new BaseQVAddlDlg().ShowDialog();
        }
    }
}
