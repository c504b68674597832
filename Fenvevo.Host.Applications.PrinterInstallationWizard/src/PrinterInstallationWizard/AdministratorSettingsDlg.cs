/*
 * Hosts an administrator settings control in a modal dialog and moves policy-manager state between
 * the device settings and the plug-in parameters. The constructor sets a static PDF flag, adjusts
 * the PolicyManager value and then builds the control inside the panel. OK asks the control to
 * accept its input and closes only if it does. Cancel closes at once. Resizing the panel keeps the
 * control filling it.
 */
using System;
using System.Windows.Forms;
using Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.AdministratorSettings;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// Application GUI Definition
    /// </summary>
	public class AdministratorSettingsDlg : Form
	{
        private AdministrationSettingsObject _parameters;

        private PolicyManagerObject _policymngparam;
        private AdministratorSettingsControl _administratorSettingsControl;

       private PlugInSettingParam _pluginparam;

        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Button btnOK;
        private Panel pnlTotalContainer;

        public AdministratorSettingsDlg ( DeviceSettingsObject devSettings, IAdministratorSettingsControlParams controlParams, PlugInSettingParam pluginparam )
        {
            InitializeComponent();

            // The flag is static on AdministratorSettingsControl, so it is shared by every
            // instance and must be set before the control is built below.
            if (devSettings.PdlSettingObject.PdlType == PdlSettingsObject.EPDLType.Pdf)
            {
                AdministratorSettingsControl.isPdfSelected = true;
            }
            else
            {
                AdministratorSettingsControl.isPdfSelected = false;
            }

			Text += " " + controlParams.Caption;
            controlParams.ParentFormCaption = Text;
            this._parameters = devSettings.AdministratorSettingsObject;

            _pluginparam = pluginparam;
            _policymngparam = devSettings.PolicyManagerObject;
            // Net effect: PolicyManager is forced to false when KnpmPlg is false, unless this is a
            // policy-manager install with ChangeSetting false, where the value is left as it is.
            if (_policymngparam.IsPolicyManagerInstall)
            {
                //Plugin Install Settings
                if (!_pluginparam.ChangeSetting)
                {
                    //New install
                    if (_policymngparam.PolicyManager)
                    {
                     
                        _policymngparam.PolicyManager = _policymngparam.IsPolicyManagerInstall;
                    }
                }
                else
                {
                    if (!_pluginparam.KnpmPlg)
                    {
                        _policymngparam.PolicyManager = _pluginparam.KnpmPlg;
                    }
                }
            }
            else
            {
                if (!_pluginparam.KnpmPlg)
                {
                    _policymngparam.PolicyManager = _pluginparam.KnpmPlg;
                }
            }
            
            // The control is built after PolicyManager has been adjusted, so it receives the final
            // value.
            _administratorSettingsControl = new AdministratorSettingsControl(_parameters, controlParams, _policymngparam, _pluginparam);

            _administratorSettingsControl.Size = pnlTotalContainer.Size;
            pnlTotalContainer.Controls.Add(_administratorSettingsControl);

        }

        void ButtonOkClick(object sender, EventArgs e)
        {
            // When the control returns false, DialogResult stays unset and the modal dialog
            // remains open for correction.
            if (_administratorSettingsControl.ButtonOkClick(sender, e))
            {
                if (_policymngparam.PolicyManager)
                {
                    // Only a true value is copied, so confirming the dialog never clears KnpmPlg.
                    _pluginparam.KnpmPlg = _policymngparam.PolicyManager;
                }

                DialogResult = DialogResult.OK;
            }
        }
        
		public void ButtonCancelClick(object sender, EventArgs e)
		{
            DialogResult = DialogResult.Cancel;
        }

        void PanelTotalContainerResize(object sender, EventArgs e)
        {
            // The panel's Resize can fire inside InitializeComponent, before the control exists,
            // hence the null check.
            if (_administratorSettingsControl != null)
            {
                _administratorSettingsControl.Size = pnlTotalContainer.Size;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdministratorSettingsDlg));
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.pnlTotalContainer = new Panel();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.ButtonCancelClick);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.ButtonOkClick);
            // 
            // pnlTotalContainer
            // 
            resources.ApplyResources(this.pnlTotalContainer, "pnlTotalContainer");
            this.pnlTotalContainer.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlTotalContainer.Name = "pnlTotalContainer";
            this.pnlTotalContainer.Resize += new EventHandler(this.PanelTotalContainerResize);
            // 
            // AdministratorSettingsDlg
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlTotalContainer);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdministratorSettingsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
