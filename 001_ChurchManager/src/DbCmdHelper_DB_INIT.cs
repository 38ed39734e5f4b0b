/*
 * Creates, inspects and migrates a Firebird schema and its data through the Firebird ADO.NET
 * provider. Each database method takes a connection from the shared DbConnectorHelper, opens it
 * with CommUtility.fOpen_mSystem_DbConnect, runs its statements in one FbTransaction, commits or
 * rolls back, and closes the connection in finally. Catalog readers query the RDB$ system tables.
 * Table builders run a CREATE TABLE followed by keys, indexes and column comments, and small DDL
 * helpers add, drop, retype and index columns. Conversion routines probe with "select first 1" and
 * run their UPDATE only when the probe finds a row.
 */
using System;
using System.Text;
using System.Data;

using System.Linq;
using System.Windows;


using System.Windows.Controls;


using FirebirdSql.Data.FirebirdClient;


namespace ChurchManager
{
    /// <summary>
    /// DB 초기화 프로그램
    /// </summary>
    public class DbCmdHelper_DB_INIT 
    {
        /// <summary>
        /// Connector supplied by the caller; every database method reads both its connection and
        /// databaseServerType from it, so replacing it through DbConDataHelper affects only calls
        /// made afterwards.
        /// </summary>
        private DbConnectorHelper dbConDataHelper;
        /// <summary>
        /// The helper is stored as given, with no null check; a null argument only shows up later
        /// as a NullReferenceException at the first database call.
        /// </summary>
        public DbCmdHelper_DB_INIT(DbConnectorHelper argSystemDbConHelper) {
            dbConDataHelper = argSystemDbConHelper;
        }

        /// <summary>
        /// Lets other classes in the assembly, or subclasses, swap the connector between calls;
        /// methods already running keep the connection they fetched.
        /// </summary>
        protected internal DbConnectorHelper DbConDataHelper {
            get {
                return dbConDataHelper;
            }

            set {
                dbConDataHelper = value;
            }
        }

        /// <summary>
        /// Returns whatever fGetSqlConnion gives, typed as IDbConnection. The other methods here
        /// open such a connection themselves through CommUtility.fOpen_mSystem_DbConnect before use
        /// and dispose it afterwards, so a caller of this one has the same duties.
        /// </summary>
        protected internal IDbConnection fCmsGetFbConnection()  {
            return dbConDataHelper.fGetSqlConnion();
        }

