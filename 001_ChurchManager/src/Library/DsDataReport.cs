/*
 * Defines the DataSet behind the income and expense reports: three tables given fixed columns in
 * the constructor and reached through typed properties. The income table and the expense table
 * each hold a decimal ex_Amount per row, along with an account, an account path and three
 * code/text pairs. The combined table places an income side and an expense side next to each other
 * under in_ and out_ prefixes, with a column_type string and a remark for each side.
 */
using System;
using System.Data;

namespace ChurchManager.Library
{
    /// <summary>Typed DataSet of the income and expense reports.</summary>
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    public partial class DsDataReport : DataSet
    {
        /// <summary>
        /// The properties below look tables up by the names set in each table's own constructor.
        /// Renaming only one side makes a property get null, and the cast then passes that null
        /// through.
        /// </summary>
        public DsDataReport()
        {
            DataSetName = "DsDataReport";
            Tables.Add(new Finance_In_StaticDataTable());
            Tables.Add(new Finance_Out_StaticDataTable());
            Tables.Add(new Finance_InOut_StaticDataTable());
        }

        /// <summary>
        /// Tables[name] returns the instance added in the constructor, and the cast succeeds for as
        /// long as that instance stays in the collection.
        /// </summary>
        public Finance_In_StaticDataTable Finance_In_Static { get { return (Finance_In_StaticDataTable)Tables["Finance_In_Static"]; } }

        public Finance_Out_StaticDataTable Finance_Out_Static { get { return (Finance_Out_StaticDataTable)Tables["Finance_Out_Static"]; } }

        public Finance_InOut_StaticDataTable Finance_InOut_Static { get { return (Finance_InOut_StaticDataTable)Tables["Finance_InOut_Static"]; } }

        [Serializable]
        public partial class Finance_In_StaticDataTable : DataTable
        {
            public Finance_In_StaticDataTable() : base("Finance_In_Static")
            {
                // Only ex_Amount is typed, as decimal. The other columns are object and store
                // values as given, so the c1 to c3 code and text columns keep whatever type the
                // filler supplies.
                Columns.Add("ex_Amount", typeof(decimal));
                Columns.Add("ex_Account", typeof(object));
                Columns.Add("ex_Account_path", typeof(object));
                Columns.Add("ex_Type", typeof(object));
                Columns.Add("c1_code", typeof(object));
                Columns.Add("c2_code", typeof(object));
                Columns.Add("c3_code", typeof(object));
                Columns.Add("c1_text", typeof(object));
                Columns.Add("c2_text", typeof(object));
                Columns.Add("c3_text", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                return new Finance_In_StaticDataTable();
            }
        }

        [Serializable]
        public partial class Finance_Out_StaticDataTable : DataTable
        {
            public Finance_Out_StaticDataTable() : base("Finance_Out_Static")
            {
                // Unlike the income table, this table has no ex_Type column; the other columns
                // match.
                Columns.Add("ex_Amount", typeof(decimal));
                Columns.Add("ex_Account", typeof(object));
                Columns.Add("ex_Account_path", typeof(object));
                Columns.Add("c1_code", typeof(object));
                Columns.Add("c2_code", typeof(object));
                Columns.Add("c3_code", typeof(object));
                Columns.Add("c1_text", typeof(object));
                Columns.Add("c2_text", typeof(object));
                Columns.Add("c3_text", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                return new Finance_Out_StaticDataTable();
            }
        }

        [Serializable]
        public partial class Finance_InOut_StaticDataTable : DataTable
        {
            public Finance_InOut_StaticDataTable() : base("Finance_InOut_Static")
            {
                // The in_ columns repeat the income table's columns, including in_ex_type, and the
                // out_ columns repeat the expense table's columns. One row can therefore carry an
                // income entry and an expense entry side by side, with column_type as a string
                // tag.
                Columns.Add("column_type", typeof(string));
                Columns.Add("in_ex_Account", typeof(object));
                Columns.Add("in_ex_Account_path", typeof(object));
                Columns.Add("in_ex_Amount", typeof(decimal));
                Columns.Add("in_ex_type", typeof(object));
                Columns.Add("in_c1_code", typeof(object));
                Columns.Add("in_c2_code", typeof(object));
                Columns.Add("in_c3_code", typeof(object));
                Columns.Add("in_c1_text", typeof(object));
                Columns.Add("in_c2_text", typeof(object));
                Columns.Add("in_c3_text", typeof(object));
                Columns.Add("out_ex_Account", typeof(object));
                Columns.Add("out_ex_Account_path", typeof(object));
                Columns.Add("out_ex_Amount", typeof(decimal));
                Columns.Add("out_c1_code", typeof(object));
                Columns.Add("out_c2_code", typeof(object));
                Columns.Add("out_c3_code", typeof(object));
                Columns.Add("out_c1_text", typeof(object));
                Columns.Add("out_c2_text", typeof(object));
                Columns.Add("out_c3_text", typeof(object));
                Columns.Add("in_remarks", typeof(object));
                Columns.Add("out_remarks", typeof(object));
            }

            /// <summary>
            /// As in the other two tables, this override keeps clones and copies of the combined
            /// table typed.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new Finance_InOut_StaticDataTable();
            }
        }
    }
}
