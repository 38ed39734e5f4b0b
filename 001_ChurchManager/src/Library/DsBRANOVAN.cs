/*
 * Builds one in-memory DataSet of twenty-five tables whose names and column layouts the rest of
 * the program addresses by string. The DataSet constructor creates each nested table class and
 * adds it in a fixed order. Each table constructor only names its table and appends columns, so
 * column ordinals follow the order of the Columns.Add calls. No primary key, relation or
 * constraint is declared here, so rows may repeat and nothing ties a foreign-key-like column to
 * another table. Each table overrides CreateInstance so that a cloned or copied table keeps its
 * derived class.
 */
using System;
using System.Data;

namespace ChurchManager.Library
{
    /// <summary>Typed DataSet of the main database: one table per database table the program fills, with the extra columns the screens add, and the helper tables of the screens.</summary>
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    public partial class DsBRANOVAN : DataSet
    {
        /// <summary>
        /// Tables are added in this order, so Tables[0] is CHRIST_MEMBER and Tables[24] is
        /// MSG_RECIPIENT. DataSetName becomes the root element name when the set is written with
        /// WriteXml, and each table name becomes the element name of its rows.
        /// </summary>
        public DsBRANOVAN()
        {
            DataSetName = "DsBRANOVAN";
            // Each table's name comes from the base constructor call of its class and must be
            // unique within the set. Adding a second table with the same name throws
            // DuplicateNameException. Code that looks tables up through Tables[name] depends on
            // these exact strings.
            Tables.Add(new CHRIST_MEMBERDataTable());
            Tables.Add(new MINI_CHRIST_MEMBERDataTable());
            Tables.Add(new CHRIST_CODEDataTable());
            Tables.Add(new MINI_CHRIST_CODEDataTable());
            Tables.Add(new CHRIST_CODE_DEFINEDataTable());
            Tables.Add(new CODE_DEFINEDataTable());
            Tables.Add(new CHRIST_DUTYDataTable());
            Tables.Add(new CHRIST_GRADEDataTable());
            Tables.Add(new CHRIST_DUTY_HISTORYDataTable());
            Tables.Add(new CHRIST_GRADE_HISTORYDataTable());
            Tables.Add(new CHRIST_ORGANIZATION_HISTORYDataTable());
            Tables.Add(new CHRIST_ATTEND_HISTORYDataTable());
            Tables.Add(new ORGANIZATION_MASTERDataTable());
            Tables.Add(new ORGANIZATION_POSITIONDataTable());
            Tables.Add(new LOCALWORSHIPDataTable());
            Tables.Add(new FINANCE_IMPORTDataTable());
            Tables.Add(new FINANCE_EXPENSEDataTable());
            Tables.Add(new BUDGET_MASTERDataTable());
            Tables.Add(new BUDGET_ACCOUNTDataTable());
            Tables.Add(new CUSTOMER_MEMBERDataTable());
            Tables.Add(new CUSTOMER_MEMBER_SYSTEMDataTable());
            Tables.Add(new EX_SUMMARY_ATTENDDataTable());
            Tables.Add(new EX_UTIL_HHDataTable());
            Tables.Add(new EX_UTIL_MMDataTable());
            Tables.Add(new MSG_RECIPIENTDataTable());
        }

        /// <summary>
        /// Looks the table up by name on every access and casts it. The cast succeeds because the
        /// constructor added a BUDGET_ACCOUNTDataTable under that name. If the table were removed,
        /// the indexer would return null and so would this property.
        /// </summary>
        public BUDGET_ACCOUNTDataTable BUDGET_ACCOUNT { get { return (BUDGET_ACCOUNTDataTable)Tables["BUDGET_ACCOUNT"]; } }

        [Serializable]
        public partial class CHRIST_MEMBERDataTable : DataTable
        {
            /// <summary>
            /// Only sets the table name and appends columns. No primary key, unique constraint or
            /// default value is declared, so duplicate CM_SEQ values are accepted, and Rows.Find
            /// throws MissingPrimaryKeyException until a key is set.
            /// </summary>
            public CHRIST_MEMBERDataTable() : base("CHRIST_MEMBER")
            {
                Columns.Add("CM_ADDRESS", typeof(string));
                Columns.Add("CM_ADDRESS_BUNJI", typeof(string));
                // Typed columns allow DBNull by default, so each column of a new row reads DBNull
                // until it is set. Casting such a field straight to long, int, bool or DateTime
                // throws InvalidCastException.
                Columns.Add("CM_ADD_BIG1", typeof(long));
                Columns.Add("CM_ADD_BIG2", typeof(long));
                Columns.Add("CM_ADD_BINARY", typeof(byte[]));
                Columns.Add("CM_ADD_BOL1", typeof(bool));
                Columns.Add("CM_ADD_BOL2", typeof(bool));
                Columns.Add("CM_ADD_BOL3", typeof(bool));
                Columns.Add("CM_ADD_DAE1", typeof(DateTime));
                Columns.Add("CM_ADD_DAE2", typeof(DateTime));
                Columns.Add("CM_ADD_DAS1", typeof(DateTime));
                Columns.Add("CM_ADD_DAS2", typeof(DateTime));
                Columns.Add("CM_ADD_INT1", typeof(int));
                Columns.Add("CM_ADD_INT2", typeof(int));
                Columns.Add("CM_ADD_INT3", typeof(int));
                Columns.Add("CM_ADD_INT4", typeof(int));
                Columns.Add("CM_ADD_TEXT1", typeof(string));
                Columns.Add("CM_ADD_VAR1", typeof(string));
                Columns.Add("CM_ADD_VAR2", typeof(string));
                Columns.Add("CM_ADD_VAR3", typeof(string));
                Columns.Add("CM_ADD_VAR4", typeof(string));
                Columns.Add("CM_ADD_VAR5", typeof(string));
                Columns.Add("CM_ADD_VAR6", typeof(string));
                Columns.Add("CM_ADD_VAR7", typeof(string));
                Columns.Add("CM_ADD_VAR8", typeof(string));
                Columns.Add("CM_AGREE_EMAIL", typeof(bool));
                Columns.Add("CM_AGREE_SMS", typeof(bool));
                Columns.Add("CM_BANABA_CM_ID", typeof(int));
                Columns.Add("CM_BANABA_NAME", typeof(string));
                // CM_BIRTHDAY is text, while CM_BIRTHDAYN next to it is an int. The table does not
                // keep the two in step, so a row can carry values that disagree.
                Columns.Add("CM_BIRTHDAY", typeof(string));
                Columns.Add("CM_BIRTHDAYN", typeof(int));
                Columns.Add("CM_BIRTHDAY_CODE", typeof(int));
                Columns.Add("CM_BIRTHDAY_TYPE", typeof(string));
                Columns.Add("CM_CHRIST_CAREER", typeof(string));
                Columns.Add("CM_CHRIST_CAREER_ID", typeof(int));
                Columns.Add("CM_CHRIST_CAREER_MONTH", typeof(string));
                Columns.Add("CM_CHRIST_CAREER_YEAR", typeof(string));
                Columns.Add("CM_CHRIST_FAMILY_RELATION", typeof(int));
                Columns.Add("CM_CHRIST_FAMILY_RELATION_TXT", typeof(string));
                Columns.Add("CM_CHRIST_HOLD_CODE", typeof(int));
                Columns.Add("CM_CHRIST_HOLD_NAME", typeof(string));
                Columns.Add("CM_CODE", typeof(string));
                // CM_DUTY, CM_GRADE and CM_POSITION are int codes, each with a _TXT string column
                // further down. The table stores the number and the text as separate values, and
                // nothing here ties one to the other.
                Columns.Add("CM_DUTY", typeof(int));
                Columns.Add("CM_DUTY_CHRIST", typeof(string));
                Columns.Add("CM_DUTY_CHRIST_ID", typeof(int));
                Columns.Add("CM_DUTY_CHURCH", typeof(string));
                Columns.Add("CM_DUTY_CHURCH_ID", typeof(int));
                // An unset DateTime column holds DBNull. Reading it with
                // row.Field<DateTime?>(name) yields null instead of throwing.
                Columns.Add("CM_DUTY_DATE", typeof(DateTime));
                Columns.Add("CM_DUTY_TXT", typeof(string));
                Columns.Add("CM_EDU", typeof(int));
                Columns.Add("CM_EDU_DATE", typeof(DateTime));
                Columns.Add("CM_EDU_MONTH", typeof(string));
                Columns.Add("CM_EDU_SCHOOL_NAME", typeof(string));
                Columns.Add("CM_EDU_SPECIALTY", typeof(string));
                Columns.Add("CM_EDU_TXT", typeof(string));
                Columns.Add("CM_EDU_YEAR", typeof(string));
                Columns.Add("CM_EMAIL_DOMAIN", typeof(string));
                Columns.Add("CM_EMAIL_ID", typeof(string));
                Columns.Add("CM_FAMILY_INOUT_HISTORY", typeof(int));
                Columns.Add("CM_FAMILY_MASTER_CM_SEQ", typeof(long));
                Columns.Add("CM_FAMILY_PARTHER_CM_NAME", typeof(string));
                Columns.Add("CM_FAMILY_PARTHER_CM_SEQ", typeof(long));
                Columns.Add("CM_GENDER", typeof(string));
                Columns.Add("CM_GIFT", typeof(int));
                Columns.Add("CM_GIFT_TXT", typeof(string));
                Columns.Add("CM_GRADE", typeof(int));
                Columns.Add("CM_GRADE_CHRIST", typeof(string));
                Columns.Add("CM_GRADE_CHRIST_ID", typeof(int));
                Columns.Add("CM_GRADE_CHURCH", typeof(string));
                Columns.Add("CM_GRADE_CHURCH_ID", typeof(int));
                Columns.Add("CM_GRADE_DATE", typeof(DateTime));
                Columns.Add("CM_GRADE_TXT", typeof(string));
                Columns.Add("CM_HAVE_CAR", typeof(string));
                Columns.Add("CM_HAVE_CAR_NUMBER", typeof(string));
                Columns.Add("CM_HAVE_CAR_TYPE", typeof(int));
                // The mobile number is held as three string parts, so leading zeros survive.
                // MINI_CHRIST_MEMBER has the same three parts plus an EXT_HP_NO string, and
                // CHRIST_ATTEND_HISTORY has them as object columns.
                Columns.Add("CM_HP_NO_F", typeof(string));
                Columns.Add("CM_HP_NO_L", typeof(string));
                Columns.Add("CM_HP_NO_M", typeof(string));
                Columns.Add("CM_IS_DELETED", typeof(bool));
                Columns.Add("CM_IS_MANAGER", typeof(bool));
                Columns.Add("CM_JOB_ADDRESS", typeof(string));
                Columns.Add("CM_JOB_COMPANY_NAME", typeof(string));
                Columns.Add("CM_JOB_DUTY", typeof(int));
                Columns.Add("CM_JOB_DUTY_TXT", typeof(string));
                Columns.Add("CM_JOB_EMAIL_DOMAIN", typeof(string));
                Columns.Add("CM_JOB_EMAIL_ID", typeof(string));
                Columns.Add("CM_JOB_MEMO", typeof(string));
                Columns.Add("CM_JOB_POST_NO_F", typeof(string));
                Columns.Add("CM_JOB_POST_NO_L", typeof(string));
                Columns.Add("CM_JOB_STREET", typeof(string));
                Columns.Add("CM_JOB_TEL_NO", typeof(string));
                Columns.Add("CM_JOB_TYPE", typeof(int));
                Columns.Add("CM_JOB_TYPE_TXT", typeof(string));
                Columns.Add("CM_MANAGE_PASTOR", typeof(string));
                Columns.Add("CM_MANAGE_PASTOR_ID", typeof(int));
                Columns.Add("CM_MARRED_DATE", typeof(DateTime));
                Columns.Add("CM_MARRIED", typeof(string));
                Columns.Add("CM_MEMO", typeof(string));
                Columns.Add("CM_MODY_DATETIME", typeof(DateTime));
                Columns.Add("CM_NAME", typeof(string));
                Columns.Add("CM_NAME_FAST", typeof(string));
                Columns.Add("CM_NAME_LAST", typeof(string));
                Columns.Add("CM_PHOTO_ID_NAME", typeof(string));
                Columns.Add("CM_PHOTO_ID_PATH", typeof(string));
                Columns.Add("CM_PHOTO_SUB_NAME", typeof(string));
                Columns.Add("CM_PHOTO_SUB_PATH", typeof(string));
                Columns.Add("CM_POSITION", typeof(int));
                Columns.Add("CM_POSITION_TXT", typeof(string));
                Columns.Add("CM_POST_NO_F", typeof(string));
                Columns.Add("CM_POST_NO_L", typeof(string));
                Columns.Add("CM_POST_ZONECODE", typeof(string));
                Columns.Add("CM_PREVIOUS_CHURCH_ID", typeof(int));
                Columns.Add("CM_PREVIOUS_CHURCH_NAME", typeof(string));
                Columns.Add("CM_REGISTER_DATETIME", typeof(DateTime));
                Columns.Add("CM_REGSTER_GUIDE_ID", typeof(int));
                Columns.Add("CM_REGSTER_GUIDE_NAME", typeof(string));
                Columns.Add("CM_REGSTER_REASON", typeof(string));
                Columns.Add("CM_REGSTER_REASON_ID", typeof(int));
                Columns.Add("CM_RESIDENCE_TYPE", typeof(string));
                Columns.Add("CM_RESIDENCE_TYPE_CODE", typeof(int));
                // CM_SEQ is a long. Columns such as CD_CM_FK, CG_CM_FK, CDH_CM_SEQ,
                // FI_DEBTOR_CM_SEQ and OMP_CM_FK are long as well, so values move between them
                // without narrowing.
                Columns.Add("CM_SEQ", typeof(long));
                Columns.Add("CM_STATUS", typeof(int));
                Columns.Add("CM_STATUS_TXT", typeof(string));
                Columns.Add("CM_STREET", typeof(string));
                Columns.Add("CM_TEL_NO", typeof(string));
                Columns.Add("CM_TYPE", typeof(int));
                Columns.Add("CM_TYPE_SUB", typeof(int));
                Columns.Add("CM_TYPE_SUB_TXT", typeof(string));
                Columns.Add("CM_TYPE_TXT", typeof(string));
                // Added after the data columns, so its ordinal follows them. A new row holds
                // DBNull here, not false, so casting it to bool before it is set throws
                // InvalidCastException.
                Columns.Add("CM_GRID_CHECKED", typeof(bool));
                // EXT_ columns are typed object. They store whatever value is assigned without
                // conversion and give no type check when read back, so a reader has to know what
                // type was put in.
                Columns.Add("EXT_CD_TEXT", typeof(object));
                Columns.Add("EXT_CM_AGE", typeof(object));
                Columns.Add("EXT_CM_PIC_FULL", typeof(object));
                Columns.Add("EXT_CM_PIC_SUB_FULL", typeof(object));
                Columns.Add("EXT_VIEW_CM_ADDR", typeof(object));
                Columns.Add("EXT_VIEW_CM_POSTCODE", typeof(object));
            }

            /// <summary>
            /// DataTable.Clone and Copy create the new table through CreateInstance. This override
            /// keeps the copy a CHRIST_MEMBERDataTable; without it the copy would be a plain
            /// DataTable, and casts to this class would fail.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new CHRIST_MEMBERDataTable();
            }
        }

