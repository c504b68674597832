namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    partial class BaseHostViewControl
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseHostViewControl));
            this.panelBaseTop = new System.Windows.Forms.Panel();
            this.labelBaseTopDescription = new System.Windows.Forms.Label();
            this.labelBaseTopCaption = new System.Windows.Forms.Label();
            this.panelBaseCenter = new System.Windows.Forms.Panel();
            this.labelBasePanelDescription = new System.Windows.Forms.Label();
            this.panelBaseTop.SuspendLayout();
            this.panelBaseCenter.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBaseTop
            // 
            this.panelBaseTop.BackColor = System.Drawing.SystemColors.Window;
            this.panelBaseTop.Controls.Add(this.labelBaseTopDescription);
            this.panelBaseTop.Controls.Add(this.labelBaseTopCaption);
            resources.ApplyResources(this.panelBaseTop, "panelBaseTop");
            this.panelBaseTop.Name = "panelBaseTop";
            // 
            // labelBaseTopDescription
            // 
            resources.ApplyResources(this.labelBaseTopDescription, "labelBaseTopDescription");
            this.labelBaseTopDescription.Name = "labelBaseTopDescription";
            // 
            // labelBaseTopCaption
            // 
            resources.ApplyResources(this.labelBaseTopCaption, "labelBaseTopCaption");
            this.labelBaseTopCaption.Name = "labelBaseTopCaption";
            // 
            // panelBaseCenter
            // 
            resources.ApplyResources(this.panelBaseCenter, "panelBaseCenter");
            this.panelBaseCenter.Controls.Add(this.labelBasePanelDescription);
            this.panelBaseCenter.Name = "panelBaseCenter";
            // 
            // labelBasePanelDescription
            // 
            resources.ApplyResources(this.labelBasePanelDescription, "labelBasePanelDescription");
            this.labelBasePanelDescription.Name = "labelBasePanelDescription";
            // 
            // BaseHostViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBaseCenter);
            this.Controls.Add(this.panelBaseTop);
            this.Name = "BaseHostViewControl";
            this.panelBaseTop.ResumeLayout(false);
            this.panelBaseCenter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Panel panelBaseCenter;
        protected System.Windows.Forms.Label labelBaseTopCaption;
        protected System.Windows.Forms.Label labelBaseTopDescription;
        protected System.Windows.Forms.Label labelBasePanelDescription;
        protected System.Windows.Forms.Panel panelBaseTop;
    }
}
