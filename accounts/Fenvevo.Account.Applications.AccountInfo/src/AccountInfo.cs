using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Resources;

using Fenvevo.Account.Data.AccountInfoData;
using Fenvevo.Core.Workbench;

namespace Fenvevo.Account.Applications.AccountInfo
{
    // kind of accounting list
    public enum AccountType
    {
        Devices,
        Accounts,
        Counters,
        Undefined
    }

    // status groups; the values are the indexes of the status images
    public enum StatusGroup
    {
        Ready,
        Warning,
        Error,
        Disconnected,
        Busy,
        Unmanaged
    }

    // controller of the accounts and accounting devices views: the active view's list, columns and
    // ids, and the formatting shared by the views and the exports
    public class AccountInfo
    {
        // format of the fax transmission time: hours, minutes and seconds
        private const string FaxTransmissionTimeFormat = "{0:D3}h{1:D2}m{2:D2}s";

        private static AccountInfo instance = null;

        private readonly ResourceManager commonResources;

        public static AccountInfo Instance
        {
            get
            {
                if (instance == null)
                    instance = new AccountInfo();
                return instance;
            }
        }

        private AccountInfo()
        {
            commonResources = new ResourceManager("Fenvevo.Account.Applications.AccountInfo.Resources.CommonResources",
                typeof(AccountInfo).Assembly);
            // keys are the column ids and status words in lower case; column ids in capitals find them too
            commonResources.IgnoreCase = true;
        }

        /**
         * Texts of the column ids and status words, in lower case with spaces as '_'
         */
        public ResourceManager CommonResources
        {
            get { return commonResources; }
        }

        // back colour of a totals row
        public static Color TotalRowBackColor
        {
            get { return Color.FromArgb(255, 250, 205); }
        }

        private AccountManagerView ActiveView
        {
            get
            {
                WorkbenchForm workbench = WorkbenchForm.Instance;
                return workbench == null ? null : workbench.ActiveManagerView as AccountManagerView;
            }
        }

        // columns shown by the active view
        public IEnumerable<string> Columns
        {
            get
            {
                AccountManagerView view = ActiveView;
                return view == null ? new List<string>() : new List<string>(view.Columns);
            }
        }

        // every column the active view can show
        public IEnumerable<string> AvailableColumnIds
        {
            get
            {
                List<string> columns = new List<string>();
                AccountManagerView view = ActiveView;
                if (view == null || view.DataView == null)
                    return columns;
                columns.Add(view.StatusColumn + "_ICON");
                foreach (DataColumn column in view.DataView.Table.Columns)
                    columns.Add(column.ColumnName);
                return columns;
            }
        }

        // rows listed by the active view (DataRowView), in its order
        public IList ViewingAccountsList
        {
            get
            {
                AccountManagerView view = ActiveView;
                return view == null || view.DataView == null ? new ArrayList() : new ArrayList(view.DataView);
            }
        }

        /**
         * Rows listed by the active view (DataRowView) with all their columns, in its order
         */
        public IList GenerateCurrentTableWithAllColumns()
        {
            AccountManagerView view = ActiveView;
            if (view == null || view.DataView == null)
                return new ArrayList();
            DataView all = new DataView(view.DataView.Table, view.DataView.RowFilter, view.DataView.Sort, DataViewRowState.CurrentRows);
            return new ArrayList(all);
        }

        // ids (account IDs or device IDs) of the rows listed by the active view
        public List<string> AllIds
        {
            get
            {
                List<string> ids = new List<string>();
                AccountManagerView view = ActiveView;
                if (view == null || view.DataView == null)
                    return ids;
                foreach (DataRowView row in view.DataView)
                    ids.Add(Convert.ToString(row[view.IdColumn]));
                return ids;
            }
        }

        /**
         * Text of a cell: the device's IP for the sorting IP, the fax time as hours, minutes and
         * seconds, status words from the common resources; any other value as it is
         */
        public string GetFormatedDataStringAlternative(string columnId, string deviceId, string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            if (columnId == "IP_ADDRESS_FOR_SORTING")
                return AddRemove.DeviceContent.GetDeviceProperty(deviceId, "IP_ADDRESS").ToString();
            if (columnId == "FAX_TRANSMISSION_TIME")
            {
                decimal seconds;
                if (decimal.TryParse(value, out seconds))
                {
                    TimeSpan time = TimeSpan.FromSeconds((double)seconds);
                    return string.Format(FaxTransmissionTimeFormat, time.Days * 24 + time.Hours, time.Minutes, time.Seconds);
                }
            }
            if (columnId == "DEVICE_STATUS" || columnId == "ACCOUNT_STATUS")
                return GetStatusLocalized(value);
            return value;
        }

        // localized status word of an account status code
        public static string GetAccountStatusLocalizedByInt(int status)
        {
            return GetStatusLocalized(AccountInfoDBConstant.GetAccountStatusByInt(status));
        }

        private static string GetStatusLocalized(string status)
        {
            string text = Instance.CommonResources.GetString(status.ToLower().Replace(' ', '_'));
            return string.IsNullOrEmpty(text) ? status : text;
        }

        /**
         * Sorting key of an account ID: numeric IDs by their value, any other after them
         */
        public static long GenerateSortingValueByAccountID(string accountId)
        {
            long value;
            if (long.TryParse(accountId, out value))
                return value;
            return long.MaxValue;
        }

        /**
         * Status group of a device or account status word; "Unmanage" for a device not managed
         */
        public static StatusGroup GetStatusGroup(string status)
        {
            switch (status)
            {
                case "Ready":
                case "Normal":
                    return StatusGroup.Ready;
                case "Warning":
                case "Limit warning":
                    return StatusGroup.Warning;
                case "Error":
                case "Limit reached":
                    return StatusGroup.Error;
                case "Busy":
                case "Printing":
                    return StatusGroup.Busy;
                case "Unmanage":
                    return StatusGroup.Unmanaged;
                default:
                    return StatusGroup.Disconnected;
            }
        }
    }
}
