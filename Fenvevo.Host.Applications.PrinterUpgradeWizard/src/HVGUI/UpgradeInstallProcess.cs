/*
 * Runs a printer driver upgrade across several hosts and shows its progress. On load the form
 * builds a tree with a node per host name, child nodes for its drivers and an "Additional Driver"
 * group, then queues one HVUpgradeThreadClass work item per host on a thread pool. Each work item
 * gets that host's child nodes, the progress bar and one log writer over a temporary file that all
 * work items share. Each work item reports through OnHostFinished; the last report fills the bar,
 * relabels the second button and enables both buttons, after which the log can be saved and the
 * form closed. Closing deletes the temporary log and shuts the pool down.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;
using Fenvevo.Host.Applications.PrinterUpgradeWizard.StringResource;
using Fenvevo.Host.Applications.HostInfo;
using Amib.Threading;

using BaseHostViewControl = Fenvevo.Host.Applications.PrinterInstallationWizard.BaseHostViewControl;
namespace Fenvevo.Host.Applications.PrinterUpgradeWizard.HVGUI
{
	internal class UpgradeInstallProcess : System.Windows.Forms.Form
	{
		/// <summary>
		/// The three locks are static, so they are shared by every open instance of this form, not
		/// just this one.
		/// </summary>
		private static object finishedCountLock = new object();
		private static object buttonLock = new object();
		private static object progressLock = new object();
		/// <summary>
		/// Counts hosts whose work item has reported; it is compared with HostPropertyList.Count to
		/// detect completion.
		/// </summary>
		private int finishedHostCount = 0;
		private bool thread_state = true;
		private PrinterUpgradeParam parameters = new PrinterUpgradeParam();
		/// <summary>
		/// Path of the temporary log, created empty by GetTempFileName in the constructor and
		/// deleted in FormClosed.
		/// </summary>
		private string savefilepath;
		/// <summary>
		/// Opened in Load and handed to every work item, so all hosts write into the one log.
		/// </summary>
		private System.IO.StreamWriter file;
		/// <summary>
		/// Amib SmartThreadPool with a 10000 ms idle timeout, at most 15 and at least 1 worker
		/// thread; with 20 hosts, 5 work items wait in its queue until a thread frees up.
		/// </summary>
		SmartThreadPool smartThreadPool = new SmartThreadPool(10000, 15, 1);
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TreeView treeViewUpgradeProcess;
		private System.Windows.Forms.ProgressBar upgrade_progressBar;
		/// <summary>
		/// Set only by button2_Click; FormClosing cancels any user-initiated close while it is
		/// false.
		/// </summary>
		private bool close = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public UpgradeInstallProcess(PrinterUpgradeParam param)
		{
			InitializeComponent();

			parameters = param;
			savefilepath = System.IO.Path.GetTempFileName();
			// The pool is started here, but work is queued only once Load runs.
			smartThreadPool.Start();
			Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager.WindowManager.SetFormIcon(this);
		}

		private delegate void SetButtonText();

		/// <summary>
		/// Puts the form in its finished state; the OK text on button2 is also what button1_Click
		/// checks before it allows a save.
		/// </summary>
		private void SetButtonValue()
		{
			lock (buttonLock)
			{
				System.Diagnostics.Debug.WriteLine("Unistallprogressbar.InvokeRequired--uninstall wizard--SetProgressBarValues");
				button2.Text = StringResources.ok; //상태가 백그라운드로 돌린 이후 U.I-동작으로 변경
				label1.Text = StringResources.upgraded;
				button1.Enabled = true;
				button2.Enabled = true;
				treeViewUpgradeProcess.ExpandAll();
			}
		}

		private delegate void SetProgressBarControl();

		/// <summary>
		/// Replaces the running marquee with a full continuous bar: Minimum 0, Maximum 100, Value
		/// 100.
		/// </summary>
		private void SetProgressBarValue()
		{
			lock (progressLock)
			{
				upgrade_progressBar.MarqueeAnimationSpeed = 0;
				upgrade_progressBar.Style = ProgressBarStyle.Continuous;
				upgrade_progressBar.Minimum = 0;
				upgrade_progressBar.Maximum = 100;
				upgrade_progressBar.Value = upgrade_progressBar.Maximum;
			}
		}

		/// <summary>
		/// Handler for each work item's CheckThread event; it may run off the UI thread, which is
		/// why the control updates below go through Invoke.
		/// </summary>
		public void OnHostFinished(object sender, EventArgs e)
		{
			bool finished;
			lock (finishedCountLock)
			{
				finishedHostCount++;
				finished = finishedHostCount == parameters.HostPropertyList.Count;
			}

			// The count is compared inside the lock, so only the last work item runs this block.
			// Each host queues one work item, so completion is reached when the count equals the
			// host count; with zero hosts Load completes the form.
			if (finished)
			{
				if (upgrade_progressBar.InvokeRequired)
				{
					upgrade_progressBar.Invoke(new SetProgressBarControl(SetProgressBarValue));
				}
				if (button2.InvokeRequired)
				{
					button2.Invoke(new SetButtonText(SetButtonValue));
				}
				// Once every host has finished, asks HostInfoManager to refresh each upgraded host
				// by its name.
				for (int i = 0; i < parameters.HostPropertyList.Count; i++)
					HostInfoManager.Instance.RefreshHost(parameters.HostPropertyList[i].HostName);
			}
		}

		private void UpgradeInstallProcess_Load(object sender, System.EventArgs e)
		{
			// Subscribed so the pool is shut down if the application exits while the form is open;
			// FormClosed removes the subscription.
			Application.ApplicationExit += new EventHandler(this.OnApplicationExit);
			upgrade_progressBar.MarqueeAnimationSpeed = 100;
			file = new System.IO.StreamWriter(savefilepath);

			// The save button stays disabled until SetButtonValue enables it on completion.
			this.button1.Enabled = false;
			// Deferred with BeginInvoke, so building the tree and queueing the work run only after
			// Load has returned.
			this.BeginInvoke(new MethodInvoker(() =>
			{
				this.FormClosing += new FormClosingEventHandler(UpgradeInstallProcess_FormClosing);
				// Removes the last item of the window's system menu, found by position.
				IntPtr hMenu = BaseHostViewControl.GetSystemMenu(this.Handle, false);
				int menuCount = BaseHostViewControl.GetMenuItemCount(hMenu);
				BaseHostViewControl.RemoveMenu(hMenu, menuCount - 1, BaseHostViewControl.MF_BYPOSITION);

				for (int hostIndex = 0; hostIndex < parameters.HostPropertyList.Count; hostIndex++)
				{
					TreeNode hostnode = null;
					// Reuses a top-level node that already has this host name, so two entries for
					// one host put their drivers under a single node.
					for (int i = 0; i < treeViewUpgradeProcess.Nodes.Count; i++)
					{
						if (treeViewUpgradeProcess.Nodes[i].Text == parameters.HostPropertyList[hostIndex].HostName)
						{
							hostnode = treeViewUpgradeProcess.Nodes[i];
							break;
						}
					}
					if (hostnode == null)
					{
						hostnode = new TreeNode(parameters.HostPropertyList[hostIndex].HostName);
						treeViewUpgradeProcess.Nodes.Add(hostnode);
					}

					for (int i = 0; i < parameters.HostPropertyList[hostIndex].Printer_DriverParam.Count; i++)
					{
						TreeNode driverNode = new TreeNode(parameters.HostPropertyList[hostIndex].Printer_DriverParam[i].DriverName);
						hostnode.Nodes.Add(driverNode);
					}

					// The "Additional Driver" group node is created lazily, only for a host that
					// has at least one additional driver.
					TreeNode additionalNode = null;
					for (int i = 0; i < parameters.HostPropertyList[hostIndex].AddlDriverParam.Count; i++)
					{
						if (additionalNode == null)
						{
							additionalNode = new TreeNode("Additional Driver");
							hostnode.Nodes.Add(additionalNode);
						}
						else
						{
							for (int j = 0; j < treeViewUpgradeProcess.Nodes.Count; j++)
							{
								if (treeViewUpgradeProcess.Nodes[j].Text == "Additional Driver")
								{
									additionalNode = treeViewUpgradeProcess.Nodes[j];
								}
							}
						}

						TreeNode additionalDriverNode = new TreeNode(parameters.HostPropertyList[hostIndex].AddlDriverParam[i].AddlDriverName);
						additionalNode.Nodes.Add(additionalDriverNode);
					}

					// Each work item gets its host's index into parameters, that host's child node
					// collection, the progress bar and the shared log writer.
					HVUpgradeThreadClass upgradeThread = new HVUpgradeThreadClass(hostIndex, parameters, hostnode.Nodes, upgrade_progressBar, file);
					upgradeThread.CheckThread += new EventHandler(OnHostFinished);
					// Queued after the CheckThread subscription, so the work item's completion
					// report reaches OnHostFinished.
					smartThreadPool.QueueWorkItem(new WorkItemCallback(upgradeThread.PrinterUpgrade));
				}
				// With no host no work item reports, so the form completes here.
				if (parameters.HostPropertyList.Count == 0)
				{
					SetProgressBarValue();
					SetButtonValue();
				}
			}));
		}

		public void OnApplicationExit(object sender, EventArgs e)
		{
			try
			{
				// Any exception from Shutdown is swallowed, so application exit goes on
				// regardless.
				smartThreadPool.Shutdown();
			}
			catch (Exception)
			{
			}
		}
		
		private void button2_Click(object sender, System.EventArgs e)
		{
			// Set before Close, so FormClosing lets this close through.
			close = true;
			Close();
		}

		private void UpgradeInstallProcess_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closes for any other reason, such as Windows shutdown, are never cancelled.
			if (e.CloseReason == CloseReason.UserClosing && !close)
			{
				e.Cancel = true;
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			//완료됐을때만 아래 이벤트를 처리
			if (this.button2.Text == StringResources.ok)
			{
				SaveFileDialog fileDialog = new SaveFileDialog();
				fileDialog.Title = StringResources.Save_the_export;
				fileDialog.CheckFileExists = false;
				fileDialog.DefaultExt = ".txt";
				fileDialog.Filter = "txt files (*.txt)|*.txt";
				fileDialog.FilterIndex = 1;
				fileDialog.RestoreDirectory = true;

				if (fileDialog.ShowDialog() == DialogResult.OK)
				{
					// Copies the temporary log, overwriting the chosen file. Every work item has
					// written its block by now, so the writer is closed first: the copy is complete
					// and not refused for sharing.
					file.Close();
					new FileInfo(this.savefilepath).CopyTo(fileDialog.FileName, true);
				}
			}
		}

		private void UpgradeInstallProcess_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Once the form is gone the log writer is closed (a save may have closed it already)
			// and its file deleted; the pool and the exit handler are released too.
			file.Close();
			File.Delete(savefilepath);
			smartThreadPool.Shutdown();
			Application.ApplicationExit -= OnApplicationExit;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeInstallProcess));
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button2 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.treeViewUpgradeProcess = new System.Windows.Forms.TreeView();
			this.upgrade_progressBar = new System.Windows.Forms.ProgressBar();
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
			// treeViewUpgradeProcess
			// 
			resources.ApplyResources(this.treeViewUpgradeProcess, "treeViewUpgradeProcess");
			this.treeViewUpgradeProcess.Name = "treeViewUpgradeProcess";
			// 
			// upgrade_progressBar
			// 
			resources.ApplyResources(this.upgrade_progressBar, "upgrade_progressBar");
			this.upgrade_progressBar.Name = "upgrade_progressBar";
			this.upgrade_progressBar.Step = 1;
			this.upgrade_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// UpgradeInstallProcess
			// 
			this.AcceptButton = this.button2;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.upgrade_progressBar);
			this.Controls.Add(this.treeViewUpgradeProcess);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpgradeInstallProcess";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.UpgradeInstallProcess_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UpgradeInstallProcess_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
