namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	partial class CustomBoxProperties
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panelData;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOperation;
		private System.Windows.Forms.CheckBox cbxShareBox;
		private System.Windows.Forms.TextBox tbxUserName;
		private System.Windows.Forms.TextBox tbxBoxNumber;
		private System.Windows.Forms.Label Users;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tbxBoxName;
		private Fenvevo.Device.Applications.CommonDeviceProperties.PasswordTextBox tbxPassword;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.CheckBox cbxRequirePassword;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomBoxProperties));
			this.panelData = new System.Windows.Forms.Panel();
			this.cbxRequirePassword = new System.Windows.Forms.CheckBox();
			this.cbxShareBox = new System.Windows.Forms.CheckBox();
			this.tbxUserName = new System.Windows.Forms.TextBox();
			this.tbxBoxNumber = new System.Windows.Forms.TextBox();
			this.Users = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tbxBoxName = new System.Windows.Forms.TextBox();
			this.tbxPassword = new Fenvevo.Device.Applications.CommonDeviceProperties.PasswordTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOperation = new System.Windows.Forms.Button();
			this.panelData.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelData
			// 
			resources.ApplyResources(this.panelData, "panelData");
			this.panelData.Controls.Add(this.cbxRequirePassword);
			this.panelData.Controls.Add(this.cbxShareBox);
			this.panelData.Controls.Add(this.tbxUserName);
			this.panelData.Controls.Add(this.tbxBoxNumber);
			this.panelData.Controls.Add(this.Users);
			this.panelData.Controls.Add(this.label4);
			this.panelData.Controls.Add(this.tbxBoxName);
			this.panelData.Controls.Add(this.tbxPassword);
			this.panelData.Controls.Add(this.label1);
			this.panelData.Controls.Add(this.lblPassword);
			this.panelData.Name = "panelData";
			// 
			// cbxRequirePassword
			// 
			resources.ApplyResources(this.cbxRequirePassword, "cbxRequirePassword");
			this.cbxRequirePassword.Name = "cbxRequirePassword";
			this.cbxRequirePassword.UseVisualStyleBackColor = true;
			this.cbxRequirePassword.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
			// 
			// cbxShareBox
			// 
			resources.ApplyResources(this.cbxShareBox, "cbxShareBox");
			this.cbxShareBox.Name = "cbxShareBox";
			this.cbxShareBox.UseVisualStyleBackColor = true;
			this.cbxShareBox.CheckedChanged += new System.EventHandler(this.CheckBoxCheckedChanged);
			// 
			// tbxUserName
			// 
			resources.ApplyResources(this.tbxUserName, "tbxUserName");
			this.tbxUserName.Name = "tbxUserName";
			// 
			// tbxBoxNumber
			// 
			resources.ApplyResources(this.tbxBoxNumber, "tbxBoxNumber");
			this.tbxBoxNumber.Name = "tbxBoxNumber";
			this.tbxBoxNumber.Leave += new System.EventHandler(this.TextBoxNumberLeave);
			// 
			// Users
			// 
			resources.ApplyResources(this.Users, "Users");
			this.Users.Name = "Users";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// tbxBoxName
			// 
			resources.ApplyResources(this.tbxBoxName, "tbxBoxName");
			this.tbxBoxName.Name = "tbxBoxName";
			// 
			// tbxPassword
			// 
			resources.ApplyResources(this.tbxPassword, "tbxPassword");
			this.tbxPassword.IsChanged = false;
			this.tbxPassword.Name = "tbxPassword";
			this.tbxPassword.UseSystemPasswordChar = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// lblPassword
			// 
			resources.ApplyResources(this.lblPassword, "lblPassword");
			this.lblPassword.Name = "lblPassword";
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
			// 
			// buttonOperation
			// 
			resources.ApplyResources(this.buttonOperation, "buttonOperation");
			this.buttonOperation.Name = "buttonOperation";
			this.buttonOperation.UseVisualStyleBackColor = true;
			this.buttonOperation.Click += new System.EventHandler(this.ButtonOperationClick);
			// 
			// CustomBoxProperties
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panelData);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOperation);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomBoxProperties";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.CustomBoxPropertiesLoad);
			this.panelData.ResumeLayout(false);
			this.panelData.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
