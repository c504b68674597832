using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// The PDF print-and-save settings of a PDL option: the save mode, the auto-save mode and the
    /// default file (its directory and name, kept together in PrintAndSave_DefaultFilename).
    /// </summary>
    public class PdfPrintSaveSettings : Form
    {
        private PdlOption pdlOption;
        private ComboBox cmbSaveMode = new ComboBox();
        private ComboBox cmbAutoSaveMode = new ComboBox();
        private TextBox txtDirectory = new TextBox();
        private TextBox txtFileName = new TextBox();

        public PdfPrintSaveSettings(PdlOption pdlOption)
        {
            this.pdlOption = pdlOption;
            Name = "PdfPrintSaveSettings";
            Text = StringResources.print_and_save;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 176);

            // The items follow the order of EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE.
            cmbSaveMode.DropDownStyle = cmbAutoSaveMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSaveMode.Items.AddRange(new object[] { LocalizeManager.GetLocalized("None"), StringResources.save_to_file_print });
            cmbSaveMode.SelectedIndex = (int)pdlOption.PrintAndSave_SaveMode;
            cmbAutoSaveMode.Items.Add(LocalizeManager.GetLocalized("None"));
            cmbAutoSaveMode.SelectedIndex = (int)pdlOption.PrintAndSave_AutoSaveMode;
            AddRow(0, StringResources.Save_mode_, cmbSaveMode);
            AddRow(1, StringResources.Auto_save_mode_, cmbAutoSaveMode);
            AddRow(2, StringResources.Default_file_directory_, txtDirectory);
            AddRow(3, LocalizeManager.GetLocalized("Default file name:"), txtFileName);
            if (pdlOption.PrintAndSave_DefaultFilename.Length != 0)
            {
                txtDirectory.Text = Path.GetDirectoryName(pdlOption.PrintAndSave_DefaultFilename);
                txtFileName.Text = Path.GetFileName(pdlOption.PrintAndSave_DefaultFilename);
            }

            Button buttonOk = new Button();
            buttonOk.Name = "buttonOk";
            buttonOk.Text = StringResources.ok;
            buttonOk.SetBounds(180, 140, 80, 24);
            buttonOk.Click += new EventHandler(buttonOk_Click);
            Controls.Add(buttonOk);
            AcceptButton = buttonOk;
            Button buttonCancel = new Button();
            buttonCancel.Text = LocalizeManager.GetLocalized("Cancel");
            buttonCancel.SetBounds(268, 140, 80, 24);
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
            Controls.Add(caption);
            Controls.Add(field);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            string message = null;
            if (txtDirectory.Text.Trim().Length == 0)
            {
                message = StringResources.msg_empty_file_directory;
            }
            else if (txtDirectory.Text.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || txtFileName.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                || !Path.IsPathRooted(txtDirectory.Text))
            {
                message = StringResources.msg_invalid_file_directory;
            }
            if (message != null)
            {
                MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            pdlOption.PrintAndSave_SaveMode = (PdlSettingsObject.EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE)cmbSaveMode.SelectedIndex;
            pdlOption.PrintAndSave_AutoSaveMode = (PdlSettingsObject.EPDL_PDF_OPTION_PRINTSAVE_AUTOSAVEMODE)cmbAutoSaveMode.SelectedIndex;
            pdlOption.PrintAndSave_DefaultFilename = Path.Combine(txtDirectory.Text.Trim(), txtFileName.Text);
            DialogResult = DialogResult.OK;
        }
    }
}
