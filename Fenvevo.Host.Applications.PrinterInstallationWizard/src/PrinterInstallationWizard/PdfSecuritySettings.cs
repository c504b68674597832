/*
 * Edits the security part of a PdlOption in a PdfOptionDialog-based dialog. The constructor fills
 * the encryption list according to the given PdfEncryptionType and preloads each password and its
 * confirmation with the stored value. OK checks the four password boxes; only when they pass does
 * it write the option and close with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// The PDF security settings of a PDL option: the encryption levels the driver offers and the
    /// owner and user passwords, each with its confirmation. OK writes them into the option.
    /// </summary>
    public class PdfSecuritySettings : PdfOptionDialog
    {
        private PdlOption pdlOption;
        private ComboBox cmbEncryption = new ComboBox();
        private TextBox txtOwnerPassword = new TextBox();
        private TextBox txtOwnerConfirm = new TextBox();
        private TextBox txtUserPassword = new TextBox();
        private TextBox txtUserConfirm = new TextBox();

        public PdfSecuritySettings(PdlOption pdlOption, PdfEncryptionType pdfEncryptionType)
        {
            this.pdlOption = pdlOption;
            SetupDialog("PdfSecuritySettings", StringResources.security_settings, 200);

            cmbEncryption.DropDownStyle = ComboBoxStyle.DropDownList;
            // Simple encryption offers two choices and any other type offers four; the list always
            // opens on its first item.
            if (pdfEncryptionType == PdfEncryptionType.PdfWithSimpleEncryption)
            {
                cmbEncryption.Items.AddRange(new object[] { StringResources.encryption_40b, StringResources.encryption_128b });
            }
            else
            {
                cmbEncryption.Items.AddRange(new object[] { StringResources.encryption_arc40b, StringResources.encryption_arc128b, StringResources.encryption_aes128b, StringResources.encryption_aes256b });
            }
            cmbEncryption.SelectedIndex = 0;
            AddRow(0, StringResources.Encryption_, cmbEncryption);
            AddRow(1, StringResources.Owner_password_, txtOwnerPassword);
            AddRow(2, LocalizeManager.GetLocalized("Confirm password:"), txtOwnerConfirm);
            AddRow(3, StringResources.User_password_, txtUserPassword);
            AddRow(4, LocalizeManager.GetLocalized("Confirm password:"), txtUserConfirm);
            txtOwnerPassword.UseSystemPasswordChar = txtOwnerConfirm.UseSystemPasswordChar = true;
            txtUserPassword.UseSystemPasswordChar = txtUserConfirm.UseSystemPasswordChar = true;
            // Each password and its confirmation start equal, so a stored pair that isn't retyped
            // passes the mismatch check.
            txtOwnerPassword.Text = txtOwnerConfirm.Text = pdlOption.Security_OwnerPassword;
            txtUserPassword.Text = txtUserConfirm.Text = pdlOption.Security_UserPassword;

            // Five rows end at y 12 + 4 × 28 + 22 = 146, so buttons at 164 sit below them in the
            // 200-pixel-high form.
            AddButtons(164, new EventHandler(buttonOk_Click));
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            string message = null;
            // The rules run in order and the first failure is reported. The owner password must be
            // non-empty, each password must equal its confirmation, and the owner and user
            // passwords must differ. An empty user password is allowed, so owner 'abc' with user
            // '' passes, while owner and user both 'abc' fail.
            if (txtOwnerPassword.Text.Length == 0)
            {
                message = StringResources.msg_empty_password;
            }
            else if (txtOwnerPassword.Text != txtOwnerConfirm.Text || txtUserPassword.Text != txtUserConfirm.Text)
            {
                message = StringResources.msg_passwords_mismatch;
            }
            else if (txtOwnerPassword.Text == txtUserPassword.Text)
            {
                message = StringResources.msg_owner_user_passwords;
            }
            if (message != null)
            {
                // Returning without setting DialogResult keeps the dialog open so the entries can
                // be corrected.
                MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            pdlOption.Security_Encryption = PdlSettingsObject.EPDL_PDF_OPTION_ENCRYPTION.EPDL_PDF_OPTION_ENCRYPTION_USERDEF;
            pdlOption.Security_OwnerPassword = txtOwnerPassword.Text;
            pdlOption.Security_UserPassword = txtUserPassword.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
