/*
 * Runs a batch printer upgrade behind a progress dialog. From the upgrade parameters it builds a
 * tree with one node per driver name and version and one child per host, then queues one worker
 * per host on a thread pool. The workers share the tree nodes, the progress bar and one report
 * writer over a temp file, and their CheckThread event feeds OnHostFinished. When the last host is
 * counted, that handler fills the bar, enables the buttons and refreshes host info. Export copies
 * the temp report to a chosen file. Closing is blocked until button2 is pressed; then the report
 * is deleted and the pool stopped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Amib.Threading;
using System.IO;
using System.Resources;

//Device references
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;

//Host References
using Fenvevo.Host.Applications.HostInfo;

using BaseHostViewControl = Fenvevo.Host.Applications.PrinterInstallationWizard.BaseHostViewControl;
namespace Fenvevo.Host.Applications.PrinterUpgradeWizard
{
    /// <summary>
    /// Driver Upgrade Process Form.
    /// </summary>
    class DVUpgradeProcess:Form 
    {
        //To store processing report in temporary file.
        string savefilepath;
        /// <summary>
        /// One writer shared by every worker. It is opened in Load and closed by export or by
        /// FormClosed.
        /// </summary>
        StreamWriter file;

        #region Controls
        /// <summary>
        /// button2 is the accept button and the only way to close the form. Once its text becomes
        /// the ok string, button1_Click allows export.
        /// </summary>
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TreeView treeView_Up_Process;
        private System.Windows.Forms.ProgressBar DVupgrade_progressBar;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Globals
        //To regulate the access of a piece of code.
        private static object finishedCountLock = new object();
        private bool thread_state = true;
        //Delegates
        delegate void SetProgressBarControl();
        /// <summary>
        /// Parameterless signatures used to marshal SetProgressBarValue and SetButtonValue onto the
        /// UI thread through Control.Invoke.
        /// </summary>
        delegate void SetButtonText();

        //To maintain the no of hosts in which process is over.
        int finishedHostCount = 0;

        //To get host list.
        PrinterUpgradeParam parameters = new PrinterUpgradeParam();
        
        //To regulate the access of a piece of code.
        private static object buttonLock = new object();
        /// <summary>
        /// These locks are static, so every open instance of this form serializes on the same
        /// objects, not just this one.
        /// </summary>
        private static object progressLock = new object();

        //To maintain thread pool of specified size.
        SmartThreadPool smartThreadPool = new SmartThreadPool(10000,15,1);
        /// <summary>
        /// Set only by button2_Click. While it is false, DVUpgradeProcess_FormClosing cancels
        /// closes started by the user.
        /// </summary>
        private bool close = false;
        #endregion

        #region Constructor
        /// <summary>
        /// GetTempFileName creates an empty temp file here, but it is opened for writing only in
        /// Load. The pool is started before any work item is queued.
        /// </summary>
        public DVUpgradeProcess(PrinterUpgradeParam param) 
        {
            InitializeComponent();
            parameters = param;
            savefilepath = Path.GetTempFileName();
            smartThreadPool.Start();
            WindowManager.SetFormIcon(this);
        }
        #endregion 

        #region Methods
        private void buttonBack_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Puts the form into its finished state: OK and upgraded texts, both buttons enabled, tree
        /// expanded. It touches controls directly, so it must run on the UI thread, either through
        /// Invoke from OnHostFinished or directly from Load when there are no hosts.
        /// </summary>
        private void SetButtonValue()
        {
            lock (buttonLock)
            {
                Debug.WriteLine("Unistallprogressbar.InvokeRequired--uninstall wizard--SetProgressBarValues");
                button2.Text = Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource.StringResources.ok;
                label1.Text = Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource.StringResources.upgraded;
                button1.Enabled = true;
                button2.Enabled = true;
                treeView_Up_Process.ExpandAll();
            }
        }

        /// <summary>
        /// Stops the marquee and shows a full bar by switching to Continuous style with range 0 to
        /// 100 and Value 100.
        /// </summary>
        private  void SetProgressBarValue()
        {
            lock (progressLock)
            {
                DVupgrade_progressBar.MarqueeAnimationSpeed = 0;
                DVupgrade_progressBar.Style = ProgressBarStyle.Continuous;
                DVupgrade_progressBar.Minimum = 0;
                DVupgrade_progressBar.Maximum = 100;
                DVupgrade_progressBar.Value = DVupgrade_progressBar.Maximum;
            }
        }


        #region EventHandlers
        /// <summary>
        /// Called once per host from pool threads. For example, with three hosts the third call
        /// sees 3 == 3 and runs the completion block, and the first two calls do nothing further.
        /// </summary>
        public void OnHostFinished(Object sender, EventArgs e)
        {
            bool finished;
            lock (finishedCountLock)
            {
                finishedHostCount++;
                finished = finishedHostCount == parameters.HostPropertyList.Count;
            }

            // The count is compared inside the lock, so exactly one worker, the last, runs the
            // completion block.
            if (finished)
            {
                
                // The updates are posted only when InvokeRequired is true, which holds when this
                // runs on a pool thread. Invoke blocks this thread until the UI thread has run the
                // delegate.
                if (this.DVupgrade_progressBar.InvokeRequired)
                {
                    DVupgrade_progressBar.Invoke(new SetProgressBarControl(SetProgressBarValue));
                }

                if (this.button2.InvokeRequired)
                {
                    button2.Invoke(new SetButtonText(SetButtonValue));
                }

                // The host refreshes run on the calling pool thread, one host name at a time,
                // after the UI has already switched to its finished state.
                for (int i = 0; i < parameters.HostPropertyList.Count; i++)
                {
                    HostInfoManager.Instance.RefreshHost(parameters.HostPropertyList[i].HostName);
                }
            }
        }
      
        public void myDisableBackBtnEvtHandler(Object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Linear search of the top-level nodes for the label built as name, space and version in
        /// parentheses; for example, "X" and "2.0" give "X (2.0)". The culture-sensitive CompareTo
        /// must return 0 for a match. It returns -1 when no node matches and also when any
        /// exception is thrown.
        /// </summary>
        private int GetDriverNodeIndex(string DriverName,string version)
        {
            try
            {
                for(int i=0;i<treeView_Up_Process.Nodes.Count;i++)
                {
                    string name = DriverName + " (" + version + ")";
                    if (name.CompareTo(treeView_Up_Process.Nodes[i].Text) == 0)
                        return i;
                }
            }
            catch(Exception e)
            { }
            return -1;
        }

        /// <summary>
        /// Searches the children of the top-level node at index for a node whose text equals
        /// HostName. An index of -1 or one out of range throws inside the try and yields -1.
        /// </summary>
        private int GetHostNodeIndex(string HostName,int index)
        {
            try
            {
                for (int i = 0; i < treeView_Up_Process.Nodes[index].Nodes.Count; i++)
                {                    
                    if (HostName.CompareTo(treeView_Up_Process.Nodes[index].Nodes[i].Text) == 0)
                        return i;
                }
            }
            catch(Exception e)
            {}
            return -1;
        }

        /// <summary>
        /// Order matters here. The writer must exist before any worker is created, and export stays
        /// disabled until SetButtonValue enables it.
        /// </summary>
        private void DVUpgradeProcess_Load(object sender, EventArgs e)
        {
            Application.ApplicationExit += new EventHandler(this.OnApplicationExit);

            // This opens the temp file created in the constructor and overwrites its empty
            // contents.
            file = new StreamWriter(savefilepath);

            button1.Enabled = false;
           
            // Post the remaining setup to the UI thread so that it runs after Load has returned.
            this.BeginInvoke
            (
                (MethodInvoker)(() =>
                {
                    this.FormClosing += new FormClosingEventHandler(DVUpgradeProcess_FormClosing);

                    #region to remove close button in dialog
                    // The Close entry is taken to be the last item of the window menu, so with
                    // seven items position 6 is removed. This uses the form's Handle, which exists
                    // once Load has run.
                    IntPtr hMenu = BaseHostViewControl.GetSystemMenu(this.Handle, false);
                    int MenuCount = BaseHostViewControl.GetMenuItemCount(hMenu);
                    // Remove the Close menu item (by position)
                    BaseHostViewControl.RemoveMenu(hMenu, MenuCount - 1, BaseHostViewControl.MF_BYPOSITION);
                    #endregion
                    // Builds the tree so that each distinct driver and version gets one top-level
                    // node and each host appears once under it. For example, host A with X 1.0 and
                    // Y 2.0 and host B with X 1.0 give "X (1.0)" with A and B, and "Y (2.0)" with
                    // A.
                    for (int i = 0; i < parameters.HostPropertyList.Count; i++)
                    {
                        for (int j = 0; j < parameters.HostPropertyList[i].Printer_DriverParam.Count; j++)
                        {
                            int driverNodeIndex = GetDriverNodeIndex(parameters.HostPropertyList[i].Printer_DriverParam[j].DriverName, parameters.HostPropertyList[i].Printer_DriverParam[j].Driver_Version);
                            if (driverNodeIndex == -1)
                            {
                                TreeNode DriverNode = new TreeNode(parameters.HostPropertyList[i].Printer_DriverParam[j].DriverName + " (" + parameters.HostPropertyList[i].Printer_DriverParam[j].Driver_Version + ")");
                                this.treeView_Up_Process.Nodes.Add(DriverNode);
                                TreeNode HostNode = new TreeNode(parameters.HostPropertyList[i].HostName);
                                DriverNode.Nodes.Add(HostNode);
                            }
                            else
                            {
                                if (GetHostNodeIndex(parameters.HostPropertyList[i].HostName, driverNodeIndex) == -1)
                                {
                                    TreeNode HostNode = new TreeNode(parameters.HostPropertyList[i].HostName);
                                    this.treeView_Up_Process.Nodes[driverNodeIndex].Nodes.Add(HostNode);
                                }
                            }
                        }

                        #region Threading Parameters
                        // One worker per host index i. It is queued as soon as that host's nodes
                        // exist, so it may already be running while later hosts are still being
                        // added to the shared node collection.
                        DVUpgradeThreadClass upgradeThread = new DVUpgradeThreadClass(i, parameters, this.treeView_Up_Process.Nodes, this.DVupgrade_progressBar,file);
                        // The handler is subscribed before the item is queued, so a worker that
                        // finishes at once is still counted.
                        upgradeThread.CheckThread += new EventHandler(OnHostFinished);
                        smartThreadPool.QueueWorkItem(new WorkItemCallback(upgradeThread.PrinterUpgrade));
                        #endregion
                    }
                    // With no host no worker reports, so the form completes here.
                    if (parameters.HostPropertyList.Count == 0)
                    {
                        SetProgressBarValue();
                        SetButtonValue();
                    }
                })
            );
        }

        /// <summary>
        /// Stops the pool if the application exits while this form is still open. Any exception
        /// from Shutdown is ignored.
        /// </summary>
        public void OnApplicationExit(object sender, EventArgs e)
        {
            try
            {
                smartThreadPool.Shutdown();
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Exports the process to a file.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Export is offered only after completion, because the ok text is set only by
            // SetButtonValue.
            if (button2.Text == StringResource.StringResources.ok)
            {
                // The user may name a new file; a .txt extension is added when the name has none.
                SaveFileDialog dialog = new SaveFileDialog();

                dialog.Title = StringResource.StringResources.Save_the_export;
                dialog.CheckFileExists = false;
                dialog.DefaultExt = ".txt";
                dialog.Filter = "txt files (*.txt)|*.txt";
                dialog.FilterIndex = 1;
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Overwrites the chosen file; the source is the temp report that workers write
                    // through the writer. Every worker has written its block by now, so the writer
                    // is closed first: the copy is complete and not refused for sharing.
                    file.Close();
                    new FileInfo(savefilepath).CopyTo(dialog.FileName, true);
                }
            }
        }

        /// <summary>
        /// To close application.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Marks this close as intended so that DVUpgradeProcess_FormClosing lets it through.
            close = true;
            this.Close();
        }

        /// <summary>
        /// Cancels closes by the user, such as Alt+F4, until the close flag is set. Closes for any
        /// other reason, such as application exit, go through.
        /// </summary>
        private void DVUpgradeProcess_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && !close )
            {
                e.Cancel = true;
            }
        }
        private void DVUpgradeProcess_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Flushes and releases the report file and deletes it; anything written after this
            // fails. The pool and the exit handler are released too.
            file.Close();
            File.Delete(savefilepath);
            smartThreadPool.Shutdown();
            Application.ApplicationExit -= OnApplicationExit;
        }
        #endregion 

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The bar starts in Marquee style until SetProgressBarValue replaces it,
        /// and AcceptButton makes Enter press button2.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DVUpgradeProcess));
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.treeView_Up_Process = new System.Windows.Forms.TreeView();
            this.DVupgrade_progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // treeView_Up_Process
            // 
            resources.ApplyResources(this.treeView_Up_Process, "treeView_Up_Process");
            this.treeView_Up_Process.Name = "treeView_Up_Process";
            // 
            // DVupgrade_progressBar
            // 
            resources.ApplyResources(this.DVupgrade_progressBar, "DVupgrade_progressBar");
            this.DVupgrade_progressBar.Name = "DVupgrade_progressBar";
            this.DVupgrade_progressBar.Step = 0;
            this.DVupgrade_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // DVUpgradeProcess
            // 
            this.AcceptButton = this.button2;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DVupgrade_progressBar);
            this.Controls.Add(this.treeView_Up_Process);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DVUpgradeProcess";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DVUpgradeProcess_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DVUpgradeProcess_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