        [Serializable]
        public partial class MINI_CHRIST_MEMBERDataTable : DataTable
        {
            /// <summary>
            /// A narrower member table. CM_TYPE, CM_TYPE_SUB and CM_FAMILY_MASTER_CM_SEQ are object
            /// here, but in CHRIST_MEMBER they are int, int and long. A value copied across keeps
            /// its boxed type and is not converted.
            /// </summary>
            public MINI_CHRIST_MEMBERDataTable() : base("MINI_CHRIST_MEMBER")
            {
                Columns.Add("CM_SEQ", typeof(long));
                Columns.Add("CM_CODE", typeof(string));
                Columns.Add("CM_NAME", typeof(string));
                Columns.Add("CM_TEL_NO", typeof(string));
                Columns.Add("CM_HP_NO_F", typeof(string));
                Columns.Add("CM_HP_NO_M", typeof(string));
                Columns.Add("CM_HP_NO_L", typeof(string));
                Columns.Add("CM_TYPE", typeof(object));
                Columns.Add("CM_TYPE_TXT", typeof(string));
                Columns.Add("CM_TYPE_SUB", typeof(object));
                Columns.Add("CM_TYPE_SUB_TXT", typeof(string));
                Columns.Add("CM_DUTY_TXT", typeof(string));
                Columns.Add("CM_CHRIST_FAMILY_RELATION_TXT", typeof(string));
                Columns.Add("CM_FAMILY_MASTER_CM_SEQ", typeof(object));
                Columns.Add("EXT_HP_NO", typeof(string));
                Columns.Add("EXT_CM_PIC_FULL", typeof(object));
                Columns.Add("EXT_CM_PIC_SUB_FULL", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                return new MINI_CHRIST_MEMBERDataTable();
            }
        }

        [Serializable]
        public partial class CHRIST_CODEDataTable : DataTable
        {
            /// <summary>
            /// A code row can also carry the flags of its definition. The CCD_ columns, CDD_CODE
            /// and CDD_SEQ near the end have the same names and types as in CHRIST_CODE_DEFINE, so
            /// values can be copied across by name.
            /// </summary>
            public CHRIST_CODEDataTable() : base("CHRIST_CODE")
            {
                Columns.Add("CD_CAN_DELETE", typeof(bool));
                Columns.Add("CD_CAN_MODY", typeof(bool));
                // CD_CDD_FK is an int like CDD_SEQ, and CD_PARENT_CD_SEQ is an int like CD_SEQ. No
                // DataRelation links them, so the DataSet does not check that a parent or
                // definition row with that number exists.
                Columns.Add("CD_CDD_FK", typeof(int));
                Columns.Add("CD_CODE", typeof(string));
                // CD_D1 to CD_D3 are int columns. Each is paired with an EXT_CD_Dn_SORT and an
                // EXT_CD_Dn_TEXT object column further down, and these are filled separately.
                Columns.Add("CD_D1", typeof(int));
                Columns.Add("CD_D2", typeof(int));
                Columns.Add("CD_D3", typeof(int));
                // CD_DELETED is a bool in this table, but CHRIST_DUTY has an int column of the
                // same name. Code that sets it must know which table the row belongs to.
                Columns.Add("CD_DELETED", typeof(bool));
                Columns.Add("CD_MODY_TIMESTAMP", typeof(DateTime));
                Columns.Add("CD_NAME", typeof(string));
                Columns.Add("CD_PARENT_CD_SEQ", typeof(int));
                Columns.Add("CD_REG_TIMESTAMP", typeof(DateTime));
                Columns.Add("CD_SEQ", typeof(int));
                Columns.Add("CD_SORT_NO", typeof(int));
                Columns.Add("CD_TEXT", typeof(string));
                Columns.Add("CD_TREE_DEPTH", typeof(int));
                Columns.Add("CD_USED", typeof(bool));
                Columns.Add("CD_USING_YEAR", typeof(int));
                Columns.Add("CD_VALUE", typeof(string));
                // EXT_ACCOUNT_IS_USED, EXT_BALANCE_Amount, EXT_CD_TEXT, EXT_CHILD_COUNT,
                // EXT_EXPENSE_Amount, EXT_FULL_ACCOUNT_NAME, EXT_GRID_BACKCOLOR,
                // EXT_IS_ACCOUNT_TYPE, EXT_IS_BUDGET_SET and EXT_TREE_DEPTH also exist, with the
                // same names and the object type, in BUDGET_ACCOUNT. Code that sets them by name
                // therefore works on rows of either table.
                Columns.Add("EXT_ACCOUNT_IS_USED", typeof(object));
                Columns.Add("EXT_BALANCE_Amount", typeof(object));
                Columns.Add("EXT_CD_D1_SORT", typeof(object));
                Columns.Add("EXT_CD_D1_TEXT", typeof(object));
                Columns.Add("EXT_CD_D2_SORT", typeof(object));
                Columns.Add("EXT_CD_D2_TEXT", typeof(object));
                Columns.Add("EXT_CD_D3_SORT", typeof(object));
                Columns.Add("EXT_CD_D3_TEXT", typeof(object));
                Columns.Add("EXT_CD_F_TEXT", typeof(object));
                // These are three groups, EXT_CD_P_1 to EXT_CD_P_3, each with CODE, SEQ and TEXT.
                // All are object, so each holds the raw value assigned, and a missing level reads
                // DBNull.
                Columns.Add("EXT_CD_P_1CODE", typeof(object));
                Columns.Add("EXT_CD_P_1SEQ", typeof(object));
                Columns.Add("EXT_CD_P_1TEXT", typeof(object));
                Columns.Add("EXT_CD_P_2CODE", typeof(object));
                Columns.Add("EXT_CD_P_2SEQ", typeof(object));
                Columns.Add("EXT_CD_P_2TEXT", typeof(object));
                Columns.Add("EXT_CD_P_3CODE", typeof(object));
                Columns.Add("EXT_CD_P_3SEQ", typeof(object));
                Columns.Add("EXT_CD_P_3TEXT", typeof(object));
                Columns.Add("EXT_CD_TEXT", typeof(object));
                Columns.Add("EXT_CHILD_COUNT", typeof(object));
                Columns.Add("EXT_EXPENSE_Amount", typeof(object));
                Columns.Add("EXT_FULL_ACCOUNT_NAME", typeof(object));
                Columns.Add("EXT_GRID_BACKCOLOR", typeof(object));
                Columns.Add("EXT_IS_ACCOUNT_TYPE", typeof(object));
                Columns.Add("EXT_IS_BUDGET_SET", typeof(object));
                Columns.Add("EXT_TREE_DEPTH", typeof(object));
                Columns.Add("EXT_TREE_USED", typeof(object));
                Columns.Add("CCD_CAN_ADD_CODE_DATA", typeof(bool));
                Columns.Add("CCD_CAN_DELETE", typeof(bool));
                Columns.Add("CCD_CAN_MODY", typeof(bool));
                Columns.Add("CCD_CAN_MODY_CODE", typeof(bool));
                Columns.Add("CCD_CAN_MODY_TEXT", typeof(bool));
                Columns.Add("CCD_CAN_MODY_VALUE", typeof(bool));
                Columns.Add("CCD_CAN_PDELETE", typeof(bool));
                Columns.Add("CCD_CAN_SORT_DATA", typeof(bool));
                Columns.Add("CCD_CAN_USED", typeof(bool));
                Columns.Add("CCD_CAN_VIEW_CODE", typeof(bool));
                Columns.Add("CCD_CAN_VIEW_VALUE", typeof(bool));
                Columns.Add("CDD_CODE", typeof(string));
                Columns.Add("CDD_SEQ", typeof(int));
            }

