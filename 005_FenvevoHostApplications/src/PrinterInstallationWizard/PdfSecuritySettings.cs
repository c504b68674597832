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
    public class PdfSecuritySettings : Form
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
            Name = "PdfSecuritySettings";
            Text = StringResources.security_settings;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 200);

            cmbEncryption.DropDownStyle = ComboBoxStyle.DropDownList;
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
            txtOwnerPassword.Text = txtOwnerConfirm.Text = pdlOption.Security_OwnerPassword;
            txtUserPassword.Text = txtUserConfirm.Text = pdlOption.Security_UserPassword;

            Button buttonOk = new Button();
            buttonOk.Name = "buttonOk";
            buttonOk.Text = StringResources.ok;
            buttonOk.SetBounds(180, 164, 80, 24);
            buttonOk.Click += new EventHandler(buttonOk_Click);
            Controls.Add(buttonOk);
            AcceptButton = buttonOk;
            Button buttonCancel = new Button();
            buttonCancel.Text = LocalizeManager.GetLocalized("Cancel");
            buttonCancel.SetBounds(268, 164, 80, 24);
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(buttonCancel);
            CancelButton = buttonCancel;
        }

        private void AddRow(int row, string label, Control field)
        {
            Label caption = new Label();
            caption.Text = label;
            caption.SetBounds(12, 15 + row * 28, 130, 20);
            field.SetBounds(148, 12 + row * 28, 200, 22);
            TextBox box = field as TextBox;
            if (box != null)
            {
                box.UseSystemPasswordChar = true;
            }
            Controls.Add(caption);
            Controls.Add(field);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            string message = null;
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
