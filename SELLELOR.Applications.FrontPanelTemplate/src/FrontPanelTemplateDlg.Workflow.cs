using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using SELLELOR.Data.DeviceInfoData.ValueObject;
using SELLELOR.Controller.SoapController;
using SELLELOR.Controller.SoapController.Exceptions;

namespace SELLELOR.Applications.FrontPanelTemplate.GUI
{
    /// <summary>
    /// The workflow list, its fields and the device requests of the template dialog.
    /// </summary>
    public partial class FrontPanelTemplateDlg
    {
        // Access settings of a workflow, as the device keeps them.
        private const string FREE = "FREE";
        private const string PASSWORD = "PASSWORD";

        private Thread thread;
        private ProgressBarDlg progressBar;
        private SelectWorkflowParam param = new SelectWorkflowParam(null, EventArgs.Empty);
        private DeviceSettingsValue deviceSettings;
        private int nSheetExtensionPort;
        private bool m_bAuthenticationMode;
        private string m_loginUser = "";

        // index is the list row shown in the fields, prevIndex the row that was shown when the
        // focus came from the fields to the list (fromRtoL).
        private int index = -1;
        private int prevIndex = -1;
        private bool fromRtoL;

        private bool bChangedItem;
        private bool bNewWorkflow;
        private bool bAccessError;
        private bool bFailedToConnect;
        private bool authenticationError;
        private bool bPasswordLockError;
        private bool bPasswordPolicyError;
        private bool bPasswordExpiredError;

        /// <summary>
        /// Opens the workflow templates of a device.
        /// </summary>
        /// <param name="deviceSettings">The device and the account to log in with</param>
        /// <param name="sheetExtensionPort">The port of the device's SOAP interface</param>
        public FrontPanelTemplateDlg(DeviceSettingsValue deviceSettings, int sheetExtensionPort)
        {
            InitializeComponent();
            this.deviceSettings = deviceSettings;
            nSheetExtensionPort = sheetExtensionPort;
            m_bAuthenticationMode = deviceSettings.AuthenticationMode;
        }

        private void FrontPanelTemplateDlg_Load(object sender, EventArgs e)
        {
            bNewWorkflow = true;
            getWorkFlowData();
            dataGridView_WorkflowSettings.ClearSelection();
            bNewWorkflow = false;
            showWorkflow(null);
        }

        /// <summary>
        /// Empties the fields for a new workflow.
        /// </summary>
        private void button_NewWorkflow_Click(object sender, EventArgs e)
        {
            bNewWorkflow = true;
            dataGridView_WorkflowSettings.ClearSelection();
            bNewWorkflow = false;
            index = -1;
            showWorkflow(null);
            button_NewWorkflow.Enabled = false;
            tabControl_workflow.SelectedIndex = 0;
            textBox_WorkflowName.Focus();
        }

        /// <summary>
        /// Sends the fields to the device (Run_Apply) behind the progress window.
        /// </summary>
        private void button_ApplyToList_Click(object sender, EventArgs e)
        {
            if (!checkInput())
                return;
            progressBar = new ProgressBarDlg(this);
            // The routine starts only once the window is up, so that it can hide it.
            progressBar.Shown += delegate
            {
                thread = new Thread(Run_Apply);
                thread.IsBackground = true;
                thread.Start();
            };
            progressBar.ShowDialog(this);
            PostEndProcess();
        }

        /// <summary>
        /// The name, the destination address and the shared folder must be entered.
        /// </summary>
        private bool checkInput()
        {
            errorProvider1.Clear();
            foreach (TextBox box in new TextBox[] { textBox_WorkflowName, textBox_IPaddress, textBox_ShareFolder })
            {
                if (box.Text.Trim() != "")
                    continue;
                errorProvider1.SetError(box, resmgr.GetString("exc_input_required"));
                tabControl_workflow.SelectedTab = (TabPage)box.Parent;
                box.Focus();
                return false;
            }
            return true;
        }

        private void workflowItem_Changed(object sender, EventArgs e)
        {
            bChangedItem = true;
        }

        private void radioButton_AccessPassword_CheckedChanged(object sender, EventArgs e)
        {
            textBox_Password.Enabled = radioButton_AccessPassword.Checked;
        }

        private void dataGridView_WorkflowSettings_Enter(object sender, EventArgs e)
        {
            fromRtoL = true;
            prevIndex = index;
        }

