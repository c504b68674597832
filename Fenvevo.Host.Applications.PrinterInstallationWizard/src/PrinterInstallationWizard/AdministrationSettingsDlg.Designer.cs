namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    partial class AdministrationSettingsDlg
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdministrationSettingsDlg));
            this.chkShowsQuickPrintTab = new System.Windows.Forms.CheckBox();
            this.chkHideOtherTab = new System.Windows.Forms.CheckBox();
            this.chkSetQuickPrintAsDefault = new System.Windows.Forms.CheckBox();
            this.chkColorPageCount = new System.Windows.Forms.CheckBox();
            this.chkEnableStatusMonitor = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkShowsQuickPrintTab
            // 
            resources.ApplyResources(this.chkShowsQuickPrintTab, "chkShowsQuickPrintTab");
            this.chkShowsQuickPrintTab.Name = "chkShowsQuickPrintTab";
            this.chkShowsQuickPrintTab.UseVisualStyleBackColor = true;
            this.chkShowsQuickPrintTab.CheckedChanged += new System.EventHandler(this.chkShowsQuickPrintTab_CheckedChanged);
            // 
            // chkHideOtherTab
            // 
            resources.ApplyResources(this.chkHideOtherTab, "chkHideOtherTab");
            this.chkHideOtherTab.Name = "chkHideOtherTab";
            this.chkHideOtherTab.UseVisualStyleBackColor = true;
            this.chkHideOtherTab.CheckedChanged += new System.EventHandler(this.chkHideOtherTab_CheckedChanged);
            // 
            // chkSetQuickPrintAsDefault
            // 
            resources.ApplyResources(this.chkSetQuickPrintAsDefault, "chkSetQuickPrintAsDefault");
            this.chkSetQuickPrintAsDefault.Name = "chkSetQuickPrintAsDefault";
            this.chkSetQuickPrintAsDefault.UseVisualStyleBackColor = true;
            // 
            // chkColorPageCount
            // 
            resources.ApplyResources(this.chkColorPageCount, "chkColorPageCount");
            this.chkColorPageCount.Name = "chkColorPageCount";
            this.chkColorPageCount.UseVisualStyleBackColor = true;
            // 
            // chkEnableStatusMonitor
            // 
            resources.ApplyResources(this.chkEnableStatusMonitor, "chkEnableStatusMonitor");
            this.chkEnableStatusMonitor.Name = "chkEnableStatusMonitor";
            this.chkEnableStatusMonitor.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // AdministrationSettingsDlg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.chkHideOtherTab);
            this.Controls.Add(this.chkSetQuickPrintAsDefault);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.chkEnableStatusMonitor);
            this.Controls.Add(this.chkColorPageCount);
            this.Controls.Add(this.chkShowsQuickPrintTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdministrationSettingsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AdministrationSettingsDlg_Load);
            this.Shown += new System.EventHandler(this.AdministrationSettingsDlg_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkShowsQuickPrintTab;
        private System.Windows.Forms.CheckBox chkHideOtherTab;
        private System.Windows.Forms.CheckBox chkSetQuickPrintAsDefault;
        private System.Windows.Forms.CheckBox chkColorPageCount;
        private System.Windows.Forms.CheckBox chkEnableStatusMonitor;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
    }
}