            protected override DataTable CreateInstance()
            {
                return new CHRIST_CODEDataTable();
            }
        }

        [Serializable]
        public partial class MINI_CHRIST_CODEDataTable : DataTable
        {
            /// <summary>
            /// Holds columns with the same names as CHRIST_CODE, but in a different order: CD_SEQ
            /// comes first, and SEQ comes before CODE in each EXT_CD_P group. Copying rows between
            /// the two tables by ItemArray would put values in the wrong columns; copying by column
            /// name keeps them aligned.
            /// </summary>
            public MINI_CHRIST_CODEDataTable() : base("MINI_CHRIST_CODE")
            {
                Columns.Add("CD_SEQ", typeof(int));
                Columns.Add("CD_CODE", typeof(string));
                Columns.Add("CD_CDD_FK", typeof(int));
                Columns.Add("CD_TEXT", typeof(string));
                Columns.Add("CD_VALUE", typeof(string));
                Columns.Add("CD_SORT_NO", typeof(int));
                Columns.Add("CD_PARENT_CD_SEQ", typeof(int));
                Columns.Add("CD_TREE_DEPTH", typeof(int));
                Columns.Add("CD_USING_YEAR", typeof(int));
                Columns.Add("EXT_CD_F_TEXT", typeof(object));
                Columns.Add("EXT_CD_P_1SEQ", typeof(object));
                Columns.Add("EXT_CD_P_1CODE", typeof(object));
                Columns.Add("EXT_CD_P_1TEXT", typeof(object));
                Columns.Add("EXT_CD_P_2SEQ", typeof(object));
                Columns.Add("EXT_CD_P_2CODE", typeof(object));
                Columns.Add("EXT_CD_P_2TEXT", typeof(object));
                Columns.Add("EXT_CD_P_3SEQ", typeof(object));
                Columns.Add("EXT_CD_P_3CODE", typeof(object));
                Columns.Add("EXT_CD_P_3TEXT", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                return new MINI_CHRIST_CODEDataTable();
            }
        }

        [Serializable]
        public partial class CHRIST_CODE_DEFINEDataTable : DataTable
        {
            /// <summary>
            /// The columns are added in name order, so ordinals follow spelling, not meaning. The
            /// CCD_CAN_ flags are bool, the depth, parent and year columns are int, and CDD_SEQ is
            /// the int that CHRIST_CODE's CD_CDD_FK matches in type.
            /// </summary>
            public CHRIST_CODE_DEFINEDataTable() : base("CHRIST_CODE_DEFINE")
            {
                Columns.Add("CCD_CAN_ADD_CODE_DATA", typeof(bool));
                Columns.Add("CCD_CAN_DELETE", typeof(bool));
                Columns.Add("CCD_CAN_MODY", typeof(bool));
                Columns.Add("CCD_CAN_MODY_CODE", typeof(bool));
                Columns.Add("CCD_CAN_MODY_TEXT", typeof(bool));
                Columns.Add("CCD_CAN_MODY_VALUE", typeof(bool));
                Columns.Add("CCD_CAN_PDELETE", typeof(bool));
                Columns.Add("CCD_CAN_SORT_DATA", typeof(bool));
                Columns.Add("CCD_CAN_USED", typeof(bool));
                Columns.Add("CCD_CAN_VIEW_CODE", typeof(bool));
                Columns.Add("CCD_CAN_VIEW_VALUE", typeof(bool));
                Columns.Add("CCD_CD_TO_PARENT_CD_SEQ", typeof(int));
                Columns.Add("CCD_PARENT_CCD_SEQ", typeof(int));
                // CCD_SHOW_MANAGE, CCD_TREE_DEPTH and the two parent columns are absent from
                // CHRIST_CODE, so a code row does not carry them. They are read from a row of this
                // table.
                Columns.Add("CCD_SHOW_MANAGE", typeof(bool));
                Columns.Add("CCD_TREE_DEPTH", typeof(int));
                Columns.Add("CCD_USING_YEAR", typeof(int));
                Columns.Add("CDD_CODE", typeof(string));
                Columns.Add("CDD_DELETED", typeof(bool));
                Columns.Add("CDD_MAX_DEPTH", typeof(int));
                Columns.Add("CDD_SEQ", typeof(int));
                Columns.Add("CDD_SORT_NO", typeof(int));
                Columns.Add("CDD_TABLE_NAME", typeof(string));
                Columns.Add("CDD_TEXT", typeof(string));
                Columns.Add("CDD_TYPE", typeof(int));
                Columns.Add("CDD_USED", typeof(bool));
                Columns.Add("CDD_VALUE", typeof(string));
            }

            protected override DataTable CreateInstance()
            {
                return new CHRIST_CODE_DEFINEDataTable();
            }
        }

        [Serializable]
        public partial class CODE_DEFINEDataTable : DataTable
        {
            /// <summary>
            /// CODE_DEFINE shares CD_CODE, CD_TEXT, CD_VALUE and CD_USED with CHRIST_CODE, with the
            /// same types. It has CD_SORT where that table has CD_SORT_NO, and it has no CD_SEQ, so
            /// rows of the two tables are not interchangeable.
            /// </summary>
            public CODE_DEFINEDataTable() : base("CODE_DEFINE")
            {
                Columns.Add("CD_ADD_BIG1", typeof(long));
                Columns.Add("CD_ADD_BIG2", typeof(long));
                // The three BOB columns differ in type. BOB1 and BOB2 are strings and BOB3 is
                // byte[], so binary content fits only the third.
                Columns.Add("CD_ADD_BOB1", typeof(string));
                Columns.Add("CD_ADD_BOB2", typeof(string));
                Columns.Add("CD_ADD_BOB3", typeof(byte[]));
                Columns.Add("CD_ADD_BOL1", typeof(bool));
                Columns.Add("CD_ADD_BOL2", typeof(bool));
                Columns.Add("CD_ADD_BOL3", typeof(bool));
                Columns.Add("CD_ADD_INT1", typeof(int));
                Columns.Add("CD_ADD_INT2", typeof(int));
                Columns.Add("CD_ADD_INT3", typeof(int));
                Columns.Add("CD_ADD_VAR1", typeof(string));
                Columns.Add("CD_ADD_VAR2", typeof(string));
                Columns.Add("CD_ADD_VAR3", typeof(string));
                Columns.Add("CD_CODE", typeof(string));
                Columns.Add("CD_COMMENT", typeof(string));
                Columns.Add("CD_DATE", typeof(DateTime));
                Columns.Add("CD_SORT", typeof(int));
                Columns.Add("CD_TEXT", typeof(string));
                Columns.Add("CD_TIMESTAMP", typeof(DateTime));
                Columns.Add("CD_USED", typeof(bool));
                Columns.Add("CD_VALUE", typeof(string));
            }

            protected override DataTable CreateInstance()
            {
                return new CODE_DEFINEDataTable();
            }
        }

        [Serializable]
        public partial class CHRIST_DUTYDataTable : DataTable
        {
            /// <summary>
            /// Same layout as CHRIST_GRADE, with CD_ in place of CG_, plus CD_OUT_DATE. The one
            /// type difference is CD_DELETED, which is an int here where CG_DELETED is a bool. A
            /// routine shared by both tables must write each in its own type.
            /// </summary>
            public CHRIST_DUTYDataTable() : base("CHRIST_DUTY")
            {
                Columns.Add("CD_CM_FK", typeof(long));
                Columns.Add("CD_DATE", typeof(DateTime));
                Columns.Add("CD_DELETED", typeof(int));
                Columns.Add("CD_FK", typeof(int));
                Columns.Add("CD_HOST", typeof(string));
                Columns.Add("CD_MOD_ADMIN", typeof(string));
                Columns.Add("CD_MOD_DATE", typeof(DateTime));
                Columns.Add("CD_OUT_DATE", typeof(DateTime));
                Columns.Add("CD_PLACE", typeof(string));
                Columns.Add("CD_REG_ADMIN", typeof(string));
                Columns.Add("CD_REG_DATE", typeof(DateTime));
                Columns.Add("CD_SORT", typeof(int));
                Columns.Add("CD_SUB_FK", typeof(int));
                // The three lower-case columns are added after all the CD_ columns, so they follow
                // them by ordinal. cd_grid_checked starts as DBNull in a new row, like the other
                // grid flags.
                Columns.Add("cd_txt", typeof(string));
                Columns.Add("cd_sub_txt", typeof(string));
                Columns.Add("cd_grid_checked", typeof(bool));
            }

