namespace Fenvevo.Account.Applications.AccountInfoExport.CounterSummary
{
    public partial class CounterSummary
    {
        #region Variable Declaration - Constants
        
        private static string FaxTransmissionTimeFormat = "{0:D3}h{1:D2}m{2:D2}s";

        #endregion

        #region Variable Declaration - Objects

        private System.Windows.Forms.BindingSource counterSummaryBS;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Label lblAccountsAllowed;
        private System.Windows.Forms.Button btnCLose;
        private System.Windows.Forms.Panel panelData;
        private System.Windows.Forms.DataGridView dGVCounterSummary;
        private Fenvevo.Account.Applications.AccountInfo.AccountType type;
        private string statusConst;
        private string dbConstId;
        private string constId;
        private string totalConst;
        private System.Collections.Generic.Dictionary<string, int> lstColumnWidth;
        private System.Text.StringBuilder searchCriteria;
        private string sortColumn;
        private bool sortAscending;
        private System.Collections.Generic.List<string> sDisplayColumns;
        private System.Data.DataTable CurrentTable;
        private System.Windows.Forms.Button btExport;
        private System.Windows.Forms.SaveFileDialog sFDExport;
        private System.ComponentModel.IContainer components = null;
        private log4net.ILog logger = log4net.LogManager.GetLogger("fenvevo.log");
        #endregion
        #region Variable Declaration - Simple Types
        private string prevColumn = " ";
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CounterSummary));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.counterSummaryBS = new System.Windows.Forms.BindingSource(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelControl = new System.Windows.Forms.Panel();
            this.btExport = new System.Windows.Forms.Button();
            this.lblAccountsAllowed = new System.Windows.Forms.Label();
            this.btnCLose = new System.Windows.Forms.Button();
            this.panelData = new System.Windows.Forms.Panel();
            this.dGVCounterSummary = new System.Windows.Forms.DataGridView();
            this.sFDExport = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.counterSummaryBS)).BeginInit();
            this.panelControl.SuspendLayout();
            this.panelData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGVCounterSummary)).BeginInit();
            this.SuspendLayout();
            // 
            // counterSummaryBS
            // 
            this.counterSummaryBS.DataMember = "Accounts";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "device_status_ready.png");
            this.imageList.Images.SetKeyName(1, "device_status_warning.png");
            this.imageList.Images.SetKeyName(2, "device_status_error.png");
            this.imageList.Images.SetKeyName(3, "device_status_disconnected.png");
            this.imageList.Images.SetKeyName(4, "device_status_busy.png");
            this.imageList.Images.SetKeyName(5, "device_status_unmanaged.png");
            // 
            // panelControl
            // 
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Controls.Add(this.btExport);
            this.panelControl.Controls.Add(this.lblAccountsAllowed);
            this.panelControl.Controls.Add(this.btnCLose);
            this.panelControl.Name = "panelControl";
            // 
            // btExport
            // 
            resources.ApplyResources(this.btExport, "btExport");
            this.btExport.Name = "btExport";
            this.btExport.UseVisualStyleBackColor = true;
            this.btExport.Click += new System.EventHandler(this.btExport_Click);
            // 
            // lblAccountsAllowed
            // 
            resources.ApplyResources(this.lblAccountsAllowed, "lblAccountsAllowed");
            this.lblAccountsAllowed.Name = "lblAccountsAllowed";
            // 
            // btnCLose
            // 
            resources.ApplyResources(this.btnCLose, "btnCLose");
            this.btnCLose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCLose.Name = "btnCLose";
            this.btnCLose.UseVisualStyleBackColor = true;
            this.btnCLose.Click += new System.EventHandler(this.btnCLose_Click);
            // 
            // panelData
            // 
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Controls.Add(this.dGVCounterSummary);
            this.panelData.Name = "panelData";
            // 
            // dGVCounterSummary
            // 
            this.dGVCounterSummary.AllowUserToAddRows = false;
            this.dGVCounterSummary.AllowUserToDeleteRows = false;
            this.dGVCounterSummary.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(2);
            this.dGVCounterSummary.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dGVCounterSummary, "dGVCounterSummary");
            this.dGVCounterSummary.AutoGenerateColumns = false;
            this.dGVCounterSummary.BackgroundColor = System.Drawing.Color.White;
            this.dGVCounterSummary.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dGVCounterSummary.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dGVCounterSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGVCounterSummary.DataSource = this.counterSummaryBS;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dGVCounterSummary.DefaultCellStyle = dataGridViewCellStyle3;
            this.dGVCounterSummary.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dGVCounterSummary.GridColor = System.Drawing.Color.LightGray;
            this.dGVCounterSummary.MinimumSize = new System.Drawing.Size(160, 20);
            this.dGVCounterSummary.Name = "dGVCounterSummary";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dGVCounterSummary.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dGVCounterSummary.RowHeadersVisible = false;
            this.dGVCounterSummary.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle5.Padding = new System.Windows.Forms.Padding(2);
            this.dGVCounterSummary.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dGVCounterSummary.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dGVCounterSummary.ShowCellErrors = false;
            this.dGVCounterSummary.ShowEditingIcon = false;
            this.dGVCounterSummary.ShowRowErrors = false;
            this.dGVCounterSummary.StandardTab = true;
            this.dGVCounterSummary.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dGVCounterSummary_CellMouseClick);
            this.dGVCounterSummary.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dGVCounterSummary_ColumnHeaderMouseClick);
            this.dGVCounterSummary.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dGVCounterSummary_CellFormatting);
            this.dGVCounterSummary.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dGVCounterSummary_DataBindingComplete);
            this.dGVCounterSummary.SelectionChanged += new System.EventHandler(this.dGVCounterSummary_SelectionChanged);
            // 
            // sFDExport
            // 
            resources.ApplyResources(this.sFDExport, "sFDExport");
            // 
            // CounterSummary
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.panelControl);
            this.Name = "CounterSummary";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CounterSummary_FormClosed);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CounterSummary_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.counterSummaryBS)).EndInit();
            this.panelControl.ResumeLayout(false);
            this.panelData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGVCounterSummary)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
