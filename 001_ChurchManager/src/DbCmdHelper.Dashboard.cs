/*
 * Reads member lists, dashboard counters, a weekly attendance report and the server's clock from a
 * Firebird database for one partial class. Each method asks the connection helper for a fresh
 * connection, opens it through CommUtility with the helper's server type, runs one text command
 * inside its own transaction and commits after reading. Inner failures roll back and are rethrown
 * with the same message, and most methods wrap them again in the fixed database-configuration
 * message. A finally block disposes the command and closes and disposes the connection, so no
 * connection outlives a call.
 */
using System;
using System.Linq;
using System.Text;

using ChurchManager;
using ChurchManager.Library;

using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// Source of every connection used here; methods call it for a new connection per query
        /// rather than keeping one open.
        /// </summary>
        private DbConnectorHelper dbConDataHelper;
        protected internal DbConnectorHelper DbConDataHelper
        {
            get { return dbConDataHelper; }
            set { dbConDataHelper = value; }
        }
        /// <summary>
        /// 기본 생성자
        /// </summary>
        /// <param name="argSystemDbConHelper"></param>
        public DbCmdHelper(DbConnectorHelper argSystemDbConHelper)
        {
            // The helper is stored as given; a null helper is not caught here and only fails at
            // the first query.
            this.dbConDataHelper = argSystemDbConHelper;
        }

        /// <summary>
        /// 현재 DB의 정보에 맞는 NetConnection을 받아 올수 있는 함수, using으로 이용해야한다.
        /// </summary>
        protected internal IDbConnection fCmsGetFbConnection()
        {
            // Hands out the helper's connection as a plain IDbConnection, so the caller owns
            // opening and disposing it.
            return dbConDataHelper.fGetSqlConnion();
        }

        #region 교인

        /// <summary>
        /// Fills a caller-built table with one row per member, so argDt must already define every
        /// column written below, including the derived EXT_HP_NO, EXT_CM_PIC_FULL and
        /// EXT_CM_PIC_SUB_FULL. Returns -1 for a null table and 1 after the query starts; errors
        /// surface as exceptions, not as codes.
        /// </summary>
        protected internal int fChristMemberSelect_Mini(DataTable argDt)
        {
            // Guard for null only; a table lacking a column fails later with an exception per row
            // access, not here.
            if (argDt == null)
            {
                return -1;
            }
            int nRst = 0;

            #region SQL
            System.Text.StringBuilder sSql = new StringBuilder();
            sSql.Append("SELECT   CM.CM_SEQ, CM.CM_CODE, CM.CM_NAME, CM.CM_GENDER, CM_FAMILY_MASTER_CM_SEQ ");
            sSql.Append("       , CM_CHRIST_FAMILY_RELATION_TXT, CM_DUTY_TXT, CM_TEL_NO, CM_HP_NO_F, CM_HP_NO_M, CM_HP_NO_L ");
            sSql.Append("       , CM.CM_PHOTO_ID_NAME, CM.CM_PHOTO_ID_PATH, CM.CM_PHOTO_SUB_NAME, CM.CM_PHOTO_SUB_PATH ");
            sSql.Append("       , CM.CM_TYPE, CM.CM_TYPE_SUB ");
            sSql.Append("       , cc_type.cd_text CM_TYPE_TXT ");
            sSql.Append("       , cc_type_sub.cd_text CM_TYPE_SUB_TXT ");
            sSql.Append("FROM CHRIST_MEMBER CM ");
            // Both code lookups are left joins filtered by code group (8 for type, 15 for sub
            // type), so a member with no matching code still appears with a null text column.
            sSql.Append("     left join christ_code cc_type on cm.cm_type = cc_type.cd_seq and cc_type.cd_cdd_fk=8  ");
            sSql.Append("     left join christ_code cc_type_sub on cm.cm_type_sub = cc_type_sub.cd_seq and cc_type_sub.cd_cdd_fk=15 ");
            // Rows arrive sorted by name ascending, and members sharing a name come out with the
            // higher code first.
            sSql.Append(" ORDER BY CM.CM_NAME, CM.CM_CODE DESC ");
            #endregion

            // Requires the helper to return an FbConnection; for any other type the cast gives
            // null and the next line throws before the try block is entered.
            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = sSql.ToString();
            try
            {
                // Opening goes through CommUtility so the server type from the helper decides how
                // the connection is opened.
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);

                // Even this read-only select runs in an explicit transaction that is committed
                // after the last row is read.
                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                try
                {
                    // Set before reading, so a query that returns no rows still reports 1 with
                    // argDt unchanged.
                    nRst = 1;
                    FbDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        System.Data.DataRow dtRow = argDt.NewRow();
                        dtRow["CM_SEQ"] = dr["CM_SEQ"];
                        dtRow["CM_CODE"] = dr["CM_CODE"];
                        dtRow["CM_NAME"] = dr["CM_NAME"];
                        dtRow["CM_FAMILY_MASTER_CM_SEQ"] = dr["CM_FAMILY_MASTER_CM_SEQ"];
                        dtRow["CM_CHRIST_FAMILY_RELATION_TXT"] = dr["CM_CHRIST_FAMILY_RELATION_TXT"];
                        dtRow["CM_DUTY_TXT"] = dr["CM_DUTY_TXT"];
                        dtRow["CM_TEL_NO"] = dr["CM_TEL_NO"];
                        dtRow["CM_HP_NO_F"] = dr["CM_HP_NO_F"];
                        dtRow["CM_HP_NO_M"] = dr["CM_HP_NO_M"];
                        dtRow["CM_HP_NO_L"] = dr["CM_HP_NO_L"];
                        string sHp = "";
                        // The three mobile parts are always joined with dashes; for 010, 1234 and
                        // 5678 this gives 010-1234-5678, while three empty parts give "--".
                        sHp = dr["CM_HP_NO_F"].ToString() + "-" + dr["CM_HP_NO_M"].ToString() + "-" + dr["CM_HP_NO_L"].ToString();
                        // Stripping the dashes tells an all-empty number apart: "--" becomes blank
                        // and the landline CM_TEL_NO is used instead, whereas a partly filled
                        // value such as "010--" is kept as it is.
                        if (string.IsNullOrWhiteSpace(sHp.Trim().Replace("-", "")))
                        {
                            dtRow["EXT_HP_NO"] = dr["CM_TEL_NO"].ToString();
                        }
                        else
                        {
                            dtRow["EXT_HP_NO"] = sHp;
                        }
                        // The full picture path is built only when both the file name and the
                        // folder are non-blank; otherwise the column keeps the table's default.
                        // For folder "photo" and name "a.jpg" it is App.StrChristianUrl followed
                        // by "photo\a.jpg".
                        if (!string.IsNullOrWhiteSpace(dr["CM_PHOTO_ID_NAME"].ToString()) && !string.IsNullOrWhiteSpace(dr["CM_PHOTO_ID_PATH"].ToString()))
                        {
                            dtRow["EXT_CM_PIC_FULL"] = ChurchManager.App.StrChristianUrl + dr["CM_PHOTO_ID_PATH"].ToString().Trim() + "\\" + dr["CM_PHOTO_ID_NAME"].ToString().Trim();
                        }

                        if (!string.IsNullOrWhiteSpace(dr["CM_PHOTO_SUB_NAME"].ToString()) && !string.IsNullOrWhiteSpace(dr["CM_PHOTO_SUB_PATH"].ToString()))
                        {
                            dtRow["EXT_CM_PIC_SUB_FULL"] = ChurchManager.App.StrChristianUrl + dr["CM_PHOTO_SUB_PATH"].ToString().Trim() + "\\" + dr["CM_PHOTO_SUB_NAME"].ToString().Trim();
                        }

                        dtRow["CM_TYPE"] = dr["CM_TYPE"];
                        dtRow["CM_TYPE_SUB"] = dr["CM_TYPE_SUB"];

                        dtRow["CM_TYPE_TXT"] = dr["CM_TYPE_TXT"];
                        dtRow["CM_TYPE_SUB_TXT"] = dr["CM_TYPE_SUB_TXT"];

                        argDt.Rows.Add(dtRow);
                    }
                    // Commit runs before the reader is closed; the reader is closed only on this
                    // success path.
                    fbt.Commit();
                    if (!dr.IsClosed)
                    {
                        dr.Close(); dr.Dispose(); dr = null;
                    }
                }
                catch (Exception ex)
                {
                    // Rollback happens first, then the original exception is wrapped with its own
                    // message so the outer catch can add the configuration prefix.
                    fbt.Rollback(); throw new Exception(ex.Message, ex);
                }

            }
            catch (Exception ex)
            {
                // Every failure inside the try, including a bad SQL or a missing DataTable column,
                // reaches the caller with this fixed prefix and the original exception as
                // InnerException.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);

            }
            finally
            {
                // Runs on success and failure alike, so each call leaves no open command or
                // connection behind.
                if (cmd != null)
                {
                    cmd.Dispose(); cmd = null;
                }
                if (con != null)
                {
                    if (con.State != System.Data.ConnectionState.Closed)
                    {
                        con.Close();
                    }
                    con.Dispose(); con = null;
                }
            }
            return nRst; ;
        }

        #endregion

        #region 대쉬보드

        /// <summary>
        /// 등록된 성도의 숫자를 구해온다.
        /// </summary>
        protected internal int mChrist_MaxCount()
        {
            int re = 0;
            #region SQL
            System.Text.StringBuilder sbSql = new StringBuilder();
            // Only rows with CM_IS_DELETED equal to 0 are counted, so soft-deleted members are
            // excluded.
            sbSql.Append(" SELECT COUNT(*)  AS TOT_COUNT FROM CHRIST_MEMBER WHERE CM_IS_DELETED=0 ");
            #endregion
            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = sbSql.ToString();
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                try
                {
                    object obj = cmd.ExecuteScalar();
                    fbt.Commit();
                    // TryParse leaves re at 0 if the scalar text is not an integer, so a bad
                    // result looks like an empty table instead of an error.
                    int.TryParse(obj.ToString(), out re);
                }
                catch (Exception ex)
                {
                    fbt.Rollback(); throw new Exception(ex.Message, ex);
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
                    cmd.Dispose(); cmd = null;
                }
                if (con != null)
                {
                    if (con.State != System.Data.ConnectionState.Closed)
                    {
                        con.Close();
                    }
                    con.Dispose(); con = null;
                }
            }
            return re;
        }

        /// <summary>
        /// 1년 생일 카운트
        /// </summary>
        protected internal int mChrist_BirthdayCount_LunaAndKor(string argLunaS, string argLunaE, string argKorS, string argKorE)
        {
            int re = 0;
            #region SQL
            System.Text.StringBuilder sbSql = new StringBuilder();
            // Characters 5 to 8 of CM_BIRTHDAYN are cast to an integer: a stored 19850314 gives
            // 0314, i.e. 314, which falls in a 301 to 331 range. Members whose birthday code is
            // BT10010 are tested against the first pair and BT10020 against the second; any other
            // code or a missing code is never counted.
            sbSql.Append(@"
SELECT count(*) FROM CHRIST_MEMBER cm
 LEFT JOIN CHRIST_CODE B ON (B.CD_SEQ = cm.CM_BIRTHDAY_CODE)
WHERE cm.CM_IS_DELETED=0 AND (
      ( B.CD_CODE='BT10010' and cast(substring(cm.CM_BIRTHDAYN from 5 for 4 ) as integer) >= @lunaS and cast(substring(cm.CM_BIRTHDAYN from 5 for 4 ) as integer) <= @lunaE  ) OR
      ( B.CD_CODE='BT10020' and cast(substring(cm.CM_BIRTHDAYN from 5 for 4 ) as integer) >= @korS and cast(substring(cm.CM_BIRTHDAYN from 5 for 4 ) as integer) <= @korE  ) 
       )");
            #endregion
            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = sbSql.ToString();
            // The string arguments are bound as parameters and the database converts them for the
            // integer comparison, so values that cannot convert make the query fail.
            cmd.Parameters.AddWithValue("@lunaS", argLunaS);
            cmd.Parameters.AddWithValue("@lunaE", argLunaE);
            cmd.Parameters.AddWithValue("@korS", argKorS);
            cmd.Parameters.AddWithValue("@korE", argKorE);
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                try
                {
                    object obj = cmd.ExecuteScalar();
                    fbt.Commit();
                    int.TryParse(obj.ToString(), out re);
                }
                catch (Exception ex)
                {
                    fbt.Rollback(); throw new Exception(ex.Message, ex);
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
                    cmd.Dispose(); cmd = null;
                }
                if (con != null)
                {
                    if (con.State != System.Data.ConnectionState.Closed)
                    {
                        con.Close();
                    }
                    con.Dispose(); con = null;
                }
            }
            return re;
        }

        /// <summary>
        /// 1년 입교인수 카운트
        /// </summary>
        protected internal int mChrist_Count_Registed_DateFrom(string argLunaS, string argLunaE)
        {
            int re = 0;
            #region SQL
            System.Text.StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(*) from christ_member cm where cm.cm_is_deleted=0 and( cm.cm_register_datetime   BETWEEN  @dateS AND @dateE )");
            #endregion
            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = sbSql.ToString();
            // argLunaS and argLunaE are bound to @dateS and @dateE respectively, in that order.
            cmd.Parameters.AddWithValue("@dateS", argLunaS);
            cmd.Parameters.AddWithValue("@dateE", argLunaE);
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                try
                {
                    object obj = cmd.ExecuteScalar();
                    fbt.Commit();
                    int.TryParse(obj.ToString(), out re);
                }
                catch (Exception ex)
                {
                    fbt.Rollback(); throw new Exception(ex.Message, ex);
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
                    cmd.Dispose(); cmd = null;
                }
                if (con != null)
                {
                    if (con.State != System.Data.ConnectionState.Closed)
                    {
                        con.Close();
                    }
                    con.Dispose(); con = null;
                }
            }
            return re;
        }

        /// <summary>
        /// 출석카운트 계산
        /// </summary>
        protected internal int[] mChrist_Count_Attend_DateFrom(string argLunaS, string argLunaE)
        {
            // re is the same array as arrRe, so writes through re are what the caller receives; it
            // starts all zero.
            int[] arrRe = new int[13];
            int[] re = arrRe;
            #region SQL
            System.Text.StringBuilder sbSql = new StringBuilder();
            // Each flag counts as 1 only when it equals exactly 1, and coalesce turns an empty
            // match into 0. For two rows, one with flags 1 and 3 set and one with flag 1, this
            // yields att 3, att1 2 and att3 1.
            sbSql.Append(@"
select
         coalesce( sum( case when (cah.cah_chk_attend_1 = 1) then (1) else (0) end ),0)
       + coalesce( sum( case when (cah.cah_chk_attend_2 = 1) then (1) else (0) end ),0)
       + coalesce( sum( case when (cah.cah_chk_attend_3 = 1) then (1) else (0) end ),0)
       + coalesce( sum( case when (cah.cah_chk_attend_4 = 1) then (1) else (0) end ),0)
       + coalesce( sum( case when (cah.cah_chk_attend_5 = 1) then (1) else (0) end ),0)
       + coalesce( sum( case when (cah.cah_chk_attend_6 = 1) then (1) else (0) end ),0)
       + coalesce( sum( case when (cah.cah_chk_attend_7 = 1) then (1) else (0) end ),0)
       + coalesce( sum( case when (cah.cah_chk_attend_8 = 1) then (1) else (0) end ),0)
       + coalesce( sum( case when (cah.cah_chk_attend_9 = 1) then (1) else (0) end ),0)
       + coalesce( sum( case when (cah.cah_chk_attend_10 = 1) then (1) else (0) end ),0)
       + coalesce( sum( case when (cah.cah_chk_attend_11 = 1) then (1) else (0) end ),0)
       + coalesce( sum( case when (cah.cah_chk_attend_12 = 1) then (1) else (0) end ),0) att

       , coalesce( sum( case when (cah.cah_chk_attend_1 = 1) then (1) else (0) end ),0) att1
       , coalesce( sum( case when (cah.cah_chk_attend_2 = 1) then (1) else (0) end ),0) att2
       , coalesce( sum( case when (cah.cah_chk_attend_3 = 1) then (1) else (0) end ),0) att3
       , coalesce( sum( case when (cah.cah_chk_attend_4 = 1) then (1) else (0) end ),0) att4
       , coalesce( sum( case when (cah.cah_chk_attend_5 = 1) then (1) else (0) end ),0) att5
       , coalesce( sum( case when (cah.cah_chk_attend_6 = 1) then (1) else (0) end ),0) att6
       , coalesce( sum( case when (cah.cah_chk_attend_7 = 1) then (1) else (0) end ),0) att7
       , coalesce( sum( case when (cah.cah_chk_attend_8 = 1) then (1) else (0) end ),0) att8
       , coalesce( sum( case when (cah.cah_chk_attend_9 = 1) then (1) else (0) end ),0) att9
       , coalesce( sum( case when (cah.cah_chk_attend_10 = 1) then (1) else (0) end ),0) att10
       , coalesce( sum( case when (cah.cah_chk_attend_11 = 1) then (1) else (0) end ),0) att11
       , coalesce( sum( case when (cah.cah_chk_attend_12 = 1) then (1) else (0) end ),0) att12
from christ_attend_history cah
where cah.cah_deleted = 0 and (cah.cah_accept_date between @dateS and @dateE  )");
            #endregion
            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = sbSql.ToString();
            cmd.Parameters.AddWithValue("@dateS", argLunaS);
            cmd.Parameters.AddWithValue("@dateE", argLunaE);
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                try
                {
                    FbDataReader dr = cmd.ExecuteReader();
                    // An aggregate query without GROUP BY returns one row even when nothing
                    // matches, so this branch fills the array with zeros or counts.
                    if (dr.Read())
                    {
                        // The select lists exactly 13 columns, matching the array length, so the
                        // column index maps directly onto the array index.
                        for (int i = 0; i < dr.VisibleFieldCount; i++)
                        {
                            int resultCnt = 0;
                            // Any value that does not parse as an integer is stored as 0.
                            int.TryParse(dr[i].ToString(), out resultCnt);
                            re[i] = resultCnt;
                        }
                    }
                    fbt.Commit();
                }
                catch (Exception ex)
                {
                    fbt.Rollback(); throw new Exception(ex.Message, ex);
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
                    cmd.Dispose(); cmd = null;
                }
                if (con != null)
                {
                    if (con.State != System.Data.ConnectionState.Closed)
                    {
                        con.Close();
                    }
                    con.Dispose(); con = null;
                }
            }
            return re;
        }

        #endregion

        #region 리포트

        /// <summary>
        /// 서머리 > 출석
        /// 주간출석 통게 가져오
        /// </summary>
        protected internal int mChrist_Attend_StatisticWeeks(DataSet argFillDataSet, string argCmSeq, string argYear)
        {
            int re = -1;

            // All three inputs are required; a null DataSet or a blank member or year throws
            // before any SQL is built.
            if (argFillDataSet == null || string.IsNullOrWhiteSpace(argCmSeq) || string.IsNullOrWhiteSpace(argYear))
            {
                throw new Exception("출석 정보 불러오기 인자가 부족합니다.");
            }


            #region SQL
            ChurchManager.Library.MonthWeekInfo mwi;

            // wCnt is the month from 1 to 12, nM the week number inside that month, and nWeekCnt
            // the running week counter written as WEEKALL.
            int wCnt = 1, nWeekCnt = 1, nM = 1;
            System.Text.StringBuilder sbSql = new StringBuilder();
            // The first SELECT gets a blank prefix, and every later one is joined with UNION ALL
            // so each week stays a separate result row.
            string sUnion = " ";

            // The loop ends only after month 12 reports its last week, so it relies on
            // MonthWeekInfo returning true from getIsLastWeek for every month.
            for (; wCnt <= 12; )
            {
                // Month is passed zero-padded (for example "03") and the week inside the month as
                // plain text (for example "2").
                mwi = new Library.MonthWeekInfo(argYear, wCnt.ToString().PadLeft(2, '0'), nM.ToString());
                string wDate1 = mwi.getWeekStartDate();
                string wDate2 = mwi.getWeekEndDate();

                // The week bounds are read as eight-character yyyyMMdd text; 20240304 becomes
                // 2024-03-04 for the SQL date literal.
                string sY1 = wDate1.Substring(0, 4);
                string sM1 = wDate1.Substring(4, 2);
                string sD1 = wDate1.Substring(6, 2);
                string fromDate = sY1 + "-" + sM1 + "-" + sD1;

                string sY2 = wDate2.Substring(0, 4);
                string sM2 = wDate2.Substring(4, 2);
                string sD2 = wDate2.Substring(6, 2);
                string toDate = sY2 + "-" + sM2 + "-" + sD2;

                sbSql.Append(" " + sUnion + " ");
                // The year is embedded as a literal with single quotes doubled, and the month,
                // week and running week numbers are written as text columns so every row carries
                // its own label.
                sbSql.Append(string.Format("SELECT '{0}' AS YEARS, '{1}' AS MONTHS,  '{2}' AS WEEKS, '{3}' AS WEEKALL", argYear.Replace("'", "''"), wCnt.ToString().PadLeft(2, '0'), nM.ToString(), nWeekCnt.ToString()));
                sbSql.Append(" ,COALESCE( SUM(CAH_CHK_ATTEND_1),0 ) AS ATT1, COALESCE( SUM(CAH_CHK_ATTEND_2),0 ) AS ATT2, COALESCE( SUM(CAH_CHK_ATTEND_3),0 ) AS ATT3 ");
                sbSql.Append(" ,COALESCE( SUM(CAH_CHK_ATTEND_4),0 ) AS ATT4, COALESCE( SUM(CAH_CHK_ATTEND_5),0 ) AS ATT5, COALESCE( SUM(CAH_CHK_ATTEND_6),0 ) AS ATT6");
                sbSql.Append(" ,COALESCE( SUM(CAH_CHK_ATTEND_7),0 ) AS ATT7, COALESCE( SUM(CAH_CHK_ATTEND_8),0 ) AS ATT8, COALESCE( SUM(CAH_CHK_ATTEND_9),0 ) AS ATT9");
                sbSql.Append(" ,COALESCE( SUM(CAH_CHK_ATTEND_10),0 ) AS ATT10, COALESCE( SUM(CAH_CHK_ATTEND_11),0 ) AS ATT11, COALESCE( SUM(CAH_CHK_ATTEND_12),0 ) AS ATT12");
                // The week's dates go into the text as literals while the member is the shared
                // @cmSeq parameter used by every SELECT in the union; both bounds are inclusive.
                sbSql.Append(string.Format(" FROM CHRIST_ATTEND_HISTORY WHERE CAH_CM_SEQ = @cmSeq AND ( CAH_ACCEPT_DATE >= '{0}' AND CAH_ACCEPT_DATE <= '{1}' )", fromDate, toDate));

                sUnion = " UNION ALL ";

                // On a month's last week the month advances and the in-month week resets to 1;
                // otherwise only the week counters advance.
                if (mwi.getIsLastWeek())
                {
                    wCnt++;
                    nM = 1;
                }
                else
                {
                    nWeekCnt++;
                    nM++;
                }
            }
            #endregion
            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = sbSql.ToString();
            // One parameter value serves all the unioned SELECTs, since each one refers to @cmSeq
            // by the same name.
            cmd.Parameters.AddWithValue("@cmSeq", argCmSeq);
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                try
                {
                    FbDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        // The table is looked up by name for each row, so the DataSet must hold
                        // EX_SUMMARY_ATTEND with YEARS, WEEKALL, MONTHS, WEEKS, MONTH_WEEK_TXT and
                        // ATTED_1 to ATTED_12.
                        System.Data.DataRow dtRow = argFillDataSet.Tables["EX_SUMMARY_ATTEND"].NewRow();
                        dtRow["YEARS"] = dr["YEARS"];
                        dtRow["WEEKALL"] = dr["WEEKALL"];
                        dtRow["MONTHS"] = dr["MONTHS"];
                        dtRow["WEEKS"] = dr["WEEKS"];
                        // Built from the padded month and plain week text, so month 3 week 2 shows
                        // as "  03월 2주" with two leading spaces.
                        dtRow["MONTH_WEEK_TXT"] = "  " + dr["MONTHS"].ToString() + "월 " + dr["WEEKS"].ToString() + "주";
                        // A column gets the circle mark when that week's summed flag is above
                        // zero; otherwise it keeps the table default. int.Parse throws on a
                        // non-integer sum, which ends the whole report with the wrapped error.
                        if (dr["ATT1"] != null && dr["ATT1"] != DBNull.Value && int.Parse(dr["ATT1"].ToString()) > 0) { dtRow["ATTED_1"] = "○"; }
                        if (dr["ATT2"] != null && dr["ATT2"] != DBNull.Value && int.Parse(dr["ATT2"].ToString()) > 0) { dtRow["ATTED_2"] = "○"; }
                        if (dr["ATT3"] != null && dr["ATT3"] != DBNull.Value && int.Parse(dr["ATT3"].ToString()) > 0) { dtRow["ATTED_3"] = "○"; }
                        if (dr["ATT4"] != null && dr["ATT4"] != DBNull.Value && int.Parse(dr["ATT4"].ToString()) > 0) { dtRow["ATTED_4"] = "○"; }
                        if (dr["ATT5"] != null && dr["ATT5"] != DBNull.Value && int.Parse(dr["ATT5"].ToString()) > 0) { dtRow["ATTED_5"] = "○"; }
                        if (dr["ATT6"] != null && dr["ATT6"] != DBNull.Value && int.Parse(dr["ATT6"].ToString()) > 0) { dtRow["ATTED_6"] = "○"; }
                        if (dr["ATT7"] != null && dr["ATT7"] != DBNull.Value && int.Parse(dr["ATT7"].ToString()) > 0) { dtRow["ATTED_7"] = "○"; }
                        if (dr["ATT8"] != null && dr["ATT8"] != DBNull.Value && int.Parse(dr["ATT8"].ToString()) > 0) { dtRow["ATTED_8"] = "○"; }
                        if (dr["ATT9"] != null && dr["ATT9"] != DBNull.Value && int.Parse(dr["ATT9"].ToString()) > 0) { dtRow["ATTED_9"] = "○"; }
                        if (dr["ATT10"] != null && dr["ATT10"] != DBNull.Value && int.Parse(dr["ATT10"].ToString()) > 0) { dtRow["ATTED_10"] = "○"; }
                        if (dr["ATT11"] != null && dr["ATT11"] != DBNull.Value && int.Parse(dr["ATT11"].ToString()) > 0) { dtRow["ATTED_11"] = "○"; }
                        if (dr["ATT12"] != null && dr["ATT12"] != DBNull.Value && int.Parse(dr["ATT12"].ToString()) > 0) { dtRow["ATTED_12"] = "○"; }
                        

                        argFillDataSet.Tables["EX_SUMMARY_ATTEND"].Rows.Add(dtRow);

                    }
                    fbt.Commit();
                    if (!dr.IsClosed)
                    {
                        dr.Close(); dr.Dispose(); dr = null;
                    }
                }
                catch (Exception ex)
                {
                    fbt.Rollback(); throw new Exception(ex.Message, ex);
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
                    cmd.Dispose(); cmd = null;
                }
                if (con != null)
                {
                    if (con.State != System.Data.ConnectionState.Closed)
                    {
                        con.Close();
                    }
                    con.Dispose(); con = null;
                }
            }
            return re;
        }
        #endregion

        #region 공통

        /// <summary>
        /// Returns the database server's current timestamp, so all callers share the server clock
        /// instead of the local machine's.
        /// </summary>
        internal DateTime get_ToDay()
        {
            StringBuilder sbSql = new StringBuilder();
            // The timestamp is cast to text on the server and parsed on the client, so the result
            // depends on DateTime.Parse accepting that text in the current culture.
            sbSql.Append("select cast(current_timestamp AS VARCHAR(100))  from rdb$database");

            DateTime reDate;
            FbConnection cn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = cn.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = sbSql.ToString();
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(cn, this.dbConDataHelper.databaseServerType);

                FbTransaction fbt = cn.BeginTransaction();
                cmd.Transaction = fbt;
                try
                {
                    object objMaxCode = cmd.ExecuteScalar();
                    // A null or DBNull scalar is turned into an explicit error before parsing.
                    if (objMaxCode == null || objMaxCode == DBNull.Value)
                    {
                        throw new Exception("E4871 날자 케스트가 잘못되었습니다.");
                    }
                    reDate = DateTime.Parse(objMaxCode.ToString());
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
                finally
                {
                    // The transaction is committed in finally whether or not the parse succeeded;
                    // no rollback is used in this method.
                    fbt.Commit();
                }

            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose(); cmd = null;
                }
                if (cn != null)
                {
                    if (cn.State != System.Data.ConnectionState.Closed)
                    {
                        cn.Close();
                    }
                    cn.Dispose(); cn = null;
                }
            }
            // reDate is assigned only on the success path, since every failure above leaves the
            // method by an exception.
            return reDate;
        }

        #endregion
    }
}
