namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	partial class MultiSetting
	{
		private System.ComponentModel.IContainer components;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiSetting));
			this.buttonOpenSetting = new System.Windows.Forms.Button();
			this.buttonSavesetting = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.folderBrowserKPX = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.checkBoxOutput = new System.Windows.Forms.CheckBox();
			this.checkboxSecurity = new System.Windows.Forms.CheckBox();
			this.checkboxColorOptimizier = new System.Windows.Forms.CheckBox();
			this.comboBoxDefault = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxComments = new System.Windows.Forms.TextBox();
			this.labelComments = new System.Windows.Forms.Label();
			this.lblPlugin = new System.Windows.Forms.Label();
			this.lblAllSelectedDevices = new System.Windows.Forms.Label();
			this.cbx_knpm = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// buttonOpenSetting
			// 
			resources.ApplyResources(this.buttonOpenSetting, "buttonOpenSetting");
			this.buttonOpenSetting.Name = "buttonOpenSetting";
			this.buttonOpenSetting.UseVisualStyleBackColor = true;
			this.buttonOpenSetting.Click += new System.EventHandler(this.ButtonOpenSettingClick);
			// 
			// buttonSavesetting
			// 
			resources.ApplyResources(this.buttonSavesetting, "buttonSavesetting");
			this.buttonSavesetting.Name = "buttonSavesetting";
			this.buttonSavesetting.UseVisualStyleBackColor = true;
			this.buttonSavesetting.Click += new System.EventHandler(this.ButtonSaveSettingClick);
			// 
			// buttonApply
			// 
			this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonApply, "buttonApply");
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new System.EventHandler(this.ButtonApplyClick);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "kpx";
			this.openFileDialog1.FileName = "openFileDialog1";
			resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
			// 
			// checkBoxOutput
			// 
			resources.ApplyResources(this.checkBoxOutput, "checkBoxOutput");
			this.checkBoxOutput.Name = "checkBoxOutput";
			this.checkBoxOutput.UseVisualStyleBackColor = true;
			// 
			// checkboxSecurity
			// 
			resources.ApplyResources(this.checkboxSecurity, "checkboxSecurity");
			this.checkboxSecurity.Name = "checkboxSecurity";
			this.checkboxSecurity.UseVisualStyleBackColor = true;
			// 
			// checkboxColorOptimizier
			// 
			resources.ApplyResources(this.checkboxColorOptimizier, "checkboxColorOptimizier");
			this.checkboxColorOptimizier.Name = "checkboxColorOptimizier";
			this.checkboxColorOptimizier.UseVisualStyleBackColor = true;
			// 
			// comboBoxDefault
			// 
			this.comboBoxDefault.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDefault.FormattingEnabled = true;
			this.comboBoxDefault.Items.AddRange(new object[] {
			resources.GetString("comboBoxDefault.Items"),
			resources.GetString("comboBoxDefault.Items1")});
			resources.ApplyResources(this.comboBoxDefault, "comboBoxDefault");
			this.comboBoxDefault.Name = "comboBoxDefault";
			this.comboBoxDefault.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDefaultSelectedIndexChanged);
			this.comboBoxDefault.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ComboBoxDefaultKeyDown);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// textBoxComments
			// 
			resources.ApplyResources(this.textBoxComments, "textBoxComments");
			this.textBoxComments.Name = "textBoxComments";
			// 
			// labelComments
			// 
			resources.ApplyResources(this.labelComments, "labelComments");
			this.labelComments.Name = "labelComments";
			// 
			// lblPlugin
			// 
			resources.ApplyResources(this.lblPlugin, "lblPlugin");
			this.lblPlugin.Name = "lblPlugin";
			// 
			// lblAllSelectedDevices
			// 
			resources.ApplyResources(this.lblAllSelectedDevices, "lblAllSelectedDevices");
			this.lblAllSelectedDevices.Name = "lblAllSelectedDevices";
			// 
			// cbx_knpm
			// 
			resources.ApplyResources(this.cbx_knpm, "cbx_knpm");
			this.cbx_knpm.Name = "cbx_knpm";
			this.cbx_knpm.UseVisualStyleBackColor = true;
			// 
			// MultiSetting
			// 
			this.AcceptButton = this.buttonApply;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.cbx_knpm);
			this.Controls.Add(this.lblAllSelectedDevices);
			this.Controls.Add(this.lblPlugin);
			this.Controls.Add(this.checkboxColorOptimizier);
			this.Controls.Add(this.checkboxSecurity);
			this.Controls.Add(this.checkBoxOutput);
			this.Controls.Add(this.comboBoxDefault);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxComments);
			this.Controls.Add(this.labelComments);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.buttonSavesetting);
			this.Controls.Add(this.buttonOpenSetting);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MultiSetting";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.MultiSettingLoad);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button buttonOpenSetting;
		private System.Windows.Forms.Button buttonSavesetting;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserKPX;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ComboBox comboBoxDefault;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxComments;
		private System.Windows.Forms.Label labelComments;
		private System.Windows.Forms.CheckBox checkBoxOutput;
		private System.Windows.Forms.CheckBox checkboxSecurity;
		private System.Windows.Forms.CheckBox checkboxColorOptimizier;
		private System.Windows.Forms.Label lblPlugin;
		private System.Windows.Forms.Label lblAllSelectedDevices;
	}
}
