/*
 * Reads church members joined with their attendance-history rows from a Firebird database. It
 * copies each result either into the CHRIST_ATTEND_HISTORY table of a DataSet or onto one
 * caller-supplied DataRow. The SQL text is built step by step: fixed select columns, a LEFT OUTER
 * JOIN whose ON clause can be narrowed to a list of accept dates, then optional WHERE filters for
 * free-text search, attendance state and member type. Every user value is collected in a
 * name/value list and bound as a command parameter just before execution. The query runs inside a
 * transaction on a connection that is opened here and closed in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FirebirdSql.Data;
using FirebirdSql.Data.FirebirdClient;
using System.Collections;
using System.Data;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {

        #region Fields


        #endregion Fields

        /// <summary>
        /// Returns 1 if at least one result row was copied and -1 if the query returned nothing.
        /// When both argFillDataSet and argRow are given, only the DataSet is filled.
        /// argAryAcceptDate, argWithAttend and argSearchChristType each narrow the result only when
        /// they carry a value. argSearchFilter is trimmed before any check.
        /// </summary>
        protected internal int mChrist_Attend_Select(DataSet argFillDataSet, DataRow argRow, ArrayList argAryAcceptDate,
            string argSearchFilter, bool? argWithAttend, string argSearchChristType)
        {
            // Stays -1 unless the read loop copies a row, so an empty result needs no separate
            // flag.
            int ret = -1;

            // At least one target must be supplied, because rows read from the database have
            // nowhere else to go.
            if (argFillDataSet == null && argRow == null)
            {
                throw new System.Exception("입력할 데이터 테이블이 없습니다.");
            }

            // The select list reads CHRIST_ATTEND_HISTORY columns through the CAH alias, which is
            // only joined further down. Clauses must be appended in SQL order: select, FROM, JOIN,
            // WHERE, ORDER BY.
            StringBuilder strSelect = new StringBuilder();
            strSelect.Append(" SELECT CAH.CAH_LV_SEQ, CAH.CAH_ACCEPT_YEAR, CAH.CAH_ACCEPT_DATE ");
            // A member with no matching history row gets NULL in every CAH column from the outer
            // join. COALESCE turns the twelve attendance flags and CAH_DELETED into 0, so those
            // rows read as absent rather than unknown.
            strSelect.Append(" , COALESCE(CAH.CAH_CHK_ATTEND_1, 0) AS CAH_CHK_ATTEND_1 ");
            strSelect.Append(" , COALESCE(CAH.CAH_CHK_ATTEND_2, 0) AS CAH_CHK_ATTEND_2 ");
            strSelect.Append(" , COALESCE(CAH.CAH_CHK_ATTEND_3, 0) AS CAH_CHK_ATTEND_3 ");
            strSelect.Append(" , COALESCE(CAH.CAH_CHK_ATTEND_4, 0) AS CAH_CHK_ATTEND_4 ");
            strSelect.Append(" , COALESCE(CAH.CAH_CHK_ATTEND_5, 0) AS CAH_CHK_ATTEND_5 ");
            strSelect.Append(" , COALESCE(CAH.CAH_CHK_ATTEND_6, 0) AS CAH_CHK_ATTEND_6 ");
            strSelect.Append(" , COALESCE(CAH.CAH_CHK_ATTEND_7, 0) AS CAH_CHK_ATTEND_7 ");
            strSelect.Append(" , COALESCE(CAH.CAH_CHK_ATTEND_8, 0) AS CAH_CHK_ATTEND_8 ");
            strSelect.Append(" , COALESCE(CAH.CAH_CHK_ATTEND_9, 0) AS CAH_CHK_ATTEND_9 ");
            strSelect.Append(" , COALESCE(CAH.CAH_CHK_ATTEND_10, 0) AS CAH_CHK_ATTEND_10 ");
            strSelect.Append(" , COALESCE(CAH.CAH_CHK_ATTEND_11, 0) AS CAH_CHK_ATTEND_11 ");
            strSelect.Append(" , COALESCE(CAH.CAH_CHK_ATTEND_12, 0) AS CAH_CHK_ATTEND_12 ");
            strSelect.Append(" , CM.CM_SEQ AS CM_SEQ, CM.CM_NAME AS CM_NAME ");
            strSelect.Append(" , CAH.CAH_WORWHIP_TYPE, CAH.CAH_WORWHIP_TYPE_NAME  ");
            strSelect.Append(" , CAH.CAH_COMMENT, CAH.CAH_SORT_NO  ");
            // Column aliases given here must match the names read from lc_Reader in the copy loop
            // below; renaming one without the other causes a lookup failure at read time.
            strSelect.Append(" , CAH.CAH_REGISTER_DATETIME,CAH.CAH_MODY_DATETIME,CAH.CAH_REG_CM_SEQ,CAH.CAH_REG_ADMIN_SEQ,CAH.CAH_MOD_CM_SEQ,CAH.CAH_MOD_ADMIN_SEQ,COALESCE(CAH.CAH_DELETED,0) AS CAH_DELETED  ,CAH.CAH_ADD_INT1,CAH.CAH_ADD_INT2,CAH.CAH_ADD_INT3,CAH.CAH_ADD_BIG,CAH.CAH_ADD_VAR1,CAH.CAH_ADD_VAR2,CAH.CAH_ADD_VAR3  ");
            strSelect.Append(" , CAH.CAH_ADD_BOL1, CAH.CAH_ADD_BOL2  ");
            strSelect.Append(" , CM.CM_DUTY_TXT,  CM.CM_GENDER,  CM.CM_BIRTHDAY,  CM.CM_HP_NO_F,  CM.CM_HP_NO_M,  CM.CM_HP_NO_L,  CM.CM_ADDRESS, CM_STREET, CM.CM_ADDRESS_BUNJI, CM.CM_STREET, CM.CM_ADD_VAR1 ");
            strSelect.Append(" FROM CHRIST_MEMBER CM ");
            string strNext = "";
            string strQuery = "";
            // Holds every parameter name and value in the order the SQL mentions them; they are
            // bound to the command only after the whole text is built.
            List<KeyValuePair<string, object>> lstParams = new List<KeyValuePair<string, object>>();

            // With no date list, every history row of every member is joined, so a member can
            // appear once per history row, or once with NULL history columns if none exist.
            if (argAryAcceptDate == null || argAryAcceptDate.Count == 0)
            {
                strSelect.Append("    LEFT OUTER JOIN CHRIST_ATTEND_HISTORY CAH ON ( CM.CM_SEQ = CAH.CAH_CM_SEQ )");
            }
            else
            {
                // The date test goes inside the ON clause rather than WHERE, so members without a
                // history row on those dates are still listed, with empty attendance columns.
                strSelect.Append("    LEFT OUTER JOIN CHRIST_ATTEND_HISTORY CAH ON ( CM.CM_SEQ = CAH.CAH_CM_SEQ ");
                strNext = "";
                strQuery = "";
                for (int i = 0; i < argAryAcceptDate.Count; i++)
                {
                    // Blank entries are skipped, but the loop index still names the parameter. For
                    // example ["a", "", "b"] yields @ACCEPT_DATE0 OR @ACCEPT_DATE2, and each name
                    // still matches its own value.
                    if (!string.IsNullOrWhiteSpace(argAryAcceptDate[i].ToString()))
                    {
                        // strNext is empty for the first accepted date and " OR " afterwards, so
                        // the dates form one OR chain without a leading operator.
                        strQuery += string.Format("{0}CAH.CAH_ACCEPT_DATE = @ACCEPT_DATE{1} ", strNext, i);
                        lstParams.Add(new KeyValuePair<string, object>("@ACCEPT_DATE" + i, argAryAcceptDate[i].ToString()));
                        strNext = " OR ";
                    }
                }


                // If every entry was blank, the ON clause closes with only the member-key match,
                // behaving the same as the no-date branch.
                if (string.IsNullOrWhiteSpace(strQuery))
                {
                    strSelect.Append(" ) ");
                }
                else
                {
                    // The extra parentheses keep the OR chain grouped so it is ANDed with the key
                    // match as a whole.
                    strSelect.Append(" AND ( " + strQuery + " )  ) ");
                }

            }

            // strAND starts as " WHERE " and becomes " AND " after the first filter is appended.
            // Any subset of the three filters then produces valid SQL.
            string strAND = " WHERE ";
            string strWhere;

            // Apostrophes are stripped only for this emptiness test; the value bound as
            // @SEARCH_FILTER is the untrimmed original. A filter consisting only of quotes and
            // spaces therefore adds no condition.
            if (!string.IsNullOrWhiteSpace(argSearchFilter.Trim().Replace("'", "")))
            {

                strWhere = " CM.CM_CODE CONTAINING @SEARCH_FILTER "
                        + " OR CM.CM_NAME CONTAINING @SEARCH_FILTER "
                        + " OR CM.CM_NAME_FAST CONTAINING @SEARCH_FILTER "
                        + " OR CM.CM_NAME_LAST CONTAINING @SEARCH_FILTER "
                        + " OR CAST ( CM.CM_BIRTHDAY AS VARCHAR(16)) CONTAINING @SEARCH_FILTER "
                        + " OR CM.CM_TEL_NO CONTAINING @SEARCH_FILTER "
                        + " OR  ((CM.CM_HP_NO_F || '-' || CM.CM_HP_NO_M || '-' || CM.CM_HP_NO_L) CONTAINING @SEARCH_FILTER) "
                        + " OR  CM.CM_HP_NO_F CONTAINING @SEARCH_FILTER "
                        + " OR  CM.CM_HP_NO_M CONTAINING @SEARCH_FILTER "
                        + " OR  CM.CM_HP_NO_L CONTAINING @SEARCH_FILTER "
                        + " OR  ((CM.CM_EMAIL_ID || '@' || CM.CM_EMAIL_DOMAIN) CONTAINING @SEARCH_FILTER) "
                        + " OR  CM.CM_EMAIL_ID CONTAINING @SEARCH_FILTER "
                        + " OR  CM.CM_EMAIL_DOMAIN CONTAINING @SEARCH_FILTER ";
                // One named parameter is referenced many times in the text above. A single list
                // entry is enough because it is bound by name.
                lstParams.Add(new KeyValuePair<string, object>("@SEARCH_FILTER", argSearchFilter));

                strSelect.Append(strAND + "(" + strWhere + ")");
                strAND = " AND ";
            }


            // A nullable bool gives three modes. true keeps rows with any of the first four
            // attendance flags set, false keeps rows with all four cleared, and null adds no
            // attendance filter.
            if (argWithAttend == true)
            {
                // This tests the raw joined columns, not the COALESCE aliases. A member with no
                // matching history row has NULLs here and does not satisfy this condition.
                strWhere = "CAH.CAH_CHK_ATTEND_1 = 1 OR CAH.CAH_CHK_ATTEND_2 = 1 OR CAH.CAH_CHK_ATTEND_3 = 1 OR CAH.CAH_CHK_ATTEND_4 = 1 ";
                strSelect.Append(strAND + "(" + strWhere + ")");
                strAND = " AND ";
            }
            else if (argWithAttend == false)
            {
                // For the same reason, members with no joined history row fail these "= 0" tests
                // and are left out in this mode as well. Only flags 1 to 4 are checked in either
                // mode.
                strWhere = "CAH.CAH_CHK_ATTEND_1 = 0 AND CAH.CAH_CHK_ATTEND_2 = 0 AND CAH.CAH_CHK_ATTEND_3 = 0 AND CAH.CAH_CHK_ATTEND_4 = 0 ";
                strSelect.Append(strAND + "(" + strWhere + ")");
                strAND = " AND ";
            }

            // Unlike the search filter, this argument is null-checked before Trim. A null or blank
            // type adds no condition.
            if (argSearchChristType != null && !string.IsNullOrWhiteSpace(argSearchChristType.Trim().Replace("'", "")))
            {
                strSelect.Append(strAND + " (CM.CM_TYPE_TXT = @CHRIST_TYPE) ");
                lstParams.Add(new KeyValuePair<string, object>("@CHRIST_TYPE", argSearchChristType));
                strAND = " AND ";
            }




            // Sorting by member name fixes the order of rows added to the DataSet. In the
            // single-row mode it decides which row is copied last.
            strSelect.Append(" ORDER BY CM.CM_NAME ");





            // The connection comes from dbConDataHelper. The finally block below closes and
            // disposes it, so callers must not reuse it after this method returns.
            FbConnection lc_Conn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand lc_Cmd = lc_Conn.CreateCommand();
            lc_Cmd.CommandType = CommandType.Text;
            lc_Cmd.CommandText = strSelect.ToString();
            // AddWithValue binds each value as given, so the accept dates are sent as their
            // ToString() text and the filters as the original strings.
            foreach (KeyValuePair<string, object> param in lstParams)
            {
                lc_Cmd.Parameters.AddWithValue(param.Key, param.Value);
            }


            // Any failure in opening, reading or copying reaches the outer catch and is rethrown
            // with a database-setup message in front of the inner message.
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(lc_Conn, dbConDataHelper.databaseServerType);
                // The read runs in its own transaction, started only after the connection is
                // opened, and the command is attached to it before execution.
                FbTransaction lc_tran = lc_Conn.BeginTransaction();
                lc_Cmd.Transaction = lc_tran;

                try
                {
                    // The reader is consumed row by row. A missing DataSet column or a failed cast
                    // inside the loop ends up in the inner catch and rolls back the transaction.
                    FbDataReader lc_Reader = lc_Cmd.ExecuteReader();

                    while (lc_Reader.Read())
                    {
                        // The DataSet branch is tested first, so it wins when both targets were
                        // passed.
                        if (argFillDataSet != null)
                        {
                            // The DataSet must already contain a CHRIST_ATTEND_HISTORY table with
                            // every column written below, including CAH_GRID_CHECKED and
                            // EXT_CM_AGE, which the query does not return.
                            DataRow row = argFillDataSet.Tables["CHRIST_ATTEND_HISTORY"].NewRow();
                            // Each copied row starts unchecked for the grid, whatever its stored
                            // state.
                            row["CAH_GRID_CHECKED"] = false;
                            row["CAH_LV_SEQ"] = lc_Reader["CAH_LV_SEQ"];
                            row["CAH_ACCEPT_YEAR"] = lc_Reader["CAH_ACCEPT_YEAR"];
                            row["CAH_ACCEPT_DATE"] = lc_Reader["CAH_ACCEPT_DATE"];
                            row["CAH_CHK_ATTEND_1"] = lc_Reader["CAH_CHK_ATTEND_1"];
                            row["CAH_CHK_ATTEND_2"] = lc_Reader["CAH_CHK_ATTEND_2"];
                            row["CAH_CHK_ATTEND_3"] = lc_Reader["CAH_CHK_ATTEND_3"];
                            row["CAH_CHK_ATTEND_4"] = lc_Reader["CAH_CHK_ATTEND_4"];
                            row["CAH_CHK_ATTEND_5"] = lc_Reader["CAH_CHK_ATTEND_5"];
                            row["CAH_CHK_ATTEND_6"] = lc_Reader["CAH_CHK_ATTEND_6"];
                            row["CAH_CHK_ATTEND_7"] = lc_Reader["CAH_CHK_ATTEND_7"];
                            row["CAH_CHK_ATTEND_8"] = lc_Reader["CAH_CHK_ATTEND_8"];
                            row["CAH_CHK_ATTEND_9"] = lc_Reader["CAH_CHK_ATTEND_9"];
                            row["CAH_CHK_ATTEND_10"] = lc_Reader["CAH_CHK_ATTEND_10"];
                            row["CAH_CHK_ATTEND_11"] = lc_Reader["CAH_CHK_ATTEND_11"];
                            row["CAH_CHK_ATTEND_12"] = lc_Reader["CAH_CHK_ATTEND_12"];
                            row["CAH_CM_SEQ"] = lc_Reader["CM_SEQ"];
                            row["CAH_CM_NAME"] = lc_Reader["CM_NAME"];
                            // Organisation id, link name and position fields are not selected by
                            // this query, so they are explicitly set to DBNull.
                            row["CAH_ORG_ID"] = DBNull.Value;

                            // CAH_ORG_NAME is filled from the member's CM_ADD_VAR1 column rather
                            // than from any organisation table.
                            row["CAH_ORG_NAME"] = lc_Reader["CM_ADD_VAR1"];

                            row["CAH_ORG_LINK_NAME"] = DBNull.Value;
                            row["CAH_POSITION_ID"] = DBNull.Value;
                            row["CAH_POSITION_NAME"] = DBNull.Value;
                            row["CAH_WORWHIP_TYPE"] = lc_Reader["CAH_WORWHIP_TYPE"];
                            row["CAH_WORWHIP_TYPE_NAME"] = lc_Reader["CAH_WORWHIP_TYPE_NAME"];
                            row["CAH_COMMENT"] = lc_Reader["CAH_COMMENT"];
                            row["CAH_SORT_NO"] = lc_Reader["CAH_SORT_NO"];

                            row["CAH_REGISTER_DATETIME"] = lc_Reader["CAH_REGISTER_DATETIME"];
                            row["CAH_MODY_DATETIME"] = lc_Reader["CAH_MODY_DATETIME"];
                            row["CAH_REG_CM_SEQ"] = lc_Reader["CAH_REG_CM_SEQ"];
                            row["CAH_REG_ADMIN_SEQ"] = lc_Reader["CAH_REG_ADMIN_SEQ"];
                            row["CAH_MOD_CM_SEQ"] = lc_Reader["CAH_MOD_CM_SEQ"];
                            row["CAH_MOD_ADMIN_SEQ"] = lc_Reader["CAH_MOD_ADMIN_SEQ"];
                            row["CAH_DELETED"] = lc_Reader["CAH_DELETED"];

                            row["CAH_ADD_INT1"] = lc_Reader["CAH_ADD_INT1"];
                            row["CAH_ADD_INT2"] = lc_Reader["CAH_ADD_INT2"];
                            row["CAH_ADD_INT3"] = lc_Reader["CAH_ADD_INT3"];
                            row["CAH_ADD_BIG"] = lc_Reader["CAH_ADD_BIG"];
                            row["CAH_ADD_VAR1"] = lc_Reader["CAH_ADD_VAR1"];
                            row["CAH_ADD_VAR2"] = lc_Reader["CAH_ADD_VAR2"];
                            row["CAH_ADD_VAR3"] = lc_Reader["CAH_ADD_VAR3"];
                            row["CAH_ADD_BOL1"] = lc_Reader["CAH_ADD_BOL1"];
                            row["CAH_ADD_BOL2"] = lc_Reader["CAH_ADD_BOL2"];
                            row["CM_DUTY_TXT"] = lc_Reader["CM_DUTY_TXT"];

                            row["CM_GENDER"] = lc_Reader["CM_GENDER"];
                            row["CM_BIRTHDAY"] = lc_Reader["CM_BIRTHDAY"];
                            row["CM_HP_NO_F"] = lc_Reader["CM_HP_NO_F"];
                            row["CM_HP_NO_M"] = lc_Reader["CM_HP_NO_M"];
                            row["CM_HP_NO_L"] = lc_Reader["CM_HP_NO_L"];

                            // CM_ADDRESS is used when it is non-blank. Otherwise CM_ADDRESS_BUNJI
                            // is used when it is non-blank, else an empty string, so the column
                            // never receives DBNull.
                            string sAddress = "";
                            if (lc_Reader["CM_ADDRESS"] == System.DBNull.Value || string.IsNullOrWhiteSpace(lc_Reader["CM_ADDRESS"].ToString()))
                            {
                                if (lc_Reader["CM_ADDRESS_BUNJI"] != System.DBNull.Value && !string.IsNullOrWhiteSpace(lc_Reader["CM_ADDRESS_BUNJI"].ToString()))
                                {
                                    sAddress = lc_Reader["CM_ADDRESS_BUNJI"].ToString();
                                }

                            }
                            else
                            {
                                sAddress = lc_Reader["CM_ADDRESS"].ToString();
                            }
                            row["CM_ADDRESS"] = sAddress;

                            row["CM_STREET"] = lc_Reader["CM_STREET"];

                            // Age is computed only when a birthday is present. The cast below
                            // assumes the provider returns the column as a DateTime.
                            if (lc_Reader["CM_BIRTHDAY"] != null &&
                                lc_Reader["CM_BIRTHDAY"] != System.DBNull.Value &&
                                !string.IsNullOrWhiteSpace(lc_Reader["CM_BIRTHDAY"].ToString()))
                            {
                                DateTime dtTemp = DateTime.Now;
                                DateTime dtBirthday = (DateTime)lc_Reader["CM_BIRTHDAY"];
                                // Only years are compared, plus one. A birthday 30 calendar years
                                // before the current year gives 31 regardless of month and day.
                                row["EXT_CM_AGE"] = dtTemp.Year - dtBirthday.Year + 1;
                            }
                            else
                            {
                                row["EXT_CM_AGE"] = System.DBNull.Value;
                            }


                            // The row is added only after all columns are set, so a failure
                            // partway leaves no half-filled row in the table.
                            argFillDataSet.Tables["CHRIST_ATTEND_HISTORY"].Rows.Add(row);
                            ret = 1;
                        }
                        else if (argRow != null)
                        {
                            // In this mode every result row overwrites the same argRow in turn, so
                            // after the loop it holds the values of the last row in CM_NAME order.
                            // The field mapping mirrors the DataSet branch.
                            argRow["CAH_GRID_CHECKED"] = false;
                            argRow["CAH_LV_SEQ"] = lc_Reader["CAH_LV_SEQ"];
                            argRow["CAH_ACCEPT_YEAR"] = lc_Reader["CAH_ACCEPT_YEAR"];
                            argRow["CAH_ACCEPT_DATE"] = lc_Reader["CAH_ACCEPT_DATE"];
                            argRow["CAH_CHK_ATTEND_1"] = lc_Reader["CAH_CHK_ATTEND_1"];
                            argRow["CAH_CHK_ATTEND_2"] = lc_Reader["CAH_CHK_ATTEND_2"];
                            argRow["CAH_CHK_ATTEND_3"] = lc_Reader["CAH_CHK_ATTEND_3"];
                            argRow["CAH_CHK_ATTEND_4"] = lc_Reader["CAH_CHK_ATTEND_4"];
                            argRow["CAH_CHK_ATTEND_5"] = lc_Reader["CAH_CHK_ATTEND_5"];
                            argRow["CAH_CHK_ATTEND_6"] = lc_Reader["CAH_CHK_ATTEND_6"];
                            argRow["CAH_CHK_ATTEND_7"] = lc_Reader["CAH_CHK_ATTEND_7"];
                            argRow["CAH_CHK_ATTEND_8"] = lc_Reader["CAH_CHK_ATTEND_8"];
                            argRow["CAH_CHK_ATTEND_9"] = lc_Reader["CAH_CHK_ATTEND_9"];
                            argRow["CAH_CHK_ATTEND_10"] = lc_Reader["CAH_CHK_ATTEND_10"];
                            argRow["CAH_CHK_ATTEND_11"] = lc_Reader["CAH_CHK_ATTEND_11"];
                            argRow["CAH_CHK_ATTEND_12"] = lc_Reader["CAH_CHK_ATTEND_12"];
                            argRow["CAH_CM_SEQ"] = lc_Reader["CM_SEQ"];
                            argRow["CAH_CM_NAME"] = lc_Reader["CM_NAME"];
                            argRow["CAH_ORG_ID"] = DBNull.Value;
                            argRow["CAH_ORG_NAME"] = lc_Reader["CM_ADD_VAR1"];
                            argRow["CAH_ORG_LINK_NAME"] = DBNull.Value;
                            argRow["CAH_POSITION_ID"] = DBNull.Value;
                            argRow["CAH_POSITION_NAME"] = DBNull.Value;
                            argRow["CAH_WORWHIP_TYPE"] = lc_Reader["CAH_WORWHIP_TYPE"];
                            argRow["CAH_WORWHIP_TYPE_NAME"] = lc_Reader["CAH_WORWHIP_TYPE_NAME"];
                            argRow["CAH_COMMENT"] = lc_Reader["CAH_COMMENT"];
                            argRow["CAH_SORT_NO"] = lc_Reader["CAH_SORT_NO"];
                            argRow["CAH_REGISTER_DATETIME"] = lc_Reader["CAH_REGISTER_DATETIME"];
                            argRow["CAH_MODY_DATETIME"] = lc_Reader["CAH_MODY_DATETIME"];
                            argRow["CAH_REG_CM_SEQ"] = lc_Reader["CAH_REG_CM_SEQ"];
                            argRow["CAH_REG_ADMIN_SEQ"] = lc_Reader["CAH_REG_ADMIN_SEQ"];
                            argRow["CAH_MOD_CM_SEQ"] = lc_Reader["CAH_MOD_CM_SEQ"];
                            argRow["CAH_MOD_ADMIN_SEQ"] = lc_Reader["CAH_MOD_ADMIN_SEQ"];
                            argRow["CAH_DELETED"] = lc_Reader["CAH_DELETED"];
                            argRow["CAH_ADD_INT1"] = lc_Reader["CAH_ADD_INT1"];
                            argRow["CAH_ADD_INT2"] = lc_Reader["CAH_ADD_INT2"];
                            argRow["CAH_ADD_INT3"] = lc_Reader["CAH_ADD_INT3"];
                            argRow["CAH_ADD_BIG"] = lc_Reader["CAH_ADD_BIG"];
                            argRow["CAH_ADD_VAR1"] = lc_Reader["CAH_ADD_VAR1"];
                            argRow["CAH_ADD_VAR2"] = lc_Reader["CAH_ADD_VAR2"];
                            argRow["CAH_ADD_VAR3"] = lc_Reader["CAH_ADD_VAR3"];
                            argRow["CAH_ADD_BOL1"] = lc_Reader["CAH_ADD_BOL1"];
                            argRow["CAH_ADD_BOL2"] = lc_Reader["CAH_ADD_BOL2"];
                            argRow["CM_DUTY_TXT"] = lc_Reader["CM_DUTY_TXT"];
                            argRow["CM_GENDER"] = lc_Reader["CM_GENDER"];
                            argRow["CM_BIRTHDAY"] = lc_Reader["CM_BIRTHDAY"];
                            argRow["CM_HP_NO_F"] = lc_Reader["CM_HP_NO_F"];
                            argRow["CM_HP_NO_M"] = lc_Reader["CM_HP_NO_M"];
                            argRow["CM_HP_NO_L"] = lc_Reader["CM_HP_NO_L"];

                            // Same address fallback as the DataSet branch: CM_ADDRESS, then
                            // CM_ADDRESS_BUNJI, then an empty string.
                            string sAddress = "";
                            if (lc_Reader["CM_ADDRESS"] == System.DBNull.Value || string.IsNullOrWhiteSpace(lc_Reader["CM_ADDRESS"].ToString()))
                            {
                                if (lc_Reader["CM_ADDRESS_BUNJI"] != System.DBNull.Value && !string.IsNullOrWhiteSpace(lc_Reader["CM_ADDRESS_BUNJI"].ToString()))
                                {
                                    sAddress = lc_Reader["CM_ADDRESS_BUNJI"].ToString();
                                }

                            }
                            else
                            {
                                sAddress = lc_Reader["CM_ADDRESS"].ToString();
                            }

                            argRow["CM_ADDRESS"] = sAddress;

                            argRow["CM_STREET"] = lc_Reader["CM_STREET"];

                            if (lc_Reader["CM_BIRTHDAY"] != null &&
                                lc_Reader["CM_BIRTHDAY"] != System.DBNull.Value &&
                                !string.IsNullOrWhiteSpace(lc_Reader["CM_BIRTHDAY"].ToString()))
                            {
                                // Same year-difference-plus-one age as above, computed from the
                                // current local year.
                                DateTime dtTemp = DateTime.Now;
                                DateTime dtBirthday = (DateTime)lc_Reader["CM_BIRTHDAY"];
                                argRow["EXT_CM_AGE"] = dtTemp.Year - dtBirthday.Year + 1;
                            }
                            else
                            {
                                argRow["EXT_CM_AGE"] = System.DBNull.Value;
                            }

                            // ret becomes 1 as soon as any row is copied, in either mode.
                            ret = 1;
                        }
                    }

                    // The commit happens after the reader has been fully read and before it is
                    // closed. Nothing is written, so the commit only ends the transaction.
                    lc_tran.Commit();
                    if (lc_Reader.IsClosed == false)
                    {
                        lc_Reader.Close();
                        lc_Reader.Dispose();
                        lc_Reader = null;
                    }
                }
                catch (System.Exception ex)
                {
                    // The rollback is followed by a rethrow that keeps the message and wraps the
                    // original as inner exception. The outer catch then wraps it once more.
                    lc_tran.Rollback();
                    throw new System.Exception(ex.Message, ex);
                }
            }
            catch (System.Exception ex)
            {
                // Every exception, including ones from the copy loop, arrives here with this
                // prefix and a newline before the original message.
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }

            finally
            {
                // Runs on success and on failure. The command is disposed before its connection.
                if (lc_Cmd != null)
                {
                    lc_Cmd.Dispose();
                    lc_Cmd = null;
                }

                // Close is called only when the connection is not already closed, and Dispose
                // follows in every case.
                if (lc_Conn != null)
                {
                    if (lc_Conn.State != System.Data.ConnectionState.Closed)
                    {
                        lc_Conn.Close();
                    }
                    lc_Conn.Dispose();
                    lc_Conn = null;
                }
            }


            // Reached only when no exception was thrown. The value is 1 if any row was copied,
            // otherwise -1.
            return ret;
        }


    }
}
