/*
 * A modal form that renames a selected print queue on its host. On Load, HostAuthorizationProcess
 * records the host and old queue name from the selection and closes the form if that host is not
 * authorized. Edit validates the new name on the UI thread and then starts a worker thread that
 * calls SetPrinterName. The worker marshals results back through Invoke and BeginInvoke to
 * ShowFinish, which turns the Edit button into a Finish button that closes the form. HostName and
 * old_QueueName carry state from the load step to the rename.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Core.Workbench;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;



namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	/// <summary>
	/// Dialog for renaming the selected print queue.
	/// </summary>
	public class EditQueueName : Form
	{
		List<QueueValue> list=new List<QueueValue>();
		PrinterInstallationController pic = new PrinterInstallationController();
        /// <summary>
        /// Empty until HostAuthorizationProcess runs on Load. ButtonEditClick and BackgroundThread
        /// read these values afterward.
        /// </summary>
        private string HostName = "";
        private string old_QueueName="";
		public EditQueueName()
		{
			InitializeComponent();
			//SET THE APPLICATION ICON IN THE WINDOW TITLE BAR
			WindowManager.SetFormIcon(this);
		}

		#region eventhandlers
		private void ButtonCancelClick(object sender,EventArgs e)
		{
            Close();
		}

        
        /// <summary>
        /// Once the host is Unauthorized, then displays Host Unauthorized PopUp and closes this modal.
        /// </summary>
		public void HostAuthorizationProcess()
		{
			
			
			list = HostInfoManager.Instance.GetSelectedQueues();
			// Each selected queue overwrites HostName and old_QueueName, so with several queues
			// the last queue's values remain.
			for(int i=0;i<list.Count;i++)
			{
                HostName = list[i].HostName;
                old_QueueName = list[i].QueueName;

                // Checking the host authorization
                try
                {
                    if (!pic.IsHostAuthorized(list[i].HostName))
                    {
                        MessageBox.Show(this, StringResources.new_acess_denied, WorkbenchForm.Instance.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Close();
                    }
                }
                catch (System.NullReferenceException)
                {
                    Close();
                }

			}
		}
        /// <summary>
        /// Disables editing and shows the message label.
        /// </summary>
		public void DisableEdit()
		{
		    buttonEdit.Enabled = false;
			lbMsg.Visible = true;
		}

		/// <summary>
		/// Validates the new queue name and renames the printer on the host
		/// in a background thread.
		/// </summary>
		private void ButtonEditClick(object sender,EventArgs e)
		{                        
			// Controls are locked at once so the user cannot start a second rename. Each
			// validation failure below re-enables them before showing its error.
			textBoxQueueName.Enabled = false;
			buttonEdit.Enabled = false;
			lbMsg.Visible = true;
			buttonCancel.Enabled = false;
			
			// The button reads finish only after ShowFinish has run, so a click then just closes
			// the form.
			if(buttonEdit.Text != StringResources.finish)
			{
				bool nameExists=false;
				if(textBoxQueueName.Text.Trim() == "")
				{
				    lbMsg.Visible = false;				
					buttonEdit.Enabled = true;
					buttonCancel.Enabled = true;
					textBoxQueueName.Enabled = true;
                    MessageBox.Show(this, StringResources.new_queue_error, StringResources.configure_queue_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				else if(textBoxQueueName.Text.Contains(",") || textBoxQueueName.Text.Contains("!") || textBoxQueueName.Text.Contains(@"\"))
				{
				    lbMsg.Visible = false;				
					buttonEdit.Enabled = true;
					buttonCancel.Enabled = true;
					textBoxQueueName.Enabled = true;
                    MessageBox.Show(this, StringResources.printername_correctformat1, StringResources.configure_queue_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
								
				PrinterList added_printers = pic.PrinterList(HostName);
				// Compares the untrimmed text with exact, case-sensitive equality against every
				// printer on the host. The loop only sets the flag and does not stop early.
				for(int i=0;i<added_printers.Count;i++)
				{
					if(added_printers[i].PrinterName==textBoxQueueName.Text)
					{
						nameExists=true;
					}
				}
				if(nameExists)
				{
					lbMsg.Visible=false;
					buttonEdit.Enabled=true;
					textBoxQueueName.Enabled = true;
					buttonCancel.Enabled=true;
                    string error_msg = string.Format(StringResources.printername_exists1, textBoxQueueName.Text, HostName);
					MessageBox.Show(this, error_msg, StringResources.configure_queue_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				else if(nameExists == false)
				{
					try
					{
                        // The rename runs off the UI thread. The controls stay locked and lbMsg
                        // stays visible until BackgroundThread posts back.
                        Thread thread=new Thread(new ThreadStart(BackgroundThread));
                        thread.Start();
                    }
                    catch (Exception)
					{}
				}
			}
			else
				Close();
		}
		
		/// <summary>
		/// Runs on the worker thread. It reads the text box through Invoke because controls must be
		/// touched on the UI thread. A return of 0 from SetPrinterName means success, which
		/// refreshes the host. Any other value shows an error first. Both paths then post
		/// ShowFinish, and the method hides lbMsg at the end.
		/// </summary>
		public void BackgroundThread()
		{
            // Below Condition Checks the Printername Has Changed from Setprintername Method
            if (pic.SetPrinterName(HostName, old_QueueName, (string)Invoke(new Func<string>(() => textBoxQueueName.Text))) == 0)
			{
                // Once the Setprintername is Success, Refreshing the Host and Updating the Modal
	            HostInfoManager.Instance.RefreshHost(HostName);
				if(InvokeRequired)
				{
				    //call the method for not threading exception
					   BeginInvoke(new InvokeDelegate(ShowFinish), new object[] {""});
				}
			}
			else
			{
					if(InvokeRequired)
					{
						// Invoke blocks the worker until the user dismisses the error box, so
						// ShowFinish is queued only afterward.
						Invoke(new MethodInvoker(() => MessageBox.Show(this, StringResources.new_queue_changed, StringResources.configure_queue_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Error)));
						
						//call the method for not threading exception
						BeginInvoke(new InvokeDelegate(ShowFinish), new object[] {""});
					}				
			}
			Invoke(new MethodInvoker(() => lbMsg.Visible=false));
		}
		#region Invoke Methods
		/// <summary>
		/// ShowFinish is always posted with an empty string, so label3 keeps its designer text.
		/// </summary>
		public delegate void InvokeDelegate(string message);
        /// <summary>
        /// Runs on the UI thread. A null or empty message leaves label3's text unchanged. The text box
        /// stays disabled, and the button is re-enabled as finish.
        /// </summary>
        public void ShowFinish(string message)
        {
            label3.Visible = true;
            if (message != "" && message != null)
            {
                label3.Text = message;
            }
            buttonEdit.Enabled = true;
            textBoxQueueName.Enabled = false;
            buttonEdit.Text = StringResources.finish;
        }
        #endregion

		void EditQueueNameLoad(object sender,EventArgs e)
		{
			// Load runs on the UI thread, where Invoke calls the delegate directly. The
			// authorization check therefore finishes before the form is shown.
			this.Invoke(new InvokeProgressDelegate(HostAuthorizationProcess));
		}

		#endregion eventhandlers

		#region delegates
		public delegate void InvokeProgressDelegate();
		#endregion delegates

		#region HelpEvents
		/// <summary>
		/// The help topic title is looked up by this form's type name. The new or old title table
		/// is chosen by IsHelpFileENorJA, and a fresh Form is passed as the help parent.
		/// </summary>
		private void EditQueueNameHelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			//creating an object to pass instead of null in the Help Navigator
			if(WorkbenchForm.Instance.IsHelpFileENorJA)
			{
				Form _helpform = new Form();
				Help.ShowHelp(_helpform, WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic,HelpTopicTitles.GetNewTopicTitle(this.GetType().Name));
			}
			else
			{
				Form _helpform = new Form();
				Help.ShowHelp(_helpform, WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic,HelpTopicTitles.GetOldTopicTitle(this.GetType().Name));
			}
		}
		#endregion

		#region Designer Code 
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditQueueName));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbMsg = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxQueueName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.ButtonEditClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.lbMsg);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.textBoxQueueName);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // lbMsg
            // 
            resources.ApplyResources(this.lbMsg, "lbMsg");
            this.lbMsg.BackColor = System.Drawing.SystemColors.Control;
            this.lbMsg.Name = "lbMsg";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxQueueName
            // 
            resources.ApplyResources(this.textBoxQueueName, "textBoxQueueName");
            this.textBoxQueueName.Name = "textBoxQueueName";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // EditQueueName
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditQueueName";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.EditQueueNameLoad);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.EditQueueNameHelpRequested);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion Designer Code 
	
		#region COMPONENT DESIGNER VARIABLES
		private System.ComponentModel.IContainer components;

		//STANDARD CONTROLS
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonEdit;
		private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// BackgroundThread reads this through Invoke. ShowFinish leaves it disabled after a rename
        /// attempt.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxQueueName;
        /// <summary>
        /// Hidden until ShowFinish makes it visible.
        /// </summary>
        private System.Windows.Forms.Label label3;
        private Label lbMsg;
		#endregion COMPONENT DESIGNER VARIABLES
	}//class
}//namespace
