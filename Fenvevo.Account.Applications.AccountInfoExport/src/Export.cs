using System;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.Threading;
using System.IO;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;

using Fenvevo.Account.Applications.AccountInfo;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Core.Workbench;
using Fenvevo.Core.Services.Configuration;
using Fenvevo.Account.Applications.AccountInfoExport.Exceptions;

using Fenvevo.Account.Data.AccountInfoData;

using log4net;

using ICSharpCode.Core;

using CommonDeviceProperties = Fenvevo.Device.Applications.CommonDeviceProperties;
using Workbench = Fenvevo.Core.Workbench;

namespace Fenvevo.Account.Applications.AccountInfoExport
{
    // main functionality to export data in CSV and XML
    public class Export
    {
        // logger
        internal static ILog logger = LogManager.GetLogger("fenvevo.log");

        // data type
        public enum ExportType
        {
            // XML
            XML,
            // CSV
            CSV
        }

        // data types for export accounting data
        public enum AccountingDataExportType
        {
            AccountID,
            // Accounting for each User (Accounting ID)   
            AccountingInformation,
            // Accounting status for each function based on account
            CounterInformation
        }

        // data types for export accounting data
        public enum AccountingSortOrder
        {
            // default sorting of the account IDs as stored on the server db
            Default,
            // current order (order as it was before export started) of the account IDs as stored on the server db
            CurrentOrder,
        }

        // data for exporting accounting information
        public static string[] AccountInformationColumns =
        {
            "MODEL_NAME",   
            "IP_ADDRESS",  
            "HOST_NAME",   
            "ACCOUNT_ID",  
            "ACCOUNT_NAME", 
            "PRINT_TOTAL",
            "COPY_TOTAL",
            "SCAN_TOTAL",
            "PRINT_FULLCOLOR",
            "PRINT_SINGLECOLOR",
            "PRINT_MONOCOLOR",
            "COPY_FULLCOLOR",
            "COPY_SINGLECOLOR",
            "COPY_MONOCOLOR",
            "FAX_RECEIVE",
            "SCAN_COPY",
            "SCAN_FAX",
            "SCAN_OTHER",
            "FAX_TRANSMISSION_PAGES",
            "FAX_TRANSMISSION_TIME",
            "UPDATED",
        };

        // data for exporting accounting statistics
        public static string[] CounterInformationColumns =
        {
            "MODEL_NAME",   
            "IP_ADDRESS",  
            "HOST_NAME",   
            "ACCOUNT_ID",  
            "ACCOUNT_NAME", 
            "PRINT_TOTAL",
            "COPY_TOTAL",
            "SCAN_TOTAL",
            "PRINT_FULLCOLOR",
            "PRINT_SINGLECOLOR",
            "PRINT_MONOCOLOR",
            "COPY_FULLCOLOR",
            "COPY_SINGLECOLOR",
            "COPY_MONOCOLOR",
            "FAX_RECEIVE",
            "SCAN_COPY",
            "SCAN_FAX",
            "SCAN_OTHER",
            "FAX_TRANSMISSION_PAGES",
            "FAX_TRANSMISSION_TIME",
            "PS_1",
            "PS_2",
            "PS_3",
            "PS_4",
            "PS_5",
            "PS_OTHER",
            "DUPLEX_1_SIDED",
            "DUPLEX_2_SIDED",
            "COMBINE_2_IN_1",
            "COMBINE_4_IN_1",
            "COMBINE_NONE",
            "UPDATED",
        };

        // data for exporting accounting IDs information
        public static string[] AccountIDListColumns =
        {
            "ACCOUNT_ID",  
            "ACCOUNT_NAME"
        };

        /**
         * Singleton instance of this class 
         */
        private static Export instance = null;

        /**
         * Returns instance of this class
         */
        public static Export Instance
        {
            get
            {
                // Not locked; the instance is created on first use, on the calling thread.
                if (instance == null)
                    instance = new Export();
                return instance;
            }
        }

        /**
         * Constructor
         */
        private Export() { }

        /**
         * Export current view
         * @param allColumns indicates whether all columns should be exported 
         * in spite of the current view
         */
        internal void ExportCurrentView(bool allColumns)
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            try
            {
                if (allColumns)
                    dlgSave.Title = ResourceService.GetString("export_list_csv_xml_title");
                else
                    dlgSave.Title = ResourceService.GetString("export_view_csv_xml_title");

                dlgSave.Filter = GetXmlFilter() + "|" + GetCsvFilter();
                // 0 is treated like 1, so XML is preselected.
                dlgSave.FilterIndex = 0;
                dlgSave.RestoreDirectory = true;

                if (dlgSave.ShowDialog() == DialogResult.OK)
                {
                    // get current selected export type
                    ExportType type = ExportType.XML;
                    // FilterIndex is 1-based: 1 is XML and 2 is CSV, in the same order as the
                    // Filter string; any other value leaves without exporting.
                    switch (dlgSave.FilterIndex)
                    {
                        case 1:
                            type = ExportType.XML;
                            break;
                        case 2:
                            type = ExportType.CSV;
                            break;
                        default:
                            return;
                    }

                    try
                    {
                        // get current displayed columns
                        List<string> exportedColumns = null;
                        // get all columns
                        if (allColumns)
                            exportedColumns = new List<string>(AccountInfo.AccountInfo.Instance.AvailableColumnIds);
                        // get displayed columns
                        else
                            exportedColumns = new List<string>(AccountInfo.AccountInfo.Instance.Columns);
                        // Icon, internal ID and management columns have no exportable text, so
                        // they are dropped whatever the view shows.
                        exportedColumns.Remove("ACCOUNT_STATUS_ICON");
                        exportedColumns.Remove("DEVICE_STATUS_ICON");
                        exportedColumns.Remove("DEVICE_ID");
                        exportedColumns.Remove("MANAGE");

                        // table header
                        Dictionary<string, string> exportCaptions = new Dictionary<string, string>();
                        foreach (string columnId in exportedColumns)
                            exportCaptions.Add(columnId, CommonDeviceProperties.LocalizeManager.GetLocalized(columnId));

                        // For current page
                        IList list = null;
                        // get all columns
                        if (allColumns)
                            list = AccountInfo.AccountInfo.Instance.GenerateCurrentTableWithAllColumns();
                        // get displayed columns
                        else
                            list = AccountInfo.AccountInfo.Instance.ViewingAccountsList;
                        // ViewingAccountsList and the all-columns table must hold DataRowView
                        // items; GetDataRowList casts each one.
                        ArrayList dataList = GetDataRowList(list);

                        ExportToFile(type, dlgSave.FileName, dataList, exportCaptions,
                            this.GetCurrentViewName());

                        MessageBox.Show(ResourceService.GetString("export_to_file_success"),
                            Configuration.ProductLabel);
                    }
                    catch (Exception ex)
                    {
                        // Only ExportException carries a message meant for the user; anything else
                        // is logged and shown as a generic error.
                        string message = ex is ExportException ? ex.Message :
                            ResourceService.GetString("exp_mes_unknown_error");

                        logger.Debug("Export(Accounting)->ExportCurrentView() Exception catch: ", ex);
                        MessageBox.Show(message);
                    }
                }
            }
            finally
            {
                if (dlgSave != null)
                    dlgSave.Dispose();
            }
        }

