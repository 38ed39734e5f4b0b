/*
 * Reads and writes the one system-settings row of CUSTOMER_MEMBER_SYSTEM, the row whose CSS_SEQ is
 * 0, including its stored version text. It also checks whether a member code in CHRIST_MEMBER is
 * already taken when adding or editing a member. Each method works on its own: it gets a new
 * Firebird connection from dbConDataHelper, opens it through CommUtility.fOpen_mSystem_DbConnect,
 * runs one statement in its own transaction and disposes the command and connection in finally.
 * Errors inside the transaction roll it back and are rethrown, and the outer catch wraps them
 * again with a database-settings prefix, so the original error sits in the InnerException chain.
 */
using System;
using System.Linq;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
using System.Data.Common; 
using System.Windows.Forms;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// Copies the seven system columns of the CSS_SEQ = 0 row into argRow, so argRow must
        /// belong to a table that already has columns with those exact names or the assignment
        /// throws.
        /// </summary>
        protected internal int mSystem_Master_Select(DataRow argRow, int argSeq )
        {
            if (argRow == null)
            {
                // 자료가 없으면 실행함
                throw new Exception("가져올 정보가 부족합니다.");
            }

            // Set to 1 only after the read and commit succeed; every failure path throws, so -1 is
            // never returned.
            int iResult = -1;

            System.Text.StringBuilder sqlDB = new System.Text.StringBuilder();

            sqlDB.Append(" SELECT CSS_SEQ, CSS_AUTO_BACKUP, CSS_AUTO_BACKUP_URL, CSS_BACKUP_FLAG, CSS_BACKUP_EXT, CSS_BACKUP_TYPE, CSS_SYSTEM_VERSION ");
            sqlDB.Append(" FROM CUSTOMER_MEMBER_SYSTEM ");
            sqlDB.Append(" WHERE ( CSS_SEQ = 0) ");

            FbConnection connDb = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmdDb = connDb.CreateCommand();

            cmdDb.CommandType = CommandType.Text;
            cmdDb.CommandText = sqlDB.ToString();

            try
            {
                // The shared helper opens the connection with the configured server type; a
                // failure here skips the inner try and reaches the caller only through the outer
                // catch with the settings prefix.
                CommUtility.fOpen_mSystem_DbConnect(connDb, dbConDataHelper.databaseServerType);

                FbTransaction transDb = connDb.BeginTransaction();
                cmdDb.Transaction = transDb;
                FbDataReader readerDb = null;

                try
                {
                    readerDb = cmdDb.ExecuteReader();

                    // If no row matches, the loop body never runs, argRow keeps its earlier values
                    // and the method still returns 1; if several rows matched, the last one read
                    // would win.
                    while (readerDb.Read())
                    {
                            argRow["CSS_SEQ"            ] = readerDb["CSS_SEQ"            ];
                            argRow["CSS_AUTO_BACKUP"    ] = readerDb["CSS_AUTO_BACKUP"    ];
                            argRow["CSS_AUTO_BACKUP_URL"] = readerDb["CSS_AUTO_BACKUP_URL"];
                            argRow["CSS_BACKUP_FLAG"    ] = readerDb["CSS_BACKUP_FLAG"    ];
                            argRow["CSS_BACKUP_EXT"     ] = readerDb["CSS_BACKUP_EXT"     ];
                            argRow["CSS_BACKUP_TYPE"    ] = readerDb["CSS_BACKUP_TYPE"    ];
                            argRow["CSS_SYSTEM_VERSION" ] = readerDb["CSS_SYSTEM_VERSION" ];
                    }

                    // The transaction is committed before the reader is closed, so it is ended
                    // before the connection is released in finally.
                    transDb.Commit();

                    iResult = 1;

                    if (!readerDb.IsClosed)
                    {
                        readerDb.Close();
                        readerDb.Dispose();
                        readerDb = null;
                    }
                }
                catch (Exception exp)
                {
                    transDb.Rollback();
                    // Rethrown with the same message; the outer catch then adds the settings text,
                    // so the final message reads prefix, newline, then the original message.
                    throw new Exception(exp.Message, exp);
                }
            }
            catch (Exception exp)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + exp.Message, exp);
            }
            finally
            {
                // Runs on success and failure alike; the command is disposed before its
                // connection, and Close is skipped when the connection never opened.
                if (cmdDb != null)
                {
                    cmdDb.Dispose();
                    cmdDb = null;
                }

                if (connDb != null)
                {
                    if (connDb.State != ConnectionState.Closed)
                    {
                        connDb.Close();
                    }
                    connDb.Dispose();
                    connDb = null;
                }
            }

            return iResult;
        }

        /// <summary>
        /// Returns the version text in CSS_SYSTEM_VERSION of row 0, or "0.000" when the row is
        /// missing or the column is NULL or holds only whitespace.
        /// </summary>
        protected internal string mSystem_DB_DesignVersion_Select()
        {
            string strResult = "0.000";

            FbConnection connDb = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmdDb = connDb.CreateCommand();

            cmdDb.CommandType = CommandType.Text;
            cmdDb.CommandText = " select css_system_version from customer_member_system where css_seq = 0 ";

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(connDb, dbConDataHelper.databaseServerType);
                FbTransaction transDb = connDb.BeginTransaction();
                cmdDb.Transaction = transDb;

                try
                {
                    // ExecuteScalar gives the first column of the first row, null when no row
                    // exists and DBNull.Value when the column is NULL; both cases keep the
                    // default.
                    object objResult = cmdDb.ExecuteScalar();
                    transDb.Commit();

                    // Example: a stored "1.250" is returned as is, while a stored "  " leaves the
                    // result at "0.000"; the text is not parsed or trimmed.
                    if (objResult != null && objResult != DBNull.Value && !string.IsNullOrWhiteSpace(objResult.ToString()))
                    {
                        strResult = objResult.ToString();
                    }
                }
                catch (Exception exp)
                {
                    transDb.Rollback();
                    throw new Exception(exp.Message, exp);
                }
            }
            catch (Exception exp)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + exp.Message, exp);
            }
            finally
            {
                if (cmdDb != null)
                {
                    cmdDb.Dispose();
                    cmdDb = null;
                }

                if (connDb != null)
                {
                    if (connDb.State != ConnectionState.Closed)
                    {
                        connDb.Close();
                    }
                    connDb.Dispose();
                    connDb = null;
                }
            }

            return strResult;
        }

        /// <summary>
        /// Writes argVersion into CSS_SYSTEM_VERSION of row 0 and returns true when at least one
        /// row changed; blank input throws before any connection is made.
        /// </summary>
        protected internal bool mSystem_DB_DesignVersion_Update(string argVersion)
        {
            if (string.IsNullOrWhiteSpace(argVersion))
            {
                // 수정할 설계 버전 정보가 없으면 오류처리함
                throw new Exception("수정데이터가 잘못되었습니다.");
            }

            // Holds the affected-row count from ExecuteNonQuery; the -1 start value can only
            // remain on paths that throw before the final test.
            int iResult = -1;

            string strSql = "update customer_member_system set css_system_version = @css_system_version where ( css_seq = 0 )";

            FbConnection connDb = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmdDb = connDb.CreateCommand();

            cmdDb.CommandType = CommandType.Text;
            cmdDb.CommandText = strSql;

            // The version goes to the server as a VarChar parameter value and is not spliced into
            // the SQL text.
            cmdDb.Parameters.Add("@css_system_version", FbDbType.VarChar).Value = argVersion;

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(connDb, dbConDataHelper.databaseServerType);
                FbTransaction transDb = connDb.BeginTransaction();
                cmdDb.Transaction = transDb;

                try
                {
                    iResult = cmdDb.ExecuteNonQuery();

                    // Zero affected rows means row 0 does not exist; throwing here leads to the
                    // rollback and the wrapped rethrow, so a missing row surfaces as an exception
                    // rather than as false.
                    if (iResult == 0) 
                    {
                        throw new Exception("수정되지 않았습니다. \n 잠시후에 다시 시도하여 주세요");
                    }

                    transDb.Commit();
                }
                catch (Exception exp)
                {
                    transDb.Rollback();
                    throw new Exception(exp.Message, exp);
                }
            }
            catch (Exception exp)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + exp.Message, exp);
            }
            finally
            {
                if (cmdDb != null)
                {
                    cmdDb.Dispose();
                    cmdDb = null;
                }

                if (connDb != null)
                {
                    if (connDb.State != ConnectionState.Closed)
                    {
                        connDb.Close();
                    }
                    connDb.Dispose();
                    connDb = null;
                }
            }

            // Reached only after a commit, and the commit requires a nonzero count.
            if (iResult > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 2019-11-07
        /// 성도 신규등록시 교번 중복체크
        /// </summary>
        /// <param name="argCheckCode">중복검사 교번</param>
        /// <returns></returns>
        protected internal bool fChristMember_AddedCode(string argCheckCode)
        {
            // Apostrophes are stripped before the blank test, so an input made only of quotes such
            // as "''" counts as empty and throws.
            if (argCheckCode == null || string.IsNullOrWhiteSpace(argCheckCode.Replace("'", "")))
            {
                // 검색 조건이 없으면 오류 처리함
                throw new Exception("성도의 교번이 입력되지 않았습니다.");
            }

            // 단일 인용부호 제거
            argCheckCode = argCheckCode.Replace("'", "");

            System.Text.StringBuilder sqlDB = new System.Text.StringBuilder();

            sqlDB.Append(" SELECT CM_CODE");
            sqlDB.Append(" FROM CHRIST_MEMBER ");
            // The stripped code is matched exactly; for the input "A'01" the query looks for
            // "A01".
            sqlDB.Append(" WHERE CM_CODE = @CM_CODE");

            FbConnection connDb = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmdDb = connDb.CreateCommand();

            cmdDb.CommandType = CommandType.Text;
            cmdDb.CommandText = sqlDB.ToString();
            cmdDb.Parameters.Add("@CM_CODE", FbDbType.VarChar).Value = argCheckCode;

            // Starts as false and changes only after a successful query, because every failure
            // path throws instead of returning.
            bool bResult = false;

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(connDb, dbConDataHelper.databaseServerType);

                FbTransaction transDb = connDb.BeginTransaction();
                cmdDb.Transaction = transDb;

                try
                {
                    //객체가 실행한 결과 중 첫번째 행이 없으면 'null' 이다
                    object objResult = null;
                    objResult = cmdDb.ExecuteScalar();
                    transDb.Commit();

                    // Any nonblank CM_CODE returned means at least one CHRIST_MEMBER row already
                    // uses the code, so true means taken and false means free.
                    if (objResult == null || string.IsNullOrWhiteSpace(objResult.ToString()))
                    {
                        // 중복되지 않음
                        bResult = false;
                    }
                    else
                    {
                        // 중복됨
                        bResult = true;
                    }
                }
                catch (Exception exp)
                {
                    transDb.Rollback();
                    throw new Exception(exp.Message, exp);
                }
            }
            catch (Exception exp)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + exp.Message, exp);
            }
            finally
            {
                if (cmdDb != null)
                {
                    cmdDb.Dispose();
                    cmdDb = null;
                }

                if (connDb != null)
                {
                    if (connDb.State != ConnectionState.Closed)
                    {
                        connDb.Close();
                    }
                    connDb.Dispose();
                    connDb = null;
                }
            }

            return bResult;

        }

        /// <summary>
        /// 2019-11-07
        /// 성도정보 수정시 교번 중복체크
        /// </summary>
        /// <param name="argCheckCode">중복검사 교번</param>
        /// <param name="argCM_SEQ">기존 CM_SEQ</param>
        /// <returns></returns>
        protected internal bool fChristMember_AddedCodeToCM_SEQ(string argCheckCode, string argCM_SEQ)
        {
            // Both arguments are checked after stripping apostrophes, but only argCheckCode is
            // stripped for the query; argCM_SEQ is compared later exactly as given.
            if (argCheckCode == null || string.IsNullOrWhiteSpace(argCheckCode.Replace("'", "")))
            {
                // 검색 조건이 없으면 오류 처리함
                throw new Exception("성도의 교번이 입력되지 않았습니다.");
            }

            if (argCM_SEQ == null || string.IsNullOrWhiteSpace(argCM_SEQ.Replace("'", "")))
            {
                // 등록번호 검색 조건이 없으면 오류 처리함
                throw new Exception("성도의 인덱스번호가 입력되지 않았습니다.");
            }

            // 단일 인용부호 제거
            argCheckCode = argCheckCode.Replace("'", "");

            System.Text.StringBuilder sqlDB = new System.Text.StringBuilder();

            // Selects CM_SEQ instead of the code, so the owner of a matching code can be compared
            // with the member being edited.
            sqlDB.Append(" SELECT CM_SEQ");
            sqlDB.Append(" FROM CHRIST_MEMBER ");
            sqlDB.Append(" WHERE CM_CODE = @CM_CODE");

            FbConnection connDb = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmdDb = connDb.CreateCommand();

            cmdDb.CommandType = CommandType.Text;
            cmdDb.CommandText = sqlDB.ToString();
            cmdDb.Parameters.Add("@CM_CODE", FbDbType.VarChar).Value = argCheckCode;

            bool bResult = false;

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(connDb, dbConDataHelper.databaseServerType);

                FbTransaction transDb = connDb.BeginTransaction();
                cmdDb.Transaction = transDb;

                try
                {
                    //객체가 실행한 결과 중 첫번째 행이 없으면 'null' 이다
                    object objResult = null;
                    // If several rows share the code, ExecuteScalar returns only the first row's
                    // CM_SEQ, so the outcome depends on which row the server returns first.
                    objResult = cmdDb.ExecuteScalar();
                    transDb.Commit();


                    if (objResult == null || string.IsNullOrWhiteSpace(objResult.ToString()))
                    {
                        // 중복되지 않음
                        bResult = false;
                    }
                    else if (objResult.ToString() == argCM_SEQ.ToString())
                    {
                        // 기존 데이터와 중복체크된 등록번호 동일하면 중복 없음
                        bResult = false;
                    }
                    else
                    {
                        // 중복됨
                        bResult = true;
                    }
                }
                catch (Exception exp)
                {
                    transDb.Rollback();
                    throw new Exception(exp.Message, exp);
                }
            }
            catch (Exception exp)
            {
                // As in the other methods, the inner rethrow reaches the caller wrapped once more,
                // with the settings prefix in front of the original message.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + exp.Message, exp);
            }
            finally
            {
                if (cmdDb != null)
                {
                    cmdDb.Dispose();
                    cmdDb = null;
                }

                if (connDb != null)
                {
                    if (connDb.State != ConnectionState.Closed)
                    {
                        connDb.Close();
                    }
                    connDb.Dispose();
                    connDb = null;
                }
            }

            return bResult;

        }
    }
}
