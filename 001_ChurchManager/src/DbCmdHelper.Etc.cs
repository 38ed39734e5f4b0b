/*
 * Reads and rewrites a church member's position (grade) records in a Firebird database, and
 * forwards organisation-chart lookups to one seven-argument overload. The select joins
 * christ_grade to christ_code twice to get the main and sub position text, then copies each row
 * into a DataTable the caller supplies, whose columns must already exist. The update replaces the
 * member's whole grade list in one transaction: it deletes all of the member's rows, may update
 * summary fields on christ_member, then inserts every row visible in the table's DefaultView. Both
 * methods get a connection from dbConDataHelper, roll back on failure, rethrow with a
 * database-settings prefix, and close and dispose the connection in finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    /// <summary>
    /// 그외 조회 돌발성 SQL 을 담당합니다.
    /// </summary>
    public partial class DbCmdHelper
    {
        #region 직분조회

        /// <summary>
        /// 직분정보를 조회합니다.
        /// </summary>
        /// <param name="argDt">결과 DataTable</param>
        /// <param name="argCmSeq">교인SEQ</param>
        /// <returns>조회 성공 여부 True - 성공, False - 실패</returns>
        protected internal bool fChristGrade_Select(System.Data.DataTable argDt, long argCmSeq)
        {
            // A null table is rejected before any connection is made, so no database work happens;
            // code E904 tells this case apart from the update's E914.
            if (argDt == null)
            {
                throw new System.Exception("[E904]처리에 실패하였습니다.");
            }

            // Stays false until the commit succeeds; every failure path throws instead, so callers
            // get either true or an exception.
            bool rtnValue = false;

            // The helper's connection is cast with as, and CreateCommand is called on it directly,
            // so the code relies on it being an FbConnection.
            FirebirdSql.Data.FirebirdClient.FbConnection myConnection = dbConDataHelper.fGetSqlConnion() as FirebirdSql.Data.FirebirdClient.FbConnection;
            FirebirdSql.Data.FirebirdClient.FbCommand myBranovanCommand = myConnection.CreateCommand();

            myBranovanCommand.CommandType = CommandType.Text;

            // Both joins are left outer, so a grade row whose cg_fk or cg_sub_fk has no matching
            // christ_code entry is still returned, with a null cg_txt or cg_sub_txt. Only rows
            // with cg_deleted = 0 for this member are read, ordered by the stored cg_sort.
            myBranovanCommand.CommandText = @"
select cg.cg_sort, cg.cg_cm_fk, cg.cg_fk, cg.cg_sub_fk, cg.cg_date, cg.cg_place, cg.cg_host, cg.cg_deleted, cg.cg_reg_date, cg.cg_reg_admin, cg.cg_mod_date, cg.cg_mod_admin,cca.cd_text cg_txt, ccb.cd_text cg_sub_txt
from christ_grade cg
    left outer join christ_code cca on ( cg.cg_fk = cca.cd_seq)
    left outer join christ_code ccb on ( cg.cg_sub_fk = ccb.cd_seq )
where cg.cg_deleted = 0 and cg.cg_cm_fk = @cg_cm_fk
order by cg.cg_sort ";
            FbParameter param;

            // BigInt matches the long member SEQ, and the value is bound as a parameter rather
            // than placed in the SQL text.
            param = myBranovanCommand.Parameters.Add("@cg_cm_fk", FbDbType.BigInt);
            param.Value = argCmSeq;

            try
            {
                // Opening goes through CommUtility with the server type from dbConDataHelper; if
                // opening fails, the outer catch adds the settings prefix.
                CommUtility.fOpen_mSystem_DbConnect(myConnection, dbConDataHelper.databaseServerType);

                FirebirdSql.Data.FirebirdClient.FbTransaction myBranovanTran = myConnection.BeginTransaction();
                myBranovanCommand.Transaction = myBranovanTran;

                try
                {
                    FirebirdSql.Data.FirebirdClient.FbDataReader myReader = myBranovanCommand.ExecuteReader();
                    DataRow row;

                    int sort = 1;

                    while (myReader.Read())
                    {
                        row = argDt.NewRow();

                        // cg_grid_checked is not in the query; it starts unchecked. The caller's
                        // table must already define it and every column named below, or the
                        // DataRow indexer throws and the transaction is rolled back.
                        row["cg_grid_checked"] = false;
                        // The stored cg_sort is replaced by a counter from 1 in read order, and
                        // because the query sorts by cg_sort, gaps close up: stored values 2, 5, 9
                        // become 1, 2, 3.
                        row["cg_sort"] = sort++;
                        row["cg_cm_fk"] = myReader["cg_cm_fk"];
                        row["cg_fk"] = myReader["cg_fk"];
                        row["cg_sub_fk"] = myReader["cg_sub_fk"];
                        row["cg_date"] = myReader["cg_date"];
                        row["cg_place"] = myReader["cg_place"];
                        row["cg_host"] = myReader["cg_host"];
                        row["cg_deleted"] = myReader["cg_deleted"];
                        row["cg_reg_date"] = myReader["cg_reg_date"];
                        row["cg_reg_admin"] = myReader["cg_reg_admin"];
                        row["cg_mod_date"] = myReader["cg_mod_date"];
                        row["cg_mod_admin"] = myReader["cg_mod_admin"];
                        row["cg_txt"] = myReader["cg_txt"];
                        row["cg_sub_txt"] = myReader["cg_sub_txt"];

                        // Rows are appended, not merged, so calling this twice on the same table
                        // without clearing it lists each grade twice.
                        argDt.Rows.Add(row);
                    }

                    // Commit runs while the reader is still open.
                    myBranovanTran.Commit();

                    rtnValue = true;

                    // Checking IsClosed before Close keeps the reader from being closed twice.
                    if (!myReader.IsClosed)
                    {
                        myReader.Close();
                        myReader.Dispose();
                        myReader = null;
                    }

                }
                catch (System.Exception eek)
                {
                    // Rolls back, then rethrows with the same message, so the outer catch adds its
                    // prefix once: the caller sees the prefix, a newline, then the original text.
                    myBranovanTran.Rollback();
                    throw new System.Exception(eek.Message, eek);
                }
            }
            catch (System.Exception eek)
            {
                // Open failures, column errors and query errors all reach here with the same
                // settings prefix, so the message alone does not tell a connection problem from a
                // data problem.
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + eek.Message, eek);
            }
            finally
            {
                if (myBranovanCommand != null)
                {
                    myBranovanCommand.Dispose();
                    myBranovanCommand = null;
                }

                if (myConnection != null)
                {
                    // The connection is closed only if it is still open, and is disposed either
                    // way, on both success and failure.
                    if (myConnection.State != ConnectionState.Closed)
                    {
                        myConnection.Close();
                    }

                    myConnection.Dispose();
                    myConnection = null;
                }
            }

            return rtnValue;
        }

        /// <summary>
        /// 직분정보를 갱신합니다.
        /// </summary>
        /// <param name="argDt">갱신할 DataTable</param>
        /// <param name="argCmSeq">갱신할 교인SEQ</param>
        /// <param name="arg_Array_Grade">갱신할 직분정보</param>
        /// <returns>갱신 성공여부 True - 성공, False - 실패</returns>
        protected internal bool fChristGrade_Update(System.Data.DataTable argDt, long argCmSeq, System.Collections.ArrayList arg_Array_Grade)
        {
            if (argDt == null)
            {
                throw new System.Exception("[E914]처리에 실패하였습니다.");
            }

            bool rtnValue = false;

            FirebirdSql.Data.FirebirdClient.FbConnection myConnection = dbConDataHelper.fGetSqlConnion() as FirebirdSql.Data.FirebirdClient.FbConnection;
            FirebirdSql.Data.FirebirdClient.FbCommand myBranovanCommand = myConnection.CreateCommand();
            FirebirdSql.Data.FirebirdClient.FbCommand myChristCommand = null;
            // All insert commands are built before the connection opens; they are linked to the
            // transaction later.
            List<FbCommand> list_myBranovanCommand = new List<FbCommand> { };

            myBranovanCommand.CommandType = CommandType.Text;

            // The delete removes every row for the member and ignores cg_deleted, so soft-deleted
            // rows go too; after commit, the inserted rows are the member's whole list.
            myBranovanCommand.CommandText = @" delete from christ_grade where cg_cm_fk = @cg_cm_fk ";

            FbParameter param;

            param = myBranovanCommand.Parameters.Add("@cg_cm_fk", FbDbType.BigInt);
            param.Value = argCmSeq;

            // With a null arg_Array_Grade, christ_member is not touched and only christ_grade
            // changes.
            if (arg_Array_Grade != null)
            {
                myChristCommand = myConnection.CreateCommand();
                myChristCommand.CommandType = CommandType.Text;

                myChristCommand.CommandText = @"update christ_member set cm_grade = @cm_grade, cm_grade_txt = @cm_grade_txt,cm_grade_date = @cm_grade_date, cm_grade_church_id = @cm_grade_church_id, cm_grade_church = @cm_grade_church , cm_grade_christ_id = @cm_grade_christ_id, cm_grade_christ = @cm_grade_christ where cm_seq = @cm_seq";

                param = myChristCommand.Parameters.Add("@cm_grade", FbDbType.Integer);
                // Items 0 to 6 are, in order: grade code, grade text, date, church id, church
                // name, christ id, christ name. The list needs at least seven items; a shorter one
                // throws here, before the try, so that exception has no settings prefix.
                param.Value = arg_Array_Grade[0];

                param = myChristCommand.Parameters.Add("@cm_grade_txt", FbDbType.VarChar);
                param.Value = arg_Array_Grade[1];

                param = myChristCommand.Parameters.Add("@cm_grade_date", FbDbType.Date);
                param.Value = arg_Array_Grade[2];

                param = myChristCommand.Parameters.Add("@cm_grade_church_id", FbDbType.Integer);
                param.Value = arg_Array_Grade[3];

                param = myChristCommand.Parameters.Add("@cm_grade_church", FbDbType.VarChar);
                param.Value = arg_Array_Grade[4];

                param = myChristCommand.Parameters.Add("@cm_grade_christ_id", FbDbType.Integer);
                param.Value = arg_Array_Grade[5];

                param = myChristCommand.Parameters.Add("@cm_grade_christ", FbDbType.VarChar);
                param.Value = arg_Array_Grade[6];

                param = myChristCommand.Parameters.Add("@cm_grade_christ_id", FbDbType.VarChar);
                param.Value = arg_Array_Grade[3];

                param = myChristCommand.Parameters.Add("@cm_grade_christ", FbDbType.VarChar);
                param.Value = arg_Array_Grade[4];

                // cm_seq picks the christ_member row to update, using the same SEQ as the delete.
                param = myChristCommand.Parameters.Add("@cm_seq", FbDbType.BigInt);
                param.Value = argCmSeq;
            }


            // Loops over DefaultView, not Rows, so the view's RowFilter and RowStateFilter decide
            // which rows are written and its sort sets the insert order. With default view
            // settings, rows marked Deleted are skipped.
            foreach (DataRowView rowView in argDt.DefaultView)
            {
                FbCommand myCommand = myConnection.CreateCommand();
                list_myBranovanCommand.Add(myCommand);

                // cg_sort and cg_cm_fk come from each row, not from argCmSeq, so the
                // delete-then-insert replaces this member's list only if the rows carry argCmSeq.
                myCommand.CommandText = @" insert into christ_grade (cg_sort, cg_cm_fk, cg_fk, cg_sub_fk, cg_date, cg_place, cg_host, cg_deleted, cg_reg_date, cg_reg_admin, cg_mod_date, cg_mod_admin) values (@cg_sort, @cg_cm_fk, @cg_fk, @cg_sub_fk, @cg_date, @cg_place, @cg_host, @cg_deleted, @cg_reg_date, @cg_reg_admin, @cg_mod_date, @cg_mod_admin) ";

                param = myCommand.Parameters.Add("@cg_sort", FbDbType.Integer);
                param.Value = rowView["cg_sort"];

                param = myCommand.Parameters.Add("@cg_cm_fk", FbDbType.BigInt);
                param.Value = rowView["cg_cm_fk"];

                param = myCommand.Parameters.Add("@cg_fk", FbDbType.Integer);
                param.Value = rowView["cg_fk"];

                param = myCommand.Parameters.Add("@cg_sub_fk", FbDbType.Integer);
                param.Value = rowView["cg_sub_fk"];

                param = myCommand.Parameters.Add("@cg_date", FbDbType.Date);
                param.Value = rowView["cg_date"];

                param = myCommand.Parameters.Add("@cg_place", FbDbType.VarChar);
                param.Value = rowView["cg_place"];

                param = myCommand.Parameters.Add("@cg_host", FbDbType.VarChar);
                param.Value = rowView["cg_host"];

                param = myCommand.Parameters.Add("@cg_deleted", FbDbType.Boolean);
                param.Value = rowView["cg_deleted"];

                param = myCommand.Parameters.Add("@cg_reg_date", FbDbType.TimeStamp);
                param.Value = rowView["cg_reg_date"];

                param = myCommand.Parameters.Add("@cg_mod_date", FbDbType.TimeStamp);
                param.Value = rowView["cg_mod_date"];

                param = myCommand.Parameters.Add("@cg_reg_admin", FbDbType.VarChar);
                param.Value = rowView["cg_reg_admin"];

                param = myCommand.Parameters.Add("@cg_mod_admin", FbDbType.VarChar);
                param.Value = rowView["cg_mod_admin"];
            }


            try
            {
                CommUtility.fOpen_mSystem_DbConnect(myConnection, dbConDataHelper.databaseServerType);

                // Unlike the select, this transaction sets ReadCommitted explicitly.
                FirebirdSql.Data.FirebirdClient.FbTransaction myBranovanTran = myConnection.BeginTransaction(IsolationLevel.ReadCommitted);

                // Each command must be linked to the transaction before it runs; the member update
                // exists only when arg_Array_Grade was given.
                if (arg_Array_Grade != null)
                {
                    myChristCommand.Transaction = myBranovanTran;
                }

                myBranovanCommand.Transaction = myBranovanTran;

                foreach (FbCommand sqlCmd in list_myBranovanCommand)
                {
                    sqlCmd.Transaction = myBranovanTran;
                }

                try
                {

                    // Order is delete, member update, then inserts, all in one transaction, so a
                    // failure at any step rolls back and leaves the old grade list in place.
                    myBranovanCommand.ExecuteNonQuery();

                    if (myChristCommand != null)
                    {
                        int r_Id = myChristCommand.ExecuteNonQuery();

                        // If no row is affected, cm_seq matched no member; this counts as failure
                        // and also undoes the delete that already ran.
                        if (r_Id < 1)
                        {
                            throw new System.Exception("적용에 실패하였습니다.");
                        }
                    }

                    foreach (FbCommand sqlCmd in list_myBranovanCommand)
                    {
                        // Each insert must report at least one affected row, or the whole
                        // replacement is rolled back.
                        int r_Id = sqlCmd.ExecuteNonQuery();

                        if (r_Id < 1)
                        {
                            throw new System.Exception("적용에 실패하였습니다.");
                        }
                    }

                    // Commit happens only after every statement has succeeded.
                    myBranovanTran.Commit();

                    rtnValue = true;

                }
                catch (System.Exception eek)
                {
                    // As in the select, the inner catch rolls back and rethrows, so the outer
                    // catch adds its prefix only once.
                    myBranovanTran.Rollback();
                    throw new System.Exception(eek.Message, eek);
                }
            }
            catch (System.Exception eek)
            {
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + eek.Message, eek);
            }
            finally
            {
                if (myBranovanCommand != null)
                {
                    myBranovanCommand.Dispose();
                    myBranovanCommand = null;
                }

                if (myConnection != null)
                {
                    // The connection is closed only if it is still open, and is disposed either
                    // way.
                    if (myConnection.State != ConnectionState.Closed)
                    {
                        myConnection.Close();
                    }

                    myConnection.Dispose();
                    myConnection = null;
                }
            }

            return rtnValue;
        }
        #endregion

        /// <summary>
        /// 조직도에 적용이 필요한 편제를 조회
        /// </summary>
        /// <param name="christData"></param>
        /// <param name="argChristSEQ"></param>
        protected internal void fChrist_Organ_PoP_Select(Library.DsBRANOVAN christData, ArrayList argChristSEQ)
        {
            // Forwards to the seven-argument fChrist_Organ_PoP_Select with false first and null
            // for the row, level, organisation-type and organisation-SEQ arguments.
            fChrist_Organ_PoP_Select(false, christData, null, argChristSEQ, null, null, null);
        }

        /// <summary>
        /// 조직도에 적용이 필요한 편제를 조회
        /// </summary>
        /// <param name="christData"></param>
        /// <param name="argChristSEQ"></param>
        /// <param name="argOrganType"></param>
        protected internal void fChrist_Organ_PoP_Select(Library.DsBRANOVAN christData, ArrayList argChristSEQ, ArrayList argOrganType)
        {
            // Same as the two-list form, but also passes argOrganType in sixth position.
            fChrist_Organ_PoP_Select(false, christData, null, argChristSEQ, null, argOrganType, null);
        }

        /// <summary>
        /// 조직도에 적용이 필요한 편제를 조회
        /// </summary>
        /// <param name="christData"></param>
        /// <param name="argChristSEQ"></param>
        /// <param name="argOrganType"></param>
        /// <param name="argOrganSEQ"></param>
        protected internal void fChrist_Organ_PoP_Select(Library.DsBRANOVAN christData, ArrayList argChristSEQ, ArrayList argOrganType, ArrayList argOrganSEQ)
        {
            // Passes all three lists through, with false first and null for the row and level
            // arguments.
            fChrist_Organ_PoP_Select(false, christData, null, argChristSEQ, null, argOrganType, argOrganSEQ);
        }

        /// <summary>
        /// This overload takes a single DataRow instead of a Library.DsBRANOVAN and passes argChristLv
        /// in the fifth position. The organisation-type and organisation-SEQ arguments are left
        /// null.
        /// </summary>
        protected internal void fChrist_Organ_PoP_Select(DataRow argChristRow, ArrayList argChristSEQ, ArrayList argChristLv)
        {
            fChrist_Organ_PoP_Select(false, null, argChristRow, argChristSEQ, argChristLv, null, null);
        }

    }
}
