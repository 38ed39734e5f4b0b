/*
 * Builds a DataSet with one TABLE_LIST table whose single string column, TABLE_NAME, holds one
 * table name per row.
 */
using System;
using System.Data;

namespace ChurchManager.Library
{
    /// <summary>Typed DataSet of the table list that the database check reads.</summary>
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    public partial class DsCmdHelper_Db_INIT : DataSet
    {
        public DsCmdHelper_Db_INIT()
        {
            DataSetName = "DsCmdHelper_Db_INIT";
            Tables.Add(new TABLE_LISTDataTable());
        }

        [Serializable]
        public partial class TABLE_LISTDataTable : DataTable
        {
            public TABLE_LISTDataTable() : base("TABLE_LIST")
            {
                Columns.Add("TABLE_NAME", typeof(string));
            }

            /// <summary>
            /// Clone and Copy create the new table through this override, so copies stay
            /// TABLE_LISTDataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new TABLE_LISTDataTable();
            }
        }
    }
}
