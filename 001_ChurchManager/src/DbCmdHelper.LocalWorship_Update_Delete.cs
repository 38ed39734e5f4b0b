/*
 * Builds and runs UPDATE and DELETE statements on the LOCALWORSHIP table through FirebirdClient,
 * as part of the shared DbCmdHelper class. The update method assembles a SET list one clause at a
 * time. Each optional argument either leaves its column alone, sets it to SQL null, or binds it as
 * a named parameter, and the statement then runs inside a transaction. The delete method chooses
 * between removing the row and only flagging it as deleted. Both methods take a connection from
 * dbConDataHelper, pass it to CommUtility before starting a transaction, commit on success, roll
 * back and rethrow with a prefixed message on failure, and release the command and connection in a
 * finally block.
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
        /// Updates one LOCALWORSHIP row, chosen by argLwSEQ, and returns the number of rows the
        /// statement affected. Most object arguments follow a three-way rule: a C# null leaves the
        /// column untouched, DBNull.Value or a blank or whitespace-only string writes SQL null, and
        /// anything else is bound as a string parameter. The two bool? arguments are skipped when
        /// null. Because every column is optional, a caller can change a single field without
        /// supplying the rest of the row.
        /// </summary>
        protected internal int mLocalWorShip_Update(
            DataRow argDr,
            Int32 argLwSEQ,
            object argLwDate,
            object argLwStatus,
            object argLwStatusTxt,
            object argLwCm,
            object argLwLeader1,
            object argLwLearder2,
            object argLwType,
            object argLwSection,
            object argLwMember,
            object argLwBibleOld,
            object argLwBibleOldJang,
            object argLwBibleOldJulStart,
            object argLwBibleOldJulEnd,
            object argLwBibleNew,
            object argLwBibleNewJang,
            object argLwBibleNewJulStart,
            object argLwBibleNewJulEnd,
            object argLwCCM,
            object argPlayerTitle,
            object argDetail,
            object argLwComment,
            bool? argLwUsed,
            bool? argDeleted,
            object argLwOrgName,
            object argLwAddVar1,
            object argLwAddVar2,
            object argLwAddVar3)
        {
            // The input is checked before any SQL text is built, so a rejected call never takes a
            // connection.
            if (argDr == null
                || String.IsNullOrEmpty(argLwSEQ.ToString()))
            {
                // This exception is thrown outside the try blocks below, so it reaches the caller
                // with its own message and is not wrapped.
                throw new Exception("수정데이터가 잘못되었습니다.");
            }

            // The statement is built from three pieces: this head, the comma-joined assignments in
            // strValue, and the WHERE clause in strWhere. They are joined with spaces when the
            // command text is set.
            String strUpdHqr = " UPDATE LOCALWORSHIP SET  ";
            System.Text.StringBuilder strValue = new StringBuilder();
            StringBuilder strWhere = new StringBuilder();
            // Holds one FbParameter for each placeholder appended to strValue. A placeholder and
            // its parameter are always added in the same branch, so the two stay in step.
            List<FbParameter> lstParam = new List<FbParameter>();
            // This separator goes before each assignment. It starts as a space for the first
            // clause and becomes a comma once that clause is written.
            String strSplit = " ";

            // The row number is written into the SQL text as an integer rather than passed as a
            // parameter.
            strWhere.Append(
                String.Format(" WHERE (LW_NO = {0}) ",
                    argLwSEQ.ToString()));


            // Every update stamps LW_MODY_TIMESTAMP with the local current time, formatted as
            // year-month-day hour:minute:second and embedded as a quoted literal. Because of this
            // clause, the SET list is never empty, even when every optional argument is null.
            DateTime dt = DateTime.Now;
            strValue.Append(
                String.Format(
                    "{0}LW_MODY_TIMESTAMP = '{1}'",
                    strSplit,
                    dt.ToString("yyyy-MM-dd HH:mm:ss")));
            // From here on every clause is prefixed by a comma, so the later blocks can append in
            // any combination without tracking which one comes first.
            strSplit = ", ";

            // LW_MOD_ADM_SEQ is set to the constant 0 on every update.
            strValue.Append(
                String.Format("{0}LW_MOD_ADM_SEQ = 0",
                    strSplit));


            // LW_DATE has only two cases. A non-blank value is bound, while null, DBNull and blank
            // strings all leave the column unchanged, so this method cannot clear the date.
            if (argLwDate != null && argLwDate != DBNull.Value && !String.IsNullOrWhiteSpace(argLwDate.ToString()))
            {
                // The value is trimmed and its single quotes are removed, then it is bound as
                // text. Converting it to the column's type is left to the provider and server.
                String argLwDateTemp = argLwDate.ToString().Trim().Replace("'", "");
                strValue.Append(
                    String.Format(
                        "{0}LW_DATE = {1}",
                        strSplit,
                        "@LwDate"));
                lstParam.Add(new FbParameter("@LwDate", argLwDateTemp));
            }

            // A worked example of the three-way rule: null skips LW_STATUS, DBNull.Value or "  "
            // appends ", LW_STATUS = null", and "A" appends ", LW_STATUS = @LwStatus" with a
            // parameter holding "A".
            if (argLwStatus != null)
            {
                if (argLwStatus == DBNull.Value || String.IsNullOrWhiteSpace(argLwStatus.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_STATUS = null",
                            strSplit));
                }
                else
                { 
                    // In this branch the value is bound through ToString without trimming or
                    // removing quotes, so any surrounding spaces in a non-blank status reach the
                    // database unchanged.
                    strValue.Append(
                        String.Format(
                            "{0}LW_STATUS = {1}",
                            strSplit,
                            "@LwStatus"));
                    lstParam.Add(new FbParameter("@LwStatus", argLwStatus.ToString()));
                }
            }

            // Follows the same null/blank/value pattern as LW_STATUS and is also bound untrimmed.
            if (argLwStatusTxt != null)
            {
                if (argLwStatusTxt == DBNull.Value || String.IsNullOrWhiteSpace(argLwStatusTxt.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_STATUS_TXT = null",
                            strSplit));
                }
                else
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_STATUS_TXT = {1}",
                            strSplit,
                            "@LwStatusTxt"));
                    lstParam.Add(new FbParameter("@LwStatusTxt", argLwStatusTxt.ToString()));
                }
            }

            
            
            
            // LW_CM, LW_LEADER1, LW_LEADER2, LW_TYPE and LW_SECTION all use the untrimmed form of
            // the pattern.
            if (argLwCm != null)
            {
                if (argLwCm == DBNull.Value || String.IsNullOrWhiteSpace(argLwCm.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_CM = null",
                            strSplit));
                }
                else
                { 
                    strValue.Append(
                        String.Format(
                            "{0}LW_CM = {1}",
                            strSplit,
                            "@LwCm"));
                    lstParam.Add(new FbParameter("@LwCm", argLwCm.ToString()));
                }
            }

            if (argLwLeader1 != null)
            {
                if (argLwLeader1 == DBNull.Value || String.IsNullOrWhiteSpace(argLwLeader1.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_LEADER1 = null",
                            strSplit));
                }
                else
                { 
                    strValue.Append(
                        String.Format(
                            "{0}LW_LEADER1 = {1}",
                            strSplit,
                            "@LwLeader1"));
                    lstParam.Add(new FbParameter("@LwLeader1", argLwLeader1.ToString()));
                }
            }

            // The argument is named argLwLearder2, but it writes the LW_LEADER2 column through the
            // @LwLeader2 parameter.
            if (argLwLearder2 != null)
            {
                if (argLwLearder2 == DBNull.Value || String.IsNullOrWhiteSpace(argLwLearder2.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_LEADER2 = null",
                            strSplit));
                }
                else
                { 
                    strValue.Append(
                        String.Format(
                            "{0}LW_LEADER2 = {1}",
                            strSplit,
                            "@LwLeader2"));
                    lstParam.Add(new FbParameter("@LwLeader2", argLwLearder2.ToString()));
                }
            }

            if (argLwType != null)
            {
                if (argLwType == DBNull.Value || String.IsNullOrWhiteSpace(argLwType.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_TYPE = null",
                            strSplit));
                }
                else
                { 
                    strValue.Append(
                        String.Format(
                            "{0}LW_TYPE = {1}",
                            strSplit,
                            "@LwType"));
                    lstParam.Add(new FbParameter("@LwType", argLwType.ToString()));
                }
            }

            if (argLwSection != null)
            {
                if (argLwSection == DBNull.Value || String.IsNullOrWhiteSpace(argLwSection.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_SECTION = null",
                            strSplit));
                }
                else
                { 
                    strValue.Append(
                        String.Format(
                            "{0}LW_SECTION = {1}",
                            strSplit,
                            "@LwSection"));
                    lstParam.Add(new FbParameter("@LwSection", argLwSection.ToString()));
                }
            }

            // From LW_MEMBER onward, most text values are trimmed and stripped of single quotes
            // before binding, so " ab'c " is stored as "abc".
            if (argLwMember != null)
            {
                if (argLwMember == DBNull.Value || String.IsNullOrWhiteSpace(argLwMember.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_MEMBER = null",
                            strSplit));
                }
                else
                {
                    // Blank input has already gone to the null branch, so any value reaching this
                    // point contains at least one non-space character before trimming.
                    String argLwMemberTemp = argLwMember.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_MEMBER = {1}",
                            strSplit,
                            "@LwMember"));
                    lstParam.Add(new FbParameter("@LwMember", argLwMemberTemp));
                }
            }


            
            

            // LW_BIBLE_OLD and LW_BIBLE_NEW are bound untrimmed. Their _JANG, _JUL_START and
            // _JUL_END companions below are trimmed and quote-stripped.
            if (argLwBibleOld != null)
            {
                if (argLwBibleOld == DBNull.Value || String.IsNullOrWhiteSpace(argLwBibleOld.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_OLD = null",
                            strSplit));
                }
                else
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_OLD = {1}",
                            strSplit,
                            "@LwBibleOld"));
                    lstParam.Add(new FbParameter("@LwBibleOld", argLwBibleOld.ToString()));
                }
            }

            if (argLwBibleOldJang != null)
            {
                if (argLwBibleOldJang == DBNull.Value || String.IsNullOrWhiteSpace(argLwBibleOldJang.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_OLD_JANG = null",
                            strSplit));
                }
                else
                {
                    String argLwBibleOldJangTemp = argLwBibleOldJang.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_OLD_JANG = {1}",
                            strSplit,
                            "@LwBibleOldJang"));
                    lstParam.Add(new FbParameter("@LwBibleOldJang", argLwBibleOldJangTemp));
                }
            }
            
            // The start and end columns are handled separately, so either one can be set, cleared
            // or left alone without the other.
            if (argLwBibleOldJulStart != null)
            {
                if (argLwBibleOldJulStart == DBNull.Value || String.IsNullOrWhiteSpace(argLwBibleOldJulStart.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_OLD_JUL_START = null",
                            strSplit));
                }
                else
                {
                    String argLwBibleOldJulStartTemp = argLwBibleOldJulStart.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_OLD_JUL_START = {1}",
                            strSplit,
                            "@LwBibleOldJulStart"));
                    lstParam.Add(new FbParameter("@LwBibleOldJulStart", argLwBibleOldJulStartTemp));
                }
            }

            if (argLwBibleOldJulEnd != null)
            {
                if (argLwBibleOldJulEnd == DBNull.Value || String.IsNullOrWhiteSpace(argLwBibleOldJulEnd.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_OLD_JUL_END = null",
                            strSplit));
                }
                else
                {
                    String argLwBibleOldJulEndTemp = argLwBibleOldJulEnd.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_OLD_JUL_END = {1}",
                            strSplit,
                            "@LwBibleOldJulEnd"));
                    lstParam.Add(new FbParameter("@LwBibleOldJulEnd", argLwBibleOldJulEndTemp));
                }
            }

            // The LW_BIBLE_NEW group repeats the same four steps in the same order as the
            // LW_BIBLE_OLD group.
            if (argLwBibleNew != null)
            {
                if (argLwBibleNew == DBNull.Value || String.IsNullOrWhiteSpace(argLwBibleNew.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_NEW = null",
                            strSplit));
                }
                else
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_NEW = {1}",
                            strSplit,
                            "@LwBibleNew"));
                    lstParam.Add(new FbParameter("@LwBibleNew", argLwBibleNew.ToString()));
                }
            }

            if (argLwBibleNewJang != null)
            {
                if (argLwBibleNewJang == DBNull.Value || String.IsNullOrWhiteSpace(argLwBibleNewJang.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_NEW_JANG = null",
                            strSplit));
                }
                else
                {
                    String argLwBibleNewJangTemp = argLwBibleNewJang.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_NEW_JANG = {1}",
                            strSplit,
                            "@LwBibleNewJang"));
                    lstParam.Add(new FbParameter("@LwBibleNewJang", argLwBibleNewJangTemp));
                }
            }

            if (argLwBibleNewJulStart != null)
            {
                if (argLwBibleNewJulStart == DBNull.Value || String.IsNullOrWhiteSpace(argLwBibleNewJulStart.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_NEW_JUL_START = null",
                            strSplit));
                }
                else
                {
                    String argLwBibleNewJulStartTemp = argLwBibleNewJulStart.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_NEW_JUL_START = {1}",
                            strSplit,
                            "@LwBibleNewJulStart"));
                    lstParam.Add(new FbParameter("@LwBibleNewJulStart", argLwBibleNewJulStartTemp));
                }
            }

            if (argLwBibleNewJulEnd != null)
            {
                if (argLwBibleNewJulEnd == DBNull.Value || String.IsNullOrWhiteSpace(argLwBibleNewJulEnd.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_NEW_JUL_END = null",
                            strSplit));
                }
                else
                {
                    String argLwBibleNewJulEndTemp = argLwBibleNewJulEnd.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_BIBLE_NEW_JUL_END = {1}",
                            strSplit,
                            "@LwBibleNewJulEnd"));
                    lstParam.Add(new FbParameter("@LwBibleNewJulEnd", argLwBibleNewJulEndTemp));
                }
            }

            // LW_CCM, LW_PLAYER_TITLE, LW_DETAIL and LW_COMMENT all use the trimmed,
            // quote-stripped form.
            if (argLwCCM != null)
            {
                if (argLwCCM == DBNull.Value || String.IsNullOrWhiteSpace(argLwCCM.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_CCM = null",
                            strSplit));
                }
                else
                {
                    String argLwCCMTemp = argLwCCM.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_CCM = {1}",
                            strSplit,
                            "@LwCCM"));
                    lstParam.Add(new FbParameter("@LwCCM", argLwCCMTemp));
                }
            }

            // argPlayerTitle writes LW_PLAYER_TITLE through the parameter named @LwPlayerTitle.
            if (argPlayerTitle != null)
            {
                if (argPlayerTitle == DBNull.Value || String.IsNullOrWhiteSpace(argPlayerTitle.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_PLAYER_TITLE = null",
                            strSplit));
                }
                else
                {
                    String argPlayerTitleTemp = argPlayerTitle.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_PLAYER_TITLE = {1}",
                            strSplit,
                            "@LwPlayerTitle"));
                    lstParam.Add(new FbParameter("@LwPlayerTitle", argPlayerTitleTemp));
                }
            }

            if (argDetail != null)
            {
                if (argDetail == DBNull.Value || String.IsNullOrWhiteSpace(argDetail.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_DETAIL = null",
                            strSplit));
                }
                else
                {
                    String argDetailTemp = argDetail.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_DETAIL = {1}",
                            strSplit,
                            "@LwDetail"));
                    lstParam.Add(new FbParameter("@LwDetail", argDetailTemp));
                }
            }

            if (argLwComment != null)
            {
                if (argLwComment == DBNull.Value || String.IsNullOrWhiteSpace(argLwComment.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_COMMENT = null",
                            strSplit));
                }
                else
                {
                    String argLwCommentTemp = argLwComment.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_COMMENT = {1}",
                            strSplit,
                            "@LwComment"));
                    lstParam.Add(new FbParameter("@LwComment", argLwCommentTemp));
                }
            }

            // Nullable booleans have no blank case. Null leaves LW_USED alone; true or false is
            // passed to CommUtility.fConvertStrBoolToQuery, and the result is placed directly in
            // the SQL text rather than bound as a parameter.
            if (argLwUsed != null)
            {
                strValue.Append(
                    String.Format(
                        "{0}LW_USED = {1}",
                        strSplit,
                        CommUtility.fConvertStrBoolToQuery(argLwUsed)));
            }

            // LW_DELETED follows the same rule, so an update can set or clear the same flag that
            // mLocalWorShip_Delete sets to 1.
            if (argDeleted != null)
            { 
                strValue.Append(
                        String.Format(
                            "{0}LW_DELETED = {1}",
                            strSplit,
                            CommUtility.fConvertStrBoolToQuery(argDeleted)));
            }

            // LW_ORG_NAME and the three LW_ADD_VAR columns finish the list, all in the trimmed,
            // quote-stripped form.
            if (argLwOrgName != null)
            {
                if (argLwOrgName == DBNull.Value || String.IsNullOrWhiteSpace(argLwOrgName.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_ORG_NAME = null",
                            strSplit));
                }
                else
                {
                    String argLwOrgNameTemp = argLwOrgName.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_ORG_NAME = {1}",
                            strSplit,
                            "@LwOrgName"));
                    lstParam.Add(new FbParameter("@LwOrgName", argLwOrgNameTemp));
                }
            }

            if (argLwAddVar1 != null)
            {
                if (argLwAddVar1 == DBNull.Value || String.IsNullOrWhiteSpace(argLwAddVar1.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_ADD_VAR1 = null",
                            strSplit));
                }
                else
                {
                    String argLwAddVar1Temp = argLwAddVar1.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_ADD_VAR1 = {1}",
                            strSplit,
                            "@LwAddVar1"));
                    lstParam.Add(new FbParameter("@LwAddVar1", argLwAddVar1Temp));
                }
            }

            if (argLwAddVar2 != null)
            {
                if (argLwAddVar2 == DBNull.Value || String.IsNullOrWhiteSpace(argLwAddVar2.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_ADD_VAR2 = null",
                            strSplit));
                }
                else
                {
                    String argLwAddVar2Temp = argLwAddVar2.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_ADD_VAR2 = {1}",
                            strSplit,
                            "@LwAddVar2"));
                    lstParam.Add(new FbParameter("@LwAddVar2", argLwAddVar2Temp));
                }
            }

            if (argLwAddVar3 != null)
            {
                if (argLwAddVar3 == DBNull.Value || String.IsNullOrWhiteSpace(argLwAddVar3.ToString()))
                {
                    strValue.Append(
                        String.Format(
                            "{0}LW_ADD_VAR3 = null",
                            strSplit));
                }
                else
                {
                    String argLwAddVar3Temp = argLwAddVar3.ToString().Trim().Replace("'", "");
                    strValue.Append(
                        String.Format(
                            "{0}LW_ADD_VAR3 = {1}",
                            strSplit,
                            "@LwAddVar3"));
                    lstParam.Add(new FbParameter("@LwAddVar3", argLwAddVar3Temp));
                }
            }

            // Starts at -1 and is overwritten by ExecuteNonQuery. Every failure path throws
            // instead of returning, so any value the method returns comes from a committed update.
            int nRet = -1;
            // The connection is cast with "as", and the command is created from it. Both belong to
            // this call and are released in the finally block.
            FbConnection conSql = (dbConDataHelper.fGetSqlConnion()) as FbConnection;
            FbCommand cmSql = conSql.CreateCommand();
            cmSql.CommandType = CommandType.Text;
            // For example, with argLwSEQ 7, argLwStatus "A", argLwLeader1 "" and every other
            // optional argument null, the text is the head, then "LW_MODY_TIMESTAMP = '…',
            // LW_MOD_ADM_SEQ = 0, LW_STATUS = @LwStatus, LW_LEADER1 = null", then " WHERE (LW_NO =
            // 7) ", with one parameter in the list.
            cmSql.CommandText =
                String.Format(
                    "{0} {1} {2} ",
                    strUpdHqr,
                    strValue.ToString(),
                    strWhere.ToString());

            // Parameters are added in the order their clauses were appended. Each has a distinct
            // name, so every placeholder finds its value.
            foreach (FbParameter param in lstParam)
            {
                cmSql.Parameters.Add(param);
            }

            try
            {
                // This call comes before BeginTransaction, which in ADO.NET needs an open
                // connection.
                CommUtility.fOpen_mSystem_DbConnect(
                    conSql,
                    dbConDataHelper.databaseServerType);

                // The command is attached to this transaction, so its changes take effect only
                // when Commit runs.
                FbTransaction myTrans = conSql.BeginTransaction();
                cmSql.Transaction = myTrans;

                try
                {
                    nRet = cmSql.ExecuteNonQuery();

                    // A count of zero means no row has LW_NO equal to argLwSEQ. It is treated as a
                    // failure: the transaction is rolled back and the caller gets an exception
                    // instead of 0.
                    if (nRet == 0)
                    {
                        throw new Exception("수정되지 않았습니다. \n 잠시후에 다시 시도하여 주세요");
                    }

                    // Commit is reached only after a non-zero count. Any exception before this
                    // point leaves the change uncommitted.
                    myTrans.Commit();
                }
                catch (Exception errEx)
                {
                    // Rolls back after any failure from ExecuteNonQuery or the zero-row check,
                    // then rethrows with the same message and the original exception as
                    // InnerException.
                    myTrans.Rollback();

                    throw new Exception(errEx.Message, errEx);
                }
            }

            catch (Exception ex)
            {
                // Every failure inside the outer try is wrapped again here, including the zero-row
                // case and the rethrow from the inner catch. The new exception carries this
                // prefix, then the inner message on a new line, with the previous exception as
                // InnerException. The zero-row message therefore ends up two levels deep.
                throw new Exception("데이타베이스 설정이 잘못되었습니다.\n" + ex.Message, ex);
            }
            finally
            {
                // Runs on both success and failure, and disposes the command before its
                // connection.
                if (cmSql != null)
                {
                    cmSql.Dispose();
                    cmSql = null;
                }

                if (conSql != null)
                {
                    // Close is called only when the connection is not already closed, for example
                    // when the earlier CommUtility call failed.
                    if (conSql.State != ConnectionState.Closed)
                    {
                        conSql.Close();
                    }

                    conSql.Dispose();
                    conSql = null;
                }
            }
            // On success this is the positive row count from ExecuteNonQuery.
            return nRet;
        }

        /// <summary>
        /// Either removes a LOCALWORSHIP row or only flags it, depending on argIsPDelete, and
        /// returns the number of rows affected. argDelSeq is the LW_NO value passed as text.
        /// </summary>
        protected internal int mLocalWorShip_Delete(String argDelSeq, Boolean argIsPDelete)
        {
            // Null, empty or whitespace-only keys are rejected before a connection is taken. This
            // exception is thrown outside the try blocks and is not wrapped.
            if (argDelSeq == null
                || String.IsNullOrWhiteSpace(argDelSeq.ToString().Trim()))
            {
                throw new Exception("삭제할 코드 데이터 정보가 부족합니다.");
            }

            int nRet = -1;
            FbConnection conSql = (dbConDataHelper.fGetSqlConnion()) as FbConnection;
            FbCommand cmSql = conSql.CreateCommand();
            cmSql.CommandType = CommandType.Text;

            // true issues a DELETE that removes the row. false keeps the row and sets LW_DELETED
            // to 1, the same column the update method can change through argDeleted.
            if (argIsPDelete)
            {
                cmSql.CommandText =
                    "DELETE FROM LOCALWORSHIP WHERE (LW_NO = @LwNo)";
            }
            else
            {
                cmSql.CommandText =
                   "UPDATE LOCALWORSHIP SET LW_DELETED = 1 where (LW_NO = @LwNo)";
            }

            // The key is trimmed and stripped of single quotes, then bound as a string, so " 12 "
            // is sent as "12".
            cmSql.Parameters.Add(
                new FbParameter("@LwNo", argDelSeq.ToString().Trim().Replace("'", "")));

            // Same connect-then-transaction order as the update path, with a single command in the
            // transaction.
            try
            {
                CommUtility.fOpen_mSystem_DbConnect(
                        conSql,
                        dbConDataHelper.databaseServerType);

                FbTransaction myTrans = conSql.BeginTransaction();
                cmSql.Transaction = myTrans;

                try
                {
                    // Unlike the update method, a count of 0 is not an error here. It is committed
                    // and returned, so callers must check the result to learn whether any row
                    // matched.
                    nRet = cmSql.ExecuteNonQuery();

                    myTrans.Commit();
                }
                catch (Exception errEx)
                {
                    // Rolls back and rethrows with the original exception as InnerException. The
                    // outer catch then adds its own prefix and passes the message on.
                    myTrans.Rollback();

                    throw new Exception(errEx.Message, errEx);

                }
            }
            catch (Exception ex)
            {

                throw new Exception("삭제에 실패하였습니다. 다시 시도 하여 주세요\n" + ex.Message, ex);

            }
            finally
            {
                // Disposes the command and closes and disposes the connection whether the
                // statement succeeded or failed, without the null and state checks used in the
                // update method.
                cmSql.Dispose();
                cmSql = null;

                conSql.Close();
                conSql.Dispose();

                conSql = null;
            }

            // Returns the row count from ExecuteNonQuery, which is 0 when no row has the given
            // LW_NO.
            return nRet;
        }
    }
}
