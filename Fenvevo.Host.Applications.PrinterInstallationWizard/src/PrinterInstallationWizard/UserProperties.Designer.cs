namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	partial class UserProperties
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Panel panelData;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOperation;
		private System.Windows.Forms.TextBox tbxUserName;
		private System.Windows.Forms.TextBox tbxLoginUserName;
		private System.Windows.Forms.Label Users;
		private System.Windows.Forms.Label label4;
		private Fenvevo.Device.Applications.CommonDeviceProperties.PasswordTextBox tbxPassword;
		private System.Windows.Forms.Label lblPassword;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserProperties));
			this.panelData = new System.Windows.Forms.Panel();
			this.tbxUserName = new System.Windows.Forms.TextBox();
			this.tbxLoginUserName = new System.Windows.Forms.TextBox();
			this.Users = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tbxPassword = new Fenvevo.Device.Applications.CommonDeviceProperties.PasswordTextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOperation = new System.Windows.Forms.Button();
			this.panelData.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelData
			// 
			resources.ApplyResources(this.panelData, "panelData");
			this.panelData.Controls.Add(this.tbxUserName);
			this.panelData.Controls.Add(this.tbxLoginUserName);
			this.panelData.Controls.Add(this.Users);
			this.panelData.Controls.Add(this.label4);
			this.panelData.Controls.Add(this.tbxPassword);
			this.panelData.Controls.Add(this.lblPassword);
			this.panelData.Name = "panelData";
			// 
			// tbxUserName
			// 
			resources.ApplyResources(this.tbxUserName, "tbxUserName");
			this.tbxUserName.Name = "tbxUserName";
			// 
			// tbxLoginUserName
			// 
			resources.ApplyResources(this.tbxLoginUserName, "tbxLoginUserName");
			this.tbxLoginUserName.Name = "tbxLoginUserName";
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
			// tbxPassword
			// 
			resources.ApplyResources(this.tbxPassword, "tbxPassword");
			this.tbxPassword.IsChanged = false;
			this.tbxPassword.Name = "tbxPassword";
			this.tbxPassword.UseSystemPasswordChar = true;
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
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOperation
			// 
			resources.ApplyResources(this.buttonOperation, "buttonOperation");
			this.buttonOperation.Name = "buttonOperation";
			this.buttonOperation.UseVisualStyleBackColor = true;
			this.buttonOperation.Click += new System.EventHandler(this.buttonOperation_Click);
			// 
			// UserProperties
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panelData);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOperation);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserProperties";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.UserProperties_Load);
			this.panelData.ResumeLayout(false);
			this.panelData.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
