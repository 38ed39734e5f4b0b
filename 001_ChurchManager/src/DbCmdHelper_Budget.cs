/*
 * Reads and writes budget data in a Firebird database: yearly budget master rows, per-organization
 * allocations, and per-account budget rows with their actual spent or received totals. Each method
 * that talks to the database directly follows one pattern. It gets a connection from the shared
 * DbConnectorHelper and opens it through CommUtility. It runs its statement inside a transaction,
 * then commits, or rolls back and rethrows a wrapped exception, and it closes and disposes the
 * command and connection in finally. The account grid is built in two steps:
 * mBudget_AccountDataSet_Cooke fills the caller's BUDGET_ACCOUNT table from the account code tree,
 * and mBudget_Account_Select then adds stored amounts and activity sums to those rows, calling
 * mBudget_Used_Process on each row it keeps. Apart from the connection helper field, no state is
 * kept between calls.
 */
namespace ChurchManager {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using FirebirdSql.Data.FirebirdClient;
    using ChurchManager.Library;

    /// <summary>
    /// Methods are protected internal and hold no per-call state in fields, so one instance can
    /// serve many calls; each database method gets its own connection and closes it before
    /// returning.
    /// </summary>
    public class DbCmdHelper_Budget {

        /// <summary>
        /// Source of connections and of the server type passed to CommUtility when opening; read at
        /// call time by every database method, so replacing it through the property affects later
        /// calls.
        /// </summary>
        private DbConnectorHelper dbConDataHelper;

        /// <summary>
        /// 생성자.메인창에서 생성한 접속정보 인스턴스를 전달받아 설정함.
        /// </summary>
        /// <param name="argSystemDbConHelper"></param>
        public DbCmdHelper_Budget(DbConnectorHelper argSystemDbConHelper) {
            // Only the reference is stored; nothing is opened here, so building the helper never
            // touches the database.
            this.dbConDataHelper = argSystemDbConHelper;
        }

        #region 프로퍼티
        /// <summary>
        /// DB 연결 정보 인스턴스
        /// </summary>
        protected internal DbConnectorHelper DbConDataHelper {
            // Returns the same helper instance the methods use, not a copy.
            get { return dbConDataHelper; }
            // A new helper takes effect on the next method call, because each method reads the
            // field when it starts.
            set { dbConDataHelper = value; }
        }
        #endregion

        /// <summary>
        /// 디비 연결을 반환한다.
        /// </summary>
        protected internal System.Data.IDbConnection fCmsGetFbConnection() {
            // Nothing in this method opens, closes or disposes the connection, so whoever calls it
            // is responsible for its lifetime.
            return dbConDataHelper.fGetSqlConnion();
        }

