/*
 * Builds the zip code search DataSet with its single table. The columns are added in a fixed
 * order, so their ordinals do not change.
 */
using System;
using System.Data;

namespace ChurchManager.Library
{
    /// <summary>Typed DataSet of the zip code search.</summary>
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    public partial class DsAddressZipCode : DataSet
    {
        public DsAddressZipCode()
        {
            DataSetName = "DsAddressZipCode";
            Tables.Add(new ZIPCODE_KORDataTable());
        }

        [Serializable]
        public partial class ZIPCODE_KORDataTable : DataTable
        {
            public ZIPCODE_KORDataTable() : base("ZIPCODE_KOR")
            {
                Columns.Add("ADDRESS", typeof(string));
                Columns.Add("DONG", typeof(string));
                Columns.Add("GUGUN", typeof(string));
                Columns.Add("RI", typeof(string));
                Columns.Add("SIDO", typeof(string));
                Columns.Add("ZIPCODE", typeof(string));
                // The three GRID_ columns are typed object and added last. They accept any value
                // without conversion and come after the six string columns by ordinal.
                Columns.Add("GRID_ZIP", typeof(object));
                Columns.Add("GRID_ZIP_F", typeof(object));
                Columns.Add("GRID_ZIP_L", typeof(object));
            }

            /// <summary>
            /// Returning the derived type makes Clone and Copy of this table produce a
            /// ZIPCODE_KORDataTable instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new ZIPCODE_KORDataTable();
            }
        }
    }
}
