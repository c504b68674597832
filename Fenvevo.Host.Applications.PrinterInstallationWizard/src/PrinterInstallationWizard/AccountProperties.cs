/*
 * A dialog that edits one account's ID, description and, for driver versions of "6.2" or later,
 * its list of user names. The constructor takes the account to edit, or makes a new one if none is
 * given, along with the full account list that is used only for duplicate checks. Load copies the
 * account's values into the controls. OK runs the registered checkers and then a duplicate-ID
 * scan, and only if both pass does it write the control values back into the same AccountValue
 * object and close. Callers read the edited object through Account, while Cancel leaves it
 * untouched.
 */
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.HostController;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    public class AccountProperties : Form
    {
        /// <summary>
        /// The object being edited in place: OK writes into this same instance, so Account returns
        /// the caller's object with the new values.
        /// </summary>
        private AccountValue _account = null;

        /// <summary>
        /// Every checker here is run on OK, and a failing one does not stop the others.
        /// </summary>
        List<TextBoxValueChecker> _valCheckers = new List<TextBoxValueChecker>();
        /// <summary>
        /// This list is read and never changed. It must not be null, because both the add-name
        /// handler and ValidateControls enumerate it.
        /// </summary>
        List<AccountValue> _accounts;
        /// <summary>
        /// This is compared against "6.2" in three places to decide whether user names are shown,
        /// loaded and saved.
        /// </summary>
        private string _driverVersion = string.Empty;

        /// <summary>
        /// Used for a new account: the null is replaced by a fresh AccountValue in the main
        /// constructor.
        /// </summary>
        public AccountProperties(
            List<AccountValue> accounts,
            string driverVersion
        )
            : this(null, accounts, driverVersion)
        {
        }

        public AccountProperties(
            AccountValue account,
            List<AccountValue> accounts,
            string driverVersion
        )
        {
            InitializeComponent();

            // After this, _account is never null, so the other methods can read it without
            // checking.
            if (account == null)
            {
                account = new AccountValue();
            }
            _account = account;
            _accounts = accounts;

            _driverVersion = driverVersion;

            // 空文字列のときのチェック
            EmptyStringEditBoxChecker emptyChecker = new EmptyStringEditBoxChecker(true);
            // The ID box must be non-empty and contain only characters from the AsciiChar pattern;
            // the description box has no checker.
            emptyChecker.RegisterTextBox(tbxAccountID);
            _valCheckers.Add(emptyChecker);
            // 使用不可文字のチェック
            TextBoxValueCharSetChecker charSetChecker = new TextBoxValueCharSetChecker(Fenvevo.Device.Applications.CommonDeviceProperties.CharSets.CharPatterns.AsciiChar);
            charSetChecker.RegisterTextBox(tbxAccountID);
            _valCheckers.Add(charSetChecker);
        }

        #region プロパティ

        public AccountValue Account
        {
            get
            {
                return _account;
            }
        }

        #endregion プロパティ

        #region イベントハンドラ

        /// <summary>
        /// フォームロード時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AccountProperties_Load(object sender, EventArgs e)
        {
            // The controls are filled first so that UpdateControls sees the loaded list, which has
            // no selection yet, so Delete starts disabled.
            BindDataToControls();
            UpdateControls();
        }

        /// <summary>
        /// OKボタン押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOperation_Click(object sender, EventArgs e)
        {
            // On failure DialogResult is not set, so the dialog stays open for correction; this
            // button has no DialogResult of its own in the designer.
            if (!ValidateControls())
            {
                return;
            }

            BindDataFromControls();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// キャンセルボタン押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel, so the result is the same
            // even without this line.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// ユーザー名「追加」ボタン押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddUserName_Click(object sender, EventArgs e)
        {
            // Trimming makes " bob " and "bob" the same name. The add button is disabled while the
            // trimmed text is empty, so blank names cannot normally be added.
            string userName = txtbxUserName.Text.Trim();

            // A name is refused if it is already in this list or belongs to any account whose ID
            // differs from the one this dialog opened with. The ID compared is the stored one, not
            // what is typed in the ID box. An account without a user-name list has no names.
            if (lstbxUserNames.Items.Contains(userName) ||
                _accounts.Count(acc => acc.UserNames != null && acc.UserNames.Contains(userName) && acc.AccountID != _account.AccountID) > 0)
            {
                MessageBox.Show(LocalizeManager.GetLocalized("user_name_computer_already_registered"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The box is cleared only after a successful add, so a refused name stays in place for
            // editing.
            lstbxUserNames.Items.Add(userName);

            txtbxUserName.Text = string.Empty;
        }

        /// <summary>
        /// ユーザー名「削除」ボタン押下イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteUserName_Click(object sender, EventArgs e)
        {
            // Delete is enabled only while an item is selected, so this normally removes a real
            // entry.
            lstbxUserNames.Items.Remove(lstbxUserNames.SelectedItem);
        }

        /// <summary>
        /// ユーザー名入力欄変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtbxUserName_TextChanged(object sender, EventArgs e)
        {
            btnAddUserName.Enabled = txtbxUserName.Text.Trim().Length > 0;
        }

        /// <summary>
        /// ユーザー名一覧選択変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstbxUserNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This keeps Delete disabled when nothing is selected, for example after the selected
            // item has been removed.
            btnDeleteUserName.Enabled = lstbxUserNames.SelectedItem != null;
        }

        #endregion イベントハンドラ

        #region プライベートメソッド

        /// <summary>
        /// コントロールにバインド
        /// </summary>
        private void BindDataToControls()
        {
            tbxAccountID.Text = _account.AccountID;
            tbxDescription.Text = _account.Description;
            // With an older driver version the list stays empty and its panel is hidden by
            // UpdateControls.
            if (DeviceSettingsHelper.IsDriverVersionNotLessMinimum(_driverVersion, "6.2") && _account.UserNames != null)
            {
                lstbxUserNames.Items.AddRange(_account.UserNames.ToArray());
            }
        }

        /// <summary>
        /// コントロールからバインド
        /// </summary>
        private void BindDataFromControls()
        {
            _account.AccountID = tbxAccountID.Text;
            _account.Description = tbxDescription.Text;
            if (DeviceSettingsHelper.IsDriverVersionNotLessMinimum(_driverVersion, "6.2"))
            {
                // The list box contents replace the account's list as a new sorted list, for
                // example "b","a" becomes "a","b". Below "6.2", the account's existing UserNames
                // are kept as they were.
                _account.UserNames = lstbxUserNames.Items.Cast<string>().ToList();
                _account.UserNames.Sort();
            }
        }

        /// <summary>
        /// 入力値チェック
        /// </summary>
        /// <returns></returns>
        private bool ValidateControls()
        {
            bool result = true;

            foreach (var validChecker in _valCheckers)
            {
                if (validChecker.CheckAllAndAlarm(false) == false)
                {
                    result = false;
                }
            }

            // The duplicate-ID scan runs only after every checker has passed; otherwise a single
            // general error is shown.
            if (result == true)
            {
                string accountId = tbxAccountID.Text;
                foreach (var account in _accounts)
                {
                    // The match uses reference identity, so the account being edited is skipped
                    // even if it is in _accounts. A new account is compared with all of them. IDs
                    // are compared exactly and are case-sensitive: keeping "A1" passes, but
                    // changing it to another account's ID fails. A message is shown for each
                    // match.
                    if (!Object.ReferenceEquals(_account, account) && account.AccountID == accountId)
                    {
                        result = false;
                        MessageBox.Show(string.Format(LocalizeManager.GetLocalized("account_already_exists"), accountId), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                MessageBox.Show(LocalizeManager.GetLocalized("SomeFieldsIncorrect"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return result;
        }

        /// <summary>
        /// コントロールの表示状態を更新
        /// </summary>
        private void UpdateControls()
        {
            // Unlike the TextChanged handler, this check does not trim, but the user-name box is
            // still empty at load.
            if (DeviceSettingsHelper.IsDriverVersionNotLessMinimum(_driverVersion, "6.2"))
            {
                btnAddUserName.Enabled = txtbxUserName.Text.Length > 0;
                btnDeleteUserName.Enabled = lstbxUserNames.SelectedItem != null;
            }
            else
            {
                // Hiding the panel lets the FlowLayoutPanel close the gap it would leave.
                pnlUserNames.Visible = false;
            }
        }

        #endregion プライベートメソッド

        #region 自動生成
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true。破棄しない場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components; the base class then disposes the
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountProperties));
            this.panelData = new System.Windows.Forms.Panel();
            this.tbxDescription = new System.Windows.Forms.TextBox();
            this.tbxAccountID = new System.Windows.Forms.TextBox();
            this.Users = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOperation = new System.Windows.Forms.Button();
            this.flpanelAccountPreperties = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlUserNames = new System.Windows.Forms.Panel();
            this.btnDeleteUserName = new System.Windows.Forms.Button();
            this.btnAddUserName = new System.Windows.Forms.Button();
            this.lstbxUserNames = new System.Windows.Forms.ListBox();
            this.txtbxUserName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlButtons = new System.Windows.Forms.Panel();
            panelData.SuspendLayout();
            this.flpanelAccountPreperties.SuspendLayout();
            pnlUserNames.SuspendLayout();
            pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelData
            // 
            resources.ApplyResources(panelData, "panelData");
            panelData.Controls.Add(this.tbxDescription);
            panelData.Controls.Add(this.tbxAccountID);
            panelData.Controls.Add(this.Users);
            panelData.Controls.Add(this.label4);
            panelData.Name = "panelData";
            // 
            // tbxDescription
            // 
            resources.ApplyResources(this.tbxDescription, "tbxDescription");
            this.tbxDescription.Name = "tbxDescription";
            // 
            // tbxAccountID
            // 
            resources.ApplyResources(this.tbxAccountID, "tbxAccountID");
            this.tbxAccountID.Name = "tbxAccountID";
            // 
            // Users
            // 
            resources.ApplyResources(this.Users, "Users");
            this.Users.Name = "Users";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOperation
            // 
            resources.ApplyResources(this.buttonOperation, "buttonOperation");
            this.buttonOperation.Name = "buttonOperation";
            this.buttonOperation.UseVisualStyleBackColor = true;
            this.buttonOperation.Click += new System.EventHandler(this.buttonOperation_Click);
            // 
            // flpanelAccountPreperties
            // 
            resources.ApplyResources(this.flpanelAccountPreperties, "flpanelAccountPreperties");
            this.flpanelAccountPreperties.Controls.Add(panelData);
            this.flpanelAccountPreperties.Controls.Add(pnlUserNames);
            this.flpanelAccountPreperties.Controls.Add(this.pnlButtons);
            this.flpanelAccountPreperties.Name = "flpanelAccountPreperties";
            // 
            // pnlUserNames
            // 
            pnlUserNames.Controls.Add(this.btnDeleteUserName);
            pnlUserNames.Controls.Add(this.btnAddUserName);
            pnlUserNames.Controls.Add(this.lstbxUserNames);
            pnlUserNames.Controls.Add(this.txtbxUserName);
            pnlUserNames.Controls.Add(this.label2);
            pnlUserNames.Controls.Add(this.label1);
            resources.ApplyResources(pnlUserNames, "pnlUserNames");
            pnlUserNames.Name = "pnlUserNames";
            // 
            // btnDeleteUserName
            // 
            resources.ApplyResources(this.btnDeleteUserName, "btnDeleteUserName");
            this.btnDeleteUserName.Name = "btnDeleteUserName";
            this.btnDeleteUserName.UseVisualStyleBackColor = true;
            this.btnDeleteUserName.Click += new System.EventHandler(this.btnDeleteUserName_Click);
            // 
            // btnAddUserName
            // 
            resources.ApplyResources(this.btnAddUserName, "btnAddUserName");
            this.btnAddUserName.Name = "btnAddUserName";
            this.btnAddUserName.UseVisualStyleBackColor = true;
            this.btnAddUserName.Click += new System.EventHandler(this.btnAddUserName_Click);
            // 
            // lstbxUserNames
            // 
            this.lstbxUserNames.FormattingEnabled = true;
            resources.ApplyResources(this.lstbxUserNames, "lstbxUserNames");
            this.lstbxUserNames.Name = "lstbxUserNames";
            this.lstbxUserNames.SelectedIndexChanged += new System.EventHandler(this.lstbxUserNames_SelectedIndexChanged);
            // 
            // txtbxUserName
            // 
            resources.ApplyResources(this.txtbxUserName, "txtbxUserName");
            this.txtbxUserName.Name = "txtbxUserName";
            this.txtbxUserName.TextChanged += new System.EventHandler(this.txtbxUserName_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.buttonCancel);
            this.pnlButtons.Controls.Add(this.buttonOperation);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Name = "pnlButtons";
            // 
            // AccountProperties
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.flpanelAccountPreperties);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccountProperties";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AccountProperties_Load);
            panelData.ResumeLayout(false);
            panelData.PerformLayout();
            this.flpanelAccountPreperties.ResumeLayout(false);
            pnlUserNames.ResumeLayout(false);
            pnlUserNames.PerformLayout();
            pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.Panel panelData;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOperation;
        private System.Windows.Forms.TextBox tbxDescription;
        private System.Windows.Forms.TextBox tbxAccountID;
        private System.Windows.Forms.Label Users;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.FlowLayoutPanel flpanelAccountPreperties;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Panel pnlUserNames;
        private System.Windows.Forms.TextBox txtbxUserName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lstbxUserNames;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnDeleteUserName;
        private System.Windows.Forms.Button btnAddUserName;
        #endregion 自動生成
    }
}
