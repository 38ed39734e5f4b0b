/*
 * Deletes or soft-deletes one expense row by its sequence key inside a transaction, and provides
 * three shorter overloads of mFinance_Import_Select that forward to a longer overload. The delete
 * method gets its connection from dbConDataHelper, opens it through CommUtility, and closes and
 * disposes it before returning. The import overloads each fill only some filter slots and pass
 * null for the rest, so callers choose a filter set by choosing an overload.
 */
using System;
using System.Collections;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace ChurchManager
{
    /// <summary>
    /// 2017.03.23 DB 쿼리 전용
    /// </summary>
    public partial class DbCmdHelper
    {
        #region 재정지출

        /// <summary>
        /// When argIsPDelete is true the row is removed. Otherwise FO_DEELTED is set to 1 and the
        /// row stays. Returns the affected-row count from ExecuteNonQuery, so 0 means no row had
        /// that FO_SEQ. Failures surface as exceptions rather than as a return value.
        /// </summary>
        protected internal int mFinance_Expense_Delete(string argDelSeq, bool argIsPDelete)
        {
            // A null, empty or whitespace-only key is rejected before any connection is obtained.
            if (argDelSeq == null || string.IsNullOrWhiteSpace(argDelSeq.ToString().Trim()))
            {
                throw new Exception("삭제할 코드 데이터 정보가 부족합니다.");
            }

            int intRtnValue = -1;

            FbConnection fbCon;
            FbCommand cmdBuilder;

            fbCon = dbConDataHelper.fGetSqlConnion() as FbConnection;
            cmdBuilder = fbCon.CreateCommand();
            cmdBuilder.CommandType = CommandType.Text;
            if (argIsPDelete)
            {
                cmdBuilder.CommandText = "DELETE FROM FINANCE_EXPENSE WHERE (FO_SEQ = @FO_SEQ)";
            }
            else
            {
                cmdBuilder.CommandText = "UPDATE FINANCE_EXPENSE SET FO_DEELTED = 1 where (FO_SEQ = @FO_SEQ)";
            }
            // The key is trimmed and stripped of single quotes before binding. For example, " 12'
            // " is bound as "12".
            cmdBuilder.Parameters.AddWithValue("@FO_SEQ", argDelSeq.ToString().Trim().Replace("'", ""));

            try
            {
                {
                    // The connection must be open before BeginTransaction is called on the next
                    // line.
                    CommUtility.fOpen_mSystem_DbConnect(fbCon, dbConDataHelper.databaseServerType);
                    FbTransaction cmdTran = fbCon.BeginTransaction();
                    cmdBuilder.Transaction = cmdTran;
                    try
                    {
                        intRtnValue = cmdBuilder.ExecuteNonQuery();
                        cmdTran.Commit();
                    }
                    catch (Exception ex)
                    {
                        // The rollback runs before rethrowing. The outer catch then prefixes a
                        // retry-request message to the same inner message.
                        cmdTran.Rollback();
                        throw new Exception(ex.Message, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("삭제에 실패하였습니다. 다시 시도 하여 주세요\n" + ex.Message, ex);
            }
            finally
            {
                // The finally block runs on both success and failure, so the command and
                // connection are released even when the delete throws.
                cmdBuilder.Dispose();
                cmdBuilder = null;

                fbCon.Close();
                fbCon.Dispose();
                fbCon = null;
            }

            return intRtnValue;
        }
        #endregion

        #region 웹 전용

        protected internal long mFinance_Import_Select(DataSet artFillDataSet, int? argImport_Type, ArrayList argArrayFI_DEBTOR_CM_SEQ, ArrayList argArrayFI_DEBTOR_CM_NAME)
        {
            long intRtnValue = 0;

            // Only the import type and the debtor seq/name lists are used as filters here. Every
            // other filter is null, and the last two arguments are false and null.
            intRtnValue = mFinance_Import_Select(artFillDataSet, null, null, null, null, argImport_Type, null, null, null, null, null, null, argArrayFI_DEBTOR_CM_SEQ, argArrayFI_DEBTOR_CM_NAME, null, null, null, false, null);

            return intRtnValue;
        }

        protected internal long mFinance_Import_Select(DataSet artFillDataSet, ArrayList argArrayIn_Date, string argStartDate, string argEndDate, int? argImport_Type, ArrayList argArrayFI_DEBTOR_CM_SEQ, ArrayList argArrayFI_DEBTOR_CM_NAME)
        {
            long intRtnValue = 0;

            // Adds the date list and the start/end strings to the filters of the previous
            // overload, with the same trailing false and null.
            intRtnValue = mFinance_Import_Select(artFillDataSet, null, argArrayIn_Date, argStartDate, argEndDate, argImport_Type, null, null, null, null, null, null, argArrayFI_DEBTOR_CM_SEQ, argArrayFI_DEBTOR_CM_NAME, null, null, null, false, null);

            return intRtnValue;
        }

        protected internal long mFinance_Import_Select(DataSet artFillDataSet, bool? argIsDeleted, ArrayList argArrayIn_Date, string argStartDate, string argEndDate, int? argImport_Type, ArrayList argArrayPay_Type, ArrayList argArrayPay_Type_Comment, ArrayList argArrayWORSHIP_SEQ, ArrayList argArrayWORSHIP_NAME, ArrayList argArrayFI_VERIFICATION_CM_SEQ, ArrayList argArrayFI_VERIFICATION_CM_NAME, ArrayList argArrayFI_DEBTOR_CM_SEQ, ArrayList argArrayFI_DEBTOR_CM_NAME, ArrayList argArrayFI_ACCOUNT, bool? argIsNotNameImport, bool? argIsNotNotVerificationName)
        {
            long intRtnValue = 0;

            // Every filter is passed through. Unlike the two overloads above, the second-to-last
            // argument is true.
            intRtnValue = mFinance_Import_Select(artFillDataSet, argIsDeleted, argArrayIn_Date, argStartDate, argEndDate, argImport_Type, argArrayPay_Type, argArrayPay_Type_Comment, argArrayWORSHIP_SEQ, argArrayWORSHIP_NAME, argArrayFI_VERIFICATION_CM_SEQ, argArrayFI_VERIFICATION_CM_NAME, argArrayFI_DEBTOR_CM_SEQ, argArrayFI_DEBTOR_CM_NAME, argArrayFI_ACCOUNT, argIsNotNameImport, argIsNotNotVerificationName, true, null);

            return intRtnValue;
        }
        #endregion
    }
}
