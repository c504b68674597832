/*
 * Hosts a chain of wizard step controls, starting with the host list, and swaps them in place on
 * Back and Next. A Next click is forwarded to the current step, which runs its own check and
 * reports back through NextClickExecuted; the dialog advances only when AllowProceed is true. The
 * parameters object is handed from each step to the next, and every new step is subscribed to
 * NextQuery and EnableNext. When the current step has no NextStepType, the dialog hides, shows the
 * installation wizard modally, then closes and raises Finished.
 */
using System.Net.Sockets;
using System.Windows.Forms;
using System;
using System.Security.Cryptography;

using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.HostInfo;
using System.Data.SqlClient;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using System.Collections.Generic;
using System.Xml.Linq;
using Fenvevo.Host.Data.HostInfoData;
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;
using Fenvevo.Core.Workbench;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.CreateConfigurePrinter
{
    partial class CreateQueueDlg
    {
        /*--------------------------------------------------------*/
        // Constructor
        /*--------------------------------------------------------*/
        #region Constructor
        public CreateQueueDlg()
        {
            // Creates the buttons and the group box before the first step is added beside them.
            InitializeComponent();

            this.parameters = new PrinterInstallParameter();

            // The host list is always the first step; NextQuery lets it request a Next click
            // itself and EnableNext lets it switch the Next button.
            hostStep = new HostListControl();
            hostStep.Parameters = parameters;
            hostStep.NextQuery += new EventHandler<EventArgs>(this.basehostviewdlg_NextQuery);
            hostStep.EnableNext += new EventHandler<BoolEventArgs>(this.basehostviewdlg_EnableNext);
            // The dialog subscribes to its own event, so results reported by a step reach
            // buttonNextClick_Executed.
            NextClickExecuted += new EventHandler<NextClickEventArgs>(this.buttonNextClick_Executed);
            WindowManager.SetFormIcon(this);
            this.Controls.Add(hostStep);

        }
        #endregion

        /*--------------------------------------------------------*/
        // Enables the Next button when the current step has finished.
        /*--------------------------------------------------------*/
        #region hostStep_EnableFinishThread
        public void hostStep_EnableFinishThread(object sender, EventArgs e)
        {
            this.buttonNext.Enabled = true;
        }
        #endregion

        #region basehostviewdlg_EnableNext
        public void basehostviewdlg_EnableNext(object sender, BoolEventArgs e)
        {
            // e.Trigger is the requested state, so a step can disable Next as well as enable it.
            this.buttonNext.Enabled = e.Trigger;

        }
        #endregion

        /*--------------------------------------------------------*/
        // Properties
        /*--------------------------------------------------------*/
        #region Properties
        public PrinterInstallParameter Parameters
        {
            get { return this.parameters; }
        }

        /// <summary>
        /// Routes a step's own request through the same path as a click, so the check still runs
        /// inside the step.
        /// </summary>
        public void basehostviewdlg_NextQuery(object sender, EventArgs e)
        {
            this.buttonNext_Click(sender, e);
        }

        public bool NextButtonEnable
        {
            set
            {
                this.buttonNext.Enabled = value;
            }

            get
            {
                return this.buttonNext.Enabled;
            }
        }

        public bool BackButtonEnable
        {
            set
            {
                this.buttonBack.Enabled = value;
            }
            get
            {
                return this.buttonBack.Enabled;
            }
        }

        protected bool NavigationButtonsVisible
        {
            set
            {
                this.buttonBack.Visible = value;
                this.buttonNext.Visible = value;
            }
            get
            {
                // Reports true only when both buttons are visible.
                return this.buttonBack.Visible && this.buttonNext.Visible;
            }
        }
        #endregion

        /*--------------------------------------------------------*/
        // Event Handlers
        /*--------------------------------------------------------*/
        #region Methods for buttons click

        private void buttonBack_Click(object sender, EventArgs e)
        {

            // On the first step PrevStepType is null, so Back does nothing.
            if (this.hostStep.PrevStepType != null)
            {

                // The outgoing step runs its own Back handling before it is removed.
                hostStep.buttonBack_click(sender, e);
                this.Controls.Remove(this.hostStep);
                // The right side is read from the outgoing step before the field is replaced, so
                // the new instance is that step's PrevStepType.
                this.hostStep = (BaseHostViewControl)System.Activator.CreateInstance(this.hostStep.PrevStepType);
                this.hostStep.Parameters = this.parameters;
                this.hostStep.NextQuery += new EventHandler<EventArgs>(this.basehostviewdlg_NextQuery);
                this.hostStep.EnableNext += new EventHandler<BoolEventArgs>(this.basehostviewdlg_EnableNext);
                this.buttonNext.Text = (this.hostStep.NextStepType == null) ? Resources.StringResources.finish : Resources.StringResources.next;


                this.Controls.Add(this.hostStep);
                this.buttonBack.Enabled = this.hostStep.PrevStepType != null;


                // Next is enabled on every Back move, whatever the restored step's own
                // NextButtonEnable says.
                this.buttonNext.Enabled = true;

                this.NavigationButtonsVisible = this.hostStep.NavigationButtonsVisible;
                // Set after the line above, so Back stays hidden on the first step even when the
                // step asks for visible buttons.
                this.buttonBack.Visible = this.hostStep.PrevStepType != null;
            }
        }

        protected void buttonNextClick_Executed(object sender, NextClickEventArgs args)
        {
            // The step has already shown any warning; returning here leaves the current step on
            // screen.
            if (!args.AllowProceed)
            {
                return;
            }




            // Takes the step's parameters back, so its changes carry into the following step.
            this.parameters = hostStep.Parameters;
            if (hostStep.NextStepType == null)
            {



                this.buttonNext.Text = Resources.StringResources.finish;
                // DialogResult is set to OK before Close, so the caller of ShowDialog sees OK once
                // the installation wizard returns.
                DialogResult = DialogResult.OK;
                InstallationWizard printerInstallationWizard = new InstallationWizard(hostStep.Parameters);
                Hide();
                printerInstallationWizard.ShowDialog(this);
                Close();
                if (Finished != null)
                {
                    Finished(this, new EventArgs());
                }
            }
            else
            {
                this.Controls.Remove(this.hostStep);
                try
                {
                    // The new step is an instance of the type named by the outgoing step's
                    // NextStepType.
                    this.hostStep = (BaseHostViewControl)System.Activator.CreateInstance(this.hostStep.NextStepType);
                    

                }
                catch (Exception)
                {
                }
                this.hostStep.Parameters = this.parameters;
                this.hostStep.ClearHB();

                this.hostStep.NextQuery += new EventHandler<EventArgs>(this.basehostviewdlg_NextQuery);
                this.hostStep.EnableNext += new EventHandler<BoolEventArgs>(this.basehostviewdlg_EnableNext);
                this.hostStep.EnableFinishThread += new EventHandler(hostStep_EnableFinishThread);
                this.buttonNext.Text = (this.hostStep.NextStepType == null) ? Resources.StringResources.finish : Resources.StringResources.next;

                this.Controls.Add(this.hostStep);
                this.buttonBack.Enabled = true;
                NavigationButtonsVisible = hostStep.NavigationButtonsVisible;

                this.buttonNext.Text = (this.hostStep.NextStepType == null) ? Resources.StringResources.finish : Resources.StringResources.next;
                // These overwrite the earlier Back setting, so the new step's own properties
                // decide the final button states.
                this.buttonNext.Enabled = hostStep.NextButtonEnable;
                this.buttonBack.Enabled = this.hostStep.BackButtonEnable;



            }


        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // A fresh args object is passed and not read afterwards; the step reports its outcome
            // later through NextClickExecuted.
            NextClickEventArgs nextClickStatus = new NextClickEventArgs();
            hostStep.buttonNext_click(sender, nextClickStatus);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {


            // Like the finish path, Finished is raised only after Close.
            DialogResult = DialogResult.Cancel;
            this.hostStep.NextButtonEnable = true;
            Close();
            if (Finished != null)
            {
                Finished(this, new EventArgs());
            }
        }
        #endregion

        private void CreateQueueDlg_HelpRequested(object sender, HelpEventArgs hlpevent){
            // The topic title is looked up by this class's name, with the new or the old title set
            // chosen by the help file flag.
            if (WorkbenchForm.Instance.IsHelpFileENorJA)
            {
                Help.ShowHelp(new Form(), WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic, HelpTopicTitles.GetNewTopicTitle(this.GetType().Name));
            }
            else
            {
                Help.ShowHelp(new Form(), WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic, HelpTopicTitles.GetOldTopicTitle(this.GetType().Name));
            }                
        }

		private void CreateQueueDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs however the dialog closes, so the current step is always left with Next
			// enabled.
			hostStep.NextButtonEnable = true;
        }

		#region end of CreateQueueDlg
		/*--------------------------------------------------------*/
		// Dispose are of CreateQueueDlg
		/*--------------------------------------------------------*/
		protected override void Dispose(bool disposing)
		{
			// Only managed designer components are released when called from Dispose rather than
			// from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

    }
}
