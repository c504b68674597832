namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	partial class CompatibilitySettings
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolTip toolTipErrorMessage;
		private System.Windows.Forms.Panel pnlEnumeration;
		private System.Windows.Forms.ListView lsvEnumeration;
		private System.Windows.Forms.ColumnHeader clmhName;
		private System.Windows.Forms.ColumnHeader clmhValue;
		private System.Windows.Forms.Label lblSepForm;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.TextBox txtEnumeratedValue;
		private System.Windows.Forms.Label lblEnumeratedValue;
		private System.Windows.Forms.Label lblMediaSourceEnum;
		private System.Windows.Forms.Panel pnlCheckBoxes;
		private System.Windows.Forms.CheckBox chkCombineSource;
		private System.Windows.Forms.CheckBox chkIgnoreAppCollation;
		private System.Windows.Forms.CheckBox chkDisableFaceUp;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.CheckBox cbReserToDefault;
		private System.Windows.Forms.ToolTip toolTipWrongValue;
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompatibilitySettings));
			this.toolTipErrorMessage = new System.Windows.Forms.ToolTip(this.components);
			this.pnlEnumeration = new System.Windows.Forms.Panel();
			this.lsvEnumeration = new System.Windows.Forms.ListView();
			this.clmhName = new System.Windows.Forms.ColumnHeader();
			this.clmhValue = new System.Windows.Forms.ColumnHeader();
			this.lblSepForm = new System.Windows.Forms.Label();
			this.btnApply = new System.Windows.Forms.Button();
			this.txtEnumeratedValue = new System.Windows.Forms.TextBox();
			this.lblEnumeratedValue = new System.Windows.Forms.Label();
			this.lblMediaSourceEnum = new System.Windows.Forms.Label();
			this.pnlCheckBoxes = new System.Windows.Forms.Panel();
			this.chkCombineSource = new System.Windows.Forms.CheckBox();
			this.chkIgnoreAppCollation = new System.Windows.Forms.CheckBox();
			this.chkDisableFaceUp = new System.Windows.Forms.CheckBox();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.cbReserToDefault = new System.Windows.Forms.CheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.toolTipWrongValue = new System.Windows.Forms.ToolTip(this.components);
			this.pnlEnumeration.SuspendLayout();
			this.pnlCheckBoxes.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolTipErrorMessage
			// 
			this.toolTipErrorMessage.IsBalloon = true;
			this.toolTipErrorMessage.ShowAlways = true;
			this.toolTipErrorMessage.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
			this.toolTipErrorMessage.ToolTipTitle = Fenvevo.Host.Applications.PrinterInstallationWizard.Resources.StringResources.Unacceptable_Character;
			// 
			// pnlEnumeration
			// 
			this.pnlEnumeration.Controls.Add(this.lsvEnumeration);
			this.pnlEnumeration.Controls.Add(this.lblSepForm);
			this.pnlEnumeration.Controls.Add(this.btnApply);
			this.pnlEnumeration.Controls.Add(this.txtEnumeratedValue);
			this.pnlEnumeration.Controls.Add(this.lblEnumeratedValue);
			this.pnlEnumeration.Controls.Add(this.lblMediaSourceEnum);
			resources.ApplyResources(this.pnlEnumeration, "pnlEnumeration");
			this.pnlEnumeration.Name = "pnlEnumeration";
			// 
			// lsvEnumeration
			// 
			this.lsvEnumeration.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lsvEnumeration.BackColor = System.Drawing.Color.White;
			this.lsvEnumeration.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
						this.clmhName,
						this.clmhValue});
			this.lsvEnumeration.FullRowSelect = true;
			this.lsvEnumeration.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lsvEnumeration.HideSelection = false;
			resources.ApplyResources(this.lsvEnumeration, "lsvEnumeration");
			this.lsvEnumeration.MultiSelect = false;
			this.lsvEnumeration.Name = "lsvEnumeration";
			this.lsvEnumeration.UseCompatibleStateImageBehavior = false;
			this.lsvEnumeration.View = System.Windows.Forms.View.Details;
			this.lsvEnumeration.SelectedIndexChanged += new System.EventHandler(this.ListViewEnumerationSelectedIndexChanged);
			// 
			// clmhName
			// 
			resources.ApplyResources(this.clmhName, "clmhName");
			// 
			// clmhValue
			// 
			resources.ApplyResources(this.clmhValue, "clmhValue");
			// 
			// lblSepForm
			// 
			this.lblSepForm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.lblSepForm, "lblSepForm");
			this.lblSepForm.Name = "lblSepForm";
			// 
			// btnApply
			// 
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.Name = "btnApply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.ButtonApplyClick);
			// 
			// txtEnumeratedValue
			// 
			resources.ApplyResources(this.txtEnumeratedValue, "txtEnumeratedValue");
			this.txtEnumeratedValue.Name = "txtEnumeratedValue";
			this.txtEnumeratedValue.TextChanged += new System.EventHandler(this.TextBoxEnumeratedValueTextChanged);
			this.txtEnumeratedValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxEnumeratedValueKeyPress);
			// 
			// lblEnumeratedValue
			// 
			resources.ApplyResources(this.lblEnumeratedValue, "lblEnumeratedValue");
			this.lblEnumeratedValue.Name = "lblEnumeratedValue";
			// 
			// lblMediaSourceEnum
			// 
			resources.ApplyResources(this.lblMediaSourceEnum, "lblMediaSourceEnum");
			this.lblMediaSourceEnum.Name = "lblMediaSourceEnum";
			// 
			// pnlCheckBoxes
			// 
			this.pnlCheckBoxes.Controls.Add(this.chkCombineSource);
			this.pnlCheckBoxes.Controls.Add(this.chkIgnoreAppCollation);
			this.pnlCheckBoxes.Controls.Add(this.chkDisableFaceUp);
			resources.ApplyResources(this.pnlCheckBoxes, "pnlCheckBoxes");
			this.pnlCheckBoxes.Name = "pnlCheckBoxes";
			// 
			// chkCombineSource
			// 
			resources.ApplyResources(this.chkCombineSource, "chkCombineSource");
			this.chkCombineSource.Name = "chkCombineSource";
			this.chkCombineSource.UseVisualStyleBackColor = true;
			// 
			// chkIgnoreAppCollation
			// 
			resources.ApplyResources(this.chkIgnoreAppCollation, "chkIgnoreAppCollation");
			this.chkIgnoreAppCollation.Name = "chkIgnoreAppCollation";
			this.chkIgnoreAppCollation.UseVisualStyleBackColor = true;
			// 
			// chkDisableFaceUp
			// 
			resources.ApplyResources(this.chkDisableFaceUp, "chkDisableFaceUp");
			this.chkDisableFaceUp.Name = "chkDisableFaceUp";
			this.chkDisableFaceUp.UseVisualStyleBackColor = true;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.cbReserToDefault);
			this.pnlButtons.Controls.Add(this.btnOk);
			this.pnlButtons.Controls.Add(this.btnCancel);
			resources.ApplyResources(this.pnlButtons, "pnlButtons");
			this.pnlButtons.Name = "pnlButtons";
			// 
			// cbReserToDefault
			// 
			resources.ApplyResources(this.cbReserToDefault, "cbReserToDefault");
			this.cbReserToDefault.Name = "cbReserToDefault";
			this.cbReserToDefault.UseVisualStyleBackColor = true;
			this.cbReserToDefault.CheckedChanged += new System.EventHandler(this.cbReserToDefault_CheckedChanged);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.ButtonOkClick);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// toolTipWrongValue
			// 
			this.toolTipWrongValue.IsBalloon = true;
			this.toolTipWrongValue.ShowAlways = true;
			this.toolTipWrongValue.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Warning;
			this.toolTipWrongValue.ToolTipTitle = "Unacceptable Value";
			// 
			// CompatibilitySettings
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.pnlCheckBoxes);
			this.Controls.Add(this.pnlEnumeration);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompatibilitySettings";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.CompatibilitySettingsLoad);
			this.pnlEnumeration.ResumeLayout(false);
			this.pnlEnumeration.PerformLayout();
			this.pnlCheckBoxes.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
