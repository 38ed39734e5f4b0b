/*
 * Reads and writes rows of the CHRIST_CODE code table and updates flags on CHRIST_CODE_DEFINE
 * through Firebird. Each method that touches the database builds its SQL text piece by piece,
 * using a separator variable that starts as a space or " where " and switches to ", " or " and "
 * after the first piece. It then takes a fresh connection from dbConDataHelper, opens it with
 * CommUtility.fOpen_mSystem_DbConnect, runs the command in its own transaction and commits, or
 * rolls back and rethrows a wrapped exception. The command and connection are disposed in finally,
 * so calls share no open connection. The select methods append rows to a DataTable supplied by the
 * caller, which must already have every column they assign; the insert method returns the new
 * CD_SEQ, and the two short update overloads only forward to longer overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows;

using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    /// <summary>
    /// DB에 대한 입력/수정/삭제/조회를 처리하는 클래스
    /// (Business Object Design에서 '[BO분류코드][BO명]Helper'에 해당)
    /// </summary>
    public partial class DbCmdHelper
    {
        /// <summary>
        ///  * 자신의 상위 기준 키값을 수정한다.  
        /// </summary>
        protected internal int mChristCodeDefine_Update(ChurchManager.Library.ChristCodeDefine argCodeDefine)
        {
            // A null argument is rejected before any connection is created, so this message
            // reaches the caller without the database-setting prefix added further down.
            if (argCodeDefine == null)
            {
                throw new Exception("수정 데이터가 잘못되었습니다.");
            }
            // CDD_SEQ is the only key of the WHERE clause, so it must be neither null, DBNull nor
            // blank once converted to text.
            if (argCodeDefine._CDD_SEQ == null || argCodeDefine._CDD_SEQ == DBNull.Value || string.IsNullOrWhiteSpace(argCodeDefine._CDD_SEQ.ToString()))
            {
                throw new Exception("수정 기준 데이터가 잘못되었습니다.");
            }
            // Stays true only when none of the four flags carries a value. In that case no SET
            // column would be built and the statement would be invalid, so the method throws
            // before building any SQL.
            bool isAllNull = true;
            if (argCodeDefine._CDD_SHOW_MANAGE != null && argCodeDefine._CDD_SHOW_MANAGE != DBNull.Value && !string.IsNullOrWhiteSpace(argCodeDefine._CDD_SHOW_MANAGE.ToString()))
            {
                isAllNull = false;
            }
            if (argCodeDefine._CCD_CAN_USED != null && argCodeDefine._CCD_CAN_USED != DBNull.Value && !string.IsNullOrWhiteSpace(argCodeDefine._CCD_CAN_USED.ToString()))
            {
                isAllNull = false;
            }
            if (argCodeDefine._CCD_CAN_DELETE != null && argCodeDefine._CCD_CAN_DELETE != DBNull.Value && !string.IsNullOrWhiteSpace(argCodeDefine._CCD_CAN_DELETE.ToString()))
            {
                isAllNull = false;
            }
            if (argCodeDefine._CCD_CAN_PDELETE != null && argCodeDefine._CCD_CAN_PDELETE != DBNull.Value && !string.IsNullOrWhiteSpace(argCodeDefine._CCD_CAN_PDELETE.ToString()))
            {
                isAllNull = false;
            }
            if (isAllNull)
            {
                throw new Exception("수정 데이터가 없거나 잘못 되었습니다.");
            }

            // The SET list is built from the same four flags checked above, in the order used,
            // show-manage, delete, parent-delete.
            string sqlCmdPartModyHead = " update CHRIST_CODE_DEFINE set  ";
            // The separator starts as a space and becomes ", " once a column has been written. For
            // example, used = true plus delete = false produces "  CCD_CAN_USED = 1 ,
            // CCD_CAN_DELETE = 0".
            string sqlCmdPartSplit = " ";
            System.Text.StringBuilder sqlCmdPartMody = new System.Text.StringBuilder();
            System.Text.StringBuilder sqlCmdPartWhere = new System.Text.StringBuilder();
            sqlCmdPartWhere.Append(" where (CDD_SEQ = @CDD_SEQ) ");
            if (argCodeDefine._CCD_CAN_USED != null && argCodeDefine._CCD_CAN_USED != DBNull.Value && !string.IsNullOrWhiteSpace(argCodeDefine._CCD_CAN_USED.ToString()))
            {
                // The unboxing cast requires the flag to hold a bool; any other boxed type throws
                // InvalidCastException. The flag is written as a literal 1 or 0, not as a
                // parameter.
                if ((bool)argCodeDefine._CCD_CAN_USED == true)
                {
                    sqlCmdPartMody.Append($" {sqlCmdPartSplit}CCD_CAN_USED = 1");
                }
                else
                {
                    sqlCmdPartMody.Append($" {sqlCmdPartSplit}CCD_CAN_USED = 0");
                }
                sqlCmdPartSplit = ", ";
            }
            // Same pattern as the used flag, appended after it when both are present.
            if (argCodeDefine._CDD_SHOW_MANAGE != null && argCodeDefine._CDD_SHOW_MANAGE != DBNull.Value && !string.IsNullOrWhiteSpace(argCodeDefine._CDD_SHOW_MANAGE.ToString()))
            {
                if ((bool)argCodeDefine._CDD_SHOW_MANAGE == true)
                {
                    sqlCmdPartMody.Append($" {sqlCmdPartSplit}CCD_SHOW_MANAGE = 1");
                }
                else
                {
                    sqlCmdPartMody.Append($" {sqlCmdPartSplit}CCD_SHOW_MANAGE = 0");
                }
                sqlCmdPartSplit = ", ";
            }
            // Same pattern for the delete flag.
            if (argCodeDefine._CCD_CAN_DELETE != null && argCodeDefine._CCD_CAN_DELETE != DBNull.Value && !string.IsNullOrWhiteSpace(argCodeDefine._CCD_CAN_DELETE.ToString()))
            {
                if ((bool)argCodeDefine._CCD_CAN_DELETE == true)
                {
                    sqlCmdPartMody.Append($" {sqlCmdPartSplit}CCD_CAN_DELETE = 1");
                }
                else
                {
                    sqlCmdPartMody.Append($" {sqlCmdPartSplit}CCD_CAN_DELETE = 0");
                }
                sqlCmdPartSplit = ", ";
            }
            // Same pattern for the parent-delete flag, the last column in the SET list.
            if (argCodeDefine._CCD_CAN_PDELETE != null && argCodeDefine._CCD_CAN_PDELETE != DBNull.Value && !string.IsNullOrWhiteSpace(argCodeDefine._CCD_CAN_PDELETE.ToString()))
            {
                if ((bool)argCodeDefine._CCD_CAN_PDELETE == true)
                {
                    sqlCmdPartMody.Append($" {sqlCmdPartSplit}CCD_CAN_PDELETE = 1");
                }
                else
                {
                    sqlCmdPartMody.Append($" {sqlCmdPartSplit}CCD_CAN_PDELETE = 0");
                }
                sqlCmdPartSplit = ", ";
            }
            // Stays -1 only if execution never completes; any failure leaves the method through an
            // exception, so a normal return is the affected-row count.
            int resultInt = -1;
            FbConnection sqlConn = (FbConnection)this.dbConDataHelper.fGetSqlConnion();
            FbCommand sqlComm = (FbCommand)sqlConn.CreateCommand();
            sqlComm.CommandType = System.Data.CommandType.Text;
            sqlComm.CommandText = string.Format("{0} {1} {2} ", sqlCmdPartModyHead, sqlCmdPartMody.ToString(), sqlCmdPartWhere.ToString());
            // Only the key is sent as a parameter; the flag values are already inlined into the
            // SET text.
            sqlComm.Parameters.AddWithValue("@CDD_SEQ", argCodeDefine._CDD_SEQ);
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConn, this.dbConDataHelper.databaseServerType);
                // The update runs in its own transaction, so the zero-row check below can undo it
                // before commit.
                FbTransaction sqlTran = sqlConn.BeginTransaction();
                sqlComm.Transaction = sqlTran;
                try
                {
                    resultInt = sqlComm.ExecuteNonQuery();
                    // Zero affected rows means no row has this CDD_SEQ. The throw is inside the
                    // inner try, so it is rolled back and then wrapped again by the outer catch.
                    if (resultInt == 0)
                    {
                        throw new Exception("수정되지 않았습니다. \n 잠시후에 다시 시도하여 주세요");
                    }
                    sqlTran.Commit();
                }
                catch (Exception excT)
                {
                    sqlTran.Rollback();
                    // Rethrows with the same message and keeps the original exception as the inner
                    // exception.
                    throw new Exception(excT.Message, excT);
                }

            }
            catch (Exception exc)
            {
                // Every failure from opening, executing or the zero-row check reaches the caller
                // behind this database-setting prefix.
                throw new Exception("데이타베이스 설정이 잘못되었습니다." + "\n" + exc.Message, exc);
            }
            finally
            {
                // Runs on success and on failure. It disposes the command first, closes the
                // connection if it is still open, and then disposes the connection.
                if (sqlComm != null)
                {
                    sqlComm.Dispose();
                    sqlComm = null;
                }
                if (sqlConn != null)
                {
                    if (sqlConn.State != System.Data.ConnectionState.Closed)
                        sqlConn.Close();
                    sqlConn.Dispose();
                    sqlConn = null;
                }
            }
            // The number of rows changed, which is at least 1 on a normal return.
            return resultInt;
        }

        /// <summary>
        ///  기준코드 자료를 조회해 온다.
        /// </summary>
        protected internal bool mChristCode_TreeSelect(DataTable argDt, bool? argIsDeleted, bool? argIsUsed, bool argAllParent, int? argDefineCode)
        {
            // Builds the tree query. argIsDeleted and argDefineCode become SQL filters, while
            // argIsUsed and argAllParent are applied row by row while reading.
            FbConnection sqlConn = (FbConnection)this.dbConDataHelper.fGetSqlConnion();
            FbCommand sqlComm = (FbCommand)sqlConn.CreateCommand();
            sqlComm.CommandType = System.Data.CommandType.Text;
            // Each row is left-joined to the codes named by its cd_d1, cd_d2 and cd_d3 columns, so
            // missing levels give nulls. ext_tree_text joins their texts with '>'; because '>' ||
            // null is null, COALESCE drops absent levels, so texts "A", "B" and null give "A>B".
            // ext_tree_child_count counts the rows whose parent is this row.
            sqlComm.CommandText = @" 
select ccm.cd_seq, ccm.cd_code, ccm.cd_cdd_fk, ccm.cd_text, ccm.cd_value, ccm.cd_sort_no, ccm.cd_parent_cd_seq, ccm.cd_tree_depth, ccm.cd_deleted, ccm.cd_used as cd_used, ccm.cd_using_year, ccm.cd_reg_timestamp,
    ccm.cd_d1, ccm.cd_d2, ccm.cd_d3, cca.cd_sort_no as ext_d1_sort_no, ccb.cd_sort_no as ext_d2_sort_no, ccc.cd_sort_no as ext_d3_sort_no, 
    cca.cd_text as ext_d1_cd_text, ccb.cd_text as ext_d2_cd_text, ccc.cd_text as ext_d3_cd_text,
    cca.cd_used as ext_d1_used, ccb.cd_used as ext_d2_used, ccc.cd_used as ext_d3_used,
    COALESCE(cca.cd_text,'') || COALESCE('>'||ccb.cd_text,'') || COALESCE('>'||ccc.cd_text,'') as ext_tree_text,
    (select count(scca.cd_seq) from christ_code scca where scca.cd_parent_cd_seq = ccm.cd_seq) as ext_tree_child_count
from christ_code ccm
    left outer join christ_code cca on (ccm.cd_d1 = cca.cd_seq)
    left outer join christ_code ccb on (ccm.cd_d2 = ccb.cd_seq)
    left outer join christ_code ccc on (ccm.cd_d3 = ccc.cd_seq)
";
            // The first filter added is prefixed with " where " and any later one with " and ".
            string sqlCmdPartSplit2 = " where ";       
            // A null argIsDeleted applies no deletion filter, so deleted and live rows are both
            // returned.
            if (argIsDeleted != null)
            {
                sqlComm.CommandText = sqlComm.CommandText + sqlCmdPartSplit2 + "ccm.cd_deleted = @cd_deleted ";
                sqlComm.Parameters.Add("@cd_deleted", FbDbType.Boolean).Value = argIsDeleted;
                sqlCmdPartSplit2 = " and ";
            }
            // A null argDefineCode returns codes of every definition; otherwise only rows whose
            // cd_cdd_fk equals it.
            if (argDefineCode != null)
            {
                sqlComm.CommandText = sqlComm.CommandText + sqlCmdPartSplit2 + "ccm.cd_cdd_fk = @cd_cdd_fk ";
                sqlComm.Parameters.Add("@cd_cdd_fk", FbDbType.Integer).Value = argDefineCode;
                sqlCmdPartSplit2 = " and ";
            }
            // Rows come back grouped by the sort numbers of their first, second and third level
            // ancestors.
            sqlComm.CommandText += " order by  cca.cd_sort_no, ccb.cd_sort_no, ccc.cd_sort_no";
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConn, this.dbConDataHelper.databaseServerType);
                FbTransaction sqlTran = sqlConn.BeginTransaction();
                sqlComm.Transaction = sqlTran;
                try
                {
                    FbDataReader reader = sqlComm.ExecuteReader();
                    while (reader.Read())
                    {
                        // A new row is created for every record read, but it is added to the table
                        // only if it passes the filters below; skipped rows are discarded.
                        DataRow newRow = argDt.NewRow();
                        // Unless argAllParent is true, only leaf codes with no children are kept.
                        // The unboxing cast requires the count column to arrive as a 64-bit
                        // integer.
                        if (argAllParent || (long)reader["ext_tree_child_count"] <= 0)
                        {
                            if (argIsUsed != null)
                            {
                                // With argIsUsed true, a row is skipped if it or any of its three
                                // level codes has used value "0". A missing level reads as DBNull,
                                // whose text is empty, so it does not exclude the row.
                                if (argIsUsed == true && (((reader["cd_used"] != null && reader["cd_used"].ToString() == "0") || (reader["ext_d1_used"] != null && reader["ext_d1_used"].ToString() == "0") || (reader["ext_d2_used"] != null && reader["ext_d2_used"].ToString() == "0") || (reader["ext_d3_used"] != null && reader["ext_d3_used"].ToString() == "0"))))
                                {
                                    continue;
                                }
                                // With argIsUsed false, only the row's own used value is checked;
                                // a row whose value is "1" is skipped, even when an ancestor is
                                // unused.
                                if (argIsUsed == false && (reader["cd_used"] != null && reader["cd_used"].ToString() == "1"))
                                {
                                    continue;
                                }
                            }
                            // EXT_TREE_USED starts true and is cleared if the row's own used value
                            // is missing or if the row or any level code is "0". For example, own
                            // value "1" with a second level of "0" gives false.
                            newRow["EXT_TREE_USED"] = true;
                            if (reader["cd_used"] == null || reader["cd_used"] == DBNull.Value)
                            {
                                newRow["EXT_TREE_USED"] = false;
                            }
                            else
                            {
                                if (reader["cd_used"].ToString() == "0")
                                {
                                    newRow["EXT_TREE_USED"] = false;
                                }
                                if (reader["ext_d1_used"].ToString() == "0")
                                {
                                    newRow["EXT_TREE_USED"] = false;
                                }
                                if (reader["ext_d2_used"].ToString() == "0")
                                {
                                    newRow["EXT_TREE_USED"] = false;
                                }
                                if (reader["ext_d3_used"].ToString() == "0")
                                {
                                    newRow["EXT_TREE_USED"] = false;
                                }
                            }

                            // Copies the row's own columns and the joined ancestor columns into
                            // the caller's table under the table's column names.
                            newRow["CD_SEQ"] = reader["CD_SEQ"];
                            newRow["CD_CODE"] = reader["CD_CODE"];
                            newRow["CD_CDD_FK"] = reader["CD_CDD_FK"];
                            newRow["CD_TEXT"] = reader["CD_TEXT"];
                            newRow["CD_VALUE"] = reader["CD_VALUE"];
                            newRow["CD_SORT_NO"] = reader["CD_SORT_NO"];
                            newRow["CD_USED"] = reader["CD_USED"];
                            newRow["CD_DELETED"] = reader["CD_DELETED"];
                            newRow["CD_PARENT_CD_SEQ"] = reader["CD_PARENT_CD_SEQ"];
                            newRow["CD_TREE_DEPTH"] = reader["CD_TREE_DEPTH"];
                            newRow["CD_USING_YEAR"] = reader["CD_USING_YEAR"];
                            newRow["CD_REG_TIMESTAMP"] = reader["CD_REG_TIMESTAMP"];
                            newRow["CD_D1"] = reader["CD_D1"];
                            newRow["CD_D2"] = reader["CD_D2"];
                            newRow["CD_D3"] = reader["CD_D3"];
                            newRow["EXT_CD_D1_SORT"] = reader["ext_d1_sort_no"];
                            newRow["EXT_CD_D2_SORT"] = reader["ext_d2_sort_no"];
                            newRow["EXT_CD_D3_SORT"] = reader["ext_d3_sort_no"];
                            newRow["EXT_CD_D1_TEXT"] = reader["ext_d1_cd_text"];
                            newRow["EXT_CD_D2_TEXT"] = reader["ext_d2_cd_text"];
                            newRow["EXT_CD_D3_TEXT"] = reader["ext_d3_cd_text"];
                            newRow["EXT_CD_TEXT"] = reader["ext_tree_text"];
                            // Carries the child count so the caller can tell parent codes from
                            // leaves when argAllParent is true.
                            newRow["EXT_CHILD_COUNT"] = reader["ext_tree_child_count"];
                            argDt.Rows.Add(newRow);
                        }
                    }
                    // Commits the read-only transaction before the reader is closed; the reader is
                    // closed only on this normal path.
                    sqlTran.Commit();
                    if (!reader.IsClosed)
                    {
                        reader.Close();
                        reader.Dispose();
                        reader = null;
                    }
                }
                catch (Exception excT)
                {
                    // Any read or conversion error rolls back and is rethrown with its message
                    // kept.
                    sqlTran.Rollback();
                    throw new Exception(excT.Message, excT);
                }
            }
            catch (Exception exc)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다." + "\n" + exc.Message, exc);
            }
            finally
            {
                if (sqlComm != null)
                {
                    sqlComm.Dispose();
                    sqlComm = null;
                }
                if (sqlConn != null)
                {
                    if (sqlConn.State != System.Data.ConnectionState.Closed)
                        sqlConn.Close();
                    sqlConn.Dispose();
                    sqlConn = null;
                }
            }
            // Always true on return; every failure surfaces as an exception, and rows added before
            // a failure stay in argDt.
            return true;
        }

        /// <summary>
        ///  기준코드 자료를 조회해 온다.
        /// </summary>
        protected bool mChristCode_Select(DataTable argDt, bool argDeleted, bool argUsed)
        {
            // A flat read of CHRIST_CODE with no joins. It includes the modification timestamp and
            // the can-delete and can-modify columns that the tree query does not read.
            System.Text.StringBuilder sqlCmd = new System.Text.StringBuilder();
            sqlCmd.Append(" SELECT CD_SEQ, CD_CODE, CD_CDD_FK, CD_TEXT, CD_VALUE, CD_SORT_NO, CD_USED, CD_DELETED, CD_REG_TIMESTAMP, CD_MODY_TIMESTAMP, CD_PARENT_CD_SEQ, CD_TREE_DEPTH, CD_USING_YEAR, CD_CAN_DELETE, CD_CAN_MODY ");
            sqlCmd.Append(" FROM CHRIST_CODE ");
            // argDeleted picks exactly one side: only deleted rows or only live rows. There is no
            // option to get both, unlike the nullable filter of the tree query.
            if (argDeleted == true)
            {
                sqlCmd.Append(" WHERE (CD_DELETED = 1) ");
            }
            else
            {
                sqlCmd.Append(" WHERE (CD_DELETED = 0) ");
            }
            // argUsed true keeps only used rows; false applies no used filter, so used and unused
            // rows are both returned.
            if (argUsed == true)
            {
                sqlCmd.Append(" AND (CD_USED = 1) ");
            }
            // CD_SEQ is the first sort key, so the later sort columns affect order only among rows
            // sharing a CD_SEQ.
            sqlCmd.Append(" ORDER BY CD_SEQ ASC, CD_CDD_FK ASC, CD_SORT_NO ASC, CD_TEXT ");
            FbConnection sqlConn = (FbConnection)this.dbConDataHelper.fGetSqlConnion();
            FbCommand sqlComm = (FbCommand)sqlConn.CreateCommand();
            sqlComm.CommandType = System.Data.CommandType.Text;
            sqlComm.CommandText = sqlCmd.ToString();
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConn, this.dbConDataHelper.databaseServerType);
                FbTransaction sqlTran = sqlConn.BeginTransaction();
                sqlComm.Transaction = sqlTran;
                try
                {
                    // Every row that passes the SQL filters is copied into the caller's table; no
                    // filtering is done in C# here.
                    FbDataReader reader = sqlComm.ExecuteReader();
                    while (reader.Read())
                    {
                        DataRow newRow = argDt.NewRow();
                        newRow["CD_SEQ"] = reader["CD_SEQ"];
                        newRow["CD_CODE"] = reader["CD_CODE"];
                        newRow["CD_CDD_FK"] = reader["CD_CDD_FK"];
                        newRow["CD_TEXT"] = reader["CD_TEXT"];
                        newRow["CD_VALUE"] = reader["CD_VALUE"];
                        newRow["CD_SORT_NO"] = reader["CD_SORT_NO"];
                        newRow["CD_USED"] = reader["CD_USED"];
                        newRow["CD_DELETED"] = reader["CD_DELETED"];
                        newRow["CD_REG_TIMESTAMP"] = reader["CD_REG_TIMESTAMP"];
                        newRow["CD_MODY_TIMESTAMP"] = reader["CD_MODY_TIMESTAMP"];
                        newRow["CD_PARENT_CD_SEQ"] = reader["CD_PARENT_CD_SEQ"];
                        newRow["CD_TREE_DEPTH"] = reader["CD_TREE_DEPTH"];
                        newRow["CD_USING_YEAR"] = reader["CD_USING_YEAR"];
                        newRow["CD_CAN_DELETE"] = reader["CD_CAN_DELETE"];
                        newRow["CD_CAN_MODY"] = reader["CD_CAN_MODY"];
                        argDt.Rows.Add(newRow);
                    }
                    sqlTran.Commit();
                    if (!reader.IsClosed)
                    {
                        reader.Close();
                        reader.Dispose();
                        reader = null;
                    }
                }
                catch (Exception excT)
                {
                    sqlTran.Rollback();
                    throw new Exception(excT.Message, excT);
                }

            }
            catch (Exception exc)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다." + "\n" + exc.Message, exc);
            }
            finally
            {
                if (sqlComm != null)
                {
                    sqlComm.Dispose();
                    sqlComm = null;
                }
                if (sqlConn != null)
                {
                    if (sqlConn.State != System.Data.ConnectionState.Closed)
                        sqlConn.Close();
                    sqlConn.Dispose();
                    sqlConn = null;
                }
            }
            // Always true on return; failures surface as exceptions.
            return true;
        }

        /// <summary>
        /// 코드를 입력한다.
        /// </summary>
        protected internal int mChristCode_Insert(DataRow addRow, string argGroupCode)
        {
            // Checks here and the missing parent key below throw before any connection is created,
            // so they reach the caller without the database-setting prefix.
            if (addRow == null)
            {
                throw new Exception("입력할 행이 없습니다.");
            }
            // A null or empty group code becomes an empty string, so a generated code is then just
            // the sequence number.
            if (string.IsNullOrEmpty(argGroupCode))
            {
                argGroupCode = "";
            }
            // Stays -1 if the RETURNING clause yields null.
            int insertedSEQ = -1;
            // The statement is assembled as insert into CHRIST_CODE (columns) values (values)
            // returning CD_SEQ, with the column list and value list grown in step.
            string sqlCmdPartField = " insert into CHRIST_CODE ";
            string sqlCmdPartValue = " values ";
            string sqlCmdPartReturn = " returning CD_SEQ ";
            string sqlCmdPartSplit = " ";
            System.Text.StringBuilder sqlCmdPartFieldList = new System.Text.StringBuilder();
            System.Text.StringBuilder sqlCmdPartValueList = new System.Text.StringBuilder();
            Dictionary<string, object> sqlCmdParams = new Dictionary<string, object>();
            // CD_SEQ takes NEXT VALUE FOR seq_christ_code. Later values use
            // GEN_ID(seq_christ_code,0), which reads the sequence's current value without
            // advancing it.
            sqlCmdPartFieldList.Append(" CD_SEQ");
            sqlCmdPartValueList.Append(" NEXT VALUE FOR seq_christ_code");
            sqlCmdPartSplit = ", ";

            sqlCmdPartFieldList.Append(sqlCmdPartSplit + "CD_CODE");
            // The true branch of CommUtility.fDataDbNullToEmpty is the no-value case throughout
            // this method, as the missing-parent throw below shows.
            if (CommUtility.fDataDbNullToEmpty(addRow["CD_CODE"]))
            {
                // Without a code, one is generated from the trimmed group code with single quotes
                // doubled, followed by the current sequence value and cast to VARCHAR(60). For
                // example, group "G" and sequence value 57 give "G57".
                sqlCmdPartValueList.Append(string.Format("{2}CAST('{0}' || GEN_ID(seq_christ_code,0) AS VARCHAR(60))", argGroupCode.Trim().Replace("'", "''"), addRow["CD_CODE"].ToString().Trim().Replace("'", "''"), sqlCmdPartSplit));
            }
            else
            {
                // A supplied code is trimmed, its single quotes are doubled, and it is inlined as
                // a string literal.
                sqlCmdPartValueList.Append(string.Format("{2}'{1}'", argGroupCode.Trim().Replace("'", "''"), addRow["CD_CODE"].ToString().Trim().Replace("'", "''"), sqlCmdPartSplit));
            }

            sqlCmdPartFieldList.Append(sqlCmdPartSplit + "CD_CDD_FK");
            // A parent definition key is required; without it the insert is refused before any SQL
            // runs.
            if (CommUtility.fDataDbNullToEmpty(addRow["CD_CDD_FK"]))
            {
                throw new Exception("부모 FK가 없습니다.");
            }
            sqlCmdPartValueList.Append(string.Format("{0}@CD_CDD_FK", sqlCmdPartSplit));
            sqlCmdParams.Add("@CD_CDD_FK", addRow["CD_CDD_FK"]);

            sqlCmdPartFieldList.Append(sqlCmdPartSplit + "CD_TEXT");
            // A blank text is stored as an empty string, not as null.
            if (CommUtility.fDataDbNullToEmpty(addRow["CD_TEXT"]))
            {
                sqlCmdPartValueList.Append(string.Format("{1}''", addRow["CD_TEXT"].ToString().Trim().Replace("'", "''"), sqlCmdPartSplit));
            }
            else
            {
                sqlCmdPartValueList.Append(string.Format("{1}'{0}'", addRow["CD_TEXT"].ToString().Trim().Replace("'", "''"), sqlCmdPartSplit));
            }

            sqlCmdPartFieldList.Append(sqlCmdPartSplit + "CD_VALUE");
            // A blank value is likewise stored as an empty string.
            if (CommUtility.fDataDbNullToEmpty(addRow["CD_VALUE"]))
            {
                sqlCmdPartValueList.Append(string.Format("{1}''", addRow["CD_VALUE"].ToString().Trim().Replace("'", "''"), sqlCmdPartSplit));
            }
            else
            {
                sqlCmdPartValueList.Append(string.Format("{1}'{0}'", addRow["CD_VALUE"].ToString().Trim().Replace("'", "''"), sqlCmdPartSplit));
            }

            sqlCmdPartFieldList.Append(sqlCmdPartSplit + "CD_SORT_NO");
            // A missing sort number defaults to 1; otherwise it is passed as a parameter.
            if (CommUtility.fDataDbNullToEmpty(addRow["CD_SORT_NO"]))
            {
                sqlCmdPartValueList.Append(string.Format("{1}1", addRow["CD_SORT_NO"].ToString().Trim().Replace("'", "''"), sqlCmdPartSplit));
            }
            else
            {
                sqlCmdPartValueList.Append(string.Format("{0}@CD_SORT_NO", sqlCmdPartSplit));
                sqlCmdParams.Add("@CD_SORT_NO", addRow["CD_SORT_NO"]);
            }

            sqlCmdPartFieldList.Append(sqlCmdPartSplit + "CD_USED");
            // A missing used flag defaults to 1. A present one must box a bool and is turned into
            // query text by CommUtility.fConvertStrBoolToQuery.
            if (CommUtility.fDataDbNullToEmpty(addRow["CD_USED"]))
            {
                sqlCmdPartValueList.Append(string.Format("{0}1", sqlCmdPartSplit));
            }
            else
            {
                sqlCmdPartValueList.Append(string.Format("{1}{0}", CommUtility.fConvertStrBoolToQuery((bool)addRow["CD_USED"]), sqlCmdPartSplit));
            }

            sqlCmdPartFieldList.Append(sqlCmdPartSplit + "CD_DELETED");
            // A missing deleted flag defaults to 0, so new codes are live unless stated otherwise.
            if (CommUtility.fDataDbNullToEmpty(addRow["CD_DELETED"]))
            {
                sqlCmdPartValueList.Append(string.Format("{0}0", sqlCmdPartSplit));
            }
            else
            {
                sqlCmdPartValueList.Append(string.Format("{1}{0}", CommUtility.fConvertStrBoolToQuery((bool)addRow["CD_DELETED"]), sqlCmdPartSplit));
            }

            sqlCmdPartFieldList.Append(sqlCmdPartSplit + "CD_PARENT_CD_SEQ");
            // A missing parent makes the code a root, stored with a null parent key.
            if (CommUtility.fDataDbNullToEmpty(addRow["CD_PARENT_CD_SEQ"]))
            {
                sqlCmdPartValueList.Append(string.Format("{0}null", sqlCmdPartSplit));
            }
            else
            {
                sqlCmdPartValueList.Append(string.Format("{0}@CD_PARENT_CD_SEQ", sqlCmdPartSplit));
                sqlCmdParams.Add("@CD_PARENT_CD_SEQ", addRow["CD_PARENT_CD_SEQ"]);
            }

            sqlCmdPartFieldList.Append(sqlCmdPartSplit + "CD_TREE_DEPTH");
            // A missing depth is stored as null in the row, even though the level logic below then
            // treats it as depth 1.
            if (CommUtility.fDataDbNullToEmpty(addRow["CD_TREE_DEPTH"]))
            {
                sqlCmdPartValueList.Append(string.Format("{0}null", sqlCmdPartSplit));
            }
            else
            {
                sqlCmdPartValueList.Append(string.Format("{0}@CD_TREE_DEPTH", sqlCmdPartSplit));
                sqlCmdParams.Add("@CD_TREE_DEPTH", addRow["CD_TREE_DEPTH"]);
            }

            // Defaults to 1 when the depth is missing. If the text does not parse, TryParse sets
            // it to 0, and then no level column points to the new row.
            int getTreeDepth = 1;
            if (addRow["CD_TREE_DEPTH"] != null && addRow["CD_TREE_DEPTH"] != DBNull.Value)
            {
                int.TryParse(addRow["CD_TREE_DEPTH"].ToString(), out getTreeDepth);
            }
            // The level column matching the row's depth gets the row's own sequence value, and the
            // others come from the row or are null. For example, depth 2 with CD_D1 = 10 gives
            // CD_D3 null, CD_D2 the new CD_SEQ and CD_D1 10, which is what the tree query joins
            // on.
            sqlCmdPartFieldList.Append(sqlCmdPartSplit + "CD_D3");
            if (getTreeDepth == 3)
            {
                sqlCmdPartValueList.Append(string.Format("{0}GEN_ID(seq_christ_code,0)", sqlCmdPartSplit));
            }
            else if (CommUtility.fDataDbNullToEmpty(addRow["CD_D3"]))
            {
                sqlCmdPartValueList.Append(string.Format("{0}null", sqlCmdPartSplit));
            }
            else
            {
                sqlCmdPartValueList.Append(string.Format("{0} @CD_D3 ", sqlCmdPartSplit));
                sqlCmdParams.Add("@CD_D3", addRow["CD_D3"]);
            }
            // Second level: the new row's own value at depth 2, otherwise the supplied CD_D2 or
            // null.
            sqlCmdPartFieldList.Append(sqlCmdPartSplit + "CD_D2");
            if (getTreeDepth == 2)
            {
                sqlCmdPartValueList.Append(string.Format("{0}GEN_ID(seq_christ_code,0)", sqlCmdPartSplit));
            }
            else if (CommUtility.fDataDbNullToEmpty(addRow["CD_D2"]))
            {
                sqlCmdPartValueList.Append(string.Format("{0}null", sqlCmdPartSplit));
            }
            else
            {
                sqlCmdPartValueList.Append(string.Format("{0} @CD_D2 ", sqlCmdPartSplit));
                sqlCmdParams.Add("@CD_D2", addRow["CD_D2"]);
            }
            // First level: the new row's own value at depth 1 or a missing depth, otherwise the
            // supplied CD_D1 or null.
            sqlCmdPartFieldList.Append(sqlCmdPartSplit + "CD_D1");
            if (getTreeDepth == 1)
            {
                sqlCmdPartValueList.Append(string.Format("{0}GEN_ID(seq_christ_code,0)", sqlCmdPartSplit));
            }
            else if (CommUtility.fDataDbNullToEmpty(addRow["CD_D1"]))
            {
                sqlCmdPartValueList.Append(string.Format("{0}null", sqlCmdPartSplit));
            }
            else
            {
                sqlCmdPartValueList.Append(string.Format("{0} @CD_D1 ", sqlCmdPartSplit));
                sqlCmdParams.Add("@CD_D1", addRow["CD_D1"]);
            }




            FbConnection sqlConn = (FbConnection)this.dbConDataHelper.fGetSqlConnion();
            FbCommand sqlComm = (FbCommand)sqlConn.CreateCommand();
            sqlComm.CommandType = System.Data.CommandType.Text;
            // The column list and value list were appended in the same order, so each column lines
            // up with its value by position.
            sqlComm.CommandText = string.Format("{0} ({1}) {2} ({3}) {4}", sqlCmdPartField, sqlCmdPartFieldList.ToString(), sqlCmdPartValue, sqlCmdPartValueList.ToString(), sqlCmdPartReturn);
            // Each parameter name was added to the dictionary at most once, so no name is bound
            // twice.
            foreach (KeyValuePair<string, object> sqlCmdParam in sqlCmdParams)
            {
                sqlComm.Parameters.AddWithValue(sqlCmdParam.Key, sqlCmdParam.Value);
            }
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(sqlConn, this.dbConDataHelper.databaseServerType);
                FbTransaction sqlTran = sqlConn.BeginTransaction();
                sqlComm.Transaction = sqlTran;
                try
                {
                    // ExecuteScalar returns the CD_SEQ produced by the RETURNING clause.
                    Object returnValue = sqlComm.ExecuteScalar();
                    if (returnValue != null)
                    {
                        // The unboxing cast requires the returned key to be a 32-bit integer.
                        insertedSEQ = (int)returnValue;
                    }
                    sqlTran.Commit();
                }
                catch (Exception excT)
                {
                    sqlTran.Rollback();
                    throw new Exception(excT.Message, excT);
                }

            }
            catch (Exception exc)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다." + "\n" + exc.Message, exc);
            }
            finally
            {
                if (sqlComm != null)
                {
                    sqlComm.Dispose();
                    sqlComm = null;
                }
                if (sqlConn != null)
                {
                    if (sqlConn.State != System.Data.ConnectionState.Closed)
                        sqlConn.Close();
                    sqlConn.Dispose();
                    sqlConn = null;
                }
            }
            // The new CD_SEQ, or -1 when nothing was returned.
            return insertedSEQ;
        }

        /// <summary>
        /// 코드의 명칭를 수정한다.
        /// </summary>
        protected internal int mChristCode_Update(DataRow argDt, int argCodeSEQ, string argCode, int? arg_FK, string argText, string argValue, int? argSort, bool? argUsed)
        {
            // Forwards to the fourteen-parameter overload, passing null for the account type, old
            // text, both dept values and the last two arguments.
            return mChristCode_Update(argDt, argCodeSEQ, argCode, arg_FK, argText, argValue, argSort, argUsed, null, null, null, null, null, null);
        }

        /// <summary>
        /// 코드의 명칭를 수정한다.
        /// </summary>
        protected internal int mChristCode_Update(DataRow argDt, int argCodeSEQ, string argCode, int? arg_FK, string argText, string argValue, int? argSort, bool? argUsed, ImportType? argAccountType
            , string argTextOld, string argDept1, string argDept2)
        {
            // Forwards to the fourteen-parameter overload, passing null for the two trailing
            // arguments.
            return mChristCode_Update(argDt, argCodeSEQ, argCode, arg_FK, argText, argValue, argSort, argUsed, argAccountType
                , argTextOld, argDept1, argDept2, null, null);
        }

    }
}
