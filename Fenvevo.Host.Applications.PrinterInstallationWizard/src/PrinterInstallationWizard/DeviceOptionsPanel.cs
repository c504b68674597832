/*
 * Shows a list of device options as check boxes and keeps their "1"/"0" values consistent with
 * bitmask rules between options. The caller fills DeviceOptions before the control loads. The Load
 * handler then creates one CustomCheckBox per option in list order, so box i and option i share an
 * index, and each box's Tag points to its option object. After building, and again after each
 * click on a Normal box, the same sequence runs: check boxes from values, apply the requirement
 * and conflict masks (which may force values to "0" and restyle boxes), then reattach the change
 * handler. Values are written back into the DeviceOption objects themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvevo.Host.HostController;
using Fenvevo.Device.Applications.CommonDeviceProperties;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    public class DeviceOptionsPanel : UserControl
    {
        #region Fields
        /// <summary>
        /// Matched exactly against option names; when the control is built with the cassette flag,
        /// the option with this name is forced on at every refresh.
        /// </summary>
        public const string PaperFeederCassette1 = "Paper feeder (cassette 1, 2)";
        private List<Fenvevo.Host.HostController.DeviceOption> _deviceOptions;
        /// <summary>
        /// Parallel to _deviceOptions: entry i is built from option i, and the rule passes rely on
        /// that shared index.
        /// </summary>
        private List<CustomCheckBox> _checkBoxes;
        /// <summary>
        /// When true, UpdateCheckBoxesState sets the PaperFeederCassette1 option to "1" with the
        /// GreyCheck style after the other rules, so it overrides them.
        /// </summary>
        private bool _isModelGrayCheckCassette1;
        private IContainer components;
        private Panel pnlDeviceOptions;
        #endregion

        #region Events
        public DeviceOptionsPanel() : this(false)
        {
        }
        public DeviceOptionsPanel(bool isModelGrayCheckCass1)
        {
            InitializeComponent();
            _isModelGrayCheckCassette1 = isModelGrayCheckCass1;
            _deviceOptions = new List<Fenvevo.Host.HostController.DeviceOption>();
            _checkBoxes = new List<CustomCheckBox>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Must be set before Load fires; replacing it afterwards leaves the boxes tied to the old
        /// option objects while the rule passes index into the new list.
        /// </summary>
        public List<Fenvevo.Host.HostController.DeviceOption> DeviceOptions
        {
            get { return _deviceOptions; }
            set { _deviceOptions = value; }
        }               
        #endregion

        #region Event handlers
        private void DeviceOptionsPanelLoad(object sender, EventArgs e)
        {           
            for(int i = 0; i < _deviceOptions.Count; i++)
            {
                CustomCheckBox checkBox = new CustomCheckBox();
                string localizedName = DeviceSettingsHelper.GetLocalizedString(_deviceOptions[i].Name);
                // Only an option named exactly "RAM disk" gets the localized suffix in
                // parentheses.
                if("RAM disk".Equals(_deviceOptions[i].Name))
                {
                    localizedName = localizedName + " (" + LocalizeManager.GetLocalized("wizard_tree_if_available") + ")";
                }

                checkBox.Text = localizedName;
                // Boxes are placed 10 px from the left, stepping down 20 px per option in list
                // order.
                checkBox.Location = new Point(10, 20 * i);
                checkBox.Tag = _deviceOptions[i];

                int checkState = -1;
                if(Int32.TryParse(_deviceOptions[i].Value, out checkState))
                {
                    checkBox.Checked = (checkState == 1);
                }
                
                _checkBoxes.Add(checkBox);
                pnlDeviceOptions.Controls.Add(checkBox);            
            }

            string longestText = String.Empty;
            int pxWidth = 0;
            // Each label is measured with the control font and the widest is kept, so every box
            // gets one shared width; labels of 90 and 140 px give each box 160 px, the measured
            // width plus 20.
            using (Graphics g = CreateGraphics())
            {
                for(int i = 0; i < _checkBoxes.Count; i++)
                {
                    longestText = _checkBoxes[i].Text;
                    pxWidth = Math.Max((int)g.MeasureString(longestText, this.Font).Width, pxWidth);
                }
            }

              for(int i = 0; i < _checkBoxes.Count; i++)
              {
                 _checkBoxes[i].Size = new Size(pxWidth + 20, 32);
              }

            // Handlers are attached last so the programmatic Checked changes made by the first two
            // steps do not fire CheckBoxCheckedChanged.
            SetCheckedCheckBoxes();
            UpdateCheckBoxesState();
            SetHandlerOnCheckEvent();
        }
        #endregion

        #region Methods
        private void SetHandlerOnCheckEvent()
        {
            for(int i = 0; i < _checkBoxes.Count; i++)
            {
                _checkBoxes[i].CheckedChanged += CheckBoxCheckedChanged;
            }
        }

        private void RemoveHandlerOnCheckEvent()
        {
            for(int i = 0; i < _checkBoxes.Count; i++)
            {
                _checkBoxes[i].CheckedChanged -= CheckBoxCheckedChanged;
            }
        }

        /// <summary>
        /// Only 1 checks the box; a Value that is not an integer leaves it unchecked, as at load.
        /// </summary>
        private void SetCheckedCheckBoxes()
        {
            for (int i = 0; i < _checkBoxes.Count; i++)
            {
                int checkState;
                _checkBoxes[i].Checked = Int32.TryParse(_deviceOptions[i].Value, out checkState) && checkState == 1;
            }
        }

        private void UpdateCheckBoxesState()
        {
            // Handle dependency - if dependency is not fit, grey the dependee checkbox
            for(int i = 0; i < _deviceOptions.Count; i++)
            {
                // Bit j of Requirement marks option j as a prerequisite. For example, Requirement
                // 5 (binary 101) needs options 0 and 2 to be "1"; if option 2 is "0", option i is
                // set to "0" and greyed. A mask built from one int has 32 bits, so the list must
                // hold at most 32 options.
                BitArray requirement = new BitArray(new int[]{_deviceOptions[i].Requirement});
                for(int j = 0; j < _deviceOptions.Count; j++)
                {
                    if(!requirement[j])
                        continue;

                    if(_deviceOptions[j].Value != "1")
                    {
                        // the required option is disabled, now the dependent option must be set to disbled
                        _deviceOptions[i].Value = "0";
                        _checkBoxes[i].VisualStyle = CheckBoxVisualStyle.Grey;
                        break;
                    }
                }
            }

            // Handle Mutex - if enabled then set all mutexed options to disable
            //                if disable then roll back all the mutexed options
            for (int i = 0; i < _deviceOptions.Count; i++)
            {
                // Only options still on after the dependency pass push their conflicts. For
                // example, Confliction 2 on an enabled option sets option 1 to "0" with the Red
                // style. Options are handled in list order, so an option switched off by an
                // earlier one no longer pushes its own conflicts.
                if(_deviceOptions[i].Value != "1")
                    continue;

                BitArray confliction = new BitArray(new int[]{_deviceOptions[i].Confliction});
                for(int j = 0; j < _deviceOptions.Count; j++)
                {
                    if(confliction[j])
                    {
                        _deviceOptions[j].Value = "0";
                        _checkBoxes[j].VisualStyle = CheckBoxVisualStyle.Red;
                    }
                }
            }

            if (_isModelGrayCheckCassette1)
            {
                //------------------------------------------------------
                // Handle Paper feeder (cassette 1,2) whether it is grey checked.
                for (int i = 0; i < _deviceOptions.Count; i++)
                {                    
                    if (_deviceOptions[i].Name.Equals(PaperFeederCassette1))
                    {
                        _deviceOptions[i].Value = 1.ToString();
                        _checkBoxes[i].VisualStyle = CheckBoxVisualStyle.GreyCheck;
                        break;
                    }
                }
            }
        }
                
        private void CheckBoxCheckedChanged(object sender, EventArgs e)
        {
            CustomCheckBox clickedCheckBox = (CustomCheckBox)sender;
            // Boxes styled anything but Normal are locked: a click on them changes no value and
            // triggers no refresh.
            if(clickedCheckBox.VisualStyle != CheckBoxVisualStyle.Normal)
                return;

            Fenvevo.Host.HostController.DeviceOption option = clickedCheckBox.Tag as Fenvevo.Host.HostController.DeviceOption;
            if(option != null)
            {
                option.Value = clickedCheckBox.Checked ? "1" : "0";
            }

            // Handlers are detached while every box is reset to unchecked and Normal and rebuilt
            // from the values; otherwise each programmatic Checked change would re-enter this
            // method. Values forced to "0" earlier stay "0", since only the styles are reset.
            RemoveHandlerOnCheckEvent();
            for (int i = 0; i < _deviceOptions.Count; i++)
            {
                _checkBoxes[i].Checked = false;
                _checkBoxes[i].VisualStyle = CheckBoxVisualStyle.Normal;
            }

            SetCheckedCheckBoxes();
            UpdateCheckBoxesState();
            SetHandlerOnCheckEvent();
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Layouts
        /// <summary>
        /// A white, bordered, scrolling panel fills the control and hosts the boxes, and Load is
        /// wired to the handler that builds them.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlDeviceOptions = new Panel();
            this.SuspendLayout();
            // 
            // pnlDeviceOptions
            // 
            this.pnlDeviceOptions.AutoScroll = true;
            this.pnlDeviceOptions.AutoSize = true;
            this.pnlDeviceOptions.BackColor = Color.White;
            this.pnlDeviceOptions.BorderStyle = BorderStyle.FixedSingle;
            this.pnlDeviceOptions.Dock = DockStyle.Fill;
            this.pnlDeviceOptions.Location = new Point(0, 0);
            this.pnlDeviceOptions.Name = "pnlDeviceOptions";
            this.pnlDeviceOptions.Size = new Size(150, 150);
            this.pnlDeviceOptions.TabIndex = 0;
            // 
            // DeviceOptionsPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlDeviceOptions);
            this.Name = "DeviceOptionsPanel";
            this.Load += new EventHandler(this.DeviceOptionsPanelLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
