/*
 * Reads and writes administrator accounts and their per-code permission rows in a Firebird
 * database, through the FirebirdSql ADO.NET provider. Each operation takes a fresh connection from
 * the stored DbConnectorHelper and opens it. It runs its statements in one transaction, then
 * disposes the command and connection in finally. SQL text is built by string concatenation: admin
 * IDs and most other values have apostrophes stripped, and passwords have them doubled. Reads fill
 * caller-supplied DataTable or DataRow objects that need a column for each permission code, and
 * writes expect that same row shape. Failures roll back and come back as exceptions, most of them
 * wrapped with a database-settings message prefix.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager.Library
{
    /// <summary>
    /// Keeps one connector, and every query method asks it for a new connection per call. Swapping
    /// the connector through DbConDataHelper therefore takes effect on the next call, with no
    /// reconnect step.
    /// </summary>
    internal class DbCmdHelper_Manager
    {
        /// <summary>
        /// 기본적인 SQL데이터 설정
        /// </summary>
        private DbConnectorHelper dbConDataHelper = null;

        #region DB상태를 관리하는 메소드

        /// <summary>
        /// 기본적인 SQL데이터 설정
        /// </summary>
        /// <param name="argSystemDbConHelper">SYSTEM DB 관련 정보를 가지고 있는 클래스</param>
        public DbCmdHelper_Manager(DbConnectorHelper argSystemDbConHelper)
        {
            // With only one helper given, the system helper itself becomes the connector for all
            // data queries.
            this.dbConDataHelper = argSystemDbConHelper;
        }

        /// <summary>
        /// 기본적인 SQL데이터 설정
        /// </summary>
        /// <param name="argSystemDbConHelper">SYSTEM DB 관련 정보를 가지고 있는 클래스</param>
        /// <param name="argDataDbConHelper">DATA DB 관련 정보를 가지고 있는 클래스</param>
        public DbCmdHelper_Manager(DbConnectorHelper argSystemDbConHelper, DbConnectorHelper argDataDbConHelper)
        {
            // Only the data helper is kept. The system helper argument is accepted but not stored.
            this.dbConDataHelper = argDataDbConHelper;
        }

        /// <summary>
        /// Replacing this affects every later call, because each method reads the field when it
        /// opens its connection.
        /// </summary>
        protected internal DbConnectorHelper DbConDataHelper
        {
            get
            {
                return dbConDataHelper;
            }
            set
            {
                dbConDataHelper = value;
            }
        }

        // 파이어버드 DB의 커넥션을 얻는 메소드
        protected internal IDbConnection fCmsGetFbConnection()
        {
            // Returns whatever the helper's fGetSqlConnion yields, without opening or disposing
            // it, so the caller owns the connection's lifetime.
            return this.dbConDataHelper.fGetSqlConnion();
        }

        #endregion DB상태를 관리하는 메소드

        #region 관리자 관리

        /// <summary>관리자 조회</summary>
        /// <param name="argTable_M"> 호출한 곳에서 데이터베이스를 정리해줌 </param>
        /// <param name="arg_AdmID"> 관리자 아이디값을 가지고 있음, 조회에서는 전체 조회를 하기 때문에 null 값을 보내면됨 </param>
        /// <returns></returns>
        protected internal int fManager_Select(DataTable argTable_M, string arg_AdmID)
        {
            // Multi-row mode: a null ID selects all administrators, and each result row is
            // appended to argTable_M.
            int returnValue = fManager_Select(true, argTable_M, arg_AdmID, null);
            return returnValue;
        }

        /// <summary>관리자 조회</summary>
        /// <param name="argRow_M"> 조회한 데이터를 담을 datarow </param>
        /// <param name="arg_AdmID"> 관리자 아이디값을 가지고 있음 </param>
        /// <returns></returns>
        protected internal int fManager_Select(DataRow argRow_M, string arg_AdmID)
        {
            // Single-row mode: the read values are written into argRow_M itself, and no new row is
            // created.
            int returnValue = fManager_Select(false, null, arg_AdmID, argRow_M);
            return returnValue;
        }

        /// <summary>관리자 조회</summary>
        /// <param name="argIsMulti"> 여러 건을 테이블에 담을지 여부 </param>
        /// <param name="argTable_M"> 호출한 곳에서 데이터베이스를 정리해줌 </param>
        /// <param name="arg_AdmID"> 관리자 아이디값을 가지고 있음, 조회에서는 전체 조회를 하기 때문에 null 값을 보내면됨 </param>
        /// <param name="argRow_M"> 조회한 데이터를 담을 datarow </param>
        /// <returns></returns>
        private int fManager_Select(bool argIsMulti, DataTable argTable_M, string arg_AdmID, DataRow argRow_M)
        {
            // Validates the target for the chosen mode before any connection is opened, so a bad
            // call fails without touching the database.
            if (argIsMulti)
            {
                if (argTable_M == null)
                {
                    throw new Exception("데이터가 잘못되었습니다. 다시 시도하여 주세요[100]");
                }
            }
            else
            {
                if (argRow_M == null)
                {
                    throw new Exception("데이터가 잘못되었습니다. 다시 시도하여 주세요[106]");
                }
            }

            // Set to 1 only after the first transaction commits. Every failure throws instead, so
            // a normal return always yields 1.
            int returnValue = -1;

            StringBuilder sql = new StringBuilder();
            // The LEFT OUTER JOIN keeps administrators with no linked CHRIST_MEMBER row, and for
            // them the CM columns come back as DBNull.
            sql.Append(" SELECT AM.AM_ID, AM.AM_AG_ID, AM.AM_PWD, AM.AM_RE_PWD, AM.AM_COMMENT, AM.AM_CM_SEQ, AM.AM_LAST_LOGIN, AM.AM_LAST_LOGOUT, AM.AM_LEVEL, AM.AM_SORT_NO, AM.AM_REGISTER_DATETIME, AM.AM_MODY_DATETIME, AM.AM_IS_DELETED, AM.AM_IS_SYSTEM, AM.AM_IS_USED, AM.AM_REG_ADMIN, AM.AM_MOD_ADMIN, AM.AM_ADDON_VAR1, AM.AM_ADDON_VAR2, AM.AM_ADDON_VAR3, AM.AM_ADDON_VAR4, AM.AM_ADDON_VAR5, AM.AM_ADDON_INT1, AM.AM_ADDON_INT2, AM.AM_ADDON_BIG1, AM.AM_ADDON_BIG2, AM.AM_ADDON_BOL1, AM.AM_ADDON_BOL2, AM.AM_ADDON_BOL3 ");
            sql.Append(" ,CM.CM_CODE, CM.CM_NAME, CM.CM_TEL_NO, CM_HP_NO_F, CM.CM_HP_NO_M, CM.CM_HP_NO_L, CM.CM_DUTY_TXT, CM.CM_ADDRESS, CM.CM_STREET, CM.CM_ADD_VAR1 ");
            sql.Append(" FROM ADMIN_MEMBER AM LEFT OUTER JOIN CHRIST_MEMBER CM ON (AM.AM_CM_SEQ = CM.CM_SEQ) ");
            // With an ID, the filter uses the trimmed ID with apostrophes removed. For example, "
            // kim'a " becomes kim a with no quote, shown here as kima.
            if (arg_AdmID != null)
            {
                sql.Append(" WHERE AM.AM_ID = '" + arg_AdmID.Trim().Replace("'", "") + "' ");
            }
            sql.Append(" ORDER BY AM.AM_SORT_NO, AM.AM_ID ");

            // The `as` cast yields null if the helper returns a non-Firebird connection, and
            // CreateCommand would then throw a NullReferenceException before the try block.
            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql.ToString();

            try
            {
                // This phase opens through CommUtility with the configured server type. The
                // permission phase further down calls Open directly.
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);

                // The read runs inside an explicit transaction that is committed after the loop
                // and rolled back on any error.
                FbTransaction tran = con.BeginTransaction();
                cmd.Transaction = tran;
                try
                {
                    FbDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        DataRow drM;
                        // In single-row mode every result row is written into the same argRow_M,
                        // so if several rows match, the last one read is what remains.
                        if (argIsMulti)
                        {
                            drM = argTable_M.NewRow();
                        }
                        else
                        {
                            drM = argRow_M;
                        }
                        // GRID_CHECKED is a UI-only column, reset to false on every load.
                        drM["GRID_CHECKED"] = false;
                        drM["AM_ID"] = dr["AM_ID"];
                        drM["AM_AG_ID"] = dr["AM_AG_ID"];
                        // The caller sees AM_PWD filled from AM_RE_PWD, not from the stored
                        // AM_PWD. Doubled apostrophes are turned back into single ones, so a
                        // stored ab''c shows as ab'c.
                        if (dr["AM_RE_PWD"] == null || dr["AM_RE_PWD"] == DBNull.Value)
                        {
                            drM["AM_PWD"] = dr["AM_RE_PWD"];
                        }
                        else
                        {
                            drM["AM_PWD"] = dr["AM_RE_PWD"].ToString().Replace("''", "'");
                        }
                        drM["CM_CODE"] = dr["CM_CODE"];
                        drM["CM_NAME"] = dr["CM_NAME"];
                        // The result columns are renamed for the grid: CM_DUTY_TXT becomes CM_DUTY
                        // and CM_ADD_VAR1 becomes CM_DEPART.
                        drM["CM_DUTY"] = dr["CM_DUTY_TXT"];
                        drM["CM_DEPART"] = dr["CM_ADD_VAR1"];

                        {
                            string tTel = "";
                            // The three mobile-number parts are joined with dashes. ToString on
                            // DBNull gives an empty string, so missing parts leave empty slots
                            // such as "010--".
                            tTel = dr["CM_HP_NO_F"].ToString() + "-" + dr["CM_HP_NO_M"].ToString() + "-" + dr["CM_HP_NO_L"].ToString();

                            // The fallback to CM_TEL_NO happens only when every part is blank.
                            // "--" with dashes removed is empty, so the fallback is used. "010--"
                            // is not empty, so it is kept as is.
                            if (string.IsNullOrWhiteSpace(tTel.Trim().Replace("-", "")))
                            {
                                drM["CM_TEL"] = dr["CM_TEL_NO"].ToString();
                            }
                            else
                            {
                                drM["CM_TEL"] = tTel;
                            }
                        }

                        // Address and street are joined with a single space. When both are DBNull,
                        // the result is a lone space, not null.
                        drM["CM_ADDRESS"] = dr["CM_ADDRESS"].ToString() + " " + dr["CM_STREET"].ToString();

                        drM["AM_COMMENT"] = dr["AM_COMMENT"];
                        drM["AM_CM_SEQ"] = dr["AM_CM_SEQ"];
                        drM["AM_LAST_LOGIN"] = dr["AM_LAST_LOGIN"];
                        drM["AM_LAST_LOGOUT"] = dr["AM_LAST_LOGOUT"];
                        drM["AM_LEVEL"] = dr["AM_LEVEL"];
                        drM["AM_SORT_NO"] = dr["AM_SORT_NO"];
                        drM["AM_REGISTER_DATETIME"] = dr["AM_REGISTER_DATETIME"];
                        drM["AM_MODY_DATETIME"] = dr["AM_MODY_DATETIME"];
                        drM["AM_IS_DELETED"] = dr["AM_IS_DELETED"];
                        drM["AM_IS_SYSTEM"] = dr["AM_IS_SYSTEM"];
                        drM["AM_IS_USED"] = dr["AM_IS_USED"];
                        drM["AM_REG_ADMIN"] = dr["AM_REG_ADMIN"];
                        drM["AM_MOD_ADMIN"] = dr["AM_MOD_ADMIN"];
                        drM["AM_ADDON_VAR1"] = dr["AM_ADDON_VAR1"];
                        drM["AM_ADDON_VAR2"] = dr["AM_ADDON_VAR2"];
                        drM["AM_ADDON_VAR3"] = dr["AM_ADDON_VAR3"];
                        drM["AM_ADDON_VAR4"] = dr["AM_ADDON_VAR4"];
                        drM["AM_ADDON_VAR5"] = dr["AM_ADDON_VAR5"];
                        drM["AM_ADDON_INT1"] = dr["AM_ADDON_INT1"];
                        drM["AM_ADDON_INT2"] = dr["AM_ADDON_INT2"];
                        drM["AM_ADDON_BIG1"] = dr["AM_ADDON_BIG1"];
                        drM["AM_ADDON_BIG2"] = dr["AM_ADDON_BIG2"];
                        drM["AM_ADDON_BOL1"] = dr["AM_ADDON_BOL1"];
                        drM["AM_ADDON_BOL2"] = dr["AM_ADDON_BOL2"];
                        drM["AM_ADDON_BOL3"] = dr["AM_ADDON_BOL3"];
                        // Only multi mode adds the row to the table, because the single-mode row
                        // already belongs to the caller.
                        if (argIsMulti)
                        {
                            argTable_M.Rows.Add(drM);
                        }
                    }
                    // The commit happens before the reader is closed. Closing only runs if the
                    // reader is still open.
                    tran.Commit();
                    returnValue = 1;
                    if (!dr.IsClosed)
                    {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }
                }
                catch (Exception ex)
                {
                    // Rolls back and rethrows to the outer catch, which adds the database-settings
                    // prefix to the message.
                    tran.Rollback();
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                string tMsg = "데이타베이스 설정이 잘못되었습니다.\n" + ex.Message;
                throw new Exception(tMsg, ex);
            }
            finally
            {
                // The first connection is fully closed here, before permissions are loaded on a
                // second, separate connection.
                cmd.Dispose();
                cmd = null;
                con.Close();
                con.Dispose();
                con = null;
            }

            // A scratch typed table is created so that the permission pass can enumerate rows
            // through DefaultView in both modes.
            DataTable tTable = new DsManager.ADMIN_MEMBERDataTable();
            if (argIsMulti)
            {
                tTable = argTable_M;
                // When no administrators were found, it returns 1 right away and skips the
                // permission query entirely.
                if (tTable.Rows.Count < 1)
                {
                    return returnValue;
                }
            }
            else
            {
                // A single row that already belongs to a table is enumerated through that table's
                // DefaultView. That visits every visible row of the table, not only argRow_M.
                if (argRow_M.Table != null)
                {
                    tTable = argRow_M.Table;
                }
                // A detached row is added to the scratch table so that DefaultView can reach it.
                if (argRow_M.Table == null)
                {
                    tTable.Rows.Add(argRow_M);
                }
            }

            // Phase two: one reusable command runs one ADMIN_PERMISSION query per administrator,
            // all in a single transaction.
            FbConnection con2 = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd2 = con2.CreateCommand();
            cmd2.CommandType = CommandType.Text;
            try
            {
                con2.Open();
                FbTransaction tran2 = con2.BeginTransaction();
                cmd2.Transaction = tran2;
                try
                {
                    foreach (DataRowView rowView in tTable.DefaultView)
                    {
                        DataRow drM = rowView.Row;

                        // Every row must have a usable AM_ID. One missing ID aborts the whole
                        // pass, and the transaction is rolled back.
                        if (drM["AM_ID"] == null || drM["AM_ID"] == DBNull.Value || string.IsNullOrWhiteSpace(drM["AM_ID"].ToString().Trim().Replace("'", "")))
                        {
                            throw new Exception("아이디가 없는 관리자가 있습니다. 데이터를 확인하여 주세요.");
                        }
                        string tAdminId = drM["AM_ID"].ToString();
                        // Here the ID has its apostrophes doubled, not removed as in the first
                        // query, so an ID containing a quote is matched literally.
                        string sql2 = string.Format("SELECT AMP_CODE, AMP_AM_ID, AMP_AMG_ID, AMP_G_ALLOW, AMP_G_ALLOW_SUB, AMP_G_ALLOW_DSUB, AMP_SORT_NO, AMP_REGISTER_DATETIME, AMP_MODY_DATETIME, AMP_REG_ADMIN, AMP_MOD_ADMIN FROM ADMIN_PERMISSION WHERE AMP_AM_ID = '{0}' ", tAdminId.Replace("'", "''"));

                        cmd2.CommandText = sql2;

                        // A new reader is opened on the same command for each administrator. It
                        // must be closed before the next iteration reuses cmd2.
                        FbDataReader dr2 = cmd2.ExecuteReader(CommandBehavior.Default);
                        while (dr2.Read())
                        {
                            // AMP_CODE is used as a column name on the administrator row. A blank
                            // code throws, and a code with no matching column makes the DataRow
                            // indexer throw as well.
                            if (dr2["AMP_CODE"] == null || dr2["AMP_CODE"] == DBNull.Value || string.IsNullOrWhiteSpace(dr2["AMP_CODE"].ToString().Trim().Replace("'", "")))
                            {
                                throw new Exception("권한코드가 없는 데이터가 있습니다.");
                            }
                            // Only the exact string "1" grants access. Null, blank or any other
                            // value, such as "0" or "true", stores false.
                            if (dr2["AMP_G_ALLOW"] == null || dr2["AMP_G_ALLOW"] == DBNull.Value || string.IsNullOrWhiteSpace(dr2["AMP_G_ALLOW"].ToString()))
                            {
                                drM[dr2["AMP_CODE"].ToString()] = false;
                            }
                            else
                            {
                                if (dr2["AMP_G_ALLOW"].ToString() == "1")
                                {
                                    drM[dr2["AMP_CODE"].ToString()] = true;
                                }
                                else
                                {
                                    drM[dr2["AMP_CODE"].ToString()] = false;
                                }
                            }
                        }
                        // This close is required before the loop runs cmd2 again for the next
                        // administrator.
                        dr2.Close();
                    }
                    tran2.Commit();
                }
                catch (Exception ex)
                {
                    // A failure in the permission pass rolls back and is rethrown. The
                    // administrator fields filled in phase one stay in the caller's table.
                    tran2.Rollback();
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                // The message gets the same database-settings prefix as phase one, so callers
                // cannot tell from it which phase failed.
                string tMsg = "데이타베이스 설정이 잘못되었습니다.\n" + ex.Message;
                throw new Exception(tMsg, ex);
            }
            finally
            {
                cmd2.Dispose();
                cmd2 = null;

                con2.Close();
                con2.Dispose();
                con2 = null;
            }
            return returnValue;
        }

        /// <summary>
        /// 아이디를 확인하여 주는 메소드
        /// </summary>
        /// <param name="argAmID"></param>
        /// <returns></returns>
        protected internal Boolean fManager_IsID_Select(string argAmID)
        {
            // A null ID, an empty ID, or one made only of whitespace or apostrophes is rejected
            // before any query runs.
            if (argAmID == null || string.IsNullOrWhiteSpace(argAmID.Trim().Replace("'", "")))
            {
                throw new Exception("관리자의 아이디가 입력되지 않았습니다.");
            }
            // Apostrophes are stripped, not escaped, so the check for o'neil actually looks up
            // oneil.
            argAmID = argAmID.Trim().Replace("'", "");

            StringBuilder sql = new StringBuilder();
            sql.Append(" SELECT AM_ID");
            sql.Append(" FROM ADMIN_MEMBER ");
            sql.Append(string.Format(" WHERE AM_ID = '{0}'", argAmID.ToString()));

            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql.ToString();

            Boolean returnValue = false;
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);
                FbTransaction tran = con.BeginTransaction();
                cmd.Transaction = tran;
                try
                {
                    object tValue = null;
                    // ExecuteScalar returns the first column of the first row, or null when no row
                    // matches.
                    tValue = cmd.ExecuteScalar();
                    tran.Commit();
                    // A non-blank AM_ID means the account exists. It returns false on no match.
                    if (tValue == null || string.IsNullOrWhiteSpace(tValue.ToString()))
                    {
                        returnValue = false;
                    }
                    else
                    {
                        returnValue = true;
                    }
                }
                catch (Exception ex)
                {
                    // The inner error keeps its own message here, and the outer catch then adds
                    // the database-settings prefix.
                    tran.Rollback();
                    string tMsg = ex.Message;
                    throw new Exception(tMsg, ex);
                }
            }
            catch (Exception ex)
            {
                string tMsg = "데이타베이스 설정이 잘못되었습니다.\n" + ex.Message;
                throw new Exception(tMsg, ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
                if (con != null)
                {
                    // The connection is closed only if it was opened, because opening itself may
                    // be the step that failed.
                    if (con.State != ConnectionState.Closed)
                    {
                        con.Close();
                    }
                    con.Dispose();
                    con = null;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// 사용자의 아이디와 비번을 확인하여주는 메소드
        /// </summary>
        /// <param name="argAmID"></param>
        /// <param name="argPassword"></param>
        /// <returns></returns>
        protected internal Boolean fManager_IsPwd_Select(string argAmID, string argPassword)
        {
            // Login-style check: it adds AM_IS_DELETED = 0 and AM_IS_USED = 1, so deleted or
            // disabled accounts never match.
            return this.fManager_IsPwd_Select(argAmID, argPassword, false, true);
        }

        /// <summary>
        /// 사용자의 아이디와 비번을 확인하여주는 메소드
        /// </summary>
        /// <param name="argAmID">관리자 아이디</param>
        /// <param name="argPassword">비밀번호</param>
        /// <param name="argIsDeleted">비번확인할 때 삭제여부</param>
        /// <param name="argIsUsed">비번확인할 때 계정사용여부</param>
        /// <returns></returns>
        private Boolean fManager_IsPwd_Select(string argAmID, string argPassword, bool? argIsDeleted, bool? argIsUsed)
        {
            // ID validation matches fManager_IsID_Select. The password is only checked for null or
            // empty, so whitespace passwords are allowed.
            if (argAmID == null || string.IsNullOrWhiteSpace(argAmID.Trim().Replace("'", "")))
            {
                throw new Exception("사용자의 아이디가 입력되지 않았습니다.");
            }
            if (argPassword == null || string.IsNullOrEmpty(argPassword))
            {
                throw new Exception("사용자의 암호가 입력되지 않았습니다.");
            }
            // The ID loses its apostrophes, while the password below has them doubled, so it is
            // compared exactly as given.
            argAmID = argAmID.Trim().Replace("'", "");

            StringBuilder sql = new StringBuilder();
            sql.Append(" SELECT AM_ID");
            sql.Append(" FROM ADMIN_MEMBER ");
            // argPassword is compared as given with AM_PWD. fManager_Insert and fManager_Update
            // store the CommUtility.fConvertSHA_5 result in that column, so a caller must pass
            // that converted form to get a match.
            sql.Append(string.Format(" WHERE AM_ID = '{0}' AND AM_PWD = '{1}'", argAmID, argPassword.Replace("'", "''")));
            // A null flag adds no condition. true adds "= 1" and false adds "= 0".
            if (argIsDeleted != null)
            {
                if ((bool)argIsDeleted && argIsDeleted != null)
                {
                    sql.Append(" AND AM_IS_DELETED = 1 ");
                }
                else
                {
                    sql.Append(" AND AM_IS_DELETED = 0 ");
                }
            }
            if (argIsUsed != null)
            {
                if ((bool)argIsUsed && argIsUsed != null)
                {
                    sql.Append(" AND AM_IS_USED = 1 ");
                }
                else
                {
                    sql.Append(" AND AM_IS_USED = 0 ");
                }
            }

            // This uses the same connection, transaction and cleanup pattern as
            // fManager_IsID_Select.
            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql.ToString();

            Boolean returnValue = false;
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);
                FbTransaction tran = con.BeginTransaction();
                cmd.Transaction = tran;
                try
                {
                    object tValue = null;
                    tValue = cmd.ExecuteScalar();
                    tran.Commit();
                    // Any returned AM_ID counts as a match. No row, or a blank value, gives false.
                    if (tValue == null || string.IsNullOrWhiteSpace(tValue.ToString()))
                    {
                        returnValue = false;
                    }
                    else
                    {
                        returnValue = true;
                    }
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    string tMsg = ex.Message;
                    throw new Exception(tMsg, ex);
                }
            }
            catch (Exception ex)
            {
                string tMsg = "데이타베이스 설정이 잘못되었습니다.\n" + ex.Message;
                throw new Exception(tMsg, ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
                if (con != null)
                {
                    if (con.State != ConnectionState.Closed)
                    {
                        con.Close();
                    }
                    con.Dispose();
                    con = null;
                }
            }
            return returnValue;
        }

        /// <summary>관리자의 사용상태 수정</summary>
        /// <param name="argAdmID">변경할 아이디</param>
        /// <param name="argIsUsed">변경할 상태</param>
        /// <returns>결과처리</returns>
        protected internal int fManager_UsedUpdate(string argAdmID, Boolean argIsUsed)
        {
            // Rejects an ID that is blank once apostrophes are removed, for example a bare "'".
            if (argAdmID == null || string.IsNullOrWhiteSpace(argAdmID.Trim().Replace("'", "")))
            {
                throw new Exception("삭제할 관리자의 아이디가 없습니다.");
            }
            argAdmID = argAdmID.Trim().Replace("'", "");

            int returnValue = -1;
            StringBuilder sql1 = new StringBuilder();
            StringBuilder sql2 = new StringBuilder();

            // The flag is rendered as a literal 1 or 0 in both UPDATE statements.
            string tUsed = "";
            if (argIsUsed)
            {
                tUsed = "1";
            }
            else
            {
                tUsed = "0";
            }
            // The account and all its permission rows are updated with the same flag, so their
            // AM_IS_USED and AMP_IS_USED values stay aligned.
            sql1.Append(string.Format(" UPDATE ADMIN_MEMBER SET AM_IS_USED = {0} WHERE (AM_ID = '{1}')", tUsed, argAdmID));
            sql2.Append(string.Format(" UPDATE ADMIN_PERMISSION SET AMP_IS_USED = {0} WHERE (AMP_AM_ID = '{1}')", tUsed, argAdmID));

            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd1 = con.CreateCommand();
            FbCommand cmd2 = con.CreateCommand();
            cmd1.CommandType = CommandType.Text;
            cmd1.CommandText = sql1.ToString();

            cmd2.CommandType = CommandType.Text;
            cmd2.CommandText = sql2.ToString();
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);
                // Both updates share one transaction, so either both tables change or neither
                // does.
                FbTransaction tran = con.BeginTransaction();
                cmd1.Transaction = tran;
                cmd2.Transaction = tran;

                try
                {
                    // Affected-row counts are ignored, so an unknown ID still commits and returns
                    // 1.
                    cmd1.ExecuteNonQuery();
                    cmd2.ExecuteNonQuery();
                    tran.Commit();
                    returnValue = 1;
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    string tMsg = ex.Message;
                    throw new Exception(tMsg, ex);
                }
            }
            catch (Exception ex)
            {
                string tMsg = "데이타베이스 설정이 잘못되었습니다.\n" + ex.Message;
                throw new Exception(tMsg, ex);
            }
            finally
            {
                if (cmd1 != null)
                {
                    cmd1.Dispose();
                    cmd1 = null;
                }
                if (cmd2 != null)
                {
                    cmd2.Dispose();
                    cmd2 = null;
                }
                if (con != null)
                {
                    if (con.State != ConnectionState.Closed)
                    {
                        con.Close();
                    }
                    con.Dispose();
                    con = null;
                }
            }
            return returnValue;
        }

        /// <summary>관리자 삭제</summary>
        /// <param name="argAdmID">삭제할 아이디</param>
        /// <param name="argIsDeleted">삭제여부</param>
        /// <param name="argIsRealDelete">실제로 데이터에서 삭제할 건지 설정여부</param>
        /// <returns>결과처리</returns>
        protected internal int fManager_DeletedUpdate(string argAdmID, Boolean argIsDeleted, Boolean argIsRealDelete)
        {
            // The same ID validation and apostrophe stripping as fManager_UsedUpdate.
            if (argAdmID == null || string.IsNullOrWhiteSpace(argAdmID.Trim().Replace("'", "")))
            {
                throw new Exception("삭제할 관리자의 아이디가 없습니다.");
            }
            argAdmID = argAdmID.Trim().Replace("'", "");

            int returnValue = -1;
            StringBuilder sql1 = new StringBuilder();
            StringBuilder sql2 = new StringBuilder();

            string tIsDeleted = "";
            if (argIsDeleted)
            {
                tIsDeleted = "1";
            }
            else
            {
                tIsDeleted = "0";
            }

            // Soft delete sets the flag on both tables. argIsRealDelete instead removes the rows,
            // and then argIsDeleted is ignored.
            if (!argIsRealDelete)
            {
                sql1.Append(string.Format(" UPDATE ADMIN_MEMBER SET AM_IS_DELETED = {0} WHERE (AM_ID = '{1}')", tIsDeleted, argAdmID));
                sql2.Append(string.Format(" UPDATE ADMIN_PERMISSION SET AMP_IS_DELETED = {0} WHERE (AMP_AM_ID = '{1}')", tIsDeleted, argAdmID));
            }
            else
            {
                // The member row is deleted before its permission rows, inside one transaction.
                sql1.Append(string.Format(" DELETE FROM ADMIN_MEMBER WHERE (AM_ID = '{0}') ", argAdmID));
                sql2.Append(string.Format(" DELETE FROM ADMIN_PERMISSION WHERE (AMP_AM_ID = '{0}') ", argAdmID));
            }

            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd1 = con.CreateCommand();
            FbCommand cmd2 = con.CreateCommand();
            cmd1.CommandType = CommandType.Text;
            cmd1.CommandText = sql1.ToString();

            cmd2.CommandType = CommandType.Text;
            cmd2.CommandText = sql2.ToString();
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);
                // Both statements share one transaction, so a failure in the second also undoes
                // the first.
                FbTransaction tran = con.BeginTransaction();
                cmd1.Transaction = tran;
                cmd2.Transaction = tran;

                try
                {
                    // As in fManager_UsedUpdate, zero affected rows is not an error, so 1 means no
                    // exception occurred, not that a row existed.
                    cmd1.ExecuteNonQuery();
                    cmd2.ExecuteNonQuery();
                    tran.Commit();
                    returnValue = 1;
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    string tMsg = ex.Message;
                    throw new Exception(tMsg, ex);
                }
            }
            catch (Exception ex)
            {
                string tMsg = "데이타베이스 설정이 잘못되었습니다.\n" + ex.Message;
                throw new Exception(tMsg, ex);
            }
            finally
            {
                if (cmd1 != null)
                {
                    cmd1.Dispose();
                    cmd1 = null;
                }
                if (cmd2 != null)
                {
                    cmd2.Dispose();
                    cmd2 = null;
                }
                if (con != null)
                {
                    if (con.State != ConnectionState.Closed)
                    {
                        con.Close();
                    }
                    con.Dispose();
                    con = null;
                }
            }
            return returnValue;
        }

        /// <summary>관리자 입력</summary>
        /// <param name="argDrManager">입력할  datarow값</param>
        /// <returns>-1:DB에러, 1이상은 insert가 잘 되었다는 뜻</returns>
        protected internal int fManager_Insert(DataRow argDrManager)
        {
            // Inserts one ADMIN_MEMBER row plus one ADMIN_PERMISSION row for each code in
            // AdminPermissionDefine, all within a single transaction.
            if (argDrManager == null)
            {
                throw new Exception("데이터가 잘못되었습니다. 다시 시도하여 주세요[523]");
            }

            // 입력할 데이터
            string tAmID = "";                      // 관리자 아이디
            string pPassword = "";                  // 비밀번호
            string tPassword = "";                  // 비밀번호
            string tAmAgId = "";                    // 관리자 그룹 아이디

            // 아이디 확인
            tAmID = argDrManager["AM_ID"].ToString().Trim().Replace("'", "");
            // 비밀번호들
            pPassword = argDrManager["AM_PWD"].ToString();
            // Both variables start with the same plain text. tPassword is later replaced by its
            // converted form, and pPassword keeps the original.
            tPassword = argDrManager["AM_PWD"].ToString();
            // ToString on DBNull gives "", so a missing group ID takes the null branch below.
            tAmAgId = argDrManager["AM_AG_ID"].ToString().Trim().Replace("'", "");

            // Both an ID and a password are required. The password counts as blank if it is only
            // whitespace.
            if (string.IsNullOrWhiteSpace(tAmID) || string.IsNullOrWhiteSpace(pPassword))
            {
                throw new Exception("아이디 또는 비밀번호가 없습니다.[535]");
            }
            // tAmAgId becomes ready-to-embed SQL, either the bare keyword null or a quoted value,
            // for the permission INSERTs.
            if (tAmAgId == null || string.IsNullOrWhiteSpace(tAmAgId))
            {
                tAmAgId = "null";
            }
            else
            {
                tAmAgId = "'" + tAmAgId + "'";
            }

            // AM_PWD receives the CommUtility.fConvertSHA_5 output, and AM_RE_PWD below receives
            // the original text.
            tPassword = CommUtility.fConvertSHA_5(tPassword);

            StringBuilder sql_Chk_Id = new StringBuilder();
            sql_Chk_Id.Append(string.Format("SELECT AM_ID FROM ADMIN_MEMBER WHERE AM_ID = '{0}' ", tAmID));

            /// Sql를 Insert 해주는 구문
            StringBuilder tsql_Col = new StringBuilder();
            // Column and value lists are built in parallel, so each column append must be paired
            // with exactly one value append, in the same order.
            StringBuilder tsql_Val = new StringBuilder();
            string tsql_Ins = " INSERT INTO ADMIN_MEMBER ";
            string tsql_Vals = " VALUES ";
            string tsql_Sep = " ";

            // The first item uses a space separator. Every later item uses ", ".
            tsql_Col.Append(tsql_Sep + "AM_ID");
            tsql_Val.Append(string.Format("{0}'{1}'", tsql_Sep, tAmID));
            tsql_Sep = ", ";
            tsql_Col.Append(tsql_Sep + "AM_AG_ID");
            // AM_AG_ID is recomputed from the row here, with the same null-or-quoted rule as
            // tAmAgId.
            if (argDrManager["AM_AG_ID"] == null || argDrManager["AM_AG_ID"] == DBNull.Value ||
                string.IsNullOrWhiteSpace(argDrManager["AM_AG_ID"].ToString().Trim().Replace("'", "")))
                tsql_Val.Append(string.Format("{0}null", tsql_Sep));
            else
                tsql_Val.Append(string.Format("{0}'{1}'", tsql_Sep, argDrManager["AM_AG_ID"].ToString().Trim().Replace("'", "")));
            tsql_Col.Append(tsql_Sep + "AM_PWD");
            tsql_Val.Append(string.Format("{0}'{1}'", tsql_Sep, tPassword.Replace("'", "''")));
            // The plain text, with apostrophes doubled, goes into AM_RE_PWD. That column is what
            // fManager_Select shows back as AM_PWD.
            tsql_Col.Append(tsql_Sep + "AM_RE_PWD");
            tsql_Val.Append(string.Format("{0}'{1}'", tsql_Sep, pPassword.Replace("'", "''")));
            tsql_Col.Append(tsql_Sep + "AM_COMMENT");
            if (argDrManager["AM_COMMENT"] == null || argDrManager["AM_COMMENT"] == DBNull.Value ||
                string.IsNullOrWhiteSpace(argDrManager["AM_COMMENT"].ToString().Trim().Replace("'", "")))
                tsql_Val.Append(string.Format("{0}null", tsql_Sep));
            else
                tsql_Val.Append(string.Format("{0}'{1}'", tsql_Sep, argDrManager["AM_COMMENT"].ToString().Trim().Replace("'", "")));
            // AM_CM_SEQ is embedded without quotes, so a non-numeric value fails at the database,
            // not here.
            tsql_Col.Append(tsql_Sep + "AM_CM_SEQ");
            if (argDrManager["AM_CM_SEQ"] == null || argDrManager["AM_CM_SEQ"] == DBNull.Value ||
                string.IsNullOrWhiteSpace(argDrManager["AM_CM_SEQ"].ToString().Trim().Replace("'", "")))
                tsql_Val.Append(string.Format("{0}null", tsql_Sep));
            else
                tsql_Val.Append(string.Format("{0}{1}", tsql_Sep, argDrManager["AM_CM_SEQ"].ToString().Trim().Replace("'", "")));
            // Defaults when blank: AM_LEVEL 1011, AM_SORT_NO 1, AM_REG_ADMIN 0. Given values are
            // inserted unquoted.
            tsql_Col.Append(tsql_Sep + "AM_LEVEL");
            if (argDrManager["AM_LEVEL"] == null || argDrManager["AM_LEVEL"] == DBNull.Value ||
                string.IsNullOrWhiteSpace(argDrManager["AM_LEVEL"].ToString().Trim().Replace("'", "")))
                tsql_Val.Append(string.Format("{0}{1}", tsql_Sep, 1011));
            else
                tsql_Val.Append(string.Format("{0}{1}", tsql_Sep, argDrManager["AM_LEVEL"].ToString().Trim().Replace("'", "")));
            tsql_Col.Append(tsql_Sep + "AM_SORT_NO");
            if (argDrManager["AM_SORT_NO"] == null || argDrManager["AM_SORT_NO"] == DBNull.Value ||
                string.IsNullOrWhiteSpace(argDrManager["AM_SORT_NO"].ToString().Trim().Replace("'", "")))
                tsql_Val.Append(string.Format("{0}1", tsql_Sep));
            else
                tsql_Val.Append(string.Format("{0}{1}", tsql_Sep, argDrManager["AM_SORT_NO"].ToString().Trim().Replace("'", "")));
            tsql_Col.Append(tsql_Sep + "AM_REG_ADMIN");
            if (argDrManager["AM_REG_ADMIN"] == null || argDrManager["AM_REG_ADMIN"] == DBNull.Value ||
                string.IsNullOrWhiteSpace(argDrManager["AM_REG_ADMIN"].ToString().Trim().Replace("'", "")))
                tsql_Val.Append(string.Format("{0}0", tsql_Sep));
            else
                tsql_Val.Append(string.Format("{0}{1}", tsql_Sep, argDrManager["AM_REG_ADMIN"].ToString().Trim().Replace("'", "")));

            // One complete INSERT string per permission code, run in order after the member
            // insert.
            System.Collections.ArrayList groupSqlUpdate = new System.Collections.ArrayList();

            StringBuilder sql = new StringBuilder();
            string up_Sql = "";
            AdminPermissionDefine permissionWorker = new AdminPermissionDefine();
            // The row must have a column for every defined code. A missing column makes the
            // DataRow indexer throw before any database work.
            foreach (AdminPermissionDefineField permissionItem in permissionWorker.permissionList)
            {
                // A null or blank cell denies the code at all three levels.
                if (argDrManager[permissionItem.amp_Code] == null || argDrManager[permissionItem.amp_Code] == DBNull.Value ||
                    string.IsNullOrWhiteSpace(argDrManager[permissionItem.amp_Code].ToString()))
                {
                    permissionItem.is_Allow = false;
                    permissionItem.is_Allow_Sub = false;
                    permissionItem.is_Allow_DSub = false;
                }
                else
                {
                    // Boolean.Parse accepts only "True" or "False", case-insensitive and ignoring
                    // surrounding whitespace. "1" or "0" throw FormatException. All three levels
                    // get the same value.
                    permissionItem.is_Allow = Boolean.Parse(argDrManager[permissionItem.amp_Code].ToString());
                    permissionItem.is_Allow_Sub = Boolean.Parse(argDrManager[permissionItem.amp_Code].ToString());
                    permissionItem.is_Allow_DSub = Boolean.Parse(argDrManager[permissionItem.amp_Code].ToString());
                }
            }
            foreach (AdminPermissionDefineField permissionItem in permissionWorker.permissionList)
            {
                sql.Append(" INSERT INTO ADMIN_PERMISSION ");
                sql.Append(" ( AMP_TYPE, AMP_CODE, AMP_AM_ID, AMP_AMG_ID, AMP_G_ALLOW, AMP_G_ALLOW_SUB, AMP_G_ALLOW_DSUB, AMP_SORT_NO, AMP_REG_ADMIN ");
                sql.Append(" ) ");
                sql.Append(" VALUES ");
                // amp_Class goes into AMP_TYPE, and tAmAgId is embedded raw because it already
                // holds either null or a quoted value.
                sql.Append(string.Format(" ( '{0}', '{1}', '{2}', {3} ", permissionItem.amp_Class, permissionItem.amp_Code, tAmID, tAmAgId));
                // Flags become 1 or 0. AMP_SORT_NO is fixed at 1 and AMP_REG_ADMIN at 0 for every
                // permission row.
                sql.Append(string.Format(" , {0}, {1}, {2}, 1, 0", ((permissionItem.is_Allow == true) ? "1" : "0"), ((permissionItem.is_Allow_Sub == true) ? "1" : "0"), ((permissionItem.is_Allow_DSub == true) ? "1" : "0")));
                sql.Append(" )");
                up_Sql = sql.ToString();
                groupSqlUpdate.Add(up_Sql);
                sql.Clear();
            }

            // An empty permission list is treated as a failure, so every new administrator gets at
            // least one permission row.
            if (groupSqlUpdate.Count < 1)
            {
                throw new Exception("권한생성에 실패하였습니다. [736]");
            }

            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmdM = con.CreateCommand();
            cmdM.CommandType = CommandType.Text;
            FbCommand cmdS = con.CreateCommand();
            cmdS.CommandType = CommandType.Text;
            // Assembles " INSERT INTO ADMIN_MEMBER  ( AM_ID, ... )  VALUES  ( 'id', ... ) " from
            // the two parallel lists.
            cmdM.CommandText = string.Format("{0} ( {1} ) {2} ( {3} ) ", tsql_Ins, tsql_Col.ToString(), tsql_Vals, tsql_Val.ToString());
            // Blank for now. Each permission statement is loaded into this command inside the
            // loop.
            cmdS.CommandText = "";
            int return_Value = -1;
            int return_M_Value = -1;
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);
                FbTransaction tran = con.BeginTransaction();
                cmdM.Transaction = tran;
                cmdS.Transaction = tran;
                try
                {
                    // A duplicate AM_ID, if the table rejects it, surfaces here as a provider
                    // exception and rolls everything back.
                    return_M_Value = cmdM.ExecuteNonQuery();
                    if (return_M_Value < 0)
                    {
                        throw new Exception("사용자 추가에 실패하였습니다.[768]");
                    }
                    else
                    {
                        // Each permission INSERT must affect at least one row, otherwise the whole
                        // insert, member row included, is rolled back.
                        foreach (string sql_S_item in groupSqlUpdate)
                        {
                            cmdS.CommandText = sql_S_item;
                            return_Value = cmdS.ExecuteNonQuery();
                            if (return_Value < 1)
                            {
                                throw new Exception("권한 추가에 실패하였습니다.[776]");
                            }
                        }
                    }
                    // The commit happens only after the member row and every permission row
                    // succeed.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, errors are rethrown without the database-settings
                // prefix.
                throw ex;
            }
            finally
            {
                if (cmdM != null)
                {
                    cmdM.Dispose();
                    cmdM = null;
                }
                if (cmdS != null)
                {
                    cmdS.Dispose();
                    cmdS = null;
                }
                if (con != null)
                {
                    con.Close();
                    con.Dispose();
                    con = null;
                }
            }
            // Returns the affected count of the last permission INSERT, normally 1. -1 is never
            // returned, because failures throw.
            return return_Value;
        }

        /// <summary>관리자 수정</summary>
        /// <param name="argDrManager">수정할 데이터</param>
        /// <returns>성공여부</returns>
        protected internal bool fManager_Update(DataRow argDrManager)
        {
            // Rewrites the member's fields and one ADMIN_PERMISSION row per defined code, in one
            // transaction.
            if (argDrManager == null)
            {
                throw new Exception("데이터가 잘못되었습니다. 다시 시도하여 주세요[1200]");
            }

            // tDr is only an alias. The caller's row is read and never modified.
            DataRow tDr = argDrManager;

            // 업데이트 데이터
            string tAmID = "";                      // 관리자 아이디
            string pPassword = "";                  // 비밀번호
            string tPassword = "";                  // 확인 비밀번호
            string tAmAgId = "";                    // 관리자 그룹 아이디

            // 아이디 & 수정여부 확인
            tAmID = tDr["AM_ID"].ToString().Trim().Replace("'", "");

            // 비밀번호들
            pPassword = tDr["AM_PWD"].ToString();
            tPassword = tDr["AM_PWD"].ToString();
            tAmAgId = tDr["AM_AG_ID"].ToString().Trim().Replace("'", "");

            // Only the ID is required. A blank password means the stored password is left
            // unchanged.
            if (string.IsNullOrWhiteSpace(tAmID))
            {
                throw new Exception("아이디 또는 비밀번호가 없습니다.[535]");
            }

            /// Sql를 Update 해주는 구문
            string tsql_Update = " UPDATE ADMIN_MEMBER SET ";
            StringBuilder sql = new StringBuilder();
            StringBuilder sql_Where = new StringBuilder();
            string tsql_Sep = " ";

            sql_Where.Append(string.Format(" WHERE AM_ID = '{0}'", tAmID));
            // Password columns are written only when a new password is supplied, and this also
            // decides whether AM_AG_ID needs a leading comma.
            if (!string.IsNullOrWhiteSpace(pPassword))
            {
                // The converted form goes to AM_PWD and the plain text to AM_RE_PWD, matching what
                // fManager_Insert stores.
                sql.Append(string.Format("AM_PWD = '{1}'", tsql_Sep, CommUtility.fConvertSHA_5(pPassword).Replace("'", "''")));
                tsql_Sep = " , ";
                sql.Append(string.Format(",AM_RE_PWD = '{1}'", tsql_Sep, tPassword.Replace("'", "''")));
            }
            // Without a password this is the first assignment and is preceded by a space. With
            // one, it is preceded by " , ", giving "AM_PWD = ..., AM_RE_PWD = ... ,  AM_AG_ID =
            // ...".
            if (tAmAgId == null || string.IsNullOrWhiteSpace(tAmAgId))
                sql.Append(string.Format("{0} AM_AG_ID = null", tsql_Sep));    // 이 부분이 꼭 필요함. null처럼 쓸 수 없음.
            else
                sql.Append(string.Format("{0} AM_AG_ID = '{1}'", tsql_Sep, tAmAgId));
            // From here on every assignment is comma-prefixed, because at least AM_AG_ID has
            // already been written.
            tsql_Sep = " , ";

            if (tDr["AM_COMMENT"] == null || tDr["AM_COMMENT"] == DBNull.Value ||
                string.IsNullOrWhiteSpace(tDr["AM_COMMENT"].ToString().Replace("'", "")))
                sql.Append(string.Format("{0} AM_COMMENT = null", tsql_Sep));        // 이 부분이 꼭 필요함. null처럼 쓸 수 없음.
            else
                sql.Append(string.Format("{0} AM_COMMENT = '{1}'", tsql_Sep, tDr["AM_COMMENT"].ToString().Trim().Replace("'", "")));

            // As in the insert, AM_CM_SEQ, AM_LEVEL and AM_SORT_NO are embedded unquoted, with
            // blanks falling back to null, 1011 and 1.
            if (tDr["AM_CM_SEQ"] == null || tDr["AM_CM_SEQ"] == DBNull.Value ||
                string.IsNullOrWhiteSpace(tDr["AM_CM_SEQ"].ToString().Replace("'", "")))
                sql.Append(string.Format("{0} AM_CM_SEQ = null", tsql_Sep));        // 이 부분이 꼭 필요함. null처럼 쓸 수 없음.
            else
                sql.Append(string.Format("{0} AM_CM_SEQ = {1}", tsql_Sep, tDr["AM_CM_SEQ"].ToString().Trim().Replace("'", "")));

            if (tDr["AM_LEVEL"] == null || tDr["AM_LEVEL"] == DBNull.Value ||
                string.IsNullOrWhiteSpace(tDr["AM_LEVEL"].ToString().Replace("'", "")))
                sql.Append(string.Format("{0} AM_LEVEL = 1011", tsql_Sep));        // 이 부분이 꼭 필요함. null처럼 쓸 수 없음.
            else
                sql.Append(string.Format("{0} AM_LEVEL = {1}", tsql_Sep, tDr["AM_LEVEL"].ToString().Trim().Replace("'", "")));
            if (tDr["AM_SORT_NO"] == null || tDr["AM_SORT_NO"] == DBNull.Value ||
                 string.IsNullOrWhiteSpace(tDr["AM_SORT_NO"].ToString().Replace("'", "")))
                sql.Append(string.Format("{0} AM_SORT_NO = 1", tsql_Sep));           // 이 부분이 꼭 필요함. null처럼 쓸 수 없음.
            else
                sql.Append(string.Format("{0} AM_SORT_NO = {1}", tsql_Sep, tDr["AM_SORT_NO"].ToString().Trim().Replace("'", "")));

            // The modification time comes from the local clock as "yyyy-MM-dd HH:mm:ss", for
            // example 2-digit month and 24-hour time, embedded as a quoted literal.
            sql.Append(string.Format("{0} AM_MODY_DATETIME = '{1}'", tsql_Sep, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));

            // AM_MOD_ADMIN is quoted here, unlike AM_REG_ADMIN in the insert, and becomes null
            // when blank.
            if (tDr["AM_MOD_ADMIN"] == null || tDr["AM_MOD_ADMIN"] == DBNull.Value ||
                    string.IsNullOrWhiteSpace(tDr["AM_MOD_ADMIN"].ToString().Replace("'", "")))
                sql.Append(string.Format("{0} AM_MOD_ADMIN = null", tsql_Sep));       // 이 부분이 꼭 필요함. null처럼 쓸 수 없음.
            else
                sql.Append(string.Format("{0} AM_MOD_ADMIN = '{1}'", tsql_Sep, tDr["AM_MOD_ADMIN"].ToString().Trim().Replace("'", "")));

            // 실제 적용
            System.Collections.ArrayList tgroupSqlUpdate = new System.Collections.ArrayList();

            StringBuilder su_Sql = new StringBuilder();
            string tsu_Sql = " UPDATE ADMIN_PERMISSION SET ";
            // Each permission UPDATE targets one row, by administrator ID plus AMP_CODE appended
            // below.
            string tsu_Where = string.Format(" WHERE AMP_AM_ID = '{0}' ", tAmID);
            AdminPermissionDefine permissionWorker = new AdminPermissionDefine();
            // The same parsing rules as the insert: blank means false, and otherwise Boolean.Parse
            // sets all three levels to the same value.
            foreach (AdminPermissionDefineField permissionItem in permissionWorker.permissionList)
            {
                if (tDr[permissionItem.amp_Code] == null || tDr[permissionItem.amp_Code] == DBNull.Value ||
                    string.IsNullOrWhiteSpace(tDr[permissionItem.amp_Code].ToString()))
                {
                    permissionItem.is_Allow = false;
                    permissionItem.is_Allow_Sub = false;
                    permissionItem.is_Allow_DSub = false;
                }
                else
                {
                    permissionItem.is_Allow = Boolean.Parse(tDr[permissionItem.amp_Code].ToString());
                    permissionItem.is_Allow_Sub = Boolean.Parse(tDr[permissionItem.amp_Code].ToString());
                    permissionItem.is_Allow_DSub = Boolean.Parse(tDr[permissionItem.amp_Code].ToString());
                }
            }
            // Builds one UPDATE per defined code, reusing su_Sql, which is cleared after each
            // statement.
            foreach (AdminPermissionDefineField permissionItem in permissionWorker.permissionList)
            {
                // The separator is reset per statement, so each SET list starts without a comma.
                tsql_Sep = " ";
                if (permissionItem.is_Allow)
                {
                    su_Sql.Append(string.Format("{0} AMP_G_ALLOW = 1", tsql_Sep));
                }
                else
                {
                    su_Sql.Append(string.Format("{0} AMP_G_ALLOW = 0", tsql_Sep));
                }
                tsql_Sep = ", ";
                if (permissionItem.is_Allow_Sub)
                {
                    su_Sql.Append(string.Format("{0} AMP_G_ALLOW_SUB = 1", tsql_Sep));
                }
                else
                {
                    su_Sql.Append(string.Format("{0} AMP_G_ALLOW_SUB = 0", tsql_Sep));
                }
                if (permissionItem.is_Allow_DSub)
                {
                    su_Sql.Append(string.Format("{0} AMP_G_ALLOW_DSUB = 1", tsql_Sep));
                }
                else
                {
                    su_Sql.Append(string.Format("{0} AMP_G_ALLOW_DSUB = 0", tsql_Sep));
                }
                // Every permission row gets the same local timestamp format as the member row, and
                // AMP_MOD_ADMIN is cleared to null.
                su_Sql.Append(string.Format("{0} AMP_MODY_DATETIME = '{1}'", tsql_Sep, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                su_Sql.Append(string.Format("{0} AMP_MOD_ADMIN = null", tsql_Sep));

                // For example: UPDATE ADMIN_PERMISSION SET AMP_G_ALLOW = 1, ... WHERE AMP_AM_ID =
                // 'id' AND AMP_CODE = 'code'.
                tgroupSqlUpdate.Add(string.Format("{0} {1} {2} AND  AMP_CODE = '{3}' ", tsu_Sql, su_Sql.ToString(), tsu_Where, permissionItem.amp_Code));
                su_Sql.Clear();
            }

            int return_Value = -1;

            FbConnection con = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = con.CreateCommand();
            FbCommand cmds = con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmds.CommandType = CommandType.Text;
            // The member UPDATE is run first, and its WHERE clause is the single AM_ID match.
            cmd.CommandText = string.Format("{0} {1} {2} ", tsql_Update, sql.ToString(), sql_Where.ToString());

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(con, this.dbConDataHelper.databaseServerType);
                FbTransaction tran = con.BeginTransaction();
                cmd.Transaction = tran;
                cmds.Transaction = tran;
                try
                {
                    // Zero affected rows means the ID does not exist. This throws and rolls back
                    // before any permission is touched.
                    return_Value = cmd.ExecuteNonQuery();
                    if (return_Value <= 0)
                    {
                        throw new Exception("관리자 입력에 실패하였습니다. 확인후 다시 시도하여 주세요.");
                    }
                    else
                    {
                        // Each defined code must already have a permission row. A code added since
                        // the account was created updates 0 rows and fails the whole update.
                        foreach (string item in tgroupSqlUpdate)
                        {
                            cmds.CommandText = item.ToString();
                            return_Value = cmds.ExecuteNonQuery();
                            if (return_Value <= 0)
                            {
                                throw new Exception("관리자 권한 입력에 실패하였습니다. 확인후 다시 시도하여 주세요.");
                            }
                        }
                    }
                    // The commit happens only after the member row and every permission row were
                    // each updated.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    string tMsg = ex.Message;
                    throw new Exception(tMsg, ex);
                }
            }
            catch (Exception ex)
            {
                // Callers see the database-settings prefix on top of the inner message, which was
                // already rewrapped once.
                string tMsg = "데이타베이스 설정이 잘못되었습니다.\n" + ex.Message;
                throw new Exception(tMsg, ex);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
                if (cmds != null)
                {
                    cmds.Dispose();
                    cmds = null;
                }
                if (con != null)
                {
                    if (con.State != ConnectionState.Closed)
                    {
                        con.Close();
                    }
                    con.Dispose();
                    con = null;
                }
            }
            // It always returns true when no exception escapes, so failure is reported only by
            // throwing.
            return true;
        }

        #endregion 관리자 관리
    }
}