            protected override DataTable CreateInstance()
            {
                return new CHRIST_DUTYDataTable();
            }
        }

        [Serializable]
        public partial class CHRIST_GRADEDataTable : DataTable
        {
            public CHRIST_GRADEDataTable() : base("CHRIST_GRADE")
            {
                Columns.Add("CG_CM_FK", typeof(long));
                Columns.Add("CG_DATE", typeof(DateTime));
                // CG_DELETED is a bool, so assigning the int used for CHRIST_DUTY's CD_DELETED
                // goes through the column's conversion instead of being stored as is.
                Columns.Add("CG_DELETED", typeof(bool));
                Columns.Add("CG_FK", typeof(int));
                Columns.Add("CG_HOST", typeof(string));
                Columns.Add("CG_MOD_ADMIN", typeof(string));
                Columns.Add("CG_MOD_DATE", typeof(DateTime));
                Columns.Add("CG_PLACE", typeof(string));
                Columns.Add("CG_REG_ADMIN", typeof(string));
                Columns.Add("CG_REG_DATE", typeof(DateTime));
                Columns.Add("CG_SORT", typeof(int));
                Columns.Add("CG_SUB_FK", typeof(int));
                Columns.Add("cg_txt", typeof(string));
                Columns.Add("cg_sub_txt", typeof(string));
                Columns.Add("cg_grid_checked", typeof(bool));
            }

            protected override DataTable CreateInstance()
            {
                return new CHRIST_GRADEDataTable();
            }
        }

        [Serializable]
        public partial class CHRIST_DUTY_HISTORYDataTable : DataTable
        {
            /// <summary>
            /// Each id column in the duty history has a name column beside it: CDH_CM_SEQ with
            /// CDH_CM_NAME, CDH_PASTOR_ID with CDH_PASTOR, CDH_CHURCH_ID with CDH_CHURCH, and
            /// CDH_DUTY with CDH_DUTY_TXT. Nothing in the table keeps a pair consistent.
            /// </summary>
            public CHRIST_DUTY_HISTORYDataTable() : base("CHRIST_DUTY_HISTORY")
            {
                Columns.Add("CDH_ACCEPT_DATE", typeof(DateTime));
                Columns.Add("CDH_ADD_BIG", typeof(long));
                Columns.Add("CDH_ADD_BOL1", typeof(bool));
                Columns.Add("CDH_ADD_BOL2", typeof(bool));
                Columns.Add("CDH_ADD_INT1", typeof(int));
                Columns.Add("CDH_ADD_INT2", typeof(int));
                Columns.Add("CDH_ADD_INT3", typeof(int));
                Columns.Add("CDH_ADD_VAR1", typeof(string));
                Columns.Add("CDH_ADD_VAR2", typeof(string));
                Columns.Add("CDH_ADD_VAR3", typeof(string));
                Columns.Add("CDH_CHURCH", typeof(string));
                Columns.Add("CDH_CHURCH_ID", typeof(int));
                Columns.Add("CDH_CM_NAME", typeof(string));
                // CDH_CM_SEQ, CDH_MOD_CM_SEQ and CDH_REG_CM_SEQ are long like CM_SEQ. The
                // ADMIN_SEQ and LV_SEQ columns are int, so the two kinds of sequence cannot share
                // one variable type without a conversion.
                Columns.Add("CDH_CM_SEQ", typeof(long));
                Columns.Add("CDH_DELETED", typeof(bool));
                Columns.Add("CDH_DUTY", typeof(int));
                Columns.Add("CDH_DUTY_TXT", typeof(string));
                Columns.Add("CDH_LV_SEQ", typeof(int));
                Columns.Add("CDH_MODY_DATETIME", typeof(DateTime));
                Columns.Add("CDH_MOD_ADMIN_SEQ", typeof(int));
                Columns.Add("CDH_MOD_CM_SEQ", typeof(long));
                Columns.Add("CDH_PASTOR", typeof(string));
                Columns.Add("CDH_PASTOR_ID", typeof(int));
                // Unlike CHRIST_GRADE_HISTORY, this table also has CDH_POSITION and
                // CDH_POSITION_TXT. A routine that fills both history tables must skip these for
                // grade rows.
                Columns.Add("CDH_POSITION", typeof(int));
                Columns.Add("CDH_POSITION_TXT", typeof(string));
                Columns.Add("CDH_REGISTER_DATETIME", typeof(DateTime));
                Columns.Add("CDH_REG_ADMIN_SEQ", typeof(int));
                Columns.Add("CDH_REG_CM_SEQ", typeof(long));
            }

            protected override DataTable CreateInstance()
            {
                return new CHRIST_DUTY_HISTORYDataTable();
            }
        }

        [Serializable]
        public partial class CHRIST_GRADE_HISTORYDataTable : DataTable
        {
            /// <summary>
            /// Matches CHRIST_DUTY_HISTORY column for column and type for type, with CGH_ for CDH_
            /// and GRADE for DUTY, minus the two position columns. Column names can therefore be
            /// built by swapping the prefix.
            /// </summary>
            public CHRIST_GRADE_HISTORYDataTable() : base("CHRIST_GRADE_HISTORY")
            {
                Columns.Add("CGH_ACCEPT_DATE", typeof(DateTime));
                Columns.Add("CGH_ADD_BIG", typeof(long));
                Columns.Add("CGH_ADD_BOL1", typeof(bool));
                Columns.Add("CGH_ADD_BOL2", typeof(bool));
                Columns.Add("CGH_ADD_INT1", typeof(int));
                Columns.Add("CGH_ADD_INT2", typeof(int));
                Columns.Add("CGH_ADD_INT3", typeof(int));
                Columns.Add("CGH_ADD_VAR1", typeof(string));
                Columns.Add("CGH_ADD_VAR2", typeof(string));
                Columns.Add("CGH_ADD_VAR3", typeof(string));
                Columns.Add("CGH_CHURCH", typeof(string));
                Columns.Add("CGH_CHURCH_ID", typeof(int));
                Columns.Add("CGH_CM_NAME", typeof(string));
                Columns.Add("CGH_CM_SEQ", typeof(long));
                Columns.Add("CGH_DELETED", typeof(bool));
                Columns.Add("CGH_GRADE", typeof(int));
                Columns.Add("CGH_GRADE_TXT", typeof(string));
                Columns.Add("CGH_LV_SEQ", typeof(int));
                Columns.Add("CGH_MODY_DATETIME", typeof(DateTime));
                Columns.Add("CGH_MOD_ADMIN_SEQ", typeof(int));
                Columns.Add("CGH_MOD_CM_SEQ", typeof(long));
                Columns.Add("CGH_PASTOR", typeof(string));
                Columns.Add("CGH_PASTOR_ID", typeof(int));
                Columns.Add("CGH_REGISTER_DATETIME", typeof(DateTime));
                Columns.Add("CGH_REG_ADMIN_SEQ", typeof(int));
                Columns.Add("CGH_REG_CM_SEQ", typeof(long));
            }

            protected override DataTable CreateInstance()
            {
                return new CHRIST_GRADE_HISTORYDataTable();
            }
        }

        [Serializable]
        public partial class CHRIST_ORGANIZATION_HISTORYDataTable : DataTable
        {
            /// <summary>
            /// An organization history row holds both COH_ACCEPT_DATE and a separate int
            /// COH_ACCEPT_YEAR. Nothing here derives one from the other, so a row can carry a year
            /// that differs from the year of its date.
            /// </summary>
            public CHRIST_ORGANIZATION_HISTORYDataTable() : base("CHRIST_ORGANIZATION_HISTORY")
            {
                Columns.Add("COH_ACCEPT_DATE", typeof(DateTime));
                Columns.Add("COH_ACCEPT_YEAR", typeof(int));
                Columns.Add("COH_ADD_BIG", typeof(long));
                Columns.Add("COH_ADD_BOL1", typeof(bool));
                Columns.Add("COH_ADD_BOL2", typeof(bool));
                Columns.Add("COH_ADD_INT1", typeof(int));
                Columns.Add("COH_ADD_INT2", typeof(int));
                Columns.Add("COH_ADD_INT3", typeof(int));
                Columns.Add("COH_ADD_VAR1", typeof(string));
                Columns.Add("COH_ADD_VAR2", typeof(string));
                Columns.Add("COH_ADD_VAR3", typeof(string));
                Columns.Add("COH_CM_ADDRESS", typeof(string));
                Columns.Add("COH_CM_BIRTHDAY", typeof(DateTime));
                // The COH_CM_ columns differ in type from the CHRIST_MEMBER columns they are named
                // after. COH_CM_DUTY, COH_CM_GRADE and COH_CM_POSITION are strings where CM_DUTY,
                // CM_GRADE and CM_POSITION are int, and COH_CM_BIRTHDAY is a DateTime where
                // CM_BIRTHDAY is a string. Moving a value across needs a conversion.
                Columns.Add("COH_CM_DUTY", typeof(string));
                Columns.Add("COH_CM_GENDER", typeof(string));
                Columns.Add("COH_CM_GRADE", typeof(string));
                Columns.Add("COH_CM_HOLD", typeof(string));
                Columns.Add("COH_CM_HOLD_SEQ", typeof(int));
                Columns.Add("COH_CM_HP", typeof(string));
                Columns.Add("COH_CM_NAME", typeof(string));
                Columns.Add("COH_CM_POSITION", typeof(string));
                Columns.Add("COH_CM_SEQ", typeof(long));
                Columns.Add("COH_COMMENT", typeof(string));
                Columns.Add("COH_DELETED", typeof(bool));
                Columns.Add("COH_LV_SEQ", typeof(int));
                Columns.Add("COH_MODY_DATETIME", typeof(DateTime));
                Columns.Add("COH_MOD_ADMIN_SEQ", typeof(int));
                Columns.Add("COH_MOD_CM_SEQ", typeof(long));
                Columns.Add("COH_ORGANIZATION_ID", typeof(int));
                Columns.Add("COH_ORGANIZATION_NAME", typeof(string));
                Columns.Add("COH_POSITION_ID", typeof(int));
                Columns.Add("COH_POSITION_NAME", typeof(string));
                Columns.Add("COH_REGISTER_DATETIME", typeof(DateTime));
                Columns.Add("COH_REG_ADMIN_SEQ", typeof(int));
                Columns.Add("COH_REG_CM_SEQ", typeof(long));
                Columns.Add("COH_SORT_NO", typeof(int));
                Columns.Add("COH_TYPE", typeof(int));
                Columns.Add("COH_TYPE_NAME", typeof(string));
                // The five columns at the end are object. They are named like OMP_TEXT of
                // ORGANIZATION_POSITION, OM_DEPART_NAME and OM_LINK_NAME of ORGANIZATION_MASTER,
                // and CHRIST_MEMBER's CM_FAMILY_PARTHER_ pair, which are typed string or long
                // there. Here they keep whatever is assigned.
                Columns.Add("CO_FAMILY_PARTHER_CM_NAME", typeof(object));
                Columns.Add("CO_FAMILY_PARTHER_CM_SEQ", typeof(object));
                Columns.Add("OMP_TEXT", typeof(object));
                Columns.Add("OM_DEPART_NAME", typeof(object));
                Columns.Add("OM_LINK_NAME", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                return new CHRIST_ORGANIZATION_HISTORYDataTable();
            }
        }

