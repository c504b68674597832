/*
 * Defines a typed DataSet with one table, CustomBox, holding four string columns for a box's
 * number, name, password and user name, and two bool columns for the shared and require-password
 * flags. Its overrides make the table create CustomBoxRow objects, whose properties read and write
 * those cells by column name.
 */
using System;
using System.Data;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.CustomBox
{
    /// <summary>
    /// The custom box list's grid data: the table CustomBox, one row per box.
    /// </summary>
    public class CustomBoxDataSet : DataSet
    {
        public CustomBoxDataSet()
        {
            DataSetName = "CustomBoxDataSet";
            Tables.Add(new CustomBoxDataTable());
        }

        public class CustomBoxDataTable : DataTable
        {
            public CustomBoxDataTable()
                : base("CustomBox")
            {
                Columns.Add("BoxNumber", typeof(string));
                Columns.Add("BoxName", typeof(string));
                Columns.Add("BoxPassword", typeof(string));
                Columns.Add("UserName", typeof(string));
                // These two columns are typed bool, so a new row's DBNull in them makes the
                // getter's cast throw; set them before reading.
                Columns.Add("SharedBox", typeof(bool));
                Columns.Add("RequirePassword", typeof(bool));
            }

            protected override Type GetRowType()
            {
                return typeof(CustomBoxRow);
            }

            /// <summary>
            /// Used for NewRow and for rows loaded into the table. Returning CustomBoxRow is what
            /// lets callers cast any row of this table to it, and it must agree with GetRowType.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CustomBoxRow(builder);
            }
        }

        public class CustomBoxRow : DataRow
        {
            internal CustomBoxRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// Property names match column names, and each getter and setter names its column as a
            /// string, so renaming a column means changing both strings.
            /// </summary>
            public string BoxNumber
            {
                get { return (string) this["BoxNumber"]; }
                set { this["BoxNumber"] = value; }
            }

            public string BoxName
            {
                get { return (string) this["BoxName"]; }
                set { this["BoxName"] = value; }
            }

            public string BoxPassword
            {
                get { return (string) this["BoxPassword"]; }
                set { this["BoxPassword"] = value; }
            }

            public string UserName
            {
                get { return (string) this["UserName"]; }
                set { this["UserName"] = value; }
            }

            public bool SharedBox
            {
                get { return (bool) this["SharedBox"]; }
                set { this["SharedBox"] = value; }
            }

            public bool RequirePassword
            {
                get { return (bool) this["RequirePassword"]; }
                set { this["RequirePassword"] = value; }
            }
        }
    }
}
