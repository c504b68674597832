/*
 * Edits a single CustomBox in a modal dialog. On Load the box's fields are copied into the
 * controls and the password controls are enabled or disabled. The operation button validates,
 * writes the controls back into the same object and closes with OK; Cancel leaves the object
 * untouched. Validation runs the registered text box checkers, then rejects a box number already
 * held by another box in the list. The box number is clamped or zero-padded when focus leaves its
 * field.
 */
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Device.Applications.CommonDeviceProperties.CharSets;
using Fenvevo.Host.HostController;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	public partial class CustomBoxProperties : Form 
	{
		/// <summary>
		/// The object edited in place. It is a new CustomBox when the caller passed null, and
		/// callers read it back through the CustomBox property after OK.
		/// </summary>
		private CustomBox customBox;
		/// <summary>
		/// Boxes checked for a clashing number; it is enumerated on every validation whose field
		/// checks pass.
		/// </summary>
		private List<CustomBox> boxes;
        /// <summary>
        /// Checkers run in order by ValidateControls; both registered here watch only tbxBoxNumber.
        /// </summary>
        private List<TextBoxValueChecker> valCheckers = new List<TextBoxValueChecker>();
        
		public CustomBoxProperties(List<CustomBox> boxes)
			: this(null, boxes)
		{
		}

		public CustomBoxProperties(CustomBox customBox, List<CustomBox> boxes)
		{
			InitializeComponent();

			// A null box means a new one is being created, so the controls start from a default
			// CustomBox.
			if (customBox == null)
			{
				customBox = new CustomBox();
			}

			this.customBox = customBox;
			this.boxes = boxes;

            EmptyStringEditBoxChecker emptyStrChecker = new EmptyStringEditBoxChecker(true);
            emptyStrChecker.RegisterTextBox(this.tbxBoxNumber);
            this.valCheckers.Add(emptyStrChecker);

            TextBoxValueCharSetChecker charSetChecker = new TextBoxValueCharSetChecker(CharPatterns.NonSpecialCharsToSim);
            charSetChecker.RegisterTextBox(tbxBoxNumber);
            this.valCheckers.Add(charSetChecker);
        }

        public CustomBox CustomBox
		{
			get { return customBox; }
		}
		
		#region Events
		void CustomBoxPropertiesLoad(object sender, EventArgs e)
		{
			BindDataToControls();
            UpdateControls();
		}
		
		void ButtonOperationClick(object sender, EventArgs e)
		{
            if (!ValidateControls())
            {
                return;
            }

            BindDataFromControls();
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		
		void ButtonCancelClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
        
        void CheckBoxCheckedChanged(object sender, EventArgs e)
        {
            this.UpdateControls();
        }
		#endregion

		#region Validation
		private bool ValidateControls()
		{
			bool result = true;

            // Every checker runs even after one fails, so all faulty fields are flagged before the
            // single summary message.
            foreach (TextBoxValueChecker checker in this.valCheckers)
            {
                if (!checker.CheckAllAndAlarm(false))
                {
                    result = false;
                }
            }

            // The duplicate search runs only when every field check passed.
            if (result)
            {
                // Проверка совпадения номера ящика
                string boxNumber = this.tbxBoxNumber.Text.PadLeft(4, '0');

                foreach (CustomBox item in this.boxes)
                {
                    // Compared by reference so that the box being edited is not reported as a
                    // duplicate of itself.
                    if (item == this.customBox)
                    {
                        continue;
                    }
                    // Each clashing box shows its own message, and any clash keeps the dialog
                    // open.
                    if (item.ID == boxNumber)
                    {
                        result = false;
                        MessageBox.Show(string.Format(LocalizeManager.GetLocalized("box_already_exists"), boxNumber), this.Text,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                MessageBox.Show(LocalizeManager.GetLocalized("SomeFieldsIncorrect"), this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return result;
		}

        /// <summary>
        /// Examples: "-5" becomes "0001" and "2000" becomes "1000", each with an out-of-range
        /// message, while "42" becomes "0042". Blank or non-numeric text is left as typed for the
        /// checkers to reject.
        /// </summary>
        private void TextBoxNumberLeave(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(this.tbxBoxNumber.Text))
            {
                int number;
                if (int.TryParse(this.tbxBoxNumber.Text, out number))
                {
                    if ((number < 1) || (number > 1000))
                    {
                        if (number < 1)
                        {
                            this.tbxBoxNumber.Text = "0001";
                        }

                        if (number > 1000)
                        {
                            this.tbxBoxNumber.Text = "1000";
                        }

                        // For right-to-left UI cultures the message box is right-aligned with RTL
                        // reading order.
                        if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                        {
                            MessageBox.Show(LocalizeManager.GetLocalized("box_num_out_of_range"), this.Text,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error,
                                            MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        else
                        {
                            MessageBox.Show(LocalizeManager.GetLocalized("box_num_out_of_range"), this.Text,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        this.tbxBoxNumber.Text = this.tbxBoxNumber.Text.PadLeft(4, '0');
                    }
                }
            }
        }
		#endregion
		
        #region Data binding
		private void BindDataToControls()
		{
			this.tbxBoxNumber.Text = this.customBox.ID;
			this.tbxBoxName.Text = this.customBox.BoxName;
			this.tbxUserName.Text = this.customBox.BoxUsername;
			this.tbxPassword.Text = this.customBox.Password;

            bool checkState = false;
            // A stored password ticks the checkbox even when IsPasswordRequired is false.
            if (this.customBox.IsPasswordRequired || !string.IsNullOrEmpty(this.customBox.Password))
            {
                checkState = true;
            }
            this.cbxRequirePassword.Checked = checkState;
            this.cbxShareBox.Checked =  this.customBox.IsShared;		
		}
		
		private void BindDataFromControls()
		{
			this.customBox.ID = this.tbxBoxNumber.Text;
			this.customBox.BoxName =this.tbxBoxName.Text;
			this.customBox.BoxUsername = this.tbxUserName.Text;
            // With the checkbox cleared, any typed password is discarded and an empty string is
            // stored.
            this.customBox.Password = ((this.cbxRequirePassword.Checked)) ? (this.tbxPassword.Text) : ("");
			this.customBox.IsShared = this.cbxShareBox.Checked;
            this.customBox.IsPasswordRequired = this.cbxRequirePassword.Checked;
		}
		#endregion

        #region Visual
        /// <summary>
        /// Requiring a password can only be chosen for a shared box. The password field is enabled
        /// only when both boxes are ticked, and the checkbox handlers call this method again
        /// whenever either one changes.
        /// </summary>
        private void UpdateControls()
        {
            // Поле ввода пароля
            cbxRequirePassword.Enabled = cbxShareBox.Checked;
            lblPassword.Enabled = cbxRequirePassword.Checked && cbxShareBox.Checked;
            this.tbxPassword.Enabled = cbxRequirePassword.Checked && cbxShareBox.Checked;
        }
        #endregion

        #region Clean up
        /// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; 
		/// otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Components are disposed only on an explicit Dispose, not from a finalizer.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
        #endregion

    }

}