        [Serializable]
        public partial class CHRIST_ATTEND_HISTORYDataTable : DataTable
        {
            /// <summary>
            /// Column ordinals follow the order of the add calls, which puts 10 to 12 between 1 and
            /// 2. CAH_CHK_ATTEND_1 is ordinal 11, _10 to _12 take ordinals 12 to 14, _2 is ordinal
            /// 15, and _9 is ordinal 22. Address the flags by name, such as "CAH_CHK_ATTEND_" + n,
            /// and not by an offset from the first.
            /// </summary>
            public CHRIST_ATTEND_HISTORYDataTable() : base("CHRIST_ATTEND_HISTORY")
            {
                Columns.Add("CAH_ACCEPT_DATE", typeof(DateTime));
                Columns.Add("CAH_ACCEPT_YEAR", typeof(int));
                Columns.Add("CAH_ADD_BIG", typeof(long));
                Columns.Add("CAH_ADD_BOL1", typeof(bool));
                Columns.Add("CAH_ADD_BOL2", typeof(bool));
                Columns.Add("CAH_ADD_INT1", typeof(int));
                Columns.Add("CAH_ADD_INT2", typeof(int));
                Columns.Add("CAH_ADD_INT3", typeof(int));
                Columns.Add("CAH_ADD_VAR1", typeof(string));
                Columns.Add("CAH_ADD_VAR2", typeof(string));
                Columns.Add("CAH_ADD_VAR3", typeof(string));
                Columns.Add("CAH_CHK_ATTEND_1", typeof(bool));
                Columns.Add("CAH_CHK_ATTEND_10", typeof(bool));
                Columns.Add("CAH_CHK_ATTEND_11", typeof(bool));
                Columns.Add("CAH_CHK_ATTEND_12", typeof(bool));
                Columns.Add("CAH_CHK_ATTEND_2", typeof(bool));
                Columns.Add("CAH_CHK_ATTEND_3", typeof(bool));
                Columns.Add("CAH_CHK_ATTEND_4", typeof(bool));
                Columns.Add("CAH_CHK_ATTEND_5", typeof(bool));
                Columns.Add("CAH_CHK_ATTEND_6", typeof(bool));
                Columns.Add("CAH_CHK_ATTEND_7", typeof(bool));
                Columns.Add("CAH_CHK_ATTEND_8", typeof(bool));
                Columns.Add("CAH_CHK_ATTEND_9", typeof(bool));
                Columns.Add("CAH_CM_NAME", typeof(string));
                Columns.Add("CAH_CM_SEQ", typeof(long));
                Columns.Add("CAH_COMMENT", typeof(string));
                Columns.Add("CAH_DELETED", typeof(bool));
                Columns.Add("CAH_LV_SEQ", typeof(int));
                Columns.Add("CAH_MODY_DATETIME", typeof(DateTime));
                Columns.Add("CAH_MOD_ADMIN_SEQ", typeof(int));
                Columns.Add("CAH_MOD_CM_SEQ", typeof(long));
                Columns.Add("CAH_REGISTER_DATETIME", typeof(DateTime));
                Columns.Add("CAH_REG_ADMIN_SEQ", typeof(int));
                Columns.Add("CAH_REG_CM_SEQ", typeof(long));
                Columns.Add("CAH_SORT_NO", typeof(int));
                Columns.Add("CAH_WORWHIP_TYPE", typeof(int));
                Columns.Add("CAH_WORWHIP_TYPE_NAME", typeof(string));
                // The columns from CAH_ORG_ID on are object and are named after organization,
                // position and CHRIST_MEMBER columns. A value copied in from CHRIST_MEMBER keeps
                // its type, so CM_BIRTHDAY stays a string here and is not turned into a date.
                Columns.Add("CAH_GRID_CHECKED", typeof(bool));
                Columns.Add("CAH_ORG_ID", typeof(object));
                Columns.Add("CAH_ORG_LINK_NAME", typeof(object));
                Columns.Add("CAH_ORG_NAME", typeof(object));
                Columns.Add("CAH_POSITION_ID", typeof(object));
                Columns.Add("CAH_POSITION_NAME", typeof(object));
                Columns.Add("EXT_CM_AGE", typeof(object));
                Columns.Add("CM_ADDRESS", typeof(object));
                Columns.Add("CM_BIRTHDAY", typeof(object));
                Columns.Add("CM_DUTY_TXT", typeof(object));
                Columns.Add("CM_GENDER", typeof(object));
                Columns.Add("CM_HP_NO_F", typeof(object));
                Columns.Add("CM_HP_NO_L", typeof(object));
                Columns.Add("CM_HP_NO_M", typeof(object));
                Columns.Add("CM_STREET", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                return new CHRIST_ATTEND_HISTORYDataTable();
            }
        }

        [Serializable]
        public partial class ORGANIZATION_MASTERDataTable : DataTable
        {
            /// <summary>
            /// OM_ALLOCATED_BUDGET has thirteen numbered columns, _01 to _13, each with a matching
            /// string comment column. All amounts are decimal, which keeps base-10 sums exact; for
            /// example, 0.1 + 0.2 gives exactly 0.3.
            /// </summary>
            public ORGANIZATION_MASTERDataTable() : base("ORGANIZATION_MASTER")
            {
                Columns.Add("OM_ALLOCATED_BUDGET", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_01", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_02", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_03", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_04", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_05", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_06", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_07", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_08", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_09", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_10", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_11", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_12", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_13", typeof(decimal));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_01", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_02", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_03", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_04", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_05", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_06", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_07", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_08", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_09", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_10", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_11", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_12", typeof(string));
                Columns.Add("OM_ALLOCATED_BUDGET_COMMENT_13", typeof(string));
                Columns.Add("OM_CODE", typeof(string));
                Columns.Add("OM_COMMENT", typeof(string));
                Columns.Add("OM_DELETED_DATETIME", typeof(DateTime));
                Columns.Add("OM_DEPART_NAME", typeof(string));
                Columns.Add("OM_DEPART_NUMBERING", typeof(int));
                // OM_DUTY_CD_FK and OM_GROUP_CD_FK are int like CHRIST_CODE's CD_SEQ. No relation
                // checks them against that table, so any int is accepted.
                Columns.Add("OM_DUTY_CD_FK", typeof(int));
                Columns.Add("OM_GROUP_CD_FK", typeof(int));
                // OM_IS_DELETED_DEPART and OM_IS_USED_DEPART are independent bools, and
                // OM_DELETED_DATETIME is a separate DateTime. The table accepts any combination of
                // the three, including a deleted flag with no date.
                Columns.Add("OM_IS_DELETED_DEPART", typeof(bool));
                Columns.Add("OM_IS_USED_DEPART", typeof(bool));
                Columns.Add("OM_LINK_NAME", typeof(string));
                Columns.Add("OM_MODY_DATETIME", typeof(DateTime));
                Columns.Add("OM_MOD_ADM_SEQ", typeof(int));
                Columns.Add("OM_MOD_CM_SEQ", typeof(long));
                // OM_PARENT_NO, OM_SEQ, OM_SORT_NO and OM_TREE_DEPTH are int. The table does not
                // check that an OM_PARENT_NO matches any OM_SEQ, or that depths agree with the
                // parent chain.
                Columns.Add("OM_PARENT_NO", typeof(int));
                Columns.Add("OM_REG_ADM_SEQ", typeof(int));
                Columns.Add("OM_REG_CM_SEQ", typeof(long));
                Columns.Add("OM_REG_DATETIME", typeof(DateTime));
                Columns.Add("OM_SEQ", typeof(int));
                Columns.Add("OM_SORT_NO", typeof(int));
                Columns.Add("OM_TREE_DEPTH", typeof(int));
                Columns.Add("OM_YEAR", typeof(int));
            }

            protected override DataTable CreateInstance()
            {
                return new ORGANIZATION_MASTERDataTable();
            }
        }

