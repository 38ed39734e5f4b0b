/*
 * Inserts and updates rows of the Firebird table CHRIST_ATTEND_HISTORY from a DataRow, and offers
 * shorter overloads of a select method that forward to a wider one. Both write methods build SQL
 * text from the row's columns. Some values are bound as parameters and others are placed into the
 * text directly. Each write then opens its own connection from dbConDataHelper, runs one statement
 * inside a transaction, commits or rolls back, wraps any error and disposes everything in a
 * finally block. The CAH_LV_SEQ number returned by the insert, together with CAH_CM_SEQ, is the
 * key the update needs to find that row again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        #region 수료 테이블(CHRIST_ATTEND_HISTORY) ---------------

        /// <summary>
        /// Builds one INSERT for the row and returns the CAH_LV_SEQ value that the database
        /// assigned to it, or -1 when nothing came back. The row's own CAH_LV_SEQ is ignored,
        /// because the number is always computed in SQL.
        /// </summary>
        protected internal int mChrist_Attend_Insert(DataRow argRow)
        {
            // Both checks run before the try block, so these exceptions reach the caller as they
            // are, without the database-settings prefix the catch blocks add.
            if (argRow == null) { throw new System.Exception("등록할 데이터가 없습니다."); }
            // CAH_CM_SEQ is required because it scopes the per-member sequence subquery below and
            // is also written into the row; null, DBNull and blank text all count as missing.
            if (argRow["CAH_CM_SEQ"] == null || argRow["CAH_CM_SEQ"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CM_SEQ"].ToString()))
            { throw new System.Exception("등록할 인덱스키가 없습니다."); }
            // Stays -1 unless ExecuteScalar returns a non-null value.
            int nRuntVal = -1;
            string lvInsert = " INSERT INTO  CHRIST_ATTEND_HISTORY     ";
            string lvValues = " VALUES ";
            // The RETURNING clause makes the statement yield the newly computed CAH_LV_SEQ, which
            // ExecuteScalar then reads as a single value.
            string lvRETRN_RUN = " RETURNING CAH_LV_SEQ  ";
            // The first column is preceded only by spaces. After it, strSep becomes " , ", so the
            // column list and the value list never start with a comma.
            string strSep = "  ";
            System.Text.StringBuilder lvSbField = new System.Text.StringBuilder();
            System.Text.StringBuilder lvSbValue = new System.Text.StringBuilder();
            System.Collections.Generic.Dictionary<string, object> lvParams = new System.Collections.Generic.Dictionary<string, object>();
            // Each step from here appends a column name to lvSbField and its value fragment to
            // lvSbValue in the same order, so the two lists match by position; a column added to
            // one list and not the other breaks the statement.
            lvSbField.Append(strSep + "CAH_LV_SEQ");
            // The value is a subquery of MAX(CAH_LV_SEQ) + 1 over the same member's rows, falling
            // back to 1. For example, if the member already has sequences 1, 2 and 3 it gives 4;
            // with no rows MAX is null, so COALESCE gives 1.
            lvSbValue.Append(string.Format(" ( SELECT COALESCE( (MAX(CAH_LV_SEQ) + 1), {0} ) FROM  CHRIST_ATTEND_HISTORY  ", "1"));
            lvSbValue.Append("  WHERE  ( CAH_CM_SEQ = @CAH_CM_SEQ_KEY ) )");
            // Bound under its own name, @CAH_CM_SEQ_KEY, for the subquery's WHERE, separately from
            // the CAH_CM_SEQ column value appended later.
            lvParams["@CAH_CM_SEQ_KEY"] = argRow["CAH_CM_SEQ"];
            // All later fragments must start with this comma separator, which the CommUtility
            // helpers receive as their second argument.
            strSep = " , ";
            lvSbField.Append(strSep + "CAH_ACCEPT_YEAR");
            // A missing or empty year is written as a literal null; otherwise it is bound as
            // @CAH_ACCEPT_YEAR. This parameter and the key are the only two this method adds to
            // lvParams.
            if (argRow["CAH_ACCEPT_YEAR"] == System.DBNull.Value || argRow["CAH_ACCEPT_YEAR"] == null || System.String.IsNullOrEmpty(argRow["CAH_ACCEPT_YEAR"].ToString()))
            { lvSbValue.Append(string.Format("{0}null", strSep)); }
            else { lvSbValue.Append(string.Format("{0}@CAH_ACCEPT_YEAR", strSep)); lvParams["@CAH_ACCEPT_YEAR"] = argRow["CAH_ACCEPT_YEAR"]; }
            // From here the value text comes from CommUtility helpers that take the raw column
            // value and the separator; the twelve CAH_CHK_ATTEND columns all go through the bool
            // helper.
            lvSbField.Append(strSep + "CAH_ACCEPT_DATE"); lvSbValue.Append(CommUtility.fDataDbDateToSqlValue(argRow["CAH_ACCEPT_DATE"], strSep));
            lvSbField.Append(strSep + "CAH_CHK_ATTEND_1"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_CHK_ATTEND_1"], strSep));
            lvSbField.Append(strSep + "CAH_CHK_ATTEND_2"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_CHK_ATTEND_2"], strSep));
            lvSbField.Append(strSep + "CAH_CHK_ATTEND_3"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_CHK_ATTEND_3"], strSep));
            lvSbField.Append(strSep + "CAH_CHK_ATTEND_4"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_CHK_ATTEND_4"], strSep));
            lvSbField.Append(strSep + "CAH_CHK_ATTEND_5"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_CHK_ATTEND_5"], strSep));
            lvSbField.Append(strSep + "CAH_CHK_ATTEND_6"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_CHK_ATTEND_6"], strSep));
            lvSbField.Append(strSep + "CAH_CHK_ATTEND_7"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_CHK_ATTEND_7"], strSep));
            lvSbField.Append(strSep + "CAH_CHK_ATTEND_8"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_CHK_ATTEND_8"], strSep));
            lvSbField.Append(strSep + "CAH_CHK_ATTEND_9"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_CHK_ATTEND_9"], strSep));
            lvSbField.Append(strSep + "CAH_CHK_ATTEND_10"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_CHK_ATTEND_10"], strSep));
            lvSbField.Append(strSep + "CAH_CHK_ATTEND_11"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_CHK_ATTEND_11"], strSep));
            lvSbField.Append(strSep + "CAH_CHK_ATTEND_12"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_CHK_ATTEND_12"], strSep));
            lvSbField.Append(strSep + "CAH_CM_SEQ"); lvSbValue.Append(CommUtility.fDataDbIntToSqlValue(argRow["CAH_CM_SEQ"], strSep));
            lvSbField.Append(strSep + "CAH_CM_NAME"); lvSbValue.Append(CommUtility.fDataDbStrToSqlValue(argRow["CAH_CM_NAME"], strSep));
            lvSbField.Append(strSep + "CAH_COMMENT"); lvSbValue.Append(CommUtility.fDataDbStrToSqlValue(argRow["CAH_COMMENT"], strSep));
            lvSbField.Append(strSep + "CAH_SORT_NO"); lvSbValue.Append(CommUtility.fDataDbIntToSqlValue(argRow["CAH_SORT_NO"], strSep));
            // The two timestamps and CAH_DELETED are added to both lists only when the CommUtility
            // check returns false. Otherwise the column is left out of the INSERT entirely, and
            // the database supplies whatever it sets for an omitted column.
            if (!CommUtility.fDataDbNullToEmpty(argRow["CAH_REGISTER_DATETIME"]))
            { lvSbField.Append(strSep + "CAH_REGISTER_DATETIME"); lvSbValue.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["CAH_REGISTER_DATETIME"], strSep)); }

            if (!CommUtility.fDataDbNullToEmpty(argRow["CAH_MODY_DATETIME"]))
            { lvSbField.Append(strSep + "CAH_MODY_DATETIME"); lvSbValue.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["CAH_MODY_DATETIME"], strSep)); }

            lvSbField.Append(strSep + "CAH_REG_CM_SEQ"); lvSbValue.Append(CommUtility.fDataDbIntToSqlValue(argRow["CAH_REG_CM_SEQ"], strSep));
            lvSbField.Append(strSep + "CAH_REG_ADMIN_SEQ"); lvSbValue.Append(CommUtility.fDataDbIntToSqlValue(argRow["CAH_REG_ADMIN_SEQ"], strSep));
            lvSbField.Append(strSep + "CAH_MOD_CM_SEQ"); lvSbValue.Append(CommUtility.fDataDbIntToSqlValue(argRow["CAH_MOD_CM_SEQ"], strSep));
            lvSbField.Append(strSep + "CAH_MOD_ADMIN_SEQ"); lvSbValue.Append(CommUtility.fDataDbIntToSqlValue(argRow["CAH_MOD_ADMIN_SEQ"], strSep));

            if (!CommUtility.fDataDbNullToEmpty(argRow["CAH_DELETED"]))
            { lvSbField.Append(strSep + "CAH_DELETED"); lvSbValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CAH_DELETED"], strSep)); }
            // Each call gets its own connection, which the finally block closes and disposes, so
            // no connection is shared between calls.
            FirebirdSql.Data.FirebirdClient.FbConnection queryConnecter = (object)(this.dbConDataHelper.fGetSqlConnion()) as FirebirdSql.Data.FirebirdClient.FbConnection;
            FirebirdSql.Data.FirebirdClient.FbCommand queryCommander = queryConnecter.CreateCommand();
            queryCommander.CommandType = System.Data.CommandType.Text;
            // Produces the form INSERT INTO CHRIST_ATTEND_HISTORY (fields) VALUES ((SELECT ...),
            // ...) RETURNING CAH_LV_SEQ.
            queryCommander.CommandText = string.Format("{0} ({1}) {2} ({3}) {4}", lvInsert, lvSbField.ToString(), lvValues, lvSbValue.ToString(), lvRETRN_RUN);
            // Only the entries collected in lvParams are bound: always @CAH_CM_SEQ_KEY, and
            // @CAH_ACCEPT_YEAR when a year was given.
            foreach (System.Collections.Generic.KeyValuePair<string, object> lvParam in lvParams)
            { queryCommander.Parameters.AddWithValue(lvParam.Key, lvParam.Value); }
            try
            {
                #region ==== 데이타베이스 연결 및 실행 ====

                // The connection is opened here, inside the try block, so a failure to open is
                // wrapped by the outer catch.
                CommUtility.fOpen_mSystem_DbConnect(queryConnecter, dbConDataHelper.databaseServerType);
                // The command must be attached to this transaction before it executes, and the
                // insert commits or rolls back as one unit.
                FirebirdSql.Data.FirebirdClient.FbTransaction dbTrans = queryConnecter.BeginTransaction();
                queryCommander.Transaction = dbTrans;

                try
                {
                    object objScalRet = queryCommander.ExecuteScalar();
                    // The returned CAH_LV_SEQ is converted to int and becomes the method's result.
                    if (objScalRet != null) { nRuntVal = Convert.ToInt32(objScalRet); }
                    dbTrans.Commit();
                }
                catch (System.Exception ex)
                {
                    // Rolls back first, then rethrows with the same message; the outer catch below
                    // catches this too, so the caller sees the message with the database-settings
                    // prefix added.
                    dbTrans.Rollback();
                    throw new System.Exception(ex.Message, ex);
                }

                #endregion
            }
            catch (System.Exception ex)
            {
                // Reached for failures to open the connection, to begin the transaction, or to
                // execute; the original exception is kept as InnerException.
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // Runs on success and on failure alike, releasing the command and then the
                // connection.
                if (queryCommander != null) { queryCommander.Dispose(); queryCommander = null; }
                if (queryConnecter != null)
                {
                    // Close is called only when the connection is not already closed, and Dispose
                    // follows in every case.
                    if ((queryConnecter as FirebirdSql.Data.FirebirdClient.FbConnection).State != System.Data.ConnectionState.Closed)
                    { queryConnecter.Close(); }
                    queryConnecter.Dispose(); queryConnecter = null;
                }
            }
            return nRuntVal;
        }

        /// <summary>
        /// Overwrites every editable column of one row, found by CAH_LV_SEQ and CAH_CM_SEQ, with
        /// the DataRow's values. It returns 1 after a successful commit and otherwise throws.
        /// CAH_REGISTER_DATETIME, the CAH_REG_* columns and CAH_DELETED are never touched.
        /// </summary>
        protected internal int mChrist_Attend_Update(DataRow argRow)
        {
            int nRuntVal = -1;
            if (argRow == null) { throw new System.Exception("수정 정보가 부족합니다."); }
            // Both key columns must be present before any SQL is built; these exceptions are not
            // wrapped, because they are thrown outside the try block.
            if (argRow["CAH_LV_SEQ"] == null || argRow["CAH_LV_SEQ"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_LV_SEQ"].ToString()))
            { throw new System.Exception("수정 LV 정보가 부족합니다."); }
            if (argRow["CAH_CM_SEQ"] == null || argRow["CAH_CM_SEQ"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CM_SEQ"].ToString()))
            { throw new System.Exception("수정 SEQ 정보가 부족합니다."); }
            string lvDelete__ = " UPDATE CHRIST_ATTEND_HISTORY SET ";
            System.Text.StringBuilder lvSbAryUpDate = new System.Text.StringBuilder();
            System.Text.StringBuilder lvSbWhere = new System.Text.StringBuilder();
            System.Collections.Generic.Dictionary<string, object> lvParams = new System.Collections.Generic.Dictionary<string, object>();
            string strSep = " ";

            // Both keys are bound as @W_ parameters, so they stay apart from the SET parameters
            // even when they hold the same value.
            lvSbWhere.Append(" WHERE (CAH_LV_SEQ = @W_CAH_LV_SEQ) AND (CAH_CM_SEQ = @W_CAH_CM_SEQ)  ");
            lvParams["@W_CAH_LV_SEQ"] = argRow["CAH_LV_SEQ"];
            lvParams["@W_CAH_CM_SEQ"] = argRow["CAH_CM_SEQ"];
            // The modification time is always taken from the local clock, formatted as yyyy-MM-dd
            // HH:mm:ss and inlined as a quoted literal; any CAH_MODY_DATETIME in the row is
            // ignored.
            lvSbAryUpDate.Append(string.Format("{0} CAH_MODY_DATETIME = '{1}'", strSep, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))); strSep = " , ";
            // CAH_MOD_ADMIN_SEQ is always set to 0, whatever the row holds.
            lvSbAryUpDate.Append(string.Format("{0} CAH_MOD_ADMIN_SEQ = 0", strSep)); strSep = " , "; //최종 등록자 관리자 시퀀스. 


            // Every column below follows one rule: null, DBNull or whitespace-only text clears the
            // column to null, and anything else writes the value. Fields the caller leaves empty
            // are therefore erased, not kept.
            if (argRow["CAH_ACCEPT_YEAR"] == null || argRow["CAH_ACCEPT_YEAR"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_ACCEPT_YEAR"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_ACCEPT_YEAR = null ", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_ACCEPT_YEAR = @CAH_ACCEPT_YEAR ", strSep)); lvParams["@CAH_ACCEPT_YEAR"] = argRow["CAH_ACCEPT_YEAR"]; }
            // The date is inlined as a quoted yyyy-MM-dd literal, so any time part is dropped. A
            // value Convert.ToDateTime cannot read throws here, before the connection is opened,
            // and that exception is not wrapped.
            if (argRow["CAH_ACCEPT_DATE"] == null || argRow["CAH_ACCEPT_DATE"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_ACCEPT_DATE"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_ACCEPT_DATE = null", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_ACCEPT_DATE = '{1}'", strSep, Convert.ToDateTime(argRow["CAH_ACCEPT_DATE"]).ToString("yyyy-MM-dd"))); }
            // Each attendance flag is written as 1 or 0 from a direct cast to bool, so the column
            // must hold a bool. Any other type throws InvalidCastException before the database is
            // reached. The same pattern repeats for all twelve flags.
            if (argRow["CAH_CHK_ATTEND_1"] == null || argRow["CAH_CHK_ATTEND_1"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CHK_ATTEND_1"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_1 = null", strSep)); }
            else if ((bool)argRow["CAH_CHK_ATTEND_1"] == true)
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_1 = 1", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_1 = 0", strSep)); }
            if (argRow["CAH_CHK_ATTEND_2"] == null || argRow["CAH_CHK_ATTEND_2"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CHK_ATTEND_2"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_2 = null", strSep)); }
            else if ((bool)argRow["CAH_CHK_ATTEND_2"] == true)
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_2 = 1", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_2 = 0", strSep)); }
            if (argRow["CAH_CHK_ATTEND_3"] == null || argRow["CAH_CHK_ATTEND_3"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CHK_ATTEND_3"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_3 = null", strSep)); }
            else if ((bool)argRow["CAH_CHK_ATTEND_3"] == true)
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_3 = 1", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_3 = 0", strSep)); }
            if (argRow["CAH_CHK_ATTEND_4"] == null || argRow["CAH_CHK_ATTEND_4"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CHK_ATTEND_4"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_4 = null", strSep)); }
            else if ((bool)argRow["CAH_CHK_ATTEND_4"] == true)
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_4 = 1", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_4 = 0", strSep)); }
            if (argRow["CAH_CHK_ATTEND_5"] == null || argRow["CAH_CHK_ATTEND_5"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CHK_ATTEND_5"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_5 = null", strSep)); }
            else if ((bool)argRow["CAH_CHK_ATTEND_5"] == true)
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_5 = 1", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_5 = 0", strSep)); }
            if (argRow["CAH_CHK_ATTEND_6"] == null || argRow["CAH_CHK_ATTEND_6"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CHK_ATTEND_6"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_6 = null", strSep)); }
            else if ((bool)argRow["CAH_CHK_ATTEND_6"] == true)
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_6 = 1", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_6 = 0", strSep)); }
            if (argRow["CAH_CHK_ATTEND_7"] == null || argRow["CAH_CHK_ATTEND_7"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CHK_ATTEND_7"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_7 = null", strSep)); }
            else if ((bool)argRow["CAH_CHK_ATTEND_7"] == true)
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_7 = 1", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_7 = 0", strSep)); }
            if (argRow["CAH_CHK_ATTEND_8"] == null || argRow["CAH_CHK_ATTEND_8"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CHK_ATTEND_8"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_8 = null", strSep)); }
            else if ((bool)argRow["CAH_CHK_ATTEND_8"] == true)
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_8 = 1", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_8 = 0", strSep)); }
            if (argRow["CAH_CHK_ATTEND_9"] == null || argRow["CAH_CHK_ATTEND_9"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CHK_ATTEND_9"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_9 = null", strSep)); }
            else if ((bool)argRow["CAH_CHK_ATTEND_9"] == true)
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_9 = 1", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_9 = 0", strSep)); }
            if (argRow["CAH_CHK_ATTEND_10"] == null || argRow["CAH_CHK_ATTEND_10"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CHK_ATTEND_10"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_10 = null", strSep)); }
            else if ((bool)argRow["CAH_CHK_ATTEND_10"] == true)
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_10 = 1", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_10 = 0", strSep)); }
            if (argRow["CAH_CHK_ATTEND_11"] == null || argRow["CAH_CHK_ATTEND_11"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CHK_ATTEND_11"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_11 = null", strSep)); }
            else if ((bool)argRow["CAH_CHK_ATTEND_11"] == true)
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_11 = 1", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_11 = 0", strSep)); }
            if (argRow["CAH_CHK_ATTEND_12"] == null || argRow["CAH_CHK_ATTEND_12"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CHK_ATTEND_12"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_12 = null", strSep)); }
            else if ((bool)argRow["CAH_CHK_ATTEND_12"] == true)
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_12 = 1", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CHK_ATTEND_12 = 0", strSep)); }

            // Sets CAH_CM_SEQ from the same row value the WHERE clause matches on, so the row
            // keeps the member key it was found by.
            if (argRow["CAH_CM_SEQ"] == null || argRow["CAH_CM_SEQ"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CM_SEQ"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CM_SEQ = null ", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CM_SEQ = @CAH_CM_SEQ ", strSep)); lvParams["@CAH_CM_SEQ"] = argRow["CAH_CM_SEQ"]; }
            // Name and comment are bound as their string form; text that is only whitespace is
            // stored as null, not as the text itself.
            if (argRow["CAH_CM_NAME"] == null || argRow["CAH_CM_NAME"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_CM_NAME"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_CM_NAME = null ", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_CM_NAME = @CAH_CM_NAME", strSep)); lvParams["@CAH_CM_NAME"] = argRow["CAH_CM_NAME"].ToString(); }
            if (argRow["CAH_COMMENT"] == null || argRow["CAH_COMMENT"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_COMMENT"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_COMMENT = null ", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_COMMENT = @CAH_COMMENT", strSep)); lvParams["@CAH_COMMENT"] = argRow["CAH_COMMENT"].ToString(); }
            // CAH_SORT_NO is bound as the raw row value when present.
            if (argRow["CAH_SORT_NO"] == null || argRow["CAH_SORT_NO"] == System.DBNull.Value || string.IsNullOrWhiteSpace(argRow["CAH_SORT_NO"].ToString()))
            { lvSbAryUpDate.Append(string.Format("{0} CAH_SORT_NO = null ", strSep)); }
            else { lvSbAryUpDate.Append(string.Format("{0} CAH_SORT_NO = @CAH_SORT_NO ", strSep)); lvParams["@CAH_SORT_NO"] = argRow["CAH_SORT_NO"]; }
            FirebirdSql.Data.FirebirdClient.FbConnection queryConnecter = (object)(dbConDataHelper.fGetSqlConnion()) as FirebirdSql.Data.FirebirdClient.FbConnection;
            FirebirdSql.Data.FirebirdClient.FbCommand queryCommander = queryConnecter.CreateCommand();
            queryCommander.CommandType = System.Data.CommandType.Text;
            // Produces the form UPDATE CHRIST_ATTEND_HISTORY SET col = value, ... WHERE
            // (CAH_LV_SEQ = ...) AND (CAH_CM_SEQ = ...).
            queryCommander.CommandText = string.Format("{0} {1} {2} ", lvDelete__, lvSbAryUpDate.ToString(), lvSbWhere.ToString());
            foreach (System.Collections.Generic.KeyValuePair<string, object> lvParam in lvParams)
            { queryCommander.Parameters.AddWithValue(lvParam.Key, lvParam.Value); }
            try
            {
                #region ==== 데이타베이스 연결 및 실행 ====

                CommUtility.fOpen_mSystem_DbConnect(queryConnecter, dbConDataHelper.databaseServerType);
                FirebirdSql.Data.FirebirdClient.FbTransaction dbTrans = queryConnecter.BeginTransaction();
                queryCommander.Transaction = dbTrans;

                try
                {
                    // The affected-row count is ignored, so 1 is returned after the commit even
                    // when no row matched the two keys.
                    queryCommander.ExecuteNonQuery();
                    dbTrans.Commit();
                    nRuntVal = 1;
                }
                catch (System.Exception ex)
                {
                    // Rolls back, then disposes the command and connection here and sets both to
                    // null, so the finally block finds nothing left to release.
                    dbTrans.Rollback();
                    queryCommander.Dispose(); queryCommander = null;
                    queryConnecter.Close(); queryConnecter.Dispose(); queryConnecter = null;

                    throw new System.Exception(ex.Message, ex);
                }

                #endregion
            }
            catch (System.Exception ex)
            {
                // Like the insert, this wraps both the rethrown execution error and any failure to
                // open the connection or begin the transaction.
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // On the success path this is where the command and connection are released.
                if (queryCommander != null) { queryCommander.Dispose(); queryCommander = null; }
                if (queryConnecter != null)
                {
                    if ((queryConnecter as FirebirdSql.Data.FirebirdClient.FbConnection).State != System.Data.ConnectionState.Closed)
                    { queryConnecter.Close(); }
                    queryConnecter.Dispose(); queryConnecter = null;
                }
            }
            return nRuntVal;
        }

        /// <summary>
        /// Shortest overload: it filters only by the given CAH_CM_SEQ list, with the deleted flag
        /// fixed to false and null for every other filter.
        /// </summary>
        protected internal int mLocalWorShip_Select(System.Data.DataSet argFillDataSet, System.Collections.ArrayList argArListCmSEQ)
        {
            int nRuntVal = -1;
            // Ten arguments resolve to the overload taking ten parameters, which then adds null
            // for the year list, so this call reaches the full method in two steps.
            nRuntVal = this.mLocalWorShip_Select(argFillDataSet
                , false
                , null
                , null
                , null
                , null
                , null
                , argArListCmSEQ
                , null
                , null);
            return nRuntVal;
        }

        /// <summary>
        /// Same as the overload above, but also passes a list of years.
        /// </summary>
        protected internal int mLocalWorShip_Select(System.Data.DataSet argFillDataSet, System.Collections.ArrayList argArListCmSEQ,System.Collections.ArrayList argArListYear)
        {
            int nRuntVal = -1;
            // Eleven arguments go straight to the full overload, with the year list in the last
            // position.
            nRuntVal = this.mLocalWorShip_Select(argFillDataSet
                , false
                , null
                , null
                , null
                , null
                , null
                , argArListCmSEQ
                , null
                , null
                , argArListYear
                );
            return nRuntVal;
        }

        /// <summary>
        /// Exposes every filter except the year list and returns whatever the full overload
        /// returns.
        /// </summary>
        protected internal int mLocalWorShip_Select(System.Data.DataSet argFillDataSet
            , bool? argIsDeleted
            , System.Data.DataRow argRow
            , int? argFwSeq
            , string argStartYear
            , string argEndYear
            , System.Collections.ArrayList argArListCmName
            , System.Collections.ArrayList argArListCmSEQ
            , System.Collections.ArrayList argArListStatus
            , System.Collections.ArrayList argArListStatusTxt
            )
        {
            int nRuntVal = -1;
            // Forwards all ten arguments unchanged and adds null as the eleventh, year-list
            // argument.
            nRuntVal = this.mLocalWorShip_Select(argFillDataSet
                , argIsDeleted
                , argRow
                , argFwSeq
                , argStartYear
                , argEndYear
                , argArListCmName
                , argArListCmSEQ
                , argArListStatus
                , argArListStatusTxt
                , null
                );
            return nRuntVal;
        }

        #endregion --------------

    }
}
