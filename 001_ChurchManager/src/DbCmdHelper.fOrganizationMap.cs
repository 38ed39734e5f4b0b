/*
 * Reads and inserts ORGANIZATION_MASTER rows on a Firebird database through a part of the
 * DbCmdHelper class. fOrganizationMapSelect builds a SELECT with optional key, year and group
 * filters and runs it in a transaction. It then copies each result row either into new rows of a
 * DsBRANOVAN table or onto one caller-supplied DataRow. fOrganizationMapAdd turns a DataRow into
 * an INSERT whose key comes from a database sequence, and returns that new key. Each method gets
 * its own connection from dbConDataHelper, runs one command in its own transaction, wraps failures
 * under the same message prefix, and closes and disposes the connection before returning, so no
 * connection state carries over between calls.
 */
using System;
using System.Data;
using System.Text;
using System.Net.Mail;
using System.Windows;
using System.Collections;
using System.Collections.Generic;

using DevExpress.Xpf.Ribbon;
using ChurchManager;
using ChurchManager.Library;
using DevExpress.Xpf.Grid.TreeList;
using FirebirdSql.Data.FirebirdClient;
using DevExpress.Xpf.Bars;
using System.Windows.Controls;


namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// Output goes to christData when it is non-null; otherwise it goes onto christRow; when
        /// both are null, rows are read and discarded. christCode filters on OM_SEQ. argOrgYear and
        /// argOrgType are OR-lists on OM_YEAR and OM_GROUP_CD_FK; a null or empty list adds no
        /// filter. argGetAllColumn adds the budget and budget-comment columns. If argGetAllColumn
        /// is true, the target table or row must have those columns, because the copy loop writes
        /// them by name.
        /// </summary>
        protected internal void fOrganizationMapSelect(DsBRANOVAN christData, DataRow christRow, int? christCode, ArrayList argOrgYear, bool argGetAllColumn, ArrayList argOrgType)
        {
            // The SQL text and the parameter list grow side by side: each filter value appends a
            // placeholder to the text and a matching FbParameter to the list, and both are
            // attached to the command together later.
            StringBuilder _curCommStr = new StringBuilder();
            List<FbParameter> _curParameters = new List<FbParameter>();
            // Tracks whether a WHERE has been written yet, so each later filter group knows
            // whether to open with WHERE or AND; the key filter writes its WHERE directly, so the
            // flag starts true when a key is given.
            bool _curHasWhere = christCode != null;

            // Base column list, always selected. The copy loop below reads these columns by name,
            // so a column removed here must also be removed there.
            _curCommStr.Append("   SELECT OM.OM_SEQ, OM.OM_CODE, OM.OM_YEAR, OM.OM_PARENT_NO, OM.OM_TREE_DEPTH, OM.OM_SORT_NO, OM.OM_DEPART_NAME, OM.OM_LINK_NAME, OM.OM_IS_USED_DEPART, OM.OM_IS_DELETED_DEPART, OM.OM_DEPART_NUMBERING, OM.OM_REG_DATETIME, OM.OM_MODY_DATETIME, OM.OM_DELETED_DATETIME, OM.OM_GROUP_CD_FK, OM.OM_DUTY_CD_FK ");

            // The budget and comment columns are selected only on request. The reader is indexed
            // by these names only under the same flag, so the SELECT and the copy stay consistent.
            if (argGetAllColumn)
            {
                _curCommStr.Append(@"	,OM.OM_ALLOCATED_BUDGET, OM.OM_ALLOCATED_BUDGET_01, OM.OM_ALLOCATED_BUDGET_02, OM.OM_ALLOCATED_BUDGET_03, OM.OM_ALLOCATED_BUDGET_04
                                        , OM.OM_ALLOCATED_BUDGET_05, OM.OM_ALLOCATED_BUDGET_06, OM.OM_ALLOCATED_BUDGET_07, OM.OM_ALLOCATED_BUDGET_08, OM.OM_ALLOCATED_BUDGET_09
                                        , OM.OM_ALLOCATED_BUDGET_10, OM.OM_ALLOCATED_BUDGET_11, OM.OM_ALLOCATED_BUDGET_12, OM.OM_ALLOCATED_BUDGET_13, OM.OM_ALLOCATED_BUDGET_COMMENT
                                        , OM.OM_ALLOCATED_BUDGET_COMMENT_01, OM.OM_ALLOCATED_BUDGET_COMMENT_02, OM.OM_ALLOCATED_BUDGET_COMMENT_03, OM.OM_ALLOCATED_BUDGET_COMMENT_04
                                        , OM.OM_ALLOCATED_BUDGET_COMMENT_05, OM.OM_ALLOCATED_BUDGET_COMMENT_06, OM.OM_ALLOCATED_BUDGET_COMMENT_07, OM.OM_ALLOCATED_BUDGET_COMMENT_08
                                        , OM.OM_ALLOCATED_BUDGET_COMMENT_09, OM.OM_ALLOCATED_BUDGET_COMMENT_10, OM.OM_ALLOCATED_BUDGET_COMMENT_11, OM.OM_ALLOCATED_BUDGET_COMMENT_12
                                        , OM.OM_ALLOCATED_BUDGET_COMMENT_13");
            }
            // The leading comma continues whichever list came before, whether it ended with the
            // base columns or the budget comments.
            _curCommStr.Append("       ,OM.OM_REG_CM_SEQ, OM.OM_REG_ADM_SEQ, OM.OM_MOD_CM_SEQ, OM.OM_MOD_ADM_SEQ ");
            _curCommStr.Append(" FROM ORGANIZATION_MASTER OM ");

            if (christCode != null)
            {
                // The key is written into the SQL as text rather than as a parameter; christCode
                // is an int?, so ToString yields digits only.
                _curCommStr.Append("   WHERE OM.OM_SEQ = " + christCode.ToString());
            }

            // Example: christCode = 5 and argOrgYear = ["A", " ", "B"]. The blank entry is
            // skipped, giving "WHERE OM.OM_SEQ = 5 AND ( OM.OM_YEAR = @OM_YEAR_0 OR OM.OM_YEAR =
            // @OM_YEAR_2 )".
            if (argOrgYear != null && argOrgYear.Count > 0)
            {
                string _curWhere = "";
                string _curOperater = "";

                for (int i = 0; i < argOrgYear.Count; i++)
                {
                    // Each element is converted with ToString, so list elements must be non-null.
                    // Whitespace-only entries add neither a condition nor a parameter.
                    if(!string.IsNullOrWhiteSpace(argOrgYear[i].ToString()))
                    {
                        // The parameter suffix is the list index i, not a running count, so
                        // skipped entries leave gaps in the names. Names stay unique because i is
                        // never reused.
                        _curWhere += string.Format(" {0} OM.OM_YEAR = @OM_YEAR_{1} ", _curOperater, i);
                        _curParameters.Add(new FbParameter("@OM_YEAR_" + i, argOrgYear[i].ToString()));

                        // The first kept value has an empty operator; only later values are joined
                        // with OR, so the group never starts with a dangling OR.
                        _curOperater = " OR ";
                    }
                }
                // If every entry was blank, nothing is appended and the WHERE flag is left
                // unchanged, so the next group still chooses WHERE or AND correctly.
                if (!string.IsNullOrWhiteSpace(_curWhere))
                {
                    if (!_curHasWhere)
                    {
                        _curCommStr.Append(" WHERE (");
                    }
                    else
                    {
                        // The OR group is wrapped in parentheses so that, joined with AND, it
                        // cannot absorb the key condition or the other filter group.
                        _curCommStr.Append(" AND  (");
                    }
                    _curCommStr.Append(_curWhere + " ) ");
                    // Setting the flag here makes the group-type block below use AND instead of
                    // opening a second WHERE.
                    _curHasWhere = true;
                }
            }

            // Same pattern as the year filter, applied to OM_GROUP_CD_FK.
            if (argOrgType != null && argOrgType.Count > 0)
            {
                string _curWhere = "";
                string _curOperater = "";

                for (int i = 0; i < argOrgType.Count; i++)
                {
                    if (!string.IsNullOrWhiteSpace(argOrgType[i].ToString()))
                    {
                        _curWhere += string.Format(" {0} OM.OM_GROUP_CD_FK = @OM_GROUP_CD_FK_{1} ", _curOperater, i);
                        // The "@OM_GROUP_CD_FK_" prefix keeps these names apart from the
                        // "@OM_YEAR_" ones, even when both lists use the same indices.
                        _curParameters.Add(new FbParameter("@OM_GROUP_CD_FK_" + i, argOrgType[i].ToString()));

                        _curOperater = " OR ";
                    }
                }
                if (!string.IsNullOrWhiteSpace(_curWhere))
                {
                    if (!_curHasWhere)
                    {
                        _curCommStr.Append(" WHERE (");
                    }
                    else
                    {
                        _curCommStr.Append(" AND  (");
                    }
                    _curCommStr.Append(_curWhere + " ) ");
                    _curHasWhere = true;
                }
            }

            // This order fixes the order in which rows are added to the target table. When a
            // single DataRow is filled, it also decides which row's values remain at the end.
            _curCommStr.Append(" ORDER BY OM.OM_YEAR ASC, OM.OM_GROUP_CD_FK ASC, OM.OM_SORT_NO ASC, OM.OM_SEQ ASC");

            // The "as" cast yields null if fGetSqlConnion returns something other than an
            // FbConnection. The CreateCommand call on the next line runs outside the try blocks
            // below, so its failure is not wrapped.
            FbConnection _curfdbConnection = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand _curFbCommand = _curfdbConnection.CreateCommand();

            _curFbCommand.CommandType = CommandType.Text;
            _curFbCommand.CommandText = _curCommStr.ToString();
            // Attaches every parameter collected while the filters were built, one for each
            // placeholder in the text.
            foreach (FbParameter _curParameter in _curParameters)
            {
                _curFbCommand.Parameters.Add(_curParameter);
            }

            try
            {
                // Opening happens inside the outer try, so connection failures get the same
                // prefixed message as query failures.
                CommUtility.fOpen_mSystem_DbConnect(_curfdbConnection, this.dbConDataHelper.databaseServerType);

                // The transaction must begin after the connection is open and be assigned to the
                // command before ExecuteReader.
                FbTransaction _curFbTransaction = _curfdbConnection.BeginTransaction();
                _curFbCommand.Transaction = _curFbTransaction;

                try
                {
                    FbDataReader _curFbDataReader = _curFbCommand.ExecuteReader();

                    while (_curFbDataReader.Read())
                    {
                        // christData takes priority: when it is non-null, christRow is ignored
                        // even if it is also supplied.
                        if (christData != null)
                        {
                            // Each reader row becomes a new row in the ORGANIZATION_MASTER table
                            // of the DataSet, filled by column name before it is added.
                            DataRow newRow = christData.Tables["ORGANIZATION_MASTER"].NewRow();
                            newRow["OM_SEQ"] = _curFbDataReader["OM_SEQ"];
                            newRow["OM_CODE"] = _curFbDataReader["OM_CODE"];
                            newRow["OM_YEAR"] = _curFbDataReader["OM_YEAR"];
                            newRow["OM_PARENT_NO"] = _curFbDataReader["OM_PARENT_NO"];
                            newRow["OM_TREE_DEPTH"] = _curFbDataReader["OM_TREE_DEPTH"];
                            newRow["OM_SORT_NO"] = _curFbDataReader["OM_SORT_NO"];
                            newRow["OM_DEPART_NAME"] = _curFbDataReader["OM_DEPART_NAME"];
                            newRow["OM_LINK_NAME"] = _curFbDataReader["OM_LINK_NAME"];
                            newRow["OM_IS_USED_DEPART"] = _curFbDataReader["OM_IS_USED_DEPART"];
                            newRow["OM_IS_DELETED_DEPART"] = _curFbDataReader["OM_IS_DELETED_DEPART"];
                            newRow["OM_REG_DATETIME"] = _curFbDataReader["OM_REG_DATETIME"];
                            newRow["OM_MODY_DATETIME"] = _curFbDataReader["OM_MODY_DATETIME"];
                            newRow["OM_DELETED_DATETIME"] = _curFbDataReader["OM_DELETED_DATETIME"];
                            newRow["OM_GROUP_CD_FK"] = _curFbDataReader["OM_GROUP_CD_FK"];
                            newRow["OM_DUTY_CD_FK"] = _curFbDataReader["OM_DUTY_CD_FK"];

                            // These reads succeed only when the same flag added the budget columns
                            // to the SELECT; reading them without it would fail on a missing
                            // column.
                            if (argGetAllColumn)
                            {
                                newRow["OM_ALLOCATED_BUDGET"] = _curFbDataReader["OM_ALLOCATED_BUDGET"];
                                newRow["OM_ALLOCATED_BUDGET_01"] = _curFbDataReader["OM_ALLOCATED_BUDGET_01"];
                                newRow["OM_ALLOCATED_BUDGET_02"] = _curFbDataReader["OM_ALLOCATED_BUDGET_02"];
                                newRow["OM_ALLOCATED_BUDGET_03"] = _curFbDataReader["OM_ALLOCATED_BUDGET_03"];
                                newRow["OM_ALLOCATED_BUDGET_04"] = _curFbDataReader["OM_ALLOCATED_BUDGET_04"];
                                newRow["OM_ALLOCATED_BUDGET_05"] = _curFbDataReader["OM_ALLOCATED_BUDGET_05"];
                                newRow["OM_ALLOCATED_BUDGET_06"] = _curFbDataReader["OM_ALLOCATED_BUDGET_06"];
                                newRow["OM_ALLOCATED_BUDGET_07"] = _curFbDataReader["OM_ALLOCATED_BUDGET_07"];
                                newRow["OM_ALLOCATED_BUDGET_08"] = _curFbDataReader["OM_ALLOCATED_BUDGET_08"];
                                newRow["OM_ALLOCATED_BUDGET_09"] = _curFbDataReader["OM_ALLOCATED_BUDGET_09"];
                                newRow["OM_ALLOCATED_BUDGET_10"] = _curFbDataReader["OM_ALLOCATED_BUDGET_10"];
                                newRow["OM_ALLOCATED_BUDGET_11"] = _curFbDataReader["OM_ALLOCATED_BUDGET_11"];
                                newRow["OM_ALLOCATED_BUDGET_12"] = _curFbDataReader["OM_ALLOCATED_BUDGET_12"];
                                newRow["OM_ALLOCATED_BUDGET_13"] = _curFbDataReader["OM_ALLOCATED_BUDGET_13"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_01"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_01"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_02"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_02"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_03"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_03"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_04"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_04"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_05"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_05"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_06"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_06"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_07"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_07"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_08"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_08"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_09"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_09"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_10"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_10"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_11"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_11"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_12"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_12"];
                                newRow["OM_ALLOCATED_BUDGET_COMMENT_13"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_13"];
                            }

                            newRow["OM_REG_CM_SEQ"] = _curFbDataReader["OM_REG_CM_SEQ"];
                            newRow["OM_REG_ADM_SEQ"] = _curFbDataReader["OM_REG_ADM_SEQ"];
                            newRow["OM_MOD_CM_SEQ"] = _curFbDataReader["OM_MOD_CM_SEQ"];
                            newRow["OM_MOD_ADM_SEQ"] = _curFbDataReader["OM_MOD_ADM_SEQ"];
                            // The row is added to the table only after every field is set, so
                            // partly filled rows never appear in it.
                            christData.Tables["ORGANIZATION_MASTER"].Rows.Add(newRow);
                        }
                        else if (christRow != null)
                        {
                            // The same columns are written onto the caller's row for each reader
                            // row. If the query returns several rows, each overwrites the previous
                            // one, so the last row in ORDER BY order remains.
                            christRow["OM_SEQ"] = _curFbDataReader["OM_SEQ"];
                            christRow["OM_CODE"] = _curFbDataReader["OM_CODE"];
                            christRow["OM_YEAR"] = _curFbDataReader["OM_YEAR"];
                            christRow["OM_PARENT_NO"] = _curFbDataReader["OM_PARENT_NO"];
                            christRow["OM_TREE_DEPTH"] = _curFbDataReader["OM_TREE_DEPTH"];
                            christRow["OM_SORT_NO"] = _curFbDataReader["OM_SORT_NO"];
                            christRow["OM_DEPART_NAME"] = _curFbDataReader["OM_DEPART_NAME"];
                            christRow["OM_LINK_NAME"] = _curFbDataReader["OM_LINK_NAME"];
                            christRow["OM_IS_USED_DEPART"] = _curFbDataReader["OM_IS_USED_DEPART"];
                            christRow["OM_IS_DELETED_DEPART"] = _curFbDataReader["OM_IS_DELETED_DEPART"];
                            christRow["OM_REG_DATETIME"] = _curFbDataReader["OM_REG_DATETIME"];
                            christRow["OM_MODY_DATETIME"] = _curFbDataReader["OM_MODY_DATETIME"];
                            christRow["OM_DELETED_DATETIME"] = _curFbDataReader["OM_DELETED_DATETIME"];
                            christRow["OM_GROUP_CD_FK"] = _curFbDataReader["OM_GROUP_CD_FK"];
                            christRow["OM_DUTY_CD_FK"] = _curFbDataReader["OM_DUTY_CD_FK"];
                            
                            // The same flag rule as in the table branch applies to the caller's
                            // row.
                            if (argGetAllColumn)
                            {
                                christRow["OM_ALLOCATED_BUDGET"] = _curFbDataReader["OM_ALLOCATED_BUDGET"];
                                christRow["OM_ALLOCATED_BUDGET_01"] = _curFbDataReader["OM_ALLOCATED_BUDGET_01"];
                                christRow["OM_ALLOCATED_BUDGET_02"] = _curFbDataReader["OM_ALLOCATED_BUDGET_02"];
                                christRow["OM_ALLOCATED_BUDGET_03"] = _curFbDataReader["OM_ALLOCATED_BUDGET_03"];
                                christRow["OM_ALLOCATED_BUDGET_04"] = _curFbDataReader["OM_ALLOCATED_BUDGET_04"];
                                christRow["OM_ALLOCATED_BUDGET_05"] = _curFbDataReader["OM_ALLOCATED_BUDGET_05"];
                                christRow["OM_ALLOCATED_BUDGET_06"] = _curFbDataReader["OM_ALLOCATED_BUDGET_06"];
                                christRow["OM_ALLOCATED_BUDGET_07"] = _curFbDataReader["OM_ALLOCATED_BUDGET_07"];
                                christRow["OM_ALLOCATED_BUDGET_08"] = _curFbDataReader["OM_ALLOCATED_BUDGET_08"];
                                christRow["OM_ALLOCATED_BUDGET_09"] = _curFbDataReader["OM_ALLOCATED_BUDGET_09"];
                                christRow["OM_ALLOCATED_BUDGET_10"] = _curFbDataReader["OM_ALLOCATED_BUDGET_10"];
                                christRow["OM_ALLOCATED_BUDGET_11"] = _curFbDataReader["OM_ALLOCATED_BUDGET_11"];
                                christRow["OM_ALLOCATED_BUDGET_12"] = _curFbDataReader["OM_ALLOCATED_BUDGET_12"];
                                christRow["OM_ALLOCATED_BUDGET_13"] = _curFbDataReader["OM_ALLOCATED_BUDGET_13"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_01"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_01"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_02"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_02"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_03"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_03"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_04"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_04"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_05"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_05"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_06"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_06"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_07"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_07"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_08"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_08"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_09"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_09"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_10"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_10"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_11"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_11"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_12"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_12"];
                                christRow["OM_ALLOCATED_BUDGET_COMMENT_13"] = _curFbDataReader["OM_ALLOCATED_BUDGET_COMMENT_13"];
                            }

                            christRow["OM_REG_CM_SEQ"] = _curFbDataReader["OM_REG_CM_SEQ"];
                            christRow["OM_REG_ADM_SEQ"] = _curFbDataReader["OM_REG_ADM_SEQ"];
                            christRow["OM_MOD_CM_SEQ"] = _curFbDataReader["OM_MOD_CM_SEQ"];
                            christRow["OM_MOD_ADM_SEQ"] = _curFbDataReader["OM_MOD_ADM_SEQ"];
                        }
                    }

                    // The transaction holds only a read, so the commit ends it without changing
                    // any data.
                    _curFbTransaction.Commit();

                    // The reader is closed only if it is still open.
                    if (!_curFbDataReader.IsClosed)
                    {
                        _curFbDataReader.Close();
                        _curFbDataReader.Dispose();
                        _curFbDataReader = null;
                    }
                }
                catch (Exception ex)
                {
                    // Any error while reading or copying rolls the transaction back. The new
                    // exception keeps the message and holds the original as its inner exception.
                    _curFbTransaction.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Every error inside the outer try, including ones already rewrapped by the inner
                // catch, gets this fixed prefix and a newline before the original message. So a
                // read error with message "X" arrives as prefix + "\n" + "X", with the inner
                // exceptions chained behind it.
                throw new Exception("데이타베이스 설정이 잘못되었습니다." + "\n" + ex.Message, ex);
            }
            finally
            {
                // The command is disposed on both success and failure paths.
                if (_curFbCommand != null)
                {
                    _curFbCommand.Dispose();
                    _curFbCommand = null;
                }

                // The connection is closed if it was opened and disposed in every case, so nothing
                // is left open after this method returns or throws.
                if (_curfdbConnection != null)
                {
                    if (_curfdbConnection.State != ConnectionState.Closed)
                    {
                        _curfdbConnection.Close();
                    }
                    _curfdbConnection.Dispose();
                    _curfdbConnection = null;
                }
            }
        }

        /// <summary>
        /// Builds an INSERT from addRow column by column, leaving out parameters for empty values.
        /// It returns the OM_SEQ the database assigned, or -1 if no value came back. addRow must
        /// contain every column named below, because each one is indexed by name.
        /// </summary>
        protected internal int fOrganizationMapAdd(DataRow addRow)
        {
            // A null row is rejected before any SQL is built or any connection is taken.
            if (addRow == null) { throw new Exception("등록할 데이터가 없습니다."); }

            // -1 is the result when ExecuteScalar returns null.
            int _curNum_return = (-1);

            string _curCommInsert = " INSERT INTO ORGANIZATION_MASTER ";
            string _curCommValues = " VALUES ";
            // RETURNING makes the INSERT yield the generated OM_SEQ as a single value, which
            // ExecuteScalar reads below.
            string _curCommReturn = " RETURNING OM_SEQ ";

            // Separator placed before each later column and value. It starts as a space and
            // becomes ", " after OM_SEQ, so the two lists stay aligned with no leading comma.
            string _curString = " ";
            StringBuilder _curString_Column = new StringBuilder();
            StringBuilder _curString_Value = new StringBuilder();
            List<FbParameter> _curParameters = new List<FbParameter>();

            // OM_SEQ
            _curString_Column.Append(" OM_SEQ");
            // OM_SEQ is never taken from addRow; the value comes from the SEQ_ORG_MASTER sequence
            // inside the same statement.
            _curString_Value.Append(" NEXT VALUE FOR SEQ_ORG_MASTER");
            _curString = ", ";

            // OM_CODE
            _curString_Column.Append(_curString + "OM_CODE");
            // A value counts as empty when it is DBNull, null or has empty ToString text. A
            // whitespace-only code such as "  " is not empty here, so it becomes a parameter and
            // is trimmed to "".
            if (addRow["OM_CODE"] == DBNull.Value || addRow["OM_CODE"] == null ||
                string.IsNullOrEmpty(addRow["OM_CODE"].ToString()))
            {
                _curString_Value.Append(string.Format("{0} null", _curString));
            }
            else
            {
                _curString_Value.Append(_curString + "@OM_CODE");
                // Only text columns (code and both names) are trimmed. The other columns pass the
                // raw DataRow object as the parameter value.
                _curParameters.Add(new FbParameter("@OM_CODE", addRow["OM_CODE"].ToString().Trim()));
            }

            // OM_YEAR
            _curString_Column.Append(_curString + "OM_YEAR");
            if (addRow["OM_YEAR"] == DBNull.Value || addRow["OM_YEAR"] == null ||
                string.IsNullOrEmpty(addRow["OM_YEAR"].ToString()))
            {
                // Empty year, parent, group and duty values are written as SQL null with no
                // parameter, so the list of parameters can be shorter than the list of columns.
                _curString_Value.Append(string.Format("{0}null", _curString));
            }
            else
            {
                _curString_Value.Append(_curString + "@OM_YEAR");
                _curParameters.Add(new FbParameter("@OM_YEAR", addRow["OM_YEAR"]));
            }

            // OM_PARENT_NO
            _curString_Column.Append(_curString + "OM_PARENT_NO");
            if (addRow["OM_PARENT_NO"] == DBNull.Value || addRow["OM_PARENT_NO"] == null ||
                string.IsNullOrEmpty(addRow["OM_PARENT_NO"].ToString()))
            {
                _curString_Value.Append(string.Format("{0}null", _curString));
            }
            else
            {
                _curString_Value.Append(_curString + "@OM_PARENT_NO");
                _curParameters.Add(new FbParameter("@OM_PARENT_NO", addRow["OM_PARENT_NO"]));
            }

            // OM_TREE_DEPTH
            _curString_Column.Append(_curString + "OM_TREE_DEPTH");
            if (addRow["OM_TREE_DEPTH"] == DBNull.Value || addRow["OM_TREE_DEPTH"] == null ||
                string.IsNullOrEmpty(addRow["OM_TREE_DEPTH"].ToString()))
            {
                // An empty tree depth defaults to the literal 1, as do sort number and the in-use
                // flag below.
                _curString_Value.Append(string.Format("{0}1", _curString));
            }
            else
            {
                _curString_Value.Append(_curString + "@OM_TREE_DEPTH");
                _curParameters.Add(new FbParameter("@OM_TREE_DEPTH", addRow["OM_TREE_DEPTH"]));
            }

            // OM_SORT_NO
            _curString_Column.Append(_curString + "OM_SORT_NO");
            if (addRow["OM_SORT_NO"] == DBNull.Value || addRow["OM_SORT_NO"] == null ||
                string.IsNullOrEmpty(addRow["OM_SORT_NO"].ToString()))
            {
                _curString_Value.Append(string.Format("{0}1", _curString));
            }
            else
            {
                _curString_Value.Append(_curString + "@OM_SORT_NO");
                _curParameters.Add(new FbParameter("@OM_SORT_NO", addRow["OM_SORT_NO"]));
            }

            // OM_DEPART_NAME
            _curString_Column.Append(_curString + "OM_DEPART_NAME");
            if (addRow["OM_DEPART_NAME"] == DBNull.Value || addRow["OM_DEPART_NAME"] == null ||
                string.IsNullOrEmpty(addRow["OM_DEPART_NAME"].ToString()))
            {
                // Empty names are stored as an empty string literal rather than null.
                _curString_Value.Append(string.Format("{0}''", _curString));
            }
            else
            {
                _curString_Value.Append(_curString + "@OM_DEPART_NAME");
                _curParameters.Add(new FbParameter("@OM_DEPART_NAME", addRow["OM_DEPART_NAME"].ToString().Trim()));
            }

            // OM_LINK_NAME
            _curString_Column.Append(_curString + "OM_LINK_NAME");
            if (addRow["OM_LINK_NAME"] == DBNull.Value || addRow["OM_LINK_NAME"] == null ||
                string.IsNullOrEmpty(addRow["OM_LINK_NAME"].ToString()))
            {
                _curString_Value.Append(string.Format("{0}''", _curString));
            }
            else
            {
                _curString_Value.Append(_curString + "@OM_LINK_NAME");
                _curParameters.Add(new FbParameter("@OM_LINK_NAME", addRow["OM_LINK_NAME"].ToString().Trim()));
            }

            // OM_IS_USED_DEPART
            _curString_Column.Append(_curString + "OM_IS_USED_DEPART");
            if (addRow["OM_IS_USED_DEPART"] == DBNull.Value || addRow["OM_IS_USED_DEPART"] == null ||
                string.IsNullOrEmpty(addRow["OM_IS_USED_DEPART"].ToString()))
            {
                // An empty in-use flag defaults to 1 (in use); an empty deleted flag defaults to 0
                // below.
                _curString_Value.Append(string.Format("{0}1", _curString));
            }
            else
            {
                // The flag must hold a bool, or the cast throws InvalidCastException before any
                // SQL runs. The text returned by CommUtility.fConvertStrBoolToQuery is placed
                // straight into the VALUES list, not passed as a parameter.
                _curString_Value.Append(string.Format("{0}{1}", _curString, CommUtility.fConvertStrBoolToQuery((bool)addRow["OM_IS_USED_DEPART"])));
            }

            // OM_IS_DELETED_DEPART
            _curString_Column.Append(_curString + "OM_IS_DELETED_DEPART");
            if (addRow["OM_IS_DELETED_DEPART"] == DBNull.Value || addRow["OM_IS_DELETED_DEPART"] == null ||
                string.IsNullOrEmpty(addRow["OM_IS_DELETED_DEPART"].ToString()))
            {
                _curString_Value.Append(string.Format("{0}0", _curString));
            }
            else
            {
                _curString_Value.Append(string.Format("{0}{1}", _curString, CommUtility.fConvertStrBoolToQuery((bool)addRow["OM_IS_DELETED_DEPART"])));
            }

            // OM_GROUP_CD_FK
            _curString_Column.Append(_curString + "OM_GROUP_CD_FK");
            if (addRow["OM_GROUP_CD_FK"] == DBNull.Value || addRow["OM_GROUP_CD_FK"] == null ||
                string.IsNullOrEmpty(addRow["OM_GROUP_CD_FK"].ToString()))
            {
                // Group and duty keys are nullable: empty values become SQL null instead of a
                // default.
                _curString_Value.Append(string.Format("{0}null", _curString));
            }
            else
            {
                _curString_Value.Append(_curString + "@OM_GROUP_CD_FK");
                _curParameters.Add(new FbParameter("@OM_GROUP_CD_FK", addRow["OM_GROUP_CD_FK"]));
            }

            // OM_DUTY_CD_FK
            _curString_Column.Append(_curString + "OM_DUTY_CD_FK");
            if (addRow["OM_DUTY_CD_FK"] == DBNull.Value || addRow["OM_DUTY_CD_FK"] == null ||
                string.IsNullOrEmpty(addRow["OM_DUTY_CD_FK"].ToString()))
            {
                _curString_Value.Append(string.Format("{0}null", _curString));
            }
            else
            {
                _curString_Value.Append(_curString + "@OM_DUTY_CD_FK");
                _curParameters.Add(new FbParameter("@OM_DUTY_CD_FK", addRow["OM_DUTY_CD_FK"]));
            }

            // Connection setup comes after the SQL is built, so errors from the row checks or
            // casts above surface before any connection is made.
            FbConnection _curfdbConnection = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand _curFbCommand = _curfdbConnection.CreateCommand();

            _curFbCommand.CommandType = CommandType.Text;
            // Assembles "INSERT INTO ORGANIZATION_MASTER ( cols ) VALUES ( vals ) RETURNING
            // OM_SEQ". The two lists were built in the same column order, so position i in each
            // refers to the same column.
            _curFbCommand.CommandText = string.Format("{0} ({1}) {2} ({3}) {4}", _curCommInsert, _curString_Column.ToString(), _curCommValues, _curString_Value.ToString(), _curCommReturn);
            foreach (FbParameter _curParameter in _curParameters)
            {
                _curFbCommand.Parameters.Add(_curParameter);
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(_curfdbConnection, this.dbConDataHelper.databaseServerType);

                FbTransaction _curFbTransaction = _curfdbConnection.BeginTransaction();
                // The command must be bound to the transaction before it runs, just as in the
                // select method.
                _curFbCommand.Transaction = _curFbTransaction;

                try
                {
                    // ExecuteScalar returns the first column of the first result row, which here
                    // is the OM_SEQ produced by RETURNING.
                    object _curObject = _curFbCommand.ExecuteScalar();
                    // The unboxing cast succeeds only when the provider returns an Int32 for
                    // OM_SEQ.
                    if (_curObject != null) { _curNum_return = (int)_curObject; }

                    // The new row becomes permanent only at this commit. If the commit fails, the
                    // inner catch rolls back and the method throws instead of returning.
                    _curFbTransaction.Commit();
                }
                catch (Exception ex)
                {
                    // On failure nothing is inserted, and the error is rethrown through the same
                    // two-level wrapping as in the select method.
                    _curFbTransaction.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // The same message prefix as in the select method, so callers see one error format
                // for both reads and inserts.
                throw new Exception("데이타베이스 설정이 잘못되었습니다." + "\n" + ex.Message, ex);
            }
            finally
            {
                // Cleanup mirrors the select method: the command is disposed, and the connection
                // is closed if open and then disposed.
                if (_curFbCommand != null)
                {
                    _curFbCommand.Dispose();
                    _curFbCommand = null;
                }

                if (_curfdbConnection != null)
                {
                    if (_curfdbConnection.State != ConnectionState.Closed)
                    {
                        _curfdbConnection.Close();
                    }
                    _curfdbConnection.Dispose();
                    _curfdbConnection = null;
                }
            }

            // Returned only when no exception was thrown: either the new OM_SEQ or -1.
            return _curNum_return;
        }
    }
}
