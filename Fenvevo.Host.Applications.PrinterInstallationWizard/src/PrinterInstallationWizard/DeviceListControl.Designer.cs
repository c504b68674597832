namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    partial class DeviceListControl
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceListControl));
            this.panelCenter = new System.Windows.Forms.Panel();
            this.panelDescription = new System.Windows.Forms.Label();
            this.getList = new DeviceListView();
            this.lbMsg = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelBaseCenter.SuspendLayout();
            this.panelBaseTop.SuspendLayout();
            this.panelCenter.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBaseCenter
            // 
            this.panelBaseCenter.Controls.Add(this.lbMsg);
            this.panelBaseCenter.Controls.Add(this.getList);
            this.panelBaseCenter.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBaseCenter_Paint);
            this.panelBaseCenter.Controls.SetChildIndex(this.getList, 0);
            this.panelBaseCenter.Controls.SetChildIndex(this.labelBasePanelDescription, 0);
            this.panelBaseCenter.Controls.SetChildIndex(this.lbMsg, 0);
            // 
            // labelBaseTopCaption
            // 
            resources.ApplyResources(this.labelBaseTopCaption, "labelBaseTopCaption");
            // 
            // labelBasePanelDescription
            // 
            resources.ApplyResources(this.labelBasePanelDescription, "labelBasePanelDescription");
            // 
            // panelCenter
            // 
            this.panelCenter.BackColor = System.Drawing.SystemColors.Window;
            this.panelCenter.Controls.Add(this.panelDescription);
            resources.ApplyResources(this.panelCenter, "panelCenter");
            this.panelCenter.Name = "panelCenter";
            // 
            // panelDescription
            // 
            resources.ApplyResources(this.panelDescription, "panelDescription");
            this.panelDescription.Name = "panelDescription";
            // 
            // getList
            // 
            resources.ApplyResources(this.getList, "getList");
            this.getList.Name = "getList";
            this.getList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.getList.UseCompatibleStateImageBehavior = false;
            this.getList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.getList_ItemChecked);
            // 
            // lbMsg
            // 
            resources.ApplyResources(this.lbMsg, "lbMsg");
            this.lbMsg.Name = "lbMsg";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Column Sort Descending.png");
            this.imageList1.Images.SetKeyName(1, "Column Sort Ascending.png");
            // 
            // DeviceListControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "DeviceListControl";
            this.Load += new System.EventHandler(this.DeviceListControl_Load);
            this.panelBaseCenter.ResumeLayout(false);
            this.panelBaseCenter.PerformLayout();
            this.panelBaseTop.ResumeLayout(false);
            this.panelCenter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelCenter;
        public System.Windows.Forms.Label panelDescription;
        private DeviceListView getList;
        private System.Windows.Forms.Label lbMsg;
        private System.Windows.Forms.ImageList imageList1;
    }
}
