using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// Tree view that treats a double click as a single click.
    /// </summary>
    public class CheckBoxTreeView : TreeView
    {
        protected override void WndProc(ref Message m)
        {
            // The double-click message is rewritten as a left button down, so a quick second click
            // is handled like a single click instead of going through the double-click path.
            if (m.Msg == 0x0203) //WM_LBUTTONdbClk
            {
                m.Msg = 0x201; //WM_LBUTTONdown    
            }
            base.WndProc(ref m);
        }
    }
}
