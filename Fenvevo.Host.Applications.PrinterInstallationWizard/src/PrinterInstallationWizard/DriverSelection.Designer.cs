namespace Fenvevo.Host.Applications.PrinterInstallationWizard {
    partial class DriverSelection {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DriverSelection ) );
            this.buttonHaveDisk = new System.Windows.Forms.Button();
            this.displayCheckedItems = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.lbMsg = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.searchStrip = new System.Windows.Forms.ToolStrip();
            this.SearchTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonClearSearch = new System.Windows.Forms.ToolStripButton();
            this.searchTip = new System.Windows.Forms.ToolTip( this.components );
            this.hidesTollStripLeft = new System.Windows.Forms.Panel();
            this.hidesToolStripRight = new System.Windows.Forms.Panel();
            this.selectAllBox = new System.Windows.Forms.CheckBox();
            this.panelBaseCenter.SuspendLayout();
            this.panelBaseTop.SuspendLayout();
            this.panel1.SuspendLayout();
            this.searchStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBaseCenter
            // 
            this.panelBaseCenter.Controls.Add( this.selectAllBox );
            this.panelBaseCenter.Controls.Add( this.hidesToolStripRight );
            this.panelBaseCenter.Controls.Add( this.hidesTollStripLeft );
            this.panelBaseCenter.Controls.Add( this.panel1 );
            this.panelBaseCenter.Controls.Add( this.lbMsg );
            this.panelBaseCenter.Controls.Add( this.buttonHaveDisk );
            this.panelBaseCenter.Controls.Add( this.displayCheckedItems );
            resources.ApplyResources( this.panelBaseCenter, "panelBaseCenter" );
            this.panelBaseCenter.Controls.SetChildIndex( this.labelBasePanelDescription, 0 );
            this.panelBaseCenter.Controls.SetChildIndex( this.displayCheckedItems, 0 );
            this.panelBaseCenter.Controls.SetChildIndex( this.buttonHaveDisk, 0 );
            this.panelBaseCenter.Controls.SetChildIndex( this.lbMsg, 0 );
            this.panelBaseCenter.Controls.SetChildIndex( this.panel1, 0 );
            this.panelBaseCenter.Controls.SetChildIndex( this.hidesTollStripLeft, 0 );
            this.panelBaseCenter.Controls.SetChildIndex( this.hidesToolStripRight, 0 );
            this.panelBaseCenter.Controls.SetChildIndex( this.selectAllBox, 0 );
            // 
            // labelBaseTopCaption
            // 
            resources.ApplyResources( this.labelBaseTopCaption, "labelBaseTopCaption" );
            // 
            // labelBaseTopDescription
            // 
            resources.ApplyResources( this.labelBaseTopDescription, "labelBaseTopDescription" );
            // 
            // labelBasePanelDescription
            // 
            resources.ApplyResources( this.labelBasePanelDescription, "labelBasePanelDescription" );
            // 
            // panelBaseTop
            // 
            resources.ApplyResources( this.panelBaseTop, "panelBaseTop" );
            // 
            // buttonHaveDisk
            // 
            resources.ApplyResources( this.buttonHaveDisk, "buttonHaveDisk" );
            this.buttonHaveDisk.Name = "buttonHaveDisk";
            this.buttonHaveDisk.UseVisualStyleBackColor = true;
            this.buttonHaveDisk.Click += new System.EventHandler( this.buttonHaveDisk_Click );
            // 
            // displayCheckedItems
            // 
            this.displayCheckedItems.CheckBoxes = true;
            this.displayCheckedItems.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1} );
            this.displayCheckedItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            resources.ApplyResources( this.displayCheckedItems, "displayCheckedItems" );
            this.displayCheckedItems.Name = "displayCheckedItems";
            this.displayCheckedItems.UseCompatibleStateImageBehavior = false;
            this.displayCheckedItems.View = System.Windows.Forms.View.Details;
            this.displayCheckedItems.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler( this.displayCheckedItems_ItemChecked );
            // 
            // columnHeader1
            // 
            resources.ApplyResources( this.columnHeader1, "columnHeader1" );
            // 
            // lbMsg
            // 
            resources.ApplyResources( this.lbMsg, "lbMsg" );
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.VisibleChanged += new System.EventHandler( this.lbMsg_VisibleChanged );
            // 
            // panel1
            // 
            this.panel1.Controls.Add( this.searchStrip );
            resources.ApplyResources( this.panel1, "panel1" );
            this.panel1.Name = "panel1";
            // 
            // searchStrip
            // 
            this.searchStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.SearchTextBox,
            this.toolStripButtonClearSearch} );
            resources.ApplyResources( this.searchStrip, "searchStrip" );
            this.searchStrip.Name = "searchStrip";
            this.searchStrip.TabStop = true;
            // 
            // SearchTextBox
            // 
            resources.ApplyResources( this.SearchTextBox, "SearchTextBox" );
            this.SearchTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SearchTextBox.Name = "SearchTextBox";
            this.SearchTextBox.TextChanged += new System.EventHandler( this.SearchTextBox_TextChanged );
            // 
            // toolStripButtonClearSearch
            // 
            this.toolStripButtonClearSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClearSearch.Image = global::Fenvevo.Host.Applications.PrinterInstallationWizard.Properties.Resources.Clear_Quick_Search;
            this.toolStripButtonClearSearch.Name = "toolStripButtonClearSearch";
            resources.ApplyResources( this.toolStripButtonClearSearch, "toolStripButtonClearSearch" );
            this.toolStripButtonClearSearch.Click += new System.EventHandler( this.toolStripButtonClearSearch_Click );
            // 
            // hidesTollStripLeft
            // 
            resources.ApplyResources( this.hidesTollStripLeft, "hidesTollStripLeft" );
            this.hidesTollStripLeft.Name = "hidesTollStripLeft";
            // 
            // hidesToolStripRight
            // 
            resources.ApplyResources( this.hidesToolStripRight, "hidesToolStripRight" );
            this.hidesToolStripRight.Name = "hidesToolStripRight";
            // 
            // selectAllBox
            // 
            resources.ApplyResources( this.selectAllBox, "selectAllBox" );
            this.selectAllBox.Name = "selectAllBox";
            this.selectAllBox.UseVisualStyleBackColor = true;
            this.selectAllBox.CheckedChanged += new System.EventHandler( this.selectAllBox_CheckedChanged );
            // 
            // DriverSelection
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DriverSelection";
            this.Load += new System.EventHandler( this.DriverSelection_Load );
            this.MouseMove += new System.Windows.Forms.MouseEventHandler( this.DriverSelection_MouseMove );
            this.panelBaseCenter.ResumeLayout( false );
            this.panelBaseCenter.PerformLayout();
            this.panelBaseTop.ResumeLayout( false );
            this.panel1.ResumeLayout( false );
            this.panel1.PerformLayout();
            this.searchStrip.ResumeLayout( false );
            this.searchStrip.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.Button buttonHaveDisk;
        private System.Windows.Forms.ListView displayCheckedItems;
        private System.Windows.Forms.Label lbMsg;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip searchStrip;
        private System.Windows.Forms.ToolStripTextBox SearchTextBox;
        private System.Windows.Forms.ToolStripButton toolStripButtonClearSearch;
        private System.Windows.Forms.ToolTip searchTip;
        private System.Windows.Forms.Panel hidesTollStripLeft;
        private System.Windows.Forms.Panel hidesToolStripRight;
        private System.Windows.Forms.CheckBox selectAllBox;
    }
}
