/*
 * Loads the accounting server's XML data file once into a DataSet of three tables (accounts,
 * accounting devices, and counter rows per device and account), then answers every query by
 * copying or joining those tables into new ones. CacheDataSet fills the cache on first use and
 * never clears it, so the file is read at most once per process after a load succeeds. Every
 * public method holds the sync lock while it reads the cache. Account and device lists get
 * zero-default counter columns, which SumCounters then adds up from the counter table. Counter
 * queries filter the counter table by id and join each row to its account's name. Device names,
 * addresses and page totals come from DeviceInfoMemoryDB at query time, not from the file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;

using Fenvevo.Device.Data.DeviceInfoData;

using log4net;

namespace Fenvevo.Account.Data.AccountInfoData
{
    /**
     * In-memory cache of the accounting server's data: accounts, accounting devices and the counters
     * of each device and account. It is loaded from the server's data file, FENVEVO_ACCOUNT_DATA or
     * AccountServer/accounts.xml beside this assembly. Every getter returns a new table that the
     * caller may change.
     */
    public static class AccountInfoMemoryDB
    {
        // setting (environment variable) naming the accounting server's data file
        public const string DataFileSetting = "FENVEVO_ACCOUNT_DATA";

        private static ILog logger = LogManager.GetLogger("fenvevo.log");

        /// <summary>
        /// CacheDataSet takes no lock of its own; it is reached only from code already inside
        /// lock(sync), which keeps two threads from loading the file at the same time.
        /// </summary>
        private static readonly object sync = new object();
        /// <summary>
        /// Stays null until the first query, and also after a failed load, because Load throws
        /// before this field is assigned; the next query then tries again.
        /// </summary>
        private static DataSet cacheDataSet = null;

        public static string DataFile
        {
            get
            {
                string file = Environment.GetEnvironmentVariable(DataFileSetting);
                // An unset or empty variable falls back to AccountServer/accounts.xml in the
                // folder that holds this assembly.
                if (string.IsNullOrEmpty(file))
                    file = Path.Combine(Path.Combine(Path.GetDirectoryName(
                        typeof(AccountInfoMemoryDB).Assembly.Location), "AccountServer"), "accounts.xml");
                return file;
            }
        }

        /**
         * Accounts (ACCOUNT_ID, ACCOUNT_NAME, ACCOUNT_STATUS_INT) with the sums of their counters
         * over all devices
         */
        public static DataTable GetAccounts()
        {
            lock (sync)
            {
                // Copy, not the cached table, so the counter columns added next and any change the
                // caller makes leave the cache untouched.
                DataTable accounts = CacheDataSet.Tables[AccountInfoDBConstant.ACCOUNTS_TABLE].Copy();
                AddCounterColumns(accounts);
                // Counter rows are matched on ACCOUNT_ID alone, so each account sums its counters
                // over every device; a counter row whose account is not in the table is skipped.
                SumCounters(accounts, AccountInfoDBConstant.ACCOUNT_ID);
                return accounts;
            }
        }

        /**
         * Accounting devices with their device properties and the sums of their counters over all
         * accounts
         */
        public static DataTable GetAccountingDevices()
        {
            lock (sync)
            {
                // Built from scratch because the cached device table holds only DEVICE_ID and
                // MANAGE; every other column is filled per device below.
                DataTable devices = new DataTable(AccountInfoDBConstant.ACCOUNTING_DEVICES_TABLE);
                devices.Columns.Add(AccountInfoDBConstant.DEVICE_ID, typeof(string));
                devices.Columns.Add("DEVICE_STATUS", typeof(string));
                devices.Columns.Add(AccountInfoDBConstant.MANAGE, typeof(decimal));
                foreach (string column in new string[] { "DISPLAY_NAME", "IP_ADDRESS", "IP_ADDRESS_FOR_SORTING", "HOST_NAME", "MODEL_NAME" })
                    devices.Columns.Add(column, typeof(string));
                devices.Columns.Add("PRINTED_PAGE_TOTAL", typeof(decimal));
                devices.Columns.Add("SCANNED_PAGE_TOTAL", typeof(decimal));
                AddCounterColumns(devices);

                foreach (DataRow device in CacheDataSet.Tables[AccountInfoDBConstant.ACCOUNTING_DEVICES_TABLE].Rows)
                {
                    string deviceId = (string)device[AccountInfoDBConstant.DEVICE_ID];
                    DataRow row = devices.NewRow();
                    row[AccountInfoDBConstant.DEVICE_ID] = deviceId;
                    row[AccountInfoDBConstant.MANAGE] = device[AccountInfoDBConstant.MANAGE];
                    foreach (string column in new string[] { "DEVICE_STATUS", "DISPLAY_NAME", "IP_ADDRESS", "HOST_NAME", "MODEL_NAME" })
                    {
                        // A property that comes back null leaves its cell DBNull.
                        object value = DeviceInfoMemoryDB.GetPropertyByColumnName(deviceId, column);
                        if (value != null)
                            row[column] = value.ToString();
                    }
                    // Convert.ToString turns a DBNull IP_ADDRESS into an empty string, so the
                    // sorting key is always computed from a string.
                    row["IP_ADDRESS_FOR_SORTING"] = AccountInfoDBConstant.GetIpAddressForSorting(Convert.ToString(row["IP_ADDRESS"]));
                    foreach (string column in new string[] { "PRINTED_PAGE_TOTAL", "SCANNED_PAGE_TOTAL" })
                    {
                        object value = DeviceInfoMemoryDB.GetPropertyByColumnName(deviceId, column);
                        if (value != null)
                            row[column] = decimal.Parse(value.ToString(), CultureInfo.InvariantCulture);
                    }
                    devices.Rows.Add(row);
                }
                // Sums here run over all accounts, because the rows are matched on DEVICE_ID.
                SumCounters(devices, AccountInfoDBConstant.DEVICE_ID);
                return devices;
            }
        }

        // counters of all devices for one account
        public static DataTable GetCountersByAccountID(string accountId)
        {
            return GetCounters(AccountInfoDBConstant.ACCOUNT_ID, new List<string>(new string[] { accountId }));
        }

        // counters of all accounts on one device
        public static DataTable GetDeviceCounters(string deviceId)
        {
            return GetCounters(AccountInfoDBConstant.DEVICE_ID, new List<string>(new string[] { deviceId }));
        }

        // counters of all accounts on the devices
        public static DataTable GetDevicesCounters(List<string> deviceIds)
        {
            return GetCounters(AccountInfoDBConstant.DEVICE_ID, deviceIds);
        }

        // counters of all devices for the accounts
        public static DataTable GetCountersByAccountIDs(List<string> accountIds)
        {
            return GetCounters(AccountInfoDBConstant.ACCOUNT_ID, accountIds);
        }

        /**
         * Counter rows (DEVICE_ID, ACCOUNT_ID, ACCOUNT_NAME, counters, UPDATED) whose id column holds
         * one of the ids; ACCOUNT_NAME is null for an account the server does not know
         */
        private static DataTable GetCounters(string idColumn, List<string> ids)
        {
            lock (sync)
            {
                DataTable counters = CacheDataSet.Tables[AccountInfoDBConstant.DEVICE_COUNTERS_TABLE];
                DataTable accounts = CacheDataSet.Tables[AccountInfoDBConstant.ACCOUNTS_TABLE];
                // Clone copies the schema only, so the result starts empty. SetOrdinal(2) puts
                // ACCOUNT_NAME third, right after DEVICE_ID and ACCOUNT_ID.
                DataTable result = counters.Clone();
                result.Columns.Add(AccountInfoDBConstant.ACCOUNT_NAME, typeof(string)).SetOrdinal(2);
                foreach (DataRow counter in counters.Rows)
                {
                    // A repeated id in ids still adds each matching counter row only once, because
                    // the loop runs over the counter rows.
                    if (!ids.Contains((string)counter[idColumn]))
                        continue;
                    DataRow row = result.NewRow();
                    // Copied by name, not by position, because the inserted ACCOUNT_NAME shifts
                    // the ordinals of every later column.
                    foreach (DataColumn column in counters.Columns)
                        row[column.ColumnName] = counter[column];
                    // Rows.Find relies on Load making ACCOUNT_ID the primary key; without an
                    // account row, ACCOUNT_NAME stays DBNull.
                    DataRow account = accounts.Rows.Find(counter[AccountInfoDBConstant.ACCOUNT_ID]);
                    if (account != null)
                        row[AccountInfoDBConstant.ACCOUNT_NAME] = account[AccountInfoDBConstant.ACCOUNT_NAME];
                    result.Rows.Add(row);
                }
                return result;
            }
        }

        private static void AddCounterColumns(DataTable table)
        {
            // rows already in the table take the default value too
            foreach (string column in AccountInfoDBConstant.CounterColumns)
            {
                // Decimal with a default of 0, so new rows and rows already in the table start at
                // zero and SumCounters can cast and add without meeting DBNull.
                DataColumn counter = new DataColumn(column, typeof(decimal));
                counter.DefaultValue = 0m;
                table.Columns.Add(counter);
            }
            // UPDATED has no default, so it stays DBNull until SumCounters finds a value for it.
            table.Columns.Add(AccountInfoDBConstant.UPDATED, typeof(string));
        }

        /**
         * Adds each counter row to the row of the table with the same id; UPDATED becomes the latest
         */
        private static void SumCounters(DataTable table, string idColumn)
        {
            // Indexes the rows by id so each counter row is matched in one lookup; if two rows
            // share an id, the last one receives the sums and the earlier one keeps zeros.
            Dictionary<string, DataRow> rows = new Dictionary<string, DataRow>();
            foreach (DataRow row in table.Rows)
                rows[(string)row[idColumn]] = row;
            foreach (DataRow counter in CacheDataSet.Tables[AccountInfoDBConstant.DEVICE_COUNTERS_TABLE].Rows)
            {
                DataRow row;
                if (!rows.TryGetValue((string)counter[idColumn], out row))
                    continue;
                foreach (string column in AccountInfoDBConstant.CounterColumns)
                    row[column] = (decimal)row[column] + (decimal)counter[column];
                string updated = counter[AccountInfoDBConstant.UPDATED] as string;
                // Values are compared as text in ordinal order, so the latest one wins only when
                // all of them share one fixed-width, largest-unit-first format. A still-empty cell
                // becomes "", so the first non-empty value always replaces it.
                if (updated != null && string.CompareOrdinal(updated, Convert.ToString(row[AccountInfoDBConstant.UPDATED])) > 0)
                    row[AccountInfoDBConstant.UPDATED] = updated;
            }
        }

        private static DataSet CacheDataSet
        {
            get
            {
                if (cacheDataSet == null)
                    cacheDataSet = Load(DataFile);
                return cacheDataSet;
            }
        }

        /**
         * Reads the Account, Device and Counter elements of the server's data file; a missing file
         * gives empty tables
         */
        private static DataSet Load(string file)
        {
            DataSet dataSet = new DataSet("AccountInfo");
            DataTable accounts = dataSet.Tables.Add(AccountInfoDBConstant.ACCOUNTS_TABLE);
            accounts.Columns.Add(AccountInfoDBConstant.ACCOUNT_ID, typeof(string));
            accounts.Columns.Add(AccountInfoDBConstant.ACCOUNT_NAME, typeof(string));
            accounts.Columns.Add(AccountInfoDBConstant.ACCOUNT_STATUS_INT, typeof(decimal));
            // The key lets GetCounters use Rows.Find. A second Account with the same id makes
            // Rows.Add throw ConstraintException, and the load fails.
            accounts.PrimaryKey = new DataColumn[] { accounts.Columns[0] };
            DataTable devices = dataSet.Tables.Add(AccountInfoDBConstant.ACCOUNTING_DEVICES_TABLE);
            devices.Columns.Add(AccountInfoDBConstant.DEVICE_ID, typeof(string));
            devices.Columns.Add(AccountInfoDBConstant.MANAGE, typeof(decimal));
            DataTable counters = dataSet.Tables.Add(AccountInfoDBConstant.DEVICE_COUNTERS_TABLE);
            counters.Columns.Add(AccountInfoDBConstant.DEVICE_ID, typeof(string));
            counters.Columns.Add(AccountInfoDBConstant.ACCOUNT_ID, typeof(string));
            // Counter rows get the same zero-default counter columns and the UPDATED column as the
            // lists built from them.
            AddCounterColumns(counters);

            if (!File.Exists(file))
            {
                logger.Debug("AccountInfoMemoryDB: no accounting data " + file);
                // The empty tables are cached like a loaded file, so later queries return empty
                // results even if the file appears afterwards.
                return dataSet;
            }
            XmlDocument document = new XmlDocument();
            document.Load(file);
            // Only direct children of the root element are read; nested elements are ignored.
            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                    continue;
                DataTable table = element.Name == "Account" ? accounts : element.Name == "Device" ? devices :
                    element.Name == "Counter" ? counters : null;
                if (table == null)
                    continue;
                DataRow row = table.NewRow();
                foreach (XmlAttribute attribute in element.Attributes)
                {
                    // Each attribute fills the column of the same name, and attributes with no
                    // column are dropped; a counter missing from the element keeps its default of
                    // 0.
                    DataColumn column = table.Columns[attribute.Name];
                    if (column == null)
                        continue;
                    if (column.DataType == typeof(decimal))
                        row[column] = decimal.Parse(attribute.Value, CultureInfo.InvariantCulture);
                    else
                        row[column] = attribute.Value;
                }
                // The device and counter tables have no key, so duplicate elements become
                // duplicate rows.
                table.Rows.Add(row);
            }
            return dataSet;
        }
    }
}
