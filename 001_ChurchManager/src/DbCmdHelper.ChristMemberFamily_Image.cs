/// ===========================================================
/// Using Directives
/// ===========================================================
#region Using Directives

#region .NET Base
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
#endregion

#region Base DLL Directives
using FirebirdSql.Data.FirebirdClient;
#endregion
#endregion

namespace ChurchManager
{
    public partial class DbCmdHelper
    {

        private static void fApplyStatement(FbCommand cmd, Object[] statement)
        {
            // Parameters from the previous statement must be removed, because the same FbCommand
            // is reused for every statement in a batch.
            cmd.Parameters.Clear();
            cmd.CommandText = (String)statement[0];
            // The loop steps over name/value pairs, so i takes the values 1, 3, 5 and so on. The i
            // + 1 < Length test means a trailing name without a value is ignored.
            for (int i = 1; i + 1 < statement.Length; i += 2)
            {
                // A null value is sent as DBNull.Value so the column is written as SQL NULL.
                cmd.Parameters.AddWithValue((String)statement[i], statement[i + 1] ?? DBNull.Value);
            }
        }

        #region 가족에서 분리하기
        /// <summary>
        /// Detaches member argCmSeq from its family in one transaction. The member becomes its own
        /// family master, with its relation set to argCode and argCodeText and its hold code and
        /// name cleared. Every other row in argFamiliy's DefaultView is repointed to a new master,
        /// which is the first remaining member in view order. Returns 1 on commit; any failure
        /// throws instead of returning.
        /// </summary>
        protected internal int fChristMember_FAMILY_OUT_UPDATE(DataTable argFamiliy,
            string argCmSeq, string argCode, string argCodeText)
        {
            // A blank member key or a missing family table stops the method before any SQL is
            // built.
            if (String.IsNullOrWhiteSpace(argCmSeq) || argFamiliy == null)
            {
                throw (new Exception("삭제할 데이터가 부족합니다."));
            }

            // A blank relation code is stored as NULL rather than an empty string. Any other code
            // is stored trimmed.
            if (argCode == null || String.IsNullOrWhiteSpace(argCode.Trim()))
            {
                argCode = null;
            }
            else
            {
                argCode = argCode.Trim();
            }
            
            // The relation text is never null. A blank or missing text becomes an empty string.
            if (argCodeText == null || String.IsNullOrWhiteSpace(argCodeText))
            {
                argCodeText = "";
            }

            int Result = -1;
            
            // Holds the statement arrays in execution order, in the layout that fApplyStatement
            // expects. The member's own update is always first, followed by one update per
            // remaining family member.
            ArrayList SqlPhrase = new ArrayList(); 
            String SqlUpdateFormat = " UPDATE CHRIST_MEMBER SET  ";

            StringBuilder Sql1 = new StringBuilder();
            StringBuilder Sql2 = new StringBuilder();
            // The separator is a single space before the first SET item and " , " after it, so the
            // generated SET list never starts with a comma.
            String AddComma = " ";

            Sql2.Append(" WHERE (CM_SEQ = @CM_SEQ) ");
            // The hold code and name are cleared as literal NULLs in the SQL text, not through
            // parameters.
            Sql1.Append(String.Format("{0} CM_CHRIST_HOLD_CODE = NULL, CM_CHRIST_HOLD_NAME = NULL ", AddComma)); AddComma = " , ";

            Sql1.Append(String.Format("{0} CM_FAMILY_MASTER_CM_SEQ = @CM_FAMILY_MASTER_CM_SEQ ", AddComma)); AddComma = " , ";
            Sql1.Append(String.Format("{0} CM_CHRIST_FAMILY_RELATION = @CM_CHRIST_FAMILY_RELATION ", AddComma)); AddComma = " , ";
            Sql1.Append(String.Format("{0} CM_CHRIST_FAMILY_RELATION_TXT = @CM_CHRIST_FAMILY_RELATION_TXT ", AddComma)); AddComma = " , ";
            
            // The member's CM_FAMILY_MASTER_CM_SEQ is set to its own CM_SEQ, so after this
            // statement it heads a one-person family.
            SqlPhrase.Add(new Object[] {
                String.Format("{0} {1} {2} ", SqlUpdateFormat, Sql1.ToString(), Sql2.ToString()),
                "@CM_FAMILY_MASTER_CM_SEQ", argCmSeq,
                "@CM_CHRIST_FAMILY_RELATION", argCode,
                "@CM_CHRIST_FAMILY_RELATION_TXT", argCodeText,
                "@CM_SEQ", argCmSeq });  

            // Stays empty until the first qualifying family row is seen. That row's CM_SEQ then
            // becomes the master key for all the later rows.
            String FamilyMasterKey = "";

            // The loop follows the DefaultView, so the view's current sort and filter decide which
            // row becomes the new master and which rows are updated at all.
            foreach (DataRowView argFamily in argFamiliy.DefaultView)
            {
                if (argFamily["CM_SEQ"] != null && argFamily["CM_SEQ"] != DBNull.Value && !String.IsNullOrWhiteSpace(argFamily["CM_SEQ"].ToString() ))
                {
                    String CheckCmSeq = "";
                    CheckCmSeq = argFamily["CM_SEQ"].ToString().Trim().Replace("'", "");
                    
                    // The detached member is skipped here because the first statement already
                    // handled it. The comparison is against the untrimmed argCmSeq, so stray
                    // spaces in the argument would stop the match.
                    if (CheckCmSeq == argCmSeq) continue;

                    // Example: the view holds rows 10, 11 and 12, and 10 is being detached. Row 11
                    // becomes FamilyMasterKey, and rows 11 and 12 both get master 11, so 11 points
                    // to itself.
                    if (FamilyMasterKey == null || String.IsNullOrWhiteSpace(FamilyMasterKey))
                    {
                        FamilyMasterKey = argFamily["CM_SEQ"].ToString();
                    }

                    String CmSeq = "";
                    CmSeq = argFamily["CM_SEQ"].ToString().Trim().Replace("'", "");
                    if (!String.IsNullOrWhiteSpace(CmSeq))
                    {
                        StringBuilder Sql3 = new StringBuilder();
                        StringBuilder Sql4 = new StringBuilder();
                        String AddComma2 = " ";
                        Sql4.Append(" WHERE (CM_SEQ = @CM_SEQ) ");
                        Sql3.Append(String.Format("{0} CM_FAMILY_MASTER_CM_SEQ = @CM_FAMILY_MASTER_CM_SEQ ", AddComma2)); AddComma2 = " , ";
                        // One UPDATE per remaining member. It sets only the master key, leaving
                        // relation and hold fields unchanged.
                        SqlPhrase.Add(new Object[] {
                            String.Format("{0} {1} {2} ", SqlUpdateFormat, Sql3.ToString(), Sql4.ToString()),
                            "@CM_FAMILY_MASTER_CM_SEQ", FamilyMasterKey.Trim(),
                            "@CM_SEQ", CmSeq });
                    }

                }
            }
            
            // All statements share this connection and command, so they commit or roll back
            // together.
            FbConnection conn = dbConDataHelper.fGetSqlConnion() as FbConnection; FbCommand cmd = conn.CreateCommand();
            cmd.CommandType = CommandType.Text; 
            
            FbTransaction Tran;
            try
            {
                // The connection is opened through CommUtility using the configured server type,
                // before the transaction begins.
                CommUtility.fOpen_mSystem_DbConnect(conn, dbConDataHelper.databaseServerType);
                Tran = conn.BeginTransaction();

                cmd.Transaction = Tran;
                try
                {
                    // Statements run in list order. The detached member's update therefore lands
                    // before the others are repointed.
                    for (int i = 0; i < SqlPhrase.Count; i++)
                    {
                        fApplyStatement(cmd, (Object[])SqlPhrase[i]);
                        cmd.ExecuteNonQuery();
                    }
                    
                    // Result is set to 1 only after a successful commit.
                    Tran.Commit(); Result = 1;
                }
                catch (Exception innerEx)
                {
                    // The rollback path disposes the command and connection and sets both to null.
                    // The finally block then sees null and skips a second dispose.
                    Tran.Rollback(); cmd.Dispose(); cmd = null; conn.Close(); conn.Dispose(); conn = null;

                    throw (new Exception(innerEx.Message, innerEx));
                }
            }
            catch (Exception ex)
            {
                // Any failure, including SQL errors rethrown from the inner catch, reaches the
                // caller wrapped with the database-settings message prefix. The original exception
                // is kept as InnerException.
                throw (new Exception("데이타베이스 설정이 잘못되었습니다.\n"
                    + ex.Message, ex));
            }
            finally
            {
                // Cleans up on success and on any failure the inner catch did not already handle,
                // closing the connection only if it is still open.
                if (cmd != null) { cmd.Dispose(); cmd = null; }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed) { conn.Close(); }
                    conn.Dispose(); conn = null;
                }
            }

