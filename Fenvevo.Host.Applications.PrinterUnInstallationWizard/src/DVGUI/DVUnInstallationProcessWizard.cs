/*
 * Runs a printer driver uninstall across a list of hosts on a thread pool, shows progress in a
 * tree and a progress bar, and lets the user export the resulting log. On load, the form builds a
 * tree with one node per driver name and a child node per host, then queues one
 * DVUnInstallThreadClass job per host. Every job shares the tree's node collection, the progress
 * bar and one temp log path. Each job raises CheckThread when done. OnHostFinished counts these
 * reports under a lock, and the last one moves the progress bar and button updates onto the UI
 * thread and refreshes every host. Closing the form shuts down the pool and deletes the temp log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Amib.Threading;
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterUnInstallationWizard.Resources;
using BaseHostViewControl = Fenvevo.Host.Applications.PrinterInstallationWizard.BaseHostViewControl;


namespace Fenvevo.Host.Applications.PrinterUnInstallationWizard.DVGUI
{
    internal class DVUnInstallationProcessWizard : Form
    {
        /// <summary>
        /// These locks are static, so every instance of this form shares them.
        /// </summary>
        private static object finishedCountLock = new object();
        private static object progressLock = new object();
        private static object buttonLock = new object();
        delegate void SetButtonText();
        delegate void SetProgressBarControl();
        IContainer components = null;
        /// <summary>
        /// Pool threads increment this in OnHostFinished under finishedCountLock.
        /// </summary>
        private int finishedHostCount = 0;
        /// <summary>
        /// With SmartThreadPool's (idle timeout ms, max threads, min threads) arguments, at most 15
        /// hosts are processed at once.
        /// </summary>
        private SmartThreadPool smartThreadPool = new SmartThreadPool(10000, 15, 1);
        private UnInstallationParam parameters = new UnInstallationParam();
        private Button button2;
        private Label label1;
        private Button button1;
        private GroupBox groupBox1;
        private ProgressBar progressBar_dv;
        private TreeView treeViewUnInstallProcess;
        /// <summary>
        /// FormClosing reads this flag. Only button2_Click sets it, so a user close request is let
        /// through only after that button is pressed.
        /// </summary>
        private bool close = false;
        /// <summary>
        /// This temp file is created in the constructor and written through by every job.
        /// button1_Click copies it and FormClosed deletes it.
        /// </summary>
        private string savefilepath;
        private StreamWriter file;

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
            var resources
              = new System.ComponentModel.ComponentResourceManager(typeof(DVUnInstallationProcessWizard));
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.progressBar_dv = new System.Windows.Forms.ProgressBar();
            this.treeViewUnInstallProcess = new System.Windows.Forms.TreeView();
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
            // progressBar_dv
            // 
            resources.ApplyResources(this.progressBar_dv, "progressBar_dv");
            this.progressBar_dv.Name = "progressBar_dv";
            this.progressBar_dv.Step = 0;
            this.progressBar_dv.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // treeViewUnInstallProcess
            // 
            resources.ApplyResources(this.treeViewUnInstallProcess, "treeViewUnInstallProcess");
            this.treeViewUnInstallProcess.Name = "treeViewUnInstallProcess";
            // 
            // DVUnInstallationProcessWizard
            // 
            this.AcceptButton = this.button2;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.progressBar_dv);
            this.Controls.Add(this.treeViewUnInstallProcess);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DVUnInstallationProcessWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DVUnInstallationProcessWizard_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DVUnInstallationProcessWizard_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Path.GetTempFileName creates an empty file and returns its path. The pool is started
        /// here, before Load queues any work.
        /// </summary>
        public DVUnInstallationProcessWizard(UnInstallationParam param)
        {


            InitializeComponent();
            parameters = param;
            savefilepath = Path.GetTempFileName();
            smartThreadPool.Start();
            WindowManager.SetFormIcon(this);
        }


        private void buttonBack_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Replaces the marquee with a full continuous bar to show completion. OnHostFinished
        /// invokes it on the UI thread.
        /// </summary>
        void SetProgressBarValue()
        {
            lock (progressLock)
            {
                Debug.WriteLine("Unistallprogressbar.InvokeRequired--uninstall wizard--SetProgressBarValues");

                progressBar_dv.MarqueeAnimationSpeed = 0;
                progressBar_dv.Style = ProgressBarStyle.Continuous;
                progressBar_dv.Minimum = 0;
                progressBar_dv.Maximum = 100;
                progressBar_dv.Value = progressBar_dv.Maximum;

            }

        }
        /// <summary>
        /// After this runs, button2 shows StringResources.ok, which button1_Click checks before
        /// offering the export.
        /// </summary>
        void SetButtonValue()
        {
            lock (buttonLock)
            {
                Debug.WriteLine("Unistallprogressbar.InvokeRequired--uninstall wizard--SetProgressBarValues");
                button2.Text = StringResources.ok;
                label1.Text = StringResources.deleted;
                button1.Enabled = true;
                button2.Enabled = true;
            }
        }
        public void OnHostFinished(object sender, EventArgs e)
        {
            // The count is copied inside the lock, so each report compares its own value. With 3
            // hosts, the reports see 1, 2 and 3, and only the one that sees 3 runs the completion
            // block.
            int finishedCount;
            lock (finishedCountLock)
            {
                finishedHostCount++;
                finishedCount = finishedHostCount;
            }
            if (finishedCount == parameters.HostPropertyList.Count)
            {
                // Invoke blocks the reporting pool thread until the UI update has run.
                if (progressBar_dv.InvokeRequired)
                {
                    progressBar_dv.Invoke(new SetProgressBarControl(SetProgressBarValue));
                }
                if (button2.InvokeRequired)
                {
                    button2.Invoke(new SetButtonText(SetButtonValue));
                }

                // The refresh runs on the pool thread that made the final report, not on the UI
                // thread.
                for (int i = 0; i < parameters.HostPropertyList.Count; i++)
                {
                    HostInfoManager.Instance.RefreshHost(parameters.HostPropertyList[i].HostName);
                }


            }

        }

        private void DVUnInstallationProcessWizard_Load(object sender, EventArgs e)
        {

            Application.ApplicationExit += new EventHandler(OnApplicationExit);
            // BeginInvoke defers this setup until after Load returns, when the window handle and
            // system menu exist.
            this.BeginInvoke((MethodInvoker)(() =>
            {
                this.FormClosing += new FormClosingEventHandler(DVUnInstallationProcessWizard_FormClosing);
                // The export button stays disabled until SetButtonValue enables it.
                button1.Enabled = false;

                // Removes the last item of the window's system menu, counted by position.
                IntPtr systemMenuHandle = BaseHostViewControl.GetSystemMenu(this.Handle, false);
                int menuItemCount = BaseHostViewControl.GetMenuItemCount(systemMenuHandle);
                BaseHostViewControl.RemoveMenu(systemMenuHandle, (menuItemCount - 1), BaseHostViewControl.MF_BYPOSITION);

                // One job is queued per host, even one with no drivers; the finish count in
                // OnHostFinished expects one report per host.
                for (int i = 0; i < parameters.HostPropertyList.Count; i++)
                {
                    for (int j = 0; j < parameters.HostPropertyList[i].PrinterDriverProperties.Count; j++)
                    {
                        TreeNode driverNode = null;
                        // Looks for an existing node with this driver's name. A driver on several
                        // hosts therefore gets one node: driver D on hosts A and B becomes D with
                        // children A and B.
                        for (int k = 0; k < treeViewUnInstallProcess.Nodes.Count; k++)
                        {
                            if (treeViewUnInstallProcess.Nodes[k].Text == parameters.HostPropertyList[i].PrinterDriverProperties[j].DriverName)
                            {
                                driverNode = treeViewUnInstallProcess.Nodes[k];
                            }
                        }
                        if (driverNode == null)
                        {
                            driverNode = new TreeNode(parameters.HostPropertyList[i].PrinterDriverProperties[j].DriverName);
                            treeViewUnInstallProcess.Nodes.Add(driverNode);
                        }
                        TreeNode hostNode = new TreeNode(parameters.HostPropertyList[i].HostName);
                        driverNode.Nodes.Add(hostNode);

                        

                    }
                    // Gives the job the index of its host within the shared parameters.
                    DVUnInstallThreadClass unInstallThread = new DVUnInstallThreadClass(parameters, i, treeViewUnInstallProcess.Nodes, progressBar_dv, savefilepath);
                    unInstallThread.CheckThread += new EventHandler(OnHostFinished);

                    smartThreadPool.QueueWorkItem(new WorkItemCallback(unInstallThread.PrinterUnInstall));
                }
                
            }
            ));
        }


        /// <summary>
        /// Any exception from shutting down the pool at application exit is swallowed.
        /// </summary>
        public void OnApplicationExit(object sender, EventArgs e)
        {
            try
            {
                smartThreadPool.Shutdown();

            }
            catch (Exception)
            {

            }

        }
        private void button1_Click(object sender, EventArgs e)
        {
            // The button text equals StringResources.ok only after every host has reported, so the
            // log can't be exported mid-run.
            if (button2.Text == StringResources.ok)
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Title = StringResources.Save_the_export;
                saveFileDialog1.CheckFileExists = false;
                saveFileDialog1.Filter = "txt files (*.txt)|*.txt";
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Passing true overwrites an existing file at the chosen path.
                    new FileInfo(savefilepath).CopyTo(saveFileDialog1.FileName, true);
                }
            }

        }
        private void DVUnInstallationProcessWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the pool, the exit handler and the temp log once the form is closed.
            smartThreadPool.Shutdown();
            Application.ApplicationExit -= OnApplicationExit;
            File.Delete(savefilepath);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            close = true;
            this.Close();

        }
        private void DVUnInstallationProcessWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // UserClosing covers the title bar and keyboard close. Other close reasons, such as
            // application exit, are not cancelled.
            if (e.CloseReason == CloseReason.UserClosing && !close)
            {
                e.Cancel = true;
            }
        }
    }
}
