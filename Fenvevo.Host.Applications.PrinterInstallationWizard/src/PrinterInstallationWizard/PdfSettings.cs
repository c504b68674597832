using Fenvevo.Host.HostController;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// define the PdfSettings class.
    /// </summary>
    public class PdfSettings : Form
    {
        /// <summary>
        /// define pd l option variable.
        /// </summary>
        private PdlOption pdlOption = null;

        /// <summary>
        /// define pdf encryption type enum variable(input).
        /// </summary>
        private PdfEncryptionType pdfEncryptionType;

        /// <summary>
        /// define a flag(out).
        /// </summary>
        internal static bool isSecSettingsChecked = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// define embed fonts check box.
        /// </summary>
        private CheckBox chkEmbedFonts;

        /// <summary>
        /// define compress data check box.
        /// </summary>
        private CheckBox chkCompressData;

        /// <summary>
        /// define first separator label.
        /// </summary>
        private Label lblSeparatorFirst;

        /// <summary>
        /// define security settings check box.
        /// </summary>
        private CheckBox chkSecuritySettings;

        /// <summary>
        /// define security settings button.
        /// </summary>
        private Button btnSecuritySettings;

        /// <summary>
        /// define print and save check box.
        /// </summary>
        private CheckBox chkPrintAndSave;

        /// <summary>
        /// define print and save settings button.
        /// </summary>
        private Button btnPrintAndSaveSettings;

        /// <summary>
        /// define ok button.
        /// </summary>
        private Button btnOk;

        /// <summary>
        /// define cancel button.
        /// </summary>
        private Button btnCancel;

        /// <summary>
        /// define second separator label.
        /// </summary>
        private Label label1;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSettings"/> class.
        /// </summary>
        public PdfSettings()
        {
            // The parameterless constructor leaves pdlOption null, so pressing OK or either
            // settings button on a form built this way fails.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSettings"/> class.
        /// </summary>
        /// <param name="pdlOption">pd l option variable type PdlOption</param>
        /// <param name="pdfEncryptionType">pdf encryption type variable type PdfEncryptionType enum(input)</param>
        public PdfSettings(PdlOption pdlOption, PdfEncryptionType pdfEncryptionType)
            : this()
        {
            // pdlOption must not be null: BindDataToControls and the OK handler read and write it
            // without checks.
            this.pdlOption = pdlOption;
            this.pdfEncryptionType = pdfEncryptionType;
            // Must run after the fields are set and after InitializeComponent, since it reads
            // pdlOption and sets controls that the designer code creates.
            this.BindDataToControls();
        }

        /// <summary>
        /// btns the security settings click.
        /// </summary>
        /// <param name="sender">define obj variable type object</param>
        /// <param name="e">define argument variable type EventArgs</param>
        private void btnSecuritySettings_Click(object sender, System.EventArgs e)
        {
            // The sub-dialog gets the same PdlOption, so changes it makes land in the shared
            // object right away; Cancel on this form does not undo them.
            using (PdfSecuritySettings pdfSecuritySettings = new PdfSecuritySettings(this.pdlOption, this.pdfEncryptionType))
            {
                pdfSecuritySettings.ShowDialog(this);
            }
        }

        /// <summary>
        /// btns the print and save settings click.
        /// </summary>
        /// <param name="sender">define obj variable type object</param>
        /// <param name="e">define argument variable type EventArgs</param>
        private void btnPrintAndSaveSettings_Click(object sender, System.EventArgs e)
        {
            // Works on the shared PdlOption directly, as the security dialog does; its edits stay
            // even if this form is later cancelled.
            using (PdfPrintSaveSettings pdfPrintSaveSettings = new PdfPrintSaveSettings(this.pdlOption))
            {
                pdfPrintSaveSettings.ShowDialog(this);
            }
        }

        /// <summary>
        /// chks the security settings checked changed.
        /// </summary>
        /// <param name="sender">define obj variable type object</param>
        /// <param name="e">define argument variable type EventArgs</param>
        private void chkSecuritySettings_CheckedChanged(object sender, System.EventArgs e)
        {
            // This static flag outlives the dialog and is shared by every instance, so the last
            // toggle in any PdfSettings window is what other code reads, even after Cancel.
            isSecSettingsChecked = this.chkSecuritySettings.Checked;
            // Setting Checked in BindDataToControls raises this handler, so the settings button
            // and the static flag follow the loaded option without extra code.
            this.btnSecuritySettings.Enabled = this.chkSecuritySettings.Checked;
        }

        /// <summary>
        /// chks the print and save checked changed.
        /// </summary>
        /// <param name="sender">define obj variable type object</param>
        /// <param name="e">define argument variable type EventArgs</param>
        private void chkPrintAndSave_CheckedChanged(object sender, System.EventArgs e)
        {
            this.btnPrintAndSaveSettings.Enabled = this.chkPrintAndSave.Checked;
        }

        /// <summary>
        /// btns the ok click.
        /// </summary>
        /// <param name="sender">define obj variable type object</param>
        /// <param name="e">define argument variable type EventArgs</param>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // Values are written back before DialogResult is set, so the caller sees the updated
            // PdlOption once ShowDialog returns OK.
            this.GetDataFromControls();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// btns the cancel click.
        /// </summary>
        /// <param name="sender">define obj variable type object</param>
        /// <param name="e">define argument variable type EventArgs</param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Leaves DialogResult unset, so ShowDialog returns Cancel and the checkbox states are
            // not copied back, though sub-dialog edits and the static flag remain.
            this.Close();
        }

        /// <summary>
        /// binds the data to controls.
        /// </summary>
        private void BindDataToControls()
        {
            this.chkEmbedFonts.Checked = this.pdlOption.EmbedFonts;

            this.chkCompressData.Checked = this.pdlOption.CompressData;

            // Only a non-NONE encryption ticks the box; the box is never unticked here, so a fresh
            // dialog relies on the designer default for the unchecked state.
            if (this.pdlOption.Security_Encryption != PdlSettingsObject.EPDL_PDF_OPTION_ENCRYPTION.EPDL_PDF_OPTION_ENCRYPTION_NONE)
            {
                this.chkSecuritySettings.Checked = true;
            }

            if (this.pdlOption.PrintAndSave_SaveMode != PdlSettingsObject.EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE.EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE_NONE)
            {
                this.chkPrintAndSave.Checked = true;
            }
        }

        /// <summary>
        /// gets the data from controls.
        /// </summary>
        private void GetDataFromControls()
        {
            this.pdlOption.EmbedFonts = this.chkEmbedFonts.Checked;

            this.pdlOption.CompressData = this.chkCompressData.Checked;

            if (this.chkSecuritySettings.Checked)
            {
                // An encryption type already chosen in the security dialog is kept; USERDEF is
                // only a fallback when the box was ticked but nothing was picked, so encryption
                // never stays NONE while the box is on.
                if (this.pdlOption.Security_Encryption == PdlSettingsObject.EPDL_PDF_OPTION_ENCRYPTION.EPDL_PDF_OPTION_ENCRYPTION_NONE)
                {
                    this.pdlOption.Security_Encryption = PdlSettingsObject.EPDL_PDF_OPTION_ENCRYPTION.EPDL_PDF_OPTION_ENCRYPTION_USERDEF;
                }
            }
            else
            {
                // Unticking wipes both passwords along with the encryption type, so re-ticking
                // later starts from empty passwords rather than the old ones.
                this.pdlOption.Security_Encryption = PdlSettingsObject.EPDL_PDF_OPTION_ENCRYPTION.EPDL_PDF_OPTION_ENCRYPTION_NONE;
                this.pdlOption.Security_OwnerPassword = string.Empty;
                this.pdlOption.Security_UserPassword = string.Empty;
            }

            if (this.chkPrintAndSave.Checked)
            {
                // As with security, an existing save mode is kept and ALWAYS is used only when the
                // mode is still NONE, so a ticked box always yields a save mode other than NONE.
                if (this.pdlOption.PrintAndSave_SaveMode == PdlSettingsObject.EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE.EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE_NONE)
                {
                    this.pdlOption.PrintAndSave_SaveMode = PdlSettingsObject.EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE.EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE_ALWAYS;
                }
            }
            else
            {
                // Unticking clears the default file name and both save modes, so no leftover
                // print-and-save value survives once the feature is off.
                this.pdlOption.PrintAndSave_DefaultFilename = string.Empty;
                this.pdlOption.PrintAndSave_SaveMode = PdlSettingsObject.EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE.EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE_NONE;
                this.pdlOption.PrintAndSave_AutoSaveMode = PdlSettingsObject.EPDL_PDF_OPTION_PRINTSAVE_AUTOSAVEMODE.EPDL_PDF_OPTION_PRINTSAVE_AUTOSAVEMODE_NONE;
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form" /> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds container-owned components, hence the
            // null check.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PdfSettings));
            this.chkEmbedFonts = new System.Windows.Forms.CheckBox();
            this.chkCompressData = new System.Windows.Forms.CheckBox();
            this.lblSeparatorFirst = new System.Windows.Forms.Label();
            this.chkSecuritySettings = new System.Windows.Forms.CheckBox();
            this.btnSecuritySettings = new System.Windows.Forms.Button();
            this.chkPrintAndSave = new System.Windows.Forms.CheckBox();
            this.btnPrintAndSaveSettings = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // chkEmbedFonts
            // 
            resources.ApplyResources(this.chkEmbedFonts, "chkEmbedFonts");
            this.chkEmbedFonts.Name = "chkEmbedFonts";
            this.chkEmbedFonts.UseVisualStyleBackColor = true;
            // 
            // chkCompressData
            // 
            resources.ApplyResources(this.chkCompressData, "chkCompressData");
            this.chkCompressData.Name = "chkCompressData";
            this.chkCompressData.UseVisualStyleBackColor = true;
            // 
            // lblSeparatorFirst
            // 
            this.lblSeparatorFirst.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblSeparatorFirst, "lblSeparatorFirst");
            this.lblSeparatorFirst.Name = "lblSeparatorFirst";
            // 
            // chkSecuritySettings
            // 
            resources.ApplyResources(this.chkSecuritySettings, "chkSecuritySettings");
            this.chkSecuritySettings.Name = "chkSecuritySettings";
            this.chkSecuritySettings.UseVisualStyleBackColor = true;
            this.chkSecuritySettings.CheckedChanged += new System.EventHandler(this.chkSecuritySettings_CheckedChanged);
            // 
            // btnSecuritySettings
            // 
            resources.ApplyResources(this.btnSecuritySettings, "btnSecuritySettings");
            this.btnSecuritySettings.Name = "btnSecuritySettings";
            this.btnSecuritySettings.UseVisualStyleBackColor = true;
            this.btnSecuritySettings.Click += new System.EventHandler(this.btnSecuritySettings_Click);
            // 
            // chkPrintAndSave
            // 
            resources.ApplyResources(this.chkPrintAndSave, "chkPrintAndSave");
            this.chkPrintAndSave.Name = "chkPrintAndSave";
            this.chkPrintAndSave.UseVisualStyleBackColor = true;
            this.chkPrintAndSave.CheckedChanged += new System.EventHandler(this.chkPrintAndSave_CheckedChanged);
            // 
            // btnPrintAndSaveSettings
            // 
            resources.ApplyResources(this.btnPrintAndSaveSettings, "btnPrintAndSaveSettings");
            this.btnPrintAndSaveSettings.Name = "btnPrintAndSaveSettings";
            this.btnPrintAndSaveSettings.UseVisualStyleBackColor = true;
            this.btnPrintAndSaveSettings.Click += new System.EventHandler(this.btnPrintAndSaveSettings_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // PdfSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnPrintAndSaveSettings);
            this.Controls.Add(this.chkPrintAndSave);
            this.Controls.Add(this.btnSecuritySettings);
            this.Controls.Add(this.chkSecuritySettings);
            this.Controls.Add(this.lblSeparatorFirst);
            this.Controls.Add(this.chkCompressData);
            this.Controls.Add(this.chkEmbedFonts);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PdfSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
