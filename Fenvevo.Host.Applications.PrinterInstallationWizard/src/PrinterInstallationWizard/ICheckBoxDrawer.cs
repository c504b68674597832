/*
 * Contract for painting a Windows Forms check box onto a graphics surface and toggling its checked
 * state.
 */
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    internal interface ICheckBoxDrawer
    {
        void DrawCheckBox(CheckBox checkBox, System.Drawing.Graphics graph);
        void ChangeCheckedState(CheckBox checkBox);
    }
}
