/*
 * Stores, lists and deletes sent-message records in the message_send_receipt table, and builds two
 * finance summaries from finance_import, one by month and one by top-level account code. Every
 * method takes a fresh connection from dbConDataHelper, opens it through
 * CommUtility.fOpen_mSystem_DbConnect, runs its commands inside one transaction, and closes and
 * disposes the connection in a finally block. Listing also deletes receipts older than the
 * one-year window before reading, so listing changes the table. The two finance methods share the
 * column layout from mFinance_Import_Christ_Detail_GetDataTable and build the same customer and
 * worship filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    // <summary>
    // 디비 사용 제어 부분
    // 쿼리 처리 & 개별 예외 메세지 처리
    // </summary>
    public partial class DbCmdHelper
    {
        /// <summary>
        /// 메세지 리스트 : 데이타 입력
        /// </summary>
        /// <param name="arg_row"></param>
        /// <returns>UUID</returns>
        /// <exception cref="System.Exception"></exception>
        internal string message_list_insert(DataRow arg_row)
        {
            // A null row is rejected before any connection is made, so no transaction is started
            // for it.
            if (arg_row == null)
            {
                throw new System.Exception("등록할 데이터가 없습니다.");
            }

            // Stays empty when the insert's RETURNING clause gives no value, so callers can test
            // for "" as "no key returned".
            string string_uuid = "";
            // reception_date is set by the server from 'Now' rather than taken from the row, so
            // the row's RECEPTION_DATE column is ignored; RETURNING uuid lets ExecuteScalar hand
            // back the stored key.
            string insert_query = @"
  insert into message_send_receipt
    (uuid, send_type, send_form, reserve_date, reception_date, send_num, subject, contents, send_amt, reception_no, att_file1, att_file_type1, att_file2, att_file_type2, att_file3, att_file_type3)
  values
    ( @uuid, @send_type, @send_form, cast(@reserve_date as timestamp), cast('Now' as timestamp), @send_num, @subject, @contents, @send_amt, @reception_no, @att_file1, @att_file_type1, @att_file2, @att_file_type2, @att_file3, @att_file_type3 ) returning uuid ";

            // Both commands are created on the same connection so they can share one transaction
            // later.
            FbConnection fbConn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand fbCommUUID = fbConn.CreateCommand();
            fbCommUUID.CommandType = CommandType.Text;
            // rdb$database holds exactly one row, so this select yields a single generated UUID
            // value for ExecuteScalar.
            fbCommUUID.CommandText = "select gen_uuid() from rdb$database";

            FbCommand fbCommIns = fbConn.CreateCommand();
            fbCommIns.CommandType = CommandType.Text;
            fbCommIns.CommandText = insert_query;

            // All parameters are declared up front with explicit types so that DBNull values still
            // bind with a known type.
            fbCommIns.Parameters.Add("@uuid", FbDbType.VarChar);
            fbCommIns.Parameters.Add("@send_type", FbDbType.VarChar);
            fbCommIns.Parameters.Add("@send_form", FbDbType.VarChar);
            fbCommIns.Parameters.Add("@reserve_date", FbDbType.TimeStamp);
            fbCommIns.Parameters.Add("@send_num", FbDbType.VarChar);
            fbCommIns.Parameters.Add("@subject", FbDbType.VarChar);
            fbCommIns.Parameters.Add("@contents", FbDbType.VarChar);
            fbCommIns.Parameters.Add("@send_amt", FbDbType.Integer);
            fbCommIns.Parameters.Add("@reception_no", FbDbType.VarChar);
            fbCommIns.Parameters.Add("@att_file1", FbDbType.Binary);
            fbCommIns.Parameters.Add("@att_file_type1", FbDbType.VarChar);
            fbCommIns.Parameters.Add("@att_file2", FbDbType.Binary);
            fbCommIns.Parameters.Add("@att_file_type2", FbDbType.VarChar);
            fbCommIns.Parameters.Add("@att_file3", FbDbType.Binary);
            fbCommIns.Parameters.Add("@att_file_type3", FbDbType.VarChar);

            // Placeholder only; the real key is filled in inside the transaction once gen_uuid()
            // has run.
            fbCommIns.Parameters["@uuid"].Value = "";
            fbCommIns.Parameters["@send_type"].Value = arg_row["SEND_TYPE"].ToString();
            fbCommIns.Parameters["@send_form"].Value = arg_row["SEND_FORM"].ToString();
            // Values are passed as they come from the row, so a DBNull RESERVE_DATE leaves the
            // column null, which the listing treats as "not reserved".
            fbCommIns.Parameters["@reserve_date"].Value = arg_row["RESERVE_DATE"];
            fbCommIns.Parameters["@send_num"].Value = arg_row["SEND_NUM"];
            fbCommIns.Parameters["@subject"].Value = arg_row["SUBJECT"];
            fbCommIns.Parameters["@contents"].Value = arg_row["CONTENTS"];
            fbCommIns.Parameters["@send_amt"].Value = arg_row["SEND_AMT"];
            fbCommIns.Parameters["@reception_no"].Value = arg_row["RECEPTION_NO"];

            // A missing or DBNull attachment is stored as DBNull; for a value that is not a byte
            // array, the as-cast yields null instead.
            if (arg_row["ATT_FILE1"] != null && arg_row["ATT_FILE1"] != System.DBNull.Value)
            {
                fbCommIns.Parameters["@att_file1"].Value = arg_row["ATT_FILE1"] as byte[];
            }
            else
            {
                fbCommIns.Parameters["@att_file1"].Value = System.DBNull.Value;
            }

            fbCommIns.Parameters["@att_file_type1"].Value = arg_row["ATT_FILE_TYPE1"];

            if (arg_row["ATT_FILE2"] != null && arg_row["ATT_FILE2"] != System.DBNull.Value)
            {
                fbCommIns.Parameters["@att_file2"].Value = arg_row["ATT_FILE2"] as byte[];
            }
            else
            {
                fbCommIns.Parameters["@att_file2"].Value = System.DBNull.Value;
            }

            fbCommIns.Parameters["@att_file_type2"].Value = arg_row["ATT_FILE_TYPE2"];

            if (arg_row["ATT_FILE3"] != null && arg_row["ATT_FILE3"] != System.DBNull.Value)
            {
                // Unlike the first two attachments, the third is passed as the raw cell value
                // without an as byte[] conversion.
                fbCommIns.Parameters["@att_file3"].Value = arg_row["ATT_FILE3"];
            }
            else
            {
                fbCommIns.Parameters["@att_file3"].Value = System.DBNull.Value;
            }

            fbCommIns.Parameters["@att_file_type3"].Value = arg_row["ATT_FILE_TYPE3"];

            // The outer try covers opening the connection and the inner one covers the
            // transaction, so a failure in either ends up rethrown through the outer catch.
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(fbConn, dbConDataHelper.databaseServerType);

                // Assigning the same transaction to both commands makes the UUID fetch and the
                // insert commit or roll back together.
                FbTransaction fbTransaction = fbConn.BeginTransaction();
                fbCommUUID.Transaction = fbTransaction;
                fbCommIns.Transaction = fbTransaction;

                try
                {
                    // If the UUID select returns null the @uuid value stays "", and that empty
                    // string is what gets inserted.
                    object tempObjUid = fbCommUUID.ExecuteScalar();
                    if (tempObjUid != null)
                    {
                        fbCommIns.Parameters["@uuid"].Value = tempObjUid.ToString();
                    }

                    // ExecuteScalar on an INSERT ... RETURNING reads back the returned uuid, which
                    // becomes the method's result.
                    object tempObj = fbCommIns.ExecuteScalar();
                    if (tempObj != null)
                    {
                        string_uuid = tempObj.ToString();
                    }

                    fbTransaction.Commit();
                }
                catch (System.Exception excep)
                {
                    // Rolls back both statements, then rethrows with the same message and the
                    // original exception kept as inner.
                    fbTransaction.Rollback();
                    throw new System.Exception(excep.Message, excep);
                }
            }
            catch (System.Exception excep)
            {
                // This catch also receives the rethrow from the inner catch, so every failure,
                // including a failed insert, reaches the caller with the database-settings prefix.
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + excep.Message, excep);
            }
            finally
            {
                // Only the insert command and the connection are released here; closing is skipped
                // when the connection never opened.
                if (fbCommIns != null)
                {
                    fbCommIns.Dispose();
                    fbCommIns = null;
                }
                if (fbConn != null)
                {
                    if (fbConn.State != ConnectionState.Closed)
                    {
                        fbConn.Close();
                    }
                    fbConn.Dispose();
                    fbConn = null;
                }
            }

            // Returns the uuid read back from the insert, or "" when none came back.
            return string_uuid;
        }

        /// <summary>
        /// 리스트 : 데이터 조회
        /// </summary>
        /// <param name="arg_type"></param>
        /// <param name="arg_from"></param>
        /// <param name="arg_is_reserve"></param>
        /// <param name="arg_is_limit_OneYear"></param>
        /// <param name="arg_From_DateTime"></param>
        /// <param name="arg_To_DateTime"></param>
        /// <param name="arg_From_Reserve_DateTime"></param>
        /// <param name="arg_To_Reserve_DateTime"></param>
        /// <returns></returns>
        /// <exception cref="System.Exception"></exception>
        internal DataTable message_list_select(string arg_type, string arg_from
                                                , bool? arg_is_reserve, bool? arg_is_limit_OneYear
                                                , DateTime? arg_From_DateTime, DateTime? arg_To_DateTime
                                                , DateTime? arg_From_Reserve_DateTime, DateTime? arg_To_Reserve_DateTime)
        {
            // The row assignments below rely on the template having every column they write,
            // including CHK, STATUS, STATUS_TEXT and the SEND_AMT_* fields.
            DataTable tempTable = message_list_DataTable_Template();

            StringBuilder sb = new StringBuilder();

            sb.Append(@" select * from message_send_receipt ");

            // Conditions are collected first and joined afterwards, so the first one gets "where"
            // and each later one gets "and".
            List<string> whereList = new List<string>();

            // 메세지 타입
            if (!string.IsNullOrWhiteSpace(arg_type))
            {
                whereList.Add(@" send_type = @send_type ");
            }

            // 메세지 전송수단
            if (!string.IsNullOrWhiteSpace(arg_from))
            {
                whereList.Add(@" send_form = @send_form ");
            }

            // 예약메세지
            if (arg_is_reserve != null && (bool)arg_is_reserve == true)
            {
                // A false flag and a null flag behave the same: no reserve filter, so non-reserved
                // messages are listed as well.
                whereList.Add(@" reserve_date is not null ");
            }

            // 1년정책
            if (arg_is_limit_OneYear != null && (bool)arg_is_limit_OneYear == true)
            {
                // Today's date is put into the SQL as a 'yyyy-MM-dd' literal, and rows pass when
                // datediff in years from reception_date to today is at most 1.
                whereList.Add(@" datediff(year ,cast(reception_date as date),cast('" + System.DateTime.Now.ToString("yyyy-MM-dd") + @"' as date)) <= 1 ");
            }

            // Example: with arg_type "sms" and arg_is_reserve true the text becomes " select *
            // from message_send_receipt  where  send_type = @send_type  and  reserve_date is not
            // null ".
            for (int intIndx = 0; intIndx < whereList.Count; intIndx++)
            {
                sb.Append(((intIndx == 0) ? @" where " : @" and ") + whereList[intIndx]);
            }

            FbConnection fbConn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand fbCommSelNdel = fbConn.CreateCommand();
            // fbCommSel is used for the delete statement and fbCommSelNdel for the select, despite
            // their names.
            FbCommand fbCommSel = fbConn.CreateCommand();
            fbCommSelNdel.CommandType = CommandType.Text;
            fbCommSelNdel.CommandText = sb.ToString() + @" order by reception_date desc";
            if (!string.IsNullOrWhiteSpace(arg_type))
            {
                // The type value is lower-cased and trimmed while the form value is only trimmed,
                // so a send_form match is case-sensitive to what the caller passes.
                fbCommSelNdel.Parameters.Add("@send_type", FbDbType.VarChar).Value = arg_type.ToLower().Trim();
            }
            if (!string.IsNullOrWhiteSpace(arg_from))
            {
                fbCommSelNdel.Parameters.Add("@send_form", FbDbType.VarChar).Value = arg_from.Trim();
            }
            fbCommSel.CommandType = CommandType.Text;
            // Removes receipts whose datediff in years from reception_date to today is greater
            // than 1, the complement of the one-year filter above.
            fbCommSel.CommandText = @" delete from message_send_receipt where datediff(year ,cast(reception_date as date),cast('" + System.DateTime.Now.ToString("yyyy-MM-dd") + @"' as date)) > 1; ";

            try
            {
                // Captured once so every row's reservation time is compared with the same instant.
                DateTime dtNow = System.DateTime.Now;

                CommUtility.fOpen_mSystem_DbConnect(fbConn, dbConDataHelper.databaseServerType);
                
                FbTransaction fbTransaction = fbConn.BeginTransaction();
                fbCommSel.Transaction = fbTransaction;
                fbCommSelNdel.Transaction = fbTransaction;

                try
                {
                    // The delete runs first in the same transaction, so the rows it removes are
                    // never read, and the commit below makes both the delete and the read final
                    // together.
                    fbCommSel.ExecuteNonQuery();
                    FbDataReader fbReader = fbCommSelNdel.ExecuteReader();
                    while (fbReader.Read())
                    {
                        DataRow newRow = tempTable.NewRow();
                        // Every row starts with CHK false.
                        newRow["CHK"] = false;
                        newRow["UUID"] = fbReader["UUID"];
                        newRow["SEND_TYPE"] = fbReader["SEND_TYPE"];
                        newRow["SEND_FORM"] = fbReader["SEND_FORM"];
                        newRow["RESERVE_DATE"] = fbReader["RESERVE_DATE"];
                        newRow["RECEPTION_DATE"] = fbReader["RECEPTION_DATE"];
                        newRow["SEND_NUM"] = fbReader["SEND_NUM"];
                        newRow["SUBJECT"] = fbReader["SUBJECT"];
                        newRow["CONTENTS"] = fbReader["CONTENTS"];
                        newRow["SEND_AMT"] = fbReader["SEND_AMT"];
                        newRow["RECEPTION_NO"] = fbReader["RECEPTION_NO"];
                        newRow["ATT_FILE1"] = fbReader["ATT_FILE1"];
                        newRow["ATT_FILE_TYPE1"] = fbReader["ATT_FILE_TYPE1"];
                        newRow["ATT_FILE2"] = fbReader["ATT_FILE2"];
                        newRow["ATT_FILE_TYPE2"] = fbReader["ATT_FILE_TYPE2"];
                        newRow["ATT_FILE3"] = fbReader["ATT_FILE3"];
                        newRow["ATT_FILE_TYPE3"] = fbReader["ATT_FILE_TYPE3"];
                        newRow["SEND_AMT_S"] = fbReader["SEND_AMT_S"];
                        newRow["SEND_AMT_F"] = fbReader["SEND_AMT_F"];
                        newRow["SEND_AMT_C"] = fbReader["SEND_AMT_C"];
                        newRow["SEND_AMT_R"] = fbReader["SEND_AMT_R"];
                        newRow["RECEIVE_NO"] = fbReader["RECEIVE_NO"];
                        newRow["SENDING_DATE"] = fbReader["SENDING_DATE"];

                        // Status is derived only for reserved rows; rows without RESERVE_DATE keep
                        // whatever STATUS the template gives them. Example with now 10:00: a
                        // reservation at 10:20 gives "1" 대기, one at 10:10 gives "2" 준비, and one at
                        // 09:50 gives "9" 완료.
                        if (newRow["RESERVE_DATE"] != null && newRow["RESERVE_DATE"] != System.DBNull.Value)
                        {   // 예약이 있는것
                            DateTime dtReserveDate = (DateTime)newRow["RESERVE_DATE"];

                            if (dtReserveDate > dtNow)
                            {
                                // Exactly 15 minutes ahead is not greater than now plus 15
                                // minutes, so it falls into "2".
                                if (dtReserveDate > dtNow.AddMinutes(15))
                                {
                                    newRow["STATUS"] = @"1";
                                    newRow["STATUS_TEXT"] = @"대기";
                                }
                                else
                                {
                                    newRow["STATUS"] = @"2";
                                    newRow["STATUS_TEXT"] = @"준비";
                                }
                            }
                            else
                            {
                                newRow["STATUS"] = @"9";
                                newRow["STATUS_TEXT"] = @"완료";
                            }
                        }

                        tempTable.Rows.Add(newRow);
                    }

                    // Committing here is what makes the earlier delete permanent; the reader has
                    // already been read to the end.
                    fbTransaction.Commit();

                    if (!fbReader.IsClosed)
                    {
                        fbReader.Close();
                        fbReader.Dispose();
                        fbReader = null;
                    }
                }
                catch (System.Exception excep)
                {
                    // Rolling back also undoes the delete, so a failed read leaves the table
                    // unchanged.
                    fbTransaction.Rollback();
                    throw new System.Exception(excep.Message, excep);
                }
            }
            catch (System.Exception excep)
            {
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + excep.Message, excep);
            }
            finally
            {
                // Only the select command and the connection are released in this block.
                if (fbCommSelNdel != null)
                {
                    fbCommSelNdel.Dispose();
                    fbCommSelNdel = null;
                }
                if (fbConn != null)
                {
                    if (fbConn.State != ConnectionState.Closed)
                    {
                        fbConn.Close();
                    }
                    fbConn.Dispose();
                    fbConn = null;
                }
            }

            // Rows are in descending reception_date order, as produced by the query.
            return tempTable;
        }

        /// <summary>
        /// 리스트 : 결과 업데이트
        /// </summary>
        /// <returns></returns>
        internal bool message_list_update_result()
        {
            bool returnBol = false;

            return returnBol;
        }
        /// <summary>
        /// 리스트 : 지정 데이타 삭제
        /// </summary>
        /// <param name="arg_uid"></param>
        /// <returns></returns>
        internal bool message_list_delete(string[] arg_uid)
        {
            // A null or empty id list returns false without opening a connection, since "in ( )"
            // with nothing inside would not be valid SQL.
            if (arg_uid == null || arg_uid.Length < 1)
            {
                return false;
            }

            bool boolResult = false;

            string commSeparator = "";
            StringBuilder sb = new StringBuilder();
            int intUidIndx = 0;
            // Builds one placeholder per id; for three ids the text is " @uid0, @uid1, @uid2"
            // inside the in list.
            foreach (string _uid in arg_uid)
            {
                sb.Append(commSeparator + @" @uid" + intUidIndx.ToString());
                commSeparator = ",";
                intUidIndx++;
            }

            FbConnection fbConn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand fbCommDel = fbConn.CreateCommand();
            fbCommDel.CommandType = CommandType.Text;
            fbCommDel.CommandText = @" delete from message_send_receipt where uuid in ( " + sb.ToString() + ")  ";
            for (int intIndx = 0; intIndx < arg_uid.Length; intIndx++)
            {
                // Parameters are numbered in the same order as the placeholders, so @uidN binds to
                // arg_uid[N].
                fbCommDel.Parameters.Add("@uid" + intIndx.ToString(), FbDbType.VarChar).Value = arg_uid[intIndx];
            }

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(fbConn, dbConDataHelper.databaseServerType);

                FbTransaction fbTransaction = fbConn.BeginTransaction();
                fbCommDel.Transaction = fbTransaction;

                try
                {
                    // Ids that match no row raise no error; the result is true only when at least
                    // one row was removed.
                    int intResult = fbCommDel.ExecuteNonQuery();
                    if (intResult > 0)
                    {
                        boolResult = true;
                    }

                    // The delete is committed even when it removed nothing, which leaves the table
                    // unchanged.
                    fbTransaction.Commit();
                }
                catch (System.Exception excep)
                {
                    fbTransaction.Rollback();
                    throw new System.Exception(excep.Message, excep);
                }
            }
            catch (System.Exception excep)
            {
                // As in the other methods, query failures as well as connection failures get the
                // database-settings prefix.
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + excep.Message, excep);
            }
            finally
            {
                if (fbCommDel != null)
                {
                    fbCommDel.Dispose();
                    fbCommDel = null;
                }
                if (fbConn != null)
                {
                    if (fbConn.State != ConnectionState.Closed)
                    {
                        fbConn.Close();
                    }
                    fbConn.Dispose();
                    fbConn = null;
                }
            }

            return boolResult;
        }

        #region 재정관리

        #region 통계 탭

        #region 내역 조회

        protected internal DataTable mFinance_Import_Christ_Detail_GetDataTable()
        {
            // Shared row layout for the finance summaries: code columns hold keys, code_txt
            // columns hold display text, and value holds a summed amount.
            DataTable newTable = new DataTable()
            {
                Columns = {
                    { "code", typeof(string) },
                    { "code1", typeof(string) },
                    { "code2", typeof(string) },
                    { "code3", typeof(string) },
                    { "code_txt", typeof(string) },
                    { "code_txt1", typeof(string) },
                    { "code_txt2", typeof(string) },
                    { "code_txt3", typeof(string) },
                    { "value", typeof(decimal) }
                }
            };

            return newTable;
        }

        protected internal bool mFinance_Import_Christ_Detail_Month(DataTable argFillTable, List<DateTime> argSearchDate
            , string arg_cType, string arg_cUnique, string arg_cName
            , string arg_cWorship_Unique)
        {
            // The caller's table receives the result rows, so it must exist beforehand.
            if (argFillTable == null)
            {
                throw new System.Exception(@"입력할 데이터 테이블이 없습니다.");
            }

            // Rows are first built in a private table and copied into the caller's table only
            // after the query succeeded, so a failed query adds nothing to argFillTable.
            DataTable tempTable = mFinance_Import_Christ_Detail_GetDataTable();

            FbConnection fbConn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand fbCommSel = fbConn.CreateCommand();
            fbCommSel.CommandType = CommandType.Text;

            StringBuilder sb = new StringBuilder(200);
            // Every query counts only rows with fi_used=1, fi_deelted=0 and fi_import_type=733,
            // grouped later by year and month of fi_in_date.
            sb.Append(@"
select extract(year from fi.fi_in_date) as ext_yy, extract(month from fi.fi_in_date) as ext_mm, count(fi.fi_amount) ext_cnt, sum(fi.fi_amount) ext_amt
from finance_import fi
where fi.fi_used=1 and fi.fi_deelted=0 and fi.fi_import_type=733

            ");
            if (argSearchDate != null)
            {
                // One date selects exactly that calendar month; a list of any other length than
                // one or two adds no date filter.
                if (argSearchDate.Count == 1)
                {
                    sb.Append(string.Format(@" and (extract(year from fi.fi_in_date) = '{0}' and extract(month from fi.fi_in_date) = '{1}') ", argSearchDate[0].ToString("yyyy"), argSearchDate[0].ToString("MM")));
                }
                else if (argSearchDate.Count == 2)
                {
                    // Two dates give an inclusive month range compared as year*100+month; for
                    // example 2024-01-15 and 2024-06-03 give 202401 <= ym <= 202406, so the day
                    // part of each date is ignored.
                    sb.Append(string.Format(@" and ((extract(year from fi.fi_in_date) * 100 + extract(month from fi.fi_in_date)) >= {0} ", argSearchDate[0].ToString("yyyyMM")));
                    sb.Append(string.Format(@"  and (extract(year from fi.fi_in_date) * 100 + extract(month from fi.fi_in_date)) <= {0}) ", argSearchDate[1].ToString("yyyyMM")));
                }
            }

            if (arg_cType != null)
            {
                // "2" adds no filter, "0" keeps rows with no debtor seq and a blank or null
                // fi_add_var1, "1" matches the debtor seq to arg_cUnique, and any other value
                // matches fi_add_var1 to arg_cName for rows without a debtor seq; a null arg_cType
                // adds no filter.
                switch (arg_cType)
                {
                    case "2":
                        // 전체는 where 절 없이
                        break;
                    case "0":
                        sb.Append(@" and (fi.fi_debtor_cm_seq is null and (fi.fi_add_var1 = '' or fi.fi_add_var1 is null)) ");
                        break;
                    case "1":
                        sb.Append(@" and fi.fi_debtor_cm_seq = @cUnique ");
                        fbCommSel.Parameters.AddWithValue("@cUnique", arg_cUnique);
                        break;
                    default:
                        sb.Append(@" and (fi.fi_debtor_cm_seq is null and fi.fi_add_var1 = @cName ) ");
                        fbCommSel.Parameters.AddWithValue("@cName", arg_cName);
                        break;
                }
            }

            if (arg_cWorship_Unique != null)
            {
                // A null worship value means all worship entries are counted.
                sb.Append(@" and fi.fi_worship_seq = @cWorship_Unique ");
                fbCommSel.Parameters.AddWithValue("@cWorship_Unique", arg_cWorship_Unique);
            }

            // Grouping and ordering by the select aliases gives one row per year and month in
            // ascending order.
            fbCommSel.CommandText = sb.ToString() + @" group by ext_yy, ext_mm order by ext_yy, ext_mm ";

            try
            {
                // Only a failure to open the connection gets the database-settings prefix here;
                // query failures below keep their own message.
                CommUtility.fOpen_mSystem_DbConnect(fbConn, dbConDataHelper.databaseServerType);
            }
            catch (System.Exception excep)
            {
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + excep.Message, excep);
            }

            FbTransaction fbTransaction = fbConn.BeginTransaction();
            fbCommSel.Transaction = fbTransaction;

            try
            {
                FbDataReader reader = fbCommSel.ExecuteReader();
                while (reader.Read())
                {
                    DataRow newRow = tempTable.NewRow();
                    // The month is not zero-padded, so 2024 and 3 give code "20243" and code_txt
                    // "2024. 3."; code1 and code2 keep the raw parts.
                    newRow["code"] = reader["ext_yy"].ToString() + reader["ext_mm"].ToString();
                    newRow["code1"] = reader["ext_yy"];
                    newRow["code2"] = reader["ext_mm"];
                    newRow["code_txt"] = reader["ext_yy"].ToString() + ". " + reader["ext_mm"].ToString() + ".";
                    // Only the summed amount is kept; the count column from the query is not
                    // copied.
                    newRow["value"] = reader["ext_amt"];

                    tempTable.Rows.Add(newRow);
                }
                fbTransaction.Commit();

                if (!reader.IsClosed)
                {
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                }
            }
            catch (System.Exception excep)
            {
                fbTransaction.Rollback();
                throw new System.Exception(excep.Message, excep);
            }
            finally
            {
                if (fbCommSel != null)
                {
                    fbCommSel.Dispose();
                    fbCommSel = null;
                }
                if (fbConn != null)
                {
                    if (fbConn.State != ConnectionState.Closed)
                    {
                        fbConn.Close();
                    }
                    fbConn.Dispose();
                    fbConn = null;
                }
            }

            // ImportRow copies each row into the caller's table with values matched to columns by
            // name.
            foreach (DataRowView dr in tempTable.DefaultView)
            {
                DataRow row = dr.Row;
                argFillTable.ImportRow(row);
            }

            // Returns true on success; every failure path throws instead of returning false.
            return true;
        }

        protected internal bool mFinance_Import_Christ_Detail_Account(DataTable argFillTable, List<DateTime> argSearchDate
            , string arg_cType, string arg_cUnique, string arg_cName
            , string arg_cWorship_Unique)
        {
            // Same precondition as the monthly summary.
            if (argFillTable == null)
            {
                throw new System.Exception(@"입력할 데이터 테이블이 없습니다.");
            }

            // Unlike the monthly summary, rows are added straight to the caller's table, so it
            // needs code, code_txt and value columns, and rows read before a failure stay in it.
            DataTable tempTable = argFillTable;

            FbConnection fbConn = this.dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand fbCommSel = fbConn.CreateCommand();
            fbCommSel.CommandType = CommandType.Text;

            StringBuilder sb = new StringBuilder(200);
            // The inner query sums amounts per cd_d1 of each row's account code, using the same
            // base conditions as the monthly summary; the left join keeps rows whose account has
            // no christ_code entry, grouped under a null cd_d1.
            sb.Append(@"
with fi_sum as (
    select  acc.cd_d1, count(fi.fi_amount) ext_cnt, sum(fi.fi_amount) ext_amt
    from finance_import fi
        left outer join christ_code acc on (fi.fi_account = acc.cd_seq)
    where fi.fi_used=1 and fi.fi_deelted=0 and fi.fi_import_type=733

            ");
            if (argSearchDate != null)
            {
                // Here one date means everything from that day onward, not a single month.
                if (argSearchDate.Count == 1)
                {
                    sb.Append(string.Format(@" and fi.fi_in_date >= '{0}' ", argSearchDate[0].ToString("yyyy-MM-dd")));
                }
                else if (argSearchDate.Count == 2)
                {
                    // Two dates give a range compared as 'yyyy-MM-dd' literals against fi_in_date,
                    // with both ends inclusive.
                    sb.Append(string.Format(@" and (fi.fi_in_date >= '{0}' and fi.fi_in_date <= '{1}')  ", argSearchDate[0].ToString("yyyy-MM-dd"), argSearchDate[1].ToString("yyyy-MM-dd")));
                }
            }

            if (arg_cType != null)
            {
                // Same customer filter as the monthly summary, so the two summaries cover the same
                // rows for the same arguments.
                switch (arg_cType)
                {
                    case "2":
                        // 전체는 where 절 없이
                        break;
                    case "0":
                        sb.Append(@" and (fi.fi_debtor_cm_seq is null and (fi.fi_add_var1 = '' or fi.fi_add_var1 is null)) ");
                        break;
                    case "1":
                        sb.Append(@" and fi.fi_debtor_cm_seq = @cUnique ");
                        fbCommSel.Parameters.AddWithValue("@cUnique", arg_cUnique);
                        break;
                    default:
                        sb.Append(@" and (fi.fi_debtor_cm_seq is null and fi.fi_add_var1 = @cName ) ");
                        fbCommSel.Parameters.AddWithValue("@cName", arg_cName);
                        break;
                }
            }

            if (arg_cWorship_Unique != null)
            {
                sb.Append(@" and fi.fi_worship_seq = @cWorship_Unique ");
                fbCommSel.Parameters.AddWithValue("@cWorship_Unique", arg_cWorship_Unique);
            }

            // The outer select joins christ_code again to turn each cd_d1 into its display text
            // and orders groups by that code's cd_sort_no.
            fbCommSel.CommandText = sb.ToString() + @"
    group by acc.cd_d1
)
select fi.*, acc.cd_text as ext_d1_text
from fi_sum fi
  left outer join christ_code acc on (fi.cd_d1 = acc.cd_seq)
order by acc.cd_sort_no ";

            try
            {
                CommUtility.fOpen_mSystem_DbConnect(fbConn, dbConDataHelper.databaseServerType);
            }
            catch (System.Exception excep)
            {
                throw new System.Exception("데이타베이스 설정이 잘못되었습니다.\n" + excep.Message, excep);
            }

            FbTransaction fbTransaction = fbConn.BeginTransaction();
            fbCommSel.Transaction = fbTransaction;

            try
            {
                FbDataReader reader = fbCommSel.ExecuteReader();
                while (reader.Read())
                {
                    DataRow newRow = tempTable.NewRow();
                    // code holds the cd_d1 key and code_txt its text, which becomes "" when no
                    // matching code row exists.
                    newRow["code"] = reader["cd_d1"];
                    newRow["code_txt"] = reader["ext_d1_text"].ToString();
                    newRow["value"] = reader["ext_amt"];

                    tempTable.Rows.Add(newRow);
                }
                fbTransaction.Commit();

                if (!reader.IsClosed)
                {
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                }
            }
            catch (System.Exception excep)
            {
                fbTransaction.Rollback();
                throw new System.Exception(excep.Message, excep);
            }
            finally
            {
                if (fbCommSel != null)
                {
                    fbCommSel.Dispose();
                    fbCommSel = null;
                }
                if (fbConn != null)
                {
                    if (fbConn.State != ConnectionState.Closed)
                    {
                        fbConn.Close();
                    }
                    fbConn.Dispose();
                    fbConn = null;
                }
            }
            // Returns true on success; failures throw before this point.
            return true;
        }

        #endregion

        #endregion

        #endregion

    }
}
