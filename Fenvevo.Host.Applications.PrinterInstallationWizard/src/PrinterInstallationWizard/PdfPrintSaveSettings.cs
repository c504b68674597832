/*
 * Edits the print-and-save part of a PdlOption in a dialog built from PdfOptionDialog's helpers.
 * The constructor selects the save modes from the option and splits its default filename into a
 * directory and a name. OK checks the two text boxes; only when they pass does it write the modes
 * and the rejoined path back into the option and close with DialogResult.OK. Cancel leaves the
 * option unchanged.
 */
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
    public class PdfPrintSaveSettings : PdfOptionDialog
    {
        private PdlOption pdlOption;
        private ComboBox cmbSaveMode = new ComboBox();
        private ComboBox cmbAutoSaveMode = new ComboBox();
        private TextBox txtDirectory = new TextBox();
        private TextBox txtFileName = new TextBox();

        public PdfPrintSaveSettings(PdlOption pdlOption)
        {
            this.pdlOption = pdlOption;
            SetupDialog("PdfPrintSaveSettings", StringResources.print_and_save, 176);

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
            // An empty stored name leaves both boxes empty; otherwise 'C:\Scans\out.pdf' splits
            // into 'C:\Scans' and 'out.pdf'.
            if (pdlOption.PrintAndSave_DefaultFilename.Length != 0)
            {
                txtDirectory.Text = Path.GetDirectoryName(pdlOption.PrintAndSave_DefaultFilename);
                txtFileName.Text = Path.GetFileName(pdlOption.PrintAndSave_DefaultFilename);
            }

            // Rows 0 to 3 end at y 118, so buttons at 140 fit below them in the 176-pixel-high
            // form.
            AddButtons(140, new EventHandler(buttonOk_Click));
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            string message = null;
            // The directory must be non-blank, free of invalid path characters and rooted:
            // 'C:\Scans' passes but 'Scans' fails. The name must be free of invalid file name
            // characters. Only the first failing rule's message is shown, and the dialog stays
            // open.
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
            // The directory is trimmed but the name is joined as typed; Path.Combine adds the
            // separator, rebuilding 'C:\Scans\out.pdf'.
            pdlOption.PrintAndSave_DefaultFilename = Path.Combine(txtDirectory.Text.Trim(), txtFileName.Text);
            DialogResult = DialogResult.OK;
        }
    }
}