        [Serializable]
        public partial class ORGANIZATION_POSITIONDataTable : DataTable
        {
            /// <summary>
            /// OMP_CM_FK is a long like CM_SEQ, while OMP_SEQ and OMP_PARENT_CD_SEQ are int.
            /// OMP_TREE_DEPTH and OMP_TREE_DEPTH_SORT_NO are separate ints, and nothing here keeps
            /// them in step.
            /// </summary>
            public ORGANIZATION_POSITIONDataTable() : base("ORGANIZATION_POSITION")
            {
                Columns.Add("OMP_CM_FK", typeof(long));
                Columns.Add("OMP_CODE", typeof(string));
                Columns.Add("OMP_DELETED", typeof(bool));
                Columns.Add("OMP_MODY_DATETIME", typeof(DateTime));
                Columns.Add("OMP_MOD_CM_SEQ", typeof(long));
                Columns.Add("OMP_PARENT_CD_SEQ", typeof(int));
                Columns.Add("OMP_REG_ADM_SEQ", typeof(int));
                Columns.Add("OMP_REG_CM_SEQ", typeof(long));
                Columns.Add("OMP_REG_DATETIME", typeof(DateTime));
                Columns.Add("OMP_SEQ", typeof(int));
                Columns.Add("OMP_SORT_NO", typeof(int));
                Columns.Add("OMP_TEXT", typeof(string));
                Columns.Add("OMP_TREE_DEPTH", typeof(int));
                Columns.Add("OMP_TREE_DEPTH_SORT_NO", typeof(int));
                Columns.Add("OMP_USED", typeof(bool));
                Columns.Add("OMP_VALUE", typeof(string));
                // OM_MOD_ADM_SEQ is object here, while ORGANIZATION_MASTER has an int column with
                // the same name. An int put here stays a boxed int, but the column would equally
                // accept a string.
                Columns.Add("OM_MOD_ADM_SEQ", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                return new ORGANIZATION_POSITIONDataTable();
            }
        }

        [Serializable]
        public partial class LOCALWORSHIPDataTable : DataTable
        {
            /// <summary>
            /// LW_TIME and LW_TIME_END are strings, next to the DateTime LW_DATE. Sorting or
            /// comparing them is a text comparison, so "9:30" sorts after "10:00".
            /// </summary>
            public LOCALWORSHIPDataTable() : base("LOCALWORSHIP")
            {
                Columns.Add("LW_ADD_VAR1", typeof(string));
                Columns.Add("LW_ADD_VAR2", typeof(string));
                Columns.Add("LW_ADD_VAR3", typeof(string));
                Columns.Add("LW_BIBLE_NEW", typeof(string));
                Columns.Add("LW_BIBLE_NEW_JANG", typeof(int));
                Columns.Add("LW_BIBLE_NEW_JUL_END", typeof(int));
                Columns.Add("LW_BIBLE_NEW_JUL_START", typeof(int));
                Columns.Add("LW_BIBLE_OLD", typeof(string));
                Columns.Add("LW_BIBLE_OLD_JANG", typeof(int));
                Columns.Add("LW_BIBLE_OLD_JUL_END", typeof(int));
                Columns.Add("LW_BIBLE_OLD_JUL_START", typeof(int));
                Columns.Add("LW_CCM", typeof(int));
                // LW_CM is an int, LW_REG_CM_SEQ and LW_MOD_CM_SEQ are long, and the CM_SEQ column
                // at the end is object. A member sequence stored in each therefore ends up as a
                // different type.
                Columns.Add("LW_CM", typeof(int));
                Columns.Add("LW_CM_NAME", typeof(string));
                Columns.Add("LW_COMMENT", typeof(string));
                Columns.Add("LW_DATE", typeof(DateTime));
                Columns.Add("LW_DELETED", typeof(bool));
                Columns.Add("LW_DETAIL", typeof(string));
                Columns.Add("LW_LEADER1", typeof(string));
                Columns.Add("LW_LEADER2", typeof(string));
                Columns.Add("LW_MEMBER", typeof(int));
                Columns.Add("LW_MODY_TIMESTAMP", typeof(DateTime));
                Columns.Add("LW_MOD_ADM_SEQ", typeof(int));
                Columns.Add("LW_MOD_CM_SEQ", typeof(long));
                Columns.Add("LW_NO", typeof(int));
                Columns.Add("LW_ORG_NAME", typeof(string));
                Columns.Add("LW_PLAYER_TITLE", typeof(string));
                Columns.Add("LW_REG_ADM_SEQ", typeof(int));
                Columns.Add("LW_REG_CM_SEQ", typeof(long));
                Columns.Add("LW_REG_TIMESTAMP", typeof(DateTime));
                Columns.Add("LW_SECTION", typeof(int));
                Columns.Add("LW_STATUS", typeof(int));
                Columns.Add("LW_STATUS_TXT", typeof(string));
                Columns.Add("LW_TIME", typeof(string));
                Columns.Add("LW_TIME_END", typeof(string));
                Columns.Add("LW_TYPE", typeof(int));
                Columns.Add("LW_USED", typeof(bool));
                // The EXT_LW_CM_ columns are object and named after CHRIST_MEMBER fields such as
                // the split phone parts, street and address. No conversion happens on assignment,
                // so each keeps the type of the value copied in.
                Columns.Add("EXT_CD_TEXT", typeof(object));
                Columns.Add("EXT_LW_CM_ADDRESS", typeof(object));
                Columns.Add("EXT_LW_CM_DUTY", typeof(object));
                Columns.Add("EXT_LW_CM_GENDER", typeof(object));
                Columns.Add("EXT_LW_CM_HP_NO_F", typeof(object));
                Columns.Add("EXT_LW_CM_HP_NO_L", typeof(object));
                Columns.Add("EXT_LW_CM_HP_NO_M", typeof(object));
                Columns.Add("EXT_LW_CM_NAME", typeof(object));
                Columns.Add("EXT_LW_CM_STREET", typeof(object));
                Columns.Add("EXT_LW_CM_TEL", typeof(object));
                Columns.Add("LW_GRID_CHECKED", typeof(bool));
                // CM_SEQ is the last column and is object, unlike the long CM_SEQ of
                // CHRIST_MEMBER. Comparing it with a long key needs a conversion first, because a
                // boxed int and a boxed long are not Equals even when the numbers match.
                Columns.Add("CM_SEQ", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                return new LOCALWORSHIPDataTable();
            }
        }

        [Serializable]
        public partial class FINANCE_IMPORTDataTable : DataTable
        {
            /// <summary>
            /// FI_ACCOUNT, FI_ACCOUNT_SUB and FI_ACCOUNT_DSUB are int columns, each with its own
            /// _NAME string. The names are stored beside the ids rather than looked up, so they
            /// stay as they were when the row was filled.
            /// </summary>
            public FINANCE_IMPORTDataTable() : base("FINANCE_IMPORT")
            {
                Columns.Add("FI_ACCOUNT", typeof(int));
                Columns.Add("FI_ACCOUNT_DSUB", typeof(int));
                Columns.Add("FI_ACCOUNT_DSUB_NAME", typeof(string));
                Columns.Add("FI_ACCOUNT_NAME", typeof(string));
                Columns.Add("FI_ACCOUNT_SUB", typeof(int));
                Columns.Add("FI_ACCOUNT_SUB_NAME", typeof(string));
                Columns.Add("FI_ADD_VAR1", typeof(string));
                // FI_AMOUNT is decimal, the same type as FO_AMOUNT and the budget and account
                // amount columns. Sums across these tables therefore need no conversion and keep
                // decimal precision.
                Columns.Add("FI_AMOUNT", typeof(decimal));
                Columns.Add("FI_COMMENT", typeof(string));
                Columns.Add("FI_COMM_GIFTER", typeof(string));
                Columns.Add("FI_DEBTOR_CM_NAME", typeof(string));
                Columns.Add("FI_DEBTOR_CM_SEQ", typeof(long));
                // FI_DEELTED and FI_USED are separate bools, and the table allows a row to have
                // both set. Either one reads DBNull until assigned.
                Columns.Add("FI_DEELTED", typeof(bool));
                // Holds the ImportType value as an int: Offering 733, Income 734, Expense 741.
                // Casting back with (ImportType)(int)value works, but ToString on 734 may give
                // Income or Import, because both names share that value.
                Columns.Add("FI_IMPORT_TYPE", typeof(int));
                Columns.Add("FI_IN_COUNT", typeof(int));
                Columns.Add("FI_IN_DATE", typeof(DateTime));
                Columns.Add("FI_MOD_ADM_SEQ", typeof(int));
                Columns.Add("FI_MOD_CM_SEQ", typeof(long));
                Columns.Add("FI_MOD_TIMESTAMP", typeof(DateTime));
                // FI_ORG_SEQ and FI_ORG_YEAR are ints like ORGANIZATION_MASTER's OM_SEQ and
                // OM_YEAR. No relation links them, so an entry can name an organization sequence
                // or year that has no row.
                Columns.Add("FI_ORG_SEQ", typeof(int));
                Columns.Add("FI_ORG_YEAR", typeof(int));
                Columns.Add("FI_PAY_TYPE", typeof(int));
                Columns.Add("FI_PAY_TYPE_COMMENT", typeof(string));
                Columns.Add("FI_REG_ADM_SEQ", typeof(int));
                Columns.Add("FI_REG_CM_SEQ", typeof(long));
                Columns.Add("FI_REG_TIMESTAMP", typeof(DateTime));
                Columns.Add("FI_SEQ", typeof(long));
                Columns.Add("FI_USED", typeof(bool));
                Columns.Add("FI_VERIFICATION_CM_NAME", typeof(string));
                Columns.Add("FI_VERIFICATION_CM_SEQ", typeof(long));
                Columns.Add("FI_WORSHIP_NAME", typeof(string));
                Columns.Add("FI_WORSHIP_SEQ", typeof(int));
                Columns.Add("EXT_CD_TEXT", typeof(object));
                Columns.Add("EXT_FI_ACCOUNT_FULL_TEXT", typeof(object));
                // FI_GRID_CHECKED is the last column, and a new row holds DBNull there, not false.
                Columns.Add("FI_GRID_CHECKED", typeof(bool));
            }

            protected override DataTable CreateInstance()
            {
                return new FINANCE_IMPORTDataTable();
            }
        }

