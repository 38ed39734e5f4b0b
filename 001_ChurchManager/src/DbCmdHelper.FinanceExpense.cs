/*
 * Reads, adds and changes expense records in the FINANCE_EXPENSE table of a Firebird database,
 * working through DataRow and DataSet objects. The select method builds a row query and a count
 * query side by side from the same filters and one shared parameter dictionary. It runs both in
 * one transaction and merges the rows, keyed on FO_SEQ, into the caller's "FINANCE_EXPENSE" table.
 * The insert method builds its field and value lists in lockstep and returns the new key. The
 * update method rewrites one record found by FO_SEQ. Each method gets its own connection from
 * dbConDataHelper, rolls back on failure, wraps the error with a database-setting message, and
 * disposes the command and connection in finally.
 */
namespace ChurchManager
{
    #region NameSpace
    using System;
    using System.Data;
    using System.Windows;
    using System.Text;
    using Microsoft.Win32;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using FirebirdSql.Data.FirebirdClient;
    using DevExpress.Xpf.LayoutControl;
    #endregion

    public partial class DbCmdHelper
    {

        #region member variable 

        /// <summary>
        /// 헌금지출 데이터 조회하기
        /// </summary>
        /// <param name="artFillDataSet">지출 정보 데이터 셋</param>
        /// <param name="argIsDeleted">삭제여부</param>
        /// <param name="argArrayOut_Year">출력일자(년) 배열값</param>
        /// <param name="argStartYear">시작출력일자(년)</param>
        /// <param name="argEndYear">끝출력일자(년)</param>
        /// <param name="argArrayOut_Date">출력일자 배열값</param>
        /// <param name="argStartDate">시작출력일자</param>
        /// <param name="argEndDate">끝출력일자</param>
        /// <param name="argExpense_Type">지출구분</param>
        /// <param name="argArrayPay_Type">지불방식 배열</param>
        /// <param name="argArrayFO_ORG">기관코드 배열</param>
        /// <param name="argFO_ORG_NAME">목적선교회</param>
        /// <param name="argArrayFO_ACCOUNT">회계코드 배열값</param>
        /// <param name="argFo_OrgType">목적미션구분</param>
        /// <returns></returns>
        protected internal long mFinance_Expense_Select(DataSet artFillDataSet
                                                        , bool? argIsDeleted
                                                        , ArrayList argArrayOut_Year
                                                        , String argStartYear
                                                        , String argEndYear
                                                        , ArrayList argArrayOut_Date
                                                        , String argStartDate
                                                        , String argEndDate
                                                        , ArrayList argExpense_Type
                                                        , ArrayList argArrayPay_Type
                                                        , ArrayList argArrayFO_ORG
                                                        , ArrayList argFO_ORG_NAME
                                                        , ArrayList argArrayFO_ACCOUNT
                                                        , ArrayList argFo_OrgType)
        {
            // Holds the total from the count query. It stays 0 when that scalar comes back null,
            // and it is the method's return value.
            long lRetVal = 0;
            // Only the DataSet itself is checked here. It must also contain a table named
            // "FINANCE_EXPENSE" with every column written below, including FO_GRID_CHECKED, or the
            // later Select, NewRow or indexer calls throw.
            if (artFillDataSet == null)
            {
                throw new Exception("입력할 데이터 테이블이 없습니다.");
            }
            // The two builders are kept in step: every WHERE fragment goes to both, so the count
            // describes the same rows the reader returns. The count query joins only
            // ORGANIZATION_MASTER, which the organization-name and organization-type filters need.
            System.Text.StringBuilder sbQuery = new System.Text.StringBuilder();         // 실제 지출내역
            System.Text.StringBuilder sbQueryTotalCount = new System.Text.StringBuilder();  // 지출건수 구하기용
            // One dictionary serves both commands. Each filter's keys carry a position suffix, so
            // no two values share a placeholder.
            Dictionary<string, object> dicParams = new Dictionary<string, object>();

            sbQuery.Append(" SELECT FO.FO_SEQ, FO.FO_OUT_COUNT,FO.FO_OUT_DATE,FO.FO_REG_TIMESTAMP,FO.FO_MOD_TIMESTAMP,FO.FO_REG_CM_SEQ,FO.FO_REG_ADM_SEQ,FO.FO_MOD_CM_SEQ,FO.FO_MOD_ADM_SEQ,FO.FO_EXPENSE_TYPE,FO.FO_PAY_TYPE,FO.FO_PAY_TYPE_COMMENT,FO.FO_AMOUNT,FO.FO_REQUEST_CM_SEQ,FO.FO_REQUEST_CM_NAME, ");
            // OM_DEPART_NAME and OM_LINK_NAME are selected as NULL literals, so filled rows get
            // DBNull in OM_DEPART_NAME even though OM is joined. The OM join is used only by the
            // OM filters further down.
            sbQuery.Append(" FO.FO_ORG_SEQ, NULL AS OM_DEPART_NAME, NULL AS OM_LINK_NAME ,FO.FO_ORG_GIFTER, ");
            sbQuery.Append(" FO.FO_CREDITOR_CM_SEQ,FO.FO_CREDITOR_CM_NAME, ");
            // Builds the account path from up to three code levels joined by '>'. In SQL,
            // '>'||NULL is NULL, so a missing level drops out. Example: levels 'A', 'B', NULL give
            // 'A' || '>B' || '' = 'A>B'.
            sbQuery.Append(" fo.fo_account, COALESCE(cca.cd_text,'') || COALESCE('>'||ccb.cd_text,'') || COALESCE('>'||ccc.cd_text,'') as EXT_FO_ACCOUNT_FULL_TEXT, ");
            sbQuery.Append(" FO.FO_COMMENT,FO.FO_USED,FO.FO_DEELTED, FO.FO_ADD_VAR1");
            sbQuery.Append(" FROM FINANCE_EXPENSE FO ");
            // ccm is the code row of the expense's own account; its cd_d1, cd_d2 and cd_d3 point
            // to the three level rows joined next.
            sbQuery.Append(" left outer join christ_code ccm on (fo.fo_account  = ccm.cd_seq) ");
            sbQuery.Append(" left outer join christ_code cca on (ccm.cd_d1  = cca.cd_seq) ");
            sbQuery.Append(" left outer join christ_code ccb on (ccm.cd_d2 = ccb.cd_seq) ");
            sbQuery.Append(" left outer join christ_code ccc on (ccm.cd_d3 = ccc.cd_seq) ");
            sbQuery.Append(" LEFT OUTER JOIN ORGANIZATION_MASTER AS OM ON (FO.FO_ORG_SEQ = OM.OM_SEQ) ");

            sbQueryTotalCount.Append("SELECT COUNT(FO.FO_SEQ) AS MAXROWS FROM FINANCE_EXPENSE FO LEFT OUTER JOIN ORGANIZATION_MASTER AS OM ON (FO.FO_ORG_SEQ = OM.OM_SEQ)");

           

            // This base condition is always present, so only rows with FO_USED = 1 are ever
            // returned, and every later filter can begin with AND.
            sbQuery.Append(" WHERE ( FO.FO_USED = 1 ) ");
            sbQueryTotalCount.Append(" WHERE ( FO.FO_USED = 1 ) ");

            // A null argIsDeleted adds no condition, so deleted and non-deleted rows both come
            // back; true or false selects FO_DEELTED 1 or 0.
            if (argIsDeleted != null)
            {
                if (argIsDeleted == true)
                {
                    sbQuery.Append(" AND ( FO.FO_DEELTED = 1 )");
                    sbQueryTotalCount.Append(" AND ( FO.FO_DEELTED = 1 )");
                }
                else if (argIsDeleted == false)
                {
                    sbQuery.Append(" AND ( FO.FO_DEELTED = 0 ) ");
                    sbQueryTotalCount.Append(" AND ( FO.FO_DEELTED = 0 ) ");
                }
            }
            /// 출력일자년
            if (argArrayOut_Year != null && argArrayOut_Year.Count > 0)
            {
                // Each list filter becomes one parenthesised OR group joined to the rest with AND.
                // strOrCond1 is empty for the first item and " OR " after it. Example: two years
                // give " AND ( EXTRACT(...) = @OutYear0 OR EXTRACT(...) = @OutYear1 ) ". An empty
                // or null list adds nothing.
                sbQuery.Append(" AND ( ");
                sbQueryTotalCount.Append(" AND ( ");

                String strOrCond1 = "";
                for (int i = 0; i < argArrayOut_Year.Count; i++)
                {
                    // Placeholders are numbered by list position so each value gets its own
                    // parameter; every value is bound as its ToString text.
                    String strParam = "@OutYear" + i;
                    sbQuery.Append(String.Format(" {0} EXTRACT (YEAR FROM FO.FO_OUT_DATE)  = {1} ", strOrCond1, strParam));
                    sbQueryTotalCount.Append(String.Format(" {0}  EXTRACT (YEAR FROM FO.FO_OUT_DATE) = {1} ", strOrCond1, strParam));
                    dicParams[strParam] = argArrayOut_Year[i].ToString();
                    strOrCond1 = " OR ";
                }

                sbQuery.Append(" ) ");
                sbQueryTotalCount.Append(" ) ");
            }
            // Blank or whitespace-only bounds are skipped. Both bounds are inclusive and combine
            // with the year list by AND, so a row must pass both.
            if (!string.IsNullOrWhiteSpace(argStartYear)) //   시작년도
            {
                sbQuery.Append(" AND ( EXTRACT ( YEAR FROM FO.FO_OUT_DATE ) >= @StartYear ) ");
                sbQueryTotalCount.Append(" AND (  EXTRACT ( YEAR FROM FO.FO_OUT_DATE ) >= @StartYear ) ");
                dicParams["@StartYear"] = argStartYear;
            }
            if (!string.IsNullOrWhiteSpace(argEndYear)) // 끝년도
            {
                sbQuery.Append(" AND (  EXTRACT ( YEAR FROM FO.FO_OUT_DATE ) <= @EndYear ) ");
                sbQueryTotalCount.Append(" AND ( EXTRACT ( YEAR FROM FO.FO_OUT_DATE ) <= @EndYear ) ");
                dicParams["@EndYear"] = argEndYear;
            }
            /// 출력일자
            if (argArrayOut_Date != null && argArrayOut_Date.Count > 0)
            {
                // Exact-match list on the output date, built the same way as the year group with
                // @OutDate0, @OutDate1 and so on.
                sbQuery.Append(" AND ( ");
                sbQueryTotalCount.Append(" AND ( ");

                String strOrCond1 = "";
                for (int i = 0; i < argArrayOut_Date.Count; i++)
                {
                    String strParam = "@OutDate" + i;
                    sbQuery.Append(String.Format(" {0} FO.FO_OUT_DATE = {1} ", strOrCond1, strParam));
                    sbQueryTotalCount.Append(String.Format(" {0} FO.FO_OUT_DATE = {1} ", strOrCond1, strParam));
                    dicParams[strParam] = argArrayOut_Date[i].ToString();
                    strOrCond1 = " OR ";
                }

                sbQuery.Append(" ) ");
                sbQueryTotalCount.Append(" ) ");
            }
            if (!string.IsNullOrWhiteSpace(argStartDate)) //   시작일자
            {
                // Inclusive lower bound on the output date; it applies together with any date list
                // above.
                sbQuery.Append(" AND ( FO.FO_OUT_DATE >= @StartDate ) ");
                sbQueryTotalCount.Append(" AND (  FO.FO_OUT_DATE >= @StartDate ) ");
                dicParams["@StartDate"] = argStartDate;
            }
            if (!string.IsNullOrWhiteSpace(argEndDate)) // 끝일자
            {
                sbQuery.Append(" AND (  FO.FO_OUT_DATE <= @EndDate ) ");
                sbQueryTotalCount.Append(" AND (  FO.FO_OUT_DATE <= @EndDate ) ");
                dicParams["@EndDate"] = argEndDate;
            }
            /// 지출구분 (비품구매비, 운영비, 행사비, 선교비, 공과금, 타채회, 기타)
            if (argExpense_Type != null && argExpense_Type.Count > 0)
            {
                // Matches any of the given expense types.
                sbQuery.Append(" AND ( ");
                sbQueryTotalCount.Append(" AND ( ");

                String strOrCond1 = "";
                for (int i = 0; i < argExpense_Type.Count; i++)
                {
                    String strParam = "@ExpenseType" + i;
                    sbQuery.Append(String.Format(" {0} FO.FO_EXPENSE_TYPE = {1} ", strOrCond1, strParam));
                    sbQueryTotalCount.Append(String.Format(" {0} FO.FO_EXPENSE_TYPE = {1} ", strOrCond1, strParam));
                    dicParams[strParam] = argExpense_Type[i].ToString();
                    strOrCond1 = " OR ";
                }

                sbQuery.Append(" ) ");
                sbQueryTotalCount.Append(" ) ");
            }
            /// 지불방식(현금, 계좌이체, 수표, 카드)
            if (argArrayPay_Type != null && argArrayPay_Type.Count > 0)
            {
                // Matches any of the given payment types.
                sbQuery.Append(" AND ( ");
                sbQueryTotalCount.Append(" AND ( ");

                String strOrCond1 = "";
                for (int i = 0; i < argArrayPay_Type.Count; i++)
                {
                    String strParam = "@PayType" + i;
                    sbQuery.Append(String.Format(" {0} FO.FO_PAY_TYPE = {1} ", strOrCond1, strParam));
                    sbQueryTotalCount.Append(String.Format(" {0} FO.FO_PAY_TYPE = {1} ", strOrCond1, strParam));
                    dicParams[strParam] = argArrayPay_Type[i].ToString();
                    strOrCond1 = " OR ";
                }

                sbQuery.Append(" ) ");
                sbQueryTotalCount.Append(" ) ");
            }
            /// 기관코드
            if (argArrayFO_ORG != null && argArrayFO_ORG.Count > 0)
            {
                // Matches any of the given organization sequence numbers on the expense itself.
                sbQuery.Append(" AND ( ");
                sbQueryTotalCount.Append(" AND ( ");

                String strOrCond1 = "";
                for (int i = 0; i < argArrayFO_ORG.Count; i++)
                {
                    String strParam = "@Org" + i;
                    sbQuery.Append(String.Format(" {0} FO.FO_ORG_SEQ = {1} ", strOrCond1, strParam));
                    sbQueryTotalCount.Append(String.Format(" {0} FO.FO_ORG_SEQ = {1} ", strOrCond1, strParam));
                    dicParams[strParam] = argArrayFO_ORG[i].ToString();
                    strOrCond1 = " OR ";
                }

                sbQuery.Append(" ) ");
                sbQueryTotalCount.Append(" ) ");
            }
            /// 목적선교회
            if (argFO_ORG_NAME != null && argFO_ORG_NAME.Count > 0)
            {
                // Compares the joined organization's department name. A row with no matching
                // organization has NULL here and can never pass this filter.
                sbQuery.Append(" AND ( ");
                sbQueryTotalCount.Append(" AND ( ");

                String strOrCond1 = "";
                for (int i = 0; i < argFO_ORG_NAME.Count; i++)
                {
                    String strParam = "@OrgName" + i;
                    sbQuery.Append(String.Format(" {0} OM.OM_DEPART_NAME = {1} ", strOrCond1, strParam));
                    sbQueryTotalCount.Append(String.Format(" {0} OM.OM_DEPART_NAME = {1} ", strOrCond1, strParam));
                    dicParams[strParam] = argFO_ORG_NAME[i].ToString();
                    strOrCond1 = " OR ";
                }

                sbQuery.Append(" ) ");
                sbQueryTotalCount.Append(" ) ");
            }
            /// 목적미션구분
            if (argFo_OrgType != null && argFo_OrgType.Count > 0)
            {
                // Filters on the joined organization's group code, so it also excludes rows whose
                // FO_ORG_SEQ has no matching organization.
                sbQuery.Append(" AND ( ");
                sbQueryTotalCount.Append(" AND ( ");

                String strOrCond1 = "";
                for (int i = 0; i < argFo_OrgType.Count; i++)
                {
                    String strParam = "@OrgType" + i;
                    sbQuery.Append(String.Format(" {0} OM.OM_GROUP_CD_FK = {1} ", strOrCond1, strParam));
                    sbQueryTotalCount.Append(String.Format(" {0} OM.OM_GROUP_CD_FK = {1} ", strOrCond1, strParam));
                    dicParams[strParam] = argFo_OrgType[i].ToString();
                    strOrCond1 = " OR ";
                }

                sbQuery.Append(" ) ");
                sbQueryTotalCount.Append(" ) ");
            }
            /// 회계코드
            if (argArrayFO_ACCOUNT != null && argArrayFO_ACCOUNT.Count > 0) // 회계코드
            {
                // Matches any of the given account codes directly on FO_ACCOUNT.
                sbQuery.Append(" AND ( ");
                sbQueryTotalCount.Append(" AND ( ");

                String strOrCond1 = "";
                for (int i = 0; i < argArrayFO_ACCOUNT.Count; i++)
                {
                    String strParam = "@Account" + i;
                    sbQuery.Append(String.Format(" {0} FO.FO_ACCOUNT = {1} ", strOrCond1, strParam));
                    sbQueryTotalCount.Append(String.Format(" {0} FO.FO_ACCOUNT = {1} ", strOrCond1, strParam));
                    dicParams[strParam] = argArrayFO_ACCOUNT[i].ToString();
                    strOrCond1 = " OR ";
                }

                sbQuery.Append(" ) ");
                sbQueryTotalCount.Append(" ) ");
            }
            

            /// order by 
            sbQuery.Append(" ORDER BY FO.FO_OUT_DATE ASC, FO.FO_REG_TIMESTAMP, FO.FO_SEQ ASC");

            // The connection is only obtained here; it is opened inside the try below so that an
            // open failure gets the same wrapped error. Both commands share it.
            FbConnection con = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            FbCommand cmdCnt = con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmdCnt.CommandType = CommandType.Text;

            cmd.CommandText = sbQuery.ToString();
            cmdCnt.CommandText = sbQueryTotalCount.ToString();

            // Both command texts contain the same placeholders, so the same name/value pairs are
            // added to each.
            foreach (KeyValuePair<string, object> param in dicParams)
            {
                cmd.Parameters.AddWithValue(param.Key, param.Value);
                cmdCnt.Parameters.AddWithValue(param.Key, param.Value);
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);
                // One transaction covers both the count and the read; the reader is consumed
                // before the commit.
                FbTransaction tran = con.BeginTransaction();
                cmd.Transaction = tran;
                try
                {
                    cmdCnt.Transaction = tran;
                    // Runs the count first. The returned total counts matching records and can
                    // differ from the number of rows the DataSet table holds afterwards, because
                    // the table is never cleared.
                    object obj = cmdCnt.ExecuteScalar();
                    if (obj != null)
                    {
                        // The scalar is parsed from its text form rather than cast, so whichever
                        // integer type the provider returns is accepted.
                        lRetVal = int.Parse(obj.ToString());
                    }
                    FbDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        // Merge step: looks for a current row with the same FO_SEQ. If found, it
                        // is updated in place; if not, a new detached row is made. Repeated calls
                        // therefore do not duplicate records, and rows from earlier calls that no
                        // longer match stay in the table.
                        DataRow[] rows = artFillDataSet.Tables["FINANCE_EXPENSE"].Select("FO_SEQ = " + rdr["FO_SEQ"].ToString(), "", DataViewRowState.CurrentRows);
                        DataRow row = null;
                        if (rows != null && rows.Length > 0)
                        {
                            row = rows[0];
                        }
                        else
                        {
                            row = artFillDataSet.Tables["FINANCE_EXPENSE"].NewRow();
                        }
                        // The grid check flag is reset for every returned row, including rows that
                        // already existed in the table.
                        row["FO_GRID_CHECKED"] = false;
                        row["FO_SEQ"] = rdr["FO_SEQ"];
                        row["FO_OUT_COUNT"] = rdr["FO_OUT_COUNT"];
                        row["FO_OUT_DATE"] = rdr["FO_OUT_DATE"];
                        row["FO_REG_TIMESTAMP"] = rdr["FO_REG_TIMESTAMP"];
                        row["FO_MOD_TIMESTAMP"] = rdr["FO_MOD_TIMESTAMP"];
                        row["FO_REG_CM_SEQ"] = rdr["FO_REG_CM_SEQ"];
                        row["FO_REG_ADM_SEQ"] = rdr["FO_REG_ADM_SEQ"];
                        row["FO_MOD_CM_SEQ"] = rdr["FO_MOD_CM_SEQ"];
                        row["FO_MOD_ADM_SEQ"] = rdr["FO_MOD_ADM_SEQ"];
                        row["FO_EXPENSE_TYPE"] = rdr["FO_EXPENSE_TYPE"];
                        row["FO_PAY_TYPE"] = rdr["FO_PAY_TYPE"];
                        row["FO_PAY_TYPE_COMMENT"] = rdr["FO_PAY_TYPE_COMMENT"];
                        // A database NULL arrives as DBNull, whose text is empty, so both null and
                        // blank amounts are stored as DBNull.
                        if (rdr["FO_AMOUNT"] == null || string.IsNullOrWhiteSpace(rdr["FO_AMOUNT"].ToString()))
                        {
                            row["FO_AMOUNT"] = DBNull.Value;
                        }
                        else
                        {
                            row["FO_AMOUNT"] = rdr["FO_AMOUNT"];
                        }
                        row["FO_REQUEST_CM_SEQ"] = rdr["FO_REQUEST_CM_SEQ"];
                        row["FO_REQUEST_CM_NAME"] = rdr["FO_REQUEST_CM_NAME"];
                        row["FO_ORG_SEQ"] = rdr["FO_ORG_SEQ"];
                        row["OM_DEPART_NAME"] = rdr["OM_DEPART_NAME"];
                        row["FO_ORG_GIFTER"] = rdr["FO_ORG_GIFTER"];
                        row["FO_CREDITOR_CM_SEQ"] = rdr["FO_CREDITOR_CM_SEQ"];
                        row["FO_CREDITOR_CM_NAME"] = rdr["FO_CREDITOR_CM_NAME"];
                        row["FO_ACCOUNT"] = rdr["FO_ACCOUNT"];
                        row["EXT_FO_ACCOUNT_FULL_TEXT"] = rdr["EXT_FO_ACCOUNT_FULL_TEXT"];
                        row["FO_COMMENT"] = rdr["FO_COMMENT"];
                        row["FO_USED"] = rdr["FO_USED"];
                        row["FO_DEELTED"] = rdr["FO_DEELTED"];
                        row["FO_ADD_VAR1"] = rdr["FO_ADD_VAR1"];
                        row["EXT_FO_ACCOUNT_FULL_TEXT"] = rdr["EXT_FO_ACCOUNT_FULL_TEXT"];
                        // Only rows made by NewRow are still Detached and need adding. Existing
                        // rows are already attached; assigning to an Unchanged row marks it
                        // Modified.
                        if (row.RowState == DataRowState.Detached)
                        {
                            artFillDataSet.Tables["FINANCE_EXPENSE"].Rows.Add(row);
                        }
                    }
                    // Commits only after every row has been read. The reader is closed afterwards
                    // if it is still open.
                    tran.Commit();
                    
                    if (!rdr.IsClosed)
                    {
                        rdr.Close();
                        rdr.Dispose();
                        rdr = null;
                    }

                }
                catch (Exception ex)
                {
                    // Rolls back, then rethrows with the same message. The outer catch wraps it
                    // again, so the caller sees the database-setting prefix followed by the
                    // original text.
                    tran.Rollback();
                    throw new Exception(ex.Message, ex);
                }

            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // Runs on success and failure alike, disposing both commands and closing the
                // connection if it is not already closed.
                if (cmd != null) { cmd.Dispose(); cmd = null; }
                if (cmdCnt != null) { cmdCnt.Dispose(); cmdCnt = null; }
                if (con != null) { if (con.State != System.Data.ConnectionState.Closed) con.Close(); con.Dispose(); con = null; }
            }
            return lRetVal;
        }

        /// <summary>
        /// Builds one INSERT from the row's columns and returns the FO_SEQ the database assigns, or
        /// -1 if none comes back. Fields and values are appended in matching order, so a column
        /// added to one builder must be added to the other at the same point.
        /// </summary>
        protected internal long mFinance_Expensee_Insert(DataRow argRow)
        {
            if (argRow == null)
            {
                throw new Exception("등록할 데이터가 없습니다.");
            }
            long lRetVal = -1;
            String strQuery1 = " INSERT INTO FINANCE_EXPENSE  ";
            String strQuery2 = " VALUES ";
            String strQueryReturn = " RETURNING FO_SEQ  ";

            // The separator is always " , " because FO_SEQ is written first; every later field and
            // value therefore starts with a comma.
            String strCommaOrEmpty = " , ";

            System.Text.StringBuilder sbFields = new System.Text.StringBuilder();
            System.Text.StringBuilder sbValues = new System.Text.StringBuilder();
            Dictionary<string, object> dicParams = new Dictionary<string, object>();

            // The key comes from the SEQ_FINANCE_EXPENSE sequence, not from the row. The RETURNING
            // clause hands it back to ExecuteScalar.
            sbFields.Append(" FO_SEQ ");
            sbValues.Append(" NEXT VALUE FOR SEQ_FINANCE_EXPENSE");

            sbFields.Append(strCommaOrEmpty + "FO_OUT_DATE");
            // FO_OUT_DATE is required: the next step casts it to DateTime, which throws if the
            // column holds DBNull.
            sbValues.Append(CommUtility.fDataDbDateToSqlValue(argRow["FO_OUT_DATE"], strCommaOrEmpty));

            sbFields.Append(", FO_OUT_COUNT ");
            // FO_OUT_COUNT is a per-date serial: the highest count already stored for that date
            // plus one, or 1 when the date has none. Example: stored counts 1, 2, 3 give 4; no
            // rows give COALESCE(NULL+1, 1) = 1. The subquery counts every row for the date,
            // whatever its FO_USED or FO_DEELTED value.
            sbValues
                .Append(", ( SELECT COALESCE(MAX(FO_OUT_COUNT)+1,1)  FROM FINANCE_EXPENSE WHERE FO_OUT_DATE = '" + ((DateTime)argRow["FO_OUT_DATE"]).ToString("yyyy-MM-dd") + "' )");
            
            // Timestamps are included only when CommUtility.fDataDbNullToEmpty returns false for
            // them; otherwise the column is left out and the table's own default or NULL applies.
            if (!CommUtility.fDataDbNullToEmpty(argRow["FO_REG_TIMESTAMP"]))
            {
                sbFields.Append(strCommaOrEmpty + "FO_REG_TIMESTAMP");
                sbValues.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["FO_REG_TIMESTAMP"], strCommaOrEmpty));
            }
            if (!CommUtility.fDataDbNullToEmpty(argRow["FO_MOD_TIMESTAMP"]))
            {
                sbFields.Append(strCommaOrEmpty + "FO_MOD_TIMESTAMP");
                sbValues.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["FO_MOD_TIMESTAMP"], strCommaOrEmpty));
            }

            sbFields.Append(strCommaOrEmpty + "FO_REG_CM_SEQ");
            // Numeric columns are turned into SQL text by the helper, which receives the separator
            // so its fragment joins the value list.
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_REG_CM_SEQ"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_REG_ADM_SEQ");
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_REG_ADM_SEQ"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_MOD_CM_SEQ");
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_MOD_CM_SEQ"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_MOD_ADM_SEQ");
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_MOD_ADM_SEQ"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_EXPENSE_TYPE");
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_EXPENSE_TYPE"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_PAY_TYPE");
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_PAY_TYPE"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_PAY_TYPE_COMMENT");
            // Free-text columns go in as named parameters rather than as built text.
            sbValues.Append(strCommaOrEmpty + "@FO_PAY_TYPE_COMMENT");
            dicParams["@FO_PAY_TYPE_COMMENT"] = argRow["FO_PAY_TYPE_COMMENT"];

            sbFields.Append(strCommaOrEmpty + "FO_AMOUNT");
            // The amount goes through the same integer helper as the sequence columns.
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_AMOUNT"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_REQUEST_CM_SEQ");
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_REQUEST_CM_SEQ"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_REQUEST_CM_NAME");
            sbValues.Append(strCommaOrEmpty + "@FO_REQUEST_CM_NAME");
            dicParams["@FO_REQUEST_CM_NAME"] = argRow["FO_REQUEST_CM_NAME"];

            sbFields.Append(strCommaOrEmpty + "FO_ORG_SEQ");
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_ORG_SEQ"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_ORG_GIFTER");
            sbValues.Append(strCommaOrEmpty + "@FO_ORG_GIFTER");
            dicParams["@FO_ORG_GIFTER"] = argRow["FO_ORG_GIFTER"];

            sbFields.Append(strCommaOrEmpty + "FO_CREDITOR_CM_SEQ");
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_CREDITOR_CM_SEQ"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_CREDITOR_CM_NAME");
            sbValues.Append(strCommaOrEmpty + "@FO_CREDITOR_CM_NAME");
            dicParams["@FO_CREDITOR_CM_NAME"] = argRow["FO_CREDITOR_CM_NAME"];

            sbFields.Append(strCommaOrEmpty + "FO_ACCOUNT");
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_ACCOUNT"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_ACCOUNT_NAME");
            sbValues.Append(strCommaOrEmpty + "@FO_ACCOUNT_NAME");
            // The account name and sub-level columns are written here, although the select above
            // reads only FO_ACCOUNT and builds the path text from the code table.
            dicParams["@FO_ACCOUNT_NAME"] = argRow["FO_ACCOUNT_NAME"];

            sbFields.Append(strCommaOrEmpty + "FO_ACCOUNT_SUB");
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_ACCOUNT_SUB"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_ACCOUNT_SUB_NAME");
            sbValues.Append(strCommaOrEmpty + "@FO_ACCOUNT_SUB_NAME");
            dicParams["@FO_ACCOUNT_SUB_NAME"] = argRow["FO_ACCOUNT_SUB_NAME"];

            sbFields.Append(strCommaOrEmpty + "FO_ACCOUNT_DSUB");
            sbValues.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_ACCOUNT_DSUB"], strCommaOrEmpty));

            sbFields.Append(strCommaOrEmpty + "FO_ACCOUNT_DSUB_NAME");
            sbValues.Append(strCommaOrEmpty + "@FO_ACCOUNT_DSUB_NAME");
            dicParams["@FO_ACCOUNT_DSUB_NAME"] = argRow["FO_ACCOUNT_DSUB_NAME"];
            

            sbFields.Append(strCommaOrEmpty + "FO_COMMENT");
            sbValues.Append(strCommaOrEmpty + "@FO_COMMENT");
            dicParams["@FO_COMMENT"] = argRow["FO_COMMENT"];

            // FO_USED is optional on insert. The select returns only records stored with FO_USED =
            // 1, so a row inserted without it depends on the table's default to appear there.
            if (!CommUtility.fDataDbNullToEmpty(argRow["FO_USED"]))
            {
                sbFields.Append(strCommaOrEmpty + "FO_USED");
                sbValues.Append(CommUtility.fDataDbBoolToSqlValue(argRow["FO_USED"], strCommaOrEmpty));
            }
            if (!CommUtility.fDataDbNullToEmpty(argRow["FO_DEELTED"]))
            {
                sbFields.Append(strCommaOrEmpty + "FO_DEELTED");
                sbValues.Append(CommUtility.fDataDbBoolToSqlValue(argRow["FO_DEELTED"], strCommaOrEmpty));
            }
            FbConnection con = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            // Final shape: INSERT INTO FINANCE_EXPENSE (fields) VALUES (values) RETURNING FO_SEQ.
            cmd.CommandText = String.Format("{0} ({1}) {2} ({3}) {4}", strQuery1, sbFields.ToString(), strQuery2, sbValues.ToString(), strQueryReturn);
            foreach (KeyValuePair<string, object> param in dicParams)
            {
                cmd.Parameters.AddWithValue(param.Key, param.Value);
            }
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);
                FbTransaction tran = con.BeginTransaction();
                cmd.Transaction = tran;
                try
                {
                    // Returns the RETURNING value. The unboxing cast succeeds only if the provider
                    // returns a boxed Int64; any other type throws and leads to the rollback
                    // below.
                    object obj = cmd.ExecuteScalar();
                    if (obj != null)
                    {
                        lRetVal = (long)obj;
                    }

                    // Commits only after the new key has been read.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (cmd != null) { cmd.Dispose(); cmd = null; }
                if (con != null) { if (con.State != System.Data.ConnectionState.Closed) con.Close(); con.Dispose(); con = null; }
            }


            return lRetVal;
        }

        /// <summary>
        /// Rewrites one existing record, found by FO_SEQ, from the row's columns and returns 1 once
        /// the statement has run and committed.
        /// </summary>
        protected internal long mFinance_Expenset_Update(DataRow argRow)
        {
            if (argRow == null)
            {
                throw new Exception("등록할 데이터가 없습니다.[E050030]");
            }
            // FO_SEQ must be present as a non-null, non-DBNull, non-blank value, since it is the
            // only key in the WHERE clause.
            if (argRow["FO_SEQ"] == null || argRow["FO_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["FO_SEQ"].ToString()))
            {
                throw new Exception("수정할 데이터가 부족합니다. [E050040]");
            }
            // Declared as int and widened to long on return; it is -1 only if no exception is
            // thrown and the assignment of 1 is never reached.
            int lRetVal = -1;
            String strQuery1 = " UPDATE FINANCE_EXPENSE SET ";
            System.Text.StringBuilder sbFields = new System.Text.StringBuilder();
            System.Text.StringBuilder sbCondi = new System.Text.StringBuilder();

            // Starts empty so the first assignment gets no leading comma; it is switched to " , "
            // right after.
            String strCommaOrEmpty = " ";
            Dictionary<string, object> dicParams = new Dictionary<string, object>();

            // If no record has this FO_SEQ, the statement changes nothing and the method still
            // returns 1, because the affected-row count is not read.
            sbCondi.Append(" WHERE (FO_SEQ = @FO_SEQ) ");
            dicParams["@FO_SEQ"] = argRow["FO_SEQ"];

            // These helper calls take the column name as well and return a "column = value"
            // fragment with the separator in front.
            sbFields.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["FO_MOD_TIMESTAMP"], "FO_MOD_TIMESTAMP", strCommaOrEmpty));
            strCommaOrEmpty = " , ";

            // FO_OUT_COUNT and FO_REG_TIMESTAMP are not in the SET list, so they keep their
            // inserted values; changing FO_OUT_DATE does not renumber FO_OUT_COUNT.
            sbFields.Append(CommUtility.fDataDbDateToSqlValue(argRow["FO_OUT_DATE"], "FO_OUT_DATE", strCommaOrEmpty));
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_REG_CM_SEQ"], "FO_REG_CM_SEQ", strCommaOrEmpty));
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_REG_ADM_SEQ"], "FO_REG_ADM_SEQ", strCommaOrEmpty));
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_MOD_CM_SEQ"], "FO_MOD_CM_SEQ", strCommaOrEmpty));
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_MOD_ADM_SEQ"], "FO_MOD_ADM_SEQ", strCommaOrEmpty));
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_EXPENSE_TYPE"], "FO_EXPENSE_TYPE", strCommaOrEmpty));
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_PAY_TYPE"], "FO_PAY_TYPE", strCommaOrEmpty));
            // Text columns are bound as parameters, the same as on insert.
            sbFields.Append(strCommaOrEmpty + "FO_PAY_TYPE_COMMENT = @FO_PAY_TYPE_COMMENT");
            dicParams["@FO_PAY_TYPE_COMMENT"] = argRow["FO_PAY_TYPE_COMMENT"];
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_AMOUNT"], "FO_AMOUNT", strCommaOrEmpty));
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_REQUEST_CM_SEQ"], "FO_REQUEST_CM_SEQ", strCommaOrEmpty));
            sbFields.Append(strCommaOrEmpty + "FO_REQUEST_CM_NAME = @FO_REQUEST_CM_NAME");
            dicParams["@FO_REQUEST_CM_NAME"] = argRow["FO_REQUEST_CM_NAME"];
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_ORG_SEQ"], "FO_ORG_SEQ", strCommaOrEmpty));
            sbFields.Append(strCommaOrEmpty + "FO_ORG_GIFTER = @FO_ORG_GIFTER");
            dicParams["@FO_ORG_GIFTER"] = argRow["FO_ORG_GIFTER"];
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_CREDITOR_CM_SEQ"], "FO_CREDITOR_CM_SEQ", strCommaOrEmpty));
            sbFields.Append(strCommaOrEmpty + "FO_CREDITOR_CM_NAME = @FO_CREDITOR_CM_NAME");
            dicParams["@FO_CREDITOR_CM_NAME"] = argRow["FO_CREDITOR_CM_NAME"];
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_ACCOUNT"], "FO_ACCOUNT", strCommaOrEmpty));
            sbFields.Append(strCommaOrEmpty + "FO_ACCOUNT_NAME = @FO_ACCOUNT_NAME");
            dicParams["@FO_ACCOUNT_NAME"] = argRow["FO_ACCOUNT_NAME"];
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_ACCOUNT_SUB"], "FO_ACCOUNT_SUB", strCommaOrEmpty));
            sbFields.Append(strCommaOrEmpty + "FO_ACCOUNT_SUB_NAME = @FO_ACCOUNT_SUB_NAME");
            dicParams["@FO_ACCOUNT_SUB_NAME"] = argRow["FO_ACCOUNT_SUB_NAME"];
            sbFields.Append(CommUtility.fDataDbIntToSqlValue(argRow["FO_ACCOUNT_DSUB"], "FO_ACCOUNT_DSUB", strCommaOrEmpty));
            sbFields.Append(strCommaOrEmpty + "FO_ACCOUNT_DSUB_NAME = @FO_ACCOUNT_DSUB_NAME");
            dicParams["@FO_ACCOUNT_DSUB_NAME"] = argRow["FO_ACCOUNT_DSUB_NAME"];
            sbFields.Append(strCommaOrEmpty + "FO_COMMENT = @FO_COMMENT");
            dicParams["@FO_COMMENT"] = argRow["FO_COMMENT"];
            // Both flags are always written here, unlike on insert where each is included only
            // when present.
            sbFields.Append(CommUtility.fDataDbBoolToSqlValue(argRow["FO_USED"], "FO_USED", strCommaOrEmpty));
            sbFields.Append(CommUtility.fDataDbBoolToSqlValue(argRow["FO_DEELTED"], "FO_DEELTED", strCommaOrEmpty));

            FbConnection con = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            // Final shape: UPDATE FINANCE_EXPENSE SET assignments WHERE (FO_SEQ = @FO_SEQ).
            cmd.CommandText = String.Format("{0} {1} {2} ", strQuery1, sbFields.ToString(), sbCondi.ToString());
            foreach (KeyValuePair<string, object> param in dicParams)
            {
                cmd.Parameters.AddWithValue(param.Key, param.Value);
            }
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);
                FbTransaction tran = con.BeginTransaction();
                cmd.Transaction = tran;
                try
                {
                    // Affected-row count is discarded; success is judged only by the absence of an
                    // exception.
                    cmd.ExecuteNonQuery();
                    tran.Commit();
                    lRetVal = 1;
                }
                catch (Exception ex)
                {
                    // Disposes and nulls cmd and con before rethrowing, so the null checks in
                    // finally skip them.
                    tran.Rollback();
                    cmd.Dispose(); cmd = null;
                    con.Close(); con.Dispose(); con = null;
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Adds the database-setting prefix to any failure, including the rethrow from the
                // inner catch.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (cmd != null) { cmd.Dispose(); cmd = null; }
                if (con != null) { if (con.State != System.Data.ConnectionState.Closed) con.Close(); con.Dispose(); con = null; }
            }

            return lRetVal;

        }

        #endregion
    }
}
