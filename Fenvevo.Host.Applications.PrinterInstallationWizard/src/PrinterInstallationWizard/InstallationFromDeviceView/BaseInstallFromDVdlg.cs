/*
 * Runs a wizard dialog that shows one BaseHostViewControl step at a time, starting with a
 * HostList, and hands every step the same PrinterInstallParameter. Each step drives the buttons
 * through its NextQuery, EnableNext and EnableFinishThread events. Next and Back remove the
 * current step and create its successor or predecessor by reflection from NextStepType or
 * PrevStepType. When the accepted step has no NextStepType, the dialog hides itself, runs
 * InstallationWizard modally with the collected parameters, closes and raises Finished.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Device.Data.DeviceInfoData;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;
using Fenvevo.Host.Commonctrl;
using Fenvevo.Core.Workbench;


namespace Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationFromDeviceView
{
	/// <summary>
	/// Dialog that hosts the installation steps started from the device view.
	/// </summary>
	internal class BaseInstallFromDVdlg : System.Windows.Forms.Form
	{
		// Parameter, für das gesamte Applicationhandling
		private PrinterInstallParameter parameters;

		// Erster Step
		private BaseHostViewControl hostStep;

		/// <summary>
		/// Lets EnableNextButton post itself back to the form's thread through BeginInvoke.
		/// </summary>
		private delegate void EnableNextButtonDelegate();

		#region Event's
		// wird aufgerufen, wenn das Fenster geschlossen werden soll
		public System.EventHandler<EventArgs> Finished; 
		/// <summary>
		/// The constructor subscribes buttonNextClick_Executed here, so raising this event is what
		/// moves the wizard forward.
		/// </summary>
		public System.EventHandler<NextClickEventArgs> NextClickExecuted;            
		#endregion
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonBack;


		/// <summary>
		/// Constructor
		/// </summary>
		public BaseInstallFromDVdlg()
		{
			InitializeComponent();

			// The parameters must exist before the first step is given them, and the handlers are
			// wired before the step is added to the form.
			parameters = new PrinterInstallParameter();
			hostStep = new HostList();
			hostStep.Parameters = parameters;
			hostStep.NextQuery += basehostviewdlg_NextQuery;
			hostStep.EnableNext += basehostviewdlg_EnableNext;
			NextClickExecuted += buttonNextClick_Executed;

			//Window Icon
			WindowManager.SetFormIcon(this);

			// to change the window size for special case
			//for special case - Korea
			if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("ko"))
			{
				// Applied after InitializeComponent so it overrides the size loaded from
				// resources.
				this.Size = new Size( 650, 390 );
			}
			this.Controls.Add(hostStep);
		}

		public void hostStep_EnableFinishThread(object sender, EventArgs e)
		{
			EnableNextButton();
		}

		private void EnableNextButton()
		{
			// When EnableFinishThread fires off the UI thread, BeginInvoke queues the call and
			// returns without waiting, so the button is enabled a little later.
			if(this.InvokeRequired)
				this.BeginInvoke(new EnableNextButtonDelegate(EnableNextButton));
			else
				buttonNext.Enabled = true;
		}

		public void basehostviewdlg_EnableNext(object sender, BoolEventArgs e)
		{
			// There is no InvokeRequired check here, unlike EnableNextButton, so EnableNext has to
			// be raised on the form's thread.
			buttonNext.Enabled = e.Trigger;
		}

		public PrinterInstallParameter Parameters
		{
			get { return parameters; }
		}

		public void basehostviewdlg_NextQuery(object sender, EventArgs e)
		{
			// Lets a step request Next itself, taking the same path as a click on the button.
			buttonNext_Click(sender, e);
		}

		#region Properties
		public bool NextButtonEnable
		{
			get { return buttonNext.Enabled; }
			set { buttonNext.Enabled = value; }
		}
		public bool BackButtonEnable
		{
			get { return buttonBack.Enabled; }
			set { buttonBack.Enabled = value; }
		}
		protected bool NavigationButtonsVisible
		{
			// Reports true only when both buttons are visible, while the setter shows or hides
			// both together.
			get { return (buttonBack.Visible && buttonNext.Visible); }
			set
			{
				buttonBack.Visible = value;
				buttonNext.Visible = value;
			}
		}
		#endregion Properties

		#region Button Event's
		protected void buttonNextClick_Executed(object sender, NextClickEventArgs args)
		{
			// The step can veto the move by leaving AllowProceed false.
			if (!args.AllowProceed)
			{
				return;
			}

			// Takes the step's Parameters back, which may be a different object from the one
			// handed to it.
			parameters = hostStep.Parameters;

			if (hostStep.NextStepType == null)
			{
				buttonNext.Text = StringResources.finish;
				DialogResult = DialogResult.OK;

				// start a new setup wizard window with the selected parameter
				InstallationWizard setupWizard = new InstallationWizard(hostStep.Parameters);
				// Hidden first so only the wizard shows; Close runs after ShowDialog returns, and
				// Finished is raised after Close.
				this.Hide();
				setupWizard.ShowDialog(this);
				Close();
				if (Finished != null)
				{
					Finished(this, new EventArgs());
				}
				return;
			}
			else
				// remove the old step
				this.Controls.Remove(hostStep);

			try
			{
				// next step is instanciated
				hostStep = (BaseHostViewControl)Activator.CreateInstance(hostStep.NextStepType);
			}
			catch (System.Exception)
			{
			}

			// The same shared parameters carry the user's choices on into the new step.
			hostStep.Parameters = parameters;
			hostStep.ClearHB();
			hostStep.NextQuery += basehostviewdlg_NextQuery; 
			hostStep.EnableNext += basehostviewdlg_EnableNext;
			hostStep.EnableFinishThread += hostStep_EnableFinishThread;
			// add the new Step
			this.Controls.Add(hostStep);
			buttonBack.Enabled = true;
			 
			// The NavigationButtonsVisible setter shows or hides the buttons; the step's own Next
			// and Back states are applied below.
			NavigationButtonsVisible = hostStep.NavigationButtonsVisible;

			buttonNext.Text = hostStep.NextStepType == null ? StringResources.finish : StringResources.next;
			// These take the step's own states, which replace the Back enable set just above.
			buttonNext.Enabled = hostStep.NextButtonEnable;

			buttonBack.Enabled = hostStep.BackButtonEnable;
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			NextClickEventArgs param = new NextClickEventArgs();
			// Each click gets fresh NextClickEventArgs, so the step alone decides AllowProceed.
			hostStep.buttonNext_click(sender, param);
		}

		private void buttonBack_Click(object sender, System.EventArgs e)
		{          
			// On the first step, which has no predecessor, Back does nothing.
			if (hostStep.PrevStepType == null)
			{
				return;
			}
			
			// The outgoing step is told before removal, and the CreateInstance argument below is
			// read from it before hostStep is reassigned.
			hostStep.buttonBack_click(sender, e);
			
			// remove the old step
			this.Controls.Remove(hostStep);
			// previous Step is instanciated
			hostStep = (BaseHostViewControl)Activator.CreateInstance(hostStep.PrevStepType);

			hostStep.Parameters = parameters;
			hostStep.NextQuery += basehostviewdlg_NextQuery; 
			hostStep.EnableNext +=basehostviewdlg_EnableNext;
						
			// Back never leads to a step with ClearHB called or EnableFinishThread subscribed;
			// only forward steps get these.
			buttonNext.Text = hostStep.NextStepType == null ? StringResources.finish : StringResources.next;
			// add the new Step
			this.Controls.Add(hostStep);
			// Back stays enabled only when the restored step also has a predecessor.
			buttonBack.Enabled = hostStep.PrevStepType != null;
			// weil die HID nach einem zurückklicken ganz vieles kaputt machen kann, hier ein hartes
			// setzen des enable sates
			buttonNext.Enabled = true;

			NavigationButtonsVisible = hostStep.NavigationButtonsVisible;
			// Runs after NavigationButtonsVisible so the first step never shows Back, whatever its
			// own setting.
			buttonBack.Visible = hostStep.PrevStepType != null;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Sets the same Cancel result that the button's DialogResult property already gives,
			// then closes and raises Finished just as the finish path does.
			DialogResult = DialogResult.Cancel;
			Close();
			if (Finished != null)
			{
				Finished(this, new EventArgs());
			}
		}
		#endregion

		private void BaseInstallFromDVdlg_Load(object sender, System.EventArgs e)
		{
		}

		private void groupBox1_Enter(object sender, EventArgs e)
		{

		}

		private void BaseInstallFromDVdlg_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// The flag picks which topic title mapping is used for this form's type name; help
			// opens with a new Form as its owner.
			if (WorkbenchForm.Instance.IsHelpFileENorJA)
			{
				System.Windows.Forms.Help.ShowHelp(new Form(), WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic, HelpTopicTitles.GetNewTopicTitle(this.GetType().Name));
			}
			else
			{
				System.Windows.Forms.Help.ShowHelp(new Form(), WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic, HelpTopicTitles.GetOldTopicTitle(this.GetType().Name));
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from the finalizer
			// path.
			if (disposing)
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseInstallFromDVdlg));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonBack = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonNext
			// 
			resources.ApplyResources(this.buttonNext, "buttonNext");
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonBack
			// 
			resources.ApplyResources(this.buttonBack, "buttonBack");
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.UseVisualStyleBackColor = true;
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// BaseInstallFromDVdlg
			// 
			this.AcceptButton = this.buttonNext;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonBack);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "BaseInstallFromDVdlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.BaseInstallFromDVdlg_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.BaseInstallFromDVdlg_HelpRequested);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
