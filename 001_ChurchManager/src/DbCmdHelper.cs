/*
 * Reads and writes single configuration and customer rows in a Firebird database: the main-notice
 * display dates and the Lite_M8 paid-service certificate in CODE_DEFINE, and the company, manager
 * and site-login fields of CUSTOMER_MEMBER. Each query method takes a fresh connection from
 * dbConDataHelper, opens it through CommUtility.fOpen_mSystem_DbConnect, runs its statement inside
 * a transaction, and commits. On error it rolls back and rethrows with a database-settings prefix,
 * and its finally block disposes the command and connection. The notice pair work together:
 * notice_main_f1l10d_update moves the stored next-show date to tomorrow, which makes
 * notice_main_f1l10d_select return false for the rest of today. The customer update methods do no
 * SQL of their own and pass their data into mCustomer_Master_Update.
 */
using ChurchManager.Library;
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ChurchManager
{
    public partial class DbCmdHelper
    {

        #region [DB Query - 공지사항 업무 처리]

        /// <summary>
        /// Decides whether the main notice should be shown, and creates its CODE_DEFINE row on
        /// first use. It returns false when the stored next-show date (n) is later than the end
        /// date (e), or later than today; otherwise it returns true. A missing row is inserted with
        /// s = n = today and e = today + 10 days, so a first call returns true. arg_version is
        /// written to CD_ADD_INT1 only when that insert happens. Note that e is compared with n,
        /// never with today.
        /// </summary>
        internal bool notice_main_f1l10d_select(int arg_version)
        {
            #region <!관련 SQL 쿼리>
            // Selects the three date strings (start, next-show, end) and the integer of the fixed
            // NOTICE_MAINF1D01 row.
            StringBuilder sqlBuider = new StringBuilder();
            sqlBuider.Append(" SELECT CD_ADD_VAR1, CD_ADD_VAR2, CD_ADD_VAR3, CD_ADD_INT1 ");
            sqlBuider.Append(" FROM CODE_DEFINE WHERE ( CD_CODE = 'NOTICE_MAINF1D01' ) ");
            #endregion 

            #region <!변수 및 객체 선언>
            FbConnection conn   = dbConDataHelper.fGetSqlConnion() as FbConnection;


            FbCommand command   = conn.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = sqlBuider.ToString();

            //Insert 구문.
            FbCommand command_ins = conn.CreateCommand();
            command_ins.CommandType = CommandType.Text;
            // The code, text, comment and used flag are literals; only the three date strings and
            // the version are bound as parameters when the insert actually runs.
            command_ins.CommandText = " INSERT INTO CODE_DEFINE (CD_CODE, CD_TEXT, CD_VALUE, CD_COMMENT, CD_USED, " +
                                      " CD_ADD_VAR1, CD_ADD_VAR2, CD_ADD_VAR3, CD_ADD_INT1) " +
                                      " VALUES ( 'NOTICE_MAINF1D01', 'notice main F1D 01', null, '메인공지사항', 1 , " +
                                      " @CD_ADD_VAR1, @CD_ADD_VAR2, @CD_ADD_VAR3, @CD_ADD_INT1) ";

            // The list has three slots from the start so that the indexed assignments below can
            // replace slots 1 and 2 without adding items.
            List<DateTime?> arrDt = new List<DateTime?>();
            arrDt.Add(null);
            arrDt.Add(null);
            arrDt.Add(null);

            // The DataTable only supplies a schema for a standalone scratch row. The row is never
            // added to the table and just carries the s/n/e strings out of the database block into
            // the date check.
            DataTable tb = new DataTable();
            tb.Columns.Add("s", typeof(string));
            tb.Columns.Add("n", typeof(string));
            tb.Columns.Add("e", typeof(string));
            // If the database block throws, this method throws too, so the row is always filled
            // before the date check reads it.
            DataRow dr = tb.NewRow();
            #endregion

            try
            {
                #region <!DB 오류확인>
                // BeginTransaction needs an open connection, so this open step must come first.
                CommUtility.fOpen_mSystem_DbConnect(conn, this.dbConDataHelper.databaseServerType);
                #endregion

                #region <!트랜젝션  시작 - DB처리 구문(SQL문)>
                FbTransaction transaction = conn.BeginTransaction(); // 트랜잭션 시작

                // Both commands join the same transaction, so a first-time insert and the lookup
                // commit or roll back together.
                command.Transaction     = transaction;
                command_ins.Transaction = transaction;

                try
                {
                    //시행일 확인.
                    FbDataReader dr1 = command.ExecuteReader();

                    // Only the first matching row is used; any further rows with the same code are
                    // ignored.
                    if (dr1.Read() == true)
                    {
                        dr["s"] = dr1["CD_ADD_VAR1"];
                        dr["n"] = dr1["CD_ADD_VAR2"];
                        dr["e"] = dr1["CD_ADD_VAR3"];
                    }
                    else
                    {
                        // The reader is closed before the insert runs on the same connection and
                        // transaction. That same reader is skipped later by the IsClosed check.
                        dr1.Close();

                        //Insert 진행.
                        DateTime today = DateTime.Now;
                        // Dates are stored as yyyy-MM-dd text, and DateTime.Parse reads them back
                        // in the value-processing block below.
                        command_ins.Parameters.Add("@CD_ADD_VAR1", FbDbType.VarChar).Value = today.ToString("yyyy-MM-dd");
                        command_ins.Parameters.Add("@CD_ADD_VAR2", FbDbType.VarChar).Value = today.ToString("yyyy-MM-dd");
                        // The default window ends ten days after creation. For example, a first
                        // run on the 5th stores e as the 15th.
                        command_ins.Parameters.Add("@CD_ADD_VAR3", FbDbType.VarChar).Value = today.AddDays(10).ToString("yyyy-MM-dd");
                        command_ins.Parameters.Add("@CD_ADD_INT1", FbDbType.Integer).Value = arg_version;

                        command_ins.ExecuteNonQuery();

                        // The scratch row gets back the exact strings that were inserted, so the
                        // date check sees the same values the database now holds.
                        dr["s"] = command_ins.Parameters["@CD_ADD_VAR1"].Value;
                        dr["n"] = command_ins.Parameters["@CD_ADD_VAR2"].Value;
                        dr["e"] = command_ins.Parameters["@CD_ADD_VAR3"].Value;
                    }
                    
                    // Commits the read-only lookup, or the lookup plus the insert when the row was
                    // missing.
                    transaction.Commit();

                    // In the found-row branch the reader is still open here; in the insert branch
                    // it was already closed, and this block is skipped.
                    if (dr1.IsClosed == false)
                    {
                        dr1.Close();
                        dr1.Dispose();
                        dr1 = null;
                    }
                }
                catch (Exception ex_01)
                {
                    #region <!트랜젝션 - 롤백 처리>
                    transaction.Rollback();
                    // The inner exception is rewrapped once here and again by the outer catch, so
                    // the caller's message carries the database-settings prefix.
                    throw new Exception(ex_01.Message, ex_01);
                    #endregion
                }
                #endregion
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex); //<!DB 오류처리>
            }
            finally
            {
                #region <!DB Resources 정리>
                // Runs on success and failure alike. The connection is closed only if it is still
                // open, then disposed in both cases.
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                        conn.Close();

                    conn.Dispose();
                    conn = null;
                }
                #endregion
            }

            #region <!값 처리>

            //시행일 체크..
            try
            {
                // DBNull or a non-date value turns into an empty or unparsable string, and Parse
                // throws. The catch below then returns true, so bad or empty data still shows the
                // notice.
                arrDt[1] = DateTime.Parse(dr["n"].ToString());
                arrDt[2] = DateTime.Parse(dr["e"].ToString());
                // Today is taken at midnight so that it compares by day with the parsed dates,
                // which have no time part.
                DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                #region from ~ to 시행일 체크
                // An end date earlier than the next-show date ends display. For example, n = the
                // 16th and e = the 15th returns false.
                if (arrDt[1] > arrDt[2])
                {
                    return false;
                }
                #endregion

                #region 시행일 체크 
                // After notice_main_f1l10d_update has stored tomorrow's date, this check returns
                // false for every call made on the same day.
                if (arrDt[1] > today)
                {
                    return false;
                }
                #endregion

                return true;
            }
            catch
            {
                return true;
            }
            #endregion

        }
        /// <summary>
        /// Pushes the NOTICE_MAINF1D01 next-show date to tomorrow, which hides the notice until
        /// then. It returns true only if at least one row was changed, so it returns false when the
        /// row has not yet been created by notice_main_f1l10d_select.
        /// </summary>
        internal bool notice_main_f1l10d_update()
        {
            int result = -1;

            #region <!관련 SQL 쿼리>

            FbConnection conn   = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand command   = conn.CreateCommand();

            command.CommandType = CommandType.Text;
            command.CommandText = " UPDATE CODE_DEFINE SET CD_ADD_VAR2 = @CD_ADD_VAR2 WHERE ( CD_CODE = 'NOTICE_MAINF1D01' ) ";
            command.Parameters.Add("@CD_ADD_VAR2", FbDbType.VarChar);
            // The date uses the same yyyy-MM-dd format that the select method parses. For example,
            // a call on the 9th stores the 10th.
            command.Parameters["@CD_ADD_VAR2"].Value = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");

            #endregion

            try
            {
                #region <!DB 오류확인>
                CommUtility.fOpen_mSystem_DbConnect(conn, this.dbConDataHelper.databaseServerType);
                #endregion

                #region <!트랜젝션  시작 - DB처리 구문(SQL문)>
                FbTransaction transaction = conn.BeginTransaction(); // 트랜잭션 시작

                command.Transaction = transaction;

                try
                {
                    result = command.ExecuteNonQuery();
                    transaction.Commit();
                }
                catch (Exception ex_01)
                {
                    transaction.Rollback();
                    throw new Exception(ex_01.Message, ex_01);
                }
                #endregion
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex); //<!DB 오류처리>
            }
            finally
            {
                #region <!DB Resources 정리>

                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                        conn.Close();

                    conn.Dispose();
                    conn = null;
                }

                #endregion
            }

            #region <!반환값 처리>
            // A missing row gives 0 affected rows and returns false rather than throwing; database
            // errors still throw.
            if (result > 0)
            {
                return true;
            }

            return false;
            #endregion
        }

        #endregion //[공지사항 - 시행일 확인]

        
        #region [DB Query - 유료화 서비스 인증 정보 처리]

        /// <summary>
        /// <!Lite_M8 - 유료화 인증 정보 수정.
        /// </summary>
        protected internal int auth_LiteM8_Certi_Update(Auth_LiteM8_Certification argUseCerti)
        {
            #region <!기본 데이터 체크>
            // A null argument throws before any connection is taken, so no resources need cleanup.
            if(argUseCerti == null) throw new Exception("수정 데이터가 잘못되었습니다.");
            #endregion

            #region <!변수 선언 및 객체 초기화 선언>
            int result = -1;

            //data enc & dec
            Auth_LiteM8_Certi_Process certiProc = new Auth_LiteM8_Certi_Process();
            certiProc.auth_Info     = argUseCerti;
            // The certificate is turned into two strings through Auth_LiteM8_Certi_Process.
            // Element 0 goes to CD_ADD_BOB1 and element 1 to CD_ADD_BOB2, so the array must have
            // at least two elements.
            string[] arrDval        = certiProc._init_Encoding_obj();

            //db work.
            FbConnection conn   = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand command   = conn.CreateCommand();
            command.CommandType = CommandType.Text;
            // Only the existing LITEM8AUTH row is updated; this method never inserts one.
            command.CommandText = " UPDATE CODE_DEFINE SET CD_ADD_BOB1 = @CD_ADD_BOB1, CD_ADD_BOB2 = @CD_ADD_BOB2 WHERE ( CD_CODE = 'LITEM8AUTH' ) ";

            command.Parameters.Add("@CD_ADD_BOB1", FbDbType.VarChar);
            command.Parameters.Add("@CD_ADD_BOB2", FbDbType.VarChar);

            command.Parameters["@CD_ADD_BOB1"].Value = arrDval[0];
            command.Parameters["@CD_ADD_BOB2"].Value = arrDval[1];
            #endregion

            try
            {
                #region <!DB 오류확인>
                CommUtility.fOpen_mSystem_DbConnect(conn, this.dbConDataHelper.databaseServerType);
                #endregion

                #region <!트랜젝션  시작 - DB처리 구문(SQL문)>
                FbTransaction transaction = conn.BeginTransaction(); // 트랜잭션 시작

                command.Transaction = transaction;

                try
                {
                    #region <!DB Process>

                    result = command.ExecuteNonQuery(); //정상처리여부 확인.

                    // When no row matches, this throws inside the inner try. The transaction is
                    // rolled back and the caller gets an exception, so a normal return always
                    // carries a positive row count.
                    if (result == 0)
                        throw new Exception("인증정보가 잘못되었습니다. \n 잠시후에 다시 시도하여 주세요");

                    transaction.Commit();
                    #endregion
                }
                catch (Exception ex_01)
                {
                    #region <!트랜젝션 - 롤백 처리>
                    transaction.Rollback();
                    throw new Exception(ex_01.Message, ex_01);
                    #endregion
                }
                #endregion
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex); //<!DB 오류처리>
            }
            finally
            {
                #region <!DB Resources 정리>
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                        conn.Close();

                    conn.Dispose();
                    conn = null;
                }
                #endregion
            }

            // This is the number of rows updated by the single UPDATE statement.
            return result;
        }

        /// <summary>
        /// Auth_LiteM8_Certification. 유료화 인증 정보 반환
        /// </summary>
        protected internal Auth_LiteM8_Certification auth_LiteM8_Certi_Select(string argCustomerID)
        {
            #region <!관련 SQL 쿼리>
            // Reads the two stored values of the LITEM8AUTH row that auth_LiteM8_Certi_Update
            // writes.
            StringBuilder sqlBuider = new StringBuilder();
            sqlBuider.Append(" SELECT CD_ADD_BOB1, CD_ADD_BOB2 ");
            sqlBuider.Append(" FROM CODE_DEFINE WHERE ( CD_CODE = 'LITEM8AUTH' ) ");
            #endregion

            #region <!변수 및 객체 선언>
            FbConnection conn   = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand command   = conn.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = sqlBuider.ToString();

            // Both values stay null when no row matches, and are passed to the decoder as null.
            object tbUserAuth   = null;
            object tbSiteAuth   = null;
            #endregion

            try
            {
                #region <!DB 오류확인>
                CommUtility.fOpen_mSystem_DbConnect(conn, this.dbConDataHelper.databaseServerType);
                #endregion

                #region <!트랜젝션  시작 - DB처리 구문(SQL문)>
                FbTransaction transaction = conn.BeginTransaction(); // 트랜잭션 시작
                command.Transaction = transaction;

                try
                {
                    FbDataReader dataReader = command.ExecuteReader();
                    #region <!DataReader 초기화>

                    //<!List Data 가져오기>
                    while (dataReader.Read() == true)
                    {
                        tbUserAuth = dataReader["CD_ADD_BOB1"];
                        tbSiteAuth = dataReader["CD_ADD_BOB2"];
                    }
                    #endregion

                    // The select only reads, so the commit just ends the transaction before the
                    // reader is closed.
                    transaction.Commit();

                    if (dataReader.IsClosed == false)
                    {
                        dataReader.Close();
                        dataReader.Dispose();
                        dataReader = null;
                    }
                }
                catch (Exception ex_01)
                {
                    #region <!트랜젝션 - 롤백 처리>
                    transaction.Rollback();
                    throw new Exception(ex_01.Message, ex_01);
                    #endregion
                }
                #endregion
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex); //<!DB 오류처리>
            }
            finally
            {
                #region <!DB Resources 정리>

                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                        conn.Close();

                    conn.Dispose();
                    conn = null;
                }

                #endregion
            }

            //data enc & dec
            Auth_LiteM8_Certi_Process certiProc = new Auth_LiteM8_Certi_Process();
            // Decoding runs after the connection is released and gets the raw column objects
            // together with argCustomerID, which this method uses only here. The returned object
            // is the decoder's auth_Info.
            certiProc._init_decoding_obj(argCustomerID, tbUserAuth, tbSiteAuth);

            return certiProc.auth_Info;
        }


        #endregion //[유료화 서비스 인증 정보 처리]



        #region [DB Query - 고객담당자 정보 처리]
        /// <summary>
        /// 고객 상세 정보 - 업체정보 가져오기.
        /// </summary>
        /// <param name="arg_CropInfo"></param>
        /// <param name="arg_ManagerInfo"></param>
        /// <returns></returns>
        internal bool mCustomer_Info_Select(App_Member_CropInfo arg_CropInfo, App_Member_ManagerInfo arg_ManagerInfo)
        {
            #region <!변수 선언>

            // A new object created here is local only. It keeps the field assignments below from
            // failing, but the caller does not receive it.
            if (arg_CropInfo == null) arg_CropInfo         = new App_Member_CropInfo();
            if (arg_ManagerInfo == null) arg_ManagerInfo   = new App_Member_ManagerInfo();
            #endregion

            #region <!관련 쿼리>
            bool result         = false;
            FbConnection conn   = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand command   = conn.CreateCommand();
            command.CommandType = CommandType.Text;
            // The company record is the CUSTOMER_MEMBER row with SEQ = 0; all columns are read,
            // and the loop below maps them.
            command.CommandText = " SELECT * FROM CUSTOMER_MEMBER WHERE ( SEQ = 0) ";
            #endregion

            try
            {
                #region <!DB 오류확인>
                CommUtility.fOpen_mSystem_DbConnect(conn, this.dbConDataHelper.databaseServerType);
                #endregion

                #region <!트랜젝션  시작 - DB처리 구문(SQL문)>
                FbTransaction transaction = conn.BeginTransaction(); // 트랜잭션 시작
                command.Transaction = transaction;

                try
                {
                    #region <!DB Process>
                    FbDataReader dataReader = command.ExecuteReader();

                    //<!List Data 가져오기>
                    while (dataReader.Read() == true)
                    {
                        // ToString turns a DBNull column into an empty string, so text fields
                        // never end up null.
                        arg_CropInfo.c_name         = dataReader["C_NAME"].ToString();
                        arg_CropInfo.c_number       = dataReader["C_NUMBER"].ToString();
                        arg_CropInfo.Ceo            = dataReader["C_CEO"].ToString();
                        arg_CropInfo.c_bizType      = dataReader["C_BIZTYPE"].ToString();
                        arg_CropInfo.c_bizClass     = dataReader["C_BIZCLASS"].ToString();
                        arg_CropInfo.c_address      = dataReader["C_ADDRESS"].ToString();
                        arg_CropInfo.Tel            = dataReader["C_TEL_NO"].ToString();
                        arg_CropInfo.c_email        = dataReader["C_ADDON_VAR1"].ToString();
                        // The `as` cast gives null for DBNull or any non-byte[] value, so the
                        // image can be null.
                        arg_CropInfo.c_image_bm     = dataReader["C_IMAGE_BM"] as byte[];
                        // The image has just been loaded from the database, so it is marked as not
                        // changed.
                        arg_CropInfo.c_image_bm_update = false;

                        arg_ManagerInfo.m_name      = dataReader["C_MANAGER"].ToString();
                        arg_ManagerInfo.m_duty      = dataReader["C_DUTY"].ToString();
                        arg_ManagerInfo.Tel         = dataReader["C_M_TEL"].ToString();
                        arg_ManagerInfo.m_email     = dataReader["C_M_EMAIL"].ToString();
                        arg_ManagerInfo.m_duty      = dataReader["C_M_DUTY"].ToString();
                    }

                    transaction.Commit();

                    // True means the query ran without error, even if no SEQ = 0 row existed and
                    // the objects were left as they were.
                    result = true;

                    if (dataReader.IsClosed == false)
                    {
                        dataReader.Close();
                        dataReader.Dispose();
                        dataReader = null;
                    }
                    #endregion

                }
                catch (Exception ex_01)
                {
                    #region <!트랜젝션 - 롤백 처리>
                    transaction.Rollback();
                    throw new Exception(ex_01.Message, ex_01);
                    #endregion
                }

                #endregion
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex); //<!DB 오류처리>
            }
            finally
            {
                #region <!DB Resources 정리>

                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                        conn.Close();

                    conn.Dispose();
                    conn = null;
                }

                #endregion
            }

            return result;
        }
        #endregion [고객담당자 정보 처리]

        #region <DB Query - 고객 사업장(인터넷 담당자) 관리>

        /// <summary>
        /// CUSTOMER_MEMBER 사업장 안터넷 정보 가져오기.
        /// </summary>
        /// <param name="arg_SiteInfo"></param>
        /// <returns></returns>
        internal bool mCustomer_SiteInfo_Select(App_Member_SiteInfo arg_SiteInfo)
        {
            #region <!기본 데이터 체크>
            // As in mCustomer_Info_Select, a replacement object for null is local and is not
            // returned to the caller.
            if (arg_SiteInfo == null) arg_SiteInfo = new App_Member_SiteInfo();
            #endregion

            #region <!변수 및 객체 선언>
            bool result         = false;
            
            FbConnection conn   = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand command   = conn.CreateCommand();
            command.CommandType = CommandType.Text;
            // This is the same SEQ = 0 row used for the company and manager details; only its
            // add-on columns 2 and 3 are used here.
            command.CommandText = " SELECT * FROM CUSTOMER_MEMBER WHERE ( SEQ = 0) ";
            #endregion

            try
            {
                #region <!DB 오류확인>
                CommUtility.fOpen_mSystem_DbConnect(conn, this.dbConDataHelper.databaseServerType);
                #endregion

                #region <!트랜젝션  시작 - DB처리 구문(SQL문)>
                FbTransaction transaction = conn.BeginTransaction(); // 트랜잭션 시작
                command.Transaction = transaction;

                try
                {
                    #region <!DB Process>
                    FbDataReader dataReader = command.ExecuteReader();

                    //<!List Data 가져오기>
                    while (dataReader.Read() == true)
                    {
                        // The site ID and password come from C_ADDON_VAR2 and C_ADDON_VAR3; the
                        // last matching row read wins.
                        arg_SiteInfo.c_site_id     = dataReader["C_ADDON_VAR2"].ToString();
                        arg_SiteInfo.c_site_pass   = dataReader["C_ADDON_VAR3"].ToString();
                    }

                    transaction.Commit();

                    // Set after the commit, so any exception raised before this point leaves the
                    // method without a return value.
                    result = true; //<!정상처리여부>

                    if (dataReader.IsClosed == false)
                    {
                        dataReader.Close();
                        dataReader.Dispose();
                        dataReader = null;
                    }
                    #endregion

                }
                catch (Exception ex_01)
                {
                    #region <!트랜젝션 - 롤백 처리>
                    transaction.Rollback();
                    throw new Exception(ex_01.Message, ex_01);
                    #endregion
                }

                #endregion
            }
            catch (Exception ex)
            {
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex); //<!DB 오류처리>
            }
            finally
            {
                #region <!DB Resources 정리>

                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                        conn.Close();

                    conn.Dispose();
                    conn = null;
                }

                #endregion
            }

            return result;
        }



        /// <summary>
        /// CUSTOMER_MEMBER 사업장 안터넷 정보 저장.
        /// </summary>
        /// <param name="arg_SiteInfo"></param>
        /// <returns></returns>
        internal bool mCustomer_SiteInfo_Update(App_Member_SiteInfo arg_SiteInfo)
        {
            #region <!변수선언>
            // A null argument is replaced so that mCustomer_Master_Update receives a site object
            // rather than null.
            if (arg_SiteInfo == null) arg_SiteInfo = new App_Member_SiteInfo();

            bool result = false;
            #endregion

            #region <!bool 처리 구문>
            // Only the site info is passed, in the third position; the other eight arguments are
            // null.
            result = this.mCustomer_Master_Update(null, null, arg_SiteInfo, null, null, null, null, null, null);
            #endregion

            // This returns whatever mCustomer_Master_Update reports.
            return result;
        }
        #endregion //[고객 사업장(인터넷 담당자) 관리]

        
        #region <DB Query - 고객정보 수정>
        /// <summary>
        /// 업체 정보 수정.
        /// </summary>
        /// <param name="arg_CropInfo"></param>
        /// <param name="arg_ManagerInfo"></param>
        /// <returns></returns>
        internal bool mCustomer_Info_Update(App_Member_CropInfo arg_CropInfo, App_Member_ManagerInfo arg_ManagerInfo)
        {
            // The company and manager objects go in the first two positions of
            // mCustomer_Master_Update, and all other arguments are null.
            return this.mCustomer_Master_Update(arg_CropInfo, arg_ManagerInfo, null, null, null, null, null, null, null);
        }
        #endregion

        #region <!Mobile Customer Pwd> & <!Plugin Login Error cnt CUSTOMER_MEMBER>

        /// <summary>
        /// MOBILE LOGIN pwd UPDATE
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        internal bool mCustomer_Pwd_Login_Update(string pwd, bool? isAutoLogin, App_Member_SiteInfo arg_SiteInfo)
        {
            // The site info goes in the third position, the password in the fifth and the
            // auto-login flag in the seventh; all other arguments are null.
            return this.mCustomer_Master_Update(null, null, arg_SiteInfo, null, pwd, null, isAutoLogin, null, null);
        }
        #endregion // #region <!Customer Info Plugin Login Error cnt>
    }
}
