using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// PopChristianDetail.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopChristianDetail : Window
    {
        /// <summary>
        /// Deletes the member held in drParentChrist after one or two Yes/No confirmations, then
        /// removes that row from dtParentChrist and closes the window.
        /// </summary>
        private void mUsr_Delete_Christian()
        {
            // Stops before any prompt or database call when there is no row or its CM_SEQ value is
            // blank.
            if (this.drParentChrist == null || String.IsNullOrWhiteSpace(this.drParentChrist["CM_SEQ"].ToString()))
            {
                MessageBox.Show("삭제할 정보가 부족합니다.");
                return;
            }

            // The default result is No, so pressing Enter cancels the delete.
            MessageBoxResult mResult = MessageBox.Show("삭제 처리한 자료는 복구할수 없습니다.\n또한 이전 입력하신 데이터에 영향을 미칠수 있습니다.\n\n정말 삭제하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
            if (mResult != MessageBoxResult.Yes)
            {
                return;
            }

            try
            {
                // CM_SEQ is unboxed directly as Int64; a value boxed as another type throws
                // InvalidCastException, which the catch below handles.
                Int64 mCMM = (Int64)drParentChrist["CM_SEQ"];
                // The helper returns two parallel lists: element 0 holds flags and element 1 holds
                // counts, both read at the same indices 0 to 4.
                List<Object> mReturnValue_CMMIsInserted = App.dbCmdHelper.fChristMember_IsInserted_Data(mCMM);
                List<Boolean> mResultBool = (List<Boolean>)mReturnValue_CMMIsInserted[0];
                List<Int64> mResultCount = (List<Int64>)mReturnValue_CMMIsInserted[1];

                // A false flag 0 means the member record was not found; the warning shows only the
                // member's name.
                if (mResultBool[0] == false)
                {
                    MessageBox.Show(String.Format("성도: {1}의 데이터가 없습니다.\n 재조회후 다시 시도하여 주세요.", drParentChrist["CM_SEQ"].ToString(), drParentChrist["CM_NAME"].ToString()),
                        "", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    return;
                }

                // Each set flag from 1 to 4 adds a line with its count formatted with thousands
                // separators, so a count of 1234 shows as "1,234".
                String mResultMessage = "";
                if (mResultBool[1] == true) { mResultMessage = mResultMessage + "헌금(수입): " + mResultCount[1].ToString("#,0") + "건\n"; }
                if (mResultBool[2] == true) { mResultMessage = mResultMessage + "심방(대상자): " + mResultCount[2].ToString("#,0") + "건\n"; }
                if (mResultBool[3] == true) { mResultMessage = mResultMessage + "심방(교역자): " + mResultCount[3].ToString("#,0") + "건\n"; }
                if (mResultBool[4] == true) { mResultMessage = mResultMessage + "출석: " + mResultCount[4].ToString("#,0") + "건\n"; }

                // A second confirmation appears only when at least one kind of related record
                // exists; otherwise the delete goes ahead directly.
                if (mResultMessage.Length > 0)
                {
                    MessageBoxResult mResult_CMMIsInserted = MessageBox.Show("추가 데이터가 등록된 성도입니다. 삭제하시겠습니까?\n\n" +
                        "성도: " + drParentChrist["CM_NAME"].ToString() + "\n" + mResultMessage, "",
                        MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);

                    if (mResult_CMMIsInserted != MessageBoxResult.Yes) { return; }
                }

                int mReturnVal = -1;
                mReturnVal = App.dbCmdHelper.fChristMemberDelete(mCMM);
                // The row is removed from the parent table only when a table is attached and the
                // delete reports more than zero affected rows.
                if (this.dtParentChrist != null && mReturnVal > 0)
                {
                    this.dtParentChrist.Rows.Remove(drParentChrist);
                }

                MessageBox.Show("해당성도가 삭제되었습니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                this.Close();
            }
            catch (Exception mEx)
            {
                // Any exception from the lookup, the casts or the delete shows its message and
                // leaves the window open.
                MessageBox.Show("성도 삭제에 실패하였습니다. 화면을 종료후 다시 시도하여 주세요\n\n" + mEx.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
