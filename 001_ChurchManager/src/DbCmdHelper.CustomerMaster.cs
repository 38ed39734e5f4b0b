/*
 * Builds and runs Firebird SQL against the CUSTOMER_MEMBER table: a field-by-field UPDATE driven
 * by info objects, a second UPDATE that also mirrors its values into a DataRow, a row load into a
 * DataRow, email and email-plus-password lookups, an auto-login flag update, and a check of the
 * stored password's byte length. Every statement targets only rows with SEQ = 0. Each method gets
 * a new connection from dbConDataHelper.fGetSqlConnion and opens it through
 * CommUtility.fOpen_mSystem_DbConnect. It runs one command inside its own transaction and disposes
 * the command and connection in finally. Failures are rethrown with a database-setting message
 * placed before the original text.
 */
using System;
using System.Text;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using DevExpress.Xpf.Grid;
using ChurchManager.Library;

namespace ChurchManager
{
    /// <summary>
    /// Db 명령 실행을 한다.
    /// </summary>
    public partial class DbCmdHelper
    {


        /// <summary>
        /// Crop 고객사와 Manager 정보를 수정한다.
        /// </summary>
        /// <returns></returns>
        internal bool mCustomer_Master_Update(App_Member_CropInfo arg_CropInfo,
                                               App_Member_ManagerInfo arg_ManagerInfo,
                                                App_Member_SiteInfo arg_SiteInfo,
                                                 String argC_EMAIL_ID,
                                                  String argC_PASSWD,
                                                   String argC_WEB_PASSWD,
                                                    bool? isAutoLogin, bool? isRegist, bool? isCanUsed)
        {
            // Each non-null member of the three info objects and of the login arguments adds one
            // "COLUMN = 'value'" pair to dbCmdParameter, and the image column is bound as a
            // parameter. Null means "leave that column unchanged", while an empty string still
            // writes an empty value. The method returns true once at least one row has changed. A
            // zero-row update throws instead of returning false.
            String dbCmdString = " UPDATE CUSTOMER_MEMBER SET  ";
            StringBuilder dbCmdParameter = new StringBuilder();
            StringBuilder whereQuery = new StringBuilder();
            String imageQuery = "";
            // cmaCheck is the separator placed before the next SET pair. It starts as a space and
            // becomes ", " after the first pair, so the clause reads "C_NAME = 'a', C_CEO = 'b'"
            // with no leading comma.
            String cmaCheck = " ";

            // The WHERE clause is fixed at SEQ = 0, so the update never depends on any argument to
            // choose its rows.
            whereQuery.Append(String.Format(" WHERE ( SEQ = 0 ) "));

            #region ==============================  CROP INFO 수정 PRATICE ==============================

            // A null arg_CropInfo skips every company column and also the image column, because
            // imageQuery is only set inside this block.
            if (arg_CropInfo != null)
            {
                if (arg_CropInfo.c_name != null)
                {
                    // Each value is trimmed and every single quote is doubled before it is placed
                    // inside the quoted SQL literal, so O'Neil is written into the statement as
                    // 'O''Neil'.
                    dbCmdParameter.Append(String.Format("{0}C_NAME = '{1}'", cmaCheck, arg_CropInfo.c_name.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
                if (arg_CropInfo.Ceo != null)
                {
                    dbCmdParameter.Append(String.Format("{0}C_CEO = '{1}'", cmaCheck, arg_CropInfo.Ceo.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
                if (arg_CropInfo.c_number != null)
                {
                    dbCmdParameter.Append(String.Format("{0}C_NUMBER = '{1}'", cmaCheck, arg_CropInfo.c_number.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
                if (arg_CropInfo.c_bizType != null)
                {
                    dbCmdParameter.Append(String.Format("{0}C_BIZTYPE = '{1}'", cmaCheck, arg_CropInfo.c_bizType.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
                if (arg_CropInfo.c_bizClass != null)
                {
                    dbCmdParameter.Append(String.Format("{0}C_BIZCLASS = '{1}'", cmaCheck, arg_CropInfo.c_bizClass.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
                if (arg_CropInfo.c_address != null)
                {
                    dbCmdParameter.Append(String.Format("{0}C_ADDRESS = '{1}'", cmaCheck, arg_CropInfo.c_address.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
                if (arg_CropInfo.Tel != null)
                {
                    dbCmdParameter.Append(String.Format("{0}C_TEL_NO = '{1}'", cmaCheck, arg_CropInfo.Tel.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
                // 이메일....
                if (arg_CropInfo.c_email != null)
                {
                    // The company email is stored in the general-purpose column C_ADDON_VAR1, and
                    // the second DataRow update writes this same column from its argC_ADDON_VAR1
                    // argument.
                    dbCmdParameter.Append(String.Format("{0}C_ADDON_VAR1 = '{1}'", cmaCheck, arg_CropInfo.c_email.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }


                // The image is not formatted into the text like the other columns. When
                // c_image_bm_update is set, a @C_IMAGE_BM placeholder is kept aside, then appended
                // after the other pairs and bound as a binary parameter.
                bool imageUpdated = arg_CropInfo.c_image_bm_update;
                if (imageUpdated)
                {
                    imageQuery = "C_IMAGE_BM = @C_IMAGE_BM ";
                }
            }

            #endregion ==============================  CROP INFO 수정 PRATICE ==============================

            #region ==============================  MANAGER INFO 수정 PRATICE ==============================

            if (arg_ManagerInfo != null)
            {
                if (arg_ManagerInfo.m_name != null)
                {
                    dbCmdParameter.Append(String.Format("{0}C_MANAGER = '{1}'", cmaCheck, arg_ManagerInfo.m_name.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
                if (arg_ManagerInfo.m_duty != null)
                {
                    dbCmdParameter.Append(String.Format("{0}C_DUTY = '{1}'", cmaCheck, arg_ManagerInfo.m_duty.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
                if (arg_ManagerInfo.Tel != null)
                {
                    dbCmdParameter.Append(String.Format("{0}C_M_TEL = '{1}'", cmaCheck, arg_ManagerInfo.Tel.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
                if (arg_ManagerInfo.m_email != null)
                {
                    dbCmdParameter.Append(String.Format("{0}C_M_EMAIL = '{1}'", cmaCheck, arg_ManagerInfo.m_email.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
                // m_duty is written twice: to C_DUTY above and to C_M_DUTY here. Both columns
                // receive the same value whenever it is non-null.
                if (arg_ManagerInfo.m_duty != null)
                {
                    dbCmdParameter.Append(String.Format("{0}C_M_DUTY = '{1}'", cmaCheck, arg_ManagerInfo.m_duty.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
            }

            #endregion ==============================  MANAGER INFO 수정 PRATICE ==============================

            #region ==============================  WEBSITE INFO 수정 PRATICE ==============================

            if (arg_SiteInfo != null)
            {
                if (arg_SiteInfo.c_site_id != null)
                {
                    // The site id and site password land in the general-purpose columns
                    // C_ADDON_VAR2 and C_ADDON_VAR3.
                    dbCmdParameter.Append(String.Format("{0}C_ADDON_VAR2 = '{1}'", cmaCheck, arg_SiteInfo.c_site_id.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
                if (arg_SiteInfo.c_site_pass != null)
                {
                    dbCmdParameter.Append(String.Format("{0}C_ADDON_VAR3 = '{1}'", cmaCheck, arg_SiteInfo.c_site_pass.Trim().Replace("'", "''")));
                    cmaCheck = ", ";
                }
            }

            #endregion ==============================  WEBSITE INFO 수정 PRATICE ==============================

            #region ==============================  LAST LOGIN or AUTO LOGIN 수정 PRATICE ==============================
            // 최종 자동 로그인 정보
            if (argC_EMAIL_ID != null)
            {
                argC_EMAIL_ID = argC_EMAIL_ID.Trim().Replace("'", "''");
                dbCmdParameter.Append(String.Format("{0}C_EMAIL_ID = '{1}'", cmaCheck, argC_EMAIL_ID));
                cmaCheck = ", ";
            }

            if (argC_PASSWD != null)
            {
                argC_PASSWD = argC_PASSWD.Trim().Replace("'", "''");
                dbCmdParameter.Append(String.Format("{0}C_PASSWD = '{1}'", cmaCheck, argC_PASSWD));
                cmaCheck = ", ";
            }

            if (argC_WEB_PASSWD != null)
            {
                argC_WEB_PASSWD = argC_WEB_PASSWD.Trim().Replace("'", "''");
                dbCmdParameter.Append(String.Format("{0}C_WEB_PASSWD = '{1}'", cmaCheck, argC_WEB_PASSWD));
                cmaCheck = ", ";
            }

            // The three flags are written only when isAutoLogin is non-null. In that case null or
            // false in isRegist or isCanUsed is stored as 0, so passing isAutoLogin=true with
            // isRegist=null sets C_IS_REGSTED to 0.
            if (isAutoLogin != null)
            {
                // 연결정보
                if (isAutoLogin != null && isAutoLogin != false)
                {
                    dbCmdParameter.Append(String.Format("{0}C_ADDON_BOL1 = 1", cmaCheck, ""));    // 자동로그인
                }
                else
                {
                    dbCmdParameter.Append(String.Format("{0}C_ADDON_BOL1 = 0", cmaCheck, ""));
                }
                // From here cmaCheck is always ", ", so the C_IS_REGSTED and C_CAN_USED pairs are
                // always preceded by a comma after the C_ADDON_BOL1 pair.
                cmaCheck = ", ";

                if (isRegist != null && isRegist != false)
                {
                    dbCmdParameter.Append(String.Format("{0}C_IS_REGSTED = 1", cmaCheck, ""));   // 자료동기화
                }
                else
                {
                    dbCmdParameter.Append(String.Format("{0}C_IS_REGSTED = 0", cmaCheck, ""));
                }

                if (isCanUsed != null && isCanUsed != false)
                {
                    dbCmdParameter.Append(String.Format("{0}C_CAN_USED = 1", cmaCheck, ""));   // 사용유무
                }
                else
                {
                    dbCmdParameter.Append(String.Format("{0}C_CAN_USED = 0", cmaCheck, ""));
                }
            }

            #endregion ==============================  LAST LOGIN 수정 PRATICE ==============================

            int retValue = -1;

            // A fresh connection is taken for this single call and is closed and disposed in
            // finally, so no connection outlives the method.
            FbConnection sqlConnectionHelper = dbConDataHelper.fGetSqlConnion() as FbConnection;
            ;

            FbCommand sqlCommend = sqlConnectionHelper.CreateCommand();
            sqlCommend.CommandType = CommandType.Text;
            // The comma before the image clause is added only when both ordinary pairs and the
            // image placeholder exist. Example: with C_NAME set and an image flagged, the text
            // becomes "UPDATE CUSTOMER_MEMBER SET C_NAME = 'x' , C_IMAGE_BM = @C_IMAGE_BM WHERE (
            // SEQ = 0 )". With only the image, no comma is inserted.
            sqlCommend.CommandText = String.Format("{0} {1} {2}{3} {4} ", dbCmdString, dbCmdParameter.ToString(), (dbCmdParameter.Length > 0 && imageQuery.Length > 0) ? ", " : "", imageQuery, whereQuery.ToString());

            if (!String.IsNullOrEmpty(imageQuery))
            {
                sqlCommend.Parameters.Add("@C_IMAGE_BM", FbDbType.Binary);
                // arg_CropInfo is known to be non-null here, because imageQuery is only set inside
                // its null check. A flagged update whose c_image_bm is null clears the column to
                // NULL.
                if (arg_CropInfo.c_image_bm == null)
                {
                    sqlCommend.Parameters["@C_IMAGE_BM"].Value = DBNull.Value;
                }
                else
                {
                    sqlCommend.Parameters["@C_IMAGE_BM"].Value = arg_CropInfo.c_image_bm;
                }
            }


            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConnectionHelper, dbConDataHelper.databaseServerType);

                // The transaction is begun only after the connection is opened, and it is attached
                // to the command before execution. An open failure therefore reaches the outer
                // catch with no transaction to roll back.
                FbTransaction tranSactionHelper = sqlConnectionHelper.BeginTransaction();
                sqlCommend.Transaction = tranSactionHelper;

                try
                {
                    retValue = sqlCommend.ExecuteNonQuery();

                    // Zero affected rows, meaning no SEQ = 0 row exists, is treated as an error.
                    // The throw lands in the inner catch, which rolls back and rethrows.
                    if (retValue == 0)
                        throw new Exception("수정되지 않았습니다. \n 잠시후에 다시 시도하여 주세요");

                    tranSactionHelper.Commit();
                }
                catch (Exception exd)
                {
                    // Any inner failure is rolled back and rethrown with its message unchanged.
                    // The outer catch then prefixes the database-setting text, so callers see both
                    // messages, and the original stays available as InnerException.
                    tranSactionHelper.Rollback();
                    throw new Exception(exd.Message, exd);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // Cleanup runs on success and on every exception path. The connection is closed
                // only if it is still open, then it is always disposed.
                if (sqlCommend != null)
                {
                    sqlCommend.Dispose();
                    sqlCommend = null;
                }
                if (sqlConnectionHelper != null)
                {
                    if (sqlConnectionHelper.State != ConnectionState.Closed)
                    {
                        sqlConnectionHelper.Close();
                    }
                    sqlConnectionHelper.Dispose();
                    sqlConnectionHelper = null;
                }
            }

            // Reaching this line means the update did not throw. A zero count has already been
            // turned into an exception above, so false is returned only for a negative count.
            if (retValue < 1)
                return false;
            else
                return true;
        }


        /// <summary>
        /// Crop 고객사와 Manager 정보를 수정한다.
        /// </summary>
        /// <param name="argRow"></param>
        /// <returns></returns>
        protected internal int mCustomer_Master_Update(DataRow argRow, String argC_NAME, String argC_MANAGER, String argC_ADDRESS, String argC_DUTY, String argC_TEL_NO, String argC_EMAIL_ID, String argC_PASSWD, String argC_WEB_PASSWD, bool isFastModyfi, String argC_ADDON_VAR1)
        {
            // Updates the same SEQ = 0 row from individual string arguments and copies each
            // written value into argRow. The row edit is committed with AcceptChanges when the
            // transaction commits, and cancelled when it fails. The return value is the
            // affected-row count.
            if (argRow == null)
            {
                throw new Exception("수정데이터가 잘못되었습니다.");
            }

            // BeginEdit lets the column assignments below be undone with CancelEdit if the
            // database update fails.
            argRow.BeginEdit();

            String dbCmdString = " UPDATE CUSTOMER_MEMBER SET  ";
            StringBuilder dbCmdParameter = new StringBuilder();
            StringBuilder whereQuery = new StringBuilder();
            String cmaCheck = " ";

            #region ==============================  UPDATE PRATICE ==============================

            // As in the other update, only rows with SEQ = 0 are changed.
            whereQuery.Append(String.Format(" WHERE ( SEQ = 0 ) "));

            if (argC_NAME != null)
            {
                // The argument is replaced by its trimmed, quote-doubled form before both uses, so
                // argRow receives the same text as the SQL. A name O'Neil is stored in the row as
                // O''Neil.
                argC_NAME = argC_NAME.Trim().Replace("'", "''");
                dbCmdParameter.Append(String.Format("{0}C_NAME = '{1}'", cmaCheck, argC_NAME));
                cmaCheck = ", ";
                argRow["C_NAME"] = argC_NAME;
            }

            if (argC_MANAGER != null)
            {
                argC_MANAGER = argC_MANAGER.Trim().Replace("'", "''");
                dbCmdParameter.Append(String.Format("{0}C_MANAGER = '{1}'", cmaCheck, argC_MANAGER));
                cmaCheck = ", ";
                argRow["C_MANAGER"] = argC_MANAGER;
            }

            if (argC_ADDRESS != null)
            {
                argC_ADDRESS = argC_ADDRESS.Trim().Replace("'", "''");
                dbCmdParameter.Append(String.Format("{0}C_ADDRESS = '{1}'", cmaCheck, argC_ADDRESS));
                cmaCheck = ", ";
                argRow["C_ADDRESS"] = argC_ADDRESS;
            }

            if (argC_DUTY != null)
            {
                argC_DUTY = argC_DUTY.Trim().Replace("'", "''");
                dbCmdParameter.Append(String.Format("{0}C_DUTY = '{1}'", cmaCheck, argC_DUTY));
                cmaCheck = ", ";
                argRow["C_DUTY"] = argC_DUTY;
            }

            if (argC_TEL_NO != null)
            {
                argC_TEL_NO = argC_TEL_NO.Trim().Replace("'", "''");
                dbCmdParameter.Append(String.Format("{0}C_TEL_NO = '{1}'", cmaCheck, argC_TEL_NO));
                cmaCheck = ", ";
                argRow["C_TEL_NO"] = argC_TEL_NO;
            }

            // LAST LOGIN 정보
            if (argC_EMAIL_ID != null)
            {
                argC_EMAIL_ID = argC_EMAIL_ID.Trim().Replace("'", "''");
                dbCmdParameter.Append(String.Format("{0}C_EMAIL_ID = '{1}'", cmaCheck, argC_EMAIL_ID));
                cmaCheck = ", ";
                argRow["C_EMAIL_ID"] = argC_EMAIL_ID;
            }

            if (argC_PASSWD != null)
            {
                argC_PASSWD = argC_PASSWD.Trim().Replace("'", "''");
                dbCmdParameter.Append(String.Format("{0}C_PASSWD = '{1}'", cmaCheck, argC_PASSWD));
                cmaCheck = ", ";
                argRow["C_PASSWD"] = argC_PASSWD;
            }

            if (argC_WEB_PASSWD != null)
            {
                argC_WEB_PASSWD = argC_WEB_PASSWD.Trim().Replace("'", "''");
                dbCmdParameter.Append(String.Format("{0}C_WEB_PASSWD = '{1}'", cmaCheck, argC_WEB_PASSWD));
                cmaCheck = ", ";
                argRow["C_WEB_PASSWD"] = argC_WEB_PASSWD;
            }

            // When isFastModyfi is true, C_IS_REGSTED is forced to 1 and the row is set to true.
            // When it is false, the column is left untouched rather than cleared.
            if (isFastModyfi)
            {
                // 자료를 보낸다
                dbCmdParameter.Append(String.Format("{0}C_IS_REGSTED = 1", cmaCheck, argC_PASSWD));
                cmaCheck = ", ";
                argRow["C_IS_REGSTED"] = true;
            }

            // C_ADDON_VAR1
            if (argC_ADDON_VAR1 != null)
            {
                // C_ADDON_VAR1 is written last, so its pair follows any earlier pairs that were
                // present.
                argC_ADDON_VAR1 = argC_ADDON_VAR1.Trim().Replace("'", "''");
                dbCmdParameter.Append(String.Format("{0}C_ADDON_VAR1 = '{1}'", cmaCheck, argC_ADDON_VAR1));
                cmaCheck = ", ";
                argRow["C_ADDON_VAR1"] = argC_ADDON_VAR1;
            }

            int retValue = -1;

            FbConnection sqlConnectionHelper = dbConDataHelper.fGetSqlConnion() as FbConnection;
            ;

            FbCommand sqlCommend = sqlConnectionHelper.CreateCommand();
            sqlCommend.CommandType = CommandType.Text;
            // Unlike the info-object update, this statement has no image clause. If every argument
            // is null and isFastModyfi is false, the SET list is empty.
            sqlCommend.CommandText = String.Format("{0} {1} {2} ", dbCmdString, dbCmdParameter.ToString(), whereQuery.ToString());

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConnectionHelper, dbConDataHelper.databaseServerType);

                FbTransaction tranSactionHelper = sqlConnectionHelper.BeginTransaction();
                sqlCommend.Transaction = tranSactionHelper;

                try
                {
                    retValue = sqlCommend.ExecuteNonQuery();

                    if (retValue == 0)
                        throw new Exception("수정되지 않았습니다. \n 잠시후에 다시 시도하여 주세요");

                    tranSactionHelper.Commit();
                    // AcceptChanges runs only after Commit succeeds, so the row marks the new
                    // values as original only once the database holds them.
                    argRow.AcceptChanges();
                }
                catch (Exception exd)
                {
                    tranSactionHelper.Rollback();
                    // CancelEdit restores the row values that were in place when BeginEdit was
                    // called. This undo happens only for failures inside the transaction block,
                    // not for failures while opening the connection.
                    argRow.CancelEdit();
                    throw new Exception(exd.Message, exd);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (sqlCommend != null)
                {
                    sqlCommend.Dispose();
                    sqlCommend = null;
                }
                if (sqlConnectionHelper != null)
                {
                    if (sqlConnectionHelper.State != ConnectionState.Closed)
                    {
                        sqlConnectionHelper.Close();
                    }
                    sqlConnectionHelper.Dispose();
                    sqlConnectionHelper = null;
                }
            }

            #endregion ==============================  UPDATE PRATICE ==============================

            // This is the raw affected-row count from ExecuteNonQuery. A count of zero never
            // reaches here because it throws above.
            return retValue;
        }

        /// <summary>
        /// Crop 고객사와 Manager 정보를 조회한다.
        /// </summary>
        /// <param name="argRow"></param>
        /// <returns></returns>
        protected internal int mCustomer_Master_Select(DataRow argRow)
        {
            // Loads the SEQ = 0 customer row into argRow, column by column. argRow must already
            // contain every column named below, or the DataRow indexer throws.
            if (argRow == null)
            {
                throw new Exception("가져올 정보가 부족합니다.");
            }

            int retValue = -1;
            StringBuilder dbCmdString = new StringBuilder();

            // C_PASSWD is not selected. The row's password column is blanked further down instead
            // of being filled from the database.
            dbCmdString.Append(" SELECT SEQ, C_NAME, C_MANAGER, C_DUTY, C_ADDRESS, C_TEL_NO, C_LOGIN_TIME, C_LOGOUT_TIME, C_LEVEL, C_EMAIL_ID, C_WEB_PASSWD, C_SMS_CNT, C_SMS_TEL_NO, C_IS_REGSTED, C_CAN_USED, C_ADDON_VAR1, C_ADDON_BOL1 ");
            dbCmdString.Append(" FROM CUSTOMER_MEMBER ");
            dbCmdString.Append(" WHERE ( SEQ = 0) ");

            FbConnection sqlConnectionHelper = dbConDataHelper.fGetSqlConnion() as FbConnection;
            ;

            FbCommand sqlCommend = sqlConnectionHelper.CreateCommand();
            sqlCommend.CommandType = CommandType.Text;
            sqlCommend.CommandText = dbCmdString.ToString();

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConnectionHelper, dbConDataHelper.databaseServerType);

                FbTransaction tranSactionHelper = sqlConnectionHelper.BeginTransaction();
                sqlCommend.Transaction = tranSactionHelper;

                try
                {
                    FbDataReader dataReader = sqlCommend.ExecuteReader();
                    // Each returned row overwrites argRow, so if several SEQ = 0 rows exist, the
                    // last one read wins. If no row is returned, argRow keeps its previous values.
                    while (dataReader.Read())
                    {
                        argRow["SEQ"] = dataReader["SEQ"];
                        argRow["C_NAME"] = dataReader["C_NAME"];
                        argRow["C_MANAGER"] = dataReader["C_MANAGER"];
                        argRow["C_DUTY"] = dataReader["C_DUTY"];
                        argRow["C_ADDRESS"] = dataReader["C_ADDRESS"];
                        argRow["C_TEL_NO"] = dataReader["C_TEL_NO"];
                        argRow["C_LOGIN_TIME"] = dataReader["C_LOGIN_TIME"];
                        argRow["C_LOGOUT_TIME"] = dataReader["C_LOGOUT_TIME"];
                        argRow["C_LEVEL"] = dataReader["C_LEVEL"];
                        argRow["C_EMAIL_ID"] = dataReader["C_EMAIL_ID"];
                        // The password is always cleared to DBNull in the loaded row, whatever is
                        // stored in the table.
                        argRow["C_PASSWD"] = DBNull.Value;
                        argRow["C_WEB_PASSWD"] = dataReader["C_WEB_PASSWD"];
                        argRow["C_SMS_CNT"] = dataReader["C_SMS_CNT"];
                        argRow["C_SMS_TEL_NO"] = dataReader["C_SMS_TEL_NO"];
                        argRow["C_IS_REGSTED"] = dataReader["C_IS_REGSTED"];
                        argRow["C_CAN_USED"] = dataReader["C_CAN_USED"];
                        argRow["C_ADDON_VAR1"] = dataReader["C_ADDON_VAR1"];
                        argRow["C_ADDON_BOL1"] = dataReader["C_ADDON_BOL1"];
                    }
                    tranSactionHelper.Commit();
                    // retValue becomes 1 whenever the reader completes, even when no rows were
                    // read, so callers cannot use it to tell whether a record exists.
                    retValue = 1;

                    // The reader is closed and disposed only on this success path. The command and
                    // connection are disposed in finally.
                    if (!dataReader.IsClosed)
                    {
                        dataReader.Close();
                        dataReader.Dispose();
                        dataReader = null;
                    }
                }
                catch (Exception exd)
                {
                    tranSactionHelper.Rollback();
                    throw new Exception(exd.Message, exd);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (sqlCommend != null)
                {
                    sqlCommend.Dispose();
                    sqlCommend = null;
                }
                if (sqlConnectionHelper != null)
                {
                    if (sqlConnectionHelper.State != ConnectionState.Closed)
                    {
                        sqlConnectionHelper.Close();
                    }
                    sqlConnectionHelper.Dispose();
                    sqlConnectionHelper = null;
                }
            }

            return retValue;
        }

        /// <summary>
        /// 회원가입시점 : 아이디가 중복인지 아닌지 판단...
        /// </summary>
        /// <param name="argEmailID"></param>
        /// <returns></returns>
        protected internal bool mCustomer_Master_CheckID(String argEmailID)
        {
            // Returns true when a SEQ = 0 row has exactly this email id. A null id throws before
            // any connection is made.
            if (argEmailID == null)
            {
                throw new Exception("가져올 정보가 부족합니다.");
            }

            bool retValue = false;
            StringBuilder dbCmdString = new StringBuilder();

            dbCmdString.Append(" SELECT C_EMAIL_ID ");
            dbCmdString.Append(" FROM CUSTOMER_MEMBER ");
            // Unlike the UPDATE methods, the email is bound as the @C_EMAIL_ID parameter rather
            // than formatted into the text, so it is neither trimmed nor quote-doubled.
            dbCmdString.Append(" WHERE ( SEQ = 0) AND C_EMAIL_ID = @C_EMAIL_ID");

            FbConnection sqlConnectionHelper = dbConDataHelper.fGetSqlConnion() as FbConnection;
            ;

            FbCommand sqlCommend = sqlConnectionHelper.CreateCommand();
            sqlCommend.CommandType = CommandType.Text;
            sqlCommend.CommandText = dbCmdString.ToString();
            sqlCommend.Parameters.AddWithValue("@C_EMAIL_ID", argEmailID);

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConnectionHelper, dbConDataHelper.databaseServerType);

                FbTransaction tranSactionHelper = sqlConnectionHelper.BeginTransaction();
                sqlCommend.Transaction = tranSactionHelper;

                try
                {
                    object queryScalar = DBNull.Value;
                    queryScalar = sqlCommend.ExecuteScalar();

                    tranSactionHelper.Commit();
                    // ExecuteScalar gives the first column of the first row, or null when no row
                    // matches. A match whose stored email is NULL, empty or whitespace still
                    // counts as not found.
                    if (queryScalar != null && queryScalar != DBNull.Value && !string.IsNullOrWhiteSpace(queryScalar.ToString())) { retValue = true; }
                }
                catch (Exception exd)
                {
                    tranSactionHelper.Rollback();
                    throw new Exception(exd.Message, exd);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (sqlCommend != null)
                {
                    sqlCommend.Dispose();
                    sqlCommend = null;
                }
                if (sqlConnectionHelper != null)
                {
                    if (sqlConnectionHelper.State != ConnectionState.Closed)
                    {
                        sqlConnectionHelper.Close();
                    }
                    sqlConnectionHelper.Dispose();
                    sqlConnectionHelper = null;
                }
            }

            return retValue;
        }

		/// <summary>
		/// Returns true only when a SEQ = 0 row matches both the email id and the stored C_PASSWD
		/// exactly. argPassWd must therefore be in the same form as the value stored in the column.
		/// Either argument being null throws.
		/// </summary>
		protected internal bool mCustomer_Master_CheckID_PWD(String argEmailID, String argPassWd)
		{
			if (argEmailID == null || argPassWd == null)
			{
				throw new Exception("가져올 정보가 부족합니다.");
			}

			bool retValue = false;
			StringBuilder dbCmdString = new StringBuilder();

			dbCmdString.Append(" SELECT C_EMAIL_ID ");
			dbCmdString.Append(" FROM CUSTOMER_MEMBER ");
			// Both values are bound as parameters and compared by equality only. A password that
			// differs by case or by surrounding whitespace does not match.
			dbCmdString.Append(" WHERE ( SEQ = 0) AND C_EMAIL_ID = @C_EMAIL_ID AND C_PASSWD = @C_PASSWD ");

			FbConnection sqlConnectionHelper = dbConDataHelper.fGetSqlConnion() as FbConnection;
			;

			FbCommand sqlCommend = sqlConnectionHelper.CreateCommand();
			sqlCommend.CommandType = CommandType.Text;
			sqlCommend.CommandText = dbCmdString.ToString();
			sqlCommend.Parameters.AddWithValue("@C_EMAIL_ID", argEmailID);
			sqlCommend.Parameters.AddWithValue("@C_PASSWD", argPassWd);

			try
			{
				CommUtility.fOpen_mSystem_DbConnect(sqlConnectionHelper, dbConDataHelper.databaseServerType);

				FbTransaction tranSactionHelper = sqlConnectionHelper.BeginTransaction();
				sqlCommend.Transaction = tranSactionHelper;

				try
				{
					object queryScalar = DBNull.Value;
					queryScalar = sqlCommend.ExecuteScalar();

					tranSactionHelper.Commit();
					// The result depends only on whether a non-blank email came back. As in the id
					// check, no match yields false, not an exception.
					if (queryScalar != null && queryScalar != DBNull.Value && !string.IsNullOrWhiteSpace(queryScalar.ToString())) { retValue = true; }
				}
				catch (Exception exd)
				{
					tranSactionHelper.Rollback();
					throw new Exception(exd.Message, exd);
				}
			}
			catch (Exception ex)
			{
				throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
			}
			finally
			{
				if (sqlCommend != null)
				{
					sqlCommend.Dispose();
					sqlCommend = null;
				}
				if (sqlConnectionHelper != null)
				{
					if (sqlConnectionHelper.State != ConnectionState.Closed)
					{
						sqlConnectionHelper.Close();
					}
					sqlConnectionHelper.Dispose();
					sqlConnectionHelper = null;
				}
			}

			return retValue;
		}

		/// <summary>
		/// 자동로그인 여부..
		/// </summary>
		/// <param name="argIsAutoLogin"></param>
		/// <returns></returns>
		protected internal bool mCustomer_AutoLogin(bool argIsAutoLogin)
        {
            // Sets C_ADDON_BOL1 on the SEQ = 0 row to 1 or 0 from argIsAutoLogin. It always
            // returns true when it returns, because every failure, including zero rows updated, is
            // thrown.
            String dbCmdString = " UPDATE CUSTOMER_MEMBER SET  ";
            StringBuilder dbCmdParameter = new StringBuilder();
            StringBuilder whereQuery = new StringBuilder();
            String cmaCheck = " ";

            whereQuery.Append(String.Format(" WHERE ( SEQ = 0 ) "));

            // The flag is written as the literal 1 or 0, because the argument passed to
            // String.Format has no placeholder in the format string.
            if (argIsAutoLogin)
            {
                dbCmdParameter.Append(String.Format("{0}C_ADDON_BOL1 = 1", cmaCheck, argIsAutoLogin));
            }
            else
            {
                dbCmdParameter.Append(String.Format("{0}C_ADDON_BOL1 = 0", cmaCheck, argIsAutoLogin));
            }

            int retValue = -1;

            FbConnection sqlConnectionHelper = dbConDataHelper.fGetSqlConnion() as FbConnection;
            ;

            FbCommand sqlCommend = sqlConnectionHelper.CreateCommand();
            sqlCommend.CommandType = CommandType.Text;
            sqlCommend.CommandText = String.Format("{0} {1} {2} ", dbCmdString, dbCmdParameter.ToString(), whereQuery.ToString());

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConnectionHelper, dbConDataHelper.databaseServerType);

                FbTransaction tranSactionHelper = sqlConnectionHelper.BeginTransaction();
                sqlCommend.Transaction = tranSactionHelper;

                try
                {
                    retValue = sqlCommend.ExecuteNonQuery();

                    // A missing SEQ = 0 row surfaces as an exception wrapped with the
                    // database-setting message, not as a false return.
                    if (retValue == 0)
                        throw new Exception("수정되지 않았습니다. \n 잠시후에 다시 시도하여 주세요");

                    tranSactionHelper.Commit();
                }
                catch (Exception exd)
                {
                    tranSactionHelper.Rollback();
                    throw new Exception(exd.Message, exd);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (sqlCommend != null)
                {
                    sqlCommend.Dispose();
                    sqlCommend = null;
                }
                if (sqlConnectionHelper != null)
                {
                    if (sqlConnectionHelper.State != ConnectionState.Closed)
                    {
                        sqlConnectionHelper.Close();
                    }
                    sqlConnectionHelper.Dispose();
                    sqlConnectionHelper = null;
                }
            }

            // A return of true therefore only means that the method did not throw.
            return true;
        }

        /// <summary>
        /// Data의 pwd 암호화 방법을 가져온다.
        /// </summary>
        /// <returns></returns>
        protected internal EmTextEncodingType mCustomer_PWD_TextIncodingType()
        {
            // Chooses a password encoding from the byte length of the stored C_PASSWD. SHA5_Add is
            // the default and is kept whenever the query gives no usable length.
            EmTextEncodingType retTextEncodingType = EmTextEncodingType.SHA5_Add;

            FbConnection sqlConnectionHelper = dbConDataHelper.fGetSqlConnion() as FbConnection;
            ;

            FbCommand sqlCommend = sqlConnectionHelper.CreateCommand();
            sqlCommend.CommandType = CommandType.Text;
            // first 1 limits the result to one SEQ = 0 row, and octet_length gives that password's
            // size in bytes. It yields NULL when the password is NULL.
            sqlCommend.CommandText = " select first 1 octet_length(c_passwd) from customer_member where seq=0 ";

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConnectionHelper, dbConDataHelper.databaseServerType);

                FbTransaction tranSactionHelper = sqlConnectionHelper.BeginTransaction();
                sqlCommend.Transaction = tranSactionHelper;

                try
                {
                    object queryScalar = DBNull.Value;
                    queryScalar = sqlCommend.ExecuteScalar();
                    tranSactionHelper.Commit();

                    // No row, a NULL password, or a blank result all leave the default SHA5_Add.
                    if (queryScalar != null && queryScalar != DBNull.Value && !string.IsNullOrWhiteSpace(queryScalar.ToString()))
                    {
                        // The scalar is converted through its string form, so any integer type
                        // returned by the provider parses the same way.
                        int pwdLen = int.Parse(queryScalar.ToString());

                        // The length is mapped by range. 0 or 1 byte gives SHA5_Add, 2 through 50
                        // bytes gives MD5, and anything longer gives SHA5_Add. For example, a
                        // 40-byte value selects MD5 and a 64-byte value selects SHA5_Add.
                        if (pwdLen <= 1) { retTextEncodingType = EmTextEncodingType.SHA5_Add; }                                             // NULL 경우
                        else if (pwdLen <= 50) { retTextEncodingType = EmTextEncodingType.MD5; }                                            // MD5 경우
                        else { retTextEncodingType = EmTextEncodingType.SHA5_Add; }
                    }
                    else { retTextEncodingType = EmTextEncodingType.SHA5_Add; }
                }
                catch (Exception exd)
                {
                    tranSactionHelper.Rollback();
                    throw new Exception(exd.Message, exd);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (sqlCommend != null)
                {
                    sqlCommend.Dispose();
                    sqlCommend = null;
                }
                if (sqlConnectionHelper != null)
                {
                    if (sqlConnectionHelper.State != ConnectionState.Closed)
                    {
                        sqlConnectionHelper.Close();
                    }
                    sqlConnectionHelper.Dispose();
                    sqlConnectionHelper = null;
                }
            }

            return retTextEncodingType;
        }
    }
} 