            // Reached only after a commit, so the method returns 1; every failure path throws
            // instead.
            return Result;
        }
        #endregion

        #region 가족으로 합가시키기
        /// <summary>
        /// 가족으로 합가시키기 
        /// </summary>
        /// <param name="argCmSEQ">합가시킬 성도의 ROW TAG번호</param>
        /// <param name="argHoldCode">합가시킬 직책코드</param>
        /// <param name="argHoldName">합가시킬 직책명</param>
        /// <param name="argCmFamilyKey">합가시킬 성도의 현재 가족키</param>
        /// <returns></returns>
        protected internal int fChristMember_FAMILY_ADD_UPDATE(
            String argCmSEQ, String argCmFamilyKey, String argModyCmFamilyKey,
             
            String argCode, String argCodeText,
            String argHoldCode, String argHoldName)
        {

            // The member key and the target family key are both required. The current family key
            // may be blank.
            if (argCmSEQ == null || String.IsNullOrWhiteSpace(argCmSEQ) ||
                argModyCmFamilyKey == null || String.IsNullOrWhiteSpace(argModyCmFamilyKey)
                )
            {
                throw (new Exception("합가시킬 성도의 정보가 부족합니다. [EMF031]")); 
            }

            // A blank current family key becomes null, meaning the member has no family.
            if (argCmFamilyKey == null || String.IsNullOrWhiteSpace(argCmFamilyKey))
            {
                argCmFamilyKey = null; 
            }

            // Joining the family the member already belongs to is rejected. The comparison is
            // exact, so keys that differ only by spaces do not match.
            if ( argCmFamilyKey != null && argCmFamilyKey == argModyCmFamilyKey )
            {
                throw (new Exception("이미 가족에 포함되어 있는 성도입니다.")); 
            }

            int Result = -1;
             
            // A blank hold code is stored as NULL; any other code is stored trimmed.
            if (argHoldCode == null || String.IsNullOrWhiteSpace(argHoldCode.Trim()))
            {
                argHoldCode = null;
            }
            else
            {
                argHoldCode = argHoldCode.Trim();
            }

            // The hold name is trimmed and has apostrophes removed. If nothing remains, it is
            // stored as NULL.
            if (argHoldName == null || String.IsNullOrWhiteSpace(argHoldName.Trim().Replace("'", "")))
            {
                argHoldName = null;
            }
            else
            {
                argHoldName = argHoldName.Trim().Replace("'", "");
            }
            
            
            // 합가시킬 성도의 CM_SEQ 와 CM_FAMILY_MASTER_CM_SEQ 가 일치하면,
            // 합가자녀에 FamilyKeyList 들에 대해, 
            // CM_FAMILY_MASTER_CM_SEQ 를 최초 들어온  ROW TAG 번호로 바꾼다. 

            #region 합가시킬 성도가 가족의 대표가 아닐 때 
            String mQueryString = " update CHRIST_MEMBER set CM_CHRIST_FAMILY_RELATION = NULL, CM_CHRIST_FAMILY_RELATION_TXT = NULL ";
            // The joining member's relation fields are cleared, its hold code and name are set,
            // and its master key is pointed at the target family.
            mQueryString += " ,CM_CHRIST_HOLD_CODE = @CM_CHRIST_HOLD_CODE, CM_CHRIST_HOLD_NAME = @CM_CHRIST_HOLD_NAME, CM_FAMILY_MASTER_CM_SEQ = @CM_FAMILY_MASTER_CM_SEQ WHERE CM_SEQ = @CM_SEQ ";
            Object[] mStatement = new Object[] {
                mQueryString,
                "@CM_CHRIST_HOLD_CODE", argHoldCode,
                "@CM_CHRIST_HOLD_NAME", argHoldName,
                "@CM_FAMILY_MASTER_CM_SEQ", argModyCmFamilyKey.Trim(),
                "@CM_SEQ", argCmSEQ.Trim() };
            

            // When the member is not its own family master, only its own row changes. A null
            // current family key always takes this path, because argCmSEQ is non-null here.
            if (argCmSEQ != argCmFamilyKey )
            {
                FbConnection conn = dbConDataHelper.fGetSqlConnion() as FbConnection; FbCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text; fApplyStatement(cmd, mStatement);
                
                FbTransaction Tran;
                try
                {
                    CommUtility.fOpen_mSystem_DbConnect(conn, dbConDataHelper.databaseServerType);
                    Tran = conn.BeginTransaction();

                    cmd.Transaction = Tran;
                    try
                    {
                        cmd.ExecuteNonQuery();
                        Tran.Commit(); Result = 1;
                    }
                    catch (Exception inner)
                    {
                        Tran.Rollback(); cmd.Dispose(); cmd = null; conn.Close(); conn.Dispose(); conn = null;
                        throw (new Exception(inner.Message, inner));
                    }
                }
                catch (Exception ex)
                {
                    throw (new Exception("데이타베이스 설정이 잘못되었습니다.\n"
                        + ex.Message, ex));
                }
                finally
                {
                    if (cmd != null) { cmd.Dispose(); cmd = null; }
                    if (conn != null)
                    {
                        if (conn.State != ConnectionState.Closed) { conn.Close(); }
                        conn.Dispose(); conn = null;
                    }
                }
                // This single-statement path returns 1 after its commit. The code below runs only
                // when the member heads its current family.
                return Result; 
            }

            
            #endregion

            #region 합가시킬 성도가 가족의 대표일 때
            // Collects the statements for the case where the joining member is its current
            // family's master. The Clear call leaves the new list unchanged.
            ArrayList SaveQueryList = new ArrayList();

            SaveQueryList.Clear();
        
            // Fetches the rest of the member's current family, meaning rows whose master is
            // argCmSEQ, with argCmSEQ itself excluded through the NOT IN list.
            ArrayList FamilyKeyList = fChristMember_FAMILY_FamilyKeyList(argCmSEQ, argCmSEQ);

            // With no other members, the list ends up holding only the member's own update.
            if (FamilyKeyList.Count > 0)
            {
                // Every remaining member is repointed to the key chosen in the first loop, so the
                // family left behind keeps a single shared master.
                String NewForeignKey = null; 
                foreach (Object[] obj in FamilyKeyList)
                {
                    if (obj != null || obj[0] != DBNull.Value || obj[0].ToString() != argCmSEQ)
                    {
                        NewForeignKey = obj[0].ToString();
                        break;
                    }
                }

                foreach (Object[] obj in FamilyKeyList)
                {
                    SaveQueryList.Add(
                        new Object[] {
                        " update CHRIST_MEMBER set CM_FAMILY_MASTER_CM_SEQ = @CM_FAMILY_MASTER_CM_SEQ WHERE CM_SEQ = @CM_SEQ ",
                                "@CM_FAMILY_MASTER_CM_SEQ", NewForeignKey,
                                "@CM_SEQ", obj[0].ToString()
                        }
                    );
                }
            }
             
            // The member's own update is placed first, so it runs before the repointing
            // statements, all inside one transaction.
            SaveQueryList.Insert(0, mStatement); 
            #endregion
            
            {
                FbConnection conn = dbConDataHelper.fGetSqlConnion() as FbConnection; FbCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;

                FbTransaction Tran;
                try
                {
                    CommUtility.fOpen_mSystem_DbConnect(conn, dbConDataHelper.databaseServerType);
                    Tran = conn.BeginTransaction();

                    cmd.Transaction = Tran;
                    try
                    {
                        // If any statement fails, the whole batch is rolled back. The member then
                        // stays in its old family and the other members keep their old master.
                        for (int i = 0; i < SaveQueryList.Count; i++)
                        {
                            fApplyStatement(cmd, (Object[])SaveQueryList[i]);
                            cmd.ExecuteNonQuery();
                        }
                        
                        Tran.Commit(); Result = 1;
                    }
                    catch (Exception exInner)
                    {
                        Tran.Rollback(); cmd.Dispose(); cmd = null; conn.Close(); conn.Dispose(); conn = null;
                        // Result is reset before rethrowing, but the exception means the caller
                        // never receives it.
                        Result = -1; 
                        throw (new Exception(exInner.Message, exInner));
                    }
                }
                catch (Exception ex)
                {
                    throw (new Exception("데이타베이스 설정이 잘못되었습니다.\n"
                        + ex.Message, ex));
                }
                finally
                {
                    if (cmd != null) { cmd.Dispose(); cmd = null; }
                    if (conn != null)
                    {
                        if (conn.State != ConnectionState.Closed) { conn.Close(); }
                        conn.Dispose(); conn = null;
                    }
                }
                return Result;
            }
        }
        #endregion

        #region 가족키를 리스트로 가져오기 
        /// <summary>
        /// Returns the rows whose master key is argFamilyMaterKey, each as object[2] { CM_SEQ,
        /// CM_FAMILY_MASTER_CM_SEQ }. Keys listed in argNotInCmSeq are left out. A blank master key
        /// returns an empty list without querying.
        /// </summary>
        protected internal ArrayList fChristMember_FAMILY_FamilyKeyList(String argFamilyMaterKey, String argNotInCmSeq)
        {
            ArrayList listResult = new ArrayList();

            if (argFamilyMaterKey == null || String.IsNullOrWhiteSpace(argFamilyMaterKey))
            {
                return listResult; 
            }
    
            StringBuilder sb = new StringBuilder();

            sb.Append(" SELECT CM_SEQ, CM_FAMILY_MASTER_CM_SEQ");
            sb.Append(" FROM CHRIST_MEMBER ");
            sb.Append(" WHERE CM_FAMILY_MASTER_CM_SEQ = @CM_FAMILY_MASTER_CM_SEQ");
            // Stays empty when no exclusion is given, so the parameter loop below adds nothing and
            // the query has no NOT IN clause.
            String[] notInKeys = new String[0];
            if (argNotInCmSeq != null && !String.IsNullOrWhiteSpace(argNotInCmSeq) )
            {
                // The exclusion string is comma-separated, and each key gets its own parameter.
                // For example, "5, 7" yields NOT IN ( @NOT_IN_0, @NOT_IN_1 ) bound to "5" and "7"
                // after trimming.
                notInKeys = argNotInCmSeq.Split(',');
                StringBuilder notInNames = new StringBuilder();
                for (int i = 0; i < notInKeys.Length; i++)
                {
                    if (i > 0) { notInNames.Append(", "); }
                    notInNames.Append("@NOT_IN_" + i);
                }
                sb.Append(String.Format(" AND CM_SEQ NOT IN ( {0} )", 
                    notInNames.ToString()));
            }

            

            {
                FbConnection conn = dbConDataHelper.fGetSqlConnion() as FbConnection; 
                FbCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sb.ToString();
                // Keys are bound as trimmed strings. The same placeholder order is used as when
                // the NOT IN text was built.
                cmd.Parameters.AddWithValue("@CM_FAMILY_MASTER_CM_SEQ", argFamilyMaterKey.Trim());
                for (int i = 0; i < notInKeys.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@NOT_IN_" + i, notInKeys[i].Trim());
                }
                try
                {
                    CommUtility.fOpen_mSystem_DbConnect(conn, dbConDataHelper.databaseServerType);
                    FbTransaction tran = conn.BeginTransaction(); cmd.Transaction = tran;
                    try
                    {
                        // Rows are read in whatever order the database returns them, because the
                        // query has no ORDER BY.
                        FbDataReader reader = cmd.ExecuteReader();

                        while (reader.Read())
                        {
                            object[] row;

                            object[] tmp = new object[2];
                            row = tmp;

                            // Each row gets a new array, so later rows never overwrite earlier
                            // list entries. Column values are stored as returned, so they may be
                            // DBNull.
                            row[0] = reader["CM_SEQ"];
                            row[1] = reader["CM_FAMILY_MASTER_CM_SEQ"];
                            
                            listResult.Add(row);
                        }
                        // The read-only transaction is committed after all rows have been copied
                        // into listResult.
                        tran.Commit();
                        if (!reader.IsClosed)
                        {
                            reader.Close(); reader.Dispose(); reader = null;
                        }
                    }
                    catch (Exception inner)
                    {
                        tran.Rollback(); throw (new Exception(inner.Message, inner));
                    }
                    
                }
                catch (Exception ex)
                {
                    throw (new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex));
                }
                finally
                {
                    if (cmd != null) { cmd.Dispose(); cmd = null; }
                    if (conn != null)
                    {
                        if (conn.State != ConnectionState.Closed) { conn.Close(); }
                        conn.Dispose(); conn = null;
                    }
                }
            }

            // Returns the collected rows, or an empty list when nothing matched. Query failures
            // throw instead.
            return listResult;
        }
        #endregion

        #region 사진 가족사진 업데이트 하기 
        /// <summary>
        /// Writes the four photo name and path columns from argRow to the member whose key is
        /// argRow's CM_SEQ. Returns 1 on commit and throws on any failure.
        /// </summary>
        protected internal int fChristMemberUpdate_Image(DataRow argRow)
        {

            if (argRow == null)
            {
                throw (new Exception("등록할 데이터가 없습니다.[E030030]"));
            }

            // CM_SEQ must be present and non-blank, because it is the only key used in the WHERE
            // clause.
            if (argRow["CM_SEQ"] == null || argRow["CM_SEQ"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CM_SEQ"].ToString() ))
            {
                throw (new Exception("수정할 데이터가 부족합니다. [E030040]")); 
            }

            int Result = -1;

            String SqlUpdateFormat = " UPDATE CHRIST_MEMBER SET  ";

            StringBuilder Sql1 = new StringBuilder();
            StringBuilder Sql2 = new StringBuilder();
            String AddComma = " ";

            // The only bound parameter is @CM_SEQ. The SET items come from the text returned by
            // CommUtility.fDataDbStrToSqlValue.
            Sql2.Append(" WHERE (CM_SEQ = @CM_SEQ) ");

            // The first item gets a space separator and every later item gets " , ", so the SET
            // list reads name, path, sub name, sub path.
            Sql1.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_PHOTO_ID_NAME"],
                "CM_PHOTO_ID_NAME", AddComma)); AddComma = " , ";
            Sql1.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_PHOTO_ID_PATH"],
                "CM_PHOTO_ID_PATH", AddComma)); 

            
            Sql1.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_PHOTO_SUB_NAME"],
                "CM_PHOTO_SUB_NAME", AddComma));
            Sql1.Append(CommUtility.fDataDbStrToSqlValue(argRow["CM_PHOTO_SUB_PATH"],
                "CM_PHOTO_SUB_PATH", AddComma));
            
            FbConnection conn = dbConDataHelper.fGetSqlConnion() as FbConnection; FbCommand cmd = conn.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = String.Format("{0} {1} {2} ", SqlUpdateFormat, Sql1.ToString(), Sql2.ToString());  
            // The key is bound as the trimmed string form of the row's CM_SEQ value.
            cmd.Parameters.AddWithValue("@CM_SEQ", argRow["CM_SEQ"].ToString().Trim());

            FbTransaction Tran;
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(conn, dbConDataHelper.databaseServerType);
                Tran = conn.BeginTransaction();

                cmd.Transaction = Tran;
                try
                {
                    cmd.ExecuteNonQuery();
                    Tran.Commit(); Result = 1;
                }
                catch (Exception inner)
                {
                    Tran.Rollback(); cmd.Dispose(); cmd = null; conn.Close(); conn.Dispose(); conn = null; 
                    throw (new Exception(inner.Message, inner));
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("데이타베이스 설정이 잘못되었습니다.\n"
                    + ex.Message, ex));
            }
            finally
            {
                if (cmd != null) { cmd.Dispose(); cmd = null; }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed) { conn.Close(); }
                    conn.Dispose(); conn = null;
                }
            }

            return Result;
        }

        /// <summary>
        /// Stores raw image bytes in CM_ADD_BINARY for one member in a committed transaction.
        /// Returns 1 on success and throws on failure.
        /// </summary>
        protected internal int fChristMemberUpdate_Image(long argCmSeq, byte[] argImageSource)
        {
            // Keys below 1 are rejected before any connection is opened.
            if (argCmSeq < 1)
            {
                throw (new Exception("수정할 데이터가 부족합니다. [E030040]"));
            }

            int Result = -1;

            FbConnection conn = dbConDataHelper.fGetSqlConnion() as FbConnection; FbCommand cmd = conn.CreateCommand(); 
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = " UPDATE CHRIST_MEMBER SET CM_ADD_BINARY = @CM_ADD_BINARY WHERE (CM_SEQ = @CM_SEQ) ";
            cmd.Parameters.Add("CM_SEQ", FbDbType.BigInt);
            cmd.Parameters.Add("CM_ADD_BINARY", FbDbType.Binary);
            cmd.Parameters["@CM_SEQ"].Value = argCmSeq;

            // A null or zero-length array clears the column to NULL instead of storing an empty
            // blob.
            if (argImageSource == null || argImageSource.Length == 0)
            {
                cmd.Parameters["@CM_ADD_BINARY"].Value = DBNull.Value;
            }
            else
            {
                cmd.Parameters["@CM_ADD_BINARY"].Value = argImageSource;
            }
            
            FbTransaction Tran;
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(conn, dbConDataHelper.databaseServerType);
                Tran = conn.BeginTransaction();

                cmd.Transaction = Tran;
                try
                {
                    cmd.ExecuteNonQuery();
                    Tran.Commit(); Result = 1;
                }
                catch (Exception inner)
                {
                    Tran.Rollback(); cmd.Dispose(); cmd = null; conn.Close(); conn.Dispose(); conn = null; 
                    throw (new Exception(inner.Message, inner));
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("데이타베이스 설정이 잘못되었습니다.\n"
                    + ex.Message, ex));
            }
            finally
            {
                if (cmd != null) { cmd.Dispose(); cmd = null; }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed) { conn.Close(); }
                    conn.Dispose(); conn = null;
                }
            }

            return Result; 
        }

        /// <summary>
        /// Reads CM_ADD_BINARY for one member. Returns the bytes, or null when there is no such
        /// member or the column is NULL.
        /// </summary>
        protected internal byte[] fChristMemberSelect_Image(long argCmSeq)
        {
            if (argCmSeq < 1)
            {
                throw (new Exception("수정할 데이터가 부족합니다. [E030040]"));
            }
            
            FbConnection conn = dbConDataHelper.fGetSqlConnion() as FbConnection; FbCommand cmd = conn.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = " SELECT CM_ADD_BINARY FROM CHRIST_MEMBER WHERE (CM_SEQ = @CM_SEQ) ";
            cmd.Parameters.Add("CM_SEQ", FbDbType.BigInt);
            cmd.Parameters["@CM_SEQ"].Value = argCmSeq;

            byte[] image;

            FbTransaction Tran;
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(conn, dbConDataHelper.databaseServerType);
                Tran = conn.BeginTransaction();

                cmd.Transaction = Tran;
                try
                {
                    // ExecuteScalar returns null when no row matches and DBNull when the column is
                    // NULL. Both cases are handled below.
                    object objImage = cmd.ExecuteScalar();
                    
                    Tran.Commit();

                    // A missing member and an empty image are not distinguished; either one yields
                    // null.
                    if (objImage == null || objImage == DBNull.Value)
                    {
                        image = null;
                    }
                    else
                    {
                        // A non-null value is cast directly to byte[], so the column must hold
                        // binary data.
                        image = (byte[])objImage;
                    }

                }
                catch (Exception inner)
                {
                    Tran.Rollback(); cmd.Dispose(); cmd = null; conn.Close(); conn.Dispose(); conn = null; 
                    throw (new Exception(inner.Message, inner));
                }
            }
            catch (Exception ex)
            {
                throw (new Exception("데이타베이스 설정이 잘못되었습니다.\n"
                    + ex.Message, ex));
            }
            finally
            {
                if (cmd != null) { cmd.Dispose(); cmd = null; }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed) { conn.Close(); }
                    conn.Dispose(); conn = null;
                }
            }

            // image is assigned on every path that reaches this return, because each failure path
            // throws.
            return image; 

        }

        #endregion 

        #region 삭제 전 관련 데이타 존재 여부 조회 
        /// <summary>
        /// 삭제 전 관련 데이타 존재 여부 조회 
        /// </summary> 
        /// <param name="argDelSeq">조회할 성도의 CM_SEQ</param>
        /// <returns>bool을 가진 List, Long을 가진 List</returns>
        protected internal List<Object> fChristMember_IsInserted_Data(long argDelSeq)
        { 
            //bool을 가진 List, Long을 가진 List 
            List<bool> listBool = new List<bool>();
            // The five slots share one fixed order in both lists: member, finance, worship,
            // leader, history. Callers read results by index.
            listBool.Add(false); //교인
            listBool.Add(false); //재정
            listBool.Add(false); //예배
            listBool.Add(false); //직책(인도자, 기도자)
            listBool.Add(false); //이력

            // -1 marks a count that was never filled in, as when a query returns null. A parse
            // failure makes long.TryParse store 0.
            List<long> listLong = new List<long>(); 
            listLong.Add(-1L); //교인
            listLong.Add(-1L); //재정
            listLong.Add(-1L); //예배
            listLong.Add(-1L); //직책(인도자, 기도자)
            listLong.Add(-1L); //이력
             
            // The result is a two-item list: index 0 is List<bool> (has data) and index 1 is
            // List<long> (counts).
            List<Object> listResult = new List<object>();
            listResult.Add(listBool); 
            listResult.Add(listLong); 
            

            // All five count queries share this connection and one transaction, opened once in the
            // try block.
            FbConnection conn = dbConDataHelper.fGetSqlConnion() as FbConnection;

            FbCommand commI = conn.CreateCommand();
            commI.CommandType = CommandType.Text; 
            // With first 1, this query reports whether the member row itself exists, giving 0 or
            // 1.
            commI.CommandText = @"select first 1 count(*) from christ_member where (cm_seq = @seq)";
            commI.Parameters.Add("@seq", FbDbType.BigInt).Value = argDelSeq; 

            FbCommand commF = conn.CreateCommand();
            commF.CommandType = CommandType.Text;
            commF.CommandText = @"select count(*) from finance_import where (fi_debtor_cm_seq = @seq)";
            commF.Parameters.Add("@seq", FbDbType.BigInt).Value = argDelSeq; 

            FbCommand commLW = conn.CreateCommand();
            commLW.CommandType = CommandType.Text;
            commLW.CommandText = @"select count(*) from  localworship where (lw_cm = @seq)";
            commLW.Parameters.Add("@seq", FbDbType.BigInt).Value = argDelSeq;

            FbCommand commLW2 = conn.CreateCommand();
            commLW2.CommandType = CommandType.Text;
            commLW2.CommandText = @"select count(*) from localworship where (lw_leader1 = @seq)";
            commLW2.Parameters.Add("@seq", FbDbType.BigInt).Value = argDelSeq;

            FbCommand commAH = conn.CreateCommand();
            commAH.CommandType = CommandType.Text;
            commAH.CommandText = @"select count(*) from christ_attend_history where (cah_cm_seq = @seq)";
            commAH.Parameters.Add("@seq", FbDbType.BigInt).Value = argDelSeq;

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(conn, dbConDataHelper.databaseServerType);

                // A ReadCommitted transaction covers all five read-only counts.
                FbTransaction tran = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                commI.Transaction = tran;
                commF.Transaction = tran;
                commLW.Transaction = tran;
                commLW2.Transaction = tran;
                commAH.Transaction = tran; 

                try
                {
                    #region 성도정보
                    // Each section works the same way: run the scalar, parse it into lo, store the
                    // count, and set the flag when the count is above 0.
                    object objI = commI.ExecuteScalar();

                    long lo = -1;
                    // lo is reset to -1 before each later query, so one query's value never
                    // carries over into the next slot.
                    if (objI != null) { long.TryParse(objI.ToString(), out lo); }
                    
                    listLong[0] = lo;

                    // Example: a count of 3 gives listLong[0] = 3 and listBool[0] = true, while a
                    // count of 0 leaves the flag false.
                    if (listLong[0] > 0)
                    {
                        listBool[0] = true; //교인 
                    }
                    #endregion

                    #region 재정
                    // Counts finance_import rows where the member is the debtor.
                    object objF = commF.ExecuteScalar();
                    
                    lo = -1;
                    if (objF != null) { long.TryParse(objF.ToString(), out lo); }

                    listLong[1] = lo;

                    if (listLong[1] > 0)
                    {
                        listBool[1] = true;
                    }
                    #endregion

                    #region 예배
                    lo = -1;
                    object objLW = commLW.ExecuteScalar();

                    if (objLW != null) { long.TryParse(objLW.ToString(), out lo); }

                    listLong[2] = lo;

                    if (listLong[2] > 0)
                    {
                        listBool[2] = true;
                    } 
                    #endregion
                    
                    #region 인도자
                    lo = -1;
                    object objLW2 = commLW2.ExecuteScalar();
                     
                    if (objLW2 != null) { long.TryParse(objLW2.ToString(), out lo); }

                    listLong[3] = lo; 
                     
                    if (listLong[3] > 0)
                    {
                        listBool[3] = true;
                    }
                    #endregion 

                    #region 이력 
                    lo = -1;
                    object objAH = commAH.ExecuteScalar();

                    if (objAH != null) { long.TryParse(objAH.ToString(), out lo); }

                    listLong[4] = lo;

                    if (listLong[4] > 0)
                    {
                        listBool[4] = true;
                    }
                    #endregion



                    // Commit runs only after all five counts have been stored.
                    tran.Commit();
                }
                catch (Exception inner)
                {
                    tran.Rollback();
                    throw (new Exception(inner.Message, inner));
                }
            }
            catch (Exception ex)
            {
                // Failures are rethrown with a search-failed message prefix, keeping the original
                // exception as InnerException.
                throw (new Exception("검색에 실패하였습니다. 다시 시도 하여 주세요\n\n" + ex.Message, ex));
            }
            finally
            {
                // The commands and the connection are disposed on every path. No null checks are
                // needed, because none of them is nulled before this block.
                commF.Dispose();
                commF = null;
                commI.Dispose();
                commI = null;
                commLW.Dispose();
                commLW = null;
                commLW2.Dispose();
                commLW2 = null;
                commAH.Dispose();
                commAH = null;

                conn.Close();
                conn.Dispose();
                conn = null; 
            }

            // Callers get both lists whether or not any related data was found. On failure the
            // method throws instead.
            return listResult; 
        }
        #endregion 

    }
}
