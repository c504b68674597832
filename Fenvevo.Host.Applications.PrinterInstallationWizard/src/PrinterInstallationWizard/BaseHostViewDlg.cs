using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;
using Fenvevo.Host.Applications.PrinterInstallationWizard;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;


namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// The wizard dialog that hosts each step.
    /// </summary>
    internal class BaseHostViewDlg : Form
    {

        private PrinterInstallParameter parameters;

        private BaseHostViewControl hostStep;
        private DriverSelection lastDriverSelection;

        // The handler that is raised when dialog is about to finish
        public EventHandler<EventArgs> Finished;

        public EventHandler<NextClickEventArgs> NextClickExecuted;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Button buttonBack;
        private Button buttonNext;
        private Button buttonCancel;
        private Button buttonCustom;
        private GroupBox groupBox1;

        /// <summary>
        /// Creates a new BaseHostViewDlg object.
        /// </summary>
        public BaseHostViewDlg()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // One parameter object is created here and handed from step to step for the whole
            // wizard.
            parameters = new PrinterInstallParameter();
            // The wizard always opens on the selection step.
            hostStep = new SelectionStep();
            hostStep.Parameters = parameters;
            // Handle Next button click
            hostStep.NextQuery += this.basehostviewdlg_NextQuery;
            hostStep.EnableNext += this.basehostviewdlg_EnableNext;

            // The dialog listens to its own event, so whoever raises NextClickExecuted drives the
            // page change.
            NextClickExecuted += this.buttonNextClick_Executed;

            // set the custom image
            WindowManager.SetFormIcon(this);
            this.Controls.Add(hostStep);
        }

        /// <summary>
        /// Enable Next Step
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void hostStep_EnableFinishThread(object sender, EventArgs e)
        {
            EnableNextButton();
        }

        /// <summary>
        /// Enable Next Step
        /// </summary>
        private delegate void EnableNextButtonDelegate();

        /// <summary>
        /// Enable Next Step
        /// </summary>
        private void EnableNextButton()
        {
            // This can be raised from a worker thread, so the call is re-posted to the UI thread
            // and returns; the button is only touched on the thread that owns it.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EnableNextButtonDelegate(this.EnableNextButton));
                return;
            }
            this.buttonNext.Enabled = true;
        }

        /// <summary>
        /// Enable Next button on EnableNext fired
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void basehostviewdlg_EnableNext(object sender, BoolEventArgs e)
        {
            // Lets the current step enable or grey out Next directly, either way.
            this.buttonNext.Enabled = e.Trigger;
        }

        public PrinterInstallParameter Parameters
        {
            // Read-only; the dialog replaces the object itself when a step moves on.
            get { return parameters; }
        }

        /// <summary>
        /// Respond to Button Next query
        /// </summary>
        /// <param name="e"></param>
        public void basehostviewdlg_NextQuery(object sender, EventArgs e)
        {
            // A step can trigger the same path as a click on Next.
            this.buttonNext_Click(sender, e);
        }

        /// <summary>
        /// Next button active or greyed
        /// </summary>
        public bool NextButtonEnable
        {
            get { return this.buttonNext.Enabled; }
            set { this.buttonNext.Enabled = value; }
        }

        /// <summary>
        /// Back button active or greyed
        /// </summary>
        public bool BackButtonEnable
        {
            get { return this.buttonBack.Enabled; }
            set { this.buttonBack.Enabled = value; }
        }

        /// <summary>
        /// Buttons visibility
        /// </summary>
        protected bool NavigationButtonsVisible
        {
            get
            {
                return this.buttonBack.Visible &&
                    this.buttonNext.Visible;
            }
            set
            {
                this.buttonBack.Visible = value;
                this.buttonNext.Visible = value;
            }
        }

        /// <summary>
        /// Handle Next button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected void buttonNextClick_Executed(object sender, NextClickEventArgs args)
        {
            // A step can veto the move by setting AllowProceed to false; the current page, buttons
            // and parameters then stay as they are.
            if (!args.AllowProceed)
            {
                return;
            }

            // temporary set parameters
            parameters = hostStep.Parameters;

            if (this.hostStep is DriverSelection)
            {
                // Keeps the last driver selection step so its model lists can still be released
                // after the user has moved on to another page.
                this.lastDriverSelection = this.hostStep as DriverSelection;
            }

            // A null NextStepType marks the last page, so Next acts as Finish here.
            if (hostStep.NextStepType == null)
            {
                this.buttonNext.Text = StringResources.finish;
                // Model lists are released before the installation dialog opens, not when this
                // dialog finally closes.
                this.resetModelListOnExit();
                DialogResult = DialogResult.OK;
                InstallationWizard driverDlg;
                driverDlg = new InstallationWizard(this.hostStep.Parameters);
                // The wizard is hidden rather than closed so it can own the modal installation
                // dialog; Close runs only after that dialog returns.
                this.Hide();
                driverDlg.ShowDialog(this);
                this.Close();

                // The handler that is raised when dialog is about to finish
                if (this.Finished != null)
                {
                    // Finished is raised after Close, with DialogResult already OK; cancel follows
                    // the same order with Cancel.
                    this.Finished(this, new EventArgs());
                }
            }
            else
            {
                // The old page is removed before the new one is added, so only one step control
                // sits on the form at a time.
                this.Controls.Remove(hostStep);

                try
                {

                    // The step type needs a parameterless constructor and must derive from
                    // BaseHostViewControl, otherwise the as cast gives null.
                    hostStep = Activator.CreateInstance(hostStep.NextStepType) as BaseHostViewControl;
                }
                catch (Exception ex)
                {
                }

                // clear the base host class and move to next step
                hostStep.Parameters = parameters;
                hostStep.ClearHB();

                // Handle Next button click
                hostStep.NextQuery += this.basehostviewdlg_NextQuery;
                hostStep.EnableNext += this.basehostviewdlg_EnableNext;
                hostStep.EnableFinishThread += this.hostStep_EnableFinishThread;

                this.Controls.Add(hostStep);

                this.buttonBack.Enabled = true;
                this.buttonNext.Focus();
                // This shows or hides the buttons; the step's own NextButtonEnable and
                // BackButtonEnable, set below, win over the line above.
                this.NavigationButtonsVisible = hostStep.NavigationButtonsVisible;

                // The last page shows Finish instead of Next, with the text taken from the string
                // resources.
                this.buttonNext.Text = (hostStep.NextStepType == null) ?
                    StringResources.finish : StringResources.next;

                this.buttonNext.Enabled = hostStep.NextButtonEnable;
                this.buttonBack.Enabled = hostStep.BackButtonEnable;
            }
        }

        /// <summary>
        /// Back button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            if (hostStep.PrevStepType != null)
            {
                
                if (this.hostStep is DriverSelection)
                {
                    this.lastDriverSelection = this.hostStep as DriverSelection;

                }

                // The current step is told about Back before it is removed, while it still holds
                // its state.
                hostStep.buttonBack_click(sender, e);

                this.Controls.Remove(hostStep);
                // PrevStepType is read from the old step before hostStep is reassigned.
                hostStep = Activator.CreateInstance(hostStep.PrevStepType) as BaseHostViewControl;
                hostStep.Parameters = parameters;

                // Handle Next button click
                hostStep.NextQuery += this.basehostviewdlg_NextQuery;
                hostStep.EnableNext += this.basehostviewdlg_EnableNext;



                this.buttonNext.Text = (hostStep.NextStepType == null) ?
                    StringResources.finish : StringResources.next;

                this.Controls.Add(hostStep);
                // On the first page Back is disabled and, below, hidden as well.
                this.buttonBack.Enabled = ((hostStep.PrevStepType != null) ? true : false);
                // Next is always enabled after going back, whatever the step reports.
                this.buttonNext.Enabled = true;
                this.NavigationButtonsVisible = hostStep.NavigationButtonsVisible;
                this.buttonBack.Visible = ((hostStep.PrevStepType != null) ? true : false);
            }
        }

        /// <summary>
        /// Next button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // AllowProceed starts as true; the step decides whether to clear it.
            NextClickEventArgs args = new NextClickEventArgs();
            hostStep.buttonNext_click(sender, args);
            
        }

        /// <summary>
        /// Cancel button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.resetModelListOnExit();
            // The result is set before Close so the caller of ShowDialog sees Cancel.
            DialogResult = DialogResult.Cancel;
            this.Close();
            // The handler that is raised when dialog is about to finish
            if (this.Finished != null)
            {
                this.Finished(this, new EventArgs());
            }
        }

        /// <summary>
        /// Releases the model lists of the driver selection step
        /// </summary>
        private void resetModelListOnExit()
        {
            // Releases the lists of the current step if it is the driver selection step, otherwise
            // those of the last one visited. This runs on finish, on cancel and again from
            // FormClosing, so it can be called more than once per dialog.
            if (this.hostStep is DriverSelection)
            {
                this.lastDriverSelection = this.hostStep as DriverSelection;
                this.lastDriverSelection.deallocModelLists();
            }

            else
            {
                if (this.lastDriverSelection != null)
                    this.lastDriverSelection.deallocModelLists();
            }
        }

        /// <summary>
        /// Display Help file on pressing F1 key
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void BaseHostViewDlg_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // The flag picks between the new and the old set of help topic titles; the topic is
            // looked up by this form's type name.
            if (WorkbenchForm.Instance.IsHelpFileENorJA == true)
            {
                Help.ShowHelp(this, WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic, HelpTopicTitles.GetNewTopicTitle(this.GetType().Name));
            }
            else
            {
                Help.ShowHelp(this, WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic, HelpTopicTitles.GetOldTopicTitle(this.GetType().Name));
            }
        }

        /// <summary>
        /// BaseHostViewDlg ProcessCmdKey
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+F is always consumed, so no other control receives it, even when the current
            // page is not the driver selection step.
            if (keyData == (Keys.Control | Keys.F))
            {
                if (this.hostStep is DriverSelection)
                {
                    ((DriverSelection)this.hostStep).CtrlFFunction();
                }

                return true;
            }
            else if (keyData == (Keys.Control | Keys.A))
            {
				new DriverSelection();
				if (this.hostStep is DriverSelection)
                {
                    ((DriverSelection)this.hostStep).CtrlAFunction();
                }

  
                return true;
            }
            // All other keys keep the normal form handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Releases the static model lists on closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseHostViewDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.resetModelListOnExit();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///	true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseHostViewDlg));
            this.buttonBack = new Button();
            this.buttonNext = new Button();
            this.buttonCancel = new Button();
            this.buttonCustom = new Button();
            this.groupBox1 = new GroupBox();
            this.SuspendLayout();
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            //
            // buttonCustom
            //
            resources.ApplyResources(this.buttonCustom, "buttonCustom");
            this.buttonCustom.Name = "buttonCustom";
            this.buttonCustom.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // BaseHostViewDlg
            // 
            AcceptButton = this.buttonNext;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCustom);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonBack);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            this.Name = "BaseHostViewDlg";
            ShowIcon = false;
            ShowInTaskbar = false;
    		FormClosing += new FormClosingEventHandler(BaseHostViewDlg_FormClosing);
            HelpRequested += new HelpEventHandler(this.BaseHostViewDlg_HelpRequested);
            this.ResumeLayout(false);

        }
        #endregion
    }

    #region Base Class NextClickEventArgs

    /// <summary>
    /// EventArgs for Next button click
    /// </summary>
    internal class NextClickEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to true, so a step proceeds unless it opts out.
        /// </summary>
        public bool AllowProceed = true;
    }

    #endregion
}
