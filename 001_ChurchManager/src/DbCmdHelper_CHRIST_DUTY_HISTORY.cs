/*
 * Reads, inserts, updates and deletes rows of the CHRIST_DUTY_HISTORY table in a Firebird
 * database, and offers shortcut overloads of fOrganizationMapSelect. The select fills the
 * CHRIST_DUTY_HISTORY table of a DsBRANOVAN dataset, or overwrites one supplied row, filtered by
 * lists of member SEQ and LV SEQ values. The insert builds its column list and value list side by
 * side and gets back the new CDH_LV_SEQ. The update rewrites the editable columns of the row keyed
 * by LV SEQ and member SEQ, and the delete either removes a row or flags it as deleted. Each
 * database method gets a fresh connection from dbConDataHelper, opens it through CommUtility, runs
 * one command inside its own transaction, commits or rolls back, and disposes the command and
 * connection before returning. The three short overloads forward to the six-argument
 * fOrganizationMapSelect, passing null for the arguments they do not take.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using FirebirdSql.Data.FirebirdClient;
using System.Collections;
using ChurchManager.Library;


namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// 호칭 선택
        /// </summary>
        /// <param name="christData"></param>
        protected internal void fChrist_Duty_Pop_Select(DsBRANOVAN christData, DataRow argChristRow
            , System.Collections.ArrayList argChristSEQ
            , System.Collections.ArrayList argChristLv)
        {
            #region 쿼리 만들기
            // The reader values are later copied by column name, so any column added to or removed
            // from this list must also change in the copy block below. The join adds no column to
            // the result.
            StringBuilder sb = new StringBuilder();
            sb.Append(" SELECT CDH_LV_SEQ, CDH_ACCEPT_DATE, CDH_CM_SEQ, CDH_CM_NAME, CDH_DUTY, CDH_DUTY_TXT, CDH_POSITION, CDH_POSITION_TXT ");
            sb.Append(" ,CDH_CHURCH, CDH_CHURCH_ID, CDH_PASTOR, CDH_PASTOR_ID, CDH_REGISTER_DATETIME, CDH_MODY_DATETIME ");
            sb.Append(" ,CDH_REG_CM_SEQ, CDH_REG_ADMIN_SEQ, CDH_MOD_CM_SEQ, CDH_MOD_ADMIN_SEQ ");
            sb.Append(" ,CDH_DELETED ,CDH_ADD_INT1, CDH_ADD_INT2, CDH_ADD_INT3, CDH_ADD_BIG, CDH_ADD_VAR1, CDH_ADD_VAR2, CDH_ADD_VAR3, CDH_ADD_BOL1, CDH_ADD_BOL2 ");
            sb.Append(" FROM CHRIST_DUTY_HISTORY ");
            sb.Append("     LEFT OUTER JOIN CHRIST_MEMBER CM ON ( CHRIST_DUTY_HISTORY.CDH_CM_SEQ = CM.CM_SEQ) ");
            // Rows flagged by the soft-delete branch of fChrist_Duty_Pop_Delete (CDH_DELETED = 1)
            // are left out here. Every later filter is appended with AND after this base
            // condition.
            sb.Append(" WHERE ( CDH_DELETED = 0 )");

            // tempOrWord stays empty until the first kept term, so the first condition of a group
            // has no leading OR. tempSQLWhere is always " AND " because a WHERE clause already
            // exists.
            String tempOrWord = "";
            String tempSQLSub = "";
            String tempSQLWhere = " AND ";
            // One dictionary holds the parameters of both filter groups, so their name prefixes
            // must differ or Add throws on a duplicate key.
            Dictionary<String, Object> sqlParams = new Dictionary<String, Object>();


            #region -> CDH_CM_SEQ가 있다면

            // A null or empty list adds no member filter, so every non-deleted row qualifies.
            if (argChristSEQ != null && argChristSEQ.Count > 0)
            {
                tempOrWord = "";
                tempSQLSub = "";
                for (Int32 i = 0; i < argChristSEQ.Count; i++)
                {
                    // Blank entries are skipped, but the loop index is still used in the parameter
                    // name, so names can have gaps. For example, ["5", "", "7"] yields "CDH_CM_SEQ
                    // = @CDH_CM_SEQ0 OR CDH_CM_SEQ = @CDH_CM_SEQ2".
                    if (!String.IsNullOrWhiteSpace(argChristSEQ[i].ToString()))
                    {
                        tempSQLSub += String.Format("{0} CDH_CM_SEQ = @CDH_CM_SEQ{1} "
                                            , tempOrWord  // 0
                                            , i    //1
                                            );
                        // The value is trimmed, has single quotes stripped, and is bound as a
                        // string parameter rather than placed in the SQL text.
                        sqlParams.Add("@CDH_CM_SEQ" + i, argChristSEQ[i].ToString().Trim().Replace("'", ""));
                        tempOrWord = " OR ";
                    }
                }

                // If every entry was blank, no clause is appended and the list filters nothing.
                if (!String.IsNullOrWhiteSpace(tempSQLSub))
                {
                    // Following the example above, this appends " AND ( CDH_CM_SEQ = @CDH_CM_SEQ0
                    // OR CDH_CM_SEQ = @CDH_CM_SEQ2 )". The parentheses keep the ORs from mixing
                    // with the surrounding AND conditions.
                    sb.Append(String.Format("{0} ( {1} )"
                                            , tempSQLWhere  // 0
                                            , tempSQLSub    //1
                                            ));
                }
            }

            #endregion

            #region -> CDH_LV_SEQ 가 있다면

            // Same pattern for LV SEQ values. When both lists are given, the two groups are joined
            // with AND, so a row must match one member SEQ and also one LV SEQ.
            if (argChristLv != null && argChristLv.Count > 0)
            {
                tempOrWord = "";
                tempSQLSub = "";
                for (Int32 i = 0; i < argChristLv.Count; i++)
                {
                    if (!String.IsNullOrWhiteSpace(argChristLv[i].ToString()))
                    {
                        tempSQLSub += String.Format("{0} CDH_LV_SEQ = @CDH_LV_SEQ{1} "
                                            , tempOrWord  // 0
                                            , i    //1
                                            );
                        sqlParams.Add("@CDH_LV_SEQ" + i, argChristLv[i].ToString().Trim().Replace("'", ""));
                        tempOrWord = " OR ";
                    }
                }

                if (!String.IsNullOrWhiteSpace(tempSQLSub))
                {
                    sb.Append(String.Format("{0} ( {1} )"
                                            , tempSQLWhere  // 0
                                            , tempSQLSub    //1
                                            ));
                }
            }
            #endregion

            // Newest acceptance date comes first, and ties go to the higher LV SEQ. When a single
            // row is filled, this order decides which record it receives.
            sb.Append(" ORDER BY CDH_ACCEPT_DATE DESC, CDH_LV_SEQ DESC ");

            #endregion


            // A new connection is obtained on every call. The finally block closes and disposes
            // it, so nothing is shared between calls.
            FbConnection sqlCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand sqlCmd = sqlCon.CreateCommand();

            sqlCmd.CommandType = CommandType.Text;
            sqlCmd.CommandText = sb.ToString();

            // Each placeholder written into the SQL above has a matching entry here, and both use
            // the same names.
            foreach (KeyValuePair<String, Object> sqlParam in sqlParams)
            {
                sqlCmd.Parameters.AddWithValue(sqlParam.Key, sqlParam.Value);
            }

            // Any exception, including the one rethrown by the inner catch, ends up in the outer
            // catch. That catch prefixes the database-settings message, so query errors also carry
            // this prefix.
            try
            {
                //Open connection if connection is not open
                CommUtility.fOpen_mSystem_DbConnect(sqlCon, dbConDataHelper.databaseServerType);

                //Create transaction to support command execution
                FbTransaction sqlTran = sqlCon.BeginTransaction();
                // The command must be tied to the transaction before it runs on a connection that
                // has an open transaction.
                sqlCmd.Transaction = sqlTran;

                try
                {
                    //Execute command
                    FbDataReader sqlReader = sqlCmd.ExecuteReader();

                    while (sqlReader.Read())
                    {
                        DataRow tempRow = null;

                        // With no row supplied, each record becomes a new row of the dataset
                        // table. With a row supplied, the first record overwrites that row's
                        // fields instead.
                        if (argChristRow == null)
                        {
                            tempRow = christData.Tables["CHRIST_DUTY_HISTORY"].NewRow();
                        }
                        else
                        {
                            tempRow = argChristRow;
                        }

                        // Values are copied as returned, so database nulls become DBNull in the
                        // row. The target table must have every one of these columns or the
                        // indexer throws.
                        tempRow["CDH_LV_SEQ"] = sqlReader["CDH_LV_SEQ"];
                        tempRow["CDH_ACCEPT_DATE"] = sqlReader["CDH_ACCEPT_DATE"];
                        tempRow["CDH_CM_SEQ"] = sqlReader["CDH_CM_SEQ"];
                        tempRow["CDH_CM_NAME"] = sqlReader["CDH_CM_NAME"];
                        tempRow["CDH_DUTY"] = sqlReader["CDH_DUTY"];
                        tempRow["CDH_DUTY_TXT"] = sqlReader["CDH_DUTY_TXT"];
                        tempRow["CDH_POSITION"] = sqlReader["CDH_POSITION"];
                        tempRow["CDH_POSITION_TXT"] = sqlReader["CDH_POSITION_TXT"];
                        tempRow["CDH_CHURCH"] = sqlReader["CDH_CHURCH"];
                        tempRow["CDH_CHURCH_ID"] = sqlReader["CDH_CHURCH_ID"];
                        tempRow["CDH_PASTOR"] = sqlReader["CDH_PASTOR"];
                        tempRow["CDH_PASTOR_ID"] = sqlReader["CDH_PASTOR_ID"];

                        tempRow["CDH_REGISTER_DATETIME"] = sqlReader["CDH_REGISTER_DATETIME"];
                        tempRow["CDH_MODY_DATETIME"] = sqlReader["CDH_MODY_DATETIME"];
                        tempRow["CDH_REG_CM_SEQ"] = sqlReader["CDH_REG_CM_SEQ"];
                        tempRow["CDH_REG_ADMIN_SEQ"] = sqlReader["CDH_REG_ADMIN_SEQ"];
                        tempRow["CDH_MOD_CM_SEQ"] = sqlReader["CDH_MOD_CM_SEQ"];
                        tempRow["CDH_MOD_ADMIN_SEQ"] = sqlReader["CDH_MOD_ADMIN_SEQ"];
                        tempRow["CDH_DELETED"] = sqlReader["CDH_DELETED"];

                        tempRow["CDH_ADD_INT1"] = sqlReader["CDH_ADD_INT1"];
                        tempRow["CDH_ADD_INT2"] = sqlReader["CDH_ADD_INT2"];
                        tempRow["CDH_ADD_INT3"] = sqlReader["CDH_ADD_INT3"];
                        tempRow["CDH_ADD_BIG"] = sqlReader["CDH_ADD_BIG"];
                        tempRow["CDH_ADD_VAR1"] = sqlReader["CDH_ADD_VAR1"];
                        tempRow["CDH_ADD_VAR2"] = sqlReader["CDH_ADD_VAR2"];
                        tempRow["CDH_ADD_VAR3"] = sqlReader["CDH_ADD_VAR3"];
                        tempRow["CDH_ADD_BOL1"] = sqlReader["CDH_ADD_BOL1"];
                        tempRow["CDH_ADD_BOL2"] = sqlReader["CDH_ADD_BOL2"];

                        // The loop stops before Rows.Add, so the supplied row is filled from the
                        // first record only and is not added to the table a second time. If no
                        // record matches, the supplied row is left as it was.
                        if (argChristRow != null)
                        {
                            break;
                        }

                        // Rows are added in the ORDER BY sequence, newest acceptance date first.
                        christData.Tables["CHRIST_DUTY_HISTORY"].Rows.Add(tempRow);

                    }

                    //커밋
                    sqlTran.Commit();

                    //reader close
                    if (!sqlReader.IsClosed)
                    {
                        // The reader is closed only on the success path after the commit.
                        sqlReader.Close();
                        sqlReader.Dispose();
                        sqlReader = null;
                    }
                }
                catch (Exception ex)
                {
                    // The transaction is rolled back and the error is rethrown with its message
                    // and its inner exception kept.
                    sqlTran.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // The new message combines the Korean prefix with the original message, and the
                // original exception is kept as InnerException.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                //Release resources
                if (sqlCmd != null)
                {
                    // The finally block runs on success and on failure. It disposes the command,
                    // then closes the connection if it is still open and disposes it.
                    sqlCmd.Dispose();
                    sqlCmd = null;
                }

                if (sqlCon != null)
                {
                    if (sqlCon.State != System.Data.ConnectionState.Closed)
                    {
                        sqlCon.Close();
                    }
                    sqlCon.Dispose();
                    sqlCon = null;
                }
            }
        }

        /// <summary>
        /// 호칭 입력
        /// </summary>
        /// <param name="argRow"></param>
        protected internal Int32 fChrist_Duty_Pop_Insert(DataRow argRow)
        {
            // Both checks run before any database work, so a bad row costs no connection.
            if (argRow == null)
            {
                throw new Exception("등록할 데이터가 없습니다.");
            }

            // A member SEQ is required because the new LV SEQ is numbered per member through
            // @NEW_CDH_CM_SEQ below.
            if (argRow["CDH_CM_SEQ"] == null
                || argRow["CDH_CM_SEQ"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_CM_SEQ"].ToString()))
            {
                throw new Exception("등록할 인덱스키가 없습니다.");
            }

            // This stays -1 when the statement returns no value.
            Int32 returnResult = -1;

            String _InsertPre = " INSERT INTO CHRIST_DUTY_HISTORY    ";
            String _InsertValue = " VALUES ";
            // The RETURNING clause makes the INSERT hand back the CDH_LV_SEQ the database stored,
            // which ExecuteScalar reads below.
            String _InsertPost = " RETURNING CDH_LV_SEQ  ";


            #region 필드 SQL 구문

            // _SQLField is the separator placed before each column and each value. It is blank for
            // the first pair and " , " afterwards, and the same separator goes into both lists so
            // they stay aligned.
            String _SQLField = "  ";
            StringBuilder _SQLValue = new StringBuilder();

            StringBuilder InsertSQL = new StringBuilder();
            StringBuilder tempInsertSQL = new StringBuilder();
            Dictionary<String, Object> sqlParams = new Dictionary<String, Object>();


            InsertSQL.Append(_SQLField + "CDH_LV_SEQ");
            // CDH_LV_SEQ is never taken from the row. It is the member's highest existing LV SEQ
            // plus one, or 1 when MAX finds no row and COALESCE supplies the default. For example,
            // existing values 1, 2 and 4 give 5. Rows flagged as deleted still count here, so
            // their numbers are not given out again.
            tempInsertSQL.Append(String.Format(" ( SELECT COALESCE( (MAX(CDH_LV_SEQ) + 1), {0} ) FROM CHRIST_DUTY_HISTORY ", "1"));
            tempInsertSQL.Append("  WHERE  ( CDH_CM_SEQ = @NEW_CDH_CM_SEQ ) )");

            // From here on, every column and value is preceded by " , ".
            _SQLField = " , ";


            InsertSQL.Append(_SQLField + "CDH_ACCEPT_DATE");
            // Date, integer and boolean values are turned into SQL text by CommUtility helpers,
            // which receive the same separator. The text columns go through fDutyHistoryStrParam
            // as bound parameters.
            tempInsertSQL.Append(CommUtility.fDataDbDateToSqlValue(argRow["CDH_ACCEPT_DATE"], _SQLField));

            InsertSQL.Append(_SQLField + "CDH_CM_SEQ");
            tempInsertSQL.Append(CommUtility.fDataDbIntToSqlValue(argRow["CDH_CM_SEQ"], _SQLField));

            InsertSQL.Append(_SQLField + "CDH_CM_NAME");
            // A null or DBNull name is written as SQL null. Any other value, an empty string
            // included, is bound as the @CDH_CM_NAME parameter.
            tempInsertSQL.Append(fDutyHistoryStrParam(argRow["CDH_CM_NAME"], _SQLField, "@CDH_CM_NAME", sqlParams));

            InsertSQL.Append(_SQLField + "CDH_DUTY");
            tempInsertSQL.Append(CommUtility.fDataDbIntToSqlValue(argRow["CDH_DUTY"], _SQLField));

            InsertSQL.Append(_SQLField + "CDH_DUTY_TXT");
            tempInsertSQL.Append(fDutyHistoryStrParam(argRow["CDH_DUTY_TXT"], _SQLField, "@CDH_DUTY_TXT", sqlParams));

            InsertSQL.Append(_SQLField + "CDH_POSITION");
            tempInsertSQL.Append(CommUtility.fDataDbIntToSqlValue(argRow["CDH_POSITION"], _SQLField));

            InsertSQL.Append(_SQLField + "CDH_POSITION_TXT");
            tempInsertSQL.Append(fDutyHistoryStrParam(argRow["CDH_POSITION_TXT"], _SQLField, "@CDH_POSITION_TXT", sqlParams));

            InsertSQL.Append(_SQLField + "CDH_CHURCH");
            tempInsertSQL.Append(fDutyHistoryStrParam(argRow["CDH_CHURCH"], _SQLField, "@CDH_CHURCH", sqlParams));

            InsertSQL.Append(_SQLField + "CDH_CHURCH_ID");
            tempInsertSQL.Append(CommUtility.fDataDbIntToSqlValue(argRow["CDH_CHURCH_ID"], _SQLField));

            InsertSQL.Append(_SQLField + "CDH_PASTOR");
            tempInsertSQL.Append(fDutyHistoryStrParam(argRow["CDH_PASTOR"], _SQLField, "@CDH_PASTOR", sqlParams));

            InsertSQL.Append(_SQLField + "CDH_PASTOR_ID");
            tempInsertSQL.Append(CommUtility.fDataDbIntToSqlValue(argRow["CDH_PASTOR_ID"], _SQLField));


            // The register and modify times and CDH_DELETED are listed only when
            // CommUtility.fDataDbNullToEmpty returns false for the value. Otherwise the column
            // appears in neither list and is left to the table's default.
            if (!CommUtility.fDataDbNullToEmpty(argRow["CDH_REGISTER_DATETIME"]))
            {
                InsertSQL.Append(_SQLField + "CDH_REGISTER_DATETIME");
                tempInsertSQL.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["CDH_REGISTER_DATETIME"], _SQLField));
            }

            if (!CommUtility.fDataDbNullToEmpty(argRow["CDH_MODY_DATETIME"]))
            {
                InsertSQL.Append(_SQLField + "CDH_MODY_DATETIME");
                tempInsertSQL.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["CDH_MODY_DATETIME"], _SQLField));
            }

            InsertSQL.Append(_SQLField + "CDH_REG_CM_SEQ");
            tempInsertSQL.Append(CommUtility.fDataDbIntToSqlValue(argRow["CDH_REG_CM_SEQ"], _SQLField));

            InsertSQL.Append(_SQLField + "CDH_REG_ADMIN_SEQ");
            tempInsertSQL.Append(CommUtility.fDataDbIntToSqlValue(argRow["CDH_REG_ADMIN_SEQ"], _SQLField));

            InsertSQL.Append(_SQLField + "CDH_MOD_CM_SEQ");
            tempInsertSQL.Append(CommUtility.fDataDbIntToSqlValue(argRow["CDH_MOD_CM_SEQ"], _SQLField));

            InsertSQL.Append(_SQLField + "CDH_MOD_ADMIN_SEQ");
            tempInsertSQL.Append(CommUtility.fDataDbIntToSqlValue(argRow["CDH_MOD_ADMIN_SEQ"], _SQLField));

            if (!CommUtility.fDataDbNullToEmpty(argRow["CDH_DELETED"]))
            {
                InsertSQL.Append(_SQLField + "CDH_DELETED");
                tempInsertSQL.Append(CommUtility.fDataDbBoolToSqlValue(argRow["CDH_DELETED"], _SQLField));
            }


            #endregion

            FbConnection sqlCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand sqlCmd = sqlCon.CreateCommand();

            sqlCmd.CommandType = CommandType.Text;
            // The result has the form "INSERT INTO CHRIST_DUTY_HISTORY ( CDH_LV_SEQ ,
            // CDH_ACCEPT_DATE ... ) VALUES ( ( SELECT COALESCE(...) ... ) , ... ) RETURNING
            // CDH_LV_SEQ".
            sqlCmd.CommandText = String.Format("{0} ({1}) {2} ({3}) {4}"
                                            , _InsertPre
                                            , InsertSQL.ToString()
                                            , _InsertValue
                                            , tempInsertSQL.ToString()
                                            , _InsertPost
                                            );
            // This parameter feeds the LV SEQ subquery and is added outside sqlParams. It is
            // trimmed and stripped of single quotes the same way as in the select.
            sqlCmd.Parameters.AddWithValue("@NEW_CDH_CM_SEQ", argRow["CDH_CM_SEQ"].ToString().Trim().Replace("'", ""));

            foreach (KeyValuePair<String, Object> sqlParam in sqlParams)
            {
                sqlCmd.Parameters.AddWithValue(sqlParam.Key, sqlParam.Value);
            }

            try
            {
                //Open connection if connection is not open
                CommUtility.fOpen_mSystem_DbConnect(sqlCon, dbConDataHelper.databaseServerType);

                //Create transaction to support command execution
                FbTransaction sqlTran = sqlCon.BeginTransaction();
                sqlCmd.Transaction = sqlTran;

                try
                {
                    //Execute command
                    Object dr = (Object)sqlCmd.ExecuteScalar();
                    // 인서트 성공시 생성된 CDH_LV_SEQ를 반환.
                    if (dr != null)
                    {
                        // ExecuteScalar returns the first returned column, here the new
                        // CDH_LV_SEQ. The direct cast needs a 32-bit integer value; any other type
                        // throws, which triggers the rollback below.
                        returnResult = (Int32)dr;
                    }


                    //coomit
                    sqlTran.Commit();

                }
                catch (Exception ex)
                {
                    sqlTran.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                //Release resources
                if (sqlCmd != null)
                {
                    sqlCmd.Dispose();
                    sqlCmd = null;
                }

                if (sqlCon != null)
                {
                    if (sqlCon.State != System.Data.ConnectionState.Closed)
                    {
                        sqlCon.Close();
                    }
                    sqlCon.Dispose();
                    sqlCon = null;
                }
            }

            // Returns the new LV SEQ, or -1 when the statement returned nothing. On failure an
            // exception is thrown instead of returning.
            return returnResult;
        }

        /// <summary>
        /// 호칭 수정
        /// </summary>
        /// <param name="argRow"></param>
        /// <returns></returns>
        protected internal Int32 fChrist_Duty_Pop_Update(DataRow argRow)
        {
            // The method returns 1 once the update commits, whatever the number of affected rows,
            // because the ExecuteNonQuery result is not used. A statement that matches no row
            // therefore still returns 1.
            Int32 returnResult = -1;

            if (argRow == null)
            {
                throw new Exception("수정 정보가 부족합니다.");
            }

            // LV SEQ and member SEQ together identify the row to change, so both are required.
            if (argRow["CDH_LV_SEQ"] == null
                || argRow["CDH_LV_SEQ"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_LV_SEQ"].ToString()))
            {
                throw new Exception("수정 LV 정보가 부족합니다.");
            }

            if (argRow["CDH_CM_SEQ"] == null
                || argRow["CDH_CM_SEQ"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_CM_SEQ"].ToString()))
            {
                throw new Exception("수정 SEQ 정보가 부족합니다.");
            }

            // Columns not set below keep their stored values: the register time, CDH_REG_CM_SEQ,
            // CDH_REG_ADMIN_SEQ, CDH_MOD_CM_SEQ, CDH_DELETED and all CDH_ADD_ fields.
            String _InsertPre = " UPDATE CHRIST_DUTY_HISTORY SET ";

            StringBuilder InsertSQL = new StringBuilder();
            StringBuilder tempInsertSQL = new StringBuilder();
            Dictionary<String, Object> sqlParams = new Dictionary<String, Object>();

            String _SQLField = " ";

            // The WHERE clause is built first but placed last in the final command text.
            tempInsertSQL.Append(" WHERE (CDH_LV_SEQ = @WHERE_CDH_LV_SEQ) AND (CDH_CM_SEQ = @WHERE_CDH_CM_SEQ)  ");
            sqlParams.Add("@WHERE_CDH_LV_SEQ", argRow["CDH_LV_SEQ"].ToString());
            sqlParams.Add("@WHERE_CDH_CM_SEQ", argRow["CDH_CM_SEQ"].ToString());

            // The modify time comes from the local clock and is written into the SQL as literal
            // text in "yyyy-MM-dd HH:mm:ss" form, not as a parameter.
            InsertSQL.Append(String.Format("{0} CDH_MODY_DATETIME = '{1}'"
                                        , _SQLField
                                        , DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                        ));

            // Every later assignment starts with " , ".
            _SQLField = " , ";

            // CDH_MOD_ADMIN_SEQ is always set to 0, and any value in the row is ignored.
            InsertSQL.Append(String.Format("{0} CDH_MOD_ADMIN_SEQ = 0", _SQLField));

            //CDH_ACCEPT_DATE
            if (argRow["CDH_ACCEPT_DATE"] == null
                || argRow["CDH_ACCEPT_DATE"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_ACCEPT_DATE"].ToString()))
            {
                InsertSQL.Append(String.Format("{0} CDH_ACCEPT_DATE = null"
                                            , _SQLField
                                            ));
            }
            else
            {
                // The row value must be a DateTime, and only its date part is written. The cast
                // runs before the try block, so an InvalidCastException reaches the caller without
                // the wrapper message.
                InsertSQL.Append(String.Format("{0} CDH_ACCEPT_DATE = '{1}'"
                                            , _SQLField
                                            , ((DateTime)argRow["CDH_ACCEPT_DATE"]).ToString("yyyy-MM-dd")
                                            ));
            }

            //CDH_CM_SEQ
            if (argRow["CDH_CM_SEQ"] == null
                || argRow["CDH_CM_SEQ"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_CM_SEQ"].ToString()))
            {
                InsertSQL.Append(String.Format("{0} CDH_CM_SEQ = null "
                                            , _SQLField
                                            ));
            }
            else
            {
                InsertSQL.Append(String.Format("{0} CDH_CM_SEQ = @CDH_CM_SEQ "
                                            , _SQLField
                                            ));
                // The @CDH_CM_SEQ and @WHERE_CDH_CM_SEQ parameters hold the same value under
                // different names, so the dictionary keys do not collide.
                sqlParams.Add("@CDH_CM_SEQ", argRow["CDH_CM_SEQ"].ToString());
            }

            //CDH_CM_NAME
            if (argRow["CDH_CM_NAME"] == null
                || argRow["CDH_CM_NAME"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_CM_NAME"].ToString()))
            {
                InsertSQL.Append(String.Format("{0} CDH_CM_NAME = null "
                                            , _SQLField
                                            ));
            }
            else
            {
                InsertSQL.Append(String.Format("{0} CDH_CM_NAME = @CDH_CM_NAME"
                                            , _SQLField
                                            ));
                sqlParams.Add("@CDH_CM_NAME", argRow["CDH_CM_NAME"].ToString());
            }

            //CDH_DUTY
            if (argRow["CDH_DUTY"] == null
                || argRow["CDH_DUTY"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_DUTY"].ToString()))
            {
                InsertSQL.Append(String.Format("{0} CDH_DUTY = null "
                                            , _SQLField
                                            ));
            }
            else
            {
                InsertSQL.Append(String.Format("{0} CDH_DUTY = @CDH_DUTY "
                                            , _SQLField
                                            ));
                sqlParams.Add("@CDH_DUTY", argRow["CDH_DUTY"].ToString());
            }

            //CDH_DUTY_TXT
            if (argRow["CDH_DUTY_TXT"] == null
                || argRow["CDH_DUTY_TXT"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_DUTY_TXT"].ToString()))
            {
                InsertSQL.Append(String.Format("{0} CDH_DUTY_TXT = null "
                                            , _SQLField
                                            ));
            }
            else
            {
                InsertSQL.Append(String.Format("{0} CDH_DUTY_TXT = @CDH_DUTY_TXT"
                                            , _SQLField
                                            ));
                sqlParams.Add("@CDH_DUTY_TXT", argRow["CDH_DUTY_TXT"].ToString());
            }

            //CDH_POSITION
            if (argRow["CDH_POSITION"] == null
                || argRow["CDH_POSITION"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_POSITION"].ToString()))
            {
                InsertSQL.Append(String.Format("{0} CDH_POSITION = null "
                                            , _SQLField
                                            ));
            }
            else
            {
                InsertSQL.Append(String.Format("{0} CDH_POSITION = @CDH_POSITION "
                                            , _SQLField
                                            ));
                sqlParams.Add("@CDH_POSITION", argRow["CDH_POSITION"].ToString());
            }

            //CDH_POSITION_TXT
            if (argRow["CDH_POSITION_TXT"] == null
                || argRow["CDH_POSITION_TXT"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_POSITION_TXT"].ToString()))
            {
                InsertSQL.Append(String.Format("{0} CDH_POSITION_TXT = null "
                                            , _SQLField
                                            ));
            }
            else
            {
                InsertSQL.Append(String.Format("{0} CDH_POSITION_TXT = @CDH_POSITION_TXT"
                                            , _SQLField
                                            ));
                sqlParams.Add("@CDH_POSITION_TXT", argRow["CDH_POSITION_TXT"].ToString());
            }

            //CDH_CHURCH
            if (argRow["CDH_CHURCH"] == null
                || argRow["CDH_CHURCH"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_CHURCH"].ToString()))
            {
                InsertSQL.Append(String.Format("{0} CDH_CHURCH = null "
                                            , _SQLField
                                            ));
            }
            else
            {
                InsertSQL.Append(String.Format("{0} CDH_CHURCH = @CDH_CHURCH"
                                            , _SQLField
                                            ));
                sqlParams.Add("@CDH_CHURCH", argRow["CDH_CHURCH"].ToString());
            }

            //CDH_CHURCH_ID
            if (argRow["CDH_CHURCH_ID"] == null
                || argRow["CDH_CHURCH_ID"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_CHURCH_ID"].ToString()))
            {
                InsertSQL.Append(String.Format("{0} CDH_CHURCH_ID = null "
                                            , _SQLField
                                            ));
            }
            else
            {
                InsertSQL.Append(String.Format("{0} CDH_CHURCH_ID = @CDH_CHURCH_ID "
                                            , _SQLField
                                            ));
                sqlParams.Add("@CDH_CHURCH_ID", argRow["CDH_CHURCH_ID"].ToString());
            }

            //CDH_PASTOR
            if (argRow["CDH_PASTOR"] == null
                || argRow["CDH_PASTOR"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_PASTOR"].ToString()))
            {
                InsertSQL.Append(String.Format("{0} CDH_PASTOR = null "
                                            , _SQLField
                                            ));
            }
            else
            {
                InsertSQL.Append(String.Format("{0} CDH_PASTOR = @CDH_PASTOR"
                                            , _SQLField
                                            ));
                sqlParams.Add("@CDH_PASTOR", argRow["CDH_PASTOR"].ToString());
            }

            //CDH_PASTOR_ID
            if (argRow["CDH_PASTOR_ID"] == null
                || argRow["CDH_PASTOR_ID"] == DBNull.Value
                || String.IsNullOrWhiteSpace(argRow["CDH_PASTOR_ID"].ToString()))
            {
                InsertSQL.Append(String.Format("{0} CDH_PASTOR_ID = null "
                                            , _SQLField
                                            ));
            }
            else
            {
                InsertSQL.Append(String.Format("{0} CDH_PASTOR_ID = @CDH_PASTOR_ID "
                                            , _SQLField
                                            ));
                sqlParams.Add("@CDH_PASTOR_ID", argRow["CDH_PASTOR_ID"].ToString());
            }

            FbConnection sqlCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand sqlCmd = sqlCon.CreateCommand();

            sqlCmd.CommandType = CommandType.Text;
            // The command has the form "UPDATE CHRIST_DUTY_HISTORY SET CDH_MODY_DATETIME = '...' ,
            // CDH_MOD_ADMIN_SEQ = 0 , ... WHERE (CDH_LV_SEQ = ...) AND (CDH_CM_SEQ = ...)".
            sqlCmd.CommandText = String.Format("{0} {1} {2} "
                                            , _InsertPre
                                            , InsertSQL.ToString()
                                            , tempInsertSQL.ToString()
                                            );

            foreach (KeyValuePair<String, Object> sqlParam in sqlParams)
            {
                sqlCmd.Parameters.AddWithValue(sqlParam.Key, sqlParam.Value);
            }

            try
            {
                //Open connection if connection is not open
                CommUtility.fOpen_mSystem_DbConnect(sqlCon, dbConDataHelper.databaseServerType);

                //Create transaction to support command execution
                FbTransaction sqlTran = sqlCon.BeginTransaction();
                sqlCmd.Transaction = sqlTran;

                try
                {
                    //Execute command

                    sqlCmd.ExecuteNonQuery();

                    sqlTran.Commit();

                    // This is set only after a successful commit, so a returned 1 means the
                    // transaction committed.
                    returnResult = 1;
                }
                catch (Exception ex)
                {
                    sqlTran.Rollback();
                    // On failure the command and connection are disposed here and set to null, so
                    // the finally block skips them. The error is then wrapped a second time by the
                    // outer catch.
                    sqlCmd.Dispose(); sqlCmd = null;
                    sqlCon.Close();
                    sqlCon.Dispose(); sqlCon = null;
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Errors from opening the connection or starting the transaction get only this
                // single wrapper.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                //Release resources
                if (sqlCmd != null)
                {
                    sqlCmd.Dispose();
                    sqlCmd = null;
                }

                if (sqlCon != null)
                {
                    if (sqlCon.State != System.Data.ConnectionState.Closed)
                    {
                        sqlCon.Close();
                    }
                    sqlCon.Dispose();
                    sqlCon = null;
                }
            }

            return returnResult;
        }

        /// <summary>
        /// 호칭 삭제
        /// </summary>
        protected internal Int32 fChrist_Duty_Pop_Delete(Int64 argCM_SEQ, Int32 argCDH_LV, Boolean argIsPDelete)
        {
            // Returns the number of rows ExecuteNonQuery reports, which is 0 when no row matches.
            // Failures throw rather than return.
            Int32 returnResult = -1;

            FbConnection _Conn = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand sqlCmd = _Conn.CreateCommand();

            sqlCmd.CommandType = CommandType.Text;

            // When argIsPDelete is true, the row is removed from the table. Otherwise only
            // CDH_DELETED is set to 1, which hides the row from fChrist_Duty_Pop_Select but still
            // lets it count in the insert's LV SEQ numbering.
            if (argIsPDelete)
            {
                // Both keys are numeric parameters formatted into the SQL text, so no parameter
                // objects are needed.
                sqlCmd.CommandText = String.Format("DELETE FROM CHRIST_DUTY_HISTORY WHERE (CDH_CM_SEQ = {0} AND CDH_LV_SEQ = {1})"
                                            , argCM_SEQ.ToString()
                                            , argCDH_LV.ToString()
                                            );
            }
            else
            {
                sqlCmd.CommandText = String.Format("UPDATE CHRIST_DUTY_HISTORY SET CDH_DELETED = 1 where (CDH_CM_SEQ = {0} AND CDH_LV_SEQ = {1})"
                                            , argCM_SEQ.ToString()
                                            , argCDH_LV.ToString()
                                            );
            }

            try
            {
                //Open connection if connection is not open
                CommUtility.fOpen_mSystem_DbConnect(_Conn, dbConDataHelper.databaseServerType);

                //Create transaction to support command execution
                FbTransaction sqlTran = _Conn.BeginTransaction();
                sqlCmd.Transaction = sqlTran;

                try
                {
                    //Execute command
                    returnResult = sqlCmd.ExecuteNonQuery();

                    sqlTran.Commit();
                }
                catch (Exception ex)
                {
                    sqlTran.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a rollback path from the inner catch, reaches the caller
                // with this Korean prefix before the original message.
                throw new Exception("삭제에 실패하였습니다. 다시 시도 하여 주세요\n" + ex.Message, ex);
            }
            finally
            {
                // This cleanup runs even when opening failed. It closes and disposes the
                // connection without first checking its state.
                sqlCmd.Dispose(); sqlCmd = null;
                _Conn.Close();
                _Conn.Dispose(); _Conn = null;
            }

            return returnResult;
        }

        /// <summary>
        /// Forwards to the six-argument overload with only the dataset, passing null for every list
        /// argument and false for the flag.
        /// </summary>
        protected internal void fOrganizationMapSelect(DsBRANOVAN christData)
        {
            fOrganizationMapSelect(christData, null, null, null, false, null);
        }

        private static String fDutyHistoryStrParam(Object argValue, String argSQLField, String argParamName, Dictionary<String, Object> argParams)
        {
            if (argValue == null || argValue == DBNull.Value)
            {
                return argSQLField + "null";
            }

            argParams.Add(argParamName, argValue.ToString());
            return argSQLField + argParamName;
        }

        /// <summary>
        /// 조직도보기에 필요한 쿼리
        /// 확장된 메서드 
        /// </summary>
        /// <param name="christData"></param>
        /// <param name="argOrgYear"></param>
        /// <param name="argGetAllColumn"></param>
        protected internal void fOrganizationMapSelect(DsBRANOVAN christData, ArrayList argOrgYear, Boolean argGetAllColumn)
        {
            // Forwards the year list and column flag to the six-argument overload, passing null
            // for the first two lists and for the type list.
            fOrganizationMapSelect(christData, null, null, argOrgYear, argGetAllColumn, null);
        }


        /// <summary>
        /// 조직도보기에 필요한 쿼리
        /// 확장된 메서드 
        /// </summary>
        /// <param name="christData"></param>
        /// <param name="argOrgYear"></param>
        /// <param name="argGetAllColumn"></param>
        protected internal void fOrganizationMapSelect(DsBRANOVAN christData, ArrayList argOrgYear, Boolean argGetAllColumn,ArrayList argOrgType)
        {
            // Same as the previous overload, but also passes argOrgType as the final argument.
            fOrganizationMapSelect(christData, null, null, argOrgYear, argGetAllColumn, argOrgType);
        }
    }
}
