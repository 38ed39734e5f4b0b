/*
 * Holds, in one DataSet, nine small result tables for the statistics charts, each given fixed
 * columns when the DataSet is constructed. The member, gender and duty tables pair a TOT_ACCOUNT
 * text label with an int TOT_COUNT, and the duty table adds a tot_sort column of any type. The
 * three finance tables carry a sequence, a label, a year and a decimal TOT_AMOUNT_SUM. Each table
 * overrides CreateInstance so that its copies keep their own type.
 */
using System;
using System.Data;

namespace ChurchManager.Library
{
    /// <summary>Typed DataSet of the statistics charts: a label and a count or sum per row.</summary>
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    public partial class DsChartControl : DataSet
    {
        /// <summary>
        /// Adds the tables in a fixed order, so each table's index in Tables follows this list,
        /// from the member count at 0 to the expense-by-organ table at 8. No typed properties are
        /// declared here, so a table is reached through Tables by its name or by that index.
        /// </summary>
        public DsChartControl()
        {
            // DataSetName becomes the root element name when the DataSet is written to or read
            // from XML.
            DataSetName = "DsChartControl";
            Tables.Add(new Christ_Member_AllCountDataTable());
            Tables.Add(new Christ_Gender_Acount1DataTable());
            Tables.Add(new Christ_Gender_Acount2DataTable());
            Tables.Add(new Christ_Gender_Acount3DataTable());
            Tables.Add(new Christ_Gender_Acount4DataTable());
            Tables.Add(new Christ_Duty_AccountDataTable());
            Tables.Add(new FinanceIncome_AccountOfYearDataTable());
            Tables.Add(new FinanceExpose_AccountOfYearDataTable());
            Tables.Add(new FinanceExpose_OrganOfYearDataTable());
        }

        [Serializable]
        public partial class Christ_Member_AllCountDataTable : DataTable
        {
            /// <summary>
            /// The base constructor sets the TableName, which is the key Tables looks the table up
            /// by; it must stay unique in the DataSet, or Tables.Add throws DuplicateNameException.
            /// </summary>
            public Christ_Member_AllCountDataTable() : base("Christ_Member_AllCount")
            {
                // A new row holds DBNull in both columns until they are set, so a reader must
                // check for DBNull before casting TOT_COUNT to int. A value of another type is
                // converted when it is assigned, and a failed conversion throws ArgumentException.
                Columns.Add("TOT_ACCOUNT", typeof(string));
                Columns.Add("TOT_COUNT", typeof(int));
            }

            /// <summary>
            /// DataTable.Clone and Copy build the new table through CreateInstance, so returning
            /// this type keeps a copy as a Christ_Member_AllCountDataTable rather than a plain
            /// DataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new Christ_Member_AllCountDataTable();
            }
        }

        [Serializable]
        public partial class Christ_Gender_Acount1DataTable : DataTable
        {
            /// <summary>
            /// The four Christ_Gender_Acount tables share the same two-column shape and differ only
            /// in their table names.
            /// </summary>
            public Christ_Gender_Acount1DataTable() : base("Christ_Gender_Acount1")
            {
                Columns.Add("TOT_ACCOUNT", typeof(string));
                Columns.Add("TOT_COUNT", typeof(int));
            }

            protected override DataTable CreateInstance()
            {
                return new Christ_Gender_Acount1DataTable();
            }
        }

        [Serializable]
        public partial class Christ_Gender_Acount2DataTable : DataTable
        {
            public Christ_Gender_Acount2DataTable() : base("Christ_Gender_Acount2")
            {
                Columns.Add("TOT_ACCOUNT", typeof(string));
                Columns.Add("TOT_COUNT", typeof(int));
            }

            protected override DataTable CreateInstance()
            {
                return new Christ_Gender_Acount2DataTable();
            }
        }

        [Serializable]
        public partial class Christ_Gender_Acount3DataTable : DataTable
        {
            public Christ_Gender_Acount3DataTable() : base("Christ_Gender_Acount3")
            {
                Columns.Add("TOT_ACCOUNT", typeof(string));
                Columns.Add("TOT_COUNT", typeof(int));
            }

            protected override DataTable CreateInstance()
            {
                return new Christ_Gender_Acount3DataTable();
            }
        }

        [Serializable]
        public partial class Christ_Gender_Acount4DataTable : DataTable
        {
            public Christ_Gender_Acount4DataTable() : base("Christ_Gender_Acount4")
            {
                Columns.Add("TOT_ACCOUNT", typeof(string));
                Columns.Add("TOT_COUNT", typeof(int));
            }

            protected override DataTable CreateInstance()
            {
                return new Christ_Gender_Acount4DataTable();
            }
        }

        [Serializable]
        public partial class Christ_Duty_AccountDataTable : DataTable
        {
            public Christ_Duty_AccountDataTable() : base("Christ_Duty_Account")
            {
                Columns.Add("TOT_ACCOUNT", typeof(string));
                Columns.Add("TOT_COUNT", typeof(int));
                // Because tot_sort is typed object, it stores a value of any type without
                // conversion, and its values keep whatever type was supplied.
                Columns.Add("tot_sort", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                return new Christ_Duty_AccountDataTable();
            }
        }

        [Serializable]
        public partial class FinanceIncome_AccountOfYearDataTable : DataTable
        {
            public FinanceIncome_AccountOfYearDataTable() : base("FinanceIncome_AccountOfYear")
            {
                // TOT_ACCOUNT_SEQ and TOT_YEAR are typed object and keep the type of whatever
                // value is stored in them; only TOT_AMOUNT_SUM is converted, to decimal.
                Columns.Add("TOT_ACCOUNT_SEQ", typeof(object));
                Columns.Add("TOT_ACCOUNT", typeof(string));
                Columns.Add("TOT_YEAR", typeof(object));
                Columns.Add("TOT_AMOUNT_SUM", typeof(decimal));
            }

            protected override DataTable CreateInstance()
            {
                return new FinanceIncome_AccountOfYearDataTable();
            }
        }

        [Serializable]
        public partial class FinanceExpose_AccountOfYearDataTable : DataTable
        {
            /// <summary>
            /// The columns match the income table one for one, so the income and expense tables
            /// share one shape under different names.
            /// </summary>
            public FinanceExpose_AccountOfYearDataTable() : base("FinanceExpose_AccountOfYear")
            {
                Columns.Add("TOT_ACCOUNT_SEQ", typeof(object));
                Columns.Add("TOT_ACCOUNT", typeof(string));
                Columns.Add("TOT_YEAR", typeof(object));
                Columns.Add("TOT_AMOUNT_SUM", typeof(decimal));
            }

            protected override DataTable CreateInstance()
            {
                return new FinanceExpose_AccountOfYearDataTable();
            }
        }

        [Serializable]
        public partial class FinanceExpose_OrganOfYearDataTable : DataTable
        {
            public FinanceExpose_OrganOfYearDataTable() : base("FinanceExpose_OrganOfYear")
            {
                Columns.Add("TOT_ACCOUNT_SEQ", typeof(object));
                Columns.Add("TOT_ACCOUNT", typeof(string));
                Columns.Add("TOT_YEAR", typeof(object));
                Columns.Add("TOT_AMOUNT_SUM", typeof(decimal));
            }

            protected override DataTable CreateInstance()
            {
                return new FinanceExpose_OrganOfYearDataTable();
            }
        }
    }
}