        /// <summary>
        /// 예산 정보 조회
        /// </summary>
        /// <returns></returns>
        protected internal void mBudget_Select(DataSet argFillDataSet, bool? argIsDeleted, ArrayList argArrayBudget_Year) {
            // Convenience overload with no start or end year, so only the deleted flag and the
            // year list filter; the found/not-found result of the full overload is discarded.
            this.mBudget_Select(argFillDataSet, argIsDeleted, argArrayBudget_Year, null, null);
        }
        /// <summary>
        /// 예산 정보 조회
        /// </summary>
        /// <returns></returns>
        protected internal int mBudget_Select(DataSet argFillDataSet, bool? argIsDeleted, ArrayList argArrayBudget_Year,string argStartYear,string argEndYear) {
            // Stays -1 when the query returns no rows and becomes 1 once any row is added, so the
            // value tells whether something was found, not how many rows.
            int returnValue = -1;

            // Only the dataset itself is checked here; a dataset without a BUDGET_MASTER table
            // fails only when the first row is read, inside the transaction.
            if( argFillDataSet == null ){
                throw new Exception("입력할 데이터 테이블이 없습니다.");
            }

            #region <<### 퀴리 작성 ###>>
            // The SELECT is built in pieces so that the optional year filters can be appended;
            // every piece after the WHERE starts with AND.
            StringBuilder cmdText = new StringBuilder();

            // The column list must stay in step with the Reader lookups below and with the columns
            // of the caller's BUDGET_MASTER DataTable; adding a column means changing all three.
            cmdText.Append( " SELECT BM.BM_SEQ, BM.BM_YEAR, BM.BM_REG_TIMESTAMP, BM.BM_MOD_TIMESTAMP, BM.BM_REG_CM_SEQ, BM.BM_REG_CM_NAME, BM.BM_REG_ADM_SEQ " );
            cmdText.Append( " , BM.BM_REG_ADM_NAME, BM.BM_MOD_CM_SEQ, BM.BM_MOD_CM_NAME, BM.BM_MOD_ADMIN_SEQ, BM.BM_MOD_ADMIN_NAME, BM.BM_TOTAL_BUDGET, BM.BM_ALLOCATED_ORG, BM.BM_ALLOCATED_ETC, BM.BM_ALLOCATED_ETC_1, BM.BM_ALLOCATED_ETC_2, BM.BM_ALLOCATED_ETC_3, BM.BM_ALLOCATED_ETC_4, BM.BM_ALLOCATED_ETC_5 " );
            cmdText.Append( " , BM.BM_ALLOCATED_BUDGET_01, BM.BM_ALLOCATED_BUDGET_02, BM.BM_ALLOCATED_BUDGET_03, BM.BM_ALLOCATED_BUDGET_04, BM.BM_ALLOCATED_BUDGET_05, BM.BM_ALLOCATED_BUDGET_06, BM.BM_ALLOCATED_BUDGET_07, BM.BM_ALLOCATED_BUDGET_08, BM.BM_ALLOCATED_BUDGET_09, BM.BM_ALLOCATED_BUDGET_10, BM.BM_ALLOCATED_BUDGET_11, BM.BM_ALLOCATED_BUDGET_12, BM.BM_ALLOCATED_BUDGET_13, BM.BM_COMMENT, BM.BM_COMMENT_1, BM.BM_COMMENT_2 " );
            cmdText.Append( " , BM.BM_ALLOCATED_BUDGET_COMMENT_01, BM.BM_ALLOCATED_BUDGET_COMMENT_02, BM.BM_ALLOCATED_BUDGET_COMMENT_03, BM.BM_ALLOCATED_BUDGET_COMMENT_04, BM.BM_ALLOCATED_BUDGET_COMMENT_05, BM.BM_ALLOCATED_BUDGET_COMMENT_06, BM.BM_ALLOCATED_BUDGET_COMMENT_07, BM.BM_ALLOCATED_BUDGET_COMMENT_08, BM.BM_ALLOCATED_BUDGET_COMMENT_09, BM.BM_ALLOCATED_BUDGET_COMMENT_10, BM.BM_ALLOCATED_BUDGET_COMMENT_11, BM.BM_ALLOCATED_BUDGET_COMMENT_12, BM.BM_ALLOCATED_BUDGET_COMMENT_13, BM.BM_USED, BM.BM_DELETED " );
            cmdText.Append( " , BM.BM_TOTAL_BUDGET_IN, BM.BM_COMMENT_IN " );

            // Every filter appended below uses the BM alias declared here.
            cmdText.Append( " FROM BUDGET_MASTER BM " );

            // Three-way flag: true selects only deleted rows, false or null selects only rows
            // whose BM_DELETED is 0. Each branch writes the WHERE, so the year conditions below
            // can always begin with AND.
            if( argIsDeleted != null ) {
                if( argIsDeleted == true && argIsDeleted != null ) {
                    // Deleted rows only.
                    cmdText.Append( " WHERE ( BM.BM_DELETED = 1 )" );
                } else if( argIsDeleted == false && argIsDeleted != null ) {
                    // Not-deleted rows only.
                    cmdText.Append( " WHERE ( BM.BM_DELETED = 0 ) " );
                }
            } else {
                // A null flag behaves like false, so by default deleted budgets are hidden.
                cmdText.Append( " WHERE ( BM.BM_DELETED = 0 ) " );
            }

            // 조회년도
            List<FbParameter> yearParameters = new List<FbParameter>();
            // Each listed year becomes its own parameter, and the parameters are ORed inside one
            // parenthesised group that is ANDed with the deleted filter; for two entries the text
            // is AND ( BM.BM_YEAR = @BM_YEAR_0 OR BM.BM_YEAR = @BM_YEAR_1 ). A null or empty list
            // adds no year condition.
            if((argArrayBudget_Year != null) && ( argArrayBudget_Year.Count > 0 ) ) {
                cmdText.Append( " AND ( " );
                // Empty for the first term so the group does not start with OR; it is switched to
                // OR after each term.
                string strOrOperator = "";
                for( int loopRow = 0; loopRow < argArrayBudget_Year.Count; loopRow++ ) {
                    // The loop index keeps every parameter name unique, and the same name is used
                    // in the SQL text and in the parameter.
                    string yearParameterName = "@BM_YEAR_" + loopRow.ToString();
                    cmdText.Append( string.Format( " {0} BM.BM_YEAR = {1} ", strOrOperator, yearParameterName ) );
                    // Each entry is turned into text, trimmed and stripped of single quotes before
                    // binding; a null entry throws here, before any connection is opened.
                    yearParameters.Add( new FbParameter( yearParameterName, argArrayBudget_Year[loopRow].ToString().Trim().Replace("'","") ) );
                    strOrOperator = " OR ";
                }
                cmdText.Append( " ) " );
            }

            // Inclusive lower bound; blank or whitespace-only text counts as no bound. It is ANDed
            // with the year list, so a listed year outside the range yields no row.
            if (!(string.IsNullOrWhiteSpace(argStartYear))) {
                // Uses the same parameter list as the year entries, so every placeholder gets its
                // value before the command runs.
                cmdText.Append(" AND ( BM.BM_YEAR >= @START_YEAR ) ");
                yearParameters.Add( new FbParameter( "@START_YEAR", argStartYear.Trim().Replace("'","") ) );
            }

            // Inclusive upper bound, handled like the start year.
            if (!(string.IsNullOrWhiteSpace(argEndYear))) {
                cmdText.Append(" AND (  BM.BM_YEAR <= @END_YEAR ) ");
                yearParameters.Add( new FbParameter( "@END_YEAR", argEndYear.Trim().Replace("'",  "") ) );
            }

            // Newest year first and, within a year, the highest sequence first; rows are appended
            // to the DataTable in this order.
            cmdText.Append( " ORDER BY BM.BM_YEAR DESC, BM.BM_SEQ DESC" );
            #endregion
            #region <<### Connection, Transaction 설정 ###>>
            // Cast to the Firebird type because the command, transaction and reader used below are
            // Firebird classes.
            FbConnection FbCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand FbCmd = FbCon.CreateCommand();
            FbCmd.CommandType = CommandType.Text;
            FbCmd.CommandText = cmdText.ToString();
            // Every placeholder appended above has a matching parameter here; dropping one half of
            // a pair makes the command fail when executed.
            foreach( FbParameter yearParameter in yearParameters ) {
                FbCmd.Parameters.Add( yearParameter );
            }
            #endregion

            // The outer handler wraps anything thrown while opening, or rethrown by the inner
            // block, in a new exception whose message starts with the database-settings text; the
            // original exception stays reachable through InnerException.
            try {
                // Opening goes through CommUtility with the helper's server type instead of
                // calling Open directly.
                CommUtility.fOpen_mSystem_DbConnect(FbCon,this.dbConDataHelper.databaseServerType);
                // Even this read runs inside a transaction, which is committed once all rows have
                // been copied.
                FirebirdSql.Data.FirebirdClient.FbTransaction tran = FbCon.BeginTransaction();
                FbCmd.Transaction = tran;
                #region << Excute Query >>
                // The inner handler rolls the transaction back before passing the error outward.
                try {
                    #region << 데이터베이스 작업 >>
                    // Rows arrive in the ORDER BY order and are read one at a time until none are
                    // left.
                    FbDataReader Reader = FbCmd.ExecuteReader();
                    while( Reader.Read() ) {
                        // NewRow gives the row the schema of the caller's BUDGET_MASTER table;
                        // values are copied across unchanged, DBNull included.
                        System.Data.DataRow nowDrBudget = argFillDataSet.Tables[ "BUDGET_MASTER" ].NewRow();
                        // BM_GRID_CHECKED is not a database column; freshly loaded rows always
                        // start unchecked.
                        nowDrBudget[ "BM_GRID_CHECKED" ] = false;
                        nowDrBudget[ "BM_SEQ" ] = Reader[ "BM_SEQ" ];
                        nowDrBudget[ "BM_YEAR" ] = Reader[ "BM_YEAR" ];
                        nowDrBudget[ "BM_REG_TIMESTAMP" ] = Reader[ "BM_REG_TIMESTAMP" ];
                        nowDrBudget[ "BM_MOD_TIMESTAMP" ] = Reader[ "BM_MOD_TIMESTAMP" ];
                        nowDrBudget[ "BM_REG_CM_SEQ" ] = Reader[ "BM_REG_CM_SEQ" ];
                        nowDrBudget[ "BM_REG_CM_NAME" ] = Reader[ "BM_REG_CM_NAME" ];
                        nowDrBudget[ "BM_REG_ADM_SEQ" ] = Reader[ "BM_REG_ADM_SEQ" ];
                        nowDrBudget[ "BM_REG_ADM_NAME" ] = Reader[ "BM_REG_ADM_NAME" ];
                        nowDrBudget[ "BM_MOD_CM_SEQ" ] = Reader[ "BM_MOD_CM_SEQ" ];
                        nowDrBudget[ "BM_MOD_CM_NAME" ] = Reader[ "BM_MOD_CM_NAME" ];
                        nowDrBudget[ "BM_MOD_ADMIN_SEQ" ] = Reader[ "BM_MOD_ADMIN_SEQ" ];
                        nowDrBudget[ "BM_MOD_ADMIN_NAME" ] = Reader[ "BM_MOD_ADMIN_NAME" ];
                        nowDrBudget[ "BM_TOTAL_BUDGET" ] = Reader[ "BM_TOTAL_BUDGET" ];
                        nowDrBudget[ "BM_ALLOCATED_ORG" ] = Reader[ "BM_ALLOCATED_ORG" ];
                        nowDrBudget[ "BM_ALLOCATED_ETC" ] = Reader[ "BM_ALLOCATED_ETC" ];
                        nowDrBudget[ "BM_ALLOCATED_ETC_1" ] = Reader[ "BM_ALLOCATED_ETC_1" ];
                        nowDrBudget[ "BM_ALLOCATED_ETC_2" ] = Reader[ "BM_ALLOCATED_ETC_2" ];
                        nowDrBudget[ "BM_ALLOCATED_ETC_3" ] = Reader[ "BM_ALLOCATED_ETC_3" ];
                        nowDrBudget[ "BM_ALLOCATED_ETC_4" ] = Reader[ "BM_ALLOCATED_ETC_4" ];
                        nowDrBudget[ "BM_ALLOCATED_ETC_5" ] = Reader[ "BM_ALLOCATED_ETC_5" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_01" ] = Reader[ "BM_ALLOCATED_BUDGET_01" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_02" ] = Reader[ "BM_ALLOCATED_BUDGET_02" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_03" ] = Reader[ "BM_ALLOCATED_BUDGET_03" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_04" ] = Reader[ "BM_ALLOCATED_BUDGET_04" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_05" ] = Reader[ "BM_ALLOCATED_BUDGET_05" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_06" ] = Reader[ "BM_ALLOCATED_BUDGET_06" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_07" ] = Reader[ "BM_ALLOCATED_BUDGET_07" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_08" ] = Reader[ "BM_ALLOCATED_BUDGET_08" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_09" ] = Reader[ "BM_ALLOCATED_BUDGET_09" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_10" ] = Reader[ "BM_ALLOCATED_BUDGET_10" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_11" ] = Reader[ "BM_ALLOCATED_BUDGET_11" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_12" ] = Reader[ "BM_ALLOCATED_BUDGET_12" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_13" ] = Reader[ "BM_ALLOCATED_BUDGET_13" ];
                        nowDrBudget[ "BM_COMMENT" ] = Reader[ "BM_COMMENT" ];
                        nowDrBudget[ "BM_COMMENT_1" ] = Reader[ "BM_COMMENT_1" ];
                        nowDrBudget[ "BM_COMMENT_2" ] = Reader[ "BM_COMMENT_2" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_01" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_01" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_02" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_02" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_03" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_03" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_04" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_04" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_05" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_05" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_06" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_06" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_07" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_07" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_08" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_08" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_09" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_09" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_10" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_10" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_11" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_11" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_12" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_12" ];
                        nowDrBudget[ "BM_ALLOCATED_BUDGET_COMMENT_13" ] = Reader[ "BM_ALLOCATED_BUDGET_COMMENT_13" ];
                        nowDrBudget[ "BM_USED" ] = Reader[ "BM_USED" ];
                        nowDrBudget[ "BM_DELETED" ] = Reader[ "BM_DELETED" ];
                        nowDrBudget[ "BM_TOTAL_BUDGET_IN" ] = Reader[ "BM_TOTAL_BUDGET_IN" ];
                        nowDrBudget[ "BM_COMMENT_IN" ] = Reader[ "BM_COMMENT_IN" ];
                        // Rows are appended to whatever the table already holds; it is not
                        // cleared, so loading twice without clearing gives duplicates.
                        argFillDataSet.Tables[ "BUDGET_MASTER" ].Rows.Add( nowDrBudget );
                        // Set on every iteration; after the loop it only shows that at least one
                        // row was read.
                        returnValue = 1;
                    }
                    #endregion
                    // Committed after the loop, so every row has been read before the transaction
                    // ends.
                    tran.Commit();
                    // The reader is closed and released on the success path before the command and
                    // connection are disposed in finally.
                    if( !Reader.IsClosed ) { Reader.Close(); Reader.Dispose(); Reader = null;  } 
                } catch( Exception Exp ) {
                    // After the rollback the same message is rethrown with the original as
                    // InnerException, and the outer handler then adds its prefix.
                    tran.Rollback();
                    throw new Exception( Exp.Message, Exp );
                }
                #endregion
            } catch( Exception Ex ) {
                throw new Exception( "데이타베이스 설정이 잘못되었습니다.\n" + Ex.Message, Ex );
            } finally {
                // The object cast makes this a plain reference check; finally runs on success and
                // on failure, disposing the command before the connection.
                if( (object)FbCmd != null) {
                    FbCmd.Dispose (); FbCmd = null;
                }
                if( (object)FbCon != null ) {
                    // Close is called only while the connection is still open, then the connection
                    // is disposed either way.
                    if( FbCon.State != ConnectionState.Closed ) {
                        FbCon.Close();
                    }
                    FbCon.Dispose(); FbCon = null;
                }
            }
            // 1 when at least one row was added, otherwise -1; failures never get here because
            // they throw.
            return returnValue;
        }

        /// <summary>
        /// 예산 업데이트
        /// </summary>
        /// <returns></returns>
        protected internal int mBudget_Update(int argBM_SEQ, decimal argBM_TOTAL_BUDGET,decimal argBM_TOTAL_BUDGET_In) {
            // A normal return always yields 1; any failure throws, so -1 is not returned to
            // callers.
            int returnValue = -1;

            #region << 쿼리 작성 >>
            // The UPDATE is assembled from three parts: a fixed prefix, a SET list and a WHERE
            // clause.
            string strFirstQuery = " UPDATE BUDGET_MASTER SET ";
            StringBuilder strSetQuery = new StringBuilder();
            StringBuilder strWhereQuery = new StringBuilder();

            // Blank before the first assignment and a comma before each later one, so the SET list
            // never starts with a comma.
            string strSeparatorSet = " ";

            // The row key is an int written straight into the text, so only its digits (and a
            // possible sign) appear in the SQL.
            strWhereQuery.Append( string.Format( " WHERE (BM_SEQ = {0}) ", argBM_SEQ.ToString() ) );
            // Modification time is the local clock formatted as yyyy-MM-dd HH:mm:ss and written as
            // a quoted literal.
            strSetQuery.Append( string.Format( "{0} BM_MOD_TIMESTAMP = '{1}'", strSeparatorSet, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) );
            strSeparatorSet = " , ";
            // The modifying admin sequence is always written as the constant 0.
            strSetQuery.Append( string.Format( "{0} BM_MOD_ADMIN_SEQ = 0", strSeparatorSet ) );
            strSeparatorSet = " , ";
            // The total is written as the decimal's text form, not as a parameter.
            strSetQuery.Append( string.Format( "{0} BM_TOTAL_BUDGET = {1}", strSeparatorSet, argBM_TOTAL_BUDGET.ToString() ) );
            strSeparatorSet = " , ";
            // The incoming total is written the same way; both amounts are set in one statement.
            strSetQuery.Append( string.Format( "{0} BM_TOTAL_BUDGET_IN = {1}", strSeparatorSet, argBM_TOTAL_BUDGET_In.ToString() ) );
            strSeparatorSet = " , ";
            #endregion
            #region << Connection 설정 >>
            FbConnection fbCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand fbCmd = fbCon.CreateCommand();
            fbCmd.CommandType = CommandType.Text;
            // Joined text reads UPDATE BUDGET_MASTER SET BM_MOD_TIMESTAMP = '…' , BM_MOD_ADMIN_SEQ
            // = 0 , BM_TOTAL_BUDGET = … , BM_TOTAL_BUDGET_IN = … WHERE (BM_SEQ = n). The
            // affected-row count is not checked, so an unknown BM_SEQ still leads to a return
            // value of 1.
            fbCmd.CommandText = string.Format( "{0} {1} {2} ", strFirstQuery, strSetQuery.ToString(), strWhereQuery.ToString() );

            try {
                CommUtility.fOpen_mSystem_DbConnect(fbCon,this.dbConDataHelper.databaseServerType);
                FirebirdSql.Data.FirebirdClient.FbTransaction tran = fbCon.BeginTransaction();
                fbCmd.Transaction = tran;
                #region << Excute Query >>
                try {
                    // Only one statement runs, so the transaction covers exactly this update.
                    fbCmd.ExecuteNonQuery();
                    tran.Commit();
                    returnValue = 1;
                } catch( Exception ex ) {
                    // The command and connection are disposed and set to null here, so the finally
                    // block sees null and skips them.
                    tran.Rollback();
                    fbCmd.Dispose(); fbCmd = null;
                    fbCon.Close();
                    fbCon.Dispose(); fbCon = null;
                    // The rethrown exception is wrapped once more by the outer handler below.
                    throw new Exception( ex.Message, ex );
                }
                #endregion
            } catch( Exception Ex ) {
                throw new Exception( "데이타베이스 설정이 잘못되었습니다.\n" + Ex.Message, Ex );
            } finally {
                if( (object)fbCmd != null) {
                    fbCmd.Dispose (); fbCmd = null;
                }
                if( (object)fbCon != null ) {
                    if( fbCon.State != ConnectionState.Closed ) {
                        fbCon.Close();
                    }
                    fbCon.Dispose(); fbCon = null;
                }
            }
            #endregion

            return returnValue;
        }

        /// <summary>
        /// 조직별 예산 업데이트
        /// </summary>
        /// <returns></returns>
        protected internal int mBudget_Org_Update(System.Data.DataRow argRow) {
            int returnValue = -1;

            #region << 쿼리 작성 >>
            // Updates one ORGANIZATION_MASTER row found by OM_SEQ, setting its allocated budget
            // and comment from the given DataRow.
            string strFirstQuery = " UPDATE ORGANIZATION_MASTER SET ";
            StringBuilder strSetQuery = new StringBuilder();
            StringBuilder strWhereQuery = new StringBuilder();

            string strSeparatorSet = " ";
            // Decided once and used twice: for which SET text to write and for whether the comment
            // parameter is added. The two must agree, because a placeholder without a parameter,
            // or the reverse, makes the command fail. DBNull becomes empty text and counts as no
            // comment.
            bool hasBudgetComment = !string.IsNullOrWhiteSpace(argRow["OM_ALLOCATED_BUDGET_COMMENT"].ToString());

            // The key is passed as a parameter rather than as text.
            strWhereQuery.Append( " WHERE (OM_SEQ = @OM_SEQ) " );
            // Same local-clock literal format as the other updates.
            strSetQuery.Append( string.Format( "{0} OM_MODY_DATETIME = '{1}'", strSeparatorSet, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) );
            strSeparatorSet = " , ";
            // The modifying admin sequence is written as the constant 0.
            strSetQuery.Append( string.Format( "{0} OM_MOD_ADM_SEQ = 0", strSeparatorSet ) );
            strSeparatorSet = " , ";
               // The allocated amount always goes through a parameter; a DBNull in the row is sent
               // as a database null.
               strSetQuery.Append( string.Format( "{0} OM_ALLOCATED_BUDGET = @OM_ALLOCATED_BUDGET", strSeparatorSet ) );
            strSeparatorSet = " , ";
            if(!hasBudgetComment) {
                // An empty comment is stored as SQL null, not as an empty string, so an existing
                // comment is cleared.
                strSetQuery.Append( string.Format( "{0} OM_ALLOCATED_BUDGET_COMMENT = null", strSeparatorSet ) );
                strSeparatorSet = " , ";
            } else {
                // A non-empty comment is bound through a parameter.
                strSetQuery.Append( string.Format( "{0} OM_ALLOCATED_BUDGET_COMMENT = @OM_ALLOCATED_BUDGET_COMMENT", strSeparatorSet ) );
                strSeparatorSet = " , ";
            }
            #endregion
            #region << Connection 설정 >>
            FbConnection fbCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand fbCmd = fbCon.CreateCommand();
            fbCmd.CommandType = CommandType.Text;
            // Final text: UPDATE ORGANIZATION_MASTER SET OM_MODY_DATETIME = '…' , OM_MOD_ADM_SEQ =
            // 0 , OM_ALLOCATED_BUDGET = @OM_ALLOCATED_BUDGET , OM_ALLOCATED_BUDGET_COMMENT = null
            // or the parameter, WHERE (OM_SEQ = @OM_SEQ).
            fbCmd.CommandText = string.Format( "{0} {1} {2} ", strFirstQuery, strSetQuery.ToString(), strWhereQuery.ToString() );
            // The row's OM_SEQ and OM_ALLOCATED_BUDGET values are passed as they stand, so the
            // provider works from their runtime types.
            fbCmd.Parameters.AddWithValue( "@OM_SEQ", argRow["OM_SEQ"] );
            fbCmd.Parameters.AddWithValue( "@OM_ALLOCATED_BUDGET", argRow["OM_ALLOCATED_BUDGET"] );
            if( hasBudgetComment ) {
                // The comment is sent as text, untrimmed; only blank text was turned into null
                // above.
                fbCmd.Parameters.AddWithValue( "@OM_ALLOCATED_BUDGET_COMMENT", argRow["OM_ALLOCATED_BUDGET_COMMENT"].ToString() );
            }

            try {
                CommUtility.fOpen_mSystem_DbConnect(fbCon,this.dbConDataHelper.databaseServerType);
                FirebirdSql.Data.FirebirdClient.FbTransaction tran = fbCon.BeginTransaction();
                fbCmd.Transaction = tran;
                #region << Excute Query >>
                try {
                    fbCmd.ExecuteNonQuery();
                    tran.Commit();
                    // 1 means the statement ran and was committed; whether any row matched is not
                    // checked.
                    returnValue = 1;
                } catch( Exception ex ) {
                    tran.Rollback();
                    // Cleanup here leaves null references for finally, which then has nothing left
                    // to release.
                    fbCmd.Dispose(); fbCmd = null;
                    fbCon.Close();
                    fbCon.Dispose(); fbCon = null;
                    throw new Exception( ex.Message, ex );
                }
                #endregion
            } catch( Exception Ex ) {
                throw new Exception( "데이타베이스 설정이 잘못되었습니다.\n" + Ex.Message, Ex );
            } finally {
                if( (object)fbCmd != null) {
                    fbCmd.Dispose (); fbCmd = null;
                }
                if( (object)fbCon != null ) {
                    if( fbCon.State != ConnectionState.Closed ) {
                        fbCon.Close();
                    }
                    fbCon.Dispose(); fbCon = null;
                }
            }
            #endregion

            return returnValue;
        }

        /// <summary>
        /// 선택년도의 예산 합계 가져오기
        /// </summary>
        /// <param name="argFilterYear"></param>
        /// <returns></returns>
        protected internal long mBudget_BudgetTotalSumarry_OrganToYear(string argFilterYear) {
            // Starts at 0 and stays 0 when no BUDGET_MASTER row has the given year.
            long returnValue = 0;

            #region <<### 입력정보 확인 ###>>
            // Null, empty or whitespace years are rejected before any connection is opened.
            if( argFilterYear == null || string.IsNullOrWhiteSpace( argFilterYear ) ) {
                throw new Exception( "가져올 데이터가 부족합니다." );
            }
            #endregion

            #region <<### 퀴리 작성 ###>>
            StringBuilder cmdText = new StringBuilder();

            // Reads BM_TOTAL_BUDGET for the year, with COALESCE turning a null total into 0. There
            // is no BM_DELETED filter, and ExecuteScalar keeps only the first column of the first
            // row, so several rows for one year are not added together.
            cmdText.Append( "SELECT COALESCE(BM_TOTAL_BUDGET,0) FROM BUDGET_MASTER WHERE BM_YEAR = @BM_YEAR" );
            #endregion
            #region <<### Connection, Transaction 설정 ###>>
            FbConnection FbCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand FbCmd = FbCon.CreateCommand();
            FbCmd.CommandType = CommandType.Text;
            FbCmd.CommandText = cmdText.ToString();
            // The year is bound as trimmed text with single quotes removed, the same cleaning used
            // by mBudget_Select.
            FbCmd.Parameters.AddWithValue( "@BM_YEAR", argFilterYear.Trim().Replace( "'", "" ) );
            #endregion

            try {
                CommUtility.fOpen_mSystem_DbConnect(FbCon,this.dbConDataHelper.databaseServerType);
                FirebirdSql.Data.FirebirdClient.FbTransaction tran = FbCon.BeginTransaction();
                FbCmd.Transaction = tran;
                #region << Excute Query >>
                try {
                    #region << 데이터베이스 작업 >>
                    // ExecuteScalar gives null when no row matches, which leaves the result at 0.
                    Object checkValue = FbCmd.ExecuteScalar();
                    #endregion
                    tran.Commit();
                    // The scalar is converted through its text form into a long.
                    if( checkValue != null ) {
                        returnValue = long.Parse( checkValue.ToString() );
                    }
                } catch( Exception ex ) {
                    tran.Rollback();
                    throw new Exception( ex.Message, ex );
                }
                #endregion
            } catch( Exception Ex ) {
                throw new Exception( "데이타베이스 설정이 잘못되었습니다.\n" + Ex.Message, Ex );
            } finally {
                if( (object)FbCmd != null) {
                    FbCmd.Dispose (); FbCmd = null;
                }
                if( (object)FbCon != null ) {
                    if( FbCon.State != ConnectionState.Closed ) {
                        FbCon.Close();
                    }
                    FbCon.Dispose(); FbCon = null;
                }
            }
            return returnValue;
        }


        /// <summary>
        /// 예산설정을 위한 회계목록 쿠키
        /// </summary>
        /// <param name="argdsBranovan"></param>
        protected internal void mBudget_AccountDataSet_Cooke(DsBRANOVAN argdsBranovan,int argDefineCode,bool? argIsSubAccountFilter, bool? argIsUsed) {

            #region <<### 입력정보 확인 ###>>
            // The dataset is required because its BUDGET_ACCOUNT table is the one rebuilt below.
            if( argdsBranovan == null ) {
                throw new Exception( "[ERR] Branovan, DefineCode 값이 없습니다.");
            }
            if(argIsSubAccountFilter == null ) {
                // A missing flag is replaced with true.
                argIsSubAccountFilter = true;
            }
            if( argIsUsed == null ) {
                // A missing flag is replaced with false.
                argIsUsed = false;
            }
            #endregion

            #region <<### 회계목록 조사 ###>>
            // A new DsBRANOVAN instance provides an empty CHRIST_CODE table with the right
            // columns; mChristCode_TreeSelect fills it for the given define code, and only the CD_
            // and EXT_ columns read below are used.
            DataTable argCisAccountTable = new DsBRANOVAN().Tables[ "CHRIST_CODE" ];
            App.dbCmdHelper.mChristCode_TreeSelect(argCisAccountTable, false, null,true, argDefineCode);
            #endregion

            #region <<### 변환 ###>>
            //[예산계정정보] 정보공간 만들기
            DsBRANOVAN.BUDGET_ACCOUNTDataTable getAccountTable = argdsBranovan.BUDGET_ACCOUNT;
            // Clearing first makes each call rebuild the grid, which also drops amounts that
            // mBudget_Account_Select loaded earlier.
            getAccountTable.Clear();
            // Iterating the DefaultView means the row order follows that view's sort and filter.
            foreach( DataRowView eachViewRow in argCisAccountTable.DefaultView ) {
                DataRow addRow = getAccountTable.NewRow();
                // Holds the tree depth, defaulting to 1 when CD_TREE_DEPTH is null, DBNull or
                // blank.
                int nowChildCount = 1;
                if( eachViewRow[ "CD_TREE_DEPTH" ] != null && eachViewRow[ "CD_TREE_DEPTH" ] != DBNull.Value && !string.IsNullOrWhiteSpace( eachViewRow[ "CD_TREE_DEPTH" ].ToString() ) ) {
                    nowChildCount = int.Parse( eachViewRow[ "CD_TREE_DEPTH" ].ToString() );
                }
                // The depth is carried into the grid row next to the account data.
                addRow[ "EXT_TREE_DEPTH" ] = nowChildCount;
                // The stored budget fields start as DBNull; mBudget_Account_Select fills them from
                // BUDGET_ACCOUNT for the chosen year.
                addRow[ "BA_YEAR" ] = DBNull.Value;
                addRow[ "BA_MONTH" ] = DBNull.Value;
                addRow[ "BA_DAY" ] = DBNull.Value;
                addRow[ "BA_QUARTER" ] = DBNull.Value;
                addRow[ "BA_AMOUNT" ] = DBNull.Value;
                addRow[ "EXT_EXPENSE_Amount" ] = DBNull.Value;
                addRow[ "EXT_BALANCE_Amount" ] = DBNull.Value;
                addRow[ "EXT_BALANCE_Amount" ] = 0.00;
                addRow[ "BA_ACCOUNT_TYPE" ] = 741;
                // True here ends up as the literal 1 when the row is later saved by
                // mBudget_Account_Insert.
                addRow[ "BA_ACCOUNT_IO_TYPE" ] = true;
                addRow[ "BA_CODE" ] = DBNull.Value;
                // CD_SEQ becomes BA_ACCOUNT, the key that mBudget_Account_Select uses to find the
                // stored budget and the expense or import amounts.
                addRow[ "BA_ACCOUNT" ] = eachViewRow[ "CD_SEQ" ];
                addRow[ "BA_ACCOUNT_NAME" ] = eachViewRow[ "CD_TEXT" ];
                // The full account name comes from the tree's EXT_CD_TEXT column.
                addRow[ "EXT_FULL_ACCOUNT_NAME" ] = eachViewRow[ "EXT_CD_TEXT" ];
                addRow[ "EXT_ACCOUNT_IS_USED" ] = eachViewRow[ "CD_USED" ];
                // The child count decides below whether the row is a leaf that can hold a budget.
                addRow[ "EXT_CHILD_COUNT" ] = eachViewRow[ "EXT_CHILD_COUNT" ];
                addRow[ "BA_REGISTER_DATETIME" ] = DBNull.Value;
                addRow[ "BA_MODY_DATETIME" ] = DBNull.Value;
                addRow[ "BA_REGISTER_CM_SEQ" ] = DBNull.Value;
                addRow[ "BA_MODY_CM_SEQ" ] = DBNull.Value;
                addRow[ "BA_REGISTER_CM_NAME" ] = DBNull.Value;
                addRow[ "BA_MODY_CM_NAME" ] = DBNull.Value;
                addRow[ "EXT_ACCOUNT_IS_USED" ] = false;

                // Zero children marks a leaf: it counts as an account, can take a budget and gets
                // no background colour. Any other count marks a parent row that cannot take a
                // budget and gets the highlight colour. EXT_CHILD_COUNT must hold a number,
                // because int.Parse throws on empty text.
                if( int.Parse( addRow[ "EXT_CHILD_COUNT" ].ToString() ) == 0 ) {
                    addRow[ "EXT_IS_ACCOUNT_TYPE" ] = true;
                    addRow[ "EXT_IS_BUDGET_SET" ] = true;
                    addRow[ "EXT_GRID_BACKCOLOR" ] = DBNull.Value;
                } else {
                    addRow[ "EXT_IS_ACCOUNT_TYPE" ] = false;
                    addRow[ "EXT_IS_BUDGET_SET" ] = false;
                    addRow[ "EXT_GRID_BACKCOLOR" ] = "#FFFFE6";
                }
                // Rows are added in the view's order, which is the order mBudget_Account_Select
                // later walks.
                getAccountTable.Rows.Add( addRow );
            }
            #endregion
        }

        /// <summary>
        /// 예산설정을 위한 회계목록 가져오기
        /// </summary>
        /// <param name="argdsBranovan"></param>
        /// <param name="argYear"></param>
        /// <param name="argExpenseDateStart"></param>
        /// <param name="argExpenseDateEnd"></param>
        /// <param name="argImportType"></param>
        protected internal int mBudget_Account_Select(DsBRANOVAN argdsBranovan, int argYear, DateTime argExpenseDateStart, DateTime argExpenseDateEnd, ImportType argImportType) {
            #region <<### 입력정보 확인 ###>>
            // A null dataset or a year below 1 is rejected before any connection is opened.
            if( argdsBranovan == null || argYear < 1 ) {
                throw new Exception( "[ERR] Branovan, argYear 값이 없거나 잘못되었습니다." );
            }
            DsBRANOVAN.BUDGET_ACCOUNTDataTable argTmpAccountTable = argdsBranovan.BUDGET_ACCOUNT;
            // An empty BUDGET_ACCOUNT table, for example when mBudget_AccountDataSet_Cooke has not
            // run, returns 0 without touching the database.
            if( argTmpAccountTable == null || argTmpAccountTable.Rows.Count == 0 ) {
                return 0;
            }
            #endregion
            #region <<### 변수 선언 ###>>
            // Not changed later, so a completed run returns -1, which is distinct from the 0
            // returned for an empty table; failures throw.
            int returnValue = -1;
            #endregion
            #region <<### [DB 처리] ###>>
            #region <<### Connection, Transaction 설정 ###>>
            FbConnection FbCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand FbCmd = FbCon.CreateCommand();
            // Two commands share one connection and one transaction: one reads the stored budget
            // row, the other sums the actual amounts. Both are re-pointed for every account row.
            FbCommand FbCmdExpense = FbCon.CreateCommand();
            FbCmd.CommandType = CommandType.Text;
            FbCmdExpense.CommandType = CommandType.Text;
            #endregion

            try {
                CommUtility.fOpen_mSystem_DbConnect(FbCon,this.dbConDataHelper.databaseServerType);
                // One transaction covers the reads for every row and is committed once at the end.
                FirebirdSql.Data.FirebirdClient.FbTransaction tran = FbCon.BeginTransaction();
                FbCmd.Transaction = tran;
                FbCmdExpense.Transaction = tran;
                #region << Excute Query >>
                try {
                    #region << 데이터베이스 작업 >>
                    FbDataReader Reader;
                    // Rows are taken from the table's DefaultView and changed in place through
                    // nowRowView.Row.
                    foreach( DataRowView nowRowView in argTmpAccountTable.DefaultView ) {
                        System.Data.DataRow nowRowAccount = nowRowView.Row;
                        #region <<### 예산설정 된 정보 가져오기 ###>>
                        // The year is an int written into the text and the account is a parameter;
                        // with SingleRow only the first matching budget_account row is used.
                        FbCmd.CommandText =
                            string.Format(
                            @" 
select ba.ba_year, ba.ba_month, ba.ba_day, ba.ba_quarter, ba.ba_code, ba.ba_amount,ba.ba_amount_sub, ba.ba_amount_dsub, ba.ba_account_type, 
    ba.ba_account_io_type, ba.ba_register_datetime, ba.ba_mody_datetime, ba.ba_register_cm_seq, ba.ba_mody_cm_seq, ba.ba_register_cm_name, 
    ba.ba_mody_cm_name, ba.ba_account
from budget_account ba
    where ba.ba_year = {0} and ba.ba_account = @BA_ACCOUNT
",
argYear.ToString() );
                        // ImportType.Expense sums finance_expense amounts by fo_out_date, and any
                        // other type sums FINANCE_IMPORT amounts by fi_in_date. Both name their
                        // result sum_fo_amount so that the reading code below is shared. The dates
                        // are written as yyyy-MM-dd literals with both ends included.
                        if( argImportType == ImportType.Expense ) {
                            FbCmdExpense.CommandText =
                                          string.Format( @"
select sum(coalesce(fo_amount,0)) as sum_fo_amount
from finance_expense
where fo_used = 1 and fo_deelted = 0 and fo_account = @BA_ACCOUNT and ( fo_out_date >= '{0}' and fo_out_date <= '{1}' ) ",
                                              argExpenseDateStart.ToString( "yyyy-MM-dd" ), argExpenseDateEnd.ToString( "yyyy-MM-dd" ) );
                        } else {
                            FbCmdExpense.CommandText =
                                           string.Format( @"
select sum(coalesce(fi_amount,0)) as sum_fo_amount
from FINANCE_IMPORT
where fi_used = 1 and fi_deelted = 0 and fi_account = @BA_ACCOUNT and ( fi_in_date >= '{0}' and fi_in_date <= '{1}' ) ",
                                               argExpenseDateStart.ToString( "yyyy-MM-dd" ), argExpenseDateEnd.ToString( "yyyy-MM-dd" ) );
                        }
                        // Clearing before adding keeps exactly one @BA_ACCOUNT parameter per
                        // command as the loop moves from row to row.
                        FbCmd.Parameters.Clear();
                        FbCmd.Parameters.AddWithValue( "@BA_ACCOUNT", nowRowAccount[ "BA_ACCOUNT" ] );
                        FbCmdExpense.Parameters.Clear();
                        FbCmdExpense.Parameters.AddWithValue( "@BA_ACCOUNT", nowRowAccount[ "BA_ACCOUNT" ] );

                        // A single Reader variable serves both commands, so it is closed before
                        // the second command runs and again before the next row.
                        Reader = FbCmd.ExecuteReader( CommandBehavior.SingleRow );
                        // A stored row copies its fields and marks the account as used. Without
                        // one, the amount becomes 0 and used becomes false, while the other BA_
                        // fields keep the DBNull set by mBudget_AccountDataSet_Cooke.
                        if( Reader != null && Reader.Read() ) {
                            nowRowAccount[ "BA_YEAR" ] = Reader[ "ba_year" ];
                            nowRowAccount[ "BA_MONTH" ] = Reader[ "ba_month" ];
                            nowRowAccount[ "BA_DAY" ] = Reader[ "ba_day" ];
                            nowRowAccount[ "BA_QUARTER" ] = Reader[ "ba_quarter" ];
                            nowRowAccount[ "BA_CODE" ] = Reader[ "ba_code" ];
                            // A null, DBNull or blank amount becomes 0 so that
                            // mBudget_Used_Process always has a number.
                            if( Reader[ "ba_amount" ] == null || Reader[ "ba_amount" ] == ( DBNull.Value ) || string.IsNullOrWhiteSpace( Reader[ "ba_amount" ].ToString() ) ) {
                                nowRowAccount[ "BA_AMOUNT" ] = 0.00M;
                            } else {
                                // The explicit cast needs the column to come back as a decimal;
                                // any other type throws and rolls the whole run back.
                                nowRowAccount[ "BA_AMOUNT" ] = ( decimal ) Reader[ "ba_amount" ];
                            }
                            // These columns are copied without checks, so the DataTable must
                            // define BA_AMOUNT_SUB and BA_AMOUNT_DSUB.
                            nowRowAccount[ "BA_AMOUNT_SUB" ] = Reader[ "BA_AMOUNT_SUB" ];
                            nowRowAccount[ "BA_AMOUNT_DSUB" ] = Reader[ "BA_AMOUNT_DSUB" ];
                            nowRowAccount[ "BA_ACCOUNT_TYPE" ] = Reader[ "BA_ACCOUNT_TYPE" ];
                            nowRowAccount[ "BA_ACCOUNT_IO_TYPE" ] = Reader[ "BA_ACCOUNT_IO_TYPE" ];
                            nowRowAccount[ "BA_REGISTER_DATETIME" ] = Reader[ "BA_REGISTER_DATETIME" ];
                            nowRowAccount[ "BA_MODY_DATETIME" ] = Reader[ "BA_MODY_DATETIME" ];
                            nowRowAccount[ "BA_REGISTER_CM_SEQ" ] = Reader[ "BA_REGISTER_CM_SEQ" ];
                            nowRowAccount[ "BA_MODY_CM_SEQ" ] = Reader[ "BA_MODY_CM_SEQ" ];
                            nowRowAccount[ "BA_REGISTER_CM_NAME" ] = Reader[ "BA_REGISTER_CM_NAME" ];
                            nowRowAccount[ "BA_MODY_CM_NAME" ] = Reader[ "BA_MODY_CM_NAME" ];
                            // Marks that a stored budget row was found for this year and account.
                            nowRowAccount[ "EXT_ACCOUNT_IS_USED" ] = true;
                        } else {
                            // Accounts without a stored row show a zero budget.
                            nowRowAccount[ "BA_AMOUNT" ] = 0.00M;
                            nowRowAccount[ "EXT_ACCOUNT_IS_USED" ] = false;
                        }
                        if( !Reader.IsClosed ) {
                            Reader.Close();
                        }
                        #endregion

                        #region <<### 설정된 정보의 완료액 가져오기 ###>>
                        // SUM always returns one row and gives null when no entries match, so the
                        // null branch below is the normal case for an account with no activity.
                        Reader = FbCmdExpense.ExecuteReader( CommandBehavior.SingleRow );
                        if( Reader != null && Reader.Read() ) {
                            if( Reader[ "SUM_FO_AMOUNT" ] == null || Reader[ "SUM_FO_AMOUNT" ] == ( DBNull.Value ) || string.IsNullOrWhiteSpace( Reader[ "SUM_FO_AMOUNT" ].ToString() ) ) {
                                // A null sum becomes 0, so the removal test and the usage
                                // calculation can parse the value.
                                nowRowAccount[ "EXT_EXPENSE_Amount" ] = 00.00;
                            } else {
                                nowRowAccount[ "EXT_EXPENSE_Amount" ] = Reader[ "SUM_FO_AMOUNT" ];
                            }
                        } else {
                            // Same zero if the aggregate row is somehow missing.
                            nowRowAccount[ "EXT_EXPENSE_Amount" ] = 0.00M;
                        }
                        if( !Reader.IsClosed ) {
                            Reader.Close();
                        }
                        #endregion

                        //데이터가 없고 계정과목 타입이 아니라면 Grid에서 삭제
                        if( (bool)nowRowAccount[ "EXT_IS_ACCOUNT_TYPE" ] == false && (decimal.Parse( nowRowAccount[ "EXT_EXPENSE_Amount" ].ToString() ) <= 0) ) {
                            // A row is removed when it is not a leaf account and its sum is zero
                            // or below. For example, a parent with sum 0 is dropped while a parent
                            // with sum 250 stays. Leaf accounts are always kept.
                            argTmpAccountTable.Rows.Remove( nowRowAccount );
                        } else {
                            // Kept rows get their balance, usage percentages and bar colour filled
                            // in.
                            mBudget_Used_Process(nowRowAccount);
                        }

                    };
                    #endregion
                    // Committed once after all rows; if any row fails, the transaction is rolled
                    // back, but changes already made to the DataTable stay in memory.
                    tran.Commit();
                } catch( Exception Exp ) {
                    // The rollback happens before the error goes to the outer wrapper.
                    tran.Rollback();
                    throw new Exception( Exp.Message, Exp );
                }
                #endregion
            } catch( Exception Ex ) {
                throw new Exception( "데이타베이스 설정이 잘못되었습니다.\n" + Ex.Message, Ex );
            } finally {
                // Only FbCmd and the connection are released here.
                if( (object)FbCmd != null) {
                    FbCmd.Dispose (); FbCmd = null;
                }
                if( (object)FbCon != null ) {
                    if( FbCon.State != ConnectionState.Closed ) {
                        FbCon.Close();
                    }
                    FbCon.Dispose(); FbCon = null;
                }
            }
            #endregion

            return returnValue;
        }

        /// <summary>
        /// 예산사용 처리
        /// </summary>
        /// <param name="nowDataRow"></param>
        protected internal void mBudget_Used_Process(DataRow nowDataRow) {
            // Derives balance and usage from BA_AMOUNT and EXT_EXPENSE_Amount and writes
            // EXT_BALANCE_Amount, EXT_BALANCE_USED, EXT_BALANCE_USED_MAX and
            // EXT_BALANCE_USED_COLOR back to the row; every missing amount counts as 0.
            Decimal VAR_BudgetAmount = 0.00M;
            Decimal VAR_ExpenseAmount = 0.00M;
            Decimal VAR_BalanceAmount = 0.00M;
            Decimal VAR_Used = 0.00M;
            Decimal VAR_UsedMax = 0.00M;

            // The value is parsed through its text form, so any numeric column type works.
            if( nowDataRow[ "BA_AMOUNT" ] != null && nowDataRow[ "BA_AMOUNT" ] != DBNull.Value ) {
                VAR_BudgetAmount = decimal.Parse( nowDataRow[ "BA_AMOUNT" ].ToString() );
            }

            if( nowDataRow[ "EXT_EXPENSE_Amount" ] != null && nowDataRow[ "EXT_EXPENSE_Amount" ] != DBNull.Value ) {
                VAR_ExpenseAmount = decimal.Parse( nowDataRow[ "EXT_EXPENSE_Amount" ].ToString() );
            }

            // Example: budget 1000 and expense 250 give balance 750; expense 1200 gives -200.
            VAR_BalanceAmount = VAR_BudgetAmount - VAR_ExpenseAmount;
            nowDataRow[ "EXT_BALANCE_Amount" ] = VAR_BalanceAmount;

            // A zero on either side sets both usage values to 0, so the division below never runs
            // with a zero budget.
            if( VAR_BudgetAmount == 0 || VAR_ExpenseAmount == 0 ) {
                nowDataRow[ "EXT_BALANCE_USED" ] = 0;
                nowDataRow[ "EXT_BALANCE_USED_MAX" ] = 0;
            } else if( VAR_ExpenseAmount != 0 && VAR_BudgetAmount != 0 ) {
                // Percentage of the budget used: 250 / 1000 × 100 = 25, so used is 25 and max is
                // 25.00.
                VAR_Used = ( VAR_ExpenseAmount / VAR_BudgetAmount ) * 100;
                VAR_UsedMax = VAR_Used;
                // At 100 or more, used is capped at 100 for the progress bar while max keeps the
                // raw figure: 1200 / 1000 gives used 100 and max 120. In this branch max is not
                // rounded.
                if( VAR_Used >= 100 ) {
                    VAR_Used = 100;
                } else if( VAR_Used != 0 ) {
                    // Below 100, max keeps two decimals and used becomes a whole number: expense 1
                    // and budget 3 give 33.333…, so max is 33.33 and used is 33.
                    VAR_UsedMax = Math.Round( VAR_UsedMax, 2 );
                    VAR_Used = Math.Round( VAR_Used, 0);
                }
                nowDataRow[ "EXT_BALANCE_USED" ] = VAR_Used;
                nowDataRow[ "EXT_BALANCE_USED_MAX" ] = VAR_UsedMax;
            } else if( VAR_ExpenseAmount == 0 && VAR_BudgetAmount != 0 ) {
                nowDataRow[ "EXT_BALANCE_USED" ] = DBNull.Value;
                nowDataRow[ "EXT_BALANCE_USED_MAX" ] = DBNull.Value;
            } else if( VAR_ExpenseAmount != 0 && VAR_BudgetAmount != 0 ) {
                nowDataRow[ "EXT_BALANCE_USED" ] = 0;
                nowDataRow[ "EXT_BALANCE_USED_MAX" ] = 0;
            }

            //2015.08.26 : 프로그래스 바 색상 다르게...
            if( VAR_UsedMax > 100 ) {
                nowDataRow[ "EXT_BALANCE_USED_COLOR" ] = "#DD7D96 ";
            } else {
                nowDataRow[ "EXT_BALANCE_USED_COLOR" ] = "#7D93DD";
            }
        }

        /// <summary>
        /// 계정별 예산 입력
        /// </summary>
        /// <param name="argDrAccount"></param>
        /// <returns></returns>
        protected internal int mBudget_Account_Insert(System.Data.DataRow argDrAccount, int argBudgetYear) {
            // Ends up holding the affected-row count from ExecuteNonQuery; failures throw instead.
            int returnValue = -1;

            #region << 쿼리 작성 >>
            // The column list and the value list are built side by side; each column appended must
            // get exactly one value, or the INSERT has mismatched counts.
            StringBuilder strQueryInsertFirst = new StringBuilder();
            StringBuilder strQueryInsertValue = new StringBuilder();
            List<FbParameter> insertParameters = new List<FbParameter>();

            // Blank before the first column, then ", " before each later column and value.
            string strSeparator = " ";

            #region <<### PK 설정 ###>>

            strQueryInsertFirst.Append( string.Format( "{0}BA_YEAR", strSeparator ) );//<<--BA_YEAR
            // The year is written as an int literal.
            strQueryInsertValue.Append( string.Format( "{0}{1}", strSeparator, argBudgetYear.ToString() ) );
            strSeparator = ", ";

            strQueryInsertFirst.Append( string.Format( "{0}BA_MONTH", strSeparator ) );//<<--BA_MONTH
            // Month, day and quarter are always null, so the inserted row holds one budget for the
            // whole year.
            strQueryInsertValue.Append( string.Format( "{0}null", strSeparator) );
            
            strQueryInsertFirst.Append( string.Format( "{0}BA_DAY", strSeparator ) );//<<--BA_DAY
            strQueryInsertValue.Append( string.Format( "{0}null", strSeparator ) );
            
            strQueryInsertFirst.Append( string.Format( "{0}BA_QUARTER", strSeparator ) );//<<--BA_QUARTER
            strQueryInsertValue.Append( string.Format( "{0}null", strSeparator ) );
            
               strQueryInsertFirst.Append( string.Format( "{0}BA_ACCOUNT", strSeparator ) );//<<--BA_ACCOUNT
               // A missing or blank account throws before any SQL runs.
               if( argDrAccount[ "BA_ACCOUNT" ] == null ||
                        argDrAccount[ "BA_ACCOUNT" ] == ( DBNull.Value ) ||
                        string.IsNullOrWhiteSpace( argDrAccount[ "BA_ACCOUNT" ].ToString().Trim().Replace( "'", "" ) ) ) {
                    throw new Exception( "수정할 계정정보가 부족합니다." );
                } else {
                   strQueryInsertValue.Append( string.Format( "{0}@BA_ACCOUNT", strSeparator ) );
                   // The account is bound as trimmed text with single quotes removed.
                   insertParameters.Add( new FbParameter( "@BA_ACCOUNT", argDrAccount[ "BA_ACCOUNT" ].ToString().Trim().Replace( "'", "" ) ) );
               }

            strQueryInsertFirst.Append( string.Format( "{0}BA_CODE", strSeparator ) );//<<--BA_CODE
            strQueryInsertValue.Append( string.Format( "{0} @BA_CODE", strSeparator ) );
            // BA_CODE is the year text followed directly by the account text; for example, budget
            // year 2030 and account "57" give "203057". mBudget_Account_Update later finds the row
            // by this code.
            insertParameters.Add( new FbParameter( "@BA_CODE", argBudgetYear.ToString().Trim() + argDrAccount[ "BA_ACCOUNT" ].ToString().Trim().Replace( "'", "" ) ) );

            #endregion
            #region <<### 나머지 설정 ###>>
            strQueryInsertFirst.Append( string.Format( "{0}BA_AMOUNT", strSeparator ) );//<<--BA_AMOUNT
               // A null or blank amount is stored as SQL null; otherwise the row's value is passed
               // unchanged as a parameter.
               if( argDrAccount[ "BA_AMOUNT" ] == null ||
                        argDrAccount[ "BA_AMOUNT" ] == ( DBNull.Value ) ||
                        string.IsNullOrWhiteSpace( argDrAccount[ "BA_AMOUNT" ].ToString().Trim().Replace( "'", "" ) ) ) {
                   strQueryInsertValue.Append( string.Format( "{0}null", strSeparator ) );
               } else {
                   strQueryInsertValue.Append( string.Format( "{0}@BA_AMOUNT", strSeparator ) );
                   insertParameters.Add( new FbParameter( "@BA_AMOUNT", argDrAccount[ "BA_AMOUNT" ] ) );
               }

            strQueryInsertFirst.Append( string.Format( "{0}BA_ACCOUNT_TYPE", strSeparator ) );//<<--BA_ACCOUNT_TYPE
            // The account type follows the same null-or-parameter rule.
            if( argDrAccount[ "BA_ACCOUNT_TYPE" ] == null ||
                        argDrAccount[ "BA_ACCOUNT_TYPE" ] == ( DBNull.Value ) ||
                        string.IsNullOrWhiteSpace( argDrAccount[ "BA_ACCOUNT_TYPE" ].ToString().Trim().Replace( "'", "" ) ) ) {
                   strQueryInsertValue.Append( string.Format( "{0}null", strSeparator ) );
               } else {
                   strQueryInsertValue.Append( string.Format( "{0}@BA_ACCOUNT_TYPE", strSeparator ) );
                   insertParameters.Add( new FbParameter( "@BA_ACCOUNT_TYPE", argDrAccount[ "BA_ACCOUNT_TYPE" ] ) );
               }

            strQueryInsertFirst.Append( string.Format( "{0}BA_ACCOUNT_IO_TYPE", strSeparator ) ); //<<--BA_ACCOUNT_IO_TYPE
               // The flag becomes the literal 1 or 0; a non-null value that is not a bool throws
               // on the cast.
               if( argDrAccount[ "BA_ACCOUNT_IO_TYPE" ] == null ||
                        argDrAccount[ "BA_ACCOUNT_IO_TYPE" ] == ( DBNull.Value ) ||
                        string.IsNullOrWhiteSpace( argDrAccount[ "BA_ACCOUNT_IO_TYPE" ].ToString().Trim().Replace( "'", "" ) ) ) {
                   strQueryInsertValue.Append( string.Format( "{0}null", strSeparator ) );
               } else if( (bool)argDrAccount[ "BA_ACCOUNT_IO_TYPE" ] == true ) {
                   strQueryInsertValue.Append( string.Format( "{0}1", strSeparator ) );
               } else {
                   strQueryInsertValue.Append( string.Format( "{0}0", strSeparator ) );
               }

            // Modification time is null and the registering sequence is 0 for a new row.
            strQueryInsertFirst.Append( string.Format( "{0}BA_MODY_DATETIME", strSeparator ) );//<<--BA_MODY_DATETIME
               strQueryInsertValue.Append( string.Format( "{0}null", strSeparator ) );

            strQueryInsertFirst.Append( string.Format( "{0}BA_REGISTER_CM_SEQ", strSeparator ) );//<<--BA_REGISTER_CM_SEQ
               strQueryInsertValue.Append( string.Format( "{0}0", strSeparator ) );

            strQueryInsertFirst.Append( string.Format( "{0}BA_REGISTER_CM_NAME", strSeparator ) );//<<--BA_REGISTER_CM_NAME
               strQueryInsertValue.Append( string.Format( "{0}null", strSeparator ) );
            #endregion

            #endregion
            #region << Connection 설정 >>
            FbConnection FbCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand FbCmd = FbCon.CreateCommand();
            FbCmd.CommandType = CommandType.Text;
            // Shape: INSERT INTO BUDGET_ACCOUNT ( BA_YEAR, BA_MONTH, … ) VALUES ( year, null, … )
            // with the parameters added below.
            FbCmd.CommandText = string.Format( "INSERT INTO BUDGET_ACCOUNT ( {0} ) VALUES ( {1} )  ", strQueryInsertFirst.ToString(), strQueryInsertValue.ToString() );
            foreach( FbParameter insertParameter in insertParameters ) {
                FbCmd.Parameters.Add( insertParameter );
            }

            try {
                CommUtility.fOpen_mSystem_DbConnect(FbCon,this.dbConDataHelper.databaseServerType);
                FirebirdSql.Data.FirebirdClient.FbTransaction tran = FbCon.BeginTransaction();
                FbCmd.Transaction = tran;
                #region << Excute Query >>
                try {
                    // The affected-row count becomes the return value.
                    returnValue = FbCmd.ExecuteNonQuery();
                    tran.Commit();
                } catch( Exception ex ) {
                    tran.Rollback();
                    // Released here so the finally block finds null references and skips them.
                    FbCmd.Dispose(); FbCmd = null;
                    FbCon.Close();
                    FbCon.Dispose(); FbCon = null;
                    throw new Exception( ex.Message, ex );
                }
                #endregion
            } catch( Exception Ex ) {
                throw new Exception( "데이타베이스 설정이 잘못되었습니다.\n" + Ex.Message, Ex );
            } finally {
                if( (object)FbCmd != null) {
                    FbCmd.Dispose (); FbCmd = null;
                }
                if( (object)FbCon != null ) {
                    if( FbCon.State != ConnectionState.Closed ) {
                        FbCon.Close();
                    }
                    FbCon.Dispose(); FbCon = null;
                }
            }
            #endregion

            return returnValue;
        }

        /// <summary>
        /// 계정별 예산 수정
        /// </summary>
        /// <param name="argDrAccount"></param>
        /// <returns></returns>
        protected internal int mBudget_Account_Update(System.Data.DataRow argDrAccount) {
            #region <<### 입력값 확인 ###>>
            // A null row throws before any column is read.
            if( argDrAccount == null ) {
                throw new Exception( "업데이트할 데이터가 부족합니다. [dataset]" );
            }
            // Rejects rows whose BA_CODE is null or DBNull, or whose BA_ACCOUNT text is blank.
            if( argDrAccount[ "BA_CODE" ] == null
                || argDrAccount[ "BA_CODE" ] == ( DBNull.Value )
                || string.IsNullOrWhiteSpace( argDrAccount[ "BA_ACCOUNT" ].ToString().Trim().Replace( "'", "" ) ) ) {
                throw new Exception( "업데이트할 데이터가 부족합니다. [기준코드]" );
            }
            // Unlike the insert, which writes null for a blank amount, a missing amount here is an
            // error.
            if( argDrAccount[ "BA_AMOUNT" ] == null ||
                argDrAccount[ "BA_AMOUNT" ] == ( DBNull.Value ) ||
                string.IsNullOrWhiteSpace( argDrAccount[ "BA_AMOUNT" ].ToString().Trim().Replace( "'", "" ) ) ) {
                throw new Exception( "업데이트할 데이터가 부족합니다. [예산금액]" );
            }
            #endregion
            #region << 쿼리 작성 >>
            int returnValue = -1;
            string strFirstQuery = " UPDATE BUDGET_ACCOUNT SET ";
            StringBuilder strSetQuery = new StringBuilder();
            StringBuilder strWhereQuery = new StringBuilder();

            string strSeparatorSet = " ";

            // The target row is found only by BA_CODE, passed as a parameter.
            strWhereQuery.Append( " WHERE BA_CODE = @BA_CODE " );
            // Modification time is a local-clock literal and the modifier sequence is the constant
            // 0; only BA_AMOUNT comes from the row.
            strSetQuery.Append( string.Format( "{0} BA_MODY_DATETIME = '{1}'", strSeparatorSet, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") ) );
            strSeparatorSet = " , ";
            strSetQuery.Append( string.Format( "{0} BA_MODY_CM_SEQ = 0", strSeparatorSet ) );
            strSeparatorSet = " , ";
            strSetQuery.Append( string.Format( "{0} BA_AMOUNT = @BA_AMOUNT", strSeparatorSet ) );
            strSeparatorSet = " , ";
            #endregion

            #region << Connection 설정 >>
            FbConnection fbCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            FbCommand fbCmd = fbCon.CreateCommand();
            fbCmd.CommandType = CommandType.Text;
            fbCmd.CommandText = string.Format( "{0} {1} {2} ", strFirstQuery, strSetQuery.ToString(), strWhereQuery.ToString() );
            // The code and amount are passed unchanged from the row.
            fbCmd.Parameters.AddWithValue( "@BA_CODE", argDrAccount[ "BA_CODE" ] );
            fbCmd.Parameters.AddWithValue( "@BA_AMOUNT", argDrAccount[ "BA_AMOUNT" ] );
            try {
                CommUtility.fOpen_mSystem_DbConnect(fbCon,this.dbConDataHelper.databaseServerType);
                FirebirdSql.Data.FirebirdClient.FbTransaction tran = fbCon.BeginTransaction();
                fbCmd.Transaction = tran;
                #region << Excute Query >>
                try {
                    fbCmd.ExecuteNonQuery();
                    tran.Commit();
                    // 1 after the commit, even when no row had the given BA_CODE.
                    returnValue = 1;
                } catch( Exception ex ) {
                    tran.Rollback();
                    fbCmd.Dispose(); fbCmd = null;
                    fbCon.Close();
                    fbCon.Dispose(); fbCon = null;
                    throw new Exception( ex.Message, ex );
                }
                #endregion
            } catch( Exception Ex ) {
                throw new Exception( "데이타베이스 설정이 잘못되었습니다.\n" + Ex.Message, Ex );
            } finally {
                if( (object)fbCmd != null) {
                    fbCmd.Dispose (); fbCmd = null;
                }
                if( (object)fbCon != null ) {
                    if( fbCon.State != ConnectionState.Closed ) {
                        fbCon.Close();
                    }
                    fbCon.Dispose(); fbCon = null;
                }
            }
            #endregion

            // 1 on success; every failure reaches the caller as a wrapped exception instead.
            return returnValue;
        }
    }
}
