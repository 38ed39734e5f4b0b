/*
 * Reads expense and income statistics from a Firebird database into a DataTable the caller passes
 * in, reading from finance_expense and finance_import. Each method first rejects a null table and
 * builds its SQL, either as fixed text with typed parameters or by adding filter fragments to a
 * StringBuilder. It then takes a connection from dbConDataHelper, opens it through CommUtility,
 * runs the query inside a transaction and appends one DataRow per result row. The table must
 * already define TOT_ACCOUNT_SEQ, TOT_ACCOUNT, TOT_YEAR and TOT_AMOUNT_SUM, and m1 to m12 for the
 * monthly view. Errors are rethrown wrapped twice, and a finally block disposes the command and
 * closes the connection whether the query succeeds or fails.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using DevExpress.Xpf.Grid;

using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// 재정(지출) 통계 리스트를 가져욤
        /// </summary>
        /// <param name="argDts"></param>
        /// <param name="argStartDate"></param>
        /// <param name="argEndDate"></param>
        /// <returns></returns>
        protected internal int mFinance_Expense_Summary_PeriodDate(System.Data.DataTable argDts, DateTime argStartDate, DateTime argEndDate)
        {
            // result is not reassigned below, so a normal return gives -1; the rows appended to
            // argDts are the real output.
            int result = -1;

            // A null table is rejected before any connection is taken, so nothing needs cleanup on
            // this path.
            if (argDts == null)
            {
                throw new System.Exception("가져올 데이터가 부족합니다.");
            }

            // The object from dbConDataHelper is cast to FbConnection; this method's finally block
            // closes and disposes it.
            FbConnection sqlConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            {
                // The command is created before the try block below, so an error in creating it
                // gets neither the wrapping nor the cleanup of that block.
                FbCommand sqlCmd = sqlConn.CreateCommand();
                {
                    sqlCmd.CommandType = CommandType.Text;
                    // The CTE sums fo_amount per parent code. fo_account joins to its christ_code
                    // row, and that row's cd_d1 is the grouping key. coalesce turns a NULL amount
                    // into 0, so amounts 100, NULL and 50 under one parent give 150. Only rows
                    // with fo_deelted = 0 and fo_used = 1 inside the inclusive date range count.
                    // The outer query joins the parent code again for its cd_text and sorts by its
                    // cd_sort_no. Accounts with no cd_d1 fall into a single NULL group whose
                    // account text is NULL.
                    sqlCmd.CommandText = @"
with fo_summary as (
    select sum(coalesce(fo_amount,0)) as total_amount, ccm.cd_d1 as cd_d1
    from finance_expense fo
        left outer join christ_code ccm on (fo.fo_account = ccm.cd_seq)
        left outer join christ_code cca on (ccm.cd_d1 = cca.cd_seq )
    where fo_deelted = 0 and fo_used = 1 and ( fo_out_date >= @fo_out_date_start and fo_out_date <= @fo_out_date_end )
    group by ccm.cd_d1
)
select fo.total_amount as tot_amount_sum, cca.cd_text as tot_account
from fo_summary fo
    left outer join christ_code cca on (fo.cd_d1 = cca.cd_seq )
order by cca.cd_sort_no
";
                    

                    // Both bounds are sent as yyyy-MM-dd text, so any time of day in argStartDate
                    // or argEndDate is dropped before the comparison, and both ends of the range
                    // are inclusive.
                    sqlCmd.Parameters.Add("@fo_out_date_start", FbDbType.VarChar).Value = argStartDate.ToString("yyyy-MM-dd");
                    sqlCmd.Parameters.Add("@fo_out_date_end", FbDbType.VarChar).Value = argEndDate.ToString("yyyy-MM-dd");
                    
                
                    #region [ 문서정보 저장 ]
                    try
                    {
                        
                        // Opening goes through CommUtility with the configured server type. If it
                        // fails, control reaches the outer catch and the error gets the
                        // database-settings prefix.
                        CommUtility.fOpen_mSystem_DbConnect(sqlConn, dbConDataHelper.databaseServerType);

                        
                        
                        // The command is bound to this transaction before it executes. The
                        // transaction is committed after reading, even though the query only
                        // reads.
                        FbTransaction sTran = sqlConn.BeginTransaction();
                        {
                            sqlCmd.Transaction = sTran;

                            try
                            {
                                FbDataReader sdr = sqlCmd.ExecuteReader();
                                {
                                    while (sdr.Read())
                                    {
                                        // Each result row becomes a new row appended to argDts.
                                        // Existing rows are kept, so two calls on the same table
                                        // list every group twice.
                                        DataRow row = argDts.NewRow();
                                        // This summary carries no account key and no year, so
                                        // those two columns are filled with DBNull.
                                        row["TOT_ACCOUNT_SEQ"] = DBNull.Value;
                                        row["TOT_ACCOUNT"] = sdr["tot_account"];
                                        row["TOT_YEAR"] = DBNull.Value;
                                        row["TOT_AMOUNT_SUM"] = sdr["tot_amount_sum"];
                                        argDts.Rows.Add(row);
                                    }

                                    // Commit comes before the reader is closed. If Read or a
                                    // column copy throws, the catch rolls back instead and the
                                    // commit is never reached.
                                    sTran.Commit();
                                    if (sdr.IsClosed == false)
                                    {
                                        sdr.Close();
                                        sdr.Dispose();
                                        sdr = null;
                                    }
                                }

                            }
                            catch (System.Exception ex)
                            {
                                // The rollback runs before the rethrow. The new exception keeps
                                // the original message and is caught again by the outer catch, so
                                // callers see that message behind the database-settings prefix.
                                sTran.Rollback();
                                throw new System.Exception(ex.Message, ex);
                            }
                        }
                        
                        
                    }
                    catch (System.Exception ex)
                    {
                        // Every failure inside the try gets this database-settings prefix,
                        // including query and column errors, not only connection problems. The
                        // original exception stays reachable as InnerException.
                        throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
                    }
                    finally
                    {
                        // Runs after success and after failure. Setting the locals to null has no
                        // effect outside this method.
                        if (sqlCmd != null)
                        {
                            sqlCmd.Dispose();
                            sqlCmd = null;
                        }

                        if (sqlConn != null)
                        {
                            // Close is called only when the connection is not already closed;
                            // Dispose follows in either case.
                            if (sqlConn.State != ConnectionState.Closed)
                            {
                                sqlConn.Close();
                            }
                            sqlConn.Dispose();
                            sqlConn = null;
                        }
                    }
                    #endregion
                }
            }
            return result;
        }


        /// <summary>
        /// 재정(수입) 통계 리스트를 가져욤
        /// </summary>
        /// <param name="argDts"></param>
        /// <param name="argStartDate"></param>
        /// <param name="argEndDate"></param>
        /// <returns></returns>
        protected internal int mFinance_Import_Summary_PeriodDate(System.Data.DataTable argDts, ImportType argImportType, DateTime argStartDate, DateTime argEndDate)
        {
            // As in the expense summary, result stays -1 and the rows added to argDts are the
            // output.
            int result = -1;

            if (argDts == null)
            {
                throw new System.Exception("가져올 데이터가 부족합니다.");
            }

            FbConnection sqlConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            {
                FbCommand sqlCmd = sqlConn.CreateCommand();
                {
                    sqlCmd.CommandType = CommandType.Text;
                    // Same shape as the expense CTE, applied to finance_import. It sums fi_amount
                    // per parent code cd_d1 for rows with fi_deelted = 0, fi_used = 1, the given
                    // fi_import_type and fi_in_date inside the inclusive range. Each group is
                    // labelled with the parent code's cd_text, in cd_sort_no order.
                    sqlCmd.CommandText = @"
    with fi_summary as (
        select sum(coalesce(fi_amount,0)) as total_amount, ccm.cd_d1 as cd_d1
        from finance_import fi
            left outer join christ_code ccm on (fi.fi_account = ccm.cd_seq)
            left outer join christ_code cca on (ccm.cd_d1 = cca.cd_seq )
        where fi_deelted = 0 and fi_used = 1 and fi_import_type = @import_type and (fi_in_date >= @fi_in_date_start and fi_in_date <= @fi_in_date_end )
        group by ccm.cd_d1
    )
    select fi.total_amount as tot_amount_sum, cca.cd_text as tot_account
    from fi_summary fi
        left outer join christ_code cca on (fi.cd_d1 = cca.cd_seq )
    order by cca.cd_sort_no
";

                    // The ImportType value is bound to an Integer parameter, so only rows of that
                    // one import type are summed.
                    sqlCmd.Parameters.Add("@import_type", FbDbType.Integer).Value = argImportType;
                    // As with expenses, the bounds are yyyy-MM-dd text, so the time of day is
                    // dropped and both ends are inclusive.
                    sqlCmd.Parameters.Add("@fi_in_date_start", FbDbType.VarChar).Value = argStartDate.ToString("yyyy-MM-dd");
                    sqlCmd.Parameters.Add("@fi_in_date_end", FbDbType.VarChar).Value = argEndDate.ToString("yyyy-MM-dd");
                    

                    #region [ 문서정보 저장 ]
                    try
                    {

                        CommUtility.fOpen_mSystem_DbConnect(sqlConn, dbConDataHelper.databaseServerType);



                        // The command must be attached to this transaction before ExecuteReader
                        // runs.
                        FbTransaction sTran = sqlConn.BeginTransaction();
                        {
                            sqlCmd.Transaction = sTran;

                            try
                            {
                                FbDataReader sdr = sqlCmd.ExecuteReader();
                                {
                                    while (sdr.Read())
                                    {
                                        // Rows are appended, never replaced. The account key and
                                        // year stay DBNull because the query returns only the
                                        // parent code text and the sum.
                                        DataRow row = argDts.NewRow();
                                        row["TOT_ACCOUNT_SEQ"] = DBNull.Value;
                                        row["TOT_ACCOUNT"] = sdr["tot_account"];
                                        row["TOT_YEAR"] = DBNull.Value;
                                        row["TOT_AMOUNT_SUM"] = sdr["tot_amount_sum"];
                                        argDts.Rows.Add(row);
                                    }

                                    // The commit happens only after every row has been copied. A
                                    // failure part way leaves the rows already added in argDts,
                                    // and the catch below rolls back.
                                    sTran.Commit();
                                    if (sdr.IsClosed == false)
                                    {
                                        sdr.Close();
                                        sdr.Dispose();
                                        sdr = null;
                                    }
                                }

                            }
                            catch (System.Exception ex)
                            {
                                // Rolls back, then rethrows with the same message; the outer catch
                                // adds the settings prefix.
                                sTran.Rollback();
                                throw new System.Exception(ex.Message, ex);
                            }
                        }


                    }
                    catch (System.Exception ex)
                    {
                        // The prefix is added here for any failure, whether it comes from opening,
                        // running the query or copying columns.
                        throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
                    }
                    finally
                    {
                        // The command and connection are released here on both the success path
                        // and the failure path.
                        if (sqlCmd != null)
                        {
                            sqlCmd.Dispose();
                            sqlCmd = null;
                        }

                        if (sqlConn != null)
                        {
                            if (sqlConn.State != ConnectionState.Closed)
                            {
                                sqlConn.Close();
                            }
                            sqlConn.Dispose();
                            sqlConn = null;
                        }
                    }
                    #endregion
                }
            }
            return result;
        }


        /// <summary>
        /// Total To Year를 가져오기
        /// </summary>
        /// <param name="argDts"></param>
        /// <param name="argFilterYear"></param>
        /// <param name="argStartDate"></param>
        /// <param name="argEndDate"></param>
        /// <returns></returns>
        protected internal int mFinance_GetSumarry_Year(System.Data.DataTable argDts, ImportType argImportType, bool argSearchYear, string argFilterYear, string argStartDate, string argEndDate, string argSearchDate)
        {
            int result = -1;

            // Forwards with both member arguments null, so neither the no-member condition nor the
            // name condition is added to the query.
            result = mFinance_GetSumarry_Year(argDts, argImportType, argSearchYear, argFilterYear, argStartDate, argEndDate, argSearchDate, null, null);

            return result;
        }


        /// <summary>
        /// Total To Year를 가져오기
        /// </summary>
        /// <param name="argDts"></param>
        /// <param name="argFilterYear"></param>
        /// <param name="argStartDate"></param>
        /// <param name="argEndDate"></param>
        /// <returns></returns>
        protected internal int mFinance_GetSumarry_Year(System.Data.DataTable argDts, ImportType argImportType, bool argSearchYear, string argFilterYear, string argStartDate, string argEndDate, string argSearchDate, bool? argIsNotChrist, string argSearchChrist)
        {
            // As in the other summaries, result stays -1 and the rows go into argDts.
            int result = -1;

            if (argDts == null)
            {
                throw new System.Exception("가져올 데이터가 부족합니다.");
            }

            #region [ 호출문 생성 ]


            // The query is built as text. Filter values are written into it as literals after
            // their single quotes are removed, instead of being bound as parameters.
            StringBuilder query = new StringBuilder();
            #region [ 기본 질의 ]
            // Groups by stored account name and by the year of fi_in_date. TOT_ACCOUNT_SEQ is a
            // constant NULL, and COALESCE inside SUM counts a NULL amount as 0.
            query.Append(" SELECT NULL AS TOT_ACCOUNT_SEQ, FI.FI_ACCOUNT_NAME AS TOT_ACCOUNT, COALESCE( EXTRACT(YEAR FROM FI.FI_IN_DATE), NULL) AS TOT_YEAR, SUM( COALESCE(FI.FI_AMOUNT,0) ) AS TOT_AMOUNT_SUM ");
            query.Append(" FROM FINANCE_IMPORT FI ");
            #endregion

            // This join lets the name filter below test CM.CM_NAME. Because it is a left join,
            // income rows without a debtor member are kept.
            query.Append(string.Format(" LEFT OUTER JOIN CHRIST_MEMBER CM ON ( FI.FI_DEBTOR_CM_SEQ = CM.CM_SEQ) ", ""));


            // Exactly one date condition is chosen. argSearchYear wins over argSearchDate, which
            // wins over the start/end range. argFilterYear is read only in the first case,
            // argSearchDate only in the second, and the two bounds only in the third.
            if (argSearchYear)
            {
                // The import type's integer value is written straight into the text, and the year
                // is compared with the extracted year of fi_in_date. Unlike the period summaries,
                // this query has no fi_used condition.
                query.Append(string.Format(" WHERE FI.FI_DEELTED = 0 AND FI.FI_IMPORT_TYPE = {0} AND EXTRACT(YEAR FROM FI.FI_IN_DATE) = '{1}' ", ((int)argImportType).ToString(), argFilterYear.Replace("'", "")));
            }
            else if (argSearchDate != null && string.IsNullOrWhiteSpace(argSearchDate) == false)
            {
                // A single-day match: fi_in_date must equal argSearchDate.
                query.Append(string.Format(" WHERE FI.FI_DEELTED = 0 AND FI.FI_IMPORT_TYPE = {0}  AND FI_IN_DATE = '{1}' ", ((int)argImportType).ToString().Replace("'", ""), argSearchDate.Replace("'", "")));
            }
            else
            {
                // Both bounds are inclusive. Both must be non-null strings here, because Replace
                // is called on them.
                query.Append(string.Format(" WHERE FI.FI_DEELTED = 0 AND FI.FI_IMPORT_TYPE = {0}  AND (FI_IN_DATE >= '{1}' AND FI_IN_DATE <= '{2}') ", ((int)argImportType).ToString().Replace("'", ""), argStartDate.Replace("'", ""), argEndDate.Replace("'", "")));
            }


            // The no-member flag takes priority. When it is true, only rows without a debtor
            // member are kept and argSearchChrist is ignored.
            if (argIsNotChrist != null && (bool)argIsNotChrist == true)
            {
                query.Append(" AND FI.FI_DEBTOR_CM_SEQ IS NULL ");
            }
            else if (argSearchChrist != null && string.IsNullOrEmpty(argSearchChrist.Replace("'", "")) == false)
            {
                // CONTAINING is Firebird's case-insensitive substring test, so a search for ab
                // matches names containing ab or AB anywhere. A search made only of quotes counts
                // as empty and adds no filter.
                query.Append(" AND CM.CM_NAME CONTAINING '" + argSearchChrist.Replace("'", "") + "' ");
            }
            

            // The GROUP BY must list every non-aggregate column of the SELECT, so a new selected
            // column has to be added here too. The result is one row per account name and year.
            query.Append(" GROUP BY FI.FI_ACCOUNT_NAME, EXTRACT(YEAR FROM FI.FI_IN_DATE) ORDER BY FI.FI_ACCOUNT_NAME ");
                
            #endregion


            FbConnection sqlConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            {
                FbCommand sqlCmd = sqlConn.CreateCommand();
                {
                    sqlCmd.CommandType = CommandType.Text;
                    // The finished StringBuilder text becomes the command text; this command has
                    // no parameters.
                    sqlCmd.CommandText = query.ToString();

                    #region [ 문서정보 저장 ]
                    try
                    {
                        
                        CommUtility.fOpen_mSystem_DbConnect(sqlConn, dbConDataHelper.databaseServerType);
                        // The command has to be bound to this transaction before it executes.
                        FbTransaction sTran = sqlConn.BeginTransaction();
                        {
                            sqlCmd.Transaction = sTran;

                            try
                            {
                                FbDataReader sdr = sqlCmd.ExecuteReader();
                                {   
                                    while (sdr.Read())
                                    {
                                        DataRow row = argDts.NewRow();
                                        // Here all four columns, including the constant NULL
                                        // TOT_ACCOUNT_SEQ, are copied by their uppercase aliases
                                        // from the SELECT above.
                                        row["TOT_ACCOUNT_SEQ"] = sdr["TOT_ACCOUNT_SEQ"];
                                        row["TOT_ACCOUNT"] = sdr["TOT_ACCOUNT"];
                                        row["TOT_YEAR"] = sdr["TOT_YEAR"];
                                        row["TOT_AMOUNT_SUM"] = sdr["TOT_AMOUNT_SUM"];
                                        argDts.Rows.Add(row);
                                    }
                                   
                                    // Commits only after every row has been appended. A failure in
                                    // the loop skips this and reaches the rollback below.
                                    sTran.Commit();
                                    if (sdr.IsClosed == false)
                                    {
                                        sdr.Close();
                                        sdr.Dispose();
                                        sdr = null;
                                    }
                                }

                            }
                            catch (System.Exception ex)
                            {
                                // Rolls back and rethrows with the same message; the outer catch
                                // then adds the settings prefix.
                                sTran.Rollback();
                                throw new Exception(ex.Message, ex);
                            }
                        }

                        
                    }
                    catch (System.Exception ex)
                    {
                        // Wraps every failure from the try block with the database-settings prefix
                        // and keeps the original as InnerException.
                        throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
                    }
                    finally
                    {
                        // Cleanup runs whether the query succeeded or threw.
                        if (sqlCmd != null)
                        {
                            sqlCmd.Dispose();
                            sqlCmd = null;
                        }

                        if (sqlConn != null)
                        {
                            // Closes only a connection that is not already closed, then disposes
                            // it.
                            if (sqlConn.State != ConnectionState.Closed)
                            {
                                sqlConn.Close();
                            }
                            sqlConn.Dispose();
                            sqlConn = null;
                        }
                    }
                    #endregion
                }
            }
            return result;
        }


        /// <summary>
        /// Total To Year를 가져오기
        /// </summary>
        /// <param name="argDts"></param>
        /// <param name="argFilterYear"></param>
        /// <param name="argStartDate"></param>
        /// <param name="argEndDate"></param>
        /// <returns></returns>
        protected internal int mFinance_GetSumarry_TotalToYear(System.Data.DataTable argDts, ImportType? argImportType, string argFilterYear, string argStartDate, string argEndDate, string argAccount)
        {
            // result stays -1; the single total row added to argDts is the output.
            int result = -1;

            if (argDts == null)
            {
                throw new System.Exception("가져올 데이터가 부족합니다.");
            }

            #region [ 호출문 생성 ]
            // Builds one grand total with no GROUP BY, so the query always returns exactly one
            // row. When nothing matches, SUM gives NULL and TOT_AMOUNT_SUM becomes DBNull.
            StringBuilder query = new StringBuilder();
           
            query.Append(" SELECT SUM( COALESCE(EXA.FI_AMOUNT,0)) AS TOT_AMOUNT_SUM ");
            query.Append(" FROM FINANCE_IMPORT EXA ");
            // No ORGANIZATION_MASTER column is selected or filtered. Because it is a left join,
            // income rows without a matching organisation still count.
            query.Append("     LEFT OUTER JOIN ORGANIZATION_MASTER GM ON ( EXA.FI_ORG_SEQ = GM.OM_SEQ AND GM.OM_IS_DELETED_DEPART = 0) ");
            query.Append(" WHERE EXA.FI_DEELTED = 0 ");
            
            // A null import type adds no condition, so all import types are summed together.
            if (argImportType != null)
            {
                query.Append(" AND EXA.FI_IMPORT_TYPE = " + ((int)argImportType).ToString() + " ");
            }

            // This test must stay the same as the one that adds @filter_year further down. The
            // placeholder and its parameter are added under the same condition; if the two
            // differed, the command would have a placeholder without a value.
            if (argFilterYear != null && string.IsNullOrWhiteSpace(argFilterYear) == false)
            {
                query.Append(" AND  EXTRACT( YEAR FROM EXA.FI_IN_DATE ) = @filter_year");
            }

            // Either bound alone is enough. With only a start S the text is AND (EXA.FI_IN_DATE >=
            // 'S' ), and with only an end E it is AND (EXA.FI_IN_DATE <= 'E' ). With both,
            // _AndParam puts AND between them.
            if (string.IsNullOrWhiteSpace(argStartDate) == false || string.IsNullOrWhiteSpace(argEndDate) == false)
            {
                string _AndParam = "";
                
                query.Append(" AND ( ");
                {
                    if (string.IsNullOrWhiteSpace(argStartDate) == false)
                    {
                        // The start bound is trimmed and stripped of quotes, then written as a
                        // quoted literal. Setting _AndParam here lets the end bound join with AND.
                        query.Append(string.Format("EXA.FI_IN_DATE >= '{0}'", argStartDate.Trim().Replace("'","")));
                        _AndParam = " AND ";
                    }
                    if (string.IsNullOrWhiteSpace(argEndDate) == false)
                    {
                        // _AndParam is empty when no start bound was written, so the end condition
                        // then stands alone inside the parentheses.
                        query.Append(string.Format("{0}EXA.FI_IN_DATE <= '{1}'", _AndParam, argEndDate.Trim().Replace("'", "")));
                    }
                }
                query.Append(" ) ");
            }

            if (argAccount != null && string.IsNullOrWhiteSpace(argAccount) == false)
            {
                // Compares the stored account name exactly, after the argument is trimmed and its
                // quotes are removed.
                query.Append(string.Format(" AND EXA.FI_ACCOUNT_NAME = '{0}'", argAccount.Trim().Replace("'", "")));
            }
            #endregion



            FbConnection sqlConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            {
                FbCommand sqlCmd = sqlConn.CreateCommand();
                {
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.CommandText = query.ToString();

                    if (argFilterYear != null && string.IsNullOrWhiteSpace(argFilterYear) == false)
                    {
                        // Bound by name with a string value, trimmed and stripped of quotes the
                        // same way as the checks above.
                        sqlCmd.Parameters.Add("@filter_year", argFilterYear.Trim().Replace("'", ""));
                    }

                    #region [ 문서정보 저장 ]
                    try
                    {
                        
                        CommUtility.fOpen_mSystem_DbConnect(sqlConn, dbConDataHelper.databaseServerType);

                        FbTransaction sTran = sqlConn.BeginTransaction();
                        {
                            sqlCmd.Transaction = sTran;

                            try
                            {
                                FbDataReader sdr = sqlCmd.ExecuteReader();
                                {
                                    while (sdr.Read())
                                    {
                                        // Only the total is copied. The other three columns stay
                                        // DBNull because the query returns neither an account nor
                                        // a year.
                                        DataRow row = argDts.NewRow();
                                        row["TOT_ACCOUNT_SEQ"] = DBNull.Value;
                                        row["TOT_ACCOUNT"] = DBNull.Value;
                                        row["TOT_YEAR"] = DBNull.Value;
                                        row["TOT_AMOUNT_SUM"] = sdr["TOT_AMOUNT_SUM"];
                                        argDts.Rows.Add(row);
                                    }

                                    // The commit follows the single read. On a failure the catch
                                    // below rolls back instead.
                                    sTran.Commit();
                                    if (sdr.IsClosed == false)
                                    {
                                        sdr.Close();
                                        sdr.Dispose();
                                        sdr = null;
                                    }
                                }

                            }
                            catch (System.Exception ex)
                            {
                                // Rolls back and rethrows with the same message; the outer catch
                                // then adds the settings prefix.
                                sTran.Rollback();
                                throw new Exception(ex.Message, ex);
                            }
                        }

                        
                    }
                    catch (System.Exception ex)
                    {
                        // Any failure in the try, whether from connecting or from the query, gets
                        // the database-settings prefix.
                        throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
                    }
                    finally
                    {
                        // Releases the command and the connection on both the success path and the
                        // failure path.
                        if (sqlCmd != null)
                        {
                            sqlCmd.Dispose();
                            sqlCmd = null;
                        }

                        if (sqlConn != null)
                        {
                            if (sqlConn.State != ConnectionState.Closed)
                            {
                                sqlConn.Close();
                            }
                            sqlConn.Dispose();
                            sqlConn = null;
                        }
                    }
                    #endregion
                }
            }
            return result;
        }


        /// <summary>
        /// Total to Month를 가져오기
        /// </summary>
        /// <param name="argDts"></param>
        /// <param name="argImportType"></param>
        /// <param name="argFilterYear"></param>
        /// <returns></returns>
        protected internal int mFinance_Get_Sumarry_MonthToYear(System.Data.DataTable argDts, ImportType? argImportType, string argFilterYear)
        {
            // result stays -1; the output is the rows appended to argDts.
            int result = -1;

            if (argDts == null)
            {
                throw new System.Exception("가져올 데이터가 부족합니다.");
            }

            // The year is normalised once here. The same trimmed value decides whether the
            // condition is added and is also used as the parameter value.
            if (argFilterYear != null && string.IsNullOrWhiteSpace(argFilterYear) == false)
            {
                argFilterYear = argFilterYear.Trim().Replace("'", "");
            }

            #region [ 호출문 생성 ]
            StringBuilder query = new StringBuilder();
            // The CTE groups by parent code cd_d1 and by year, and pivots months into columns.
            // Each month column sums the amounts whose fi_in_date falls in that month and adds 0
            // for the rest. An amount of 30 in March adds 30 to m3 and to tot_amount_sum and 0 to
            // the other eleven months, so for dated rows m1 to m12 add up to tot_amount_sum.
            query.Append(@"
with cte_sum as (
        select
             ccm.cd_d1 as m_d1, extract(year from fi.fi_in_date) tot_year
            ,sum(coalesce(fi.fi_amount, 0) ) as tot_amount_sum
            ,sum((case extract(month from fi.fi_in_date) when 1 then coalesce(fi.fi_amount,0) else 0 end)) as m1
            ,sum((case extract(month from fi.fi_in_date) when 2 then coalesce(fi.fi_amount,0) else 0 end)) as m2
            ,sum((case extract(month from fi.fi_in_date) when 3 then coalesce(fi.fi_amount,0) else 0 end)) as m3
            ,sum((case extract(month from fi.fi_in_date) when 4 then coalesce(fi.fi_amount,0) else 0 end)) as m4
            ,sum((case extract(month from fi.fi_in_date) when 5 then coalesce(fi.fi_amount,0) else 0 end)) as m5
            ,sum((case extract(month from fi.fi_in_date) when 6 then coalesce(fi.fi_amount,0) else 0 end)) as m6
            ,sum((case extract(month from fi.fi_in_date) when 7 then coalesce(fi.fi_amount,0) else 0 end)) as m7
            ,sum((case extract(month from fi.fi_in_date) when 8 then coalesce(fi.fi_amount,0) else 0 end)) as m8
            ,sum((case extract(month from fi.fi_in_date) when 9 then coalesce(fi.fi_amount,0) else 0 end)) as m9
            ,sum((case extract(month from fi.fi_in_date) when 10 then coalesce(fi.fi_amount,0) else 0 end)) as m10
            ,sum((case extract(month from fi.fi_in_date) when 11 then coalesce(fi.fi_amount,0) else 0 end)) as m11
            ,sum((case extract(month from fi.fi_in_date) when 12 then coalesce(fi.fi_amount,0) else 0 end)) as m12
        from finance_import fi
            left outer join christ_code ccm on (fi.fi_account = ccm.cd_seq)
            left outer join christ_code cca on (ccm.cd_d1 = cca.cd_seq)
        where fi_deelted = 0 and fi_used = 1 ");

            // A null import type leaves all types in the sums.
            if (argImportType != null)
            {
                query.Append(string.Format(@" and fi.fi_import_type = {0} ", ((int)argImportType).ToString()));
            }

            // Uses the trimmed value from above. The same test guards the parameter added later,
            // which keeps the placeholder and its value together.
            if (string.IsNullOrWhiteSpace(argFilterYear) == false)
            {
                query.Append(@" and extract(year from fi.fi_in_date) = @filter_year ");
            }

            // The outer query starts from christ_code, not from the sums, so every non-deleted
            // code with cd_tree_depth null or 1 appears. Codes without income get a NULL tot_year
            // and zeros through coalesce. Without a year filter, a code with amounts in two years
            // yields two rows, one per year.
            query.Append(@"
        group by ccm.cd_d1, extract(year from fi.fi_in_date)
    )

select a.cd_seq tot_account_seq, a.cd_text tot_account, b.tot_year tot_year, coalesce(b.tot_amount_sum,0) tot_amount_sum, 
    coalesce(b.m1,0) m1, coalesce(b.m2,0) m2, coalesce(b.m3,0) m3, coalesce(b.m4,0) m4, coalesce(b.m5,0) m5, coalesce(b.m6,0) m6, coalesce(b.m7,0) m7,
    coalesce(b.m8,0) m8, coalesce(b.m9,0) m9, coalesce(b.m10,0) m10, coalesce(b.m11,0) m11, coalesce(b.m12,0) m12
from christ_code a
    left join cte_sum b on (a.cd_seq =  b.m_d1) 
where a.cd_deleted = 0 and (a.cd_tree_depth is null or a.cd_tree_depth = 1) ");

            // Income and Offering each limit the listed codes to one cd_cdd_fk value. Any other
            // value, or null, lists codes of all cd_cdd_fk values.
            if (argImportType == ImportType.Income && argImportType != null)
            {
                query.Append(@" and  a.cd_cdd_fk = 28");
            }
            else if (argImportType == ImportType.Offering && argImportType != null)
            {
                query.Append(@" and a.cd_cdd_fk = 18 ");
            }
            // Sorts by the code's own cd_sort_no, so codes keep their configured order even when
            // they have no sums.
            query.Append(" order by a.cd_sort_no ");
            #endregion

            FbConnection sqlConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            {
                FbCommand sqlCmd = sqlConn.CreateCommand();
                {
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.CommandText = query.ToString();

                    // Added under the same test as the placeholder above, so the two never get out
                    // of step.
                    if (string.IsNullOrWhiteSpace(argFilterYear) == false)
                    {
                        sqlCmd.Parameters.Add("@filter_year", argFilterYear);
                    }

                    #region [ 문서정보 저장 ]
                    try
                    {                        
                        // Opens the connection with the configured server type; a failure here
                        // gets the outer database-settings prefix.
                        CommUtility.fOpen_mSystem_DbConnect(sqlConn, dbConDataHelper.databaseServerType);

                        FbTransaction sTran = sqlConn.BeginTransaction();
                        {
                            sqlCmd.Transaction = sTran;

                            try
                            {
                                FbDataReader sdr = sqlCmd.ExecuteReader();
                                {
                                    while (sdr.Read())
                                    {
                                        // The table must also define m1 to m12; each month is
                                        // copied along with the four summary columns.
                                        DataRow row = argDts.NewRow();
                                        row["TOT_ACCOUNT_SEQ"] = sdr["tot_account_seq"];
                                        row["TOT_ACCOUNT"] = sdr["tot_account"];
                                        row["TOT_YEAR"] = sdr["tot_year"];
                                        row["TOT_AMOUNT_SUM"] = sdr["tot_amount_sum"];
                                        row["m1"] = sdr["m1"]; row["m2"] = sdr["m2"]; row["m3"] = sdr["m3"]; row["m4"] = sdr["m4"];
                                        row["m5"] = sdr["m5"]; row["m6"] = sdr["m6"]; row["m7"] = sdr["m7"]; row["m8"] = sdr["m8"];
                                        row["m9"] = sdr["m9"]; row["m10"] = sdr["m10"]; row["m11"] = sdr["m11"]; row["m12"] = sdr["m12"];
                                        
                                        argDts.Rows.Add(row);
                                    }

                                    // Commits after all rows are copied; a failure in the loop
                                    // goes to the rollback below instead.
                                    sTran.Commit();
                                    if (sdr.IsClosed == false)
                                    {
                                        sdr.Close();
                                        sdr.Dispose();
                                        sdr = null;
                                    }
                                }

                            }
                            catch (System.Exception ex)
                            {
                                // Rolls back and rethrows with the same message for the outer
                                // catch to prefix.
                                sTran.Rollback();
                                throw new Exception(ex.Message, ex);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // All failures in the try, not only configuration ones, are reported with
                        // this prefix, and the original is kept as InnerException.
                        throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
                    }
                    finally
                    {
                        // Cleanup runs on both the success path and the failure path.
                        if (sqlCmd != null)
                        {
                            sqlCmd.Dispose();
                            sqlCmd = null;
                        }

                        if (sqlConn != null)
                        {
                            if (sqlConn.State != ConnectionState.Closed)
                            {
                                sqlConn.Close();
                            }
                            sqlConn.Dispose();
                            sqlConn = null;
                        }
                    }
                    #endregion
                }
            }
            return result;
        }




        
        /// <summary>
        /// Total To Year를 가져오기
        /// </summary>
        /// <param name="argDts"></param>
        /// <param name="argFilterYear"></param>
        /// <param name="argStartDate"></param>
        /// <param name="argEndDate"></param>
        /// <returns></returns>
        protected internal int mFinance_OutSumarry_Year(System.Data.DataTable argDts, string argFilterYear, string argStartDate, string argEndDate)
        {
            // result stays -1; the output is the rows appended to argDts.
            int result = -1;

            if (argDts == null)
            {
                throw new System.Exception("가져올 데이터가 부족합니다.");
            }

            #region [ 호출문 생성 ]
            // Builds expense totals per account and year from finance_expense rows with FO_DEELTED
            // = 0. Unlike the expense period summary, there is no fo_used condition.
            StringBuilder query = new StringBuilder();
            // FO_ACCOUNT is returned as TOT_ACCOUNT_SEQ, so this view carries the account key that
            // the income yearly view leaves NULL.
            query.Append(" SELECT FO_ACCOUNT AS TOT_ACCOUNT_SEQ, FO_ACCOUNT_NAME AS TOT_ACCOUNT, EXTRACT(YEAR FROM FO_OUT_DATE) as TOT_YEAR, SUM( COALESCE(FO_AMOUNT, 0) ) AS TOT_AMOUNT_SUM ");
           
            query.Append(" FROM FINANCE_EXPENSE WHERE FO_DEELTED = 0 ");

            if (string.IsNullOrWhiteSpace(argFilterYear) == false)
            {
                // The fragment has no leading space and depends on the trailing space of the WHERE
                // text. Its placeholder and parameter are guarded by the same blank check.
                query.Append("AND   EXTRACT(YEAR FROM FO_OUT_DATE) = @filter_year");
            }

            // Same range building as the income total: either bound alone, or both joined through
            // _AndParam, each inclusive.
            if (string.IsNullOrWhiteSpace(argStartDate) == false || string.IsNullOrWhiteSpace(argEndDate) == false)
            {
                string _AndParam = "";

                query.Append(" AND ( ");
                {
                    if (string.IsNullOrWhiteSpace(argStartDate) == false)
                    {
                        query.Append(string.Format("FO_OUT_DATE >= '{0}'", argStartDate.Trim().Replace("'", "")));
                        _AndParam = " AND ";
                    }
                    if (string.IsNullOrWhiteSpace(argEndDate) == false)
                    {
                        query.Append(string.Format("{0}FO_OUT_DATE <= '{1}'", _AndParam, argEndDate.Trim().Replace("'", "")));
                    }
                }
                query.Append(" ) ");
            }
            

            // One row per year, account key and account name, sorted by name. All three must stay
            // in the GROUP BY because all three are selected.
            query.Append(" GROUP BY EXTRACT(YEAR FROM FO_OUT_DATE), FO_ACCOUNT, FO_ACCOUNT_NAME ORDER BY FO_ACCOUNT_NAME ");
            #endregion

            FbConnection sqlConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            {
                FbCommand sqlCmd = sqlConn.CreateCommand();
                {
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.CommandText = query.ToString();

                    if (string.IsNullOrWhiteSpace(argFilterYear) == false)
                    {
                        // Bound by name as a trimmed string without quotes, matching the
                        // placeholder added above.
                        sqlCmd.Parameters.Add("@filter_year", argFilterYear.Trim().Replace("'", ""));
                    }

                    #region [ 문서정보 저장 ]
                    try
                    {                        
                        CommUtility.fOpen_mSystem_DbConnect(sqlConn, dbConDataHelper.databaseServerType);

                        FbTransaction sTran = sqlConn.BeginTransaction();
                        {
                            sqlCmd.Transaction = sTran;

                            try
                            {
                                FbDataReader sdr = sqlCmd.ExecuteReader();
                                {
                                    while (sdr.Read())
                                    {
                                        DataRow row = argDts.NewRow();
                                        // All four columns come from the reader, including the
                                        // account key and the extracted year.
                                        row["TOT_ACCOUNT_SEQ"] = sdr["TOT_ACCOUNT_SEQ"];
                                        row["TOT_ACCOUNT"] = sdr["TOT_ACCOUNT"];
                                        row["TOT_YEAR"] = sdr["TOT_YEAR"];
                                        row["TOT_AMOUNT_SUM"] = sdr["TOT_AMOUNT_SUM"];
                                        argDts.Rows.Add(row);
                                    }

                                    // Commits after the last row is copied; a failure in the loop
                                    // goes to the rollback below.
                                    sTran.Commit();
                                    if (sdr.IsClosed == false)
                                    {
                                        sdr.Close();
                                        sdr.Dispose();
                                        sdr = null;
                                    }
                                }

                            }
                            catch (System.Exception ex)
                            {
                                // Rolls back and rethrows with the same message for the outer
                                // catch to prefix.
                                sTran.Rollback();
                                throw new Exception(ex.Message, ex);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Adds the database-settings prefix to any failure from the try and keeps
                        // the original as InnerException.
                        throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
                    }
                    finally
                    {
                        // Releases the command and the connection whether the query succeeded or
                        // threw.
                        if (sqlCmd != null)
                        {
                            sqlCmd.Dispose();
                            sqlCmd = null;
                        }

                        if (sqlConn != null)
                        {
                            if (sqlConn.State != ConnectionState.Closed)
                            {
                                sqlConn.Close();
                            }
                            sqlConn.Dispose();
                            sqlConn = null;
                        }
                    }
                    #endregion
                }
            }
            return result;
        }
    }
}
