/*
 * Edits workflow settings kept in a grid-bound data table and sends them to a device, running the
 * apply step off the UI thread: every control read or write in Run_Apply goes through Invoke, and
 * a progress bar is hidden or checked for cancellation at each exit. Run_Apply checks
 * authentication, the login user and access rights, builds a settings value, and then either adds
 * a new workflow, storing the number the device returns as a new row, or updates the row whose
 * number matches the number box. The flags bChangedItem, bAccessError and bNewWorkflow are shared
 * with the grid click handler and other handlers to track unsaved edits. EndProcess aborts a
 * thread that does not end within a second, and Run_Apply catches that abort. checkUserStatus logs
 * in through a SOAP controller, turns failure codes into error flags and logs out on every path.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

using log4net;

using SELLELOR.Data.DeviceInfoData.ValueObject;
using SELLELOR.Controller.SoapController;
using SELLELOR.Controller.SoapController.Exceptions;

namespace SELLELOR.Applications.FrontPanelTemplate.GUI
{
    /// <summary>
    /// FrontPanelテンプレートダイアログクラス
    /// </summary>
    public partial class FrontPanelTemplateDlg : Form
    {
        #region 定義した変数
        private struct ItemName
        {
            public string Name;
            public int IndexItemCategory;
            public string InstructionMessage;
            public int Property;
        }

        /// <summary>
        /// Carries a CultureInfo through Result, which is null until something sets it.
        /// </summary>
        public class State
        {
            public CultureInfo Result
            {
                get;
                set;
            }

            public State()
            {
            }
        }

        #endregion

        /// <summary>
        /// Pairs the sender and arguments of a UI event so they can be replayed later; Run_Apply
        /// passes param.Sender and param.UIEvent back into the grid selection handler after an
        /// update.
        /// </summary>
        public class SelectWorkflowParam
        {
            private object _sender;
            private EventArgs _e;

            public object Sender
            {
                get { return _sender; }
            }

            public EventArgs UIEvent
            {
                get { return _e; }
            }

            public SelectWorkflowParam(object sender, EventArgs e)
            {
                _sender = sender;
                _e = e;
            }
        }

        /// <summary>
        /// Looks up localized strings by key in the resources embedded in the executing assembly;
        /// every message box and error text here comes from it.
        /// </summary>
        public static ResourceManager resmgr =
            new ResourceManager("SELLELOR.Applications.FrontPanelTemplate.Resources.StringResources",
            Assembly.GetExecutingAssembly());

        #region ログ変数
        internal static ILog logger = LogManager.GetLogger("SELLELOR.log");
        #endregion ログ変数


        /// <summary>
        /// 「すべてのリストに反映」ボタン押下処理
        /// click event of "Apply to all list" button.
        /// </summary>
        private void Run_Apply()
        {
            // Only ThreadAbortException is caught, so an abort raised through EndProcess ends the
            // method with a debug log, while other exceptions propagate.
            try
            {
                // This empty value is handed to generateSettingValue, and its return value
                // replaces it before anything is sent.
                WorkflowSettingsValue settingsValue = new WorkflowSettingsValue();
                //スキャン情報の収集
                bool bUpdate = checkUpdateMainList();
                //スペックチェック
                if (!checkAuthentication(true))
                {
                    // Clearing the flag keeps the grid click handler from raising the save prompt
                    // after a failed check.
                    bChangedItem = false;
                    //プログレスバーの非表示
                    if (!progressBar.Cancelled)
                    {
                        // The progress bar belongs to the UI thread, so it is hidden through
                        // Invoke, and only when it is shown.
                        if (progressBar.Showed)
                            progressBar.Invoke(new MethodInvoker(() => progressBar.Hide()));
                    }
                    else
                    {
                        // On cancel the method leaves without touching the UI or showing any
                        // message.
                        return;
                    }
                    // The connection error is shown once, and the flag is reset so the next run
                    // starts without it.
                    if (bFailedToConnect)
                    {
                        this.Invoke(new MethodInvoker(() => { Activate(); MessageBox.Show(this, resmgr.GetString("exc_cannot_access_device"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error); }));
                        bFailedToConnect = false;
                    }
                    return;
                }
                //ログオンユーザ情報の設定
                if (!getLoginUser(true))
                {
                    // This records the failure so it can be reported elsewhere; both branches
                    // below return, and they differ only in hiding the progress bar.
                    authenticationError = true;
                    if (!progressBar.Cancelled)
                    {

                        //プログレスバーの非表示
                        if (progressBar.Showed)
                            progressBar.Invoke(new MethodInvoker(() => progressBar.Hide()));
                    }
                    else
                    {
                        return;
                    }
                    return;
                }
                //Check allow Owner/User/Administrator can change setting or not
                if (!checkAccessCondition(bUpdate, false))
                {
                    return;
                }
                // Receives through the ref argument the access radio choice made inside
                // generateSettingValue; it is stored in column 9 of the row, and -1 stays if
                // nothing sets it.
                int accessRadio = -1;                
                settingsValue = generateSettingValue(settingsValue, ref accessRadio, bUpdate);
                bChangedItem = false;
                // When the fields show no workflow of the list, the form is treated as a new
                // workflow; otherwise the existing row whose number matches the number box is
                // updated.
                if (!bUpdate)
                {
                    // The name is read on the UI thread through Invoke and stays empty if nothing
                    // is read.
                    string workflowName = "";
                    this.Invoke(new MethodInvoker(() => { workflowName = textBox_WorkflowName.Text; }));
                    // Rejects a new workflow whose name already exists in column 1, comparing
                    // exactly and case by case: with a row "Scan1" and the name box "Scan1", an
                    // error icon is set on the name label, the first tab is selected and nothing
                    // is sent.
                    foreach (DataRow dtRow in workflowSettingsDataSet.DataTable1.Rows)
                    {
                        if (dtRow[1].ToString().Equals(workflowName))
                        {
                            // Keeps the edits marked as unsaved, because nothing was written.
                            bChangedItem = true;
                            if (!progressBar.Cancelled)
                            {
                                //プログレスバーの非表示
                                if (progressBar.Showed)
                                    progressBar.Invoke(new MethodInvoker(() => progressBar.Hide()));
                            }
                            else
                            {
                                return;
                            }
                            this.Invoke(new MethodInvoker(() =>
                            {
                                errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                                errorProvider1.SetError(label_WorkflowName, resmgr.GetString("exc_list_ovewrite"));
                                tabControl_workflow.SelectedIndex = 0;
                            }));
                            return;
                        }
                    }
                    if (!progressBar.Cancelled)
                    {
                        // The close button of the progress window is disabled before the device
                        // call.
                        progressBar.Invoke(new MethodInvoker(() => progressBar.DisableCloseButton()));
                        //新規にワークフローを追加
                        int workflowNumber = sendAddDataToDevice(settingsValue, true);
                        // A number of zero or less means the add failed: the list is reloaded
                        // through getWorkFlowData with bNewWorkflow and bAccessError set, and
                        // bNewWorkflow is cleared again afterwards.
                        if (workflowNumber <= 0)
                        {
                            if (progressBar.Cancelled)
                            {
                                return;
                            }
                            bNewWorkflow = true;
                            bAccessError = true;
                            getWorkFlowData();
                            if (progressBar.Showed)
                                progressBar.Invoke(new MethodInvoker(() => progressBar.Hide()));
                            this.Invoke(new MethodInvoker(() =>
                            {
                                Activate();
                                disableNewWorkflow();
                                dataGridView_WorkflowSettings.ClearSelection();
                            }));
                            bNewWorkflow = false;
                            return;
                        }
                        //処理結果送られたワークフロー番号でリストの更新
                        this.Invoke(new MethodInvoker(() =>
                        {
                            // The new row is added at the end of the table with the number the
                            // device returned and the access worked out as an update does, so the
                            // last grid row is selected and scrolled to further down.
                            bNewWorkflow = true;
                            // Columns follow the same order the update branch writes (0 to 19,
                            // plus a final empty text). The permission is PASSWORD only when
                            // authentication mode is off and the password box is not empty: with
                            // the mode off and password "abc" it is PASSWORD, and with the mode on
                            // it is FREE. Convert.ToInt32 stores each radio choice as 1 or 0.
                            workflowSettingsDataSet.DataTable1.AddDataTable1Row(workflowNumber, textBox_WorkflowName.Text,
                                        textBox_OwnerName.Text, getAccessSettingsFromControl(), textBox_Password.Text,
                                        textBox_IPaddress.Text, textBox_ShareFolder.Text, textBox_LoginUserName.Text, textBox_LoginPassword.Text,
                                        accessRadio, comboBox_Resolution.SelectedIndex,
                                        textBox_FileName.Text, Convert.ToInt32(radioButtonOutputByPageOn.Checked), Convert.ToInt32(radioButtonContinuousScanOn.Checked), comboBox_FileType_BW.SelectedIndex, comboBox_OriQuality_BW.SelectedIndex, comboBox_filetype_Color.SelectedIndex, comboBox_quality_Color.SelectedIndex,
                                        !m_bAuthenticationMode && textBox_Password.Text != "" ? PASSWORD : FREE, true, "");
                            dataGridView_WorkflowSettings.ClearSelection();
                            if (progressBar.Showed)
                                progressBar.Invoke(new MethodInvoker(() => progressBar.Hide()));
                            Activate();
                            this.BringToFront();
                            // The dialog is modal, so the new row is selected only after the user
                            // closes it.
                            MessageBox.Show(this, resmgr.GetString("IDS_SET_SUCSESS"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            bNewWorkflow = false;
                            //処理行を選択・
                            dataGridView_WorkflowSettings.Rows[dataGridView_WorkflowSettings.Rows.Count - 1].Selected = true;
                            dataGridView_WorkflowSettings.FirstDisplayedScrollingRowIndex = dataGridView_WorkflowSettings.Rows.Count - 1;
                            bChangedItem = false;
                            disableNewWorkflow();
                        }));
                    }
                }
                else
                {
                    //テキストボックスの情報のみ更新
                    foreach (DataRow updateRow in workflowSettingsDataSet.DataTable1.Rows)
                    {
                        // Both values are read again on the UI thread for each row; if the form
                        // has been disposed they stay empty.
                        string textBox_WorkflowNumberValue = "";
                        string textBox_PasswordValue = "";
                        this.Invoke(new MethodInvoker(delegate ()
                            {
                                if (!this.IsDisposed)
                                {
                                    textBox_WorkflowNumberValue = textBox_WorkflowNumber.Text;
                                    textBox_PasswordValue = textBox_Password.Text;
                                }
                            })
                        );
                        // Column 0 is compared as text with the number box: a row numbered 5
                        // matches "5" but not "05".
                        if (updateRow[0].ToString().Equals(textBox_WorkflowNumberValue))
                        {
                            string sAccessPermission = null;
                            // Same permission rule as for a new row, worked out before the send so
                            // it can be written into column 18.
                            if (!m_bAuthenticationMode && textBox_PasswordValue != "")
                                sAccessPermission = PASSWORD;
                            else
                                sAccessPermission = FREE;
                            // A cancel here sends nothing, and leaving the loop ends the method
                            // without a message.
                            if (progressBar.Cancelled)
                                break;
                            progressBar.Invoke(new MethodInvoker(() => progressBar.DisableCloseButton()));
                            // The device is updated before the row is touched, so if the device
                            // rejects the update the grid keeps its old values.
                            if (!sendUpdateDatatoDevice(settingsValue))
                            {
                                // The edits were not saved: leaving the row asks again.
                                bChangedItem = true;
                                bAccessError = true;
                                if (progressBar.Showed)
                                    progressBar.Invoke(new MethodInvoker(() => progressBar.Hide()));
                                this.Invoke(new MethodInvoker(() => { Activate(); }));
                                return;
                            }
                            this.Invoke(new MethodInvoker(() =>
                            {
                                // Each column gets the same control value that the add branch
                                // passes in the same position, so the add and update paths produce
                                // rows with the same layout.
                                updateRow[1] = textBox_WorkflowName.Text;
                                updateRow[2] = textBox_OwnerName.Text;
                                updateRow[3] = getAccessSettingsFromControl();
                                updateRow[4] = textBox_Password.Text;
                                updateRow[5] = textBox_IPaddress.Text;
                                updateRow[6] = textBox_ShareFolder.Text;
                                updateRow[7] = textBox_LoginUserName.Text;
                                updateRow[8] = textBox_LoginPassword.Text;
                                // Column 9 receives the access choice returned by
                                // generateSettingValue, which is -1 if that method did not set it.
                                updateRow[9] = accessRadio;
                                updateRow[10] = comboBox_Resolution.SelectedIndex;
                                updateRow[11] = textBox_FileName.Text;
                                updateRow[12] = Convert.ToInt32(radioButtonOutputByPageOn.Checked);
                                updateRow[13] = Convert.ToInt32(radioButtonContinuousScanOn.Checked);
                                updateRow[14] = comboBox_FileType_BW.SelectedIndex;
                                updateRow[15] = comboBox_OriQuality_BW.SelectedIndex;
                                updateRow[16] = comboBox_filetype_Color.SelectedIndex;
                                updateRow[17] = comboBox_quality_Color.SelectedIndex;
                                updateRow[18] = sAccessPermission;
                                updateRow[19] = true;

                                //リストの選択が変わっていない状態でテキストボックスの情報を更新する場合
                                dataGridView_WorkflowSettings_SelectionChanged(param.Sender, param.UIEvent);
                                if (progressBar.Showed)
                                    progressBar.Invoke(new MethodInvoker(() => progressBar.Hide()));
                                Activate();
                                this.BringToFront();
                                MessageBox.Show(this, resmgr.GetString("IDS_SET_SUCSESS"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                bChangedItem = false;
                            }));
                            // Only the first row with a matching number is updated.
                            break;
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // The logged method name is the button handler's name, so the log entry points to
                // the Apply to List click.
                logger.Debug("FrontPanelTemplateDlg : button_ApplyToList_Click() : Progress bar canceled.");
            }
        }

        /// <summary>
        /// Prompts only when fromRtoL is set, the index differs from prevIndex and edits are
        /// unsaved. Cancel clears fromRtoL and keeps bChangedItem set. OK discards the edits by
        /// clearing bChangedItem.
        /// </summary>
        private void dataGridView_WorkflowSettings_Click(object sender, EventArgs e)
        {
            if(fromRtoL && index != prevIndex && bChangedItem){
                if (MessageBox.Show(this, resmgr.GetString("IDS_SAVE_LIST_CHANGE_OK"), this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    fromRtoL = false;
                    return;
                }
                bChangedItem = false;
            }
        }

        /// <summary>
        /// 処理中止メソッド
        /// </summary>
        public void EndProcess()
        {
            // Waits up to 1000 ms for the thread to finish; if it is still running, Abort raises
            // ThreadAbortException inside it, which Run_Apply catches.
            if (!thread.Join(1000))
            {
                thread.Abort();
            }
        }

        /// <summary>
        /// スレッド終了後処理
        /// </summary>
        private bool PostEndProcess()
        {
            // Returns true only when the progress bar was cancelled, and then also marks the edits
            // as saved, so no save prompt follows.
            if (progressBar.Cancelled)
            {
                bChangedItem = false;
                return true;
            }
            return false;
        }

        private void comboBox_Resolution_EnabledChanged(object sender, EventArgs e)
        {
            if (!comboBox_Resolution.Enabled)
            {
                // Setting this whenever the combo box becomes disabled means a saved row stores
                // index 3 in column 10. The combo box needs at least four items, or setting the
                // index throws.
                comboBox_Resolution.SelectedIndex = 3;  //Default value "600 dpi"
            }
        }

        /// <summary>
        /// Usage: Check whether user is authorized or not
        /// </summary>
        /// <param name="settingsValue">Device information</param>
        /// <returns>bool</returns>
        private bool checkUserStatus(DeviceSettingsValue settingsValue)
        {
            // The controller starts as null so the finally block skips Logout if the constructor
            // throws.
            ISoapContoller controller = null;
            try
            {
                controller = new SESoapController(settingsValue, nSheetExtensionPort);
                controller.InitProc();                
            }
            catch (SoapControllerException e)
            {
                // Each known code sets its own flag and returns false; an unrecognized code
                // returns false without setting any flag.
                logger.Error("FrontPanelTemplateDlg: checkUserStatus SheetExtention LoginError = " + e.ResultCode);
                if (e.ResultCode == "ACCOUNT_LOCKOUT_ERROR")
                {
                    bPasswordLockError = true;
                    return false;
                }
                else if (e.ResultCode == "PASSWORD_POLICY_ERROR")
                {
                    bPasswordPolicyError = true;
                    return false;
                }
                else if (e.ResultCode == "PASSWORD_EXPIRED_ERROR")
                {
                    bPasswordExpiredError = true;
                    return false;
                }
                else if (e.ResultCode == "INVALID_USERID_ERROR" || e.ResultCode == "INVALID_PASSWORD_ERROR")
                {
                    authenticationError = true;
                    return false;
                }
                return false;
            }
            finally
            {
                if (controller != null)
                {
                    // Logout runs on every path, including success and each early return in the
                    // catch block.
                    controller.Logout();
                }
            }
            // True only when InitProc finishes without a SoapControllerException; other exception
            // types propagate after Logout.
            return true;
        }
    }
}
