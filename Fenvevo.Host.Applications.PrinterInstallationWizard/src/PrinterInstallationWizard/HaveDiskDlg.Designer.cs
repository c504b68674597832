namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    partial class HaveDiskDlg
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button browse_32bit;
        private System.Windows.Forms.RichTextBox textBoxFile_32;
        private System.Windows.Forms.Button browse_64bit;
        private System.Windows.Forms.RichTextBox textBoxFile_64;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog_browse32;
        private System.Windows.Forms.OpenFileDialog openFileDialog_browse32;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog_browse64;
        private System.Windows.Forms.OpenFileDialog openFileDialog_browse64;
        private System.Windows.Forms.Label label2;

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
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(HaveDiskDlg));
            this.browse_32bit = new System.Windows.Forms.Button();
            this.textBoxFile_32 = new System.Windows.Forms.RichTextBox();
            this.browse_64bit = new System.Windows.Forms.Button();
            this.textBoxFile_64 = new System.Windows.Forms.RichTextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.folderBrowserDialog_browse32 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog_browse32 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog_browse64 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog_browse64 = new System.Windows.Forms.OpenFileDialog();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // browse_32bit
            // 
            resources.ApplyResources(this.browse_32bit, "browse_32bit");
            this.browse_32bit.Name = "browse_32bit";
            this.browse_32bit.UseVisualStyleBackColor = true;
            this.browse_32bit.Click += new System.EventHandler(this.browse_32bit_Click);
            // 
            // textBoxFile_32
            // 
            resources.ApplyResources(this.textBoxFile_32, "textBoxFile_32");
            this.textBoxFile_32.Name = "textBoxFile_32";
            this.textBoxFile_32.TextChanged += new System.EventHandler(this.textBoxFile_32_TextChanged);
            // 
            // browse_64bit
            // 
            resources.ApplyResources(this.browse_64bit, "browse_64bit");
            this.browse_64bit.Name = "browse_64bit";
            this.browse_64bit.UseVisualStyleBackColor = true;
            this.browse_64bit.Click += new System.EventHandler(this.browse_64bit_Click);
            // 
            // textBoxFile_64
            // 
            resources.ApplyResources(this.textBoxFile_64, "textBoxFile_64");
            this.textBoxFile_64.Name = "textBoxFile_64";
            this.textBoxFile_64.TextChanged += new System.EventHandler(this.textBoxFile_64_TextChanged);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // openFileDialog_browse32
            // 
            this.openFileDialog_browse32.DefaultExt = "inf";
            this.openFileDialog_browse32.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog_browse32, "openFileDialog_browse32");
            // 
            // openFileDialog_browse64
            // 
            this.openFileDialog_browse64.DefaultExt = "inf";
            this.openFileDialog_browse64.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog_browse64, "openFileDialog_browse64");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // HaveDisk_BrowseINF
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.browse_64bit);
            this.Controls.Add(this.textBoxFile_64);
            this.Controls.Add(this.browse_32bit);
            this.Controls.Add(this.textBoxFile_32);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HaveDisk_BrowseINF";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
