/*
 * Builds one Firebird INSERT into CHRIST_MEMBER from a single DataRow, runs it, and returns the
 * new row's CM_SEQ key. The statement is assembled as text. One StringBuilder collects column
 * names, and a parallel one collects the matching SQL value fragments from type-specific helpers
 * of the partial DbCmdHelper class (string, int, date, datetime, bool). Some columns are written
 * only when their row value is present. The key, and a family master when none is given, are
 * filled from the SEQ_CHRIST_MEMBER sequence inside the statement itself. The finished text runs
 * in its own transaction on a connection that this method opens, closes and disposes.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Data;

using static ChurchManager.CommUtility;

using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// Reads each column listed below from argRow by name, so the row's table must define every
        /// one of them or the indexer throws before any database work starts. Returns the CM_SEQ
        /// produced by the RETURNING clause, or -1 if the scalar came back null. Any failure after
        /// the command is built surfaces as an exception, not as -1.
        /// </summary>
        protected internal long fChristMemberInsert(DataRow argRow)
        {
            if (argRow == null)
            {
                // A null row is rejected here, before a connection or command exists.
                throw new Exception("등록할 데이터가 없습니다.");
            }

            // Stays -1 unless ExecuteScalar yields a non-null value.
            long ret = -1;

            // sbCols1 holds column names and sbCols2 holds their values in the same order. Every
            // column appended to one must get exactly one fragment in the other, or the column
            // list and VALUES list differ in length and the INSERT fails.
            StringBuilder sbCols1 = new StringBuilder();
            StringBuilder sbCols2 = new StringBuilder();
            string insertSql = " INSERT INTO CHRIST_MEMBER ";
            string valueSql = " VALUES ";

            // Makes Firebird hand back the key it generated, which ExecuteScalar then reads as the
            // single result.
            string returningSql = " RETURNING CM_SEQ ";

            // Placed before every column and value except the first pair, so neither list needs a
            // trailing comma removed at the end.
            string txtColSep = " , ";

            // The first pair carries no separator. NEXT VALUE FOR advances the sequence once per
            // executed insert, so the key is made by the database and is never read from argRow.
            sbCols1.Append(" CM_SEQ");
            sbCols2.Append(" NEXT VALUE FOR SEQ_CHRIST_MEMBER");

            sbCols1.Append(txtColSep + "CM_CODE");
            // CM_CODE counts as missing when it is null, DBNull or only whitespace, e.g. "  ". In
            // that case a literal NULL is written instead of an empty string.
            if (argRow["CM_CODE"] != null && argRow["CM_CODE"] != DBNull.Value && !string.IsNullOrWhiteSpace(argRow["CM_CODE"].ToString()))
            {
                sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_CODE"], txtColSep));
            }
            else
            {
                // This branch writes the separator itself, the same separator handed to every
                // value helper, so both branches keep the value list aligned with the CM_CODE name
                // appended above.
                sbCols2.Append(string.Format("{0} NULL ", txtColSep));
            }
            // [CM_REGISTER_DATETIME]
            if (fDataDbNullToEmpty(argRow["CM_REGISTER_DATETIME"]) == false)
            {
                // Unlike CM_CODE, an empty value here drops the column from both lists instead of
                // writing NULL. The name and value are appended inside the same branch, so the
                // lists stay paired.
                sbCols1.Append(txtColSep + "CM_REGISTER_DATETIME");
                sbCols2.Append(fDataDbDateTimeToSqlValue(argRow["CM_REGISTER_DATETIME"], txtColSep));
            }

            // [CM_MODY_DATETIME]
            if (fDataDbNullToEmpty(argRow["CM_MODY_DATETIME"]) == false)
            {
                sbCols1.Append(txtColSep + "CM_MODY_DATETIME");
                sbCols2.Append(fDataDbDateTimeToSqlValue(argRow["CM_MODY_DATETIME"], txtColSep));
            }
            sbCols1.Append(txtColSep + "CM_NAME");
            // From here on most columns are always written. What the string helper emits for a
            // null or DBNull value is decided inside that helper, not here.
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_NAME"], txtColSep));

            sbCols1.Append(txtColSep + "CM_NAME_FAST");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_NAME_FAST"], txtColSep));

            sbCols1.Append(txtColSep + "CM_NAME_LAST");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_NAME_LAST"], txtColSep));

            sbCols1.Append(txtColSep + "CM_GENDER");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_GENDER"], txtColSep));

            sbCols1.Append(txtColSep + "CM_BIRTHDAYN");
            // The helper is chosen per column to match its value type. Adding a column means
            // picking the helper for its type and appending its name and value together.
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_BIRTHDAYN"], txtColSep));

            sbCols1.Append(txtColSep + "CM_BIRTHDAY_CODE");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_BIRTHDAY_CODE"], txtColSep));

            sbCols1.Append(txtColSep + "CM_BIRTHDAY_TYPE");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_BIRTHDAY_TYPE"], txtColSep));

            sbCols1.Append(txtColSep + "CM_TEL_NO");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_TEL_NO"], txtColSep));

            sbCols1.Append(txtColSep + "CM_HP_NO_F");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_HP_NO_F"], txtColSep));

            sbCols1.Append(txtColSep + "CM_HP_NO_M");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_HP_NO_M"], txtColSep));

            sbCols1.Append(txtColSep + "CM_HP_NO_L");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_HP_NO_L"], txtColSep));


            sbCols1.Append(txtColSep + "CM_POST_ZONECODE");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_POST_ZONECODE"], txtColSep));
            sbCols1.Append(txtColSep + "CM_POST_NO_F");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_POST_NO_F"], txtColSep));

            sbCols1.Append(txtColSep + "CM_POST_NO_L");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_POST_NO_L"], txtColSep));

            sbCols1.Append(txtColSep + "CM_ADDRESS");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_ADDRESS"], txtColSep));

            sbCols1.Append(txtColSep + "CM_STREET");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_STREET"], txtColSep));

            sbCols1.Append(txtColSep + "CM_ADDRESS_BUNJI");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_ADDRESS_BUNJI"], txtColSep));

            sbCols1.Append(txtColSep + "CM_EMAIL_ID");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_EMAIL_ID"], txtColSep));

            sbCols1.Append(txtColSep + "CM_EMAIL_DOMAIN");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_EMAIL_DOMAIN"], txtColSep));

            sbCols1.Append(txtColSep + "CM_MEMO");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_MEMO"], txtColSep));

            sbCols1.Append(txtColSep + "CM_RESIDENCE_TYPE");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_RESIDENCE_TYPE"], txtColSep));

            sbCols1.Append(txtColSep + "CM_RESIDENCE_TYPE_CODE");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_RESIDENCE_TYPE_CODE"], txtColSep));

            sbCols1.Append(txtColSep + "CM_HAVE_CAR");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_HAVE_CAR"], txtColSep));

            sbCols1.Append(txtColSep + "CM_HAVE_CAR_NUMBER");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_HAVE_CAR_NUMBER"], txtColSep));


            sbCols1.Append(txtColSep + "CM_HAVE_CAR_TYPE");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_HAVE_CAR_TYPE"], txtColSep));


            sbCols1.Append(txtColSep + "CM_MARRIED");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_MARRIED"], txtColSep));

            sbCols1.Append(txtColSep + "CM_MARRED_DATE");
            // Date-only columns use the date helper, while the two timestamps near the top use the
            // datetime helper.
            sbCols2.Append(fDataDbDateToSqlValue(argRow["CM_MARRED_DATE"], txtColSep));


            sbCols1.Append(txtColSep + "CM_EDU");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_EDU"], txtColSep));

            sbCols1.Append(txtColSep + "CM_EDU_YEAR");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_EDU_YEAR"], txtColSep));

            sbCols1.Append(txtColSep + "CM_EDU_MONTH");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_EDU_MONTH"], txtColSep));

            sbCols1.Append(txtColSep + "CM_EDU_DATE");
            sbCols2.Append(fDataDbDateToSqlValue(argRow["CM_EDU_DATE"], txtColSep));

            sbCols1.Append(txtColSep + "CM_EDU_SCHOOL_NAME");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_EDU_SCHOOL_NAME"], txtColSep));

            sbCols1.Append(txtColSep + "CM_EDU_SPECIALTY");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_EDU_SPECIALTY"], txtColSep));

            // Column names are sent exactly as spelled here, e.g. CM_REGSTER_REASON, so they must
            // match the table's column names character for character.
            sbCols1.Append(txtColSep + "CM_REGSTER_REASON");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_REGSTER_REASON"], txtColSep));

            sbCols1.Append(txtColSep + "CM_REGSTER_REASON_ID");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_REGSTER_REASON_ID"], txtColSep));

            sbCols1.Append(txtColSep + "CM_REGSTER_GUIDE_NAME");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_REGSTER_GUIDE_NAME"], txtColSep));

            sbCols1.Append(txtColSep + "CM_REGSTER_GUIDE_ID");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_REGSTER_GUIDE_ID"], txtColSep));

            sbCols1.Append(txtColSep + "CM_PREVIOUS_CHURCH_NAME");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_PREVIOUS_CHURCH_NAME"], txtColSep));

            sbCols1.Append(txtColSep + "CM_PREVIOUS_CHURCH_ID");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_PREVIOUS_CHURCH_ID"], txtColSep));

            sbCols1.Append(txtColSep + "CM_CHRIST_CAREER_YEAR");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_CHRIST_CAREER_YEAR"], txtColSep));
            sbCols1.Append(txtColSep + "CM_CHRIST_CAREER_MONTH");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_CHRIST_CAREER_MONTH"], txtColSep));

            sbCols1.Append(txtColSep + "CM_CHRIST_CAREER");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_CHRIST_CAREER"], txtColSep));
            sbCols1.Append(txtColSep + "CM_CHRIST_CAREER_ID");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_CHRIST_CAREER_ID"], txtColSep));
            sbCols1.Append(txtColSep + "CM_JOB_TYPE");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_JOB_TYPE"], txtColSep));

            sbCols1.Append(txtColSep + "CM_JOB_DUTY");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_JOB_DUTY"], txtColSep));

            sbCols1.Append(txtColSep + "CM_JOB_COMPANY_NAME");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_JOB_COMPANY_NAME"], txtColSep));

            sbCols1.Append(txtColSep + "CM_JOB_MEMO");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_JOB_MEMO"], txtColSep));

            sbCols1.Append(txtColSep + "CM_JOB_TEL_NO");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_JOB_TEL_NO"], txtColSep));

            sbCols1.Append(txtColSep + "CM_JOB_EMAIL_ID");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_JOB_EMAIL_ID"], txtColSep));

            sbCols1.Append(txtColSep + "CM_JOB_EMAIL_DOMAIN");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_JOB_EMAIL_DOMAIN"], txtColSep));

            sbCols1.Append(txtColSep + "CM_JOB_POST_NO_F");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_JOB_POST_NO_F"], txtColSep));

            sbCols1.Append(txtColSep + "CM_JOB_POST_NO_L");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_JOB_POST_NO_L"], txtColSep));

            sbCols1.Append(txtColSep + "CM_JOB_ADDRESS");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_JOB_ADDRESS"], txtColSep));

            sbCols1.Append(txtColSep + "CM_JOB_STREET");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_JOB_STREET"], txtColSep));

            sbCols1.Append(txtColSep + "CM_TYPE");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_TYPE"], txtColSep));

            sbCols1.Append(txtColSep + "CM_TYPE_SUB");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_TYPE_SUB"], txtColSep));

            sbCols1.Append(txtColSep + "CM_STATUS");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_STATUS"], txtColSep));

            sbCols1.Append(txtColSep + "CM_GIFT");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_GIFT"], txtColSep));

            sbCols1.Append(txtColSep + "CM_MANAGE_PASTOR");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_MANAGE_PASTOR"], txtColSep));

            sbCols1.Append(txtColSep + "CM_MANAGE_PASTOR_ID");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_MANAGE_PASTOR_ID"], txtColSep));

            // [CM_AGREE_EMAIL]
            if (fDataDbNullToEmpty(argRow["CM_AGREE_EMAIL"]) == false)
            {
                sbCols1.Append(txtColSep + "CM_AGREE_EMAIL");
                // The four flag columns in this group use the bool helper and are optional in the
                // same way as the timestamps: an empty value leaves the column out entirely.
                sbCols2.Append(fDataDbBoolToSqlValue(argRow["CM_AGREE_EMAIL"], txtColSep));
            }

            // [CM_AGREE_SMS]
            if (fDataDbNullToEmpty(argRow["CM_AGREE_SMS"]) == false)
            {
                sbCols1.Append(txtColSep + "CM_AGREE_SMS");
                sbCols2.Append(fDataDbBoolToSqlValue(argRow["CM_AGREE_SMS"], txtColSep));
            }

            // [CM_IS_MANAGER]
            if (fDataDbNullToEmpty(argRow["CM_IS_MANAGER"]) == false)
            {
                sbCols1.Append(txtColSep + "CM_IS_MANAGER");
                sbCols2.Append(fDataDbBoolToSqlValue(argRow["CM_IS_MANAGER"], txtColSep));
            }

            // [CM_IS_DELETED]
            if (fDataDbNullToEmpty(argRow["CM_IS_DELETED"]) == false)
            {
                sbCols1.Append(txtColSep + "CM_IS_DELETED");
                sbCols2.Append(fDataDbBoolToSqlValue(argRow["CM_IS_DELETED"], txtColSep));
            }

            sbCols1.Append(txtColSep + "CM_DUTY");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_DUTY"], txtColSep));

            sbCols1.Append(txtColSep + "CM_POSITION");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_POSITION"], txtColSep));

            sbCols1.Append(txtColSep + "CM_DUTY_DATE");
            sbCols2.Append(fDataDbDateToSqlValue(argRow["CM_DUTY_DATE"], txtColSep));

            sbCols1.Append(txtColSep + "CM_DUTY_CHRIST_ID");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_DUTY_CHRIST_ID"], txtColSep));

            sbCols1.Append(txtColSep + "CM_DUTY_CHRIST");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_DUTY_CHRIST"], txtColSep));

            sbCols1.Append(txtColSep + "CM_DUTY_CHURCH_ID");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_DUTY_CHURCH_ID"], txtColSep));

            sbCols1.Append(txtColSep + "CM_DUTY_CHURCH");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_DUTY_CHURCH"], txtColSep));

            sbCols1.Append(txtColSep + "CM_GRADE");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_GRADE"], txtColSep));

            sbCols1.Append(txtColSep + "CM_GRADE_DATE");
            sbCols2.Append(fDataDbDateToSqlValue(argRow["CM_GRADE_DATE"], txtColSep));

            sbCols1.Append(txtColSep + "CM_GRADE_CHRIST_ID");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_GRADE_CHRIST_ID"], txtColSep));

            sbCols1.Append(txtColSep + "CM_GRADE_CHRIST");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_GRADE_CHRIST"], txtColSep));

            sbCols1.Append(txtColSep + "CM_GRADE_CHURCH_ID");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_GRADE_CHURCH_ID"], txtColSep));

            sbCols1.Append(txtColSep + "CM_GRADE_CHURCH");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_GRADE_CHURCH"], txtColSep));

            sbCols1.Append(txtColSep + "CM_CHRIST_HOLD_NAME");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_CHRIST_HOLD_NAME"], txtColSep));

            sbCols1.Append(txtColSep + "CM_CHRIST_HOLD_CODE");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_CHRIST_HOLD_CODE"], txtColSep));

            sbCols1.Append(txtColSep + "CM_CHRIST_FAMILY_RELATION");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_CHRIST_FAMILY_RELATION"], txtColSep));

            sbCols1.Append(txtColSep + "CM_BANABA_NAME");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_BANABA_NAME"], txtColSep));

            sbCols1.Append(txtColSep + "CM_BANABA_CM_ID");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_BANABA_CM_ID"], txtColSep));

            sbCols1.Append(txtColSep + "CM_EDU_TXT");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_EDU_TXT"], txtColSep));

            sbCols1.Append(txtColSep + "CM_GRADE_TXT");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_GRADE_TXT"], txtColSep));

            sbCols1.Append(txtColSep + "CM_DUTY_TXT");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_DUTY_TXT"], txtColSep));

            sbCols1.Append(txtColSep + "CM_POSITION_TXT");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_POSITION_TXT"], txtColSep));

            sbCols1.Append(txtColSep + "CM_JOB_TYPE_TXT");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_JOB_TYPE_TXT"], txtColSep));

            sbCols1.Append(txtColSep + "CM_JOB_DUTY_TXT");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_JOB_DUTY_TXT"], txtColSep));

            sbCols1.Append(txtColSep + "CM_TYPE_TXT");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_TYPE_TXT"], txtColSep));

            sbCols1.Append(txtColSep + "CM_TYPE_SUB_TXT");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_TYPE_SUB_TXT"], txtColSep));

            sbCols1.Append(txtColSep + "CM_STATUS_TXT");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_STATUS_TXT"], txtColSep));

            sbCols1.Append(txtColSep + "CM_GIFT_TXT");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_GIFT_TXT"], txtColSep));

            sbCols1.Append(txtColSep + "CM_CHRIST_FAMILY_RELATION_TXT");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_CHRIST_FAMILY_RELATION_TXT"], txtColSep));

            // 		[CM_FAMILY_MASTER_CM_SEQ] 
            if (argRow["CM_FAMILY_MASTER_CM_SEQ"] == null || argRow["CM_FAMILY_MASTER_CM_SEQ"] == DBNull.Value)
            {
                // With no master given, GEN_ID with a step of 0 reads the sequence's current value
                // without advancing it. When that read follows the NEXT VALUE FOR in CM_SEQ, the
                // new row names its own key as family master.
                sbCols1.Append(txtColSep + "CM_FAMILY_MASTER_CM_SEQ");
                sbCols2.Append(string.Format("{0}GEN_ID(SEQ_CHRIST_MEMBER,0)", txtColSep));

            }
            else
            {
                sbCols1.Append(txtColSep + "CM_FAMILY_MASTER_CM_SEQ");
                // Only null and DBNull select the sequence branch. Any supplied value, including
                // 0, goes through the int helper instead.
                sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_FAMILY_MASTER_CM_SEQ"], txtColSep));
            }

            sbCols1.Append(txtColSep + "CM_FAMILY_PARTHER_CM_SEQ");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_FAMILY_PARTHER_CM_SEQ"], txtColSep));

            sbCols1.Append(txtColSep + "CM_FAMILY_PARTHER_CM_NAME");
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_FAMILY_PARTHER_CM_NAME"], txtColSep));

            sbCols1.Append(txtColSep + "CM_FAMILY_INOUT_HISTORY");
            sbCols2.Append(fDataDbIntToSqlValue(argRow["CM_FAMILY_INOUT_HISTORY"], txtColSep));

            sbCols1.Append(txtColSep + "CM_ADD_VAR1");
            // Last pair; after this both builders are complete and are not changed again.
            sbCols2.Append(fDataDbStrToSqlValue(argRow["CM_ADD_VAR1"], txtColSep));

            // The connection comes from dbConDataHelper and is cast to FbConnection. This method
            // takes ownership of it and disposes it in the finally block, so it must not be a
            // connection that other code keeps using.
            FirebirdSql.Data.FirebirdClient.FbConnection cmdConnection = this.dbConDataHelper.fGetSqlConnion() as FirebirdSql.Data.FirebirdClient.FbConnection;
            FirebirdSql.Data.FirebirdClient.FbCommand cmdInsert = cmdConnection.CreateCommand();

            cmdInsert.CommandType = CommandType.Text;
            // Produces text of the form INSERT INTO CHRIST_MEMBER ( CM_SEQ , CM_CODE , ...) VALUES
            // ( NEXT VALUE FOR SEQ_CHRIST_MEMBER , ... ) RETURNING CM_SEQ, with every value
            // written inline as text.
            cmdInsert.CommandText = string.Format("{0} ({1}) {2} ({3}) {4}", insertSql, sbCols1.ToString(), valueSql, sbCols2.ToString(), returningSql);

            try
            {
                // The connection is opened only now, inside the try, so an open failure is
                // reported through the outer catch and still reaches the cleanup below.
                fOpen_mSystem_DbConnect(cmdConnection, this.dbConDataHelper.databaseServerType);

                // The command is tied to this transaction so the insert and its returned key
                // commit or roll back together.
                FbTransaction dbTransaction = cmdConnection.BeginTransaction();
                cmdInsert.Transaction = dbTransaction;

                try
                {
                    // The scalar is the CM_SEQ from RETURNING. The unboxing cast below succeeds
                    // only for a boxed Int64; any other type throws into the catch that rolls
                    // back.
                    var insertValue = cmdInsert.ExecuteScalar();
                    if (insertValue != null)
                    {
                        ret = (long)insertValue;
                    }

                    // Commit comes after the key is read, so a failed execution or cast never
                    // leaves a committed row behind.
                    dbTransaction.Commit();
                }
                catch (Exception ex)
                {
                    // Undoes the insert, then rethrows with the same message and the original as
                    // inner exception, so the outer catch wraps it again.
                    dbTransaction.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Every failure from opening, executing, casting or committing ends here and is
                // rethrown with a fixed Korean prefix added to its message. The null check, the
                // column reads and the command setup above run before this try and are not
                // wrapped.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // Cleanup runs on success and failure alike, and the command is disposed before
                // its connection.
                if (cmdInsert != null)
                {
                    cmdInsert.Dispose();
                    cmdInsert = null;
                }
                if (cmdConnection != null)
                {
                    // Close is skipped for a connection that never opened, e.g. when
                    // fOpen_mSystem_DbConnect threw. The connection is disposed in either case.
                    if (cmdConnection.State != ConnectionState.Closed)
                    {
                        cmdConnection.Close();
                    }

                    cmdConnection.Dispose();
                    cmdConnection = null;
                }
            }

            // Either the new CM_SEQ or -1 when the insert returned no value; failures never reach
            // this line.
            return ret;
        }

    }
}