        private void dataGridView_WorkflowSettings_SelectionChanged(object sender, EventArgs e)
        {
            // Rows added or reloaded by the apply routine are shown once it selects one.
            if (bNewWorkflow)
                return;
            param = new SelectWorkflowParam(sender, e);
            DataRow row = getSelectedRow();
            if (row == null)
                return;
            index = workflowSettingsDataSet.DataTable1.Rows.IndexOf(row);
            // Edited fields stay until the click on the list has asked whether to drop them.
            if (fromRtoL && index != prevIndex && bChangedItem)
                return;
            showWorkflow(row);
        }

        /// <summary>
        /// After the click on the list has asked (dataGridView_WorkflowSettings_Click): shows the
        /// clicked row, or selects again the row being edited when the question was cancelled.
        /// </summary>
        private void dataGridView_WorkflowSettings_ClickDone(object sender, EventArgs e)
        {
            if (index != prevIndex)
            {
                if (!fromRtoL && bChangedItem)
                {
                    bNewWorkflow = true;
                    dataGridView_WorkflowSettings.ClearSelection();
                    if (prevIndex >= 0)
                        dataGridView_WorkflowSettings.Rows[prevIndex].Selected = true;
                    bNewWorkflow = false;
                    index = prevIndex;
                }
                else if (fromRtoL && !bChangedItem)
                {
                    showWorkflow(getSelectedRow());
                }
            }
            prevIndex = index;
            fromRtoL = false;
        }

        private DataRow getSelectedRow()
        {
            if (dataGridView_WorkflowSettings.SelectedRows.Count == 0)
                return null;
            DataRowView view = dataGridView_WorkflowSettings.SelectedRows[0].DataBoundItem as DataRowView;
            return view == null ? null : view.Row;
        }

        /// <summary>
        /// Puts a row of the list into the fields, or empties them (null) for a new workflow.
        /// </summary>
        private void showWorkflow(DataRow row)
        {
            bool isNew = row == null;
            textBox_WorkflowNumber.Text = isNew ? "" : row[0].ToString();
            textBox_WorkflowName.Text = isNew ? "" : row[1].ToString();
            textBox_OwnerName.Text = isNew ? "" : row[2].ToString();
            (!isNew && row[3].ToString() == PASSWORD ? radioButton_AccessPassword : radioButton_AccessFree).Checked = true;
            textBox_Password.Text = isNew ? "" : row[4].ToString();
            textBox_IPaddress.Text = isNew ? "" : row[5].ToString();
            textBox_ShareFolder.Text = isNew ? "" : row[6].ToString();
            textBox_LoginUserName.Text = isNew ? "" : row[7].ToString();
            textBox_LoginPassword.Text = isNew ? "" : row[8].ToString();
            comboBox_Resolution.SelectedIndex = isNew ? 3 : (int)row[10];
            textBox_FileName.Text = isNew ? "" : row[11].ToString();
            (!isNew && (int)row[12] == 1 ? radioButtonOutputByPageOn : radioButtonOutputByPageOff).Checked = true;
            (!isNew && (int)row[13] == 1 ? radioButtonContinuousScanOn : radioButtonContinuousScanOff).Checked = true;
            comboBox_FileType_BW.SelectedIndex = isNew ? 0 : (int)row[14];
            comboBox_OriQuality_BW.SelectedIndex = isNew ? 0 : (int)row[15];
            comboBox_filetype_Color.SelectedIndex = isNew ? 0 : (int)row[16];
            comboBox_quality_Color.SelectedIndex = isNew ? 1 : (int)row[17];
            if (!isNew)
                button_NewWorkflow.Enabled = true;
            errorProvider1.Clear();
            bChangedItem = false;
        }

        private string getAccessSettingsFromControl()
        {
            return radioButton_AccessPassword.Checked ? PASSWORD : FREE;
        }

        /// <summary>
        /// Ends the entry of a new workflow: the list can be left for a new one again.
        /// </summary>
        private void disableNewWorkflow()
        {
            button_NewWorkflow.Enabled = true;
        }