        /// <summary>
        /// Turns every user-defined index back on, apart from those on the two excluded tables, by
        /// running one server-side EXECUTE BLOCK. Indexes left INACTIVE by the ADMIN_MEMBER and
        /// ADMIN_PERMISSION builders further down are among those it reactivates. The return value
        /// is the count that ExecuteNonQuery reports for the block; any failure is thrown, not
        /// returned.
        /// </summary>
        protected internal int mSystemDb_Active_Index() {
            // Overwritten by ExecuteNonQuery; the -1 is what comes back only if that assignment is
            // skipped without an exception.
            int result_value = -1; //Defalut

            StringBuilder insert_stringbuilder = new StringBuilder();
            // The block loops over rdb$indices, where a system_flag of null or 0 marks indexes
            // created by users, builds an "ALTER INDEX name ACTIVE;" string for each and runs it
            // with EXECUTE STATEMENT. Ordering by rdb$foreign_key nulls first handles primary,
            // unique and plain indexes before foreign-key indexes, since a foreign key needs the
            // key it references to be active. Each generated statement has to fit in the
            // 1000-character variable.
            string cmd_string = @"
 EXECUTE BLOCK AS
 DECLARE VARIABLE stmt VARCHAR(1000);
 BEGIN
     for select 'ALTER INDEX '||rdb$index_name ||' ACTIVE;'
     from rdb$indices
     where (rdb$system_flag is null or rdb$system_flag = 0)
         and RDB$RELATION_NAME NOT IN ('ORGANIZATION_MASTER','ORGANIZATION_POSITION')
     order by rdb$foreign_key nulls first
     into :stmt
     do EXECUTE STATEMENT :stmt;
 END
";
            // The cast happens outside the try, so a connection that isn't an FbConnection raises
            // InvalidCastException directly instead of the wrapped configuration message below.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = cmd_string;

            try {
                // Opening is inside the outer try, so a bad server type or unreachable database
                // reaches the caller with the "database settings are wrong" prefix added in the
                // outer catch.
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                // Firebird DDL is transactional: the ALTER INDEX statements run by the block only
                // take effect when this transaction commits.
                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;

                try {
                    // One call runs the whole block; every index is altered server-side, so no
                    // per-index round trips happen here.
                    result_value = cmd.ExecuteNonQuery();
                    fbt.Commit();
                } catch (Exception ex) {
                    // Rolling back undoes any indexes the block had already reactivated, so a
                    // failure part-way leaves the index states as they were before the call.
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                // The inner exception is wrapped again here, so callers get the Korean
                // configuration prefix, with the original provider exception two levels down in
                // InnerException.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            } finally {
                // Runs on success and failure alike; the command is released before the connection
                // that created it.
                if (cmd != null) {
                    cmd.Dispose();
                    cmd = null;
                }

                if (con != null) {
                    // Close is called only for a connection that is still open, then Dispose
                    // releases it either way.
                    if (con.State != ConnectionState.Closed) {  con.Close(); }
                    con.Dispose();
                    con = null;
                }
            }
            // Reached only after a successful commit, since both catch blocks rethrow.
            return result_value;
        }


        /// <summary>
        /// Checks whether a named table exists with user columns and, if so, appends one row
        /// holding its name to argTable. argTable must already have a TABLE_NAME column, or the
        /// DataRow indexer throws. Returns 1 when a row was added and -1 when nothing matched, so
        /// callers can use it as an existence test.
        /// </summary>
        protected internal int mSystemDb_Select(DataTable argTable, string argTableName) {
            int result_value = -1; //Defalut

            // A null name is rejected before any connection is fetched; blank names are not
            // rejected here and simply match no table.
            if (argTableName == null) { throw new Exception("가져올 테이블이 없습니다."); }

            System.Text.StringBuilder insert_stringbuilder = new System.Text.StringBuilder();
            // The query is assembled by appending fragments; each fragment begins with spaces so
            // the joined text stays valid SQL.
            insert_stringbuilder.Append("  select");
            insert_stringbuilder.Append("    r.rdb$relation_name as TABLE_NAME ");
            insert_stringbuilder.Append("  from ");
            // Joining rdb$relation_fields to rdb$fields and rdb$types keeps only columns whose
            // field type has a registered type name, so a table with no such column is reported as
            // missing.
            insert_stringbuilder.Append("    rdb$relation_fields r, rdb$types t, rdb$fields f ");
            insert_stringbuilder.Append("  where ");
            insert_stringbuilder.Append("    f.rdb$field_name=r.rdb$field_source and ");
            insert_stringbuilder.Append("    r.rdb$system_flag = 0 and ");
            insert_stringbuilder.Append("    t.rdb$field_name='RDB$FIELD_TYPE' and ");
            insert_stringbuilder.Append("    f.rdb$field_type=t.rdb$type ");
            // Any non-null name leads into this branch, so the relation-name filter is added for
            // every call that gets past the null check. A name that is blank after trimming and
            // removing quotes becomes relation_name = '', which matches nothing and makes the
            // method return -1.
            if (argTableName != null || (!string.IsNullOrEmpty(argTableName.Trim().Replace("'", "")))) {
                // Single quotes are removed before the name goes into the literal. The comparison
                // is case-sensitive against stored names, which Firebird keeps in upper case for
                // unquoted identifiers, so "code_define" finds nothing while "CODE_DEFINE" does.
                insert_stringbuilder.Append("    and r.rdb$relation_name = '" + argTableName.Trim().Replace("'", "") + "'");
            }
            // Grouping collapses the one-row-per-column join down to one row per table, so a match
            // adds exactly one row to argTable.
            insert_stringbuilder.Append("    group by r.rdb$relation_name ");
            insert_stringbuilder.Append("    ; ");

            string cmd_string = insert_stringbuilder.ToString();

            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = cmd_string;

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                // Even this read runs in an explicit transaction, which is committed once the rows
                // have been read.
                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;

                try {
                
                    FbDataReader dr;
                    dr = cmd.ExecuteReader();

                    // rdb$relation_name is a fixed-length CHAR catalog column, so the copied name
                    // may carry trailing spaces; compare it trimmed.
                    while(dr.Read()) {
                        DataRow dr_contact = argTable.NewRow();
                        dr_contact["TABLE_NAME"] = dr["TABLE_NAME"];

                        argTable.Rows.Add(dr_contact);
                        // Set on every row, but one row is the most the grouping can yield for a
                        // single name, so 1 simply means "found".
                        result_value = 1;
                    }

                    // The transaction is committed after the loop has consumed every row, then the
                    // reader is closed.
                    fbt.Commit();

                    if (!dr.IsClosed) {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }
                } catch (Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                // Every failure, including a missing TABLE_NAME column in argTable, reaches the
                // caller under the same configuration prefix.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            } finally {
                if (cmd != null) {
                    cmd.Dispose();
                    cmd = null;
                }

                if (con != null) {
                    if (con.State != ConnectionState.Closed) {  con.Close(); }
                    con.Dispose();
                    con = null;
                }
            }
            // Either 1 (table found, one row added) or -1 (no match).
            return result_value;
        }


        /// <summary>
        /// Lists every user column of one table into argTable, one row per column, with its name,
        /// position, type name, byte length and null flag. argTable must already define those six
        /// columns, and rows are appended to whatever it already holds. Returns 1 if at least one
        /// column was found and -1 otherwise.
        /// </summary>
        protected internal int mSystemDb_Schema_Select(DataTable argTable, string argTableName) {
            int result_value = -1; //Defalut

            // Same null guard as mSystemDb_Select; a blank name passes and yields no rows.
            if (argTableName == null) { throw new Exception("가져올 테이블이 없습니다."); }

            System.Text.StringBuilder insert_stringbuilder = new System.Text.StringBuilder();
            insert_stringbuilder.Append("  select");
            // The column list mirrors the DataTable columns filled below, and an alias is the only
            // name the reader can index by.
            insert_stringbuilder.Append("    r.rdb$relation_name as TABLE_NAME, ");
            insert_stringbuilder.Append("    r.rdb$field_name as FIELD_NAME, ");
            insert_stringbuilder.Append("    r.rdb$field_position as FIELD_POSITION, ");
            // TYPE_NAME comes from rdb$types for the RDB$FIELD_TYPE domain, so it is the server's
            // internal type name rather than the declared SQL spelling.
            insert_stringbuilder.Append("    t.rdb$type_name as TYPE_NAME, ");
            // rdb$field_length is the storage length in bytes, so for multi-byte character sets it
            // is larger than the declared character count.
            insert_stringbuilder.Append("    f.rdb$field_length  as FIELD_LENGTH, ");
            // rdb$null_flag is 1 for columns declared NOT NULL and null otherwise, so nullable
            // columns arrive as DBNull.
            insert_stringbuilder.Append("    r.rdb$null_flag as NULL_FLAG, ");
            insert_stringbuilder.Append("    f.rdb$validation_source as VALIDATION_SOURCE ");
            insert_stringbuilder.Append("  from ");
            insert_stringbuilder.Append("    rdb$relation_fields r, rdb$types t, rdb$fields f ");
            insert_stringbuilder.Append("  where ");
            insert_stringbuilder.Append("    f.rdb$field_name=r.rdb$field_source and ");
            insert_stringbuilder.Append("    r.rdb$system_flag = 0 and ");
            insert_stringbuilder.Append("    t.rdb$field_name='RDB$FIELD_TYPE' and ");
            insert_stringbuilder.Append("    f.rdb$field_type=t.rdb$type ");
            // As in mSystemDb_Select, any non-null name adds the filter; quotes are stripped and
            // the match is case-sensitive.
            if (argTableName != null || (!string.IsNullOrEmpty(argTableName.Trim().Replace("'", "")))) {
                insert_stringbuilder.Append("    and r.rdb$relation_name = '" + argTableName.Trim().Replace("'", "") + "'");
            }
            // No ORDER BY is given, so rows arrive in whatever order the server returns; sort on
            // FIELD_POSITION if column order matters.
            insert_stringbuilder.Append("    ; ");

            string cmd_string = insert_stringbuilder.ToString();

            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = cmd_string;

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;

                try {
                    FbDataReader dr;
                    // The reader belongs to the transaction begun above and is read to the end
                    // before the commit.
                    dr = cmd.ExecuteReader();

                    // Each catalog row becomes one DataRow; the value types are whatever the
                    // provider returns for the catalog columns.
                    while(dr.Read()) {
                        DataRow dr_contact = argTable.NewRow();
                        dr_contact["TABLE_NAME"] = dr["TABLE_NAME"];
                        dr_contact["FIELD_NAME"] = dr["FIELD_NAME"];
                        dr_contact["FIELD_POSITION"] = dr["FIELD_POSITION"];
                        dr_contact["TYPE_NAME"] = dr["TYPE_NAME"];
                        dr_contact["FIELD_LENGTH"] = dr["FIELD_LENGTH"];
                        dr_contact["NULL_FLAG"] = dr["NULL_FLAG"];

                        argTable.Rows.Add(dr_contact);
                        // Marks that at least one column exists; an existing table always has at
                        // least one column, so -1 means the name matched no table.
                        result_value = 1;
                    }

                    fbt.Commit();

                    if (!dr.IsClosed) {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }
                } catch (Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                // Includes failures from argTable itself, such as a missing FIELD_NAME column,
                // under the configuration prefix.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            } finally {
                if (cmd != null) {
                    cmd.Dispose();
                    cmd = null;
                }

                if (con != null) {
                    if (con.State != ConnectionState.Closed) {  con.Close(); }
                    con.Dispose();
                    con = null;
                }
            }
            // 1 when columns were added to argTable, -1 when nothing matched.
            return result_value;
        }


        /// <summary>
        /// 【테이블 생성】 [MESSAGE_SEND_RECEIPT]
        /// </summary>
        protected internal bool mSystemDb_MESSAGE_SEND_RECEIPT_CREATE() {
            // Builds the MESSAGE_SEND_RECEIPT table with a separate command for each statement,
            // because one Firebird command runs one DSQL statement. Command 0 creates the table
            // and the other twenty attach column comments, all in one transaction, so a failing
            // comment also rolls back the table creation. Running it when the table already exists
            // fails on the CREATE and leaves the schema unchanged.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            // Each extra command is bound to the same connection and later to the same
            // transaction, which keeps all twenty-one statements atomic.
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            FbCommand cmd2 = (FbCommand)con.CreateCommand();
            FbCommand cmd3 = (FbCommand)con.CreateCommand();
            FbCommand cmd4 = (FbCommand)con.CreateCommand();
            FbCommand cmd5 = (FbCommand)con.CreateCommand();
            FbCommand cmd6 = (FbCommand)con.CreateCommand();
            FbCommand cmd7 = (FbCommand)con.CreateCommand();
            FbCommand cmd8 = (FbCommand)con.CreateCommand();
            FbCommand cmd9 = (FbCommand)con.CreateCommand();
            FbCommand cmd10 = (FbCommand)con.CreateCommand();
            FbCommand cmd11 = (FbCommand)con.CreateCommand();
            FbCommand cmd12 = (FbCommand)con.CreateCommand();
            FbCommand cmd13 = (FbCommand)con.CreateCommand();
            FbCommand cmd14 = (FbCommand)con.CreateCommand();
            FbCommand cmd15 = (FbCommand)con.CreateCommand();
            FbCommand cmd16 = (FbCommand)con.CreateCommand();
            FbCommand cmd17 = (FbCommand)con.CreateCommand();
            FbCommand cmd18 = (FbCommand)con.CreateCommand();
            FbCommand cmd19 = (FbCommand)con.CreateCommand();
            FbCommand cmd20 = (FbCommand)con.CreateCommand();
            // Text commands send the SQL as written; no stored-procedure call syntax is produced.
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;
            cmd2.CommandType = CommandType.Text;
            cmd3.CommandType = CommandType.Text;
            cmd4.CommandType = CommandType.Text;
            cmd5.CommandType = CommandType.Text;
            cmd6.CommandType = CommandType.Text;
            cmd7.CommandType = CommandType.Text;
            cmd8.CommandType = CommandType.Text;
            cmd9.CommandType = CommandType.Text;
            cmd10.CommandType = CommandType.Text;
            cmd11.CommandType = CommandType.Text;
            cmd12.CommandType = CommandType.Text;
            cmd13.CommandType = CommandType.Text;
            cmd14.CommandType = CommandType.Text;
            cmd15.CommandType = CommandType.Text;
            cmd16.CommandType = CommandType.Text;
            cmd17.CommandType = CommandType.Text;
            cmd18.CommandType = CommandType.Text;
            cmd19.CommandType = CommandType.Text;
            cmd20.CommandType = CommandType.Text;

            // UUID is the primary key. The SEND_AMT family defaults to 0 and is NOT NULL, so
            // inserts may omit them, and the three attachment pairs store binary blobs (sub_type
            // 0) with a separate type label each.
            var q = @"
                CREATE TABLE MESSAGE_SEND_RECEIPT
                (
                    UUID Varchar(50) NOT NULL,
                    SEND_TYPE Varchar(20) NOT NULL,
                    SEND_FORM Varchar(20) NOT NULL,
                    RESERVE_DATE Timestamp,
                    RECEPTION_DATE Timestamp NOT NULL,
                    SEND_NUM Varchar(20) NOT NULL,
                    SUBJECT Varchar(100) NOT NULL,
                    CONTENTS Varchar(4000) NOT NULL,
                    SEND_AMT Integer default 0 NOT NULL,
                    SEND_AMT_S Integer default 0 NOT NULL,
                    SEND_AMT_F Integer default 0 NOT NULL,
                    SEND_AMT_C Integer default 0 NOT NULL,
                    SEND_AMT_R Integer default 0 NOT NULL,
                    RECEIVE_NO Varchar(100),
                    SENDING_DATE  Timestamp,
                    RECEPTION_NO Varchar(20) NOT NULL,
                    ATT_FILE1 Blob sub_type 0,
                    ATT_FILE_TYPE1 Varchar(20),
                    ATT_FILE2 Blob sub_type 0,
                    ATT_FILE_TYPE2 Varchar(20),
                    ATT_FILE3 Blob sub_type 0,
                    ATT_FILE_TYPE3 Varchar(20),
                    CONSTRAINT PK_MESSAGE_SEND_RECEIPT PRIMARY KEY (UUID)
                );";
            // COMMENT ON stores text in the catalog description of the column, so each of these
            // can only run after the CREATE TABLE above, in this same transaction.
            var q1 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.UUID IS '고유id';";
            var q2 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.SEND_TYPE IS '형식 SMS,LMS,MMS..';";
            var q3 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.SEND_FORM IS '일반 광고형 , N  ADD';";
            var q4 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.RESERVE_DATE IS '예약발송시간';";
            var q5 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.RECEPTION_DATE IS '접수(등록)시간';";
            var q6 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.SEND_NUM IS '발신번호';";
            var q7 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.SUBJECT IS '제목';";
            var q8 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.CONTENTS IS '내용';";
            var q9 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.SEND_AMT IS '발송갯수';";
            var q10 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.RECEPTION_NO IS '접수(등록)번호';";
            var q11 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.ATT_FILE1 IS '첨부파일1';";
            var q12 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.ATT_FILE_TYPE1 IS '첨부파일 유형 (이미지,문서파일)';";
            var q13 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.ATT_FILE_TYPE2 IS '첨부2';";
            var q14 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.ATT_FILE_TYPE3 IS '첨부3';";
            // The descriptions for SEND_AMT_S, SEND_AMT_F, SEND_AMT_C and SEND_AMT_R begin with a
            // space, which is stored as part of the comment.
            var q15 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.SEND_AMT_S IS ' 발송성공';";
            var q16 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.SEND_AMT_F IS ' 발송실패';";
            var q17 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.SEND_AMT_C IS ' 발송취소';";
            var q18 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.SEND_AMT_R IS ' 발송대기';";
            var q19 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.RECEIVE_NO IS ' 수신번호(대표번호 외xx명)';";
            var q20 = @" COMMENT ON COLUMN MESSAGE_SEND_RECEIPT.SENDING_DATE IS '발송시간';";

            // q is already a string, so ToString returns it unchanged.
            cmd.CommandText = q.ToString();
            cmd1.CommandText = q1;
            cmd2.CommandText = q2;
            cmd3.CommandText = q3;
            cmd4.CommandText = q4;
            cmd5.CommandText = q5;
            cmd6.CommandText = q6;
            cmd7.CommandText = q7;
            cmd8.CommandText = q8;
            cmd9.CommandText = q9;
            cmd10.CommandText = q10;
            cmd11.CommandText = q11;
            cmd12.CommandText = q12;
            cmd13.CommandText = q13;
            cmd14.CommandText = q14;
            cmd15.CommandText = q15;
            cmd16.CommandText = q16;
            cmd17.CommandText = q17;
            cmd18.CommandText = q18;
            cmd19.CommandText = q19;
            cmd20.CommandText = q20;

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                // One transaction is assigned to every command; a command left without it would be
                // rejected by the provider, since the connection has an active transaction.
                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                cmd2.Transaction = fbt;
                cmd3.Transaction = fbt;
                cmd4.Transaction = fbt;
                cmd5.Transaction = fbt;
                cmd6.Transaction = fbt;
                cmd7.Transaction = fbt;
                cmd8.Transaction = fbt;
                cmd9.Transaction = fbt;
                cmd10.Transaction = fbt;
                cmd11.Transaction = fbt;
                cmd12.Transaction = fbt;
                cmd13.Transaction = fbt;
                cmd14.Transaction = fbt;
                cmd15.Transaction = fbt;
                cmd16.Transaction = fbt;
                cmd17.Transaction = fbt;
                cmd18.Transaction = fbt;
                cmd19.Transaction = fbt;
                cmd20.Transaction = fbt;

                try {
                    // Order matters: the table must exist before any COMMENT ON targets its
                    // columns.
                    cmd.ExecuteNonQuery();
                    cmd1.ExecuteNonQuery();
                    cmd2.ExecuteNonQuery();
                    cmd3.ExecuteNonQuery();
                    cmd4.ExecuteNonQuery();
                    cmd5.ExecuteNonQuery();
                    cmd6.ExecuteNonQuery();
                    cmd7.ExecuteNonQuery();
                    cmd8.ExecuteNonQuery();
                    cmd9.ExecuteNonQuery();
                    cmd10.ExecuteNonQuery();
                    cmd11.ExecuteNonQuery();
                    cmd12.ExecuteNonQuery();
                    cmd13.ExecuteNonQuery();
                    cmd14.ExecuteNonQuery();
                    cmd15.ExecuteNonQuery();
                    cmd16.ExecuteNonQuery();
                    cmd17.ExecuteNonQuery();
                    cmd18.ExecuteNonQuery();
                    cmd19.ExecuteNonQuery();
                    cmd20.ExecuteNonQuery();

                    // Commits the table together with its comments; until then other connections
                    // can't see the new table.
                    fbt.Commit();
                } catch(Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch(Exception ex) {
                // Rethrows the exception built in the inner catch without adding the configuration
                // prefix the catalog methods use; "throw ex" restarts the stack trace here, while
                // the provider's original exception stays in InnerException.
                throw ex;
            } finally {
                // The finally block releases the first command and then closes and disposes the
                // connection.
                cmd.Dispose();
                cmd = null;
                con.Close();
                con.Dispose();
                con = null;
            }
            // The only return path, so the result is true whenever the method returns; any failure
            // arrives as an exception instead.
            return true;
        }


        /// <summary>
        /// 【테이블 생성】 [BUDGET_ACCOUNT]
        /// </summary>
        protected internal bool mSystemDb_BUDGET_ACCOUNT_CREATE() {
            // Builds BUDGET_ACCOUNT: command 0 creates the table, commands 1 and 2 add two
            // indexes, and commands 3 to 17 attach fifteen column comments, all committed
            // together. The table has no primary key. The BA_ACCOUNT column that
            // mSystemDb_TextToIndexConvert_BudgetAccount_Account fills is not part of this
            // definition, so it has to be added, such as with mSystemDb_TableColumnCreate, before
            // that routine runs.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            FbCommand cmd2 = (FbCommand)con.CreateCommand();
            FbCommand cmd3 = (FbCommand)con.CreateCommand();
            FbCommand cmd4 = (FbCommand)con.CreateCommand();
            FbCommand cmd5 = (FbCommand)con.CreateCommand();
            FbCommand cmd6 = (FbCommand)con.CreateCommand();
            FbCommand cmd7 = (FbCommand)con.CreateCommand();
            FbCommand cmd8 = (FbCommand)con.CreateCommand();
            FbCommand cmd9 = (FbCommand)con.CreateCommand();
            FbCommand cmd10 = (FbCommand)con.CreateCommand();
            FbCommand cmd11 = (FbCommand)con.CreateCommand();
            FbCommand cmd12 = (FbCommand)con.CreateCommand();
            FbCommand cmd13 = (FbCommand)con.CreateCommand();
            FbCommand cmd14 = (FbCommand)con.CreateCommand();
            FbCommand cmd15 = (FbCommand)con.CreateCommand();
            FbCommand cmd16 = (FbCommand)con.CreateCommand();
            FbCommand cmd17 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;
            cmd2.CommandType = CommandType.Text;
            cmd3.CommandType = CommandType.Text;
            cmd4.CommandType = CommandType.Text;
            cmd5.CommandType = CommandType.Text;
            cmd6.CommandType = CommandType.Text;
            cmd7.CommandType = CommandType.Text;
            cmd8.CommandType = CommandType.Text;
            cmd9.CommandType = CommandType.Text;
            cmd10.CommandType = CommandType.Text;
            cmd11.CommandType = CommandType.Text;
            cmd12.CommandType = CommandType.Text;
            cmd13.CommandType = CommandType.Text;
            cmd14.CommandType = CommandType.Text;
            cmd15.CommandType = CommandType.Text;
            cmd16.CommandType = CommandType.Text;
            cmd17.CommandType = CommandType.Text;

            // Each appended fragment ends with a comma and space except the last column, so adding
            // a column means keeping that separator pattern.
            System.Text.StringBuilder create_table_query = new System.Text.StringBuilder();
            create_table_query.Append(" CREATE TABLE BUDGET_ACCOUNT ( ");
            create_table_query.Append("     BA_YEAR               INTEGER, ");
            create_table_query.Append("     BA_MONTH              INTEGER, ");
            create_table_query.Append("     BA_DAY                INTEGER, ");
            create_table_query.Append("     BA_QUARTER            INTEGER, ");
            create_table_query.Append("     BA_CODE               VARCHAR(50), ");
            create_table_query.Append("     BA_ACCOUNT_NAME       VARCHAR(200), ");
            create_table_query.Append("     BA_ACCOUNT_SUB_NAME   VARCHAR(200), ");
            create_table_query.Append("     BA_ACCOUNT_DSUB_NAME  VARCHAR(200), ");
            create_table_query.Append("     BA_AMOUNT             INTEGER DEFAULT 0, ");
            create_table_query.Append("     BA_AMOUNT_SUB         INTEGER, ");
            create_table_query.Append("     BA_AMOUNT_DSUB        INTEGER, ");
            create_table_query.Append("     BA_ACCOUNT_TYPE       INTEGER, ");
            // BOOLEAN is Firebird's native type; the other builders mark it the same way.
            create_table_query.Append("     BA_ACCOUNT_IO_TYPE    BOOLEAN,  ");
            // Rows inserted without a registration time get the server's current timestamp at
            // insert.
            create_table_query.Append("     BA_REGISTER_DATETIME  TIMESTAMP DEFAULT CURRENT_TIMESTAMP, ");
            create_table_query.Append("     BA_MODY_DATETIME      TIMESTAMP, ");
            create_table_query.Append("     BA_REGISTER_CM_SEQ    INTEGER, ");
            create_table_query.Append("     BA_MODY_CM_SEQ        INTEGER, ");
            create_table_query.Append("     BA_REGISTER_CM_NAME   VARCHAR(100), ");
            create_table_query.Append("     BA_MODY_CM_NAME       VARCHAR(100), ");
            create_table_query.Append("     BA_ADD_VAR1           VARCHAR(50), ");
            create_table_query.Append("     BA_ADD_VAR2           VARCHAR(50), ");
            create_table_query.Append("     BA_ADD_VAR3           VARCHAR(100), ");
            create_table_query.Append("     BA_ADD_VAR4           VARCHAR(200), ");
            create_table_query.Append("     BA_ADD_INT1           INTEGER, ");
            create_table_query.Append("     BA_ADD_INT2           INTEGER, ");
            create_table_query.Append("     BA_ADD_INT3           INTEGER, ");
            create_table_query.Append("     BA_ADD_BIG1           BIGINT, ");
            create_table_query.Append("     BA_ADD_BIG2           BIGINT, ");
            create_table_query.Append("     BA_ADD_BOL1           BOOLEAN,  ");
            create_table_query.Append("     BA_ADD_BOL2           BOOLEAN,  ");
            create_table_query.Append("     BA_ADD_BOL3           BOOLEAN  ");
            create_table_query.Append(" ); ");

            // Index 1 serves lookups by BA_YEAR, which is the filter the budget conversion
            // routines join on.
            string cmd_index1 = " CREATE INDEX BUDGET_ACCOUNT_IDX1 ON BUDGET_ACCOUNT (BA_YEAR); ";
            // The composite index leads with the three account-name levels, matching how the
            // text-to-index conversions compare names.
            string cmd_index2 = " CREATE INDEX BUDGET_ACCOUNT_IDX2 ON BUDGET_ACCOUNT (BA_ACCOUNT_NAME, BA_ACCOUNT_SUB_NAME, BA_ACCOUNT_DSUB_NAME, BA_ACCOUNT_TYPE); ";

            // Comments cover the first fifteen columns; the extra BA_ADD_* columns stay without
            // descriptions.
            string q1  = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_YEAR IS '예산 년도 기준'; ";
            string q2  = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_MONTH IS '예산 월기준'; ";
            string q3  = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_DAY IS '예산 일 기준'; ";
            string q4  = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_QUARTER IS '예산 분기 기준'; ";
            string q5  = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_CODE IS '예산코드'; ";
            string q6  = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_ACCOUNT_NAME IS '계정 관'; ";
            string q7  = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_ACCOUNT_SUB_NAME IS '계정 항'; ";
            string q8  = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_ACCOUNT_DSUB_NAME IS '계정 목'; ";
            string q9  = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_AMOUNT IS '예산금액'; ";
            string q10 = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_AMOUNT_SUB IS '예산금액 관'; ";
            string q11 = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_AMOUNT_DSUB IS '예산금액 목'; ";
            string q12 = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_ACCOUNT_TYPE IS '계정형식 (헌금,수입,지출)'; ";
            string q13 = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_ACCOUNT_IO_TYPE IS '수입,지출 구분'; ";
            string q14 = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_REGISTER_DATETIME IS '등록일'; ";
            string q15 = "COMMENT ON COLUMN BUDGET_ACCOUNT.BA_MODY_DATETIME IS '수정일'; ";

            // Command order is create, then indexes, then comments, because both later kinds
            // reference the new table.
            cmd.CommandText = create_table_query.ToString();
            cmd1.CommandText = cmd_index1;
            cmd2.CommandText = cmd_index2;

            cmd3.CommandText = q1;
            cmd4.CommandText = q2;
            cmd5.CommandText = q3;
            cmd6.CommandText = q4;
            cmd7.CommandText = q5;
            cmd8.CommandText = q6;
            cmd9.CommandText = q7;
            cmd10.CommandText = q8;
            cmd11.CommandText = q9;
            cmd12.CommandText = q10;
            cmd13.CommandText = q11;
            cmd14.CommandText = q12;
            cmd15.CommandText = q13;
            cmd16.CommandText = q14;
            cmd17.CommandText = q15;

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                // All eighteen commands share this transaction, so the table, its indexes and its
                // comments are committed or discarded together.
                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                cmd2.Transaction = fbt;
                cmd3.Transaction = fbt;
                cmd4.Transaction = fbt;
                cmd5.Transaction = fbt;
                cmd6.Transaction = fbt;
                cmd7.Transaction = fbt;
                cmd8.Transaction = fbt;
                cmd9.Transaction = fbt;
                cmd10.Transaction = fbt;
                cmd11.Transaction = fbt;
                cmd12.Transaction = fbt;
                cmd13.Transaction = fbt;
                cmd14.Transaction = fbt;
                cmd15.Transaction = fbt;
                cmd16.Transaction = fbt;
                cmd17.Transaction = fbt;

                try {
                    // Execution follows the command numbers, so the CREATE runs before anything
                    // that depends on it.
                    cmd.ExecuteNonQuery();
                    cmd1.ExecuteNonQuery();
                    cmd2.ExecuteNonQuery();
                    cmd3.ExecuteNonQuery();
                    cmd4.ExecuteNonQuery();
                    cmd5.ExecuteNonQuery();
                    cmd6.ExecuteNonQuery();
                    cmd7.ExecuteNonQuery();
                    cmd8.ExecuteNonQuery();
                    cmd9.ExecuteNonQuery();
                    cmd10.ExecuteNonQuery();
                    cmd11.ExecuteNonQuery();
                    cmd12.ExecuteNonQuery();
                    cmd13.ExecuteNonQuery();
                    cmd14.ExecuteNonQuery();
                    cmd15.ExecuteNonQuery();
                    cmd16.ExecuteNonQuery();
                    cmd17.ExecuteNonQuery();
                    // Committing here makes the table and indexes visible to other connections.
                    fbt.Commit();
                } catch(Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch(Exception ex) {
                // As in the other builders, the inner exception is rethrown without the
                // configuration prefix.
                throw ex;
            } finally {
                cmd.Dispose();
                cmd = null;
                con.Close();
                con.Dispose();
                con = null;
            }
            // Reached only when every statement succeeded.
            return true;
        }

        /// <summary>
        /// 【테이블 생성】 [CODE_DEFINE]
        /// </summary>
        protected internal bool mSystemDb_CODE_DEFINE_CREATE() {
            // Builds CODE_DEFINE: creates the table, adds a primary key backed by a descending
            // index, adds a secondary index, then comments seven columns, all in one transaction.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            FbCommand cmd2 = (FbCommand)con.CreateCommand();
            FbCommand cmd3 = (FbCommand)con.CreateCommand();
            FbCommand cmd4 = (FbCommand)con.CreateCommand();
            FbCommand cmd5 = (FbCommand)con.CreateCommand();
            FbCommand cmd6 = (FbCommand)con.CreateCommand();
            FbCommand cmd7 = (FbCommand)con.CreateCommand();
            FbCommand cmd8 = (FbCommand)con.CreateCommand();
            FbCommand cmd9 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;
            cmd2.CommandType = CommandType.Text;
            cmd3.CommandType = CommandType.Text;
            cmd4.CommandType = CommandType.Text;
            cmd5.CommandType = CommandType.Text;
            cmd6.CommandType = CommandType.Text;
            cmd7.CommandType = CommandType.Text;
            cmd8.CommandType = CommandType.Text;
            cmd9.CommandType = CommandType.Text;

            // The table holds a code, its text and value plus spare typed columns (VAR, INT, BIG,
            // BOL, BOB) for later use.
            System.Text.StringBuilder cmd_string = new System.Text.StringBuilder();
            cmd_string.Append(" CREATE TABLE CODE_DEFINE ( ");
            cmd_string.Append("     CD_CODE       VARCHAR(20) NOT NULL, ");
            cmd_string.Append("     CD_TEXT       VARCHAR(50) NOT NULL, ");
            cmd_string.Append("     CD_VALUE      VARCHAR(100), ");
            // CHARACTER SET NONE stores the comment bytes without transliteration, unlike the
            // other VARCHAR columns, which use the database default.
            cmd_string.Append("     CD_COMMENT    VARCHAR(80) CHARACTER SET NONE, ");
            cmd_string.Append("     CD_DATE       DATE, ");
            cmd_string.Append("     CD_TIMESTAMP  TIMESTAMP, ");
            cmd_string.Append("     CD_USED       BOOLEAN,  ");
            cmd_string.Append("     CD_SORT       INTEGER, ");
            cmd_string.Append("     CD_ADD_VAR1   VARCHAR(50), ");
            cmd_string.Append("     CD_ADD_VAR2   VARCHAR(50), ");
            cmd_string.Append("     CD_ADD_VAR3   VARCHAR(200), ");
            cmd_string.Append("     CD_ADD_INT1   INTEGER, ");
            cmd_string.Append("     CD_ADD_INT2   INTEGER, ");
            cmd_string.Append("     CD_ADD_INT3   INTEGER, ");
            cmd_string.Append("     CD_ADD_BIG1   BIGINT, ");
            cmd_string.Append("     CD_ADD_BIG2   BIGINT, ");
            cmd_string.Append("     CD_ADD_BOL1   BOOLEAN,  ");
            cmd_string.Append("     CD_ADD_BOL2   BOOLEAN,  ");
            cmd_string.Append("     CD_ADD_BOL3   BOOLEAN,  ");
            // BLOB sub_type 1 holds text and sub_type 0 binary data; the segment size only sets
            // the default chunk length for blob I/O.
            cmd_string.Append("     CD_ADD_BOB1   BLOB SUB_TYPE 1 SEGMENT SIZE 512, ");
            cmd_string.Append("     CD_ADD_BOB2   BLOB SUB_TYPE 1 SEGMENT SIZE 512, ");
            cmd_string.Append("     CD_ADD_BOB3   BLOB SUB_TYPE 0 SEGMENT SIZE 2048 ");
            cmd_string.Append(" ); ");

            // The primary key is added after creation with USING DESCENDING INDEX, which names the
            // backing index PK_CODE_DEFINE and sorts CD_CODE from high to low.
            string pk1 = " ALTER TABLE CODE_DEFINE ADD CONSTRAINT PK_CODE_DEFINE PRIMARY KEY (CD_CODE) USING DESCENDING INDEX PK_CODE_DEFINE; ";

            // Index on CD_CODE plus CD_TEXT, alongside the key's own index.
            string idx1 = " CREATE INDEX CODE_DEFINE_IDX1 ON CODE_DEFINE (CD_CODE, CD_TEXT); ";

            // Only the first seven columns get comments; the spare columns have none.
            string q1 = "COMMENT ON COLUMN CODE_DEFINE.CD_CODE IS '코드정의 코드';";
            string q2 = "COMMENT ON COLUMN CODE_DEFINE.CD_TEXT IS '코드정의 텍스트';";
            string q3 = "COMMENT ON COLUMN CODE_DEFINE.CD_VALUE IS '코드정의 밸류';";
            string q4 = "COMMENT ON COLUMN CODE_DEFINE.CD_COMMENT IS '코드 코멘트';";
            string q5 = "COMMENT ON COLUMN CODE_DEFINE.CD_DATE IS '일자 데이터';";
            string q6 = "COMMENT ON COLUMN CODE_DEFINE.CD_TIMESTAMP IS '타임스템프 데이터';";
            string q7 = "COMMENT ON COLUMN CODE_DEFINE.CD_USED IS '사용여부';";

            // Command 0 creates the table and command 1 adds its key, which can only follow the
            // CREATE.
            cmd.CommandText = cmd_string.ToString();
            cmd1.CommandText = pk1;
            cmd2.CommandText = idx1;
            cmd3.CommandText = q1;
            cmd4.CommandText = q2;
            cmd5.CommandText = q3;
            cmd6.CommandText = q4;
            cmd7.CommandText = q5;
            cmd8.CommandText = q6;
            cmd9.CommandText = q7;

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                cmd2.Transaction = fbt;
                cmd3.Transaction = fbt;
                cmd4.Transaction = fbt;
                cmd5.Transaction = fbt;
                cmd6.Transaction = fbt;
                cmd7.Transaction = fbt;
                cmd8.Transaction = fbt;
                cmd9.Transaction = fbt;

                try {
                    // Executed in command order: table, key, index, then comments.
                    cmd.ExecuteNonQuery();
                    cmd1.ExecuteNonQuery();
                    cmd2.ExecuteNonQuery();
                    cmd3.ExecuteNonQuery();
                    cmd4.ExecuteNonQuery();
                    cmd5.ExecuteNonQuery();
                    cmd6.ExecuteNonQuery();
                    cmd7.ExecuteNonQuery();
                    cmd8.ExecuteNonQuery();
                    cmd9.ExecuteNonQuery();

                    // The key, index and comments become visible together with the table.
                    fbt.Commit();
                } catch(Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch(Exception ex) {
                throw ex;
            } finally {
                cmd.Dispose();
                cmd = null;
                con.Close();
                con.Dispose();
                con = null;
            }
            // True is returned only after a successful commit.
            return true;
        }


        /// <summary>
        /// 【테이블 생성】 [ADMIN_GROUP]
        /// </summary>
        protected internal bool mSystemDb_Admin_Group_CREATE() {
            
            // Builds ADMIN_GROUP: a CREATE TABLE, a UNIQUE constraint on AG_ID and a primary key
            // on AG_SEQ, followed by column comments, in one transaction.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            FbCommand cmd2 = (FbCommand)con.CreateCommand();
            FbCommand cmd3 = (FbCommand)con.CreateCommand();
            FbCommand cmd4 = (FbCommand)con.CreateCommand();
            FbCommand cmd5 = (FbCommand)con.CreateCommand();
            FbCommand cmd6 = (FbCommand)con.CreateCommand();
            FbCommand cmd7 = (FbCommand)con.CreateCommand();
            FbCommand cmd8 = (FbCommand)con.CreateCommand();
            FbCommand cmd9 = (FbCommand)con.CreateCommand();
            FbCommand cmd10 = (FbCommand)con.CreateCommand();
            FbCommand cmd11 = (FbCommand)con.CreateCommand();
            FbCommand cmd12 = (FbCommand)con.CreateCommand();
            FbCommand cmd13 = (FbCommand)con.CreateCommand();
            FbCommand cmd14 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;
            cmd2.CommandType = CommandType.Text;
            cmd3.CommandType = CommandType.Text;
            cmd4.CommandType = CommandType.Text;
            cmd5.CommandType = CommandType.Text;
            cmd6.CommandType = CommandType.Text;
            cmd7.CommandType = CommandType.Text;
            cmd8.CommandType = CommandType.Text;
            cmd9.CommandType = CommandType.Text;
            cmd10.CommandType = CommandType.Text;
            cmd11.CommandType = CommandType.Text;
            cmd12.CommandType = CommandType.Text;
            cmd13.CommandType = CommandType.Text;
            cmd14.CommandType = CommandType.Text;

            System.Text.StringBuilder cmd_string = new System.Text.StringBuilder();

            // AG_SEQ and AG_ID are NOT NULL because they carry the primary key and the unique
            // constraint added below.
            cmd_string.Append(" CREATE TABLE ADMIN_GROUP ( ");
            cmd_string.Append("     AG_SEQ                INTEGER NOT NULL, ");
            cmd_string.Append("     AG_ID                 VARCHAR(50) NOT NULL, ");
            cmd_string.Append("     AG_NAME               VARCHAR(100), ");
            cmd_string.Append("     AG_COMMENT            VARCHAR(255), ");
            cmd_string.Append("     AG_SORT_NO            INTEGER DEFAULT 1, ");
            cmd_string.Append("     AG_REGISTER_DATETIME  TIMESTAMP DEFAULT CURRENT_TIMESTAMP NOT NULL, ");
            cmd_string.Append("     AG_MODY_DATETIME      TIMESTAMP, ");
            cmd_string.Append("     AG_IS_DELETED         BOOLEAN DEFAULT 0 /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AG_IS_USED            BOOLEAN DEFAULT 1 /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AG_IS_SYSTEM          BOOLEAN DEFAULT 0 /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AG_REG_ADMIN          VARCHAR(50), ");
            cmd_string.Append("     AG_MOD_ADMIN          VARCHAR(50), ");
            cmd_string.Append("     AG_ADDON_VAR1         VARCHAR(50), ");
            cmd_string.Append("     AG_ADDON_VAR2         VARCHAR(50), ");
            cmd_string.Append("     AG_ADDON_VAR3         VARCHAR(100), ");
            cmd_string.Append("     AG_ADDON_VAR4         VARCHAR(200), ");
            cmd_string.Append("     AG_ADDON_INT1         INTEGER, ");
            cmd_string.Append("     AG_ADDON_INT2         INTEGER, ");
            cmd_string.Append("     AG_ADDON_INT3         INTEGER, ");
            cmd_string.Append("     AG_ADDON_BIG1         BIGINT, ");
            cmd_string.Append("     AG_ADDON_BIG2         BIGINT, ");
            cmd_string.Append("     AMP_ADDON_BOL1        BOOLEAN /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AMP_ADDON_BOL2        BOOLEAN /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */ ");
            cmd_string.Append(" ); ");

            // Despite its variable name this adds a UNIQUE constraint, so no two groups can share
            // an AG_ID even though AG_SEQ is the key.
            string pk1 = " ALTER TABLE ADMIN_GROUP ADD CONSTRAINT UNQ1_ADMIN_GROUP UNIQUE (AG_ID); ";
            // The primary key goes on the integer AG_SEQ column, added after the UNIQUE constraint
            // in the same transaction.
            string pk2 = " ALTER TABLE ADMIN_GROUP ADD CONSTRAINT PK_ADMIN_GROUP PRIMARY KEY (AG_SEQ); ";

            // Comments describe the columns for tools that read catalog descriptions.
            string q1  = " COMMENT ON COLUMN ADMIN_GROUP.AG_SEQ IS '그룹 시퀀서'; ";
            string q2  = " COMMENT ON COLUMN ADMIN_GROUP.AG_ID IS '그룹 CODE(ID)'; ";
            string q3  = " COMMENT ON COLUMN ADMIN_GROUP.AG_NAME IS '그룹이름'; ";
            string q4  = " COMMENT ON COLUMN ADMIN_GROUP.AG_COMMENT IS '그룹 설명'; ";
            string q5  = " COMMENT ON COLUMN ADMIN_GROUP.AG_SORT_NO IS '그룹 정렬순서'; ";
            string q6  = " COMMENT ON COLUMN ADMIN_GROUP.AG_REGISTER_DATETIME IS '등록일자'; ";
            string q7  = " COMMENT ON COLUMN ADMIN_GROUP.AG_MODY_DATETIME IS '수정일자'; ";
            string q8  = " COMMENT ON COLUMN ADMIN_GROUP.AG_IS_DELETED IS '삭제여부 플레그'; ";
            string q9  = " COMMENT ON COLUMN ADMIN_GROUP.AG_IS_USED IS '사용여부'; ";
            string q10 = " COMMENT ON COLUMN ADMIN_GROUP.AG_IS_SYSTEM IS '시스템 권한여부'; ";
            string q11 = " COMMENT ON COLUMN ADMIN_GROUP.AG_REG_ADMIN IS '등록한 관리자'; ";
            string q12 = " COMMENT ON COLUMN ADMIN_GROUP.AG_MOD_ADMIN IS '수정한 관리자';";

            // Command 0 carries the CREATE; commands 1 and 2 the constraints, which need the table
            // first.
            cmd.CommandText = cmd_string.ToString();
            cmd1.CommandText = pk1;
            cmd2.CommandText = pk2;
            cmd3.CommandText = q1;
            cmd4.CommandText = q2;
            cmd5.CommandText = q3;
            cmd6.CommandText = q4;
            cmd7.CommandText = q5;
            cmd8.CommandText = q6;
            cmd9.CommandText = q7;
            cmd10.CommandText = q8;
            cmd11.CommandText = q9;
            cmd12.CommandText = q10;
            cmd13.CommandText = q11;
            cmd14.CommandText = q12;

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                cmd2.Transaction = fbt;
                cmd3.Transaction = fbt;
                cmd4.Transaction = fbt;
                cmd5.Transaction = fbt;
                cmd6.Transaction = fbt;
                cmd7.Transaction = fbt;
                cmd8.Transaction = fbt;
                cmd9.Transaction = fbt;
                cmd10.Transaction = fbt;
                cmd11.Transaction = fbt;
                cmd12.Transaction = fbt;
                cmd13.Transaction = fbt;
                cmd14.Transaction = fbt;

                try {
                    // Runs in order: table first, then constraints, then the comments assigned to
                    // the following commands.
                    cmd.ExecuteNonQuery();
                    cmd1.ExecuteNonQuery();
                    cmd2.ExecuteNonQuery();
                    cmd3.ExecuteNonQuery();
                    cmd4.ExecuteNonQuery();
                    cmd5.ExecuteNonQuery();
                    cmd6.ExecuteNonQuery();
                    cmd7.ExecuteNonQuery();
                    cmd8.ExecuteNonQuery();
                    cmd9.ExecuteNonQuery();
                    // Commits everything executed above as one unit.
                    fbt.Commit();
                } catch(Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch(Exception ex) {
                throw ex;
            } finally {
                cmd.Dispose();
                cmd = null;
                con.Close();
                con.Dispose();
                con = null;
            }
            return true;
        }


        /// <summary>
        /// 【테이블 생성】 [ADMIN_MEMBER]
        /// </summary>
        protected internal bool mSystemDb_ADMIN_MEMBER_CREATE() {
            // Builds ADMIN_MEMBER: creates the table, adds a primary key on AM_ID, creates two
            // indexes and immediately sets both INACTIVE, then comments five columns. Inactive
            // indexes exist in the catalog but are neither maintained nor used until reactivated,
            // for example by mSystemDb_Active_Index, which turns on every user index outside its
            // two excluded tables.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            FbCommand cmd2 = (FbCommand)con.CreateCommand();
            FbCommand cmd3 = (FbCommand)con.CreateCommand();
            FbCommand cmd4 = (FbCommand)con.CreateCommand();
            FbCommand cmd5 = (FbCommand)con.CreateCommand();
            FbCommand cmd6 = (FbCommand)con.CreateCommand();
            FbCommand cmd7 = (FbCommand)con.CreateCommand();
            FbCommand cmd8 = (FbCommand)con.CreateCommand();
            FbCommand cmd9 = (FbCommand)con.CreateCommand();
            FbCommand cmd10 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;
            cmd2.CommandType = CommandType.Text;
            cmd3.CommandType = CommandType.Text;
            cmd4.CommandType = CommandType.Text;
            cmd5.CommandType = CommandType.Text;
            cmd6.CommandType = CommandType.Text;
            cmd7.CommandType = CommandType.Text;
            cmd8.CommandType = CommandType.Text;
            cmd9.CommandType = CommandType.Text;
            cmd10.CommandType = CommandType.Text;

            System.Text.StringBuilder cmd_string = new System.Text.StringBuilder();

            // AM_ID is the login id and primary key; AM_AG_ID holds a group id as text but has no
            // foreign key to ADMIN_GROUP.
            cmd_string.Append(" CREATE TABLE ADMIN_MEMBER ( ");
            cmd_string.Append("     AM_ID                 VARCHAR(50) NOT NULL, ");
            cmd_string.Append("     AM_AG_ID              VARCHAR(50), ");
            // Both password columns are NOT NULL, so every insert has to supply values for them.
            cmd_string.Append("     AM_PWD                VARCHAR(100) NOT NULL, ");
            // AM_RE_PWD is wider than AM_PWD, leaving room for the encoded form its column comment
            // mentions.
            cmd_string.Append("     AM_RE_PWD             VARCHAR(200) NOT NULL, ");
            cmd_string.Append("     AM_COMMENT            VARCHAR(100), ");
            cmd_string.Append("     AM_CM_SEQ             BIGINT, ");
            cmd_string.Append("     AM_LAST_LOGIN         TIMESTAMP, ");
            cmd_string.Append("     AM_LAST_LOGOUT        TIMESTAMP, ");
            // New members get the level that the AM_LEVEL column comment below describes, unless
            // the insert sets one.
            cmd_string.Append("     AM_LEVEL              INTEGER DEFAULT 1011 NOT NULL, ");
            cmd_string.Append("     AM_SORT_NO            INTEGER DEFAULT 1, ");
            cmd_string.Append("     AM_REGISTER_DATETIME  TIMESTAMP DEFAULT CURRENT_TIMESTAMP NOT NULL, ");
            cmd_string.Append("     AM_MODY_DATETIME      TIMESTAMP, ");
            // The flags are NOT NULL with defaults, so inserts may leave them out but can't set
            // them to null.
            cmd_string.Append("     AM_IS_DELETED         BOOLEAN DEFAULT 0 NOT NULL /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AM_IS_SYSTEM          BOOLEAN DEFAULT 0 NOT NULL /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AM_IS_USED            BOOLEAN DEFAULT 1 NOT NULL /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AM_REG_ADMIN          VARCHAR(50), ");
            cmd_string.Append("     AM_MOD_ADMIN          VARCHAR(50), ");
            cmd_string.Append("     AM_ADDON_VAR1         VARCHAR(50), ");
            cmd_string.Append("     AM_ADDON_VAR2         VARCHAR(50), ");
            cmd_string.Append("     AM_ADDON_VAR3         VARCHAR(100), ");
            cmd_string.Append("     AM_ADDON_VAR4         VARCHAR(200), ");
            cmd_string.Append("     AM_ADDON_VAR5         VARCHAR(200), ");
            cmd_string.Append("     AM_ADDON_INT1         INTEGER, ");
            cmd_string.Append("     AM_ADDON_INT2         INTEGER, ");
            cmd_string.Append("     AM_ADDON_BIG1         BIGINT, ");
            cmd_string.Append("     AM_ADDON_BIG2         BIGINT, ");
            cmd_string.Append("     AM_ADDON_BOL1         BOOLEAN /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AM_ADDON_BOL2         BOOLEAN /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AM_ADDON_BOL3         BOOLEAN /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */ ");
            cmd_string.Append(" ); ");

            // The primary key creates its own index on AM_ID.
            string pk1 = " ALTER TABLE ADMIN_MEMBER ADD CONSTRAINT PK_ADMIN_MEMBER PRIMARY KEY (AM_ID); ";

            // A second index on AM_ID, created and then deactivated by the next statement.
            string idx1 = " CREATE INDEX ADMIN_MEMBER_IDX1 ON ADMIN_MEMBER (AM_ID); ";
            // Deactivating right after creation keeps the index definition without the cost of
            // maintaining it during bulk work.
            string idx2 = " ALTER INDEX ADMIN_MEMBER_IDX1 INACTIVE; ";

            // Index on AM_CM_SEQ, which stores a member reference as BIGINT; it is likewise
            // deactivated straight away.
            string idx3 = " CREATE INDEX ADMIN_MEMBER_IDX2 ON ADMIN_MEMBER (AM_CM_SEQ); ";
            string idx4 = " ALTER INDEX ADMIN_MEMBER_IDX2 INACTIVE; ";

            // Comments follow the index statements because all of them need the table to exist.
            string q1 = " COMMENT ON COLUMN ADMIN_MEMBER.AM_ID IS '부관리자 ID'; ";
            string q2 = " COMMENT ON COLUMN ADMIN_MEMBER.AM_AG_ID IS '권한그룹_ID'; ";
            string q3 = " COMMENT ON COLUMN ADMIN_MEMBER.AM_PWD IS '관리자 암호'; ";
            string q4 = " COMMENT ON COLUMN ADMIN_MEMBER.AM_RE_PWD IS '관리자 암호_암호화시킴 (88사용)'; ";
            string q5 = " COMMENT ON COLUMN ADMIN_MEMBER.AM_LEVEL IS '1011 > 일반 부관리자'; ";

            cmd.CommandText = cmd_string.ToString();
            cmd1.CommandText = pk1;
            cmd2.CommandText = idx1;
            cmd3.CommandText = idx2;
            cmd4.CommandText = idx3;
            cmd5.CommandText = idx4;
            cmd6.CommandText = q1;
            cmd7.CommandText = q2;
            cmd8.CommandText = q3;
            cmd9.CommandText = q4;
            cmd10.CommandText = q5;

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                cmd2.Transaction = fbt;
                cmd3.Transaction = fbt;
                cmd4.Transaction = fbt;
                cmd5.Transaction = fbt;
                cmd6.Transaction = fbt;
                cmd7.Transaction = fbt;
                cmd8.Transaction = fbt;
                cmd9.Transaction = fbt;
                cmd10.Transaction = fbt;

                try {
                    // Order is create, key, index create and deactivate pairs, then comments; each
                    // ALTER INDEX must follow its CREATE INDEX.
                    cmd.ExecuteNonQuery();
                    cmd1.ExecuteNonQuery();
                    cmd2.ExecuteNonQuery();
                    cmd3.ExecuteNonQuery();
                    cmd4.ExecuteNonQuery();
                    cmd5.ExecuteNonQuery();
                    cmd6.ExecuteNonQuery();
                    cmd7.ExecuteNonQuery();
                    cmd8.ExecuteNonQuery();
                    cmd9.ExecuteNonQuery();
                    cmd10.ExecuteNonQuery();

                    fbt.Commit();
                } catch(Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch(Exception ex) {
                throw ex;
            } finally {
                cmd.Dispose();
                cmd = null;
                con.Close();
                con.Dispose();
                con = null;
            }
            return true;
        }

        /// <summary>
        /// 【테이블 생성】 [ADMIN_PERMISSION]
        /// </summary>
        protected internal bool mSystemDb_ADMIN_PERMISSION_CREATE() {
            // Builds ADMIN_PERMISSION: creates the table and three indexes, each set INACTIVE
            // right after it is created, with no primary key and no column comments.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            FbCommand cmd2 = (FbCommand)con.CreateCommand();
            FbCommand cmd3 = (FbCommand)con.CreateCommand();
            FbCommand cmd4 = (FbCommand)con.CreateCommand();
            FbCommand cmd5 = (FbCommand)con.CreateCommand();
            FbCommand cmd6 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;
            cmd2.CommandType = CommandType.Text;
            cmd3.CommandType = CommandType.Text;
            cmd4.CommandType = CommandType.Text;
            cmd5.CommandType = CommandType.Text;
            cmd6.CommandType = CommandType.Text;

            System.Text.StringBuilder cmd_string = new System.Text.StringBuilder();

            // Each permission row names a type, a code and either a member (AMP_AM_ID) or a group
            // (AMP_AMG_ID); only AMP_CODE is required.
            cmd_string.Append(" CREATE TABLE ADMIN_PERMISSION ( ");
            // AMP_TYPE is limited to 14 characters.
            cmd_string.Append("     AMP_TYPE               VARCHAR(14), ");
            cmd_string.Append("     AMP_CODE               VARCHAR(50) NOT NULL, ");
            cmd_string.Append("     AMP_AM_ID              VARCHAR(50), ");
            cmd_string.Append("     AMP_AMG_ID             VARCHAR(50), ");
            // AMP_G_ALLOW defaults to 0 while the SUB and DSUB flags default to 1, so a row
            // inserted with no flags denies the top level and allows the lower two.
            cmd_string.Append("     AMP_G_ALLOW            BOOLEAN DEFAULT 0 NOT NULL /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AMP_G_ALLOW_SUB        BOOLEAN DEFAULT 1 NOT NULL /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AMP_G_ALLOW_DSUB       BOOLEAN DEFAULT 1 NOT NULL /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AMP_SORT_NO            INTEGER DEFAULT 1, ");
            cmd_string.Append("     AMP_REGISTER_DATETIME  TIMESTAMP DEFAULT CURRENT_TIMESTAMP, ");
            cmd_string.Append("     AMP_MODY_DATETIME      TIMESTAMP, ");
            cmd_string.Append("     AMP_IS_DELETED         BOOLEAN DEFAULT 0 NOT NULL /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AMP_IS_USED            BOOLEAN DEFAULT 1 NOT NULL /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AMP_REG_ADMIN          VARCHAR(50), ");
            cmd_string.Append("     AMP_MOD_ADMIN          VARCHAR(50), ");
            cmd_string.Append("     AMP_ADDON_VAR1         VARCHAR(50), ");
            cmd_string.Append("     AMP_ADDON_VAR2         VARCHAR(50), ");
            cmd_string.Append("     AMP_ADDON_VAR3         VARCHAR(100), ");
            cmd_string.Append("     AMP_ADDON_VAR4         VARCHAR(200), ");
            cmd_string.Append("     AMP_ADDON_INT1         INTEGER, ");
            cmd_string.Append("     AMP_ADDON_INT2         INTEGER, ");
            cmd_string.Append("     AMP_ADDON_INT3         INTEGER, ");
            cmd_string.Append("     AMP_ADDON_BIG1         BIGINT, ");
            cmd_string.Append("     AMP_ADDON_BIG2         BIGINT, ");
            cmd_string.Append("     AMP_ADDON_BOL1         BOOLEAN /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AMP_ADDON_BOL2         BOOLEAN /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AMP_ADDON_BOL3         BOOLEAN /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AMP_ADDON_BOL4         BOOLEAN /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */, ");
            cmd_string.Append("     AMP_ADDON_BOL5         BOOLEAN /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */ ");
            cmd_string.Append(" ); ");

            // Each CREATE INDEX is paired with an ALTER INDEX INACTIVE; mSystemDb_Active_Index
            // reactivates them later.
            string idx1 = " CREATE INDEX ADMIN_PERMISSION_IDX1 ON ADMIN_PERMISSION (AMP_TYPE); ";
            // Deactivation has to follow its CREATE INDEX, which the command order below keeps.
            string idx2 = " ALTER INDEX ADMIN_PERMISSION_IDX1 INACTIVE; ";

            string idx3 = " CREATE INDEX ADMIN_PERMISSION_IDX2 ON ADMIN_PERMISSION (AMP_CODE); ";
            string idx4 = " ALTER INDEX ADMIN_PERMISSION_IDX2 INACTIVE; ";

            string idx5 = " CREATE INDEX ADMIN_PERMISSION_IDX3 ON ADMIN_PERMISSION (AMP_AM_ID); ";
            string idx6 = " ALTER INDEX ADMIN_PERMISSION_IDX3 INACTIVE; ";

            // Seven commands in total: one table and three create/deactivate pairs.
            cmd.CommandText = cmd_string.ToString();
            cmd1.CommandText = idx1;
            cmd2.CommandText = idx2;
            cmd3.CommandText = idx3;
            cmd4.CommandText = idx4;
            cmd5.CommandText = idx5;
            cmd6.CommandText = idx6;

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                cmd2.Transaction = fbt;
                cmd3.Transaction = fbt;
                cmd4.Transaction = fbt;
                cmd5.Transaction = fbt;
                cmd6.Transaction = fbt;

                try {
                    // All seven run in this transaction, so either the table arrives with all
                    // three inactive indexes or nothing is created.
                    cmd.ExecuteNonQuery();
                    cmd1.ExecuteNonQuery();
                    cmd2.ExecuteNonQuery();
                    cmd3.ExecuteNonQuery();
                    cmd4.ExecuteNonQuery();
                    cmd5.ExecuteNonQuery();
                    cmd6.ExecuteNonQuery();

                    fbt.Commit();
                } catch(Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch(Exception ex) {
                throw ex;
            } finally {
                cmd.Dispose();
                cmd = null;
                con.Close();
                con.Dispose();
                con = null;
            }
            return true;
        }


        /// <summary>
        /// 【테이블 생성】 [CHRIST_DUTY]
        /// </summary>
        protected internal bool mSystemDb_ChristDuty_CREATE() {
            // Builds CHRIST_DUTY: creates the table, one composite index and seven column comments
            // in one transaction.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            FbCommand cmd2 = (FbCommand)con.CreateCommand();
            FbCommand cmd3 = (FbCommand)con.CreateCommand();
            FbCommand cmd4 = (FbCommand)con.CreateCommand();
            FbCommand cmd5 = (FbCommand)con.CreateCommand();
            FbCommand cmd6 = (FbCommand)con.CreateCommand();
            FbCommand cmd7 = (FbCommand)con.CreateCommand();
            FbCommand cmd8 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;
            cmd2.CommandType = CommandType.Text;
            cmd3.CommandType = CommandType.Text;
            cmd4.CommandType = CommandType.Text;
            cmd5.CommandType = CommandType.Text;
            cmd6.CommandType = CommandType.Text;
            cmd7.CommandType = CommandType.Text;
            cmd8.CommandType = CommandType.Text;

            System.Text.StringBuilder cmd_string = new System.Text.StringBuilder();

            // CD_FK is the only required reference; CD_REG_DATE defaults to the insert time and
            // CD_REG_ADMIN has to be supplied. CD_DELETED is INTEGER here, while the matching
            // column in CHRIST_GRADE is BOOLEAN.
            cmd_string.Append(@"
CREATE TABLE CHRIST_DUTY (
    CD_SORT       INTEGER,
    CD_CM_FK      BIGINT,
    CD_FK         INTEGER NOT NULL,
    CD_SUB_FK     INTEGER,
    CD_DATE       DATE,
    CD_OUT_DATE   DATE,
    CD_PLACE      VARCHAR(100),
    CD_HOST       VARCHAR(100),
    CD_DELETED    INTEGER,
    CD_REG_DATE   TIMESTAMP DEFAULT CURRENT_TIMESTAMP NOT NULL,
    CD_REG_ADMIN  VARCHAR(50) NOT NULL,
    CD_MOD_DATE   TIMESTAMP,
    CD_MOD_ADMIN  VARCHAR(50)
);");

            // The index leads with CD_CM_FK, so it serves lookups by member first, then code,
            // sub-code and date.
            string idx1  = " CREATE INDEX CHRIST_DUTY_IDX1 ON CHRIST_DUTY (CD_CM_FK, CD_FK, CD_SUB_FK, CD_DATE); ";

            // The comment variables skip q4, so seven comments are assigned to commands 2 to 8.
            string q1  = " COMMENT ON COLUMN CHRIST_DUTY.CD_SORT IS '정렬순서'; ";
            string q2  = " COMMENT ON COLUMN CHRIST_DUTY.CD_FK IS '직분 코드 참조'; ";
            string q3  = " COMMENT ON COLUMN CHRIST_DUTY.CD_SUB_FK IS '직분 추가 코드 참조'; ";
            string q5  = " COMMENT ON COLUMN CHRIST_DUTY.CD_DATE IS '임직일';";
            string q6  = " COMMENT ON COLUMN CHRIST_DUTY.CD_OUT_DATE IS '해직일'; ";
            string q7  = " COMMENT ON COLUMN CHRIST_DUTY.CD_PLACE IS '임직교회(장소)'; ";
            string q8  = " COMMENT ON COLUMN CHRIST_DUTY.CD_HOST IS '담임목사(담당자)'; ";

            cmd.CommandText = cmd_string.ToString();

            cmd1.CommandText = idx1;

            cmd2.CommandText = q1;
            cmd3.CommandText = q2;
            cmd4.CommandText = q3;
            cmd5.CommandText = q5;
            cmd6.CommandText = q6;
            cmd7.CommandText = q7;
            cmd8.CommandText = q8;

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                cmd2.Transaction = fbt;
                cmd3.Transaction = fbt;
                cmd4.Transaction = fbt;
                cmd5.Transaction = fbt;
                cmd6.Transaction = fbt;
                cmd7.Transaction = fbt;
                cmd8.Transaction = fbt;

                try {
                    // Table first, then index, then comments, all under one commit.
                    cmd.ExecuteNonQuery();
                    cmd1.ExecuteNonQuery();
                    cmd2.ExecuteNonQuery();
                    cmd3.ExecuteNonQuery();
                    cmd4.ExecuteNonQuery();
                    cmd5.ExecuteNonQuery();
                    cmd6.ExecuteNonQuery();
                    cmd7.ExecuteNonQuery();
                    cmd8.ExecuteNonQuery();

                    fbt.Commit();
                } catch(Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch(Exception ex) {
                throw ex;
            } finally {
                cmd.Dispose();
                cmd = null;
                con.Close();
                con.Dispose();
                con = null;
            }
            return true;
        }


        /// <summary>
        /// 【테이블 생성】 [CHRIST_GRADE]
        /// </summary>
        protected internal bool mSystemDb_ChristGrade_CREATE() {
            // Builds CHRIST_GRADE in the same pattern as CHRIST_DUTY: table, one composite index,
            // six column comments, one transaction.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            FbCommand cmd2 = (FbCommand)con.CreateCommand();
            FbCommand cmd3 = (FbCommand)con.CreateCommand();
            FbCommand cmd4 = (FbCommand)con.CreateCommand();
            FbCommand cmd5 = (FbCommand)con.CreateCommand();
            FbCommand cmd6 = (FbCommand)con.CreateCommand();
            FbCommand cmd7 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;
            cmd2.CommandType = CommandType.Text;
            cmd3.CommandType = CommandType.Text;
            cmd4.CommandType = CommandType.Text;
            cmd5.CommandType = CommandType.Text;
            cmd6.CommandType = CommandType.Text;
            cmd7.CommandType = CommandType.Text;

            System.Text.StringBuilder cmd_string = new System.Text.StringBuilder();

            // Same layout as CHRIST_DUTY without an out-date column; CG_DELETED is a BOOLEAN
            // defaulting to 0.
            cmd_string.Append(@"
CREATE TABLE CHRIST_GRADE (
    CG_SORT       INTEGER,
    CG_CM_FK      BIGINT,
    CG_FK         INTEGER NOT NULL,
    CG_SUB_FK     INTEGER,
    CG_DATE       DATE,
    CG_PLACE      VARCHAR(100),
    CG_HOST       VARCHAR(100),
    CG_DELETED    BOOLEAN DEFAULT 0 /* BOOLEAN = SMALLINT CHECK (value is null or value in (0, 1)) */,
    CG_REG_DATE   TIMESTAMP DEFAULT CURRENT_TIMESTAMP NOT NULL,
    CG_REG_ADMIN  VARCHAR(50) NOT NULL,
    CG_MOD_DATE   TIMESTAMP,
    CG_MOD_ADMIN  VARCHAR(50)
); ");

            // Index on member, code, sub-code and date, in that order, mirroring the duty table.
            string idx1 = " CREATE INDEX CHRIST_GRADE_IDX1 ON CHRIST_GRADE (CG_CM_FK, CG_FK, CG_SUB_FK, CG_DATE); ";

            string q1 = " COMMENT ON COLUMN CHRIST_GRADE.CG_SORT IS '정렬순서'; ";
            string q2 = " COMMENT ON COLUMN CHRIST_GRADE.CG_FK IS '신급 코드 참조'; ";
            string q3 = " COMMENT ON COLUMN CHRIST_GRADE.CG_SUB_FK IS '신급 추가 코드 참조'; ";
            string q4 = " COMMENT ON COLUMN CHRIST_GRADE.CG_DATE IS '신급일'; ";
            string q5 = " COMMENT ON COLUMN CHRIST_GRADE.CG_PLACE IS '집례교회'; ";
            string q6 = " COMMENT ON COLUMN CHRIST_GRADE.CG_HOST IS '집례자'; ";

            cmd.CommandText = cmd_string.ToString();

            cmd1.CommandText = idx1;

            cmd2.CommandText = q1;
            cmd3.CommandText = q2;
            cmd4.CommandText = q3;
            cmd5.CommandText = q4;
            cmd6.CommandText = q5;
            cmd7.CommandText = q6;

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                cmd2.Transaction = fbt;
                cmd3.Transaction = fbt;
                cmd4.Transaction = fbt;
                cmd5.Transaction = fbt;
                cmd6.Transaction = fbt;
                cmd7.Transaction = fbt;

                try {
                    // Eight commands run in order under one commit.
                    cmd.ExecuteNonQuery();
                    cmd1.ExecuteNonQuery();
                    cmd2.ExecuteNonQuery();
                    cmd3.ExecuteNonQuery();
                    cmd4.ExecuteNonQuery();
                    cmd5.ExecuteNonQuery();
                    cmd6.ExecuteNonQuery();
                    cmd7.ExecuteNonQuery();

                    fbt.Commit();
                } catch(Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch(Exception ex) {
                throw ex;
            } finally {
                cmd.Dispose();
                cmd = null;
                con.Close();
                con.Dispose();
                con = null;
            }
            return true;
        }


        /// <summary>
        /// 【테이블 컬럼 삭제】
        /// </summary>
        protected internal bool mSysteDb_TableColumn_Delete(string argTable, string argColumn) {
            // Drops one column from a table.
            bool result_value = false; //Defalut

            // Blank or null table or column names are rejected before any connection is fetched.
            if (String.IsNullOrWhiteSpace(argTable) || String.IsNullOrWhiteSpace(argColumn)) { throw new Exception("삭제할 테이블/컬럼이 없습니다."); }

            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            // A single command carries the ALTER TABLE ... DROP statement.
            FbCommand cmd = (FbCommand)con.CreateCommand();

            cmd.CommandType = CommandType.Text;
            // Firebird accepts parameters only as values, not as identifiers such as table or
            // column names in DDL. The names are therefore written into the statement text.
            cmd.CommandText = " ALTER TABLE " + argTable.Trim().Replace("'", "") + " DROP " + argColumn.Trim().Replace("'", "") + " ";

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;

                try {
                    // Dropping removes the column and its data once committed; the server refuses
                    // when the column is still used by an index, constraint or view, and the
                    // rollback below then leaves the table as it was.
                    cmd.ExecuteNonQuery();
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                // The server's refusal reaches the caller wrapped in the configuration prefix.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            } finally {
                if (cmd != null) {
                    cmd.Dispose();
                    cmd = null;
                }

                if (con != null) {
                    if (con.State != ConnectionState.Closed) {  con.Close(); }
                    con.Dispose();
                    con = null;
                }
            }
            return result_value;
        }


        /// <summary>
        /// 【테이블 컬럼 타입 비교】
        /// </summary>
        protected internal string[] mSystemDb_TableColumnType(string argTable, string argColumn) {
            // Reads the catalog type of one column and returns five strings: field type code, sub
            // type, precision, scale and field name, with "" for any null value. For a
            // DECIMAL(18,4) column the server reports type 16, sub type 2, precision 18 and scale
            // -4. Returns null when the table has no such column.
            string[] result_value = { "", "", "", "", "" }; //Defalut

            // Both names must be non-blank; the check runs before any connection is fetched.
            if (String.IsNullOrWhiteSpace(argTable) || String.IsNullOrWhiteSpace(argColumn)) { throw new Exception("비교할 테이블/컬럼이 없습니다."); }

            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();

            cmd.CommandType = CommandType.Text;
            // The character-set and collation joins are outer joins that add no selected columns,
            // so they change no results. COALESCE on the system flag keeps rows whose flag is
            // null. The two names are bound as parameters and compared case-sensitively with the
            // stored upper-case names.
            cmd.CommandText = @"
SELECT F.RDB$FIELD_TYPE, F.RDB$FIELD_SUB_TYPE, F.RDB$FIELD_PRECISION, F.RDB$FIELD_SCALE, RF.RDB$FIELD_NAME
FROM RDB$RELATION_FIELDS RF
    JOIN RDB$FIELDS F ON (F.RDB$FIELD_NAME = RF.RDB$FIELD_SOURCE)
    LEFT OUTER JOIN RDB$CHARACTER_SETS CH ON (CH.RDB$CHARACTER_SET_ID = F.RDB$CHARACTER_SET_ID)
    LEFT OUTER JOIN RDB$COLLATIONS DCO ON ((DCO.RDB$COLLATION_ID = F.RDB$COLLATION_ID) AND (DCO.RDB$CHARACTER_SET_ID = F.RDB$CHARACTER_SET_ID))
WHERE (COALESCE(RF.RDB$SYSTEM_FLAG, 0) = 0) AND ( RF.RDB$FIELD_NAME  = @Column AND RF.RDB$RELATION_NAME = @Table)
ORDER BY RF.RDB$FIELD_POSITION ;
";
            // Unlike the DDL helpers, this query binds the names as parameters, so they are passed
            // unchanged, without trimming or quote removal.
            cmd.Parameters.Add("@Column", FbDbType.VarChar).Value = argColumn;
            cmd.Parameters.Add("@Table", FbDbType.VarChar).Value = argTable;
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;

                try {
                    // Each relation and field name pair is unique in the catalog, so at most one
                    // row comes back.
                    FbDataReader fr = cmd.ExecuteReader();
                    // Only one Read is needed; false means no such column exists, which leads to
                    // the null result below.
                    if (fr.Read()) {
                        // Each of the five values is mapped separately: a null, DBNull or blank
                        // value becomes "", otherwise its text form is kept, including any
                        // trailing spaces from the CHAR field name.
                        if (fr[0] == null || fr[0] == System.DBNull.Value || String.IsNullOrWhiteSpace(fr[0].ToString())) {
                            result_value[0] = "";
                        } else {
                            result_value[0] = fr[0].ToString() + "";
                        }
                        if (fr[1] == null || fr[1] == System.DBNull.Value || String.IsNullOrWhiteSpace(fr[1].ToString())) {
                            result_value[1] = "";
                        } else {
                            result_value[1] = fr[1].ToString() + "";
                        }
                        if (fr[2] == null || fr[2] == System.DBNull.Value || String.IsNullOrWhiteSpace(fr[2].ToString())) {
                            result_value[2] = "";
                        } else {
                            result_value[2] = fr[2].ToString() + "";
                        }
                        if (fr[3] == null || fr[3] == System.DBNull.Value || String.IsNullOrWhiteSpace(fr[3].ToString())) {
                            result_value[3] = "";
                        } else {
                            result_value[3] = fr[3].ToString() + "";
                        }
                        if (fr[4] == null || fr[4] == System.DBNull.Value || String.IsNullOrWhiteSpace(fr[4].ToString())) {
                            result_value[4] = "";
                        } else {
                            result_value[4] = fr[4].ToString() + "";
                        }            
                    } else {
                        // A null array, not an array of empty strings, is the signal that the
                        // column wasn't found, so callers must test for null before indexing.
                        result_value = null;
                    }
                    // Committed before the reader is closed; nothing was changed, so the commit
                    // only ends the read transaction.
                    fbt.Commit();
                    if (!fr.IsClosed) {
                        fr.Close();
                        fr.Dispose();
                        fr = null;
                    }
                } catch (Exception ex) {
                    fbt.Rollback();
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
                    if (con.State != ConnectionState.Closed) { con.Close(); }
                    con.Dispose();
                    con = null;
                }
            }
            // Five strings, or null when the column doesn't exist.
            return result_value;
        }


        /// <summary>
        /// 【테이블 컬럼 변경 (INT -> DECIMAL(18,4))】
        /// </summary>
        protected internal bool mSystemDb_TableColumnConvert_Decimal(string argTable, string argColumn) {
            // Changes one column's type to DECIMAL(18,4) in a single ALTER, for example turning a
            // stored 1500 into 1500.0000. Both names must be non-blank. The server refuses a
            // change it can't perform, such as a source column whose values could exceed the new
            // precision.
            if (String.IsNullOrWhiteSpace(argTable) || String.IsNullOrWhiteSpace(argColumn)) { throw new Exception("변경할 테이블/컬럼이 없습니다."); }

            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();

            cmd.CommandType = CommandType.Text;
            // Quotes and percent signs are stripped from both names before they go into the
            // statement text.
            cmd.CommandText = " ALTER TABLE " + argTable.Trim().Replace("'","").Replace("%","")
                + " ALTER " + argColumn.Trim().Replace("'", "").Replace("%", "")
                + " TYPE DECIMAL(18,4) ; ";
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;

                try {
                    // On success the new type applies once committed; a refusal rolls back and is
                    // rethrown with the configuration prefix.
                    cmd.ExecuteNonQuery();
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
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
                    if (con.State != ConnectionState.Closed) {  con.Close(); }
                    con.Dispose();
                    con = null;
                }
            }
            // Reached only on success; failures arrive as exceptions.
            return true;
        }

        /// <summary>
        /// 【테이블 컬럼 생성 (여러컬럼 추가 가능)】
        /// </summary>
        protected internal bool mSystemDb_TableColumnCreate(string argTable, string argColumn, string argColumnType, string argComment) {
            // Adds one column and its comment in one transaction. For instance ("CODE_DEFINE",
            // "CD_ADD_INT4", "INTEGER", "memo") produces " ALTER TABLE CODE_DEFINE ADD CD_ADD_INT4
            // INTEGER " followed by " COMMENT ON COLUMN CODE_DEFINE.CD_ADD_INT4 IS 'memo' ". If
            // the comment fails, the new column is rolled back with it.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();

            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;

            // Single quotes are removed from all three parts; null arguments throw from Trim when
            // the strings are built.
            cmd.CommandText = string.Format(@" ALTER TABLE {0} ADD {1} {2} ", argTable.Trim().Replace("'", ""), argColumn.Trim().Replace("'", ""), argColumnType.Trim().Replace("'", ""));
            // Quotes are dropped from the comment text rather than doubled, so "it's" is stored as
            // "its".
            cmd1.CommandText = string.Format(@" COMMENT ON COLUMN {0}.{1} IS '{2}' ", argTable.Trim().Replace("'", ""), argColumn.Trim().Replace("'", ""), argComment.Trim().Replace("'", ""));
            
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;

                try {
                    // The ALTER runs first because the comment needs the new column to exist.
                    cmd.ExecuteNonQuery();
                    cmd1.ExecuteNonQuery();
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                cmd.Dispose();
                cmd = null;
                cmd1.Dispose();
                cmd1 = null;
                con.Close();
                con.Dispose();
                con = null;
            }
            // True on success; adding a column that already exists raises an exception instead.
            return true;
        }

        /// <summary>
        /// 【테이블 컬럼 생성 (여러컬럼 추가 가능)】
        /// </summary>
        protected internal bool mSystemDb_TableColumnCreate(string argTable, string argColumn1, string argColumn2, string argColumnType, string argComment1,string argComment2) {
            // Adds two columns of the same type in one ALTER TABLE statement with two ADD clauses,
            // then comments the first.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            FbCommand cmd2 = (FbCommand)con.CreateCommand();

            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;
            cmd2.CommandType = CommandType.Text;
            // Placeholder {3} is used twice, so both new columns get argColumnType; ("T", "A",
            // "B", "INTEGER", ...) gives " ALTER TABLE T ADD A INTEGER, ADD B INTEGER ".
            cmd.CommandText = string.Format(@" ALTER TABLE {0} ADD {1} {3}, ADD {2} {3} ", argTable.Trim().Replace("'", ""), argColumn1.Trim().Replace("'", ""), argColumn2.Trim().Replace("'", "")
                , argColumnType.Trim().Replace("'", ""));
            // Each comment string is built with its own column name and text, quotes removed as in
            // the single-column overload.
            cmd1.CommandText = string.Format(@" COMMENT ON COLUMN {0}.{1} IS '{2}' ", argTable.Trim().Replace("'", ""), argColumn1.Trim().Replace("'", ""),argComment1.Trim().Replace("'",""));
            cmd2.CommandText = string.Format(@" COMMENT ON COLUMN {0}.{1} IS '{2}' ", argTable.Trim().Replace("'", ""), argColumn2.Trim().Replace("'", ""), argComment2.Trim().Replace("'", ""));
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                try {
                    // The two-column ALTER runs before the comment so that both columns exist when
                    // the comment is applied.
                    cmd.ExecuteNonQuery();
                    cmd1.ExecuteNonQuery();
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                cmd.Dispose();
                cmd = null;
                cmd1.Dispose();
                cmd1 = null;
                con.Close();
                con.Dispose();
                con = null;
            }
            return true;
        }


        /// <summary>
        /// 【인덱스 조회】
        /// </summary>
        protected internal string mSystemDb_IndexInfo(string argRDB_Index_Name) {
            // Looks an index name up in rdb$indices and returns it, or null when no such index
            // exists, which lets callers test existence before mSystemDb_IndexCreate or
            // mSystemDb_IndexDelete.
            string result_value = null; //Defalut;

            // A blank name is rejected before any connection is fetched.
            if (string.IsNullOrWhiteSpace(argRDB_Index_Name)) { throw new Exception("가져올 인덱스명을 입력하여 주세요."); }

            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();

            cmd.CommandType = CommandType.Text;
            // Matches on the exact stored name; unquoted index names are stored upper case, so
            // "budget_account_idx1" finds nothing.
            cmd.CommandText = " select rdb$index_name from rdb$indices where rdb$index_name = @index_name  ";

            // Bound as a parameter, so the name needs no quote handling.
            cmd.Parameters.Add("@index_name", FbDbType.VarChar).Value = argRDB_Index_Name.ToString();
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;

                try {
                    FbDataReader fr = cmd.ExecuteReader();

                    // At most one row can match, since index names are unique.
                    if (fr.Read()) {
                        // A blank or null name in the row is treated the same as no row.
                        if (fr[0] == null || fr[0] == System.DBNull.Value || string.IsNullOrWhiteSpace(fr[0].ToString())) {
                            result_value = null;
                        } else {
                            result_value = fr[0].ToString();
                        }
                    }else {
                        // No matching index yields null.
                        result_value = null;
                    }
                    
                    fbt.Commit();
                    if (!fr.IsClosed) {
                        fr.Close();
                        fr.Dispose();
                        fr = null;
                    }

                } catch (Exception ex) {
                    fbt.Rollback();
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
                    if (con.State != ConnectionState.Closed) {  con.Close(); }
                    con.Dispose();
                    con = null;
                }
            }
            // The returned name is read from a fixed-length CHAR catalog column and may carry
            // trailing spaces.
            return result_value;
        }

        /// <summary>
        /// 【테이블 인덱스 생성 --- 테이블명에 스키마 있는 경우 아래처럼】 
        /// CreateIndex("FinancePlace_Idx1", "FINANCE_EXPENSE (FO_DATE, FO_WHO_SEQ, FO_WHR_SEQ)");
        /// CreateIndex("FinancePlace_Idx1", "\"system\".FINANCE_EXPENSE (FO_DATE, FO_WHO_SEQ, FO_WHR_SEQ)");
        /// </summary>
        protected internal bool mSystemDb_IndexCreate(string argIndexName, string argTable, string argColumns) {
            // Creates an index from three parts; ("BUDGET_ACCOUNT_IDX3", "BUDGET_ACCOUNT",
            // "BA_CODE, BA_YEAR") produces " CREATE INDEX BUDGET_ACCOUNT_IDX3 ON BUDGET_ACCOUNT
            // (BA_CODE, BA_YEAR) ".
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();

            cmd.CommandType = CommandType.Text;
            // Only single quotes are removed, so double-quoted identifiers in the table part pass
            // through unchanged; the columns are wrapped in parentheses here, so argColumns must
            // be a bare list.
            cmd.CommandText = string.Format(@" CREATE INDEX {0} ON {1} ({2}) ", argIndexName.Trim().Replace("'", ""), argTable.Trim().Replace("'", ""), argColumns.Trim().Replace("'", ""));

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;

                try {
                    // Creating an index whose name already exists raises an error that rolls back
                    // and reaches the caller.
                    cmd.ExecuteNonQuery();
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                cmd.Dispose();
                cmd = null;
                con.Close();
                con.Dispose();
                con = null;
            }
            return true;
        }

        /// <summary>
        /// 【인덱스 삭제】
        /// </summary>
        protected internal bool mSystemDb_IndexDelete(string argIndex) {
            // Drops an index by name in one transaction.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();

            cmd.CommandType = CommandType.Text;
            // Here single quotes are doubled rather than removed, unlike the other DDL helpers.
            cmd.CommandText = string.Format(@" DROP INDEX {0} ", argIndex.Trim().Replace("'", "''"));

            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;

                try {
                    // Dropping a missing index raises an error, which mSystemDb_IndexInfo can be
                    // used to avoid.
                    cmd.ExecuteNonQuery();
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                cmd.Dispose();
                cmd = null;
                con.Close();
                con.Dispose();
                con = null;
            }
            return true;
        }

        /// <summary>
        /// 【 교회 코드 테이블 (TABLE) "cd_seq"  외래키참조를 만들기 위해 테스트 변환 SQL * CHRIST_CODE  *  Cd_tree_depth , Cd_group_top, Cd_d1, Cd_d2, Cd_d3, Cd_d4, Cd_d5, Cd_d6, Cd_d7, Cd_d8, Cd_d9  Index 데이터 넣기 제한 코드 : 5000
        /// </summary>
        protected internal bool mSystemDb_TextToIndexConvert_ChristCode() {
            // Fills the ancestor columns cd_d1, cd_d2 and cd_d3 of christ_code tree nodes at
            // depths 1 to 3, so that each node carries the seqs of its path. For node 30 at depth
            // 3, whose parent 20 has parent 10, the result is d1 = 10, d2 = 20, d3 = 30; node 20
            // gets d1 = 10, d2 = 20; node 10 gets d1 = 10. Nodes deeper than 3 are left alone. The
            // account conversions below match on these columns, so this routine must run first.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            FbCommand cmd2 = (FbCommand)con.CreateCommand();
            FbCommand cmd3 = (FbCommand)con.CreateCommand();
            FbCommand cmd4 = (FbCommand)con.CreateCommand();
            FbCommand cmd5 = (FbCommand)con.CreateCommand();

            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;
            cmd2.CommandType = CommandType.Text;
            cmd3.CommandType = CommandType.Text;
            cmd4.CommandType = CommandType.Text;
            cmd5.CommandType = CommandType.Text;

            // Probe for depth-1 rows still missing cd_d1; a null depth counts as depth 1.
            cmd.CommandText = " select first 1 cd_seq from christ_code where cd_d1 is null and (cd_tree_depth = 1 or cd_tree_depth is null); ";
            
            // Probe for depth-2 rows still missing cd_d2.
            cmd1.CommandText = " select first 1 cd_seq from christ_code where cd_d2 is null and cd_tree_depth = 2; ";
            
            // Probe for depth-3 rows still missing cd_d3; the joins don't affect whether a row is
            // found.
            cmd2.CommandText = @" 
                                        select first 1 d3.cd_seq from christ_code d3
                                            left join christ_code d2 on (d3.cd_parent_cd_seq = d2.cd_seq)
                                            left join christ_code d1 on (d2.cd_parent_cd_seq = d1.cd_seq)
                                        where d3.cd_tree_depth = 3 and d3.cd_d3 is null; ";

            // A root points at itself: cd_d1 takes the row's own seq.
            cmd3.CommandText = " update christ_code set cd_d1 = cd_seq where cd_d1 is null and (cd_tree_depth = 1 or cd_tree_depth is null);";

            // A depth-2 node takes its parent as d1 and itself as d2, which assumes its parent is
            // a root.
            cmd4.CommandText = " update christ_code set cd_d1 = cd_parent_cd_seq, cd_d2 = cd_seq where cd_d2 is null and cd_tree_depth = 2; ";

            // Each depth-3 row walks up twice through cd_parent_cd_seq with left joins, so a
            // missing parent or grandparent leaves the matching column null instead of skipping
            // the row. Each correlated subquery returns at most one row because it filters on the
            // row's own seq.
            cmd5.CommandText = @" 
                                        update christ_code cca
                                        set
                                            cca.cd_d1 = (
                                                select d1.cd_seq
                                                from christ_code d3
                                                    left join christ_code d2 on (d3.cd_parent_cd_seq = d2.cd_seq)
                                                    left join christ_code d1 on (d2.cd_parent_cd_seq = d1.cd_seq)
                                                where cca.cd_seq = d3.cd_seq )
                                            ,cca.cd_d2 = (
                                                select d2.cd_seq
                                                from christ_code d3
                                                    left join christ_code d2 on (d3.cd_parent_cd_seq = d2.cd_seq)
                                                    left join christ_code d1 on (d2.cd_parent_cd_seq = d1.cd_seq)
                                                where cca.cd_seq = d3.cd_seq )
                                            ,cca.cd_d3 = (
                                                select d3.cd_seq
                                                from christ_code d3
                                                    left join christ_code d2 on (d3.cd_parent_cd_seq = d2.cd_seq)
                                                    left join christ_code d1 on (d2.cd_parent_cd_seq = d1.cd_seq)
                                                where cca.cd_seq = d3.cd_seq )
                                        where cca.cd_tree_depth = 3 and cca.cd_d3 is null ";
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                cmd2.Transaction = fbt;
                cmd3.Transaction = fbt;
                cmd4.Transaction = fbt;
                cmd5.Transaction = fbt;

                try {
                    // All three probes run before any update, so each update decision rests on the
                    // table state at the start of the call; ExecuteScalar gives null when the
                    // probe returns no row.
                    object object_value1 = cmd2.ExecuteScalar();
                    object object_value2 = cmd1.ExecuteScalar();
                    object object_value3 = cmd.ExecuteScalar();
                    // d3 처리
                    if (object_value1 != null) {
                        // Depth 3 is filled first, then depth 2 and depth 1; the updates read only
                        // cd_parent_cd_seq and cd_seq, so their order doesn't change the values
                        // written.
                        cmd5.ExecuteNonQuery();
                    }
                    // d2 처리
                    if (object_value2 != null) {
                        // Runs only when the depth-2 probe found an unfilled row.
                        cmd4.ExecuteNonQuery();
                    }
                    // d1 처리
                    if (object_value3 != null) {
                        // Runs only when the depth-1 probe found an unfilled row.
                        cmd3.ExecuteNonQuery();
                    }
                    // All three updates commit together, so a failure in one leaves every level as
                    // it was.
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                // The connection is closed before the commands are disposed.
                con.Close();
                con.Dispose();
                con = null;
                cmd.Dispose();
                cmd = null;
                cmd1.Dispose();
                cmd1 = null;
                cmd2.Dispose();
                cmd2 = null;
                cmd3.Dispose();
                cmd3 = null;
                cmd4.Dispose();
                cmd4 = null;
                cmd5.Dispose();
                cmd5 = null;
            }
            return true;
        }


        /// <summary>
        /// 【 설교코드 (드롭다운 텍스트박스) "WORSHIP_SEQ" 를 인덱스로 변환 (교회코드 CD_CDD_FK = 26) Worship 인덱스 mSystemDb_TextToIndexConvert_Import_Worship
        /// string 으로 설교(설교자)명을 WORSHIP_SEQ 로 변환 / Import 를 제외하고도 예배설교 등을 판단할수 있기 때문에 여기서 변환
        /// 중복으로 변경된 WORSHIP_SEQ 보다는 제한 코드( fi_worship_seq is null and fi_worship_name is not null ) 5000
        /// </summary>
        protected internal bool mSystemDb_TextToIndexConvert_Import_Worship() {
            // Fills finance_import.fi_worship_seq by matching fi_worship_name against the cd_text
            // of christ_code rows whose cd_cdd_fk is 26. Rows without a match keep a null seq and
            // are tried again on the next call.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;

            // The probe counts any non-null name, including '', while the update skips empty
            // names; if only empty names remain, the update runs and changes nothing.
            cmd.CommandText = " select first 1 fi_seq from finance_import where fi_worship_seq is null and fi_worship_name is not null ";
            
            // The inner select has no FIRST, so if two codes in group 26 share the same text, the
            // server raises a multiple-rows error and the whole update rolls back. No match yields
            // null.
            cmd1.CommandText = @"
update finance_import fiu
set fiu.fi_worship_seq = (
        select (
                select ccm.cd_seq cdseq
                from christ_code ccm
                where ccm.cd_cdd_fk = 26 and coalesce(ccm.cd_text,'') = (coalesce(fi.fi_worship_name,''))
             ) cdseq
        from finance_import fi
        where fiu.fi_seq = fi.fi_seq
    )
where fiu.fi_worship_seq is null and fiu.fi_worship_name is not null and fiu.fi_worship_name <> ''";
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                try {
                    // ExecuteScalar returns null when the probe finds no row, and the update is
                    // then skipped.
                    object object_value = cmd.ExecuteScalar();
                    // Runs the full update only when at least one unconverted row exists.
                    if (object_value != null) {
                        cmd1.ExecuteNonQuery();
                    }
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                con.Close();
                con.Dispose();
                con = null;
                cmd.Dispose();
                cmd = null;
                cmd1.Dispose();
                cmd1 = null;
            }
            return true;
        }


        /// <summary>
        /// 【 계정과목코드 (드롭다운 텍스트박스) "FI_ACCOUNT" 를 인덱스로 변환 ( INCOME - 18 / FANANCE - 28 )
        /// Cd_tree_group = 1100 수입 / 4000 지출
        /// string 으로 계정과목 (FI_ACCOUNT_NAME, FI_ACCOUNT_SUB_NAME, FI_ACCOUNT_DSUB_NAME) 을 FI_ACCOUNT 로 변환 
        /// / Import 를 제외하고도 수입을 판단할수 있기 때문에 여기서 변환 / 중복으로 변경된 FI_ACCOUNT 보다는 제한 코드 ( fi_account is null ) 5000
        /// </summary>
        protected internal bool mSystemDb_TextToIndexConvert_Import() {
            // Fills finance_import.fi_account with the christ_code seq whose ancestor texts match
            // the three account-name columns, searching codes with cd_cdd_fk 18 or 28. It relies
            // on cd_d1 to cd_d3 having been filled by mSystemDb_TextToIndexConvert_ChristCode;
            // without them the joins find no texts. Unmatched rows stay null and are retried on
            // the next call.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;

            // Any row with a null fi_account triggers the update, including rows that failed to
            // match before.
            cmd.CommandText = " select first 1 fi_seq from finance_import where fi_account is null ";
 
            // The three ancestor texts are joined into one string and compared with the three
            // joined name columns, so only the combined text counts: 'A','B','C' and 'AB','C',''
            // both give 'ABC'. FIRST 1 without ORDER BY returns one arbitrary code when several
            // match.
            cmd1.CommandText = @"
update finance_import fiu
set fiu.fi_account = (
    select (
            select first 1 ccm.cd_seq cdseq
            from christ_code ccm
                left outer join christ_code cca on (ccm.cd_d1 = cca.cd_seq)
                left outer join christ_code ccb on (ccm.cd_d2 = ccb.cd_seq)
                left outer join christ_code ccc on (ccm.cd_d3 = ccc.cd_seq)
            where (ccm.cd_cdd_fk = 18 or ccm.cd_cdd_fk = 28)
                and coalesce(cca.cd_text,'') || coalesce(ccb.cd_text,'') || coalesce(ccc.cd_text,'') = (coalesce(fi.fi_account_name,'') || coalesce(fi.fi_account_sub_name,'') || coalesce(fi.fi_account_dsub_name,''))
          ) cdseq
    from finance_import fi
    where fiu.fi_seq = fi.fi_seq
    )
where fiu.fi_account is null ";
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                try {
                    // A null result from the probe means every row already has an account, and the
                    // update is skipped.
                    object object_value = cmd.ExecuteScalar();
                    if (object_value != null) {
                        cmd1.ExecuteNonQuery();
                    }
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                con.Close();
                con.Dispose();
                con = null;
                cmd.Dispose();
                cmd = null;
                cmd1.Dispose();
                cmd1 = null;
            }
            return true;
        }


        /// <summary>
        /// 【 계정과목코드 (드롭다운 텍스트박스) "FO_ACCOUNT" 를 인덱스로 변환 ( 20 / Coed_tree_group = 4100 지출 )
        /// string 으로 계정과목 (FO_ACCOUNT_NAME, FO_ACCOUNT_SUB_NAME, FO_ACCOUNT_DSUB_NAME) 을 FO_ACCOUNT 로 변환
        /// 중복으로 변경된 FO_ACCOUNT 보다는 제한 코드 ( fo_account is null ) 5000
        /// </summary>
        protected internal bool mSystemDb_TextToIndexConvert_Expense() {
            // Fills finance_expense.fo_account the same way the import conversion fills
            // fi_account, but searches christ_code rows with cd_cdd_fk 20 and reads
            // fo_account_name, fo_account_sub_name and fo_account_dsub_name. It also depends on
            // the ancestor columns being filled first.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;

            // Any expense row with a null fo_account, matched or not before, makes the update run.
            cmd.CommandText = " select first 1 fo_seq from finance_expense where fo_account is null ";
 
            // 지출 / Coed_tree_group = 4100
            // cd_tree_depth = 1 >  계정 16010 / cd_tree_depth = 2 >  계정 16020 / cd_tree_depth = 3 >  계정 16030
            cmd1.CommandText = @"
update finance_expense fou
set fou.fo_account = (
    select (
            select first 1 ccm.cd_seq cdseq
            from christ_code ccm
                left outer join christ_code cca on (ccm.cd_d1 = cca.cd_seq)
                left outer join christ_code ccb on (ccm.cd_d2 = ccb.cd_seq)
                left outer join christ_code ccc on (ccm.cd_d3 = ccc.cd_seq)
            where ccm.cd_cdd_fk = 20
                and coalesce(cca.cd_text,'') || coalesce(ccb.cd_text,'') || coalesce(ccc.cd_text,'') = (coalesce(fo.fo_account_name,'') || coalesce(fo.fo_account_sub_name,'') || coalesce(fo.fo_account_dsub_name,''))
          ) cdseq
    from finance_expense fo
    where fou.fo_seq = fo.fo_seq
)
where fou.fo_account is null  ";
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                try {
                    // Same probe-then-update pattern as the income conversion; the update runs
                    // only when the probe returns a seq.
                    object object_value = cmd.ExecuteScalar();
                    if (object_value != null) {
                        cmd1.ExecuteNonQuery();
                    }
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                con.Close();
                con.Dispose();
                con = null;
                cmd.Dispose();
                cmd = null;
                cmd1.Dispose();
                cmd1 = null;
            }
            return true;
        }


        /// <summary>
        /// 【 예산계정 텍스트 (드롭다운 텍스트박스) "BA_ACCOUNT" 를 인덱스로 변환
        /// string 으로 계정과목 (BA_ACCOUNT_NAME, BA_ACCOUNT_SUB_NAME, BA_ACCOUNT_DSUB_NAME) 을 BA_ACCOUNT 로 변환
        /// </summary>
        protected internal bool mSystemDb_TextToIndexConvert_BudgetAccount_Account() {
            // Fills budget_account.ba_account with the christ_code seq (cd_cdd_fk 20) whose joined
            // ancestor texts equal the row's joined account names. The BA_ACCOUNT column must
            // already exist on the table, and the ancestor columns must be filled beforehand.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;

            // Probes for any budget row still missing ba_account.
            cmd.CommandText = " select first 1 ba_year from budget_account where ba_account is null ";
 
            // Budget rows have no single key column, so the outer select picks rows of the same
            // year with the same joined names; all of them produce the same inner value, and the
            // outer FIRST 1 keeps the subquery to one row instead of raising a multiple-rows
            // error.
            cmd1.CommandText = @"
update budget_account bau
set bau.ba_account = (
    select first 1 (
            select first 1 ccm.cd_seq cdseq
            from christ_code ccm
                left outer join christ_code cca on (ccm.cd_d1 = cca.cd_seq)
                left outer join christ_code ccb on (ccm.cd_d2 = ccb.cd_seq)
                left outer join christ_code ccc on (ccm.cd_d3 = ccc.cd_seq)
            where ccm.cd_cdd_fk = 20
                and coalesce(cca.cd_text,'') || coalesce(ccb.cd_text,'') || coalesce(ccc.cd_text,'') = (coalesce(ba.ba_account_name,'') || coalesce(ba.ba_account_sub_name,'') || coalesce(ba.ba_account_dsub_name,''))
          ) cdseq
    from budget_account ba
        where ba.ba_year = bau.ba_year
            and (coalesce(ba.ba_account_name,'') || coalesce(ba.ba_account_sub_name,'') || coalesce(ba.ba_account_dsub_name,'')) = (coalesce(bau.ba_account_name,'') || coalesce(bau.ba_account_sub_name,'') || coalesce(bau.ba_account_dsub_name,''))
    )
where bau.ba_account is null";
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                try {
                    // The update runs only when the probe found a row.
                    object object_value = cmd.ExecuteScalar();
                    if (object_value != null) {
                        cmd1.ExecuteNonQuery();
                    }
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                con.Close();
                con.Dispose();
                con = null;
                cmd.Dispose();
                cmd = null;
                cmd1.Dispose();
                cmd1 = null;
            }
            return true;
        }


        /// <summary>
        /// 【 예산계정 BA_CODE 가 비어있으면 BA_YEAR + BA_ACCOUNT 로 채움
        /// </summary>
        protected internal bool mSystemDb_TextToIndexConvert_BudgetAccount_BaCode() {
            // Fills an empty ba_code by concatenating the year and the account seq as text, so
            // ba_year YYYY with ba_account 57 gives 'YYYY57'.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;

            // Both null and '' count as empty.
            cmd.CommandText = " select first 1 ba_code from budget_account where ba_code is null or ba_code = '' ";
 
            // A null ba_account makes the concatenation null, leaving ba_code null so the row is
            // found again next time; a year wider than four characters or an account wider than
            // twelve makes the cast fail and rolls the update back.
            cmd1.CommandText = @" update budget_account set ba_code = cast(ba_year as varchar(4)) || cast( ba_account as varchar(12)) where ba_code is null or  ba_code = '' ";
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                try {
                    // The update is skipped when no row needs a code.
                    object object_value = cmd.ExecuteScalar();
                    if (object_value != null) {
                        cmd1.ExecuteNonQuery();
                    }
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    // The connection is closed here before rethrowing; the finally block then
                    // finds it closed and skips Close.
                    if (con.State != ConnectionState.Closed) { con.Close(); }
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                // Close runs only when the connection is still open, then everything is disposed.
                if (con.State != ConnectionState.Closed) { con.Close(); }
                con.Dispose();
                con = null;
                cmd.Dispose();
                cmd = null;
                cmd1.Dispose();
                cmd1 = null;
            }
            return true;
        }

        /// <summary>
        /// 【 FINANCE_EXPENSE 지출타입 FO_EXPENSE_TYPE 잘못된 코드 정리 ( 2019년 면세물품 / 2018년 면세물품 ) 사용하지 않는 코드를 null 로 변경
        /// </summary>
        protected internal bool mSystemDb_ClearNotUsedCode_ExpenseType_741_742ToNull() {
            // Sets fo_expense_type to null for every finance_expense row holding type 741 or 742,
            // in one transaction.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;

            // Probes for any row with either code before issuing the update.
            cmd.CommandText = " select first 1 fo_seq from finance_expense where fo_expense_type=741 or fo_expense_type=742 ";
 
            // Both codes are cleared in one statement; other type values are untouched.
            cmd1.CommandText = @" update finance_expense set fo_expense_type=null where fo_expense_type=741 or fo_expense_type=742 ";
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                try {
                    // Null from the probe means no row carries either code, and the update is
                    // skipped.
                    object object_value = cmd.ExecuteScalar();
                    if (object_value != null) {
                        cmd1.ExecuteNonQuery();
                    }
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    if (con.State != ConnectionState.Closed) { con.Close(); }
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                if (con.State != ConnectionState.Closed) { con.Close(); }
                con.Dispose();
                con = null;
                cmd.Dispose();
                cmd = null;
                cmd1.Dispose();
                cmd1 = null;
            }
            return true;
        }


        /// <summary>
        /// 【 CHRIST_MEMBER 교인 생일 CM_BIRTHDAY * CM_BIRTHDAYN 복사 데이타 'YYYY-MM-DD' = int YYYYMMDD / CM_BIRTHDAY 가 없는경우 복사하지 않음
        /// </summary>
        protected internal bool mSystemDb_CopyData_CmBirthdayToCmBirthdayN() {
            // Copies each non-null cm_birthday text into cm_birthdayn as an integer by removing
            // hyphens, so 'YYYY-MM-DD' becomes the eight-digit YYYYMMDD. There is no probe: each
            // call rewrites every row that has a birthday.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;

            // Any value that is not all digits once hyphens are removed, an empty string included,
            // makes the cast raise a conversion error, and the whole update is rolled back.
            cmd.CommandText = " update christ_member set  cm_birthdayn =  cast(replace(cm_birthday, '-','') as integer) where cm_birthday is not null ";
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                try {
                    // One statement converts all rows, so there is no partial result.
                    cmd.ExecuteNonQuery();
                    fbt.Commit();
                } catch (Exception ex) {
                    fbt.Rollback();
                    if (con.State != ConnectionState.Closed) { con.Close(); }
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                if (con.State != ConnectionState.Closed) { con.Close(); }
                con.Dispose();
                con = null;
                cmd.Dispose();
                cmd = null;
            }
            return true;
        }


        /// <summary>
        /// 【 CHRIST_MEMBER 교인 생일 CM_BIRTHDAY_TYPE 텍스트값을 CM_BIRTHDAY_CODE 달력코드 변환 BT10010 = 양력 / BT10020 음력(평)
        /// </summary>
        protected internal bool mSystemDb_CopyConvert_CmBirthdayTypeToCode() {
         
            // Sets CM_BIRTHDAY_CODE on christ_member rows from their CM_BIRTHDAY_TYPE text: it
            // reads the cd_seq and cd_text of the christ_code rows with codes BT10010 and BT10020,
            // then updates the members whose type text equals each cd_text to that cd_seq. Both
            // updates commit together.
            FbConnection con = (FbConnection)dbConDataHelper.fGetSqlConnion();
            FbCommand cmd = (FbCommand)con.CreateCommand();
            FbCommand cmd1 = (FbCommand)con.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd1.CommandType = CommandType.Text;
            try {
                CommUtility.fOpen_mSystem_DbConnect(con, dbConDataHelper.databaseServerType);

                FbTransaction fbt = con.BeginTransaction();
                cmd.Transaction = fbt;
                cmd1.Transaction = fbt;
                try {
                    // These start empty; if no code row exists, they stay empty, and the update
                    // then targets members whose type is the empty string.
                    string wsBT10010_Seq = "";
                    string wsBT10010_Name = "";

                    string wsBT10020_Seq = "";
                    string wsBT10020_Name = "";

                    // data
                    cmd.CommandText = " SELECT * FROM CHRIST_CODE WHERE CD_CODE = 'BT10010' ";
                    // A code row with a blank seq or text aborts the whole conversion before any
                    // member is updated.
                    FbDataReader fr = cmd.ExecuteReader();
                    while (fr.Read()) {
                        // A null seq is rejected, since writing it as a code would leave members
                        // unlinked.
                        if (fr["cd_seq"] == null || fr["cd_seq"] == System.DBNull.Value || String.IsNullOrWhiteSpace(fr["cd_seq"].ToString())) {
                            throw new Exception("변환할수 없는 달력코드가 있습니다. BT10010 SEQ");
                        }
                        if (fr["cd_text"] == null || fr["cd_text"] == System.DBNull.Value || String.IsNullOrEmpty(fr["cd_text"].ToString())) {
                            throw new Exception("변환할수 없는 달력코드가 있습니다. BT10010 cd_text");
                        }
                        // If several rows share a code, the last one read wins.
                        wsBT10010_Seq = fr["cd_seq"] + "";
                        wsBT10010_Name = fr["cd_text"] + "";
                    }
                    fr.Close();
                    
                    // The command is reused for the second lookup by replacing its text.
                    cmd.CommandText = " SELECT * FROM CHRIST_CODE WHERE CD_CODE = 'BT10020' ";
                    // The first reader is closed before this one replaces it on the same
                    // command.
                    fr = cmd.ExecuteReader();
                    // Same validation as for the first code, with BT10020 in the messages.
                    while (fr.Read()) {
                        if (fr["cd_seq"] == null || fr["cd_seq"] == System.DBNull.Value || String.IsNullOrWhiteSpace(fr["cd_seq"].ToString())) {
                            throw new Exception("변환할수 없는 달력코드가 있습니다. BT10020 SEQ");
                        }
                        if (fr["cd_text"] == null || fr["cd_text"] == System.DBNull.Value || String.IsNullOrEmpty(fr["cd_text"].ToString())) {
                            throw new Exception("변환할수 없는 달력코드가 있습니다. BT10020 cd_text");
                        }
                        // Values are kept as strings and sent as string parameters to the update.
                        wsBT10020_Seq = fr["cd_seq"] + "";
                        wsBT10020_Name = fr["cd_text"] + "";
                    }

                    // update
                    cmd1.CommandText = " update christ_member set  CM_BIRTHDAY_CODE = @code  where CM_BIRTHDAY_TYPE = @type ";
                    // Parameters are cleared before each run so the two updates don't stack @code
                    // and @type.
                    cmd1.Parameters.Clear();
                    cmd1.Parameters.AddWithValue("@code", wsBT10010_Seq);
                    cmd1.Parameters.AddWithValue("@type", wsBT10010_Name);
                    // The first update links members whose type text equals the BT10010 row's
                    // cd_text.
                    cmd1.ExecuteNonQuery();
                    // Cleared again so the second run binds only the BT10020 values.
                    cmd1.Parameters.Clear();
                    cmd1.Parameters.AddWithValue("@code", wsBT10020_Seq);
                    cmd1.Parameters.AddWithValue("@type", wsBT10020_Name);
                    // The second update links members matching the BT10020 text; members with any
                    // other type keep their code.
                    cmd1.ExecuteNonQuery();


                    // Both updates commit as one unit.
                    fbt.Commit();
                } catch (Exception ex) {
                    // Any failure, including the validation exceptions above, rolls back both
                    // updates.
                    fbt.Rollback();
                    if (con.State != ConnectionState.Closed) { con.Close(); }
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                if (con.State != ConnectionState.Closed) { con.Close(); }
                con.Dispose();
                con = null;
                cmd.Dispose();
                cmd = null;
                cmd1.Dispose();
                cmd1 = null;
            }
            return true;
        }



    }
}
