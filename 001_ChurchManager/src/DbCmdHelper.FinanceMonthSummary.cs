/*
 * Totals a year's finance entries by month, half-year and quarter, and counts member rows, using
 * Firebird queries. The two summary methods follow the same steps. They check the arguments and
 * turn the year into inclusive yyyy-MM-dd date ranges. They bind those ranges as parameters to one
 * single-row SQL aggregate, copy the columns into a Hashtable preset to zero, and return it. The
 * income variant reads finance_import and the expense variant reads finance_expense; otherwise
 * they match step for step. Each method opens the connection it gets from dbConDataHelper, works
 * inside a transaction, and disposes the command and connection in its finally block.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows;
using System.Linq;
using System.Data.Common;

using System.Windows.Controls;
using System.Reflection.Emit;
using System.Windows.Resources;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager {
    public partial class DbCmdHelper {

        #region Attribute
        #endregion

        /// <summary>
        /// Returns 18 decimal income totals for one year, keyed m1 to m12, h1, h2 and q1 to q4.
        /// argYearBudget must parse as an integer year. The two date arguments are only checked
        /// when defDaySearch is true, and that mode then throws as unsupported, so callers must
        /// pass false to get data.
        /// </summary>
        protected internal Hashtable mFinance_Statics_MonthIn_Summary(bool defDaySearch, string argYearBudget, string argDefDate_S, string argDefDate_E) {

            // A null, empty or whitespace year fails at once with code 0100, before any database
            // work starts.
            if(string.IsNullOrWhiteSpace(argYearBudget)) {
                throw new Exception("0100 가져올 조회 데이터가 부족합니다.");
            }

            // Custom ranges need both bounds; a missing bound fails with code 0200, which is
            // checked before the unsupported-mode throw below.
            if(defDaySearch) {
                if(string.IsNullOrWhiteSpace(argDefDate_S) || string.IsNullOrWhiteSpace(argDefDate_E)) {
                    throw new Exception("0200 가져올 조회 데이터가 부족합니다.");
                }
            }

            string yearBudget = argYearBudget;
            string defDate_YearAll_S, defDate_YearAll_E;
            // Ranges are kept as strings so they can be bound directly as VarChar parameters; only
            // column 0 of the two-dimensional arrays is filled and read.
            string[] defDate_YearHalf_S = new string[2];
            string[] defDate_YearHalf_E = new string[2];
            string[,] defDate_QuarterAll_S = new string[4, 2];
            string[,] defDate_QuarterAll_E = new string[4, 2];
            string[,] defDate_MonthAll_S = new string[12, 2];
            string[,] defDate_MonthAll_E = new string[12, 2];

            // Every call with defDaySearch true ends here, so the else branch is the only path
            // that builds ranges.
            if(defDaySearch) {
                throw new Exception("지원하지 않습니다.");
            } else {

                // 기본 : 년도 1월1일  ~ 연도 12월31일.
                DateTime byearStart = new DateTime(int.Parse(yearBudget.ToString()), 1, 1);
                DateTime defDate_YearAllStart = byearStart;
                // Stepping to the next January 1 and back one day gives December 31 without
                // hardcoding it: for 2024, 2025-01-01 minus one day is 2024-12-31. int.Parse above
                // runs outside any try, so a non-numeric year escapes as a plain FormatException.
                // A year of 9999 overflows in AddYears here. Neither error gets the database
                // message prefix.
                DateTime defDate_YearAllEnd = defDate_YearAllStart.AddYears(1).AddDays(-1);
                // 상 : 년도 1월1일 ~ 년도 6월 30일
                // 하 : 년도 7월 1일 ~ 년도 12월31일
                DateTime defDate_YearHalfStart_Q1 = new DateTime(byearStart.Year, 1, 1);
                // Six months forward, then one day back, closes the first half: 2024-01-01 becomes
                // 2024-07-01, then 2024-06-30.
                DateTime defDate_YearHalfEnd_Q1 = defDate_YearHalfStart_Q1.AddMonths(6).AddDays(-1);
                DateTime defDate_YearHalfStart_Q2 = new DateTime(byearStart.Year, 7, 1);
                // The same step from July 1 gives the second half, so 2024-07-01 runs to
                // 2024-12-31.
                DateTime defDate_YearHalfEnd_Q2 = defDate_YearHalfStart_Q2.AddMonths(6).AddDays(-1);

                // 연간, 반기
                defDate_YearAll_S = defDate_YearAllStart.ToString("yyyy-MM-dd");
                defDate_YearAll_E = defDate_YearAllEnd.ToString("yyyy-MM-dd");

                // Index 0 holds the first half and index 1 the second; the parameter loop maps
                // them to @h1 and @h2.
                defDate_YearHalf_S[0] = defDate_YearHalfStart_Q1.ToString("yyyy-MM-dd");
                defDate_YearHalf_E[0] = defDate_YearHalfEnd_Q1.ToString("yyyy-MM-dd");

                defDate_YearHalf_S[1] = defDate_YearHalfStart_Q2.ToString("yyyy-MM-dd");
                defDate_YearHalf_E[1] = defDate_YearHalfEnd_Q2.ToString("yyyy-MM-dd");

                // Quarter i starts 3*i months after January 1 and ends the day before the next
                // quarter starts; for i = 1 in 2024 that is 2024-04-01 to 2024-06-30.
                for(int i = 0; i < 4; i++) {
                    DateTime defDate_QuarterStart = byearStart.AddMonths(i * 3);
                    DateTime defDate_QuarterEnd = defDate_QuarterStart.AddMonths(3).AddDays(-1);

                    defDate_QuarterAll_S[i, 0] = defDate_QuarterStart.ToString("yyyy-MM-dd");
                    defDate_QuarterAll_E[i, 0] = defDate_QuarterEnd.ToString("yyyy-MM-dd");
                }

                // 월별
                for(int i = 0; i < 12; i++) {
                    // Month i starts i months after January 1 and ends the day before the next
                    // month's first. So February 2024 ends 2024-02-29 and February 2023 ends
                    // 2023-02-28, with leap years handled by DateTime.
                    DateTime defDate_MonthStart = byearStart.AddMonths(i);
                    DateTime defDate_MonthEnd = defDate_MonthStart.AddMonths(1).AddDays(-1);

                    defDate_MonthAll_S[i, 0] = defDate_MonthStart.ToString("yyyy-MM-dd");
                    defDate_MonthAll_E[i, 0] = defDate_MonthEnd.ToString("yyyy-MM-dd");
                }
            }

            // Every key is preset to a zero decimal, so the caller can read all 18 entries even if
            // the reader returns no row; the read loop overwrites them.
            Hashtable result = new Hashtable();
            result.Add("m1", 0.00M);
            result.Add("m2", 0.00M);
            result.Add("m3", 0.00M);
            result.Add("m4", 0.00M);
            result.Add("m5", 0.00M);
            result.Add("m6", 0.00M);
            result.Add("m7", 0.00M);
            result.Add("m8", 0.00M);
            result.Add("m9", 0.00M);
            result.Add("m10", 0.00M);
            result.Add("m11", 0.00M);
            result.Add("m12", 0.00M);

            result.Add("h1", 0.00M);
            result.Add("h2", 0.00M);

            result.Add("q1", 0.00M);
            result.Add("q2", 0.00M);
            result.Add("q3", 0.00M);
            result.Add("q4", 0.00M);

            StringBuilder sbCmd = new StringBuilder();
            // One pass over the year's rows adds each amount to every bucket whose inclusive range
            // holds its date. A row therefore counts once in its month, once in its half and once
            // in its quarter. total_amount and rate are selected but not copied into the result.
            sbCmd.Append(@"
    select coalesce(sum(coalesce(fi_amount,0)),0) as total_amount
        , coalesce(sum( case when (fi_in_date >= @m1s and fi_in_date <= @m1e) then (fi_amount) else (0) end ),0) m1
        , coalesce(sum( case when (fi_in_date >= @m2s and fi_in_date <= @m2e) then (fi_amount) else (0) end ),0) m2
        , coalesce(sum( case when (fi_in_date >= @m3s and fi_in_date <= @m3e) then (fi_amount) else (0) end ),0) m3
        , coalesce(sum( case when (fi_in_date >= @m4s and fi_in_date <= @m4e) then (fi_amount) else (0) end ),0) m4
        , coalesce(sum( case when (fi_in_date >= @m5s and fi_in_date <= @m5e) then (fi_amount) else (0) end ),0) m5
        , coalesce(sum( case when (fi_in_date >= @m6s and fi_in_date <= @m6e) then (fi_amount) else (0) end ),0) m6
        , coalesce(sum( case when (fi_in_date >= @m7s and fi_in_date <= @m7e) then (fi_amount) else (0) end ),0) m7
        , coalesce(sum( case when (fi_in_date >= @m8s and fi_in_date <= @m8e) then (fi_amount) else (0) end ),0) m8
        , coalesce(sum( case when (fi_in_date >= @m9s and fi_in_date <= @m9e) then (fi_amount) else (0) end ),0) m9
        , coalesce(sum( case when (fi_in_date >= @m10s and fi_in_date <= @m10e) then (fi_amount) else (0) end ),0) m10
        , coalesce(sum( case when (fi_in_date >= @m11s and fi_in_date <= @m11e) then (fi_amount) else (0) end ),0) m11
        , coalesce(sum( case when (fi_in_date >= @m12s and fi_in_date <= @m12e) then (fi_amount) else (0) end ),0) m12
        , coalesce(sum( case when (fi_in_date >= @h1s and fi_in_date <= @h1e) then (fi_amount) else (0) end ),0) h1
        , coalesce(sum( case when (fi_in_date >= @h2s and fi_in_date <= @h2e) then (fi_amount) else (0) end ),0) h2
        , coalesce(sum( case when (fi_in_date >= @q1s and fi_in_date <= @q1e) then (fi_amount) else (0) end ),0) q1
        , coalesce(sum( case when (fi_in_date >= @q2s and fi_in_date <= @q2e) then (fi_amount) else (0) end ),0) q2
        , coalesce(sum( case when (fi_in_date >= @q3s and fi_in_date <= @q3e) then (fi_amount) else (0) end ),0) q3
        , coalesce(sum( case when (fi_in_date >= @q4s and fi_in_date <= @q4e) then (fi_amount) else (0) end ),0) q4
        , 0 as rate
    from finance_import fi
    where fi_deelted = 0 and (fi_in_date >= @fi_in_date_start and fi_in_date <= @fi_in_date_end )
");
            // The command, parameters and reader below are Firebird types, so the helper must hand
            // back an FbConnection.
            FbConnection sconn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand scmd = sconn.CreateCommand();
            scmd.CommandType = CommandType.Text;
            scmd.CommandText = sbCmd.ToString();

            // Loop index i binds parameters numbered i+1: slot 0 feeds @m1s and @m1e, and slot 11
            // feeds @m12s and @m12e, matching the column names in the SQL text.
            for(int i = 0; i < 12; i++) {
                scmd.Parameters.Add(string.Format("@m{0}s", (i + 1).ToString()), FbDbType.VarChar).Value = defDate_MonthAll_S[i, 0];
                scmd.Parameters.Add(string.Format("@m{0}e", (i + 1).ToString()), FbDbType.VarChar).Value = defDate_MonthAll_E[i, 0];
            }

            // Quarter slot i binds to @q(i+1)s and @q(i+1)e, so slot 3 gives the October to
            // December bounds.
            for(int i = 0; i < 4; i++) {
                scmd.Parameters.Add(string.Format("@q{0}s", (i + 1).ToString()), FbDbType.VarChar).Value = defDate_QuarterAll_S[i, 0];
                scmd.Parameters.Add(string.Format("@q{0}e", (i + 1).ToString()), FbDbType.VarChar).Value = defDate_QuarterAll_E[i, 0];
            }

            // Half slot 0 binds to @h1 and slot 1 to @h2, both inclusive at each end.
            for(int i = 0; i < 2; i++) {
                scmd.Parameters.Add(string.Format("@h{0}s", (i + 1).ToString()), FbDbType.VarChar).Value = defDate_YearHalf_S[i];
                scmd.Parameters.Add(string.Format("@h{0}e", (i + 1).ToString()), FbDbType.VarChar).Value = defDate_YearHalf_E[i];
            }

            // basic
            scmd.Parameters.Add("@fi_in_date_start", FbDbType.VarChar).Value = defDate_YearAll_S;
            // These bounds feed the where clause, limiting the scan to January 1 through December
            // 31 of the requested year.
            scmd.Parameters.Add("@fi_in_date_end", FbDbType.VarChar).Value = defDate_YearAll_E;

            // basic filter
            scmd.Parameters.Add("@year", FbDbType.VarChar).Value = yearBudget;

            // The outer try adds the database-settings prefix to every failure from opening,
            // reading or committing, including errors rethrown by the inner catch.
            try {
                // The connection is opened through CommUtility with the configured server type
                // before the transaction starts, since BeginTransaction needs an open connection.
                CommUtility.fOpen_mSystem_DbConnect(sconn, dbConDataHelper.databaseServerType);
                // The read runs inside this transaction, which is committed only after the row has
                // been copied.
                FbTransaction strans = sconn.BeginTransaction();
                scmd.Transaction = strans;

                try {

                    // A sum without GROUP BY returns exactly one row even when no entry matches.
                    // The coalesce wrappers turn that into zeros, so this loop body runs once.
                    FbDataReader dr = scmd.ExecuteReader();
                    while(dr.Read()) {

                        // Each column is converted through its string form into a decimal,
                        // replacing the zero preset for that key.
                        result["m1"] = decimal.Parse(dr["m1"].ToString());
                        result["m2"] = decimal.Parse(dr["m2"].ToString());
                        result["m3"] = decimal.Parse(dr["m3"].ToString());
                        result["m4"] = decimal.Parse(dr["m4"].ToString());
                        result["m5"] = decimal.Parse(dr["m5"].ToString());
                        result["m6"] = decimal.Parse(dr["m6"].ToString());
                        result["m7"] = decimal.Parse(dr["m7"].ToString());
                        result["m8"] = decimal.Parse(dr["m8"].ToString());
                        result["m9"] = decimal.Parse(dr["m9"].ToString());
                        result["m10"] = decimal.Parse(dr["m10"].ToString());
                        result["m11"] = decimal.Parse(dr["m11"].ToString());
                        result["m12"] = decimal.Parse(dr["m12"].ToString());

                        result["h1"] = decimal.Parse(dr["h1"].ToString());
                        result["h2"] = decimal.Parse(dr["h2"].ToString());

                        result["q1"] = decimal.Parse(dr["q1"].ToString());
                        result["q2"] = decimal.Parse(dr["q2"].ToString());
                        result["q3"] = decimal.Parse(dr["q3"].ToString());
                        result["q4"] = decimal.Parse(dr["q4"].ToString());
                    }

                    // Commit comes before the reader is closed; the reader is closed and disposed
                    // only on this success path.
                    strans.Commit();
                    if(dr.IsClosed == false) {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }
                } catch(Exception ex) {
                    // Any error while reading or committing rolls the transaction back. The error
                    // is rethrown with the same message and the original kept as inner exception.
                    strans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch(Exception ex) {
                // The message joins the fixed prefix, a newline and the underlying message, so
                // inner failures carry both texts.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            } finally {
                // This block runs on success and failure alike. It disposes the command, then
                // closes and disposes the connection, so that connection object cannot be used
                // again after the method returns.
                if(scmd != null) {
                    scmd.Dispose();
                    scmd = null;
                }

                if(sconn != null) {
                    if(sconn.State != ConnectionState.Closed) {
                        sconn.Close();
                    }
                    sconn.Dispose();
                    sconn = null;
                }
            }
            // Reached only on success; any failure leaves through the throw above.
            return result;
        }

        /// <summary>
        /// Mirrors the income summary for expenses. It sums fo_amount by fo_out_date from
        /// finance_expense, keeping only rows whose fo_deelted is 0. Argument rules, keys and range
        /// math are the same.
        /// </summary>
        protected internal Hashtable mFinance_Statics_MonthOut_Summary(bool defDaySearch, string argYearBudget, string argDefDate_S, string argDefDate_E) {

            // A blank year fails with code 0100 before any dates or connection are touched.
            if(string.IsNullOrWhiteSpace(argYearBudget)) {
                throw new Exception("0100 가져올 조회 데이터가 부족합니다.");
            }

            // With defDaySearch true, both bounds must be non-blank or the call fails with code
            // 0200.
            if(defDaySearch) {
                if(string.IsNullOrWhiteSpace(argDefDate_S) || string.IsNullOrWhiteSpace(argDefDate_E)) {
                    throw new Exception("0200 가져올 조회 데이터가 부족합니다.");
                }
            }

            string yearBudget = argYearBudget;
            string defDate_YearAll_S, defDate_YearAll_E;
            string[] defDate_YearHalf_S = new string[2];
            string[] defDate_YearHalf_E = new string[2];
            string[,] defDate_QuarterAll_S = new string[4, 2];
            string[,] defDate_QuarterAll_E = new string[4, 2];
            string[,] defDate_MonthAll_S = new string[12, 2];
            string[,] defDate_MonthAll_E = new string[12, 2];

            // Custom ranges always end here as unsupported, so only yearly summaries return data.
            if(defDaySearch) {
                throw new Exception("지원하지 않습니다.");
            } else {

                // 기본 : 년도 1월1일  ~ 연도 12월31일.
                DateTime byearStart = new DateTime(int.Parse(yearBudget.ToString()), 1, 1);
                DateTime defDate_YearAllStart = byearStart;
                // The next January 1 minus one day gives the year's last day, such as 2023-12-31
                // for 2023.
                DateTime defDate_YearAllEnd = defDate_YearAllStart.AddYears(1).AddDays(-1);
                // 상 : 년도 1월1일 ~ 년도 6월 30일
                // 하 : 년도 7월 1일 ~ 년도 12월31일
                DateTime defDate_YearHalfStart_Q1 = new DateTime(byearStart.Year, 1, 1);
                // The first half ends the day before July 1, giving 2023-06-30 for 2023.
                DateTime defDate_YearHalfEnd_Q1 = defDate_YearHalfStart_Q1.AddMonths(6).AddDays(-1);
                DateTime defDate_YearHalfStart_Q2 = new DateTime(byearStart.Year, 7, 1);
                DateTime defDate_YearHalfEnd_Q2 = defDate_YearHalfStart_Q2.AddMonths(6).AddDays(-1);

                // 연간, 반기
                defDate_YearAll_S = defDate_YearAllStart.ToString("yyyy-MM-dd");
                defDate_YearAll_E = defDate_YearAllEnd.ToString("yyyy-MM-dd");

                defDate_YearHalf_S[0] = defDate_YearHalfStart_Q1.ToString("yyyy-MM-dd");
                defDate_YearHalf_E[0] = defDate_YearHalfEnd_Q1.ToString("yyyy-MM-dd");

                defDate_YearHalf_S[1] = defDate_YearHalfStart_Q2.ToString("yyyy-MM-dd");
                defDate_YearHalf_E[1] = defDate_YearHalfEnd_Q2.ToString("yyyy-MM-dd");

                // Quarters start at months 0, 3, 6 and 9 from January; for 2023 the last runs
                // 2023-10-01 to 2023-12-31.
                for(int i = 0; i < 4; i++) {
                    DateTime defDate_QuarterStart = byearStart.AddMonths(i * 3);
                    DateTime defDate_QuarterEnd = defDate_QuarterStart.AddMonths(3).AddDays(-1);

                    defDate_QuarterAll_S[i, 0] = defDate_QuarterStart.ToString("yyyy-MM-dd");
                    defDate_QuarterAll_E[i, 0] = defDate_QuarterEnd.ToString("yyyy-MM-dd");
                }

                // 월별
                for(int i = 0; i < 12; i++) {
                    // Month ends come from the next month's first minus one day, so April 2023
                    // ends 2023-04-30.
                    DateTime defDate_MonthStart = byearStart.AddMonths(i);
                    DateTime defDate_MonthEnd = defDate_MonthStart.AddMonths(1).AddDays(-1);

                    defDate_MonthAll_S[i, 0] = defDate_MonthStart.ToString("yyyy-MM-dd");
                    defDate_MonthAll_E[i, 0] = defDate_MonthEnd.ToString("yyyy-MM-dd");
                }
            }

            // The zero presets guarantee all 18 keys exist before the query runs.
            Hashtable result = new Hashtable();
            result.Add("m1", 0.00M);
            result.Add("m2", 0.00M);
            result.Add("m3", 0.00M);
            result.Add("m4", 0.00M);
            result.Add("m5", 0.00M);
            result.Add("m6", 0.00M);
            result.Add("m7", 0.00M);
            result.Add("m8", 0.00M);
            result.Add("m9", 0.00M);
            result.Add("m10", 0.00M);
            result.Add("m11", 0.00M);
            result.Add("m12", 0.00M);

            result.Add("h1", 0.00M);
            result.Add("h2", 0.00M);

            result.Add("q1", 0.00M);
            result.Add("q2", 0.00M);
            result.Add("q3", 0.00M);
            result.Add("q4", 0.00M);

            StringBuilder sbCmd = new StringBuilder();
            // Each bucket column sums fo_amount only for dates inside its inclusive range, so one
            // expense row adds to its month, half and quarter at once.
            sbCmd.Append(@"
    select coalesce(sum(coalesce(fo_amount,0)),0) as total_amount
        , coalesce(sum( case when (fo_out_date >= @m1s and fo_out_date <= @m1e) then (fo_amount) else (0) end ),0) m1
        , coalesce(sum( case when (fo_out_date >= @m2s and fo_out_date <= @m2e) then (fo_amount) else (0) end ),0) m2
        , coalesce(sum( case when (fo_out_date >= @m3s and fo_out_date <= @m3e) then (fo_amount) else (0) end ),0) m3
        , coalesce(sum( case when (fo_out_date >= @m4s and fo_out_date <= @m4e) then (fo_amount) else (0) end ),0) m4
        , coalesce(sum( case when (fo_out_date >= @m5s and fo_out_date <= @m5e) then (fo_amount) else (0) end ),0) m5
        , coalesce(sum( case when (fo_out_date >= @m6s and fo_out_date <= @m6e) then (fo_amount) else (0) end ),0) m6
        , coalesce(sum( case when (fo_out_date >= @m7s and fo_out_date <= @m7e) then (fo_amount) else (0) end ),0) m7
        , coalesce(sum( case when (fo_out_date >= @m8s and fo_out_date <= @m8e) then (fo_amount) else (0) end ),0) m8
        , coalesce(sum( case when (fo_out_date >= @m9s and fo_out_date <= @m9e) then (fo_amount) else (0) end ),0) m9
        , coalesce(sum( case when (fo_out_date >= @m10s and fo_out_date <= @m10e) then (fo_amount) else (0) end ),0) m10
        , coalesce(sum( case when (fo_out_date >= @m11s and fo_out_date <= @m11e) then (fo_amount) else (0) end ),0) m11
        , coalesce(sum( case when (fo_out_date >= @m12s and fo_out_date <= @m12e) then (fo_amount) else (0) end ),0) m12
        , coalesce(sum( case when (fo_out_date >= @h1s and fo_out_date <= @h1e) then (fo_amount) else (0) end ),0) h1
        , coalesce(sum( case when (fo_out_date >= @h2s and fo_out_date <= @h2e) then (fo_amount) else (0) end ),0) h2
        , coalesce(sum( case when (fo_out_date >= @q1s and fo_out_date <= @q1e) then (fo_amount) else (0) end ),0) q1
        , coalesce(sum( case when (fo_out_date >= @q2s and fo_out_date <= @q2e) then (fo_amount) else (0) end ),0) q2
        , coalesce(sum( case when (fo_out_date >= @q3s and fo_out_date <= @q3e) then (fo_amount) else (0) end ),0) q3
        , coalesce(sum( case when (fo_out_date >= @q4s and fo_out_date <= @q4e) then (fo_amount) else (0) end ),0) q4
        , 0 as rate
    from finance_expense fo
    where fo_deelted = 0 and (fo_out_date >= @fo_out_date_start and fo_out_date <= @fo_out_date_end )
");
            // A Firebird connection is required here, as in the income summary.
            FbConnection sconn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand scmd = sconn.CreateCommand();
            scmd.CommandType = CommandType.Text;
            scmd.CommandText = sbCmd.ToString();

            // Parameter names are built from i+1 so they match @m1s through @m12e in the SQL text.
            for(int i = 0; i < 12; i++) {
                scmd.Parameters.Add(string.Format("@m{0}s", (i + 1).ToString()), FbDbType.VarChar).Value = defDate_MonthAll_S[i, 0];
                scmd.Parameters.Add(string.Format("@m{0}e", (i + 1).ToString()), FbDbType.VarChar).Value = defDate_MonthAll_E[i, 0];
            }

            // Quarter bounds bind to @q1 through @q4 from array slots 0 to 3.
            for(int i = 0; i < 4; i++) {
                scmd.Parameters.Add(string.Format("@q{0}s", (i + 1).ToString()), FbDbType.VarChar).Value = defDate_QuarterAll_S[i, 0];
                scmd.Parameters.Add(string.Format("@q{0}e", (i + 1).ToString()), FbDbType.VarChar).Value = defDate_QuarterAll_E[i, 0];
            }

            // Half-year bounds bind to @h1 and @h2 from slots 0 and 1.
            for(int i = 0; i < 2; i++) {
                scmd.Parameters.Add(string.Format("@h{0}s", (i + 1).ToString()), FbDbType.VarChar).Value = defDate_YearHalf_S[i];
                scmd.Parameters.Add(string.Format("@h{0}e", (i + 1).ToString()), FbDbType.VarChar).Value = defDate_YearHalf_E[i];
            }

            // basic
            scmd.Parameters.Add("@fo_out_date_start", FbDbType.VarChar).Value = defDate_YearAll_S;
            // These year bounds narrow the where clause to the requested calendar year.
            scmd.Parameters.Add("@fo_out_date_end", FbDbType.VarChar).Value = defDate_YearAll_E;

            // basic filter
            scmd.Parameters.Add("@year", FbDbType.VarChar).Value = yearBudget;

            // All failures inside, including rethrown ones, get the database-settings prefix from
            // the outer catch.
            try {
                CommUtility.fOpen_mSystem_DbConnect(sconn, dbConDataHelper.databaseServerType);
                FbTransaction strans = sconn.BeginTransaction();
                scmd.Transaction = strans;

                try {

                    // The aggregate yields exactly one row, and its coalesce wrappers give zeros
                    // when no expense matches.
                    FbDataReader dr = scmd.ExecuteReader();
                    while(dr.Read()) {

                        // Values pass through text into decimal, replacing the preset zeros key by
                        // key.
                        result["m1"] = decimal.Parse(dr["m1"].ToString());
                        result["m2"] = decimal.Parse(dr["m2"].ToString());
                        result["m3"] = decimal.Parse(dr["m3"].ToString());
                        result["m4"] = decimal.Parse(dr["m4"].ToString());
                        result["m5"] = decimal.Parse(dr["m5"].ToString());
                        result["m6"] = decimal.Parse(dr["m6"].ToString());
                        result["m7"] = decimal.Parse(dr["m7"].ToString());
                        result["m8"] = decimal.Parse(dr["m8"].ToString());
                        result["m9"] = decimal.Parse(dr["m9"].ToString());
                        result["m10"] = decimal.Parse(dr["m10"].ToString());
                        result["m11"] = decimal.Parse(dr["m11"].ToString());
                        result["m12"] = decimal.Parse(dr["m12"].ToString());

                        result["h1"] = decimal.Parse(dr["h1"].ToString());
                        result["h2"] = decimal.Parse(dr["h2"].ToString());

                        result["q1"] = decimal.Parse(dr["q1"].ToString());
                        result["q2"] = decimal.Parse(dr["q2"].ToString());
                        result["q3"] = decimal.Parse(dr["q3"].ToString());
                        result["q4"] = decimal.Parse(dr["q4"].ToString());
                    }

                    // The reader is committed and then closed; this close happens only when no
                    // exception occurred.
                    strans.Commit();
                    if(dr.IsClosed == false) {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }
                } catch(Exception ex) {
                    // Rollback undoes the transaction before the error is rethrown with its
                    // original message and inner exception.
                    strans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch(Exception ex) {
                // The newline separates the fixed prefix from the underlying error text.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            } finally {
                // Cleanup runs on every path, releasing the command before closing and disposing
                // the connection.
                if(scmd != null) {
                    scmd.Dispose();
                    scmd = null;
                }

                if(sconn != null) {
                    if(sconn.State != ConnectionState.Closed) {
                        sconn.Close();
                    }
                    sconn.Dispose();
                    sconn = null;
                }
            }
            // The Hashtable holds boxed decimals, so callers must unbox each entry as decimal.
            return result;
        }

        /// <summary>
        /// Counts all rows of CHRIST_MEMBER and appends the result as one new row to argDts. That
        /// table must already have TOT_ACCOUNT and TOT_COUNT columns. The count reaches the caller
        /// only through that row, while the returned int stays at its initial -1.
        /// </summary>
        protected internal int mChrist_Get_AllMember(DataTable argDts) {

            int result = -1;
            // A null table fails before any connection is taken.
            if(argDts == null) {
                throw new Exception("가져올 데이터가 부족합니다.");
            }

            StringBuilder sbCmd = new StringBuilder();
            // COUNT without GROUP BY yields exactly one row, even on an empty table, and
            // TOT_ACCOUNT is always a null placeholder stored as DBNull in the new row.
            sbCmd.Append(@" SELECT null  AS TOT_ACCOUNT, COALESCE( COUNT(CM.CM_SEQ ), 0) AS TOT_COUNT FROM CHRIST_MEMBER CM ");
            FbConnection sconn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand scmd = sconn.CreateCommand();
            scmd.CommandType = CommandType.Text;
            scmd.CommandText = sbCmd.ToString();

            try {
                // The connection is opened before the transaction begins, as in the summary
                // methods.
                CommUtility.fOpen_mSystem_DbConnect(sconn, dbConDataHelper.databaseServerType);
                FbTransaction strans = sconn.BeginTransaction();
                scmd.Transaction = strans;

                try {

                    FbDataReader dr = scmd.ExecuteReader();
                    while(dr.Read()) {
                        // Rows are appended, not replaced, so two calls on the same table leave
                        // two count rows. A table lacking either column makes the assignment
                        // throw, which the catches below roll back and wrap.
                        DataRow r = argDts.NewRow();
                        r["TOT_ACCOUNT"] = dr["TOT_ACCOUNT"];
                        r["TOT_COUNT"] = dr["TOT_COUNT"];
                        argDts.Rows.Add(r);
                    }

                    // Commit precedes closing the reader, which happens only on success.
                    strans.Commit();
                    if(dr.IsClosed == false) {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }
                } catch(Exception ex) {
                    // Rollback runs before rethrowing, keeping the original exception as inner.
                    strans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch(Exception ex) {
                // Every failure, including a column mismatch in argDts, reaches the caller with
                // the database-settings prefix.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            } finally {
                // Command and connection are released on every path, so each call needs a fresh
                // connection from the helper.
                if(scmd != null) {
                    scmd.Dispose();
                    scmd = null;
                }

                if(sconn != null) {
                    if(sconn.State != ConnectionState.Closed) {
                        sconn.Close();
                    }
                    sconn.Dispose();
                    sconn = null;
                }
            }
            // Always -1 at this point; read the count from the row added to argDts instead.
            return result;
        }
    }
}
