/*
 * Defines a typed DataSet that holds one table, DataTable1, with 21 columns created in a fixed
 * order so that rows can be added by position and read by column index. The constructor creates
 * the table and registers it in Tables. The DataTable1 property returns that same instance, so
 * rows added through it belong to the set.
 */
using System;
using System.Data;

namespace SELLELOR.Applications.FrontPanelTemplate
{
    /// <summary>
    /// The workflow list of the template dialog: one row of DataTable1 per workflow of the device.
    /// </summary>
    public class WorkflowSettingsDataSet : DataSet
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so DataTable1 always returns the
        /// table held in Tables.
        /// </summary>
        private DataTable1DataTable tableDataTable1;

        public WorkflowSettingsDataSet()
        {
            DataSetName = "WorkflowSettingsDataSet";
            tableDataTable1 = new DataTable1DataTable();
            // Registering the table in Tables makes dataset-wide operations such as Clear or
            // WriteXml include its rows.
            Tables.Add(tableDataTable1);
        }

        public DataTable1DataTable DataTable1
        {
            get { return tableDataTable1; }
        }

        /// <summary>
        /// The columns in the order the dialog reads and writes them by index (0 to 20).
        /// </summary>
        public class DataTable1DataTable : DataTable
        {
            public DataTable1DataTable()
                : base("DataTable1")
            {
                // The order of these Add calls fixes the column indexes: WorkflowNumber is 0,
                // Password 4, AccessRadio 9, AccessPermission 18, Registered 19 and Comment 20.
                // Inserting or moving a line shifts every later index.
                Columns.Add("WorkflowNumber", typeof(int));
                Columns.Add("WorkflowName", typeof(string));
                Columns.Add("OwnerName", typeof(string));
                Columns.Add("AccessSetting", typeof(string));
                Columns.Add("Password", typeof(string));
                Columns.Add("IPAddress", typeof(string));
                Columns.Add("ShareFolder", typeof(string));
                Columns.Add("LoginUserName", typeof(string));
                Columns.Add("LoginPassword", typeof(string));
                Columns.Add("AccessRadio", typeof(int));
                Columns.Add("Resolution", typeof(int));
                Columns.Add("FileName", typeof(string));
                Columns.Add("OutputByPage", typeof(int));
                Columns.Add("ContinuousScan", typeof(int));
                Columns.Add("FileTypeBW", typeof(int));
                Columns.Add("OriginalQualityBW", typeof(int));
                Columns.Add("FileTypeColor", typeof(int));
                Columns.Add("QualityColor", typeof(int));
                Columns.Add("AccessPermission", typeof(string));
                Columns.Add("Registered", typeof(bool));
                Columns.Add("Comment", typeof(string));
            }

            /// <summary>
            /// The arguments are passed to Rows.Add positionally, and it matches values to columns
            /// by order only, so this parameter list must keep the constructor's column order. A
            /// value that does not convert to its column's type makes Rows.Add throw. The new row
            /// is already in the table when it is returned.
            /// </summary>
            public DataRow AddDataTable1Row(int WorkflowNumber, string WorkflowName, string OwnerName, string AccessSetting,
                string Password, string IPAddress, string ShareFolder, string LoginUserName, string LoginPassword,
                int AccessRadio, int Resolution, string FileName, int OutputByPage, int ContinuousScan,
                int FileTypeBW, int OriginalQualityBW, int FileTypeColor, int QualityColor,
                string AccessPermission, bool Registered, string Comment)
            {
                return Rows.Add(WorkflowNumber, WorkflowName, OwnerName, AccessSetting, Password, IPAddress, ShareFolder,
                    LoginUserName, LoginPassword, AccessRadio, Resolution, FileName, OutputByPage, ContinuousScan,
                    FileTypeBW, OriginalQualityBW, FileTypeColor, QualityColor, AccessPermission, Registered, Comment);
            }
        }
    }
}
