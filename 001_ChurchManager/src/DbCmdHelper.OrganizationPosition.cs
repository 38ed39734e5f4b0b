/*
 * Reads and writes a church organization chart in a Firebird database: department rows in
 * ORGANIZATION_MASTER are updated, deleted or only flagged, and re-sorted, and position rows in
 * ORGANIZATION_POSITION are selected, inserted, updated and deleted. Each method builds its SQL
 * text itself, binding string values as named parameters and writing numbers, flags and times into
 * the text. Each one then gets its own connection from dbConDataHelper.fGetSqlConnion, opens it
 * through CommUtility.fOpen_mSystem_DbConnect, and runs in its own transaction. A failure inside
 * the transaction is rolled back and rethrown, then wrapped again with a Korean message. Command
 * and connection are disposed in finally, so no connection stays open between calls.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows;
using ChurchManager.Library;
using FirebirdSql.Data.FirebirdClient;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Core.ConditionalFormatting;
using DevExpress.Xpf.Bars;

using System.Windows.Controls;
using System.Linq;
using DevExpress.Xpf.Grid;
using System.Media;




namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        #region 시스템설정 - 부서를 조직도연동

        /// <summary>
        /// 조직도에 변경을 요청을 하면 실제 조직도를 변경해주는 Method이다.
        /// </summary>
        protected internal int fOrganizationMapModify(DataRow argRow, int partNo, string partCode, int? parentNo, int? treeDepth, int? orderNo, string partName, //
            string partLinkName, bool? partUsed, bool? partDeleted, int? manageType, int? positionGroup, string argOM_COMMENT)
        {
            // Receives the affected-row count from ExecuteNonQuery, so a partNo that matches no
            // row returns 0 rather than an error.
            int _modifyRESULT = -1;

            // The statement is put together from three pieces: this fixed head, the SET list in
            // fSqlSub_Content and the WHERE clause in fSqlSub_SubQury. fSqlStr_StrSpace is the
            // text placed before the next assignment: a space for the first one and ", " after
            // that.
            string fSqlStr = " UPDATE ORGANIZATION_MASTER SET ";
            StringBuilder fSqlSub_Content = new StringBuilder();
            StringBuilder fSqlSub_SubQury = new StringBuilder();
            string fSqlStr_StrSpace = " ";

            // partNo is an int and goes straight into the text, e.g. 12 gives " WHERE OM_SEQ =
            // 12".
            fSqlSub_SubQury.Append(string.Format(" WHERE OM_SEQ = {0}", partNo));

            // A null argument leaves its column untouched. Non-null strings get a named
            // placeholder here and are bound further down under the same condition. Nullable
            // numbers are formatted into the text.
            if (partCode != null)
            {
                fSqlSub_Content.Append(string.Format("{0}OM_CODE = @OM_CODE", fSqlStr_StrSpace));
                fSqlStr_StrSpace = ", ";
            }
            if (parentNo != null)
            {
                fSqlSub_Content.Append(string.Format("{0}OM_PARENT_NO = {1}", fSqlStr_StrSpace, parentNo.ToString()));
                fSqlStr_StrSpace = ", ";
            }
            if (treeDepth != null)
            {
                fSqlSub_Content.Append(string.Format("{0}OM_TREE_DEPTH = {1}", fSqlStr_StrSpace, treeDepth.ToString()));
                fSqlStr_StrSpace = ", ";
            }
            if (orderNo != null)
            {
                fSqlSub_Content.Append(string.Format("{0}OM_SORT_NO = {1}", fSqlStr_StrSpace, orderNo.ToString()));
                fSqlStr_StrSpace = ", ";
            }
            if (partName != null)
            {
                fSqlSub_Content.Append(string.Format("{0}OM_DEPART_NAME = @OM_DEPART_NAME", fSqlStr_StrSpace));
                fSqlStr_StrSpace = ", ";
            }
            if (partLinkName != null)
            {
                fSqlSub_Content.Append(string.Format("{0}OM_LINK_NAME = @OM_LINK_NAME", fSqlStr_StrSpace));
                fSqlStr_StrSpace = ", ";
            }
            // The modification time is written on every call, so the SET list is never empty even
            // when every optional argument is null. From this point the separator is always ", ".
            DateTime _regDateTime = DateTime.Now;
            fSqlSub_Content.Append(string.Format("{0}OM_MODY_DATETIME = '{1}'", fSqlStr_StrSpace, _regDateTime.ToString("yyyy-MM-dd HH:mm:ss")));  // 수정 시간을 기록한다.
            fSqlStr_StrSpace = ", ";

            // A nullable bool becomes 1 or 0 in the text; null leaves the column as it is.
            if (partUsed != null)
            {
                if (partUsed.Value)
                {
                    fSqlSub_Content.Append(string.Format("{0}OM_IS_USED_DEPART = 1", fSqlStr_StrSpace));
                }
                else
                {
                    fSqlSub_Content.Append(string.Format("{0}OM_IS_USED_DEPART = 0", fSqlStr_StrSpace));
                }
                fSqlStr_StrSpace = ", ";
            }
            // Any non-null partDeleted, true or false, also stamps OM_DELETED_DATETIME with the
            // same time as OM_MODY_DATETIME. Clearing the flag therefore rewrites the deletion
            // time too.
            if (partDeleted != null)
            {
                if (partDeleted == true && partDeleted != null)
                {
                    fSqlSub_Content.Append(string.Format("{0}OM_IS_DELETED_DEPART = 1", fSqlStr_StrSpace));
                }
                else
                {
                    fSqlSub_Content.Append(string.Format("{0}OM_IS_DELETED_DEPART = 0", fSqlStr_StrSpace));
                }
                fSqlStr_StrSpace = ", ";
                fSqlSub_Content.Append(string.Format("{0}OM_DELETED_DATETIME = '{1}'", fSqlStr_StrSpace, _regDateTime.ToString("yyyy-MM-dd HH:mm:ss")));
            }
            if (manageType != null)
            {
                fSqlSub_Content.Append(string.Format("{0}OM_GROUP_CD_FK = {1}", fSqlStr_StrSpace, manageType.ToString()));
                fSqlStr_StrSpace = ", ";
            }
            if (positionGroup != null)
            {
                fSqlSub_Content.Append(string.Format("{0}OM_DUTY_CD_FK = {1}", fSqlStr_StrSpace, positionGroup.ToString()));
            }
            if (argOM_COMMENT != null)
            {
                fSqlSub_Content.Append(string.Format("{0}OM_COMMENT = @OM_COMMENT", fSqlStr_StrSpace));
                fSqlStr_StrSpace = ", ";
            }

            // Each call gets its own connection, and the finally block below releases it.
            FbConnection _fbConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand _fbCmd = _fbConn.CreateCommand();
            _fbCmd.CommandType = System.Data.CommandType.Text;
            // For example, partCode "A1", orderNo 3 and partNo 12 give roughly UPDATE
            // ORGANIZATION_MASTER SET OM_CODE = @OM_CODE, OM_SORT_NO = 3, OM_MODY_DATETIME =
            // '<now>' WHERE OM_SEQ = 12.
            _fbCmd.CommandText = string.Format("{0} {1} {2} ", fSqlStr, fSqlSub_Content.ToString(), fSqlSub_SubQury.ToString());
            // Strings are trimmed before binding, so leading and trailing spaces never reach the
            // table. Each parameter is added under the same null test that added its placeholder,
            // so the two stay matched.
            if (partCode != null) { _fbCmd.Parameters.AddWithValue("@OM_CODE", partCode.Trim()); }
            if (partName != null) { _fbCmd.Parameters.AddWithValue("@OM_DEPART_NAME", partName.Trim()); }
            if (partLinkName != null) { _fbCmd.Parameters.AddWithValue("@OM_LINK_NAME", partLinkName.Trim()); }
            if (argOM_COMMENT != null) { _fbCmd.Parameters.AddWithValue("@OM_COMMENT", argOM_COMMENT.Trim()); }

            try
            {
                // Opening the connection and starting the transaction sit inside the outer try, so
                // a connection failure also comes back with the database-settings message.
                CommUtility.fOpen_mSystem_DbConnect(_fbConn, dbConDataHelper.databaseServerType);
                FbTransaction _trUpdate = _fbConn.BeginTransaction();
                _fbCmd.Transaction = _trUpdate;

                try
                {
                    _modifyRESULT = _fbCmd.ExecuteNonQuery();

                    // Commit!!!
                    _trUpdate.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback!!!
                    _trUpdate.Rollback();

                    // The inner handler only rolls back and rethrows. The outer handler then adds
                    // its own message, so callers get two wrapping layers around the provider
                    // exception.
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // Runs on success and on failure. The connection is closed only when it is not
                // already closed, then disposed.
                if (_fbCmd != null) { _fbCmd.Dispose(); _fbCmd = null; }
                if (_fbConn != null)
                {
                    if (_fbConn.State != System.Data.ConnectionState.Closed) { _fbConn.Close(); }
                    _fbConn.Dispose();
                    _fbConn = null;
                }
            }
            return _modifyRESULT;
        }





        /// <summary>
        /// Deletes the ORGANIZATION_MASTER row whose OM_SEQ equals argDelSeq when argIsPDelete is
        /// true. Otherwise it only sets OM_IS_DELETED_DEPART = 1. Returns the number of rows
        /// affected, which is 0 when no row matches.
        /// </summary>
        protected internal int fOrganizationMapDelete(string argDelSeq, bool argIsPDelete)
        {
            // Null, empty or whitespace-only keys are rejected before any connection is made.
            if (argDelSeq == null || string.IsNullOrWhiteSpace(argDelSeq.ToString().Trim()))
            {
                throw new Exception("삭제할 코드 데이터 정보가 부족합니다.");
            }

            int _deleteResult = -1;

            FbConnection _fbConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand _fbCmd = _fbConn.CreateCommand();
            _fbCmd.CommandType = System.Data.CommandType.Text;
            if (argIsPDelete)
            {
                _fbCmd.CommandText = "DELETE FROM ORGANIZATION_MASTER WHERE (OM_SEQ = @OM_SEQ)";
            }
            else
            {
                // The soft delete sets only the flag; OM_DELETED_DATETIME and OM_MODY_DATETIME
                // keep their old values.
                _fbCmd.CommandText = "UPDATE ORGANIZATION_MASTER SET OM_IS_DELETED_DEPART = 1 where (OM_SEQ = @OM_SEQ)";
            }
            // The key is bound as a trimmed string, and the provider and server convert it for
            // comparison with OM_SEQ.
            _fbCmd.Parameters.AddWithValue("@OM_SEQ", argDelSeq.ToString().Trim());

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(_fbConn, dbConDataHelper.databaseServerType);
                FbTransaction _trDelete = _fbConn.BeginTransaction();
                _fbCmd.Transaction = _trDelete;

                try
                {
                    _deleteResult = _fbCmd.ExecuteNonQuery();

                    _trDelete.Commit();
                }
                catch (Exception ex)
                {
                    _trDelete.Rollback();

                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("삭제에 실패하였습니다. 다시 시도 하여 주세요\n\n" + ex.Message, ex);
            }
            finally
            {
                // Runs whether or not the delete succeeded; closing an already closed ADO.NET
                // connection has no effect.
                _fbCmd.Dispose();
                _fbCmd = null;

                _fbConn.Close();
                _fbConn.Dispose();
                _fbConn = null;
            }
            return _deleteResult;
        }



        /// <summary>
        /// Writes new OM_SORT_NO values for several departments in a single transaction.
        /// argOMSeq[i] names the row and argOMSortNo[i] is its new sort number. Either every row
        /// changes or, on any failure, none does.
        /// </summary>
        protected internal int fOrganizationMap_SORTNO_UPDATE(ArrayList argOMSeq, ArrayList argOMSortNo)
        {
            int returnValue = 0;      // 리턴값 체크

            // Both lists are required; a missing list throws before any database work.
            if (argOMSeq == null || argOMSortNo == null)
            {
                throw new Exception("정렬순서 변경이 실패하였습니다. 재정렬할 인수가 부족합니다.[ERROR:4501]");
            }

            // The check walks the length of argOMSeq and reads argOMSortNo at the same index. The
            // second list must therefore have at least as many entries, and no entry in either
            // list may be blank.
            for (int i = 0; i < argOMSeq.Count; i++)
            {
                if (string.IsNullOrWhiteSpace(argOMSeq[i].ToString()) || string.IsNullOrWhiteSpace(argOMSortNo[i].ToString()))
                {
                    throw new Exception("정렬순서 변경이 실패하였습니다. 재정렬할 인수가 부족합니다.[ERROR:4501]");
                }
            }

            FbConnection _fbConn = dbConDataHelper.fGetSqlConnion() as FbConnection;


            #region 트란잭션 커맨드  수행 시작
            FbCommand _fbCmdP;

            // One timestamp is taken before the loop, so every row in the batch gets the same
            // modification time. OM_MOD_ADM_SEQ is set to 0 for each of them.
            string _updateDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            ArrayList _dbCmdList = new ArrayList();

            // One command is built per pair, all on the same connection, before it is opened. They
            // are enlisted in the transaction only after BeginTransaction has created it.
            for (int z = 0; z < argOMSeq.Count; z++)
            {
                _fbCmdP = _fbConn.CreateCommand();
                _fbCmdP.CommandText = string.Format(" update ORGANIZATION_MASTER set OM_SORT_NO = @OM_SORT_NO, OM_MODY_DATETIME = '{0}',  OM_MOD_ADM_SEQ = 0 where (OM_SEQ = @OM_SEQ)",
                                                        _updateDate);
                _fbCmdP.Parameters.AddWithValue("@OM_SORT_NO", argOMSortNo[z].ToString());
                _fbCmdP.Parameters.AddWithValue("@OM_SEQ", argOMSeq[z].ToString());
                _dbCmdList.Add(_fbCmdP);
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(_fbConn, dbConDataHelper.databaseServerType);
                FbTransaction _fbTrans = _fbConn.BeginTransaction();
                // 커맨드에 트랜잭션을 할당한다.
                for (int z = 0; z < _dbCmdList.Count; z++)
                {
                    (_dbCmdList[z] as FbCommand).Transaction = _fbTrans;
                }
                try
                {
                    // FireBird Insert Update Delete에 트란잭션을 위한 커멘드를 실행시킨다. 실행값중에 0이 하나라도 리턴되면 예외를 발생시킨다.
                    for (int z = 0; z < _dbCmdList.Count; z++)
                    {
                        // A count of 0 means that OM_SEQ matched no row. Throwing here rolls back
                        // the updates already run. For example, with three pairs where the second
                        // key does not exist, the first row's change is undone as well.
                        returnValue = (_dbCmdList[z] as FbCommand).ExecuteNonQuery();
                        if (returnValue == 0)
                        {
                            throw new Exception("Update2에 실패하였습니다.");
                        }
                    }

                    // The commit is reached only after every command has reported at least one
                    // updated row.
                    _fbTrans.Commit(); // Tx Commit!!
                }
                catch (Exception ex)
                {
                    _fbTrans.Rollback(); // Tx Rollback!!
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("순서변경에 실패하였습니다. 다시 시도하여 주세요\n" + ex.Message, ex);
            }
            finally
            {
                // Every command in the batch is disposed and its list slot cleared, whether the
                // batch succeeded or not.
                for (int j = 0; j < _dbCmdList.Count; j++)
                {
                    (_dbCmdList[j] as FbCommand).Dispose();
                    _dbCmdList[j] = null;
                }
                _fbConn.Close();
                _fbConn.Dispose();
                _fbConn = null;
            }
            #endregion 트란잭션 커맨드  수행 끝

            // Returns the row count of the last command, normally 1. With two empty lists no
            // command runs, an empty transaction is committed and 0 is returned.
            return returnValue;
        }








        #endregion 시스템설정 - 부서를 조직도연동










        #region 조직도 지정 과 부서 자동설정기능

        protected internal bool fOrganization_Construct_Updateing(System.Data.DataSet argDsProcess, int argOrgYear)
        {
            return false;
        }



        #endregion









        #region 조직부 직분리스트의 기능을 처리한다.

        /// <summary>
        /// 조직도 직분정보를 셀렉트 시키는 메서드이다. 데이타 테이블 하나에 행을 모두 셀렉트 시킨다.
        /// </summary>
        /// <param name="argDsBranovan">조직도 직분의 DataTable 주소를 가진 객체이다.</param>
        protected internal void fOrg_PositionData_Select(DsBRANOVAN argDsBranovan)
        {
            // Loads every position row not marked deleted into the dataset's ORGANIZATION_POSITION
            // table, with no single-row or organization filter.
            fOrg_PositionData_Select(argDsBranovan.Tables["ORGANIZATION_POSITION"], null, null);
        }








        /// <summary>
        /// 조직도 직분정보를 셀렉트 시키는 메서드이다.
        /// </summary>
        /// <param name="argDt">조직도 직분의 DataTable 주소를 가진 객체이다.</param>
        protected internal void fOrg_PositionData_Select(DataTable argDt, DataRow argRow)
        {
            // Passes no organization filter. A non-null argRow narrows the query to that row's
            // OMP_SEQ, and a null argRow reads all rows not marked deleted.
            fOrg_PositionData_Select(argDt, argRow, null);
        }







        /// <summary>
        /// 조직도 직분정보를 셀렉트 시키는 메서드이다.
        /// </summary>
        /// <param name="argDt">조직도 직분의 DataTable 주소를 가진 객체이다.</param>
        protected internal void fOrg_PositionData_Select(DataTable argDt, DataRow argRow, ArrayList argOrgSeq)
        {
            // Fills argDt with new rows, refreshes argRow in place, or both, from the rows not
            // flagged OMP_DELETED. argRow narrows the query to one OMP_SEQ, and argOrgSeq
            // restricts OMP_CM_FK to the listed values.
            StringBuilder fSqlQuery = new StringBuilder();

            fSqlQuery.Append(" SELECT OMP_SEQ, OMP_CM_FK, OMP_CODE, OMP_TEXT, OMP_VALUE, OMP_SORT_NO, OMP_USED, OMP_DELETED, OMP_REG_DATETIME, OMP_MODY_DATETIME, OMP_PARENT_CD_SEQ, OMP_TREE_DEPTH, OMP_TREE_DEPTH_SORT_NO, OMP_REG_CM_SEQ, OMP_REG_ADM_SEQ, OMP_MOD_CM_SEQ, OM_MOD_ADM_SEQ ");
            fSqlQuery.Append(" FROM ORGANIZATION_POSITION ");

            if (argRow != null)
            {
                // A row without a sequence value, such as one not yet inserted, makes the method
                // return with nothing queried and nothing changed.
                if (string.IsNullOrWhiteSpace(argRow["OMP_SEQ"].ToString()))
                {
                    return; // 행이 시퀀스 값을 가지고 있지 않으면 조건 검색 쿼리 하지 않고 복귀한다.
                }
                // The key is written into the text after trimming and removing single quotes.
                fSqlQuery.Append(" WHERE OMP_DELETED = 0 AND OMP_SEQ = " + argRow["OMP_SEQ"].ToString().Trim().Replace("'", ""));
            }
            else
            {
                fSqlQuery.Append(" WHERE OMP_DELETED = 0 ");
            }

            // _WHERE_AND joins the organization filter to the existing WHERE, and _OR_STR is empty
            // before the first alternative and " OR " after it.
            string _WHERE_AND = " AND ";    //  WHERE, OR, AND
            string _OR_STR = "";           // OR


            int i;

            // Two values give roughly AND ( OMP_CM_FK = @OMP_CM_FK0 OR OMP_CM_FK = @OMP_CM_FK1 ).
            // An empty list adds nothing, so it behaves like null.
            if (argOrgSeq != null)
            {
                _OR_STR = "";
                if (argOrgSeq.Count > 0) { fSqlQuery.Append(_WHERE_AND + " ( "); }
                for (i = 0; i < argOrgSeq.Count; i++)
                {
                    fSqlQuery.Append(string.Format("{0} OMP_CM_FK = @OMP_CM_FK{1} ", _OR_STR, i));
                    _OR_STR = " OR ";
                }
                if (argOrgSeq.Count > 0) { fSqlQuery.Append(" ) "); }
            }

            // Rows come back grouped by organization, then by sort number, with OMP_SEQ breaking
            // ties, and are added to argDt in that order.
            fSqlQuery.Append(" ORDER BY OMP_CM_FK ASC, OMP_SORT_NO ASC, OMP_SEQ ASC  ");

            FbConnection _fbConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand _fbCmd = _fbConn.CreateCommand();
            _fbCmd.CommandType = System.Data.CommandType.Text;
            _fbCmd.CommandText = fSqlQuery.ToString();
            if (argOrgSeq != null)
            {
                // The parameter names get the same index suffix as the placeholders built above,
                // so the i-th value fills @OMP_CM_FKi.
                for (i = 0; i < argOrgSeq.Count; i++)
                {
                    _fbCmd.Parameters.AddWithValue("@OMP_CM_FK" + i, argOrgSeq[i].ToString().Trim());
                }
            }
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(_fbConn, dbConDataHelper.databaseServerType);
                // The read runs inside a transaction that is committed once all rows have been
                // copied.
                FbTransaction _fbTrans = _fbConn.BeginTransaction();
                _fbCmd.Transaction = _fbTrans;

                try
                {
                    FbDataReader _fbReader = _fbCmd.ExecuteReader();
                    while (_fbReader.Read())
                    {
                        // Both targets are filled in the same pass when both are given. Rows added
                        // to argDt through Rows.Add have RowState Added.
                        if (argDt != null)
                        {
                            DataRow drUserData = argDt.NewRow();

                            drUserData["OMP_SEQ"] = _fbReader["OMP_SEQ"];
                            drUserData["OMP_CM_FK"] = _fbReader["OMP_CM_FK"];
                            drUserData["OMP_CODE"] = _fbReader["OMP_CODE"];
                            drUserData["OMP_TEXT"] = _fbReader["OMP_TEXT"];
                            drUserData["OMP_VALUE"] = _fbReader["OMP_VALUE"];
                            drUserData["OMP_SORT_NO"] = _fbReader["OMP_SORT_NO"];
                            drUserData["OMP_USED"] = _fbReader["OMP_USED"];
                            drUserData["OMP_DELETED"] = _fbReader["OMP_DELETED"];
                            drUserData["OMP_REG_DATETIME"] = _fbReader["OMP_REG_DATETIME"];
                            drUserData["OMP_MODY_DATETIME"] = _fbReader["OMP_MODY_DATETIME"];
                            drUserData["OMP_PARENT_CD_SEQ"] = _fbReader["OMP_PARENT_CD_SEQ"];
                            drUserData["OMP_TREE_DEPTH"] = _fbReader["OMP_TREE_DEPTH"];
                            drUserData["OMP_TREE_DEPTH_SORT_NO"] = _fbReader["OMP_TREE_DEPTH_SORT_NO"];
                            drUserData["OMP_REG_CM_SEQ"] = _fbReader["OMP_REG_CM_SEQ"];
                            drUserData["OMP_REG_ADM_SEQ"] = _fbReader["OMP_REG_ADM_SEQ"];
                            drUserData["OMP_MOD_CM_SEQ"] = _fbReader["OMP_MOD_CM_SEQ"];
                            drUserData["OM_MOD_ADM_SEQ"] = _fbReader["OM_MOD_ADM_SEQ"];
                            argDt.Rows.Add(drUserData);
                        }
                        // argRow is overwritten in place for each row read, so if several rows
                        // came back it would end up holding the last one.
                        if (argRow != null)
                        {
                            argRow["OMP_SEQ"] = _fbReader["OMP_SEQ"];
                            argRow["OMP_CM_FK"] = _fbReader["OMP_CM_FK"];
                            argRow["OMP_CODE"] = _fbReader["OMP_CODE"];
                            argRow["OMP_TEXT"] = _fbReader["OMP_TEXT"];
                            argRow["OMP_VALUE"] = _fbReader["OMP_VALUE"];
                            argRow["OMP_SORT_NO"] = _fbReader["OMP_SORT_NO"];
                            argRow["OMP_USED"] = _fbReader["OMP_USED"];
                            argRow["OMP_DELETED"] = _fbReader["OMP_DELETED"];
                            argRow["OMP_REG_DATETIME"] = _fbReader["OMP_REG_DATETIME"];
                            argRow["OMP_MODY_DATETIME"] = _fbReader["OMP_MODY_DATETIME"];
                            argRow["OMP_PARENT_CD_SEQ"] = _fbReader["OMP_PARENT_CD_SEQ"];
                            argRow["OMP_TREE_DEPTH"] = _fbReader["OMP_TREE_DEPTH"];
                            argRow["OMP_TREE_DEPTH_SORT_NO"] = _fbReader["OMP_TREE_DEPTH_SORT_NO"];
                            argRow["OMP_REG_CM_SEQ"] = _fbReader["OMP_REG_CM_SEQ"];
                            argRow["OMP_REG_ADM_SEQ"] = _fbReader["OMP_REG_ADM_SEQ"];
                            argRow["OMP_MOD_CM_SEQ"] = _fbReader["OMP_MOD_CM_SEQ"];
                            argRow["OM_MOD_ADM_SEQ"] = _fbReader["OM_MOD_ADM_SEQ"];
                        }
                    }
                    _fbTrans.Commit();
                    // The reader is closed only on the success path, after the commit.
                    if (!_fbReader.IsClosed)
                    {
                        _fbReader.Close();
                        _fbReader.Dispose();
                        _fbReader = null;
                    }
                }
                catch (Exception ex)
                {
                    _fbTrans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (_fbCmd != null)
                {
                    _fbCmd.Dispose();
                    _fbCmd = null;
                }

                if (_fbConn != null)
                {
                    if (_fbConn.State != System.Data.ConnectionState.Closed) { _fbConn.Close(); }
                    _fbConn.Dispose();
                    _fbConn = null;
                }
            }
        }







        /// <summary>
        /// 조직도 직분 정보를 추가하는 기능을 수행한다.
        /// </summary>
        /// <param name="argRow">행 정보</param>
        /// <returns>등록된 직분의 시퀀스</returns>
        protected internal int fOrg_PositionData_Insert(DataRow argRow, int argPosDefineSeq)
        {
            // argRow supplies the column values and argPosDefineSeq becomes OMP_CM_FK. Returns the
            // new OMP_SEQ, or -1 if the server returns nothing.
            if (argRow == null)
            {
                throw new Exception("등록할 데이터가 없습니다.");
            }

            int _insertState = -1;

            // The INSERT is built as a column list and a value list that grow in step. RETURNING
            // OMP_SEQ lets ExecuteScalar read back the key the sequence assigned.
            string fSqlInsert = " INSERT INTO ORGANIZATION_POSITION ";

            string fSqlValues = " VALUES ";
            string fSqlReturn = " RETURNING OMP_SEQ ";

            System.Text.StringBuilder fSqlColumn = new StringBuilder();
            System.Text.StringBuilder fSqlValue = new StringBuilder();
            string _strReserved = " ";

            // OMP_SEQ always comes from NEXT VALUE FOR SEQ_ORG_POSITION, so any OMP_SEQ already in
            // argRow is ignored.
            fSqlColumn.Append(" OMP_SEQ");
            fSqlValue.Append(" NEXT VALUE FOR SEQ_ORG_POSITION");
            _strReserved = ", ";

            fSqlColumn.Append(_strReserved + "OMP_CM_FK");
            fSqlValue.Append(string.Format("{0} {1}", _strReserved, argPosDefineSeq.ToString()));

            fSqlColumn.Append(_strReserved + "OMP_CODE");
            // When fDataDbNullToEmpty returns true for OMP_CODE, the code is generated on the
            // server. It is 'OD0' followed by the value GEN_ID(SEQ_ORG_POSITION,0) returns, for
            // example 57 gives 'OD057'. Otherwise the row's code is bound as @OMP_CODE.
            if (CommUtility.fDataDbNullToEmpty(argRow["OMP_CODE"]))
            {
                fSqlValue.Append(string.Format("{0}CAST( 'OD0' || GEN_ID(SEQ_ORG_POSITION,0) AS VARCHAR(16))", _strReserved));
            }
            else
            {
                fSqlValue.Append(string.Format("{0}@OMP_CODE", _strReserved));
            }

            // Each optional column is added only when fDataDbNullToEmpty returns false for it. Its
            // value and its column name use the same separator, so position n in both lists refers
            // to the same column.
            if (!CommUtility.fDataDbNullToEmpty(argRow["OMP_TEXT"]))
            {
                fSqlValue.Append(string.Format("{0}@OMP_TEXT", _strReserved));
                fSqlColumn.Append(_strReserved + "OMP_TEXT");
            }
            if (!CommUtility.fDataDbNullToEmpty(argRow["OMP_VALUE"]))
            {
                fSqlValue.Append(string.Format("{0}@OMP_VALUE", _strReserved));
                fSqlColumn.Append(_strReserved + "OMP_VALUE");
            }
            if (!CommUtility.fDataDbNullToEmpty(argRow["OMP_SORT_NO"]))
            {
                // Sort number, flags and times are formatted into the text by the CommUtility
                // helpers, which take the separator to put in front of the value.
                fSqlValue.Append(CommUtility.fDataDbIntToSqlValue(argRow["OMP_SORT_NO"], _strReserved));
                fSqlColumn.Append(_strReserved + "OMP_SORT_NO");
            }
            if (!CommUtility.fDataDbNullToEmpty(argRow["OMP_USED"]))
            {
                fSqlValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["OMP_USED"], _strReserved));
                fSqlColumn.Append(_strReserved + "OMP_USED");
            }
            if (!CommUtility.fDataDbNullToEmpty(argRow["OMP_DELETED"]))
            {
                fSqlValue.Append(CommUtility.fDataDbBoolToSqlValue(argRow["OMP_DELETED"], _strReserved));
                fSqlColumn.Append(_strReserved + "OMP_DELETED");
            }
            if (!CommUtility.fDataDbNullToEmpty(argRow["OMP_REG_DATETIME"]))
            {
                fSqlValue.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["OMP_REG_DATETIME"], _strReserved));
                fSqlColumn.Append(_strReserved + "OMP_REG_DATETIME");
            }
            if (!CommUtility.fDataDbNullToEmpty(argRow["OMP_MODY_DATETIME"]))
            {
                fSqlValue.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["OMP_MODY_DATETIME"], _strReserved));
                fSqlColumn.Append(_strReserved + "OMP_MODY_DATETIME");
            }
            FbConnection _fbConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand _fbCmd = _fbConn.CreateCommand();
            _fbCmd.CommandType = System.Data.CommandType.Text;
            // The result has the form INSERT INTO ORGANIZATION_POSITION (OMP_SEQ, OMP_CM_FK,
            // OMP_CODE, ...) VALUES (NEXT VALUE FOR SEQ_ORG_POSITION, 7, @OMP_CODE, ...) RETURNING
            // OMP_SEQ.
            _fbCmd.CommandText = string.Format("{0} ({1}) {2} ({3}) {4}", fSqlInsert, fSqlColumn.ToString(), fSqlValues, fSqlValue.ToString(), fSqlReturn);
            // Each parameter is added under the same fDataDbNullToEmpty test that chose its
            // placeholder above, so every placeholder in the text gets a bound value.
            if (!CommUtility.fDataDbNullToEmpty(argRow["OMP_CODE"])) { _fbCmd.Parameters.AddWithValue("@OMP_CODE", argRow["OMP_CODE"].ToString()); }
            if (!CommUtility.fDataDbNullToEmpty(argRow["OMP_TEXT"])) { _fbCmd.Parameters.AddWithValue("@OMP_TEXT", argRow["OMP_TEXT"].ToString()); }
            if (!CommUtility.fDataDbNullToEmpty(argRow["OMP_VALUE"])) { _fbCmd.Parameters.AddWithValue("@OMP_VALUE", argRow["OMP_VALUE"].ToString()); }
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(_fbConn, dbConDataHelper.databaseServerType);
                FbTransaction _fbTrans = _fbConn.BeginTransaction();
                _fbCmd.Transaction = _fbTrans;
                try
                {
                    // ExecuteScalar yields the RETURNING value, which is unboxed directly as int.
                    object _obReturn = _fbCmd.ExecuteScalar();
                    if (_obReturn != null)
                    {
                        _insertState = (int)_obReturn; // 여기엔 리턴되는 시퀀스 값이 넘어온다.
                    }
                    _fbTrans.Commit(); // Tx Commit!!
                }
                catch (Exception ex)
                {
                    _fbTrans.Rollback(); // Tx Rollback!!
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (_fbCmd != null)
                {
                    _fbCmd.Dispose();
                    _fbCmd = null;
                }

                if (_fbConn != null)
                {
                    if (_fbConn.State != System.Data.ConnectionState.Closed) { _fbConn.Close(); }
                    _fbConn.Dispose();
                    _fbConn = null;
                }
            }
            return _insertState;
        }





        /// <summary>
        /// 조직도 직분정보를 업데이트시키기 위한 메서드이다.
        /// </summary>
        /// <param name="argRow">실제 조직도 직분정보를 업데이트 하기위해서는 반드시 행정보가 존재해야만한다.</param>
        protected internal int fOrg_PositionData_Update(DataRow argRow, int _Seq, int? _PDFK, string _Code, string _Text, string _Value, int? _SortNo, bool? _Used)
        {
            // Writes the non-null arguments to the ORGANIZATION_POSITION row whose OMP_SEQ is _Seq
            // and mirrors each one into argRow. The database and the in-memory row change together
            // or not at all.
            if (argRow == null)
            {
                throw new Exception("입력값이 잘못되었습니다.");
            }

            int _updateState = -1;

            string fSqlStr = " UPDATE ORGANIZATION_POSITION SET ";
            StringBuilder fSqlSub_Content = new StringBuilder();
            StringBuilder fSqlSub_SubQury = new StringBuilder();
            string fSqlStr_StrSpace = " ";

            // _Seq selects the row in the database; argRow's own OMP_SEQ is not read.
            fSqlSub_SubQury.Append(string.Format(" WHERE OMP_SEQ = {0}", _Seq));

            // Inside BeginEdit the assignments below stay pending. EndEdit keeps them after a
            // successful commit, and CancelEdit restores the earlier values if the statement
            // fails.
            argRow.BeginEdit();
            if (_PDFK != null)
            {
                // The three-argument CommUtility helpers produce the whole assignment, separator,
                // column name and value, for numbers and flags. Strings go in as named parameters
                // instead.
                fSqlSub_Content.Append(CommUtility.fDataDbIntToSqlValue(_PDFK.Value, fSqlStr_StrSpace, "OMP_CM_FK"));
                fSqlStr_StrSpace = ", ";
                argRow["OMP_CM_FK"] = _PDFK.Value;
            }
            if (_Code != null)
            {
                fSqlSub_Content.Append(string.Format("{0}OMP_CODE = @OMP_CODE", fSqlStr_StrSpace));
                fSqlStr_StrSpace = ", ";
                argRow["OMP_CODE"] = _Code;
            }
            if (_Text != null)
            {
                fSqlSub_Content.Append(string.Format("{0}OMP_TEXT = @OMP_TEXT", fSqlStr_StrSpace));
                fSqlStr_StrSpace = ", ";
                argRow["OMP_TEXT"] = _Text;
            }
            if (_Value != null)
            {
                fSqlSub_Content.Append(string.Format("{0}OMP_VALUE = @OMP_VALUE", fSqlStr_StrSpace));
                fSqlStr_StrSpace = ", ";
                argRow["OMP_VALUE"] = _Value;
            }
            if (_SortNo != null)
            {
                fSqlSub_Content.Append(CommUtility.fDataDbIntToSqlValue(_SortNo.Value, fSqlStr_StrSpace, "OMP_SORT_NO"));
                fSqlStr_StrSpace = ", ";
                argRow["OMP_SORT_NO"] = _SortNo.Value;
            }
            if (_Used != null)
            {
                fSqlSub_Content.Append(CommUtility.fDataDbBoolToSqlValue(_Used.Value, fSqlStr_StrSpace, "OMP_USED"));
                fSqlStr_StrSpace = ", ";
                argRow["OMP_USED"] = _Used.Value;
            }

            FbConnection _fbConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand _fbCmd = _fbConn.CreateCommand();
            _fbCmd.CommandType = System.Data.CommandType.Text;
            _fbCmd.CommandText = string.Format("{0} {1} {2} ", fSqlStr, fSqlSub_Content.ToString(), fSqlSub_SubQury.ToString());
            // Bound under the same null tests as their placeholders, and not trimmed, unlike the
            // department update above.
            if (_Code != null) { _fbCmd.Parameters.AddWithValue("@OMP_CODE", _Code); }
            if (_Text != null) { _fbCmd.Parameters.AddWithValue("@OMP_TEXT", _Text); }
            if (_Value != null) { _fbCmd.Parameters.AddWithValue("@OMP_VALUE", _Value); }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(_fbConn, dbConDataHelper.databaseServerType);
                FbTransaction _fbTrans = _fbConn.BeginTransaction();
                _fbCmd.Transaction = _fbTrans;

                try
                {
                    _fbCmd.ExecuteNonQuery();
                    // Commit!!!
                    _fbTrans.Commit();
                    // Success returns 1 whatever the row count, so an OMP_SEQ that matches nothing
                    // still reports 1.
                    _updateState = 1;
                    argRow.EndEdit();
                }
                catch (Exception ex)
                {
                    // Rollback!!!
                    _fbTrans.Rollback();
                    // Rolls the in-memory row back to its values from before BeginEdit, so the
                    // grid does not show a change the database rejected.
                    argRow.CancelEdit();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (_fbCmd != null)
                {
                    _fbCmd.Dispose();
                    _fbCmd = null;
                }
                if (_fbConn != null)
                {
                    if (_fbConn.State != System.Data.ConnectionState.Closed) { _fbConn.Close(); }
                    _fbConn.Dispose();
                    _fbConn = null;
                }
            }
            return _updateState;
        }








        /// <summary>
        /// 조직도 직분 정보를 삭제시킨다. 삭제를 실제로 시킬 것인지 DB의 삭제표시만 할 것인지 결정해 준다.
        /// </summary>
        /// <param name="argCodeSEQ">조직도 직분의 시퀀스 정보가 넘어온다.</param>
        /// <param name="argIsPDelete">이 값은 true 인경우 완전삭제 진행한다.</param>
        protected internal int fOrg_PositionData_Delete(int argCodeSEQ, bool argIsPDelete)
        {
            // Returns the number of rows deleted or flagged, which is 0 when argCodeSEQ matches
            // nothing.
            int _deleteResult = -1;

            FbConnection _fbConn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand _fbCmd = _fbConn.CreateCommand();
            _fbCmd.CommandType = System.Data.CommandType.Text;

            if (argIsPDelete)
            {
                // argCodeSEQ is an int, so it is written into the text directly, e.g. 15 gives
                // "(OMP_SEQ = 15)".
                _fbCmd.CommandText = string.Format("delete from ORGANIZATION_POSITION where (OMP_SEQ = {0})", argCodeSEQ.ToString());
            }
            else
            {
                // A flagged row stays in the table, but fOrg_PositionData_Select filters on
                // OMP_DELETED = 0, so it no longer appears there.
                _fbCmd.CommandText = string.Format("update ORGANIZATION_POSITION set OMP_DELETED = 1 where (OMP_SEQ = {0})", argCodeSEQ.ToString());
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(_fbConn, dbConDataHelper.databaseServerType);
                FbTransaction _fbTrans = _fbConn.BeginTransaction();
                _fbCmd.Transaction = _fbTrans;

                try
                {
                    _deleteResult = _fbCmd.ExecuteNonQuery();
                    _fbTrans.Commit();
                }
                catch (Exception ex)
                {
                    _fbTrans.Rollback();

                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("삭제에 실패하였습니다. 다시 시도 하여 주세요\n" + ex.Message, ex);
            }
            finally
            {
                // Command and connection are released on both paths; a failed delete still reaches
                // here after the exception is wrapped.
                _fbCmd.Dispose();
                _fbCmd = null;

                _fbConn.Close();
                _fbConn.Dispose();
                _fbConn = null;
            }
            return _deleteResult;
        }


        #endregion 조직부 직분리스트의 기능을 처리한다.
    }
}
