/*
 * Partial DbCmdHelper methods that read and write code rows in CHRIST_CODE and duty rows in
 * christ_duty on a Firebird database. Every method builds its command text first, takes a new
 * connection from dbConDataHelper.fGetSqlConnion, opens it through
 * CommUtility.fOpen_mSystem_DbConnect, and runs its commands inside one transaction that it
 * commits or rolls back. Commands and the connection are disposed in finally. An inner catch rolls
 * back and rethrows, and an outer catch wraps that exception again with a Korean prefix message,
 * so callers receive two layers of inner exceptions. mChristCode_Update and mChristCode_SortUpdate
 * also write their changes into the caller's DataRow so bound data matches the database without a
 * reload. fChristDuty_Select loads one member's duties into a DataTable, and fChristDuty_Update
 * replaces that member's stored duties with the rows of the table's default view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows;
using FirebirdSql.Data.FirebirdClient;


namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        #region 교인코드 수정
        /// <summary>
        /// 코드를 수정 한다.
        /// </summary>
        /// <returns>수정된 데이타 행수</returns>
        protected internal int mChristCode_Update(DataRow argDt, int argCodeSEQ, string argCode, int? arg_FK, string argText, string argValue, int? argSort, bool? argUsed, ImportType? argAccountType, string argTextOld, string argDept1, string argDept2, bool? argIsCan_Delete, bool? argIsCan_Mody = null)
        {
            // A null row is rejected before any SQL is built. The sequence number is formatted
            // straight into the WHERE clause below.
            if (argDt == null || string.IsNullOrEmpty(argCodeSEQ.ToString())) { throw new Exception("수정데이터가 잘못되었습니다."); }
            // Each column assignment below becomes a pending edit of the row. CancelEdit in the
            // failure path restores the previous values, and AcceptChanges after commit makes the
            // new values the row's originals.
            argDt.BeginEdit();

            const string PreCmd = " update CHRIST_CODE set  ";
            StringBuilder CmdText = new StringBuilder();
            StringBuilder CmdText_where = new StringBuilder();
            List<FbParameter> CmdParams = new List<FbParameter>();
            // Each clause is prefixed with CmdSeparator, which is then set to ", " so only the
            // first assignment lacks a comma. For example, argCode "A1" and argSort 3 give "
            // CD_CODE = @cd_code, CD_SORT_NO = 3".
            string CmdSeparator = " ";      // 구분자 :  처음엔 " ", 두번째 부터 ","
            CmdText_where.Append(string.Format(" where (CD_SEQ = {0}) ", argCodeSEQ.ToString()));
            // A null, empty or whitespace-only string means "leave this column unchanged", so this
            // method cannot set CD_CODE to empty. The trimmed value goes both to the parameter and
            // to the row.
            if (!string.IsNullOrWhiteSpace(argCode))
            {
                argCode = argCode.Trim();

                CmdText.Append(string.Format("{0}CD_CODE = @cd_code", CmdSeparator));
                CmdParams.Add(new FbParameter("@cd_code", argCode));
                CmdSeparator = ", ";
                argDt["CD_CODE"] = argCode;
            }
            // A null key skips the column. A value is written into the SQL as literal text rather
            // than as a parameter.
            if (arg_FK != null)
            {
                CmdText.Append(string.Format("{0}CD_CDD_FK = {1}", CmdSeparator, arg_FK.ToString()));
                CmdSeparator = ", ";
                argDt["CD_CDD_FK"] = arg_FK;
            }
            // Same rule as CD_CODE: a blank text leaves CD_TEXT unchanged, and a non-blank text is
            // trimmed before use.
            if (!string.IsNullOrWhiteSpace(argText))
            {
                string argTextOld2 = argDt["CD_TEXT"].ToString();
                argText = argText.Trim();

                CmdText.Append(string.Format("{0}CD_TEXT = @cd_text", CmdSeparator));
                CmdParams.Add(new FbParameter("@cd_text", argText));
                CmdSeparator = ", ";
                argDt["CD_TEXT"] = argText;
            }
            // A blank argValue leaves CD_VALUE as it is, so this method cannot clear it.
            // mChristCode_BulkAllUsedUpdate is the code here that writes an empty CD_VALUE.
            if (!string.IsNullOrWhiteSpace(argValue))
            {
                argValue = argValue.Trim();

                CmdText.Append(string.Format("{0}CD_VALUE = @cd_value", CmdSeparator));
                CmdParams.Add(new FbParameter("@cd_value", argValue));
                CmdSeparator = ", ";
                argDt["CD_VALUE"] = argValue;
            }
            // A null sort number leaves CD_SORT_NO alone. A value is written as a literal, and the
            // row receives the same number.
            if (argSort != null)
            {
                CmdText.Append(string.Format("{0}CD_SORT_NO = {1}", CmdSeparator, argSort.ToString()));
                CmdSeparator = ", ";
                argDt["CD_SORT_NO"] = argSort;
            }
            // The SQL literal for CD_USED comes from CommUtility.fConvertStrBoolToQuery, while the
            // row receives the bool itself.
            if (argUsed != null)
            {
                CmdText.Append(string.Format("{0}CD_USED = {1}", CmdSeparator, CommUtility.fConvertStrBoolToQuery(argUsed)));
                CmdSeparator = ", ";
                argDt["CD_USED"] = argUsed;
            }
            // The flag is written to SQL as 1 or 0, while the row column receives true or false. A
            // null argument leaves the column untouched.
            if (argIsCan_Delete != null)
            {
                if (argIsCan_Delete.Value == true)
                {
                    CmdText.Append(string.Format("{0}CD_CAN_DELETE = {1}", CmdSeparator, 1));
                    argDt["CD_CAN_DELETE"] = true;
                }
                else
                {
                    CmdText.Append(string.Format("{0}CD_CAN_DELETE = {1}", CmdSeparator, 0));
                    argDt["CD_CAN_DELETE"] = false;
                }
                CmdSeparator = ", ";
            }
            // Same 1/0 mapping as CD_CAN_DELETE. This argument defaults to null, so callers that
            // omit it do not change CD_CAN_MODY.
            if (argIsCan_Mody != null)
            {
                if (argIsCan_Mody.Value == true)
                {
                    CmdText.Append(string.Format("{0}CD_CAN_MODY = {1}", CmdSeparator, 1));
                    argDt["CD_CAN_MODY"] = true;
                }
                else
                {
                    CmdText.Append(string.Format("{0}CD_CAN_MODY = {1}", CmdSeparator, 0));
                    argDt["CD_CAN_MODY"] = false;
                }
                CmdSeparator = ", ";
            }

            // The timestamp is always appended, so the SET list is never empty even when every
            // optional argument is null or blank. With all of them null the statement becomes
            // "update CHRIST_CODE set  CD_MODY_TIMESTAMP = '...' where (CD_SEQ = n)". The same
            // DateTime goes to the row and, as text, to the database.
            DateTime modyTime = DateTime.Now;                   // Mody Time 
            argDt["CD_MODY_TIMESTAMP"] = modyTime;
            CmdText.Append(string.Format("{0}CD_MODY_TIMESTAMP = '{1}'", CmdSeparator, modyTime.ToString("yyyy-MM-dd HH:mm:ss")));

            int iReturn = -1;
            // The connection is created here but opened only inside the try below, so open
            // failures get the database-settings message.
            FbConnection sqlConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand dbCommand = sqlConn.CreateCommand();
            dbCommand.CommandType = CommandType.Text;
            // The statement takes the form PreCmd, then the assignment list, then the WHERE
            // clause, joined by spaces.
            dbCommand.CommandText = string.Format("{0} {1} {2} ", PreCmd, CmdText.ToString(), CmdText_where.ToString());
            foreach (FbParameter cmdParam in CmdParams)
            {
                dbCommand.Parameters.Add(cmdParam);
            }
            {
                try
                {
                    CommUtility.fOpen_mSystem_DbConnect(sqlConn, this.dbConDataHelper.databaseServerType);     // SqlConnection 을 Open 한다.
                    FbTransaction sqlTrans = sqlConn.BeginTransaction();        // Transaction Start
                    dbCommand.Transaction = sqlTrans;

                    //	Execute the Query
                    try
                    {
                        iReturn = dbCommand.ExecuteNonQuery();
                        // Zero affected rows means no row has this CD_SEQ. That case is thrown
                        // inside the inner try, so the rollback and CancelEdit below run just as
                        // they do for a database error.
                        if (iReturn == 0)
                        {
                            throw new Exception("수정되지 않았습니다.\n 잠시후에 다시 시도하여 주세요");
                        }
                        sqlTrans.Commit();                                      // 결재 완료
                        // Pending row changes are accepted only after the commit succeeds.
                        argDt.AcceptChanges();
                    }
                    catch (Exception ex)
                    {
                        sqlTrans.Rollback();
                        // CancelEdit reverts every column assignment made since BeginEdit, so the
                        // row matches the unchanged database.
                        argDt.CancelEdit();
                        throw new Exception(ex.Message, ex);
                    }
                }
                catch (Exception ex)
                {
                    // This catch also receives the inner rethrow, so every failure, including "not
                    // updated", carries the database-settings prefix.
                    throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
                }
                finally
                {
                    if (dbCommand != null)
                    {
                        dbCommand.Dispose();
                        dbCommand = null;
                    }
                    if (sqlConn != null)
                    {
                        // Close is skipped when the connection never opened or is already closed;
                        // Dispose runs in either case.
                        if (sqlConn.State != ConnectionState.Closed) { sqlConn.Close(); }
                        sqlConn.Dispose();
                        sqlConn = null;
                    }
                }
            }
            return iReturn;
        }
        #endregion


        #region 교인코드 일괄 재사용 업데이트 (일괄 재사용 설정 기능)
        /// <summary>
        /// 교인 코드중 [헌급구분,기부금종류,통신구분]만 일괄 재사용 업데이트 한다.
        /// </summary>
        /// <returns>업데이트 성공 데이타 행수</returns>
        protected internal int mChristCode_BulkAllUsedUpdate()
        {
            // Sets CD_VALUE to an empty string for every CHRIST_CODE row whose CD_CDD_FK matches
            // one of three fixed keys. Unlike mChristCode_Update, no DataRow is touched and
            // CD_MODY_TIMESTAMP is not changed.
            const string PreCmd = " update CHRIST_CODE set  ";
            StringBuilder CmdText = new StringBuilder();
            StringBuilder CmdText_where = new StringBuilder();
            string CmdSeparator = " ";      // 구분자 :  처음엔 " ", 두번째 부터 ","

            // The three parent keys are fixed literals in the WHERE clause. Rows under any other
            // parent are left untouched.
            CmdText_where.Append(string.Format(" where CD_CDD_FK = {0} OR CD_CDD_FK = {1} OR CD_CDD_FK = {2} ", 18, 20, 28));

            // The separator is still " " here, so the statement reads "update CHRIST_CODE set
            // CD_VALUE = '' where ...".
            CmdText.Append(string.Format("{0}CD_VALUE = ''", CmdSeparator));
            CmdSeparator = ", ";

            int iReturn = -1;
            FbConnection sqlConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand dbCommand = sqlConn.CreateCommand();
            dbCommand.CommandType = CommandType.Text;
            dbCommand.CommandText = string.Format("{0} {1} {2} ", PreCmd, CmdText.ToString(), CmdText_where.ToString());
            {
                try
                {
                    CommUtility.fOpen_mSystem_DbConnect(sqlConn, this.dbConDataHelper.databaseServerType);     // SqlConnection 을 Open 한다.
                    FbTransaction sqlTrans = sqlConn.BeginTransaction();        // Transaction Start
                    dbCommand.Transaction = sqlTrans;

                    //	Execute the Query
                    try
                    {
                        iReturn = dbCommand.ExecuteNonQuery();
                        // When no row matches the three keys, the method throws after a rollback
                        // instead of returning 0. Otherwise it returns the number of rows reset.
                        if (iReturn == 0)
                        {
                            throw new Exception("수정되지 않았습니다.\n 잠시후에 다시 시도하여 주세요");
                        }
                        sqlTrans.Commit();                                      // 결재 완료
                    }
                    catch (Exception ex)
                    {
                        sqlTrans.Rollback();
                        throw new Exception(ex.Message, ex);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
                }
                finally
                {
                    if (dbCommand != null)
                    {
                        dbCommand.Dispose();
                        dbCommand = null;
                    }
                    if (sqlConn != null)
                    {
                        if (sqlConn.State != ConnectionState.Closed) { sqlConn.Close(); }
                        sqlConn.Dispose();
                        sqlConn = null;
                    }
                }
            }
            return iReturn;
        }
        #endregion


        #region 교인코드 수정 (항목 순서 변경)
        /// <summary>
        /// 코드를 순서 변경 한다.
        /// </summary>
        /// <returns>마지막 수정된 데이타 행수</returns>
        protected internal int mChristCode_SortUpdate(DataRow argDtUp, DataRow argDtDown)
        {
            // Both rows are needed, because their sort numbers are exchanged.
            if (argDtUp == null || argDtDown == null)
            {
                throw new Exception("순서를 변경할수 없습니다.");
            }
            int iReturn = 0;

            // These casts run outside any try. A CD_SORT_NO holding DBNull or a non-int value
            // throws InvalidCastException before a connection is opened.
            int iOriginalSortNo_Up = (int)argDtUp["CD_SORT_NO"];
            int iOriginalSortNo_Down = (int)argDtDown["CD_SORT_NO"];



            FbConnection sqlConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand dbCommandUp = sqlConn.CreateCommand();
            dbCommandUp.CommandType = CommandType.Text;
            FbCommand dbCommandDown = sqlConn.CreateCommand();
            dbCommandDown.CommandType = CommandType.Text;

            // One timestamp string is shared by both updates, so both swapped rows record the same
            // modification time.
            string modyTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The two rows exchange sort numbers. For example, if the Up row holds 4 and the Down
            // row holds 5, the Up row's CD_SEQ gets 5 and the Down row's CD_SEQ gets 4.
            dbCommandUp.CommandText = string.Format(" update CHRIST_CODE set CD_SORT_NO = {0}, CD_MODY_TIMESTAMP = '{1}' where (CD_SEQ = {2}) ", iOriginalSortNo_Down.ToString(), modyTime, argDtUp["CD_SEQ"].ToString());
            dbCommandDown.CommandText = string.Format(" update CHRIST_CODE set CD_SORT_NO = {0}, CD_MODY_TIMESTAMP = '{1}' where (CD_SEQ = {2}) ", iOriginalSortNo_Up.ToString(), modyTime, argDtDown["CD_SEQ"].ToString());
            {
                try
                {
                    CommUtility.fOpen_mSystem_DbConnect(sqlConn, this.dbConDataHelper.databaseServerType);     // SqlConnection 을 Open 한다.
                    FbTransaction sqlTrans = sqlConn.BeginTransaction();        // Transaction Start
                    // Both updates share one transaction. If the second update fails, the first
                    // one is rolled back too, so the two numbers never end up equal.
                    dbCommandUp.Transaction = sqlTrans;
                    dbCommandDown.Transaction = sqlTrans;


                    // ******   Execute the Query ******
                    try
                    {
                        // iReturn is overwritten by the second update, so the method returns the
                        // Down row's affected count, normally 1.
                        iReturn = dbCommandUp.ExecuteNonQuery();
                        if (iReturn == 0) { throw new Exception("Update1에 실패하였습니다."); }
                        iReturn = dbCommandDown.ExecuteNonQuery();
                        if (iReturn == 0) { throw new Exception("Update2에 실패하였습니다."); }
                        sqlTrans.Commit();                                      // 결재 완료
                        // The in-memory rows are swapped only after the commit, so a failure
                        // leaves both DataRows as they were.
                        argDtUp["CD_SORT_NO"] = iOriginalSortNo_Down;
                        argDtDown["CD_SORT_NO"] = iOriginalSortNo_Up;
                    }
                    catch (Exception ex)
                    {
                        sqlTrans.Rollback();
                        throw new Exception(ex.Message, ex);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("순서변경에 실패하였습니다. 다시 시도하여 주세요\n" + ex.Message, ex);
                }
                finally
                {

                    if (dbCommandUp != null)
                    {
                        dbCommandUp.Dispose();
                        dbCommandUp = null;
                    }
                    if (dbCommandDown != null)
                    {
                        dbCommandDown.Dispose();
                        dbCommandDown = null;
                    }
                    if (sqlConn != null)
                    {
                        // Close is called even when the connection never opened. Unlike the other
                        // methods here, the state is not checked first.
                        sqlConn.Close();
                        sqlConn.Dispose();
                        sqlConn = null;
                    }
                }
            }
            return iReturn;
        }
        #endregion


        #region 교인코드 삭제
        /// <summary>
        /// 코드 정보를 삭제 한다 
        /// </summary>
        protected internal int mChristCode_Delete(DataTable argDt, int argCodeSEQ, bool argIsPDelete)
        {
            if (string.IsNullOrEmpty(argCodeSEQ.ToString())) { throw new Exception("삭제할 코드 데이터 정보가 부족합니다."); }

            int iReturn = -1;
            FbConnection sqlConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand dbCommand = sqlConn.CreateCommand();
            dbCommand.CommandType = CommandType.Text;
            // The second command deletes budget_account rows whose ba_account equals this code
            // sequence. It runs in both delete modes.
            FbCommand dbCommand2 = sqlConn.CreateCommand();
            dbCommand2.CommandType = CommandType.Text;
            dbCommand2.CommandText = string.Format("delete from budget_account ba where ba.ba_account={0}", argCodeSEQ.ToString());
            // argIsPDelete true removes the CHRIST_CODE row. False only sets CD_DELETED = 1, so
            // the row stays in the table.
            if (argIsPDelete)
            {
                dbCommand.CommandText = string.Format("delete from CHRIST_CODE where (CD_SEQ = {0})", argCodeSEQ.ToString());
            }
            else
            {
                dbCommand.CommandText = string.Format("update CHRIST_CODE set CD_DELETED = 1 where (CD_SEQ = {0})", argCodeSEQ.ToString());
            }
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConn, this.dbConDataHelper.databaseServerType);     // SqlConnection 을 Open 한다.
                FbTransaction sqlTrans = sqlConn.BeginTransaction();  // Transaction Start
                dbCommand.Transaction = sqlTrans;
                dbCommand2.Transaction = sqlTrans;
                // Execute the Query
                try
                {
                    // The returned count comes from the CHRIST_CODE command only. A count of zero
                    // is not treated as an error here, unlike the update methods, so a missing
                    // CD_SEQ returns 0.
                    iReturn = dbCommand.ExecuteNonQuery();
                    dbCommand2.ExecuteNonQuery();
                    // The code change and the budget_account delete commit together, or both roll
                    // back.
                    sqlTrans.Commit();
                }
                catch (Exception ex)
                {
                    sqlTrans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("삭제에 실패하였습니다. 다시 시도 하여 주세요\n" + ex.Message, ex);
            }
            finally
            {
                if (dbCommand != null)
                {
                    dbCommand.Dispose();
                    dbCommand = null;
                }
                if (sqlConn != null)
                {
                    sqlConn.Close();
                    sqlConn.Dispose();
                    sqlConn = null;
                }
            }
            return iReturn;
        }
        #endregion


        #region 교인임직 정보 읽기
        /// <summary>
        /// 교인임직 정보를 읽어 온다
        /// </summary>
        /// <param name="argDt">리턴 받을 datatable</param>
        /// <param name="argCmSeq">교인 seq</param>
        protected internal bool fChristDuty_Select(DataTable argDt, long argCmSeq)
        {
            // The caller supplies the target table. Its schema must already include the columns
            // assigned below, including cd_grid_checked, which the query does not return.
            if (argDt == null) { throw new Exception("[E904]처리에 실패하였습니다."); }    // 임시로 Message 숫자 : [E904] 사용
            bool blistResult = false;

            FbConnection sqlConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand dbCommand = sqlConn.CreateCommand();
            dbCommand.CommandType = CommandType.Text;
            // Selects the member's duties that are not flagged deleted. christ_code is joined
            // twice to fetch text for cd_fk and cd_sub_fk. The outer joins keep duties whose code
            // is missing, leaving cd_txt or cd_sub_txt null.
            dbCommand.CommandText =
                 @"
select cd.cd_sort, cd.cd_cm_fk, cd.cd_fk, cd.cd_sub_fk, cd.cd_date, cd.cd_out_date, cd.cd_place, cd.cd_host, cd.cd_deleted, cd.cd_reg_date, cd.cd_reg_admin, cd.cd_mod_date, cd.cd_mod_admin ,cca.cd_text cd_txt, ccb.cd_text cd_sub_txt
from christ_duty cd
    left outer join christ_code cca on ( cd.cd_fk = cca.cd_seq)
    left outer join christ_code ccb on ( cd.cd_sub_fk = ccb.cd_seq )
where cd.cd_deleted = 0 and cd.cd_cm_fk = @cd_cm_fk
order by cd.cd_sort ";
            // The member key is bound as a BigInt parameter, matching the long argument.
            dbCommand.Parameters.Add("@cd_cm_fk", (FbDbType.BigInt)).Value = argCmSeq;

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConn, this.dbConDataHelper.databaseServerType);     // SqlConnection 을 Open 한다.
                // The read runs in a transaction that is committed once all rows are read.
                FbTransaction sqlTrans = sqlConn.BeginTransaction(); // Transaction Start
                dbCommand.Transaction = sqlTrans;

                //	Execute the Query
                try
                {
                    FbDataReader dbReader = dbCommand.ExecuteReader();
                    DataRow dr;
                    // cd_sort is renumbered from 1 in query order instead of being copied. Stored
                    // sort values 3, 7 and 9 load as 1, 2 and 3, and fChristDuty_Update later
                    // writes those compact numbers back.
                    int iDutySortNo = 1;
                    while (dbReader.Read())
                    {
                        // Rows are appended, and rows already in argDt are kept, so loading twice
                        // into the same table duplicates entries.
                        dr = argDt.NewRow();
                        // The grid check box starts unchecked for every loaded duty.
                        dr["cd_grid_checked"] = false;
                        dr["cd_sort"] = iDutySortNo++;
                        dr["cd_cm_fk"] = dbReader["cd_cm_fk"];
                        dr["cd_fk"] = dbReader["cd_fk"];
                        dr["cd_sub_fk"] = dbReader["cd_sub_fk"];
                        dr["cd_date"] = dbReader["cd_date"];
                        dr["cd_out_date"] = dbReader["cd_out_date"];
                        dr["cd_place"] = dbReader["cd_place"];
                        dr["cd_host"] = dbReader["cd_host"];
                        dr["cd_deleted"] = dbReader["cd_deleted"];
                        dr["cd_reg_date"] = dbReader["cd_reg_date"];
                        dr["cd_reg_admin"] = dbReader["cd_reg_admin"];
                        dr["cd_mod_date"] = dbReader["cd_mod_date"];
                        dr["cd_mod_admin"] = dbReader["cd_mod_admin"];
                        dr["cd_txt"] = dbReader["cd_txt"];
                        dr["cd_sub_txt"] = dbReader["cd_sub_txt"];

                        argDt.Rows.Add(dr);
                    }
                    sqlTrans.Commit();
                    if (!dbReader.IsClosed)
                    {
                        dbReader.Close();
                        dbReader.Dispose();
                        dbReader = null;
                    }
                }
                catch (Exception ex)
                {
                    sqlTrans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (dbCommand != null)
                {
                    dbCommand.Dispose();
                    dbCommand = null;
                }
                if (sqlConn != null)
                {
                    if (sqlConn.State != ConnectionState.Closed) { sqlConn.Close(); }
                    sqlConn.Dispose();
                    sqlConn = null;
                }
            }
            return blistResult;
        }
        #endregion


        #region 교인임직 정보 추가, 삭제
        /// <summary>
        /// 교인임직 정보를 추가,수정,삭제 한다.
        /// </summary>
        /// <param name="argDt">업데이트 할 datatable</param>
        /// <param name="argCmSeq">교인 seq</param>
        protected internal bool fChristDuty_Update(DataTable argDt, long argCmSeq, ArrayList arg_Array_Duty)
        {
            // The table supplies the duty rows to insert. Only its default view is read below.
            if (argDt == null) { throw new Exception("[E904]처리에 실패하였습니다."); }    // 임시로 Message 숫자 : [E904] 사용
            bool blistResult = false;

            FbConnection sqlConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand dbCommand = sqlConn.CreateCommand();
            FbCommand dbCommandDuty = null;
            List<FbCommand> dbCommandList = new List<FbCommand>();
            dbCommand.CommandType = CommandType.Text;
            // Every christ_duty row of the member is deleted, including rows flagged cd_deleted.
            // The inserts below then recreate the set, so the table's contents fully replace what
            // was stored.
            dbCommand.CommandText = @" delete from christ_duty where cd_cm_fk = @cd_cm_fk ";
            dbCommand.Parameters.Add("@cd_cm_fk", FbDbType.BigInt).Value = argCmSeq;

            // When arg_Array_Duty is given, it must hold at least nine values in this order: duty,
            // duty text, position, position text, duty date, church id, church, christ id, christ.
            // These values overwrite the member's summary duty columns in christ_member.
            if (arg_Array_Duty != null)     //  교인임원정보가 설정이 포함되어 있으면 실행 한다.
            {
                dbCommandDuty = sqlConn.CreateCommand();
                dbCommandDuty.CommandType = CommandType.Text;
                dbCommandDuty.CommandText =
                "update christ_member set cm_duty = @cm_duty, cm_duty_txt = @cm_duty_txt, cm_position = @cm_position, cm_position_txt = @cm_position_txt, cm_duty_date = @cm_duty_date, cm_duty_church_id = @cm_duty_church_id ,cm_duty_church = @cm_duty_church , cm_duty_christ_id = @cm_duty_christ_id, cm_duty_christ = @cm_duty_christ where cm_seq = @cm_seq";

                dbCommandDuty.Parameters.Add("@cm_duty", FbDbType.Integer).Value = arg_Array_Duty[0];
                dbCommandDuty.Parameters.Add("@cm_duty_txt", FbDbType.VarChar).Value = arg_Array_Duty[1];
                dbCommandDuty.Parameters.Add("@cm_position", FbDbType.Integer).Value = arg_Array_Duty[2];
                dbCommandDuty.Parameters.Add("@cm_position_txt", FbDbType.VarChar).Value = arg_Array_Duty[3];
                dbCommandDuty.Parameters.Add("@cm_duty_date", FbDbType.Date).Value = arg_Array_Duty[4];

                dbCommandDuty.Parameters.Add("@cm_duty_church_id", FbDbType.Integer).Value = arg_Array_Duty[5];
                dbCommandDuty.Parameters.Add("@cm_duty_church", FbDbType.VarChar).Value = arg_Array_Duty[6];
                dbCommandDuty.Parameters.Add("@cm_duty_christ_id", FbDbType.Integer).Value = arg_Array_Duty[7];
                dbCommandDuty.Parameters.Add("@cm_duty_christ", FbDbType.VarChar).Value = arg_Array_Duty[8];
                dbCommandDuty.Parameters.Add("@cm_seq", FbDbType.BigInt).Value = argCmSeq;
            }

            // Add Command
            foreach (DataRowView dRow in argDt.DefaultView)
            {
                FbCommand dbCommand_add = sqlConn.CreateCommand();
                dbCommandList.Add(dbCommand_add);
                dbCommand_add.CommandText = @" insert into christ_duty (cd_sort, cd_cm_fk, cd_fk, cd_sub_fk, cd_date, cd_out_date, cd_place, cd_host, cd_deleted, cd_reg_date, cd_reg_admin, cd_mod_date, cd_mod_admin)
                                        values (@cd_sort, @cd_cm_fk, @cd_fk, @cd_sub_fk, @cd_date, @cd_out_date, @cd_place, @cd_host, @cd_deleted, @cd_reg_date, @cd_reg_admin, @cd_mod_date, @cd_mod_admin) ";
                dbCommand_add.Parameters.Add("@cd_sort", FbDbType.Integer).Value = dRow["cd_sort"];
                // The member key for each insert comes from the row, not from argCmSeq. Rows must
                // carry the same member key for fChristDuty_Select to find them again.
                dbCommand_add.Parameters.Add("@cd_cm_fk", FbDbType.BigInt).Value = dRow["cd_cm_fk"];
                dbCommand_add.Parameters.Add("@cd_fk", FbDbType.Integer).Value = dRow["cd_fk"];
                dbCommand_add.Parameters.Add("@cd_sub_fk", FbDbType.Integer).Value = dRow["cd_sub_fk"];
                dbCommand_add.Parameters.Add("@cd_date", FbDbType.Date).Value = dRow["cd_date"];
                dbCommand_add.Parameters.Add("@cd_out_date", FbDbType.Date).Value = dRow["cd_out_date"];
                dbCommand_add.Parameters.Add("@cd_place", FbDbType.VarChar).Value = dRow["cd_place"];
                dbCommand_add.Parameters.Add("@cd_host", FbDbType.VarChar).Value = dRow["cd_host"];
                dbCommand_add.Parameters.Add("@cd_deleted", FbDbType.Boolean).Value = dRow["cd_deleted"];
                dbCommand_add.Parameters.Add("@cd_reg_date", FbDbType.TimeStamp).Value = dRow["cd_reg_date"];
                dbCommand_add.Parameters.Add("@cd_mod_date", FbDbType.TimeStamp).Value = dRow["cd_mod_date"];
                dbCommand_add.Parameters.Add("@cd_reg_admin", FbDbType.VarChar).Value = dRow["cd_reg_admin"];
                dbCommand_add.Parameters.Add("@cd_mod_admin", FbDbType.VarChar).Value = dRow["cd_mod_admin"];
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConn, this.dbConDataHelper.databaseServerType);     // SqlConnection 을 Open 한다.
                // The transaction is opened with ReadCommitted isolation. The delete, the optional
                // member update and all inserts commit or roll back together.
                FbTransaction sqlTrans = sqlConn.BeginTransaction(IsolationLevel.ReadCommitted); // Transaction Start
                if (arg_Array_Duty != null) { dbCommandDuty.Transaction = sqlTrans; }
                dbCommand.Transaction = sqlTrans;
                foreach (FbCommand dbCom in dbCommandList)
                {
                    dbCom.Transaction = sqlTrans;
                }
                //	Execute the Query
                try
                {
                    // The delete's count is not checked, so a member with no stored duties is
                    // fine.
                    dbCommand.ExecuteNonQuery();
                    if (dbCommandDuty != null)
                    {
                        // The member update must affect at least one christ_member row. Otherwise
                        // the deletes and inserts are rolled back.
                        int iResultDuty = dbCommandDuty.ExecuteNonQuery();
                        if (iResultDuty < 1)
                        {
                            throw new Exception("수정에 실패하였습니다.");
                        }
                    }
                    foreach (FbCommand dbCom in dbCommandList)
                    {
                        // Each insert must report at least one affected row. Any failure rolls
                        // back the whole replacement, including the delete.
                        int iResult = dbCom.ExecuteNonQuery();
                        if (iResult < 1)
                        {
                            throw new Exception("수정에 실패하였습니다.");
                        }
                    }
                    // The method returns true only after the commit. Every failure path throws
                    // instead of returning false.
                    sqlTrans.Commit();
                    blistResult = true;
                }
                catch (Exception ex)
                {
                    sqlTrans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (dbCommand != null)
                {
                    dbCommand.Dispose();
                    dbCommand = null;
                }
                if (sqlConn != null)
                {
                    if (sqlConn.State != ConnectionState.Closed) { sqlConn.Close(); }
                    sqlConn.Dispose();
                    sqlConn = null;
                }
            }
            return blistResult;
        }
        #endregion
    }
}
