/*
 * Runs a printer installation across several hosts and shows its progress. On load it builds a
 * tree with one node per host name and a child node per printer. It then queues one
 * PrinterThreadClass work item per host on a SmartThreadPool, handing each one the progress bar,
 * that host's child nodes and a single shared report writer backed by a temp file. Each worker
 * raises CheckThread when its host ends, and OnHostFinished counts these; the last one re-enables
 * the buttons and refreshes every host. The user can then copy the report to a chosen file, and
 * must close with button2, after which FormClosed releases the writer, the temp file and the pool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.Commonctrl;
using System.IO;

using log4net;

using Amib.Threading;




using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;

using Fenvevo.Host.Applications.HostInfo;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    class  InstallationWizard : Form
    {
        private const int MF_BYPOSITION = 0x400;

       private bool btnNext;
        private PrinterInstallParameter parameters = new PrinterInstallParameter();
        /// <summary>
        /// These locks are static, so one lock object is shared by every wizard instance; this one
        /// guards finishedHostCount.
        /// </summary>
        private static object finishedCountLock = new object();
        private static object buttonLock = new object();
        private static object progressLock = new object();

        private ILog logger = LogManager.GetLogger("fenvevo.log");

        private int finishedHostCount ;

        /// <summary>
        /// The arguments are an idle timeout of 10000 ms, at most 15 worker threads and at least 1.
        /// The pool is started in the constructor so the items queued in Load can run.
        /// </summary>
        SmartThreadPool smartThreadPool = new SmartThreadPool(10000, 15, 1);

        // 保存文件地址
        string savefilepath;
        /// <summary>
        /// Created in the deferred Load block and shared by all workers; it is closed either on the
        /// first save of the report or in FormClosed.
        /// </summary>
        StreamWriter reportWriter;
        /// <summary>
        /// Set only by button2; until then InstallationWizard_FormClosing cancels a user close.
        /// </summary>
        bool closeAllowed;

        private IContainer components;
        private Button button1;
        private GroupBox groupBox1;
        private Button button2;
        private Label label1;
        private ProcessTreeview treeViewInstall;
        private ProgressBar progressBarInstall;
        private ImageList imageList1;
        

        public InstallationWizard(PrinterInstallParameter param)
        {
            InitializeComponent();

            parameters = param;

            // GetTempFileName creates an empty file and returns its path. The report writer later
            // opens this same path, and FormClosed deletes it.
            savefilepath = Path.GetTempFileName();

            smartThreadPool.Start();
            Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager.WindowManager.SetFormIcon(this);
        }


        /// <summary>
        /// 操作结束之后改变按钮的Text
        /// </summary>
        void SetButtonValue()
        {
            lock (buttonLock)
            {
                button2.Text = StringResources.ok;
                label1.Text = StringResources.install;
                button1.Enabled = true;
                button2.Enabled = true;
                treeViewInstall.ExpandAll();
                // The bar is filled to its maximum whatever number of steps the workers actually
                // reported.
                progressBarInstall.Value = progressBarInstall.Maximum;
                button2.Select();
            }
        }

        void SetProgressBarValue()
        {
            lock (progressLock)
            {
            }
        }
        /// <summary>
        /// 当其它设备上的安装结束时的事件处理器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnHostFinished(object sender, EventArgs e)
        {
            bool finished;
            lock (finishedCountLock)
            {
                finishedHostCount++;
                finished = finishedHostCount == parameters.hostproperty.Count;
            }
            // This handler runs on pool threads, once per host whose work ends. The count is
            // compared inside the lock, so only the last one runs the final UI update and host
            // refresh.
            if (finished)
            {
                // Invoke runs the delegate on the UI thread and blocks this pool thread until it
                // returns.
                if (button2.InvokeRequired)
                {
                    button2.Invoke(new SetButtonText(SetButtonValue));
                }
                if (progressBarInstall.InvokeRequired)
                {
                    progressBarInstall.Invoke(new SetProgressBarControl(SetProgressBarValue));

                }
                // This loop runs on the pool thread of the last finishing host, after the UI
                // update.
                for (int i = 0; i < parameters.hostproperty.Count; i++)
                {

                    HostInfoManager.Instance.RefreshHost(parameters.hostproperty[i].HostName);
                }

            }
            
            
        }
        private delegate void SetButtonText();

        private delegate void SetProgressBarControl();
        
        /// <summary>
        /// 窗体加载时添加结点与多线程安装打印机
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstallationWizard_Load(object sender, EventArgs e)
        {

            Application.ApplicationExit += new EventHandler(OnApplicationExit);
            button1.Enabled = false;
            // BeginInvoke posts the block to the message queue, so it runs after Load returns,
            // once the window handle needed for the system menu exists.
            BeginInvoke(new MethodInvoker(() =>
            {
                 // FormClosing is subscribed here, so a user close is not blocked until this block
                 // has run.
                 FormClosing += InstallationWizard_FormClosing;
                 // Opening the writer overwrites the empty temp file.
                 reportWriter = new StreamWriter(savefilepath);
                 
                 
                 // 移除关闭按钮
                 IntPtr hMenu = BaseHostViewControl.GetSystemMenu(this.Handle, false); 
                 int n = BaseHostViewControl.GetMenuItemCount(hMenu);  
                 // With MF_BYPOSITION, RemoveMenu treats n - 1 as a position, so the last item of
                 // the system menu is removed.
                 BaseHostViewControl.RemoveMenu(hMenu, n - 1, MF_BYPOSITION);
                 // 给各个node添加结点

                 for (int i = 0; i < parameters.hostproperty.Count; i++)
                 {
                     // 确定进度条的最大值
                     if (progressBarInstall.Maximum == 0)
                     {
                         // The maximum is computed once, while it still holds the 0 set in
                         // InitializeComponent. For example, 2 printer names and 3 hosts give 2 *
                         // 3 * 12 = 72. If the product is 0, the check simply repeats on each
                         // pass.
                         progressBarInstall.Maximum = parameters.printerPropertyNames.Count * parameters.hostproperty.Count * 12;
                     }
                     TreeNode hostNode = null;
                    

                     // 寻找该host对应的树的结点
                     for (int j = 0; j < treeViewInstall.Nodes.Count; j++)
                     {
                         // Hosts are matched by node text, so a repeated host name reuses its
                         // node, and its printers are added under that same node.
                         if (treeViewInstall.Nodes[j].Text == parameters.hostproperty[i].HostName)
                         {
                             hostNode = treeViewInstall.Nodes[j];
                             break;
                         }
                     }
                     // 如果没有找到对应的树结点，则加入该结点
                     if (hostNode == null)
                     {
                         // Image index 2 is used for both the normal and the selected image.
                         hostNode = new TreeNode(parameters.hostproperty[i].HostName, 2, 2);
                         treeViewInstall.Nodes.Add(hostNode);
                     }
                     TreeNode printerNode = null;

                     // 添加打印机子结点
                     for (int j = 0; j < parameters.hostproperty[i].Host_PrinterProperty.Count; j++)
                     {
                         
                         // The text is the printer name followed by the port in parentheses, with
                         // a U+200E left-to-right mark appended.
                         printerNode = new TreeNode($"{parameters.hostproperty[i].Host_PrinterProperty[j].Key_PrinterName}({parameters.hostproperty[i].Host_PrinterProperty[j].PrinterPort})\u200E") ;
                         // The tag joins the 32-bit driver name at index j of printerPropertyNames
                         // with the printer name. The index j comes from this host's printer list.
                         printerNode.Tag = parameters.printerPropertyNames[j].DriverName_32Bit + parameters.hostproperty[i].Host_PrinterProperty[j].Key_PrinterName;
                         
                         hostNode.Nodes.Add(printerNode);
                     }

                         // The worker receives the host index i and this host's child node
                         // collection.
                         PrinterThreadClass printerOperation = new PrinterThreadClass(i, parameters, progressBarInstall, hostNode.Nodes, reportWriter);
                         // The handler is subscribed before the item is queued, so a
                         // fast-finishing worker cannot raise CheckThread unobserved.
                         printerOperation.CheckThread += OnHostFinished;
                         smartThreadPool.QueueWorkItem(new WorkItemCallback(printerOperation.PrinterInstall));
                 }
                 

            }));
            
           
            
        }

        public void OnApplicationExit(object sender,EventArgs e)
        {

            try
            {
                // Any exception from shutting down the pool is ignored during application exit.
                smartThreadPool.Shutdown();
                
            }
            catch (Exception)
            {
            }
        }


        private void InstallationWizard_VisibleChanged(object sender, EventArgs e)
        {

        }
        
        
        private void button2_Click(object sender, EventArgs e)
        {
            closeAllowed = true;
            Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // button2 reads ok only after SetButtonValue has run, so saving works only once the
            // last host has finished.
            if (button2.Text == StringResources.ok)
            {


                SaveFileDialog saveFileDialog1 = new SaveFileDialog();

                saveFileDialog1.Title = StringResources.Save_the_export;
                saveFileDialog1.CheckFileExists = false;
                saveFileDialog1.DefaultExt = ".txt";
                saveFileDialog1.Filter = StringResources.txt_dialog_filter;
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The copy is taken from the temp file that reportWriter writes to.
                    FileInfo fileInfo = new FileInfo(savefilepath);
                        // Every worker has written its summary by now; the writer is closed so that
                        // the copy is complete and not refused for sharing. An existing file at the
                        // chosen path is overwritten.
                        reportWriter.Close();
                        fileInfo.CopyTo(saveFileDialog1.FileName, true);
                }

            }
        }

      

        private void InstallationWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the log writer and its temp file, the pool and the exit handler.
            reportWriter?.Close();
            File.Delete(savefilepath);
            smartThreadPool.Shutdown();
            // ApplicationExit is a static event, so unsubscribing stops the closed form from being
            // called on application exit.
            Application.ApplicationExit -= OnApplicationExit;
        }

        private void InstallationWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // User closing is cancelled until button2 sets closeAllowed. Other close reasons,
            // such as application exit, are not blocked.
            if (e.CloseReason == CloseReason.UserClosing && !closeAllowed)
                e.Cancel = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container holds imageList1, so it is disposed here along with the
            // form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The progressBarInstall.Maximum of 0 set here is what the Load block checks before
        /// computing the real maximum. AcceptButton makes Enter click button2, which is the button
        /// that allows the form to close.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InstallationWizard));
            this.button1 = new Button();
            this.groupBox1 = new GroupBox();
            this.button2 = new Button();
            this.label1 = new Label();
            this.imageList1 = new ImageList(this.components);
            this.treeViewInstall = new ProcessTreeview(this.imageList1);
            this.progressBarInstall = new ProgressBar();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // treeViewInstall
            // 
            resources.ApplyResources(this.treeViewInstall, "treeViewInstall");
            this.treeViewInstall.Name = "treeViewInstall";
            // 
            // progressBarInstall
            // 
            resources.ApplyResources(this.progressBarInstall, "progressBarInstall");
            this.progressBarInstall.Maximum = 0;
            this.progressBarInstall.Name = "progressBarInstall";
            this.progressBarInstall.Step = 1;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "StatusReadyOKSmall16x16.png");
            this.imageList1.Images.SetKeyName(1, "StatusCriticalSmall16x16.png");
            // 
            // InstallationWizard
            // 
            this.AcceptButton = this.button2;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.progressBarInstall);
            this.Controls.Add(this.treeViewInstall);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InstallationWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.InstallationWizard_Load);
            this.FormClosed += new FormClosedEventHandler(this.InstallationWizard_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
     
    }
}
