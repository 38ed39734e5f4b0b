/*
 * Schedules SMS, LMS and MMS text messages to church members through the Popbill messaging
 * service, and cancels sends that are already scheduled. On construction the page registers itself
 * in the App class collection, borrows the Popbill client and link-user state from the main
 * message page, loads sender numbers, builds a recipient table from the member table with
 * duplicate numbers dropped, and loads the reserved-message list into the grid. Sending checks the
 * sender, content, reserve time and points, fills placeholders per recipient, splits recipients
 * into batches of 1,000, and logs each send through App.dbCmdHelper before re-running the page
 * initialisation. Cancelling checks every selected reserved row before calling the service, then
 * deletes the local record of each cancel the service accepts. PageMessage_Main must already be
 * registered when this page is built, because the constructor reads its fields straight away.
 */
namespace ChurchManager.ViewWindow.Message
{
    using ChurchManager.Library;
    using ChurchManager.Message;
    using ChurchManager.Properties;
    using DevExpress.Xpf.Editors.Helpers;
    using DevExpress.Xpf.Editors.Settings;
    using DevExpress.Xpf.Grid;
    using Popbill.Message;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Windows.Media.Media3D;
    using System.Windows.Threading;

    public partial class PageMessage_Sender_Reserve : Page
    {
        /// <summary>
        /// Main message page, taken from the App class collection; supplies the shared Popbill
        /// objects, the cached sender-number table and navigation to the settings pages.
        /// </summary>
        private PageMessage_Main pageMain;
        /// <summary>
        /// Popbill client shared with the main page; used for sender numbers, balance and unit-cost
        /// lookups, sending and reserve cancellation.
        /// </summary>
        private Message_Popbill msg_popbill;
        /// <summary>
        /// Link-user state shared with the main page; sending is refused unless its Is_Registed
        /// flag is true.
        /// </summary>
        private Message_Popbill_LinkUser msg_linkUser;
        /// <summary>
        /// Dataset whose CHRIST_MEMBER table is filled by the member query; the recipient table
        /// starts as a copy of its MSG_RECIPIENT table.
        /// </summary>
        private DsBRANOVAN dsBranovan;
        /// <summary>
        /// Points at the same DsBRANOVAN instance as dsBranovan, so clearing its code tables also
        /// clears them in dsBranovan.
        /// </summary>
        private DsBRANOVAN dsBranovanCode;
        private ChristListSearchKey cm_List_Filter;
        private DataTable dtCode;
        private DataTable dtCodeDefine;
        /// <summary>
        /// References dsBranovan's CHRIST_MEMBER table; it is only filled while the recipient list
        /// is being built and is emptied again afterwards.
        /// </summary>
        private DataTable dtChrist;
        /// <summary>
        /// Recipient rows, one per distinct digits-only phone number; f_sending_message turns each
        /// row into one outgoing message.
        /// </summary>
        private DataTable dtRecipient;
        /// <summary>
        /// Reserved-message list bound to the grid; rows are read by the CHK, STATUS, RESERVE_DATE,
        /// UUID and RECEPTION_NO columns when cancelling.
        /// </summary>
        private DataTable dtSendMessage;
        /// <summary>
        /// Select-all toggle state for the reserved-message grid; reset to false each time the list
        /// is reloaded.
        /// </summary>
        private bool? bol_grid_SendList_Check_All;

        public PageMessage_Sender_Reserve()
        {
            // Registration and lookup below come after InitializeComponent, so the named controls
            // exist before Page_Initialized touches them.
            InitializeComponent();

            // Registers this instance under its type name so other pages can look it up;
            // Page_Unloaded sets the entry back to null.
            App._Contents_Set_ClassCollection(this.GetType().Name, this);
            // If the main page has not registered itself yet, the cast gives null and the next two
            // lines throw a NullReferenceException.
            pageMain = App._Contents_Get_ClassCollection("PageMessage_Main") as PageMessage_Main;
            msg_popbill = pageMain.msg_popBill;
            msg_linkUser = pageMain.msg_LinkUser;

            Page_Initialized();
        }

        #region // Main 이벤트 //

        /// <summary>
        /// Removes this page from the App class collection so lookups no longer return an unloaded
        /// instance.
        /// </summary>
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            App._Contents_Set_ClassCollection(this.GetType().Name, null);
        }

