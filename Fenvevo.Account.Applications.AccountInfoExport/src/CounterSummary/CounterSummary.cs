/*
 * Shows one summary grid of accounting counters for either accounts or devices, limited to the ids
 * named by the quick views under the workbench's selected tree node, with a total row pinned to
 * the top. The constructor sets AccountingType and then calls UpdateDisplay. UpdateDisplay calls
 * GenerateSearchCriteria to collect ids, columns, sort settings and widths from the quick views.
 * It then builds CurrentTable, filters and narrows it to those columns, adds the helper sort
 * columns and the total row, binds the result to counterSummaryBS, sets up the grid columns once
 * and applies the sort. Data-change events from the event manager rerun UpdateDisplay on the
 * workbench thread. CellFormatting, selection handling and export all map grid rows back to table
 * rows through the binding source list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Fenvevo.Account.Applications.AccountInfo;
using Fenvevo.Account.Applications.AccountInfoExport.Exceptions;
using Fenvevo.Account.Data.AccountInfoData;
using Fenvevo.Core.Services.Messaging;
using Fenvevo.Core.Workbench;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Device.Applications.CommonDeviceProperties.WindowManager;
using Fenvevo.Device.Data.DeviceInfoData;
using ICSharpCode.Core;


namespace Fenvevo.Account.Applications.AccountInfoExport.CounterSummary
{
    public partial class CounterSummary : Form
    {
        /// <summary>
        /// Rebuilt on every refresh: GenerateSearchCriteria clears it and FindAccountingViews
        /// refills it from the tree.
        /// </summary>
        private List<QuickView> listQuickView = new List<QuickView>();
        #region Public Class Properties
        /// <summary>
        /// The getter recomputes the id column name from AccountingType on every read, so a value
        /// stored through the setter is replaced before it is returned. Counters yields an empty
        /// name. Undefined throws NotSupportedException, and any other enum value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string DBConstID
        {
            get
            {
                switch (AccountingType)
                {
                    case AccountType.Devices:
                        dbConstId = "DEVICE_ID";
                        break;
                    case AccountType.Accounts:
                        dbConstId = "ACCOUNT_ID";
                        break;
                    case AccountType.Counters:
                        dbConstId = string.Empty;
                        break;
                    case AccountType.Undefined:
                        throw new System.NotSupportedException("Unsupported account type " + AccountType.Undefined);
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
                return dbConstId;
            }
            set
            {
                dbConstId = value;
            }
        }

        /// <summary>
        /// Names the quick-view property that holds the ';'-separated id list, which
        /// GenerateSearchCriteria reads. Other methods compare it with "Accounts" and
        /// "AccountingDevices" to branch by type, and it is recomputed on each read the same way as
        /// DBConstID.
        /// </summary>
        public string ConstId
        {
            get
            {
                switch (AccountingType)
                {
                    case AccountType.Devices:
                        constId = "AccountingDevices";
                        break;
                    case AccountType.Accounts:
                        constId = "Accounts";
                        break;
                    case AccountType.Counters:
                        constId = string.Empty;
                        break;
                    case AccountType.Undefined:
                        throw new System.NotSupportedException("Unsupported account type " + AccountType.Undefined);
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
                return constId;
            }
            set
            {
                constId = value;
            }
        }

        /// <summary>
        /// Unlike the other constant properties, this one is cached. It is computed only while the
        /// field is null or empty, so a non-empty value given to the setter is kept. For Counters
        /// it resolves to an empty string and is therefore recomputed on each read.
        /// </summary>
        public string StatusConst
        {
            get
            {
                if (string.IsNullOrEmpty(statusConst))
                {
                    switch (AccountingType)
                    {
                        case AccountType.Devices:
                            statusConst = "DEVICE_STATUS";
                            break;
                        case AccountType.Accounts:
                            statusConst = "ACCOUNT_STATUS";
                            break;
                        case AccountType.Counters:
                            statusConst = string.Empty;
                            break;
                        case AccountType.Undefined:
                            throw new System.NotSupportedException("Unsupported account type " + AccountType.Undefined);
                        default:
                            throw new System.ArgumentOutOfRangeException();
                    }
                }
                return statusConst;
            }
            set
            {
                statusConst = value;
            }
        }

        /// <summary>
        /// Gives the same column names as StatusConst. AddingTotalRow writes "Total" into that
        /// status column, so this is the column read to recognise the total row during selection.
        /// </summary>
        public string TotalConst
        {
            get
            {
                switch (AccountingType)
                {
                    case AccountType.Devices:
                        totalConst = "DEVICE_STATUS";
                        break;
                    case AccountType.Accounts:
                        totalConst = "ACCOUNT_STATUS";
                        break;
                    case AccountType.Counters:
                        totalConst = string.Empty;
                        break;
                    case AccountType.Undefined:
                        throw new System.NotSupportedException("Unsupported account type " + AccountType.Undefined);
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
                return totalConst;
            }
            set
            {
                totalConst = value;
            }
        }

        /// <summary>
        /// Walks every grid row, maps it by index to its bound DataRow and reads the id column.
        /// DBNull ids and the "Total" row are skipped. A failure on one row, such as a null row
        /// from an out-of-range index or a non-string id, is logged and only that row is skipped.
        /// </summary>
        public List<string> AllItems
        {
            get
            {
                List<string> allDevices = new List<string>();

                string deviceId;

                foreach (DataGridViewRow dGVR in dGVCounterSummary.Rows)
                {
                    try
                    {
                        // A bound grid's row index matches the binding source list position, which
                        // already reflects the current sort.
                        DataRow completeRow = GetCompleteDataRowByIndex(dGVR.Index);
                        deviceId = Convert.IsDBNull(completeRow[DBConstID]) ? null : (string)completeRow[DBConstID];
                        if (deviceId != null && deviceId != "Total") allDevices.Add(deviceId);
                    }
                    catch (System.Exception e1)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("CounterSummary.AllItems() " + e1.Message);
                    }
                }
                return allDevices;
            }
        }

        /// <summary>
        /// Same mapping as AllItems, limited to the selected rows and returned in the order of the
        /// SelectedRows collection. UpdateControls uses it for the button state and the count
        /// label, and export uses it for the rows to write.
        /// </summary>
        private List<string> SelectedItems
        {
            get
            {
                List<string> selectedDevices = new List<string>();
                string deviceId;
                foreach (DataGridViewRow dGVR in dGVCounterSummary.SelectedRows)
                {
                    try
                    {
                        DataRow completeRow = GetCompleteDataRowByIndex(dGVR.Index);
                        deviceId = Convert.IsDBNull(completeRow[DBConstID]) ? null : (string)completeRow[DBConstID];
                        if (deviceId != null && deviceId != "Total") selectedDevices.Add(deviceId);
                    }
                    catch (System.Exception e1)
                    {
                        logger.Debug("CounterSummary.SelectedItems() " + e1.Message);
                    }
                }
                return selectedDevices;
            }
        }

        /// <summary>
        /// Its backing field type is also read directly by UpdateDisplay and
        /// GenerateSearchCriteria, so both paths see the same value.
        /// </summary>
        public AccountType AccountingType
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Sort trims this value at its last space, so "DISPLAY_NAME ASC" becomes "DISPLAY_NAME"
        /// before it is used.
        /// </summary>
        public string SortColumn
        {
            get { return sortColumn; }
            set { sortColumn = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The order matters here: AccountingType must be set before TotalConst, the title and
        /// UpdateDisplay are used, because all of them switch on it.
        /// </summary>
        public CounterSummary(AccountType type)
        {
            InitializeComponent();

            Cursor.Current = Cursors.WaitCursor;

            WindowManager.SetFormIcon(this);
            WindowManager.Instance().CenterFormTo(this, WorkbenchForm.Instance);

            AccountingType = type;
            // Starting with the status column as the previous column means a first header click on
            // that column toggles the loaded direction instead of forcing ascending.
            prevColumn = TotalConst;
            // The workbench must have a selected quick view at this point. Only Accounts and
            // Devices get a localized title that includes the view name.
            string nameOfView = WorkbenchForm.Instance.SelectedQuickView.ViewName;
            if (type == AccountType.Accounts) this.Text = string.Format(LocalizeManager.GetLocalized("accCount"), nameOfView);
            else if (type == AccountType.Devices) this.Text = string.Format(LocalizeManager.GetLocalized("accDevCount"), nameOfView);

            // Lets the grid create one column per table column when it is bound. The null
            // DataSource makes RefreshDetailView's first call bind the grid and run the column
            // setup.
            dGVCounterSummary.AutoGenerateColumns = true;
            dGVCounterSummary.DataSource = null;
            // Must exist before UpdateDisplay, because GenerateSearchCriteria calls
            // SetColumnWidth, which clears and refills this dictionary.
            lstColumnWidth = new Dictionary<string, int>();
            // Mono rebuilds a bound grid's columns when its window is created: create it before binding.
            dGVCounterSummary.Handle.ToString();

            // First load; it runs synchronously on the constructing thread.
            UpdateDisplay();

            // Every event below is routed to the same handler. CounterSummary_FormClosed removes
            // the same eight names, so both lists must change together or a closed form keeps
            // receiving events.
            IEventManager eventManager = EventManagerFactory.GetEventManager();

            eventManager.AddHandler("EVENT_ACCOUNTING_DATA_ALL_OPERATIONS", OnCounterSummaryDataChanged);
            eventManager.AddHandler("EVENT_DEVICE_INFO_DATA_UPDATE_DEVICE", OnCounterSummaryDataChanged);
            eventManager.AddHandler("EVENT_DEVICE_INFO_DATA_DELETE_DEVICE", OnCounterSummaryDataChanged);
            eventManager.AddHandler("EVENT_ACCOUNTING_SETTINGS_DATA_NEW_DEVICE", OnCounterSummaryDataChanged);

            eventManager.AddHandler("EVENT_DEVICE_MANAGE", OnCounterSummaryDataChanged);

            eventManager.AddHandler("EVENT_ACCOUNTING_SETTINGS_DATA_NEW_ACCOUNT", OnCounterSummaryDataChanged);
            eventManager.AddHandler("EVENT_ACCOUNTING_SETTINGS_DATA_DELETE_ACCOUNT", OnCounterSummaryDataChanged);
            eventManager.AddHandler("EVENT_ACCOUNTING_SETTINGS_DATA_UPDATE_ACCOUNT", OnCounterSummaryDataChanged);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Walks the tree depth first from the given node, parents before children. It adds each
        /// node whose Tag is a QuickView whose ManagerView property contains the manager view name
        /// for the type. Children are visited even when their parent is not a match, so nested
        /// views are found, and this pre-order decides which view wins the "first found" settings
        /// in GenerateSearchCriteria.
        /// </summary>
        private void FindAccountingViews(TreeNode selectedNode, AccountType viewType)
        {
            if (selectedNode != null)
            {
                QuickView accView = selectedNode.Tag as QuickView;
                if (accView != null)
                {
                    // Every type other than Accounts, Counters included, is matched against the
                    // devices manager view.
                    string managerView = (viewType == AccountType.Accounts) ? "AccountInfo_MV_Accounts" : "AccountInfo_MV_Accounting_Devices";
                    if (accView.Properties["ManagerView"].Contains(managerView))
                        listQuickView.Add(accView);
                }
                foreach (TreeNode child in selectedNode.Nodes)
                {
                    FindAccountingViews(child, viewType);
                }
            }
        }

        #endregion


        #region Control Event Handlers

        /// <summary>
        /// Gets invoked when the accounting or device data changes:
        /// 1- Device is added 
        /// 2- Devices is removed 
        /// 3- Device is updated
        /// </summary>
        /// <param name="sender"> EventManager </param>
        /// <param name="e"> Event argument like, device added/removed or updated and new device properties</param>
        private void OnCounterSummaryDataChanged(object sender, GlobalEventArgs e)
        {
            // The event may arrive on any thread. Device-update events are filtered first; every
            // other subscribed event refreshes unconditionally. Any exception, including one
            // thrown by the refresh itself through Invoke, is caught and logged at debug level.
            try
            {
                if (logger.IsDebugEnabled) logger.Debug("CounterSummary.OnCounterSummaryDataChanged() " + e.EventType);
                // The refresh is marshalled through the workbench form, so nothing is done once
                // that form is disposed.
                if (!WorkbenchForm.Instance.IsDisposed)
                {
                    if (e.EventType == "EVENT_DEVICE_INFO_DATA_UPDATE_DEVICE")
                    {
                        // The event properties must be a Hashtable; any other type throws and is
                        // caught below.
                        Hashtable data = (Hashtable)e.GetProperties();
                        ObjectEntry updatedDevice = data.ContainsKey("DeviceInfoDataNewValue")
                                                        ? data["DeviceInfoDataNewValue"] as ObjectEntry
                                                        : null;
                        // Only devices present in CurrentTable matter. GetCompleteDataRow searches
                        // by DBConstID, so this needs the id to be found in that column.
                        if (updatedDevice == null || GetCompleteDataRow(updatedDevice.ID) == null)
                            return;

                        // Updated properties doesn't belong to the device availability properties
                        if (updatedDevice.Properties == null ||
                            (
                                !updatedDevice.Properties.Contains(DeviceInfoDBConstant.GetPropertyName("SCANNED_PAGE_TOTAL")) &&
                                !updatedDevice.Properties.Contains(DeviceInfoDBConstant.GetPropertyName("PRINTED_PAGE_TOTAL")) &&
                                !updatedDevice.Properties.Contains(DeviceInfoDBConstant.GetPropertyName("COLOR_MONO")) &&

                                !updatedDevice.Properties.Contains(DeviceInfoDBConstant.GetPropertyName("DEVICE_STATUS")) &&
                                !updatedDevice.Properties.Contains(DeviceInfoDBConstant.GetPropertyName("DISPLAY_NAME")) &&
                                !updatedDevice.Properties.Contains(DeviceInfoDBConstant.GetPropertyName("IP_ADDRESS")) &&
                                !updatedDevice.Properties.Contains(DeviceInfoDBConstant.GetPropertyName("IP_ADDRESS_FOR_SORTING")) &&
                                !updatedDevice.Properties.Contains(DeviceInfoDBConstant.GetPropertyName("HOST_NAME")) &&
                                !updatedDevice.Properties.Contains(DeviceInfoDBConstant.GetPropertyName("MODEL_NAME")) &&
                                !updatedDevice.Properties.Contains(DeviceInfoDBConstant.GetPropertyName("BASE_MODEL_NAME")))
                            )
                        {
                            // The update carried no properties, or none of the counter, status or
                            // identity properties listed above, so the grid would not change.
                            logger.InfoFormat("CounterSummary.OnCounterSummaryDataChanged(): Skipping updating device {0}.",
                                              updatedDevice.ID);
                            return;
                        }
                    }

                    // The argument array matches GlobalEventHandler's (sender, e) signature, so
                    // Invoke calls the UpdateDisplay overload below and blocks until it has
                    // finished.
                    object[] invokeArgs = new object[] { sender, e };
                    // Do on thread with CounterSummary is running
                    WorkbenchForm.Instance.Invoke(new GlobalEventHandler(UpdateDisplay), invokeArgs);
                }
            }
            catch (System.Exception error) { logger.Debug("CounterSummary.OnCounterSummaryDataChanged()", error); }
        }

        /// <summary>
        /// Adapter with the GlobalEventHandler signature, used only to marshal a refresh onto the
        /// UI thread.
        /// </summary>
        private void UpdateDisplay(object sender, GlobalEventArgs e)
        {
            UpdateDisplay();
        }

        /// <summary>
        /// Rebuilds the whole bound table. GenerateSearchCriteria runs outside the try block, so
        /// its exceptions, such as a bad Ascending or ColumnWidth value, reach the caller.
        /// </summary>
        private void UpdateDisplay()
        {
            GenerateSearchCriteria();

            try
            {
                // Drops the old sort expression before the data source is replaced; Sort at the
                // end puts it back.
                counterSummaryBS.Sort = string.Empty;
                // There is no Counters case, so for that type CurrentTable keeps whatever it held
                // before.
                switch (AccountingType)
                {
                    case AccountType.Accounts:
                        CurrentTable = GenerateAccountsTable();
                        break;
                    case AccountType.Devices:
                        CurrentTable = AccountInfoMemoryDB.GetAccountingDevices();
                        break;
                }

                // An empty search criteria string means no row filter, so every current row of the
                // table is kept.
                DataView dataView = new DataView(CurrentTable, searchCriteria.ToString(), null, DataViewRowState.CurrentRows);

                // Works on a copy so sDisplayColumns keeps the icon name for export and
                // ResetListViewColumn. The icon is a grid-only image column, not a table column.
                List<string> copySDisplayColumns = new List<string>();
                copySDisplayColumns.AddRange(sDisplayColumns);
                copySDisplayColumns.Remove(StatusConst + "_ICON");
                bool isStatusColumnExist = false;

                foreach (string item in copySDisplayColumns)
                {
                    if (item.Equals(StatusConst))
                    {
                        isStatusColumnExist = true;
                        break;
                    }
                }

                // The status text column is needed for the icons and for spotting the total row,
                // so it is inserted at index 1 when missing. With an empty column list, Insert(1,
                // …) throws and the catch below leaves the grid as it was.
                if (!isStatusColumnExist && type != AccountType.Counters) copySDisplayColumns.Insert(1, StatusConst);
                // The DBConstID getter has just set dbConstId, so this adds "ACCOUNT_ID". The id
                // column must be present for AddingSortingColumn, Sort and the id lookups.
                if (DBConstID == "ACCOUNT_ID" && !copySDisplayColumns.Contains(DBConstID)) copySDisplayColumns.Add(dbConstId);
                // With distinct set to true, rows that are identical across the chosen columns
                // collapse into one. A listed column that CurrentTable lacks makes ToTable throw.
                DataTable newTable = dataView.ToTable(CurrentTable.TableName, true, copySDisplayColumns.ToArray());
                // The helper sort column must exist before the total row is added so that row can
                // get SORT_TOTAL_ROW = 1. An empty result gets no total row.
                AddingSortingColumn(newTable);
                if (newTable.Rows.Count > 0) AddingTotalRow(newTable);

                // Setting the data source causes the grid to raise DataBindingComplete, whose
                // handler refreshes the controls and reapplies the sort.
                counterSummaryBS.DataSource = newTable;

                RefreshDetailView();
                Sort();
                Cursor.Current = Cursors.Default;
            }
            catch (System.Exception e1)
            {
                logger.Debug("CounterSummary.UpdateDisplay()", e1);
            }
        }

        /// <summary>
        /// SORT_TOTAL_ROW defaults to 0 for data rows; AddingTotalRow sets it to 1, so
        /// "SORT_TOTAL_ROW DESC" in Sort keeps the total row first in either direction.
        /// </summary>
        private void AddingSortingColumn(DataTable table)
        {
            if (table == null) return;
            DataColumn sortingColumn = new System.Data.DataColumn("SORT_TOTAL_ROW");
            sortingColumn.DataType = typeof(int);
            sortingColumn.AllowDBNull = true;
            sortingColumn.ColumnName = "SORT_TOTAL_ROW";
            sortingColumn.DefaultValue = 0;
            table.Columns.Add(sortingColumn);
            // For accounts, adds a numeric copy of ACCOUNT_ID so ids sort as numbers, with "10"
            // after "9" instead of before it. A row whose id fails to convert (DBNull, empty or
            // non-digit text) gets the running sum of the numeric ids before it. For example, ids
            // "5", "7", "abc" get 5, 7 and 12.
            if (ConstId == "Accounts")
            {
                sortingColumn = new System.Data.DataColumn("ACCOUNT_ID_INT");
                sortingColumn.DataType = typeof(long);
                sortingColumn.AllowDBNull = true;
                sortingColumn.ColumnName = "ACCOUNT_ID_INT";
                sortingColumn.DefaultValue = 0;
                table.Columns.Add(sortingColumn);
                long packedAccId = 0L;
                foreach (DataRow row in table.Rows)
                {
                    try
                    {
                        long res = Convert.ToInt64(row["ACCOUNT_ID"]);
                        packedAccId = packedAccId + res;
                        row["ACCOUNT_ID_INT"] = res;
                    }
                    catch (System.Exception)
                    {
                        row["ACCOUNT_ID_INT"] = packedAccId;
                    }
                }
            }
        }

        /// <summary>
        /// Called after every refresh, after each DataBindingComplete and on header clicks. The
        /// sort string always puts the total row first. It then orders by the key column and breaks
        /// ties with the displayed column, so ACCOUNT_ID sorts numerically through ACCOUNT_ID_INT
        /// and then as text.
        /// </summary>
        internal void Sort()
        {
            try
            {
                if (!string.IsNullOrEmpty(sortColumn))
                {
                    // Trimming writes back into the field, so the stored sort column loses its
                    // suffix permanently. The check for an index greater than 0 leaves a value
                    // that starts with a space untouched.
                    int lastIndexOfSpace = sortColumn.LastIndexOf(' ');
                    if (lastIndexOfSpace > 0)
                        sortColumn = sortColumn.Substring(0, lastIndexOfSpace);
                    // The glyph is set only when the grid has that column. A sort column that the
                    // table lacks throws when assigned, and the catch only logs it.
                    DataGridViewColumn sortCol = dGVCounterSummary.Columns[SortColumn];
                    string sortKeyColumn = null;
                    if (SortColumn == "ACCOUNT_ID")
                        sortKeyColumn = "ACCOUNT_ID_INT";
                    else
                        sortKeyColumn = SortColumn;
                    if (sortAscending)
                    {
                        counterSummaryBS.Sort = "SORT_TOTAL_ROW DESC, " + sortKeyColumn + " ASC, " + SortColumn + " ASC";
                        if (sortCol != null) sortCol.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                    else
                    {
                        counterSummaryBS.Sort = "SORT_TOTAL_ROW DESC, " + sortKeyColumn + " DESC, " + SortColumn + " DESC";
                        if (sortCol != null) sortCol.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    }
                }
            }
            catch (System.Exception error)
            {
                if (logger.IsDebugEnabled) logger.Debug("AccountInfo.FlowController.Sort(" + sortColumn + "," + sortAscending + ")", error);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Generate the summary at the account level.
        /// </summary>
        /// <returns> Data table for the summary info </returns>
        private DataTable GenerateAccountsTable()
        {
            DataTable table = null;
            try
            {
                table = AccountInfoMemoryDB.GetAccounts();

                // The seed and step have no effect while AutoIncrement is false.
                DataColumn addCol = new DataColumn();
                addCol.ColumnName = "ACCOUNT_STATUS";
                addCol.DataType = typeof(string);
                addCol.AutoIncrement = false;
                addCol.AutoIncrementSeed = 0;
                addCol.AutoIncrementStep = 1;
                addCol.ReadOnly = false;
                table.Columns.Add(addCol);

                foreach (DataRow simpleRow in table.Rows)
                {
                    string value = null;

                    try
                    {
                        // A null status integer becomes -1 before the lookup. The direct cast
                        // needs the column to hold decimal values; anything else throws and leaves
                        // this row's status null.
                        decimal statusInt = Convert.IsDBNull(simpleRow["ACCOUNT_STATUS_INT"])
                                                    ? -1
                                                    : (decimal)simpleRow["ACCOUNT_STATUS_INT"];
                        // The cast to int truncates any fraction in the stored decimal.
                        value = AccountInfoDBConstant.GetAccountStatusByInt((int)statusInt);
                    }
                    catch (System.Exception e1)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("CounterSummary.GenerateAccountCountersTable() getting status", e1);
                    }
                    simpleRow["ACCOUNT_STATUS"] = value;
                }
            }
            catch (System.Exception e)
            {
                if (logger.IsDebugEnabled) logger.Debug("CounterSummary.GenerateAccountCountersTable()", e);
            }
            return table;
        }

        /// <summary>
        /// Rebuilds listQuickView, sDisplayColumns, the id filter, the sort settings and the column
        /// widths from the matching quick views, in tree order. Ids accumulate across views.
        /// Display columns, the Ascending flag and ColumnWidth come from the first view that has
        /// them, while SortColumn comes from the last one.
        /// </summary>
        private void GenerateSearchCriteria()
        {
            listQuickView.Clear();
            FindAccountingViews(WorkbenchForm.Instance.SelectedQVNode, type);
            List<string> arDeviceIds = new List<string>();
            sDisplayColumns = new List<string>();
            string sortAsc = null;
            string[] columnWidth = null;
            foreach (QuickView quick in listQuickView)
            {
                // A view of the Devices view type, or one without the id property, clears every id
                // gathered so far. If no later view adds ids, the filter is empty and all rows are
                // shown.
                if (quick.ViewType != (int)AccountType.Devices && quick.Properties.Contains(ConstId))
                {
                    // "a;b;Total" yields a and b. Remove drops only the first "Total", and an
                    // empty entry such as the one in "a;;b" stays and matches an empty id.
                    List<string> arrIDs = new List<string>(quick.Properties[ConstId].Split(';'));
                    arrIDs.Remove("Total");
                    arDeviceIds.AddRange(arrIDs);
                }
                else arDeviceIds.Clear();
                if (quick.Properties.Contains("Columns") && sDisplayColumns.Count < 1)
                    sDisplayColumns.AddRange(quick.Properties["Columns"].Split(';'));
                if (quick.Properties.Contains("SortColumn"))
                    sortColumn = quick.Properties["SortColumn"];
                if (sortAsc == null && quick.Properties.Contains("Ascending"))
                    sortAsc = quick.Properties["Ascending"];
                if (columnWidth == null && quick.Properties.Contains("ColumnWidth"))
                    columnWidth = quick.Properties["ColumnWidth"].Split(';');
            }
            // A null width list just leaves the saved widths empty, so every visible column falls
            // back to 120.
            SetColumnWidth(columnWidth);

            searchCriteria = new StringBuilder();

            foreach (string sDevID in arDeviceIds)
            {
                if (searchCriteria.Length > 0)
                    searchCriteria.Append(" OR ");
                // Each id becomes an equality test joined by OR, with quotes doubled for the
                // filter syntax. Ids a and O'Neil give "ACCOUNT_ID = 'a' OR ACCOUNT_ID =
                // 'O''Neil'".
                searchCriteria.Append(DBConstID).Append(" = '").Append(sDevID.Replace("'", "''")).Append("'");
            }

            // bool.Parse accepts only "true" or "false", ignoring case and surrounding spaces;
            // other text throws. When no view gives a value, the previous direction is kept.
            if (!string.IsNullOrEmpty(sortAsc))
                sortAscending = bool.Parse(sortAsc);
        }

        /// <summary>
        /// Builds one summary row and appends it. SORT_TOTAL_ROW is set to 1. Non-nullable columns
        /// get an empty string, or "Total" for the id columns, and the name and status columns get
        /// "Total". Decimal columns are summed, except the scanned and printed page totals, which
        /// stay empty. All other columns keep their default, such as 0 for ACCOUNT_ID_INT.
        /// </summary>
        private void AddingTotalRow(DataTable table)
        {
            if (table == null)
                return;
            DataRow newRow = table.NewRow();
            DataColumn column = null;
            string expression = null;
            for (int i = 0; i < table.Columns.Count; i++)
            {
                column = table.Columns[i];
                if (column.ColumnName == "SORT_TOTAL_ROW")
                    newRow[column.ColumnName] = 1;
                else
                {
                    if (!column.AllowDBNull)
                    {
                        newRow[column.ColumnName] = string.Empty;
                        if (column.ColumnName == "ACCOUNT_ID" || column.ColumnName == "DEVICE_ID")
                            newRow[column.ColumnName] = "Total";
                    }
                    else if (column.ColumnName == "DISPLAY_NAME")
                    {
                        newRow[column.ColumnName] = "Total";
                    }
                    else if (column.ColumnName == "ACCOUNT_STATUS")
                    {
                        newRow[column.ColumnName] = "Total";
                    }
                    else if (column.ColumnName == "DEVICE_STATUS")
                    {
                        newRow[column.ColumnName] = "Total";
                    }
                    else if (column.DataType.Equals(typeof(decimal)))
                    {
                        if (column.ColumnName != "SCANNED_PAGE_TOTAL" && column.ColumnName != "PRINTED_PAGE_TOTAL")
                        {
                            // For devices, a row whose device has no SUPPORT_FAX value, or has
                            // "no" in any case, has its SCAN_FAX cell cleared to DBNull before the
                            // sum. Sum skips nulls, so values 3 and 4 on a device without fax
                            // total 3, and the cleared cell also shows empty in the grid.
                            if (column.ColumnName == "SCAN_FAX" && ConstId == "AccountingDevices")
                            {
                                object propertyFax = null;
                                foreach (DataRow curRow in table.Rows)
                                {
                                    propertyFax = DeviceInfoMemoryDB.GetPropertyByColumnName(Convert.ToString(curRow["DEVICE_ID"]), "SUPPORT_FAX");
                                    if (!(propertyFax != null && !propertyFax.ToString().ToLower().Equals("no")))
                                        curRow[column] = DBNull.Value;
                                }
                            }
                            expression = string.Format("Sum({0})", column.ColumnName);
                            // The sum runs before newRow is added, so the total never counts
                            // itself. A column that is null in every row sums to DBNull.
                            newRow[column.ColumnName] = table.Compute(expression, string.Empty);
                        }
                    }
                }

            }
            // Appended last; Sort moves it to the top through SORT_TOTAL_ROW.
            table.Rows.Add(newRow);
        }

        /// <summary>
        /// Resets the columns attributes of the detail view
        /// </summary>
        private void ResetListViewColumn()
        {
            // Runs only on the first binding, from RefreshDetailView, after the grid has generated
            // one column per table column.
            dGVCounterSummary.SuspendLayout();
            string statusColumnName = StatusConst;
            // The icon column is bound to the status text column, so CellFormatting receives the
            // status string and swaps in an image. It is inserted at index 0 only when the grid
            // already has columns.
            if (!dGVCounterSummary.Columns.Contains(statusColumnName + "_ICON"))
            {
                DataGridViewImageColumn column = new DataGridViewImageColumn();
                column.DisplayIndex = 0;
                column.Name = statusColumnName + "_ICON";
                column.HeaderText = "";
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                column.Frozen = true;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.DataPropertyName = statusColumnName;
                column.ReadOnly = true;
                column.Resizable = DataGridViewTriState.False;
                column.Width = 24;
                column.DefaultCellStyle.Padding = new Padding(10, 0, 0, 0);
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                if (dGVCounterSummary.Columns.Count > 0) dGVCounterSummary.Columns.Insert(0, column);
            }


            DataGridViewColumn curColumn = null;
            string columnLocalizedName;
            List<string> colsSDisplayColumns = new List<string>(sDisplayColumns);
            // Starts at 1 to skip the icon column just placed at index 0.
            for (int i = 1; i < dGVCounterSummary.Columns.Count; i++)
            {
                curColumn = dGVCounterSummary.Columns[i];

                // At this point the header text is the column name. It is lowercased with a fixed
                // en-US culture, so the user's culture cannot change the key: "DISPLAY_NAME"
                // becomes "display_name". The original text is kept when no resource is found.
                columnLocalizedName = AccountInfo.AccountInfo.Instance.CommonResources.GetString(curColumn.HeaderText.ToLower(new System.Globalization.CultureInfo("en-US", false)));
                if (!string.IsNullOrEmpty(columnLocalizedName)) curColumn.HeaderText = columnLocalizedName;

                // Programmatic mode stops the grid from sorting by itself; ColumnHeaderMouseClick
                // sorts through the binding source instead.
                curColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                // These columns stay in the grid but hidden, because CellFormatting and the row
                // lookups still read DEVICE_ID, MANAGE and the status text. The icon replaces the
                // status text, and the two helper sort columns are never shown. ACCOUNT_ID is
                // shown only when the view lists it.
                if (curColumn.Name == "DEVICE_ID" ||
                    curColumn.Name == StatusConst ||
                    curColumn.Name == "MANAGE" ||
                    curColumn.Name == "SORT_TOTAL_ROW" ||
                    curColumn.Name == "ACCOUNT_ID_INT" ||
                    (curColumn.Name == "ACCOUNT_ID" && !colsSDisplayColumns.Contains("ACCOUNT_ID")))
                {
                    curColumn.Frozen = false;
                    curColumn.Width = 20;
                    curColumn.Visible = false;
                    curColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    curColumn.Resizable = DataGridViewTriState.False;
                }
                else
                {
                    if (dGVCounterSummary.Columns[i].Name.Equals(statusColumnName))
                    {
                        GenerateLVTextColumn(curColumn, curColumn.Name, curColumn.HeaderText,
                                                            curColumn.DisplayIndex, false, true, DataGridViewAutoSizeColumnMode.None);
                    }
                    else
                    {
                        // Visible columns keep their display index and take their saved width, or
                        // the default width.
                        GenerateLVTextColumn(curColumn, curColumn.Name, curColumn.HeaderText,
                                                             curColumn.DisplayIndex, false, false, DataGridViewAutoSizeColumnMode.None);
                    }
                }
            }
            dGVCounterSummary.ResumeLayout(false);
        }

        /// <summary>
        /// Generates a text cell for the specified list view column
        /// </summary>
        /// <param name="sColId">column id</param>
        /// <param name="sHeaderText">column header text</param>
        /// <param name="nDisplayIdx">column index</param>
        /// <param name="bHidden">flag if column is hidden</param>
        /// <param name="bFrozen">flag if column is frozen</param>
        /// <param name="autoSizeMode">auto resize mode </param>

        private DataGridViewColumn GenerateLVTextColumn(DataGridViewColumn colCur, string sColId, string sHeaderText, int nDisplayIdx, bool bHidden, bool bFrozen, DataGridViewAutoSizeColumnMode autoSizeMode)
        {
            DataGridViewColumn colNew;
            // A column created here is not added to any grid. The only caller shown passes an
            // existing grid column, so that column is updated in place.
            if (colCur == null)
                colNew = new DataGridViewTextBoxColumn();
            else
                colNew = colCur;

            colNew.DisplayIndex = nDisplayIdx;
            colNew.Name = sColId;
            colNew.HeaderText = sHeaderText;
            colNew.Frozen = bFrozen;
            if (bHidden)
            {
                colNew.Width = 20;
                colNew.Visible = false;
                colNew.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                colNew.Resizable = DataGridViewTriState.False;
            }
            else
            {
                colNew.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                colNew.MinimumWidth = 100;
                // Saved widths come from the ColumnWidth quick-view property and are keyed by
                // column name. Columns without a saved width get 120.
                if (lstColumnWidth.ContainsKey(sColId))
                    colNew.Width = lstColumnWidth[sColId];
                else
                    colNew.Width = 120;
                colNew.AutoSizeMode = autoSizeMode;
                colNew.Resizable = DataGridViewTriState.True;
                colNew.Visible = true;
            }
            return colNew;
        }

        /// <summary>
        /// Stores the column width indexed by name in a dictionary
        /// </summary>
        /// <param name="arrColumnWidth">Column widths</param>
        internal void SetColumnWidth(string[] arrColumnWidth)
        {
            // Entries have the form name:width. "DISPLAY_NAME:150;IP_ADDRESS:90" stores two
            // widths, and an entry without exactly one colon is ignored. A non-numeric width or a
            // repeated name throws, and nothing here catches it.
            lstColumnWidth.Clear();
            if (arrColumnWidth == null)
                return;
            for (int i = 0; i < arrColumnWidth.Length; i++)
            {
                string[] arrColWidth = arrColumnWidth[i].Split(':');
                if (arrColWidth.Length == 2)
                    lstColumnWidth.Add(arrColWidth[0], Convert.ToInt32(arrColWidth[1]));
            }
        }

        /// <summary>
        /// Converts a data string to the desired format
        /// </summary>
        /// <param name="sColumnId">column id</param>
        /// <param name="sDeviceId">device id</param>
        /// <param name="sValue">data string</param>
        /// <returns>formatted string</returns>
        internal string GetFormatedDataString(string sColumnId, string sDeviceId, string sValue)
        {
            try
            {
                // Empty or null input is shown as an empty string.
                if (string.IsNullOrEmpty(sValue))
                    return string.Empty;
                // The sortable IP column displays the device's IP_ADDRESS from CurrentTable
                // instead. A null result, when the device is not found, makes CellFormatting keep
                // the raw value.
                if (sColumnId.Equals("IP_ADDRESS_FOR_SORTING"))
                    return GetPropertyById(sDeviceId, "IP_ADDRESS");


                if (sColumnId.Equals("FAX_TRANSMISSION_TIME"))
                {
                    long seconds;
                    if (long.TryParse(sValue, out seconds))
                    {
                        // Days are folded into hours: 90061 seconds is 1 day, 1 h, 1 m and 1 s,
                        // giving "025h01m01s". D3 is only a minimum width, so 1000 hours or more
                        // prints more digits.
                        TimeSpan time = TimeSpan.FromSeconds(seconds);
                        return string.Format(FaxTransmissionTimeFormat, time.Days * 24 + time.Hours, time.Minutes, time.Seconds);
                    }

                    // Non-numeric fax times are treated as status words and looked up as resource
                    // keys in lowercase with underscores. When no text is found, the raw value is
                    // returned.
                    string statusString = AccountInfo.AccountInfo.Instance.CommonResources.GetString(sValue.ToLower().Replace(' ', '_'));
                    if (statusString != null && statusString.Length > 0)
                        return statusString;
                }
            }
            catch (System.Exception error)
            {
                logger.Debug("CounterSummary.GetFormatedDataString sColumnId = " + sColumnId + "sValue" + sValue);
                logger.Debug("CounterSummary.GetFormatedDataString Exception catch", error);
            }
            // Every other column, and any value whose formatting failed, is returned unchanged.
            return sValue;
        }

        /// <summary>
        /// Gets a complete data row from accouting db using sID value as device id
        /// </summary>
        /// <param name="sID"> device id </param> 
        /// <returns> found data row or null if not found </returns>
        internal DataRow GetCompleteDataRow(string sID)
        {
            try
            {
                // Searches the unfiltered CurrentTable, so rows hidden by the view's id filter are
                // still found, but the total row, which exists only in the bound table, never is.
                // A null id is searched as an empty string. For Counters, the empty column name
                // makes the filter invalid, and the catch returns null.
                string sFilter = DBConstID + "='" + (sID ?? string.Empty).Replace("'", "''") + "'";
                DataRow[] selectedRows = CurrentTable.Select(sFilter);
                // When ids repeat, only the first matching row is returned.
                if (selectedRows.Length < 1 || selectedRows[0] == null)
                    return null;
                return selectedRows[0];
            }
            catch (System.Exception error)
            {
                if (logger.IsDebugEnabled) logger.Debug("CounterSummary.GetDeviceCompleteDataRow(" + sID + ")", error);
            }
            return null;
        }

        /// <summary>
        /// Gets the corresponding property value from a DB datarow
        /// </summary>
        /// <param name="sID">id of the device</param>
        /// <param name="sPropName">Property name to find in the data row</param>
        /// <returns>String format of the property</returns>
        internal string GetPropertyById(string sID, string sPropName)
        {
            try
            {
                DataRow devRow = GetCompleteDataRow(sID);
                if (devRow == null)
                    return null;
                // A missing column throws and is caught, returning null; a DBNull value returns an
                // empty string.
                object oValue = devRow[sPropName];
                return oValue.ToString();
            }
            catch (System.Exception error)
            {
                if (logger.IsDebugEnabled) logger.Debug("CounterSummary.GetPropertyById(" + sID + ", " + sPropName + " )", error);
            }
            return null;
        }

        private void UpdateControls()
        {
            List<string> selectedDevices = SelectedItems;
            // Export is possible only while at least one non-total row is selected.
            btExport.Enabled = selectedDevices.Count > 0;

            string localizedKey = "selected_account";
            if (AccountingType == AccountType.Devices)
                localizedKey = "selected_device";
            // The counts are formatted with the UI culture's group separator, so 1234 reads
            // "1,234" in an English culture. AllItems excludes the total row from the overall
            // count.
            lblAccountsAllowed.Text = string.Format(LocalizeManager.GetLocalized(localizedKey), SelectedItems.Count.ToString("N0", Thread.CurrentThread.CurrentUICulture),
                                                            AllItems.Count.ToString("N0", Thread.CurrentThread.CurrentUICulture));
        }

        /// <summary>
        /// Gets a complete datarow based on the list index
        /// </summary>
        internal DataRow GetCompleteDataRowByIndex(int nIdx)
        {
            // The index refers to the binding source list, which follows the current sort. The
            // cast below holds because the list is backed by a DataTable.
            if (nIdx < 0 || nIdx >= counterSummaryBS.List.Count)
            {
                if (logger.IsDebugEnabled) logger.Debug("CounterSummary.GetDeviceCompleteDataRowByIndex(" + nIdx + ") index out of range. deviceAccountsBS.List.Count = " + counterSummaryBS.List.Count);
                return null;
            }
            return ((DataRowView)counterSummaryBS.List[nIdx]).Row;
        }

        #endregion

        #region Control Event Handlers

        private void btnCLose_Click(object sender, EventArgs e)
        {
            // The button's own DialogResult is Cancel; this handler runs after that value is
            // applied and replaces it with OK.
            DialogResult = DialogResult.OK;
        }

        private void dGVCounterSummary_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only right-clicks on data rows are handled, so header clicks with row index -1 and
            // other buttons are ignored.
            if ((e.RowIndex == -1) || e.Button != MouseButtons.Right) return;
            if (dGVCounterSummary.SelectedRows != null)
                foreach (DataGridViewRow row in dGVCounterSummary.SelectedRows)
                {
                    // Right-clicking a row that is already selected keeps the whole selection as
                    // it is.
                    if (row.Index == e.RowIndex) return;
                }
            foreach (DataGridViewRow row in dGVCounterSummary.SelectedRows)
            {
                row.Selected = false;
            }
            // Otherwise only the clicked row should end up current, so all rows are deselected and
            // the binding position moves to it.
            counterSummaryBS.Position = e.RowIndex;
        }

        private void CounterSummary_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Mirrors the eight subscriptions made in the constructor, so later events no longer
            // call into this closed form.
            IEventManager eventManager = EventManagerFactory.GetEventManager();

            eventManager.RemoveHandler("EVENT_ACCOUNTING_DATA_ALL_OPERATIONS", OnCounterSummaryDataChanged);
            eventManager.RemoveHandler("EVENT_DEVICE_INFO_DATA_UPDATE_DEVICE", OnCounterSummaryDataChanged);
            eventManager.RemoveHandler("EVENT_DEVICE_INFO_DATA_DELETE_DEVICE", OnCounterSummaryDataChanged);
            eventManager.RemoveHandler("EVENT_ACCOUNTING_SETTINGS_DATA_NEW_DEVICE", OnCounterSummaryDataChanged);
            eventManager.RemoveHandler("EVENT_DEVICE_MANAGE", OnCounterSummaryDataChanged);
            eventManager.RemoveHandler("EVENT_ACCOUNTING_SETTINGS_DATA_NEW_ACCOUNT", OnCounterSummaryDataChanged);
            eventManager.RemoveHandler("EVENT_ACCOUNTING_SETTINGS_DATA_DELETE_ACCOUNT", OnCounterSummaryDataChanged);
            eventManager.RemoveHandler("EVENT_ACCOUNTING_SETTINGS_DATA_UPDATE_ACCOUNT", OnCounterSummaryDataChanged);
        }

        /// <summary>
        /// Exports the selected rows of the current list view
        /// </summary>
        private void btExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveAsDlg = sFDExport;

            saveAsDlg.Title = ResourceService.GetString("export_view_csv_xml_title");

            saveAsDlg.FilterIndex = 0;
            saveAsDlg.RestoreDirectory = true;

            if (saveAsDlg.ShowDialog() == DialogResult.OK)
            {
                Export.ExportType exportType;
                // FilterIndex is 1-based, and the filter order comes from the dialog's resources:
                // 1 writes CSV, 2 writes XML, and any other index exports nothing.
                switch (saveAsDlg.FilterIndex)
                {
                    case 1: exportType = Export.ExportType.CSV; break;
                    case 2: exportType = Export.ExportType.XML; break;
                    default: return;
                }
                try
                {
                    // Exported columns are the view's display columns without the icon, device id
                    // and manage columns. A column name repeated in the view makes the dictionary
                    // Add throw, and the catch shows the generic message.
                    List<string> exportedColumns = new List<string>(sDisplayColumns);
                    exportedColumns.Remove("ACCOUNT_STATUS_ICON");
                    exportedColumns.Remove("DEVICE_STATUS_ICON");
                    exportedColumns.Remove("DEVICE_ID");
                    exportedColumns.Remove("MANAGE");

                    Dictionary<string, string> exportedColNames = new Dictionary<string, string>();
                    foreach (string columnName in exportedColumns)
                    {
                        exportedColNames.Add(columnName, LocalizeManager.GetLocalized(columnName));
                    }

                    ArrayList arSelectedDevices = new ArrayList();
                    // SelectedItems already excludes the total row, so it is never exported.
                    List<string> currentView = SelectedItems;

                    // Account exports are ordered by the sorting value generated for each account
                    // id. Device exports keep the selection order.
                    if (AccountingType == AccountType.Accounts)
                    {
                        List<KeyValuePair<long, string>> mappedAccounts = new List<KeyValuePair<long, string>>();
                        foreach (string accID in currentView)
                        {
                            mappedAccounts.Add(new KeyValuePair<long, string>(AccountInfo.AccountInfo.GenerateSortingValueByAccountID(accID), accID));
                        }
                        // List.Sort is not stable, so accounts with equal sorting values may come
                        // out in any order.
                        mappedAccounts.Sort((x, y) => x.Key.CompareTo(y.Key)); //Lambda  KeyValuePair sort by key
                        currentView.Clear();
                        foreach (KeyValuePair<long, string> mappedAccount in mappedAccounts)
                        {
                            currentView.Add(mappedAccount.Value);
                        }
                    }

                    foreach (string deviceId in currentView)
                    {
                        // Rows come from CurrentTable, not from the grid. An id that
                        // GetCompleteDataRow cannot find adds a null entry.
                        arSelectedDevices.Add(GetCompleteDataRow(deviceId));
                    }
                    Export.Instance.ExportToFile(exportType, saveAsDlg.FileName, arSelectedDevices, exportedColNames);
                }
                catch (System.Exception ex)
                {
                    // An ExportException's own message is shown to the user; any other failure
                    // shows a generic localized message.
                    string message = ex is ExportException ? ex.Message : ResourceService.GetString("exp_mes_unknown_error");
                    logger.Debug("Export(Accounting)->ExportCurrentView() Exception catch: ", ex);
                    MessageBox.Show(message);
                }
            }
        }

        /// <summary>
        /// Refresh the detail view with new devices.
        /// </summary>
        private void RefreshDetailView()
        {
            // The grid is unbound only on the first refresh after the constructor, so binding and
            // the column setup happen once. Later refreshes only swap the binding source's data.
            if (dGVCounterSummary.DataSource == null)
            {
                dGVCounterSummary.ClearSelection();
                dGVCounterSummary.DataSource = counterSummaryBS;
                if (CurrentTable.Columns != null && CurrentTable.Columns.Count > 0)
                {
                    ResetListViewColumn();
                }
            }
            dGVCounterSummary.Dock = DockStyle.Fill;
            dGVCounterSummary.Show();
        }

        private void dGVCounterSummary_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Runs after each binding, so the button, the count label and the sort glyph match the
            // new rows.
            UpdateControls();
            Sort();
        }

        private void dGVCounterSummary_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                string deviceId = null;
                // In the device view, the hidden DEVICE_ID cell provides the id that
                // GetFormatedDataString needs for the IP lookup. In the account view the id stays
                // null.
                if (DBConstID == "DEVICE_ID")
                    deviceId = dGVCounterSummary.Rows[e.RowIndex].Cells["DEVICE_ID"].Value.ToString();
                string statusIndicatorCol = StatusConst + "_ICON";
                string curColumnName = dGVCounterSummary.Columns[e.ColumnIndex].Name;

                if (e.ColumnIndex < 0)
                    return;

                // We need to change background color if total summary row
                if (dGVCounterSummary.Rows[e.RowIndex].Cells[StatusConst].Value.ToString() == "Total")
                    e.CellStyle.BackColor = AccountInfo.AccountInfo.TotalRowBackColor;

                // The icon column receives the status text. DBNull gives no image, and the total
                // row shows a blank cell. Other statuses map to a StatusGroup whose integer value
                // is the image index; if that fails, image 0 is shown.
                if ((dGVCounterSummary.Columns[e.ColumnIndex] is DataGridViewImageColumn) && curColumnName.Equals(statusIndicatorCol))
                {
                    if (e.Value is DBNull)
                    {
                        e.CellStyle.NullValue = null;
                        logger.Error("CounterSummary.dGVCounterSummary_CellFormatting() DeviceInfoDBConstant.DEV_STATUS is null in dataset");
                    }
                    else if (e.Value.ToString() == "Total")
                    {
                        e.Value = null;
                        e.CellStyle.NullValue = null;
                    }
                    else
                    {
                        try
                        {
                            string deviceStatus;
                            if (StatusConst == "DEVICE_STATUS")
                                deviceStatus = Convert.ToInt32(dGVCounterSummary.Rows[e.RowIndex].Cells["MANAGE"].Value) == 1 ? e.Value as string : "Unmanage";
                            else
                                deviceStatus = e.Value as string;
                            StatusGroup group = AccountInfo.AccountInfo.GetStatusGroup(deviceStatus);
                            e.Value = imageList.Images[(int)group];
                        }
                        catch (System.Exception error)
                        {
                            e.Value = imageList.Images[0];
                            logger.Error("CounterSummary.dGVCounterSummary_CellFormatting()", error);
                        }
                    }
                }
                else
                {
                    // DBNull shows as empty. Other values go through GetFormatedDataString, and an
                    // empty or null result keeps the original value.
                    if (e.Value is DBNull)
                        e.Value = string.Empty;
                    else
                    {
                        // Applies any special formating to the column value based on its name like 'Status'
                        string formattedValue = GetFormatedDataString(curColumnName, deviceId, e.Value.ToString());
                        if (formattedValue != null && formattedValue.Length > 0)
                            e.Value = formattedValue;
                    }
                }
            }
            catch (System.Exception error)
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("CounterSummary.dGVCounterSummary_CellFormatting()", error);
            }

        }

        /// <summary>
        /// True when any selected row has "Total" in the status column. A row that cannot be read
        /// is logged and skipped.
        /// </summary>
        private bool IsTotalRowSelect
        {
            get
            {
                foreach (DataGridViewRow dGVR in dGVCounterSummary.SelectedRows)
                {
                    try
                    {
                        DataRow completeRow = GetCompleteDataRowByIndex(dGVR.Index);
                        string value = Convert.IsDBNull(completeRow[TotalConst]) ? null : (string)completeRow[TotalConst];
                        if (value != null && value == "Total")
                            return true;
                    }
                    catch (System.Exception e1)
                    {
                        logger.Debug("CounterSummary.IsTotalRowSelect " + e1.Message);
                    }
                }
                return false;
            }
        }

        private void dGVCounterSummary_SelectionChanged(object sender, EventArgs e)
        {
            // The total row must not stay selected. It is deselected, and unless every row is
            // selected, the current position moves to the next visible row. With the total at the
            // top, selecting it moves the position to the row below. Deselecting raises this event
            // again, but IsTotalRowSelect is then false.
            if (IsTotalRowSelect)
            {
                foreach (DataGridViewRow dGVR in dGVCounterSummary.SelectedRows)
                {
                    DataRow completeRow = GetCompleteDataRowByIndex(dGVR.Index);
                    if (completeRow != null && Convert.ToString(completeRow[TotalConst]) == "Total")
                    {
                        if (dGVCounterSummary.RowCount != dGVCounterSummary.SelectedRows.Count)
                        {
                            int rowCounter = dGVCounterSummary.Rows.GetNextRow(dGVR.Index, DataGridViewElementStates.Visible);
                            counterSummaryBS.Position = rowCounter;
                        }
                        dGVR.Selected = false;
                    }
                }
            }
            UpdateControls();
        }

        private void dGVCounterSummary_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Only left-clicks on real columns sort, and the icon column never does.
                if (e.ColumnIndex < 0 || e.Button != MouseButtons.Left)
                    return;
                DataGridViewColumn clickedColumn = dGVCounterSummary.Columns[e.ColumnIndex];
                if (clickedColumn.Name == StatusConst + "_ICON")
                    return;
                SortColumn = clickedColumn.Name;
                // Clicking the same column as last time flips the direction, while a new column
                // starts ascending: NAME gives ascending, NAME again gives descending, then IP
                // gives ascending.
                if (clickedColumn.Name.Equals(prevColumn))
                {
                    if (sortAscending)
                        sortAscending = false;
                    else
                        sortAscending = true;
                }
                else
                    sortAscending = true;
                prevColumn = clickedColumn.Name;
                Sort();
            }
            catch (System.Exception error)
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("CounterSummary.dGVCounterSummary_ColumnHeaderMouseClick()", error);
            }
        }

        private void CounterSummary_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens the application's help file at the topic for this window.
            Help.ShowHelp(this, WorkbenchForm.Instance.HelpFilePath, HelpNavigator.Topic, "70774.html");
        }


        #endregion

    }
}
