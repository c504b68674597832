namespace SELLELOR.Applications.FrontPanelTemplate.GUI
{
    partial class FrontPanelTemplateDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrontPanelTemplateDlg));
            this.dataGridView_WorkflowSettings = new System.Windows.Forms.DataGridView();
            this.Column_WorkflowNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_WorkflowName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_OwnerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControl_workflow = new System.Windows.Forms.TabControl();
            this.button_NewWorkflow = new System.Windows.Forms.Button();
            this.button_ApplyToList = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.tabPage_General = new System.Windows.Forms.TabPage();
            this.tabPage_Destination = new System.Windows.Forms.TabPage();
            this.tabPage_Scan = new System.Windows.Forms.TabPage();
            this.label_WorkflowNumber = new System.Windows.Forms.Label();
            this.textBox_WorkflowNumber = new System.Windows.Forms.TextBox();
            this.label_WorkflowName = new System.Windows.Forms.Label();
            this.textBox_WorkflowName = new System.Windows.Forms.TextBox();
            this.label_OwnerName = new System.Windows.Forms.Label();
            this.textBox_OwnerName = new System.Windows.Forms.TextBox();
            this.label_Access = new System.Windows.Forms.Label();
            this.radioButton_AccessFree = new System.Windows.Forms.RadioButton();
            this.radioButton_AccessPassword = new System.Windows.Forms.RadioButton();
            this.label_Password = new System.Windows.Forms.Label();
            this.textBox_Password = new System.Windows.Forms.TextBox();
            this.label_IPaddress = new System.Windows.Forms.Label();
            this.textBox_IPaddress = new System.Windows.Forms.TextBox();
            this.label_ShareFolder = new System.Windows.Forms.Label();
            this.textBox_ShareFolder = new System.Windows.Forms.TextBox();
            this.label_LoginUserName = new System.Windows.Forms.Label();
            this.textBox_LoginUserName = new System.Windows.Forms.TextBox();
            this.label_LoginPassword = new System.Windows.Forms.Label();
            this.textBox_LoginPassword = new System.Windows.Forms.TextBox();
            this.label_Resolution = new System.Windows.Forms.Label();
            this.comboBox_Resolution = new System.Windows.Forms.ComboBox();
            this.label_FileName = new System.Windows.Forms.Label();
            this.textBox_FileName = new System.Windows.Forms.TextBox();
            this.label_OutputByPage = new System.Windows.Forms.Label();
            this.panel_OutputByPage = new System.Windows.Forms.Panel();
            this.radioButtonOutputByPageOn = new System.Windows.Forms.RadioButton();
            this.radioButtonOutputByPageOff = new System.Windows.Forms.RadioButton();
            this.label_ContinuousScan = new System.Windows.Forms.Label();
            this.panel_ContinuousScan = new System.Windows.Forms.Panel();
            this.radioButtonContinuousScanOn = new System.Windows.Forms.RadioButton();
            this.radioButtonContinuousScanOff = new System.Windows.Forms.RadioButton();
            this.label_FileType_BW = new System.Windows.Forms.Label();
            this.comboBox_FileType_BW = new System.Windows.Forms.ComboBox();
            this.label_OriQuality_BW = new System.Windows.Forms.Label();
            this.comboBox_OriQuality_BW = new System.Windows.Forms.ComboBox();
            this.label_FileType_Color = new System.Windows.Forms.Label();
            this.comboBox_filetype_Color = new System.Windows.Forms.ComboBox();
            this.label_Quality_Color = new System.Windows.Forms.Label();
            this.comboBox_quality_Color = new System.Windows.Forms.ComboBox();
            this.workflowSettingsDataSet = new SELLELOR.Applications.FrontPanelTemplate.WorkflowSettingsDataSet();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_WorkflowSettings)).BeginInit();
            this.tabControl_workflow.SuspendLayout();
            this.tabPage_General.SuspendLayout();
            this.tabPage_Destination.SuspendLayout();
            this.tabPage_Scan.SuspendLayout();
            this.panel_OutputByPage.SuspendLayout();
            this.panel_ContinuousScan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.workflowSettingsDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView_WorkflowSettings
            // 
            this.dataGridView_WorkflowSettings.AllowUserToAddRows = false;
            this.dataGridView_WorkflowSettings.AllowUserToDeleteRows = false;
            this.dataGridView_WorkflowSettings.AllowUserToResizeRows = false;
            this.dataGridView_WorkflowSettings.AutoGenerateColumns = false;
            this.dataGridView_WorkflowSettings.MultiSelect = false;
            this.dataGridView_WorkflowSettings.ReadOnly = true;
            this.dataGridView_WorkflowSettings.RowHeadersVisible = false;
            this.dataGridView_WorkflowSettings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_WorkflowSettings.DataMember = "DataTable1";
            this.dataGridView_WorkflowSettings.DataSource = this.workflowSettingsDataSet;
            this.dataGridView_WorkflowSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_WorkflowNumber,
            this.Column_WorkflowName,
            this.Column_OwnerName});
            resources.ApplyResources(this.dataGridView_WorkflowSettings, "dataGridView_WorkflowSettings");
            this.dataGridView_WorkflowSettings.Name = "dataGridView_WorkflowSettings";
            this.dataGridView_WorkflowSettings.TabIndex = 0;
            this.dataGridView_WorkflowSettings.SelectionChanged += new System.EventHandler(this.dataGridView_WorkflowSettings_SelectionChanged);
            this.dataGridView_WorkflowSettings.Click += new System.EventHandler(this.dataGridView_WorkflowSettings_Click);
            this.dataGridView_WorkflowSettings.Click += new System.EventHandler(this.dataGridView_WorkflowSettings_ClickDone);
            this.dataGridView_WorkflowSettings.Enter += new System.EventHandler(this.dataGridView_WorkflowSettings_Enter);
            // 
            // tabControl_workflow
            // 
            this.tabControl_workflow.Controls.Add(this.tabPage_General);
            this.tabControl_workflow.Controls.Add(this.tabPage_Destination);
            this.tabControl_workflow.Controls.Add(this.tabPage_Scan);
            resources.ApplyResources(this.tabControl_workflow, "tabControl_workflow");
            this.tabControl_workflow.Name = "tabControl_workflow";
            this.tabControl_workflow.TabIndex = 1;
            // 
            // button_NewWorkflow
            // 
            resources.ApplyResources(this.button_NewWorkflow, "button_NewWorkflow");
            this.button_NewWorkflow.Name = "button_NewWorkflow";
            this.button_NewWorkflow.TabIndex = 2;
            this.button_NewWorkflow.Click += new System.EventHandler(this.button_NewWorkflow_Click);
            // 
            // button_ApplyToList
            // 
            resources.ApplyResources(this.button_ApplyToList, "button_ApplyToList");
            this.button_ApplyToList.Name = "button_ApplyToList";
            this.button_ApplyToList.TabIndex = 3;
            this.button_ApplyToList.Click += new System.EventHandler(this.button_ApplyToList_Click);
            // 
            // button_Close
            // 
            this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_Close, "button_Close");
            this.button_Close.Name = "button_Close";
            this.button_Close.TabIndex = 4;
            // 
            // tabPage_General
            // 
            this.tabPage_General.UseVisualStyleBackColor = true;
            this.tabPage_General.Controls.Add(this.label_WorkflowNumber);
            this.tabPage_General.Controls.Add(this.textBox_WorkflowNumber);
            this.tabPage_General.Controls.Add(this.label_WorkflowName);
            this.tabPage_General.Controls.Add(this.textBox_WorkflowName);
            this.tabPage_General.Controls.Add(this.label_OwnerName);
            this.tabPage_General.Controls.Add(this.textBox_OwnerName);
            this.tabPage_General.Controls.Add(this.label_Access);
            this.tabPage_General.Controls.Add(this.radioButton_AccessFree);
            this.tabPage_General.Controls.Add(this.radioButton_AccessPassword);
            this.tabPage_General.Controls.Add(this.label_Password);
            this.tabPage_General.Controls.Add(this.textBox_Password);
            resources.ApplyResources(this.tabPage_General, "tabPage_General");
            this.tabPage_General.Name = "tabPage_General";
            this.tabPage_General.TabIndex = 0;
            // 
            // tabPage_Destination
            // 
            this.tabPage_Destination.UseVisualStyleBackColor = true;
            this.tabPage_Destination.Controls.Add(this.label_IPaddress);
            this.tabPage_Destination.Controls.Add(this.textBox_IPaddress);
            this.tabPage_Destination.Controls.Add(this.label_ShareFolder);
            this.tabPage_Destination.Controls.Add(this.textBox_ShareFolder);
            this.tabPage_Destination.Controls.Add(this.label_LoginUserName);
            this.tabPage_Destination.Controls.Add(this.textBox_LoginUserName);
            this.tabPage_Destination.Controls.Add(this.label_LoginPassword);
            this.tabPage_Destination.Controls.Add(this.textBox_LoginPassword);
            resources.ApplyResources(this.tabPage_Destination, "tabPage_Destination");
            this.tabPage_Destination.Name = "tabPage_Destination";
            this.tabPage_Destination.TabIndex = 1;
            // 
            // tabPage_Scan
            // 
            this.tabPage_Scan.UseVisualStyleBackColor = true;
            this.tabPage_Scan.Controls.Add(this.label_Resolution);
            this.tabPage_Scan.Controls.Add(this.comboBox_Resolution);
            this.tabPage_Scan.Controls.Add(this.label_FileName);
            this.tabPage_Scan.Controls.Add(this.textBox_FileName);
            this.tabPage_Scan.Controls.Add(this.label_OutputByPage);
            this.tabPage_Scan.Controls.Add(this.panel_OutputByPage);
            this.tabPage_Scan.Controls.Add(this.label_ContinuousScan);
            this.tabPage_Scan.Controls.Add(this.panel_ContinuousScan);
            this.tabPage_Scan.Controls.Add(this.label_FileType_BW);
            this.tabPage_Scan.Controls.Add(this.comboBox_FileType_BW);
            this.tabPage_Scan.Controls.Add(this.label_OriQuality_BW);
            this.tabPage_Scan.Controls.Add(this.comboBox_OriQuality_BW);
            this.tabPage_Scan.Controls.Add(this.label_FileType_Color);
            this.tabPage_Scan.Controls.Add(this.comboBox_filetype_Color);
            this.tabPage_Scan.Controls.Add(this.label_Quality_Color);
            this.tabPage_Scan.Controls.Add(this.comboBox_quality_Color);
            resources.ApplyResources(this.tabPage_Scan, "tabPage_Scan");
            this.tabPage_Scan.Name = "tabPage_Scan";
            this.tabPage_Scan.TabIndex = 2;
            // 
            // label_WorkflowNumber
            // 
            resources.ApplyResources(this.label_WorkflowNumber, "label_WorkflowNumber");
            this.label_WorkflowNumber.Name = "label_WorkflowNumber";
            this.label_WorkflowNumber.TabIndex = 0;
            // 
            // textBox_WorkflowNumber
            // 
            this.textBox_WorkflowNumber.ReadOnly = true;
            resources.ApplyResources(this.textBox_WorkflowNumber, "textBox_WorkflowNumber");
            this.textBox_WorkflowNumber.Name = "textBox_WorkflowNumber";
            this.textBox_WorkflowNumber.TabIndex = 1;
            // 
            // label_WorkflowName
            // 
            resources.ApplyResources(this.label_WorkflowName, "label_WorkflowName");
            this.label_WorkflowName.Name = "label_WorkflowName";
            this.label_WorkflowName.TabIndex = 2;
            // 
            // textBox_WorkflowName
            // 
            resources.ApplyResources(this.textBox_WorkflowName, "textBox_WorkflowName");
            this.textBox_WorkflowName.Name = "textBox_WorkflowName";
            this.textBox_WorkflowName.TabIndex = 3;
            this.textBox_WorkflowName.TextChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // label_OwnerName
            // 
            resources.ApplyResources(this.label_OwnerName, "label_OwnerName");
            this.label_OwnerName.Name = "label_OwnerName";
            this.label_OwnerName.TabIndex = 4;
            // 
            // textBox_OwnerName
            // 
            resources.ApplyResources(this.textBox_OwnerName, "textBox_OwnerName");
            this.textBox_OwnerName.Name = "textBox_OwnerName";
            this.textBox_OwnerName.TabIndex = 5;
            this.textBox_OwnerName.TextChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // label_Access
            // 
            resources.ApplyResources(this.label_Access, "label_Access");
            this.label_Access.Name = "label_Access";
            this.label_Access.TabIndex = 6;
            // 
            // radioButton_AccessFree
            // 
            this.radioButton_AccessFree.Checked = true;
            this.radioButton_AccessFree.TabStop = true;
            resources.ApplyResources(this.radioButton_AccessFree, "radioButton_AccessFree");
            this.radioButton_AccessFree.Name = "radioButton_AccessFree";
            this.radioButton_AccessFree.TabIndex = 7;
            // 
            // radioButton_AccessPassword
            // 
            resources.ApplyResources(this.radioButton_AccessPassword, "radioButton_AccessPassword");
            this.radioButton_AccessPassword.Name = "radioButton_AccessPassword";
            this.radioButton_AccessPassword.TabIndex = 8;
            this.radioButton_AccessPassword.CheckedChanged += new System.EventHandler(this.workflowItem_Changed);
            this.radioButton_AccessPassword.CheckedChanged += new System.EventHandler(this.radioButton_AccessPassword_CheckedChanged);
            // 
            // label_Password
            // 
            resources.ApplyResources(this.label_Password, "label_Password");
            this.label_Password.Name = "label_Password";
            this.label_Password.TabIndex = 9;
            // 
            // textBox_Password
            // 
            this.textBox_Password.Enabled = false;
            this.textBox_Password.UseSystemPasswordChar = true;
            resources.ApplyResources(this.textBox_Password, "textBox_Password");
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.TabIndex = 10;
            this.textBox_Password.TextChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // label_IPaddress
            // 
            resources.ApplyResources(this.label_IPaddress, "label_IPaddress");
            this.label_IPaddress.Name = "label_IPaddress";
            this.label_IPaddress.TabIndex = 0;
            // 
            // textBox_IPaddress
            // 
            resources.ApplyResources(this.textBox_IPaddress, "textBox_IPaddress");
            this.textBox_IPaddress.Name = "textBox_IPaddress";
            this.textBox_IPaddress.TabIndex = 1;
            this.textBox_IPaddress.TextChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // label_ShareFolder
            // 
            resources.ApplyResources(this.label_ShareFolder, "label_ShareFolder");
            this.label_ShareFolder.Name = "label_ShareFolder";
            this.label_ShareFolder.TabIndex = 2;
            // 
            // textBox_ShareFolder
            // 
            resources.ApplyResources(this.textBox_ShareFolder, "textBox_ShareFolder");
            this.textBox_ShareFolder.Name = "textBox_ShareFolder";
            this.textBox_ShareFolder.TabIndex = 3;
            this.textBox_ShareFolder.TextChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // label_LoginUserName
            // 
            resources.ApplyResources(this.label_LoginUserName, "label_LoginUserName");
            this.label_LoginUserName.Name = "label_LoginUserName";
            this.label_LoginUserName.TabIndex = 4;
            // 
            // textBox_LoginUserName
            // 
            resources.ApplyResources(this.textBox_LoginUserName, "textBox_LoginUserName");
            this.textBox_LoginUserName.Name = "textBox_LoginUserName";
            this.textBox_LoginUserName.TabIndex = 5;
            this.textBox_LoginUserName.TextChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // label_LoginPassword
            // 
            resources.ApplyResources(this.label_LoginPassword, "label_LoginPassword");
            this.label_LoginPassword.Name = "label_LoginPassword";
            this.label_LoginPassword.TabIndex = 6;
            // 
            // textBox_LoginPassword
            // 
            this.textBox_LoginPassword.UseSystemPasswordChar = true;
            resources.ApplyResources(this.textBox_LoginPassword, "textBox_LoginPassword");
            this.textBox_LoginPassword.Name = "textBox_LoginPassword";
            this.textBox_LoginPassword.TabIndex = 7;
            this.textBox_LoginPassword.TextChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // label_Resolution
            // 
            resources.ApplyResources(this.label_Resolution, "label_Resolution");
            this.label_Resolution.Name = "label_Resolution";
            this.label_Resolution.TabIndex = 0;
            // 
            // comboBox_Resolution
            // 
            this.comboBox_Resolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Resolution.Items.AddRange(new object[] {
            resources.GetString("comboBox_Resolution.Items"),
            resources.GetString("comboBox_Resolution.Items1"),
            resources.GetString("comboBox_Resolution.Items2"),
            resources.GetString("comboBox_Resolution.Items3")});
            resources.ApplyResources(this.comboBox_Resolution, "comboBox_Resolution");
            this.comboBox_Resolution.Name = "comboBox_Resolution";
            this.comboBox_Resolution.TabIndex = 1;
            this.comboBox_Resolution.SelectedIndexChanged += new System.EventHandler(this.workflowItem_Changed);
            this.comboBox_Resolution.EnabledChanged += new System.EventHandler(this.comboBox_Resolution_EnabledChanged);
            // 
            // label_FileName
            // 
            resources.ApplyResources(this.label_FileName, "label_FileName");
            this.label_FileName.Name = "label_FileName";
            this.label_FileName.TabIndex = 2;
            // 
            // textBox_FileName
            // 
            resources.ApplyResources(this.textBox_FileName, "textBox_FileName");
            this.textBox_FileName.Name = "textBox_FileName";
            this.textBox_FileName.TabIndex = 3;
            this.textBox_FileName.TextChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // label_OutputByPage
            // 
            resources.ApplyResources(this.label_OutputByPage, "label_OutputByPage");
            this.label_OutputByPage.Name = "label_OutputByPage";
            this.label_OutputByPage.TabIndex = 4;
            // 
            // panel_OutputByPage
            // 
            this.panel_OutputByPage.Controls.Add(this.radioButtonOutputByPageOn);
            this.panel_OutputByPage.Controls.Add(this.radioButtonOutputByPageOff);
            resources.ApplyResources(this.panel_OutputByPage, "panel_OutputByPage");
            this.panel_OutputByPage.Name = "panel_OutputByPage";
            this.panel_OutputByPage.TabIndex = 5;
            // 
            // radioButtonOutputByPageOn
            // 
            resources.ApplyResources(this.radioButtonOutputByPageOn, "radioButtonOutputByPageOn");
            this.radioButtonOutputByPageOn.Name = "radioButtonOutputByPageOn";
            this.radioButtonOutputByPageOn.TabIndex = 0;
            this.radioButtonOutputByPageOn.CheckedChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // radioButtonOutputByPageOff
            // 
            this.radioButtonOutputByPageOff.Checked = true;
            this.radioButtonOutputByPageOff.TabStop = true;
            resources.ApplyResources(this.radioButtonOutputByPageOff, "radioButtonOutputByPageOff");
            this.radioButtonOutputByPageOff.Name = "radioButtonOutputByPageOff";
            this.radioButtonOutputByPageOff.TabIndex = 1;
            // 
            // label_ContinuousScan
            // 
            resources.ApplyResources(this.label_ContinuousScan, "label_ContinuousScan");
            this.label_ContinuousScan.Name = "label_ContinuousScan";
            this.label_ContinuousScan.TabIndex = 6;
            // 
            // panel_ContinuousScan
            // 
            this.panel_ContinuousScan.Controls.Add(this.radioButtonContinuousScanOn);
            this.panel_ContinuousScan.Controls.Add(this.radioButtonContinuousScanOff);
            resources.ApplyResources(this.panel_ContinuousScan, "panel_ContinuousScan");
            this.panel_ContinuousScan.Name = "panel_ContinuousScan";
            this.panel_ContinuousScan.TabIndex = 7;
            // 
            // radioButtonContinuousScanOn
            // 
            resources.ApplyResources(this.radioButtonContinuousScanOn, "radioButtonContinuousScanOn");
            this.radioButtonContinuousScanOn.Name = "radioButtonContinuousScanOn";
            this.radioButtonContinuousScanOn.TabIndex = 0;
            this.radioButtonContinuousScanOn.CheckedChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // radioButtonContinuousScanOff
            // 
            this.radioButtonContinuousScanOff.Checked = true;
            this.radioButtonContinuousScanOff.TabStop = true;
            resources.ApplyResources(this.radioButtonContinuousScanOff, "radioButtonContinuousScanOff");
            this.radioButtonContinuousScanOff.Name = "radioButtonContinuousScanOff";
            this.radioButtonContinuousScanOff.TabIndex = 1;
            // 
            // label_FileType_BW
            // 
            resources.ApplyResources(this.label_FileType_BW, "label_FileType_BW");
            this.label_FileType_BW.Name = "label_FileType_BW";
            this.label_FileType_BW.TabIndex = 8;
            // 
            // comboBox_FileType_BW
            // 
            this.comboBox_FileType_BW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_FileType_BW.Items.AddRange(new object[] {
            resources.GetString("comboBox_FileType_BW.Items"),
            resources.GetString("comboBox_FileType_BW.Items1")});
            resources.ApplyResources(this.comboBox_FileType_BW, "comboBox_FileType_BW");
            this.comboBox_FileType_BW.Name = "comboBox_FileType_BW";
            this.comboBox_FileType_BW.TabIndex = 9;
            this.comboBox_FileType_BW.SelectedIndexChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // label_OriQuality_BW
            // 
            resources.ApplyResources(this.label_OriQuality_BW, "label_OriQuality_BW");
            this.label_OriQuality_BW.Name = "label_OriQuality_BW";
            this.label_OriQuality_BW.TabIndex = 10;
            // 
            // comboBox_OriQuality_BW
            // 
            this.comboBox_OriQuality_BW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_OriQuality_BW.Items.AddRange(new object[] {
            resources.GetString("comboBox_OriQuality_BW.Items"),
            resources.GetString("comboBox_OriQuality_BW.Items1"),
            resources.GetString("comboBox_OriQuality_BW.Items2")});
            resources.ApplyResources(this.comboBox_OriQuality_BW, "comboBox_OriQuality_BW");
            this.comboBox_OriQuality_BW.Name = "comboBox_OriQuality_BW";
            this.comboBox_OriQuality_BW.TabIndex = 11;
            this.comboBox_OriQuality_BW.SelectedIndexChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // label_FileType_Color
            // 
            resources.ApplyResources(this.label_FileType_Color, "label_FileType_Color");
            this.label_FileType_Color.Name = "label_FileType_Color";
            this.label_FileType_Color.TabIndex = 12;
            // 
            // comboBox_filetype_Color
            // 
            this.comboBox_filetype_Color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_filetype_Color.Items.AddRange(new object[] {
            resources.GetString("comboBox_filetype_Color.Items"),
            resources.GetString("comboBox_filetype_Color.Items1"),
            resources.GetString("comboBox_filetype_Color.Items2")});
            resources.ApplyResources(this.comboBox_filetype_Color, "comboBox_filetype_Color");
            this.comboBox_filetype_Color.Name = "comboBox_filetype_Color";
            this.comboBox_filetype_Color.TabIndex = 13;
            this.comboBox_filetype_Color.SelectedIndexChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // label_Quality_Color
            // 
            resources.ApplyResources(this.label_Quality_Color, "label_Quality_Color");
            this.label_Quality_Color.Name = "label_Quality_Color";
            this.label_Quality_Color.TabIndex = 14;
            // 
            // comboBox_quality_Color
            // 
            this.comboBox_quality_Color.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_quality_Color.Items.AddRange(new object[] {
            resources.GetString("comboBox_quality_Color.Items"),
            resources.GetString("comboBox_quality_Color.Items1"),
            resources.GetString("comboBox_quality_Color.Items2")});
            resources.ApplyResources(this.comboBox_quality_Color, "comboBox_quality_Color");
            this.comboBox_quality_Color.Name = "comboBox_quality_Color";
            this.comboBox_quality_Color.TabIndex = 15;
            this.comboBox_quality_Color.SelectedIndexChanged += new System.EventHandler(this.workflowItem_Changed);
            // 
            // Column_WorkflowNumber
            // 
            this.Column_WorkflowNumber.DataPropertyName = "WorkflowNumber";
            resources.ApplyResources(this.Column_WorkflowNumber, "Column_WorkflowNumber");
            this.Column_WorkflowNumber.Name = "Column_WorkflowNumber";
            this.Column_WorkflowNumber.ReadOnly = true;
            this.Column_WorkflowNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column_WorkflowNumber.Width = 45;
            // 
            // Column_WorkflowName
            // 
            this.Column_WorkflowName.DataPropertyName = "WorkflowName";
            resources.ApplyResources(this.Column_WorkflowName, "Column_WorkflowName");
            this.Column_WorkflowName.Name = "Column_WorkflowName";
            this.Column_WorkflowName.ReadOnly = true;
            this.Column_WorkflowName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column_WorkflowName.Width = 165;
            // 
            // Column_OwnerName
            // 
            this.Column_OwnerName.DataPropertyName = "OwnerName";
            resources.ApplyResources(this.Column_OwnerName, "Column_OwnerName");
            this.Column_OwnerName.Name = "Column_OwnerName";
            this.Column_OwnerName.ReadOnly = true;
            this.Column_OwnerName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column_OwnerName.Width = 115;
            // 
            // workflowSettingsDataSet
            // 
            this.workflowSettingsDataSet.DataSetName = "WorkflowSettingsDataSet";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // FrontPanelTemplateDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.button_Close;
            this.Controls.Add(this.dataGridView_WorkflowSettings);
            this.Controls.Add(this.tabControl_workflow);
            this.Controls.Add(this.button_NewWorkflow);
            this.Controls.Add(this.button_ApplyToList);
            this.Controls.Add(this.button_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrontPanelTemplateDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FrontPanelTemplateDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_WorkflowSettings)).EndInit();
            this.panel_ContinuousScan.ResumeLayout(false);
            this.panel_ContinuousScan.PerformLayout();
            this.panel_OutputByPage.ResumeLayout(false);
            this.panel_OutputByPage.PerformLayout();
            this.tabPage_Scan.ResumeLayout(false);
            this.tabPage_Scan.PerformLayout();
            this.tabPage_Destination.ResumeLayout(false);
            this.tabPage_Destination.PerformLayout();
            this.tabPage_General.ResumeLayout(false);
            this.tabPage_General.PerformLayout();
            this.tabControl_workflow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.workflowSettingsDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView_WorkflowSettings;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_WorkflowNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_WorkflowName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_OwnerName;
        private System.Windows.Forms.TabControl tabControl_workflow;
        private System.Windows.Forms.Button button_NewWorkflow;
        private System.Windows.Forms.Button button_ApplyToList;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.TabPage tabPage_General;
        private System.Windows.Forms.TabPage tabPage_Destination;
        private System.Windows.Forms.TabPage tabPage_Scan;
        private System.Windows.Forms.Label label_WorkflowNumber;
        private System.Windows.Forms.TextBox textBox_WorkflowNumber;
        private System.Windows.Forms.Label label_WorkflowName;
        private System.Windows.Forms.TextBox textBox_WorkflowName;
        private System.Windows.Forms.Label label_OwnerName;
        private System.Windows.Forms.TextBox textBox_OwnerName;
        private System.Windows.Forms.Label label_Access;
        private System.Windows.Forms.RadioButton radioButton_AccessFree;
        private System.Windows.Forms.RadioButton radioButton_AccessPassword;
        private System.Windows.Forms.Label label_Password;
        private System.Windows.Forms.TextBox textBox_Password;
        private System.Windows.Forms.Label label_IPaddress;
        private System.Windows.Forms.TextBox textBox_IPaddress;
        private System.Windows.Forms.Label label_ShareFolder;
        private System.Windows.Forms.TextBox textBox_ShareFolder;
        private System.Windows.Forms.Label label_LoginUserName;
        private System.Windows.Forms.TextBox textBox_LoginUserName;
        private System.Windows.Forms.Label label_LoginPassword;
        private System.Windows.Forms.TextBox textBox_LoginPassword;
        private System.Windows.Forms.Label label_Resolution;
        private System.Windows.Forms.ComboBox comboBox_Resolution;
        private System.Windows.Forms.Label label_FileName;
        private System.Windows.Forms.TextBox textBox_FileName;
        private System.Windows.Forms.Label label_OutputByPage;
        private System.Windows.Forms.Panel panel_OutputByPage;
        private System.Windows.Forms.RadioButton radioButtonOutputByPageOn;
        private System.Windows.Forms.RadioButton radioButtonOutputByPageOff;
        private System.Windows.Forms.Label label_ContinuousScan;
        private System.Windows.Forms.Panel panel_ContinuousScan;
        private System.Windows.Forms.RadioButton radioButtonContinuousScanOn;
        private System.Windows.Forms.RadioButton radioButtonContinuousScanOff;
        private System.Windows.Forms.Label label_FileType_BW;
        private System.Windows.Forms.ComboBox comboBox_FileType_BW;
        private System.Windows.Forms.Label label_OriQuality_BW;
        private System.Windows.Forms.ComboBox comboBox_OriQuality_BW;
        private System.Windows.Forms.Label label_FileType_Color;
        private System.Windows.Forms.ComboBox comboBox_filetype_Color;
        private System.Windows.Forms.Label label_Quality_Color;
        private System.Windows.Forms.ComboBox comboBox_quality_Color;
        private SELLELOR.Applications.FrontPanelTemplate.WorkflowSettingsDataSet workflowSettingsDataSet;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