        /// <summary>
        /// Runs the form reset and the data load with the page disabled, so input is blocked while
        /// they run. The refresh button calls it again after every send.
        /// </summary>
        private void Page_Initialized()
        {
            this.IsEnabled = false;
            // The empty delegate is invoked synchronously on the page's dispatcher; it does no
            // work itself, and the call only returns once the dispatcher has run it.
            this.Dispatcher.Invoke(new ThreadStart(delegate
                                                       {
                                                       }),
                                   System.Windows.Threading.DispatcherPriority.Normal, null);
            try
            {
                try
                {
                    // Resets the form first, then loads data; a failure in either shows one
                    // message and leaves the rest of the load undone, but the page is still
                    // re-enabled in finally.
                    f_Class_Initialized();
                    f_class_Collection_Init();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("초기화중 에러가 발생하였습니다.\n인터넷을 확인하여 주세요.\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                }
            }
            finally
            {
                this.IsEnabled = true;
                this.Dispatcher.Invoke(new ThreadStart(delegate
                                                           {
                                                           }),
                                       System.Windows.Threading.DispatcherPriority.Normal, null);
            }

            // Set after f_Class_Initialized has selected SMS, so MMS is the type the page ends up
            // on; the Checked handler then shows the title box and image box.
            radioButton_msgType_mms.IsChecked = true;
        }

        /// <summary>
        /// Puts the compose form back to its empty state: SMS type, notice flag off, send date set
        /// to now, no image, no title or body, and zero byte and recipient counters.
        /// </summary>
        private void f_Class_Initialized()
        {

            radioButton_msgType_sms.IsChecked = true;

            this.checkBox_msg_IsNotice.IsChecked = false;

            this.dateEdit_msg_send_date.DateTime = DateTime.Now;

            this.imageEdit_msg_attImg.Source = null;
            this.textEdit_msg_title.Text = "";
            this.textEdit_msg_contents.Text = "";
            this.textBlock_msg_input_Byte.Text = "0";
            this.textBlock_list_agree.Text = "0";
            this.textBlock_list_all.Text = "0";
            this.dateEdit_msg_send_date.IsEnabled = true;
            this.dateEdit_msg_send_date.IsTextEditable = true;
            this.comboBox_msg_send_hh.IsEnabled = true;
            this.comboBox_msg_send_mm.IsEnabled = true;
        }

        /// <summary>
        /// Loads everything the page shows: sender numbers, reserve hour and minute choices, the
        /// recipient table and the reserved-message grid.
        /// </summary>
        private void f_class_Collection_Init()
        {
            // The sender-number table is cached on the main page; it is fetched from Popbill only
            // while that cache is empty, so later pages reuse it.
            if (pageMain.msg_sendNum_DT.Rows.Count < 1)
            {
                pageMain.msg_sendNum_DT = msg_popbill.GetSenderNumberList_DataTable();
            }
            comboBoxEdit_SendNumber.ItemsSource = pageMain.msg_sendNum_DT.DefaultView;
            // A default is searched for only when there are two or more numbers; with a single
            // number the fallback below picks it.
            if (pageMain.msg_sendNum_DT.Rows.Count > 1)
            {
                foreach (DataRowView iRow in pageMain.msg_sendNum_DT.DefaultView)
                {
                    // Column index 1 holds the default flag. If several rows are flagged, the last
                    // flagged row stays selected.
                    var isDefalt = (bool?) ((System.Data.DataRowView) iRow)[1];
                    if (isDefalt == true)
                    {
                        comboBoxEdit_SendNumber.SelectedItem = iRow;
                    }
                }
            }
            // Falls back to the first sender number when no default was found.
            if (comboBoxEdit_SendNumber.SelectedIndex < 0)
            {
                comboBoxEdit_SendNumber.SelectedIndex = 0;
            }


            // Keeps the existing table and only clears it when it is already there;
            // mUsr_Select_RecipientList replaces this table a few lines later anyway.
            if (dtSendMessage != null)
            {
                dtSendMessage.Clear();
            }
            else
            {
                dtSendMessage = App.dbCmdHelper.message_list_DataTable_Template();
            }

            comboBox_msg_send_hh.ItemsSource = App.dsBranovanSys.Tables["EX_UTIL_HH"].DefaultView;
            comboBox_msg_send_mm.ItemsSource = App.dsBranovanSys.Tables["EX_UTIL_MM"].DefaultView;
            // Hour and minute choices come from the system tables EX_UTIL_HH and EX_UTIL_MM; the
            // default is the row at index 13 of the hour table and the first minute row.
            comboBox_msg_send_hh.SelectedIndex = 13;
            comboBox_msg_send_mm.SelectedIndex = 0;

            cm_List_Filter = new ChristListSearchKey();
            cm_List_Filter.Data_Clear_ALL();

            if (this.dsBranovan == null)
            {
                this.dsBranovan = new DsBRANOVAN();
            }

            // The code tables and the member table all come from the same dataset, so clearing
            // them below empties that dataset's working tables.
            this.dsBranovanCode = this.dsBranovan;
            this.dtCode = dsBranovanCode.Tables["CHRIST_CODE"];
            this.dtCodeDefine = dsBranovanCode.Tables["CHRIST_CODE_DEFINE"];
            this.dtChrist = dsBranovan.Tables["CHRIST_MEMBER"];

            if (this.dtRecipient == null)
            {
                this.dtRecipient = new DataTable();
            }
            // Works on a copy of the MSG_RECIPIENT table, so recipient rows never land in dsBranovan.
            // The copy keeps the columns, and Clear empties the rows.
            this.dtRecipient = dsBranovan.Tables["MSG_RECIPIENT"].Copy();

            // Tables are emptied before reloading so rows from an earlier initialisation do not
            // mix with the new query.
            this.dtCode.Clear();
            this.dtCodeDefine.Clear();
            this.dtChrist.Clear();
            this.dtRecipient.Clear();

            //dtChrist로부터 dtRecipient에 추가 함
            this.mUsr_Select_Christian_To_RecipientList_Add();
            //예약 발송 목록 조회
            this.mUsr_Select_RecipientList();

            // Bound after mUsr_Select_RecipientList because that call swaps dtSendMessage for a
            // new table object; binding earlier would show the old, emptied table.
            sendingList_GridControl.ItemsSource = this.dtSendMessage.DefaultView;
        }

        #endregion

        #region 메시지 수신목록 //수신 전화번호 목록 SELECT - ADD

        /// <summary>
        /// Rebuilds the recipient list from all church members. Each member with a usable phone
        /// number becomes one row, and a row is added only if its digits-only number is not already
        /// in the list. The totals shown on the page are updated at the end.
        /// </summary>
        private void mUsr_Select_Christian_To_RecipientList_Add()
        {
            this.textBlock_list_agree.Text = "0";
            this.textBlock_list_all.Text = "0";

            this.dtChrist.Clear();
            this.dtRecipient.Clear();

            try
            {
                // Loads all members with no filter into dsBranovan; dtChrist refers to that
                // dataset's CHRIST_MEMBER table, so the rows read below come from this call. An
                // error here is shown, and the empty-table check that follows ends the method.
                App.dbCmdHelper.fChristMemberSelect(this.dsBranovan, ChristMemberFilter.None, null, false, false, 0, 0, null, null, null);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message + "\n" + (exp.InnerException != null ? exp.InnerException.Message : ""));
            }

            if (this.dtChrist == null || this.dtChrist.Rows.Count == 0)
            {
                return;
            }

            long agreeCount = 0;
            string hpNoFirstData;
            string hpNoFirst;
            string hpNoMid;
            string hpNoLast;
            string hpNo;
            DataRow dr;
            //메시지 수신자 리스트 판넬
            foreach (DataRow row in this.dtChrist.Rows)
            {
                try
                {
                    if (row["CM_SEQ"] != null && row["CM_SEQ"] != DBNull.Value)
                    {
                        string cmSeq = row["CM_SEQ"].ToString().Trim();
                    }
                    // Each part of the number is trimmed and stripped of dashes; null or DBNull
                    // becomes an empty string.
                    hpNoFirst = (row["CM_HP_NO_F"] == null || row["CM_HP_NO_F"] == DBNull.Value) ? "" : row["CM_HP_NO_F"].ToString().Trim().Replace("-", "");
                    hpNoMid = (row["CM_HP_NO_M"] == null || row["CM_HP_NO_M"] == DBNull.Value) ? "" : row["CM_HP_NO_M"].ToString().Trim().Replace("-", "");
                    hpNoLast = (row["CM_HP_NO_L"] == null || row["CM_HP_NO_L"] == DBNull.Value) ? "" : row["CM_HP_NO_L"].ToString().Trim().Replace("-", "");
                    // Rebuilds the shown number with dashes: "010", "1234", "5678" gives
                    // "010-1234-5678". With an empty first part the result starts at the middle
                    // part with no leading dash, for example "1234-5678".
                    hpNo = hpNoFirst + (string.IsNullOrWhiteSpace(hpNoFirst) ? hpNoMid : "-" + hpNoMid) + (string.IsNullOrWhiteSpace(hpNoMid) ? hpNoLast : "-" + hpNoLast); //"010-1234-5678";
                    // Digits-only number, used as the duplicate key and checked for length; "010",
                    // "1234", "5678" gives "01012345678".
                    hpNoFirstData = hpNoFirst + hpNoMid + hpNoLast;

                    if (string.IsNullOrWhiteSpace(hpNoFirstData))
                    {
                        continue;
                    }

                    // Numbers with 1 to 8 characters are skipped; for example "1234567" (7
                    // characters) is not added, while "12345678" plus one more digit would be.
                    if (hpNoFirstData.Length > 0 && hpNoFirstData.Length < 9)
                    {
                        continue;
                    }

                    // The key goes straight into the filter text; the same number from a second
                    // member is found here and that member is skipped.
                    DataRow[] rows = dtRecipient.Select(string.Format(" MR_HP_NO_VALUE = '{0}'", hpNoFirstData));
                    if (rows.Length > 0)
                    {
                        continue;
                    }

                    dr = dtRecipient.NewRow();
                    dr["MR_GRID_CHECKED"] = false;
                    dr["MR_CM_SEQ"] = row["CM_SEQ"];
                    dr["MR_CM_CODE"] = row["CM_CODE"];
                    dr["MR_CM_NAME"] = row["CM_NAME"];
                    dr["MR_HP_NO"] = hpNo;
                    dr["MR_HP_NO_VALUE"] = hpNoFirstData;
                    // MR_AGREE carries the SMS consent flag that the agree-only option in
                    // f_sending_message filters on.
                    dr["MR_AGREE"] = row["CM_AGREE_SMS"];
                    dr["MR_CM_DUTY"] = (row["CM_DUTY_TXT"] == null || row["CM_DUTY_TXT"] == DBNull.Value) ? "" : row["CM_DUTY_TXT"].ToString();
                    dr["MR_CM_TYPE"] = (row["CM_TYPE_TXT"] == null || row["CM_TYPE_TXT"] == DBNull.Value) ? "" : row["CM_TYPE_TXT"].ToString();
                    dr["MR_CM_TYPE_SUB"] = (row["CM_TYPE_SUB_TXT"] == null || row["CM_TYPE_SUB_TXT"] == DBNull.Value) ? "" : row["CM_TYPE_SUB_TXT"].ToString();
                    dr["MR_CM_DEPART"] = (row["CM_ADD_VAR1"] == null || row["CM_ADD_VAR1"] == DBNull.Value) ? "" : row["CM_ADD_VAR1"].ToString();
                    dr["MR_INFO_U1"] = "";
                    dr["MR_INFO_U2"] = "";
                    dr["MR_INFO_U3"] = "";
                    dtRecipient.Rows.Add(dr);

                    //전체 동의자
                    bool isAgree = (bool)row["CM_AGREE_SMS"];
                    if (isAgree == true)
                    {
                        agreeCount++;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                    break;
                }//try
            }

            // The member rows are no longer needed once copied into dtRecipient.
            this.dtChrist.Clear();
            // The total counts distinct numbers, not members, because duplicates were skipped; the
            // agree count only counts rows that were added.
            this.textBlock_list_all.Text = dtRecipient.Rows.Count.ToString("#,##0");
            this.textBlock_list_agree.Text = agreeCount.ToString("#,##0");
        }

        /// <summary>
        /// 예약 발송 목록(Grid) 검색
        /// </summary>
        private void mUsr_Select_RecipientList()
        {
            // Clears the old table first, then fetches a new one; the new table replaces the
            // field, so controls bound to the old table keep the cleared one.
            if (this.dtSendMessage != null)
            {
                this.dtSendMessage.Clear();
            }

            this.bol_grid_SendList_Check_All = false;

            // Loads the message list from the local database; the true argument is the only filter
            // given.
            this.dtSendMessage = App.dbCmdHelper.message_list_select(null, null, null, true, null, null, null, null);
        }

        #endregion

        #region 예약 메시지 취소

        /// <summary>
        /// Cancels the checked reserved messages. Every selected row is checked first, and any
        /// failure rejects the whole batch before the service is called. Then each reservation is
        /// cancelled one by one. Returns true once the loop ends, so the caller reloads the list.
        /// </summary>
        private bool mUsr_Cancel_RecipientList()
        {
            if (dtSendMessage == null)
            {
                return false;
            }

            if (dtSendMessage.Rows.Count < 1)
            {
                return false;
            }

            List<string[]> cancelData = new List<string[]>();
            // Only rows that are checked in the grid and have STATUS 1 can be cancelled; other
            // checked rows are ignored.
            var rows = this.dtSendMessage.Select("CHK = true and STATUS = 1 "); //예약취소
            if (rows.Length < 1)
            {
                MessageBox.Show("예약 취소할 내역이 없습니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }

            // One timestamp is used for the whole batch, so every row is checked against the same
            // cutoff.
            DateTime cDate = DateTime.Now;
            foreach (DataRow row in rows)
            {
                if (row["RESERVE_DATE"] == null || row["RESERVE_DATE"] == DBNull.Value)
                {
                    MessageBox.Show("예약발송 시간정보가 필요합니다.\n" + "새로고침 후 다시 시도하여 주세요. ", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return false;
                }
                DateTime reserveDate = (DateTime) row["RESERVE_DATE"];
                // Cancelling is allowed only when the send is at least 15 minutes away: at 10:00,
                // a 10:14 reservation is refused and 10:15 is accepted.
                if (reserveDate < cDate.AddMinutes(15))
                {
                    MessageBox.Show("예약취소는 발송 15분전에 가능합니다.\n" + "새로고침 후 다시 시도하여 주세요. ", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return false;
                }
                // Keeps the local UUID for deleting the record and the reception number for the
                // Popbill cancel call.
                cancelData.Add(new string[] {row["UUID"].ToString(), row["RECEPTION_NO"].ToString()});
            }

            //예약취소 작업.
            int total = 0;
            int errCount = 0;
            foreach (string[] resNo in cancelData)
            {
                total++;

                try
                {                    
                    // The service cancel uses the reception number; a positive result code counts
                    // as success and removes the local record by UUID.
                    var result = msg_popbill.CancelReserve(resNo[1]);

                    if(result.code >0)
                    {
                        App.dbCmdHelper.message_list_delete(new string[]{resNo[0]});
                    }
                    else
                    {
                        MessageBox.Show("[" + result.message + "]\n" + "예약취소에 실퍠하였습니다.\n" + "새로고침 후 다시 시도하여 주세요. ", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        // A non-positive result code ends the method at once, so later
                        // reservations in the list are not attempted and no summary is shown.
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // An exception only counts this reservation as failed and moves on to the next
                    // one.
                    errCount++;
                    MessageBox.Show("예약취소 중 오류가 발생하였습니다.\n" + ex.Message, "[오류]", MessageBoxButton.OK, MessageBoxImage.Hand);
                    continue;
                }
            }

            // Success is total minus exceptions: three selected rows with one exception shows 3 in
            // total, 2 succeeded and 1 failed.
            MessageBox.Show(string.Format("예약취소가 완료되었습니다.\n\n전체: {0}건 성공: {1}건 실폐: {2}건", total.ToString(), (total - errCount).ToString(), errCount.ToString()), "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            return true;
        }

        #endregion

        #region // 메시지 발송 //

        /// <summary>
        /// 메시지 발송
        /// </summary>
        private void f_sending_message()
        {
            string warnText;

            // Without a registered service user nothing is sent; answering Yes switches the main
            // page to the "set2" navigation item.
            if (!msg_linkUser.Is_Registed)
            {
                warnText = "서비스 가입 이후 사용하실수 있습니다.\n[환경설정]에서 가입후 이용하여 주세요.\n\n서비스 가입 화면으로 이동하시겠습니까?";
                if (MessageBox.Show(warnText, "[경고]", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) ==
                    MessageBoxResult.Yes)
                {
                    pageMain.f_select_NavBarItem_select("set2");
                }
                return;
            }

            string sendNumber = "";
            if (comboBoxEdit_SendNumber.SelectedItem != null)
            {
                DataRowView dr = comboBoxEdit_SendNumber.SelectedItem as DataRowView;
                // The sender number is read from the "number" column of the selected sender row.
                if (!string.IsNullOrWhiteSpace(dr["number"].ToString()))
                {
                    sendNumber = dr["number"].ToString();
                }
            }

            // Blank or shorter than 6 characters is refused; answering Yes switches to the "set1"
            // navigation item.
            if (string.IsNullOrWhiteSpace(sendNumber) | sendNumber.Length < 6)
            {
                warnText = "발신번호를 확인하여 주세요.\n[발신번호 설정]에서 등록후 이용하여 주세요.\n\n발신번호 설정 화면으로 이동하시겠습니까?";
                if (MessageBox.Show(warnText, "[경고]", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) ==
                    MessageBoxResult.Yes)
                {
                    pageMain.f_select_NavBarItem_select("set1");
                }
                return;
            }

            bool IsAd = false;
            // For advertisement messages the body should contain "(광고)" and "080"; if either is
            // missing the user must confirm before the send goes on.
            if (checkBox_msg_IsNotice.IsChecked == true)
            {
                IsAd = true;
                if (!this.textEdit_msg_contents.Text.ToString().Contains("(광고)"))
                {
                    if (MessageBoxResult.No == MessageBox.Show("광고메시지는 (광고) 표시 필수입니다. 그대로 발숭 하시겠습니까?", "[경고]", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No))
                    {
                        return;
                    }
                }
                if (!this.textEdit_msg_contents.Text.ToString().Contains("080"))
                {
                    if (MessageBoxResult.No == MessageBox.Show("광고메시지는 (080 수신거부) 표시 필수입니다. 그대로 발숭 하시겠습니까?", "[경고]", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No))
                    {
                        return;
                    }
                }
            }

            // A body of fewer than two characters is treated as empty.
            if (this.textEdit_msg_contents.Text.Length < 2)
            {
                MessageBox.Show("메시지 내용을 입력하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            //예약시간 검증
            DateTime? sendDate = null;
            if (this.dateEdit_msg_send_date.EditValue == null)
            {
                MessageBox.Show("예약 날자가 잘못되었습니다. 확인후 다시 시도하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (comboBox_msg_send_hh.SelectedValue == null)
            {
                MessageBox.Show("예약 시간이 잘못되었습니다. 확인후 다시 시도하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (comboBox_msg_send_mm.SelectedValue == null)
            {
                MessageBox.Show("예약 분이 잘못되었습니다. 확인후 다시 시도하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The date comes from the date editor, and the hour and minute from the selected
            // values of the two combo boxes, parsed as integers.
            DateTime dSDate = (DateTime)this.dateEdit_msg_send_date.EditValue;
            string dSHh = comboBox_msg_send_hh.SelectedValue.ToString();
            string dSMm = comboBox_msg_send_mm.SelectedValue.ToString();
            try
            {
                // Seconds are fixed at 0. A value that will not parse, or an hour or minute out of
                // range, throws and is reported as a bad date.
                sendDate = new DateTime(dSDate.Year, dSDate.Month, dSDate.Day, int.Parse(dSHh), int.Parse(dSMm), 0);
            }
            catch
            {
                MessageBox.Show("예약 날자가 잘못되었습니다. 확인후 다시 시도하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The send must be at least 15 minutes ahead: at 09:50, a 10:00 send is refused and
            // 10:05 is accepted.
            if (sendDate < DateTime.Now.AddMinutes(15))
            {
                MessageBox.Show("예약시간은 현재시간보다 15분 이후 이어야 합니다.\n 또한 발송 10분 이전에는 취소 하실수 없습니다.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            //예약시간 검증 끝...

            //수신자 리스트 갯수 검증
            if (dtRecipient.Rows.Count == 0)
            {
                MessageBox.Show("수신자가 없습니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            //보낼 내용 변환
            string title = this.textEdit_msg_title.Text.Trim();
            // Passing an empty char array to TrimEnd removes trailing whitespace.
            string contents = this.textEdit_msg_contents.Text.TrimEnd(new char[] { });
            string file = "";

            //수신자 객체 배열로 변환
            List<Popbill.Message.Message> cList = new List<Popbill.Message.Message>();
            Popbill.Message.Message msg;
            string outString;
            // Goes through the rows of the table's default view; each accepted row becomes one
            // Popbill message with its own content.
            foreach (DataRowView row in dtRecipient.DefaultView)
            {
                // All non-digits are removed, so "010-1234-5678" becomes "01012345678".
                string hpno = Regex.Replace(row["MR_HP_NO"].ToString().Trim(), @"\D", "");
                // Fewer than six digits asks for confirmation for that row; answering Yes still
                // adds it with the short number, and answering No cancels the whole send.
                if (string.IsNullOrWhiteSpace(hpno) || hpno.Length < 6)
                {
                    string hpPhoneNumber = (row["MR_HP_NO"] == null || row["MR_HP_NO"] == DBNull.Value || string.IsNullOrWhiteSpace(row["MR_HP_NO"].ToString())) ? "" : row["MR_HP_NO"].ToString();
                    string hpName = (row["MR_CM_NAME"] == null || row["MR_CM_NAME"] == DBNull.Value || string.IsNullOrWhiteSpace(row["MR_CM_NAME"].ToString())) ? "" : row["MR_CM_NAME"].ToString();
                    string hpCode = (row["MR_CM_CODE"] == null || row["MR_CM_CODE"] == DBNull.Value || string.IsNullOrWhiteSpace(row["MR_CM_CODE"].ToString())) ? "" : row["MR_CM_CODE"].ToString();
                    if (MessageBoxResult.No == MessageBox.Show(string.Format("수신번호가 없거나 잘못된 번호가 있습니다. 발송하시겠습니까?\n교번:{0} 성명:{1} 번호{2}", hpCode, hpName, hpPhoneNumber), "[확인]", MessageBoxButton.YesNo))
                    {
                        return;
                    }
                }

                // With the agree-only option, rows whose consent is false, or cannot be read as a
                // bool such as DBNull, are left out.
                if (radioButton_list_Agree.IsChecked == true)
                {
                    try
                    {
                        if (!(bool)row["MR_AGREE"])
                        {
                            continue;
                        }
                    }
                    catch
                    {
                        continue;
                    }
                }

                msg = new Popbill.Message.Message();
                msg.sendNum = sendNumber;
                msg.senderName = "";
                msg.receiveNum = hpno;
                msg.receiveName = "";
                msg.subject = title;
                outString = contents;

                string cmName = "";
                string cmDuty = "";
                string cmDept = "";

                if (row["MR_CM_NAME"] != null && row["MR_CM_NAME"] != DBNull.Value && !string.IsNullOrEmpty(row["MR_CM_NAME"].ToString()))
                {
                    cmName = row["MR_CM_NAME"].ToString();
                }

                if (row["MR_CM_DUTY"] != null && row["MR_CM_DUTY"] != DBNull.Value && !string.IsNullOrEmpty(row["MR_CM_DUTY"].ToString()))
                {
                    cmDuty = row["MR_CM_DUTY"].ToString();
                }

                if (row["MR_CM_TYPE_SUB"] != null && row["MR_CM_TYPE_SUB"] != DBNull.Value && !string.IsNullOrEmpty(row["MR_CM_TYPE_SUB"].ToString()))
                {
                    cmDept = row["MR_CM_TYPE_SUB"].ToString();
                }

                // Placeholders are replaced for each recipient: church name, member name, duty and
                // the sub-type column for {소속}. A missing value becomes an empty string, so
                // "{이름}님" with no name becomes "님".
                outString = outString.Replace("{교회명}", App.customerChurch.ToString().Trim());
                outString = outString.Replace("{이름}", cmName);
                outString = outString.Replace("{직분}", cmDuty);
                outString = outString.Replace("{소속}", cmDept);
                msg.content = outString;

                cList.Add(msg);
            }

            //멀티 or 단수 
            bool isMulti = false;
            if (contents.Contains("{교회명}")) { isMulti = true; }
            if (contents.Contains("{이름}")) { isMulti = true; }
            if (contents.Contains("{직분}")) { isMulti = true; }
            if (contents.Contains("{소속}")) { isMulti = true; }

            // Otherwise pairs of messages are compared by subject; the first difference sets
            // isMulti and ends the search.
            if(cList.Count > 1)
            {
                for (int i = 0; i < cList.Count; i++)
                {
                    if (isMulti) { break; }

                    for (int j = 0; j < cList.Count; j++)
                    {
                        if (i == j) { continue; }
                        if (cList[i].subject != cList[j].subject)
                        {
                            isMulti = true;
                            break;
                        }
                    }
                }
            }

            //메시지 형식
            MessageType? type = null;
            if (this.radioButton_msgType_mms.IsChecked == true)
            {
                type = MessageType.MMS;

                // MMS needs an attached image; the image is re-encoded as JPEG into a temp file
                // under App.StrImageUrl, and that path is passed to the send calls.
                if (!this.imageEdit_msg_attImg.HasImage)
                {
                    MessageBox.Show("첨부파일이 없습니다. 확인후 진행하여 주세요.", "[확인]", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                string saveFileName = App.StrImageUrl + "tmpImgMMS.JPG";
                BitmapImage bitmap = this.imageEdit_msg_attImg.Source as BitmapImage;
                BitmapEncoder encoder = new JpegBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                try
                {
                    // The size check reads the length of the image's source stream, not the
                    // re-encoded file, with integer division: 310,000 bytes gives 302 KB and is
                    // refused, 307,200 gives 300 and passes.
                    if (bitmap.StreamSource.Length / 1024 > 300)
                    {
                        throw new Exception("첨부파일 용량을 0.3MByte 이하로 선택하여 주세요.(최대 0.3Mbyte (300Kbyte))");
                    }
                    // FileMode.Create overwrites the temp file from the last MMS send, so each
                    // send uses the image it just saved.
                    using (FileStream stream = new FileStream(saveFileName, FileMode.Create))
                    {
                        encoder.Save(stream);
                        stream.Close();
                    }
                }
                catch (Exception exAttFile)
                {
                    MessageBox.Show("첨부파일 처리에 실패하였습니다. 확인후 진행하여 주세요.\n" + exAttFile.Message, "[확인]", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                file = saveFileName;
            }
            else if (this.radioButton_msgType_lms.IsChecked == true)
            {
                type = MessageType.LMS;
            }
            else
            {
                type = MessageType.SMS;
            }

            //잔여 포인트 확인
            msg_popbill.Set_User_GetBalance();
            msg_popbill.Set_User_GetUnitCost();

            // Needed points are recipient count times the unit cost for the type: with 120
            // recipients at an assumed cost of 30, a balance under 3,600 blocks the send.
            if (type == MessageType.SMS && msg_popbill.u_info.p_point < cList.Count * msg_popbill.u_info.p_sms)
            {
                MessageBox.Show("SMS발송 포인트가 부족합니다. 충전후 발송하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (type == MessageType.LMS && msg_popbill.u_info.p_point < cList.Count * msg_popbill.u_info.p_lms)
            {
                MessageBox.Show("LMS발송 포인트가 부족합니다. 충전후 발송하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (type == MessageType.MMS && msg_popbill.u_info.p_point < cList.Count * msg_popbill.u_info.p_mms)
            {
                MessageBox.Show("MMS발송 포인트가 부족합니다. 충전후 발송하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            //1000건 단위로 분할
            int batchCount = Convert.ToInt32(Math.Ceiling(cList.Count / 1000d));
            List<Popbill.Message.Message>[] cListArray = new List<Popbill.Message.Message>[batchCount];
            for (int i = 0; i < cListArray.Length; i++)
            {
                cListArray[i] = new List<Popbill.Message.Message>();
            }

            int batchIndex = 0;
            int batchEnd = 1000;
            // batchEnd moves up by 1,000 each time i reaches it: index 1000 goes into batch 1 and
            // index 2000 into batch 2.
            for (int i = 0; i < cList.Count; i++)
            {
                if (i >= batchEnd)
                {
                    batchEnd += 1000;
                    batchIndex++;
                }
                cListArray[batchIndex].Add(cList[i]);
            }

            //예약건.
            try
            {
                switch (type.Value)
                {
                    case MessageType.SMS:
                        // A single recipient uses the one-message call with the number, name and
                        // content.
                        if (cList.Count == 1)
                        {
                            outString = "";
                            outString = msg_popbill.SendSMS(sendNumber, cList[0].receiveNum, cList[0].receiveName, cList[0].content, sendDate, "", IsAd);
                            App.dbCmdHelper.f_message_list_insert(outString, "sms", IsAd, sendDate, sendNumber, "", contents, 1, null);
                        }
                        else if (!isMulti)
                        {
                            // The shared body is read before the loop because the loop blanks the
                            // content of every message, including cList[0]; reading it afterwards
                            // would give an empty string.
                            string myMeg = cList[0].content;
                            foreach (List<Popbill.Message.Message> subList in cListArray)
                            {
                                foreach (Popbill.Message.Message subMsg in subList)
                                {
                                    // For a shared-text send only the receiver fields stay set on
                                    // each message; sender, subject and body go once per batch
                                    // call.
                                    subMsg.sendNum = "";
                                    subMsg.subject = "";
                                    subMsg.content = "";
                                }

                                outString = "";
                                outString = msg_popbill.SendSMS(sendNumber, myMeg, subList, sendDate, "", IsAd);
                                // Each batch is logged with the string the send call returned and
                                // with the count for that batch, so one send can leave several log
                                // rows.
                                App.dbCmdHelper.f_message_list_insert(outString, "sms", IsAd, sendDate, sendNumber, "", contents, subList.Count, null);
                            }
                        }
                        else
                        {
                            foreach (List<Popbill.Message.Message> subList in cListArray)
                            {
                                outString = "";
                                // Per-recipient batches send each message with its own content;
                                // the log still stores the body before placeholders were filled.
                                outString = msg_popbill.SendSMS(subList, sendDate, "", IsAd);
                                App.dbCmdHelper.f_message_list_insert(outString, "sms", IsAd, sendDate, sendNumber, "", contents, subList.Count, null);
                            }
                        }
                        break;

                    case MessageType.LMS:
                        if (cList.Count == 1)
                        {
                            outString = "";
                            outString = msg_popbill.SendLMS(sendNumber, cList[0].receiveNum, cList[0].receiveName, cList[0].subject, cList[0].content, sendDate, "", IsAd);
                            App.dbCmdHelper.f_message_list_insert(outString, "lms", IsAd, sendDate, sendNumber, title, contents, 1, null);
                        }
                        else if (!isMulti)
                        {
                            // Subject and body are read from the first message before the loop
                            // blanks them, for the same reason as the SMS branch.
                            string myMeg = cListArray[0][0].subject;
                            string myBody = cListArray[0][0].content;

                            foreach (List<Popbill.Message.Message> subList in cListArray)
                            {
                                foreach (Popbill.Message.Message subMsg in subList)
                                {
                                    subMsg.sendNum = "";
                                    subMsg.subject = "";
                                    subMsg.content = "";
                                }

                                outString = "";
                                outString = msg_popbill.SendLMS(sendNumber, myMeg, myBody, subList, sendDate, "", IsAd);
                                App.dbCmdHelper.f_message_list_insert(outString, "lms", IsAd, sendDate, sendNumber, title, contents, subList.Count, null);
                            }
                        }
                        else
                        {
                            foreach (List<Popbill.Message.Message> subList in cListArray)
                            {
                                outString = "";
                                outString = msg_popbill.SendLMS(subList, sendDate, "", IsAd);
                                App.dbCmdHelper.f_message_list_insert(outString, "lms", IsAd, sendDate, sendNumber, title, contents, subList.Count, null);
                            }
                        }
                        break;

                    case MessageType.MMS:
                        if (cList.Count == 1)
                        {
                            outString = "";
                            // The MMS calls also pass the temp JPEG path, and the same path is
                            // saved with each log row.
                            outString = msg_popbill.SendMMS(sendNumber, cList[0].receiveNum, cList[0].receiveName, cList[0].subject, cList[0].content, file, sendDate, "", IsAd);
                            App.dbCmdHelper.f_message_list_insert(outString, "mms", IsAd, sendDate, sendNumber, title, contents, 1, file);
                        }
                        else if (!isMulti)
                        {
                            string myMeg = cListArray[0][0].subject;
                            string myBody = cListArray[0][0].content;
                            foreach (List<Popbill.Message.Message> subList in cListArray)
                            {
                                foreach (Popbill.Message.Message subMsg in subList)
                                {
                                    subMsg.sendNum = "";
                                    subMsg.subject = "";
                                    subMsg.content = "";
                                }

                                outString = "";
                                outString = msg_popbill.SendMMS(sendNumber, myMeg, myBody, subList, file, sendDate, "", IsAd);
                                App.dbCmdHelper.f_message_list_insert(outString, "mms", IsAd, sendDate, sendNumber, title, contents, subList.Count, file);
                            }
                        }
                        else
                        {
                            foreach (List<Popbill.Message.Message> subList in cListArray)
                            {
                                outString = "";
                                outString = msg_popbill.SendMMS(subList, file, sendDate, "", IsAd);
                                App.dbCmdHelper.f_message_list_insert(outString, "mms", IsAd, sendDate, sendNumber, title, contents, subList.Count, file);
                            }
                        }
                        break;

                    default:
                        return;
                }
            }
            catch (Exception exSend)
            {
                MessageBox.Show("메시지 발송중 에러가 발생하였습니다.\n" + exSend.Message, "[에러]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Calling the refresh handler re-runs Page_Initialized, which resets the form and
            // reloads the recipient and reserved lists, including the batches just logged.
            this.button_Default_Reflash_Click(null, null);
            if (sendDate == null)
            {
                MessageBox.Show("발송이 완료 되었습니다.");
            }
            else
            {
                MessageBox.Show("예약발송이 접수완료 되었습니다.");
            }
        }

        #endregion

        /// <summary>
        /// Shows the 080 unsubscribe notice as a modal dialog.
        /// </summary>
        private void button_Notice_080Service_Click(object sender, RoutedEventArgs e)
        {
            PopMessage_Notice_080Service_01 win = new PopMessage_Notice_080Service_01();
            win.ShowDialog();
        }

        /// <summary>
        /// Ticking the advertisement box first shows the 080 notice. It then runs the key-up
        /// handler with null event args to add the markers and recount bytes. That handler never
        /// reads its event args.
        /// </summary>
        private void checkBox_msg_IsNotice_Checked(object sender, RoutedEventArgs e)
        {
            //080 수신거부 팝업
            PopMessage_Notice_080Service_01 win = new PopMessage_Notice_080Service_01();
            win.ShowDialog();

            //광고메시지 포함여부 확인
            this.TextEdit_PreviewKeyUp(this.textEdit_msg_contents, null);
        }

        /// <summary>
        /// After clearing the title and body, the key-up handler runs again to reset the byte
        /// counter, and to add the advertisement markers again if that box is ticked.
        /// </summary>
        private void button_msg_ReWrite_Click(object sender, RoutedEventArgs e)
        {
            this.textEdit_msg_title.Text = "";
            this.textEdit_msg_contents.Text = "";

            this.TextEdit_PreviewKeyUp(this.textEdit_msg_contents, null);
        }

        /// <summary>
        /// 메시지 작성 내용 입력시 byte수 변경
        /// </summary>
        private void TextEdit_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // With the advertisement box ticked, "(광고)" is put in front and "무료거부 080" added at
            // the end whenever they are missing, so removing them by hand does not last.
            if (checkBox_msg_IsNotice.IsChecked == true)
            {
                if (!this.textEdit_msg_contents.Text.ToString().Contains("(광고)"))
                {
                    this.textEdit_msg_contents.Text = "(광고)\n" + this.textEdit_msg_contents.Text;
                }

                if (!this.textEdit_msg_contents.Text.ToString().Contains("무료거부"))
                {
                    this.textEdit_msg_contents.Text = this.textEdit_msg_contents.Text + "\n무료거부 080";
                }
            }

            Encoding encoding = Encoding.GetEncoding(949);
            // Apostrophes are doubled before counting, so each one counts twice: "It's" counts as
            // 5 bytes.
            int byteCount = encoding.GetByteCount(this.textEdit_msg_contents.Text.Replace("'", "''"));
            int maxByteCount = 0;
            int smsByte = 90;
            int maxByte = 2000;

            // MMS always allows 2,000 bytes. Otherwise the type follows the length: 45 Hangul
            // characters (90 bytes) stays SMS, while 46 (92 bytes) switches to LMS.
            if (radioButton_msgType_mms.IsChecked == true)
            {
                maxByteCount = maxByte;
            }
            else if (byteCount > smsByte)
            {
                radioButton_msgType_lms.IsChecked = true;
                maxByteCount = maxByte;
            }
            else
            {
                radioButton_msgType_sms.IsChecked = true;
                maxByteCount = smsByte;
            }

            // Truncation can only happen above 2,000 bytes, because the SMS branch is only chosen
            // at 90 bytes or fewer. The first 2,000 code-page-949 bytes are converted back to text
            // and the caret moves to the end.
            if (byteCount > maxByteCount)
            {
                byte[] bytes = encoding.GetBytes(textEdit_msg_contents.Text.Replace("'", "''"));
                string maxSMSstring = Encoding.UTF8.GetString(Encoding.Convert(Encoding.GetEncoding(949), Encoding.UTF8, bytes, 0, maxByteCount));
                this.textEdit_msg_contents.Text = maxSMSstring;
                this.textEdit_msg_contents.SelectionStart = this.textEdit_msg_contents.Text.Length;
            }

            this.textBlock_msg_input_Byte.Text = encoding.GetByteCount(this.textEdit_msg_contents.Text.Replace("'", "''")).ToString("#,##0");
        }

        /// <summary>
        /// 메시지 타입별 이벤트
        /// </summary>
        private void radioButton_msgType_Checked(object sender, RoutedEventArgs e)
        {
            var parem = ((RadioButton)sender);
            if (parem.CommandParameter == null) { return; }

            switch (parem.CommandParameter.ToString())
            {
                case "s": //SMS
                    this.textEdit_msg_title.Visibility = Visibility.Collapsed;
                    this.imageEdit_msg_attImg.Visibility = Visibility.Collapsed;
                    this.textBlock_msg_Max_input_Byte.Text = "90";
                    break;

                case "l": //LMS
                    this.textEdit_msg_title.Visibility = Visibility.Visible;
                    this.imageEdit_msg_attImg.Visibility = Visibility.Collapsed;
                    this.textBlock_msg_Max_input_Byte.Text = "2000";
                    break;

                case "m": //MMS
                    this.textEdit_msg_title.Visibility = Visibility.Visible;
                    this.imageEdit_msg_attImg.Visibility = Visibility.Visible;
                    this.textBlock_msg_Max_input_Byte.Text = "2000";
                    break;
            }
        }

        /// <summary>
        /// Runs the send. Any exception that escapes f_sending_message is shown here, and the page
        /// is set enabled afterwards.
        /// </summary>
        private void button_msg_Sending_Click(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = true;
            this.Dispatcher.Invoke(new ThreadStart(delegate
                                                       {
                                                       }),
                                   System.Windows.Threading.DispatcherPriority.Normal, null);
            try
            {
                f_sending_message();
            }
            catch (Exception exSend)
            {
                MessageBox.Show(exSend.Message, "[에러]", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                this.IsEnabled = true;
                // The empty delegate goes through the dispatcher at SystemIdle priority.
                this.Dispatcher.Invoke(new ThreadStart(delegate
                                                           {
                                                           }),
                                       System.Windows.Threading.DispatcherPriority.SystemIdle, null);
            }
        }

        /// <summary>
        /// Runs the cancel through the dispatcher: it waits one second on the thread that runs the
        /// delegate, cancels, and reloads the reserved list only when the cancel returns true.
        /// </summary>
        private void button_Message_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = true;
            this.Dispatcher.Invoke(new ThreadStart(delegate
                                                       {
                                                           Thread.Sleep(1000);
                                                           try
                                                           {
                                                               bool isComplete = mUsr_Cancel_RecipientList();
                                                               if (isComplete)
                                                               {
                                                                   mUsr_Select_RecipientList();
                                                               }
                                                           }
                                                           catch (Exception exSend)
                                                           {
                                                               MessageBox.Show(exSend.Message, "[에러]", MessageBoxButton.OK, MessageBoxImage.Hand);
                                                           }
                                                           finally
                                                           {
                                                               this.IsEnabled = true;
                                                           }
                                                       }),
                                   System.Windows.Threading.DispatcherPriority.Normal, null);
        }

        /// <summary>
        /// Toggles the CHK column of every row in the reserved-message grid. The flag starts at
        /// false when null, and when the recipient table is empty it is reset to false, so that
        /// click checks all rows.
        /// </summary>
        private void button_SendList_grid_Check_Click(object sender, RoutedEventArgs e)
        {
            if (this.bol_grid_SendList_Check_All == null)
            {
                this.bol_grid_SendList_Check_All = false;
            }

            if (sender == null)
            {
                return;
            }

            if (this.dtRecipient.Rows.Count < 1)
            {
                this.bol_grid_SendList_Check_All = false;
            }

            this.bol_grid_SendList_Check_All = !this.bol_grid_SendList_Check_All;

            if (this.bol_grid_SendList_Check_All == true)
            {
                foreach (DataRowView iRow in this.dtSendMessage.DefaultView)
                {
                    ((System.Data.DataRowView)iRow).Row["CHK"] = true; //GridTable의 값을 True로 변경
                }
            }
            else
            {
                foreach (DataRowView iRow in this.dtSendMessage.DefaultView)
                {
                    ((System.Data.DataRowView)iRow).Row["CHK"] = false; //GridTable의 값을 False로 변경
                }
            }
        }

        /// <summary>
        /// Refreshing re-runs the full initialisation: the form is reset, and sender numbers,
        /// recipients and reserved messages are reloaded.
        /// </summary>
        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            Page_Initialized();
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closing goes through the main page, which owns the message pages.
            pageMain.f_close_Main_Message();
        }

        private void button_Default_ExcelOut_Click(object sender, RoutedEventArgs e)
        {            
        }

        // 대체문자 추가
        private void Button_ReplaceObj_Click(object sender, RoutedEventArgs e)
        {
            // Inserts the button's CommandParameter at the caret and moves the caret to the end of
            // it: with the caret at 5, inserting "{이름}" (4 characters) puts it at 9.
            var repStr = ((Button)sender).CommandParameter.ToString().Trim().ToString();
            int oldIdx = textEdit_msg_contents.CaretIndex;
            textEdit_msg_contents.Text = textEdit_msg_contents.Text.Insert(oldIdx, repStr);
            textEdit_msg_contents.CaretIndex = oldIdx + repStr.Length;
            textEdit_msg_contents.Focus();
        }
    }
}
