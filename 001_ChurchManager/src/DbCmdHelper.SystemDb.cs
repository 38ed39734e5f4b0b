/*
 * Runs maintenance statements against a Firebird database: realigning the member sequence, setting
 * the master password row, testing connectivity, changing the sysdba password, wiping data tables,
 * and updating the system settings row. Every method except the connection test opens its
 * connection through CommUtility.fOpen_mSystem_DbConnect. Each takes a new connection from
 * dbConDataHelper.fGetSqlConnion rather than sharing one between calls. Most run their statements
 * in a single transaction that is committed on success or rolled back before rethrowing. The
 * connection is closed and disposed in a finally block, so no method leaves a connection open for
 * the caller.
 */
using ChurchManager;
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace ChurchManager {
    public partial class DbCmdHelper {

        #region 시스템 - 공통

        /// <summary>
        /// 시스템 - 공통 - 신도등록시퀀스 지정하기
        /// </summary>
        protected internal void mCustomer_SeqModify_(string argTable, string argSequance) {
            // Both arguments must be non-blank, otherwise the method throws before any connection
            // is created; whitespace-only strings count as blank.
            if (String.IsNullOrWhiteSpace(argTable) || String.IsNullOrWhiteSpace(argSequance)) {
                throw new Exception("가져올 정보가 부족합니다.");
            }

            // The connection is created here but only opened inside the try, so an open failure is
            // caught by the outer handler and reported with the configuration message.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = CommandType.Text;

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);
                FbTransaction tran = con.BeginTransaction();
                cmd.Transaction = tran;
                try {

                    // gen_id with an increment of 0 reads the generator without advancing it, and
                    // RDB$DATABASE has one row, so the query yields exactly one value. It yields 0
                    // when the generator is already past the highest CM_SEQ, and otherwise max+1.
                    // For example, generator 40 and max 35 gives 0, so nothing changes. Generator
                    // 30 and max 35 gives 36, and equal values 35 and 35 also give 36. On an empty
                    // table max is null, so the comparison is unknown, the else branch runs, max+1
                    // is null, and the result is DBNull.
                    cmd.CommandText = "select case when ( gen_id( SEQ_CHRIST_MEMBER, 0) > (select max(CM_SEQ) from christ_member)  ) then 0 else (select max(CM_SEQ) +1 from christ_member) end from RDB$DATABASE;";
                    object objRet = cmd.ExecuteScalar();

                    // "0" is the sentinel for leaving the sequence alone; null, DBNull or a blank
                    // result all keep it.
                    string CM_SEQ = "0";
                    if (objRet != null && objRet != DBNull.Value && !string.IsNullOrWhiteSpace(objRet.ToString())) {
                        CM_SEQ = objRet.ToString();
                    }

                    if (CM_SEQ != "0") {

                        // The restart value is taken from the numeric query result, so the
                        // concatenated text is always a number.
                        cmd.CommandText = "ALTER SEQUENCE SEQ_CHRIST_MEMBER RESTART WITH " + CM_SEQ.ToString() + " ";
                        cmd.ExecuteNonQuery();
                    }
                    tran.Commit();
                } catch (Exception ex) {
                    // Rollback runs before rethrowing; the outer catch then wraps the error again
                    // with the configuration prefix, so callers see both messages and can reach
                    // the original through InnerException.
                    tran.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            } finally {
                // The command is disposed and the connection closed and disposed whether the
                // commit happened or an exception is propagating.
                if (cmd != null) {
                    cmd.Dispose();
                    cmd = null;
                }
                if (con != null) {
                    if (con.State != ConnectionState.Closed) {
                        con.Close();
                    }
                    con.Dispose();
                    con = null;
                }
            }
        }

        /// <summary>
        /// Writes a new C_PASSWD into the CUSTOMER_MEMBER row whose SEQ is 0. It either returns
        /// true after a commit or throws, so a false result never reaches the caller.
        /// </summary>
        protected internal bool mCustomer_Master_PWD_Update(string argC_PASSWD) {
            if (string.IsNullOrWhiteSpace(argC_PASSWD)) {
                throw new Exception("수정 데이터가 없습니다.");
            }

            bool isSuccess = false;

            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = CommandType.Text;

            cmd.CommandText = " UPDATE CUSTOMER_MEMBER SET C_PASSWD = @C_PASSWD WHERE SEQ=0  ";
            // The value is sent as a parameter and trimmed, so surrounding spaces are never
            // stored; a whitespace-only input was already rejected above.
            cmd.Parameters.Add("@C_PASSWD", FbDbType.VarChar).Value = argC_PASSWD.Trim();


            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);
                FbTransaction tran = con.BeginTransaction();
                cmd.Transaction = tran;
                try {


                    int countRow = cmd.ExecuteNonQuery();

                    // Zero affected rows means no row with SEQ 0 exists; throwing here sends
                    // control to the rollback and the double-wrapped error.
                    if (countRow < 1) {
                        throw new Exception("수정되지 않았습니다. \n 잠시후에 다시 시도하여 주세요");
                    }
                    tran.Commit();
                    isSuccess = true;
                } catch (Exception ex) {
                    tran.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            } finally {
                if (cmd != null) {
                    cmd.Dispose();
                    cmd = null;
                }
                if (con != null) {
                    if (con.State != ConnectionState.Closed) {
                        con.Close();
                    }
                    con.Dispose();
                    con = null;
                }
            }


            return isSuccess;
        }
        #endregion

        #region 시스템 - DB

        /// <summary>
        /// Reports connectivity as a result object instead of throwing. It calls Open directly
        /// rather than the shared open helper, and it uses no transaction. isConnected becomes true
        /// only when the state after Open is Open, and the connection is closed again before
        /// returning.
        /// </summary>
        protected internal SystemDbConnectionTestInfo mSystem_Db_IsConnection() {

            SystemDbConnectionTestInfo output = new SystemDbConnectionTestInfo();
            FbConnection sqlConnection = (FbConnection)this.dbConDataHelper.fGetSqlConnion();
            try {
                sqlConnection.Open();
                if (sqlConnection.State == ConnectionState.Open) {
                    output.isConnected = true;
                    output.strConnectedError = "서버와 연결이 성공하였습니다.";
                }
                sqlConnection.Close();
            } catch (FbException fbex) {
                output.isConnected = false;
                output.errorCode = fbex.ErrorCode;
                if (sqlConnection.State != ConnectionState.Closed) {
                    sqlConnection.Close();
                }
                // The first listed code gets the account-and-password mismatch text. The second
                // code and every other code get the same network-failure text. Each branch also
                // appends the driver message to the error log.
                switch (fbex.ErrorCode) {
                    case 335544472:
                        output.strConnectedError = "DB서버 접속계정 및 비밀번호가 일치하지 않습니다.\nDB접속 비밀번호를 설정하여 주세요.\n\n";
                        CommUtility.fAppendErrorLog("\n \n " + "DB서버 접속계정 및 비밀번호가 일치하지 않습니다 M8: " + "\n \n" + fbex.Message);
                        break;
                    case 335544721:
                        output.strConnectedError = "서버와 연결이 실패하였습니다. 네트워크를 설정하여 주세요.\n\n";
                        CommUtility.fAppendErrorLog("\n \n " + "서버와 연결이 실패하였습니다 M8: " + "\n \n" + fbex.Message);
                        break;
                    default:
                        output.strConnectedError = "서버와 연결이 실패하였습니다. 네트워크를 설정하여 주세요.\n\n";
                        CommUtility.fAppendErrorLog("\n \n " + "서버와 연결이 실패하였습니다 M8 " + "\n \n" + fbex.Message);
                        break;
                }
            } catch (Exception ex) {
                if (sqlConnection.State != System.Data.ConnectionState.Closed) {
                    sqlConnection.Close();
                }

                output.errorCode = 0x0000000A;
                output.isConnected = false;
                output.strConnectedError = "서버와 연결이 실패하였습니다. 네트워크를 설정하여 주세요.\n\n" + ex.Message;

                CommUtility.fAppendErrorLog("\n \n " + "서버와 연결이 실패하였습니다. 네트워크를 설정하여 주세요 M8 " + "\n \n" + ex.Message);
            }
            return output;
        }

        /// <summary>
        /// Changes the sysdba password with an ALTER USER statement. It returns true after commit
        /// or throws; a blank or null argument throws before any connection is made.
        /// </summary>
        protected internal bool mSystem_Db_PwdUpdate(string argPassword) {
            if (argPassword == null || String.IsNullOrWhiteSpace(argPassword)) {
                throw new Exception("변경할 페스워드가 잘못되었습니다.");
            }

            bool output = false;
            FbConnection sqlConnection = (FbConnection)this.dbConDataHelper.fGetSqlConnion();
            FbCommand cmdUpdate = sqlConnection.CreateCommand();
            cmdUpdate.CommandType = CommandType.Text;
            // The password is embedded in the statement text, not bound as a parameter, so each
            // single quote is doubled to keep it inside the literal. For example, ab'c becomes
            // 'ab''c'.
            cmdUpdate.CommandText = string.Format("alter user sysdba password '{0}'", argPassword.Replace("'", "''"));

            try {
                CommUtility.fOpen_mSystem_DbConnect(sqlConnection, dbConDataHelper.databaseServerType);

                FbTransaction tran = sqlConnection.BeginTransaction();
                cmdUpdate.Transaction = tran;

                try {
                    // The scalar result is discarded; only success or an exception matters here.
                    cmdUpdate.ExecuteScalar();
                    tran.Commit();
                    output = true;
                } catch (Exception tex) {
                    tran.Rollback();
                    throw new Exception(tex.Message, tex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                // Command and connection are released in finally, so a failed open or a failed
                // ALTER USER still closes the connection.
                cmdUpdate.Dispose();
                cmdUpdate = null;
                sqlConnection.Close();
                sqlConnection.Dispose();
                sqlConnection = null;
            }
            return output;
        }

        /// <summary>
        /// Empties the membership, history, worship, finance, organization, budget-day,
        /// budget-account and admin tables. It blanks the figures in BUDGET_MASTER rows instead of
        /// deleting them, and sets five generators back to 0. All statements share one transaction,
        /// so a failure in any table delete or update rolls back the row changes made before it.
        /// </summary>
        protected internal void mSystem_DB_Initialize() {
            FbConnection sqlConnection = (FbConnection)dbConDataHelper.fGetSqlConnion();

            FbCommand cmdClearChristMember = sqlConnection.CreateCommand();
            FbCommand cmdClearCHRIST_DUTY_HISTORY = sqlConnection.CreateCommand();
            FbCommand cmdClearCHRIST_GRADE_HISTORY = sqlConnection.CreateCommand();

            FbCommand cmdClearCHRIST_ATTEND_HISTORY = sqlConnection.CreateCommand();
            FbCommand cmdClearCHRIST_ORG_HISTORY = sqlConnection.CreateCommand();


            FbCommand cmdClearLOCALWORSHIP = sqlConnection.CreateCommand();
            FbCommand cmdClearFINANCE_IMPORT = sqlConnection.CreateCommand();

            FbCommand cmdClearFINANCE_EXPENSE = sqlConnection.CreateCommand();
            FbCommand cmdClearORGANIZATION_MASTER = sqlConnection.CreateCommand();

            FbCommand cmdClearORGANIZATION_POSITION = sqlConnection.CreateCommand();
            FbCommand cmdClearBUDGET_MASTER = sqlConnection.CreateCommand();

            FbCommand cmdClearBUDGET_DAYS = sqlConnection.CreateCommand();

            //BUDGET_ACCOUNT
            FbCommand cmdClearBUDGET_ACCOUNT = sqlConnection.CreateCommand();

            FbCommand cmdChristMemberResetSeq = sqlConnection.CreateCommand();
            FbCommand cmdfinanceResetSeq = sqlConnection.CreateCommand();

            FbCommand cmdFINANCE_IMPORTResetSeq = sqlConnection.CreateCommand();

            FbCommand cmdORGANIZATION_MASTERResetSeq = sqlConnection.CreateCommand();
            FbCommand cmdORGANIZATION_POSITIONResetSeq = sqlConnection.CreateCommand();

            FbCommand cmdClearADMIN_PERMISSION = sqlConnection.CreateCommand();

            FbCommand cmdClearADMIN_MEMBER = sqlConnection.CreateCommand();


            // Every command is plain SQL text, none with parameters, so none of them depend on
            // caller input.
            cmdClearChristMember.CommandType = CommandType.Text;
            cmdClearCHRIST_DUTY_HISTORY.CommandType = CommandType.Text;
            cmdClearCHRIST_GRADE_HISTORY.CommandType = CommandType.Text;
            cmdClearCHRIST_ATTEND_HISTORY.CommandType = CommandType.Text;
            cmdClearCHRIST_ORG_HISTORY.CommandType = CommandType.Text;

            cmdClearLOCALWORSHIP.CommandType = CommandType.Text;
            cmdClearFINANCE_IMPORT.CommandType = CommandType.Text;
            cmdClearFINANCE_EXPENSE.CommandType = CommandType.Text;
            cmdClearORGANIZATION_MASTER.CommandType = CommandType.Text;
            cmdClearORGANIZATION_POSITION.CommandType = CommandType.Text;
            cmdClearBUDGET_MASTER.CommandType = CommandType.Text;

            cmdClearBUDGET_DAYS.CommandType = CommandType.Text;
            cmdClearBUDGET_ACCOUNT.CommandType = CommandType.Text;

            cmdChristMemberResetSeq.CommandType = CommandType.Text;
            cmdfinanceResetSeq.CommandType = CommandType.Text;
            cmdORGANIZATION_MASTERResetSeq.CommandType = CommandType.Text;
            cmdORGANIZATION_POSITIONResetSeq.CommandType = CommandType.Text;
            cmdFINANCE_IMPORTResetSeq.CommandType = CommandType.Text;


            cmdClearADMIN_PERMISSION.CommandType = CommandType.Text;
            cmdClearADMIN_MEMBER.CommandType = CommandType.Text;

            cmdClearChristMember.CommandText = string.Format(" DELETE FROM CHRIST_MEMBER ");
            cmdClearCHRIST_DUTY_HISTORY.CommandText = string.Format(" DELETE FROM CHRIST_DUTY_HISTORY ");
            cmdClearCHRIST_GRADE_HISTORY.CommandText = string.Format(" DELETE FROM CHRIST_GRADE_HISTORY ");

            cmdClearCHRIST_ATTEND_HISTORY.CommandText = string.Format(" DELETE FROM CHRIST_ATTEND_HISTORY ");
            cmdClearCHRIST_ORG_HISTORY.CommandText = string.Format(" DELETE FROM CHRIST_ORGANIZATION_HISTORY ");


            cmdClearLOCALWORSHIP.CommandText = string.Format(" DELETE FROM LOCALWORSHIP ");
            cmdClearFINANCE_IMPORT.CommandText = string.Format(" DELETE FROM FINANCE_IMPORT ");

            cmdClearFINANCE_EXPENSE.CommandText = string.Format(" DELETE FROM FINANCE_EXPENSE ");

            cmdClearORGANIZATION_MASTER.CommandText = string.Format(" DELETE FROM ORGANIZATION_MASTER ");
            cmdClearORGANIZATION_POSITION.CommandText = string.Format(" DELETE FROM ORGANIZATION_POSITION ");


            // No WHERE clause, so every BUDGET_MASTER row is kept but reset. All budget and
            // allocation amounts become 0, and comments and the extra columns become null. BM_USED
            // is set to 1 and BM_DELETED to 0, and the modification stamp is set to now with admin
            // 0.
            cmdClearBUDGET_MASTER.CommandText = string.Format(" UPDATE BUDGET_MASTER SET BM_MOD_TIMESTAMP = CURRENT_TIMESTAMP, BM_MOD_ADMIN_SEQ = 0, BM_TOTAL_BUDGET = 0, BM_ALLOCATED_ORG = 0, BM_ALLOCATED_ETC = 0, BM_ALLOCATED_ETC_1 = 0, BM_ALLOCATED_ETC_2 = 0, BM_ALLOCATED_ETC_3 = 0, BM_ALLOCATED_ETC_4 = 0, BM_ALLOCATED_ETC_5 = 0, BM_ALLOCATED_BUDGET_01 = 0, BM_ALLOCATED_BUDGET_02 = 0, BM_ALLOCATED_BUDGET_03 = 0, BM_ALLOCATED_BUDGET_04 = 0, BM_ALLOCATED_BUDGET_05 = 0, BM_ALLOCATED_BUDGET_06 = 0, BM_ALLOCATED_BUDGET_07 = 0, BM_ALLOCATED_BUDGET_08 = 0, BM_ALLOCATED_BUDGET_09 = 0, BM_ALLOCATED_BUDGET_10 = 0, BM_ALLOCATED_BUDGET_11 = 0, BM_ALLOCATED_BUDGET_12 = 0, BM_ALLOCATED_BUDGET_13 = 0, BM_COMMENT = null, BM_COMMENT_1 = null, BM_COMMENT_2 = null, BM_ALLOCATED_BUDGET_COMMENT_01 = null, BM_ALLOCATED_BUDGET_COMMENT_02 = null, BM_ALLOCATED_BUDGET_COMMENT_03 = null, BM_ALLOCATED_BUDGET_COMMENT_04 = null, BM_ALLOCATED_BUDGET_COMMENT_05 = null, BM_ALLOCATED_BUDGET_COMMENT_06 = null, BM_ALLOCATED_BUDGET_COMMENT_07 = null, BM_ALLOCATED_BUDGET_COMMENT_08 = null, BM_ALLOCATED_BUDGET_COMMENT_09 = null, BM_ALLOCATED_BUDGET_COMMENT_10 = null, BM_ALLOCATED_BUDGET_COMMENT_11 = null, BM_ALLOCATED_BUDGET_COMMENT_12 = null, BM_ALLOCATED_BUDGET_COMMENT_13 = null, BM_USED = 1, BM_DELETED = 0, BM_ADD_INT1 = null, BM_ADD_INT2 = null, BM_ADD_INT3 = null, BM_ADD_INT4 = null, BM_ADD_INT5 = null, BM_ADD_BIG1 = null, BM_ADD_BIG2 = null, BM_ADD_BIG3 = null, BM_ADD_VAR1 = null, BM_ADD_VAR2 = null, BM_ADD_VAR3 = null, BM_ADD_VAR4 = null, BM_ADD_VAR5 = null, BM_ADD_VAR6 = null, BM_ADD_VAR7 = null, BM_ADD_VARL8 = null, BM_ADD_VARL9 = null, BM_ADD_VARL10 = null, BM_ADD_BOL1 = null, BM_ADD_BOL2 = null, BM_ADD_BOL3 = null, BM_ADD_BOL4 = null, BM_ADD_BOL5 = null ");

            cmdClearBUDGET_DAYS.CommandText = string.Format(" DELETE FROM BUDGET_DAYS ");
            cmdClearBUDGET_ACCOUNT.CommandText = string.Format(" DELETE FROM BUDGET_ACCOUNT ");

            // Setting a generator to 0 means the next gen_id call with increment 1 hands out 1, so
            // new rows start numbering from the beginning.
            cmdChristMemberResetSeq.CommandText = string.Format(" SET GENERATOR SEQ_CHRIST_MEMBER TO 0 ");
            cmdfinanceResetSeq.CommandText = string.Format(" SET GENERATOR SEQ_FINANCE_EXPENSE  TO 0 ");
            cmdFINANCE_IMPORTResetSeq.CommandText = string.Format(" SET GENERATOR SEQ_FINANCE_IMPORT  TO 0 ");
            cmdORGANIZATION_MASTERResetSeq.CommandText = string.Format(" SET GENERATOR SEQ_ORG_MASTER  TO 0 ");
            cmdORGANIZATION_POSITIONResetSeq.CommandText = string.Format(" SET GENERATOR SEQ_ORG_POSITION  TO 0 ");

            cmdClearADMIN_PERMISSION.CommandText = string.Format(" DELETE FROM ADMIN_PERMISSION ");
            cmdClearADMIN_MEMBER.CommandText = string.Format(" DELETE FROM ADMIN_MEMBER ");

            try {
                CommUtility.fOpen_mSystem_DbConnect(sqlConnection, dbConDataHelper.databaseServerType);
                // The same transaction is assigned to every command; a command left without it
                // would run outside the commit or rollback below.
                FbTransaction trans = sqlConnection.BeginTransaction();
                cmdClearChristMember.Transaction = trans;
                cmdClearCHRIST_DUTY_HISTORY.Transaction = trans;
                cmdClearCHRIST_GRADE_HISTORY.Transaction = trans;

                cmdClearCHRIST_ATTEND_HISTORY.Transaction = trans;
                cmdClearCHRIST_ORG_HISTORY.Transaction = trans;


                cmdClearLOCALWORSHIP.Transaction = trans;
                cmdClearFINANCE_IMPORT.Transaction = trans;

                cmdClearFINANCE_EXPENSE.Transaction = trans;
                cmdClearORGANIZATION_MASTER.Transaction = trans;

                cmdClearORGANIZATION_POSITION.Transaction = trans;
                cmdClearBUDGET_MASTER.Transaction = trans;

                cmdClearBUDGET_DAYS.Transaction = trans;
                cmdClearBUDGET_ACCOUNT.Transaction = trans;

                cmdChristMemberResetSeq.Transaction = trans;
                cmdfinanceResetSeq.Transaction = trans;
                cmdFINANCE_IMPORTResetSeq.Transaction = trans;

                cmdORGANIZATION_MASTERResetSeq.Transaction = trans;
                cmdORGANIZATION_POSITIONResetSeq.Transaction = trans;



                cmdClearADMIN_PERMISSION.Transaction = trans;
                cmdClearADMIN_MEMBER.Transaction = trans;
                try {

                    // Statements execute in exactly this order. Member and history rows go first,
                    // then finance, organization and budget data, then the generator resets, and
                    // finally BUDGET_ACCOUNT, ADMIN_PERMISSION and ADMIN_MEMBER. If a new table is
                    // added, its command needs a Transaction assignment above as well as an
                    // execute call here.
                    cmdClearChristMember.ExecuteNonQuery();
                    cmdClearCHRIST_DUTY_HISTORY.ExecuteNonQuery();
                    cmdClearCHRIST_GRADE_HISTORY.ExecuteNonQuery();
                    cmdClearCHRIST_ATTEND_HISTORY.ExecuteNonQuery();
                    cmdClearCHRIST_ORG_HISTORY.ExecuteNonQuery();

                    cmdClearLOCALWORSHIP.ExecuteNonQuery();
                    cmdClearFINANCE_IMPORT.ExecuteNonQuery();
                    cmdClearFINANCE_EXPENSE.ExecuteNonQuery();
                    cmdClearORGANIZATION_MASTER.ExecuteNonQuery();
                    cmdClearORGANIZATION_POSITION.ExecuteNonQuery();
                    cmdClearBUDGET_MASTER.ExecuteNonQuery();
                    cmdClearBUDGET_DAYS.ExecuteNonQuery();


                    cmdChristMemberResetSeq.ExecuteNonQuery();
                    cmdfinanceResetSeq.ExecuteNonQuery();
                    cmdFINANCE_IMPORTResetSeq.ExecuteNonQuery();
                    cmdORGANIZATION_MASTERResetSeq.ExecuteNonQuery();
                    cmdORGANIZATION_POSITIONResetSeq.ExecuteNonQuery();
                    cmdClearBUDGET_ACCOUNT.ExecuteNonQuery();
                    cmdClearADMIN_PERMISSION.ExecuteNonQuery();
                    cmdClearADMIN_MEMBER.ExecuteNonQuery();
                    trans.Commit();
                } catch (Exception ex) {
                    // Rollback before rethrowing undoes the deletes and updates already run in
                    // this transaction.
                    trans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                cmdClearChristMember.Dispose();
                cmdClearChristMember = null;
                // The connection is closed and disposed whether the wipe committed or threw.
                sqlConnection.Close();
                sqlConnection.Dispose();
                sqlConnection = null;
            }
        }
        #endregion

        #region 마스터갱신

        /// <summary>
        /// Updates the CUSTOMER_MEMBER_SYSTEM row whose CSS_SEQ is 0 and mirrors each change into
        /// argRow. Each optional argument works the same way. Null leaves that column out of the
        /// statement, while blank or DBNull writes a default of 0 or an empty string. Any other
        /// value is written as given. It returns the affected-row count.
        /// </summary>
        protected internal int mSystem_Master_Update(DataRow argRow, int argSeq, object argAutoBackup, object argAutoBackupUrl, object argBackup_FLAG, object argBackup_EXT, object argBackup_TYPE, object argSystem_Version) {
            if (argRow == null) { throw new Exception("수정데이터가 잘못되었습니다."); }
            // BeginEdit lets the row assignments below be kept with AcceptChanges on success or
            // reverted with CancelEdit on failure.
            argRow.BeginEdit();
            string strQuery = " UPDATE CUSTOMER_MEMBER_SYSTEM SET  ";
            StringBuilder strQueryParam = new StringBuilder();
            StringBuilder strQueryWhere = new StringBuilder();
            List<FbParameter> queryParams = new List<FbParameter>();
            // Comma starts as a space and becomes ", " after the first assignment, so only later
            // columns get a separator. For example, argAutoBackup true and argBackup_EXT "zip",
            // with the rest null, give SET CSS_AUTO_BACKUP = 1, CSS_BACKUP_EXT = @CSS_BACKUP_EXT
            // WHERE ( CSS_SEQ = 0 ). If every optional argument is null the SET list is empty and
            // the statement fails when executed.
            string Comma = " ";
            strQueryWhere.Append(string.Format(" WHERE ( CSS_SEQ = 0 ) "));
            if (argAutoBackup != null) {
                // DBNull.ToString() is an empty string, so DBNull is already caught by the blank
                // test on the left.
                if (String.IsNullOrWhiteSpace(argAutoBackup.ToString()) || argAutoBackup == DBNull.Value) {
                    strQueryParam.Append(string.Format("{0}CSS_AUTO_BACKUP = 0", Comma));
                    Comma = ", ";
                    argRow["CSS_AUTO_BACKUP"] = false;
                } else {
                    // A non-blank value must be a boxed bool; anything else throws
                    // InvalidCastException here, before any database work.
                    if ((bool)argAutoBackup == true) {
                        strQueryParam.Append(string.Format("{0}CSS_AUTO_BACKUP = 1", Comma));
                        Comma = ", ";
                        argRow["CSS_AUTO_BACKUP"] = true;
                    } else {
                        strQueryParam.Append(string.Format("{0}CSS_AUTO_BACKUP = 0", Comma));
                        Comma = ", ";
                        argRow["CSS_AUTO_BACKUP"] = false;
                    }
                }
            }

            if (argAutoBackupUrl != null) {
                if (String.IsNullOrWhiteSpace(argAutoBackupUrl.ToString()) || argAutoBackupUrl == DBNull.Value) {
                    strQueryParam.Append(string.Format("{0}CSS_AUTO_BACKUP_URL = ''", Comma));
                    Comma = ", ";
                    argRow["CSS_AUTO_BACKUP_URL"] = "";
                } else {
                    // Text values are bound as parameters; only the fixed 0/1 flags and
                    // empty-string defaults are written into the SQL text.
                    strQueryParam.Append(string.Format("{0}CSS_AUTO_BACKUP_URL = @CSS_AUTO_BACKUP_URL", Comma));
                    queryParams.Add(new FbParameter("@CSS_AUTO_BACKUP_URL", argAutoBackupUrl.ToString()));
                    Comma = ", ";
                    argRow["CSS_AUTO_BACKUP_URL"] = argAutoBackupUrl;
                }
            }

            if (argBackup_FLAG != null) {
                if (String.IsNullOrWhiteSpace(argBackup_FLAG.ToString()) || argBackup_FLAG == DBNull.Value) {
                    strQueryParam.Append(string.Format("{0}CSS_BACKUP_FLAG = 0", Comma));
                    Comma = ", ";
                    argRow["CSS_BACKUP_FLAG"] = false;
                } else {
                    if ((bool)argBackup_FLAG) {
                        strQueryParam.Append(string.Format("{0}CSS_BACKUP_FLAG = 1", Comma));
                        Comma = ", ";
                        argRow["CSS_BACKUP_FLAG"] = true;
                    } else {
                        strQueryParam.Append(string.Format("{0}CSS_BACKUP_FLAG = 0", Comma));
                        Comma = ", ";
                        argRow["CSS_BACKUP_FLAG"] = false;
                    }
                }
            }

            if (argBackup_EXT != null) {
                if (String.IsNullOrWhiteSpace(argBackup_EXT.ToString()) || argBackup_EXT == DBNull.Value) {
                    strQueryParam.Append(string.Format("{0}CSS_BACKUP_EXT = ''", Comma));
                    Comma = ", ";
                    argRow["CSS_BACKUP_EXT"] = "";
                } else {
                    strQueryParam.Append(string.Format("{0}CSS_BACKUP_EXT = @CSS_BACKUP_EXT", Comma));
                    queryParams.Add(new FbParameter("@CSS_BACKUP_EXT", argBackup_EXT.ToString()));
                    Comma = ", ";
                    argRow["CSS_BACKUP_EXT"] = argBackup_EXT;
                }
            }

            if (argBackup_TYPE != null) {
                if (String.IsNullOrWhiteSpace(argBackup_TYPE.ToString()) || argBackup_TYPE == DBNull.Value) {
                    strQueryParam.Append(string.Format("{0}CSS_BACKUP_TYPE = 0", Comma));
                    Comma = ", ";
                    argRow["CSS_BACKUP_TYPE"] = 0;
                } else {
                    // The type is sent as its string form, while the row receives the original
                    // object, so the row keeps the caller's type.
                    strQueryParam.Append(string.Format("{0}CSS_BACKUP_TYPE = @CSS_BACKUP_TYPE", Comma));
                    queryParams.Add(new FbParameter("@CSS_BACKUP_TYPE", argBackup_TYPE.ToString()));
                    Comma = ", ";
                    argRow["CSS_BACKUP_TYPE"] = argBackup_TYPE;
                }
            }

            if (argSystem_Version != null) {
                if (String.IsNullOrWhiteSpace(argSystem_Version.ToString()) || argSystem_Version == DBNull.Value) {
                    strQueryParam.Append(string.Format("{0}CSS_SYSTEM_VERSION = ''", Comma));
                    Comma = ", ";
                    argRow["CSS_SYSTEM_VERSION"] = "";
                } else {
                    strQueryParam.Append(string.Format("{0}CSS_SYSTEM_VERSION = @CSS_SYSTEM_VERSION", Comma));
                    queryParams.Add(new FbParameter("@CSS_SYSTEM_VERSION", argSystem_Version.ToString()));
                    Comma = ", ";
                    argRow["CSS_SYSTEM_VERSION"] = argSystem_Version;
                }
            }

            int SeqRet = -1;
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            // The SET fragments and WHERE clause are joined into one statement, and the parameters
            // collected above are attached in the order their columns were appended.
            cmd.CommandText = string.Format("{0} {1} {2} ", strQuery, strQueryParam.ToString(), strQueryWhere.ToString());
            foreach (FbParameter queryParam in queryParams) {
                cmd.Parameters.Add(queryParam);
            }

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);
                FbTransaction tran = con.BeginTransaction();
                cmd.Transaction = tran;
                try {
                    SeqRet = cmd.ExecuteNonQuery();
                    // Zero affected rows means no row with CSS_SEQ 0 exists; throwing triggers the
                    // rollback and CancelEdit below.
                    if (SeqRet == 0) {
                        throw new Exception("수정되지 않았습니다. \n 잠시후에 다시 시도하여 주세요");
                    }
                    tran.Commit();
                    // AcceptChanges runs only after the commit, so the row is marked unchanged
                    // only when the database really holds the new values.
                    argRow.AcceptChanges();
                } catch (Exception ex) {
                    tran.Rollback();
                    // CancelEdit discards the values assigned to argRow since BeginEdit, keeping
                    // the row in step with the rolled-back database.
                    argRow.CancelEdit();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                // Errors from opening the connection or from the inner handler are wrapped with
                // the configuration prefix, keeping the original as InnerException.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            } finally {
                if (cmd != null) {
                    cmd.Dispose();
                    cmd = null;
                }
                if (con != null) {
                    if (con.State != ConnectionState.Closed) {
                        con.Close();
                    }
                    con.Dispose();
                    con = null;
                }
            }
            // Only a positive row count reaches the caller, because a count of 0 throws above.
            return SeqRet;
        }

        #endregion

    }

}
