/*
 * Builds a six-tab settings editor in code and keeps the edits in controls and list copies until
 * OK. The constructor copies the account, user and custom box lists, then lays out each tab on a
 * 28-pixel row grid with the AddPage, AddCheck, AddField, AddChoice and AddButton helpers, loading
 * each control from settings or policyManager. The list buttons open dialogs on the copies and
 * then refresh the list box or the count labels. ButtonOkClick checks fields in a fixed order and
 * stops at the first failure through Refuse. Only when every check passes does it write each
 * control's value back into settings and policyManager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.AdministratorSettings
{
    /// <summary>
    /// The device administrator settings editor of the administrator settings dialog: general,
    /// job accounting (the account list through AccountProperties), user login (LoginListDlg),
    /// custom boxes (CustomBoxListDlg), policy manager, SNMP and lock settings. The lists are
    /// edited on copies; ButtonOkClick checks the fields and the device's passwords and only then
    /// writes everything back.
    /// </summary>
    public class AdministratorSettingsControl : UserControl
    {
        /// <summary>
        /// Whether the PDF PDL is selected for the printer being edited.
        /// </summary>
        public static bool isPdfSelected;

        /// <summary>
        /// Read by the constructor and written only by ButtonOkClick; nothing goes into it while
        /// the tabs are being edited.
        /// </summary>
        private AdministrationSettingsObject settings;
        private IAdministratorSettingsControlParams controlParams;
        private PolicyManagerObject policyManager;
        /// <summary>
        /// Shallow copies made with the List copy constructor. Add, Remove and the user and box
        /// dialogs change only these lists, and ButtonOkClick assigns them to settings, so closing
        /// without it leaves the original lists as they were.
        /// </summary>
        private List<AccountValue> accounts;
        private List<UserValue> users;
        private List<HostController.CustomBox> customBoxes;

        private TabControl tabs = new TabControl();
        private CheckBox chkSendCount, chkSendAppName, chkAssociateProfile, chkPasswordProtect;
        private TextBox txtAdminPassword = new TextBox();
        private CheckBox chkAccounting;
        private ComboBox cmbAccountType = new ComboBox();
        private TextBox txtAccountID = new TextBox();
        private ListBox lstAccounts = new ListBox();
        private CheckBox chkLogin;
        private ComboBox cmbLoginType = new ComboBox();
        private TextBox txtLoginUserName = new TextBox();
        private Label lblUsers = new Label();
        private Label lblBoxes = new Label();
        private CheckBox chkPolicyManager, chkDisplayAccountInfo;
        private TextBox txtPmServer = new TextBox();
        private TextBox txtPmPort = new TextBox();
        private ComboBox cmbPmAuth = new ComboBox();
        private TextBox txtPmUser = new TextBox();
        private TextBox txtPmPassword = new TextBox();
        private ComboBox cmbPmNotify = new ComboBox();
        private CheckBox chkSnmpV3, chkSnmpAuth, chkSnmpEncryption;
        private TextBox txtSnmpUser = new TextBox();
        private ComboBox cmbSnmpAuth = new ComboBox();
        private ComboBox cmbSnmpEncryption = new ComboBox();
        private CheckBox chkBlackWhite, chkLockEco, chkLockDuplex, chkLockPages, chkLockProfile, chkLockJobTab, chkLockPassword;
        private TextBox txtLockPassword = new TextBox();

        public AdministratorSettingsControl(AdministrationSettingsObject settings, IAdministratorSettingsControlParams controlParams, PolicyManagerObject policyManager, PlugInSettingParam plugInSettings)
        {
            this.settings = settings;
            this.controlParams = controlParams;
            this.policyManager = policyManager;
            accounts = new List<AccountValue>(settings.JobAccountingParams.Accounts);
            users = new List<UserValue>(settings.LoginParams.Users);
            customBoxes = new List<HostController.CustomBox>(settings.CustomBoxes);

            tabs.Dock = DockStyle.Fill;
            Controls.Add(tabs);

            // ButtonOkClick reaches pages by index, so the pages must keep this order: 0 general,
            // 1 job accounting, 2 user login, 3 policy manager, 4 SNMP, 5 lock.
            TabPage page = AddPage("tabGeneral", LocalizeManager.GetLocalized("General"));
            chkSendCount = AddCheck(page, 0, StringResources.Send_count_information_, settings.SendCountInformation);
            chkSendAppName = AddCheck(page, 1, StringResources.Send_application_name_, settings.SendApplicationName);
            chkAssociateProfile = AddCheck(page, 2, LocalizeManager.GetLocalized("Associate Profile with application:"), settings.AssociateProfileWithApplication);
            chkPasswordProtect = AddCheck(page, 3, StringResources.Password_protect_administrator_settings_, settings.PasswordProtectAdministratorSettings);
            AddField(page, 4, LocalizeManager.GetLocalized("Administrator password:"), txtAdminPassword);
            txtAdminPassword.UseSystemPasswordChar = true;

            // The tab caption reuses the check box label with any trailing spaces and colons
            // removed, so a label ending in ": " gives a caption without them.
            page = AddPage("tabJobAccounting", StringResources.Job_accounting_.TrimEnd(' ', ':'));
            chkAccounting = AddCheck(page, 0, StringResources.Job_accounting_, settings.JobAccountingParams.EnableAccounting);
            cmbAccountType.Items.AddRange(new object[] { StringResources.PromptForAccountID, StringResources.PromptForAccountIDAndValidate, StringResources.UseSpecificAccount });
            // The combo index is the enum value cast to int, and ButtonOkClick casts it back, so
            // the three items must stay in AccountTypes order.
            AddChoice(page, 1, StringResources.Accounting_type_, cmbAccountType, (int)settings.JobAccountingParams.AccountType);
            AddField(page, 2, StringResources.Account_ID_, txtAccountID).Text = settings.JobAccountingParams.AccountID;
            // The 90-pixel height stretches the list from y 94 to y 184, across rows 4 to 6 (y 122
            // to 178), which is why the account buttons sit on row 7 at y 206.
            AddField(page, 3, StringResources.DisplayAccountList, lstAccounts).Height = 90;
            AddButton(page, 7, 0, "btnAddAccount", LocalizeManager.GetLocalized("Add"), delegate { EditAccount(null); });
            // The selected list index is used as an index into accounts. This works because
            // FillAccounts adds exactly one item per account in list order. With nothing selected
            // the index is -1 and the button does nothing.
            AddButton(page, 7, 1, "btnEditAccount", LocalizeManager.GetLocalized("Edit"), delegate { if (lstAccounts.SelectedIndex >= 0) EditAccount(accounts[lstAccounts.SelectedIndex]); });
            AddButton(page, 7, 2, "btnRemoveAccount", LocalizeManager.GetLocalized("Remove"), delegate { if (lstAccounts.SelectedIndex >= 0) { accounts.RemoveAt(lstAccounts.SelectedIndex); FillAccounts(); } });
            FillAccounts();

            page = AddPage("tabUserLogin", StringResources.User_login_.TrimEnd(' ', ':'));
            // On a model without user login the page is disabled, but its controls are still
            // loaded and ButtonOkClick still writes them back.
            page.Enabled = controlParams.IsModelSupportUserLogin;
            chkLogin = AddCheck(page, 0, StringResources.User_login_, settings.LoginParams.EnableLogin);
            cmbLoginType.Items.AddRange(new object[] { StringResources.PromptForLogin, StringResources.PromptForLoginAndValidate, LocalizeManager.GetLocalized("Use specific login user name") });
            AddChoice(page, 1, StringResources.Login_type_, cmbLoginType, (int)settings.LoginParams.LoginType);
            AddField(page, 2, StringResources.Login_user_name_, txtLoginUserName).Text = settings.LoginParams.UserName;
            // Zero or less leaves the text box at its default MaxLength.
            if (controlParams.UserLoginIdLength > 0)
            {
                txtLoginUserName.MaxLength = controlParams.UserLoginIdLength;
            }
            // An empty caption: this row shows only the count label that UpdateCounts fills.
            AddField(page, 3, "", lblUsers);
            AddButton(page, 4, 0, "btnUsers", LocalizeManager.GetLocalized("Users..."), delegate
            {
                // The dialog works on the users copy; UpdateCounts runs after it closes, whatever
                // its result, so the label follows any change in the count.
                new LoginListDlg(controlParams.ParentFormCaption, users).ShowDialog(this);
                UpdateCounts();
            });
            AddField(page, 5, "", lblBoxes);
            AddButton(page, 6, 0, "btnCustomBoxes", StringResources.Custom_box_settings, delegate
            {
                new CustomBoxListDlg(controlParams.ParentFormCaption, customBoxes).ShowDialog(this);
                UpdateCounts();
            });
            UpdateCounts();

            page = AddPage("tabPolicyManager", StringResources.knpm_plugin);
            chkPolicyManager = AddCheck(page, 0, StringResources.knpm_plugin, policyManager.PolicyManager);
            AddField(page, 1, StringResources.Pm_server, txtPmServer).Text = policyManager.Server;
            AddField(page, 2, StringResources.Pm_port, txtPmPort).Text = policyManager.Port;
            cmbPmAuth.Items.AddRange(new object[] { StringResources.Pm_Specific, StringResources.use_windows });
            AddChoice(page, 3, StringResources.Pm_Auth_type, cmbPmAuth, (int)policyManager.Authent);
            AddField(page, 4, StringResources.User_name, txtPmUser).Text = policyManager.UserName;
            if (controlParams.PolicyUserTxtlength > 0)
            {
                txtPmUser.MaxLength = controlParams.PolicyUserTxtlength;
            }
            AddField(page, 5, LocalizeManager.GetLocalized("Password:"), txtPmPassword).Text = policyManager.Password;
            txtPmPassword.UseSystemPasswordChar = true;
            cmbPmNotify.Items.AddRange(new object[] { StringResources.Pm_notification_1, StringResources.Pm_notification_2, LocalizeManager.GetLocalized("No notification, cancel printing") });
            // The combo index is one less than the stored Notify value: Notify 1 selects index 0,
            // and ButtonOkClick adds the 1 back, so index 2 is saved as 3.
            AddChoice(page, 6, StringResources.Pm_notofication_type, cmbPmNotify, (int)policyManager.Notify - 1);
            chkDisplayAccountInfo = AddCheck(page, 7, StringResources.policy_display_account_info, policyManager.DisplayUserAcctInfo);

            page = AddPage("tabSnmp", "SNMP");
            page.Enabled = controlParams.IsSnmpEnabled;
            SNMPSettingsParams snmp = settings.SNMPSettings;
            chkSnmpV3 = AddCheck(page, 0, StringResources.SNMPv3, snmp.IsUseSnmpV3);
            AddField(page, 1, StringResources.SNMPv3_user_name_, txtSnmpUser).Text = snmp.V3Username;
            chkSnmpAuth = AddCheck(page, 2, StringResources.SNMPv3_authentication_, snmp.V3Authentication);
            // Enum.GetNames lists members by value, and the index is cast straight to the enum, so
            // index and value agree only while the members are numbered 0, 1, 2 and on without
            // gaps.
            cmbSnmpAuth.Items.AddRange(Enum.GetNames(typeof(SNMPSettingsParams.EV3AuthenticationMethod)));
            AddChoice(page, 3, "", cmbSnmpAuth, (int)snmp.V3AuthenticationMethod);
            chkSnmpEncryption = AddCheck(page, 4, StringResources.SNMPv3_encryption_, snmp.V3Encryption);
            cmbSnmpEncryption.Items.AddRange(Enum.GetNames(typeof(SNMPSettingsParams.EV3EncryptionType)));
            AddChoice(page, 5, "", cmbSnmpEncryption, (int)snmp.V3EncryptionType);

            page = AddPage("tabLock", LocalizeManager.GetLocalized("Lock settings"));
            LockSettingsParams lockSettings = settings.LockSettings;
            chkBlackWhite = AddCheck(page, 0, LocalizeManager.GetLocalized("Black and white mode:"), lockSettings.BlackWhiteMode);
            chkLockEco = AddCheck(page, 1, StringResources.Lock_EcoPrint_, lockSettings.LockEcoPrint);
            chkLockDuplex = AddCheck(page, 2, StringResources.Lock_Duplex_, lockSettings.LockDuplex);
            chkLockPages = AddCheck(page, 3, StringResources.Lock_Multiple_pages_per_sheet_, lockSettings.LockMultiplePagesPerSheet);
            chkLockProfile = AddCheck(page, 4, StringResources.Lock_Profile_with_Application_, lockSettings.LockProfileWithApplication);
            chkLockJobTab = AddCheck(page, 5, StringResources.Lock_Job_tab_, lockSettings.LockJobTab);
            chkLockPassword = AddCheck(page, 6, StringResources.Password_settings_, lockSettings.PasswordSettings);
            AddField(page, 7, LocalizeManager.GetLocalized("Lock settings password:"), txtLockPassword);
            txtLockPassword.UseSystemPasswordChar = true;
        }

        private TabPage AddPage(string name, string text)
        {
            TabPage page = new TabPage(text);
            page.Name = name;
            tabs.TabPages.Add(page);
            return page;
        }

        /// <summary>
        /// Row n starts at y 10 + 28n, so row 3 sits at y 94, leaving 6 pixels between 22-pixel
        /// boxes.
        /// </summary>
        private CheckBox AddCheck(TabPage page, int row, string text, bool value)
        {
            CheckBox box = new CheckBox();
            box.Text = text;
            box.Checked = value;
            box.SetBounds(12, 10 + row * 28, 360, 22);
            page.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// The label starts at y 13 + 28n, three pixels below its field at 10 + 28n, so the caption
        /// lines up with the field's text. Fields always start at x 188. The field is returned so
        /// callers can set Text or Height on the same line.
        /// </summary>
        private Control AddField(TabPage page, int row, string text, Control field)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(12, 13 + row * 28, 170, 20);
            field.SetBounds(188, 10 + row * 28, 220, 22);
            page.Controls.Add(label);
            page.Controls.Add(field);
            return field;
        }

        /// <summary>
        /// SelectedIndex is applied to the items already present, so callers must fill Items first;
        /// an index outside them throws ArgumentOutOfRangeException. DropDownList keeps the user
        /// from typing text that has no index.
        /// </summary>
        private void AddChoice(TabPage page, int row, string text, ComboBox box, int index)
        {
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            box.SelectedIndex = index;
            AddField(page, row, text, box);
        }

        /// <summary>
        /// Buttons are 72 pixels wide on a 76-pixel column step, so columns 0, 1 and 2 start at x
        /// 188, 264 and 340 with 4 pixels between them.
        /// </summary>
        private void AddButton(TabPage page, int row, int column, string name, string text, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.SetBounds(188 + column * 76, 10 + row * 28, 72, 24);
            button.Click += click;
            page.Controls.Add(button);
        }

        /// <summary>
        /// A null account opens the dialog for a new one, which is added only on OK; otherwise the
        /// dialog gets the chosen account. Both forms get the whole list and the driver version.
        /// FillAccounts runs either way, so the list box matches accounts.
        /// </summary>
        private void EditAccount(AccountValue account)
        {
            AccountProperties dlg = account == null ? new AccountProperties(accounts, controlParams.DriverVersion) : new AccountProperties(account, accounts, controlParams.DriverVersion);
            if (dlg.ShowDialog(this) == DialogResult.OK && account == null)
            {
                accounts.Add(dlg.Account);
            }
            FillAccounts();
        }

        private void FillAccounts()
        {
            // Rebuilding from scratch keeps item i in step with accounts[i], which Edit and Remove
            // rely on.
            lstAccounts.Items.Clear();
            foreach (AccountValue account in accounts)
            {
                lstAccounts.Items.Add(account.AccountID + "  " + account.Description);
            }
        }

        private void UpdateCounts()
        {
            lblUsers.Text = string.Format(StringResources.Users_count_, users.Count);
            lblBoxes.Text = StringResources.Custom_boxes_count_ + customBoxes.Count;
        }

        /// <summary>
        /// Switches to the failing field's tab, focuses the field and shows the message. It returns
        /// false so a check can stop OK with a single return statement.
        /// </summary>
        private bool Refuse(TabPage page, Control field, string message)
        {
            tabs.SelectedTab = page;
            field.Focus();
            MessageBox.Show(this, message, controlParams.ParentFormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// True when the dialog may close: the fields are valid and, for a printer whose settings
        /// are protected, the passwords given are the device's; the settings are then written back.
        /// </summary>
        public bool ButtonOkClick(object sender, EventArgs e)
        {
            // An account ID is required only when accounting is on and the Device type is chosen.
            // It must be non-blank, and every character must be in the range IsAscii accepts.
            if (chkAccounting.Checked && cmbAccountType.SelectedIndex == (int)JobAccountingParams.AccountTypes.Device
                && (txtAccountID.Text.Trim().Length == 0 || !IsAscii(txtAccountID.Text)))
            {
                return Refuse(tabs.TabPages[1], txtAccountID, StringResources.validation_mes_invalid_account_id);
            }
            if (chkLogin.Checked && cmbLoginType.SelectedIndex == (int)LoginParams.LoginTypes.Device
                && (txtLoginUserName.Text.Trim().Length == 0 || !IsAscii(txtLoginUserName.Text)))
            {
                return Refuse(tabs.TabPages[2], txtLoginUserName, StringResources.validation_msg_invalid_user_login_name);
            }
            // The policy user name is checked only for blankness; any characters pass.
            if (chkPolicyManager.Checked && cmbPmAuth.SelectedIndex == (int)PolicyManagerObject.AuthentTypes.SPECIFY && txtPmUser.Text.Trim().Length == 0)
            {
                return Refuse(tabs.TabPages[3], txtPmUser, StringResources.validation_msg_invalid_policy_user_login_name);
            }
            // The printer exists only after installation; its protected settings need its passwords.
            if (!string.IsNullOrEmpty(controlParams.HostName) && settings.PasswordProtectAdministratorSettings
                && !DeviceSettingsHelper.CheckAdministratorPassword(controlParams.HostName, controlParams.PrinterName, txtAdminPassword.Text))
            {
                return Refuse(tabs.TabPages[0], txtAdminPassword, StringResources.incorrect_adminsettings_password);
            }
            // Like the administrator check, this one is skipped when HostName is null or empty,
            // and then any lock password text is accepted.
            if (!string.IsNullOrEmpty(controlParams.HostName) && settings.LockSettings.PasswordSettings
                && !DeviceSettingsHelper.CheckLockSettingsPassword(controlParams.HostName, controlParams.PrinterName, txtLockPassword.Text))
            {
                return Refuse(tabs.TabPages[5], txtLockPassword, StringResources.lock_settings_check_password);
            }

            // Writing starts only after every check has passed. It overwrites
            // PasswordProtectAdministratorSettings and LockSettings.PasswordSettings, which the
            // password checks read, so moving these writes earlier would test the new check box
            // values instead of the stored ones.
            settings.SendCountInformation = chkSendCount.Checked;
            settings.SendApplicationName = chkSendAppName.Checked;
            settings.AssociateProfileWithApplication = chkAssociateProfile.Checked;
            settings.PasswordProtectAdministratorSettings = chkPasswordProtect.Checked;
            settings.JobAccountingParams.EnableAccounting = chkAccounting.Checked;
            // Combo indexes are cast straight to the enums, mirroring the casts that selected them
            // in the constructor.
            settings.JobAccountingParams.AccountType = (JobAccountingParams.AccountTypes)cmbAccountType.SelectedIndex;
            // Names, IDs, server and port are trimmed before saving, while the policy password is
            // stored exactly as typed.
            settings.JobAccountingParams.AccountID = txtAccountID.Text.Trim();
            settings.JobAccountingParams.Accounts = accounts;
            settings.LoginParams.EnableLogin = chkLogin.Checked;
            settings.LoginParams.LoginType = (LoginParams.LoginTypes)cmbLoginType.SelectedIndex;
            settings.LoginParams.UserName = txtLoginUserName.Text.Trim();
            settings.LoginParams.Users = users;
            settings.CustomBoxes = customBoxes;
            policyManager.PolicyManager = chkPolicyManager.Checked;
            policyManager.Server = txtPmServer.Text.Trim();
            policyManager.Port = txtPmPort.Text.Trim();
            policyManager.Authent = (PolicyManagerObject.AuthentTypes)cmbPmAuth.SelectedIndex;
            policyManager.UserName = txtPmUser.Text.Trim();
            policyManager.Password = txtPmPassword.Text;
            // Adds back the 1 removed when the combo was loaded.
            policyManager.Notify = (PolicyManagerObject.NotificationTypes)(cmbPmNotify.SelectedIndex + 1);
            policyManager.DisplayUserAcctInfo = chkDisplayAccountInfo.Checked;
            settings.SNMPSettings.IsUseSnmpV3 = chkSnmpV3.Checked;
            settings.SNMPSettings.V3Username = txtSnmpUser.Text.Trim();
            settings.SNMPSettings.V3Authentication = chkSnmpAuth.Checked;
            settings.SNMPSettings.V3AuthenticationMethod = (SNMPSettingsParams.EV3AuthenticationMethod)cmbSnmpAuth.SelectedIndex;
            settings.SNMPSettings.V3Encryption = chkSnmpEncryption.Checked;
            settings.SNMPSettings.V3EncryptionType = (SNMPSettingsParams.EV3EncryptionType)cmbSnmpEncryption.SelectedIndex;
            settings.LockSettings.BlackWhiteMode = chkBlackWhite.Checked;
            settings.LockSettings.LockEcoPrint = chkLockEco.Checked;
            settings.LockSettings.LockDuplex = chkLockDuplex.Checked;
            settings.LockSettings.LockMultiplePagesPerSheet = chkLockPages.Checked;
            settings.LockSettings.LockProfileWithApplication = chkLockProfile.Checked;
            settings.LockSettings.LockJobTab = chkLockJobTab.Checked;
            settings.LockSettings.PasswordSettings = chkLockPassword.Checked;
            return true;
        }

        /// <summary>
        /// Accepts only characters from 0x21 to 0x7E, which is printable ASCII without the space.
        /// 'user1' passes, 'user 1' fails at the space, and an accented letter fails. An empty
        /// string passes, so callers test for blank text first.
        /// </summary>
        private static bool IsAscii(string text)
        {
            foreach (char c in text)
            {
                if (c < 0x21 || c > 0x7e)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
