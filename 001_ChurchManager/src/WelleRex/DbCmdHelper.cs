/*
 * Reads, adds and removes rows of the CHRIST_ORGANIZATION_HISTORY table on a Firebird database;
 * each row ties a member to an organization and a position for a year. The select builds its SQL
 * from one of two column sets: either the snapshot values stored in the history row, or current
 * values joined from the member and code tables. It then appends optional OR-groups of bound
 * parameters and copies each reader row into a DataSet table or into a single caller row. The
 * insert computes the next per-member COH_LV_SEQ inside the SQL and returns it. The delete either
 * removes a row or flags it deleted, which hides it from the select. The select, insert and delete
 * each open their own connection, run inside one transaction that they commit, and close and
 * dispose the command and connection in finally.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using ChurchManager.Library;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        
        /// <summary>
        /// 직분 상세 리스트 조회
        /// </summary>
        /// <param name="argOldHistory"></param>
        /// <param name="christData"></param>
        /// <param name="argChristRow"></param>
        /// <param name="argChristSEQ">조회할 교우번호 리스트</param>
        /// <param name="argChristLv">조회할 레벨 리스트</param>
        /// <param name="argOrganType">조회할 직분종류 리스트</param>
        /// <param name="argOrganSEQ">조회할 직분번호 리스트</param>
        protected internal void fChrist_Organ_PoP_Select(bool argOldHistory, DsBRANOVAN christData, DataRow argChristRow, ArrayList argChristSEQ, ArrayList argChristLv, ArrayList argOrganType, ArrayList argOrganSEQ)
        {
            //SQL COMMAND 생성.
            StringBuilder strBlr = new StringBuilder();

            // argOldHistory picks the column source. True reads the name, type, organization,
            // position and member details saved in the history row itself. False rebuilds them as
            // they are now from CHRIST_MEMBER, ORGANIZATION_MASTER, ORGANIZATION_POSITION and
            // CHRIST_CODE. Both branches alias their output to the same names (COH_CM_NAME,
            // COH_CM_HP, CM_ADDRESS and so on), so the copy loop below reads either result without
            // change.
            if (argOldHistory)
            {
                //------------- 조회SQL
                strBlr.Append(" SELECT CO.COH_LV_SEQ, CO.COH_ACCEPT_YEAR, CO.COH_ACCEPT_DATE, CO.COH_CM_SEQ, CO.COH_CM_NAME AS COH_CM_NAME,CO.COH_TYPE, CO.COH_TYPE_NAME ");
                strBlr.Append(" , CO.COH_ORGANIZATION_ID ,CO.COH_ORGANIZATION_NAME ,CO.COH_POSITION_ID, CO.COH_POSITION_NAME ");
                strBlr.Append(" , OM.OM_DEPART_NAME ,OM.OM_LINK_NAME ,OP.OMP_TEXT");
                strBlr.Append(" , CO.COH_SORT_NO, CO.COH_REGISTER_DATETIME, CO.COH_MODY_DATETIME, CO.COH_REG_CM_SEQ, CO.COH_REG_ADMIN_SEQ, CO.COH_MOD_CM_SEQ, CO.COH_MOD_ADMIN_SEQ, CO.COH_DELETED ");
                // The stored COH_CM_ADDRESS is aliased to CM_ADDRESS, while CM_ADDRESS_BUNJI still
                // comes from the live member row; together they feed the address fallback in the
                // copy loop.
                strBlr.Append(" , CO.COH_CM_GENDER, CO.COH_CM_BIRTHDAY, CO.COH_CM_HP, CO.COH_CM_GRADE, CO.COH_CM_DUTY, CO.COH_CM_POSITION, CO.COH_CM_HOLD_SEQ, CO.COH_CM_HOLD, CO.COH_CM_ADDRESS AS CM_ADDRESS, CM.CM_ADDRESS_BUNJI, CO.COH_COMMENT ");
                strBlr.Append(" , CM.CM_FAMILY_PARTHER_CM_SEQ AS CO_FAMILY_PARTHER_CM_SEQ, CM.CM_FAMILY_PARTHER_CM_NAME AS CO_FAMILY_PARTHER_CM_NAME ");
                strBlr.Append(" , CO.COH_ADD_INT1, CO.COH_ADD_INT2, CO.COH_ADD_INT3, CO.COH_ADD_BIG, CO.COH_ADD_VAR1, CO.COH_ADD_VAR2, CO.COH_ADD_VAR3, CO.COH_ADD_BOL1, CO.COH_ADD_BOL2 ");
                strBlr.Append(" FROM CHRIST_ORGANIZATION_HISTORY CO ");
                strBlr.Append("     LEFT OUTER JOIN CHRIST_MEMBER CM ON (CO.COH_CM_SEQ = CM.CM_SEQ) ");
                strBlr.Append("     LEFT OUTER JOIN ORGANIZATION_MASTER OM ON (OM.OM_SEQ = CO.COH_ORGANIZATION_ID) ");
                strBlr.Append("     LEFT OUTER JOIN ORGANIZATION_POSITION OP ON (OP.OMP_SEQ = CO.COH_POSITION_ID) ");
                strBlr.Append("  ");
                // Requiring CM.CM_SEQ IS NOT NULL drops history rows whose member has no
                // CHRIST_MEMBER row, so the left join to members acts like an inner join.
                // COH_DELETED = 0 hides rows soft-deleted by fChrist_Organ_Pop_Delete. The filter
                // groups built below are appended after this clause with AND.
                strBlr.Append(" WHERE ( CO.COH_DELETED = 0 ) AND ( CM.CM_SEQ IS NOT NULL )");
                //------------- 
            }
            else
            {
                //------------- 조회SQL
                strBlr.Append(" SELECT CO.COH_LV_SEQ, CO.COH_ACCEPT_YEAR, CO.COH_ACCEPT_DATE, CO.COH_CM_SEQ, CM.CM_NAME AS COH_CM_NAME ");
                strBlr.Append(" , CO.COH_TYPE, CCA.CD_TEXT AS COH_TYPE_NAME ,CO.COH_ORGANIZATION_ID , OM.OM_DEPART_NAME AS COH_ORGANIZATION_NAME, CO.COH_POSITION_ID, OP.OMP_TEXT AS COH_POSITION_NAME ");
                strBlr.Append(" , OM.OM_DEPART_NAME ,OM.OM_LINK_NAME, OP.OMP_TEXT");
                strBlr.Append(" , CO.COH_SORT_NO, CO.COH_REGISTER_DATETIME, CO.COH_MODY_DATETIME, CO.COH_REG_CM_SEQ, CO.COH_REG_ADMIN_SEQ, CO.COH_MOD_CM_SEQ, CO.COH_MOD_ADMIN_SEQ, CO.COH_DELETED ");
                // In SQL, concatenation with || yields NULL if any of the three phone parts is
                // NULL, so a member with a missing part gets a NULL COH_CM_HP rather than a
                // partial number.
                strBlr.Append(" , CM.CM_GENDER AS COH_CM_GENDER, CM.CM_BIRTHDAY AS COH_CM_BIRTHDAY, CM.CM_HP_NO_F || '-' || CM.CM_HP_NO_M || '-' || CM.CM_HP_NO_L  AS COH_CM_HP ");
                strBlr.Append(" , CM.CM_GRADE_TXT AS COH_CM_GRADE, CM.CM_DUTY_TXT AS COH_CM_DUTY, CM.CM_POSITION_TXT AS COH_CM_POSITION ");
                strBlr.Append(" , CM.CM_CHRIST_HOLD_CODE AS COH_CM_HOLD_SEQ, CM.CM_CHRIST_HOLD_NAME AS COH_CM_HOLD, CM.CM_ADDRESS, CM.CM_STREET, CM.CM_ADDRESS_BUNJI ");
                strBlr.Append(" , CM.CM_FAMILY_PARTHER_CM_SEQ AS CO_FAMILY_PARTHER_CM_SEQ, CM.CM_FAMILY_PARTHER_CM_NAME AS CO_FAMILY_PARTHER_CM_NAME");
                strBlr.Append(" , CO.COH_COMMENT, CO.COH_ADD_INT1, CO.COH_ADD_INT2, CO.COH_ADD_INT3, CO.COH_ADD_BIG, CO.COH_ADD_VAR1, CO.COH_ADD_VAR2, CO.COH_ADD_VAR3, CO.COH_ADD_BOL1, CO.COH_ADD_BOL2 ");
                strBlr.Append(" FROM CHRIST_ORGANIZATION_HISTORY CO ");
                strBlr.Append("     LEFT OUTER JOIN CHRIST_MEMBER CM ON (CO.COH_CM_SEQ = CM.CM_SEQ) ");
                strBlr.Append("     LEFT OUTER JOIN ORGANIZATION_MASTER OM ON (OM.OM_SEQ = CO.COH_ORGANIZATION_ID) ");
                strBlr.Append("     LEFT OUTER JOIN ORGANIZATION_POSITION OP ON (OP.OMP_SEQ = CO.COH_POSITION_ID) ");
                // CHRIST_CODE supplies the type name by matching COH_TYPE to CD_SEQ. When no code
                // matches, the left join leaves COH_TYPE_NAME NULL without dropping the row.
                strBlr.Append("     LEFT OUTER JOIN CHRIST_CODE CCA ON (CCA.CD_SEQ = CO.COH_TYPE) ");
                strBlr.Append("  ");
                strBlr.Append(" WHERE ( CO.COH_DELETED = 0 ) AND ( CM.CM_SEQ IS NOT NULL )");
                //------------- 
            }
            
            //------------- 조회조건
            string strOr = "";
            string strTxt = "";
            // Each non-empty list becomes one parenthesised OR-group, and the groups are joined by
            // AND. Placeholders are numbered from sqlParams.Count, so the numbering runs on across
            // groups. For example, seq list [5, 7] and level list [2] give AND ( CO.COH_CM_SEQ =
            // @P0 OR CO.COH_CM_SEQ = @P1 ) AND ( CO.COH_LV_SEQ = @P2 ), with "5", "7", "2" in
            // sqlParams.
            string strWhere = " AND ";
            ArrayList sqlParams = new ArrayList();
            
            //교우번호
            if (argChristSEQ != null && argChristSEQ.Count > 0)
            {
                strOr = "";
                strTxt = "";
                for (int i = 0; i < argChristSEQ.Count; i++)
                {
                    // Blank entries are skipped and add no placeholder. Each element is turned
                    // into a string with ToString, so a null element throws here. If every entry
                    // is blank, strTxt stays empty, no group is appended and the list filters
                    // nothing.
                    if (!string.IsNullOrWhiteSpace(argChristSEQ[i].ToString()))
                    {
                        strTxt += string.Format("{0} CO.COH_CM_SEQ = @P{1} ", strOr, sqlParams.Count);
                        // Values are kept as trimmed strings with single quotes removed, and are
                        // bound later in the order added.
                        sqlParams.Add(argChristSEQ[i].ToString().Trim().Replace("'", ""));
                        // strOr stays empty until the first kept entry, so a group never starts
                        // with OR.
                        strOr = " OR ";
                    }
                }
                if (!string.IsNullOrWhiteSpace(strTxt))
                {
                    strBlr.Append(string.Format("{0} ( {1} )", strWhere, strTxt));
                }
            }

            //레벨
            if (argChristLv != null && argChristLv.Count > 0)
            {
                strOr = "";
                strTxt = "";
                for (int i = 0; i < argChristLv.Count; i++)
                {
                    if (!string.IsNullOrWhiteSpace(argChristLv[i].ToString()))
                    {
                        // Same pattern as the member filter, applied to the level number.
                        strTxt += string.Format("{0} CO.COH_LV_SEQ = @P{1} ", strOr, sqlParams.Count);
                        sqlParams.Add(argChristLv[i].ToString().Trim().Replace("'", ""));
                        strOr = " OR ";
                    }
                }
                if (!string.IsNullOrWhiteSpace(strTxt))
                {
                    strBlr.Append(string.Format("{0} ( {1} )", strWhere, strTxt));
                }
            }

            //직분종류
            if (argOrganType != null && argOrganType.Count > 0)
            {
                strOr = "";
                strTxt = "";
                for (int i = 0; i < argOrganType.Count; i++)
                {
                    if (!string.IsNullOrWhiteSpace(argOrganType[i].ToString()))
                    {
                        // Same pattern, applied to the organization type code.
                        strTxt += string.Format("{0} CO.COH_TYPE = @P{1} ", strOr, sqlParams.Count);
                        sqlParams.Add(argOrganType[i].ToString().Trim().Replace("'", ""));
                        strOr = " OR ";
                    }
                }
                if (!string.IsNullOrWhiteSpace(strTxt))
                {
                    strBlr.Append(string.Format("{0} ( {1} )", strWhere, strTxt));
                }
            }

            //직분번호
            if (argOrganSEQ != null && argOrganSEQ.Count > 0)
            {
                strOr = "";
                strTxt = "";
                for (int i = 0; i < argOrganSEQ.Count; i++)
                {
                    if (!string.IsNullOrWhiteSpace(argOrganSEQ[i].ToString()))
                    {
                        // Same pattern, applied to the organization id.
                        strTxt += string.Format("{0} CO.COH_ORGANIZATION_ID = @P{1} ", strOr, sqlParams.Count);
                        sqlParams.Add(argOrganSEQ[i].ToString().Trim().Replace("'", ""));
                        strOr = " OR ";
                    }
                }
                if (!string.IsNullOrWhiteSpace(strTxt))
                {
                    strBlr.Append(string.Format("{0} ( {1} )", strWhere, strTxt));
                }
            }
            //-------------
            strBlr.Append(" ORDER BY CO.COH_ACCEPT_YEAR DESC, OM.OM_SORT_NO ASC, OP.OMP_SORT_NO ASC, CO.COH_LV_SEQ DESC ");

            //DB Open
            FbConnection dbCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            // The connection comes from dbConDataHelper and is closed and disposed in finally. The
            // command text and parameters are set up before the connection is opened.
            FbCommand dbCmd = dbCon.CreateCommand();
            dbCmd.CommandType = CommandType.Text;
            dbCmd.CommandText = strBlr.ToString();
            for (int i = 0; i < sqlParams.Count; i++)
            {
                // The names @P0, @P1, … match the placeholders written above because both come
                // from the list index.
                dbCmd.Parameters.AddWithValue("@P" + i, sqlParams[i]);
            }

            try
            {
                //DB Open
                CommUtility.fOpen_mSystem_DbConnect(dbCon, dbConDataHelper.databaseServerType);

                //SQL Select
                FbTransaction dbTran = dbCon.BeginTransaction();
                dbCmd.Transaction = dbTran;
                try
                {
                    // The reader runs inside the transaction that is committed after the loop.
                    FbDataReader dr = dbCmd.ExecuteReader();
                    while (dr.Read())
                    {
                        //조회의 경우에는 argChristRow 매개변수가 null로 넘오온다.
                        DataRow lstRow;
                        // With no caller row, each result row becomes a new row of the
                        // CHRIST_ORGANIZATION_HISTORY table in christData. With a caller row, only
                        // the first result is written into that row and the loop then stops. If
                        // the query returns nothing, the caller row is left as it was.
                        if (argChristRow == null)
                        {
                            lstRow = christData.Tables["CHRIST_ORGANIZATION_HISTORY"].NewRow();
                        }
                        else
                        {
                            lstRow = argChristRow;
                        }

                        // Every target column must exist in the DataTable, and every source name
                        // must appear in the SELECT list, or the indexer throws; this is why both
                        // SQL branches produce the same names.
                        lstRow["COH_LV_SEQ"] = dr["COH_LV_SEQ"];
                        lstRow["COH_ACCEPT_YEAR"] = dr["COH_ACCEPT_YEAR"];
                        lstRow["COH_ACCEPT_DATE"] = dr["COH_ACCEPT_DATE"];
                        lstRow["COH_CM_SEQ"] = dr["COH_CM_SEQ"];
                        lstRow["COH_CM_NAME"] = dr["COH_CM_NAME"];
                        lstRow["COH_TYPE"] = dr["COH_TYPE"];
                        lstRow["COH_TYPE_NAME"] = dr["COH_TYPE_NAME"];
                        lstRow["COH_ORGANIZATION_ID"] = dr["COH_ORGANIZATION_ID"];
                        lstRow["COH_ORGANIZATION_NAME"] = dr["COH_ORGANIZATION_NAME"];
                        lstRow["COH_POSITION_ID"] = dr["COH_POSITION_ID"];
                        lstRow["COH_POSITION_NAME"] = dr["COH_POSITION_NAME"];
                        lstRow["COH_SORT_NO"] = dr["COH_SORT_NO"];
                        lstRow["COH_REGISTER_DATETIME"] = dr["COH_REGISTER_DATETIME"];
                        lstRow["COH_MODY_DATETIME"] = dr["COH_MODY_DATETIME"];
                        lstRow["COH_REG_CM_SEQ"] = dr["COH_REG_CM_SEQ"];
                        lstRow["COH_REG_ADMIN_SEQ"] = dr["COH_REG_ADMIN_SEQ"];
                        lstRow["COH_MOD_CM_SEQ"] = dr["COH_MOD_CM_SEQ"];
                        lstRow["COH_MOD_ADMIN_SEQ"] = dr["COH_MOD_ADMIN_SEQ"];
                        lstRow["COH_DELETED"] = dr["COH_DELETED"];
                        lstRow["COH_CM_GENDER"] = dr["COH_CM_GENDER"];
                        lstRow["COH_CM_BIRTHDAY"] = dr["COH_CM_BIRTHDAY"];
                        lstRow["COH_CM_HP"] = dr["COH_CM_HP"];
                        lstRow["COH_CM_GRADE"] = dr["COH_CM_GRADE"];
                        lstRow["COH_CM_DUTY"] = dr["COH_CM_DUTY"];
                        lstRow["COH_CM_POSITION"] = dr["COH_CM_POSITION"];
                        lstRow["COH_CM_HOLD_SEQ"] = dr["COH_CM_HOLD_SEQ"];
                        lstRow["COH_CM_HOLD"] = dr["COH_CM_HOLD"];
                        string addr = "";
                        // Address fallback: use CM_ADDRESS when it has non-blank text, otherwise
                        // CM_ADDRESS_BUNJI when that does, otherwise an empty string. For example,
                        // CM_ADDRESS NULL with CM_ADDRESS_BUNJI "12-3" gives "12-3", and both NULL
                        // gives "". The column never receives DBNull from this path.
                        if (dr["CM_ADDRESS"] == DBNull.Value || string.IsNullOrWhiteSpace(dr["CM_ADDRESS"].ToString()))
                        {
                            if (dr["CM_ADDRESS_BUNJI"] != DBNull.Value && !string.IsNullOrWhiteSpace(dr["CM_ADDRESS_BUNJI"].ToString()))
                            {
                                addr = dr["CM_ADDRESS_BUNJI"].ToString();
                            }
                        }
                        else
                        {
                            addr = dr["CM_ADDRESS"].ToString();
                        }
                        lstRow["COH_CM_ADDRESS"] = addr;
                        lstRow["COH_COMMENT"] = dr["COH_COMMENT"];
                        lstRow["OM_DEPART_NAME"] = dr["OM_DEPART_NAME"];
                        lstRow["OM_LINK_NAME"] = dr["OM_LINK_NAME"];
                        lstRow["OMP_TEXT"] = dr["OMP_TEXT"];
                        lstRow["CO_FAMILY_PARTHER_CM_SEQ"] = dr["CO_FAMILY_PARTHER_CM_SEQ"];
                        lstRow["CO_FAMILY_PARTHER_CM_NAME"] = dr["CO_FAMILY_PARTHER_CM_NAME"];
                        lstRow["COH_ADD_INT1"] = dr["COH_ADD_INT1"];
                        lstRow["COH_ADD_INT2"] = dr["COH_ADD_INT2"];
                        lstRow["COH_ADD_INT3"] = dr["COH_ADD_INT3"];
                        lstRow["COH_ADD_BIG"] = dr["COH_ADD_BIG"];
                        lstRow["COH_ADD_VAR1"] = dr["COH_ADD_VAR1"];
                        lstRow["COH_ADD_VAR2"] = dr["COH_ADD_VAR2"];
                        lstRow["COH_ADD_VAR3"] = dr["COH_ADD_VAR3"];
                        lstRow["COH_ADD_BOL1"] = dr["COH_ADD_BOL1"];                        
                        lstRow["COH_ADD_BOL2"] = dr["COH_ADD_BOL2"];

                        // The break comes before Rows.Add, so a caller-supplied row is filled but
                        // never added to the table.
                        if (argChristRow != null)
                        {
                            break;
                        }
                        else
                        {
                            christData.Tables["CHRIST_ORGANIZATION_HISTORY"].Rows.Add(lstRow);
                        }
                    }
                    // The commit runs only after the reader has been read to the end or left by
                    // the break.
                    dbTran.Commit();

                    //Reader Close
                    if(dr.IsClosed == false)
                    {
                        // The reader is closed after the commit, and only when it is still open.
                        dr.Close();  
                        dr.Dispose();
                        dr = null;
                    }
                }
                catch (Exception ex)
                {
                    dbTran.Rollback();
                    // Rethrown after the rollback. The outer catch then wraps it again with the
                    // database-settings message, so query errors also surface under that text.
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (System.Exception ex)
            {
                // Failures from opening the connection, and anything rethrown by the inner block,
                // arrive here. They are wrapped in a message saying the database settings are
                // wrong, with the original message on a new line and the original kept as the
                // inner exception.
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다." + "\n" + ex.Message, ex);
            }
            finally
            {
                //Send Command close
                if (dbCmd != null)
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }

                //DB Close
                if (dbCon != null)
                {
                    // The connection is closed only when it is not already closed, then disposed
                    // in every case.
                    if (dbCon.State != ConnectionState.Closed)
                    {
                        dbCon.Close();
                    }
                    dbCon.Dispose();
                    dbCon = null;
                }
            }
        }

        /// <summary>
        /// Inserts one history row built from argRow and returns the COH_LV_SEQ the database
        /// assigned, or -1 if no value came back. It needs a non-null row with a non-blank
        /// COH_CM_SEQ; otherwise it throws before touching the database.
        /// </summary>
        protected internal int fChrist_Organ_Pop_Insert(DataRow argRow)
        {
            if (argRow == null)
            {
                throw new Exception("등록할 데이터가 없습니다.");
            }
            if (argRow["COH_CM_SEQ"] == null || argRow["COH_CM_SEQ"] == DBNull.Value
                || string.IsNullOrWhiteSpace(argRow["COH_CM_SEQ"].ToString()))
            {
                throw new Exception("등록할 인덱스키가 없습니다.");
            }

            int curNewIdx = -1;

            //    '***** INSERT SQL문작성 시작 *****'
            string strInsertHdr = " INSERT INTO CHRIST_ORGANIZATION_HISTORY    ";
            string strInsertValueHdr = " VALUES ";
            // RETURNING makes the INSERT yield the new COH_LV_SEQ as a single value, which
            // ExecuteScalar reads.
            string strInsertValueTail = " RETURNING COH_LV_SEQ  ";
            // strBld is the separator written before each column and each value. It is two spaces
            // for the first pair, then " , " from the second pair on, which keeps the column list
            // and the value list in step.
            string strBld = "  ";
            bool hasAcceptYear = false;

            StringBuilder strInsertTopBdr = new StringBuilder();
            StringBuilder strInsertValBdr = new StringBuilder();

            //    '***** 컬럼과 값을 배열화 시작 *****'
            //1. COH_LV_SEQ
            strInsertTopBdr.Append(strBld + "COH_LV_SEQ");
            // The level number is computed in SQL as that member's highest COH_LV_SEQ plus one, or
            // 1 when the member has no rows yet; MAX over no rows is NULL, and COALESCE replaces
            // it with 1. A member holding levels 1, 2 and 4 gets 5. The subquery does not filter
            // on COH_DELETED, so soft-deleted levels still count and are not reused.
            strInsertValBdr.Append(string.Format(" ( SELECT COALESCE( (MAX(COH_LV_SEQ) + 1), {0} ) FROM CHRIST_ORGANIZATION_HISTORY ", (int)1));
            strInsertValBdr.Append("  WHERE  ( COH_CM_SEQ = @COH_CM_SEQ ) )");
            strBld = " , ";            
            
            //2. COH_ACCEPT_YEAR
            strInsertTopBdr.Append(strBld + "COH_ACCEPT_YEAR");
            // A null or empty accept year is written as a literal null. The flag makes sure
            // @COH_ACCEPT_YEAR is bound only when the SQL actually uses it.
            if (argRow["COH_ACCEPT_YEAR"] == DBNull.Value || argRow["COH_ACCEPT_YEAR"] == null || string.IsNullOrEmpty(argRow["COH_ACCEPT_YEAR"].ToString()))
            {
                strInsertValBdr.Append(string.Format("{0}" + "null", strBld));
            }
            else
            {
                strInsertValBdr.Append(string.Format("{0}" + "@COH_ACCEPT_YEAR", strBld));
                hasAcceptYear = true;
            }

            //3. COH_ACCEPT_DATE
            strInsertTopBdr.Append(strBld + "COH_ACCEPT_DATE");
            // These CommUtility helpers take the row value and the current separator, and their
            // result is appended as this column's entry in the value list.
            strInsertValBdr.Append(CommUtility.fDataDbDateToSqlValue(argRow["COH_ACCEPT_DATE"], strBld));

            //4. COH_CM_SEQ
            strInsertTopBdr.Append(strBld + "COH_CM_SEQ");
            strInsertValBdr.Append(CommUtility.fDataDbIntToSqlValue(argRow["COH_CM_SEQ"], strBld));

            //5. COH_CM_NAME
            strInsertTopBdr.Append(strBld + "COH_CM_NAME");
            // Text columns use named parameters. They are bound from the fixed name list further
            // down, which must stay in step with these twelve placeholders.
            strInsertValBdr.Append(strBld + "@COH_CM_NAME");

            //6. COH_TYPE
            strInsertTopBdr.Append(strBld + "COH_TYPE");
            strInsertValBdr.Append(CommUtility.fDataDbIntToSqlValue(argRow["COH_TYPE"], strBld));

            //7. COH_TYPE_NAME
            strInsertTopBdr.Append(strBld + "COH_TYPE_NAME");
            strInsertValBdr.Append(strBld + "@COH_TYPE_NAME");

            //8. COH_ORGANIZATION_ID
            strInsertTopBdr.Append(strBld + "COH_ORGANIZATION_ID");
            strInsertValBdr.Append(CommUtility.fDataDbIntToSqlValue(argRow["COH_ORGANIZATION_ID"], strBld));

            //9. COH_ORGANIZATION_NAME
            strInsertTopBdr.Append(strBld + "COH_ORGANIZATION_NAME");
            strInsertValBdr.Append(strBld + "@COH_ORGANIZATION_NAME");

            //10. COH_POSITION_ID
            strInsertTopBdr.Append(strBld + "COH_POSITION_ID");
            strInsertValBdr.Append(CommUtility.fDataDbIntToSqlValue(argRow["COH_POSITION_ID"], strBld));

            //11. COH_POSITION_NAME
            strInsertTopBdr.Append(strBld + "COH_POSITION_NAME");
            strInsertValBdr.Append(strBld + "@COH_POSITION_NAME");

            //12. COH_SORT_NO
            strInsertTopBdr.Append(strBld + "COH_SORT_NO");
            strInsertValBdr.Append(CommUtility.fDataDbIntToSqlValue(argRow["COH_SORT_NO"], strBld));

            //13. COH_REGISTER_DATETIME
            if (!CommUtility.fDataDbNullToEmpty(argRow["COH_REGISTER_DATETIME"]))
            {
                strInsertTopBdr.Append(strBld + "COH_REGISTER_DATETIME");
                strInsertValBdr.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["COH_REGISTER_DATETIME"], strBld));
            }

            //14. COH_MODY_DATETIME
            if (!CommUtility.fDataDbNullToEmpty(argRow["COH_MODY_DATETIME"]))
            {
                strInsertTopBdr.Append(strBld + "COH_MODY_DATETIME");
                strInsertValBdr.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["COH_MODY_DATETIME"], strBld));
            }

            //15. COH_REG_CM_SEQ
            strInsertTopBdr.Append(strBld + "COH_REG_CM_SEQ");
            strInsertValBdr.Append(CommUtility.fDataDbIntToSqlValue(argRow["COH_REG_CM_SEQ"], strBld));

            //16. COH_REG_ADMIN_SEQ
            strInsertTopBdr.Append(strBld + "COH_REG_ADMIN_SEQ");
            strInsertValBdr.Append(CommUtility.fDataDbIntToSqlValue(argRow["COH_REG_ADMIN_SEQ"], strBld));

            //17. COH_MOD_CM_SEQ
            strInsertTopBdr.Append(strBld + "COH_MOD_CM_SEQ");
            strInsertValBdr.Append(CommUtility.fDataDbIntToSqlValue(argRow["COH_MOD_CM_SEQ"], strBld));

            //18. COH_MOD_ADMIN_SEQ
            strInsertTopBdr.Append(strBld + "COH_MOD_ADMIN_SEQ");
            strInsertValBdr.Append(CommUtility.fDataDbIntToSqlValue(argRow["COH_MOD_ADMIN_SEQ"], strBld));

            //19. COH_DELETED
            if (!CommUtility.fDataDbNullToEmpty(argRow["COH_DELETED"]))
            {
                strInsertTopBdr.Append(strBld + "COH_DELETED");
                strInsertValBdr.Append(CommUtility.fDataDbBoolToSqlValue(argRow["COH_DELETED"], strBld));
            }
            
            //20. COH_CM_GENDER
            strInsertTopBdr.Append(strBld + "COH_CM_GENDER");
            strInsertValBdr.Append(strBld + "@COH_CM_GENDER");

            //21. COH_CM_BIRTHDAY
            strInsertTopBdr.Append(strBld + "COH_CM_BIRTHDAY");
            strInsertValBdr.Append(CommUtility.fDataDbDateToSqlValue(argRow["COH_CM_BIRTHDAY"], strBld));

            //22. COH_CM_HP
            strInsertTopBdr.Append(strBld + "COH_CM_HP");
            strInsertValBdr.Append(strBld + "@COH_CM_HP");

            //23. COH_CM_GRADE
            strInsertTopBdr.Append(strBld + "COH_CM_GRADE");
            strInsertValBdr.Append(strBld + "@COH_CM_GRADE");

            //24. COH_CM_DUTY
            strInsertTopBdr.Append(strBld + "COH_CM_DUTY");
            strInsertValBdr.Append(strBld + "@COH_CM_DUTY");

            //25. COH_CM_POSITION
            strInsertTopBdr.Append(strBld + "COH_CM_POSITION");
            strInsertValBdr.Append(strBld + "@COH_CM_POSITION");

            //26. COH_CM_HOLD
            strInsertTopBdr.Append(strBld + "COH_CM_HOLD");
            strInsertValBdr.Append(strBld + "@COH_CM_HOLD");

            //27. COH_CM_HOLD_SEQ
            strInsertTopBdr.Append(strBld + "COH_CM_HOLD_SEQ");
            strInsertValBdr.Append(CommUtility.fDataDbIntToSqlValue(argRow["COH_CM_HOLD_SEQ"], strBld));

            //28. COH_CM_ADDRESS
            strInsertTopBdr.Append(strBld + "COH_CM_ADDRESS");
            strInsertValBdr.Append(strBld + "@COH_CM_ADDRESS");

            //29. COH_COMMENT
            strInsertTopBdr.Append(strBld + "COH_COMMENT");
            strInsertValBdr.Append(strBld + "@COH_COMMENT");
            
            //----------------------------- 
            //DB Open
            FbConnection dbCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand dbCmd = dbCon.CreateCommand();
            dbCmd.CommandType = CommandType.Text;
            // The final text has the shape INSERT INTO CHRIST_ORGANIZATION_HISTORY (columns)
            // VALUES (values) RETURNING COH_LV_SEQ. The COH_ADD_* columns that the select reads
            // are not written here.
            dbCmd.CommandText = string.Format("{0} ({1}) {2} ({3}) {4}", strInsertHdr, strInsertTopBdr.ToString(), strInsertValueHdr, strInsertValBdr.ToString(), strInsertValueTail);
            // @COH_CM_SEQ feeds only the level subquery; the COH_CM_SEQ column value itself comes
            // from the helper text built above.
            dbCmd.Parameters.AddWithValue("@COH_CM_SEQ", argRow["COH_CM_SEQ"].ToString().Trim().Replace("'", ""));
            foreach (string strCol in new string[] { "COH_CM_NAME", "COH_TYPE_NAME", "COH_ORGANIZATION_NAME", "COH_POSITION_NAME", "COH_CM_GENDER", "COH_CM_HP", "COH_CM_GRADE", "COH_CM_DUTY", "COH_CM_POSITION", "COH_CM_HOLD", "COH_CM_ADDRESS", "COH_COMMENT" })
            {
                // Each of the twelve names must be a column of argRow, or the indexer throws. A
                // DataRow returns DBNull.Value rather than null for an empty field, so the ??
                // fallback normally leaves the value unchanged.
                dbCmd.Parameters.AddWithValue("@" + strCol, argRow[strCol] ?? DBNull.Value);
            }
            if (hasAcceptYear)
            {
                // Bound only when the value list used the placeholder rather than a literal null.
                dbCmd.Parameters.AddWithValue("@COH_ACCEPT_YEAR", argRow["COH_ACCEPT_YEAR"].ToString());
            }

            try
            {
                //DB Open
                CommUtility.fOpen_mSystem_DbConnect(dbCon, dbConDataHelper.databaseServerType);

                //SQL Insert
                FbTransaction dbTran = dbCon.BeginTransaction();
                dbCmd.Transaction = dbTran;
                try
                {
                    //Return
                    object objRtn = dbCmd.ExecuteScalar();
                    // When no value comes back, the result stays at -1.
                    if (objRtn != null)
                    { curNewIdx = (int)objRtn; }

                    dbTran.Commit();
                }
                catch (Exception ex)
                {
                    dbTran.Rollback();
                    // Rolls back, then rethrows; the outer catch adds the database-settings
                    // message on top.
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다." + "\n" + ex.Message, ex);
            }
            finally
            {
                //Send Command close
                if (dbCmd != null)
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }

                //DB Close
                if (dbCon != null)
                {
                    if (dbCon.State != ConnectionState.Closed)
                    {
                        dbCon.Close();
                    }
                    dbCon.Dispose();
                    dbCon = null;
                }
            }

            // The value returned is the level number produced by the MAX+1 subquery, which callers
            // can pair with COH_CM_SEQ to address the new row.
            return curNewIdx;

        }

        protected internal int fChrist_Organ_Pop_Update(DataRow argRow)
        {
            return -1;
        }

        /// <summary>
        /// When argIsPDelete is true, the row matching both the member and the level is removed.
        /// When it is false, COH_DELETED is set to 1, and the select's COH_DELETED = 0 filter then
        /// hides the row. Returns the affected row count from ExecuteNonQuery, which is 0 when no
        /// row matches.
        /// </summary>
        protected internal int fChrist_Organ_Pop_Delete(Int64 argCM_SEQ, int argCOH_LV, bool argIsPDelete)
        {
            int effCnt = -1;
            FbConnection dbCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand dbCmd = dbCon.CreateCommand();
            dbCmd.CommandType = CommandType.Text;
            if(argIsPDelete)
            {
                // Physical delete: the row is gone. Its level number can come back from the
                // insert's MAX+1 only if it was the member's highest level.
                dbCmd.CommandText = string.Format("DELETE FROM CHRIST_ORGANIZATION_HISTORY WHERE (COH_CM_SEQ = {0} AND COH_LV_SEQ = {1})"
                    , argCM_SEQ.ToString()
                    , argCOH_LV.ToString()
                    );
            }
            else
            {
                // Soft delete: the row and its level number stay in the table, so the insert's
                // MAX+1 still counts it.
                dbCmd.CommandText = string.Format("UPDATE CHRIST_ORGANIZATION_HISTORY SET COH_DELETED = 1 where (COH_CM_SEQ = {0} AND COH_LV_SEQ = {1})"
                    , argCM_SEQ.ToString()
                    , argCOH_LV.ToString()
                    );
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(dbCon, dbConDataHelper.databaseServerType);

                //SQL Delete
                FbTransaction dbTran = dbCon.BeginTransaction();
                dbCmd.Transaction = dbTran;
                try
                {
                    //Delete Command Excute
                    effCnt = dbCmd.ExecuteNonQuery();

                    dbTran.Commit();
                }
                catch (Exception ex)
                {
                    dbTran.Rollback();
                    
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Failures are wrapped in a message asking the user to try the delete again, with
                // the original message appended and kept as the inner exception.
                throw new Exception("삭제에 실패하였습니다. 다시 시도 하여 주세요" + "\n" + ex.Message, ex);
            }
            finally
            {
                //Send Command close
                dbCmd.Dispose();
                dbCmd = null;

                //DB 닫기
                dbCon.Close();
                // Both the command and the connection are assigned before the try, so they are
                // non-null here and are disposed without a check.
                dbCon.Dispose();
                dbCon = null;
            }

            return effCnt;
        }

    }
}
