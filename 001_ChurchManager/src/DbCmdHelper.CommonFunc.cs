/*
 * Holds part of DbCmdHelper: Firebird queries and updates, plus helpers that reshape the in-memory
 * CHRIST_CODE table for combo boxes. Every database method follows the same pattern. It takes a
 * connection from dbConDataHelper and opens it through CommUtility. It runs its commands in one
 * transaction, rolls back and rethrows with a wrapped message on any error, and disposes the
 * command and connection in finally. The code-table helpers only filter, copy and decorate rows.
 * They never touch the database. Link-user settings are read from and written to one CODE_DEFINE
 * row as binary-serialized bytes. The select creates that row when it is missing, and the update
 * depends on that row. Message-list entries are built in the shape of
 * message_list_DataTable_Template and then handed to message_list_insert.
 */
using ChurchManager.Library;
using DevExpress.Xpf.Editors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using FirebirdSql.Data.FirebirdClient;
using System.Data;
using System.Windows;
using Microsoft.Win32;
using System.IO;
using ChurchManager.Message;
using DevExpress.Xpf.Core;
using System.Security.Principal;
using DevExpress.Utils;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Layout.Core;
using DevExpress.Data;

//==========================================================================================================
namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// 조직 - 직분 순서 정리
        /// </summary>
        protected internal int fOrg_PositionData_SortUpdate(DataRow argDtUp, DataRow argDtDown)
        {
            // Both rows are needed because the method swaps their OMP_SORT_NO values. A single row
            // has nothing to swap with.
            if (argDtUp == null || argDtDown == null)
            {
                throw new Exception("순서를 변경할수 없습니다.");
            }

            int rc = 0;
            int sortUp, sortDown;
            // The casts throw if a sort number is DBNull or not an int, and that happens before
            // any connection is opened.
            sortUp = (int)argDtUp["OMP_SORT_NO"];
            sortDown = (int)argDtDown["OMP_SORT_NO"];

            // Both updates run on this one connection so that they can share a single transaction.
            FbConnection dbWork = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd1 = dbWork.CreateCommand();
            cmd1.CommandType = CommandType.Text;
            FbCommand cmd2 = dbWork.CreateCommand();
            cmd2.CommandType = CommandType.Text;

            // One timestamp string is captured up front, so both rows get the same modification
            // time.
            string strDBTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The up row receives the down row's number and the down row receives the up row's.
            // For example, sorts 3 and 4 become 4 and 3.
            cmd1.CommandText = " update ORGANIZATION_POSITION set OMP_SORT_NO = @OMP_SORT_NO, OMP_MODY_DATETIME = @OMP_MODY_DATETIME where (OMP_SEQ = @OMP_SEQ) ";
            cmd1.Parameters.AddWithValue("@OMP_SORT_NO", sortDown);
            cmd1.Parameters.AddWithValue("@OMP_MODY_DATETIME", strDBTime);
            cmd1.Parameters.AddWithValue("@OMP_SEQ", argDtUp["OMP_SEQ"]);
            cmd2.CommandText = " update ORGANIZATION_POSITION set OMP_SORT_NO = @OMP_SORT_NO, OMP_MODY_DATETIME = @OMP_MODY_DATETIME where (OMP_SEQ = @OMP_SEQ) ";
            cmd2.Parameters.AddWithValue("@OMP_SORT_NO", sortUp);
            cmd2.Parameters.AddWithValue("@OMP_MODY_DATETIME", strDBTime);
            cmd2.Parameters.AddWithValue("@OMP_SEQ", argDtDown["OMP_SEQ"]);
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(dbWork, dbConDataHelper.databaseServerType);
                FbTransaction tran = dbWork.BeginTransaction();
                cmd1.Transaction = tran;
                cmd2.Transaction = tran;

                try
                {
                    // An update that touches zero rows means that OMP_SEQ no longer exists. The
                    // throw triggers a rollback, so neither row is left half-swapped.
                    rc = cmd1.ExecuteNonQuery();
                    if (rc == 0)
                    {
                        throw new System.Exception("Update1에 실패하였습니다.");
                    }
                    rc = cmd2.ExecuteNonQuery();
                    if (rc == 0)
                    {
                        throw new System.Exception("Update2에 실패하였습니다.");
                    }

                    tran.Commit();
                    // The caller's DataRows are updated only after the commit. If anything fails,
                    // the in-memory order still matches the database.
                    argDtUp["OMP_SORT_NO"] = sortDown;
                    argDtDown["OMP_SORT_NO"] = sortUp;
                }
                catch (Exception excUpdate1)
                {
                    tran.Rollback();
                    // The exception is rethrown after rollback so that the outer catch can prefix
                    // the user-facing retry message.
                    throw new System.Exception(excUpdate1.Message, excUpdate1);
                }
            }
            catch (Exception ex)
            {
                throw new System.Exception("순서변경에 실패하였습니다. 다시 시도하여 주세요\n" + ex.Message, ex);
            }
            finally
            {
                cmd1.Dispose();
                cmd1 = null;
                cmd2.Dispose();
                cmd2 = null;
                dbWork.Close();
                dbWork.Dispose();
                dbWork = null;
            }
            // rc is the affected-row count of the second update. It can only be non-zero here,
            // because every zero count throws.
            return rc;
        } //..

        /// <summary>
        /// [TB:지역번호] - 주소 입력시 팝업
        /// </summary>
        protected internal void fChrist_AddressZip_Pop_Select(DsAddressZipCode argpAddress, ArrayList argASearchAddress)
        {
            // Builds a zip-code search that ORs one CONTAINING test per non-blank search term. It
            // then appends every matching row to the caller's ZIPCODE_KOR table.
            StringBuilder strQry = new StringBuilder();
            strQry.Append(" SELECT ZIPCODE, SIDO, GUGUN, DONG, RI, ADDRESS  ");
            strQry.Append(" FROM ZIPCODE_KOR ");

            string strOR = "";
            string strAND = "";
            string strWhere = " WHERE ";
            int i;
            Dictionary<string, object> addressParams = new Dictionary<string, object>();

            if (argASearchAddress != null && argASearchAddress.Count > 0)
            {
                strOR = "";
                strAND = "";
                // Blank entries are skipped, but parameter names keep the list index. For the
                // terms ["Main", "", "Park"], the clause is ( ADDRESS CONTAINING @ADDRESS0 OR
                // ADDRESS CONTAINING @ADDRESS2 ). A null entry throws at ToString.
                for (i = 0; i < argASearchAddress.Count; i++)
                {
                    if (!string.IsNullOrWhiteSpace(argASearchAddress[i].ToString()))
                    {
                        string paramName = "@ADDRESS" + i.ToString();
                        // strOR is empty for the first kept term and " OR " afterwards, so no
                        // leading OR is produced.
                        strAND += string.Format("{0}  ADDRESS CONTAINING {1} ", strOR, paramName);
                        // Each term is trimmed and stripped of single quotes before it is bound as
                        // a parameter value.
                        addressParams[paramName] = argASearchAddress[i].ToString().Trim().Replace("'", "");
                        strOR = " OR ";
                    }
                }

                // When every term is blank or the list is empty, no WHERE clause is added and the
                // whole table is returned.
                if (!string.IsNullOrWhiteSpace(strAND))
                {
                    strQry.Append(string.Format("{0} ( {1} )", strWhere, strAND));
                    strWhere = "";
                }
            }

            // Rows are returned with the highest zip code first.
            strQry.Append(" ORDER BY  ZIPCODE DESC ");


            //--db 접속--------------------------------------
            FbConnection db = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = db.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = strQry.ToString();
            foreach (KeyValuePair<string, object> addressParam in addressParams)
            {
                cmd.Parameters.AddWithValue(addressParam.Key, addressParam.Value);
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(db, dbConDataHelper.databaseServerType);
                // Even this read-only query runs inside a transaction, which is committed after
                // all rows are read.
                FbTransaction tran = db.BeginTransaction();
                cmd.Transaction = tran;

                try
                {
                    FbDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        // Rows are appended to the caller's dataset, and existing rows are not
                        // cleared. Repeated calls accumulate results.
                        DataRow Row = argpAddress.Tables["ZIPCODE_KOR"].NewRow();
                        Row["ZIPCODE"] = rdr["ZIPCODE"];         // 우편번호
                        Row["SIDO"] = rdr["SIDO"];               // 시/도
                        Row["GUGUN"] = rdr["GUGUN"];             // 구/군
                        Row["DONG"] = rdr["DONG"];               // 동
                        Row["RI"] = rdr["RI"];                   // 리
                        Row["ADDRESS"] = rdr["ADDRESS"];         // 주소

                        string strFirstZip = "";
                        string strLastZip = "";
                        // The display columns are filled only for a non-blank zip code. Otherwise
                        // they stay at their defaults.
                        if (!string.IsNullOrWhiteSpace(rdr["ZIPCODE"].ToString()))
                        {
                            string strZip = rdr["ZIPCODE"].ToString();
                            int zipcode_length = strZip.Length;
                            // Only codes of six or more characters are split as 3+3 characters,
                            // and any characters beyond six are ignored. "123456" gives "123",
                            // "456" and "123-456". A five-character code leaves both parts empty,
                            // so GRID_ZIP becomes "-".
                            if (zipcode_length >= 6)
                            {
                                strFirstZip = strZip.Substring(0, 3);
                                strLastZip = strZip.Substring(3, 3);
                            }
                            Row["GRID_ZIP_F"] = strFirstZip;         // 우편번호
                            Row["GRID_ZIP_L"] = strLastZip;         // 우편번호
                            Row["GRID_ZIP"] = strFirstZip + "-" + strLastZip;         // 우편번호
                        }

                        argpAddress.Tables["ZIPCODE_KOR"].Rows.Add(Row);
                    }
                    tran.Commit();

                    // The reader is closed after the commit, and only if it is still open.
                    if (!rdr.IsClosed)
                    {
                        rdr.Close();
                        rdr.Dispose();
                        rdr = null;
                    }
                }
                catch (Exception excWork)
                {
                    tran.Rollback();
                    throw new Exception(excWork.Message, excWork);
                }
            }
            catch (Exception exc)
            {
                // Any failure, including a query error, reaches the caller wrapped with the
                // database-settings message.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + exc.Message, exc);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                if (db != null)
                {
                    if (db.State != ConnectionState.Closed)
                    {
                        db.Close();
                    }

                    db.Dispose();
                    db = null;
                }
            }
        } //..

        /// <summary>
        /// Returns the CHRIST_CODE rows of one definition code, ordered by CD_SORT_NO. They come as
        /// a view over a detached copy, so edits do not reach the shared dataset.
        /// </summary>
        public DataView fInitComboCodeNewTable(DsBRANOVAN argdsBranovan, int argDefineCode, bool argSelectValue, string argSelectTextValue)
        {
            DataView newData = new DataView(argdsBranovan.Tables["CHRIST_CODE"], string.Format("CD_CDD_FK={0}", argDefineCode), "CD_SORT_NO ASC", DataViewRowState.CurrentRows);
            // ToTable copies the filtered rows, which lets a placeholder row be inserted without
            // changing the source table.
            DataTable dtRet = newData.ToTable();

            // The optional placeholder goes at index 0. Its CD_SEQ is -9 and its code and value
            // are empty, so callers can tell it from real codes.
            if (argSelectValue)
            {
                //임시 행을 추가한다. //new empty row 
                DataRow row = dtRet.NewRow();
                row["CD_SEQ"] = -9;
                row["CD_CODE"] = "";
                row["CD_CDD_FK"] = argDefineCode;
                // A null prompt falls back to the built-in default text. An empty string is used
                // as given.
                if (argSelectTextValue == null)
                {
                    row["CD_TEXT"] = "선택하세요";
                }
                else
                {
                    row["CD_TEXT"] = argSelectTextValue;
                }
                row["CD_VALUE"] = "";
                row["CD_SORT_NO"] = 0;
                row["CD_USED"] = true;
                row["CD_DELETED"] = false;
                row["CD_REG_TIMESTAMP"] = DateTime.Now;
                row["CD_MODY_TIMESTAMP"] = DateTime.Now;
                dtRet.Rows.InsertAt(row, 0);
            }

            return dtRet.DefaultView;
        } //..

        /// <summary>
        /// Convenience overload with no leading title row and with parent rows removed.
        /// </summary>
        public DsBRANOVAN.MINI_CHRIST_CODEDataTable fInitComboCodeNewMiniTable(DsBRANOVAN argdsBranovan, int argDefineCode)
        {
            return fInitComboCodeNewMiniTable(argdsBranovan, argDefineCode, false, null, true);
        } //..

        /// <summary>
        /// Overload that keeps the parent-removal default of true.
        /// </summary>
        public DsBRANOVAN.MINI_CHRIST_CODEDataTable fInitComboCodeNewMiniTable(DsBRANOVAN argdsBranovan, int argDefineCode, bool argIsFastTitle, string argFastTitle)
        {
            return fInitComboCodeNewMiniTable(argdsBranovan, argDefineCode, argIsFastTitle, argFastTitle, true);
        } //..

        /// <summary>
        /// Builds a MINI_CHRIST_CODE table for one definition code. Each row carries its full path
        /// of up to three levels, in text, code and seq form, found through CD_PARENT_CD_SEQ.
        /// Parents are looked up only among rows of the same definition code. When argCutParentSub
        /// is true, any depth-1 or depth-2 row that has children is dropped afterwards, leaving
        /// only leaves.
        /// </summary>
        public DsBRANOVAN.MINI_CHRIST_CODEDataTable fInitComboCodeNewMiniTable(DsBRANOVAN argdsBranovan, int argDefineCode, bool argIsFastTitle, string argFastTitle, bool argCutParentSub)
        {
            DataView newData = new DataView(argdsBranovan.Tables["CHRIST_CODE"], string.Format("CD_CDD_FK={0}", argDefineCode), "CD_SORT_NO ASC", DataViewRowState.CurrentRows);
            DataTable dtRet = newData.ToTable();

            DsBRANOVAN.MINI_CHRIST_CODEDataTable dtMini = new DsBRANOVAN.MINI_CHRIST_CODEDataTable();

            //임시 행을 추가한다. //new empty row 
            if (argIsFastTitle)
            {
                string FastTitle = "전체";

                // The title is trimmed and stripped of single quotes. When the result is blank,
                // the default title is kept.
                if (argFastTitle != null && !string.IsNullOrWhiteSpace(argFastTitle.Trim().Replace("'", "")))
                {
                    FastTitle = argFastTitle.Trim().Replace("'", "");
                }

                // The title row has a null CD_SEQ and a blank parent. Because of this, the later
                // parent check never removes it and never matches it as anyone's parent.
                DataRow row = dtMini.NewRow();
                row["CD_SEQ"] = System.DBNull.Value;
                row["CD_CODE"] = System.DBNull.Value;
                row["CD_CDD_FK"] = System.DBNull.Value;
                row["CD_TEXT"] = FastTitle;
                row["CD_VALUE"] = "";
                row["CD_SORT_NO"] = 0;
                row["CD_PARENT_CD_SEQ"] = System.DBNull.Value;
                row["CD_TREE_DEPTH"] = 1;
                row["CD_USING_YEAR"] = System.DBNull.Value;
                row["EXT_CD_F_TEXT"] = FastTitle;
                row["EXT_CD_P_1TEXT"] = System.DBNull.Value;
                row["EXT_CD_P_2TEXT"] = System.DBNull.Value;
                row["EXT_CD_P_3TEXT"] = System.DBNull.Value;
                row["EXT_CD_P_1CODE"] = System.DBNull.Value;
                row["EXT_CD_P_2CODE"] = System.DBNull.Value;
                row["EXT_CD_P_3CODE"] = System.DBNull.Value;
                row["EXT_CD_P_1SEQ"] = System.DBNull.Value;
                row["EXT_CD_P_2SEQ"] = System.DBNull.Value;
                row["EXT_CD_P_3SEQ"] = System.DBNull.Value;

                dtMini.Rows.Add(row);
            }

            foreach (DataRowView drvData in dtRet.DefaultView)
            {
                // A blank CD_TREE_DEPTH counts as depth 1. A non-numeric value makes int.Parse
                // throw a FormatException.
                int nDep = 1;
                if (!string.IsNullOrWhiteSpace(drvData["CD_TREE_DEPTH"].ToString()))
                {
                    nDep = int.Parse(drvData["CD_TREE_DEPTH"].ToString());
                }

                DataRow row = dtMini.NewRow();
                row["CD_SEQ"] = drvData["CD_SEQ"];
                row["CD_CODE"] = drvData["CD_CODE"];
                row["CD_CDD_FK"] = drvData["CD_CDD_FK"];
                row["CD_TEXT"] = drvData["CD_TEXT"];
                row["CD_VALUE"] = drvData["CD_VALUE"];
                row["CD_SORT_NO"] = drvData["CD_SORT_NO"];
                row["CD_PARENT_CD_SEQ"] = drvData["CD_PARENT_CD_SEQ"];
                row["CD_TREE_DEPTH"] = drvData["CD_TREE_DEPTH"];
                row["CD_USING_YEAR"] = drvData["CD_USING_YEAR"];

                if (nDep == 1)
                {
                    // A depth-1 row is its own first path level, so EXT_CD_F_TEXT is just its
                    // text.
                    row["EXT_CD_F_TEXT"] = drvData["CD_TEXT"];
                    row["EXT_CD_P_1TEXT"] = drvData["CD_TEXT"];
                    row["EXT_CD_P_2TEXT"] = System.DBNull.Value;
                    row["EXT_CD_P_3TEXT"] = System.DBNull.Value;
                    row["EXT_CD_P_1CODE"] = drvData["CD_CODE"];
                    row["EXT_CD_P_2CODE"] = System.DBNull.Value;
                    row["EXT_CD_P_3CODE"] = System.DBNull.Value;
                    row["EXT_CD_P_1SEQ"] = drvData["CD_SEQ"];
                    row["EXT_CD_P_2SEQ"] = System.DBNull.Value;
                    row["EXT_CD_P_3SEQ"] = System.DBNull.Value;
                }
                else if (nDep == 2)
                {
                    // The parent seq is compared as a quoted string in the row filter, and only
                    // the first match is used.
                    DataView ParentData = new DataView(dtRet, string.Format("CD_SEQ = '{0}'", drvData["CD_PARENT_CD_SEQ"].ToString()), "", DataViewRowState.CurrentRows);
                    if (ParentData == null || ParentData.Count == 0)
                    {
                        // A missing parent ends the whole loop, not just this row. Rows after it
                        // in sort order are never added to dtMini.
                        break;
                    }

                    // For a parent "A" and a child "B", the full text is "A>B".
                    row["EXT_CD_F_TEXT"] = ParentData[0]["CD_TEXT"].ToString() + ">" + drvData["CD_TEXT"].ToString();
                    row["EXT_CD_P_1TEXT"] = ParentData[0]["CD_TEXT"];
                    row["EXT_CD_P_2TEXT"] = drvData["CD_TEXT"];
                    row["EXT_CD_P_3TEXT"] = System.DBNull.Value;
                    row["EXT_CD_P_1CODE"] = ParentData[0]["CD_CODE"];
                    row["EXT_CD_P_2CODE"] = drvData["CD_CODE"];
                    row["EXT_CD_P_3CODE"] = System.DBNull.Value;
                    row["EXT_CD_P_1SEQ"] = ParentData[0]["CD_SEQ"];
                    row["EXT_CD_P_2SEQ"] = drvData["CD_SEQ"];
                    row["EXT_CD_P_3SEQ"] = System.DBNull.Value;
                }
                else if (nDep == 3)
                {
                    DataView ParentData = new DataView(dtRet, string.Format("CD_SEQ = '{0}'", drvData["CD_PARENT_CD_SEQ"].ToString()), "", DataViewRowState.CurrentRows);
                    if (ParentData == null || ParentData.Count == 0)
                    {
                        break;
                    }

                    // For depth 3, the grandparent is found through the parent's own
                    // CD_PARENT_CD_SEQ. With grandparent "A", parent "B" and child "C", the full
                    // text is "A>B>C".
                    DataView ParentData0 = new DataView(dtRet, string.Format("CD_SEQ = '{0}'", ParentData[0]["CD_PARENT_CD_SEQ"].ToString()), "", DataViewRowState.CurrentRows);
                    if (ParentData0 == null || ParentData0.Count == 0)
                    {
                        break;
                    }

                    row["EXT_CD_F_TEXT"] = ParentData0[0]["CD_TEXT"].ToString() + ">" + ParentData[0]["CD_TEXT"].ToString() + ">" + drvData["CD_TEXT"].ToString();
                    row["EXT_CD_P_1TEXT"] = ParentData0[0]["CD_TEXT"];
                    row["EXT_CD_P_2TEXT"] = ParentData[0]["CD_TEXT"];
                    row["EXT_CD_P_3TEXT"] = drvData["CD_TEXT"];
                    row["EXT_CD_P_1CODE"] = ParentData0[0]["CD_CODE"];
                    row["EXT_CD_P_2CODE"] = ParentData[0]["CD_CODE"];
                    row["EXT_CD_P_3CODE"] = drvData["CD_CODE"];
                    row["EXT_CD_P_1SEQ"] = ParentData0[0]["CD_SEQ"];
                    row["EXT_CD_P_2SEQ"] = ParentData[0]["CD_SEQ"];
                    row["EXT_CD_P_3SEQ"] = drvData["CD_SEQ"];
                }
                else
                {
                    // A depth above 3, or below 1, also ends the loop. Rows already added are
                    // kept.
                    break;
                }
                dtMini.Rows.Add(row);

            } ////

            // When parent removal is off, the table also keeps depth-1 and depth-2 rows that have
            // children.
            if (!argCutParentSub)
            {
                return dtMini;
            }

            //-----------------------------------------------------

            for (int i = 1; i < 3; i++)
            {
                DataView parentChk = new DataView(dtMini, "CD_TREE_DEPTH=" + i.ToString(), "CD_TREE_DEPTH ASC", DataViewRowState.CurrentRows);
                foreach (DataRowView drvPar in parentChk)
                {
                    for (int j = 0; j < dtMini.Rows.Count; j++)
                    {
                        // Rows with a null, DBNull or blank parent, such as the title row and
                        // depth-1 rows, are never treated as children.
                        if (dtMini.Rows[j]["CD_PARENT_CD_SEQ"] != null && dtMini.Rows[j]["CD_PARENT_CD_SEQ"] != DBNull.Value
                                && !string.IsNullOrWhiteSpace(dtMini.Rows[j]["CD_PARENT_CD_SEQ"].ToString().Trim()))
                        {
                            if (drvPar["CD_SEQ"].ToString() == dtMini.Rows[j]["CD_PARENT_CD_SEQ"].ToString())
                            {
                                dtMini.Rows.Remove(drvPar.Row);
                                break;
                            }
                        }
                    }
                }
            }
            //-----------------------------------------------------

            return dtMini;
        } //..

        /// <summary>
        /// Binds a combo box to the used (CD_USED = 1) codes of one definition code, ordered by
        /// CD_SORT_NO. A null combo box returns without doing anything.
        /// </summary>
        public  void fInit_ComboCode(ref ComboBox argComboBox, int argDefineCode, string argTextPath, string argValuePath, string argFastIndexText, bool argIsGetFastZeroText)
        {
            if (argComboBox == null)
            {
                return;
            }

            DataView DvRet;
            if (argIsGetFastZeroText)
            {
                // Unlike fInitComboCodeNewTable, this view is built directly over the shared
                // App.dsBranovanSys table and not over a copy. Later changes to that table show up
                // in the combo box.
                DvRet = new DataView(
                                    App.dsBranovanSys.Tables["CHRIST_CODE"],
                                    string.Format("{0} = {1} AND {2} = 1", "CD_CDD_FK", argDefineCode, "CD_USED"),
                                    string.Format("{0}", "CD_SORT_NO ASC"),
                                    DataViewRowState.CurrentRows
                                );
            }
            else
            {
                DvRet = new DataView(
                                    App.dsBranovanSys.Tables["CHRIST_CODE"],
                                    string.Format("{0} = {1} AND {2} = 1", "CD_CDD_FK", argDefineCode, "CD_USED"),
                                    string.Format("{0}", "CD_SORT_NO ASC"),
                                    DataViewRowState.CurrentRows
                                );

            }

            // This writes into the first row of the shared App.dsBranovanSys table, not a copy. Every
            // other view of CHRIST_CODE sees the new text. It throws if the definition code has no
            // used rows.
            if (argFastIndexText != null)
            {
                DvRet[0].Row["CD_TEXT"] = argFastIndexText;
            }

            if (argValuePath != null)
            {
                argComboBox.DisplayMemberPath = argTextPath;
            }
            if (argTextPath != null)
            {
                argComboBox.SelectedValuePath = argValuePath;
            }

            // The live DataView becomes the item source, so its filter and sort keep applying as
            // the underlying table changes.
            argComboBox.ItemsSource = DvRet;
        } //..

        #region 팝빌api 연동 보안정보
        /// <summary>
        /// Link_User 정보 읽어옴
        /// </summary>
        internal Message_Popbill_LinkUser auth_LinkUser_Certi_Select()
        {
            // Reads the link-user settings from the single CODE_DEFINE row keyed
            // LINKHUB2USER4AUTH. If that row does not exist, it creates it first.
            StringBuilder strQry = new StringBuilder();

            strQry.Append(" SELECT CD_ADD_BOB1, CD_ADD_BOB3 ");
            strQry.Append(" FROM CODE_DEFINE WHERE ( CD_CODE = 'LINKHUB2USER4AUTH' ) ");
            object objData = null;
            object bob1Data = null;

            FbConnection db = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cmd = db.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = strQry.ToString();

            FbCommand cmdInsert = db.CreateCommand();
            cmdInsert.CommandType = CommandType.Text;
            // The insert creates the key row with empty binary columns. Without it,
            // auth_LinkUser_Certi_Update would match no row and throw.
            cmdInsert.CommandText = "INSERT INTO CODE_DEFINE (CD_CODE, CD_TEXT, CD_VALUE, CD_COMMENT, CD_USED) VALUES ( 'LINKHUB2USER4AUTH', '0', null, 'LinkUserInfo', 1 ) ";

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(db, dbConDataHelper.databaseServerType);
                FbTransaction tran = db.BeginTransaction();
                cmd.Transaction = tran;
                cmdInsert.Transaction = tran;

                try
                {
                    FbDataReader rdr = cmd.ExecuteReader();
                    if (rdr.Read())
                    {
                        bob1Data = rdr["CD_ADD_BOB1"];
                        objData = rdr["CD_ADD_BOB3"];
                    }
                    else
                    {
                        // The reader is closed before the insert runs on the same connection and
                        // transaction.
                        rdr.Close();
                        cmdInsert.ExecuteNonQuery();
                    }
                    // The commit covers the insert when one was made. On the read-only path it
                    // just ends the transaction.
                    tran.Commit();

                    if (!rdr.IsClosed)
                    {
                        rdr.Close();
                        rdr.Dispose();
                        rdr = null;
                    }
                }
                catch (Exception excWork)
                {
                    tran.Rollback();
                    throw new Exception(excWork.Message, excWork);
                }
            }
            catch (Exception exc)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + exc.Message, exc);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                if (db != null)
                {
                    if (db.State != ConnectionState.Closed)
                    {
                        db.Close();
                    }

                    db.Dispose();
                    db = null;
                }
            }

            // This default object is returned when CD_ADD_BOB3 is null, DBNull or blank. That
            // includes the case where the row was just inserted.
            Message_Popbill_LinkUser rtnValue = new Message_Popbill_LinkUser("<POPBILL_LINK_ID>", "<POPBILL_SECRET_KEY>", "", "", false);

            // The stored bytes are expected to be a byte array produced by
            // auth_LinkUser_Certi_Update's BinaryFormatter serialization. Any other stored type
            // makes the cast throw.
            if (objData != null && objData != DBNull.Value && !string.IsNullOrWhiteSpace(objData.ToString()))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The binder makes deserialization resolve only the expected link-user type, so a
                // payload naming any other type fails.
                bf.Binder = new LinkUserSerializationBinder();
                using (MemoryStream ms = new MemoryStream((byte[])objData))
                {
                    rtnValue = (Message_Popbill_LinkUser)bf.Deserialize(ms);
                }
            } //..
            return rtnValue;
        } //..

        /// <summary>
        /// 저장된 Link_User 정보 역직렬화시 허용 형식 제한
        /// </summary>
        private sealed class LinkUserSerializationBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Matching is by full type name only, and the assembly name is ignored. Any other type
            /// name throws a SerializationException, which ends the deserialization.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type allowedType = typeof(Message_Popbill_LinkUser);
                if (typeName == allowedType.FullName)
                {
                    return allowedType;
                }
                throw new System.Runtime.Serialization.SerializationException("허용되지 않은 형식입니다: " + typeName);
            }
        } //..

        /// <summary>
        /// Link_User 정보  수정        
        /// </summary>
        internal int auth_LinkUser_Certi_Update(Message_Popbill_LinkUser arg_UserInfo)
        {
            // Serializes the settings object with BinaryFormatter and stores the bytes in
            // CD_ADD_BOB3 of the LINKHUB2USER4AUTH row, clearing CD_ADD_BOB1. It returns the
            // affected-row count.
            if (arg_UserInfo == null)
            { 
                throw new System.Exception("데이터가 잘못되었습니다."); 
            }

            byte[] arrByte = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (MemoryStream  fs = new MemoryStream())
            {
                bf.Serialize(fs, arg_UserInfo);
                arrByte = fs.ToArray();
            }

            int nRetValue = -1;
            FbConnection dbWork = this.dbConDataHelper.fGetSqlConnion() as FbConnection;            

            FbCommand cmd = dbWork.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = " UPDATE CODE_DEFINE SET CD_ADD_BOB1 = @CD_ADD_BOB1, CD_ADD_BOB3 = @CD_ADD_BOB3 WHERE ( CD_CODE = 'LINKHUB2USER4AUTH' ) ";
            // Both parameters are typed as binary, so the null value and the byte array bind as
            // blob values.
            cmd.Parameters.Add("@CD_ADD_BOB1", FbDbType.Binary);
            cmd.Parameters.Add("@CD_ADD_BOB3", FbDbType.Binary);
            cmd.Parameters["@CD_ADD_BOB1"].Value = null;
            cmd.Parameters["@CD_ADD_BOB3"].Value = arrByte;

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(dbWork, dbConDataHelper.databaseServerType);
                FbTransaction tran = dbWork.BeginTransaction();
                cmd.Transaction = tran;

                try
                {
                    nRetValue = cmd.ExecuteNonQuery();
                    // Zero affected rows means the key row is missing. It is created by
                    // auth_LinkUser_Certi_Select, so that method must have run at least once
                    // before.
                    if (nRetValue == 0) { throw new System.Exception("수정되지 않았습니다. \n 잠시후에 다시 시도하여 주세요"); }

                    tran.Commit();
                }
                catch (Exception excWork)
                {
                    tran.Rollback();
                    throw new Exception(excWork.Message, excWork);
                }
            }
            catch (Exception exc)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + exc.Message, exc);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }

                if (dbWork != null)
                {
                    if (dbWork.State != ConnectionState.Closed) { dbWork.Close(); }

                    dbWork.Dispose();
                    dbWork = null;
                }
            }

            return nRetValue;
        } //..

        #endregion

        #region  팝빌 전자문서 및 cash 연동
        /// <summary>
        /// 전자문서전용 <br />
        /// 키[RESERVE_DATE]예약전송일시, 키[ATT_FILE1~3]첨부파일{byte[]}, 키[SENDING_DATE]전송일시 <br />
        /// 리턴테이블 기본형식 <br />
        /// </summary>
        internal DataTable message_list_DataTable_Template()
        {
            // Builds an empty table that defines the column layout of a message-list row. Callers
            // use NewRow on it to get a correctly shaped row.
            DataTable dtRet = new DataTable();

            dtRet.Columns.Add(new DataColumn("CHK", typeof(Boolean)));                
            dtRet.Columns.Add(new DataColumn("STATUS", typeof(String)));                    
            dtRet.Columns.Add(new DataColumn("STATUS_TEXT", typeof(String)));
            dtRet.Columns.Add(new DataColumn("UUID", typeof(String)));                      
            dtRet.Columns.Add(new DataColumn("SEND_TYPE", typeof(String)));                 
            dtRet.Columns.Add(new DataColumn("SEND_FORM", typeof(String)));                 
            dtRet.Columns.Add(new DataColumn("RESERVE_DATE", typeof(DateTime)));            
            dtRet.Columns.Add(new DataColumn("RECEPTION_DATE", typeof(DateTime)));          
            dtRet.Columns.Add(new DataColumn("SEND_NUM", typeof(String)));                  
            dtRet.Columns.Add(new DataColumn("SUBJECT", typeof(String)));                   
            dtRet.Columns.Add(new DataColumn("CONTENTS", typeof(String)));                  
            dtRet.Columns.Add(new DataColumn("SEND_AMT", typeof(Int32)));                   
            dtRet.Columns.Add(new DataColumn("RECEPTION_NO", typeof(String)));              
            // Each ATT_FILE column holds raw bytes. Its paired ATT_FILE_TYPE column holds a type
            // tag such as "img.jpg".
            dtRet.Columns.Add(new DataColumn("ATT_FILE1", typeof(byte[])));                  
            dtRet.Columns.Add(new DataColumn("ATT_FILE_TYPE1", typeof(String)));             
            dtRet.Columns.Add(new DataColumn("ATT_FILE2", typeof(byte[])));                  
            dtRet.Columns.Add(new DataColumn("ATT_FILE_TYPE2", typeof(String)));             
            dtRet.Columns.Add(new DataColumn("ATT_FILE3", typeof(byte[])));                  
            dtRet.Columns.Add(new DataColumn("ATT_FILE_TYPE3", typeof(String)));             
            dtRet.Columns.Add(new DataColumn("SEND_AMT_S", typeof(Int32)));             
            dtRet.Columns.Add(new DataColumn("SEND_AMT_F", typeof(Int32)));             
            dtRet.Columns.Add(new DataColumn("SEND_AMT_C", typeof(Int32)));             
            dtRet.Columns.Add(new DataColumn("SEND_AMT_R", typeof(Int32)));                   
            dtRet.Columns.Add(new DataColumn("RECEIVE_NO", typeof(String)));                    
            dtRet.Columns.Add(new DataColumn("SENDING_DATE", typeof(DateTime)));                     
     
            dtRet.Clear();           
            return dtRet;
        } //..


        /// <summary>
        /// 전자문서전송 내역 추가
        /// </summary>
        /// <param name="arg_RegistrationNumber">발송내역서에 표시될 수신자 연락처</param>
        /// <param name="arg_type">전송유형 (SMS/LMS)</param>
        /// <param name="send_form">LMS 여부 (LMS면 1, SMS면 0)</param>
        /// <param name="arg_ReserveDate">예약전송일시</param>
        /// <param name="arg_SendNumber">발신번호</param>
        /// <param name="arg_subject">제목</param>
        /// <param name="arg_contents">내역서 작성시 메모</param>
        /// <param name="arg_send_amount">SEND_AMT 값</param>
        /// <param name="arg_att1">첨부파일</param>
        internal void f_message_list_insert(string arg_RegistrationNumber, string arg_type, bool send_form, DateTime? arg_ReserveDate, string arg_SendNumber
                                       , string arg_subject, string arg_contents, int arg_send_amount, string arg_att1)
        {            
            // The row comes from a fresh template table and is never added to it. It only serves
            // as a correctly typed container for message_list_insert. Columns not set here, such
            // as CHK, STATUS and UUID, stay DBNull.
            DataRow powerPointaddRow = message_list_DataTable_Template().NewRow();                       
            powerPointaddRow["SEND_TYPE"] = arg_type;
            // SEND_FORM is stored as the string "1" for LMS and "0" for SMS.
            if (send_form) { powerPointaddRow["SEND_FORM"] = "1"; } else { powerPointaddRow["SEND_FORM"] = "0"; } //LMS면 1 SMS면0
            // A missing reserve date is stored as DBNull and not as a default DateTime.
            if (!arg_ReserveDate.HasValue)
            { 
                powerPointaddRow["RESERVE_DATE"] = System.DBNull.Value;
            }
            else
            {
                powerPointaddRow["RESERVE_DATE"] = arg_ReserveDate;
            } //..
            powerPointaddRow["SEND_NUM"] = arg_SendNumber;
            powerPointaddRow["SUBJECT"] = arg_subject;
            powerPointaddRow["CONTENTS"] = arg_contents;
            powerPointaddRow["SEND_AMT"] = arg_send_amount;
            powerPointaddRow["RECEPTION_NO"] = arg_RegistrationNumber;
            powerPointaddRow["ATT_FILE1"] = System.DBNull.Value;
            powerPointaddRow["ATT_FILE_TYPE1"] = System.DBNull.Value;
            if (arg_att1 != null)
            {                
                // The extension is matched in lower case, so "photo.PNG" becomes ".png" and gets
                // the type "img.png". Extensions outside the list, including ".jpeg", leave the
                // attachment columns null.
                string strExt = System.IO.Path.GetExtension(arg_att1).ToLower();
                switch (strExt)
                {
                    case ".jpg":
                    case ".jpe":
                    case ".bmp":
                    case ".gif":
                    case ".png":
                        {
                            powerPointaddRow["ATT_FILE_TYPE1"] = "img" + strExt;
                            byte[] arrByte = null;
                            // Image.FromFile throws if the path is missing or is not a readable
                            // image, and nothing is inserted in that case.
                            using (System.Drawing.Image thumbImage = System.Drawing.Image.FromFile(arg_att1))
                            using (System.IO.MemoryStream mss = new System.IO.MemoryStream())
                            {
                                // Every listed image format is re-encoded as JPEG, whatever its
                                // extension. The type tag still records the original extension.
                                thumbImage.Save(mss, System.Drawing.Imaging.ImageFormat.Jpeg);                                
                                arrByte = mss.ToArray();
                            }
                            powerPointaddRow["ATT_FILE1"] = arrByte;
                            break;
                        }
                    default:
                        break;
                }                
            }
            powerPointaddRow["ATT_FILE2"] = System.DBNull.Value;
            powerPointaddRow["ATT_FILE_TYPE2"] = System.DBNull.Value;
            powerPointaddRow["ATT_FILE3"] = System.DBNull.Value;
            powerPointaddRow["ATT_FILE_TYPE3"] = System.DBNull.Value;

            // The filled row is passed to message_list_insert, which does the actual database
            // write.
            this.message_list_insert(powerPointaddRow);
        } //..


        #endregion
    } //.. end of class DbCmdHelper
} //.. end of namespace ChurchManager