        [Serializable]
        public partial class FINANCE_EXPENSEDataTable : DataTable
        {
            /// <summary>
            /// Laid out like FINANCE_IMPORT with FO_ in place of FI_. It has FO_CREDITOR_ and
            /// FO_REQUEST_ pairs where FINANCE_IMPORT has FI_DEBTOR_ and FI_VERIFICATION_ pairs,
            /// and FO_ORG_GIFTER where that table has FI_COMM_GIFTER. It has no year or worship
            /// columns, so code shared by the two tables cannot assume the same column set.
            /// </summary>
            public FINANCE_EXPENSEDataTable() : base("FINANCE_EXPENSE")
            {
                Columns.Add("FO_ACCOUNT", typeof(int));
                Columns.Add("FO_ACCOUNT_DSUB", typeof(int));
                Columns.Add("FO_ACCOUNT_DSUB_NAME", typeof(string));
                Columns.Add("FO_ACCOUNT_NAME", typeof(string));
                Columns.Add("FO_ACCOUNT_SUB", typeof(int));
                Columns.Add("FO_ACCOUNT_SUB_NAME", typeof(string));
                Columns.Add("FO_ADD_VAR1", typeof(string));
                Columns.Add("FO_AMOUNT", typeof(decimal));
                Columns.Add("FO_COMMENT", typeof(string));
                Columns.Add("FO_CREDITOR_CM_NAME", typeof(string));
                Columns.Add("FO_CREDITOR_CM_SEQ", typeof(long));
                Columns.Add("FO_DEELTED", typeof(bool));
                // FO_EXPENSE_TYPE is an int like FI_IMPORT_TYPE. Nothing here restricts it to the
                // ImportType values.
                Columns.Add("FO_EXPENSE_TYPE", typeof(int));
                Columns.Add("FO_MOD_ADM_SEQ", typeof(int));
                Columns.Add("FO_MOD_CM_SEQ", typeof(long));
                Columns.Add("FO_MOD_TIMESTAMP", typeof(DateTime));
                Columns.Add("FO_ORG_GIFTER", typeof(string));
                Columns.Add("FO_ORG_SEQ", typeof(int));
                Columns.Add("FO_OUT_COUNT", typeof(int));
                Columns.Add("FO_OUT_DATE", typeof(DateTime));
                Columns.Add("FO_PAY_TYPE", typeof(int));
                Columns.Add("FO_PAY_TYPE_COMMENT", typeof(string));
                Columns.Add("FO_REG_ADM_SEQ", typeof(int));
                Columns.Add("FO_REG_CM_SEQ", typeof(long));
                Columns.Add("FO_REG_TIMESTAMP", typeof(DateTime));
                Columns.Add("FO_REQUEST_CM_NAME", typeof(string));
                Columns.Add("FO_REQUEST_CM_SEQ", typeof(long));
                Columns.Add("FO_SEQ", typeof(long));
                Columns.Add("FO_USED", typeof(bool));
                Columns.Add("EXT_FO_ACCOUNT_FULL_TEXT", typeof(object));
                Columns.Add("FO_GRID_CHECKED", typeof(bool));
                // OM_DEPART_NAME at the end is object, while ORGANIZATION_MASTER's column of that
                // name is a string.
                Columns.Add("OM_DEPART_NAME", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                return new FINANCE_EXPENSEDataTable();
            }
        }

        [Serializable]
        public partial class BUDGET_MASTERDataTable : DataTable
        {
            public BUDGET_MASTERDataTable() : base("BUDGET_MASTER")
            {
                Columns.Add("BM_ADD_BIG1", typeof(long));
                Columns.Add("BM_ADD_BIG2", typeof(long));
                Columns.Add("BM_ADD_BIG3", typeof(long));
                Columns.Add("BM_ADD_BOL1", typeof(bool));
                Columns.Add("BM_ADD_BOL2", typeof(bool));
                Columns.Add("BM_ADD_BOL3", typeof(bool));
                Columns.Add("BM_ADD_BOL4", typeof(bool));
                Columns.Add("BM_ADD_BOL5", typeof(bool));
                Columns.Add("BM_ADD_INT1", typeof(int));
                Columns.Add("BM_ADD_INT2", typeof(int));
                Columns.Add("BM_ADD_INT3", typeof(int));
                Columns.Add("BM_ADD_INT4", typeof(int));
                Columns.Add("BM_ADD_INT5", typeof(int));
                Columns.Add("BM_ADD_VAR1", typeof(string));
                Columns.Add("BM_ADD_VAR2", typeof(string));
                Columns.Add("BM_ADD_VAR3", typeof(string));
                Columns.Add("BM_ADD_VAR4", typeof(string));
                Columns.Add("BM_ADD_VAR5", typeof(string));
                Columns.Add("BM_ADD_VAR6", typeof(string));
                Columns.Add("BM_ADD_VAR7", typeof(string));
                // The BM_ADD_VARL columns are added in the order 10, 8, 9, so their ordinals
                // follow that order and not their numbers. Read them by name.
                Columns.Add("BM_ADD_VARL10", typeof(string));
                Columns.Add("BM_ADD_VARL8", typeof(string));
                Columns.Add("BM_ADD_VARL9", typeof(string));
                // BUDGET_MASTER has no unnumbered BM_ALLOCATED_BUDGET column, only _01 to _13 with
                // their comments. BM_ALLOCATED_ORG, the BM_ALLOCATED_ETC columns, BM_TOTAL_BUDGET
                // and BM_TOTAL_BUDGET_IN are further independent decimals. The table computes no
                // total from the parts, so a stored total can differ from their sum.
                Columns.Add("BM_ALLOCATED_BUDGET_01", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_02", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_03", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_04", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_05", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_06", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_07", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_08", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_09", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_10", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_11", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_12", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_13", typeof(decimal));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_01", typeof(string));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_02", typeof(string));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_03", typeof(string));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_04", typeof(string));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_05", typeof(string));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_06", typeof(string));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_07", typeof(string));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_08", typeof(string));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_09", typeof(string));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_10", typeof(string));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_11", typeof(string));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_12", typeof(string));
                Columns.Add("BM_ALLOCATED_BUDGET_COMMENT_13", typeof(string));
                Columns.Add("BM_ALLOCATED_ETC", typeof(decimal));
                Columns.Add("BM_ALLOCATED_ETC_1", typeof(decimal));
                Columns.Add("BM_ALLOCATED_ETC_2", typeof(decimal));
                Columns.Add("BM_ALLOCATED_ETC_3", typeof(decimal));
                Columns.Add("BM_ALLOCATED_ETC_4", typeof(decimal));
                Columns.Add("BM_ALLOCATED_ETC_5", typeof(decimal));
                Columns.Add("BM_ALLOCATED_ORG", typeof(decimal));
                Columns.Add("BM_COMMENT", typeof(string));
                Columns.Add("BM_COMMENT_1", typeof(string));
                Columns.Add("BM_COMMENT_2", typeof(string));
                Columns.Add("BM_COMMENT_IN", typeof(string));
                Columns.Add("BM_DELETED", typeof(bool));
                // The registering and modifying parties are each stored as a name string plus a
                // sequence. The ADMIN and ADM sequences are int and the CM sequences are long, so
                // the two cannot be swapped without a conversion.
                Columns.Add("BM_MOD_ADMIN_NAME", typeof(string));
                Columns.Add("BM_MOD_ADMIN_SEQ", typeof(int));
                Columns.Add("BM_MOD_CM_NAME", typeof(string));
                Columns.Add("BM_MOD_CM_SEQ", typeof(long));
                Columns.Add("BM_MOD_TIMESTAMP", typeof(DateTime));
                Columns.Add("BM_REG_ADM_NAME", typeof(string));
                Columns.Add("BM_REG_ADM_SEQ", typeof(int));
                Columns.Add("BM_REG_CM_NAME", typeof(string));
                Columns.Add("BM_REG_CM_SEQ", typeof(long));
                Columns.Add("BM_REG_TIMESTAMP", typeof(DateTime));
                Columns.Add("BM_SEQ", typeof(int));
                Columns.Add("BM_TOTAL_BUDGET", typeof(decimal));
                Columns.Add("BM_TOTAL_BUDGET_IN", typeof(decimal));
                Columns.Add("BM_USED", typeof(bool));
                Columns.Add("BM_YEAR", typeof(int));
                Columns.Add("BM_GRID_CHECKED", typeof(bool));
                // The four TOT_ columns are object. TOT_AMOUNT_SUM also exists in BUDGET_ACCOUNT,
                // so a total set by name works on rows of either table.
                Columns.Add("TOT_ACCOUNT", typeof(object));
                Columns.Add("TOT_ACCOUNT_SEQ", typeof(object));
                Columns.Add("TOT_AMOUNT_SUM", typeof(object));
                Columns.Add("TOT_YEAR", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                return new BUDGET_MASTERDataTable();
            }
        }

