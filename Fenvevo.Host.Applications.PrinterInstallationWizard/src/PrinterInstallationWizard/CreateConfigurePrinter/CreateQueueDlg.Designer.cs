using System.Windows.Forms;
using System;




namespace Fenvevo.Host.Applications.PrinterInstallationWizard.CreateConfigurePrinter
{

    /// <summary>
    /// Summary description for CreateQueueDlg.
    /// </summary>
    partial class CreateQueueDlg : System.Windows.Forms.Form
    {
        /*--------------------------------------------------------*/
        // Private Variables
        /*--------------------------------------------------------*/
        #region Variables
        private System.ComponentModel.IContainer components;	// Required designer variable.

        /// <summary>
        /// Placeholder group box added before the buttons; the active step control is added later
        /// by the constructor.
        /// </summary>
        private GroupBox groupBox1;

        private PrinterInstallParameter parameters;

        #region hostStep
        /// <summary>
        /// Current wizard step. It is swapped on Next and Back, and every replacement must be
        /// re-wired to NextQuery and EnableNext, or this dialog stops hearing from it.
        /// </summary>
        private BaseHostViewControl hostStep;
        #endregion

        private Button buttonCancel;
        private Button buttonNext;
        private Button buttonBack;

        #endregion
        /*--------------------------------------------------------*/
        // Event Handler
        /*--------------------------------------------------------*/
        public System.EventHandler<System.EventArgs> Finished = null;
        /// <summary>
        /// Raised by the step control, through BeginInvoke on the UI thread, once its background
        /// check of the Next click has finished; args.AllowProceed decides whether the wizard
        /// advances.
        /// </summary>
        public System.EventHandler<NextClickEventArgs> NextClickExecuted = null;

        /*--------------------------------------------------------*/
        // Initialize of CreateQueueDlg
        /*--------------------------------------------------------*/
        #region InitializeComponent
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateQueueDlg));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // groupBox1
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;

            // buttonCancel
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

            // buttonNext
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);

            // buttonBack
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);

            // CreateQueueDlg
            this.AcceptButton = this.buttonNext;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CreateQueueDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CreateQueueDlg_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CreateQueueDlg_HelpRequested);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
