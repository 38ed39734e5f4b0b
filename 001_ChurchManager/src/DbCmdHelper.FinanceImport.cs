/*
 * Builds and runs Firebird SQL against the FINANCE_IMPORT table for DbCmdHelper. It inserts a row
 * taken from a DataRow, updates one by FI_SEQ, deletes one or marks it deleted, and fills a
 * caller's DataTable with per-giver totals filtered by date, account, worship and name. Each
 * method takes a fresh connection from dbConDataHelper.fGetSqlConnion and opens it through
 * CommUtility.fOpen_mSystem_DbConnect. It runs one command inside its own transaction, then closes
 * and disposes the command and connection in finally. Statement text is assembled with
 * StringBuilder, mostly from CommUtility value-formatting helpers, with only a few values bound as
 * parameters; failures are rolled back and rethrown as new Exception objects carrying a Korean
 * message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {
        /// <summary>
        /// 헌금 가져오기 등록
        /// FINANCE_IMPORT
        /// </summary>
        protected internal long mFinance_Import_Insert(DataRow argRow)
        {
            // Rejects a null row before any connection is taken. Every column read below must
            // exist in argRow's table, because the DataRow indexer throws for an unknown column
            // name.
            if (argRow == null) { throw new Exception("등록할 데이터가 없습니다."); }
            // Stays -1 unless the RETURNING clause yields a value, so a caller can tell that no
            // key came back.
            long result = -1;
            string str1 = " INSERT INTO FINANCE_IMPORT ";
            string str2 = " VALUES ";
            // RETURNING FI_SEQ makes ExecuteScalar return the generated key, which becomes the
            // method's result.
            string str3 = " RETURNING FI_SEQ  ";
            string nStr = " , ";

            // The column list and the value list are built in parallel. Each column appended to
            // clmBuilder needs exactly one value appended to valBuilder at the same position, or
            // the INSERT fails on a count mismatch or writes values into the wrong columns.
            StringBuilder clmBuilder = new StringBuilder();
            StringBuilder valBuilder = new StringBuilder();

            clmBuilder.Append(" FI_SEQ ");
            // The key comes from the SEQ_FINANCE_IMPORT sequence inside the statement, so any
            // FI_SEQ already in argRow is ignored. This first value is written with no separator;
            // every later value helper is handed nStr as its separator.
            valBuilder.Append(" NEXT VALUE FOR SEQ_FINANCE_IMPORT");

            clmBuilder.Append(nStr + "FI_IN_DATE");
            valBuilder.Append(CommUtility.fDataDbDateToSqlValue(argRow["FI_IN_DATE"], nStr));

            clmBuilder.Append(", FI_IN_COUNT ");
            // FI_IN_COUNT is numbered per import date by a subquery: the highest count already
            // stored for that date plus one, or 1 when the date has no rows, because MAX is null
            // and COALESCE falls back. With counts 1 to 3 already on the date, the new row gets 4.
            // FI_IN_DATE must hold a DateTime here; the cast throws for DBNull or any other type
            // before a connection is opened.
            valBuilder.Append(", ( SELECT COALESCE(MAX(FI_IN_COUNT)+1,1) FROM FINANCE_IMPORT WHERE FI_IN_DATE = '" + ((DateTime)argRow["FI_IN_DATE"]).ToString("yyyy-MM-dd") + "' )");

            // The timestamp columns are optional. When CommUtility.fDataDbNullToEmpty returns
            // true, the column is left out of the statement entirely rather than written, so
            // whatever the table defines for it applies.
            if (!CommUtility.fDataDbNullToEmpty(argRow["FI_REG_TIMESTAMP"]))
            {
                clmBuilder.Append(nStr + "FI_REG_TIMESTAMP");
                valBuilder.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["FI_REG_TIMESTAMP"], nStr));
            }

            if (!CommUtility.fDataDbNullToEmpty(argRow["FI_MOD_TIMESTAMP"]))
            {
                clmBuilder.Append(nStr + "FI_MOD_TIMESTAMP");
                valBuilder.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["FI_MOD_TIMESTAMP"], nStr));
            }
            
            // From here each column is always written through fDataDbStrToSqlValue, whatever its
            // type, so a null in argRow is handed to that helper rather than skipped.
            clmBuilder.Append(nStr + "FI_REG_CM_SEQ");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_REG_CM_SEQ"], nStr));

            clmBuilder.Append(nStr + "FI_REG_ADM_SEQ");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_REG_ADM_SEQ"], nStr));

            clmBuilder.Append(nStr + "FI_MOD_CM_SEQ");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_MOD_CM_SEQ"], nStr));

            clmBuilder.Append(nStr + "FI_MOD_ADM_SEQ");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_MOD_ADM_SEQ"], nStr));

            clmBuilder.Append(nStr + "FI_IMPORT_TYPE");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_IMPORT_TYPE"], nStr));

            clmBuilder.Append(nStr + "FI_PAY_TYPE");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_PAY_TYPE"], nStr));

            clmBuilder.Append(nStr + "FI_PAY_TYPE_COMMENT");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_PAY_TYPE_COMMENT"], nStr));

            clmBuilder.Append(nStr + "FI_AMOUNT");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_AMOUNT"], nStr));

            clmBuilder.Append(nStr + "FI_VERIFICATION_CM_SEQ");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_VERIFICATION_CM_SEQ"], nStr));

            clmBuilder.Append(nStr + "FI_ORG_YEAR");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_ORG_YEAR"], nStr));

            clmBuilder.Append(nStr + "FI_ORG_SEQ");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_ORG_SEQ"], nStr));

            clmBuilder.Append(nStr + "FI_DEBTOR_CM_SEQ");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_DEBTOR_CM_SEQ"], nStr));

            clmBuilder.Append(nStr + "FI_COMM_GIFTER");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_COMM_GIFTER"], nStr));

            clmBuilder.Append(nStr + "FI_ACCOUNT");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_ACCOUNT"], nStr));

            clmBuilder.Append(nStr + "FI_COMMENT");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_COMMENT"], nStr));
            
            clmBuilder.Append(nStr + "FI_WORSHIP_SEQ");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_WORSHIP_SEQ"], nStr));

            clmBuilder.Append(nStr + "FI_WORSHIP_NAME");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_WORSHIP_NAME"], nStr));

            // FI_USED and FI_DEELTED follow the same omit-when-empty rule as the timestamps, using
            // the boolean formatter. The column name FI_DEELTED is spelled the same way in every
            // statement in this class.
            if (!CommUtility.fDataDbNullToEmpty(argRow["FI_USED"]))
            {
                clmBuilder.Append(nStr + "FI_USED");
                valBuilder.Append(CommUtility.fDataDbBoolToSqlValue(argRow["FI_USED"], nStr));
            }

            if (!CommUtility.fDataDbNullToEmpty(argRow["FI_DEELTED"]))
            {
                clmBuilder.Append(nStr + "FI_DEELTED");
                valBuilder.Append(CommUtility.fDataDbBoolToSqlValue(argRow["FI_DEELTED"], nStr));
            }

            clmBuilder.Append(nStr + "FI_ADD_VAR1");
            valBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_ADD_VAR1"], nStr));

            // The connection is created here but opened only inside the try, so an open failure is
            // caught and reported the same way as a statement failure.
            var dConnect = dbConDataHelper.fGetSqlConnion() as FbConnection;
            var dCommand = dConnect.CreateCommand();

            dCommand.CommandType = System.Data.CommandType.Text;
            // Produces INSERT INTO FINANCE_IMPORT (columns) VALUES (values) RETURNING FI_SEQ.
            dCommand.CommandText = string.Format("{0} ({1}) {2} ({3}) {4}",str1, clmBuilder.ToString(), str2, valBuilder.ToString(), str3);
                
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(dConnect, dbConDataHelper.databaseServerType);
                // Even this single statement runs in an explicit transaction, which is committed
                // only after ExecuteScalar succeeds.
                var dTran = dConnect.BeginTransaction();
                dCommand.Transaction = dTran;

                try
                {
                    object tranResult = dCommand.ExecuteScalar();
                    // The returned key is unboxed straight to long, so the provider must hand it
                    // back as a 64-bit integer. Otherwise the cast throws, and the catch below
                    // rolls the insert back.
                    if (tranResult != null) { result = (long)tranResult; }
                    dTran.Commit();
                }
                catch (Exception ex)
                {
                    // Rolls back, then rethrows with the original message and inner exception; the
                    // outer catch wraps it once more.
                    dTran.Rollback();
                    throw new Exception(ex.Message, ex);
                }

            }
            catch (Exception ex)
            {
                // Every failure, whether in opening the connection or executing the insert, is
                // reported with the same database-configuration prefix followed by the inner
                // message.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (dCommand != null){dCommand.Dispose(); dCommand = null;}
                // The connection is closed only if it is still open, then disposed; this runs on
                // success and on failure.
                if (dConnect != null){if (dConnect.State != System.Data.ConnectionState.Closed) { dConnect.Close(); } dConnect.Dispose(); dConnect = null; }
            }

            // Returns the new FI_SEQ, or -1 if the database returned nothing.
            return result;

        }

        /// <summary>
        /// 헌금 가져오기 수정
        /// FINANCE_IMPORT
        /// </summary>
        protected internal long mFinance_Import_Update(DataRow argRow)
        {

            // The row must exist and carry a non-blank FI_SEQ, since that is the only key the
            // WHERE clause uses. Null, DBNull and whitespace are all rejected before any SQL is
            // built.
            if (argRow == null) { throw new Exception("등록할 데이터가 없습니다.[E050030]"); }
            if ((argRow["FI_SEQ"] == null || argRow["FI_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(argRow["FI_SEQ"].ToString())))
            { throw new Exception("수정할 데이터가 부족합니다. [E050040]"); }

            // Declared as int although the method returns long; it is set to 1 only after the
            // commit.
            int result = -1;
            string upStr = " UPDATE FINANCE_IMPORT SET ";

            StringBuilder clmBuilder = new StringBuilder();
            StringBuilder whereBuilder = new StringBuilder();
            // colnStr is the separator handed to each SET helper. It is a blank for the first
            // assignment and a comma for all later ones, so the SET list never starts with a
            // comma.
            string colnStr = " ";

            whereBuilder.Append(" WHERE (FI_SEQ = @FI_SEQ) ");

            // FI_MOD_TIMESTAMP is always the first assignment, so it is the one that gets the
            // blank separator. Moving another column ahead of it requires moving the separator
            // switch as well.
            clmBuilder.Append(CommUtility.fDataDbDateTimeToSqlValue(argRow["FI_MOD_TIMESTAMP"], "FI_MOD_TIMESTAMP", colnStr));

            colnStr = " , ";


            // Unlike the insert, numeric columns go through fDataDbIntToSqlValue and text through
            // fDataDbStrToSqlValue, and each helper receives the column name to build the
            // assignment. The row must also contain FI_ACCOUNT_NAME, FI_ACCOUNT_SUB,
            // FI_ACCOUNT_SUB_NAME, FI_ACCOUNT_DSUB and FI_ACCOUNT_DSUB_NAME, which the insert
            // never reads.
            clmBuilder.Append(CommUtility.fDataDbDateToSqlValue(argRow["FI_IN_DATE"], "FI_IN_DATE", colnStr));
            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_REG_CM_SEQ"], "FI_REG_CM_SEQ", colnStr));
            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_REG_ADM_SEQ"], "FI_REG_ADM_SEQ", colnStr));
            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_MOD_CM_SEQ"], "FI_MOD_CM_SEQ", colnStr));
            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_MOD_ADM_SEQ"], "FI_MOD_ADM_SEQ", colnStr));
            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_IMPORT_TYPE"], "FI_IMPORT_TYPE", colnStr));

            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_PAY_TYPE"], "FI_PAY_TYPE", colnStr));
            clmBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_PAY_TYPE_COMMENT"], "FI_PAY_TYPE_COMMENT", colnStr));
            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_AMOUNT"], "FI_AMOUNT", colnStr));

            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_VERIFICATION_CM_SEQ"], "FI_VERIFICATION_CM_SEQ", colnStr));
            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_ORG_YEAR"], "FI_ORG_YEAR", colnStr));
            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_ORG_SEQ"], "FI_ORG_SEQ", colnStr));

            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_DEBTOR_CM_SEQ"], "FI_DEBTOR_CM_SEQ", colnStr));
            clmBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_COMM_GIFTER"], "FI_COMM_GIFTER", colnStr));

            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_ACCOUNT"], "FI_ACCOUNT", colnStr));
            clmBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_ACCOUNT_NAME"], "FI_ACCOUNT_NAME", colnStr));
            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_ACCOUNT_SUB"], "FI_ACCOUNT_SUB", colnStr));
            clmBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_ACCOUNT_SUB_NAME"], "FI_ACCOUNT_SUB_NAME", colnStr));
            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_ACCOUNT_DSUB"], "FI_ACCOUNT_DSUB", colnStr));
            clmBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_ACCOUNT_DSUB_NAME"], "FI_ACCOUNT_DSUB_NAME", colnStr));

            clmBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_COMMENT"], "FI_COMMENT", colnStr));

            clmBuilder.Append(CommUtility.fDataDbIntToSqlValue(argRow["FI_WORSHIP_SEQ"], "FI_WORSHIP_SEQ", colnStr));
            clmBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_WORSHIP_NAME"], "FI_WORSHIP_NAME", colnStr));

            // Both flag columns are always passed to the helper here, whereas the insert leaves
            // them out when they are empty.
            clmBuilder.Append(CommUtility.fDataDbBoolToSqlValue(argRow["FI_USED"], "FI_USED", colnStr));
            clmBuilder.Append(CommUtility.fDataDbBoolToSqlValue(argRow["FI_DEELTED"], "FI_DEELTED", colnStr));

            clmBuilder.Append(CommUtility.fDataDbStrToSqlValue(argRow["FI_ADD_VAR1"], "FI_ADD_VAR1", colnStr));


            var dConnect = dbConDataHelper.fGetSqlConnion() as FbConnection;
            var dCommand = dConnect.CreateCommand();

            dCommand.CommandType = System.Data.CommandType.Text;
            // Gives UPDATE FINANCE_IMPORT SET assignments WHERE (FI_SEQ = @FI_SEQ); only the key
            // is bound as a parameter.
            dCommand.CommandText = string.Format("{0} {1} {2} ", upStr, clmBuilder.ToString(), whereBuilder.ToString());
            // The key is bound in its string form.
            dCommand.Parameters.AddWithValue("@FI_SEQ", argRow["FI_SEQ"].ToString());

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(dConnect, dbConDataHelper.databaseServerType);
                var dTran = dConnect.BeginTransaction();
                dCommand.Transaction = dTran; 
                try
                {
                    dCommand.ExecuteNonQuery();
                    dTran.Commit();
                    // The result becomes 1 once the commit succeeds, however many rows matched; an
                    // FI_SEQ that matches no row still returns 1.
                    result = 1;
                }
                catch (Exception ex)
                {
                    dTran.Rollback();

                    // On failure the command and connection are disposed and set to null before
                    // rethrowing. The null checks in finally then skip them, so neither is
                    // disposed twice.
                    dCommand.Dispose(); dCommand = null;
                    dConnect.Close(); dConnect.Dispose(); dConnect = null;
                    throw new Exception(ex.Message, ex);
                }

            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (dCommand != null) { dCommand.Dispose(); dCommand = null; }
                if (dConnect != null) { if (dConnect.State != System.Data.ConnectionState.Closed) { dConnect.Close(); } dConnect.Dispose(); dConnect = null; }
            }

            // Returns 1 on success; every failure path throws rather than returning -1.
            return result;
        }


        /// <summary>
        /// 헌금 가져오기 삭제
        /// FINANCE_IMPORT
        /// </summary>
        protected internal int mFinance_Import_Delete(string argDelSeq, bool argIsPDelete)
        {

            // Requires a non-blank sequence string; single quotes are stripped from it before it
            // is bound.
            if ((argDelSeq == null || string.IsNullOrWhiteSpace(argDelSeq.ToString().Trim())))
            { throw new Exception("삭제할 코드 데이터 정보가 부족합니다."); }

            int result = -1;
            
            FbConnection dConnect = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cCommand = dConnect.CreateCommand();

            cCommand.CommandType = CommandType.Text;

            // argIsPDelete selects a physical DELETE. Otherwise the row stays and only FI_DEELTED
            // is set to 1, which the report query below excludes through fi_deelted=0.
            if (argIsPDelete)
            {
                cCommand.CommandText = "DELETE FROM FINANCE_IMPORT WHERE (FI_SEQ = @FI_SEQ)"; 
            }
            else
            {
                cCommand.CommandText = "UPDATE FINANCE_IMPORT SET FI_DEELTED = 1 where (FI_SEQ = @FI_SEQ)"; 
            }
            // The sequence is trimmed and has its single quotes removed before binding, so " 12' "
            // is bound as "12".
            cCommand.Parameters.AddWithValue("@FI_SEQ", argDelSeq.ToString().Trim().Replace("'", ""));

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(dConnect, dbConDataHelper.databaseServerType);
                var dTran = dConnect.BeginTransaction();
                cCommand.Transaction = dTran;

                try
                {
                    // The result is the affected row count from ExecuteNonQuery: 1 for a matching
                    // key, and 0 when no row has that FI_SEQ.
                    result = cCommand.ExecuteNonQuery();
                    dTran.Commit();
                }
                catch (Exception ex)
                {
                    dTran.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an open error, is wrapped with a delete-failed,
                // please-try-again message.
                throw new Exception("삭제에 실패하였습니다. 다시 시도 하여 주세요\n" + ex.Message, ex);
            }
            finally
            {
                // Unlike the other methods, cleanup here is unconditional: Close is called without
                // checking the connection state.
                cCommand.Dispose();
                cCommand = null;
                dConnect.Close();
                dConnect.Dispose();
                dConnect = null;
            }

            // Returns the affected row count; failures throw instead of returning -1.
            return result;

        }
        /// <summary>
        /// 헌금 가져오기 기부금수령증 작성 날짜를 통한 조회
        /// FINANCE_IMPORT
        /// </summary>
        protected internal long mFinance_Import_Christ(System.Data.DataTable argFillTable, List<DateTime> argSearchDate, int? arg_AccD1, int? arg_AccD2, int? arg_AccD3, int? arg_worship_seq, string arg_worship, bool arg_NoName, string[] arg_Christ, string[] arg_Nomal)
        {
            // Never reassigned, so the method returns -1; its results are delivered by adding rows
            // to argFillTable.
            long result = -1;
            // The caller supplies the table, which must already define every column written in the
            // read loop, including cm_seq and both ext_import_christ_type columns, or the row
            // indexer throws.
            if (argFillTable == null) { throw new Exception("입력할 데이터 테이블이 없습니다."); }

            FbConnection dConnect = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand cCommand = dConnect.CreateCommand();
            cCommand.CommandType = CommandType.Text;

            System.Text.StringBuilder sBuilder;

            sBuilder = new System.Text.StringBuilder(200);
            // The CTE fi_sum groups the qualifying import rows by fi_debtor_cm_seq and
            // fi_add_var1, and sums and counts fi_amount in each group. Only rows with fi_used=1,
            // fi_deelted=0 and fi_import_type=733 take part. accm is the row's account code,
            // reached through fi_account, and fccm is the code reached through fi_worship_seq,
            // whose cd_name feeds the worship-name filter.
            sBuilder.Append(@"
with fi_sum as (
    select fi.fi_debtor_cm_seq, fi.fi_add_var1, sum(fi.fi_amount) sum_amount, count(fi.fi_amount) count_amount
    from finance_import fi
        left outer join christ_code accm on ( fi.fi_account = accm.cd_seq )
        left outer join christ_code acca on ( accm.cd_d1 = acca.cd_seq )
        left outer join christ_code accb on ( accm.cd_d2 = accb.cd_seq )
        left outer join christ_code accc on ( accm.cd_d3 = accc.cd_seq )
        left outer join christ_code fccm on ( fi.fi_worship_seq = fccm.cd_seq )
    where fi.fi_used=1 and fi.fi_deelted=0 and fi.fi_import_type=733 
");
            // Exactly one date filters for that day, and exactly two give an inclusive range from
            // the first to the second. A null list or any other count applies no date filter.
            // Dates are written into the SQL as yyyy.MM.dd literals.
            if (argSearchDate != null)
            {
                if (argSearchDate.Count == 1)
                {
                    sBuilder.Append(string.Format(" and fi.fi_in_date = '{0}' ", argSearchDate[0].ToString("yyyy.MM.dd")));
                }
                else if (argSearchDate.Count == 2)
                {
                    sBuilder.Append(string.Format(" and (fi.fi_in_date >= '{0}' and fi.fi_in_date <= '{1}') ", argSearchDate[0].ToString("yyyy.MM.dd"), argSearchDate[1].ToString("yyyy.MM.dd")));
                }
            }
            // Each account-level filter compares cd_d1, cd_d2 or cd_d3 of the row's account code
            // with the given number. A null argument skips that filter.
            if (arg_AccD1 != null && !string.IsNullOrWhiteSpace(arg_AccD1.ToString()))
            {
                sBuilder.Append(string.Format(" and accm.cd_d1 = {0} ", arg_AccD1.ToString()));
            }
            if (arg_AccD2 != null && !string.IsNullOrWhiteSpace(arg_AccD2.ToString()))
            {
                sBuilder.Append(string.Format(" and accm.cd_d2 = {0} ", arg_AccD2.ToString()));
            }
            if (arg_AccD3 != null && !string.IsNullOrWhiteSpace(arg_AccD3.ToString()))
            {
                sBuilder.Append(string.Format(" and accm.cd_d3 = {0} ", arg_AccD3.ToString()));
            }
            if (arg_worship_seq != null && !string.IsNullOrWhiteSpace(arg_worship_seq.ToString()))
            {
                sBuilder.Append(string.Format(" and fi.fi_worship_seq = {0} ", arg_worship_seq.ToString()));
            }
            // The worship name is the only bound parameter and matches as a substring, so "x"
            // becomes '%x%' against fccm.cd_name.
            if (arg_worship != null && !string.IsNullOrWhiteSpace(arg_worship.ToString()))
            {
                sBuilder.Append(" and fccm.cd_name like @WORSHIP_NAME ");
                cCommand.Parameters.AddWithValue("@WORSHIP_NAME", "%" + arg_worship.ToString() + "%");
            }
            
            // All filters above sit inside the CTE, so they act before grouping. The outer query
            // joins christ_member on fi_debtor_cm_seq and reshapes cm_birthdayn into yyyy-mm-dd by
            // substring, so 19800512 becomes 1980-05-12.
            sBuilder.Append(@"
    group by fi.fi_debtor_cm_seq, fi.fi_add_var1
)
select fi.sum_amount, fi.count_amount, fi.fi_add_var1,
    fi.fi_debtor_cm_seq, cm.cm_code, cm.cm_name, cm.cm_gender, cm.cm_family_parther_cm_name, cm_add_var1
    , substring(cm.cm_birthdayn from 1 for 4 ) || '-' || substring(cm.cm_birthdayn from 5 for 2 ) || '-' || substring(cm.cm_birthdayn from 7 for 2 ) as CM_BIRTHDAY
from fi_sum fi
    left outer join christ_member cm on ( fi.fi_debtor_cm_seq = cm.cm_seq )
");
           // strAnd starts as where and becomes and after the first outer condition is appended,
           // so the conditions join correctly in any combination.
           string strWhere = "";

            if (arg_NoName)
            {
                // arg_NoName keeps only the groups that have neither a member sequence nor free
                // text in fi_add_var1, the same groups classified as code 0 below.
                strWhere = @"( fi.fi_debtor_cm_seq is null and ( fi.fi_add_var1 is null or fi.fi_add_var1 = '' )) ";
            }
            string strAnd = " where ";

            if (!string.IsNullOrEmpty(strWhere))
            {
                sBuilder.Append(strAnd + strWhere);
                strAnd = " and ";
            }

            // Each non-blank name in arg_Christ adds a substring match on cm.cm_name, and the
            // matches are joined by or. Single quotes and percent signs are removed first, so
            // "O'Kim" matches '%OKim%'.
            string strKind = "";
            if (arg_Christ != null && arg_Christ.Length > 0)
            {
                foreach (string vl in arg_Christ)
                {
                    if (vl != null && !string.IsNullOrWhiteSpace(vl))
                    {
                        if (strKind.Length > 0) { strKind += " or "; }
                        strKind += " cm.cm_name like '%" + vl.Replace("'", "").Replace("%", "") + "%' ";
                    }
                }
            }

            // arg_Nomal builds the same kind of or-list against the free-text giver field
            // fi.fi_add_var1.
            string strEtcKind = "";
            if (arg_Nomal != null && arg_Nomal.Length > 0)
            {
                foreach (string vl in arg_Nomal)
                {
                    if (vl != null && !string.IsNullOrWhiteSpace(vl))
                    {
                        if (strEtcKind.Length > 0) { strEtcKind += " or "; }
                        strEtcKind += " fi.fi_add_var1 like '%" + vl.Replace("'", "").Replace("%", "") + "%' ";
                    }
                }
            }

            // When both lists are given, a group qualifies if it matches either one, as in
            // ((cm.cm_name like '%A%') or (fi.fi_add_var1 like '%B%')). With only one list, only
            // that list is applied.
            if (!string.IsNullOrEmpty(strKind) && !string.IsNullOrEmpty(strEtcKind))
            {
                sBuilder.Append(strAnd + "((" + strKind + ") or (" + strEtcKind + "))");
                strAnd = " and ";
            }
            else
            {
                if (!string.IsNullOrEmpty(strKind))
                {
                    sBuilder.Append(strAnd + "(" + strKind + ")");
                    strAnd = " and ";
                }

                if (!string.IsNullOrEmpty(strEtcKind))
                {
                    sBuilder.Append(strAnd + "(" + strEtcKind + ")");
                    strAnd = " and ";
                }
            }

           

            sBuilder.Append("order by cm.cm_code, cm.cm_name, cm.cm_seq ");


            cCommand.CommandText = sBuilder.ToString();
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(dConnect, dbConDataHelper.databaseServerType);
                // The read runs inside a transaction that is committed after every row has been
                // copied.
                var dTran = dConnect.BeginTransaction();
                cCommand.Transaction = dTran;
                try
                {
                    FbDataReader FdDataReaed = cCommand.ExecuteReader();
                    while (FdDataReaed.Read())
                    {
                        // Each result row becomes a new row in argFillTable. cm_seq is filled from
                        // fi_debtor_cm_seq because the outer query does not select cm.cm_seq.
                        DataRow rw = argFillTable.NewRow();

                        rw["sum_amount"] = FdDataReaed["sum_amount"];
                        rw["count_amount"] = FdDataReaed["count_amount"];
                        rw["fi_add_var1"] = FdDataReaed["fi_add_var1"];
                        rw["fi_debtor_cm_seq"] = FdDataReaed["fi_debtor_cm_seq"];
                        rw["cm_seq"] = FdDataReaed["fi_debtor_cm_seq"];
                        rw["cm_code"] = FdDataReaed["cm_code"];
                        // When free text exists, it is appended to the member name, so Kim plus X
                        // gives KimX; with free text alone it is used by itself. Without free
                        // text, the member name is copied as read, possibly DBNull.
                        if (rw["fi_add_var1"] != null && rw["fi_add_var1"] != DBNull.Value)
                        {
                            if (FdDataReaed["cm_name"] != null && FdDataReaed["cm_name"] != DBNull.Value)
                            { rw["cm_name"] = FdDataReaed["cm_name"].ToString() + rw["fi_add_var1"].ToString(); }
                            else
                            { rw["cm_name"] = rw["fi_add_var1"].ToString(); }
                        }
                        else
                        { rw["cm_name"] = FdDataReaed["cm_name"]; }

                        rw["cm_gender"]= FdDataReaed["cm_gender"];
                        // When cm_birthdayn is empty, the SQL yields -- and stripping the dashes
                        // leaves nothing, so that case is stored as null, just like a DB null.
                        if (FdDataReaed["cm_birthday"] != null && FdDataReaed["cm_birthday"] != DBNull.Value)
                        {
                            if(FdDataReaed["cm_birthday"].ToString().Replace("-", "") == "")
                            {
                                rw["cm_birthday"] = null;
                            }
                            else
                            {
                                rw["cm_birthday"] = FdDataReaed["cm_birthday"];
                            }
                        }
                        else { rw["cm_birthday"] = null; }
                        rw["cm_family_parther_cm_name"] = FdDataReaed["cm_family_parther_cm_name"];
                        rw["cm_add_var1"] = FdDataReaed["cm_add_var1"];


                        // Classifies each group: code 0 when there is neither a member sequence
                        // nor free text, and 1 when a member sequence exists, even alongside free
                        // text. Code 2 is used when only free text exists, and each code is stored
                        // with a matching Korean label.
                        if ((rw["fi_debtor_cm_seq"] == null || rw["fi_debtor_cm_seq"] == DBNull.Value || string.IsNullOrWhiteSpace(rw["fi_debtor_cm_seq"].ToString())) &&
                            (rw["fi_add_var1"] == null || rw["fi_add_var1"] == DBNull.Value || string.IsNullOrWhiteSpace(rw["fi_add_var1"].ToString())))
                        {
                            rw["ext_import_christ_type"] = "무기명";
                            rw["ext_import_christ_type_code"] = "0";
                        }
                        else if ((rw["fi_debtor_cm_seq"] != null && rw["fi_debtor_cm_seq"] != DBNull.Value && !string.IsNullOrWhiteSpace(rw["fi_debtor_cm_seq"].ToString())))
                        {
                            rw["ext_import_christ_type"] = "성도";
                            rw["ext_import_christ_type_code"] = "1";
                        }
                        else if ((rw["fi_add_var1"] != null && rw["fi_add_var1"] != DBNull.Value && !string.IsNullOrWhiteSpace(rw["fi_add_var1"].ToString())))
                        {
                            rw["ext_import_christ_type"] = "일반";
                            rw["ext_import_christ_type_code"] = "2";
                        }
                        else
                        {
                            rw["ext_import_christ_type"] = "기타";
                            rw["ext_import_christ_type_code"] = "3";
                        }

                        // Rows are added as they are read, so rows copied before a failure stay in
                        // argFillTable even though the exception propagates.
                        argFillTable.Rows.Add(rw);
                    }
                    dTran.Commit();

                    // The reader is closed only after the commit, and only on the success path.
                    if (!FdDataReaed.IsClosed)
                    {
                        FdDataReaed.Close();
                        FdDataReaed.Dispose();
                        FdDataReaed = null;
                    }
                }
                catch (Exception ex)
                {
                    dTran.Rollback();
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                // Every failure here is wrapped with the same database-configuration prefix used
                // by the insert and the update.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                if (cCommand != null) { cCommand.Dispose(); cCommand = null; }
                if (dConnect != null) { if (dConnect.State != System.Data.ConnectionState.Closed) { dConnect.Close(); } dConnect.Dispose(); dConnect = null; }
            }

            return result;
        }
    }
}
