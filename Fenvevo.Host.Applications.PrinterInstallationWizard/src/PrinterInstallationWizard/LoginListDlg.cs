/*
 * Lets the user maintain a list of login accounts, each holding a printing-system login name, a
 * password and a PC user name, kept in a caller-supplied List<UserValue> that the dialog changes
 * in place. The list is mirrored into the UserNames table of a typed data set, which a
 * BindingSource feeds to the grid and which the filter box narrows with a LIKE expression. On
 * load, a thread-pool worker copies each list entry into the table, posting each row and each
 * control refresh back to the UI thread; until it finishes, dataLoaded keeps the editing buttons
 * off. Toolbar buttons and the two context menu items share handlers, and UpdateControls
 * recomputes the enabled states and the count label after each change. Import and export run
 * CSVWorker inside a LoadingWindow, with import replacing the whole list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Fenvevo.Core.Workbench;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Device.Applications.CommonDeviceProperties.ExportImport;
using Fenvevo.Host.HostController;
using Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.AdministratorSettings;
using log4net;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    public partial class LoginListDlg : Form
    {
        /// <summary>
        /// Entered by LoadData around the whole load loop and left in its finally block.
        /// </summary>
        private UILoaderSyncObject uiSyncObject = new UILoaderSyncObject();
        /// <summary>
        /// Starts true so UpdateControls enables buttons if it runs before any load; LoadUserList
        /// and LoadData set it false for the background fill, and UpdateControls ANDs it into each
        /// list-changing button.
        /// </summary>
        private bool dataLoaded = true;
        private readonly ILog logger = LogManager.GetLogger("fenvevo.log");

        /// <summary>
        /// Passed as both the selected and the total count in the label shown before loading
        /// starts.
        /// </summary>
        const string zero = "0";
        /// <summary>
        /// Caps the list: Add is disabled once users.Count reaches this value, and it is the third
        /// value in the count label, formatted with group separators, e.g. "1,000" under an English
        /// UI culture.
        /// </summary>
        const int maximumAllowedUsers = 1000;
        const string loginUserNameColumnName = "LoginUserName";
        const string userNameColumnName = "UserName";

        /// <summary>
        /// The caller's list itself; adds, removals, imports and ClearAll change it directly, so
        /// the caller sees the result after the dialog closes.
        /// </summary>
        private List<UserValue> users;

        /// <summary>
        /// Lets AddUserToGrid re-post itself to the UI thread through BeginInvoke.
        /// </summary>
        private delegate void AddUserToGridDelegate(UserValue user);

        public LoginListDlg(string caption, List<UserValue> users)
        {
            InitializeComponent();
           
            this.labelCaption.Text = caption;
            // Assigned before the filter combo is set up below, because setting SelectedIndex
            // raises SelectedIndexChanged, which runs ApplyFilter and then UpdateControls, and
            // UpdateControls reads users.Count.
            this.users = users;

            // Only draws the ascending arrow on the first column's header; setting the glyph does
            // not sort the rows.
            dataGridViewUsers.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Ascending;

            // The insertion indexes 0, 1 and 2 are the cases ApplyFilter switches on: both
            // columns, LoginUserName only, UserName only; reordering these items changes which
            // column a choice searches.
            toolStripComboBoxFilter.Items.Insert(0, LocalizeManager.GetLocalized("Searchable fields"));
            toolStripComboBoxFilter.Items.Insert(1, LocalizeManager.GetLocalized("Login user name (printing system)"));
            toolStripComboBoxFilter.Items.Insert(2, LocalizeManager.GetLocalized("User name (PC)"));
            toolStripComboBoxFilter.SelectedIndex = 0;

            // The apply-filter button clears the filter text, so it is only enabled while there is
            // text to clear.
            toolStripButtonApplyFilter.Enabled = toolStripTextBoxFilterValue.Text.Length > 0;
        }
                
        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            AddUser();
        }

        private void toolStripButtonRemoveUser_Click(object sender, EventArgs e)
        {
            RemoveSelectedUsers();
        }

        private void toolStripButtonEdit_Click(object sender, EventArgs e)
        {
            EditCurrentUser();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            ExportList();
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            ImportList();            
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void toolStripComboBoxFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        /// <summary>
        /// Each keystroke refilters at once; no separate apply step is needed.
        /// </summary>
        private void toolStripTextBoxFilterValue_TextChanged(object sender, EventArgs e)
        {
            toolStripButtonApplyFilter.Enabled = toolStripTextBoxFilterValue.Text.Length > 0;
            ApplyFilter();
        }

        private void toolStripButtonApplyFilter_Click(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged, which disables this button and, with the value
            // now empty, removes the filter.
            toolStripTextBoxFilterValue.Text = string.Empty;
        }

        private void LoginListDlg_Load(object sender, EventArgs e)
        {
            LoadUserList();
        }

        private void LoginListDlg_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        private void dataGridViewUsers_SelectionChanged(object sender, EventArgs e)
        {
            this.UpdateControls();
        }

        private void dataGridViewUsers_MouseClick(object sender, MouseEventArgs e)
        {
            // Only right clicks below the column header strip open the menu; the click does not
            // change the selection, so Delete and Properties act on the rows already selected.
            if (e.Button == MouseButtons.Right)
            {
                if (e.Location.Y > this.dataGridViewUsers.ColumnHeadersHeight)
                {
                    this.contextMenu.Show(Cursor.Position);
                }
            }
        }

        private void dataGridViewUsers_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex -1 is the header row; checking the Edit button's state means a double click
            // cannot edit while loading is still running or when more than one row is selected.
            if (e.RowIndex != -1 && this.dataGridViewUsers.SelectedRows.Count == 1 && this.toolStripButtonEdit.Enabled)
            {
                EditCurrentUser();
            }
        }
        

        /// <summary>
        /// Shows the label with zero counts before any row exists, then starts the background fill.
        /// </summary>
        private void LoadUserList()
        {
            //update user account # label
            this.lblUsersAllowed.Text = string.Format(LocalizeManager.GetLocalized("users_allowed"), zero, zero, maximumAllowedUsers.ToString("N0", Thread.CurrentThread.CurrentUICulture));
            // The list-changing buttons stay disabled from here until LoadData has read the list.
            this.dataLoaded = false;
            // Runs now so the buttons reflect dataLoaded being false before the worker is queued.
            this.UpdateControls();
            // Fills the grid off the UI thread so the dialog can appear first.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.LoadData));
        }

        private void LoadData(object o)
        {
            try
            {
                System.Threading.Thread.Sleep(150);
                this.uiSyncObject.Enter();
                this.dataLoaded = false;
                int progressCount = 0;
                // Each entry is handed to AddUserToGrid, which on this pool thread posts the work
                // to the UI thread and returns at once, so the loop can end before the rows are in
                // the table; the progress position counts entries posted, e.g. 3 after the third
                // user.
                foreach (UserValue user in this.users)
                {
                    AddUserToGrid(user);
                    progressCount++;
                    this.progress.SetProgressPosition(progressCount);
                    Application.DoEvents();
                }
            }
            catch
            {
                // Do nothing
            }
            finally
            {
                System.Threading.Thread.Sleep(50);
                // Set in finally so the buttons come back even if the loop throws; this
                // UpdateControls call is posted after the queued AddUserToGrid calls, so it sees
                // the final row count.
                this.dataLoaded = true;
                UpdateControls();
                this.uiSyncObject.Exit();
            }
        }

        private void AddUserToGrid(UserValue user)
        {
            // When called from LoadData's pool thread, the call is re-posted to the UI thread with
            // the same user and this invocation returns without touching the table.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new AddUserToGridDelegate(this.AddUserToGrid), new object[] { user });
                return;
            }

            var userNames = (AdministrationSettingsDataSet.UserNamesDataTable)this.administrationSettingsDataSet.Tables["UserNames"];
            AdministrationSettingsDataSet.UserNamesRow newRow = (AdministrationSettingsDataSet.UserNamesRow)userNames.NewRow();

            // Values are assigned by column position, so this order must match the UserNames
            // table: login name, password, PC user name, the same order as the grid's three bound
            // columns.
            newRow.ItemArray = new object[]
            {
                user.LoginUserName,
                user.Password,
                user.UserName
            };

            userNames.Rows.Add(newRow);

            // A single selected row other than the first is deselected, then the first row is
            // selected and made current, so after each add the selection moves back to the top of
            // the grid.
            if (this.dataGridViewUsers.SelectedRows.Count == 1
                && this.dataGridViewUsers.SelectedRows[0].Index != 0)
            {
                this.dataGridViewUsers.SelectedRows[0].Selected = false;
            }

            // Guards the empty grid, e.g. when an active filter hides the new row and every other
            // row.
            if (this.dataGridViewUsers.Rows.Count > 0)
            {
                this.dataGridViewUsers.Rows[0].Selected = true;
                this.dataGridViewUsers.CurrentCell = this.dataGridViewUsers.Rows[0].Cells[0];
            }

            this.UpdateControls();
        }

        /// <summary>
        /// Maps each selected grid row to a UserValue by comparing login names with the list and
        /// taking the first match; with duplicate login names the earlier list entry is returned,
        /// and a row with no match adds nothing, so the result can be shorter than the selection.
        /// </summary>
        private List<UserValue> GetSelectedUsers()
        {
            List<UserValue> selectedUsers = new List<UserValue>();
            foreach (DataGridViewRow row in this.dataGridViewUsers.SelectedRows)
            {
                DataRowView rowView;
                try
                {
                    // A failed DataBoundItem cast skips that row rather than ending the loop.
                    rowView = (DataRowView)row.DataBoundItem;
                }
                catch
                {
                    continue;
                }

                AdministrationSettingsDataSet.UserNamesRow ubRow = rowView.Row as AdministrationSettingsDataSet.UserNamesRow;
                // If the bound row is not a UserNamesRow, the empty string is compared instead,
                // matching only a user whose login name is empty.
                string loginUserName = string.Empty;
                if (ubRow != null)
                {
                    loginUserName = ubRow.LoginUserName;
                }

                foreach (UserValue user in this.users)
                {
                    if (loginUserName == user.LoginUserName)
                    {
                        selectedUsers.Add(user);
                        break;
                    }
                }
            }
            return selectedUsers;
        }

        /// <summary>
        /// Returns the typed table rows behind the selected grid rows, in SelectedRows order, so
        /// EditCurrentUser can write values straight into the table.
        /// </summary>
        private List<AdministrationSettingsDataSet.UserNamesRow> GetSelectedRows()
        {
            List<AdministrationSettingsDataSet.UserNamesRow> selectedRows = new List<AdministrationSettingsDataSet.UserNamesRow>();
            foreach (DataGridViewRow row in this.dataGridViewUsers.SelectedRows)
            {
                DataRowView rowView;
                try
                {
                    rowView = (DataRowView)row.DataBoundItem;
                }
                catch
                {
                    continue;
                }
                AdministrationSettingsDataSet.UserNamesRow ubRow = rowView.Row as AdministrationSettingsDataSet.UserNamesRow;
                // The as cast yields null for a row of another type, and that null is still added.
                selectedRows.Add(ubRow);
            }
            return selectedRows;
        }

        private void RemoveSelectedUsers()
        {
            // Button2 makes No the default, so pressing Enter keeps the users.
            DialogResult res = MessageBox.Show(LocalizeManager.GetLocalized("users_sure_to_remove"), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (res != DialogResult.Yes)
            {
                return;
            }

            // The list entries are resolved from the selection before the grid rows are removed
            // below, while the selected rows can still be read.
            foreach (UserValue user in this.GetSelectedUsers())
            {
                this.users.Remove(user);
            }

            foreach (DataGridViewRow row in this.dataGridViewUsers.SelectedRows)
            {
                this.dataGridViewUsers.Rows.Remove(row);
            }

            this.UpdateControls();
        }

        private void AddUser()
        {
            // UserProperties is also given the full list; on OK the new user goes into both the
            // list and the table, keeping the two in step.
            UserProperties dlg = new UserProperties(users);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.users.Add(dlg.User);
                this.AddUserToGrid(dlg.User);
            }
        }

        private void EditCurrentUser()
        {
            // Index 0 assumes exactly one selected row that maps to a list entry; callers only get
            // here when Edit is enabled, which needs one selected row and a finished load.
            UserValue user = this.GetSelectedUsers()[0];
            AdministrationSettingsDataSet.UserNamesRow row = GetSelectedRows()[0];

            UserProperties dlg = new UserProperties(user, users);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // After OK the table row is refreshed from the same UserValue object that was
                // passed to the dialog.
                row.LoginUserName = user.LoginUserName;
                row.UserPassword = user.Password;
                row.UserName = user.UserName;
            }
        }

        private delegate void UpdateControlsDelegate();

        private void UpdateControls()
        {
            // Callable from the load worker: off the UI thread it re-posts itself and returns.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateControlsDelegate(this.UpdateControls));
                return;
            }

            // The three placeholders are the selected row count, the displayed row count, which a
            // filter can reduce, and the maximum, e.g. 1, 12 and 1,000.
            this.lblUsersAllowed.Text =
                string.Format(LocalizeManager.GetLocalized("users_allowed"),
                    this.dataGridViewUsers.SelectedRows.Count.ToString("N0", Thread.CurrentThread.CurrentUICulture),
                    this.dataGridViewUsers.Rows.Count.ToString("N0", Thread.CurrentThread.CurrentUICulture),
                    maximumAllowedUsers.ToString("N0", Thread.CurrentThread.CurrentUICulture));

            // Remove needs any selection, Edit exactly one; Export and Add use the full list
            // count, not the filtered rows. Example: 3 users loaded with one row selected enable
            // all five buttons; selecting a second row turns Edit off; with 1000 users Add is off.
            this.toolStripButtonRemove.Enabled = this.deleteToolStripMenuItem.Enabled = this.dataGridViewUsers.SelectedRows.Count != 0 && this.dataLoaded;
            this.toolStripButtonEdit.Enabled = this.propertiesToolStripMenuItem.Enabled = this.dataGridViewUsers.SelectedRows.Count == 1 && this.dataLoaded;
            this.toolStripButtonImport.Enabled = this.dataLoaded;
            this.toolStripButtonExport.Enabled = this.users.Count != 0 && this.dataLoaded;

            this.toolStripButtonAdd.Enabled = this.users.Count < maximumAllowedUsers && this.dataLoaded;
        }

        private void ExportList()
        {
            // Opens the save dialog and, on OK, runs ExportListWorker inside a modal LoadingWindow
            // with the chosen file name as its single parameter; any exception is logged at debug
            // level and the dialog stays open.
            try
            {
                logger.Debug("LoginListDlg.ExportList(): Called");
                string templateFilter = LocalizeManager.GetLocalized("AccountIDImportFilter");
                logger.Debug("LoginListDlg.ExportList(): Filter: " + templateFilter);
                logger.Debug("LoginListDlg.ExportList(): saveFileDialog.FileName: " + this.saveFileDialog.FileName);
                logger.Debug("LoginListDlg.ExportList(): Environment.CurrentDirectory: " + Environment.CurrentDirectory);
     
                this.saveFileDialog.Filter = templateFilter;
                logger.Debug("LoginListDlg.ExportList(): Call show dialog");
                if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    logger.Debug("LoginListDlg.ExportList(): DialogResult.OK");
                    LoadingWindow lw = new LoadingWindow();
                    lw.SetWindowCaption(LocalizeManager.GetLocalized("loading"));
                    lw.SetHeaderText(LocalizeManager.GetLocalized("Exporting users list."));
                    CommonOperations.SetProgressFileColumns(lw);
                    lw.ProcessParamsDelegate = new ProgressRoutineDelegateParams(ExportListWorker);
                    lw.AddParameter(this.saveFileDialog.FileName);
                    lw.IsCloseOnCancel(true);

                    lw.ShowDialog();
                }
                logger.Debug("LoginListDlg.ExportList(): End");
            }
            catch (Exception ex)
            {
                logger.Debug("LoginListDlg.ExportList(): Exception: ", ex);
            }
        }

        void ExportListWorker(IProgressSender sender, params object[] prms)
        {
            // prms must hold exactly the file name; any other count returns without writing.
            if (prms.Length != 1)
                return;

            string filename = prms[0] as string;

            Dictionary<string, string> columns = new Dictionary<string, string>();
            // The same three-entry map is built in ImportListWorker; the two must stay identical
            // for an exported file to read back through import.
            columns[userNameColumnName] = userNameColumnName;
            columns["UserID"] = loginUserNameColumnName;
            columns["Password"] = "Password";

            CSVWorker worker = new CSVWorker(filename, columns, typeof(UserValue), sender);

            List<object> toExport = new List<object>();
            foreach (object o in users)
            {
                toExport.Add(o);
            }

            string header = CSVWorker.CreateHeader();
            // The header ends with a count line, e.g. "User ID:,5" and a newline for five users.
            header += "User ID:," + toExport.Count.ToString() + Environment.NewLine;

            worker.WriteToFile(toExport, header);

            // A Result of false ends the progress through ThreadFinished; null or true closes the
            // progress window.
            if (sender.Result != null && !(bool)sender.Result)
            {
                sender.ThreadFinished();
            }
            else
            {
                sender.CloseProgress();
            }
        }

        private void ImportList()
        {
            try
            {
                // Uses the same filter resource as export, and the chosen file is passed to
                // ImportListWorker as the single parameter.
                this.openFileDialog.Filter = LocalizeManager.GetLocalized("AccountIDImportFilter");
                if (this.openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    LoadingWindow lw = new LoadingWindow();
                    lw.SetWindowCaption(LocalizeManager.GetLocalized("loading"));
                    lw.SetHeaderText(LocalizeManager.GetLocalized("Importing users list."));
                    CommonOperations.SetProgressFileColumns(lw);
                    lw.ProcessParamsDelegate = new ProgressRoutineDelegateParams(ImportListWorker);
                    lw.AddParameter(this.openFileDialog.FileName);
                    lw.IsCloseOnCancel(true);
                    // A non-null list makes ClearAll empty both the list and the table before the
                    // imported users are added, so import replaces the existing entries rather
                    // than merging with them.
                    if (lw.ShowDialog() == DialogResult.OK && lw.Result != null)
                    {
                        List<object> importedUsers = lw.Result as List<object>;
                        if (importedUsers == null) return;
                        Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        this.ClearAll();

                        // Each element is cast to UserValue; one of another type throws, which the
                        // catch below logs at debug level.
                        foreach (UserValue user in importedUsers)
                        {
                            this.users.Add(user);
                            this.AddUserToGrid(user);
                        }
                        Cursor.Current = System.Windows.Forms.Cursors.Default;

                    }
                }
            }
            catch (Exception ex)
            {
                logger.Debug("LoginListDlg.ImportList(): Exception: ", ex);
            }
        }

        void ImportListWorker(IProgressSender sender, params object[] prms)
        {
            if (prms.Length != 1)
                return;

            string filename = prms[0] as string;

            Dictionary<string, string> columns = new Dictionary<string, string>();
            columns[userNameColumnName] = userNameColumnName;
            columns["UserID"] = loginUserNameColumnName;
            columns["Password"] = "Password";

            logger.Debug("LoginListDlg.ImportListWorker(): filename: " + filename);
            CSVWorker worker = new CSVWorker(filename, columns, typeof(UserValue), sender);
            List<object> toImport = worker.ReadCSV();
            // The list is handed back through sender.Result, which ImportList reads as lw.Result;
            // a null list takes the ThreadFinished path instead of closing the window.
            sender.Result = toImport;
            if (toImport == null)
            {
                sender.ThreadFinished();
            }
            else
            {
                sender.CloseProgress();
            }
        }
                        
        private void ShowHelp()
        {
            // The topic is looked up from this type's name, with the new or old title scheme
            // chosen by IsHelpFileENorJA.
            if (WorkbenchForm.Instance.IsHelpFileENorJA)
            {
                Help.ShowHelp(this, WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic, HelpTopicTitles.GetNewTopicTitle(this.GetType().Name));
            }                
            else
            {
                Help.ShowHelp(this, WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic, HelpTopicTitles.GetOldTopicTitle(this.GetType().Name));
            }   
        }

        private void ApplyFilter()
        {
            // Clearing the selection here means that after any filter change Remove and Edit stay
            // off until a row is picked again.
            foreach (object o in this.dataGridViewUsers.SelectedRows)
            {
                ((DataGridViewRow)o).Selected = false;
            }

            string valueToSearch = this.toolStripTextBoxFilterValue.Text;
            // The typed text passes through ConvertHelper.EscapeLikeValue before it is placed
            // between the quotes of the LIKE expression, and the empty test below runs on that
            // result.
            valueToSearch = ConvertHelper.EscapeLikeValue(valueToSearch);

            if (string.Empty.Equals(valueToSearch))
            {
                this.usersListBindingSource.RemoveFilter();
            }
            else
            {
                string filterString = string.Empty;
                // Example: "ab" with index 1 gives "LoginUserName like '%ab%' "; index 0 joins
                // both columns with or. An index outside 0 to 2 leaves the string empty, and an
                // empty Filter shows all rows.
                switch (this.toolStripComboBoxFilter.SelectedIndex)
                {
                    case 0: // all
                        filterString = $"{loginUserNameColumnName} like '%{valueToSearch}%' ";
                        filterString += $"or {userNameColumnName} like '%{valueToSearch}%' ";
                        break;
                    case 1:
                        filterString = $"{loginUserNameColumnName} like '%{valueToSearch}%' ";
                        break;
                    case 2:
                        filterString = $"{userNameColumnName} like '%{valueToSearch}%' ";
                        break;
                }

                this.usersListBindingSource.Filter = filterString;
            }

            this.dataGridViewUsers.Refresh();
            this.UpdateControls();
        }

        private void ClearAll()
        {
            // Empties the caller's list and the table together; the grid follows the table through
            // the binding source.
            this.users.Clear();
            this.administrationSettingsDataSet.Tables["UserNames"].Clear();
        }
    }
}
