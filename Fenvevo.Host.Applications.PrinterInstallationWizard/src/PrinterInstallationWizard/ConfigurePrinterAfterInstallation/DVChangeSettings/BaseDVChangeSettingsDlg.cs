/*
 * Runs a Windows Forms wizard that shows one BaseConfigurePrinterControl step at a time and swaps
 * it for a new instance of the step's NextStepType or PrevStepType as the user moves forward or
 * back. Every step receives the dialog's PrinterInstallParameter object through its Parameters
 * property. The Next button hands the click to the hosted step's buttonNext_click, and
 * buttonNextClick_Executed (subscribed to NextClickExecuted) either builds the following step or,
 * on a step with no next type, runs a QVProcessWizard progress window and closes. Steps drive the
 * buttons through the NextQuery, EnableNext and EnableFinishThread events. The Finished delegate
 * is raised after the dialog closes on completion or cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Fenvevo.Core.Workbench;

using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.QVChangeSettings;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.ConfigurePrinterAfterInstallation.DVChangeSettings
{
    internal class BaseDVChangeSettingsDlg : BaseChangeSettingsDlg
    {
        private PrinterInstallParameter parameters;
        private BaseConfigurePrinterControl hostStep;
        /// <summary>
        /// A public delegate field rather than an event; it is invoked only after Close, from the
        /// finish path and from Cancel.
        /// </summary>
        public EventHandler<EventArgs> Finished;
        private IContainer components;
        private GroupBox groupBox1;
        private Button buttonCancel;
        private Button buttonNext;
        private Button buttonBack;
        /// <summary>
        /// Starts the wizard at a DVConfigureSettings page.
        /// </summary>
        public BaseDVChangeSettingsDlg() : this(new DVConfigureSettings())
        {
        }

        /// <summary>
        /// The dialog starting at the page; the queue and host views' dialogs start elsewhere.
        /// </summary>
        protected BaseDVChangeSettingsDlg(BaseConfigurePrinterControl firstStep)
        {
            InitializeComponent();
            parameters = new PrinterInstallParameter();

            hostStep = firstStep;
            hostStep.ClearHB();
            // The first step gets a fresh parameter object; later steps get whatever object the
            // previous step exposes through Parameters.
            hostStep.Parameters = parameters;
            hostStep.NextQuery += baseDVdlg_NextQuery;
            hostStep.EnableNext += baseDVdlg_EnableNext;
            NextClickExecuted += buttonNextClick_Executed;
            Controls.Add(hostStep);
        }
        /// <summary>
        /// Enables Next regardless of arguments; it is subscribed only on steps reached through
        /// Next.
        /// </summary>
        public void hostStep_EnableFinishThread(object sender, EventArgs e)
        {
            buttonNext.Enabled = true;
        }
        public void baseDVdlg_EnableNext(object sender, BoolEventArgs e)
        {
            // Trigger true enables Next and false disables it, so a step can block progress until
            // its input is valid.
            buttonNext.Enabled = e.Trigger;
        }

        public PrinterInstallParameter Parameters { get { return parameters; } }

        public void baseDVdlg_NextQuery(object sender, EventArgs e)
        {
            // Lets a step advance itself through the same path as a click on Next.
            buttonNext_Click(sender, e);
        }
        protected bool NavigationButtonsVisible
        {
            get
            {
                // Reports true only when both buttons are visible; hiding either one makes it
                // false.
                if (buttonBack.Visible && buttonNext.Visible)
                    return true;
                else
                    return false;
            }
            set
            {
                buttonBack.Visible = value;
                buttonNext.Visible = value;
            }

        }
        // 次へクリック実行時
        protected override void buttonNextClick_Executed(object sender, NextClickEventArgs args)
        {
            // When the step refuses to proceed, the current step and the button states are left as
            // they are.
            if (!args.AllowProceed)
                return;
            //HostStep dataから取得
            parameters = hostStep.Parameters;
            //最終ダイアログの場合
            // A page without a next step runs the progress window below and closes the dialog
            // only after it.
            if (buttonNext.Text == StringResources.finish && hostStep.NextStepType != null)//添付ファイル5.3：最終画面で"完了"が表示される
            {
                Close();
                return;
            }
            // 次のページがあるかどうか？
            if (hostStep.NextStepType == null)//「完了」クリック時の処理後
            {
                buttonNext.Text = StringResources.finish;//添付ファイル5.2：最終画面の前に「次」と表示される

                DialogResult = DialogResult.OK;

                //プロセスウィンドウ表示
                QVProcessWizard wiz = new QVProcessWizard(hostStep.Parameters);
                // ShowDialog blocks until the progress window closes, so Close and Finished run
                // only after processing ends.
                Hide();
                wiz.Owner = this;
                wiz.ShowDialog(this);

                Close();

                //InfoprintDeviceViewerの設定反映終了のイベントを送る
                if (Finished != null)
                {
                    Finished(this, new EventArgs());
                }
                return;
            }
            // The old step is removed first, but its NextStepType is still read below because
            // hostStep is reassigned only by the CreateInstance call.
            Controls.Remove(hostStep);
            try
            {
                hostStep = (BaseConfigurePrinterControl)Activator.CreateInstance(hostStep.NextStepType);
            }
            catch (Exception)
            {

            }
            hostStep.Parameters = parameters;
            hostStep.NextQuery += baseDVdlg_NextQuery;
            hostStep.EnableNext += baseDVdlg_EnableNext;
            hostStep.EnableFinishThread += hostStep_EnableFinishThread;
            Controls.Add(hostStep);

            buttonBack.Enabled = true;
            NavigationButtonsVisible = hostStep.NavigationButtonsVisible;
            // For example, a step whose NextStepType is null shows the finish label, and the next
            // click takes the progress path above.
            buttonNext.Text = hostStep.NextStepType == null ? StringResources.finish : StringResources.next;
            buttonNext.Enabled = hostStep.NextButtonEnable;
            // Back is enabled only when the new step names a previous step.
            buttonBack.Enabled = hostStep.PrevStepType == null ? false : true;

        }
        // ボタン操作
        private void buttonNext_Click(object sender, EventArgs e)
        {
            var cea = new NextClickEventArgs();
            // A new NextClickEventArgs is made for each click, so the step decides AllowProceed
            // from scratch.
            hostStep.buttonNext_click(sender, cea);
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // On a step with no previous type, Back does nothing.
            if (hostStep.PrevStepType != null)
            {
                // The outgoing step runs its own back handling before it is removed.
                hostStep.buttonBack_click(sender, e);
                Controls.Remove(hostStep);
                // PrevStepType is read from the step being replaced, since hostStep still refers
                // to it here.
                hostStep = (BaseConfigurePrinterControl)Activator.CreateInstance(hostStep.PrevStepType);
                hostStep.Parameters = parameters;
                hostStep.NextQuery += baseDVdlg_NextQuery;
                hostStep.EnableNext += baseDVdlg_EnableNext;

                buttonNext.Text = hostStep.NextStepType == null ? StringResources.finish : StringResources.next;
                Controls.Add(hostStep);
                buttonBack.Enabled = hostStep.PrevStepType == null ? false : true;
                // Next is enabled unconditionally after going back.
                buttonNext.Enabled = true;
                NavigationButtonsVisible = hostStep.NavigationButtonsVisible;
                // Overrides the visibility set just above, so Back stays hidden on a step with no
                // previous step even when that step shows navigation buttons.
                buttonBack.Visible = hostStep.PrevStepType == null ? false : true;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Sets Cancel, closes, then notifies Finished, the same order as the finish path.
            DialogResult = DialogResult.Cancel;
            Close();

            if (Finished != null)
            {
                Finished(this, new EventArgs());
            }
        }

        private void BaseDVChangeSettingsDlg_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // The topic title is looked up by the runtime type name, so each subclass opens its
            // own help topic.
            if (WorkbenchForm.Instance.IsHelpFileENorJA)
            {
                System.Windows.Forms.Help.ShowHelp(
                    new System.Windows.Forms.Form(),
                    WorkbenchForm.Instance.HelpFilePath,
                    HelpNavigator.Topic,
                    HelpTopicTitles.GetNewTopicTitle(this.GetType().Name));
            }
            else
            {
                System.Windows.Forms.Help.ShowHelp(
                    new System.Windows.Forms.Form(),
                    WorkbenchForm.Instance.HelpFilePath,
                    HelpNavigator.Topic,
                    HelpTopicTitles.GetOldTopicTitle(this.GetType().Name));
            }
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
        /// Wires the Cancel, Next and Back click handlers and F1 help; the step control itself is
        /// added later by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BaseDVChangeSettingsDlg));
            groupBox1 = new GroupBox();
            buttonCancel = new Button();
            buttonNext = new Button();
            buttonBack = new Button();
            SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // buttonNext
            // 
            resources.ApplyResources(buttonNext, "buttonNext");
            buttonNext.Name = "buttonNext";
            buttonNext.UseVisualStyleBackColor = true;
            buttonNext.Click += buttonNext_Click;
            // 
            // buttonBack
            // 
            resources.ApplyResources(buttonBack, "buttonBack");
            buttonBack.Name = "buttonBack";
            buttonBack.UseVisualStyleBackColor = true;
            buttonBack.Click += buttonBack_Click;
            // 
            // BaseDVChangeSettingsDlg
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox1);
            Controls.Add(buttonCancel);
            Controls.Add(buttonNext);
            Controls.Add(buttonBack);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "BaseDVChangeSettingsDlg";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpRequested += BaseDVChangeSettingsDlg_HelpRequested;
            ResumeLayout(false);
        }
        #endregion
    }
}
