/*
 * Loads, inserts, updates and deletes rows of the CHRIST_GRADE_HISTORY table on a Firebird
 * connection, moving data between the database and DataRows of the CHRIST_GRADE_HISTORY table in a
 * DsBRANOVAN dataset. Each method builds its SQL text first, then asks dbConDataHelper for a fresh
 * connection, opens it through CommUtility, runs one command inside its own transaction and closes
 * and disposes the connection in a finally block, so no connection or transaction is shared
 * between calls. A history row is keyed by the pair CGH_CM_SEQ and CGH_LV_SEQ: the insert assigns
 * the next CGH_LV_SEQ for a member, and update and delete address a row by both keys. Rows marked
 * with CGH_DELETED = 1 by the soft delete are hidden from the select, which only reads rows where
 * CGH_DELETED is 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

using ChurchManager.Library;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// Reads non-deleted grade history rows, optionally filtered by member sequences and level
        /// sequences, newest acceptance date first. With argChristRow null every result row becomes
        /// a new row added to christData's CHRIST_GRADE_HISTORY table; with argChristRow given,
        /// only the first result is copied into that row and nothing is added to the table, and if
        /// the query returns nothing the row is left unchanged.
        /// </summary>
        protected internal void fChrist_Grade_PoP_Select(DsBRANOVAN christData, DataRow argChristRow, System.Collections.ArrayList argChristSEQ, System.Collections.ArrayList argChristLv)
        {

            //검색변수
            StringBuilder vSqlCmd = new StringBuilder();
            vSqlCmd.Append(" SELECT CGH_LV_SEQ, CGH_ACCEPT_DATE, CGH_CM_SEQ, CGH_CM_NAME, CGH_GRADE, CGH_GRADE_TXT ");
            vSqlCmd.Append(" ,CGH_CHURCH, CGH_CHURCH_ID, CGH_PASTOR, CGH_PASTOR_ID, CGH_REGISTER_DATETIME, CGH_MODY_DATETIME ");
            vSqlCmd.Append(" ,CGH_REG_CM_SEQ, CGH_REG_ADMIN_SEQ, CGH_MOD_CM_SEQ, CGH_MOD_ADMIN_SEQ ");
            vSqlCmd.Append(" ,CGH_DELETED ,CGH_ADD_INT1, CGH_ADD_INT2, CGH_ADD_INT3, CGH_ADD_BIG, CGH_ADD_VAR1, CGH_ADD_VAR2, CGH_ADD_VAR3, CGH_ADD_BOL1, CGH_ADD_BOL2 ");
            vSqlCmd.Append(" FROM CHRIST_GRADE_HISTORY ");
            // The join to CHRIST_MEMBER contributes no selected columns here, and every selected
            // column name carries the CGH_ prefix, so the reader indexes below all resolve to
            // history columns.
            vSqlCmd.Append("     LEFT OUTER JOIN CHRIST_MEMBER CM ON ( CHRIST_GRADE_HISTORY.CGH_CM_SEQ = CM.CM_SEQ) ");

            // The base WHERE clause lets every optional filter below be attached with a leading
            // AND.
            vSqlCmd.Append(" WHERE ( CGH_DELETED = 0 )");


            string vChkOR = ""; string vStrOR = "";
            string vChkAND = " AND ";
            List<FbParameter> vParams = new List<FbParameter>();

            // Blank entries are skipped, but parameter names use the list index, so names can have
            // gaps: the list "5", "", "7" yields CGH_CM_SEQ = @CM_SEQ0 OR CGH_CM_SEQ = @CM_SEQ2,
            // with two parameters.
            if (argChristSEQ != null && argChristSEQ.Count > 0)
            {
                vChkOR = ""; vStrOR = "";
                for (int odi = 0; odi < argChristSEQ.Count; odi++)
                {
                    if (!string.IsNullOrWhiteSpace(argChristSEQ[odi].ToString()))
                    {
                        vStrOR += String.Format("{0} CGH_CM_SEQ = @CM_SEQ{1} ", vChkOR, odi);
                        vParams.Add(new FbParameter("@CM_SEQ" + odi, argChristSEQ[odi].ToString().Trim().Replace("'", "")));
                        vChkOR = " OR ";
                    }
                }
                // The OR group is appended only if at least one entry was non-blank; a list of
                // only blanks adds no condition at all rather than an empty parentheses pair.
                if (!string.IsNullOrWhiteSpace(vStrOR))
                {
                    vSqlCmd.Append(String.Format("{0} ( {1} )", vChkAND, vStrOR));
                }
            }
            // Level filters use the @LV_SEQ prefix so their names never clash with the @CM_SEQ
            // ones, and this group is ANDed with the member group: both lists given means a row
            // must match one member and one level.
            if (argChristLv != null && argChristLv.Count > 0)
            {
                vChkOR = ""; vStrOR = "";
                for (int odi = 0; odi < argChristLv.Count; odi++)
                {
                    if (!string.IsNullOrWhiteSpace(argChristLv[odi].ToString()))
                    {
                        vStrOR += String.Format("{0} CGH_LV_SEQ = @LV_SEQ{1} ", vChkOR, odi);
                        vParams.Add(new FbParameter("@LV_SEQ" + odi, argChristLv[odi].ToString().Trim().Replace("'", "")));
                        vChkOR = " OR ";
                    }
                }
                if (!string.IsNullOrWhiteSpace(vStrOR))
                {
                    vSqlCmd.Append(String.Format("{0} ( {1} )", vChkAND, vStrOR));
                }
            }
            // Ties on the acceptance date fall back to the higher level and then the higher member
            // sequence, so the first row read for the single-row case is the newest level.
            vSqlCmd.Append(" ORDER BY CGH_ACCEPT_DATE DESC, CGH_LV_SEQ DESC, CGH_CM_SEQ DESC ");

            // The cast with as yields null if the helper returns a non-Firebird connection, and
            // the CreateCommand call on the next line then fails before the try block is entered.
            FirebirdSql.Data.FirebirdClient.FbConnection conn = dbConDataHelper.fGetSqlConnion() as FirebirdSql.Data.FirebirdClient.FbConnection;
            FirebirdSql.Data.FirebirdClient.FbCommand mFirebirdSqlCommand = conn.CreateCommand();
            mFirebirdSqlCommand.CommandType = System.Data.CommandType.Text;
            mFirebirdSqlCommand.CommandText = vSqlCmd.ToString();
            foreach (FbParameter vParam in vParams) { mFirebirdSqlCommand.Parameters.Add(vParam); }

            // Any failure inside, including opening the connection, is rethrown by the outer catch
            // with a fixed Korean message prefix and the original exception kept as
            // InnerException.
            try //--------------------------------------------------------------
            {
                CommUtility.fOpen_mSystem_DbConnect(conn, dbConDataHelper.databaseServerType);

                FirebirdSql.Data.FirebirdClient.FbTransaction argTransaction = conn.BeginTransaction();
                mFirebirdSqlCommand.Transaction = argTransaction;

                try
                {
                    FirebirdSql.Data.FirebirdClient.FbDataReader odReader = mFirebirdSqlCommand.ExecuteReader();

                    while (odReader.Read())
                    {
                        DataRow odr;
                        if (argChristRow == null)
                        {
                            odr = christData.Tables["CHRIST_GRADE_HISTORY"].NewRow();
                        }
                        else
                        {
                            odr = argChristRow;
                        }

                        // Every column is copied by name from the reader, so the dataset table
                        // must contain a column with each of these names or the assignment throws
                        // and the transaction is rolled back.
                        odr["CGH_LV_SEQ"] = odReader["CGH_LV_SEQ"];
                        odr["CGH_ACCEPT_DATE"] = odReader["CGH_ACCEPT_DATE"];
                        odr["CGH_CM_SEQ"] = odReader["CGH_CM_SEQ"];
                        odr["CGH_CM_NAME"] = odReader["CGH_CM_NAME"];
                        odr["CGH_GRADE"] = odReader["CGH_GRADE"];
                        odr["CGH_GRADE_TXT"] = odReader["CGH_GRADE_TXT"];
                        odr["CGH_CHURCH"] = odReader["CGH_CHURCH"];
                        odr["CGH_CHURCH_ID"] = odReader["CGH_CHURCH_ID"];

                        odr["CGH_PASTOR"] = odReader["CGH_PASTOR"];
                        odr["CGH_PASTOR_ID"] = odReader["CGH_PASTOR_ID"];
                        odr["CGH_REGISTER_DATETIME"] = odReader["CGH_REGISTER_DATETIME"];
                        odr["CGH_MODY_DATETIME"] = odReader["CGH_MODY_DATETIME"];

                        odr["CGH_REG_CM_SEQ"] = odReader["CGH_REG_CM_SEQ"];
                        odr["CGH_REG_ADMIN_SEQ"] = odReader["CGH_REG_ADMIN_SEQ"];
                        odr["CGH_MOD_CM_SEQ"] = odReader["CGH_MOD_CM_SEQ"];
                        odr["CGH_MOD_ADMIN_SEQ"] = odReader["CGH_MOD_ADMIN_SEQ"];
                        odr["CGH_DELETED"] = odReader["CGH_DELETED"];
                        odr["CGH_ADD_INT1"] = odReader["CGH_ADD_INT1"];
                        odr["CGH_ADD_INT2"] = odReader["CGH_ADD_INT2"];
                        odr["CGH_ADD_INT3"] = odReader["CGH_ADD_INT3"];


                        odr["CGH_ADD_BIG"] = odReader["CGH_ADD_BIG"];
                        odr["CGH_ADD_VAR1"] = odReader["CGH_ADD_VAR1"];
                        odr["CGH_ADD_VAR2"] = odReader["CGH_ADD_VAR2"];
                        odr["CGH_ADD_VAR3"] = odReader["CGH_ADD_VAR3"];
                        odr["CGH_ADD_BOL1"] = odReader["CGH_ADD_BOL1"];
                        odr["CGH_ADD_BOL2"] = odReader["CGH_ADD_BOL2"];




                        // Stopping here keeps a caller-supplied row from being overwritten by
                        // later results and from being added to the table.
                        if (argChristRow != null)
                        {
                            break;
                        }
                        christData.Tables["CHRIST_GRADE_HISTORY"].Rows.Add(odr);
                    }

                    argTransaction.Commit();

                    if (!odReader.IsClosed) { odReader.Close(); odReader.Dispose(); odReader = null; }
                }
                catch (Exception exp)
                {
                    // The rollback undoes nothing a SELECT changed but ends the transaction before
                    // the exception travels to the outer catch and the finally block closes the
                    // connection.
                    argTransaction.Rollback();
                    throw new Exception(exp.Message, exp);
                }

            }
            catch (Exception ep)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ep.Message, ep);

            }
            finally
            {
                if (mFirebirdSqlCommand != null) { mFirebirdSqlCommand.Dispose(); mFirebirdSqlCommand = null; }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed) { conn.Close(); }
                    conn.Dispose(); conn = null;
                }

            }


        }


        /// <summary>
        /// Inserts one history row built from argRow and returns the CGH_LV_SEQ the database
        /// assigned, or -1 when the statement returns no value. argRow must be non-null and carry a
        /// non-blank CGH_CM_SEQ; both checks throw before any database work.
        /// </summary>
        protected internal int fChrist_Grade_Pop_Insert(DataRow argRow)
        {

            if (argRow == null) { throw new Exception("등록할 데이터가 없습니다."); }
            if (argRow["CGH_CM_SEQ"] == null || argRow["CGH_CM_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CGH_CM_SEQ"].ToString())) { throw new Exception("등록할 인덱스키가 없습니다."); }


            int vRE = -1;
            // The statement is assembled as INSERT INTO CHRIST_GRADE_HISTORY (columns) VALUES
            // (values) RETURNING CGH_LV_SEQ, so every column added to vSqlClms must be matched by
            // exactly one value added to vSqlVals in the same position.
            string vSqlCmd = " INSERT INTO CHRIST_GRADE_HISTORY    ";
            string vSqlCmdSub = " VALUES ";
            string vSqlCmdSubLast = " RETURNING CGH_LV_SEQ  ";


            // The first column gets no leading comma; vChk switches to a comma separator after it
            // and is also handed to the CommUtility value helpers for the value list.
            string vChk = "  ";

            System.Text.StringBuilder vSqlClms = new StringBuilder();
            System.Text.StringBuilder vSqlVals = new StringBuilder();

            vSqlClms.Append(vChk + "CGH_LV_SEQ");
            // The level is numbered per member: if that member already has levels 1, 2 and 3, MAX
            // is 3 and the new row gets 4; with no rows MAX is NULL and COALESCE gives 1. Deleted
            // rows still count toward the maximum, but physically removed ones do not.
            vSqlVals.Append(String.Format(" ( SELECT COALESCE( (MAX(CGH_LV_SEQ) + 1), {0} ) FROM CHRIST_GRADE_HISTORY ", 1));
            vSqlVals.Append("  WHERE  ( CGH_CM_SEQ = @KEY_CM_SEQ ) )");

            vChk = " , ";
            vSqlClms.Append(vChk + "CGH_ACCEPT_DATE");
            vSqlVals.Append(CommUtility.fDataDbDateToSqlValue(argRow["CGH_ACCEPT_DATE"], vChk));

            vSqlClms.Append(vChk + "CGH_CM_SEQ");
            vSqlVals.Append(CommUtility.fDataDbIntToSqlValue(argRow["CGH_CM_SEQ"], vChk));

            vSqlClms.Append(vChk + "CGH_CM_NAME");
            vSqlVals.Append(CommUtility.fDataDbStrToSqlValue(argRow["CGH_CM_NAME"], vChk));

            vSqlClms.Append(vChk + "CGH_GRADE");
            vSqlVals.Append(CommUtility.fDataDbIntToSqlValue(argRow["CGH_GRADE"], vChk));

            vSqlClms.Append(vChk + "CGH_GRADE_TXT");
            vSqlVals.Append(CommUtility.fDataDbStrToSqlValue(argRow["CGH_GRADE_TXT"], vChk));

            vSqlClms.Append(vChk + "CGH_CHURCH");
            vSqlVals.Append(CommUtility.fDataDbStrToSqlValue(argRow["CGH_CHURCH"], vChk));

            vSqlClms.Append(vChk + "CGH_CHURCH_ID");
            vSqlVals.Append(CommUtility.fDataDbIntToSqlValue(argRow["CGH_CHURCH_ID"], vChk));

            vSqlClms.Append(vChk + "CGH_PASTOR");
            vSqlVals.Append(CommUtility.fDataDbStrToSqlValue(argRow["CGH_PASTOR"], vChk));

            vSqlClms.Append(vChk + "CGH_PASTOR_ID");
            vSqlVals.Append(CommUtility.fDataDbIntToSqlValue(argRow["CGH_PASTOR_ID"], vChk));

            

            // These datetime columns are named only when fDataDbNullToEmpty returns false for the
            // row value, so otherwise the column is left out of the statement entirely and the
            // database supplies its value.
            if (!CommUtility.fDataDbNullToEmpty(argRow["CGH_REGISTER_DATETIME"]))
            {
                vSqlClms.Append(vChk + "CGH_REGISTER_DATETIME");
                vSqlVals.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["CGH_REGISTER_DATETIME"], vChk));
            }

            if (!CommUtility.fDataDbNullToEmpty(argRow["CGH_MODY_DATETIME"]))
            {
                vSqlClms.Append(vChk + "CGH_MODY_DATETIME");
                vSqlVals.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["CGH_MODY_DATETIME"], vChk));
            }

         
            vSqlClms.Append(vChk + "CGH_REG_CM_SEQ");
            vSqlVals.Append(CommUtility.fDataDbIntToSqlValue(argRow["CGH_REG_CM_SEQ"], vChk));
            vSqlClms.Append(vChk + "CGH_REG_ADMIN_SEQ");
            vSqlVals.Append(CommUtility.fDataDbIntToSqlValue(argRow["CGH_REG_ADMIN_SEQ"], vChk));

            vSqlClms.Append(vChk + "CGH_MOD_CM_SEQ");
            vSqlVals.Append(CommUtility.fDataDbIntToSqlValue(argRow["CGH_MOD_CM_SEQ"], vChk));

            vSqlClms.Append(vChk + "CGH_MOD_ADMIN_SEQ");
            vSqlVals.Append(CommUtility.fDataDbIntToSqlValue(argRow["CGH_MOD_ADMIN_SEQ"], vChk));

            // CGH_DELETED follows the same rule; when it is omitted the select above only sees the
            // new row if the database gives the column a value of 0.
            if (!CommUtility.fDataDbNullToEmpty(argRow["CGH_DELETED"]))
            {
                vSqlClms.Append(vChk + "CGH_DELETED");
                vSqlVals.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CGH_DELETED"], vChk));
            }

            FirebirdSql.Data.FirebirdClient.FbConnection conn = dbConDataHelper.fGetSqlConnion() as FirebirdSql.Data.FirebirdClient.FbConnection;
            FirebirdSql.Data.FirebirdClient.FbCommand mFirebirdSqlCommand = conn.CreateCommand();
            mFirebirdSqlCommand.CommandType = System.Data.CommandType.Text;
            mFirebirdSqlCommand.CommandText = string.Format("{0} ({1}) {2} ({3}) {4}", vSqlCmd, vSqlClms.ToString(), vSqlCmdSub, vSqlVals.ToString(), vSqlCmdSubLast);
            // @KEY_CM_SEQ is used only inside the level subquery; the CGH_CM_SEQ column value
            // itself comes from the helper call above, both from the same row field.
            mFirebirdSqlCommand.Parameters.Add(new FbParameter("@KEY_CM_SEQ", argRow["CGH_CM_SEQ"].ToString().Trim()));


            try //--------------------------------------------------------------
            {

                CommUtility.fOpen_mSystem_DbConnect(conn, dbConDataHelper.databaseServerType);



                FirebirdSql.Data.FirebirdClient.FbTransaction argTransaction = conn.BeginTransaction();
                mFirebirdSqlCommand.Transaction = argTransaction;

                try
                {
                    // Because of the RETURNING clause, ExecuteScalar yields the new CGH_LV_SEQ;
                    // the cast to int requires the driver to return a boxed int for that column.
                    object odR = mFirebirdSqlCommand.ExecuteScalar();
                    if (odR != null)
                    {
                        vRE = (int)odR;
                    }

                    argTransaction.Commit();

                }
                catch (Exception exp)
                {

                    argTransaction.Rollback();
                    throw new Exception(exp.Message, exp);
                }



            }
            catch (Exception ep)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ep.Message, ep);

            }
            finally
            {
                if (mFirebirdSqlCommand != null) { mFirebirdSqlCommand.Dispose(); mFirebirdSqlCommand = null; }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed) { conn.Close(); }
                    conn.Dispose(); conn = null;
                }
            }
            // The returned value is set only after a successful execute; any failure surfaces as
            // an exception instead of the -1.
            return vRE;
        }



        /// <summary>
        /// Rewrites the editable columns of the history row identified by argRow's CGH_LV_SEQ and
        /// CGH_CM_SEQ, both of which must be non-blank. Returns 1 once the transaction commits,
        /// whether or not a row matched the keys; failures are thrown.
        /// </summary>
        protected internal int fChrist_Grade_Pop_Update(System.Data.DataRow argRow)
        {
            int vRE = -1;



            if (argRow == null) { throw new Exception("수정 정보가 부족합니다."); }
            if (argRow["CGH_LV_SEQ"] == null || argRow["CGH_LV_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CGH_LV_SEQ"].ToString())) { throw new Exception("수정 LV 정보가 부족합니다."); }
            if (argRow["CGH_CM_SEQ"] == null || argRow["CGH_CM_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CGH_CM_SEQ"].ToString())) { throw new Exception("수정 SEQ 정보가 부족합니다."); }



            string vSqlCmd = " UPDATE CHRIST_GRADE_HISTORY SET ";
            System.Text.StringBuilder vSqlCmdSub = new StringBuilder();
            System.Text.StringBuilder vSqlCmdSubLast = new StringBuilder();
            List<FbParameter> vParams = new List<FbParameter>();


            string vChk = " ";
            // The WHERE parameters are added first, but Firebird parameters here are bound by
            // name, so their position in vParams does not matter.
            vSqlCmdSubLast.Append(" WHERE (CGH_LV_SEQ = @KEY_LV_SEQ) AND (CGH_CM_SEQ = @KEY_CM_SEQ)  ");
            vParams.Add(new FbParameter("@KEY_LV_SEQ", argRow["CGH_LV_SEQ"].ToString().Trim()));
            vParams.Add(new FbParameter("@KEY_CM_SEQ", argRow["CGH_CM_SEQ"].ToString().Trim()));

            //변경된 정보 처리------------------------------------------------------------------------------
            vSqlCmdSub.Append(String.Format("{0} CGH_MODY_DATETIME = '{1}'", vChk, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            vChk = " , ";
            vSqlCmdSub.Append(String.Format("{0} CGH_MOD_ADMIN_SEQ = 0", vChk));

            // For every editable column a blank, null or DBNull value becomes SQL null, so
            // clearing a field in the row clears it in the database; CGH_REGISTER_DATETIME, the
            // CGH_REG_ and CGH_MOD_CM_SEQ columns, CGH_DELETED and the CGH_ADD_ columns are never
            // written here.
            if (argRow["CGH_ACCEPT_DATE"] == null || argRow["CGH_ACCEPT_DATE"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CGH_ACCEPT_DATE"].ToString()))
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_ACCEPT_DATE = null", vChk));
            }
            else
            {
                // The cast requires the row to hold a DateTime; only the date part is written, so
                // a value of 2 March at 14:30 is stored as that day.
                vSqlCmdSub.Append(String.Format("{0} CGH_ACCEPT_DATE = '{1}'", vChk, ((DateTime)argRow["CGH_ACCEPT_DATE"]).ToString("yyyy-MM-dd")));
            }

            if (argRow["CGH_CM_SEQ"] == null || argRow["CGH_CM_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CGH_CM_SEQ"].ToString()))
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_CM_SEQ = null ", vChk));
            }
            else
            {
                // The new CGH_CM_SEQ is taken from the same field as the key, so this assignment
                // keeps the member sequence as it is.
                vSqlCmdSub.Append(String.Format("{0} CGH_CM_SEQ = @CGH_CM_SEQ ", vChk));
                vParams.Add(new FbParameter("@CGH_CM_SEQ", argRow["CGH_CM_SEQ"].ToString().Trim()));
            }

            if (argRow["CGH_CM_NAME"] == null || argRow["CGH_CM_NAME"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CGH_CM_NAME"].ToString()))
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_CM_NAME = null ", vChk));
            }
            else
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_CM_NAME = @CGH_CM_NAME", vChk));
                // Text columns are passed untrimmed, while the numeric sequence and id columns are
                // trimmed before binding.
                vParams.Add(new FbParameter("@CGH_CM_NAME", argRow["CGH_CM_NAME"].ToString()));
            }

            if (argRow["CGH_GRADE"] == null || argRow["CGH_GRADE"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CGH_GRADE"].ToString()))
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_GRADE = null ", vChk));
            }
            else
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_GRADE = @CGH_GRADE ", vChk));
                vParams.Add(new FbParameter("@CGH_GRADE", argRow["CGH_GRADE"].ToString().Trim()));
            }

            if (argRow["CGH_GRADE_TXT"] == null || argRow["CGH_GRADE_TXT"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CGH_GRADE_TXT"].ToString()))
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_GRADE_TXT = null ", vChk));
            }
            else
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_GRADE_TXT = @CGH_GRADE_TXT", vChk));
                vParams.Add(new FbParameter("@CGH_GRADE_TXT", argRow["CGH_GRADE_TXT"].ToString()));
            }

            if (argRow["CGH_CHURCH"] == null || argRow["CGH_CHURCH"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CGH_CHURCH"].ToString()))
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_CHURCH = null ", vChk));
            }
            else
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_CHURCH = @CGH_CHURCH", vChk));
                vParams.Add(new FbParameter("@CGH_CHURCH", argRow["CGH_CHURCH"].ToString()));
            }

            if (argRow["CGH_CHURCH_ID"] == null || argRow["CGH_CHURCH_ID"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CGH_CHURCH_ID"].ToString()))
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_CHURCH_ID = null ", vChk));
            }
            else
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_CHURCH_ID = @CGH_CHURCH_ID ", vChk));
                vParams.Add(new FbParameter("@CGH_CHURCH_ID", argRow["CGH_CHURCH_ID"].ToString().Trim()));
            }
            if (argRow["CGH_PASTOR"] == null || argRow["CGH_PASTOR"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CGH_PASTOR"].ToString()))
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_PASTOR = null ", vChk));
            }
            else
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_PASTOR = @CGH_PASTOR", vChk));
                vParams.Add(new FbParameter("@CGH_PASTOR", argRow["CGH_PASTOR"].ToString()));
            }

            if (argRow["CGH_PASTOR_ID"] == null || argRow["CGH_PASTOR_ID"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["CGH_PASTOR_ID"].ToString()))
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_PASTOR_ID = null ", vChk));
            }
            else
            {
                vSqlCmdSub.Append(String.Format("{0} CGH_PASTOR_ID = @CGH_PASTOR_ID ", vChk));
                vParams.Add(new FbParameter("@CGH_PASTOR_ID", argRow["CGH_PASTOR_ID"].ToString().Trim()));
            }
        


            // Like the other methods, a fresh connection is taken for this one statement and is
            // closed in finally.
            FirebirdSql.Data.FirebirdClient.FbConnection conn = dbConDataHelper.fGetSqlConnion() as FirebirdSql.Data.FirebirdClient.FbConnection;
            FirebirdSql.Data.FirebirdClient.FbCommand mFirebirdSqlCommand = conn.CreateCommand();
            mFirebirdSqlCommand.CommandType = System.Data.CommandType.Text;
            mFirebirdSqlCommand.CommandText = string.Format("{0} {1} {2} ", vSqlCmd, vSqlCmdSub.ToString(), vSqlCmdSubLast.ToString());
            foreach (FbParameter vParam in vParams) { mFirebirdSqlCommand.Parameters.Add(vParam); }


            try //--------------------------------------------------------------
            {

                CommUtility.fOpen_mSystem_DbConnect(conn, dbConDataHelper.databaseServerType);



                FirebirdSql.Data.FirebirdClient.FbTransaction argTransaction = conn.BeginTransaction();
                mFirebirdSqlCommand.Transaction = argTransaction;


                try
                {
                    mFirebirdSqlCommand.ExecuteNonQuery();

                    argTransaction.Commit();
                    vRE = 1;


                }
                catch (Exception exp)
                {
                    argTransaction.Rollback();
                    // Disposing and nulling the command and connection here makes the null checks
                    // in finally skip them, so each is disposed only once on the failure path.
                    mFirebirdSqlCommand.Dispose(); mFirebirdSqlCommand = null;
                    conn.Close();
                    conn.Dispose(); conn = null;

                    throw new Exception(exp.Message, exp);




                }



            }
            catch (Exception ep)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ep.Message, ep);

            }
            finally
            {
                if (mFirebirdSqlCommand != null) { mFirebirdSqlCommand.Dispose(); mFirebirdSqlCommand = null; }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed) { conn.Close(); }
                    conn.Dispose(); conn = null;
                }
            }
            return vRE;

        }



        /// <summary>
        /// Removes the history row with member argCM_SEQ and level argCGH_LV and returns the count
        /// of affected rows, 0 when no row matches. argIsPDelete true removes the row physically;
        /// false sets CGH_DELETED to 1, which hides the row from the select above but keeps it
        /// counting toward the next level number on insert.
        /// </summary>
        protected internal int fChrist_Grade_Pop_Delete(long argCM_SEQ, int argCGH_LV, bool argIsPDelete)
        {
            int reValue = -1;
            FirebirdSql.Data.FirebirdClient.FbConnection conn = dbConDataHelper.fGetSqlConnion() as FirebirdSql.Data.FirebirdClient.FbConnection;


            FirebirdSql.Data.FirebirdClient.FbCommand mFirebirdSqlCommand = conn.CreateCommand();
            mFirebirdSqlCommand.CommandType = System.Data.CommandType.Text;
            if (argIsPDelete) { 
                // The key values are typed as long and int, so their decimal text is written
                // directly into the statement instead of being bound as parameters.
                mFirebirdSqlCommand.CommandText = String.Format("DELETE FROM CHRIST_GRADE_HISTORY WHERE (CGH_CM_SEQ = {0} AND CGH_LV_SEQ = {1})", argCM_SEQ.ToString(), argCGH_LV.ToString()); 
            }
            else {
                mFirebirdSqlCommand.CommandText = String.Format("UPDATE CHRIST_GRADE_HISTORY SET CGH_DELETED = 1 where (CGH_CM_SEQ = {0} AND CGH_LV_SEQ = {1})", argCM_SEQ.ToString(), argCGH_LV.ToString()); 
            }

            
            try
            {

                CommUtility.fOpen_mSystem_DbConnect(conn, dbConDataHelper.databaseServerType);

                FirebirdSql.Data.FirebirdClient.FbTransaction argTransaction = conn.BeginTransaction();
                mFirebirdSqlCommand.Transaction = argTransaction;

                try
                {

                    // ExecuteNonQuery returns the number of rows changed, which becomes the result
                    // only if the commit that follows succeeds.
                    reValue = mFirebirdSqlCommand.ExecuteNonQuery();
                    argTransaction.Commit();

                }
                catch (Exception exp)
                {
                    argTransaction.Rollback();
                    throw new Exception(exp.Message, exp);
                }

            }
            catch (Exception ep)
            {
                // Failures from this method carry a different Korean message prefix than the other
                // methods, with the original exception kept as InnerException.
                throw new Exception("삭제에 실패하였습니다. 다시 시도 하여 주세요\n" + ep.Message, ep);
            }
            finally
            {
                // Unlike the other methods, cleanup here runs without null checks or a state test,
                // relying on the command and connection having been created before the try block.
                mFirebirdSqlCommand.Dispose(); mFirebirdSqlCommand = null;
                conn.Close();
                conn.Dispose(); conn = null;
            }
            return reValue;
        }


    }
}