        [Serializable]
        public partial class BUDGET_ACCOUNTDataTable : DataTable
        {
            /// <summary>
            /// BA_ACCOUNT_IO_TYPE is a bool, while BA_ACCOUNT_TYPE is an int. BA_YEAR, BA_QUARTER,
            /// BA_MONTH and BA_DAY are separate ints with no check that they agree, so month 5 with
            /// quarter 1 is accepted.
            /// </summary>
            public BUDGET_ACCOUNTDataTable() : base("BUDGET_ACCOUNT")
            {
                Columns.Add("BA_ACCOUNT", typeof(int));
                Columns.Add("BA_ACCOUNT_DSUB_NAME", typeof(string));
                Columns.Add("BA_ACCOUNT_IO_TYPE", typeof(bool));
                Columns.Add("BA_ACCOUNT_NAME", typeof(string));
                Columns.Add("BA_ACCOUNT_SUB_NAME", typeof(string));
                Columns.Add("BA_ACCOUNT_TYPE", typeof(int));
                Columns.Add("BA_ADD_BIG1", typeof(long));
                Columns.Add("BA_ADD_BIG2", typeof(long));
                Columns.Add("BA_ADD_BOL1", typeof(bool));
                Columns.Add("BA_ADD_BOL2", typeof(bool));
                Columns.Add("BA_ADD_BOL3", typeof(bool));
                Columns.Add("BA_ADD_INT1", typeof(int));
                Columns.Add("BA_ADD_INT2", typeof(int));
                Columns.Add("BA_ADD_INT3", typeof(int));
                Columns.Add("BA_ADD_VAR1", typeof(string));
                Columns.Add("BA_ADD_VAR2", typeof(string));
                Columns.Add("BA_ADD_VAR3", typeof(string));
                Columns.Add("BA_ADD_VAR4", typeof(string));
                // BA_AMOUNT, BA_AMOUNT_SUB and BA_AMOUNT_DSUB are independent decimals. Nothing
                // here adds the sub amounts into BA_AMOUNT.
                Columns.Add("BA_AMOUNT", typeof(decimal));
                Columns.Add("BA_AMOUNT_DSUB", typeof(decimal));
                Columns.Add("BA_AMOUNT_SUB", typeof(decimal));
                Columns.Add("BA_CODE", typeof(string));
                Columns.Add("BA_DAY", typeof(int));
                Columns.Add("BA_MODY_CM_NAME", typeof(string));
                // BA_MODY_CM_SEQ and BA_REGISTER_CM_SEQ are int, not long like CM_SEQ. A long
                // assigned here is converted to Int32, and one outside the Int32 range cannot be
                // stored and raises an exception.
                Columns.Add("BA_MODY_CM_SEQ", typeof(int));
                Columns.Add("BA_MODY_DATETIME", typeof(DateTime));
                Columns.Add("BA_MONTH", typeof(int));
                Columns.Add("BA_QUARTER", typeof(int));
                Columns.Add("BA_REGISTER_CM_NAME", typeof(string));
                Columns.Add("BA_REGISTER_CM_SEQ", typeof(int));
                Columns.Add("BA_REGISTER_DATETIME", typeof(DateTime));
                Columns.Add("BA_YEAR", typeof(int));
                Columns.Add("EXT_ACCOUNT_IS_USED", typeof(object));
                Columns.Add("EXT_BALANCE_Amount", typeof(object));
                Columns.Add("EXT_CD_TEXT", typeof(object));
                Columns.Add("EXT_CHILD_COUNT", typeof(object));
                Columns.Add("EXT_EXPENSE_Amount", typeof(object));
                Columns.Add("EXT_FULL_ACCOUNT_NAME", typeof(object));
                Columns.Add("EXT_GRID_BACKCOLOR", typeof(object));
                Columns.Add("EXT_IS_ACCOUNT_TYPE", typeof(object));
                Columns.Add("EXT_IS_BUDGET_SET", typeof(object));
                Columns.Add("EXT_TREE_DEPTH", typeof(object));
                Columns.Add("TOT_AMOUNT_SUM", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                // This override lets a cloned or copied budget account table still be cast to
                // BUDGET_ACCOUNTDataTable, the same cast the BUDGET_ACCOUNT property uses.
                return new BUDGET_ACCOUNTDataTable();
            }
        }

        [Serializable]
        public partial class CUSTOMER_MEMBERDataTable : DataTable
        {
            /// <summary>
            /// C_IMAGE_BM is the only byte[] column in this table. C_INFO_VERSION and
            /// C_INFO_VERSION_NUM keep a string and an int side by side. The last column is named
            /// SEQ, with no C_ prefix, and lookups must use that name.
            /// </summary>
            public CUSTOMER_MEMBERDataTable() : base("CUSTOMER_MEMBER")
            {
                Columns.Add("C_ADDON_BOL1", typeof(bool));
                Columns.Add("C_ADDON_VAR1", typeof(string));
                Columns.Add("C_ADDON_VAR2", typeof(string));
                Columns.Add("C_ADDON_VAR3", typeof(string));
                Columns.Add("C_ADDRESS", typeof(string));
                Columns.Add("C_BIZCLASS", typeof(string));
                Columns.Add("C_BIZTYPE", typeof(string));
                Columns.Add("C_CAN_USED", typeof(bool));
                Columns.Add("C_CEO", typeof(string));
                Columns.Add("C_DUTY", typeof(string));
                Columns.Add("C_EMAIL", typeof(string));
                Columns.Add("C_EMAIL_ID", typeof(string));
                Columns.Add("C_IMAGE_BM", typeof(byte[]));
                Columns.Add("C_INFO_VERSION", typeof(string));
                Columns.Add("C_INFO_VERSION_NUM", typeof(int));
                Columns.Add("C_IP", typeof(string));
                Columns.Add("C_IS_REGSTED", typeof(bool));
                Columns.Add("C_LEVEL", typeof(int));
                // C_LOGIN_TIME and C_LOGOUT_TIME are independent DateTime columns, and either may
                // be DBNull.
                Columns.Add("C_LOGIN_TIME", typeof(DateTime));
                Columns.Add("C_LOGOUT_TIME", typeof(DateTime));
                Columns.Add("C_MANAGER", typeof(string));
                Columns.Add("C_M_DUTY", typeof(string));
                Columns.Add("C_M_EMAIL", typeof(string));
                Columns.Add("C_M_TEL", typeof(string));
                Columns.Add("C_NAME", typeof(string));
                Columns.Add("C_NUMBER", typeof(string));
                Columns.Add("C_PASSWD", typeof(string));
                // C_SMS_CNT is an int. C_SMS_TEL_NO and C_TEL_NO are strings, so phone numbers
                // keep their leading zeros.
                Columns.Add("C_SMS_CNT", typeof(int));
                Columns.Add("C_SMS_TEL_NO", typeof(string));
                Columns.Add("C_STREET", typeof(string));
                Columns.Add("C_TEL_NO", typeof(string));
                Columns.Add("C_TO_EMAIL", typeof(string));
                Columns.Add("C_VERSION_CODE", typeof(string));
                Columns.Add("C_WEB_PASSWD", typeof(string));
                Columns.Add("SEQ", typeof(int));
            }

            protected override DataTable CreateInstance()
            {
                return new CUSTOMER_MEMBERDataTable();
            }
        }

        [Serializable]
        public partial class CUSTOMER_MEMBER_SYSTEMDataTable : DataTable
        {
            public CUSTOMER_MEMBER_SYSTEMDataTable() : base("CUSTOMER_MEMBER_SYSTEM")
            {
                Columns.Add("CSS_AUTO_BACKUP", typeof(bool));
                Columns.Add("CSS_AUTO_BACKUP_URL", typeof(string));
                Columns.Add("CSS_BACKUP_EXT", typeof(string));
                Columns.Add("CSS_BACKUP_FLAG", typeof(bool));
                Columns.Add("CSS_BACKUP_TYPE", typeof(int));
                Columns.Add("CSS_SEQ", typeof(int));
                // CSS_SYSTEM_VERSION is text, so comparing versions in this column compares
                // strings, and "10" sorts before "9".
                Columns.Add("CSS_SYSTEM_VERSION", typeof(string));
            }

            protected override DataTable CreateInstance()
            {
                return new CUSTOMER_MEMBER_SYSTEMDataTable();
            }
        }

        [Serializable]
        public partial class EX_SUMMARY_ATTENDDataTable : DataTable
        {
            /// <summary>
            /// Every column is object, including YEARS, MONTHS and WEEKS, so a DataView sort
            /// compares whatever values were put in. ATTED_1 to ATTED_12 are added in numeric
            /// order, so ATTED_n has ordinal n + 4.
            /// </summary>
            public EX_SUMMARY_ATTENDDataTable() : base("EX_SUMMARY_ATTEND")
            {
                Columns.Add("YEARS", typeof(object));
                Columns.Add("MONTHS", typeof(object));
                Columns.Add("WEEKS", typeof(object));
                Columns.Add("WEEKALL", typeof(object));
                Columns.Add("MONTH_WEEK_TXT", typeof(object));
                Columns.Add("ATTED_1", typeof(object));
                Columns.Add("ATTED_2", typeof(object));
                Columns.Add("ATTED_3", typeof(object));
                Columns.Add("ATTED_4", typeof(object));
                Columns.Add("ATTED_5", typeof(object));
                Columns.Add("ATTED_6", typeof(object));
                Columns.Add("ATTED_7", typeof(object));
                Columns.Add("ATTED_8", typeof(object));
                Columns.Add("ATTED_9", typeof(object));
                Columns.Add("ATTED_10", typeof(object));
                Columns.Add("ATTED_11", typeof(object));
                Columns.Add("ATTED_12", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                return new EX_SUMMARY_ATTENDDataTable();
            }
        }

        [Serializable]
        public partial class EX_UTIL_HHDataTable : DataTable
        {
            /// <summary>
            /// A one-column string table. With no key, duplicate VALUE strings are kept and rows
            /// stay in the order they were added.
            /// </summary>
            public EX_UTIL_HHDataTable() : base("EX_UTIL_HH")
            {
                Columns.Add("VALUE", typeof(string));
            }

            protected override DataTable CreateInstance()
            {
                return new EX_UTIL_HHDataTable();
            }
        }

        [Serializable]
        public partial class EX_UTIL_MMDataTable : DataTable
        {
            /// <summary>
            /// Same shape as EX_UTIL_HH but a separate table with its own name, so the two lists
            /// are filled and cleared independently.
            /// </summary>
            public EX_UTIL_MMDataTable() : base("EX_UTIL_MM")
            {
                Columns.Add("VALUE", typeof(string));
            }

            protected override DataTable CreateInstance()
            {
                return new EX_UTIL_MMDataTable();
            }
        }

        [Serializable]
        public partial class MSG_RECIPIENTDataTable : DataTable
        {
            /// <summary>
            /// MR_GRID_CHECKED comes first here, at ordinal 0, where the other tables place their
            /// grid flag after their data columns. The thirteen MR_ columns after it are object, so
            /// each keeps the type of the value copied in.
            /// </summary>
            public MSG_RECIPIENTDataTable() : base("MSG_RECIPIENT")
            {
                Columns.Add("MR_GRID_CHECKED", typeof(bool));
                Columns.Add("MR_CM_SEQ", typeof(object));
                Columns.Add("MR_CM_CODE", typeof(object));
                Columns.Add("MR_CM_NAME", typeof(object));
                Columns.Add("MR_CM_TYPE", typeof(object));
                Columns.Add("MR_CM_TYPE_SUB", typeof(object));
                Columns.Add("MR_CM_DUTY", typeof(object));
                Columns.Add("MR_CM_DEPART", typeof(object));
                Columns.Add("MR_HP_NO", typeof(object));
                Columns.Add("MR_HP_NO_VALUE", typeof(object));
                Columns.Add("MR_AGREE", typeof(object));
                Columns.Add("MR_INFO_U1", typeof(object));
                Columns.Add("MR_INFO_U2", typeof(object));
                Columns.Add("MR_INFO_U3", typeof(object));
            }

            protected override DataTable CreateInstance()
            {
                // Like each table class above, this returns its own type, so cloning the recipient
                // table keeps MSG_RECIPIENTDataTable.
                return new MSG_RECIPIENTDataTable();
            }
        }
    }
}
