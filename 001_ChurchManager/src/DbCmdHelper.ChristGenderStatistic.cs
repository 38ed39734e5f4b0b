/*
 * Builds member statistics from the CHRIST_MEMBER table as label and count pairs: a count per
 * gender value, a count per age band (optionally for one gender only), and a count per duty code
 * joined to CHRIST_CODE. Each method builds a Firebird SQL string and gets a connection from
 * dbConDataHelper. It opens the connection through CommUtility, runs the query inside its own
 * transaction, and copies TOT_ACCOUNT and TOT_COUNT from each result row into a new row of the
 * caller's DataTable. The caller owns that table and must give it both columns; rows are appended,
 * not replaced. Database failures are rethrown wrapped. Once the command exists, the command and
 * connection are disposed in finally, so nothing carries over from one call to the next.
 */
#pragma warning disable 1591

namespace ChurchManager
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Text;

    using FirebirdSql.Data.FirebirdClient;

    /// <summary>
    /// 처리 해야할 내용을 한곳에 몰아서 처리 할수 있도록 하는 Helper
    /// </summary>
    /// <title>CmdHelper</title>
    public partial class DbCmdHelper
    {
        #region protected methods

        /// <summary>
        /// 전체 성별을 통계를 구합니다.
        /// </summary>
        /// <param name="argDts">얻은 데이터 리턴 할 DataTable객체</param>
        /// <returns>실행 결과</returns>
        protected internal int mChrist_Gender_Get_AllGender(DataTable argDts)
        {
            int rtnResult = -1;

            // 넘어온 객체가 비었으면 예외를 던진다.
            if (argDts == null)
            {
                // Thrown before the try block, so this message reaches the caller without the
                // database-settings prefix that is added further down.
                throw new Exception("가져올 데이터가 부족합니다.");
            }

            // The query text is fixed and no caller input reaches it, so this command carries no
            // parameters.
            StringBuilder sbSql = new StringBuilder();
            // Produces one row per distinct non-null CM_GENDER value. If the member table is
            // empty, or every gender is null, no row is read and argDts is left as it was.
            sbSql.Append(" SELECT CM.CM_GENDER "
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_GENDER IS NOT NULL "
                            + " GROUP BY CM.CM_GENDER ");

            // Connection과 Command 객체를 구합니다.
            FbConnection sq_Conn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            // sq_Conn comes from an 'as' cast, so fGetSqlConnion must return an FbConnection.
            // Anything else leaves sq_Conn null, and this call then throws outside the try, before
            // the wrapping and cleanup below take effect.
            FbCommand cmd = sq_Conn.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sbSql.ToString();

            // There are two nested handlers. The inner one rolls back and rethrows. This outer one
            // catches that rethrow, and also errors from opening the connection or starting the
            // transaction, so every database error leaves the method with the settings prefix.
            try
            {
                // 해당 Connection이 Close 이면 Open 한다.
                CommUtility.fOpen_mSystem_DbConnect(sq_Conn, this.dbConDataHelper.databaseServerType);

                // Transaction 시작.
                FbTransaction tran = sq_Conn.BeginTransaction();
                // The command is bound to the transaction before ExecuteReader, so the read
                // belongs to the same transaction that Commit or Rollback ends below.
                cmd.Transaction = tran;

                try
                {
                    // DataReader를 통해 결과값을 받아 DataTable에 담는다.
                    FbDataReader dr = cmd.ExecuteReader();
                    // Each reader row becomes one new row in argDts. Values are copied as
                    // returned, so TOT_ACCOUNT holds the raw gender value and TOT_COUNT its count.
                    while (dr.Read())
                    {
                        DataRow dtRow = argDts.NewRow();
                        // argDts must already define TOT_ACCOUNT and TOT_COUNT columns. The
                        // DataRow indexer throws for a missing column, and the handlers below turn
                        // that into a rollback and a wrapped exception.
                        dtRow["TOT_ACCOUNT"] = dr["TOT_ACCOUNT"];
                        dtRow["TOT_COUNT"] = dr["TOT_COUNT"];

                        // Rows are appended to whatever argDts already holds. If reading fails
                        // partway, the rows added so far stay in the table; the rollback does not
                        // remove them.
                        argDts.Rows.Add(dtRow);
                    }

                    // Reached only after every reader row has been copied. The query only reads,
                    // so the commit just ends the transaction.
                    tran.Commit();

                    // open 상태인 경우 닫는다.
                    if (!dr.IsClosed)
                    {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }
                }
                catch (Exception ex)
                {
                    // Runs for any error raised while executing, reading or copying. The original
                    // exception is then kept as the inner exception of the rethrow.
                    tran.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Every failure inside the try gets this prefix followed by the inner message,
                // whatever its cause. Callers that need the real cause should look at
                // InnerException.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // 지정된 값들을 반환 하고 끝낸다.
                if (cmd != null)
                {
                    // The finally block runs on success and on failure, so neither the command nor
                    // the connection outlives the call.
                    cmd.Dispose();
                    cmd = null;
                }

                // sq_Conn 객체가 NULL 값이 아니면
                if (sq_Conn != null)
                {
                    // Connection 객체가 Open 되어 있는지 상태 체크
                    if (sq_Conn.State != ConnectionState.Closed)
                    {
                        sq_Conn.Close();
                    }

                    // The connection is disposed here, so this method treats the connection it
                    // received as its own. A connection held elsewhere cannot be used after the
                    // call.
                    sq_Conn.Dispose();
                    sq_Conn = null;
                }
            }

            return rtnResult;
        }

        /// <summary>
        /// 전체 연령별(10대 20대 30대 40대 50대 60대 70대 80대 90대) 통계를 구합니다.
        /// </summary>
        /// <param name="argDts">얻은 데이터 리턴 할 DataTable객체</param>
        /// <returns>실행 결과</returns>
        protected internal int mChrist_Gender_Get_AllAge(DataTable argDts)
        {
            int rtnResult = -1;

            // 넘어온 객체가 비었으면 예외를 던진다.
            if (argDts == null)
            {
                throw new Exception("가져올 데이터가 부족합니다.");
            }

            // Builds ten UNION ALL branches, one per age label, each an ungrouped COUNT. The
            // result therefore has ten rows in total, one per label, with zero where no member
            // fits.
            StringBuilder sbSql = new StringBuilder();
            // CM_BIRTHDAYN is read as year, month and day: characters 1-4, 5-6 and 7-8 are joined
            // with dashes and cast to a date, and the >= 10000000 test keeps only values of at
            // least eight digits. Age is the DATEDIFF in years to CURRENT_DATE plus one. A year
            // difference of 0 gives 1 and lands in the 1-to-9 band '10미만'; a difference of 9 gives
            // 10 and moves to '10대'.
            sbSql.Append(" SELECT  '10미만'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND CM.CM_GENDER IS NOT NULL "
                            + " AND ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 1 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 9) ) ");

            // '10대' covers computed ages 10 to 19, and each later branch shifts both bounds by
            // ten. Adjacent bands therefore meet with no gap and no overlap for whole-number ages.
            sbSql.Append(" UNION ALL SELECT  '10대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND CM.CM_GENDER IS NOT NULL "
                            + " AND ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 10 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 19) ) ");

            // A birth date in a later year than CURRENT_DATE gives a computed age of 0 or less,
            // and such a member is counted in no band.
            sbSql.Append(" UNION ALL SELECT  '20대' "
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND CM.CM_GENDER IS NOT NULL "
                            + " AND ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 20 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 29) ) ");

            // The date expression is written out in full for each bound. A change to how
            // CM_BIRTHDAYN is parsed must be made in every branch of this method and of
            // mChrist_Gender_Get_AllAgeGender.
            sbSql.Append(" UNION ALL SELECT  '30대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND CM.CM_GENDER IS NOT NULL "
                            + " AND ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 30 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 39) ) ");

            sbSql.Append(" UNION ALL SELECT  '40대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND CM.CM_GENDER IS NOT NULL "
                            + " AND ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 40 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 49) ) ");

            // To change a band, edit its label and both of its bounds in the same branch. The
            // ranges across branches must stay contiguous so that every age from 1 upward is
            // counted exactly once.
            sbSql.Append(" UNION ALL SELECT  '50대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND CM.CM_GENDER IS NOT NULL "
                            + " AND ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 50 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 59) ) ");

            sbSql.Append(" UNION ALL SELECT  '60대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND CM.CM_GENDER IS NOT NULL "
                            + " AND ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 60 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 69) ) ");

            sbSql.Append(" UNION ALL SELECT  '70대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND CM.CM_GENDER IS NOT NULL "
                            + " AND ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 70 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 79) ) ");

            // '80대' is the last band with an upper bound, ages 80 to 89; the branch after it has
            // only a lower bound.
            sbSql.Append(" UNION ALL SELECT  '80대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND CM.CM_GENDER IS NOT NULL "
                            + " AND ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 80 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 89) ) ");

            // Like every earlier branch, this last branch is an ungrouped COUNT and always returns
            // exactly one row, even when the count is zero.
            sbSql.Append(" UNION ALL SELECT  '90대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND CM.CM_GENDER IS NOT NULL "
                            + " AND ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 90 ) ");

            // Connection과 Command 객체를 구합니다.
            FbConnection sq_Conn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            // From here on the execution path matches mChrist_Gender_Get_AllGender: the same
            // connection handling, transaction, row copying and error wrapping.
            FbCommand cmd = sq_Conn.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sbSql.ToString();

            try
            {
                // 해당 Connection이 Close 이면 Open 한다.
                CommUtility.fOpen_mSystem_DbConnect(sq_Conn, this.dbConDataHelper.databaseServerType);

                // Transaction 시작.
                FbTransaction tran = sq_Conn.BeginTransaction();
                cmd.Transaction = tran;

                try
                {
                    // DataReader를 통해 결과값을 받아 DataTable에 담는다.
                    FbDataReader dr = cmd.ExecuteReader();
                    // TOT_ACCOUNT receives the band label and TOT_COUNT the count for that band,
                    // so argDts gains one row per band, including zero counts.
                    while (dr.Read())
                    {
                        DataRow dtRow = argDts.NewRow();
                        dtRow["TOT_ACCOUNT"] = dr["TOT_ACCOUNT"];
                        dtRow["TOT_COUNT"] = dr["TOT_COUNT"];

                        argDts.Rows.Add(dtRow);
                    }

                    tran.Commit();

                    // open 상태인 경우 닫는다.
                    if (!dr.IsClosed)
                    {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }
                }
                catch (Exception ex)
                {
                    // Rows already copied into argDts before the failure remain there after this
                    // rollback.
                    tran.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // The database-settings prefix is added here for every failure, as in the gender
                // query.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // 지정된 값들을 반환 하고 끝낸다.
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                // sq_Conn 객체가 NULL 값이 아니면
                if (sq_Conn != null)
                {
                    // Connection 객체가 Open 되어 있는지 상태 체크
                    if (sq_Conn.State != ConnectionState.Closed)
                    {
                        sq_Conn.Close();
                    }

                    // The connection is disposed at the end of every call, so a second statistic
                    // needs a new call, which fetches its own connection.
                    sq_Conn.Dispose();
                    sq_Conn = null;
                }
            }

            return rtnResult;
        }

        /// <summary>
        /// 전체 성별, 연령별(10대 20대 30대 40대 50대 60대 70대 80대 90대) 통계를 구합니다.
        /// </summary>
        /// <param name="argDts">얻은 데이터 리턴 할 DataTable객체</param>
        /// <param name="argGender">전체 M:남 F:여 성별 통계</param>
        /// <returns>실행 결과</returns>
        protected internal int mChrist_Gender_Get_AllAgeGender(DataTable argDts, string argGender)
        {
            int rtnResult = -1;

            // 넘어온 객체가 비었으면 예외를 던진다.
            if (argDts == null)
            {
                throw new Exception("가져올 데이터가 부족합니다.");
            }

            // argGender must not be null, because Trim is called on it directly; a null argument
            // throws NullReferenceException before the try block, without the prefix. Apostrophes
            // are stripped, so an input of 'M' with quotes becomes M.
            argGender = argGender.Trim().Replace("'", "");
            // genderValue keeps the cleaned value for the parameter, because argGender is
            // overwritten below with an SQL fragment.
            string genderValue = argGender;

            StringBuilder sbSql = new StringBuilder();

            if (string.IsNullOrWhiteSpace(argGender))
            {
                // Blank input means all genders. The fragment becomes a single space, so the WHERE
                // reads "... >= 10000000 AND  ( (DATEDIFF ..." with no gender test.
                argGender = " ";
            }
            else
            {
                // Non-blank input inserts a named-parameter test ending in AND, which joins it to
                // the age condition that follows. The value itself is bound later, not spliced
                // into the text.
                argGender = " CM.CM_GENDER = @GENDER AND ";
            }

            // Unlike mChrist_Gender_Get_AllAge, these branches have no CM_GENDER IS NOT NULL test.
            // With no gender filter, COUNT(CM.CM_GENDER) still skips members whose gender is null,
            // so the totals match that method.
            sbSql.Append("         SELECT  '10미만'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND " + argGender + " ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 1 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 9) ) ");

            // Each branch inserts the same fragment, so the gender filter, when present, applies
            // to all ten bands alike.
            sbSql.Append(" UNION ALL SELECT  '10대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND " + argGender + " ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 10 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 19) ) ");

            sbSql.Append(" UNION ALL SELECT  '20대' "
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND " + argGender + " ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 20 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 29) ) ");

            sbSql.Append(" UNION ALL SELECT  '30대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND " + argGender + " ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 30 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 39) ) ");

            sbSql.Append(" UNION ALL SELECT  '40대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND " + argGender + " ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 40 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 49) ) ");

            // The band bounds here are the same as in the age-only query, so results for one
            // gender can be set beside the overall totals band by band.
            sbSql.Append(" UNION ALL SELECT  '50대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND " + argGender + " ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 50 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 59) ) ");

            sbSql.Append(" UNION ALL SELECT  '60대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND " + argGender + " ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 60 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 69) ) ");

            sbSql.Append(" UNION ALL SELECT  '70대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND " + argGender + " ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 70 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 79) ) ");

            sbSql.Append(" UNION ALL SELECT  '80대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND " + argGender + " ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 80 AND "
                            + "			(DATEDIFF( YEAR, cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "				||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "					||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "						CURRENT_DATE )+1 <= 89) ) ");

            // This is the open-ended top band, ages 90 and above. Like the others it is an
            // ungrouped COUNT, so it yields one row even when it counts nobody.
            sbSql.Append(" UNION ALL SELECT  '90대'"
                            + " AS TOT_ACCOUNT, COUNT(CM.CM_GENDER ) AS TOT_COUNT  "
                            + " FROM CHRIST_MEMBER CM  "
                            + " WHERE CM.CM_BIRTHDAYN >= 10000000 "
                            + " AND " + argGender + " ( (DATEDIFF( YEAR, "
                            + "						cast( (substring(CM.CM_BIRTHDAYN from 1 for 4) "
                            + "							||'-'|| substring(CM.CM_BIRTHDAYN from 5 for 2) "
                            + "								||'-'|| substring(CM.CM_BIRTHDAYN from 7 for 2)) as date), "
                            + "					CURRENT_DATE )+1) >= 90 ) ");

            // Connection과 Command 객체를 구합니다.
            FbConnection sq_Conn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = sq_Conn.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sbSql.ToString();

            // The parameter is added in exactly the case where the fragment contains @GENDER,
            // since both depend on whether the cleaned value is blank. The two tests must stay in
            // step, or the command's parameters will not match its text.
            if (!string.IsNullOrWhiteSpace(genderValue))
            {
                // The value is compared exactly as cleaned, so it must match what CM_GENDER
                // stores, such as M or F as the parameter summary lists.
                cmd.Parameters.AddWithValue("@GENDER", genderValue);
            }

            try
            {
                // 해당 Connection이 Close 이면 Open 한다.
                CommUtility.fOpen_mSystem_DbConnect(sq_Conn, this.dbConDataHelper.databaseServerType);

                // Transaction 시작.
                FbTransaction tran = sq_Conn.BeginTransaction();
                cmd.Transaction = tran;

                try
                {
                    // DataReader를 통해 결과값을 받아 DataTable에 담는다.
                    FbDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        DataRow dtRow = argDts.NewRow();
                        dtRow["TOT_ACCOUNT"] = dr["TOT_ACCOUNT"];
                        dtRow["TOT_COUNT"] = dr["TOT_COUNT"];

                        argDts.Rows.Add(dtRow);
                    }

                    tran.Commit();

                    // open 상태인 경우 닫는다.
                    if (!dr.IsClosed)
                    {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    // The original exception is wrapped here and wrapped again by the outer
                    // handler, so its message appears once in each layer.
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // 지정된 값들을 반환 하고 끝낸다.
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                // sq_Conn 객체가 NULL 값이 아니면
                if (sq_Conn != null)
                {
                    // Connection 객체가 Open 되어 있는지 상태 체크
                    if (sq_Conn.State != ConnectionState.Closed)
                    {
                        sq_Conn.Close();
                    }

                    sq_Conn.Dispose();
                    sq_Conn = null;
                }
            }

            return rtnResult;
        }

        /// <summary>
        /// 전체 직분 통계를 구합니다.
        /// </summary>
        /// <param name="argDts">얻은 데이터 리턴 할 DataTable객체</param>
        /// <param name="argDutyText">직분</param>
        /// <returns>성공 실패 리턴</returns>
        protected internal int mChrist_Gender_Get_AllDuty(DataTable argDts, string argDutyText)
        {
            int rtnResult = -1;

            // 넘어온 객체가 비었으면 예외를 던진다.
            if (argDts == null)
            {
                throw new Exception("가져올 데이터가 부족합니다.");
            }

            // Only non-blank text is cleaned. Blank or null text skips both the cleaning and the
            // filter, and null is handled because IsNullOrWhiteSpace is checked before Trim.
            if (!string.IsNullOrWhiteSpace(argDutyText))
            {
                argDutyText = argDutyText.Trim().Replace("'", "");
            }

            StringBuilder sbSql = new StringBuilder();
            // The inner query groups members by duty code, joined to CHRIST_CODE on cd_seq. The
            // LEFT JOIN keeps members with a null or unmatched cm_duty, and coalesce labels those
            // groups '미직분'. Grouping is by cm_duty, so members with codes 7 and 9 that are both
            // absent from christ_code give two separate '미직분' rows.
            sbSql.Append(@"
select a1 as tot_count, coalesce(a3, '미직분') tot_account, a4 tot_sort
from (
    select count(*) a1, cm.cm_duty a2, cc.cd_text a3, cc.cd_sort_no a4 from christ_member cm
        left join christ_code cc on ( cc.cd_seq = cm.cm_duty)
            ");
            // Filtering on cc.cd_text keeps only members whose code matched. When a duty text is
            // given, the '미직분' group cannot appear, and only groups carrying that text are
            // returned.
            if (!string.IsNullOrWhiteSpace(argDutyText))
            {
                sbSql.Append(" where cc.cd_text = @DUTY_TEXT ");
            }

            // The ORDER BY by cd_sort_no sits inside the derived table, and the outer select adds
            // no ORDER BY of its own.
            sbSql.Append(
@"
    group by cm.cm_duty, cc.cd_text, cc.cd_sort_no
    order by cc.cd_sort_no
)
            ");

            // Connection과 Command 객체를 구합니다.
            FbConnection sq_Conn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = sq_Conn.CreateCommand();

            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sbSql.ToString();

            if (!string.IsNullOrWhiteSpace(argDutyText))
            {
                // The cleaned text is bound as @DUTY_TEXT only when the WHERE clause was added
                // above, under the same condition that built it.
                cmd.Parameters.AddWithValue("@DUTY_TEXT", argDutyText);
            }

            try
            {
                // 해당 Connection이 Close 이면 Open 한다.
                CommUtility.fOpen_mSystem_DbConnect(sq_Conn, this.dbConDataHelper.databaseServerType);

                // Transaction 시작.
                FbTransaction tran = sq_Conn.BeginTransaction();
                cmd.Transaction = tran;

                try
                {
                    // DataReader를 통해 결과값을 받아 DataTable에 담는다.
                    FbDataReader dr = cmd.ExecuteReader();
                    // count(*) here counts every member in a duty group, including members whose
                    // gender is null, unlike the gender and age queries.
                    while (dr.Read())
                    {
                        DataRow dtRow = argDts.NewRow();
                        // Only the label and count are copied; tot_sort is returned by the query
                        // but not stored in argDts.
                        dtRow["TOT_ACCOUNT"] = dr["TOT_ACCOUNT"];
                        dtRow["TOT_COUNT"] = dr["TOT_COUNT"];

                        argDts.Rows.Add(dtRow);
                    }

                    tran.Commit();

                    // open 상태인 경우 닫는다.
                    if (!dr.IsClosed)
                    {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }
                }
                catch (Exception ex)
                {
                    // Rolls back and rethrows as in the other statistics, so a failed duty query
                    // still leaves any already-copied rows in argDts.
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
                // 지정된 값들을 반환 하고 끝낸다.
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                // sq_Conn 객체가 NULL 값이 아니면
                if (sq_Conn != null)
                {
                    // Connection 객체가 Open 되어 있는지 상태 체크
                    if (sq_Conn.State != ConnectionState.Closed)
                    {
                        sq_Conn.Close();
                    }

                    sq_Conn.Dispose();
                    sq_Conn = null;
                }
            }

            return rtnResult;
        }

        #endregion protected methods
    }
}

#pragma warning restore 1591
