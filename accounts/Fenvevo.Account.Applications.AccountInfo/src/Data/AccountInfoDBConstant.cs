using System;
using System.Collections.Generic;
using System.Text;

namespace Fenvevo.Account.Data.AccountInfoData
{
    // names of the accounting tables and columns, and the account status codes
    public static class AccountInfoDBConstant
    {
        public const string ACCOUNTS_TABLE = "ACCOUNTS";
        public const string ACCOUNTING_DEVICES_TABLE = "ACCOUNTING_DEVICES";
        public const string DEVICE_COUNTERS_TABLE = "DEVICE_COUNTERS";

        public const string ACCOUNT_ID = "ACCOUNT_ID";
        public const string ACCOUNT_NAME = "ACCOUNT_NAME";
        public const string ACCOUNT_STATUS_INT = "ACCOUNT_STATUS_INT";
        public const string DEVICE_ID = "DEVICE_ID";
        public const string MANAGE = "MANAGE";
        public const string UPDATED = "UPDATED";

        // the counters the accounting server keeps per device and account; all decimal
        public static readonly string[] CounterColumns =
        {
            "PRINT_TOTAL", "COPY_TOTAL", "SCAN_TOTAL",
            "PRINT_FULLCOLOR", "PRINT_SINGLECOLOR", "PRINT_MONOCOLOR",
            "COPY_FULLCOLOR", "COPY_SINGLECOLOR", "COPY_MONOCOLOR",
            "FAX_RECEIVE", "SCAN_COPY", "SCAN_FAX", "SCAN_OTHER",
            "FAX_TRANSMISSION_PAGES", "FAX_TRANSMISSION_TIME",
            "PS_1", "PS_2", "PS_3", "PS_4", "PS_5", "PS_OTHER",
            "DUPLEX_1_SIDED", "DUPLEX_2_SIDED",
            "COMBINE_2_IN_1", "COMBINE_4_IN_1", "COMBINE_NONE"
        };

        // account status words by status code
        private static readonly string[] accountStatus = { "Normal", "Limit warning", "Limit reached", "Suspended" };

        /**
         * Status word of an account status code; "Unknown" for -1 (no status) or an unknown code
         */
        public static string GetAccountStatusByInt(int status)
        {
            if (status >= 0 && status < accountStatus.Length)
                return accountStatus[status];
            return "Unknown";
        }

        /**
         * IP address with each part padded to three digits, so that addresses sort as text
         */
        public static string GetIpAddressForSorting(string ipAddress)
        {
            if (string.IsNullOrEmpty(ipAddress))
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (string part in ipAddress.Split('.'))
            {
                if (sb.Length > 0)
                    sb.Append('.');
                sb.Append(part.PadLeft(3, '0'));
            }
            return sb.ToString();
        }
    }
}
