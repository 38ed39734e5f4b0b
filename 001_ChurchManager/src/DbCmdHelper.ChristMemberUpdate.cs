/*
 * Writes one church-member record back to the Firebird table CHRIST_MEMBER by building an UPDATE
 * statement from a DataRow. fChristMemberUpdate rewrites nearly every member column, while
 * fChristMember_GradeUpdate and fChristMember_DutyUpdate rewrite only the modification time plus
 * the grade or the duty and position columns. Each method follows the same order: validate the
 * row, build the SET list through CommUtility helpers, key it by a bound @CM_SEQ parameter, open a
 * connection from dbConDataHelper, then run the UPDATE inside a transaction. A failure rolls back,
 * releases the command and connection, and is rethrown wrapped in a database-settings message.
 */
using System;
using System.Linq;
using System.Text;

using FirebirdSql.Data.FirebirdClient;
using System.Data;
namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        //== 교인
        /// <summary>
        /// 교인 정보 일괄 수정
        /// </summary>
        /// <param name="argRow">교인리스트</param>
        /// <returns>-1(에러) or 1(성공).</returns>
        protected internal int fChristMemberUpdate(DataRow argRow)
        {
            // A null row is rejected before any SQL is built or any connection is taken, so
            // nothing reaches the database.
            if (argRow == null)
            {
                throw new Exception("등록할 데이터가 없습니다.[E030030]");
            }
            // CM_SEQ is the only key the WHERE clause uses, so a missing key aborts the update.
            // For example, a value of "  " fails the whitespace test and throws E030040, while 0
            // becomes "0" and passes. Reading a column name that the row's table lacks makes the
            // DataRow indexer throw ArgumentException, so every name indexed below must exist in
            // the table.
            if (argRow["CM_SEQ"] == null || argRow["CM_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CM_SEQ"].ToString()))
            {
                throw new Exception("수정할 데이터가 부족합니다. [E030040]");
            }

            // Set to 1 only after a successful commit. Every failure path throws instead of
            // returning, so callers in practice get either 1 or an exception.
            int iRes = -1;
            string CommandText = @" UPDATE CHRIST_MEMBER SET  ";
            // Collects the comma-separated SET assignments, while the second builder holds only
            // the WHERE clause.
            StringBuilder cmdvaluebuilder = new StringBuilder();
            StringBuilder cmdvaluebuilder2 = new StringBuilder();
            // Separator handed to each helper. It is a single space for the first assignment and "
            // , " for every later one, so the first entry appended must be the one that receives "
            // ".
            string prefix = " ";

            cmdvaluebuilder2.Append(" WHERE (CM_SEQ = @CM_SEQ) ");


            if (argRow["CM_CODE"] == null && argRow["CM_CODE"] == DBNull.Value && string.IsNullOrWhiteSpace(argRow["CM_CODE"].ToString()))
            {
                cmdvaluebuilder.Append(string.Format("{0} null", prefix));
                prefix = " , ";
            }
            else
            {
                // CM_CODE is the first SET entry and gets the single-space prefix. Both branches
                // then switch prefix to " , ", so every later assignment is separated by a comma.
                cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_CODE"], "CM_CODE", prefix));
                prefix = " , ";
            }

            // Registration and modification times go through the DateTime helper.
            // CM_REGISTER_DATETIME is rewritten with whatever the row holds, so a row carrying a
            // changed or empty registration time changes the stored one as well.
            cmdvaluebuilder.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["CM_REGISTER_DATETIME"], "CM_REGISTER_DATETIME", prefix));
            prefix = " , ";
            cmdvaluebuilder.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["CM_MODY_DATETIME"], "CM_MODY_DATETIME", prefix));
            prefix = " , ";

            // String columns go through fDataDbStrToSqlValue with the column name and the current
            // prefix, and its result is appended straight into the SET list.
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_NAME"], "CM_NAME", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_NAME_FAST"], "CM_NAME_FAST", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_NAME_LAST"], "CM_NAME_LAST", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_PHOTO_ID_NAME"], "CM_PHOTO_ID_NAME", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_PHOTO_ID_PATH"], "CM_PHOTO_ID_PATH", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_PHOTO_SUB_NAME"], "CM_PHOTO_SUB_NAME", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_PHOTO_SUB_PATH"], "CM_PHOTO_SUB_PATH", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_GENDER"], "CM_GENDER", prefix));
            // Numeric columns use the Int helper. The helper chosen for each column decides how
            // its value becomes SQL text, so it has to match that column's kind.
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_BIRTHDAYN"], "CM_BIRTHDAYN", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_BIRTHDAY_CODE"], "CM_BIRTHDAY_CODE", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_BIRTHDAY_TYPE"], "CM_BIRTHDAY_TYPE", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_TEL_NO"], "CM_TEL_NO", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_HP_NO_F"], "CM_HP_NO_F", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_HP_NO_M"], "CM_HP_NO_M", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_HP_NO_L"], "CM_HP_NO_L", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_POST_ZONECODE"], "CM_POST_ZONECODE", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_POST_NO_F"], "CM_POST_NO_F", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_POST_NO_L"], "CM_POST_NO_L", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_ADDRESS"], "CM_ADDRESS", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_STREET"], "CM_STREET", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_ADDRESS_BUNJI"], "CM_ADDRESS_BUNJI", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_EMAIL_ID"], "CM_EMAIL_ID", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_EMAIL_DOMAIN"], "CM_EMAIL_DOMAIN", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_MEMO"], "CM_MEMO", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_RESIDENCE_TYPE"], "CM_RESIDENCE_TYPE", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_RESIDENCE_TYPE_CODE"], "CM_RESIDENCE_TYPE_CODE", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_HAVE_CAR"],
               "CM_HAVE_CAR", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_HAVE_CAR_NUMBER"],
                                    "CM_HAVE_CAR_NUMBER", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_HAVE_CAR_TYPE"],
               "CM_HAVE_CAR_TYPE", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_MARRIED"],
                                    "CM_MARRIED", prefix));
            // Columns holding only a date use the Date helper, unlike the two *_DATETIME columns
            // near the top that use the DateTime helper.
            cmdvaluebuilder.Append(CommUtility.fDataDbDateToSqlValue(argRow["CM_MARRED_DATE"],
                       "CM_MARRED_DATE", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_EDU"],
                                    "CM_EDU", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_EDU_YEAR"],
                                    "CM_EDU_YEAR", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_EDU_MONTH"],
                        "CM_EDU_MONTH", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbDateToSqlValue(argRow["CM_EDU_DATE"],
                                     "CM_EDU_DATE", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_EDU_SCHOOL_NAME"],
                                     "CM_EDU_SCHOOL_NAME", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_EDU_SPECIALTY"],
                                     "CM_EDU_SPECIALTY", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_REGSTER_REASON"],
                                     "CM_REGSTER_REASON", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_REGSTER_REASON_ID"],
                                    "CM_REGSTER_REASON_ID", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_REGSTER_GUIDE_NAME"],
                                     "CM_REGSTER_GUIDE_NAME", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_REGSTER_GUIDE_ID"],
                                     "CM_REGSTER_GUIDE_ID", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_PREVIOUS_CHURCH_NAME"],
                                     "CM_PREVIOUS_CHURCH_NAME", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_PREVIOUS_CHURCH_ID"],
                                    "CM_PREVIOUS_CHURCH_ID", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_CHRIST_CAREER_YEAR"],
                                    "CM_CHRIST_CAREER_YEAR", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_CHRIST_CAREER_MONTH"],
                                     "CM_CHRIST_CAREER_MONTH", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_CHRIST_CAREER"],
                                     "CM_CHRIST_CAREER", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_CHRIST_CAREER_ID"],
                                    "CM_CHRIST_CAREER_ID", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_JOB_TYPE"],
                                   "CM_JOB_TYPE", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_JOB_DUTY"],
                                   "CM_JOB_DUTY", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_JOB_COMPANY_NAME"],
                                    "CM_JOB_COMPANY_NAME", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_JOB_MEMO"],
                                     "CM_JOB_MEMO", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_JOB_TEL_NO"],
                                     "CM_JOB_TEL_NO", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_JOB_EMAIL_ID"],
                                     "CM_JOB_EMAIL_ID", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_JOB_POST_NO_F"],
                                      "CM_JOB_POST_NO_F", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_JOB_POST_NO_L"],
                                     "CM_JOB_POST_NO_L", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_JOB_EMAIL_DOMAIN"],
                                     "CM_JOB_EMAIL_DOMAIN", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_JOB_ADDRESS"],
                                    "CM_JOB_ADDRESS", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_JOB_STREET"],
                                     "CM_JOB_STREET", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_TYPE"],
                "CM_TYPE", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_TYPE_SUB"],
               "CM_TYPE_SUB", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_STATUS"],
                "CM_STATUS", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_GIFT"],
                                "CM_GIFT", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_MANAGE_PASTOR"],
                                    "CM_MANAGE_PASTOR", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_MANAGE_PASTOR_ID"],
                                   "CM_MANAGE_PASTOR_ID", prefix));
            // Flag columns use the Bool helper, and the row value is passed as-is for it to
            // convert.
            cmdvaluebuilder.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CM_AGREE_EMAIL"],
                                   "CM_AGREE_EMAIL", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CM_AGREE_SMS"],
                                   "CM_AGREE_SMS", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CM_IS_MANAGER"],
                                    "CM_IS_MANAGER", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CM_IS_DELETED"],
                                     "CM_IS_DELETED", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_DUTY"],
                                     "CM_DUTY", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_POSITION"],
                                     "CM_POSITION", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbDateToSqlValue(argRow["CM_DUTY_DATE"],
                                     "CM_DUTY_DATE", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_DUTY_CHRIST_ID"],
                                     "CM_DUTY_CHRIST_ID", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_DUTY_CHRIST"],
                                     "CM_DUTY_CHRIST", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_DUTY_CHURCH_ID"],
                                     "CM_DUTY_CHURCH_ID", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_DUTY_CHURCH"],
                                     "CM_DUTY_CHURCH", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_GRADE"],
                                     "CM_GRADE", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbDateToSqlValue(argRow["CM_GRADE_DATE"],
                                     "CM_GRADE_DATE", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_GRADE_CHRIST_ID"],
                                     "CM_GRADE_CHRIST_ID", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_GRADE_CHRIST"],
                                     "CM_GRADE_CHRIST", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_GRADE_CHURCH_ID"],
                                     "CM_GRADE_CHURCH_ID", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_GRADE_CHURCH"],
                                     "CM_GRADE_CHURCH", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_CHRIST_HOLD_NAME"],
                                     "CM_CHRIST_HOLD_NAME", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_CHRIST_HOLD_CODE"],
                                     "CM_CHRIST_HOLD_CODE", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_CHRIST_FAMILY_RELATION"],
            "CM_CHRIST_FAMILY_RELATION", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_BANABA_NAME"],
              "CM_BANABA_NAME", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_BANABA_CM_ID"],
              "CM_BANABA_CM_ID", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_FAMILY_MASTER_CM_SEQ"],
              "CM_FAMILY_MASTER_CM_SEQ", prefix));
            // The generic CM_ADD_INT*, CM_ADD_BOL* and CM_ADD_VAR1 columns are written like the
            // rest, so whatever the row holds for them replaces the stored values.
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_ADD_INT1"],
              "CM_ADD_INT1", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_ADD_INT2"],
              "CM_ADD_INT2", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_ADD_INT3"],
              "CM_ADD_INT3", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_ADD_INT4"],
              "CM_ADD_INT4", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CM_ADD_BOL1"],
              "CM_ADD_BOL1", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CM_ADD_BOL2"],
              "CM_ADD_BOL2", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CM_ADD_BOL3"],
              "CM_ADD_BOL3", prefix));

            // The *_TXT columns are written separately from their numeric counterparts above
            // (CM_GRADE and CM_GRADE_TXT, for example), so the row must carry both in agreement or
            // the stored pair will disagree.
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_EDU_TXT"],
              "CM_EDU_TXT", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_GRADE_TXT"],
              "CM_GRADE_TXT", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_DUTY_TXT"],
              "CM_DUTY_TXT", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_POSITION_TXT"],
              "CM_POSITION_TXT", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_JOB_TYPE_TXT"],
              "CM_JOB_TYPE_TXT", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_JOB_DUTY_TXT"],
              "CM_JOB_DUTY_TXT", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_TYPE_TXT"],
              "CM_TYPE_TXT", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_TYPE_SUB_TXT"],
              "CM_TYPE_SUB_TXT", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_STATUS_TXT"],
              "CM_STATUS_TXT", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_GIFT_TXT"],
              "CM_GIFT_TXT", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_CHRIST_FAMILY_RELATION_TXT"],
              "CM_CHRIST_FAMILY_RELATION_TXT", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_FAMILY_PARTHER_CM_SEQ"],
              "CM_FAMILY_PARTHER_CM_SEQ", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_FAMILY_PARTHER_CM_NAME"],
              "CM_FAMILY_PARTHER_CM_NAME", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_FAMILY_INOUT_HISTORY"],
              "CM_FAMILY_INOUT_HISTORY", prefix));
            // Last SET entry. A new column can be appended after it with the same pattern; because
            // prefix is already " , ", the comma is handled for it.
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_ADD_VAR1"],
              "CM_ADD_VAR1", prefix));

            // A fresh connection is requested from dbConDataHelper for this one call and is closed
            // and disposed in the finally block. The "as" cast gives null if the returned object
            // is not an FbConnection.
            FbConnection CFirebirdSqlConnection = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand mydbcommand = CFirebirdSqlConnection.CreateCommand();
            mydbcommand.CommandType = CommandType.Text;
            // The three parts are joined with spaces, giving " UPDATE CHRIST_MEMBER SET  " +
            // assignments + " WHERE (CM_SEQ = @CM_SEQ) ". Extra spaces are harmless in SQL.
            mydbcommand.CommandText = string.Format("{0} {1} {2} ", CommandText, cmdvaluebuilder.ToString(), cmdvaluebuilder2.ToString());
            // CM_SEQ is the only value bound as a parameter; all other values reach the database
            // through the text that the helpers returned.
            mydbcommand.Parameters.AddWithValue("@CM_SEQ", argRow["CM_SEQ"]);
            // The outer try/finally guarantees cleanup, and the inner try/catch adds the settings
            // message to any failure from opening, executing or committing.
            try
            {
                try
                {
                    // Opening is done by the shared helper, which is given the configured server
                    // type.
                    CommUtility.fOpen_mSystem_DbConnect(CFirebirdSqlConnection, dbConDataHelper.databaseServerType);

                    // The transaction is begun only after the connection is open and is attached
                    // to the command before execution; Firebird commands on a connection with an
                    // active transaction need it set.
                    FbTransaction myTran = CFirebirdSqlConnection.BeginTransaction();
                    mydbcommand.Transaction = myTran;
                    try
                    {
                        // The affected-row count is discarded, so a CM_SEQ that matches no row
                        // still commits and returns 1.
                        mydbcommand.ExecuteNonQuery();
                        myTran.Commit();
                        // Reached only when both the execute and the commit succeeded.
                        iRes = 1;
                    }
                    catch (Exception eRoorMMM)
                    {
                        // Rollback runs whether the execute or the commit failed. The command and
                        // connection are released here and set to null so the finally block does
                        // not release them a second time.
                        myTran.Rollback();
                        mydbcommand.Dispose(); mydbcommand = null;
                        CFirebirdSqlConnection.Close(); CFirebirdSqlConnection.Dispose(); CFirebirdSqlConnection = null;
                        // The new exception keeps the original message and carries the original
                        // exception as InnerException for diagnosis.
                        throw new Exception(eRoorMMM.Message, eRoorMMM);
                    }
                }
                catch (Exception eError)
                {
                    // Every failure inside, including a failed UPDATE rethrown from the inner
                    // catch, ends up with this database-settings message prefixed, so the inner
                    // exception chain has to be read to tell the causes apart.
                    throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + eError.Message, eError);
                }
            }
            finally
            {
                // Runs on both success and failure. After the inner catch has already cleaned up,
                // both references are null and this block does nothing.
                if (mydbcommand != null) { mydbcommand.Dispose(); mydbcommand = null; }
                if (CFirebirdSqlConnection != null)
                {
                    // Close is called only when the connection is not already closed, for example
                    // when opening failed; Dispose follows in every case.
                    if (!CFirebirdSqlConnection.State.Equals(ConnectionState.Closed))
                    {
                        CFirebirdSqlConnection.Close();
                    }
                    CFirebirdSqlConnection.Dispose(); CFirebirdSqlConnection = null;
                }
            }
            // Reached only without an exception, so the value here is 1.
            return iRes;
        }

        /// <summary>
        /// 교인 정보 수정
        /// </summary>
        protected internal int fChristMember_GradeUpdate(DataRow argRow)
        {
            // Same guard as the full update: a null row throws before any database work.
            if (argRow == null)
            {
                throw new Exception("등록할 데이터가 없습니다.[E030030]");
            }
            // Same CM_SEQ rule as the full update, with the same error code, since the key is the
            // only selector in the WHERE clause.
            if (argRow["CM_SEQ"] == null || argRow["CM_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CM_SEQ"].ToString()))
            {
                throw new Exception("수정할 데이터가 부족합니다. [E030040]");
            }

            int iRes = -1;
            string CommandText = @" UPDATE CHRIST_MEMBER SET  ";
            StringBuilder cmdvaluebuilder = new StringBuilder();
            StringBuilder cmdvaluebuilder2 = new StringBuilder();
            string prefix = " ";

            cmdvaluebuilder2.Append(" WHERE (CM_SEQ = @CM_SEQ) ");

            // The modification time comes first and takes the single-space prefix; prefix then
            // becomes " , " for the grade columns.
            cmdvaluebuilder.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["CM_MODY_DATETIME"], "CM_MODY_DATETIME", prefix));
            prefix = " , ";

            // Only the grade group is written here: code, date, linked ids and names, and
            // CM_GRADE_TXT. Every other column of the member keeps its stored value.
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_GRADE"],
                                     "CM_GRADE", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbDateToSqlValue(argRow["CM_GRADE_DATE"],
                                     "CM_GRADE_DATE", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_GRADE_CHRIST_ID"],
                                     "CM_GRADE_CHRIST_ID", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_GRADE_CHRIST"],
                                     "CM_GRADE_CHRIST", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_GRADE_CHURCH_ID"],
                                     "CM_GRADE_CHURCH_ID", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_GRADE_CHURCH"],
                                     "CM_GRADE_CHURCH", prefix));
            // CM_GRADE_TXT is written together with CM_GRADE so that the stored number and text
            // are replaced in the same statement.
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_GRADE_TXT"],
                                     "CM_GRADE_TXT", prefix));


            // Connection, command, transaction and cleanup follow the same sequence as
            // fChristMemberUpdate; a change to one copy usually needs the same change in the other
            // two.
            FbConnection CFirebirdSqlConnection = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand mydbcommand = CFirebirdSqlConnection.CreateCommand();
            mydbcommand.CommandType = CommandType.Text;
            mydbcommand.CommandText = string.Format("{0} {1} {2} ", CommandText, cmdvaluebuilder.ToString(), cmdvaluebuilder2.ToString());
            // Only CM_SEQ is bound; the grade values are carried in the command text built above.
            mydbcommand.Parameters.AddWithValue("@CM_SEQ", argRow["CM_SEQ"]);
            try
            {
                try
                {
                    CommUtility.fOpen_mSystem_DbConnect(CFirebirdSqlConnection, dbConDataHelper.databaseServerType);

                    FbTransaction myTran = CFirebirdSqlConnection.BeginTransaction();
                    mydbcommand.Transaction = myTran;
                    try
                    {
                        // The affected-row count is ignored here too, so an unmatched CM_SEQ still
                        // yields 1.
                        mydbcommand.ExecuteNonQuery();
                        myTran.Commit();
                        iRes = 1;
                    }
                    catch (Exception eRoorMMM)
                    {
                        // Rollback and early release, with the references nulled so the finally
                        // block skips them.
                        myTran.Rollback();
                        mydbcommand.Dispose(); mydbcommand = null;
                        CFirebirdSqlConnection.Close(); CFirebirdSqlConnection.Dispose(); CFirebirdSqlConnection = null;
                        throw new Exception(eRoorMMM.Message, eRoorMMM);
                    }
                }
                catch (Exception eError)
                {
                    // Open, execute and commit failures all leave with this settings message
                    // wrapping the cause.
                    throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + eError.Message, eError);
                }
            }
            finally
            {
                if (mydbcommand != null) { mydbcommand.Dispose(); mydbcommand = null; }
                if (CFirebirdSqlConnection != null)
                {
                    if (!CFirebirdSqlConnection.State.Equals(ConnectionState.Closed))
                    {
                        CFirebirdSqlConnection.Close();
                    }
                    CFirebirdSqlConnection.Dispose(); CFirebirdSqlConnection = null;
                }
            }
            // Only reached after a commit, so callers get 1 or an exception.
            return iRes;
        }

        /// <summary>
        /// 교인 정보 수정
        /// </summary>
        protected internal int fChristMember_DutyUpdate(DataRow argRow)
        {
            // Same null-row guard as the other two updates.
            if (argRow == null)
            {
                throw new Exception("등록할 데이터가 없습니다.[E030030]");
            }
            // Rejects a missing, DBNull or blank CM_SEQ, because without it the WHERE clause would
            // match nothing.
            if (argRow["CM_SEQ"] == null || argRow["CM_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CM_SEQ"].ToString()))
            {
                throw new Exception("수정할 데이터가 부족합니다. [E030040]");
            }

            int iRes = -1;
            string CommandText = @" UPDATE CHRIST_MEMBER SET  ";
            StringBuilder cmdvaluebuilder = new StringBuilder();
            StringBuilder cmdvaluebuilder2 = new StringBuilder();
            string prefix = " ";

            cmdvaluebuilder2.Append(" WHERE (CM_SEQ = @CM_SEQ) ");

            // The modification time takes the first, single-space slot; every duty and position
            // column after it is comma-separated.
            cmdvaluebuilder.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["CM_MODY_DATETIME"], "CM_MODY_DATETIME", prefix));
            prefix = " , ";

            // Writes the duty and position numbers, the duty date, and the linked christ and
            // church ids and names, leaving grade and every other column untouched.
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_DUTY"],
                                     "CM_DUTY", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_POSITION"],
                                     "CM_POSITION", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbDateToSqlValue(argRow["CM_DUTY_DATE"],
                                     "CM_DUTY_DATE", prefix));

            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_DUTY_CHRIST_ID"],
                                     "CM_DUTY_CHRIST_ID", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_DUTY_CHRIST"],
                                     "CM_DUTY_CHRIST", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["CM_DUTY_CHURCH_ID"],
                                     "CM_DUTY_CHURCH_ID", prefix));
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_DUTY_CHURCH"],
                                     "CM_DUTY_CHURCH", prefix));

            // Both text columns are refreshed in the same statement as CM_DUTY and CM_POSITION, so
            // the stored numbers and labels are replaced together.
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_DUTY_TXT"],
                                     "CM_DUTY_TXT", prefix));
            // Last SET entry for this method; any new duty-related column goes after it using the
            // current " , " prefix.
            cmdvaluebuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_POSITION_TXT"],
                                     "CM_POSITION_TXT", prefix));

            // A new connection is taken per call and released in the finally block below, as in
            // the other two updates.
            FbConnection CFirebirdSqlConnection = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand mydbcommand = CFirebirdSqlConnection.CreateCommand();
            mydbcommand.CommandType = CommandType.Text;
            mydbcommand.CommandText = string.Format("{0} {1} {2} ", CommandText, cmdvaluebuilder.ToString(), cmdvaluebuilder2.ToString());
            mydbcommand.Parameters.AddWithValue("@CM_SEQ", argRow["CM_SEQ"]);
            try
            {
                try
                {
                    CommUtility.fOpen_mSystem_DbConnect(CFirebirdSqlConnection, dbConDataHelper.databaseServerType);

                    FbTransaction myTran = CFirebirdSqlConnection.BeginTransaction();
                    mydbcommand.Transaction = myTran;
                    try
                    {
                        // Executes and commits in one transaction; the row count is not checked,
                        // so success means only that no error was raised.
                        mydbcommand.ExecuteNonQuery();
                        myTran.Commit();
                        iRes = 1;
                    }
                    catch (Exception eRoorMMM)
                    {
                        // Rolls back and releases both objects early, nulling them so the finally
                        // block does not release them again.
                        myTran.Rollback();
                        mydbcommand.Dispose(); mydbcommand = null;
                        CFirebirdSqlConnection.Close(); CFirebirdSqlConnection.Dispose(); CFirebirdSqlConnection = null;
                        throw new Exception(eRoorMMM.Message, eRoorMMM);
                    }
                }
                catch (Exception eError)
                {
                    // Wraps every failure from opening, executing or committing in the settings
                    // message, keeping the original as InnerException.
                    throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + eError.Message, eError);
                }
            }
            finally
            {
                if (mydbcommand != null) { mydbcommand.Dispose(); mydbcommand = null; }
                if (CFirebirdSqlConnection != null)
                {
                    if (!CFirebirdSqlConnection.State.Equals(ConnectionState.Closed))
                    {
                        CFirebirdSqlConnection.Close();
                    }
                    CFirebirdSqlConnection.Dispose(); CFirebirdSqlConnection = null;
                }
            }
            // Returns 1 after a commit; the -1 start value never leaves this method because every
            // failure throws.
            return iRes;
        }

        protected internal int fChristMember_FAMILY_PARTHER(DataRow argRow)
        {
            return -1;
        }
    }
}
