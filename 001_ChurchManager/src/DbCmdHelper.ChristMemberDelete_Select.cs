/*
 * Deletes one christ_member row together with its dependent data in a single Firebird transaction,
 * and adds overloads of fChristMemberSelect that check their arguments and forward to the
 * ten-argument form. The delete builds every command on one write connection and binds each to one
 * ReadCommitted transaction. It checks that the row still exists, detaches FINANCE_IMPORT rows,
 * and deletes the member. It then deletes or clears the localworship and christ_attend_history
 * references, and commits only if every step succeeded. Any failure rolls back the transaction and
 * reaches the caller as an exception carrying a user-facing message.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows;
using System.IO.Ports;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.ServiceModel;
using System.Data.OleDb;

using System.ServiceModel.Channels;



using System.Media;

using System.Management;
using System.Windows.Forms;
using ChurchManager.Library;

namespace ChurchManager
{
    /// <summary>
    /// DataBase Command execute helper
    /// </summary>
    public partial class DbCmdHelper
    {
        /// <summary>
        /// 성도 완전 삭제
        /// </summary>
        protected internal int fChristMemberDelete(long argDelSeq)
        {
            // The delete's affected-row count is returned only after a commit. Every failure path
            // throws instead, so the -1 start value is never handed back.
            int rtnEfc = -1;
            // A single connection is shared by all commands so that they can join the one
            // transaction begun below.
            FirebirdSql.Data.FirebirdClient.FbConnection mDbConnect = (FirebirdSql.Data.FirebirdClient.FbConnection)this.dbConDataHelper.fGetSqlConnion(); // 쓰기
            FirebirdSql.Data.FirebirdClient.FbCommand mSqlCmdChristDel = mDbConnect.CreateCommand();

            mSqlCmdChristDel.CommandType = System.Data.CommandType.Text;
            mSqlCmdChristDel.CommandText = "delete from christ_member where (cm_seq = @seq)";

            mSqlCmdChristDel.Parameters.Add("@seq", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = argDelSeq;

            FirebirdSql.Data.FirebirdClient.FbCommand mSqlCmdSelCheckMemChrist = mDbConnect.CreateCommand();

            mSqlCmdSelCheckMemChrist.CommandType = System.Data.CommandType.Text;
            mSqlCmdSelCheckMemChrist.CommandText = "select cm_seq from christ_member where (cm_seq = @seq)";

            mSqlCmdSelCheckMemChrist.Parameters.Add("@seq", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = argDelSeq;

            FirebirdSql.Data.FirebirdClient.FbCommand mSqlCmdFmFromSeq = mDbConnect.CreateCommand();

            mSqlCmdFmFromSeq.CommandType = System.Data.CommandType.Text;
            // Clears the debtor link and keeps a readable trace in fi_add_var1: the member name, a
            // space, the seq text, then a space and the old value if there was one. For example,
            // name Kim, seq 42 and old value note give "Kim 42 note"; with no old value the result
            // is "Kim 42".
            mSqlCmdFmFromSeq.CommandText =
                " update FINANCE_IMPORT SET fi_debtor_cm_seq = null, " +
                " fi_add_var1 = (select first 1 cm_name from christ_member where " +
                " cm_seq = @seq) || ' ' || @seq_t || case when ( fi_add_var1 is not null) then (' ' || fi_add_var1) else '' end " +
                " where (fi_debtor_cm_seq = @seq)";

            mSqlCmdFmFromSeq.Parameters.Add("@seq", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = argDelSeq;
            // The same seq is bound a second time as VarChar so that the SQL can concatenate it as
            // text.
            mSqlCmdFmFromSeq.Parameters.Add("@seq_t", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar).Value = argDelSeq.ToString();

            FirebirdSql.Data.FirebirdClient.FbCommand mSqlCmdLocalWorshipDel = mDbConnect.CreateCommand();
            mSqlCmdLocalWorshipDel.CommandType = System.Data.CommandType.Text;
            mSqlCmdLocalWorshipDel.CommandText = "delete from localworship where (lw_cm = @seq)";

            mSqlCmdLocalWorshipDel.Parameters.Add("@seq", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = argDelSeq;


            FirebirdSql.Data.FirebirdClient.FbCommand mSqlCmdLocalWorshipUpdate = mDbConnect.CreateCommand();
            mSqlCmdLocalWorshipUpdate.CommandType = System.Data.CommandType.Text;
            // Rows where the member is only lw_leader1 are kept, and just that column is set to
            // null.
            mSqlCmdLocalWorshipUpdate.CommandText = "update localworship set lw_leader1 = null where (lw_leader1 = @seq)";

            mSqlCmdLocalWorshipUpdate.Parameters.Add("@seq", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = argDelSeq;

            // 출석히스토리 삭제
            FirebirdSql.Data.FirebirdClient.FbCommand mSqlCmdChristAttendHis = mDbConnect.CreateCommand();
            mSqlCmdChristAttendHis.CommandType = System.Data.CommandType.Text;
            mSqlCmdChristAttendHis.CommandText = "delete from  christ_attend_history where (cah_cm_seq = @seq)";

            mSqlCmdChristAttendHis.Parameters.Add("@seq", FirebirdSql.Data.FirebirdClient.FbDbType.BigInt).Value = argDelSeq;


            try
            {

                CommUtility.fOpen_mSystem_DbConnect(mDbConnect, this.dbConDataHelper.databaseServerType);

                // Every command must have this transaction assigned before it runs, so all changes
                // commit or roll back together.
                FirebirdSql.Data.FirebirdClient.FbTransaction mTransExecute = mDbConnect.BeginTransaction(IsolationLevel.ReadCommitted);
                mSqlCmdSelCheckMemChrist.Transaction = mTransExecute;

                mSqlCmdChristDel.Transaction = mTransExecute;
                mSqlCmdFmFromSeq.Transaction = mTransExecute;
                mSqlCmdLocalWorshipDel.Transaction = mTransExecute;
                mSqlCmdLocalWorshipUpdate.Transaction = mTransExecute;
                mSqlCmdChristAttendHis.Transaction = mTransExecute;

                try
                {

                    // 이미 삭제 되었는지 확인
                    object chkSeq = mSqlCmdSelCheckMemChrist.ExecuteScalar();

                    // ExecuteScalar returns null when no row matches, so chkSeqLong stays -1. A
                    // non-positive cm_seq is treated the same way, as already deleted.
                    long chkSeqLong = -1;
                    if (chkSeq != null)
                    {
                        Int64.TryParse(chkSeq.ToString(), out chkSeqLong);
                    }

                    if (chkSeqLong < 1)
                    {
                        throw new Exception("이미 삭제된 성도입니다.");
                    }


                    // This must run before the member row is deleted, because its subquery reads
                    // cm_name from that row.
                    mSqlCmdFmFromSeq.ExecuteNonQuery();

                    rtnEfc = mSqlCmdChristDel.ExecuteNonQuery();

                    // A count of zero here means the row disappeared after the existence check, so
                    // the transaction is abandoned.
                    if (rtnEfc < 1)
                    {
                        throw new Exception("삭제할 성도가 없습니다.");
                    }

                    mSqlCmdLocalWorshipDel.ExecuteNonQuery();
                    mSqlCmdLocalWorshipUpdate.ExecuteNonQuery();
                    mSqlCmdChristAttendHis.ExecuteNonQuery();

                    mTransExecute.Commit();
                }
                catch (Exception ex)
                {
                    // Rolls back so that the finance update and any partial deletes are undone.
                    // The inner message is then rethrown to the outer handler.
                    mTransExecute.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Prefixes the user message to failures from both opening the connection and the
                // rethrown transaction errors.
                throw new Exception("성도 삭제에 실패하였습니다. 다시 시도 하여 주세요\n\n" + ex.Message, ex);
            }
            finally
            {
                // Runs on success and failure alike, releasing these commands and closing the
                // shared connection.
                mSqlCmdChristDel.Dispose();
                mSqlCmdChristDel = null;

                mSqlCmdLocalWorshipDel.Dispose();
                mSqlCmdLocalWorshipDel = null;
                mSqlCmdLocalWorshipUpdate.Dispose();
                mSqlCmdLocalWorshipUpdate = null;
                mSqlCmdChristAttendHis.Dispose();
                mSqlCmdChristAttendHis = null;

                mDbConnect.Close();
                mDbConnect.Dispose();
                mDbConnect = null;
            }

            return rtnEfc;
        }

        protected internal int fChristMemberSelect(
            DsBRANOVAN christData
            )
        {
            // Loads the full list: no filter, no search key, paging off, and zero page arguments.
            int rtnCnt = fChristMemberSelect(christData, ChristMemberFilter.None, null, false, false, 0, 0, null, null, null);

            return rtnCnt;
        }

        /// <summary>
        /// 성도 목록을 페이징하여 가져옵니다.
        /// </summary>
        protected internal int fChristMemberSelect(
            DsBRANOVAN christData,
            int argRowPage,
            int argRowsTo
            )
        {
            int rtnCnt = 0;

            // Page and row count must both be at least 1 before the call is forwarded with paging
            // switched on.
            if (argRowPage < 1 || argRowsTo < 1)
            {
                throw new Exception("ERROR[40045] 인자가 적합하지 않습니다.   Page<1, Rowsto<1");
            }

            rtnCnt = fChristMemberSelect(
                christData, ChristMemberFilter.None,
                null,
                false,
                true,
                argRowPage,
                argRowsTo,
                null,
                null,
                null
                );

            return rtnCnt;
        }

        /// <summary>
        /// 성도 목록을 페이징하여 가져옵니다.
        /// </summary>
        protected internal int fChristMemberSelect(
            DsBRANOVAN christData,
            ChristMemberFilter christFilter,
            string searchKey,
            bool argIsPage,
            int argRowPage,
            int argRowsTo
            )
        {
            int rtnCnt = 0;

            // The page arguments are checked only when paging is requested. Otherwise they are
            // ignored and zeros are passed on.
            if (argIsPage)
            {
                if (argRowPage < 1 || argRowsTo < 1)
                {
                    throw new Exception("ERROR[40046] 인자가 적합하지 않습니다.   Page<1, Rowsto<1");
                }

                // The filter and search key are passed through, while the fourth argument is
                // always false in this overload.
                rtnCnt = fChristMemberSelect(
                    christData,
                    christFilter,
                    searchKey,
                    false,
                    argIsPage,
                    argRowPage,
                    argRowsTo,
                    null,
                    null,
                    null
                    );
            }
            else
            {
                rtnCnt = fChristMemberSelect(
                    christData,
                    christFilter,
                    searchKey,
                    false,
                    false,
                    0,
                    0,
                    null,
                    null,
                    null
                    );
            }

            return rtnCnt;
        }
    }
}