        /// <summary>
        /// Whether the fields show a workflow of the list (its number is in the number box): apply
        /// then updates it; otherwise apply adds a new workflow.
        /// </summary>
        private bool checkUpdateMainList()
        {
            string number = "";
            this.Invoke(new MethodInvoker(() => { number = textBox_WorkflowNumber.Text; }));
            foreach (DataRow row in workflowSettingsDataSet.DataTable1.Rows)
            {
                if (row[0].ToString().Equals(number))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Logs in to the device. A refused login is reported here (when showMessage); a device that
        /// cannot be reached sets bFailedToConnect for the caller to report.
        /// </summary>
        private bool checkAuthentication(bool showMessage)
        {
            authenticationError = false;
            bPasswordLockError = false;
            bPasswordPolicyError = false;
            bPasswordExpiredError = false;
            if (checkUserStatus(deviceSettings))
                return true;
            string key = null;
            if (bPasswordLockError)
                key = "exc_account_lockout";
            else if (bPasswordPolicyError)
                key = "exc_password_policy";
            else if (bPasswordExpiredError)
                key = "exc_password_expired";
            else if (authenticationError)
                key = "exc_authentication_failed";
            if (key == null)
                bFailedToConnect = true;
            else if (showMessage && !progressBar.Cancelled)
                showError(resmgr.GetString(key));
            return false;
        }

        /// <summary>
        /// The logon user is the user of the device login; a new workflow without owner gets it as
        /// owner (when setOwner).
        /// </summary>
        private bool getLoginUser(bool setOwner)
        {
            m_loginUser = deviceSettings.UserName ?? "";
            if (m_loginUser == "")
                return false;
            if (setOwner)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    if (textBox_WorkflowNumber.Text == "" && textBox_OwnerName.Text == "")
                        textBox_OwnerName.Text = m_loginUser;
                }));
            }
            return true;
        }

        /// <summary>
        /// On a device with user authentication only the owner may change a workflow. A refusal is
        /// reported unless silent, and the progress window is hidden.
        /// </summary>
        private bool checkAccessCondition(bool bUpdate, bool silent)
        {
            if (!m_bAuthenticationMode || !bUpdate)
                return true;
            string number = "";
            this.Invoke(new MethodInvoker(() => { number = textBox_WorkflowNumber.Text; }));
            foreach (DataRow row in workflowSettingsDataSet.DataTable1.Rows)
            {
                if (row[0].ToString().Equals(number) && !row[2].ToString().Equals(m_loginUser))
                {
                    if (!silent)
                        showError(resmgr.GetString("exc_no_permission"));
                    else if (progressBar.Showed)
                        progressBar.Invoke(new MethodInvoker(() => progressBar.Hide()));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fills the workflow from the fields; accessRadio receives the access choice (0 free, 1 password).
        /// An update keeps the number of the workflow shown.
        /// </summary>
        private WorkflowSettingsValue generateSettingValue(WorkflowSettingsValue settingsValue, ref int accessRadio, bool bUpdate)
        {
            int access = -1;
            this.Invoke(new MethodInvoker(() =>
            {
                settingsValue.WorkflowNumber = bUpdate ? Convert.ToInt32(textBox_WorkflowNumber.Text) : 0;
                settingsValue.WorkflowName = textBox_WorkflowName.Text;
                settingsValue.OwnerName = textBox_OwnerName.Text;
                settingsValue.AccessSetting = getAccessSettingsFromControl();
                settingsValue.Password = textBox_Password.Text;
                settingsValue.IPAddress = textBox_IPaddress.Text;
                settingsValue.ShareFolder = textBox_ShareFolder.Text;
                settingsValue.LoginUserName = textBox_LoginUserName.Text;
                settingsValue.LoginPassword = textBox_LoginPassword.Text;
                settingsValue.Resolution = comboBox_Resolution.SelectedIndex;
                settingsValue.FileName = textBox_FileName.Text;
                settingsValue.OutputByPage = radioButtonOutputByPageOn.Checked;
                settingsValue.ContinuousScan = radioButtonContinuousScanOn.Checked;
                settingsValue.FileTypeBW = comboBox_FileType_BW.SelectedIndex;
                settingsValue.OriginalQualityBW = comboBox_OriQuality_BW.SelectedIndex;
                settingsValue.FileTypeColor = comboBox_filetype_Color.SelectedIndex;
                settingsValue.QualityColor = comboBox_quality_Color.SelectedIndex;
                access = radioButton_AccessPassword.Checked ? 1 : 0;
            }));
            accessRadio = access;
            return settingsValue;
        }

        /// <summary>
        /// Adds the workflow to the device; returns the number the device gave it, or -1 when the
        /// device refused it (reported when showMessage).
        /// </summary>
        private int sendAddDataToDevice(WorkflowSettingsValue settingsValue, bool showMessage)
        {
            ISoapContoller controller = null;
            try
            {
                controller = new SESoapController(deviceSettings, nSheetExtensionPort);
                controller.InitProc();
                return controller.AddWorkflow(settingsValue);
            }
            catch (SoapControllerException e)
            {
                logger.Error("FrontPanelTemplateDlg: sendAddDataToDevice ResultCode = " + e.ResultCode);
                if (showMessage && !progressBar.Cancelled)
                    showError(resmgr.GetString("exc_cannot_set_workflow"));
                return -1;
            }
            finally
            {
                if (controller != null)
                    controller.Logout();
            }
        }

        /// <summary>
        /// Replaces the workflow of the same number on the device; a refusal is reported.
        /// </summary>
        private bool sendUpdateDatatoDevice(WorkflowSettingsValue settingsValue)
        {
            ISoapContoller controller = null;
            try
            {
                controller = new SESoapController(deviceSettings, nSheetExtensionPort);
                controller.InitProc();
                controller.UpdateWorkflow(settingsValue);
                return true;
            }
            catch (SoapControllerException e)
            {
                logger.Error("FrontPanelTemplateDlg: sendUpdateDatatoDevice ResultCode = " + e.ResultCode);
                if (!progressBar.Cancelled)
                    showError(resmgr.GetString("exc_cannot_set_workflow"));
                return false;
            }
            finally
            {
                if (controller != null)
                    controller.Logout();
            }
        }

        /// <summary>
        /// Reads the workflows of the device into the list; the list stays as it is when the device
        /// cannot be read.
        /// </summary>
        private void getWorkFlowData()
        {
            List<WorkflowSettingsValue> workflows;
            ISoapContoller controller = null;
            try
            {
                controller = new SESoapController(deviceSettings, nSheetExtensionPort);
                controller.InitProc();
                workflows = controller.GetWorkflows();
            }
            catch (SoapControllerException e)
            {
                logger.Error("FrontPanelTemplateDlg: getWorkFlowData ResultCode = " + e.ResultCode);
                return;
            }
            finally
            {
                if (controller != null)
                    controller.Logout();
            }
            this.Invoke(new MethodInvoker(() =>
            {
                workflowSettingsDataSet.DataTable1.Clear();
                foreach (WorkflowSettingsValue v in workflows)
                {
                    workflowSettingsDataSet.DataTable1.AddDataTable1Row(v.WorkflowNumber, v.WorkflowName, v.OwnerName,
                        v.AccessSetting, v.Password, v.IPAddress, v.ShareFolder, v.LoginUserName, v.LoginPassword,
                        v.AccessSetting == PASSWORD ? 1 : 0, v.Resolution, v.FileName, Convert.ToInt32(v.OutputByPage),
                        Convert.ToInt32(v.ContinuousScan), v.FileTypeBW, v.OriginalQualityBW, v.FileTypeColor, v.QualityColor,
                        v.AccessSetting, true, "");
                }
            }));
        }

        /// <summary>
        /// Hides the progress window and shows the message, in one step on the UI thread.
        /// </summary>
        private void showError(string message)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                if (progressBar.Showed)
                    progressBar.Hide();
                Activate();
                MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }));
        }

        /// <summary>
        /// The progress window of the apply routine: Cancel ends the routine (EndProcess) until the
        /// routine disables it before sending.
        /// </summary>
        internal class ProgressBarDlg : Form
        {
            private FrontPanelTemplateDlg dialog;
            private Button button_Cancel;

            public ProgressBarDlg(FrontPanelTemplateDlg dialog)
            {
                this.dialog = dialog;
                Label label_Message = new Label();
                label_Message.Text = resmgr.GetString("IDS_PROCESSING");
                label_Message.Location = new Point(12, 12);
                label_Message.Size = new Size(296, 20);
                ProgressBar bar = new ProgressBar();
                bar.Style = ProgressBarStyle.Marquee;
                bar.Location = new Point(12, 38);
                bar.Size = new Size(296, 18);
                button_Cancel = new Button();
                button_Cancel.Text = resmgr.GetString("IDS_CANCEL");
                button_Cancel.Location = new Point(233, 66);
                button_Cancel.Size = new Size(75, 25);
                button_Cancel.Click += new EventHandler(button_Cancel_Click);
                Controls.AddRange(new Control[] { label_Message, bar, button_Cancel });
                ClientSize = new Size(320, 100);
                Text = dialog.Text;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                ControlBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
            }

            public bool Cancelled { get; private set; }

            /// <summary>
            /// True from the moment the window is shown until it is hidden; the window cannot be
            /// reached once hidden.
            /// </summary>
            public bool Showed { get; private set; }

            public void DisableCloseButton()
            {
                button_Cancel.Enabled = false;
            }

            private void button_Cancel_Click(object sender, EventArgs e)
            {
                Cancelled = true;
                dialog.EndProcess();
                Hide();
            }

            protected override void OnShown(EventArgs e)
            {
                Showed = true;
                base.OnShown(e);
            }

            /// <summary>
            /// Ends the window. It is shown modally, so it ends through its dialog result, which
            /// gives the input back to the dialog (a plain Hide leaves the dialog disabled under Mono).
            /// </summary>
            public new void Hide()
            {
                Showed = false;
                DialogResult = Cancelled ? DialogResult.Cancel : DialogResult.OK;
            }
        }
    }
}
