/*
 * Shows a modal dialog that hosts a DeviceOptionsPanel working on copies of the caller's
 * DeviceOption list. On Load it copies Options field by field and hands the copies to the panel,
 * which edits them in place. The confirm button replaces the contents of the caller's list with
 * those copies and sets DialogResult to OK. Cancel sets DialogResult to Cancel and leaves the list
 * as it was. Options must be set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// Edits copies of the Options items. The caller's list changes only when the user confirms.
    /// </summary>
    public class DeviceOptionsDlg : Form
    {
        #region Fields
        private List<Fenvevo.Host.HostController.DeviceOption> _deviceOptions;
        private List<Fenvevo.Host.HostController.DeviceOption> _deviceOptionsCopy;
        /// <summary>
        /// Kept only to pass on to the DeviceOptionsPanel constructor at Load.
        /// </summary>
        private bool _isModelGrayCheckCass1;
        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Button btnOperation;
        private Label lblDeviceOptions;
        #endregion

        #region Events
        /// <summary>
        /// Parameterless form of the constructor; the panel is built with the flag false.
        /// </summary>
        public DeviceOptionsDlg() : this(false)
        {
        }
        public DeviceOptionsDlg(bool isModelGrayCheckCass1)
        {
            // Stored before InitializeComponent, but read only later at Load.
            _isModelGrayCheckCass1 = isModelGrayCheckCass1;
            InitializeComponent();
        }
        #endregion

        #region Properties
        public List<Fenvevo.Host.HostController.DeviceOption> Options
        {
            get { return _deviceOptions; }
            set { _deviceOptions = value; }
        }
        #endregion

        #region Event handlers
        private void DeviceOptionsDlg_Load(object sender, EventArgs e)
        {
            // The panel is built in code at fixed bounds rather than in InitializeComponent,
            // because it needs the flag and the copied list.
            DeviceOptionsPanel optionsPanel = new DeviceOptionsPanel(_isModelGrayCheckCass1);
            optionsPanel.Size = new Size(280, 165);
            optionsPanel.Location = new Point(12, 35);

            // Pass a copy of _deviceOption
            _deviceOptionsCopy = CreateDeviceOptionsCopy(_deviceOptions);

            // The panel writes user changes into the copies, so Cancel leaves Options and its
            // items untouched.
            optionsPanel.DeviceOptions = _deviceOptionsCopy;
            // Added after the designer controls, so a panel is built and added on every Load.
            Controls.Add(optionsPanel);
        }
        #endregion

        /// <summary>
        /// Clearing and refilling keeps the same list instance, so a caller holding the list passed
        /// to Options sees the edited items.
        /// </summary>
        private void btnOperation_Click(object sender, EventArgs e)
        {
            // Update _deviceOption with new settings
            _deviceOptions.Clear();
            foreach(Fenvevo.Host.HostController.DeviceOption option in _deviceOptionsCopy)
            {
                // The list now holds the copy objects, so the caller's original DeviceOption
                // instances keep their old values and references to them no longer point into
                // Options.
                _deviceOptions.Add(option);
            }
            // On a modal form, assigning DialogResult also closes it.
            DialogResult = DialogResult.OK;
        }

        #region Methods
        void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer also sets btnCancel.DialogResult to Cancel, so this assignment repeats
            // that result.
            DialogResult = DialogResult.Cancel;
        }
                
        /// <summary>
        /// Copies field by field. A DeviceOption member not copied here is lost from Options after
        /// confirm. The argument must not be null, so Options has to be set before Load.
        /// </summary>
        private List<Fenvevo.Host.HostController.DeviceOption> CreateDeviceOptionsCopy(List<Fenvevo.Host.HostController.DeviceOption> deviceOptions)
        {
            List<Fenvevo.Host.HostController.DeviceOption> copyCreated = new List<Fenvevo.Host.HostController.DeviceOption>();
            foreach(Fenvevo.Host.HostController.DeviceOption option in deviceOptions)
            {
                Fenvevo.Host.HostController.DeviceOption copy = new Fenvevo.Host.HostController.DeviceOption();
                copy.Confliction = option.Confliction;
                // An empty source list yields an empty copy, and the panel then shows no boxes.
                copy.ID = option.ID;
                copy.Name = option.Name;
                copy.Requirement = option.Requirement;
                copy.Value = option.Value;
                copyCreated.Add(copy);
            }
            return copyCreated;
        }


        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Layouts
        /// <summary>
        /// Text, position and size of the three controls come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceOptionsDlg));
            this.btnCancel = new Button();
            this.btnOperation = new Button();
            this.lblDeviceOptions = new Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOperation
            // 
            resources.ApplyResources(this.btnOperation, "btnOperation");
            this.btnOperation.Name = "btnOperation";
            this.btnOperation.UseVisualStyleBackColor = true;
            this.btnOperation.Click += new EventHandler(this.btnOperation_Click);
            // 
            // lblDeviceOptions
            // 
            resources.ApplyResources(this.lblDeviceOptions, "lblDeviceOptions");
            this.lblDeviceOptions.Name = "lblDeviceOptions";
            // 
            // DeviceOptionsDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblDeviceOptions);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOperation);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceOptionsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.DeviceOptionsDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
