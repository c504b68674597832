/*
 * Shows accounting data from an in-memory table in a read-only grid, as accounts or as devices
 * depending on the AccountType that the subclass passes in. Select is the entry point: it loads
 * the table through LoadTable, builds a DataView filter from the quick view's id list, picks the
 * columns and the sort, and rebinds the grid. Content creates the grid lazily and hooks
 * grid_CellFormatting, which turns raw cell values into display text. SelectedItemIds reads the
 * ids back from the bound rows. Subclasses supply only the default columns and the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Fenvevo.Account.Data.AccountInfoData;
using Fenvevo.Core.Workbench;

using log4net;

namespace Fenvevo.Account.Applications.AccountInfo
{
    /**
     * A list of the accounting data: all rows, or those of the selected quick view, whose properties
     * give the ids (';' separated), the columns, the sort column and the direction
     */
    public abstract class AccountManagerView : AbstractManagerView
    {
        protected static ILog logger = LogManager.GetLogger("fenvevo.log");

        /// <summary>
        /// Set once in the constructor. A Devices view reads DEVICE_ID, DEVICE_STATUS and the
        /// AccountingDevices property, and any other type reads the ACCOUNT_ variants and Accounts.
        /// </summary>
        private readonly AccountType accountType;
        private DataGridView grid = null;
        private DataView dataView = null;
        /// <summary>
        /// Empty until the first Select, which replaces it with the quick view's list or with
        /// DefaultColumns.
        /// </summary>
        private List<string> columns = new List<string>();

        protected AccountManagerView(AccountType accountType)
        {
            this.accountType = accountType;
        }

        public AccountType AccountType
        {
            get { return accountType; }
        }

        // id column of the rows
        public string IdColumn
        {
            get { return accountType == AccountType.Devices ? "DEVICE_ID" : "ACCOUNT_ID"; }
        }

        // status column of the rows
        public string StatusColumn
        {
            get { return accountType == AccountType.Devices ? "DEVICE_STATUS" : "ACCOUNT_STATUS"; }
        }

        // quick view property listing the ids
        protected string IdsProperty
        {
            get { return accountType == AccountType.Devices ? "AccountingDevices" : "Accounts"; }
        }

        // columns without a quick view
        protected abstract string[] DefaultColumns { get; }

        // the rows of the view
        protected abstract DataTable LoadTable();

        /// <summary>
        /// Holds the list chosen by the last Select, including names with no table column, which
        /// get no grid column.
        /// </summary>
        public List<string> Columns
        {
            get { return columns; }
        }

        // rows listed, filtered and sorted
        public DataView DataView
        {
            get { return dataView; }
        }

        public override Control Content
        {
            get
            {
                // Built on first access and then kept, so Select and SelectedItemIds work on the
                // same grid. AutoGenerateColumns is off because Select adds the columns itself.
                if (grid == null)
                {
                    grid = new DataGridView();
                    grid.AutoGenerateColumns = false;
                    grid.AllowUserToAddRows = false;
                    grid.AllowUserToDeleteRows = false;
                    grid.ReadOnly = true;
                    grid.RowHeadersVisible = false;
                    grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    grid.CellFormatting += new DataGridViewCellFormattingEventHandler(grid_CellFormatting);
                }
                return grid;
            }
        }

        public override List<string> SelectedItemIds
        {
            get
            {
                List<string> ids = new List<string>();
                // Before Content is first read there is no grid, so the list is empty. Selected
                // rows not bound to a DataRowView are skipped.
                if (grid == null)
                    return ids;
                foreach (DataGridViewRow row in grid.SelectedRows)
                {
                    DataRowView rowView = row.DataBoundItem as DataRowView;
                    if (rowView != null)
                        ids.Add(Convert.ToString(rowView[IdColumn]));
                }
                return ids;
            }
        }

        public override void Select(ICSharpCode.Core.Properties quickViewProperties)
        {
            // Every call reloads the table and replaces the filter, columns, sort and grid
            // binding, so nothing carries over from the previous quick view.
            DataTable table = LoadTable();

            StringBuilder filter = new StringBuilder();
            if (quickViewProperties.Contains(IdsProperty))
            {
                // For example, Accounts "A1;O'B" gives ACCOUNT_ID IN ('A1', 'O''B'). Quotes are
                // doubled so that each id stays one literal. An empty property value gives IN
                // (''), whereas a missing property leaves the filter empty and shows all rows.
                foreach (string id in quickViewProperties[IdsProperty].Split(';'))
                {
                    filter.Append(filter.Length == 0 ? IdColumn + " IN (" : ", ");
                    filter.Append("'").Append(id.Replace("'", "''")).Append("'");
                }
                if (filter.Length > 0)
                    filter.Append(")");
            }

            // A Columns property replaces the defaults entirely, and its names are used exactly as
            // written.
            columns = new List<string>(quickViewProperties.Contains("Columns") ?
                quickViewProperties["Columns"].Split(';') : DefaultColumns);

            string sort = string.Empty;
            string sortColumn = quickViewProperties["SortColumn"];
            // A SortColumn that names no column of the table leaves sort empty, so rows keep table
            // order. Only the exact value "False" sorts descending.
            if (table.Columns.Contains(sortColumn))
                sort = sortColumn + (quickViewProperties["Ascending"] == "False" ? " DESC" : " ASC");

            // CurrentRows leaves deleted rows out of the view.
            dataView = new DataView(table, filter.ToString(), sort, DataViewRowState.CurrentRows);

            DataGridView grid = (DataGridView)Content;
            // The binding is cleared before the columns are rebuilt and is set again only after
            // all of them are added.
            grid.DataSource = null;
            grid.Columns.Clear();
            foreach (string column in columns)
            {
                // icon columns have no data of their own
                if (!table.Columns.Contains(column))
                    continue;
                DataGridViewTextBoxColumn gridColumn = new DataGridViewTextBoxColumn();
                gridColumn.Name = column;
                gridColumn.DataPropertyName = column;
                // The header comes from CommonResources under the column name, falling back to the
                // name itself. DEVICE_ID and MANAGE stay bound but are hidden.
                gridColumn.HeaderText = AccountInfo.Instance.CommonResources.GetString(column) ?? column;
                gridColumn.Visible = column != "DEVICE_ID" && column != "MANAGE";
                gridColumn.Width = 120;
                grid.Columns.Add(gridColumn);
            }
            grid.DataSource = dataView;
        }

        private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Header cells have index -1, and empty values are shown unchanged.
                if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.Value == null || e.Value is DBNull)
                    return;
                string column = grid.Columns[e.ColumnIndex].Name;
                if (column == "ACCOUNT_STATUS_INT")
                {
                    // The status arrives boxed as a decimal, so it is unboxed to decimal and then
                    // cast to int; unboxing it straight to int would throw.
                    e.Value = AccountInfo.GetAccountStatusLocalizedByInt((int)(decimal)e.Value);
                    return;
                }
                string deviceId = string.Empty;
                DataRowView row = grid.Rows[e.RowIndex].DataBoundItem as DataRowView;
                // Only device rows pass their DEVICE_ID; for accounts deviceId stays empty.
                if (row != null && accountType == AccountType.Devices)
                    deviceId = Convert.ToString(row["DEVICE_ID"]);
                e.Value = AccountInfo.Instance.GetFormatedDataStringAlternative(column, deviceId, e.Value.ToString());
            }
            catch (Exception error)
            {
                // Any failure leaves the raw value in the cell and is only logged at Debug level.
                logger.Debug("AccountManagerView.grid_CellFormatting()", error);
            }
        }
    }

    // the accounts of the accounting server with their counters
    public class AccountsManagerView : AccountManagerView
    {
        /// <summary>
        /// Names that are absent from the loaded table stay in Columns but get no grid column.
        /// </summary>
        private static readonly string[] defaultColumns =
        {
            "ACCOUNT_STATUS_ICON", "ACCOUNT_ID", "ACCOUNT_NAME", "ACCOUNT_STATUS_INT", "PRINT_TOTAL", "COPY_TOTAL",
            "SCAN_TOTAL", "FAX_TRANSMISSION_PAGES", "UPDATED"
        };

        public AccountsManagerView() : base(AccountType.Accounts) { }

        protected override string[] DefaultColumns
        {
            get { return defaultColumns; }
        }

        protected override DataTable LoadTable()
        {
            // Called on every Select, so each selection reads the accounts as they are at that
            // moment.
            return AccountInfoMemoryDB.GetAccounts();
        }
    }

    // the accounting devices with their counters
    public class AccountingDevicesManagerView : AccountManagerView
    {
        /// <summary>
        /// DEVICE_ID and MANAGE are listed so that they are bound, but Select hides their grid
        /// columns.
        /// </summary>
        private static readonly string[] defaultColumns =
        {
            "DEVICE_STATUS_ICON", "DISPLAY_NAME", "IP_ADDRESS", "HOST_NAME", "MODEL_NAME", "DEVICE_STATUS",
            "PRINT_TOTAL", "COPY_TOTAL", "SCAN_TOTAL", "DEVICE_ID", "MANAGE"
        };

        public AccountingDevicesManagerView() : base(AccountType.Devices) { }

        protected override string[] DefaultColumns
        {
            get { return defaultColumns; }
        }

        protected override DataTable LoadTable()
        {
            // Called on every Select, so the device list is reloaded each time.
            return AccountInfoMemoryDB.GetAccountingDevices();
        }
    }
}
