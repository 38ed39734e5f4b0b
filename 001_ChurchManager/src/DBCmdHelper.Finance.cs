/*
 * Builds a per-account calendar summary of amounts from a Firebird database into a DataTable the
 * caller supplies. Both methods follow the same path: check the arguments, turn the budget year
 * into inclusive "yyyy-MM-dd" bounds for the year, its two halves, four quarters and twelve
 * months, bind those bounds as named parameters, and run one grouped query. The first method reads
 * finance_import by fi_in_date and the second reads finance_expense by fo_out_date. Each result
 * row is copied into the table, and a rounded total-to-budget percentage is computed in C#. Each
 * call opens, uses and disposes its own connection and command.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// Fills argDt with one row per fi_account found in finance_import within the date range.
        /// Each row holds the account's code path, twelve month sums, two half-year sums, four
        /// quarter sums, the total, the budget for the year, and a rate. Only the budget-year mode
        /// (defDaySearch false) reaches the database. On a normal return the result is true;
        /// failures reach the caller as exceptions.
        /// </summary>
        protected internal bool mFinance_Statics_MonthIn(System.Data.DataTable argDt,  bool defDaySearch, String argYearBudget, String argDefDate_S, String argDefDate_E)
        {
            bool ret = true;
            // The null check comes first because the next step clears this table.
            if (argDt == null)
            {
                throw new Exception("입력할 데이터가 부족합니다.");
            }
            var dtTemp = argDt;
            // Only rows are removed; the caller's columns stay and must match the names copied
            // below. The table is already empty if a later check throws.
            dtTemp.Clear();//행 초기화


            if (string.IsNullOrWhiteSpace(argYearBudget))
            {
                throw new Exception("0100 가져올 조회 데이터가 부족합니다.");
            }
            // In custom-range mode both dates are required. This check runs first, so a missing
            // date gives the 0200 message rather than the unsupported one.
            if (defDaySearch)
            {
                if (string.IsNullOrWhiteSpace(argDefDate_S) || string.IsNullOrWhiteSpace(argDefDate_E))
                {
                    throw new Exception("0200 가져올 조회 데이터가 부족합니다.");
                }
            }


            var strYearBudget = argYearBudget;

            // Each array holds "yyyy-MM-dd" strings, with index 0 as the first day and index 1 as
            // the last day, both inclusive in the query.
            var arrDate = new string[2] { "", "" }; //[시작, 종료]
            var arrHanDate = new string[2, 2] { { "", "" }, { "", "" } };//[반기 1~2][시작, 종료]
            var arrQuarterDate = new string[4, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" } };//[분기 1~4][시작, 종료]
            var arrMonthDate = new string[12, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" } };//[월 1~12][시작, 종료]

            // Custom-range mode always stops here, so every database call below runs in
            // budget-year mode.
            if (defDaySearch)
            {
                throw new Exception("지원하지 않습니다.");
            }
            else
            {
                // A year that is not an integer makes int.Parse throw a FormatException here. This
                // is outside the try block, so it is not wrapped with the database message.
                DateTime defaultMonthDate = new DateTime(int.Parse(strYearBudget.ToString()) , 1, 1);        //01-01
                // Adding one year and subtracting one day gives the last day of the year, for
                // example 2024-01-01 gives 2024-12-31.
                DateTime endDate = (defaultMonthDate.AddYears(1)).AddDays(-1);                                //12-31
                DateTime prevTwoMonthsDate = new DateTime(defaultMonthDate.Year, 1, 1);                     //01-01
                // First half: 2024-01-01 plus six months minus one day gives 2024-06-30. The
                // second half, from 07-01, ends on 12-31.
                DateTime prevTwoMonthsEndDate = (prevTwoMonthsDate.AddMonths(6)).AddDays(-1);               //06-30
                DateTime lastTwoMonthsDate = new DateTime(defaultMonthDate.Year, 7, 1);                     //07-01
                DateTime lastTwoMonthsEndDate = (lastTwoMonthsDate.AddMonths(6)).AddDays(-1);               //12-31

                arrDate[0] = defaultMonthDate.ToString("yyyy-MM-dd");
                arrDate[1] = endDate.ToString("yyyy-MM-dd");

                arrHanDate[0, 0] = prevTwoMonthsDate.ToString("yyyy-MM-dd");
                arrHanDate[0, 1] = prevTwoMonthsEndDate.ToString("yyyy-MM-dd");

                arrHanDate[1, 0] = lastTwoMonthsDate.ToString("yyyy-MM-dd");
                arrHanDate[1, 1] = lastTwoMonthsEndDate.ToString("yyyy-MM-dd");


                // Quarter i starts 3*i months after January 1. For i = 2 in 2024, it starts on
                // 2024-07-01 and ends on 2024-10-01 minus one day, which is 2024-09-30.
                for (int i = 0; i < 4; i++)
                {
                    DateTime StartDate = defaultMonthDate.AddMonths((i * 3));
                    DateTime EndDate = StartDate.AddMonths(3).AddDays(-1);

                    arrQuarterDate[i, 0] = StartDate.ToString("yyyy-MM-dd");
                    arrQuarterDate[i, 1] = EndDate.ToString("yyyy-MM-dd");
                }
                // Month ends come from the next month's first day minus one, so leap years are
                // handled. For i = 1 in 2024, it starts on 2024-02-01 and ends on 2024-02-29.
                for (int i = 0; i < 12; i++)
                {
                    DateTime StartDate = defaultMonthDate.AddMonths((i));
                    DateTime EndDate = StartDate.AddMonths(1).AddDays(-1);

                    arrMonthDate[i, 0] = StartDate.ToString("yyyy-MM-dd");
                    arrMonthDate[i, 1] = EndDate.ToString("yyyy-MM-dd");
                }
               
                // These optional dates replace only the overall range used in the WHERE filter;
                // the month, quarter and half bounds stay tied to the budget year. For example,
                // with year 2024 and a start of 2024-04-01, rows before April are filtered out, so
                // m1 to m3 and q1 come back 0. total_amount covers only April onward.
                // DateTime.Parse uses the current culture.
                if (!string.IsNullOrWhiteSpace(argDefDate_S))
                {
                    //2019-01-01
                    arrDate[0] = DateTime.Parse(argDefDate_S).ToString("yyyy-MM-dd");
                }
                if (!string.IsNullOrWhiteSpace(argDefDate_E))
                {
                    arrDate[1] = DateTime.Parse(argDefDate_E).ToString("yyyy-MM-dd");
                }
            }

            // The connection is only obtained here; it is opened inside the try block below so
            // that failures to open get the wrapped message.
            FbConnection firebirdSQL = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand fbCmd = firebirdSQL.CreateCommand();

            fbCmd.CommandType = CommandType.Text;
            // The CTE groups finance_import rows by account and sums fi_amount over the whole
            // range and over each bucket; a row outside a bucket adds 0 to it. rate is a 0
            // placeholder that the loop overwrites. The outer query joins the account's
            // christ_code row (ccm), then follows cd_d1, cd_d2 and cd_d3 to up to three level
            // codes. acc joins their texts with '>', and a missing level drops out because '>'
            // joined to NULL is NULL. budget_amount is the first budget_account match for the
            // year, or 0.
            fbCmd.CommandText = @"
with fi_summary as (
    select fi_account, coalesce(sum(coalesce(fi_amount,0)),0) as total_amount
        , coalesce( sum( case when (fi_in_date >= @m1s and fi_in_date <= @m1e) then (fi_amount) else (0) end ),0) m1
        , coalesce( sum( case when (fi_in_date >= @m2s and fi_in_date <= @m2e) then (fi_amount) else (0) end ),0) m2
        , coalesce( sum( case when (fi_in_date >= @m3s and fi_in_date <= @m3e) then (fi_amount) else (0) end ),0) m3
        , coalesce( sum( case when (fi_in_date >= @m4s and fi_in_date <= @m4e) then (fi_amount) else (0) end ),0) m4
        , coalesce( sum( case when (fi_in_date >= @m5s and fi_in_date <= @m5e) then (fi_amount) else (0) end ),0) m5
        , coalesce( sum( case when (fi_in_date >= @m6s and fi_in_date <= @m6e) then (fi_amount) else (0) end ),0) m6
        , coalesce( sum( case when (fi_in_date >= @m7s and fi_in_date <= @m7e) then (fi_amount) else (0) end ),0) m7
        , coalesce( sum( case when (fi_in_date >= @m8s and fi_in_date <= @m8e) then (fi_amount) else (0) end ),0) m8
        , coalesce( sum( case when (fi_in_date >= @m9s and fi_in_date <= @m9e) then (fi_amount) else (0) end ),0) m9
        , coalesce( sum( case when (fi_in_date >= @m10s and fi_in_date <= @m10e) then (fi_amount) else (0) end ),0) m10
        , coalesce( sum( case when (fi_in_date >= @m11s and fi_in_date <= @m11e) then (fi_amount) else (0) end ),0) m11
        , coalesce( sum( case when (fi_in_date >= @m12s and fi_in_date <= @m12e) then (fi_amount) else (0) end ),0) m12
        , coalesce( sum( case when (fi_in_date >= @h1s and fi_in_date <= @h1e) then (fi_amount) else (0) end ),0) h1
        , coalesce( sum( case when (fi_in_date >= @h2s and fi_in_date <= @h2e) then (fi_amount) else (0) end ),0) h2
        , coalesce( sum( case when (fi_in_date >= @q1s and fi_in_date <= @q1e) then (fi_amount) else (0) end ),0) q1
        , coalesce( sum( case when (fi_in_date >= @q2s and fi_in_date <= @q2e) then (fi_amount) else (0) end ),0) q2
        , coalesce( sum( case when (fi_in_date >= @q3s and fi_in_date <= @q3e) then (fi_amount) else (0) end ),0) q3
        , coalesce( sum( case when (fi_in_date >= @q4s and fi_in_date <= @q4e) then (fi_amount) else (0) end ),0) q4
        , 0 as rate
    from finance_import fi
    where fi_deelted = 0 and (fi_in_date >= @fi_in_date_start and fi_in_date <= @fi_in_date_end )
    group by fi_account
)
select fi.*
    ,cca.cd_seq v1, ccb.cd_seq v2, ccc.cd_seq v3
    ,cca.cd_text c1, ccb.cd_text c2, ccc.cd_text c3
    ,coalesce(cca.cd_text,'') || coalesce('>'||ccb.cd_text,'') || coalesce('>'||ccc.cd_text,'') as acc
    ,coalesce( (select FIRST 1 ba.ba_amount from budget_account ba where ba.ba_year = @year and fi.fi_account = ba.ba_account ),0) budget_amount
from fi_summary fi
    left outer join christ_code ccm on (fi.fi_account = ccm.cd_seq)
    left outer join christ_code cca on (ccm.cd_d1 = cca.cd_seq)
    left outer join christ_code ccb on (ccm.cd_d2 = ccb.cd_seq)  
    left outer join christ_code ccc on (ccm.cd_d3 = ccc.cd_seq) 
";

            // Names are built as @m1s to @m12e, so each placeholder in the SQL gets exactly one
            // parameter; renaming either side breaks the binding.
            for (int i = 0; i < 12; i++) {
                fbCmd.Parameters.Add(string.Format("@m{0}s", (i + 1).ToString()), FbDbType.VarChar).Value = arrMonthDate[i,0];
                fbCmd.Parameters.Add(string.Format("@m{0}e", (i + 1).ToString()), FbDbType.VarChar).Value = arrMonthDate[i, 1];
            }
            for (int i = 0; i < 4; i++)
            {
                fbCmd.Parameters.Add(string.Format("@q{0}s", (i + 1).ToString()), FbDbType.VarChar).Value = arrQuarterDate[i, 0];
                fbCmd.Parameters.Add(string.Format("@q{0}e", (i + 1).ToString()), FbDbType.VarChar).Value = arrQuarterDate[i, 1];
            }
            for (int i = 0; i < 2; i++)
            {
                fbCmd.Parameters.Add(string.Format("@h{0}s", (i + 1).ToString()), FbDbType.VarChar).Value = arrHanDate[i, 0];
                fbCmd.Parameters.Add(string.Format("@h{0}e", (i + 1).ToString()), FbDbType.VarChar).Value = arrHanDate[i, 1];
            }

            // These bind the overall range, which is the full year unless argDefDate_S or
            // argDefDate_E replaced it.
            fbCmd.Parameters.Add("@fi_in_date_start", FbDbType.VarChar).Value = arrDate[0];
            fbCmd.Parameters.Add("@fi_in_date_end", FbDbType.VarChar).Value = arrDate[1];

            // The raw year string is compared with ba_year, without the integer parsing used for
            // the dates.
            fbCmd.Parameters.Add("@year", FbDbType.VarChar).Value = strYearBudget;

            try
            {
                // Opening the connection inside this try means a bad setting or an unreachable
                // server comes back with the database prefix.
                CommUtility.fOpen_mSystem_DbConnect(firebirdSQL, dbConDataHelper.databaseServerType);

                // The read runs inside an explicit transaction that is committed after all rows
                // are copied.
                FbTransaction fbTrans = firebirdSQL.BeginTransaction();
                fbCmd.Transaction = fbTrans;

                try
                {
                    FbDataReader reader = (FbDataReader)fbCmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // NewRow uses the caller's schema; any column named below that the table
                        // lacks makes the indexer throw, which rolls back and rethrows.
                        DataRow dtr = dtTemp.NewRow();

                        dtr["acc"] = (reader)["acc"];

                        dtr["c1"] = (reader)["c1"];
                        dtr["c2"] = (reader)["c2"];
                        dtr["c3"] = (reader)["c3"];
                        dtr["v1"] = (reader)["v1"];
                        dtr["v2"] = (reader)["v2"];
                        dtr["v3"] = (reader)["v3"];


                        dtr["h1"] = (reader)["h1"];
                        dtr["h2"] = (reader)["h2"];
                        dtr["q1"] = (reader)["q1"];
                        dtr["q2"] = (reader)["q2"];
                        dtr["q3"] = (reader)["q3"];
                        dtr["q4"] = (reader)["q4"];

                        dtr["m1"] = (reader)["m1"];
                        dtr["m2"] = (reader)["m2"];
                        dtr["m3"] = (reader)["m3"];
                        dtr["m4"] = (reader)["m4"];
                        dtr["m5"] = (reader)["m5"];
                        dtr["m6"] = (reader)["m6"];
                        dtr["m7"] = (reader)["m7"];
                        dtr["m8"] = (reader)["m8"];
                        dtr["m9"] = (reader)["m9"];
                        dtr["m10"] = (reader)["m10"];
                        dtr["m11"] = (reader)["m11"];
                        dtr["m12"] = (reader)["m12"];


                        // total_amount and budget_amount are copied before the rate is computed,
                        // because the rate reads them back from the row.
                        dtr["total_amount"] = (reader)["total_amount"];
                        dtr["budget_amount"] = (reader)["budget_amount"];

                        decimal? v1, v2;
                        // The values are read back through the row's column types. If a stored
                        // value is not a decimal, including DBNull, the cast gives null and the
                        // rate falls back to 0.
                        v1 = dtr["total_amount"] as decimal?;    //합계
                        v2 = dtr["budget_amount"] as decimal?; //예산
                        if ((v1 != null && v2 != null )) {
                            if (v1 != 0 && v2 != 0) { //하나라도 0 일 경우 제외
                                // decimal.Round with no mode uses banker's rounding. For example,
                                // a total of 1,250,000 over a budget of 5,000,000 gives 0.25*100 =
                                // 25, and 12.5 would round to 12.
                                decimal rate = decimal.Round((decimal)(v1 / v2) * 100,0);
                                dtr["rate"] = rate;
                            } else {
                                dtr["rate"] = 0.00m;
                            }
                        }else {
                            dtr["rate"] = 0.00m;
                        }
                        dtTemp.Rows.Add(dtr);
                    }
                    // The commit comes before the reader is closed; both happen only when every
                    // row was read without error.
                    fbTrans.Commit();
                    if (!reader.IsClosed)
                    {
                        reader.Close();
                        reader.Dispose();
                        reader = null;
                    }
                }
                catch (Exception ex)
                {
                    // Any error while reading rolls back the transaction and is rethrown with the
                    // same message; the outer catch then wraps it again.
                    ret = false;
                    fbTrans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Every failure from opening, querying or copying leaves with this prefix followed
                // by the inner message, and the original is kept as InnerException.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // Runs on every path. The connection is closed only when still open and then disposed.
                if (fbCmd != null)
                {
                    fbCmd.Dispose();
                    fbCmd = null;
                }
                if (firebirdSQL != null)
                {
                    if (firebirdSQL.State != ConnectionState.Closed)
                    {
                        firebirdSQL.Close();
                    }
                    firebirdSQL.Dispose();
                    firebirdSQL = null;
                }
            }

            // An error always leaves by a throw, so when control reaches this line the value is
            // true.
            return ret;
        }

        /// <summary>
        /// Mirrors mFinance_Statics_MonthIn over finance_expense. It groups by fo_account and
        /// buckets by fo_out_date. It fills the same column names, so one table layout serves both
        /// methods.
        /// </summary>
        protected internal bool mFinance_Statics_MonthOut(System.Data.DataTable argDt, bool defDaySearch, String argYearBudget, String argDefDate_S, String argDefDate_E)
        {
            bool ret = true;
            if (argDt == null)
            {
                throw new Exception("입력할 데이터가 부족합니다.");
            }
            var dtTemp = argDt;
            // As in the other method, the rows are cleared before the year check, so a failed call
            // leaves the caller's table empty.
            dtTemp.Clear();//행 초기화


            if (string.IsNullOrWhiteSpace(argYearBudget))
            {
                throw new Exception("0100 가져올 조회 데이터가 부족합니다.");
            }
            // Checking the dates first means a missing date is reported with 0200 even though the
            // mode is then rejected at the next branch.
            if (defDaySearch)
            {
                if (string.IsNullOrWhiteSpace(argDefDate_S) || string.IsNullOrWhiteSpace(argDefDate_E))
                {
                    throw new Exception("0200 가져올 조회 데이터가 부족합니다.");
                }
            }


            var strYearBudget = argYearBudget;

            var arrDate = new string[2] { "", "" }; //[시작, 종료]
            var arrHanDate = new string[2, 2] { { "", "" }, { "", "" } };//[반기 1~2][시작, 종료]
            var arrQuarterDate = new string[4, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" } };//[분기 1~4][시작, 종료]
            var arrMonthDate = new string[12, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "", "" } };//[월 1~12][시작, 종료]

            // Custom-range mode is rejected here as well, so only the budget-year mode runs the
            // expense query.
            if (defDaySearch)
            {
                throw new Exception("지원하지 않습니다.");
            }
            else
            {
                // The budget year must parse as an integer. For 2023, the year runs from
                // 2023-01-01 to 2023-12-31, and the halves end on 06-30 and 12-31.
                DateTime defaultMonthDate = new DateTime(int.Parse(strYearBudget.ToString()), 1, 1);        //01-01
                DateTime endDate = (defaultMonthDate.AddYears(1)).AddDays(-1);                                //12-31
                DateTime prevTwoMonthsDate = new DateTime(defaultMonthDate.Year, 1, 1);                     //01-01
                DateTime prevTwoMonthsEndDate = (prevTwoMonthsDate.AddMonths(6)).AddDays(-1);               //06-30
                DateTime lastTwoMonthsDate = new DateTime(defaultMonthDate.Year, 7, 1);                     //07-01
                DateTime lastTwoMonthsEndDate = (lastTwoMonthsDate.AddMonths(6)).AddDays(-1);               //12-31

                arrDate[0] = defaultMonthDate.ToString("yyyy-MM-dd");
                arrDate[1] = endDate.ToString("yyyy-MM-dd");

                arrHanDate[0, 0] = prevTwoMonthsDate.ToString("yyyy-MM-dd");
                arrHanDate[0, 1] = prevTwoMonthsEndDate.ToString("yyyy-MM-dd");

                arrHanDate[1, 0] = lastTwoMonthsDate.ToString("yyyy-MM-dd");
                arrHanDate[1, 1] = lastTwoMonthsEndDate.ToString("yyyy-MM-dd");


                for (int i = 0; i < 4; i++)
                {
                    DateTime StartDate = defaultMonthDate.AddMonths((i * 3));
                    DateTime EndDate = StartDate.AddMonths(3).AddDays(-1);

                    arrQuarterDate[i, 0] = StartDate.ToString("yyyy-MM-dd");
                    arrQuarterDate[i, 1] = EndDate.ToString("yyyy-MM-dd");
                }
                // For 2023, month 2 ends on 2023-03-01 minus one day, which is 2023-02-28, unlike
                // the leap-year case.
                for (int i = 0; i < 12; i++)
                {
                    DateTime StartDate = defaultMonthDate.AddMonths((i));
                    DateTime EndDate = StartDate.AddMonths(1).AddDays(-1);

                    arrMonthDate[i, 0] = StartDate.ToString("yyyy-MM-dd");
                    arrMonthDate[i, 1] = EndDate.ToString("yyyy-MM-dd");
                }

                // As in the other method, these dates narrow only the WHERE range, so buckets
                // outside the narrowed range sum to 0.
                if (!string.IsNullOrWhiteSpace(argDefDate_S))
                {
                    //2019-01-01
                    arrDate[0] = DateTime.Parse(argDefDate_S).ToString("yyyy-MM-dd");
                }
                if (!string.IsNullOrWhiteSpace(argDefDate_E))
                {
                    arrDate[1] = DateTime.Parse(argDefDate_E).ToString("yyyy-MM-dd");
                }
            }

            FbConnection firebirdSQL = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand fbCmd = firebirdSQL.CreateCommand();

            fbCmd.CommandType = CommandType.Text;
            // Same layout as the finance_import query, but over finance_expense with fo_deelted,
            // fo_out_date and fo_amount. The account column here is fo_account, which the
            // christ_code join and the budget lookup use.
            fbCmd.CommandText = @"
with fo_summary as (
    select fo_account, coalesce(sum(coalesce(fo_amount,0)),0) as total_amount
        , coalesce( sum( case when (fo_out_date >= @m1s and fo_out_date <= @m1e) then (fo_amount) else (0) end ),0) m1
        , coalesce( sum( case when (fo_out_date >= @m2s and fo_out_date <= @m2e) then (fo_amount) else (0) end ),0) m2
        , coalesce( sum( case when (fo_out_date >= @m3s and fo_out_date <= @m3e) then (fo_amount) else (0) end ),0) m3
        , coalesce( sum( case when (fo_out_date >= @m4s and fo_out_date <= @m4e) then (fo_amount) else (0) end ),0) m4
        , coalesce( sum( case when (fo_out_date >= @m5s and fo_out_date <= @m5e) then (fo_amount) else (0) end ),0) m5
        , coalesce( sum( case when (fo_out_date >= @m6s and fo_out_date <= @m6e) then (fo_amount) else (0) end ),0) m6
        , coalesce( sum( case when (fo_out_date >= @m7s and fo_out_date <= @m7e) then (fo_amount) else (0) end ),0) m7
        , coalesce( sum( case when (fo_out_date >= @m8s and fo_out_date <= @m8e) then (fo_amount) else (0) end ),0) m8
        , coalesce( sum( case when (fo_out_date >= @m9s and fo_out_date <= @m9e) then (fo_amount) else (0) end ),0) m9
        , coalesce( sum( case when (fo_out_date >= @m10s and fo_out_date <= @m10e) then (fo_amount) else (0) end ),0) m10
        , coalesce( sum( case when (fo_out_date >= @m11s and fo_out_date <= @m11e) then (fo_amount) else (0) end ),0) m11
        , coalesce( sum( case when (fo_out_date >= @m12s and fo_out_date <= @m12e) then (fo_amount) else (0) end ),0) m12
        , coalesce( sum( case when (fo_out_date >= @h1s and fo_out_date <= @h1e) then (fo_amount) else (0) end ),0) h1
        , coalesce( sum( case when (fo_out_date >= @h2s and fo_out_date <= @h2e) then (fo_amount) else (0) end ),0) h2
        , coalesce( sum( case when (fo_out_date >= @q1s and fo_out_date <= @q1e) then (fo_amount) else (0) end ),0) q1
        , coalesce( sum( case when (fo_out_date >= @q2s and fo_out_date <= @q2e) then (fo_amount) else (0) end ),0) q2
        , coalesce( sum( case when (fo_out_date >= @q3s and fo_out_date <= @q3e) then (fo_amount) else (0) end ),0) q3
        , coalesce( sum( case when (fo_out_date >= @q4s and fo_out_date <= @q4e) then (fo_amount) else (0) end ),0) q4
        , 0 as rate
    from finance_expense fo
    where fo_deelted = 0 and (fo_out_date >= @fo_out_date_start and fo_out_date <= @fo_out_date_end )
    group by fo_account
)
select fo.*
    ,cca.cd_seq v1, ccb.cd_seq v2, ccc.cd_seq v3
    ,cca.cd_text c1, ccb.cd_text c2, ccc.cd_text c3
    ,coalesce(cca.cd_text,'') || coalesce('>'||ccb.cd_text,'') || coalesce('>'||ccc.cd_text,'') as acc
    ,coalesce( (select FIRST 1 ba.ba_amount from budget_account ba where ba.ba_year = @year and fo.fo_account = ba.ba_account ),0) budget_amount
from fo_summary fo
    left outer join christ_code ccm on (fo.fo_account = ccm.cd_seq)
    left outer join christ_code cca on (ccm.cd_d1 = cca.cd_seq)
    left outer join christ_code ccb on (ccm.cd_d2 = ccb.cd_seq)  
    left outer join christ_code ccc on (ccm.cd_d3 = ccc.cd_seq) 
";

            for (int i = 0; i < 12; i++)
            {
                fbCmd.Parameters.Add(string.Format("@m{0}s", (i + 1).ToString()), FbDbType.VarChar).Value = arrMonthDate[i, 0];
                fbCmd.Parameters.Add(string.Format("@m{0}e", (i + 1).ToString()), FbDbType.VarChar).Value = arrMonthDate[i, 1];
            }
            for (int i = 0; i < 4; i++)
            {
                fbCmd.Parameters.Add(string.Format("@q{0}s", (i + 1).ToString()), FbDbType.VarChar).Value = arrQuarterDate[i, 0];
                fbCmd.Parameters.Add(string.Format("@q{0}e", (i + 1).ToString()), FbDbType.VarChar).Value = arrQuarterDate[i, 1];
            }
            for (int i = 0; i < 2; i++)
            {
                fbCmd.Parameters.Add(string.Format("@h{0}s", (i + 1).ToString()), FbDbType.VarChar).Value = arrHanDate[i, 0];
                fbCmd.Parameters.Add(string.Format("@h{0}e", (i + 1).ToString()), FbDbType.VarChar).Value = arrHanDate[i, 1];
            }

            // The range parameters are named @fo_out_date_start and @fo_out_date_end here to match
            // this query's placeholders; the bucket parameters share their names with the other
            // method.
            fbCmd.Parameters.Add("@fo_out_date_start", FbDbType.VarChar).Value = arrDate[0];
            fbCmd.Parameters.Add("@fo_out_date_end", FbDbType.VarChar).Value = arrDate[1];

            fbCmd.Parameters.Add("@year", FbDbType.VarChar).Value = strYearBudget;

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(firebirdSQL, dbConDataHelper.databaseServerType);

                // The transaction lifecycle is the same: commit after the full read, and roll back
                // in the inner catch.
                FbTransaction fbTrans = firebirdSQL.BeginTransaction();
                fbCmd.Transaction = fbTrans;

                try
                {
                    FbDataReader reader = (FbDataReader)fbCmd.ExecuteReader();
                    while (reader.Read())
                    {
                        DataRow dtr = dtTemp.NewRow();

                        dtr["acc"] = (reader)["acc"];

                        dtr["c1"] = (reader)["c1"];
                        dtr["c2"] = (reader)["c2"];
                        dtr["c3"] = (reader)["c3"];
                        dtr["v1"] = (reader)["v1"];
                        dtr["v2"] = (reader)["v2"];
                        dtr["v3"] = (reader)["v3"];


                        dtr["h1"] = (reader)["h1"];
                        dtr["h2"] = (reader)["h2"];
                        dtr["q1"] = (reader)["q1"];
                        dtr["q2"] = (reader)["q2"];
                        dtr["q3"] = (reader)["q3"];
                        dtr["q4"] = (reader)["q4"];

                        dtr["m1"] = (reader)["m1"];
                        dtr["m2"] = (reader)["m2"];
                        dtr["m3"] = (reader)["m3"];
                        dtr["m4"] = (reader)["m4"];
                        dtr["m5"] = (reader)["m5"];
                        dtr["m6"] = (reader)["m6"];
                        dtr["m7"] = (reader)["m7"];
                        dtr["m8"] = (reader)["m8"];
                        dtr["m9"] = (reader)["m9"];
                        dtr["m10"] = (reader)["m10"];
                        dtr["m11"] = (reader)["m11"];
                        dtr["m12"] = (reader)["m12"];


                        dtr["total_amount"] = (reader)["total_amount"];
                        dtr["budget_amount"] = (reader)["budget_amount"];

                        decimal? v1, v2;
                        // The same fallback applies: a null or non-decimal value in either column
                        // gives a rate of 0.
                        v1 = dtr["total_amount"] as decimal?;    //합계
                        v2 = dtr["budget_amount"] as decimal?; //예산
                        if ((v1 != null && v2 != null))
                        {
                            if (v1 != 0 && v2 != 0)
                            { //하나라도 0 일 경우 제외
                                // For example, spending 3,300,000 against a 3,000,000 budget gives
                                // 1.1*100 = 110, so the rate can exceed 100.
                                decimal rate = decimal.Round((decimal)(v1 / v2) * 100, 0);
                                dtr["rate"] = rate;
                            }
                            else
                            {
                                dtr["rate"] = 0.00m;
                            }
                        }
                        else
                        {
                            dtr["rate"] = 0.00m;
                        }
                        dtTemp.Rows.Add(dtr);
                    }
                    // The commit is reached only after every row was added to the caller's table.
                    fbTrans.Commit();
                    if (!reader.IsClosed)
                    {
                        reader.Close();
                        reader.Dispose();
                        reader = null;
                    }
                }
                catch (Exception ex)
                {
                    // The error is rethrown after the rollback, so the outer catch adds its prefix
                    // and the caller never sees a false return.
                    ret = false;
                    fbTrans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Wraps opening, query and copy failures alike; a year parse failure is raised
                // before this try block and is not wrapped.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // The command is disposed before the connection it was created from.
                if (fbCmd != null)
                {
                    fbCmd.Dispose();
                    fbCmd = null;
                }
                if (firebirdSQL != null)
                {
                    if (firebirdSQL.State != ConnectionState.Closed)
                    {
                        firebirdSQL.Close();
                    }
                    firebirdSQL.Dispose();
                    firebirdSQL = null;
                }
            }

            // The value is true whenever the method returns instead of throwing.
            return ret;
        }
    }
}
