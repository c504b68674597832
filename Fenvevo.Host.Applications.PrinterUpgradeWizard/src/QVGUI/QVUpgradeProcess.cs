/*
 * Runs a batch printer upgrade behind a progress dialog, with a three-level tree of queue, then
 * driver name and version, then host, built from the upgrade parameters. One worker per host is
 * queued on a thread pool and shares the tree nodes, the progress bar and one report writer over a
 * temp file. Each worker's CheckThread event feeds OnHostFinished, and the last host counted
 * switches the form to its finished state and refreshes host info. The temp report can then be
 * exported to a .txt file. User closes are blocked until button2 is pressed; closing deletes the
 * report and stops the pool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Amib.Threading;
using System.IO;
using System.Resources;
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;
using Fenvevo.Host.Applications.HostInfo;

using BaseHostViewControl = Fenvevo.Host.Applications.PrinterInstallationWizard.BaseHostViewControl;
namespace Fenvevo.Host.Applications.PrinterUpgradeWizard.QVGUI
{
    class QVUpgradeProcess : Form
    {
        //To store processing report in temporary file.
        string savefilepath;
        /// <summary>
        /// One writer shared by every worker. It is opened in Load and closed by export or by
        /// QVUpgradeProcess_FormClosed.
        /// </summary>
        StreamWriter file;

        #region Controls
        /// <summary>
        /// button2 is the accept button and the only way to close the form. Once its text becomes
        /// the ok string, button1_Click allows export.
        /// </summary>
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView treeView_qv_upgrade;
        private System.Windows.Forms.ProgressBar qvupgrade_progressBar;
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

        //To maintain thread pool of specified size.      
        SmartThreadPool smartThreadPool = new SmartThreadPool(10000, 15, 1);
        
        /// <summary>
        /// Set only by button2_Click. While it is false, QVUpgradeProcess_FormClosing cancels
        /// closes started by the user.
        /// </summary>
        private bool close = false;

        //To regulate the access of a piece of code.
        private static object buttonLock = new object();
        /// <summary>
        /// These locks are static, so all instances of this form share them.
        /// </summary>
        private static object progressLock = new object();
        #endregion

        #region Constructor
        /// <summary>
        /// GetTempFileName creates an empty temp file that Load later opens for writing. The pool
        /// is started before any work is queued.
        /// </summary>
        public QVUpgradeProcess(PrinterUpgradeParam param)
        {
            InitializeComponent();
            parameters = param;
            savefilepath = Path.GetTempFileName();
            smartThreadPool.Start();
            WindowManager.SetFormIcon(this);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Switches the form to its finished state: OK and upgraded texts, both buttons enabled,
        /// tree expanded. It must run on the UI thread, either through Invoke from OnHostFinished
        /// or directly from Load when the host list is empty.
        /// </summary>
        private void SetButtonValue()
        {
            lock (buttonLock)
            {
                Debug.WriteLine("Upgradeprogressbar.InvokeRequired--uninstall wizard--SetProgressBarValues");
                button2.Text = Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource.StringResources.ok;
                label1.Text = Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource.StringResources.upgraded;
                button1.Enabled = true;
                button2.Enabled = true;
                treeView_qv_upgrade.ExpandAll();
            }
        }
        
        /// <summary>
        /// Replaces the marquee with a full bar by switching to Continuous style with range 0 to
        /// 100 and Value 100.
        /// </summary>
        private void SetProgressBarValue()
        {
            lock (progressLock)
            {
                qvupgrade_progressBar.MarqueeAnimationSpeed = 0;
                qvupgrade_progressBar.Style = ProgressBarStyle.Continuous;
                qvupgrade_progressBar.Minimum = 0;
                qvupgrade_progressBar.Maximum = 100;
                qvupgrade_progressBar.Value = qvupgrade_progressBar.Maximum;
            }
        }

        #region EventHandlers
        /// <summary>
        /// Called from pool threads, once per host. The count is compared inside the lock, so
        /// exactly one caller, the last, sees the total and runs the completion block.
        /// </summary>
        public void OnHostFinished(Object sender, EventArgs e)
        {
            bool finished;
            lock (finishedCountLock)
            {

                finishedHostCount++;
                finished = finishedHostCount == parameters.HostPropertyList.Count;
            }
            
            if (finished)
            {
      
                // The updates are posted only when InvokeRequired is true, which holds on a pool
                // thread. Invoke waits until the UI thread has run the delegate.
                if (this.qvupgrade_progressBar.InvokeRequired)
                {
                    qvupgrade_progressBar.Invoke(new SetProgressBarControl(SetProgressBarValue));
                }

                if (this.button2.InvokeRequired)
                {
                    button2.Invoke(new SetButtonText(SetButtonValue));
                }
                // The host refreshes run on this pool thread, one host name at a time, after the
                // UI shows the finished state.
                for (int i = 0; i < parameters.HostPropertyList.Count; i++)
                {
                    HostInfoManager.Instance.RefreshHost(parameters.HostPropertyList[i].HostName);
                }
            }
        }
        #endregion

        /// <summary>
        /// Linear search of the top-level queue nodes for text equal to QueueName under the
        /// culture-sensitive CompareTo. Returns -1 when no node matches.
        /// </summary>
        private int GetQueueNodeIndex(string QueueName)
        {
            for (int i = 0; i < treeView_qv_upgrade.Nodes.Count; i++)
                if (treeView_qv_upgrade.Nodes[i].Text.CompareTo(QueueName) == 0)
                    return i;
            return -1;
        }
        /// <summary>
        /// Searches the children of the queue node at index for the label name, space and version
        /// in parentheses; for example, "X" and "2.0" give "X (2.0)". Returns -1 when nothing
        /// matches, and also when an exception is thrown, such as for an index out of range.
        /// </summary>
        private int GetDriverNodeIndex(string DriverName, int index,string version)
        {
            try
            {
                for (int i = 0; i < treeView_qv_upgrade.Nodes[index].Nodes.Count; i++)
                {
                    string name = DriverName + " (" + version + ")";
                    if (name.CompareTo(treeView_qv_upgrade.Nodes[index].Nodes[i].Text) == 0)
                        return i;
                }
            }
            catch (Exception e) { }
            return -1;
        }

        /// <summary>
        /// The writer must exist before any worker is built. Export stays disabled until
        /// SetButtonValue enables it.
        /// </summary>
        private void QVUpgradeProcess_Load(object sender, EventArgs e)
        {
            Application.ApplicationExit += new EventHandler(this.OnApplicationExit);

            // This opens the temp file made in the constructor and overwrites its empty contents.
            file = new StreamWriter(savefilepath);

            button1.Enabled = false;
          
            // Post the remaining setup to the UI thread so that it runs after Load has returned.
            this.BeginInvoke
            (
                (MethodInvoker)(() =>
                {
                    this.FormClosing += new FormClosingEventHandler(QVUpgradeProcess_FormClosing);

                    #region to remove close button in dialog
                    // The Close entry is taken to be the last item of the window menu, so with
                    // seven items position 6 is removed. This needs the form's Handle, which
                    // exists once Load has run.
                    IntPtr hMenu = BaseHostViewControl.GetSystemMenu(this.Handle, false);
                    int MenuCount = BaseHostViewControl.GetMenuItemCount(hMenu);
                    // Remove the Close menu item (by position)
                    BaseHostViewControl.RemoveMenu(hMenu, MenuCount - 1, BaseHostViewControl.MF_BYPOSITION);
                    #endregion
                    #region
                    // For every host, driver and queue entry, this finds or adds the queue node,
                    // then finds or adds the driver node under it, then adds the host. For
                    // example, queue Q with X 1.0 on hosts A and B gives Q, then "X (1.0)", with A
                    // and B under it.
                    for (int i = 0; i < parameters.HostPropertyList.Count; i++)
                    {
                        for (int j = 0; j < parameters.HostPropertyList[i].Printer_DriverParam.Count; j++)
                        {
                            for (int k = 0; k < parameters.HostPropertyList[i].Printer_DriverParam[j].QueueList.Count; k++)
                            {
                                int QueueNodeIndex = GetQueueNodeIndex(parameters.HostPropertyList[i].Printer_DriverParam[j].QueueList[k]);
                                if (QueueNodeIndex == -1)
                                {
                                    TreeNode QueueNode = new TreeNode(parameters.HostPropertyList[i].Printer_DriverParam[j].QueueList[k]);
                                    this.treeView_qv_upgrade.Nodes.Add(QueueNode);
                                    TreeNode DriverNode = new TreeNode(parameters.HostPropertyList[i].Printer_DriverParam[j].DriverName + " (" + parameters.HostPropertyList[i].Printer_DriverParam[j].Driver_Version + ")");
                                    QueueNode.Nodes.Add(DriverNode);
                                    TreeNode HostNode = new TreeNode(parameters.HostPropertyList[i].HostName);
                                    DriverNode.Nodes.Add(HostNode);
                                }
                                else
                                {
                                    int DriverNodeIndex = GetDriverNodeIndex(parameters.HostPropertyList[i].Printer_DriverParam[j].DriverName, QueueNodeIndex, parameters.HostPropertyList[i].Printer_DriverParam[j].Driver_Version );

                                    if (DriverNodeIndex == -1)
                                    {
                                        TreeNode DriverNode = new TreeNode(parameters.HostPropertyList[i].Printer_DriverParam[j].DriverName + " (" + parameters.HostPropertyList[i].Printer_DriverParam[j].Driver_Version + ")");
                                        this.treeView_qv_upgrade.Nodes[QueueNodeIndex].Nodes.Add(DriverNode);
                                        TreeNode HostNode = new TreeNode(parameters.HostPropertyList[i].HostName);
                                        DriverNode.Nodes.Add(HostNode);
                                    }

                                    else
                                    {
                                        // This branch adds the host without searching the driver's
                                        // existing children, unlike the two branches above.
                                        TreeNode HostNode = new TreeNode(parameters.HostPropertyList[i].HostName);
                                        this.treeView_qv_upgrade.Nodes[QueueNodeIndex].Nodes[DriverNodeIndex].Nodes.Add(HostNode);
                                    }
                                }
                            }
                            // The whole tree is expanded after each driver, so it is shown open
                            // while it grows.
                            treeView_qv_upgrade.ExpandAll();
                        }
                        #region Threading Parameters
                        // One worker per host index i. It is queued as soon as that host's nodes
                        // exist, so it can run while later hosts are still being added to the same
                        // node collection.
                        QVUpgradeThreadClass upgradeThread = new QVUpgradeThreadClass(i, parameters, this.treeView_qv_upgrade.Nodes, this.qvupgrade_progressBar, file);
                        // The handler is subscribed before queueing, so a worker that finishes at
                        // once is still counted.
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
                    #endregion
                })
            );
        }

        /// <summary>
        /// Stops the pool if the application exits while the form is open. Exceptions from Shutdown
        /// are ignored.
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
        /// To close application.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Marks this close as intended so that QVUpgradeProcess_FormClosing allows it.
            close = true;
            this.Close();
        }

        /// <summary>
        /// Cancels closes by the user, such as Alt+F4, until the close flag is set. Closes for
        /// other reasons, such as application exit, go through.
        /// </summary>
        private void QVUpgradeProcess_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && !close)
            {
                e.Cancel = true;
            }
        }
        #region Export_Process_Report
        /// <summary>
        /// Exports the process to a file.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Export is allowed only after completion, because only SetButtonValue sets the ok
            // text.
            if (button2.Text == StringResource.StringResources.ok)
            {
                SaveFileDialog dialog = new SaveFileDialog();

                dialog.Title = StringResource.StringResources.Save_the_export;
                dialog.CheckFileExists = false;
                dialog.DefaultExt = ".txt";
                dialog.Filter = "txt files (*.txt)|*.txt";
                dialog.FilterIndex = 1;
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Overwrites the chosen file with the temp report. Every host has written its
                    // block by now, so the writer is closed first: the copy is complete and not
                    // refused for sharing.
                    file.Close();
                    new FileInfo(savefilepath).CopyTo(dialog.FileName, true);
                }
            }
        }
        #endregion

        private void QVUpgradeProcess_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Flushes and releases the report writer and deletes its file; writes after this
            // fail. The pool and the exit handler are released too.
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
        /// and AcceptButton lets Enter press button2.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QVUpgradeProcess));
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.treeView_qv_upgrade = new System.Windows.Forms.TreeView();
            this.qvupgrade_progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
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
            // treeView_qv_upgrade
            // 
            resources.ApplyResources(this.treeView_qv_upgrade, "treeView_qv_upgrade");
            this.treeView_qv_upgrade.Name = "treeView_qv_upgrade";
            // 
            // qvupgrade_progressBar
            // 
            resources.ApplyResources(this.qvupgrade_progressBar, "qvupgrade_progressBar");
            this.qvupgrade_progressBar.Name = "qvupgrade_progressBar";
            this.qvupgrade_progressBar.Step = 0;
            this.qvupgrade_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // QVUpgradeProcess
            // 
            this.AcceptButton = this.button2;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.qvupgrade_progressBar);
            this.Controls.Add(this.treeView_qv_upgrade);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QVUpgradeProcess";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.QVUpgradeProcess_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.QVUpgradeProcess_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
