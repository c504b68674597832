using System.Drawing;
using System.Windows.Forms;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.HVChangeSettings
{
    /// <summary>
    /// The host view's change-settings dialog. Placeholder: its pages are not written yet.
    /// </summary>
    internal class BaseHVChangeSettingDlg : BaseChangeSettingsDlg
    {
        public BaseHVChangeSettingDlg()
        {
            Text = StringResources.configure_printer_settings_msg_title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(600, 380);
            Button buttonCancel = new Button();
            buttonCancel.Text = LocalizeManager.GetLocalized("Cancel");
            buttonCancel.SetBounds(508, 344, 80, 24);
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(buttonCancel);
            CancelButton = buttonCancel;
        }
    }
}
