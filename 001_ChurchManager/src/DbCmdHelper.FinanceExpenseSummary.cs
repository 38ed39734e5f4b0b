/*
 * Fills a caller-supplied DataTable with expense totals read from the FINANCE_EXPENSE table. Each
 * method sums FO_AMOUNT over non-deleted expense rows but groups them differently: by account
 * name, by organization year, into a single grand total, by top-level account code and month, or
 * by organization, account name and year. Every method builds its SQL in a StringBuilder, adding
 * an optional filter and its FbParameter only when the argument is non-blank. It then opens a
 * fresh connection from dbConDataHelper, reads inside a transaction that is committed after the
 * last row, and copies each row into argDts by column name. Results come back only through that
 * table, and the command and connection are disposed in finally on every path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// 재정련 전용  지출 조회
        /// </summary>
        /// <param name="argDts"></param>
        /// <param name="argFilterYear"></param>
        /// <param name="argSearchDate"></param>
        /// <param name="argStartDate"></param>
        /// <param name="argEndDate"></param>
        /// <returns></returns>
        internal protected int mFinance_OutSumarry_AccountToDate(DataTable argDts, string argFilterYear, string argSearchDate, string argStartDate, string argEndDate)
        {
            // rtnResult is never reassigned, so the method returns -1 whenever it does not throw;
            // the caller gets its data only from the rows added to argDts.
            int rtnResult = -1;

            // A null table is rejected before any SQL is built or any connection is opened.
            if (argDts == null)
            {
                throw new Exception("가져올 데이터가 부족합니다.");
            }

            StringBuilder sbQry = new StringBuilder();
            List<FbParameter> qryParams = new List<FbParameter>();

            // Depth, sequence and year are selected as NULL only so that the row has the same
            // columns as the other summary tables; only the account name and the sum come from the
            // data. Only rows with FO_DEELTED = 0 are summed.
            sbQry.Append(" SELECT NULL AS TOT_DEPTH, NULL AS TOT_ACCOUNT_SEQ,  COALESCE(EXA.FO_ACCOUNT_NAME,'') AS TOT_ACCOUNT, NULL AS TOT_YEAR, SUM( COALESCE(EXA.FO_AMOUNT,0)) AS TOT_AMOUNT_SUM   ");
            sbQry.Append(" FROM FINANCE_EXPENSE EXA ");
            sbQry.Append(" WHERE EXA.FO_DEELTED = 0 ");

            // Every optional condition is appended after the fixed FO_DEELTED test, so each one
            // must start with AND to keep the WHERE clause valid.
            string strWhereKey = " AND ";

            // Compares only the year part of FO_OUT_DATE with the bound value; surrounding spaces
            // and any single quotes are stripped from the argument before it is bound.
            if (!string.IsNullOrWhiteSpace(argFilterYear))
            {
                sbQry.Append(strWhereKey + " EXTRACT( YEAR FROM EXA.FO_OUT_DATE ) = @FilterYear ");
                qryParams.Add(new FbParameter("@FilterYear", argFilterYear.Trim().Replace("'", "")));
            }

            // The same argument is tested twice, so only argSearchDate controls this exact-date
            // filter.
            if (!string.IsNullOrWhiteSpace(argSearchDate) || !string.IsNullOrWhiteSpace(argSearchDate))
            {
                // The exact-date test is wrapped in its own parentheses so it combines with the
                // range filter below as a separate AND term.
                sbQry.Append(strWhereKey + " ( ");
                sbQry.Append("EXA.FO_OUT_DATE = @SearchDate");
                qryParams.Add(new FbParameter("@SearchDate", argSearchDate.Trim().Replace("'", "")));
                sbQry.Append(" ) ");
                strWhereKey = " AND ";
            }

            // Either bound alone is enough to add the range: a start only gives "( EXA.FO_OUT_DATE
            // >= @StartDate )", and both give "( EXA.FO_OUT_DATE >= @StartDate AND EXA.FO_OUT_DATE
            // <= @EndDate )".
            if (!string.IsNullOrWhiteSpace(argStartDate) || !string.IsNullOrWhiteSpace(argEndDate))
            {
                // strDateKey stays empty when there is no start bound, so an end-only range does
                // not begin with a dangling AND inside the parentheses.
                string strDateKey = "";
                sbQry.Append(strWhereKey + " ( ");
                if (!string.IsNullOrWhiteSpace(argStartDate))
                {
                    sbQry.Append("EXA.FO_OUT_DATE >= @StartDate");
                    qryParams.Add(new FbParameter("@StartDate", argStartDate.Trim().Replace("'", "")));

                    strDateKey = " AND ";
                }
                if (!string.IsNullOrWhiteSpace(argEndDate))
                {
                    sbQry.Append(string.Format("{0}EXA.FO_OUT_DATE <= @EndDate", strDateKey));
                    qryParams.Add(new FbParameter("@EndDate", argEndDate.Trim().Replace("'", "")));
                }
                sbQry.Append(" ) ");
            }

            // Grouping on the raw account name yields one row per distinct FO_ACCOUNT_NAME; rows
            // with a NULL name form one group, which the COALESCE in the SELECT shows as an empty
            // string.
            sbQry.Append(" GROUP BY  EXA.FO_ACCOUNT_NAME  ORDER BY EXA.FO_ACCOUNT_NAME ");


            // The command and its parameters are prepared before the try block, so each @ name in
            // the SQL text has a matching FbParameter before execution.
            FbConnection fbConn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = fbConn.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sbQry.ToString();
            foreach (FbParameter qryParam in qryParams)
            {
                cmd.Parameters.Add(qryParam);
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(fbConn, this.dbConDataHelper.databaseServerType);

                // The read runs inside a transaction that is committed only after every row has
                // been copied into argDts.
                FbTransaction txn = fbConn.BeginTransaction();
                cmd.Transaction = txn;

                try
                {
                    FbDataReader rdr = cmd.ExecuteReader();

                    while (rdr.Read())
                    {

                        // Groups whose sum is NULL or whose text form is exactly "0" are skipped,
                        // so accounts with no net spending do not appear in the table.
                        if (rdr["TOT_AMOUNT_SUM"] != null && rdr["TOT_AMOUNT_SUM"] != System.DBNull.Value && rdr["TOT_AMOUNT_SUM"].ToString() != "0")
                        {
                            DataRow dr = argDts.NewRow();

                            // TOT_DEPTH_NX is 0 for a NULL, blank, 0 or 1 depth and otherwise four
                            // times the depth, so a depth of 3 gives 12. Because this query
                            // selects TOT_DEPTH as NULL, every row here gets 0.
                            if (rdr["TOT_DEPTH"] == null || rdr["TOT_DEPTH"] == System.DBNull.Value || string.IsNullOrWhiteSpace(rdr["TOT_DEPTH"].ToString()) || rdr["TOT_DEPTH"].ToString() == "0" || rdr["TOT_DEPTH"].ToString() == "1")
                            {
                                dr["TOT_DEPTH_NX"] = 0;
                            }
                            else
                            {
                                dr["TOT_DEPTH_NX"] = (int.Parse(rdr["TOT_DEPTH"].ToString()) * 4);
                            }

                            // Values are copied by column name, so argDts must already define
                            // TOT_DEPTH_NX, TOT_DEPTH, TOT_ACCOUNT_SEQ, TOT_ACCOUNT, TOT_YEAR and
                            // TOT_AMOUNT_SUM. A missing column makes the DataRow indexer throw,
                            // which leads to the rollback below.
                            dr["TOT_DEPTH"] = rdr["TOT_DEPTH"];
                            dr["TOT_ACCOUNT_SEQ"] = rdr["TOT_ACCOUNT_SEQ"];
                            dr["TOT_ACCOUNT"] = rdr["TOT_ACCOUNT"];
                            dr["TOT_YEAR"] = rdr["TOT_YEAR"];
                            dr["TOT_AMOUNT_SUM"] = rdr["TOT_AMOUNT_SUM"];
                            argDts.Rows.Add(dr);
                        }
                    }
                    txn.Commit();


                    if (!rdr.IsClosed)
                    {
                        rdr.Close();
                        rdr.Dispose();
                        rdr = null;
                    }
                }
                catch (Exception ex)
                {
                    // Rolls back the read transaction and rethrows with the same message, keeping
                    // the original exception as the inner exception.
                    txn.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Catches both a failure to open the connection and the rethrow from the inner
                // catch. The original message is prefixed with a fixed text, so an error from the
                // reader gets that prefix once.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // Runs on success and on failure: the command is disposed first, then the
                // connection is closed if still open and disposed, so nothing is kept between
                // calls.
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                if (fbConn != null)
                {
                    if (fbConn.State != ConnectionState.Closed)
                    {
                        fbConn.Close();
                    }
                    fbConn.Dispose();
                    fbConn = null;
                }
            }

            return rtnResult;
        }


        /// <summary>
        /// 기관 별 전체 지출 조회  검색에 가까운 지출
        /// </summary>
        /// <param name="argDts"></param>
        /// <param name="argOrganType"></param>
        /// <param name="argFilterYear"></param>
        /// <param name="argStartDate"></param>
        /// <param name="argEndDate"></param>
        /// <param name="argOrganSeq"></param>
        /// <returns></returns>
        internal protected int mFinance_Out_Depart_Sumarry_TotalToYear(DataTable argDts, string argOrganType, string argFilterYear, string argStartDate, string argEndDate, string argOrganSeq)
        {
            // Always -1 on return; rows are delivered through argDts.
            int rtnResult = -1;

            if (argDts == null)
            {
                throw new Exception("가져올 데이터가 부족합니다.");
            }

            StringBuilder sbQry = new StringBuilder();
            List<FbParameter> qryParams = new List<FbParameter>();

            // Starting from ORGANIZATION_MASTER and left-joining expenses means organizations
            // without matching expenses still count. They contribute 0 because COALESCE turns the
            // missing amount into 0 before SUM.
            sbQry.Append(" SELECT SUM( COALESCE(EXA.FO_AMOUNT,0)) AS TOT_AMOUNT_SUM ");
            sbQry.Append(" FROM ORGANIZATION_MASTER GM ");
            sbQry.Append("     LEFT OUTER JOIN FINANCE_EXPENSE EXA ON ( GM.OM_SEQ = EXA.FO_ORG_SEQ AND EXA.FO_DEELTED = 0 ");

            // The date range is placed inside the ON clause rather than the WHERE clause. It
            // limits which expenses are joined without removing organizations that have no expense
            // in the range.
            if (!string.IsNullOrWhiteSpace(argStartDate) || !string.IsNullOrWhiteSpace(argEndDate))
            {
                string strDateKey = "";
                sbQry.Append(" AND ( ");
                if (!string.IsNullOrWhiteSpace(argStartDate))
                {
                    sbQry.Append("EXA.FO_OUT_DATE >= @StartDate");
                    qryParams.Add(new FbParameter("@StartDate", argStartDate.Trim().Replace("'", "")));

                    strDateKey = " AND ";
                }
                if (!string.IsNullOrWhiteSpace(argEndDate))
                {
                    sbQry.Append(string.Format("{0}EXA.FO_OUT_DATE <= @EndDate", strDateKey));
                    qryParams.Add(new FbParameter("@EndDate", argEndDate.Trim().Replace("'", "")));
                }
                sbQry.Append(" ) ");
            }
            // Closes the join condition's parenthesis whether or not a date range was inserted, so
            // the ON clause is balanced in both cases.
            sbQry.Append(" ) ");
            // Deleted departments are excluded after the join, so their expenses never reach the
            // sum.
            sbQry.Append(" WHERE GM.OM_IS_DELETED_DEPART = 0 ");

            // The group code, year and organization filters act on ORGANIZATION_MASTER columns, so
            // they choose which organizations take part rather than which expense rows do.
            if (argOrganType != null && !string.IsNullOrWhiteSpace(argOrganType))
            {
                sbQry.Append(" AND GM.OM_GROUP_CD_FK = @OrganType");
                qryParams.Add(new FbParameter("@OrganType", argOrganType.Trim().Replace("'", "")));
            }

            if (argFilterYear != null && !string.IsNullOrWhiteSpace(argFilterYear))
            {
                sbQry.Append(" AND GM.OM_YEAR = @FilterYear");
                qryParams.Add(new FbParameter("@FilterYear", argFilterYear.Trim().Replace("'", "")));
            }

            if (argOrganSeq != null && !string.IsNullOrWhiteSpace(argOrganSeq))
            {
                sbQry.Append(" AND GM.OM_SEQ = @OrganSeq");
                qryParams.Add(new FbParameter("@OrganSeq", argOrganSeq.Trim().Replace("'", "")));
            }


            // Produces one total per organization year. For example, two matching organizations in
            // the same year with expenses of 100 and 250 give a single row of 350; without a year
            // filter, each distinct OM_YEAR gets its own row.
            sbQry.Append(" GROUP BY GM.OM_YEAR ");


            FbConnection fbConn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = fbConn.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sbQry.ToString();
            foreach (FbParameter qryParam in qryParams)
            {
                cmd.Parameters.Add(qryParam);
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(fbConn, this.dbConDataHelper.databaseServerType);

                FbTransaction txn = fbConn.BeginTransaction();
                cmd.Transaction = txn;

                try
                {
                    FbDataReader rdr = cmd.ExecuteReader();

                    while (rdr.Read())
                    {

                        // Only the amount comes from the query; the account and year columns are
                        // set to DBNull, so argDts needs those four columns.
                        DataRow drow = argDts.NewRow();

                        drow["TOT_ACCOUNT_SEQ"] = System.DBNull.Value;
                        drow["TOT_ACCOUNT"] = System.DBNull.Value;
                        drow["TOT_YEAR"] = System.DBNull.Value;
                        drow["TOT_AMOUNT_SUM"] = rdr["TOT_AMOUNT_SUM"];

                        argDts.Rows.Add(drow);
                    }
                    txn.Commit();


                    if (!rdr.IsClosed)
                    {
                        rdr.Close();
                        rdr.Dispose();
                        rdr = null;
                    }
                }
                catch (Exception ex)
                {
                    txn.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                if (fbConn != null)
                {
                    if (fbConn.State != ConnectionState.Closed)
                    {
                        fbConn.Close();
                    }
                    fbConn.Dispose();
                    fbConn = null;
                }
            }

            return rtnResult;
        }

        /// <summary>
        /// 지출 합계 구하기
        /// </summary>
        /// <param name="argDts"></param>
        /// <param name="argFilterYear"></param>
        /// <param name="argStartDate"></param>
        /// <param name="argEndDate"></param>
        /// <returns></returns>
        internal protected int mFinance_Out_Sumarry_TotalToYear(DataTable argDts, string argFilterYear, string argStartDate, string argEndDate, string argAccountName1)
        {
            // Always -1 on return; the single total is written into argDts.
            int rtnResult = -1;

            if (argDts == null)
            {
                throw new Exception("가져올 데이터가 부족합니다.");
            }

            StringBuilder sbQry = new StringBuilder();
            List<FbParameter> qryParams = new List<FbParameter>();

            // The SELECT has an aggregate and no GROUP BY, so exactly one row comes back. If no
            // expense row matches, SUM returns NULL and TOT_AMOUNT_SUM is stored as DBNull rather
            // than 0.
            sbQry.Append(" SELECT SUM( COALESCE(EXA.FO_AMOUNT,0)) AS TOT_AMOUNT_SUM ");
            sbQry.Append(" FROM FINANCE_EXPENSE EXA ");
            // As a left join with the deleted-department test in its ON clause, it keeps expense
            // rows that have no matching non-deleted organization in the total.
            sbQry.Append("     LEFT OUTER JOIN ORGANIZATION_MASTER GM ON ( EXA.FO_ORG_SEQ = GM.OM_SEQ AND GM.OM_IS_DELETED_DEPART = 0) ");
            sbQry.Append(" WHERE EXA.FO_DEELTED = 0 ");
            // The year is matched against the year part of the expense date, not against an
            // organization year.
            if (argFilterYear != null && !string.IsNullOrWhiteSpace(argFilterYear))
            {
                sbQry.Append(" AND  EXTRACT( YEAR FROM EXA.FO_OUT_DATE ) = @FilterYear");
                qryParams.Add(new FbParameter("@FilterYear", argFilterYear.Trim().Replace("'", "")));
            }

            // The same range building as elsewhere: a start only gives "( EXA.FO_OUT_DATE >=
            // @StartDate )" and an end only gives "( EXA.FO_OUT_DATE <= @EndDate )".
            if (!string.IsNullOrWhiteSpace(argStartDate) || !string.IsNullOrWhiteSpace(argEndDate))
            {
                string strDateKey = "";
                sbQry.Append(" AND ( ");
                if (!string.IsNullOrWhiteSpace(argStartDate))
                {
                    sbQry.Append("EXA.FO_OUT_DATE >= @StartDate");
                    qryParams.Add(new FbParameter("@StartDate", argStartDate.Trim().Replace("'", "")));

                    strDateKey = " AND ";
                }
                if (!string.IsNullOrWhiteSpace(argEndDate))
                {
                    sbQry.Append(string.Format("{0}EXA.FO_OUT_DATE <= @EndDate", strDateKey));
                    qryParams.Add(new FbParameter("@EndDate", argEndDate.Trim().Replace("'", "")));
                }
                sbQry.Append(" ) ");
            }

            // The emptiness test runs on the cleaned value, so an account name made only of spaces
            // and single quotes, such as "''", counts as absent and adds no filter.
            if (argAccountName1 != null && !string.IsNullOrWhiteSpace(argAccountName1.Trim().Replace("'", "")))
            {
                sbQry.Append(" AND  EXA.FO_ACCOUNT_NAME = @AccountName");
                qryParams.Add(new FbParameter("@AccountName", argAccountName1.Trim().Replace("'", "")));
            }

            FbConnection fbConn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = fbConn.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sbQry.ToString();
            foreach (FbParameter qryParam in qryParams)
            {
                cmd.Parameters.Add(qryParam);
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(fbConn, this.dbConDataHelper.databaseServerType);

                FbTransaction txn = fbConn.BeginTransaction();
                cmd.Transaction = txn;

                try
                {
                    FbDataReader rdr = cmd.ExecuteReader();

                    while (rdr.Read())
                    {

                        // Runs once for the single aggregate row; only the amount is taken from
                        // the reader.
                        DataRow drow = argDts.NewRow();

                        drow["TOT_ACCOUNT_SEQ"] = System.DBNull.Value;
                        drow["TOT_ACCOUNT"] = System.DBNull.Value;
                        drow["TOT_YEAR"] = System.DBNull.Value;
                        drow["TOT_AMOUNT_SUM"] = rdr["TOT_AMOUNT_SUM"];

                        argDts.Rows.Add(drow);
                    }
                    txn.Commit();


                    if (!rdr.IsClosed)
                    {
                        rdr.Close();
                        rdr.Dispose();
                        rdr = null;
                    }
                }
                catch (Exception ex)
                {
                    txn.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                if (fbConn != null)
                {
                    if (fbConn.State != ConnectionState.Closed)
                    {
                        fbConn.Close();
                    }
                    fbConn.Dispose();
                    fbConn = null;
                }
            }

            return rtnResult;
        }

        /// <summary>
        /// 금액 합계를 계정월 별로 산출
        /// </summary>
        /// <param name="argDts"></param>
        /// <param name="argFilterYear"></param>
        /// <returns></returns>
        internal protected int mFinance_Out_Sumarry_MonthToYear(DataTable argDts, string argFilterYear)
        {
            // Always -1 on return; one row per listed account is written into argDts.
            int rtnResult = -1;

            if (argDts == null)
            {
                throw new Exception("가져올 데이터가 부족합니다.");
            }

            // Cleans the year once here, so the query below can bind it directly.
            if (argFilterYear != null && !string.IsNullOrWhiteSpace(argFilterYear))
            {
                argFilterYear = argFilterYear.Trim().Replace("'", "");
            }

            StringBuilder sbQry = new StringBuilder();
            List<FbParameter> qryParams = new List<FbParameter>();

            // The CTE groups used expense rows (fo_used = 1) by the parent code cd_d1 of their
            // account code and by year, and each mN column sums only the amounts dated in month N.
            // For example, 100 and 40 in January plus 60 in February give m1 = 140, m2 = 60 and
            // tot_amount_sum = 200.
            sbQry.Append(@"
with cte_sum as (
        select
             ccm.cd_d1 as m_d1, extract(year from fo.fo_out_date) tot_year
            ,sum(coalesce(fo.fo_amount, 0) ) as tot_amount_sum
            ,sum((case extract(month from fo.fo_out_date) when 1 then coalesce(fo.fo_amount,0) else 0 end)) as m1
            ,sum((case extract(month from fo.fo_out_date) when 2 then coalesce(fo.fo_amount,0) else 0 end)) as m2
            ,sum((case extract(month from fo.fo_out_date) when 3 then coalesce(fo.fo_amount,0) else 0 end)) as m3
            ,sum((case extract(month from fo.fo_out_date) when 4 then coalesce(fo.fo_amount,0) else 0 end)) as m4
            ,sum((case extract(month from fo.fo_out_date) when 5 then coalesce(fo.fo_amount,0) else 0 end)) as m5
            ,sum((case extract(month from fo.fo_out_date) when 6 then coalesce(fo.fo_amount,0) else 0 end)) as m6
            ,sum((case extract(month from fo.fo_out_date) when 7 then coalesce(fo.fo_amount,0) else 0 end)) as m7
            ,sum((case extract(month from fo.fo_out_date) when 8 then coalesce(fo.fo_amount,0) else 0 end)) as m8
            ,sum((case extract(month from fo.fo_out_date) when 9 then coalesce(fo.fo_amount,0) else 0 end)) as m9
            ,sum((case extract(month from fo.fo_out_date) when 10 then coalesce(fo.fo_amount,0) else 0 end)) as m10
            ,sum((case extract(month from fo.fo_out_date) when 11 then coalesce(fo.fo_amount,0) else 0 end)) as m11
            ,sum((case extract(month from fo.fo_out_date) when 12 then coalesce(fo.fo_amount,0) else 0 end)) as m12
        from finance_expense fo
            left outer join christ_code ccm on (fo.fo_account = ccm.cd_seq)
            left outer join christ_code cca on (ccm.cd_d1 = cca.cd_seq)
        where fo_deelted = 0 and fo_used = 1 ");

            // The year filter is applied inside the CTE, so it limits the sums but not the list of
            // accounts produced by the outer query.
            if (!string.IsNullOrWhiteSpace(argFilterYear))
            {
                sbQry.Append(" and extract(year from fo.fo_out_date)= @FilterYear ");
                qryParams.Add(new FbParameter("@FilterYear", argFilterYear));
            }

            // The outer query lists every non-deleted code in group 20 whose tree depth is NULL or
            // 1, ordered by cd_sort_no. The left join means accounts without expenses still
            // appear, with zero sums and a NULL year. Without a year filter, an account with
            // expenses in two years appears once per year.
            sbQry.Append(@"
        group by ccm.cd_d1, extract(year from fo.fo_out_date)
    )

select a.cd_seq tot_account_seq, a.cd_text tot_account, b.tot_year tot_year, coalesce(b.tot_amount_sum,0) tot_amount_sum, 
    coalesce(b.m1,0) m1, coalesce(b.m2,0) m2, coalesce(b.m3,0) m3, coalesce(b.m4,0) m4, coalesce(b.m5,0) m5, coalesce(b.m6,0) m6, coalesce(b.m7,0) m7,
    coalesce(b.m8,0) m8, coalesce(b.m9,0) m9, coalesce(b.m10,0) m10, coalesce(b.m11,0) m11, coalesce(b.m12,0) m12
from christ_code a
    left join cte_sum b on (a.cd_seq =  b.m_d1)
where a.cd_deleted = 0 and a.cd_cdd_fk = 20 and (a.cd_tree_depth is null or a.cd_tree_depth = 1) 
order by a.cd_sort_no ");

            FbConnection fbConn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = fbConn.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sbQry.ToString();
            foreach (FbParameter qryParam in qryParams)
            {
                cmd.Parameters.Add(qryParam);
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(fbConn, this.dbConDataHelper.databaseServerType);

                FbTransaction txn = fbConn.BeginTransaction();
                cmd.Transaction = txn;

                try
                {
                    FbDataReader rdr = cmd.ExecuteReader();

                    while (rdr.Read())
                    {

                        DataRow dr = argDts.NewRow();

                        // The reader's tot_year and tot_account are stored under the table's
                        // OM_YEAR and FO_ACCOUNT_NAME. So argDts must have those columns plus
                        // TOT_AMOUNT_SUM and m1 to m12.
                        dr["OM_YEAR"] = rdr["tot_year"];
                        dr["FO_ACCOUNT_NAME"] = rdr["tot_account"];

                        dr["TOT_AMOUNT_SUM"] = rdr["tot_amount_sum"];
                        dr["m1"] = rdr["m1"];
                        dr["m2"] = rdr["m2"];
                        dr["m3"] = rdr["m3"];
                        dr["m4"] = rdr["m4"];
                        dr["m5"] = rdr["m5"];
                        dr["m6"] = rdr["m6"];
                        dr["m7"] = rdr["m7"];
                        dr["m8"] = rdr["m8"];
                        dr["m9"] = rdr["m9"];
                        dr["m10"] = rdr["m10"];
                        dr["m11"] = rdr["m11"];
                        dr["m12"] = rdr["m12"];

                        argDts.Rows.Add(dr);
                    }
                    txn.Commit();


                    if (!rdr.IsClosed)
                    {
                        rdr.Close();
                        rdr.Dispose();
                        rdr = null;
                    }
                }
                catch (Exception ex)
                {
                    txn.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                if (fbConn != null)
                {
                    if (fbConn.State != ConnectionState.Closed)
                    {
                        fbConn.Close();
                    }
                    fbConn.Dispose();
                    fbConn = null;
                }
            }

            return rtnResult;
        }

        /// <summary>
        /// 계정 별 합계 조회
        /// </summary>
        /// <param name="argDts"></param>
        /// <param name="argOrganType"></param>
        /// <param name="argFilterYear"></param>
        /// <param name="argStartDate"></param>
        /// <param name="argEndDate"></param>
        /// <param name="argOrganSeq"></param>
        /// <returns></returns>
        internal protected int mFinance_Out_Sumarry_AccountToYear(DataTable argDts, string argOrganType, string argFilterYear, string argStartDate, string argEndDate, string argOrganSeq, bool? argIsOrganPay = null, bool? argIsOrgNone =null)
        {
            // Always -1 on return; grouped totals are added to argDts.
            int rtnResult = -1;

            if (argDts == null)
            {
                throw new Exception("가져올 데이터가 부족합니다.");
            }


            // Any non-null year is cleaned, so a whitespace-only year becomes an empty string and
            // the year filter below is skipped.
            if (argFilterYear != null)
            {
                argFilterYear = argFilterYear.Trim().Replace("'", "");
            }

            StringBuilder sbQry = new StringBuilder();
            List<FbParameter> qryParams = new List<FbParameter>();
            

            // The column named TOT_ACCOUNT_SEQ carries the expense's organization sequence
            // FO_ORG_SEQ, not an account code.
            sbQry.Append(" SELECT EXA.FO_ORG_SEQ AS TOT_ACCOUNT_SEQ, ");
            sbQry.Append(" EXA.FO_ACCOUNT_NAME AS TOT_ACCOUNT,");
            sbQry.Append(" EXTRACT( YEAR FROM EXA.FO_OUT_DATE ) AS TOT_YEAR, ");
            sbQry.Append(" SUM( COALESCE(EXA.FO_AMOUNT,0)) AS TOT_AMOUNT_SUM ");
            sbQry.Append(" FROM FINANCE_EXPENSE EXA WHERE EXA.FO_DEELTED = 0");

            // The year is matched against the year part of the expense date.
            if (argFilterYear != null && !string.IsNullOrWhiteSpace(argFilterYear))
            {
                sbQry.Append("  AND EXTRACT( YEAR FROM EXA.FO_OUT_DATE ) = @FilterYear ");
                qryParams.Add(new FbParameter("@FilterYear", argFilterYear));
            }
            
            // The organization sequence is cleaned only when present and is then matched exactly
            // against FO_ORG_SEQ.
            if (argOrganSeq != null && !string.IsNullOrWhiteSpace(argOrganSeq))
            {
                argOrganSeq = argOrganSeq.Trim().Replace("'", "");
                sbQry.Append(" AND EXA.FO_ORG_SEQ = @OrganSeq ");
                qryParams.Add(new FbParameter("@OrganSeq", argOrganSeq));
            }


            // Produces one row per organization, account name and expense year. For example,
            // expenses of 70 and 30 for the same organization and account in one year become a
            // single row of 100. With no ORDER BY, rows arrive in whatever order the database
            // returns.
            sbQry.Append(" GROUP BY EXA.FO_ORG_SEQ, ");
            sbQry.Append(" EXA.FO_ACCOUNT_NAME, ");
            sbQry.Append(" EXTRACT( YEAR FROM EXA.FO_OUT_DATE ) ");

            FbConnection fbConn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = fbConn.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sbQry.ToString();
            foreach (FbParameter qryParam in qryParams)
            {
                cmd.Parameters.Add(qryParam);
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(fbConn, this.dbConDataHelper.databaseServerType);

                FbTransaction txn = fbConn.BeginTransaction();
                cmd.Transaction = txn;

                try
                {
                    FbDataReader rdr = cmd.ExecuteReader();

                    while (rdr.Read())
                    {

                        // The four selected columns are copied one to one, so argDts needs
                        // TOT_ACCOUNT_SEQ, TOT_ACCOUNT, TOT_YEAR and TOT_AMOUNT_SUM.
                        DataRow drow = argDts.NewRow();

                        drow["TOT_ACCOUNT_SEQ"] = rdr["TOT_ACCOUNT_SEQ"];
                        drow["TOT_ACCOUNT"] = rdr["TOT_ACCOUNT"];
                        drow["TOT_YEAR"] = rdr["TOT_YEAR"];
                        drow["TOT_AMOUNT_SUM"] = rdr["TOT_AMOUNT_SUM"];

                        argDts.Rows.Add(drow);
                    }
                    txn.Commit();


                    if (!rdr.IsClosed)
                    {
                        rdr.Close();
                        rdr.Dispose();
                        rdr = null;
                    }
                }
                catch (Exception ex)
                {
                    txn.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                if (fbConn != null)
                {
                    if (fbConn.State != ConnectionState.Closed)
                    {
                        fbConn.Close();
                    }
                    fbConn.Dispose();
                    fbConn = null;
                }
            }

            return rtnResult;
        }
    }
}