        /**
         * Export accounting information
         * @param dataExportType type of accounting data that will be exported
         */
        internal void ExportAccountingInformation(AccountingDataExportType dataExportType)
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            try
            {
                List<string> dataColumns = null;

                if (dataExportType == AccountingDataExportType.AccountingInformation)
                {
                    dataColumns = new List<string>(AccountInformationColumns);
                    dlgSave.Title = ResourceService.GetString("export_account_information_to_csv_xml_title");
                }
                else if (dataExportType == AccountingDataExportType.CounterInformation)
                {
                    dataColumns = new List<string>(CounterInformationColumns);
                    dlgSave.Title = ResourceService.GetString("export_counter_information_to_csv_xml_title");
                }
                else
                    return;

                dlgSave.Filter = GetXmlFilter() + "|" + GetCsvFilter();
                dlgSave.FilterIndex = 0;
                dlgSave.RestoreDirectory = true;

                if (dlgSave.ShowDialog() == DialogResult.OK)
                {
                    // get current selected export type
                    ExportType type = ExportType.XML;
                    switch (dlgSave.FilterIndex)
                    {
                        case 1:
                            type = ExportType.XML;
                            break;
                        case 2:
                            type = ExportType.CSV;
                            break;
                        default:
                            return;
                    }

                    try
                    {
                        // table header
                        Dictionary<string, string> exportCaptions = new Dictionary<string, string>();
                        foreach (string columnId in dataColumns)
                            exportCaptions.Add(columnId, CommonDeviceProperties.LocalizeManager.GetLocalized(columnId));

                        // In the accounts view the ids are account IDs; in any other view they are
                        // device IDs and selection goes by device.
                        bool isDevice = true;
                        if (Workbench.WorkbenchForm.Instance.ActiveManagerView.ViewId.
                            StartsWith("Account|AccountInfo_MV_Accounts"))
                        {
                            isDevice = false;
                        }
                        // All ids of the current list are exported, not only the selected ones.
                        List<string> allDataIds = AccountInfo.AccountInfo.Instance.AllIds;

                        List<Dictionary<string, object>> alternativeList = null;
                        // The alternativeList comes back with one entry per row, in row order; it
                        // must be passed on together with dataList.
                        ArrayList dataList = GetListByIds(allDataIds, isDevice, out alternativeList);

                        ExportToFile(type, dlgSave.FileName, dataList, exportCaptions, alternativeList,
                            this.GetCurrentViewName());

                        MessageBox.Show(ResourceService.GetString("export_to_file_success"),
                            Configuration.ProductLabel);
                    }
                    catch (Exception ex)
                    {
                        string message = ex is ExportException ? ex.Message :
                            ResourceService.GetString("exp_mes_unknown_error");

                        logger.Debug("Export(Accounting)->ExportAccountingInformation() Exception catch: ", ex);
                        MessageBox.Show(message);
                    }
                }
            }
            finally
            {
                if (dlgSave != null)
                    dlgSave.Dispose();
            }
        }

        /**
         * Export accounting ID list
         */
        internal void ExportAccountIDList()
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            try
            {
                dlgSave.Title = ResourceService.GetString("export_account_id_list_to_csv_xml_title");
                dlgSave.Filter = GetCsvFilter();
                dlgSave.FilterIndex = 0;
                dlgSave.RestoreDirectory = true;

                if (dlgSave.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        bool isDevice = true;
                        if (Workbench.WorkbenchForm.Instance.ActiveManagerView.ViewId.
                            StartsWith("Account|AccountInfo_MV_Accounts"))
                        {
                            isDevice = false;
                        }

                        List<string> allDataIds = AccountInfo.AccountInfo.Instance.AllIds;
                        
                        // Keys are account IDs and values their names; each account appears once
                        // even when several devices report it.
                        Dictionary<string, string> enabledAccounts = GetAccountIDs(allDataIds, isDevice);

                        ExportAccountIDListInKXDriverFormat(enabledAccounts, dlgSave.FileName);

                        MessageBox.Show(ResourceService.GetString("export_to_file_success"),
                            Configuration.ProductLabel);
                    }
                    catch (Exception ex)
                    {
                        logger.Debug("Export(Accounting)->ExportCurrentView() Exception catch: ", ex);
                        // Unlike the other exports, a fixed error text is shown here.
                        MessageBox.Show(ResourceService.GetString("export_to_file_error"),
                            Configuration.ProductLabel);
                    }
                }
            }
            finally
            {
                if (dlgSave != null)
                    dlgSave.Dispose();
            }
        }

        /**
         * Export accounting ID list in KXDriver format
         * @param accountIDs account ID list
         * @param fileName file name for exporting data
         */
        public static void ExportAccountIDListInKXDriverFormat(Dictionary<string, string> accountIDs,
            string fileName)
        {
            // Check account ID lists
            // I did not find on the server mysql db option to set empty account 
            // ID "". But there are many such records in the db (it is seen in Device management 
            // when add new device - it is NOT EMPTY value (other), but it is considered EMPTY by 
            // mysql). Anyway we need to remove it and keep the list with actual values
            foreach (string key in accountIDs.Keys)
            {
                // Only the first key matching "OTHER" in any letter case is removed; the break is
                // required, because removing from a Dictionary while enumerating it would make the
                // next MoveNext throw.
                if (key.ToUpper() == "OTHER")
                {
                    accountIDs.Remove(key);
                    break;
                }
            }

            StringBuilder sb = new StringBuilder(1000);

            // The first two lines are header fields ending in a comma that a print-driver import
            // expects: the product name, then the running version.
            if (Configuration.Oem)
                sb.AppendLine("NETWORK PRINT MONITOR,");
            else
                sb.AppendLine("JALROVIK Net Viewer,");
            
            string version = "Version ";

            Assembly assembly = Assembly.GetEntryAssembly();
            object[] attrs = assembly.GetCustomAttributes(typeof
                (AssemblyInformationalVersionAttribute), false);

            if (attrs.Length == 0)
            {
                version += assembly.GetName().Version.ToString() + ",";
            }
            else
            {
                version += ((AssemblyInformationalVersionAttribute)attrs[0]).InformationalVersion + ",";
            }
            
            sb.AppendLine(version);
          
            sb.AppendLine();
            sb.AppendLine();

            // The count is taken after "OTHER" was removed, so it matches the number of lines
            // written below.
            sb.AppendLine("Management Codes:," + accountIDs.Count);
            sb.AppendLine("Description,Code");

            // Both fields are quoted and start with an apostrophe so spreadsheets keep codes such
            // as 007 as text. Only the description has quotes doubled; a code containing a quote
            // would break the field.
            foreach (KeyValuePair<string, string> item in accountIDs)
                sb.AppendLine(string.Format("\"'{0}\",\"'{1}\"",
                    item.Value.Replace("\"", "\"\""), item.Key));

            try
            {
                // save to file ANSI
                File.WriteAllText(fileName, sb.ToString(), Encoding.Default);
            }
            catch (IOException ioe)
            {
                logger.Debug("Export(Accounting)->ExportToCSV IOException (trying to open file for writing)", ioe);
                throw new ExportException(ResourceService.GetString("exp_mes_write_access_deny"), ioe);
            }
            catch (Exception ex)
            {
                logger.Debug("Export(Accounting)->ExportToCSV Exception (trying to open file for writing)", ex);
                throw new ExportException(ResourceService.GetString("exp_mes_write_access_deny"), ex);
            }
        }

        /**
         * Export KXDriver management list with a progress window (LoadingWindow)
         */
        public static void ExportAccountIDListInKXDriverFormatWithProgressBar(Dictionary<string, string> accountIDs,
            string fileName)
        {
            // start background thread
            LoadingWindow loadingWindow = LoadingWindow.CreateProgress(CommonDeviceProperties.LocalizeManager.
                GetLocalized("caption_exporting"), true, false,
                new ProgressRoutineDelegateParams(ExportAccountIDListInKXDriverFormatThreadMethod),
                accountIDs);
            loadingWindow.AddParameter(fileName);
            loadingWindow.EnanleDetails = true;
            loadingWindow.ShowDialog();
        }

        /**
         * Export thread method
         */
        private static void ExportAccountIDListInKXDriverFormatThreadMethod(IProgressSender progSender, object[] prms)
        {
            // NEVER CATCH ThreadAbortException and NOT TRY TO CALL IT !!!!
            // It is catched by the system 
            try
            {
                logger.Debug("Export->ExportAccountIDListInKXDriverFormatThreadMethod (1) starting exporting");

                // it is necessery to choose proper parsing in cultures with 
                // currency separator == number decimal separator
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

                // prms[0] is the object given to CreateProgress and prms[1] the first AddParameter
                // value, so the order here must match the caller.
                Dictionary<string, string> accountIDs = (Dictionary<string, string>)prms[0];
                string fileName = (string)prms[1];

                string mesLocalized = CommonDeviceProperties.LocalizeManager.GetLocalized(
                    "mes_exporting_account_accountID");

                progSender.SendMessage(string.Format(ResourceService.GetString("com_mes_start_export_to_file"),
                    fileName), ProgressSenderIconList.Information);
                // The file is written completely before any per-account messages; a failure jumps
                // to the catch without listing IDs.
                ExportAccountIDListInKXDriverFormat(accountIDs, fileName);
                foreach (KeyValuePair<string, string> enabledID in accountIDs)
                    progSender.SendMessage(string.Format(mesLocalized, enabledID.Key),
                        ProgressSenderIconList.Information);

                progSender.SendMessage(ResourceService.GetString("com_mes_export_finished"),
                    ProgressSenderIconList.Information);

                // stop loading window
                progSender.SetHeaderText(ResourceService.GetString("com_mes_export_finished"));
                // ThreadFinished must be called on both paths, or the progress window stays open.
                progSender.ThreadFinished();

                logger.Debug("Export->ExportAccountIDListInKXDriverFormatThreadMethod (2) end exporting");
            }
            catch (Exception ex)
            {
                logger.Debug("Export->ExportAccountIDListInKXDriverFormatThreadMethod() Exception catch: ", ex);
                string message = ex is ExportException ? ex.Message :
                    ResourceService.GetString("exp_mes_unknown_error");
                progSender.SendMessage(message,
                    ProgressSenderIconList.Error);
                progSender.SendMessage(ResourceService.GetString("com_mes_export_failed"),
                    ProgressSenderIconList.Error);

                // stop loading window
                progSender.SetHeaderText(ResourceService.GetString("com_mes_export_failed"));
                progSender.ThreadFinished();
            }
        }

        /**
         * Export accounting data with a progress window (LoadingWindow)
         */
        public static void ExportAccountingInformationWithProgressBar(List<string> ids,
            string idOf, bool isDevice,
            string fileName, AccountingDataExportType dataExportType)
        {
            // Only .xml or .csv names, in any letter case, start an export; the type is later
            // chosen from the same extension.
            if (fileName.ToLower().EndsWith(".xml") || fileName.ToLower().EndsWith(".csv"))
            {
                // start background thread
                LoadingWindow loadingWindow = LoadingWindow.CreateProgress(CommonDeviceProperties.LocalizeManager.GetLocalized("caption_exporting"),
                    true, false,
                    new ProgressRoutineDelegateParams(ExportAccountingInformationThreadMethod),
                    ids);
                // Parameters are added in the order the thread method reads them: ids, idOf,
                // isDevice, fileName, dataExportType.
                loadingWindow.AddParameter(idOf);
                loadingWindow.AddParameter(isDevice);
                loadingWindow.AddParameter(fileName);
                loadingWindow.AddParameter(dataExportType);

                loadingWindow.EnanleDetails = true;
                loadingWindow.ShowDialog();
            }
            else
            {
                MessageBox.Show(CommonDeviceProperties.LocalizeManager.GetLocalized(
                    "mes_incorrect_filename_extension"));
            }
        }


        /**
         * Export accounting information to the file without a progress bar
         * @param ids identifiers of data for exporting
         * @param fileName file name for exporting data
         * @param dataExportType type of accounting data that will be exported
         */
        public static void ExportAccountingInformation(List<string> ids,
            string idOf, bool isDevice,
            string fileName, AccountingDataExportType dataExportType)
        {
            try
            {
                List<string> dataColumns = null;
                if (dataExportType == AccountingDataExportType.AccountingInformation)
                {
                    dataColumns = new List<string>(AccountInformationColumns);
                }
                else if (dataExportType == AccountingDataExportType.CounterInformation)
                {
                    dataColumns = new List<string>(CounterInformationColumns);
                }
                else
                    return;

                ExportType type = ExportType.XML;

                // Any name not ending in .csv is written as XML.
                if (fileName.ToLower().EndsWith(".xml"))
                    type = ExportType.XML;
                else if (fileName.ToLower().EndsWith(".csv"))
                    type = ExportType.CSV;

                // table header
                Dictionary<string, string> exportCaptions = new Dictionary<string, string>();
                foreach (string columnId in dataColumns)
                    exportCaptions.Add(columnId, CommonDeviceProperties.LocalizeManager.GetLocalized(columnId));

                List<Dictionary<string, object>> alternativeList = null;
                // CurrentOrder keeps the rows in the order of ids.
                ArrayList dataList = GetListByIds(ids, idOf, isDevice, out alternativeList, AccountingSortOrder.CurrentOrder);

                // An empty sheet name makes the XML worksheet name fall back to "Data".
                Instance.ExportToFile(type, fileName, dataList, exportCaptions, alternativeList, "");
            }
            catch (Exception ex)
            {
                logger.Debug("Export(Accounting)->ExportAccountingInformation(2) Exception catch: ", ex);
                // Rethrown unchanged so that the thread method can tell an ExportException apart.
                throw;
            }
        }

        /**
         * Export thread method
         */
        internal static void ExportAccountingInformationThreadMethod(IProgressSender progSender, object[] prms)
        {
            // NEVER CATCH ThreadAbortException and NOT TRY TO CALL IT !!!!
            // It is catched by the system 
            try
            {
                logger.Debug("Export->ExportAccountingInformationThreadMethod (1) starting exporting");

                // it is necessery to choose proper parsing in cultures with 
                // currency separator == number decimal separator
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

                // These casts match the AddParameter order in
                // ExportAccountingInformationWithProgressBar; a change there must be made here as
                // well.
                List<string> ids = (List<string>)prms[0];
                string idOf = (string)prms[1];
                bool isDevice = (bool)prms[2];

                string fileName = (string)prms[3];
                AccountingDataExportType dataExportType = (AccountingDataExportType)prms[4];

                string mesLocalized = CommonDeviceProperties.LocalizeManager.GetLocalized(
                    "mes_exporting_account_accountID");

                progSender.SendMessage(string.Format(ResourceService.GetString("com_mes_start_export_to_file"),
                    fileName), ProgressSenderIconList.Information);
                ExportAccountingInformation(ids, idOf, isDevice, fileName, dataExportType);
                foreach (string id in ids)
                    progSender.SendMessage(string.Format(mesLocalized, isDevice ? idOf : id),
                        ProgressSenderIconList.Information);

                progSender.SendMessage(ResourceService.GetString("com_mes_export_finished"),
                    ProgressSenderIconList.Information);

                // stop loading window
                progSender.SetHeaderText(ResourceService.GetString("com_mes_export_finished"));
                progSender.ThreadFinished();

                logger.Debug("Export->ExportAccountingInformationThreadMethod (2) end exporting");
            }
            catch (Exception ex)
            {
                logger.Debug("Export->ExportAccountingInformationThreadMethod() Exception catch: ", ex);
                string message = ex is ExportException ? ex.Message :
                    ResourceService.GetString("exp_mes_unknown_error");
                progSender.SendMessage(message,
                    ProgressSenderIconList.Error);
                progSender.SendMessage(ResourceService.GetString("com_mes_export_failed"),
                    ProgressSenderIconList.Error);

                // stop loading window
                progSender.SetHeaderText(ResourceService.GetString("com_mes_export_failed"));
                progSender.ThreadFinished();
            }
        }

        /**
         * Export list to the file
         * @param sFullPath export file full name
         * @param rows list of data rows
         * @param columns list of columns
         * @param sheetName sheet name
         */
        public void ExportToFile(ExportType type, string sFullPath,
            ArrayList rows, Dictionary<string, string> columns,
            List<Dictionary<string, object>> alternativeList, string sheetName)
        {
            // export to xml
            if (type == ExportType.XML)
                ExportToXML(sFullPath, rows, columns, alternativeList, sheetName);
            // export csv
            else if (type == ExportType.CSV)
                ExportToCSV(sFullPath, rows, columns, alternativeList);
        }

        /**
         * Export list to the file
         * @param sFullPath export file full name
         * @param rows list of data rows
         * @param columns list of columns
         * @param sheetName sheet name
         */
        public void ExportToFile(ExportType type, string sFullPath,
            ArrayList rows, Dictionary<string, string> columns, string sheetName)
        {
            // With no alternativeList, every cell value comes from the row itself.
            ExportToFile(type, sFullPath, rows, columns, null, sheetName);
        }

        /**
         * Export list to the file
         * @param sFullPath export file full name
         * @param rows list of data rows
         * @param columns list of columns
         */
        public void ExportToFile(ExportType type, string sFullPath,
            ArrayList rows, Dictionary<string, string> columns)
        {
            ExportToFile(type, sFullPath, rows, columns, null, null);
        }

        /**
        * Export to CSV file
        * @param sFullPath file path from export dialog
        * @param rows rows to export
        * @param columns columns to export
        * @param alternativeList data in alternative list will be used instead of rows 
        * if necessary
        */
        private void ExportToCSV(string sFullPath, ArrayList rows, Dictionary<string, string> columns,
            List<Dictionary<string, object>> alternativeList)
        {
            StreamWriter sw = null;
            try
            {
                // The separator follows the current culture's list separator (for example ";" in
                // cultures that use "," as decimal mark), so the file opens as columns in a
                // spreadsheet on the same locale. The header line is not quoted.
                string separator = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
                string escape = "\"";

                try
                {
                    sw = new StreamWriter(sFullPath, false, System.Text.Encoding.UTF8);
                }
                catch (IOException ioe)
                {
                    logger.Debug("Export(Accounting)->ExportToCSV IOException (trying to open file for writing)", ioe);
                    // if cannot access write file
                    throw new ExportException(ResourceService.GetString("exp_mes_write_access_deny"), ioe);
                }
                catch (Exception ex)
                {
                    logger.Debug("Export(Accounting)->ExportToCSV Exception (trying to open file for writing)", ex);
                    // if cannot access write file
                    throw new ExportException(ResourceService.GetString("exp_mes_write_access_deny"), ex);
                }

                //CSV header line
                int count = columns.Count;
                int i = 0;
                foreach (KeyValuePair<string, string> entry in columns)
                {
                    string value = entry.Value;
                    if (string.IsNullOrEmpty(value))
                        value = entry.Key;
                    sw.Write(value);
                    // The separator goes between fields only; with three columns, two separators
                    // are written and none trails.
                    if (i < count - 1)
                        sw.Write(separator);
                    i++;
                }
                sw.Write(sw.NewLine);

                // table data
                DataRow row = null;
                int jj = 0;
                foreach (object obj in rows)
                {
                    Dictionary<string, object> alternativeData = null;
                    // alternativeList must hold at least as many entries as rows; jj counts rows
                    // skipped by the DataRow check as well, so a skipped row still uses up its
                    // entry.
                    if (alternativeList != null)
                        alternativeData = alternativeList[jj];

                    row = obj as DataRow;
                    // Entries that are not DataRow are left out of the file without notice.
                    if (row == null)
                    {
                        continue;
                    }

                    string device_id = string.Empty;
                    if (row.Table.Columns.Contains("DEVICE_ID"))
                    {
                        if (!Convert.IsDBNull(row["DEVICE_ID"]))
                            device_id = row["DEVICE_ID"].ToString();
                    }

                    int j = 0;
                    foreach (string columnID in columns.Keys)
                    {
                        string data = string.Empty;

                        object alternativeObj = null;
                        // A value from alternativeData wins over the row, so device columns such
                        // as MODEL_NAME, IP_ADDRESS and HOST_NAME come from the device lookup and
                        // not from the counter table.
                        if (alternativeData != null && alternativeData.TryGetValue(
                            columnID, out alternativeObj))
                        {
                            // in case of alternative value
                            data = alternativeObj.ToString().Replace("\"", "\"\"");
                        }
                        else
                        {
                            // as it is stored in memory DB
                            if (!Convert.IsDBNull(row[columnID]))
                            {
                                object cellValue = row[columnID];

                                // Status values arrive as decimal from the memory DB and are shown
                                // as localized text; any other type goes through the generic
                                // formatter.
                                if (columnID == "ACCOUNT_STATUS_INT" && cellValue is decimal)
                                    data = AccountInfo.AccountInfo.GetAccountStatusLocalizedByInt((int)(decimal)cellValue);
                                else
                                    data = AccountInfo.AccountInfo.Instance.
                                        GetFormatedDataStringAlternative(columnID, device_id, cellValue.ToString());

                                if (data != null)
                                    data = data.Replace("\"", "\"\"");
                            }
                        }

                        // Every data cell is quoted; an embedded quote was doubled above.
                        sw.Write(escape + data + escape);
                        if (j < count - 1)
                            sw.Write(separator);
                        j++;
                    }

                    sw.Write(sw.NewLine);
                    jj++;
                }

                // On an exception after opening, the catch below closes the stream.
                sw.Close();
            }
            catch (Exception ex)
            {
                if (sw != null)
                    sw.Close();

                // Write-access failures keep their specific message; anything else becomes the
                // generic unknown-error message.
                if (ex is ExportException)
                {
                    logger.Debug("Export(Accounting)->ExportToCSV Rethrow exception ", ex);
                    throw ex;
                }

                logger.Debug("Export(Accounting)->ExportToCSV Exception catch ", ex);
                throw new ExportException(ResourceService.GetString("exp_mes_unknown_error"), ex);
            }
        }

        /**
        * Export to Excel XML file
        * @param sFullPath file path from export dialog
        * @param rows rows to export
        * @param columns columns to export
        * @param alternativeList data in alternative list will be used instead of rows 
        * if necessary
        */
        private void ExportToXML(string sFullPath, ArrayList rows, Dictionary<string, string> columns,
            List<Dictionary<string, object>> alternativeList, string sheetName)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(ExcelHeader());
                sb.Append(ExcelWorkSheetOptions());

                // An empty or null sheet name falls back to "Data", which is what the headless
                // export with "" ends up using.
                if (string.IsNullOrEmpty(sheetName))
                    sheetName = "Data";

                // '*' and '?' are not allowed in worksheet names, so they are replaced with '-'.
                sheetName = sheetName.Replace('*', '-').Replace('?', '-');

                sb.Append("<Worksheet ss:Name=\"" + System.Security.SecurityElement.Escape(sheetName) + "\">");

                sb.Append("<Table>");

                // One fixed-width Column element per exported column, matching the cells written
                // per row.
                for (int i = 0; i < columns.Count; i++)
                {
                    sb.Append("<Column ss:autoFitWidth=\"1\" ss:Width=\"100\">");
                    sb.Append("</Column>");
                }

                sb.Append("<Row ss:AutoFitHeight=\"1\" >\n");
                foreach (KeyValuePair<string, string> entry in columns)
                {
                    string key = entry.Key;
                    string value = entry.Value;
                    // A column with no localized caption shows its column ID as the header.
                    if (string.IsNullOrEmpty(value))
                        value = key;
                    sb.Append("<Cell><Data ss:Type=\"String\">");
                    sb.Append(System.Security.SecurityElement.Escape(value));
                    sb.Append("</Data></Cell>\n");
                }
                sb.Append("</Row>\n");

                DataRow row = null;
                int jj = 0;
                foreach (object obj in rows)
                {
                    Dictionary<string, object> alternativeData = null;
                    if (alternativeList != null)
                        alternativeData = alternativeList[jj];

                    row = obj as DataRow;
                    if (row == null)
                    {
                        continue;
                    }

                    string device_id = string.Empty;
                    if (row.Table.Columns.Contains("DEVICE_ID"))
                    {
                        if (!Convert.IsDBNull(row["DEVICE_ID"]))
                            device_id = row["DEVICE_ID"].ToString();
                    }

                    sb.Append("<Row ss:AutoFitHeight=\"1\" >\n");
                    foreach (string columnID in columns.Keys)
                    {
                        string data = string.Empty;
                        object alternativeObj = null;
                        
                        if (alternativeData != null && alternativeData.TryGetValue(
                            columnID, out alternativeObj))
                        {
                            // in case of alternative value
                            data = System.Security.SecurityElement.Escape(alternativeObj.ToString());
                        }
                        else
                        {
                            // as it is stored in memory DB
                            if (!Convert.IsDBNull(row[columnID]))
                            {
                                object cellValue = row[columnID];

                                if (columnID == "ACCOUNT_STATUS_INT" && cellValue is decimal)
                                    data = AccountInfo.AccountInfo.GetAccountStatusLocalizedByInt((int)(decimal)cellValue);
                                else
                                    data = AccountInfo.AccountInfo.Instance.
                                        GetFormatedDataStringAlternative(columnID, device_id, cellValue.ToString());

                                if (data != null)
                                    data = System.Security.SecurityElement.Escape(data);
                            }
                        }
                        
                        sb.Append("<Cell><Data ss:Type=\"String\">");
                        sb.Append(data);
                        sb.Append("</Data></Cell>\n");
                    }
                    sb.Append("</Row>\n");
                    jj++;
                }

                sb.Append("</Table>");
                sb.Append("</Worksheet>");
                sb.Append("</Workbook>\n");

                try
                {
                    // The old file is deleted first because the writer below opens in append mode;
                    // without the delete, a second export would be added after the end of the
                    // previous workbook. Deleting a file that does not exist does not throw.
                    File.Delete(sFullPath);

                    // Written as UTF-16 to agree with the header, which declares no encoding.
                    StreamWriter sw = new StreamWriter(sFullPath, true, System.Text.Encoding.Unicode);
                    sw.Write(sb.ToString());
                    sw.Close();
                }
                catch (IOException ioe)
                {
                    logger.Debug("Export(Accounting)->ExportToXML IOException (trying to open file for writing)", ioe);
                    throw new ExportException(ResourceService.GetString("exp_mes_write_access_deny"), ioe);
                }
                catch (Exception ex)
                {
                    logger.Debug("Export(Accounting)->ExportToXML Exception (trying to open file for writing)", ex);
                    throw new ExportException(ResourceService.GetString("exp_mes_write_access_deny"), ex);
                }
            }
            catch (Exception ex)
            {
                // This shows an error box on top of the message the callers show themselves, and
                // it runs on the progress thread too when called from there.
                MessageBox.Show(ResourceService.GetString("export_to_file_error"), Configuration.ProductLabel);

                if (ex is ExportException)
                {
                    logger.Debug("Export(Accounting)->ExportToXML Rethrow exception ", ex);
                    throw ex;
                }

                logger.Debug("Export(Accounting)->ExportToXML Exception catch ", ex);
                throw new ExportException(ResourceService.GetString("exp_mes_unknown_error"), ex);
            }
        }

        /**
         * Excel xml header
         */
        private string ExcelHeader()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<?xml version=\"1.0\"?>\n");
            sb.Append("<?mso-application progid=\"Excel.Sheet\"?>\n");
            sb.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" ");
            sb.Append("xmlns:o=\"urn:schemas-microsoft-com:office:office\" ");
            sb.Append("xmlns:x=\"urn:schemas-microsoft-com:office:excel\" ");
            sb.Append("xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\" ");
            sb.Append("xmlns:html=\"http://www.w3.org/TR/REC-html40\">\n");
            sb.Append("<DocumentProperties xmlns=\"urn:schemas-microsoft-com:office:office\">");
            sb.Append("<Author>" + "exporter@example.com" + "</Author>");
            sb.Append("</DocumentProperties>");
            sb.Append("<ExcelWorkbook xmlns=\"urn:schemas-microsoft-com:office:excel\">\n");
            sb.Append("<ProtectStructure>False</ProtectStructure>\n");
            sb.Append("<ProtectWindows>False</ProtectWindows>\n");
            sb.Append("</ExcelWorkbook>\n");

            return sb.ToString();
        }

        /**
         * Excel worksheet options
         */
        private string ExcelWorkSheetOptions()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(
                "\n<WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\">\n" +
                "<Selected/>\n " +
                "</WorksheetOptions>\n"
             );

            return sb.ToString();
        }

        private ArrayList GetDataRowList(IList list)
        {
            ArrayList dataList = new ArrayList();

            for (int i = 0; i < list.Count; i++)
            {
                // Every item must be a DataRowView; anything else throws InvalidCastException.
                DataRow row = ((DataRowView)list[i]).Row;
                dataList.Add(row);
            }

            return dataList;
        }

        /**
        * Return reduced DataRow object with server data organized in operation
        * by device
        * @param ids device IDs (device serial number or device IP address)
        * @return reduced DataRow object with server data organized in operation by device
        */
        private static ArrayList GetListByIds(List<string> ids, bool isDevice,
            out List<Dictionary<string, object>> alternativeList)
        {
            // With idOf null, rows are selected by the ids list and sorted in the default order.
            return GetListByIds(ids, null, isDevice, out alternativeList);
        }

        /**
        * Return reduced DataRow object with server data organized in operation
        * by device
        * @param ids device IDs (device serial number or device IP address)
        * @param isDevice if data should be select by device or by accounting
        * @return reduced DataRow object with server data organized in operation by device
        */
        private static ArrayList GetListByIds(List<string> ids, string idOf,
            bool isDevice, out List<Dictionary<string, object>> alternativeList)
        {
            return GetListByIds(ids, idOf, isDevice, out alternativeList, AccountingSortOrder.Default);
        }

        /**
        * Return reduced DataRow object with server data organized in operation
        * by device
        * @param ids device IDs (device serial number or device IP address)
        * @param isDevice if data should be select by device or by accounting
        * @return reduced DataRow object with server data organized in operation by device
        */
        private static ArrayList GetListByIds(List<string> ids, string idOf, bool isDevice,
            out List<Dictionary<string, object>> alternativeList, AccountingSortOrder sortOrder)
        {
            ArrayList resultDataRows = new ArrayList();
            alternativeList = new List<Dictionary<string, object>>();
            // data for sorting DataRows
            Dictionary<string, Dictionary<string, object>> sortingData
                = new Dictionary<string, Dictionary<string, object>>();

            List<KeyValuePair<long, KeyValuePair<object, object>>> unsortedList =
                new List<KeyValuePair<long, KeyValuePair<object, object>>>();
            /**
             * Holds accounting values from device_counter database organized by DeviceID, 
             * the db may have more than one row with same DeviceID for different AccountIDs but 
             * one AccountId row counters set is always different than any of the other AccountId 
             * sets counters for the same device_id row
             */
            DataTable counterData = null;

            // counter ID entry may exist for one-devices related to non-existing 
            // accounting ID.
            // to get such entries request 
            // accounting data organizatized by entered ACCOUNT_ID
            if (idOf != null)
            {
                // by device
                if (isDevice)
                    counterData = AccountInfoMemoryDB.GetCountersByAccountID(idOf);
                // by account
                else
                    counterData = AccountInfoMemoryDB.GetDeviceCounters(idOf);
            }
            // entry ID do exists on the server
            else
            {
                // by device
                if (isDevice)
                    counterData = AccountInfoMemoryDB.GetDevicesCounters(ids);
                // by account
                else
                    counterData = AccountInfoMemoryDB.GetCountersByAccountIDs(ids);
            }

            // IndexOf returns -1 for a missing column, and indexing a row with -1 throws, so the
            // counter table must carry both DEVICE_ID and ACCOUNT_ID.
            int device_idIndx = counterData.Columns.IndexOf("DEVICE_ID");
            int account_idIndx = counterData.Columns.IndexOf("ACCOUNT_ID");
            int idIndx = 0;
            int idOfIndx = 0;
            // we have to find needed index
            if (isDevice)
            {
                // by printer
                idIndx = device_idIndx;
                idOfIndx = account_idIndx;
            }
            else
            {
                // by account
                idIndx = account_idIndx;
                idOfIndx = device_idIndx;
            }
            // iterating trough printers
            foreach (DataRow row in counterData.Rows)
            {
                // apply filter if we have idOf parameter (!need to filter!)
                if (!string.IsNullOrEmpty(idOf))
                {
                    // compare the item of the idOf column
                    object rowIdOf = row[idOfIndx];

                    // wrong entry
                    if (!(rowIdOf is string))
                        continue;

                    // not our entity
                    if (idOf != (string)rowIdOf)
                        continue;
                }

                object idValue = row[idIndx];
                // wrong entry
                if (!(idValue is string))
                    continue;

                string id = (string)idValue;

                if (ids.Contains(id))
                {
                    // This cast assumes DEVICE_ID holds a string whenever the id column matched; a
                    // DBNull device ID here throws InvalidCastException.
                    string device_id = (string)row[device_idIndx];

                    Dictionary<string, object> sortData = null;
                    // Device properties are looked up once per device and the same dictionary
                    // instance is shared by every row of that device, so changing one entry
                    // changes it for all of that device's rows.
                    if (!sortingData.TryGetValue(device_id, out sortData))
                    {
                        sortData = new Dictionary<string, object>();
                        sortData["IP_ADDRESS"] =
                            AccountInfo.AddRemove.DeviceContent.GetDeviceProperty(device_id, "IP_ADDRESS");
                        sortData["MODEL_NAME"] =
                            AccountInfo.AddRemove.DeviceContent.GetDeviceProperty(device_id, "MODEL_NAME");
                        sortData["HOST_NAME"] =
                            AccountInfo.AddRemove.DeviceContent.GetDeviceProperty(device_id, "HOST_NAME");
                        sortData["IP_ADDRESS_FOR_SORTING"] =
                            AccountInfo.AddRemove.DeviceContent.GetDeviceProperty(device_id,
                            "IP_ADDRESS_FOR_SORTING");
                        sortingData[device_id] = sortData;
                    }
                    // alternativeList gets one entry per accepted row, in the same order as
                    // resultDataRows; the writers read alternativeList[jj] by row position, so the
                    // two lists must always grow and be rebuilt together.
                    alternativeList.Add(sortData);

                    resultDataRows.Add(row);
                }
            }

            // sort DataRows if need
            if (sortOrder == AccountingSortOrder.Default)
            {
                int ii = 0;

                foreach (DataRow row in resultDataRows)
                {
                    Dictionary<string, object> sortData = alternativeList[ii];

                    object accountId = row[account_idIndx];

                    if (!(accountId is string))
                    {
                        // logging of this situation is important for
                        // programmer while acceptance testing
                        logger.Debug("Export(Accounting)->GetListByIds Sorting. found non string account ID");
                        // Stopping here leaves unsortedList shorter than resultDataRows, which
                        // turns off the sort below.
                        break;
                    }

                    // The key comes from the account ID, so rows group by account; ties fall back
                    // to model name, then the address sorting string.
                    unsortedList.Add(new KeyValuePair<long, KeyValuePair<object, object>>(
                        AccountInfo.AccountInfo.GenerateSortingValueByAccountID((string)accountId),
                        new KeyValuePair<object, object>(row, sortData)));

                    ii++;
                }
            }
            else if (sortOrder == AccountingSortOrder.CurrentOrder)
            {
                int ii = 0;
                foreach (DataRow row in resultDataRows)
                {
                    Dictionary<string, object> sortData = alternativeList[ii];

                    object accountId = row[account_idIndx];
                    if (!(accountId is string))
                    {
                        // logging of this situation is important for
                        // programmer while acceptance testing
                        logger.Debug("Export(Accounting)->GetListByIds Sorting. found non string account ID");
                        break;
                    }

                    // Rows are ranked by where their account ID sits in ids, so the file follows
                    // the caller's order. An account ID not in ids gets -1 and sorts first.
                    long index = ids.IndexOf((string)accountId);
                    unsortedList.Add(new KeyValuePair<long, KeyValuePair<object, object>>(
                        index,
                        new KeyValuePair<object, object>(row, sortData)));

                    ii++;
                }
            }

            // When sortOrder is neither Default nor CurrentOrder, unsortedList stays empty and this
            // check passes only for an empty result, so rows keep the order of counterData.
            if (resultDataRows.Count == unsortedList.Count)
            {
                // Sorting runs only when every collected row got a key; an early break on a
                // non-string account ID leaves the counts unequal, so rows stay in collection
                // order. List.Sort is not stable, so rows equal on key, model name and sorting
                // address may come out in any order.
                unsortedList.Sort(delegate(KeyValuePair<long, KeyValuePair<object, object>> x,
                   KeyValuePair<long, KeyValuePair<object, object>> y)
                {
                    int retVal = x.Key.CompareTo(y.Key);

                    if (retVal == 0)
                    {
                        Dictionary<string, object> sortData1 = x.Value.Value as Dictionary<string, object>;
                        Dictionary<string, object> sortData2 = y.Value.Value as Dictionary<string, object>;

                        if (sortData1 == null || sortData2 == null)
                            return retVal;

                        string str1 = sortData1["MODEL_NAME"] as string;
                        string str2 = sortData2["MODEL_NAME"] as string;

                        if (str1 != null && str2 != null)
                        {
                            retVal = str1.CompareTo(str2);

                            if (retVal != 0)
                                return retVal;
                        }

                        str1 = sortData1["IP_ADDRESS_FOR_SORTING"] as string;
                        str2 = sortData2["IP_ADDRESS_FOR_SORTING"] as string;

                        if (str1 != null && str2 != null)
                            retVal = str1.CompareTo(str2);
                    }

                    return retVal;
                });

                resultDataRows.Clear();
                alternativeList.Clear();

                foreach (KeyValuePair<long, KeyValuePair<object, object>> entry in unsortedList)
                {
                    resultDataRows.Add(entry.Value.Key);
                    alternativeList.Add(entry.Value.Value as Dictionary<string, object>);
                }
            }

            return resultDataRows;
        }

        /**
         * Get enabled account IDs from device counters table
         * @param ids selected devices identifiers
         * @param isDevice indicates is identifiers devices or accounts 
         * @return dictionary with <account ID, account name> entities
         */
        private Dictionary<string, string> GetAccountIDs(List<string> ids, bool isDevice)
        {
            Dictionary<string, string> enabledIDs = new Dictionary<string, string>();

            DataTable data = null;

            if (isDevice)
                data = AccountInfoMemoryDB.GetDevicesCounters(ids);
            else
                data = AccountInfoMemoryDB.GetCountersByAccountIDs(ids);

            int device_idIndx = data.Columns.IndexOf("DEVICE_ID");
            int account_idIndx = data.Columns.IndexOf("ACCOUNT_ID");
            int account_nameIndx = data.Columns.IndexOf("ACCOUNT_NAME");
            int idIndx = 0;
            // we have to find needed index
            if (isDevice)
            {
                // by printer
                idIndx = device_idIndx;
            }
            else
            {
                // by account
                idIndx = account_idIndx;
            }
            // iterating trough printers
            foreach (DataRow row in data.Rows)
            {
                object idValue = row[idIndx];
                // wrong entry
                if (!(idValue is string))
                    continue;

                string id = (string)idValue;

                if (ids.Contains(id))
                {
                    // ACCOUNT_ID must be a string in every matching row, or this cast throws.
                    string account_id = (string)row[account_idIndx];
                    string account_name = "";
                    if (row[account_nameIndx] is string)
                        account_name = (string)row[account_nameIndx];

                    // The first name found for an account ID is kept; later rows for the same ID
                    // are ignored.
                    if (!enabledIDs.ContainsKey(account_id))
                        enabledIDs[account_id] = account_name;
                }
            }

            return enabledIDs;
        }

        /**
         * Current/active view name
         */
        private string GetCurrentViewName()
        {
            if (Workbench.WorkbenchForm.Instance.SelectedQuickView != null)
            {
                return Workbench.WorkbenchForm.Instance.SelectedQuickView.ViewName;
            }
            else
            {
                // ActiveManagerView is checked, but SelectedManagerView is read; the name comes
                // from the selected view.
                if (Workbench.WorkbenchForm.Instance.ActiveManagerView != null)
                {
                    return Workbench.WorkbenchForm.Instance.SelectedManagerView.ViewName;
                }
                else
                    return Workbench.WorkbenchForm.Instance.ApplicationName;
            }
        }

        /**
         * Return XML filter Description
         * @return XML filter Description
         */
        public static string GetXmlFilter()
        {
            // Each filter is a "description|pattern" pair, so the two can be joined with "|" into
            // one dialog filter.
            return ResourceService.GetString("xml_file_filter") + "|*.xml";
        }

        /**
         * Return CSV filter Description
         * @return CSV filter Description
         */
        public static string GetCsvFilter()
        {
            return ResourceService.GetString("csv_file_filter") + "|*.csv";
        }
    }
}
