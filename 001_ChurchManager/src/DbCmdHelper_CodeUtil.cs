/*
 * Reads and writes the settings rows of the CODE_UTIL_LEF table over Firebird, where each setting
 * is one row keyed by an integer CUL_CODE with typed value columns (VAL text, INT, BIG and BOL).
 * The higher-level methods first ask fCode_Select for a set of codes. They then pick each code out
 * of the returned table with a DataView, and when a code's row is absent they seed it through
 * fCode_Insert with a default so that later reads find it. fSystem_Get_SystemVersion and
 * fSystem_Update_SystemVersion convert the SystemVersion enum to and from text in code 200. The
 * update only changes an existing row, so code 200 must be seeded before it is called. Every
 * database method gets a connection from the shared DbConnectorHelper, runs its statement in its
 * own transaction, and wraps any failure in an exception that carries the underlying message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;

using static ChurchManager.Library.DsManager;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    /// <summary>
    /// Holds nothing but the connection helper, so its methods share no other state; they affect
    /// each other only through the rows they leave in CODE_UTIL_LEF.
    /// </summary>
    class DbCmdHelper_CodeUtil
    {
        /// <summary>
        /// Read directly by every database method below. The constructor sets it, and the property
        /// can replace it later.
        /// </summary>
        private DbConnectorHelper _DbConDataHelper;
        protected internal DbConnectorHelper DbConDataHelper
        {
            get
            {
                return this._DbConDataHelper;
            }
            set
            {
                this._DbConDataHelper = value;
            }
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="argSystemDbConHelper">DB 연결 정보</param>
        public DbCmdHelper_CodeUtil(DbConnectorHelper argSystemDbConHelper)
        {
            // Rejecting null here is what lets the other methods use _DbConDataHelper without
            // checks; the property setter still accepts null afterwards.
            if (argSystemDbConHelper == null) { throw new Exception("연결 객체는 x:Null 일수 없습니다.."); }
            this.DbConDataHelper = argSystemDbConHelper;
        }

        /// <summary>
        /// 데이터센터 서버 연결정보
        /// </summary>
        /// <returns></returns>
        protected internal IDbConnection fCmsGetFbConnection()
        {
            // Hands back the helper's connection as IDbConnection without opening it. The methods
            // below call the same helper method, cast the result to FbConnection and open it
            // themselves.
            return this._DbConDataHelper.fGetSqlConnion();
        }

        /// <summary>
        /// 시스템 버전 확인
        /// </summary>
        /// <param name="argVersion">버전</param>
        protected internal void fSystem_Get_SystemVersion(ref SystemVersion argVersion)
        {
            // Assigned before any query runs, so the caller's variable already holds None if a
            // later step throws, because ref writes go straight to the caller.
            argVersion = SystemVersion.None;

            // Only code 200 is requested, so the loaded table holds at most the rows for that
            // code.
            ArrayList tCode = new ArrayList();
            tCode.Add(200);
            DataTable tDt_CodeUtilLef = new CODE_UTIL_LEFDataTable(); //200
            this.fCode_Select(true, tDt_CodeUtilLef, tCode, null);
            // The view selects code 200 from the loaded table; an empty view means the row does
            // not exist yet.
            DataView tDv_CodeUtilLef = new DataView(tDt_CodeUtilLef, "CUL_CODE = 200", "", System.Data.DataViewRowState.CurrentRows);

            if (tDv_CodeUtilLef == null || tDv_CodeUtilLef.Count < 1)
            {
                // NewRow builds a row with the table's schema but does not add it to the table. It
                // only carries values to fCode_Insert, which stores code 200 with the text None so
                // the next call takes the else branch.
                DataRow tDr_CodeUtilLef = tDt_CodeUtilLef.NewRow();
                tDr_CodeUtilLef["CUL_CODE"] = 200;
                tDr_CodeUtilLef["CUL_VAL1"] = SystemVersion.None.ToString();
                this.fCode_Insert(tDr_CodeUtilLef);
                argVersion = SystemVersion.None;
            }
            else
            {
                // A DBNull, empty or whitespace-only value counts as unset and yields None without
                // changing the stored row.
                if (tDv_CodeUtilLef[0]["CUL_VAL1"] == null || 
                    tDv_CodeUtilLef[0]["CUL_VAL1"] == System.DBNull.Value || 
                    String.IsNullOrWhiteSpace(tDv_CodeUtilLef[0]["CUL_VAL1"].ToString().Trim()))
                {
                    argVersion = SystemVersion.None;
                }
                else
                {
                    string tStr_SystemVersion = tDv_CodeUtilLef[0]["CUL_VAL1"].ToString().Trim();
                    // This mapping mirrors the one in fSystem_Update_SystemVersion. The stored
                    // text NetLiteAdmin yields Net_Lite_Admin. The string switch is
                    // case-sensitive, so text such as netlite falls to the default and yields
                    // None.
                    switch (tStr_SystemVersion)
                    {
                        case "NetLite":
                            argVersion = SystemVersion.Net_Lite;
                            break;
                        case "NetLiteAdmin":
                            argVersion = SystemVersion.Net_Lite_Admin;
                            break;
                        case "None":
                        default:
                            argVersion = SystemVersion.None;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 시스템 버전 업데이트
        /// </summary>
        /// <param name="argVersion">버전</param>
        protected internal bool fSystem_Update_SystemVersion(SystemVersion argVersion)
        {
            string tStr_CulVal1 = "";
            // This is the reverse of the mapping in fSystem_Get_SystemVersion; any enum value
            // other than the two named ones is stored as the text None.
            switch (argVersion)
            {
                case SystemVersion.Net_Lite:
                    tStr_CulVal1 = "NetLite";
                    break;
                case SystemVersion.Net_Lite_Admin:
                    tStr_CulVal1 = "NetLiteAdmin";
                    break;
                case SystemVersion.None:
                default:
                    tStr_CulVal1 = "None";
                    break;
            }

            // Stays -1 until ExecuteNonQuery runs and then holds the number of affected rows.
            int tIntCheck = -1;
            // The helper must return an FbConnection. Otherwise the as-cast yields null and
            // CreateCommand throws outside the try blocks, so that error gets no wrapping message.
            FbConnection tFbCon_Sql = this._DbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand tFbCmd_Sql = tFbCon_Sql.CreateCommand();
            tFbCmd_Sql.CommandType = CommandType.Text;

            // This statement only updates and never inserts. If code 200 has no row, zero rows
            // change and the method throws; fSystem_Get_SystemVersion seeds that row, so it has to
            // run first.
            tFbCmd_Sql.CommandText = "update code_util_lef set cul_val1 = @cul_val1 where cul_code = @cul_code";

            tFbCmd_Sql.Parameters.Add("@cul_code", FbDbType.Integer).Value = 200;
            // The parameter is declared with length 200; the longest mapped text, NetLiteAdmin, is
            // 12 characters.
            tFbCmd_Sql.Parameters.Add("@cul_val1", FbDbType.VarChar, 200).Value = tStr_CulVal1;

            try
            {
                // The connection must be open when this returns, because BeginTransaction on the
                // next line needs an open connection.
                CommUtility.fOpen_mSystem_DbConnect(tFbCon_Sql, this._DbConDataHelper.databaseServerType);
                FbTransaction tFbTran_Sql = tFbCon_Sql.BeginTransaction();
                tFbCmd_Sql.Transaction = tFbTran_Sql;

                try
                {
                    tIntCheck = tFbCmd_Sql.ExecuteNonQuery();
                    // A count of zero is treated as failure. The throw lands in the inner catch,
                    // which rolls back before rethrowing.
                    if (tIntCheck < 1)
                    {
                        throw new Exception("수정되지 않았습니다. \n 잠시후에 다시 시도하여 주세요");
                    }
                    tFbTran_Sql.Commit();
                }
                catch (Exception v_ex)
                {
                    tFbTran_Sql.Rollback();
                    // The original exception is kept as InnerException. The outer catch wraps it
                    // again, so the final message is the configuration prefix followed by this
                    // message.
                    throw new System.Exception(v_ex.Message, v_ex);
                }
            }
            catch (Exception v_ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + v_ex.Message, v_ex);
            }
            finally
            {
                // Runs on success and on failure: the command is disposed first, then the
                // connection is closed if it is not already closed, and then disposed.
                if (tFbCmd_Sql != null) { tFbCmd_Sql.Dispose();  tFbCmd_Sql = null;  }
                if (tFbCon_Sql != null)
                {
                    if (tFbCon_Sql.State != ConnectionState.Closed) { tFbCon_Sql.Close();  }
                    tFbCon_Sql.Dispose(); tFbCon_Sql = null;  
                }
            }

            // Failures leave by exception, so a normal return only happens after a commit that
            // changed at least one row.
            if (tIntCheck > 0) { return true; }
            return false;
        }
        
        /// <summary>
        /// 데이타베이스 연결정보 준비 하기
        /// </summary>
        /// <returns></returns>
        protected internal SystemDbConnectorInfomation fSystem_Db_ConnectionInfo()
        {
            // Any field that the branches below do not assign keeps the value the new object
            // starts with.
            SystemDbConnectorInfomation liReuta_Result = new SystemDbConnectorInfomation();

            // Codes 2 through 8 are loaded in one query, and each code is then handled on its own
            // with a separate view.
            ArrayList tCode = new ArrayList();
            tCode.Add(2);
            tCode.Add(3);
            tCode.Add(4);
            tCode.Add(5);
            tCode.Add(6);
            tCode.Add(7);
            tCode.Add(8);

            DataTable tDt_CodeUtilLef = new CODE_UTIL_LEFDataTable(); //2 Is Connect Database Insert Code
            // One query fetches all seven codes, but each missing code is seeded by a separate
            // fCode_Insert call with its own connection and transaction.
            this.fCode_Select(true, tDt_CodeUtilLef, tCode, null);

            DataView tDv_CodeUtilLef2 = new DataView(tDt_CodeUtilLef, "CUL_CODE = 2", "", System.Data.DataViewRowState.CurrentRows);
            
            // For a missing code 2, the result gets an empty string and an empty row is seeded.
            // fCode_Insert stores blank text as null, so later calls see DBNull and leave
            // strDbSourceIP at the object's initial value instead of the empty string.
            if (tDv_CodeUtilLef2 == null || tDv_CodeUtilLef2.Count < 1)
            {
                liReuta_Result.strDbSourceIP = "";
                
                DataRow tDr_CodeUtilLef2 = tDt_CodeUtilLef.NewRow();
                tDr_CodeUtilLef2["CUL_CODE"] = 2;
                tDr_CodeUtilLef2["CUL_VAL1"] = "";
                this.fCode_Insert(tDr_CodeUtilLef2);
            }
            else
            {
                // Emptiness is tested on the trimmed text with single quotes removed, but the raw
                // ToString value is what gets assigned, so surrounding spaces are kept. A value
                // made only of quotes, such as '', counts as empty.
                if (tDv_CodeUtilLef2[0]["CUL_VAL1"] != null &&
                    tDv_CodeUtilLef2[0]["CUL_VAL1"] != System.DBNull.Value &&
                    !String.IsNullOrWhiteSpace(tDv_CodeUtilLef2[0]["CUL_VAL1"].ToString().Trim().Replace("'", "")))
                {
                    liReuta_Result.strDbSourceIP = tDv_CodeUtilLef2[0]["CUL_VAL1"].ToString();
                }
            }

            
            DataView tDv_CodeUtilLef3 = new DataView(tDt_CodeUtilLef, "CUL_CODE = 3", "", System.Data.DataViewRowState.CurrentRows);
            
            // Code 3 follows the same pattern as code 2: the default is an empty string, and it is
            // stored as null.
            if (tDv_CodeUtilLef3 == null || tDv_CodeUtilLef3.Count < 1)
            {
                liReuta_Result.strDesKey = "";
                
                DataRow tDr_CodeUtilLef3 = tDt_CodeUtilLef.NewRow();
                tDr_CodeUtilLef3["CUL_CODE"] = 3;
                tDr_CodeUtilLef3["CUL_VAL1"] = "";
                this.fCode_Insert(tDr_CodeUtilLef3);
            }
            else
            {
                if (tDv_CodeUtilLef3[0]["CUL_VAL1"] != null &&
                    tDv_CodeUtilLef3[0]["CUL_VAL1"] != System.DBNull.Value &&
                    !String.IsNullOrWhiteSpace(tDv_CodeUtilLef3[0]["CUL_VAL1"].ToString().Trim().Replace("'", "")))
                {
                    liReuta_Result.strDesKey = tDv_CodeUtilLef3[0]["CUL_VAL1"].ToString();
                }
            }



            DataView tDv_CodeUtilLef4 = new DataView(tDt_CodeUtilLef, "CUL_CODE = 4", "", System.Data.DataViewRowState.CurrentRows);
            
            if (tDv_CodeUtilLef4 == null || tDv_CodeUtilLef4.Count < 1)
            {
                // Code 4 falls back to a fixed user name, which is both returned and stored.
                // Unlike codes 2 and 3, later reads therefore return the stored text.
                liReuta_Result.strDbID = "sysdba";
                
                DataRow tDr_CodeUtilLef4 = tDt_CodeUtilLef.NewRow();
                tDr_CodeUtilLef4["CUL_CODE"] = 4;
                tDr_CodeUtilLef4["CUL_VAL1"] = "sysdba";
                this.fCode_Insert(tDr_CodeUtilLef4);
            }
            else
            {
                if (tDv_CodeUtilLef4[0]["CUL_VAL1"] != null &&
                    tDv_CodeUtilLef4[0]["CUL_VAL1"] != System.DBNull.Value &&
                    !String.IsNullOrWhiteSpace(tDv_CodeUtilLef4[0]["CUL_VAL1"].ToString().Trim().Replace("'", "")))
                {
                    liReuta_Result.strDbID = tDv_CodeUtilLef4[0]["CUL_VAL1"].ToString();
                }
            }



            DataView tDv_CodeUtilLef5 = new DataView(tDt_CodeUtilLef, "CUL_CODE = 5", "", System.Data.DataViewRowState.CurrentRows);
            
            if (tDv_CodeUtilLef5 == null || tDv_CodeUtilLef5.Count < 1)
            {
                // Code 5 works the same way with a fixed password value. Values saved through
                // fCode_Insert have their single quotes stripped, so a password stored that way
                // cannot contain one.
                liReuta_Result.strDbPwd = "masterkey";
                
                DataRow tDr_CodeUtilLef5 = tDt_CodeUtilLef.NewRow();
                tDr_CodeUtilLef5["CUL_CODE"] = 5;
                tDr_CodeUtilLef5["CUL_VAL1"] = "masterkey";
                this.fCode_Insert(tDr_CodeUtilLef5);
            }
            else
            {
                if (tDv_CodeUtilLef5[0]["CUL_VAL1"] != null &&
                    tDv_CodeUtilLef5[0]["CUL_VAL1"] != System.DBNull.Value &&
                    !String.IsNullOrWhiteSpace(tDv_CodeUtilLef5[0]["CUL_VAL1"].ToString().Trim().Replace("'", "")))
                {
                    liReuta_Result.strDbPwd = tDv_CodeUtilLef5[0]["CUL_VAL1"].ToString();
                }
            }



            DataView tDv_CodeUtilLef6 = new DataView(tDt_CodeUtilLef, "CUL_CODE = 6", "", System.Data.DataViewRowState.CurrentRows);
            
            if (tDv_CodeUtilLef6 == null || tDv_CodeUtilLef6.Count < 1)
            {
                // Code 6 is the only setting kept in CUL_INT1. fCode_Insert writes the default
                // 3050 into the SQL as a literal number rather than as a parameter.
                liReuta_Result.strPort = 3050;
                
                DataRow tDr_CodeUtilLef6 = tDt_CodeUtilLef.NewRow();
                tDr_CodeUtilLef6["CUL_CODE"] = 6;
                tDr_CodeUtilLef6["CUL_INT1"] = 3050;
                this.fCode_Insert(tDr_CodeUtilLef6);
            }
            else
            {
                if (tDv_CodeUtilLef6[0]["CUL_INT1"] != null &&
                    tDv_CodeUtilLef6[0]["CUL_INT1"] != System.DBNull.Value &&
                    !String.IsNullOrWhiteSpace(tDv_CodeUtilLef6[0]["CUL_INT1"].ToString().Trim().Replace("'", "")))
                {
                    // int.Parse reads the column's text, so any stored value that is not a valid
                    // int makes this method throw.
                    liReuta_Result.strPort = int.Parse(tDv_CodeUtilLef6[0]["CUL_INT1"].ToString());
                }
            }



            DataView tDv_CodeUtilLef7 = new DataView(tDt_CodeUtilLef, "CUL_CODE = 7", "", System.Data.DataViewRowState.CurrentRows);
            
            if (tDv_CodeUtilLef7 == null || tDv_CodeUtilLef7.Count < 1)
            {
                // Code 7 falls back to a fixed database name, which is returned and stored.
                liReuta_Result.strDbDbName = "FBUCMSDATA";
                
                DataRow tDr_CodeUtilLef7 = tDt_CodeUtilLef.NewRow();
                tDr_CodeUtilLef7["CUL_CODE"] = 7;
                tDr_CodeUtilLef7["CUL_VAL1"] = "FBUCMSDATA";
                this.fCode_Insert(tDr_CodeUtilLef7);
            }
            else
            {
                if (tDv_CodeUtilLef7[0]["CUL_VAL1"] != null &&
                    tDv_CodeUtilLef7[0]["CUL_VAL1"] != System.DBNull.Value &&
                    !String.IsNullOrWhiteSpace(tDv_CodeUtilLef7[0]["CUL_VAL1"].ToString().Trim().Replace("'", "")))
                {
                    liReuta_Result.strDbDbName = tDv_CodeUtilLef7[0]["CUL_VAL1"].ToString();
                }
            }



            DataView tDv_CodeUtilLef8 = new DataView(tDt_CodeUtilLef, "CUL_CODE = 8", "", System.Data.DataViewRowState.CurrentRows);
            // When the row is missing, the result reports false and the stored row is written as
            // false, so this call and the next one return the same value.
            if (tDv_CodeUtilLef8 == null || tDv_CodeUtilLef8.Count < 1)
            {
                liReuta_Result.IsRemoteConnect = false;
                
                DataRow tDr_CodeUtilLef8 = tDt_CodeUtilLef.NewRow();
                tDr_CodeUtilLef8["CUL_CODE"] = 8;
                tDr_CodeUtilLef8["CUL_BOL1"] = false;
                this.fCode_Insert(tDr_CodeUtilLef8);
            }
            else
            {
                // A non-null bool converts to True or False, which is never blank, so for a
                // boolean column this test passes whenever the value is not null or DBNull.
                if (tDv_CodeUtilLef8[0]["CUL_BOL1"] != null &&
                    tDv_CodeUtilLef8[0]["CUL_BOL1"] != System.DBNull.Value && 
                    !String.IsNullOrWhiteSpace(tDv_CodeUtilLef8[0]["CUL_BOL1"].ToString().Trim().Replace("'", "")))
                {
                    // This unboxing cast throws InvalidCastException unless the column value is a
                    // bool.
                    if ((bool)tDv_CodeUtilLef8[0]["CUL_BOL1"])
                    {
                        liReuta_Result.IsRemoteConnect = true;
                    }
                    else
                    {
                        liReuta_Result.IsRemoteConnect = false;
                    }
                }
            }
            
            return liReuta_Result;
        }

        /// <summary>
        /// 관리자 사이트 연결 정보 
        /// </summary>
        /// <returns></returns>
        protected internal SystemDbConnectionAdminInfo fSystem_Db_LoginInfo()
        {
            // Codes 101 and 102 fill Is_Connected_S_Admin and str_Connected_Admin_ID, using the
            // same seed-when-missing pattern as fSystem_Db_ConnectionInfo.
            SystemDbConnectionAdminInfo liReuta_Result = new SystemDbConnectionAdminInfo();

            ArrayList tCode = new ArrayList();
            tCode.Add(101);
            tCode.Add(102);

            DataTable tDt_CodeUtilLef = new CODE_UTIL_LEFDataTable(); //101/102
            this.fCode_Select(true, tDt_CodeUtilLef, tCode, null);

            DataView tDv_CodeUtilLef101 = new DataView(tDt_CodeUtilLef, "CUL_CODE = 101", "", System.Data.DataViewRowState.CurrentRows);
            
            // As with code 8, a missing row returns false and stores false, so the first call
            // after seeding agrees with later calls.
            if (tDv_CodeUtilLef101 == null || tDv_CodeUtilLef101.Count < 1)
            {
                liReuta_Result.Is_Connected_S_Admin = false;
                
                DataRow tDr_CodeUtilLef101 = tDt_CodeUtilLef.NewRow();
                tDr_CodeUtilLef101["CUL_CODE"] = 101;
                tDr_CodeUtilLef101["CUL_BOL1"] = false;
                this.fCode_Insert(tDr_CodeUtilLef101);
            }
            else
            {
                if (tDv_CodeUtilLef101[0]["CUL_BOL1"] != null && 
                    tDv_CodeUtilLef101[0]["CUL_BOL1"] != System.DBNull.Value && 
                    !String.IsNullOrWhiteSpace(tDv_CodeUtilLef101[0]["CUL_BOL1"].ToString().Trim().Replace("'", "")))
                {
                    // The same unboxing rule as for code 8 applies: the column value must be a
                    // bool.
                    if ((bool)tDv_CodeUtilLef101[0]["CUL_BOL1"])
                    {
                        liReuta_Result.Is_Connected_S_Admin = true;
                    }
                    else
                    {
                        liReuta_Result.Is_Connected_S_Admin = false;
                    }
                }
            }



            DataView tDv_CodeUtilLef102 = new DataView(tDt_CodeUtilLef, "CUL_CODE = 102", "", System.Data.DataViewRowState.CurrentRows);
            // The default is an empty string and is stored as a null CUL_VAL1, so later calls
            // leave str_Connected_Admin_ID at the object's initial value.
            if (tDv_CodeUtilLef102 == null || tDv_CodeUtilLef102.Count < 1)
            {
                liReuta_Result.str_Connected_Admin_ID = "";
                DataRow tDr_CodeUtilLef102 = tDt_CodeUtilLef.NewRow();
                tDr_CodeUtilLef102["CUL_CODE"] = 102;
                tDr_CodeUtilLef102["CUL_VAL1"] = "";
                this.fCode_Insert(tDr_CodeUtilLef102);
            }
            else
            {
                if (tDv_CodeUtilLef102[0]["CUL_VAL1"] != null && 
                    tDv_CodeUtilLef102[0]["CUL_VAL1"] != System.DBNull.Value && 
                    !String.IsNullOrWhiteSpace(tDv_CodeUtilLef102[0]["CUL_VAL1"].ToString().Trim().Replace("'", "")))
                {
                    liReuta_Result.str_Connected_Admin_ID = tDv_CodeUtilLef102[0]["CUL_VAL1"].ToString();
                }
            }
            return liReuta_Result;
        }



        

        #region =======================================CODE_UTIL_LEF============================
        /// <summary>
        /// 사무실에서 사용하는  Code Util LEF 조회
        /// </summary>
        /// <param name="argIsMulti">여러 행 조회 여부</param>
        /// <param name="argTable_M">조회 결과 테이블</param>
        /// <param name="argCode">조회할 코드 목록</param>
        /// <param name="argRow_M">단일 조회 결과 행</param>
        protected internal int fCode_Select(bool argIsMulti, DataTable argTable_M, ArrayList argCode, DataRow argRow_M)
        {
            // Set to 1 only after the read commits; every failure throws, so any value this method
            // returns is 1.
            int tIntDataCheck = -1;
            // In multi mode one new row is appended to argTable_M for each record. In single mode
            // every record is copied into the caller's argRow_M, so with several matches the last
            // one wins and with none the row is left unchanged.
            if (argIsMulti)
            {
                if (argTable_M == null) { throw new Exception("데이터가 잘못되었습니다. 다시 시도하여 주세요[100]"); }
            }
            else
            {
                if (argRow_M == null) { throw new Exception("데이터가 잘못되었습니다. 다시 시도하여 주세요[106]"); }
            }

            StringBuilder tSbSql = new StringBuilder();
            tSbSql.Append(" SELECT CUL_CODE, CUL_VAL1, CUL_VAL2, CUL_VAL3, CUL_VAL4, CUL_VAR5, CUL_INT1, CUL_INT2, CUL_INT3, CUL_BIG1, CUL_BIG2, CUL_BOL1, CUL_BOL2, CUL_BOL3 ");
            tSbSql.Append(" FROM CODE_UTIL_LEF ");

            // Each code adds one condition to the WHERE clause, joined with OR; codes 2 and 3 give
            // WHERE CUL_CODE = 2 OR CUL_CODE = 3. A null or empty list leaves out WHERE and reads
            // every row.
            if(argCode != null && argCode.Count> 0)
            {
                string tCodeParameter = " WHERE ";
                // foreach casts each element to int, so any element of another type throws
                // InvalidCastException before a connection is requested.
                foreach(int tCode in argCode)
                {
                    tSbSql.Append(String.Format(" {0} CUL_CODE = {1} ", tCodeParameter, tCode.ToString()));
                    tCodeParameter = " OR " ;
                }
            }

            // The using blocks dispose the command and then the connection on every exit, which is
            // why this method needs no finally block.
            using (FbConnection tFbCon_Sql = this._DbConDataHelper.fGetSqlConnion() as FbConnection)
            using (FbCommand tFbCmd_Sql = tFbCon_Sql.CreateCommand())
            {
                tFbCmd_Sql.CommandType = CommandType.Text;
                tFbCmd_Sql.CommandText = tSbSql.ToString();

                FbDataReader tFbDataReader_Sql = null;

                try
                {
                    CommUtility.fOpen_mSystem_DbConnect(tFbCon_Sql, this._DbConDataHelper.databaseServerType);
                    // Even this read runs in a transaction, which is committed after all rows have
                    // been copied.
                    FbTransaction tFbTran_Sql = tFbCon_Sql.BeginTransaction();
                    tFbCmd_Sql.Transaction = tFbTran_Sql;

                    try
                    {
                        tFbDataReader_Sql = tFbCmd_Sql.ExecuteReader();
                        while (tFbDataReader_Sql.Read())
                        {
                            DataRow tDataInsertRow;
                            if (argIsMulti)
                            {
                                tDataInsertRow = argTable_M.NewRow();
                            }
                            else
                            {
                                tDataInsertRow = argRow_M;
                            }
                            // The target row must have columns with these names; otherwise the
                            // indexer throws and the inner catch rolls back.
                            tDataInsertRow["CUL_CODE"] = tFbDataReader_Sql["CUL_CODE"];
                            tDataInsertRow["CUL_VAL1"] = tFbDataReader_Sql["CUL_VAL1"];
                            tDataInsertRow["CUL_VAL2"] = tFbDataReader_Sql["CUL_VAL2"];
                            tDataInsertRow["CUL_VAL3"] = tFbDataReader_Sql["CUL_VAL3"];
                            tDataInsertRow["CUL_VAL4"] = tFbDataReader_Sql["CUL_VAL4"];
                            tDataInsertRow["CUL_VAR5"] = tFbDataReader_Sql["CUL_VAR5"];
                            tDataInsertRow["CUL_INT1"] = tFbDataReader_Sql["CUL_INT1"];
                            tDataInsertRow["CUL_INT2"] = tFbDataReader_Sql["CUL_INT2"];
                            tDataInsertRow["CUL_INT3"] = tFbDataReader_Sql["CUL_INT3"];
                            tDataInsertRow["CUL_BOL1"] = tFbDataReader_Sql["CUL_BOL1"];
                            tDataInsertRow["CUL_BOL2"] = tFbDataReader_Sql["CUL_BOL2"];
                            tDataInsertRow["CUL_BOL3"] = tFbDataReader_Sql["CUL_BOL3"];
                            
                            // In single mode the row is never added, because argRow_M already
                            // belongs to the caller.
                            if (argIsMulti)
                            {
                                argTable_M.Rows.Add(tDataInsertRow);
                            }
                        }

                        tFbTran_Sql.Commit();
                        tIntDataCheck = 1;
                        if (!tFbDataReader_Sql.IsClosed)
                        {
                            tFbDataReader_Sql.Close();
                            tFbDataReader_Sql.Dispose();
                            tFbDataReader_Sql = null;
                        }
                    }
                    catch (Exception v_ex)
                    {
                        tFbTran_Sql.Rollback();
                        // After the rollback the exception is rethrown, and the outer catch adds
                        // the configuration prefix.
                        throw v_ex;
                    }
                }
                catch (Exception v_ex)
                {
                    throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + v_ex.Message, v_ex);
                }
            }

            return tIntDataCheck;
        }

        /// <summary>
        /// 사무실에서 사용하는  Code Util LEF 데이타 입력
        /// </summary>
        /// <param name="argRow_M">Code Util LEF 정보</param>
        protected internal int fCode_Insert(DataRow argRow_M)
        {
            // Stays -1 unless ExecuteScalar returns a non-null value.
            int tIntCheck = -1;
            #region 데이타타입 픽스
            if(argRow_M == null) { throw new Exception("DataRow 입력하여 주세요."); }
            // Only CUL_CODE is required; every other column may be missing and is then written as
            // null. Its text is placed in the SQL unquoted.
            if (argRow_M["CUL_CODE"] == null ||  String.IsNullOrWhiteSpace(argRow_M["CUL_CODE"].ToString().Trim().Replace("'", "")) )
            {
                throw new Exception("CODE 입력하여 주세요."); 
            }
            #endregion
            #region 쿼리 각각 생성......    
            // The statement is built in three parts: the column list in tSbSql, the values in
            // tSbValueSql, and parameters for the text columns in tParameters. tStrQuery2 is the
            // separator placed before every column after the first.
            string tStrQuery = " INSERT INTO CODE_UTIL_LEF ";
            string tStrQuery1 = " VALUES ";
            string tStrQuery2 = " ";

            StringBuilder tSbSql = new StringBuilder();
            StringBuilder tSbValueSql = new StringBuilder();
            List<FbParameter> tParameters = new List<FbParameter>();
            
            tSbSql.Append("CUL_CODE");
            // The code value goes straight into the SQL text, so it must be numeric text.
            tSbValueSql.Append(string.Format("{0}", argRow_M["CUL_CODE"].ToString())); 
            tStrQuery2 = ",";

            tSbSql.Append(tStrQuery2 + "CUL_VAL1");
            // For text columns, null, DBNull, or text that is blank after trimming and removing
            // single quotes becomes SQL null. Anything else is trimmed, stripped of quotes and
            // bound as a parameter, so ' abc ' is stored as abc and a lone quote is stored as
            // null.
            if (argRow_M["CUL_VAL1"] == null ||argRow_M["CUL_VAL1"] == System.DBNull.Value ||String.IsNullOrWhiteSpace(argRow_M["CUL_VAL1"].ToString().Trim().Replace("'", "")))
            {
                tSbValueSql.Append(String.Format("{0} null", tStrQuery2));
            }
            else
            {
                tSbValueSql.Append(String.Format("{0}@CUL_VAL1", tStrQuery2));
                tParameters.Add(new FbParameter("@CUL_VAL1", argRow_M["CUL_VAL1"].ToString().Trim().Replace("'", "")));
            }

            tSbSql.Append(tStrQuery2 + "CUL_VAL2");
            if (argRow_M["CUL_VAL2"] == null ||argRow_M["CUL_VAL2"] == System.DBNull.Value ||String.IsNullOrWhiteSpace(argRow_M["CUL_VAL2"].ToString().Trim().Replace("'", "")))
            {
                tSbValueSql.Append(String.Format("{0} null", tStrQuery2));
            }
            else
            {
                tSbValueSql.Append(String.Format("{0}@CUL_VAL2", tStrQuery2));
                tParameters.Add(new FbParameter("@CUL_VAL2", argRow_M["CUL_VAL2"].ToString().Trim().Replace("'", "")));
            }

            tSbSql.Append(tStrQuery2 + "CUL_VAL3");
            if (argRow_M["CUL_VAL3"] == null ||argRow_M["CUL_VAL3"] == System.DBNull.Value ||String.IsNullOrWhiteSpace(argRow_M["CUL_VAL3"].ToString().Trim().Replace("'", "")))
            {
                tSbValueSql.Append(String.Format("{0} null", tStrQuery2));
            }
            else
            {
                tSbValueSql.Append(String.Format("{0}@CUL_VAL3", tStrQuery2));
                tParameters.Add(new FbParameter("@CUL_VAL3", argRow_M["CUL_VAL3"].ToString().Trim().Replace("'", "")));
            }


            tStrQuery2 = ",";
            tSbSql.Append(tStrQuery2 + "CUL_VAL4");
            if (argRow_M["CUL_VAL4"] == null ||argRow_M["CUL_VAL4"] == System.DBNull.Value ||String.IsNullOrWhiteSpace(argRow_M["CUL_VAL4"].ToString().Trim().Replace("'", "")))
            {
                tSbValueSql.Append(String.Format("{0} null", tStrQuery2));
            }
            else
            {
                tSbValueSql.Append(String.Format("{0}@CUL_VAL4", tStrQuery2));
                tParameters.Add(new FbParameter("@CUL_VAL4", argRow_M["CUL_VAL4"].ToString().Trim().Replace("'", "")));
            }

            
            tStrQuery2 = ",";
            // Integer and bigint columns go into the SQL as literal text after the same trimming
            // and quote removal, with no parameter; CUL_INT1 = 3050 appends ,3050.
            tSbSql.Append(tStrQuery2 + "CUL_INT1");
            if (argRow_M["CUL_INT1"] == null ||argRow_M["CUL_INT1"] == System.DBNull.Value ||String.IsNullOrWhiteSpace(argRow_M["CUL_INT1"].ToString().Trim().Replace("'", "")))
            {
                tSbValueSql.Append(String.Format("{0} null", tStrQuery2));
            }
            else
            {
                tSbValueSql.Append(String.Format("{0}{1}", tStrQuery2, argRow_M["CUL_INT1"].ToString().Trim().Replace("'", "")));
            }


            tStrQuery2 = ",";
            tSbSql.Append(tStrQuery2 + "CUL_INT2");
            if (argRow_M["CUL_INT2"] == null ||argRow_M["CUL_INT2"] == System.DBNull.Value ||String.IsNullOrWhiteSpace(argRow_M["CUL_INT2"].ToString().Trim().Replace("'", "")))
            {
                tSbValueSql.Append(String.Format("{0} null", tStrQuery2));
            }
            else
            {
                tSbValueSql.Append(String.Format("{0}{1}", tStrQuery2, argRow_M["CUL_INT2"].ToString().Trim().Replace("'", "")));
            }


            tStrQuery2 = ",";
            tSbSql.Append(tStrQuery2 + "CUL_INT3");
            if (argRow_M["CUL_INT3"] == null ||argRow_M["CUL_INT3"] == System.DBNull.Value ||String.IsNullOrWhiteSpace(argRow_M["CUL_INT3"].ToString().Trim().Replace("'", "")))
            {
                tSbValueSql.Append(String.Format("{0} null", tStrQuery2));
            }
            else
            {
                tSbValueSql.Append(String.Format("{0}{1}", tStrQuery2, argRow_M["CUL_INT3"].ToString().Trim().Replace("'", "")));
            }

            tStrQuery2 = ",";
            tSbSql.Append(tStrQuery2 + "CUL_BIG1");
            if (argRow_M["CUL_BIG1"] == null ||argRow_M["CUL_BIG1"] == System.DBNull.Value ||String.IsNullOrWhiteSpace(argRow_M["CUL_BIG1"].ToString().Trim().Replace("'", "")))
            {
                tSbValueSql.Append(String.Format("{0} null", tStrQuery2));
            }
            else
            {
                tSbValueSql.Append(String.Format("{0}{1}", tStrQuery2, argRow_M["CUL_BIG1"].ToString().Trim().Replace("'", "")));
            }


            tStrQuery2 = ",";
            tSbSql.Append(tStrQuery2 + "CUL_BIG2");
            if (argRow_M["CUL_BIG2"] == null ||argRow_M["CUL_BIG2"] == System.DBNull.Value ||String.IsNullOrWhiteSpace(argRow_M["CUL_BIG2"].ToString().Trim().Replace("'", "")))
            {
                tSbValueSql.Append(String.Format("{0} null", tStrQuery2));
            }
            else
            {
                tSbValueSql.Append(String.Format("{0}{1}", tStrQuery2, argRow_M["CUL_BIG2"].ToString().Trim().Replace("'", "")));
            }


            tStrQuery2 = ",";
            tSbSql.Append(tStrQuery2 + "CUL_BOL1");
            // CUL_BOL1 is written as 1 or 0. bool.Parse reads the value's text, so the false set
            // by the callers above converts to False and is stored as 0.
            if (argRow_M["CUL_BOL1"] == null ||argRow_M["CUL_BOL1"] == System.DBNull.Value ||String.IsNullOrWhiteSpace(argRow_M["CUL_BOL1"].ToString().Trim().Replace("'", "")))
            {
                tSbValueSql.Append(String.Format("{0} null", tStrQuery2));
            }
            else if (bool.Parse(argRow_M["CUL_BOL1"].ToString()))
            {
                tSbValueSql.Append(String.Format("{0}1", tStrQuery2));
            }
            else
            {
                tSbValueSql.Append(String.Format("{0}0", tStrQuery2));
            }


            tSbSql.Append(tStrQuery2 + "CUL_BOL2");
            if (argRow_M["CUL_BOL2"] == null ||argRow_M["CUL_BOL2"] == System.DBNull.Value ||String.IsNullOrWhiteSpace(argRow_M["CUL_BOL2"].ToString().Trim().Replace("'", "")))
            {
                tSbValueSql.Append(String.Format("{0} null", tStrQuery2));
            }
            else if ((bool)argRow_M["CUL_BOL2"])
            {
                tSbValueSql.Append(String.Format("{0}1", tStrQuery2));
            }
            else
            {
                tSbValueSql.Append(String.Format("{0}0", tStrQuery2));
            }
            #endregion
            
            #region Db 커넥션 확인 및 오픈 하고 커맨드에 쿼리 입력...
            FbConnection tFbCon_Sql = this._DbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand tFbCmd_Sql = tFbCon_Sql.CreateCommand();
            tFbCmd_Sql.CommandType = CommandType.Text;
            
            // For the code 200 seed, this produces INSERT INTO CODE_UTIL_LEF (CUL_CODE, CUL_VAL1 …
            // CUL_BOL2) VALUES (200, @CUL_VAL1, null, …) with one parameter, @CUL_VAL1 = None.
            // There are twelve columns in all.
            tFbCmd_Sql.CommandText = string.Format("{0} ({1}) {2} ({3})", tStrQuery, tSbSql.ToString(), tStrQuery1, tSbValueSql.ToString());
            foreach (FbParameter tParameter in tParameters)
            {
                tFbCmd_Sql.Parameters.Add(tParameter);
            }
            #endregion

            #region Db 접근 Try 조건문 안의 내용들을 수행 한다.
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(tFbCon_Sql, this._DbConDataHelper.databaseServerType);
                FbTransaction tFbTran_Sql = tFbCon_Sql.BeginTransaction();
                tFbCmd_Sql.Transaction = tFbTran_Sql;
                
                try
                {
                    // A non-null scalar result is unboxed to int; a result of any other type
                    // throws, which rolls the insert back.
                    object tObj = tFbCmd_Sql.ExecuteScalar();
                    if(tObj != null)
                    {
                        tIntCheck = (int)tObj;
                    }
                    tFbTran_Sql.Commit();
                }
                catch (Exception v_ex)
                {
                    tFbTran_Sql.Rollback();
                    throw new System.Exception(v_ex.Message, v_ex);
                }
            }
            catch (Exception v_ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + v_ex.Message, v_ex);
            }
            finally
            {
                // Cleanup matches the update methods: the command is disposed first, then the
                // connection is closed if needed and disposed.
                if (tFbCmd_Sql != null) { tFbCmd_Sql.Dispose();  tFbCmd_Sql = null;  }
                if (tFbCon_Sql != null)
                {
                    if (tFbCon_Sql.State != ConnectionState.Closed) { tFbCon_Sql.Close();  }
                    tFbCon_Sql.Dispose(); tFbCon_Sql = null;  
                }
            }
            #endregion

            return tIntCheck;
        }

        /// <summary>
        /// 사무실에서 사용하는  Code Util LEF 업데이트
        /// </summary>
        /// <param name="argCul_Code">코드</param>
        /// <param name="argCulVal1">CUL_VAL1 값</param>
        /// <param name="argCulBol1">CUL_BOL1 값</param>
        protected internal int fCode_Update(int argCul_Code, object argCulVal1, object argCulBol1)
        {
            #region 쿼리 각각 생성.....    
            // The SET list only includes arguments that are not null. A C# null leaves that column
            // unchanged, while DBNull or blank text sets it to SQL null.
            string tStrQuery = " UPDATE CODE_UTIL_LEF SET  ";
            StringBuilder tSbUpdateSql = new StringBuilder();
            StringBuilder tSbWhereSql = new StringBuilder();
            string tStrQueryDevide = " ";
            string tStrCulVal1 = null;

            // The code is placed in the SQL as a literal. For example, code 101 with argCulVal1
            // null and argCulBol1 true gives, apart from spacing, UPDATE CODE_UTIL_LEF SET
            // CUL_BOL1 = 1 WHERE ( CUL_CODE = 101 ).
            tSbWhereSql.Append(String.Format(" WHERE ( CUL_CODE = {0} ) ", argCul_Code.ToString()));

            if (argCulVal1 != null)
            {
                if(argCulVal1 == System.DBNull.Value || String.IsNullOrWhiteSpace(argCulVal1.ToString()))
                {
                    tSbUpdateSql.Append(String.Format("{0}CUL_VAL1 = null", tStrQueryDevide));
                }
                else
                {
                    // Unlike fCode_Insert, this text is bound exactly as given, without trimming
                    // or removing quotes.
                    tSbUpdateSql.Append(String.Format("{0}CUL_VAL1 = @CUL_VAL1", tStrQueryDevide));
                    tStrCulVal1 = argCulVal1.ToString();
                }
                // After the first assignment the separator becomes a comma, so passing both values
                // yields CUL_VAL1 = @CUL_VAL1, CUL_BOL1 = 0.
                tStrQueryDevide = ", ";
            }

            if (argCulBol1 != null)
            {
                if (argCulBol1 == System.DBNull.Value || String.IsNullOrWhiteSpace(argCulBol1.ToString()))
                {
                    tSbUpdateSql.Append(String.Format("{0}CUL_BOL1 = null", tStrQueryDevide));
                }
                else if (bool.Parse(argCulBol1.ToString()))
                {
                    tSbUpdateSql.Append(String.Format("{0}CUL_BOL1 = 1", tStrQueryDevide));
                }
                else
                {
                    tSbUpdateSql.Append(String.Format("{0}CUL_BOL1 = 0", tStrQueryDevide));
                }
                tStrQueryDevide = ", ";
            }
            #endregion
            
            #region Db 커넥션 확인 및 오픈 하고 커맨드에 쿼리 입력...
            int tIntCheck = -1;
            FbConnection tFbCon_Sql = this._DbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand tFbCmd_Sql = tFbCon_Sql.CreateCommand();
            tFbCmd_Sql.CommandType = CommandType.Text;
            tFbCmd_Sql.CommandText = String.Format("{0} {1} {2} ", tStrQuery, tSbUpdateSql.ToString(), tSbWhereSql.ToString());
            if (tStrCulVal1 != null)
            {
                tFbCmd_Sql.Parameters.Add(new FbParameter("@CUL_VAL1", tStrCulVal1));
            }
            #endregion

            #region Db 접근 Try 조건문 안의 내용들을 수행 한다.
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(tFbCon_Sql, this._DbConDataHelper.databaseServerType);
                FbTransaction tFbTran_Sql = tFbCon_Sql.BeginTransaction();
                tFbCmd_Sql.Transaction = tFbTran_Sql;

                try
                {
                    tIntCheck = tFbCmd_Sql.ExecuteNonQuery();
                    // If no row has this code, nothing is updated and an exception is thrown after
                    // the rollback, just as in fSystem_Update_SystemVersion.
                    if (tIntCheck < 1)
                    {
                        throw new Exception("수정되지 않았습니다. \n 잠시후에 다시 시도하여 주세요");
                    }
                    tFbTran_Sql.Commit();
                }
                catch (Exception v_ex)
                {
                    tFbTran_Sql.Rollback();
                    throw new System.Exception(v_ex.Message, v_ex);
                }
            }
            catch (Exception v_ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + v_ex.Message, v_ex);
            }
            finally
            {
                if (tFbCmd_Sql != null) { tFbCmd_Sql.Dispose(); tFbCmd_Sql = null; }
                if (tFbCon_Sql != null)
                {
                    if (tFbCon_Sql.State != ConnectionState.Closed) { tFbCon_Sql.Close(); }
                    tFbCon_Sql.Dispose(); tFbCon_Sql = null;
                }
            }

            #endregion

            // This point is reached only after a commit, so the value is the positive count of
            // updated rows.
            return tIntCheck;
        }
        #endregion
    }
}
