/*
 * Shows and runs the printer configuration for a set of hosts, one pool work item per host, while
 * a tree lists each printer queue with the hosts it goes to. On load the form builds that tree,
 * opens a log writer on a temp file and queues a worker per host, and each worker shares the
 * parameters, progress bar, tree nodes and writer. Each finished host raises OnHostFinished, which
 * counts completions. When the last one arrives it refreshes host info, fills the progress bar and
 * enables the buttons. The OK button shuts the pool down and deletes the temp log, and the export
 * button copies that log to a user-chosen file.
 */
using Amib.Threading;
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;
using Fenvevo.Host.Applications.Commonctrl;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.QVChangeSettings
{
  internal class QVProcessWizard : Form
  {
    private ILog logger = LogManager.GetLogger("fenvevo.log");
    /// <summary>
    /// The three lock objects are static, so they are shared by every instance of this form, not
    /// only by one wizard's workers.
    /// </summary>
    private static object finishedCountLock = new object();
    private static object buttonLock = new object();
    private static object progressLock = new object();
    /// <summary>
    /// Incremented once per finished host under finishedCountLock; reaching hostproperty.Count
    /// marks the whole run as done.
    /// </summary>
    private int finishedHostCount;
    private PrinterInstallParameter parameters = new PrinterInstallParameter();
    /// <summary>
    /// Amib pool with a 10000 ms idle timeout, at most 15 worker threads and at least 1.
    /// </summary>
    private SmartThreadPool smartThreadPool = new SmartThreadPool(10000, 15, 1);
    /// <summary>
    /// Temp file backing the shared log writer; it is deleted on OK and copied on export.
    /// </summary>
    private string savefilepath;
    private StreamWriter file;
    /// <summary>
    /// Set only by the OK button so that the FormClosing handler lets the user-initiated close
    /// through.
    /// </summary>
    private bool close;
    private IContainer components;
    private Button button1;
    private GroupBox groupBox1;
    private Button button2;
    private Label label1;
    private ProcessTreeview treeViewInstall;
    private ProgressBar progressBarInstall;
    private ImageList imageList1;

    public QVProcessWizard(PrinterInstallParameter param)
    {
      this.InitializeComponent();
      this.parameters = param;
      // GetTempFileName creates an empty file and returns its path; the writer opened on load
      // writes into it.
      this.savefilepath = Path.GetTempFileName();
      this.smartThreadPool.Start();
      WindowManager.SetFormIcon(this);
    }

    /// <summary>
    /// Runs once all hosts are done; the ok text it sets is what button1_Click checks before
    /// allowing an export.
    /// </summary>
    private void SetButtonValue()
    {
      lock (QVProcessWizard.buttonLock)
      {
        this.button2.Text = StringResources.ok;
        this.label1.Text = StringResources.Settingsconfigured;
        this.button1.Enabled = true;
        this.button2.Enabled = true;
        this.treeViewInstall.ExpandAll();
        this.button2.Select();
      }
    }

    /// <summary>
    /// Replaces the marquee with a full continuous bar, whatever Maximum the load step had chosen.
    /// </summary>
    private void SetProgressBarValue()
    {
      lock (QVProcessWizard.progressLock)
      {
        this.progressBarInstall.MarqueeAnimationSpeed = 0;
        this.progressBarInstall.Style = ProgressBarStyle.Continuous;
        this.progressBarInstall.Minimum = 0;
        this.progressBarInstall.Maximum = 100;
        this.progressBarInstall.Value = this.progressBarInstall.Maximum;
      }
    }

    public void OnHostFinished(object sender, EventArgs e)
    {
      bool finished;
      lock (QVProcessWizard.finishedCountLock)
        finished = ++this.finishedHostCount == this.parameters.hostproperty.Count;
      // Only the last worker's completion carries on past here: the count is compared inside
      // the lock, so exactly one completion sees the final value.
      if (!finished)
        return;
      // Every host is refreshed in one call, including hosts whose configuration failed.
      List<string> hostNames = new List<string>();
      for (int index = 0; index < this.parameters.hostproperty.Count; ++index)
        hostNames.Add(this.parameters.hostproperty[index].HostName);
      HostInfoManager.Instance.RefreshHostsWithoutProgress(hostNames);
      // Each UI update is marshalled with Invoke only when the caller is off the UI thread.
      if (this.progressBarInstall.InvokeRequired)
      {
        QVProcessWizard.SetProgressBarControl method = new QVProcessWizard.SetProgressBarControl(this.SetProgressBarValue);
        this.progressBarInstall.Invoke(method);
      }
      if (!this.button2.InvokeRequired)
        return;
      QVProcessWizard.SetButtonText method1 = new QVProcessWizard.SetButtonText(this.SetButtonValue);
      this.button2.Invoke(method1);
    }

    /// <summary>
    /// Linear search over top-level queue nodes by exact text, returning the first match or -1.
    /// </summary>
    public int FindQueueNode(string QueueNode)
    {
      for (int index = 0; index < this.treeViewInstall.Nodes.Count; ++index)
      {
        if (this.treeViewInstall.Nodes[index].Text == QueueNode)
          return index;
      }
      return -1;
    }

    private void QVProcessWizard_Load(object sender, EventArgs e)
    {
      // BeginInvoke defers setup until Load has returned and the handle exists. The writer is
      // opened before any worker is queued because each worker is handed it.
      this.BeginInvoke(new MethodInvoker(() =>
      {
        this.FormClosing += new FormClosingEventHandler(this.QVProcessWizard_FormClosing);
        this.file = new StreamWriter(this.savefilepath);
        this.button1.Enabled = false;
        IntPtr systemMenu = BaseConfigurePrinterControl.GetSystemMenu(this.Handle, false);
        int menuItemCount = BaseConfigurePrinterControl.GetMenuItemCount(systemMenu);
        // Removes the last system-menu item by position rather than by command id.
        BaseConfigurePrinterControl.RemoveMenu(systemMenu, menuItemCount - 1, BaseConfigurePrinterControl.MF_BYPOSITION);
        this.progressBarInstall.MarqueeAnimationSpeed = 100;
        // With no hosts nothing is queued, so OnHostFinished never runs and button1 stays
        // disabled.
        for (int hostIndex = 0; hostIndex < this.parameters.hostproperty.Count; ++hostIndex)
        {
          // Maximum starts at 0 from InitializeComponent, so it is set from the first host that
          // has printers. For example, 3 printers give 27, and later hosts leave it unchanged.
          if (this.progressBarInstall.Maximum == 0)
            this.progressBarInstall.Maximum = this.parameters.hostproperty[hostIndex].Host_PrinterProperty.Count * 9;
          QVConfigureThreadClass configureThread;
          for (int printerIndex = 0; printerIndex < this.parameters.hostproperty[hostIndex].Host_PrinterProperty.Count; ++printerIndex)
          {
            // Printers with the same name on different hosts share one queue node. For example, P1
            // on hosts A and B gives one P1 node with children A and B.
            int queueIndex = this.FindQueueNode(this.parameters.hostproperty[hostIndex].Host_PrinterProperty[printerIndex].Key_PrinterName);
            if (queueIndex == -1)
            {
              TreeNode queueNode = new TreeNode(this.parameters.hostproperty[hostIndex].Host_PrinterProperty[printerIndex].Key_PrinterName, 2, 2);
              this.treeViewInstall.Nodes.Add(queueNode);
              TreeNode hostNode = new TreeNode(this.parameters.hostproperty[hostIndex].HostName, 2, 2);
              queueNode.Nodes.Add(hostNode);
            }
            else
            {
              TreeNode hostNode = new TreeNode(this.parameters.hostproperty[hostIndex].HostName, 2, 2);
              this.treeViewInstall.Nodes[queueIndex].Nodes.Add(hostNode);
            }
          }
          configureThread = new QVConfigureThreadClass(hostIndex, this.parameters, this.progressBarInstall, this.treeViewInstall.Nodes, this.file);
          configureThread.CheckThread += new EventHandler(this.OnHostFinished);
          this.smartThreadPool.QueueWorkItem(new WorkItemCallback(configureThread.PrinterInstall));
        }
      }));
    }

    private void button2_Click(object sender, EventArgs e)
    {
      // Waits up to 500 ms for queued work before closing, then releases the log and its temp
      // file.
      this.smartThreadPool.Shutdown(true, 500);
      this.file.Close();
      File.Delete(this.savefilepath);
      this.close = true;
      this.Close();
    }

    private void button1_Click(object sender, EventArgs e)
    {
      // Export is allowed only after SetButtonValue has changed the OK button's text.
      if (!(this.button2.Text == StringResources.ok))
        return;
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Title = StringResources.Save_the_export;
      saveFileDialog.CheckFileExists = false;
      saveFileDialog.DefaultExt = ".txt";
      saveFileDialog.Filter = StringResources.txt_dialog_filter;
      saveFileDialog.FilterIndex = 1;
      saveFileDialog.RestoreDirectory = true;
      if (saveFileDialog.ShowDialog() != DialogResult.OK)
        return;
      // Every worker has written its block by now; the writer is closed so that the copy is
      // complete and not refused for sharing. Overwrites any existing file at the chosen path.
      this.file.Close();
      new FileInfo(this.savefilepath).CopyTo(saveFileDialog.FileName, true);
    }

    private void QVProcessWizard_FormClosing(object sender, FormClosingEventArgs e)
    {
      // User-initiated closes such as the title-bar button or Alt+F4 are cancelled until the OK
      // button sets close. Other close reasons pass.
      if (e.CloseReason != CloseReason.UserClosing || this.close)
        return;
      e.Cancel = true;
    }

    private void QVProcessWizard_KeyDown(object sender, KeyEventArgs e)
    {
      if (!e.Alt)
        return;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls from the form's resources. The progress bar starts as a marquee with
    /// Maximum 0, which the load step depends on, and the tree view is constructed with imageList1.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (QVProcessWizard));
      this.button1 = new Button();
      this.groupBox1 = new GroupBox();
      this.button2 = new Button();
      this.label1 = new Label();
      this.imageList1 = new ImageList(this.components);
      this.treeViewInstall = new ProcessTreeview(this.imageList1);
      this.progressBarInstall = new ProgressBar();
      this.SuspendLayout();
      componentResourceManager.ApplyResources(this.button1, "button1");
      this.button1.Name = "button1";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new EventHandler(this.button1_Click);
      componentResourceManager.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      componentResourceManager.ApplyResources(this.button2, "button2");
      this.button2.Name = "button2";
      this.button2.UseVisualStyleBackColor = true;
      this.button2.Click += new EventHandler(this.button2_Click);
      componentResourceManager.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      componentResourceManager.ApplyResources(this.treeViewInstall, "treeViewInstall");
      this.treeViewInstall.Name = "treeViewInstall";
      componentResourceManager.ApplyResources(this.progressBarInstall, "progressBarInstall");
      this.progressBarInstall.Maximum = 0;
      this.progressBarInstall.Name = "progressBarInstall";
      this.progressBarInstall.Step = 0;
      this.progressBarInstall.Style = ProgressBarStyle.Marquee;
      this.imageList1.ImageStream = (ImageListStreamer) componentResourceManager.GetObject("imageList1.ImageStream");
      this.imageList1.TransparentColor = Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "StatusReadyOKSmall16x16.png");
      this.imageList1.Images.SetKeyName(1, "StatusCriticalSmall16x16.png");
      this.AcceptButton = this.button2;
      componentResourceManager.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.progressBarInstall);
      this.Controls.Add(this.treeViewInstall);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.button2);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = nameof (QVProcessWizard);
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Load += new EventHandler(this.QVProcessWizard_Load);
      this.FormClosing += new FormClosingEventHandler(this.QVProcessWizard_FormClosing);
      this.KeyDown += new KeyEventHandler(this.QVProcessWizard_KeyDown);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Used with Control.Invoke so that the completion handler can run SetButtonValue and
    /// SetProgressBarValue on the UI thread.
    /// </summary>
    private delegate void SetButtonText();

    private delegate void SetProgressBarControl();
  }
}
