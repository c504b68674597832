using System.Drawing;
using System.Windows.Forms;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// The PDF security settings of a PDL option: encryption and passwords. Placeholder: it does
    /// not edit the option yet.
    /// </summary>
    public class PdfSecuritySettings : Form
    {
        public PdfSecuritySettings(PdlOption pdlOption, PdfEncryptionType pdfEncryptionType)
        {
            Text = StringResources.security_settings;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 160);
            Button buttonCancel = new Button();
            buttonCancel.Text = LocalizeManager.GetLocalized("Cancel");
            buttonCancel.SetBounds(268, 124, 80, 24);
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(buttonCancel);
            CancelButton = buttonCancel;
        }
    }
}
