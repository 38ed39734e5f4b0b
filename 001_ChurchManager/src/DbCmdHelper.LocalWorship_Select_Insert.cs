/*
 * Reads and writes rows of the LOCALWORSHIP table through Firebird, as part of the DbCmdHelper
 * class. The select method builds a WHERE clause from optional filters. List filters are bound as
 * numbered parameters, OR-joined inside parentheses. The query runs in a transaction on a fresh
 * connection, and each record, with its joined member details, is copied into new rows of a
 * dataset table or onto one row the caller supplies. The insert method builds matching column and
 * value lists in step, computes the new LW_NO inside the statement from the row's year and month,
 * and returns that number. Each method opens, commits or rolls back, and disposes its own
 * connection and command; the two share no state besides dbConDataHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        // *************************************************************************
        // LOCALWORSHIP 예배 테이블
        // *************************************************************************
        protected internal int mLocalWorShip_Select(DataSet argFillDataSet, bool? argIsDeleted, DataRow argRow,
                                                int? argFwSeq, string argStartYear, string argEndYear, 
                                                ArrayList argArListCmName, ArrayList argArListCmSEQ,
                                                ArrayList argArListStatus, ArrayList argArListStatusTxt,
                                                ArrayList argArListYear
            )
        {
            // Stays -1 when the reader yields no record and becomes 1 after the first copied
            // record, so the caller gets 1 or -1, not a row count. For example, a dataset fill of
            // five records still returns 1.
            int rvRowCount = -1;

            // There are two modes. With a dataset, every matching record is appended to its
            // LOCALWORSHIP table. Without one, the caller must give both argRow and argFwSeq, and
            // the record is copied onto argRow. A dataset takes priority when both are given.
            if (argFillDataSet == null)
            {
                if (argRow == null || !argFwSeq.HasValue)
                {
                    throw new Exception("입력할 데이터 테이블이 없습니다.");
                }
            }

            // Parameters are collected in the order their placeholders are appended. Each name is
            // unique, built from a fixed prefix plus the list index.
            List<FbParameter> vParams = new List<FbParameter>();

            StringBuilder vSql = new StringBuilder();
            // Every LW column is read from LOCALWORSHIP. The EXT_ aliases carry fields of the
            // linked member, and the copy loop below reads them by these exact alias names, so
            // renaming one here needs the same change there.
            vSql.Append(" SELECT LW.LW_NO,LW.LW_DATE, LW.LW_TIME,LW.LW_TIME_END,LW.LW_STATUS,LW.LW_STATUS_TXT,LW.LW_CM,LW.LW_CM_NAME,LW.LW_LEADER1,LW.LW_LEADER2,LW.LW_TYPE,LW.LW_SECTION,LW.LW_MEMBER ");
            vSql.Append(" , LW.LW_BIBLE_OLD, LW.LW_BIBLE_OLD_JANG,LW.LW_BIBLE_OLD_JUL_START,LW.LW_BIBLE_OLD_JUL_END,LW.LW_BIBLE_NEW,LW.LW_BIBLE_NEW_JANG,LW.LW_BIBLE_NEW_JUL_START,LW.LW_BIBLE_NEW_JUL_END ");
            vSql.Append(" , LW.LW_CCM, LW.LW_ORG_NAME, LW.LW_PLAYER_TITLE,LW.LW_DETAIL,LW.LW_COMMENT,LW.LW_USED,LW.LW_DELETED,LW.LW_REG_TIMESTAMP,LW.LW_MODY_TIMESTAMP,LW.LW_REG_CM_SEQ, LW.LW_REG_ADM_SEQ,LW.LW_MOD_CM_SEQ,LW.LW_MOD_ADM_SEQ ");
            vSql.Append(" , LW.LW_ADD_VAR1, LW.LW_ADD_VAR2, LW.LW_ADD_VAR3 ");
            vSql.Append(" , CMA.CM_NAME AS EXT_LW_CM_NAME,CMA.CM_TEL_NO AS EXT_LW_CM_TEL,CMA.CM_HP_NO_F AS EXT_LW_CM_HP_NO_F,CMA.CM_HP_NO_M AS EXT_LW_CM_HP_NO_M,CMA.CM_HP_NO_L AS EXT_LW_CM_HP_NO_L,CMA.CM_ADDRESS AS EXT_LW_CM_ADDRESS, CMA.CM_STREET AS EXT_LW_CM_STREET, CMA.CM_ADDRESS_BUNJI AS EXT_LW_CM_ADDRESS_BUNJI, CMA.CM_GENDER AS EXT_LW_CM_GENDER, CMA.CM_DUTY_TXT AS EXT_LW_CM_DUTY ");
            vSql.Append(" FROM LOCALWORSHIP LW ");
            // The left outer join keeps worship records whose LW_CM has no matching CHRIST_MEMBER;
            // for those records every EXT_ column comes back as DBNull.
            vSql.Append("     LEFT OUTER JOIN CHRIST_MEMBER AS CMA ON ( CMA.CM_SEQ = LW.LW_CM ) ");

            // A null argIsDeleted falls to the else branch and shows only undeleted rows, the same
            // as false; true shows only deleted rows. Every branch writes the WHERE, so all later
            // filters can start with AND.
            if (argIsDeleted.HasValue)
            {
                if (argIsDeleted == true && argIsDeleted.HasValue == true)
                {
                    vSql.Append(" WHERE  ( LW.LW_DELETED = 1 )");
                }
                else if (argIsDeleted == false && argIsDeleted.HasValue == true)
                {
                    vSql.Append(" WHERE ( LW.LW_DELETED = 0 ) ");
                }
            }
            else
            {
                vSql.Append(" WHERE ( LW.LW_DELETED = 0 ) ");
            }

            // Only a positive number narrows the query to one LW_NO here. The value is an int, so
            // it is written into the SQL text rather than bound.
            if (argFwSeq != null && argFwSeq > 0 && argFwSeq.HasValue)
            {
                vSql.Append(" AND ( LW.LW_NO = " + argFwSeq.ToString() + " ) ");
            }

            // Both bounds are compared with the full LW_DATE through parameters, so the strings
            // must be values Firebird can convert for a date comparison. A blank or whitespace
            // string skips its bound.
            if (argStartYear != null && !string.IsNullOrWhiteSpace(argStartYear))
            {
                vSql.Append(" AND ( LW.LW_DATE   >= @START_YEAR ) ");
                vParams.Add(new FbParameter("@START_YEAR", argStartYear));
            }

            if (argEndYear != null && !string.IsNullOrWhiteSpace(argEndYear))
            {
                vSql.Append(" AND ( LW.LW_DATE  <= @END_YEAR ) ");
                vParams.Add(new FbParameter("@END_YEAR", argEndYear));
            }

            // Each list becomes one parenthesized OR group, joined to the rest with AND. With two
            // years the text is ( EXTRACT (YEAR FROM LW.LW_DATE) = @YEAR0 OR EXTRACT (YEAR FROM
            // LW.LW_DATE) = @YEAR1 ), bound to the ToString of each element. A null or empty list
            // adds nothing.
            if (argArListYear != null && argArListYear.Count > 0)
            {
                string strSplit = "";
                string strSql = "";
                for (int iRow = 0; iRow < argArListYear.Count; iRow++)
                {
                    string strParam = "@YEAR" + iRow.ToString();
                    strSql += string.Format("{0} EXTRACT (YEAR FROM LW.LW_DATE)  = {1} ", strSplit, strParam);
                    vParams.Add(new FbParameter(strParam, argArListYear[iRow].ToString()));
                    // The separator is empty for the first term and OR after it, so the group
                    // never starts with a dangling OR.
                    strSplit = " OR ";
                }
                vSql.Append(" AND ( " + strSql + " ) ");
            }

            // CONTAINING is Firebird's case-insensitive substring test, so a name fragment matches
            // any member whose CM_NAME includes it. Because CMA is outer-joined, records without a
            // member never pass this filter.
            if (argArListCmName != null && argArListCmName.Count > 0)
            {
                string strSplit = "";
                string strSql = "";
                for (int iRow = 0; iRow < argArListCmName.Count; iRow++)
                {
                    string strParam = "@CM_NAME" + iRow.ToString();
                    strSql += string.Format("{0} CMA.CM_NAME CONTAINING {1} ", strSplit, strParam);
                    vParams.Add(new FbParameter(strParam, argArListCmName[iRow].ToString()));
                    strSplit = " OR ";
                }
                vSql.Append(" AND ( " + strSql + " ) ");
            }

            // This list filters on LW_CM itself rather than on the joined table, so it also
            // applies to records whose member row is missing.
            if (argArListCmSEQ != null && argArListCmSEQ.Count > 0)
            {
                string strSplit = "";
                string strSql = "";
                for (int iRow = 0; iRow < argArListCmSEQ.Count; iRow++)
                {
                    string strParam = "@CM_SEQ" + iRow.ToString();
                    // LW_CM is compared for equality, so a member number like 12 matches only
                    // member 12.
                    strSql += string.Format("{0} LW.LW_CM = {1} ", strSplit, strParam);
                    vParams.Add(new FbParameter(strParam, argArListCmSEQ[iRow].ToString()));
                    strSplit = " OR ";
                }
                vSql.Append(" AND ( " + strSql + " ) ");
            }

            // Status values are matched exactly here. The status-text list below uses CONTAINING,
            // so partial text matches there.
            if (argArListStatus != null && argArListStatus.Count > 0)
            {
                string strSplit = "";
                string strSql = "";
                for (int iRow = 0; iRow < argArListStatus.Count; iRow++)
                {
                    string strParam = "@STATUS" + iRow.ToString();
                    strSql += string.Format("{0} LW.LW_STATUS = {1} ", strSplit, strParam);
                    vParams.Add(new FbParameter(strParam, argArListStatus[iRow].ToString()));
                    strSplit = " OR ";
                }
                vSql.Append(" AND ( " + strSql + " ) ");
            }

            if (argArListStatusTxt != null && argArListStatusTxt.Count > 0)
            {
                string strSplit = "";
                string strSql = "";
                for (int iRow = 0; iRow < argArListStatusTxt.Count; iRow++)
                {
                    string strParam = "@STATUS_TXT" + iRow.ToString();
                    strSql += string.Format("{0} LW.LW_STATUS_TXT CONTAINING {1} ", strSplit, strParam);
                    vParams.Add(new FbParameter(strParam, argArListStatusTxt[iRow].ToString()));
                    strSplit = " OR ";
                }
                vSql.Append(" AND ( " + strSql + " ) ");
            }

            // Unlike the earlier check, this one applies to any value, including zero or
            // negatives, so a non-positive number still restricts LW_NO to exactly that value. For
            // a positive number the same condition is already present, and repeating it under AND
            // leaves the result unchanged.
            if (argFwSeq != null && argFwSeq.HasValue)
            {
                vSql.Append(" AND ( LW_NO  = " + argFwSeq.ToString() + " ) ");
            }

            // Highest LW_NO comes first; LW_DATE only orders records that share a number.
            vSql.Append(" ORDER BY LW.LW_NO DESC, LW.LW_DATE DESC ");

            // A new connection is fetched for each call, and the finally block below closes and
            // disposes it, so it is not reused after this method returns.
            FbConnection dbCon = this.dbConDataHelper.fGetSqlConnion() as FbConnection;

            FbCommand dbCmd = dbCon.CreateCommand();

            dbCmd.CommandType = CommandType.Text;
            dbCmd.CommandText = vSql.ToString();
            // Parameters are added to the command in the same order they were built.
            foreach (FbParameter vParam in vParams)
            {
                dbCmd.Parameters.Add(vParam);
            }

            try
            {
                // Opening goes through CommUtility with the configured server type. A failure here
                // is caught by the outer handler and reported with its configuration-error prefix.
                CommUtility.fOpen_mSystem_DbConnect(dbCon, dbConDataHelper.databaseServerType);

                // The read runs inside its own transaction. It is committed after all records are
                // copied and rolled back if any step of the read throws.
                System.Data.Common.DbTransaction dbTran = dbCon.BeginTransaction();
                dbCmd.Transaction = (FbTransaction)dbTran;

                try
                {
                    DbDataReader dbReader = dbCmd.ExecuteReader();
                    while (dbReader.Read())
                    {
                        if (argFillDataSet != null)
                        {
                            // NewRow requires the dataset to hold a table named LOCALWORSHIP with
                            // every column written below, including LW_GRID_CHECKED, which the
                            // query does not return. A missing column makes the DataRow indexer
                            // throw, and the handlers then roll back and rethrow.
                            DataRow CellRow = argFillDataSet.Tables["LOCALWORSHIP"].NewRow();
                            CellRow["LW_GRID_CHECKED"] = false;
                            CellRow["LW_NO"] = dbReader["LW_NO"];
                            CellRow["LW_DATE"] = dbReader["LW_DATE"];
                            CellRow["LW_TIME"] = dbReader["LW_TIME"];
                            CellRow["LW_TIME_END"] = dbReader["LW_TIME_END"];
                            CellRow["LW_STATUS"] = dbReader["LW_STATUS"];
                            CellRow["LW_STATUS_TXT"] = dbReader["LW_STATUS_TXT"];
                            CellRow["LW_CM"] = dbReader["LW_CM"];
                            CellRow["LW_CCM"] = dbReader["LW_CCM"];
                            CellRow["LW_ORG_NAME"] = dbReader["LW_ORG_NAME"];
                            CellRow["LW_CM_NAME"] = dbReader["LW_CM_NAME"];
                            CellRow["LW_LEADER1"] = dbReader["LW_LEADER1"];
                            CellRow["LW_LEADER2"] = dbReader["LW_LEADER2"];
                            CellRow["LW_TYPE"] = dbReader["LW_TYPE"];
                            CellRow["LW_SECTION"] = dbReader["LW_SECTION"];
                            CellRow["LW_MEMBER"] = dbReader["LW_MEMBER"];
                            CellRow["LW_PLAYER_TITLE"] = dbReader["LW_PLAYER_TITLE"];
                            CellRow["LW_DETAIL"] = dbReader["LW_DETAIL"];
                            CellRow["LW_COMMENT"] = dbReader["LW_COMMENT"];
                            CellRow["LW_USED"] = dbReader["LW_USED"];
                            CellRow["LW_DELETED"] = dbReader["LW_DELETED"];
                            CellRow["LW_REG_TIMESTAMP"] = dbReader["LW_REG_TIMESTAMP"];
                            CellRow["LW_MODY_TIMESTAMP"] = dbReader["LW_MODY_TIMESTAMP"];
                            CellRow["LW_REG_CM_SEQ"] = dbReader["LW_REG_CM_SEQ"];
                            CellRow["LW_REG_ADM_SEQ"] = dbReader["LW_REG_ADM_SEQ"];
                            CellRow["LW_MOD_CM_SEQ"] = dbReader["LW_MOD_CM_SEQ"];
                            CellRow["LW_MOD_ADM_SEQ"] = dbReader["LW_MOD_ADM_SEQ"];
                            CellRow["LW_ADD_VAR1"] = dbReader["LW_ADD_VAR1"];
                            CellRow["LW_ADD_VAR2"] = dbReader["LW_ADD_VAR2"];
                            CellRow["LW_ADD_VAR3"] = dbReader["LW_ADD_VAR3"];
                            CellRow["EXT_LW_CM_NAME"] = dbReader["EXT_LW_CM_NAME"];
                            CellRow["EXT_LW_CM_TEL"] = dbReader["EXT_LW_CM_TEL"];
                            CellRow["EXT_LW_CM_HP_NO_F"] = dbReader["EXT_LW_CM_HP_NO_F"];
                            CellRow["EXT_LW_CM_HP_NO_M"] = dbReader["EXT_LW_CM_HP_NO_M"];
                            CellRow["EXT_LW_CM_HP_NO_L"] = dbReader["EXT_LW_CM_HP_NO_L"];

                            // The stored address falls back in order: ADDRESS when it is
                            // non-blank, else ADDRESS_BUNJI when that is non-blank, else an empty
                            // string. For example, a DBNull ADDRESS with BUNJI set yields the
                            // BUNJI text, and two blank values give an empty string rather than
                            // DBNull.
                            string strAddress = "";
                            if (dbReader["EXT_LW_CM_ADDRESS"] == DBNull.Value ||
                                string.IsNullOrWhiteSpace(dbReader["EXT_LW_CM_ADDRESS"].ToString()))
                            {
                                if (dbReader["EXT_LW_CM_ADDRESS_BUNJI"] != DBNull.Value &&
                                    !string.IsNullOrWhiteSpace(dbReader["EXT_LW_CM_ADDRESS_BUNJI"].ToString()))
                                {
                                    strAddress = dbReader["EXT_LW_CM_ADDRESS_BUNJI"].ToString();
                                 }
                            }
                            else
                            {
                                strAddress = dbReader["EXT_LW_CM_ADDRESS"].ToString();
                            }
                            CellRow["EXT_LW_CM_ADDRESS"] = strAddress;
                            CellRow["EXT_LW_CM_STREET"] = dbReader["EXT_LW_CM_STREET"];

                            CellRow["EXT_LW_CM_GENDER"] = dbReader["EXT_LW_CM_GENDER"];
                            CellRow["EXT_LW_CM_DUTY"] = dbReader["EXT_LW_CM_DUTY"];

                            // Rows are appended in query order, so the table keeps LW_NO
                            // descending unless the caller sorts it.
                            argFillDataSet.Tables["LOCALWORSHIP"].Rows.Add(CellRow);
                            rvRowCount = 1;
                        }
                        else if (argRow != null)
                        {
                            // In single-row mode the caller's row is overwritten field by field.
                            // If several records matched, each one overwrites the previous,
                            // leaving the last one read.
                            argRow["LW_GRID_CHECKED"] = false;
                            argRow["LW_NO"] = dbReader["LW_NO"];
                            argRow["LW_DATE"] = dbReader["LW_DATE"];
                            argRow["LW_TIME"] = dbReader["LW_TIME"];
                            argRow["LW_TIME_END"] = dbReader["LW_TIME_END"];
                            argRow["LW_STATUS"] = dbReader["LW_STATUS"];
                            argRow["LW_STATUS_TXT"] = dbReader["LW_STATUS_TXT"];
                            argRow["LW_CM"] = dbReader["LW_CM"];
                            argRow["LW_CM_NAME"] = dbReader["LW_CM_NAME"];
                            argRow["LW_CCM"] = dbReader["LW_CCM"];
                            argRow["LW_ORG_NAME"] = dbReader["LW_ORG_NAME"];
                            argRow["LW_LEADER1"] = dbReader["LW_LEADER1"];
                            argRow["LW_LEADER2"] = dbReader["LW_LEADER2"];
                            argRow["LW_TYPE"] = dbReader["LW_TYPE"];
                            argRow["LW_SECTION"] = dbReader["LW_SECTION"];
                            argRow["LW_MEMBER"] = dbReader["LW_MEMBER"];
                            argRow["LW_PLAYER_TITLE"] = dbReader["LW_PLAYER_TITLE"];
                            argRow["LW_DETAIL"] = dbReader["LW_DETAIL"];
                            argRow["LW_COMMENT"] = dbReader["LW_COMMENT"];
                            argRow["LW_USED"] = dbReader["LW_USED"];
                            argRow["LW_DELETED"] = dbReader["LW_DELETED"];
                            argRow["LW_REG_TIMESTAMP"] = dbReader["LW_REG_TIMESTAMP"];
                            argRow["LW_MODY_TIMESTAMP"] = dbReader["LW_MODY_TIMESTAMP"];
                            argRow["LW_REG_CM_SEQ"] = dbReader["LW_REG_CM_SEQ"];
                            argRow["LW_REG_ADM_SEQ"] = dbReader["LW_REG_ADM_SEQ"];
                            argRow["LW_MOD_CM_SEQ"] = dbReader["LW_MOD_CM_SEQ"];
                            argRow["LW_MOD_ADM_SEQ"] = dbReader["LW_MOD_ADM_SEQ"];
                            argRow["LW_ADD_VAR1"] = dbReader["LW_ADD_VAR1"];
                            argRow["LW_ADD_VAR2"] = dbReader["LW_ADD_VAR2"];
                            argRow["LW_ADD_VAR3"] = dbReader["LW_ADD_VAR3"];
                            argRow["EXT_LW_CM_NAME"] = dbReader["EXT_LW_CM_NAME"];
                            argRow["EXT_LW_CM_TEL"] = dbReader["EXT_LW_CM_TEL"];
                            argRow["EXT_LW_CM_HP_NO_F"] = dbReader["EXT_LW_CM_HP_NO_F"];
                            argRow["EXT_LW_CM_HP_NO_M"] = dbReader["EXT_LW_CM_HP_NO_M"];
                            argRow["EXT_LW_CM_HP_NO_L"] = dbReader["EXT_LW_CM_HP_NO_L"];
                            // This raw value is replaced a few lines below by the same address
                            // fallback used in the dataset branch.
                            argRow["EXT_LW_CM_ADDRESS"] = dbReader["EXT_LW_CM_ADDRESS"];

                            string strAddress = "";
                            if (dbReader["EXT_LW_CM_ADDRESS"] == DBNull.Value ||
                                string.IsNullOrWhiteSpace(dbReader["EXT_LW_CM_ADDRESS"].ToString()))
                            {
                                if (dbReader["EXT_LW_CM_ADDRESS_BUNJI"] != DBNull.Value &&
                                    !string.IsNullOrWhiteSpace(dbReader["EXT_LW_CM_ADDRESS_BUNJI"].ToString()))
                                {
                                    strAddress = dbReader["EXT_LW_CM_ADDRESS_BUNJI"].ToString();
                                }
                            }
                            else
                            {
                                strAddress = dbReader["EXT_LW_CM_ADDRESS"].ToString();
                            }
                            argRow["EXT_LW_CM_ADDRESS"] = strAddress;

                            argRow["EXT_LW_CM_GENDER"] = dbReader["EXT_LW_CM_GENDER"];
                            argRow["EXT_LW_CM_DUTY"] = dbReader["EXT_LW_CM_DUTY"];

                            rvRowCount = 1;
                        }
                    }

                    // The commit happens while the reader is still open; the reader is closed only
                    // afterwards.
                    dbTran.Commit();

                    if (!dbReader.IsClosed)
                    {
                        dbReader.Close();
                        dbReader.Dispose();
                        dbReader = null;
                    }
                }
                catch (System.Exception ex)
                {
                    // This read writes no rows, but the rollback ends the transaction before the
                    // error is rethrown with its original message and inner exception.
                    dbTran.Rollback();
                    throw new System.Exception(ex.Message, ex);
                }

            }
            catch (System.Exception ex)
            {
                // Any failure arrives here, including query errors after the inner rethrow, and is
                // wrapped again with the configuration-error prefix. Callers therefore see two
                // levels of inner exception.
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // Cleanup runs on both success and failure. The command is disposed before its
                // connection, and the connection is closed only if it is not already closed.
                if (dbCmd != null)
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }

                if (dbCon != null)
                {
                    if (dbCon.State != ConnectionState.Closed)
                    {
                        dbCon.Close();
                    }

                    dbCon.Dispose();
                    dbCon = null;
                }
            }

            return rvRowCount;
        }

        protected internal int mLocalWorShip_Insert(System.Data.DataRow argRow)
        {
            // A null row is rejected before any SQL is built or any connection opened.
            if (argRow == null)
            {
                throw new System.Exception("등록할 데이터가 없습니다.");
            }

            // Stays -1 when ExecuteScalar returns null; otherwise it holds the LW_NO returned by
            // the RETURNING clause.
            int rvFwSeq = -1;

            string strDbTable = " INSERT INTO LOCALWORSHIP   ";
            string strSql = " VALUES ";
            string strReturn = " RETURNING LW_NO  ";

            // The first field is written with a blank separator and every later one with a comma.
            // The field list and value list must therefore gain their entries in the same order
            // and count.
            string strSplit = "  ";
            StringBuilder strDbFieldSql = new StringBuilder();
            StringBuilder strDbValueSql = new StringBuilder();
            List<FbParameter> vParams = new List<FbParameter>();
            // LW_NO is the first column, and its value below is a subquery with no separator in
            // front.
            strDbFieldSql.Append(strSplit + "LW_NO");

            string argLW_SEQ = "";
            // LW_DATE must be present and parseable. A DBNull value gives an empty string, and
            // DateTime.Parse then throws here, before the try, so this error is not wrapped with
            // the configuration-error prefix.
            System.DateTime argLW_DATE = System.DateTime.Parse(argRow["LW_DATE"].ToString());
            // The six-digit key is the four-digit year followed by the two-digit month of LW_DATE.
            argLW_SEQ = argLW_DATE.ToString("yyyyMM");
            // The subquery takes MAX(LW_NO) + 1 among records in the same year and month. If there
            // are none, MAX is null and COALESCE falls back to the key followed by 0001. So the
            // first record of a month gets the key plus 0001, and if that month's highest number
            // ends in 0041, the next ends in 0042.
            strDbValueSql.Append(string.Format(" ( SELECT COALESCE( (MAX(LW_NO) + 1), {0}{1} ) FROM LOCALWORSHIP ", argLW_SEQ, "0001"));
            // The filter rebuilds the same six-character key from each stored LW_DATE. It
            // left-pads the month with 0 so months before October compare as two digits; without
            // the padding, a one-digit month would never equal the key.
            strDbValueSql.Append(string.Format("  WHERE CAST(   LPAD(   EXTRACT( YEAR FROM LW_DATE) , 4)  || LPAD( EXTRACT( MONTH FROM LW_DATE) , 2 , 0) AS CHAR(6))  = '{0}' )", argLW_SEQ));

            strSplit = " , ";
            // FIELD : LW_DATE
            strDbFieldSql.Append(strSplit + "LW_DATE");
            // Dates and integers are turned into SQL text by CommUtility helpers that take the
            // separator. Text fields go through fAddInsertParam as bound parameters instead.
            strDbValueSql.Append(CommUtility.fDataDbDateToSqlValue(argRow["LW_DATE"], strSplit));

            // FIELD : LW_CM
            strDbFieldSql.Append(strSplit + "LW_CM");
            strDbValueSql.Append(CommUtility.fDataDbIntToSqlValue(argRow["LW_CM"], strSplit));

            // FIELD : LW_STATUS
            strDbFieldSql.Append(strSplit + "LW_STATUS");
            strDbValueSql.Append(CommUtility.fDataDbIntToSqlValue(argRow["LW_STATUS"], strSplit));

            // FIELD : LW_STATUS_TXT
            strDbFieldSql.Append(strSplit + "LW_STATUS_TXT");
            strDbValueSql.Append(fAddInsertParam(vParams, "@LW_STATUS_TXT", argRow["LW_STATUS_TXT"], strSplit));

            // FIELD : LW_ORG_NAME
            strDbFieldSql.Append(strSplit + "LW_ORG_NAME");
            strDbValueSql.Append(fAddInsertParam(vParams, "@LW_ORG_NAME", argRow["LW_ORG_NAME"], strSplit));

            // FIELD : LW_ADD_VAR2
            strDbFieldSql.Append(strSplit + "LW_ADD_VAR2");
            strDbValueSql.Append(fAddInsertParam(vParams, "@LW_ADD_VAR2", argRow["LW_ADD_VAR2"], strSplit));

            // FIELD : LW_ADD_VAR1
            strDbFieldSql.Append(strSplit + "LW_ADD_VAR1");
            strDbValueSql.Append(fAddInsertParam(vParams, "@LW_ADD_VAR1", argRow["LW_ADD_VAR1"], strSplit));

            // FIELD : LW_MEMBER
            strDbFieldSql.Append(strSplit + "LW_MEMBER");
            strDbValueSql.Append(fAddInsertParam(vParams, "@LW_MEMBER", argRow["LW_MEMBER"], strSplit));

            // FIELD : LW_ADD_VAR3
            strDbFieldSql.Append(strSplit + "LW_ADD_VAR3");
            strDbValueSql.Append(fAddInsertParam(vParams, "@LW_ADD_VAR3", argRow["LW_ADD_VAR3"], strSplit));

            // FIELD : LW_CCM
            strDbFieldSql.Append(strSplit + "LW_CCM");
            strDbValueSql.Append(fAddInsertParam(vParams, "@LW_CCM", argRow["LW_CCM"], strSplit));

            // FIELD : LW_PLAYER_TITLE
            strDbFieldSql.Append(strSplit + "LW_PLAYER_TITLE");
            strDbValueSql.Append(fAddInsertParam(vParams, "@LW_PLAYER_TITLE", argRow["LW_PLAYER_TITLE"], strSplit));

            // FIELD : LW_DETAIL
            strDbFieldSql.Append(strSplit + "LW_DETAIL");
            strDbValueSql.Append(fAddInsertParam(vParams, "@LW_DETAIL", argRow["LW_DETAIL"], strSplit));

            // Timestamps, LW_USED and LW_DELETED are added only when this check returns false.
            // Otherwise the column is left out of both lists together, which keeps them aligned.
            if (!CommUtility.fDataDbNullToEmpty(argRow["LW_REG_TIMESTAMP"]))
            {
                // FIELD : LW_REG_TIMESTAMP
                strDbFieldSql.Append(strSplit + "LW_REG_TIMESTAMP");
                strDbValueSql.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["LW_REG_TIMESTAMP"], strSplit));
            }

            if (!CommUtility.fDataDbNullToEmpty(argRow["LW_MODY_TIMESTAMP"]))
            {
                // FIELD : LW_MODY_TIMESTAMP
                strDbFieldSql.Append(strSplit + "LW_MODY_TIMESTAMP");
                strDbValueSql.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["LW_MODY_TIMESTAMP"], strSplit));
            }

            // FIELD : LW_REG_CM_SEQ
            strDbFieldSql.Append(strSplit + "LW_REG_CM_SEQ");
            strDbValueSql.Append(CommUtility.fDataDbIntToSqlValue(argRow["LW_REG_CM_SEQ"], strSplit));

            // FIELD : LW_REG_ADM_SEQ
            strDbFieldSql.Append(strSplit + "LW_REG_ADM_SEQ");
            strDbValueSql.Append(CommUtility.fDataDbIntToSqlValue(argRow["LW_REG_ADM_SEQ"], strSplit));

            // FIELD : LW_MOD_CM_SEQ
            strDbFieldSql.Append(strSplit + "LW_MOD_CM_SEQ");
            strDbValueSql.Append(CommUtility.fDataDbIntToSqlValue(argRow["LW_MOD_CM_SEQ"], strSplit));

            // FIELD : LW_MOD_ADM_SEQ
            strDbFieldSql.Append(strSplit + "LW_MOD_ADM_SEQ");
            strDbValueSql.Append(CommUtility.fDataDbIntToSqlValue(argRow["LW_MOD_ADM_SEQ"], strSplit));

            if (!CommUtility.fDataDbNullToEmpty(argRow["LW_USED"]))
            {
                // FIELD : LW_USED
                strDbFieldSql.Append(strSplit + "LW_USED");
                strDbValueSql.Append(CommUtility.fDataDbBoolToSqlValue(argRow["LW_USED"], strSplit));
            }

            if (!CommUtility.fDataDbNullToEmpty(argRow["LW_DELETED"]))
            {
                // FIELD : LW_DELETED
                strDbFieldSql.Append(strSplit + "LW_DELETED");
                strDbValueSql.Append(CommUtility.fDataDbBoolToSqlValue(argRow["LW_DELETED"], strSplit));
            }

            // As in the select, a fresh connection is used for each call and released in the
            // finally block.
            FbConnection dbCon = this.dbConDataHelper.fGetSqlConnion() as FbConnection;

            FbCommand dbCmd = dbCon.CreateCommand();

            dbCmd.CommandType = CommandType.Text;
            // The final text has the shape INSERT INTO LOCALWORSHIP (LW_NO , LW_DATE , ...) VALUES
            // ( (SELECT ...) , ... ) RETURNING LW_NO. The database evaluates the subquery at
            // insert time.
            dbCmd.CommandText = string.Format("{0} ({1}) {2} ({3}) {4}"
                                    , strDbTable, strDbFieldSql.ToString(), strSql, strDbValueSql.ToString(), strReturn);
            foreach (FbParameter vParam in vParams)
            {
                dbCmd.Parameters.Add(vParam);
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(dbCon, dbConDataHelper.databaseServerType);

                System.Data.Common.DbTransaction dbTran = dbCon.BeginTransaction();
                dbCmd.Transaction = (FbTransaction)dbTran;

                try
                {
                    // ExecuteScalar returns the first column of the first result row, which with
                    // RETURNING is the LW_NO just written. The cast to int unboxes the result, so
                    // a value of another boxed type throws and the insert is rolled back.
                    object result = dbCmd.ExecuteScalar();
                    if (result != null)
                    {
                        rvFwSeq = (int)result;
                    }

                    // The commit comes only after the returned number is read, so a failed cast or
                    // insert leaves no row behind.
                    dbTran.Commit();
                }
                catch (System.Exception ex)
                {

                    dbTran.Rollback();
                    throw new System.Exception(ex.Message, ex);
                }


            }
            catch (System.Exception ex)
            {
                // Every failure reaches callers wrapped with the configuration-error prefix,
                // including the rethrow from the inner handler.
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // Cleanup runs on both success and failure, disposing the command first and
                // closing the connection only if it is still open.
                if (dbCmd != null)
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }

                if (dbCon != null)
                {
                    if (dbCon.State != ConnectionState.Closed)
                    {
                        dbCon.Close();
                    }

                    dbCon.Dispose();
                    dbCon = null;
                }
            }

            return rvFwSeq;
        }

        private static string fAddInsertParam(List<FbParameter> argParams, string argName, object argValue, string argSplit)
        {
            argParams.Add(new FbParameter(argName, argValue ?? DBNull.Value));
            return argSplit + argName;
        }

        
    }
}
