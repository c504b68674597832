/*
 * Toolbar command that opens the same BaseQVAddlDlg as QVInstallAddlDriverCommand, as a modal
 * dialog.
 */
using Fenvevo.Core.Workbench;
using Fenvevo.Core.Extension;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.QVAddGUI;

namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    public class QueueAddDriverToolCommand : AbstractKMToolCommand
    {
        public override void Run()
        {
            new BaseQVAddlDlg().ShowDialog();
        }

    }
}
