using System;
using System.Text;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// Returns four boxed values in this order: the year whose summed fi_amount is largest,
        /// that sum, the current year, and the current year's sum. Year and current-year entries
        /// are Int32 and the sums are Int64, so callers must unbox them with those types. Any pair
        /// stays 0 when its query finds no row or a null value.
        /// </summary>
        protected internal System.Collections.ArrayList mFinance_Import_MaxSum_Year()
        {
            Int32 mYear = 0;
            Int64 mAmt = 0;

            Int32 mThisYear = 0;
            Int64 mThisAmt = 0;

            // The connection is created here but opened only inside the try block, so a failure to
            // open goes through the same catch and finally as a query failure.
            FbConnection cn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = cn.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            // Rows are grouped per year and sorted by the summed amount, highest first, and FIRST
            // 1 keeps only the top year. For example, with 2021 at 5,000,000 and 2023 at 7,000,000
            // the result is 2023 and 7000000. When two years tie, the query does not decide which
            // one is returned.
            cmd.CommandText = "SELECT FIRST 1 EXTRACT(YEAR FROM FI_IN_DATE) as tot_year, CAST(sum(coalesce(fi_amount,0)) as bigint) as tot_amt "
                + "from finance_import GROUP BY tot_year order by tot_amt desc";

            // 현재년도
            FbCommand cmd2 = cn.CreateCommand();
            cmd2.CommandType = System.Data.CommandType.Text;
            // The WHERE clause limits rows to the year of current_date, so grouping gives at most
            // one row and FIRST 1 changes nothing.
            cmd2.CommandText = "SELECT FIRST 1 EXTRACT(YEAR FROM FI_IN_DATE) as tot_year, CAST(sum(coalesce(fi_amount,0)) as bigint) as tot_amt "
                + "from finance_import WHERE EXTRACT(YEAR FROM FI_IN_DATE) = EXTRACT(YEAR FROM current_date) GROUP BY tot_year";

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(cn, dbConDataHelper.databaseServerType);

                // Both commands are bound to one transaction, so both reads run inside it and it
                // is committed once after the second read.
                FbTransaction sqlTrans = cn.BeginTransaction();
                cmd.Transaction = sqlTrans;
                cmd2.Transaction = sqlTrans;

                try
                {
                    FbDataReader readData = cmd.ExecuteReader();
                    // Read() returns false on an empty finance_import table, which leaves mYear
                    // and mAmt at 0. The null and DBNull checks skip the parse when a column is
                    // empty.
                    if (readData.Read() == true && readData[0] != null && readData[0] != System.DBNull.Value && readData[1] != null && readData[1] != System.DBNull.Value)
                    {
                        // Values are parsed from their string form, so the bigint cast in the SQL
                        // is what keeps the sum inside Int64.
                        mYear = Int32.Parse(readData[0].ToString());
                        mAmt = Int64.Parse(readData[1].ToString());
                    }

                    FbDataReader readData2 = cmd2.ExecuteReader();
                    if (readData2.Read() == true && readData2[0] != null && readData2[0] != System.DBNull.Value && readData2[1] != null && readData2[1] != System.DBNull.Value)
                    {
                        mThisYear = Int32.Parse(readData2[0].ToString());
                        mThisAmt = Int64.Parse(readData2[1].ToString());
                    }

                    sqlTrans.Commit();
                }
                catch (System.Exception Ex)
                {
                    // Rolls back and rethrows with the inner exception kept. The outer catch then
                    // wraps it again with the database-settings prefix, so callers see that prefix
                    // on every failure, including parse errors.
                    sqlTrans.Rollback();
                    throw new System.Exception(Ex.Message, Ex);
                }

            }
            catch (System.Exception ex)
            {
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // Runs on both success and failure, closing the connection only when it is not
                // already closed before disposing it.
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                if (cn != null)
                {
                    if (cn.State != ConnectionState.Closed) cn.Close();
                    cn.Dispose();
                    cn = null;
                }
            }

            // The list order is the contract with callers: index 0 and 1 are the top year and its
            // sum, index 2 and 3 are the current year and its sum.
            var retDbList = new System.Collections.ArrayList { mYear, mAmt, mThisYear, mThisAmt };

            return retDbList;
        }

        /// <summary>
        /// Refills three tables in argDs: per-account income totals, per-account expense totals,
        /// and a combined table that lists both side by side and ends with one SUM row. argDs must
        /// already contain tables named Finance_In_Static, Finance_Out_Static and
        /// Finance_InOut_Static with the columns written below. Returns 0 once both reads succeed;
        /// any failure is thrown instead of returned.
        /// </summary>
        protected internal Int32 mFinance_Statics_InOut(System.Data.DataSet argDs, string argDate_Start, string argDate_End)
        {
            Int32 iR = -1;

            if (argDs == null) throw (new System.Exception("가져올 데이터가 부족합니다."));

            // Quotes are stripped and whitespace trimmed before the values are bound as
            // parameters. A null or blank date means that side of the range is left open.
            if (argDate_Start != null) argDate_Start = argDate_Start.Trim().Replace("'", "");
            if (argDate_End != null) argDate_End = argDate_End.Trim().Replace("'", "");

            // Clearing first means repeated calls replace the earlier results instead of appending
            // to them.
            argDs.Tables["Finance_In_Static"].Clear();
            argDs.Tables["Finance_Out_Static"].Clear();
            System.Data.DataTable inStatic = argDs.Tables["Finance_In_Static"];
            System.Data.DataTable outStatic = argDs.Tables["Finance_Out_Static"];

            argDs.Tables["Finance_InOut_Static"].Clear();
            System.Data.DataTable outInStatic = argDs.Tables["Finance_InOut_Static"];

            //-----------------------------------------------------------------
            StringBuilder sbInSql = new StringBuilder();
            StringBuilder sbOutSql = new StringBuilder();

            // wh and sp together form the prefix that joins each optional date condition onto the
            // fixed where clause.
            string wh = " and ";
            string sp = " ";
            /////////////////////////////////////////////////////////////////////
            sbInSql.Append(@"
with cte_summary as (
    select sum(coalesce(fi_amount,0)) as total_amount, fi_account as account, fi_import_type as import_type
    from finance_import
    where fi_deelted = 0 and fi_used = 1 ");

            // Conditions are appended only for non-blank dates. The parameters are added later
            // under the same tests, so the SQL and its parameter list stay in step.
            if (!string.IsNullOrWhiteSpace(argDate_Start)) sbInSql.Append(string.Format("{0}{1} fi_in_date >= @date_start", wh, sp));
            if (!string.IsNullOrWhiteSpace(argDate_End)) sbInSql.Append(string.Format("{0}{1} fi_in_date <= @date_end", wh, sp));

            // The CTE sums amounts per import type and account. christ_code is then joined three
            // times through cd_d1, cd_d2 and cd_d3 to get the three level codes and texts. In the
            // path text, '>' joined with a null level gives null and COALESCE turns it into
            // nothing, so levels A, B and a missing third level give "A>B". Left joins keep sums
            // whose account has no code row.
            sbInSql.Append(@"
    group by fi_import_type, fi_account
)
select cf.total_amount as sum_amount, 
       ccm.cd_text as account_text, COALESCE(cca.cd_text,'') || COALESCE('>'||ccb.cd_text,'') || COALESCE('>'||ccc.cd_text,'') as account_full_text
       , import_type
       ,cca.cd_code c1_code, cca.cd_text c1_text
       ,ccb.cd_code c2_code, ccb.cd_text c2_text
       ,ccc.cd_code c3_code, ccc.cd_text c3_text
from cte_summary cf
    left outer join christ_code ccm on (cf.account = ccm.cd_seq )
    left outer join christ_code cca on (ccm.cd_d1 = cca.cd_seq )
    left outer join christ_code ccb on (ccm.cd_d2 = ccb.cd_seq )
    left outer join christ_code ccc on (ccm.cd_d3 = ccc.cd_seq )
order by cf.import_type, cca.cd_sort_no, ccb.cd_sort_no, ccc.cd_sort_no
");
            //-----------------------------------
            wh = " and ";
            sp = " ";
            // Same shape as the income query, but expenses have no import type, so rows are
            // grouped by account alone and account is also returned.
            sbOutSql.Append(@"
with cte_summary as (
    select sum(coalesce(fo_amount,0)) as total_amount, fo_account as account
    from finance_expense
    where fo_deelted = 0 and fo_used = 1
");
            if (!string.IsNullOrWhiteSpace(argDate_Start)) sbOutSql.Append(string.Format("{0}{1} fo_out_date >= @date_start", wh, sp));
            if (!string.IsNullOrWhiteSpace(argDate_End)) sbOutSql.Append(string.Format("{0}{1} fo_out_date <= @date_end", wh, sp));

            sbOutSql.Append(@"
    group by fo_account
)
select cf.account, cf.total_amount as sum_amount,
       ccm.cd_text as account_text, COALESCE(cca.cd_text,'') || COALESCE('>'||ccb.cd_text,'') || COALESCE('>'||ccc.cd_text,'') as account_full_text
       ,cca.cd_code c1_code, cca.cd_text c1_text
       ,ccb.cd_code c2_code, ccb.cd_text c2_text
       ,ccc.cd_code c3_code, ccc.cd_text c3_text
from cte_summary cf
    left outer join christ_code ccm on (cf.account = ccm.cd_seq )
    left outer join christ_code cca on (ccm.cd_d1 = cca.cd_seq )
    left outer join christ_code ccb on (ccm.cd_d2 = ccb.cd_seq )
    left outer join christ_code ccc on (ccm.cd_d3 = ccc.cd_seq )
order by cca.cd_sort_no, ccb.cd_sort_no, ccc.cd_sort_no
");


            FbConnection cn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = cn.CreateCommand();
            FbCommand cmd2 = cn.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = sbInSql.ToString();

            cmd2.CommandType = System.Data.CommandType.Text;
            cmd2.CommandText = sbOutSql.ToString();

            if (!string.IsNullOrWhiteSpace(argDate_Start))
            {
                // Dates are bound as VarChar, so the text must be in a form the database can
                // compare with the date columns.
                cmd.Parameters.Add("@date_start", FbDbType.VarChar).Value = argDate_Start;
                cmd2.Parameters.Add("@date_start", FbDbType.VarChar).Value = argDate_Start;
            }
            if (!string.IsNullOrWhiteSpace(argDate_End))
            {
                cmd.Parameters.Add("@date_end", FbDbType.VarChar).Value = argDate_End;
                cmd2.Parameters.Add("@date_end", FbDbType.VarChar).Value = argDate_End;
            }

            // Builds a Decimal of zero with scale 2, that is 0.00, as the starting value for the
            // running totals.
            Decimal mInAmount = new Decimal(0, 0, 0, false, 2);
            Decimal mOutAmount = new Decimal(0, 0, 0, false, 2);
            //-----------------------------------------------------------------

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(cn, dbConDataHelper.databaseServerType);


                FbTransaction sqlTrans = cn.BeginTransaction();
                cmd.Transaction = sqlTrans;
                cmd2.Transaction = sqlTrans;

                try
                {
                    //---------------------------------------
                    // 수입리스트 데이타 가져오기
                    //---------------------------------------
                    var readData = cmd.ExecuteReader();
                    // Each income row is copied into inStatic and its amount is added to
                    // mInAmount. TryParse sets dAmount to 0 when the text does not parse, so a
                    // null sum adds nothing.
                    while (readData.Read())
                    {
                        System.Data.DataRow r = inStatic.NewRow();
                        r["ex_Amount"] = readData["sum_amount"];
                        r["ex_Account"] = readData["account_text"];
                        r["ex_Account_path"] = readData["account_full_text"];
                        r["ex_Type"] = readData["import_type"];
                        r["c1_code"] = readData["c1_code"];
                        r["c2_code"] = readData["c2_code"];
                        r["c3_code"] = readData["c3_code"];
                        r["c1_text"] = readData["c1_text"];
                        r["c2_text"] = readData["c2_text"];
                        r["c3_text"] = readData["c3_text"];
                        inStatic.Rows.Add(r);

                        Decimal dAmount = new Decimal(0, 0, 0, false, 2);
                        Decimal.TryParse(readData["SUM_AMOUNT"].ToString(), out dAmount);
                        mInAmount = mInAmount + dAmount;
                    }

                    //---------------------------------------
                    // 지출리스트 테이타 가져오기
                    //---------------------------------------
                    readData = cmd2.ExecuteReader();
                    // Same as the income loop for expenses, except there is no ex_Type column to
                    // fill.
                    while (readData.Read())
                    {
                        System.Data.DataRow r = outStatic.NewRow();
                        r["ex_Amount"] = readData["sum_amount"];
                        r["ex_Account"] = readData["account_text"];
                        r["ex_Account_path"] = readData["account_full_text"];
                        r["c1_code"] = readData["c1_code"];
                        r["c2_code"] = readData["c2_code"];
                        r["c3_code"] = readData["c3_code"];
                        r["c1_text"] = readData["c1_text"];
                        r["c2_text"] = readData["c2_text"];
                        r["c3_text"] = readData["c3_text"];
                        outStatic.Rows.Add(r);

                        Decimal dAmount = new Decimal(0, 0, 0, false, 2);
                        Decimal.TryParse(readData["SUM_AMOUNT"].ToString(), out dAmount);
                        mOutAmount = mOutAmount + dAmount;
                    }

                    // The transaction is committed only after both readers have been fully
                    // consumed.
                    sqlTrans.Commit();

                    if (!readData.IsClosed)
                    {
                        readData.Close();
                        readData.Dispose();
                        readData = null;
                    }
                    // iR becomes 0 only here, after both reads and the commit have succeeded.
                    iR = 0;
                }
                catch (System.Exception Ex)
                {
                    sqlTrans.Rollback();
                    throw new System.Exception(Ex.Message, Ex);
                }

            }
            catch (System.Exception ex)
            {
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
                if (cmd2 != null)
                {
                    cmd2.Dispose();
                    cmd2 = null;
                }

                if (cn != null)
                {
                    if (cn.State != ConnectionState.Closed) cn.Close();
                    cn.Dispose();
                    cn = null;
                }
            }

            //-----------------------------------------------------------------
            // 리스트 끼리 연결합니다
            //-----------------------------------------------------------------
            Int32 maxCount = 0;
            // maxCount is the larger of the two row counts. Rows are paired by position, not by
            // account. For example, 5 income rows and 3 expense rows give 5 combined rows, and
            // rows 4 and 5 leave their out_ columns unset.
            if (inStatic.Rows.Count > outStatic.Rows.Count) maxCount = inStatic.Rows.Count;
            else maxCount = outStatic.Rows.Count;

            for (Int32 ix = 0; ix < maxCount; ix++)
            {
                System.Data.DataRow r = outInStatic.NewRow();
                // ACCOUNT marks a detail row, which separates it from the single SUM row added
                // after the loop.
                r["column_type"] = "ACCOUNT";
                if (ix < inStatic.Rows.Count)
                {
                    r["in_ex_Account"] = inStatic.Rows[ix]["ex_Account"];
                    r["in_ex_Account_path"] = inStatic.Rows[ix]["ex_Account_path"];
                    r["in_ex_Amount"] = inStatic.Rows[ix]["ex_Amount"];

                    r["in_ex_Amount"] = inStatic.Rows[ix]["ex_Amount"];

                    r["in_ex_type"] = inStatic.Rows[ix]["ex_Type"];
                    r["in_c1_code"] = inStatic.Rows[ix]["c1_code"];
                    r["in_c2_code"] = inStatic.Rows[ix]["c2_code"];
                    r["in_c3_code"] = inStatic.Rows[ix]["c3_code"];
                    r["in_c1_text"] = inStatic.Rows[ix]["c1_text"];
                    r["in_c2_text"] = inStatic.Rows[ix]["c2_text"];
                    r["in_c3_text"] = inStatic.Rows[ix]["c3_text"];
                }

                if (ix < outStatic.Rows.Count)
                {
                    r["out_ex_Account"] = outStatic.Rows[ix]["ex_Account"];
                    r["out_ex_Account_path"] = outStatic.Rows[ix]["ex_Account_path"];
                    r["out_ex_Amount"] = outStatic.Rows[ix]["ex_Amount"];

                    r["out_c1_code"] = outStatic.Rows[ix]["c1_code"];
                    r["out_c2_code"] = outStatic.Rows[ix]["c2_code"];
                    r["out_c3_code"] = outStatic.Rows[ix]["c3_code"];
                    r["out_c1_text"] = outStatic.Rows[ix]["c1_text"];
                    r["out_c2_text"] = outStatic.Rows[ix]["c2_text"];
                    r["out_c3_text"] = outStatic.Rows[ix]["c3_text"];
                }

                outInStatic.Rows.Add(r);
            }

            // The totals row is always appended last, even when both lists are empty, in which
            // case it holds 0.00 for both sides. Its amounts come from the parsed running totals,
            // not from the table cells.
            System.Data.DataRow sumRow = outInStatic.NewRow();
            sumRow["in_ex_Account_path"] = "수입합계";
            sumRow["in_ex_Amount"] = mInAmount;
            sumRow["out_ex_Account_path"] = "지출합계";
            sumRow["out_ex_Amount"] = mOutAmount;
            sumRow["column_type"] = "SUM";
            sumRow["in_c1_text"] = "수입합계";
            sumRow["out_c1_text"] = "지출합계";
            outInStatic.Rows.Add(sumRow);

            return iR;
        }

        //---------------------------------------------------------------
        // 요약조회 돈
        //---------------------------------------------------------------
        protected internal Decimal[] mFinance_Statics_DateFrom_InOut(string argDefDate_S, string argDefDate_E)
        {
            // Every slot starts at 0.00, so a slot whose value cannot be parsed reports zero
            // instead of failing.
            Decimal[] iR = new Decimal[] {
                new Decimal(0, 0, 0, false, 2)
                ,new Decimal(0, 0, 0, false, 2)
                ,new Decimal(0, 0, 0, false, 2)
                ,new Decimal(0, 0, 0, false, 2)
                ,new Decimal(0, 0, 0, false, 2)
            };

            // The range is checked before any connection is created, so missing input throws
            // without touching the database.
            if (string.IsNullOrWhiteSpace(argDefDate_S) || string.IsNullOrWhiteSpace(argDefDate_E)) throw (new System.Exception("0100 가져올 조회 데이터가 부족합니다."));

            FbConnection cn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmdIn = cn.CreateCommand();
            FbCommand cmdOut = cn.CreateCommand();

            //-----------------------------------------------------------------

            cmdIn.CommandType = System.Data.CommandType.Text;
            // One pass gives the overall sum and the two type-filtered sums by using CASE
            // expressions inside SUM.
            cmdIn.CommandText = @" 
select sum(coalesce(fi_amount,0)) 
       , sum( case when (fi_import_type = '733') then (fi_amount) else (0) end ) t1
       , sum( case when (fi_import_type = '734') then (fi_amount) else (0) end ) t2
from finance_import 
where fi_deelted = 0 and fi_amount > 0 and (fi_in_date >= @fi_in_date_start and fi_in_date <= @fi_in_date_end ) ";

            cmdOut.CommandType = System.Data.CommandType.Text;
            cmdOut.CommandText = @" select sum(coalesce(fo_amount,0)) from finance_expense where fo_deelted = 0 and fo_amount > 0 and ( fo_out_date  >= @fo_out_date_start and fo_out_date <= @fo_out_date_end ) ";


            cmdIn.Parameters.Add("@fi_in_date_start", FbDbType.VarChar).Value = argDefDate_S;
            cmdIn.Parameters.Add("@fi_in_date_end", FbDbType.VarChar).Value = argDefDate_E;

            cmdOut.Parameters.Add("@fo_out_date_start", FbDbType.VarChar).Value = argDefDate_S;
            cmdOut.Parameters.Add("@fo_out_date_end", FbDbType.VarChar).Value = argDefDate_E;


            //-----------------------------------------------------------------

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(cn, dbConDataHelper.databaseServerType);


                FbTransaction sqlTrans = cn.BeginTransaction();
                cmdIn.Transaction = sqlTrans;
                cmdOut.Transaction = sqlTrans;

                try
                {
                    var readData = cmdIn.ExecuteReader();
                    // An aggregate query without GROUP BY returns exactly one row. A null sum
                    // becomes an empty string, and TryParse then leaves 0 in that slot.
                    while (readData.Read())
                    {
                        Decimal.TryParse(readData[0].ToString(), out iR[0]);
                        Decimal.TryParse(readData[1].ToString(), out iR[1]);
                        Decimal.TryParse(readData[2].ToString(), out iR[2]);
                    }


                    // ExecuteScalar returns the single expense sum. DBNull turns into an empty
                    // string, so iR[3] becomes 0 when nothing matches.
                    var dRow = cmdOut.ExecuteScalar();
                    Decimal.TryParse(dRow.ToString(), out iR[3]);

                    // For example, income of 1,000.00 and expenses of 300.00 give 1,300.00 here.
                    iR[4] = iR[0] + iR[3];
                }
                catch (System.Exception Ex)
                {
                    // Rolls back and rethrows. The outer catch then adds the database-settings
                    // prefix before the error reaches the caller.
                    sqlTrans.Rollback();
                    throw new System.Exception(Ex.Message, Ex);
                }

            }
            catch (System.Exception ex)
            {
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // Both commands and the connection are released whether the queries succeeded or
                // threw.
                if (cmdIn != null)
                {
                    cmdIn.Dispose();
                    cmdIn = null;
                }

                if (cmdOut != null)
                {
                    cmdOut.Dispose();
                    cmdOut = null;
                }



                if (cn != null)
                {
                    if (cn.State != ConnectionState.Closed) cn.Close();
                    cn.Dispose();
                    cn = null;
                }
            }




            return iR;
        }
        // 년월 수입
        protected internal System.Data.DataTable mFinance_Statics_MonthIn_DataSet()
        {
            DataTable i_tab = new DataTable("list");

            // This column is added with an empty name, so DataTable gives it a default name such
            // as Column1. It has no default value.
            i_tab.Columns.Add("", typeof(System.Decimal));

            // String columns default to an empty string, so new rows never hold DBNull there
            // unless a value is set.
            i_tab.Columns.Add("acc", typeof(System.String)).DefaultValue = "";

            i_tab.Columns.Add("c1", typeof(System.String)).DefaultValue = "";
            i_tab.Columns.Add("c2", typeof(System.String)).DefaultValue = "";
            i_tab.Columns.Add("c3", typeof(System.String)).DefaultValue = "";

            // v1 to v3 have no default value, so a new row holds DBNull in them until they are
            // set.
            i_tab.Columns.Add("v1", typeof(System.Int32));
            i_tab.Columns.Add("v2", typeof(System.Int32));
            i_tab.Columns.Add("v3", typeof(System.Int32));

            // Every Decimal column from here through budget_amount defaults to 0.00 with scale 2,
            // so sums over new rows start at zero.
            i_tab.Columns.Add("h1", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("h2", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);


            i_tab.Columns.Add("q1", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("q2", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("q3", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("q4", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);

            i_tab.Columns.Add("m1", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("m2", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("m3", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("m4", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("m5", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("m6", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("m7", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("m8", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("m9", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("m10", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("m11", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("m12", typeof(System.Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);

            i_tab.Columns.Add("total_amount", typeof(Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);
            i_tab.Columns.Add("budget_amount", typeof(Decimal)).DefaultValue = new Decimal(0, 0, 0, false, 2);

            // rate is an Int32 with a default of 0, and remarks defaults to an empty string.
            i_tab.Columns.Add("rate", typeof(Int32)).DefaultValue = 0;
            i_tab.Columns.Add("remarks", typeof(System.String)).DefaultValue = "";

            return i_tab;
        }
    }
}
