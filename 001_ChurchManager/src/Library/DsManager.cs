/*
 * Defines a DataSet with two tables created at construction. ADMIN_MEMBER joins administrator
 * account fields (AM_), member fields (CM_) and a set of bool columns named by code. CODE_UTIL_LEF
 * is a row of generic typed slots alongside an int CUL_CODE. Only ADMIN_MEMBER has a typed
 * property; CODE_UTIL_LEF is reached through Tables. Both tables override CreateInstance so that
 * their clones keep the derived type.
 */
using System;
using System.Data;

namespace ChurchManager.Library
{
    /// <summary>Typed DataSet of the administrators (with one flag column per permission code) and of the CODE_UTIL_LEF settings.</summary>
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    public partial class DsManager : DataSet
    {
        /// <summary>
        /// The tables are added in this order, so ADMIN_MEMBER is at index 0 and CODE_UTIL_LEF is
        /// at index 1.
        /// </summary>
        public DsManager()
        {
            DataSetName = "DsManager";
            Tables.Add(new ADMIN_MEMBERDataTable());
            Tables.Add(new CODE_UTIL_LEFDataTable());
        }

        /// <summary>
        /// Looks the table up by the name set in its constructor; the cast holds as long as that
        /// instance has not been removed or replaced.
        /// </summary>
        public ADMIN_MEMBERDataTable ADMIN_MEMBER { get { return (ADMIN_MEMBERDataTable)Tables["ADMIN_MEMBER"]; } }

        [Serializable]
        public partial class ADMIN_MEMBERDataTable : DataTable
        {
            public ADMIN_MEMBERDataTable() : base("ADMIN_MEMBER")
            {
                // GRID_CHECKED has no default value, so a new row holds DBNull here, as in every
                // column, and a direct cast to bool throws InvalidCastException until a value is
                // set.
                Columns.Add("GRID_CHECKED", typeof(bool));
                // The AM_ADDON_ columns are generic slots grouped by type: two long, three bool,
                // two int and five string.
                Columns.Add("AM_ADDON_BIG1", typeof(long));
                Columns.Add("AM_ADDON_BIG2", typeof(long));
                Columns.Add("AM_ADDON_BOL1", typeof(bool));
                Columns.Add("AM_ADDON_BOL2", typeof(bool));
                Columns.Add("AM_ADDON_BOL3", typeof(bool));
                Columns.Add("AM_ADDON_INT1", typeof(int));
                Columns.Add("AM_ADDON_INT2", typeof(int));
                Columns.Add("AM_ADDON_VAR1", typeof(string));
                Columns.Add("AM_ADDON_VAR2", typeof(string));
                Columns.Add("AM_ADDON_VAR3", typeof(string));
                Columns.Add("AM_ADDON_VAR4", typeof(string));
                Columns.Add("AM_ADDON_VAR5", typeof(string));
                Columns.Add("AM_AG_ID", typeof(string));
                Columns.Add("AM_CM_SEQ", typeof(long));
                Columns.Add("AM_COMMENT", typeof(string));
                Columns.Add("AM_ID", typeof(string));
                Columns.Add("AM_IS_DELETED", typeof(bool));
                Columns.Add("AM_IS_SYSTEM", typeof(bool));
                Columns.Add("AM_IS_USED", typeof(bool));
                // Typed columns convert the values assigned to them, so a string assigned to a
                // DateTime column such as AM_LAST_LOGIN is parsed, and one that cannot be parsed
                // throws ArgumentException.
                Columns.Add("AM_LAST_LOGIN", typeof(DateTime));
                Columns.Add("AM_LAST_LOGOUT", typeof(DateTime));
                Columns.Add("AM_LEVEL", typeof(int));
                Columns.Add("AM_MODY_DATETIME", typeof(DateTime));
                Columns.Add("AM_MOD_ADMIN", typeof(string));
                Columns.Add("AM_PWD", typeof(string));
                Columns.Add("AM_REGISTER_DATETIME", typeof(DateTime));
                Columns.Add("AM_REG_ADMIN", typeof(string));
                Columns.Add("AM_RE_PWD", typeof(string));
                Columns.Add("AM_SORT_NO", typeof(int));
                Columns.Add("CM_CODE", typeof(string));
                Columns.Add("CM_NAME", typeof(string));
                Columns.Add("CM_TEL_NO", typeof(string));
                Columns.Add("CM_HP_NO_F", typeof(string));
                Columns.Add("CM_HP_NO_M", typeof(string));
                Columns.Add("CM_HP_NO_L", typeof(string));
                Columns.Add("CM_DUTY_TXT", typeof(string));
                Columns.Add("CM_ADDRESS", typeof(string));
                Columns.Add("CM_STREET", typeof(string));
                Columns.Add("CM_ADD_VAR1", typeof(string));
                Columns.Add("CM_DUTY", typeof(string));
                Columns.Add("CM_DEPART", typeof(string));
                Columns.Add("CM_TEL", typeof(string));
                // From FB_F11 onward, each column is a bool flag named by its code. The set of
                // codes is fixed in this list, so a new code needs a new column added here before
                // a row can hold it.
                Columns.Add("FB_F11", typeof(bool));
                Columns.Add("FB_F12", typeof(bool));
                Columns.Add("MM_A11", typeof(bool));
                Columns.Add("MM_A99", typeof(bool));
                Columns.Add("MSG_A14", typeof(bool));
                Columns.Add("MSG_A15", typeof(bool));
                Columns.Add("MSG_A16", typeof(bool));
                Columns.Add("MS_A11", typeof(bool));
                Columns.Add("MS_A12", typeof(bool));
                Columns.Add("MS_A13", typeof(bool));
                Columns.Add("MS_A17", typeof(bool));
                Columns.Add("MS_A20", typeof(bool));
                Columns.Add("MS_A21", typeof(bool));
                Columns.Add("MS_A22", typeof(bool));
                Columns.Add("MS_A23", typeof(bool));
                Columns.Add("MS_A24", typeof(bool));
                Columns.Add("MS_A25", typeof(bool));
                Columns.Add("MS_A26", typeof(bool));
                Columns.Add("MS_A27", typeof(bool));
            }

            protected override DataTable CreateInstance()
            {
                return new ADMIN_MEMBERDataTable();
            }
        }

        [Serializable]
        public partial class CODE_UTIL_LEFDataTable : DataTable
        {
            public CODE_UTIL_LEFDataTable() : base("CODE_UTIL_LEF")
            {
                // The CUL_ columns are generic slots grouped by type: two long, three bool, three
                // int and five string, plus the int CUL_CODE. The fifth string slot is named
                // CUL_VAR5, while the other four are CUL_VAL1 to CUL_VAL4, so code that uses that
                // slot must use CUL_VAR5.
                Columns.Add("CUL_BIG1", typeof(long));
                Columns.Add("CUL_BIG2", typeof(long));
                Columns.Add("CUL_BOL1", typeof(bool));
                Columns.Add("CUL_BOL2", typeof(bool));
                Columns.Add("CUL_BOL3", typeof(bool));
                Columns.Add("CUL_CODE", typeof(int));
                Columns.Add("CUL_INT1", typeof(int));
                Columns.Add("CUL_INT2", typeof(int));
                Columns.Add("CUL_INT3", typeof(int));
                Columns.Add("CUL_VAL1", typeof(string));
                Columns.Add("CUL_VAL2", typeof(string));
                Columns.Add("CUL_VAL3", typeof(string));
                Columns.Add("CUL_VAL4", typeof(string));
                Columns.Add("CUL_VAR5", typeof(string));
            }

            /// <summary>
            /// Returning this type keeps clones and copies of the table as CODE_UTIL_LEFDataTable.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new CODE_UTIL_LEFDataTable();
            }
        }
    }
}
