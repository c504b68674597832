/*
 * Defines a typed DataSet with one table, UserNames, whose three string columns LoginUserName,
 * UserPassword and UserName are read and written through properties of the nested row class. The
 * table's two overrides make NewRow, and rows loaded into the table, produce UserNamesRow objects,
 * so any row of the table can be cast to that type.
 */
using System;
using System.Data;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard.InstallationGUI.AdministratorSettings
{
    /// <summary>
    /// The login user list's grid data: the table UserNames, one row per login user.
    /// </summary>
    public class AdministrationSettingsDataSet : DataSet
    {
        public AdministrationSettingsDataSet()
        {
            DataSetName = "AdministrationSettingsDataSet";
            Tables.Add(new UserNamesDataTable());
        }

        public class UserNamesDataTable : DataTable
        {
            public UserNamesDataTable()
                : base("UserNames")
            {
                Columns.Add("LoginUserName", typeof(string));
                Columns.Add("UserPassword", typeof(string));
                Columns.Add("UserName", typeof(string));
            }

            protected override Type GetRowType()
            {
                return typeof(UserNamesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new UserNamesRow(builder);
            }
        }

        public class UserNamesRow : DataRow
        {
            internal UserNamesRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// Every getter casts the cell straight to string, so a cell still holding DBNull
            /// throws InvalidCastException; set all three columns before reading a row.
            /// </summary>
            public string LoginUserName
            {
                get { return (string) this["LoginUserName"]; }
                set { this["LoginUserName"] = value; }
            }

            public string UserPassword
            {
                get { return (string) this["UserPassword"]; }
                set { this["UserPassword"] = value; }
            }

            public string UserName
            {
                get { return (string) this["UserName"]; }
                set { this["UserName"] = value; }
            }
        }
    }
}
