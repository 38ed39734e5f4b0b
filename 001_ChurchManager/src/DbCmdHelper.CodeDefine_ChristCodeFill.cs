/*
 * Reads and writes a Firebird database for church code tables and imported finance rows, putting
 * the results into caller-supplied containers. It counts and sums imported amounts for a list of
 * debtor keys. It selects, inserts and updates rows of CODE_DEFINE. It fills the
 * CHRIST_CODE_DEFINE and CHRIST_CODE tables of a DsBRANOVAN dataset. Every database method follows
 * the same sequence: take a fresh connection from dbConDataHelper, open it through CommUtility,
 * run one command inside its own transaction, commit or roll back, then dispose the command and
 * connection in a finally block. Failures are wrapped twice, and the outer message gets a fixed
 * Korean prefix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using ChurchManager.Library;
using DevExpress.Xpf.Core;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// 수수료입금등록 금액/건수  
        /// </summary>
        /// <param name="argSearchKey"></param>
        /// <param name="argYear"></param>
        /// <param name="argDateStart"></param>
        /// <param name="argDateEnd"></param>
        /// <returns></returns>
        protected internal System.Collections.ArrayList mFinance_Import_Christ_AmountSum(ChristListSearchKey argSearchKey, int? argYear, DateTime? argDateStart, DateTime? argDateEnd)
        {
            // The result is a two-slot list: index 0 holds the count as an int and index 1 holds
            // the sum as a decimal. Seeding it with 0 and 0.00m means the early return below still
            // gives the caller zeros in the expected types.
            System.Collections.ArrayList rsArray = new System.Collections.ArrayList();
            rsArray.Add(0);
            rsArray.Add(0.00m);

            // A null search key or an empty key list skips the database entirely and returns [0,
            // 0.00m]. The ar_CM_SEQ.Count checks further down can therefore rely on a non-null key
            // with at least one entry.
            if (argSearchKey == null || argSearchKey.ar_CM_SEQ.Count == 0)
            {
                return rsArray;
            }

            // Each call creates its own connection and command. The finally block at the end
            // always closes and disposes them, so nothing is held between calls.
            FbConnection dbCon = (FbConnection)this.dbConDataHelper.fGetSqlConnion();
            FbCommand dbCmd = dbCon.CreateCommand();
            dbCmd.CommandType = CommandType.Text;

            StringBuilder sbSql1 = new StringBuilder(200);
            // The aggregate applies fixed filters on the used, deleted and import-type columns.
            // coalesce turns the sum of zero matching rows into 0 instead of NULL, which keeps the
            // decimal cast on the result row from meeting a DBNull.
            sbSql1.Append(@"
select count(fi_amount) as ex_cnt_amount, coalesce(sum(fi_amount),0) as ex_sum_amount from finance_import
where fi_used = 1 and fi_deelted = 0 and fi_import_type = 733 ");

            // amount_filter
            StringBuilder sbParam1 = new StringBuilder(150);
            {
                #region CM_SEQ List

                // Builds a comma-separated list from each key's trimmed ToString text, inserted
                // directly into the SQL rather than bound as parameters. For example, keys 12, 7
                // and 30 produce " and fi_debtor_cm_seq in (12, 7, 30 ) ".
                if (argSearchKey.ar_CM_SEQ.Count > 0)
                {
                    for (int i = 0; i < argSearchKey.ar_CM_SEQ.Count; i++)
                    {
                        // The first key is written without a leading separator, and each later key
                        // is prefixed with ", ". This keeps the list free of a trailing or leading
                        // comma.
                        if (i == 0)
                        {
                            sbParam1.Append(argSearchKey.ar_CM_SEQ[i].ToString().Trim());
                        }
                        else
                        {
                            sbParam1.Append(", " + argSearchKey.ar_CM_SEQ[i].ToString().Trim());
                        }
                    }
                    // The IN clause is added only when the built text is non-empty. This avoids
                    // emitting "in ( )".
                    if (sbParam1.Length > 0)
                    {
                        sbSql1.Append(" and fi_debtor_cm_seq in (" + sbParam1.ToString() + " ) ");
                    }
                }

                #endregion CM_SEQ List

                #region 컨트롤 조건 해당 파라메터

                // The year and the two date bounds are optional and independent, and any
                // combination is ANDed onto the query. Dates are formatted as yyyy.MM.dd and
                // embedded as quoted literals. Both bounds are inclusive because of >= and <=.
                if (argYear != null)
                    sbSql1.Append(String.Format(" and extract(year from fi_in_date) = {0} ", argYear.ToString()));
                if (argDateStart != null)
                    sbSql1.Append(String.Format(" and fi_in_date >= '{0}' ", argDateStart.Value.ToString("yyyy.MM.dd")));
                if (argDateEnd != null)
                    sbSql1.Append(String.Format(" and fi_in_date <= '{0}' ", argDateEnd.Value.ToString("yyyy.MM.dd")));
                #endregion 컨트롤 조건 해당 파라메터

            }

            //--------------------------------
            try
            {
                dbCmd.CommandText = sbSql1.ToString();
                // The connection is opened through CommUtility with the configured server type
                // before a transaction can be started on it.
                CommUtility.fOpen_mSystem_DbConnect(dbCon, this.dbConDataHelper.databaseServerType);

                // Even this read-only query runs inside an explicit transaction. It is committed
                // on success and rolled back in the catch.
                FbTransaction dbTrans = dbCon.BeginTransaction();
                dbCmd.Transaction = dbTrans;
                try
                {
                    // The aggregate returns a single row, so the loop runs once. The casts
                    // overwrite the seeded zeros in place, keeping the list's shape.
                    FbDataReader dr = dbCmd.ExecuteReader();
                    while (dr.Read())
                    {
                        rsArray[0] = (int)dr[0];
                        rsArray[1] = (decimal)dr[1];
                    }
                    // The commit happens while the reader is still open. The reader is closed
                    // afterward only if it is not already closed.
                    dbTrans.Commit();
                    if (!dr.IsClosed)
                    {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }
                }
                catch (Exception ex)
                {
                    // The inner catch rolls back and rethrows with the same message. The outer
                    // catch then wraps that again with the Korean prefix, so any failure reaches
                    // the caller as a two-level InnerException chain.
                    dbTrans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // This cleanup runs on success and on every exception path. It disposes the
                // command first, then closes the connection if it is not already closed, and
                // disposes it.
                if (dbCmd != null)
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }
                if (dbCon != null)
                {
                    if (dbCon.State != ConnectionState.Closed)
                        dbCon.Close();

                    dbCon.Dispose();
                    dbCon = null;
                }

            }
            // Returns the seeded list when the query produced no row, otherwise the read count and
            // sum.
            return rsArray;

        }

        //---- codeDefine logic -----
        #region mCodeDefine_Select - 코드 정의 목록 조회
        /// <summary>
        /// 코드 정의 목록 조회
        /// </summary>
        /// <param name="argDt">조회목록을 넘겨줄 인스턴스</param>
        /// <param name="argUsed">조회될 목록의 USED 상태 : 작성 안 할 경우, 1과 0 둘 다 나옴</param>
        /// <param name="argCdCode">조회조건에 포함될 CD_CODE : Null과 빈 문자 가능.</param>
        /// <param name="argCdText">조회조건에 포함될 CD_TEXT(위치는 WHERE의 CD_CODE의 바로 뒤) : Null과 빈 문자 가능.</param>
        /// <param name="argCdValue">조회조건에 포함될 CD_VALUE(위치는 WHERE의 CD_TEXT의 바로 뒤) : Null과 빈 문자 가능.</param>
        /// <returns>조회 여부(true / false)</returns>
        protected internal Boolean mCodeDefine_Select(DataTable argDt, Nullable<Boolean> argUsed, String argCdCode, String argCdText, String argCdValue)
        {
            // The target table must be supplied. A null value throws before any SQL is built or
            // any connection is made.
            if (argDt == null)
            {
                throw new Exception("데이터 설정이 잘못되었습니다. 프로그램을 재기동하여 주세요.");
            }

            // Parameters are collected alongside the SQL text and attached only after the command
            // exists, so the text and the parameter list must stay in step.
            List<FbParameter> paramList = new List<FbParameter>();
            System.Text.StringBuilder sbTxt = new StringBuilder();
            sbTxt.Append(" SELECT CD_CODE, CD_TEXT, CD_VALUE, CD_COMMENT, CD_DATE, CD_TIMESTAMP, CD_USED, CD_SORT, CD_ADD_VAR1, CD_ADD_VAR2, CD_ADD_VAR3, CD_ADD_INT1, CD_ADD_INT2, CD_ADD_INT3, CD_ADD_BIG1, CD_ADD_BIG2, CD_ADD_BOL1, CD_ADD_BOL2, CD_ADD_BOL3, CD_ADD_BOB1, CD_ADD_BOB2 ");
            sbTxt.Append(" FROM CODE_DEFINE ");
            // A WHERE clause is always emitted: null allows CD_USED 0 or 1, true allows only 1,
            // and false allows only 0. Because of this, every later filter can safely begin with
            // AND.
            if (argUsed == null)
            {
                sbTxt.Append(" WHERE (CD_USED = 0 OR CD_USED = 1) ");
            }
            else
            {
                if (argUsed == true)
                {
                    sbTxt.Append(" WHERE (CD_USED = 1) ");
                }
                else
                {
                    sbTxt.Append(" WHERE (CD_USED = 0) ");
                }
            }

            // Each text filter trims its argument and removes single quotes. The filter is skipped
            // when the result is empty, so null, "  " and "''" all add no condition. The cleaned
            // value is what gets bound, so "A'B " is matched as "AB".
            if (argCdCode != null && !String.IsNullOrEmpty(argCdCode.Trim().Replace("'", "")))
            {
                sbTxt.Append(" AND ( CD_CODE = @CD_CODE) ");
                paramList.Add(new FbParameter("@CD_CODE", argCdCode.Trim().Replace("'", "")));
            }

            if (argCdText != null && !String.IsNullOrEmpty(argCdText.Trim().Replace("'", "")))
            {
                sbTxt.Append(" AND ( CD_TEXT = @CD_TEXT) ");
                paramList.Add(new FbParameter("@CD_TEXT", argCdText.Trim().Replace("'", "")));
            }

            if (argCdValue != null && !String.IsNullOrEmpty(argCdValue.Trim().Replace("'", "")))
            {
                sbTxt.Append(" AND ( CD_VALUE = @CD_VALUE) ");
                paramList.Add(new FbParameter("@CD_VALUE", argCdValue.Trim().Replace("'", "")));
            }

            // Rows are ordered by code, then sort number, then text. Rows of one code therefore
            // arrive grouped and in their sort order.
            sbTxt.Append(" ORDER BY CD_CODE ASC, CD_SORT ASC, CD_TEXT ASC ");

            FbConnection dbCon = (FbConnection)this.dbConDataHelper.fGetSqlConnion();
            FbCommand dbCmd = dbCon.CreateCommand();
            dbCmd.CommandType = CommandType.Text;
            dbCmd.CommandText = sbTxt.ToString();
            foreach (FbParameter param in paramList)
            {
                dbCmd.Parameters.Add(param);
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(dbCon, this.dbConDataHelper.databaseServerType);
                FbTransaction dbTrans = dbCon.BeginTransaction();
                dbCmd.Transaction = dbTrans;
                try
                {
                    // Rows are appended to argDt without clearing it first, so calling twice
                    // duplicates the contents. argDt must already have every column assigned
                    // below, or the DataRow indexer throws and the error is wrapped like a
                    // database failure.
                    FbDataReader dr = dbCmd.ExecuteReader();
                    while (dr.Read())
                    {
                        DataRow drN = argDt.NewRow();

                        drN["CD_CODE"] = dr["CD_CODE"];
                        drN["CD_TEXT"] = dr["CD_TEXT"];
                        drN["CD_VALUE"] = dr["CD_VALUE"];
                        drN["CD_COMMENT"] = dr["CD_COMMENT"];
                        drN["CD_DATE"] = dr["CD_DATE"];
                        drN["CD_TIMESTAMP"] = dr["CD_TIMESTAMP"];
                        drN["CD_USED"] = dr["CD_USED"];
                        drN["CD_SORT"] = dr["CD_SORT"];
                        drN["CD_ADD_BOB1"] = dr["CD_ADD_BOB1"];
                        drN["CD_ADD_BOB2"] = dr["CD_ADD_BOB2"];

                        argDt.Rows.Add(drN);

                    }
                    // The read-only transaction is committed after all rows have been copied.
                    dbTrans.Commit();

                    if (!dr.IsClosed)
                    {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }

                }
                catch (Exception ex)
                {
                    dbTrans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (dbCmd != null)
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }
                if (dbCon != null)
                {
                    if (dbCon.State != ConnectionState.Closed)
                        dbCon.Close();
                    dbCon.Dispose();
                    dbCon = null;
                }
            }

            // Success always returns true; any failure surfaces as an exception rather than false.
            return true;
        }
        #endregion

        #region mCodeDefine_Insert - 기본코드 INSERT
        /// <summary>
        /// 기본코드 INSERT
        /// </summary>
        /// <param name="argCD_CODE"></param>
        /// <param name="argCD_TEXT"></param>
        /// <param name="argCD_VALUE"></param>
        /// <param name="argCD_COMMENT"></param>
        /// <param name="argCD_DATE"></param>
        /// <param name="argCD_TIMESTAMP"></param>
        /// <param name="argCD_USED"></param>
        /// <param name="argCD_SORT"></param>
        /// <returns></returns>
        protected internal Int32 mCodeDefine_Insert(String argCD_CODE, String argCD_TEXT, String argCD_VALUE, String argCD_COMMENT, Nullable<DateTime> argCD_DATE, Nullable<DateTime> argCD_TIMESTAMP, Nullable<Boolean> argCD_USED, Nullable<Int32> argCD_SORT)
        {
            // CD_CODE and CD_TEXT are required and are checked after trimming and quote removal. A
            // value of only quotes or spaces is rejected with an exception before any connection
            // is made.
            if (argCD_CODE == null || String.IsNullOrWhiteSpace(argCD_CODE.Trim().Replace("'", "")))
            {
                throw new Exception("CODE를 입력하여 주세요.");
            }

            if (argCD_TEXT == null || String.IsNullOrWhiteSpace(argCD_TEXT.Trim().Replace("'", "")))
            {
                throw new Exception("TEXT를 입력하여 주세요.");
            }

            // The cleaned forms replace the arguments, so the stored code and text have no
            // surrounding spaces and no single quotes.
            argCD_CODE = argCD_CODE.Trim().Replace("'", "");
            argCD_TEXT = argCD_TEXT.Trim().Replace("'", "");

            // CD_COMMENT is cleaned only when it is present. CD_VALUE is passed through exactly as
            // given.
            if (argCD_COMMENT != null)
            {
                argCD_COMMENT = argCD_COMMENT.Trim().Replace("'", "");
            }
            //--------------------------
            Int32 rtInt = -1;
            //--------------------------
            String INSERT = " INSERT INTO CODE_DEFINE ";
            // Together with INSERT, this is assembled into the final statement as INSERT (columns)
            // VALUES (values).
            String VALUELIST = " VALUES ";
            //--------------------------
            String qm = " ";
            // Two builders grow in parallel: one holds column names and the other holds the
            // matching value placeholders or literals. Their order must stay identical, or values
            // land in the wrong columns.
            StringBuilder strInsert1 = new StringBuilder();
            StringBuilder strInsert2 = new StringBuilder();
            List<FbParameter> paramList = new List<FbParameter>();

            strInsert1.Append("CD_CODE");
            strInsert2.Append("@CD_CODE");
            paramList.Add(new FbParameter("@CD_CODE", argCD_CODE));
            // Code and text are always the first two columns, so the separator is already "," for
            // every optional column that follows.
            qm = ",";

            strInsert1.Append(qm + "CD_TEXT");
            strInsert2.Append(qm + "@CD_TEXT");
            paramList.Add(new FbParameter("@CD_TEXT", argCD_TEXT));
            qm = ",";

            // Each optional column is included only when its argument is non-null. Omitted columns
            // are left out of the statement entirely rather than being set to NULL.
            if (argCD_VALUE != null)
            {
                strInsert1.Append(qm + "CD_VALUE");
                strInsert2.Append(qm + "@CD_VALUE");
                paramList.Add(new FbParameter("@CD_VALUE", argCD_VALUE));
                qm = ",";
            }

            if (argCD_COMMENT != null)
            {
                strInsert1.Append(qm + "CD_COMMENT");
                strInsert2.Append(qm + "@CD_COMMENT");
                paramList.Add(new FbParameter("@CD_COMMENT", argCD_COMMENT));
                qm = ",";
            }

            if (argCD_DATE != null)
            {
                strInsert1.Append(qm + "CD_DATE");
                // The date is written as a quoted yyyy-MM-dd literal instead of a bound parameter,
                // so it has no entry in paramList.
                strInsert2.Append(String.Format("{0}'{1}'", qm, argCD_DATE.Value.ToString("yyyy-MM-dd")));
                qm = ",";
            }

            if (argCD_TIMESTAMP != null)
            {
                strInsert1.Append(qm + "CD_TIMESTAMP");
                // The timestamp is also an inline literal, formatted as yyyy-MM-dd HH:mm:ss.
                strInsert2.Append(String.Format("{0}'{1}'", qm, argCD_TIMESTAMP.Value.ToString("yyyy-MM-dd HH:mm:ss")));
                qm = ",";
            }

            // The nullable bool becomes the literal 1 or 0 in the value list. A null value omits
            // CD_USED.
            if (argCD_USED != null)
            {
                if (argCD_USED == true)
                {
                    strInsert1.Append(qm + "CD_USED");
                    strInsert2.Append(String.Format("{0}{1}", qm, 1));
                    qm = ",";
                }
                else
                {
                    strInsert1.Append(qm + "CD_USED");
                    strInsert2.Append(String.Format("{0}{1}", qm, 0));
                    qm = ",";
                }
            }

            if (argCD_SORT != null)
            {
                strInsert1.Append(qm + "CD_SORT");
                strInsert2.Append(qm + "@CD_SORT");
                paramList.Add(new FbParameter("@CD_SORT", argCD_SORT.Value));
                qm = ",";
            }

            FbConnection dbCon = (FbConnection)this.dbConDataHelper.fGetSqlConnion();
            FbCommand dbCmd = dbCon.CreateCommand();
            dbCmd.CommandType = CommandType.Text;
            // For code "A", text "B" and sort 3, the result is " INSERT INTO CODE_DEFINE
            // (CD_CODE,CD_TEXT,CD_SORT)  VALUES  (@CD_CODE,@CD_TEXT,@CD_SORT)".
            dbCmd.CommandText = String.Format("{0} ({1}) {2} ({3})", INSERT, strInsert1.ToString(), VALUELIST, strInsert2.ToString());
            foreach (FbParameter param in paramList)
            {
                dbCmd.Parameters.Add(param);
            }


            try
            {
                CommUtility.fOpen_mSystem_DbConnect(dbCon, this.dbConDataHelper.databaseServerType);
                FbTransaction dbTrans = dbCon.BeginTransaction();
                dbCmd.Transaction = dbTrans;
                try
                {
                    // The returned value stays -1 unless ExecuteScalar yields a non-null object,
                    // which is then cast to Int32.
                    Object dr = dbCmd.ExecuteScalar();
                    if (dr != null)
                    {
                        rtInt = (Int32)dr;
                    }
                    // The commit follows the scalar read. An exception from either step rolls
                    // back, so no partial insert remains.
                    dbTrans.Commit();
                }
                catch (Exception ex)
                {
                    dbTrans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (dbCmd != null)
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }
                if (dbCon != null)
                {
                    if (dbCon.State != ConnectionState.Closed)
                        dbCon.Close();

                    dbCon.Dispose();
                    dbCon = null;
                }
            }
            // The caller gets -1 or the scalar value; a failed insert throws instead.
            return rtInt;

        }
        #endregion

        #region mCodeDefine_Update - 기본코드 UPDATE
        /// <summary>
        /// 기본코드 UPDATE
        /// </summary>
        /// <param name="argWhere_CD_CODE"></param>
        /// <param name="argCD_CODE"></param>
        /// <param name="argCD_TEXT"></param>
        /// <param name="argCD_VALUE"></param>
        /// <param name="argCD_COMMENT"></param>
        /// <param name="argCD_DATE"></param>
        /// <param name="argCD_TIMESTAMP"></param>
        /// <param name="argCD_USED"></param>
        /// <param name="argCD_SORT"></param>
        /// <returns></returns>
        protected internal Int32 mCodeDefine_Update(String argWhere_CD_CODE, String argCD_CODE, String argCD_TEXT, String argCD_VALUE, String argCD_COMMENT, Nullable<DateTime> argCD_DATE, Nullable<DateTime> argCD_TIMESTAMP, Nullable<Boolean> argCD_USED, Nullable<Int32> argCD_SORT)
        {

            // The WHERE code selects which row or rows change. It is required and is cleaned the
            // same way as in the insert.
            if (argWhere_CD_CODE == null || String.IsNullOrWhiteSpace(argWhere_CD_CODE.Trim().Replace("'", "")))
            {
                throw new Exception("CODE를 입력하여 주세요.");
            }

            // The cleaned WHERE code is bound as @WHERE_CD_CODE, so " AB'" matches rows whose code
            // is "AB".
            argWhere_CD_CODE = argWhere_CD_CODE.Trim().Replace("'", "");

            // Each new value is cleaned only if something remains after trimming and quote
            // removal. Otherwise the argument is left as passed, and the SET checks below decide
            // whether it is used.
            if (argCD_CODE != null && !String.IsNullOrWhiteSpace(argCD_CODE.Trim().Replace("'", "")))
            {
                argCD_CODE = argCD_CODE.Trim().Replace("'", "");
            }

            if (argCD_TEXT != null && !String.IsNullOrWhiteSpace(argCD_TEXT.Trim().Replace("'", "")))
            {
                argCD_TEXT = argCD_TEXT.Trim().Replace("'", "");
            }

            if (argCD_VALUE != null && !String.IsNullOrWhiteSpace(argCD_VALUE.Trim().Replace("'", "")))
            {
                argCD_VALUE = argCD_VALUE.Trim().Replace("'", "");
            }

            if (argCD_COMMENT != null && !String.IsNullOrWhiteSpace(argCD_COMMENT.Trim().Replace("'", "")))
            {
                argCD_COMMENT = argCD_COMMENT.Trim().Replace("'", "");
            }

            //--------------------------
            String UPDATE_SET = " UPDATE CODE_DEFINE SET ";
            //--------------------------
            String qm = " ";
            // The SET list and the WHERE clause are built separately and joined at the end. A new
            // CD_CODE can therefore rename the row found by the old code.
            StringBuilder strUpdate = new StringBuilder();
            StringBuilder strWhere = new StringBuilder();
            List<FbParameter> paramList = new List<FbParameter>();

            strWhere.Append(" WHERE (CD_CODE = @WHERE_CD_CODE) ");
            paramList.Add(new FbParameter("@WHERE_CD_CODE", argWhere_CD_CODE));

            // Only non-null, non-blank values enter the SET list. The first entry uses a space as
            // its separator and each later entry uses ", ". For text "X" and sort 2, the list
            // becomes CD_TEXT = @CD_TEXT , CD_SORT = @CD_SORT.
            if (argCD_CODE != null && !String.IsNullOrWhiteSpace(argCD_CODE.ToString()))
            {
                strUpdate.Append(String.Format(" {0}CD_CODE = @CD_CODE", qm));
                paramList.Add(new FbParameter("@CD_CODE", argCD_CODE));
                qm = ", ";
            }

            if (argCD_TEXT != null && !String.IsNullOrWhiteSpace(argCD_TEXT.ToString()))
            {
                strUpdate.Append(String.Format(" {0}CD_TEXT = @CD_TEXT", qm));
                paramList.Add(new FbParameter("@CD_TEXT", argCD_TEXT));
                qm = ", ";
            }

            if (argCD_VALUE != null && !String.IsNullOrWhiteSpace(argCD_VALUE.ToString()))
            {
                strUpdate.Append(String.Format(" {0}CD_VALUE = @CD_VALUE", qm));
                paramList.Add(new FbParameter("@CD_VALUE", argCD_VALUE));
                qm = ", ";
            }

            // CD_DATE is embedded as a quoted yyyy-MM-dd literal. In contrast, CD_TIMESTAMP below
            // is bound as a parameter.
            if (argCD_DATE != null)
            {
                strUpdate.Append(String.Format(" {0}CD_DATE = '{1}'", qm, argCD_DATE.Value.ToString("yyyy-MM-dd")));
                qm = ", ";
            }

            if (argCD_COMMENT != null && !String.IsNullOrWhiteSpace(argCD_COMMENT.ToString()))
            {
                strUpdate.Append(String.Format(" {0}CD_COMMENT = @CD_COMMENT", qm));
                paramList.Add(new FbParameter("@CD_COMMENT", argCD_COMMENT));
                qm = ", ";
            }

            if (argCD_TIMESTAMP != null)
            {
                strUpdate.Append(String.Format(" {0}CD_TIMESTAMP = @CD_TIMESTAMP", qm));
                paramList.Add(new FbParameter("@CD_TIMESTAMP", argCD_TIMESTAMP.Value));
                qm = ", ";
            }

            // The nullable bool is bound as the integer 1 or 0. A null value leaves CD_USED
            // unchanged.
            if (argCD_USED != null)
            {
                strUpdate.Append(String.Format(" {0}CD_USED = @CD_USED", qm));
                paramList.Add(new FbParameter("@CD_USED", argCD_USED == true ? 1 : 0));
                qm = ", ";
            }

            if (argCD_SORT != null)
            {
                strUpdate.Append(String.Format(" {0}CD_SORT = @CD_SORT", qm));
                paramList.Add(new FbParameter("@CD_SORT", argCD_SORT.Value));
                qm = ", ";
            }

            // -1 is only a placeholder here, because a successful run replaces it with the
            // affected row count.
            Int32 rtInt = -1;


            FbConnection dbCon = (FbConnection)this.dbConDataHelper.fGetSqlConnion();
            FbCommand dbCmd = dbCon.CreateCommand();
            dbCmd.CommandType = CommandType.Text;
            // If every optional argument is null or blank, the SET list is empty and the statement
            // is not valid SQL. The resulting execution error reaches the caller through the usual
            // wrapping.
            dbCmd.CommandText = String.Format("{0} {1} {2} ", UPDATE_SET, strUpdate.ToString(), strWhere.ToString());
            foreach (FbParameter param in paramList)
            {
                dbCmd.Parameters.Add(param);
            }


            try
            {
                CommUtility.fOpen_mSystem_DbConnect(dbCon, this.dbConDataHelper.databaseServerType);
                FbTransaction dbTrans = dbCon.BeginTransaction();
                dbCmd.Transaction = dbTrans;
                try
                {
                    // The affected row count is returned. More than one row changes if several
                    // rows share the WHERE code.
                    rtInt = dbCmd.ExecuteNonQuery();
                    // Zero affected rows, meaning no row has that code, is treated as an error and
                    // rolled back. A normal return is therefore always at least 1.
                    if (rtInt == 0)
                    {
                        throw new Exception("수정되지 않았습니다. \n 잠시후에 다시 시도하여 주세요");
                    }
                    dbTrans.Commit();
                }
                catch (Exception ex)
                {
                    dbTrans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (dbCmd != null)
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }
                if (dbCon != null)
                {
                    if (dbCon.State != ConnectionState.Closed)
                        dbCon.Close();

                    dbCon.Dispose();
                    dbCon = null;
                }

            }
            // The affected row count, at least 1, reaches the caller.
            return rtInt;
        }
        #endregion

        /// <summary>
        /// 코드정의(부모)와 코드데이터(자식) 채움
        /// </summary>
        /// <param name="argDsBranovan"></param>
        /// <returns></returns>
        protected internal Boolean mChristCode_Fill(DsBRANOVAN argDsBranovan)
        {
            //부모ㅡ코드정의 채움
            this.mChristCodeDefine_Fill(argDsBranovan);
            //자식 - 코드 채움
            this.mChristCodeData_Fill(argDsBranovan);

            // The define table is filled before the data table. Both methods append into the
            // dataset's tables, and failures come back as exceptions rather than false.
            return true;
        }

        /// <summary>
        /// 숨김 코드 보임 여부에 따른 코드정의와 코드데이터 채움
        /// </summary>
        /// <param name="argDsBranovan"></param>
        /// <param name="argIsShowHiddenCode">숨김 코드 보임 여부 (false : 안 보이게, true : 보이게)</param>
        /// <returns></returns>
        protected internal Boolean mChristCode_Fill(DsBRANOVAN argDsBranovan, bool argIsShowHiddenCode)
        {
            // The visibility flag affects only the data fill. The define fill always uses its
            // fixed arguments.
            this.mChristCodeDefine_Fill(argDsBranovan);
            this.mChristCodeData_Fill(argDsBranovan, argIsShowHiddenCode);

            return true;
        }

        /// <summary>
        /// 부모코드 - 코드정의 
        /// </summary>
        /// <param name="argDsBranovan"></param>
        /// <returns></returns>
        protected internal Boolean mChristCodeDefine_Fill(DsBRANOVAN argDsBranovan)
        {
            // The three false arguments select rows that are not deleted, apply no CDD_USED filter
            // and do not show hidden definitions, so only CCD_SHOW_MANAGE = 1 rows are read.
            this.mChristCodeDefine_Select(argDsBranovan.Tables["CHRIST_CODE_DEFINE"], false, false, false);
            return true;
        }
        /// <summary>
        /// 자식코드 - 코드데이터
        /// </summary>
        /// <param name="argDsBranovan"></param>
        /// <returns></returns>
        protected internal Boolean mChristCodeData_Fill(DsBRANOVAN argDsBranovan)
        {
            // The fixed arguments false and true are the same ones the overload below produces
            // when argIsShowHiddenCode is false.
            this.mChristCode_Select(argDsBranovan.Tables["CHRIST_CODE"], false, true);
            return true;
        }
        /// <summary>
        /// 숨김 코드 보임 여부에 따른 자식코드 - 코드데이터 채움
        /// </summary>
        /// <param name="argDsBranovan"></param>
        /// <param name="argIsShowHiddenCode">숨김 코드 보임 여부 (false : 안 보이게, true : 보이게)</param>
        /// <returns></returns>
        protected internal Boolean mChristCodeData_Fill(DsBRANOVAN argDsBranovan, Boolean argIsShowHiddenCode)
        {
            // The flag is inverted before being passed. Showing hidden codes passes false as the
            // third argument, and hiding them passes true.
            this.mChristCode_Select(argDsBranovan.Tables["CHRIST_CODE"], false, !argIsShowHiddenCode);
            return true;
        }

        // ===================================================

        #region mChristCodeDefine_Select - 코드정의 목록 조회
        /// <summary>
        /// 코드 정의 목록 조회
        /// </summary>
        /// <param name="argDt">조회목록을 넘겨줄 DataTable 인스턴스</param>
        /// <param name="argDeleted">조회될 목록의 CDD_DELETED 상태 : false = 삭제되지 않은 내용만 나옴.  / true  = 삭제된 내용만 나옴.</param>
        /// <param name="argUsed">조회될 목록의 CDD_USED 상태 : false = 사용 여부 조건 없음.  / true = 활성화 된 내용만 나옴. </param>
        /// <param name="argIsHiddenShow">숨김 코드 보임 여부 (false : CCD_SHOW_MANAGE = 1 인 내용만, true : 모두)</param>
        /// <returns></returns>
        protected internal Boolean mChristCodeDefine_Select(System.Data.DataTable argDt, Boolean argDeleted, Boolean argUsed, Boolean argIsHiddenShow)
        {
            StringBuilder sbTxt = new StringBuilder();
            sbTxt.Append(" SELECT CDD_SEQ, CDD_CODE, CDD_TEXT, CDD_VALUE, CDD_TYPE, CDD_MAX_DEPTH, CDD_SORT_NO, CDD_TABLE_NAME, CDD_USED, CDD_DELETED, CCD_CAN_MODY, CCD_CAN_USED, CCD_CAN_DELETE, CCD_CAN_PDELETE, CCD_CAN_MODY_TEXT, CCD_CAN_VIEW_VALUE, CCD_CAN_MODY_VALUE, CCD_CAN_VIEW_CODE, CCD_CAN_MODY_CODE, CCD_CAN_ADD_CODE_DATA, CCD_CAN_SORT_DATA, CCD_PARENT_CCD_SEQ, CCD_TREE_DEPTH, CCD_USING_YEAR, CCD_CD_TO_PARENT_CD_SEQ, CCD_SHOW_MANAGE");
            sbTxt.Append(" FROM CHRIST_CODE_DEFINE ");

            // There are four outcomes: with argIsHiddenShow true, only CDD_DELETED is filtered to
            // 1 or 0; with it false, CCD_SHOW_MANAGE = 1 is also required. Either branch starts a
            // WHERE, so the used filter can begin with AND.
            if (argIsHiddenShow == true)
            {
                if (argDeleted == true)
                {
                    sbTxt.Append(" WHERE (CDD_DELETED = 1) ");
                }
                else
                {
                    sbTxt.Append(" WHERE (CDD_DELETED = 0) ");
                }
            }
            else
            {
                sbTxt.Append(" WHERE (CCD_SHOW_MANAGE = 1) ");
                if (argDeleted == true)
                {
                    sbTxt.Append(" AND (CDD_DELETED = 1) ");
                }
                else
                {
                    sbTxt.Append(" AND (CDD_DELETED = 0) ");
                }
            }

            // False adds no condition, so both used and unused rows come back; it does not mean
            // CDD_USED = 0.
            if (argUsed == true)
            {
                sbTxt.Append(" AND (CDD_USED = 1) ");
            }

            // Rows are ordered by type, then sort number, then sequence. Ties on type and sort
            // number therefore keep a stable sequence order.
            sbTxt.Append(" ORDER BY CDD_TYPE ASC, CDD_SORT_NO ASC, CDD_SEQ ASC ");

            FbConnection dbCon = (FbConnection)this.dbConDataHelper.fGetSqlConnion();
            FbCommand dbCmd = dbCon.CreateCommand();
            dbCmd.CommandType = CommandType.Text;
            dbCmd.CommandText = sbTxt.ToString();

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(dbCon, this.dbConDataHelper.databaseServerType);
                FbTransaction dbTrans = dbCon.BeginTransaction();
                dbCmd.Transaction = dbTrans;
                try
                {
                    // Rows are appended to argDt without clearing it. The table must contain every
                    // column assigned below, including the tree and parent-link columns.
                    FbDataReader dr = dbCmd.ExecuteReader();
                    while (dr.Read())
                    {
                        DataRow drN = argDt.NewRow();

                        drN["CDD_SEQ"] = dr["CDD_SEQ"];
                        drN["CDD_CODE"] = dr["CDD_CODE"];
                        drN["CDD_TEXT"] = dr["CDD_TEXT"];
                        drN["CDD_VALUE"] = dr["CDD_VALUE"];
                        drN["CDD_TYPE"] = dr["CDD_TYPE"];
                        drN["CDD_MAX_DEPTH"] = dr["CDD_MAX_DEPTH"];
                        drN["CDD_SORT_NO"] = dr["CDD_SORT_NO"];
                        drN["CDD_TABLE_NAME"] = dr["CDD_TABLE_NAME"];
                        drN["CDD_USED"] = dr["CDD_USED"];
                        drN["CDD_DELETED"] = dr["CDD_DELETED"];
                        drN["CCD_CAN_MODY"] = dr["CCD_CAN_MODY"];
                        drN["CCD_CAN_USED"] = dr["CCD_CAN_USED"];
                        drN["CCD_CAN_DELETE"] = dr["CCD_CAN_DELETE"];
                        drN["CCD_CAN_PDELETE"] = dr["CCD_CAN_PDELETE"];
                        drN["CCD_CAN_VIEW_VALUE"] = dr["CCD_CAN_VIEW_VALUE"];
                        drN["CCD_CAN_MODY_TEXT"] = dr["CCD_CAN_MODY_TEXT"];
                        drN["CCD_CAN_MODY_VALUE"] = dr["CCD_CAN_MODY_VALUE"];
                        drN["CCD_CAN_VIEW_CODE"] = dr["CCD_CAN_VIEW_CODE"];
                        drN["CCD_CAN_MODY_CODE"] = dr["CCD_CAN_MODY_CODE"];
                        drN["CCD_CAN_ADD_CODE_DATA"] = dr["CCD_CAN_ADD_CODE_DATA"];
                        drN["CCD_CAN_SORT_DATA"] = dr["CCD_CAN_SORT_DATA"];

                        //tree 구조
                        drN["CCD_PARENT_CCD_SEQ"] = dr["CCD_PARENT_CCD_SEQ"];
                        drN["CCD_TREE_DEPTH"] = dr["CCD_TREE_DEPTH"];
                        drN["CCD_USING_YEAR"] = dr["CCD_USING_YEAR"];

                        //tree 구조
                        drN["CCD_PARENT_CCD_SEQ"] = dr["CCD_PARENT_CCD_SEQ"];
                        drN["CCD_TREE_DEPTH"] = dr["CCD_TREE_DEPTH"];
                        drN["CCD_USING_YEAR"] = dr["CCD_USING_YEAR"];
                        // The parent-code link and the show-manage flag are copied with the rest,
                        // so callers can rebuild the hierarchy and reapply visibility from the
                        // table alone.
                        drN["CCD_CD_TO_PARENT_CD_SEQ"] = dr["CCD_CD_TO_PARENT_CD_SEQ"];
                        drN["CCD_SHOW_MANAGE"] = dr["CCD_SHOW_MANAGE"];

                        argDt.Rows.Add(drN);

                    }
                    dbTrans.Commit();

                    if (!dr.IsClosed)
                    {
                        dr.Close();
                        dr.Dispose();
                        dr = null;
                    }
                }
                catch (Exception ex)
                {
                    dbTrans.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (dbCmd != null)
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }
                if (dbCon != null)
                {
                    if (dbCon.State != ConnectionState.Closed)
                        dbCon.Close();

                    dbCon.Dispose();
                    dbCon = null;
                }
            }
            // true is returned only after the rows are copied and the transaction committed.
            // Errors arrive as the double-wrapped exception.
            return true;
        }
        #endregion
    }
}
