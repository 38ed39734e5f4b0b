/*
 * Builds and sends SMS, LMS or MMS messages to church members through the message client held by
 * PageMessage_Main. A member search fills the CHRIST_MEMBER table, and MessageList_Insert copies
 * its checked rows into the MSG_RECIPIENT table after asking about refused, missing, short and
 * duplicate numbers. f_sending_message turns each recipient row into one message, fills in the
 * {교회명}, {이름}, {직분} and {소속} tokens, checks points, splits the list into batches of 1,000, and
 * logs each send through App.dbCmdHelper. Page_Initialized must run first because it creates the
 * tables the handlers share, and a successful send runs it again to reset the page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using ChurchManager.Library;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Popbill.Message;

namespace ChurchManager.ViewWindow.Message
{
    /// <summary>
    /// PageMessage_Sender.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageMessage_Sender : Page
    {
        /// <summary>
        /// Looked up from the App class collection in the constructor. It supplies the message
        /// client, the link-user state, the cached sender-number table and navigation to the
        /// settings pages, so every send path depends on it.
        /// </summary>
        PageMessage_Main pageMain = null;
        /// <summary>
        /// Both client references are read from pageMain's fields when the page is built. Balance
        /// and unit-cost lookups in f_sending_message go through msg_popbill, and the registration
        /// check reads msg_linkUser.
        /// </summary>
        ChurchManager.Message.Message_Popbill msg_popbill = null;
        ChurchManager.Message.Message_Popbill_LinkUser msg_linkUser = null;

        /// <summary>
        /// Replaced by a new instance on every Page_Initialized. dsBranovanCode is set to the same
        /// instance, so both names reach the same tables.
        /// </summary>
        DsBRANOVAN dsBranovan;
        DsBRANOVAN dsBranovanCode;
        /// <summary>
        /// The search filter is cleared with Data_Clear_ALL before each search, so criteria from an
        /// earlier search never carry into the next one.
        /// </summary>
        ChristListSearchKey cm_List_Filter;

        private DataTable dtCode;
        private DataTable dtCodeDefine;

        /// <summary>
        /// dtChrist holds search results bound to christList_GridControl, and its CM_GRID_CHECKED
        /// column marks the rows MessageList_Insert copies. dtRecipient is bound to
        /// resiveList_GridControl, and each of its rows becomes one outgoing message.
        /// </summary>
        System.Data.DataTable dtChrist;
        System.Data.DataTable dtRecipient;

        /// <summary>
        /// Tri-state select-all flags. They stay null until a toggle handler first runs, and each
        /// handler turns null into a definite value before flipping it.
        /// </summary>
        bool? bol_grid_Check_All = null;
        bool? bol_grid_Reserv_Check_All = null;

        public PageMessage_Sender()
        {
            InitializeComponent();
            // Registers this instance under its type name so other pages can reach it.
            // Page_Unloaded puts null back under the same key.
            App._Contents_Set_ClassCollection(this.GetType().Name, this);

            // PageMessage_Main must already be registered. If it is not, the as cast gives null
            // and reading msg_popBill on the next line throws before any initialisation runs.
            pageMain = App._Contents_Get_ClassCollection("PageMessage_Main") as PageMessage_Main;
            msg_popbill = pageMain.msg_popBill;
            msg_linkUser = pageMain.msg_LinkUser;

            Page_Initialized();
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            App._Contents_Set_ClassCollection(this.GetType().Name, null);
        }

        private void Page_Initialized()
        {
            // The page stays disabled while the sender numbers are fetched and the tables are
            // rebuilt, so no handler can run against half-built state. The finally block enables
            // it again even when initialisation throws.
            this.IsEnabled = false;

            // Invoking an empty delegate at Normal priority pushes a nested dispatcher frame until
            // that operation runs, so queued work ahead of it is processed before the slow
            // initialisation starts.
            this.Dispatcher.Invoke(new Action(delegate {}), System.Windows.Threading.DispatcherPriority.Normal);
            try
            {
                f_class_Collection_Init();
                f_Class_Initialized();
            }
            catch (Exception ex)
            {
                // Any failure, including a failed sender-number fetch, is reported here. The code
                // then goes on to enable the page and select MMS.
                System.Windows.MessageBox.Show("초기화중 에러가 발생하였습니다.\n인터넷을 확인하여 주세요.\n\n" + ex.Message, "[ERROR]", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally
            {
                this.IsEnabled = true;
                this.Dispatcher.Invoke(new Action(delegate {}), System.Windows.Threading.DispatcherPriority.Normal);
            }

            // Runs after f_Class_Initialized has picked SMS and even after a caught exception, so
            // the page ends every initialisation with the MMS radio button checked.
            radioButton_msgType_mms.IsChecked = true;
        }

        private void f_Class_Initialized()
        {
            // Resets every input to its starting state. A refresh after a send therefore also
            // clears the title, body, attached image, notice flag and reservation date.
            radioButton_msgType_sms.IsChecked = true;
            radioButton_msg_Time_Now.IsChecked = true;
            checkBox_msg_IsNotice.IsChecked = false;

            radioButton_recive_agree_in.IsChecked = false;
            radioButton_recive_agree_out.IsChecked = true;

            this.textBlock_christSearch_count.Text = "(0)";
            this.textBlock_christ_add_count.Text = "(0)";

            this.dateEdit_msg_send_date.DateTime = DateTime.Now;

            this.imageEdit_msg_attImg.Source = null;
            this.textEdit_msg_title.Text = "";
            this.textEdit_msg_contents.Text = "";
            this.textBlock_msg_input_Byte.Text = "0";
        }

        private void f_class_Collection_Init()
        {
            // Sender numbers are fetched from the service only while the table cached on pageMain
            // is empty. Later refreshes reuse the cached rows, so the service is not called again.
            if (pageMain.msg_sendNum_DT.Rows.Count < 1)
            {
                pageMain.msg_sendNum_DT = msg_popbill.GetSenderNumberList_DataTable();
            }
            this.comboBoxEdit_SendNumber.ItemsSource = pageMain.msg_sendNum_DT.DefaultView;
            // With two or more numbers, the row whose second column is true is preselected. The
            // loop does not stop at a match, so if several rows are true the last one wins.
            if (pageMain.msg_sendNum_DT.Rows.Count > 1)
            {
                foreach (DataRowView drv in pageMain.msg_sendNum_DT.DefaultView)
                {
                    if (((bool?)drv[1]) == true)
                    {
                        this.comboBoxEdit_SendNumber.SelectedItem = drv;
                    }
                }
            }
            // Falls back to the first row, for example when exactly one number exists and the loop
            // above was skipped, or when no row was marked.
            if (this.comboBoxEdit_SendNumber.SelectedIndex < 0)
            {
                this.comboBoxEdit_SendNumber.SelectedIndex = 0;
            }

            // Hour and minute choices come from the shared App system dataset. SelectedValue from
            // these combos is parsed with Int32.Parse when a reserved time is built.
            this.comboBox_msg_send_hh.ItemsSource = App.dsBranovanSys.Tables["EX_UTIL_HH"].DefaultView;
            this.comboBox_msg_send_mm.ItemsSource = App.dsBranovanSys.Tables["EX_UTIL_MM"].DefaultView;

            this.comboBox_msg_send_hh.SelectedIndex = 13;
            this.comboBox_msg_send_mm.SelectedIndex = 0;

            cm_List_Filter = new ChristListSearchKey();
            cm_List_Filter.Data_Clear_ALL();

            // A fresh DsBRANOVAN is built on every initialisation, so a refresh also drops the search
            // results and the whole recipient list.
            dsBranovan = new DsBRANOVAN();
            // dsBranovanCode is the same object as dsBranovan, so dtCode and dtCodeDefine come
            // from the dataset that was just created.
            dsBranovanCode = dsBranovan;

            //====================================================COLLECTION
            dtCode = dsBranovanCode.Tables["CHRIST_CODE"];
            dtCodeDefine = dsBranovanCode.Tables["CHRIST_CODE_DEFINE"];
            dtChrist = dsBranovan.Tables["CHRIST_MEMBER"];
            dtRecipient = dsBranovan.Tables["MSG_RECIPIENT"];
            //====================================================DATACLEAR
            dtCode.Clear();
            dtCodeDefine.Clear();
            dtChrist.Clear();
            dtRecipient.Clear();

            // The grids are bound to the DefaultView of the new tables. Every refresh rebinds
            // them, because the old tables belonged to the previous dataset.
            this.christList_GridControl.ItemsSource = dtChrist.DefaultView;
            this.resiveList_GridControl.ItemsSource = dtRecipient.DefaultView;
        }

        #region 성도명단 선택 체크

        /// <summary>
        /// Select-all toggle for search results. After a search the flag is true, so the first
        /// click flips it to false and unchecks every row, and the next click checks them all
        /// again. On an empty table the flag is forced to true, so the flip leaves it false.
        /// </summary>
        private void button_grid_Check_Click(object sender, RoutedEventArgs e)
        {
            if ((this.bol_grid_Check_All == null))
            {
                bol_grid_Check_All = true;
            }
            // A null sender only settles the flag and returns without touching any row.
            if (sender == null)
            {
                return;
            }
            if (this.dtChrist.Rows.Count < 1)
            {
                bol_grid_Check_All = true;
            }
            this.bol_grid_Check_All = ! this.bol_grid_Check_All;

            if (this.bol_grid_Check_All == true)
            {
                foreach (DataRowView drv in this.dtChrist.DefaultView)
                {
                    drv.Row["CM_GRID_CHECKED"] = true;
                }
            }
            else
            {
                foreach (DataRowView drv in this.dtChrist.DefaultView)
                {
                    drv.Row["CM_GRID_CHECKED"] = false;
                }
            }
        }

        #endregion

        #region 성도목록 검색

        /// <summary>
        /// Only the Return key starts a search. The call uses the search button as sender and
        /// passes null event args.
        /// </summary>
        private void textBox_ChirstList_Filter_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }
            this.button_Christinfo_Search_Click(button_Christinfo_Search, null);
        }

        private void button_Christinfo_Search_Click(object sender, RoutedEventArgs e)
        {
            mUsr_Select_Christian();
            // The count is shown with grouping, so 1234 rows show as "(1,234)".
            this.textBlock_christSearch_count.Text = "(" + this.dtChrist.Rows.Count.ToString("#,##0") + ")";
        }

        /// <summary>
        /// 성도 검색
        /// </summary>
        private void mUsr_Select_Christian()
        {
            // Set to true because every row returned by the search is checked by the loop at the
            // end of this method, which keeps the toggle in step with the grid.
            bol_grid_Check_All = true;

            dtChrist.Clear();
            this.textBlock_christSearch_count.Text = "(0)";

            try
            {
                cm_List_Filter.Data_Clear_ALL();

                // Apostrophes are removed before the check and the assignment. Text made only of
                // spaces and quotes leaves ar_VarietySearch in its cleared state.
                if (!string.IsNullOrWhiteSpace(textBox_ChirstList_Filter.Text.Trim().Replace("'","")))
                {
                    cm_List_Filter.ar_VarietySearch = textBox_ChirstList_Filter.Text.Trim().Replace("'", "");
                }

                // The first agreement option leaves bol_msg_AgreeReceive null. The second sets it
                // to true. If neither is checked, it stays as Data_Clear_ALL left it.
                if (this.radioButton_recive_agree_in.IsChecked == true)
                {
                    cm_List_Filter.bol_msg_AgreeReceive = null;
                }
                else if (this.radioButton_recive_agree_out.IsChecked == true)
                {
                    cm_List_Filter.bol_msg_AgreeReceive = true;
                }

                //--------------------------------------------------------- 검색을 요청한다.
                App.dbCmdHelper.fChristMemberSelect(dsBranovan,
                                         ChristMemberFilter.DetailFilter,
                                         null,
                                         false,
                                         false,
                                         0,
                                         0,
                                         null,
                                         null,
                                         cm_List_Filter);

            }
            catch (Exception ex)
            {
                // The error is shown, and the checking loop below still runs over whatever rows
                // dtChrist holds.
                MessageBox.Show(ex.Message + "\n" + (ex.InnerException != null ? ex.InnerException.Message : ""));
            }

            // Marks every row as checked, so pressing the add button right after a search copies
            // all results unless the user unchecks some.
            foreach (DataRowView drv in this.dtChrist.DefaultView)
            {
                drv.Row["CM_GRID_CHECKED"] = true;
            }
        }
        #endregion

        #region 메시지 발송

        /// <summary>
        /// Runs a chain of checks in order: registration, sender number, ad markers, body length,
        /// reservation time, recipients, attachment and points. Each failed check shows a message
        /// and returns before anything is sent, so nothing is sent or logged until every check has
        /// passed.
        /// </summary>
        private void f_sending_message()
        {
            String resStr = "";

            #region [발송 가능여부 체크]
            // An unregistered user may jump to the settings item "set2". Either way the send
            // stops.
            if (!msg_linkUser.Is_Registed)
            {
                resStr = "서비스 가입 이후 사용하실수 있습니다.\n[환경설정]에서 가입후 이용하여 주세요.\n서비스 가입 화면으로 이동하시겠습니까?";
                if (System.Windows.MessageBoxResult.Yes == System.Windows.MessageBox.Show(resStr, "[경고]", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No))
                {
                    pageMain.f_select_NavBarItem_select("set2");
                }
                return;
            }
            #endregion

            #region [발신번호 체크]
            String sendNumber = "";
            if (this.comboBoxEdit_SendNumber.SelectedItem != null)
            {
                DataRowView drv = this.comboBoxEdit_SendNumber.SelectedItem as DataRowView;

                if (!string.IsNullOrWhiteSpace(drv["number"].ToString()))
                {
                    sendNumber = drv["number"].ToString();
                }
            }

            // A sender number shorter than 6 characters counts as missing. In that case the user
            // is offered the "set1" settings item.
            if (string.IsNullOrWhiteSpace(sendNumber) || sendNumber.Length < 6)
            {
                resStr = "발신번호를 확인하여 주세요.\n[발신번호 설정]에서 등록후 이용하여 주세요.\n발신번호 설정 화면으로 이동하시겠습니까?";
                if (System.Windows.MessageBoxResult.Yes == System.Windows.MessageBox.Show(resStr, "[경고]", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No))
                {
                    pageMain.f_select_NavBarItem_select("set1");
                }
                return;

            }
            #endregion

            #region [메세지 옵션 보관 LOOP]

            bool? msgIsAD = false;

            // For an ad message the body is expected to contain "(광고)" and "080". Each missing
            // marker needs a Yes from the user to go on. msgIsAD is always true or false here, so
            // the later (bool) casts cannot fail.
            if (checkBox_msg_IsNotice.IsChecked == true)
            {
                msgIsAD = true;
                if (! this.textEdit_msg_contents.Text.ToString().Contains("(광고)") && MessageBoxResult.No == MessageBox.Show("광고메시지는 (광고) 표시 필수입니다. 그대로 발숭 하시겠습니까?", "[경고]", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No))
                {
                    return;
                }
                if (!this.textEdit_msg_contents.Text.ToString().Contains("080") && MessageBoxResult.No == MessageBox.Show("광고메시지는 (080 수신거부) 표시 필수입니다. 그대로 발숭 하시겠습니까?", "[경고]", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No))
                {
                    return;
                }
            }
            #endregion

            // A body of 0 or 1 characters stops the send. The check uses the raw text, before any
            // trimming.
            if (this.textEdit_msg_contents.Text.Length < 2)
            {
                MessageBox.Show("메시지 내용을 입력하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            #region [입력값 체크]
            // 예약 날자/시간

            DateTime? ret_dtime = null;
            // Only a reserved send builds ret_dtime. For an immediate send it stays null, and the
            // send calls and the final message treat null as "send now".
            if (this.radioButton_msg_Time_Reserv.IsChecked == true)
            {
                if (this.dateEdit_msg_send_date.EditValue == null)
                {
                    MessageBox.Show("예약 날자가 잘못되었습니다. 확인후 다시 시도하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                if (this.comboBox_msg_send_hh.SelectedValue == null)
                {
                    MessageBox.Show("예약 시간이 잘못되었습니다. 확인후 다시 시도하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                if (this.comboBox_msg_send_mm.SelectedValue == null)
                {
                    MessageBox.Show("예약 분이 잘못되었습니다. 확인후 다시 시도하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                DateTime tmpdtime = (DateTime)this.dateEdit_msg_send_date.EditValue;
                string tmpHour = this.comboBox_msg_send_hh.SelectedValue.ToString();
                string tmpMin = this.comboBox_msg_send_mm.SelectedValue.ToString();

                try
                {
                    // Combines the date part of the date editor with the chosen hour and minute,
                    // with seconds set to 0. A parse failure or an invalid hour or minute lands in
                    // the catch and is reported as a bad date.
                    ret_dtime = new DateTime(tmpdtime.Year, tmpdtime.Month, tmpdtime.Day, Int32.Parse(tmpHour), Int32.Parse(tmpMin), 0);
                }
                catch
                {
                    MessageBox.Show("예약 날자가 잘못되었습니다. 확인후 다시 시도하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                // The reserved time must be at least 15 minutes after now. For example, at 10:00 a
                // choice of 10:14 is refused and 10:15 is accepted.
                if (ret_dtime < DateTime.Now.AddMinutes(15))
                {
                    MessageBox.Show("예약시간은 현재시간보다 15분 이후 이어야 합니다.\n 또한 발송 15분 이전에는 취소 하실수 없습니다.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }
            #endregion

            #region [메시지 원본 정상배열]
            // The title is fully trimmed, but the body only loses trailing whitespace, so leading
            // blank lines or spaces in the body are sent.
            String msgTitle = this.textEdit_msg_title.Text.Trim();
            String msgContent = this.textEdit_msg_contents.Text.TrimEnd();
            String msgFileUrlID = "";

            #endregion

            #region [수신목록 Insert]

            List<Popbill.Message.Message> msg_List = new List<Popbill.Message.Message>();
            foreach (DataRowView drv in this.dtRecipient.DefaultView)
            {
                // Keeps only the digits of the stored display number, so "12-345-678" becomes
                // "12345678". This digits-only form is what each message is sent to.
                string recivenum = Regex.Replace(drv["MR_HP_NO"].ToString().Trim(), @"\D", "");
                // Fewer than 6 digits, or none, asks the user whether to go on. A Yes still adds
                // the message with that short or empty number, and a No stops the whole send.
                if (string.IsNullOrWhiteSpace(recivenum) || recivenum.Length < 6)
                {
                    string strRecivenum = (drv["MR_HP_NO"] == null || drv["MR_HP_NO"] == DBNull.Value || string.IsNullOrWhiteSpace(drv["MR_HP_NO"].ToString())) ? "" : drv["MR_HP_NO"].ToString();
                    string strName = (drv["MR_CM_NAME"] == null || drv["MR_CM_NAME"] == DBNull.Value || string.IsNullOrWhiteSpace(drv["MR_CM_NAME"].ToString())) ? "" : drv["MR_CM_NAME"].ToString();
                    string strCode = (drv["MR_CM_CODE"] == null || drv["MR_CM_CODE"] == DBNull.Value || string.IsNullOrWhiteSpace(drv["MR_CM_CODE"].ToString())) ? "" : drv["MR_CM_CODE"].ToString();
                    if (MessageBoxResult.No == MessageBox.Show(String.Format("수신번호가 없거나 잘못된 번호가 있습니다. 발송하시겠습니까?\n교번:{0} 성명:{1} 번호{2}",strCode, strName, strRecivenum), "[확인]", MessageBoxButton.YesNo))
                    {
                        return;
                    }
                }
                // One message per recipient row. The sender name and receive name are left empty,
                // and the subject is the same trimmed title for every message.
                Popbill.Message.Message tmpMsg = new Popbill.Message.Message();

                tmpMsg.sendNum = sendNumber;
                tmpMsg.senderName = "";
                tmpMsg.receiveNum = recivenum;
                tmpMsg.receiveName = "";
                tmpMsg.subject = msgTitle;

                string ret_Content = msgContent;
                string tmpName = "";
                string tmpDuty = "";
                string tmpDepart = "";

                // Missing name, duty or department values become empty strings, so their tokens
                // are replaced with nothing instead of being left in the text.
                if (drv["MR_CM_NAME"] != null && drv["MR_CM_NAME"] != DBNull.Value && !string.IsNullOrEmpty(drv["MR_CM_NAME"].ToString()))
                {
                    tmpName = drv["MR_CM_NAME"].ToString();
                }
                if (drv["MR_CM_DUTY"] != null && drv["MR_CM_DUTY"] != DBNull.Value && !string.IsNullOrEmpty(drv["MR_CM_DUTY"].ToString()))
                {
                    tmpDuty = drv["MR_CM_DUTY"].ToString();
                }
                if (drv["MR_CM_TYPE_SUB"] != null && drv["MR_CM_TYPE_SUB"] != DBNull.Value && !string.IsNullOrEmpty(drv["MR_CM_TYPE_SUB"].ToString()))
                {
                    tmpDepart = drv["MR_CM_TYPE_SUB"].ToString();
                }
                // Replaces tokens in this recipient's copy of the body only. msgContent keeps the
                // tokens and is what the log calls record.
                ret_Content = ret_Content.Replace("{교회명}", App.customerChurch.ToString().Trim());
                ret_Content = ret_Content.Replace("{이름}", tmpName);
                ret_Content = ret_Content.Replace("{직분}", tmpDuty);
                ret_Content = ret_Content.Replace("{소속}", tmpDepart);

                tmpMsg.content = ret_Content;
                msg_List.Add(tmpMsg);
            }
            // An empty recipient table gives an empty list, and the send stops here before any
            // attachment or points work.
            if (msg_List.Count < 1)
            {
                MessageBox.Show("수신자를 추가하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            #endregion

            #region [내용 치환 여부]

            // 내용에 변경치환이 있는가...
            bool isConReplace = false;
            // Any token in the body means each recipient may get different text, so the messages
            // must be sent with their own content rather than as one shared body.
            if (msgContent.Contains("{교회명}"))
            {
                isConReplace = true;
            }
            if (msgContent.Contains("{이름}"))
            {
                isConReplace = true;
            }
            if (msgContent.Contains("{직분}"))
            {
                isConReplace = true;
            }
            if (msgContent.Contains("{소속}"))
            {
                isConReplace = true;
            }

            // 단체 문자 발송분에 대한 검토...
            if (msg_List.Count > 1)
            {
                // For more than one message, compares subjects pair by pair until two differ.
                // Three messages with the same subject and no token leave isConReplace false,
                // which selects the shared-body send paths below.
                for (int i = 0; i < msg_List.Count; i++)
                {
                    if (isConReplace)
                    {
                        break;
                    }
                    for (int x = 0; x < msg_List.Count; x++)
                    {
                        if (i == x)
                            continue;

                        if (msg_List[i].subject != msg_List[x].subject)
                        {
                            isConReplace = true;
                            break;
                        }
                    }
                }
            }
            #endregion

            #region [메시지 타입]

            // 메시지 타입=
            Popbill.Message.MessageType? messageType = null;
            // The message type comes from the radio buttons, and SMS is the fallback. Only MMS
            // needs an attached image, and it refuses to go on without one.
            if (radioButton_msgType_mms.IsChecked == true)
            {
                messageType = Popbill.Message.MessageType.MMS;  // 메시지 타입= MMS

                // 이미지는 전송전에 미리 체크한다..
                if (!imageEdit_msg_attImg.HasImage)
                {
                    MessageBox.Show("첨부파일이 없습니다. 확인후 진행하여 주세요.", "[확인]", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                else
                {
                    // The attachment is written as JPEG to a fixed file name under
                    // App.StrImageUrl. FileMode.Create overwrites it on each MMS send. The same
                    // path goes to the send calls and the log.
                    string fileUrl = App.StrImageUrl + @"tmpImgMMS.JPG";
                    BitmapImage _img = (imageEdit_msg_attImg.Source as BitmapImage);

                    JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(_img));
                    try
                    {
                        // Size is measured on the image's source stream in whole kilobytes using
                        // integer division. 307,200 bytes gives 300 and passes, while 308,224
                        // bytes gives 301 and is refused. The thrown text is reported by the catch
                        // below, which stops the send.
                        if (((_img.StreamSource.Length / 1024L) > 300L))
                        {
                            throw new Exception("첨부파일 용량을 0.3MByte 이하로 선택하여 주세요.(최대 0.3Mbyte (300Kbyte))");
                        }
                        FileStream _fs = new FileStream(fileUrl, FileMode.Create);
                        encoder.Save(_fs);
                        _fs.Close();

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("첨부파일 처리에 실패하였습니다. 확인후 진행하여 주세요.\n" + ex.Message, "[확인]", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                    // Set only after the file has been saved, so a failed save returns before
                    // msgFileUrlID is used.
                    msgFileUrlID = fileUrl;
                }
            }
            else if (radioButton_msgType_lms.IsChecked == true)
            {
                messageType = Popbill.Message.MessageType.LMS;  // 메시지 타입= LMS
            }
            else
            {
                messageType = Popbill.Message.MessageType.SMS;  // 메시지 타입= SMS
            }
            #endregion

            #region [메시지 발송]
            {
                // Balance and unit costs are refreshed right before the check, so the comparison
                // uses current values from the service.
                msg_popbill.Set_User_GetBalance();
                msg_popbill.Set_User_GetUnitCost();

                // The cost is the number of messages times the unit cost for the chosen type. For
                // example, 120 recipients at a unit cost of 20 need 2,400 points, and a balance of
                // 2,399 stops the send before any batch is sent.
                if (messageType == Popbill.Message.MessageType.SMS && msg_popbill.u_info.p_point < msg_List.Count * msg_popbill.u_info.p_sms)
                {
                    System.Windows.MessageBox.Show("SMS발송 포인트가 부족합니다. 충전후 발송하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                if (messageType == Popbill.Message.MessageType.LMS && msg_popbill.u_info.p_point < msg_List.Count * msg_popbill.u_info.p_lms)
                {
                    System.Windows.MessageBox.Show("LMS발송 포인트가 부족합니다. 충전후 발송하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                if (messageType == Popbill.Message.MessageType.MMS && msg_popbill.u_info.p_point < msg_List.Count * msg_popbill.u_info.p_mms)
                {
                    System.Windows.MessageBox.Show("MMS발송 포인트가 부족합니다. 충전후 발송하여 주세요.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                // Splits the list into batches of at most 1,000. For 2,345 messages gc is 3. The
                // loop moves to the next batch when i reaches 1000 and again at 2000, giving
                // batches of 1,000, 1,000 and 345. gc is at least 1 because the list is not empty
                // here.
                int gc = System.Convert.ToInt32(System.Math.Ceiling(msg_List.Count / 1000.0));

                var tmpList = new List<Popbill.Message.Message>[gc];
                for (int i = 0; i < tmpList.Length; i++)
                {
                    tmpList[i] = new List<Popbill.Message.Message>();
                }

                int n = 0;

                int meta = 1000;

                #region 메세지 분할
                for (int i = 0; i < msg_List.Count; i++)
                {
                    if (i >= meta)
                    {
                        meta += 1000;
                        n++;
                    }
                    tmpList[n].Add(msg_List[i]);
                }
                #endregion
                try
                {
                    string Receipt_Num = "";
                    switch (messageType)
                    {
                        #region SMS
                        case Popbill.Message.MessageType.SMS:
                    {
                        // A single recipient uses the one-message call and is logged with a count
                        // of 1. The subject is not passed, since SMS has no title.
                        if (msg_List.Count == 1)
                        {
                                    Receipt_Num = "";

                                    Receipt_Num = msg_popbill.SendSMS(sendNumber,
                                        msg_List[0].receiveNum,
                                        msg_List[0].receiveName,
                                        msg_List[0].content,
                                        ret_dtime,
                                        "",
                                        (bool)msgIsAD);

                                    // Logs the returned receipt number with the type, ad flag,
                                    // reservation time, sender, subject (empty for SMS), the body
                                    // with its tokens, the count and the attachment path (null for
                                    // SMS and LMS).
                                    App.dbCmdHelper.f_message_list_insert(Receipt_Num,
                                        "sms",
                                        (bool)msgIsAD,
                                        ret_dtime,
                                        sendNumber,
                                        "",
                                        msgContent,
                                        1,
                                        null);

                        }
                        else
                        {
                            // With no per-recipient differences, each batch goes out as one call
                            // that carries the shared body separately. The messages' own sendNum,
                            // subject and content are blanked, leaving their receive numbers.
                            if (!isConReplace)
                            {
                                // Read before the loop blanks the content fields. The blanking
                                // also empties tmpList[0][0], so reading it later would give an
                                // empty body.
                                string msgCon = tmpList[0][0].content;

                                foreach (var tmp in tmpList)
                                {
                                    foreach (var _msg in tmp)
                                    {
                                        _msg.sendNum = "";
                                        _msg.subject = "";
                                        _msg.content = "";
                                    }
                                    Receipt_Num = "";
                                    Receipt_Num = msg_popbill.SendSMS(sendNumber,
                                        msgCon, tmp, ret_dtime, "", (bool)msgIsAD);

                                    App.dbCmdHelper.f_message_list_insert(Receipt_Num,
                                        "sms",
                                        (bool)msgIsAD,
                                        ret_dtime,
                                        sendNumber,
                                        "",
                                        msgContent,
                                        tmp.Count,
                                        null);
                                }
                            }
                            else
                            {
                                // When bodies or subjects differ, each batch is sent with every
                                // message's own content. Each batch is logged with the body that
                                // still has its tokens and with the batch size.
                                foreach (var tmp in tmpList)
                                {
                                    {
                                        Receipt_Num = "";
                                        Receipt_Num = msg_popbill.SendSMS(tmp,
                                            ret_dtime,
                                            "",
                                            (bool)msgIsAD);

                                        App.dbCmdHelper.f_message_list_insert(Receipt_Num,
                                            "sms",
                                            (bool)msgIsAD,
                                            ret_dtime,
                                            sendNumber,
                                            "",
                                            msgContent,
                                            tmp.Count,
                                            null);
                                    }
                                }
                            }
                        }
                    }
                            break;
                        #endregion

                        #region LMS
                        case Popbill.Message.MessageType.LMS:
                            {
                        // LMS follows the same three paths as SMS, but passes the subject in each
                        // call and logs msgTitle instead of an empty subject.
                        if (msg_List.Count == 1)
                        {
                                Receipt_Num = "";
                                Receipt_Num = msg_popbill.SendLMS(sendNumber,
                                    msg_List[0].receiveNum , 
                                    msg_List[0].receiveName,
                                    msg_List[0].subject,
                                    msg_List[0].content,
                                    ret_dtime,
                                    "",
                                    (bool)msgIsAD);

                                App.dbCmdHelper.f_message_list_insert(Receipt_Num,
                                                "lms",
                                                (bool)msgIsAD,
                                                ret_dtime,
                                                sendNumber,
                                                msgTitle,
                                                msgContent,
                                                1,
                                                null);
                        }
                        else
                        {
                            if (!isConReplace)
                            {
                                // Subject and body are read before the loop blanks them, because
                                // the blanking also clears the first message, which they come
                                // from.
                                string tmpSubject = tmpList[0][0].subject;
                                string tmpContent = tmpList[0][0].content;

                                foreach (var tmp in tmpList)
                                {
                                    foreach (var _msg in tmp)
                                    {
                                        _msg.sendNum = "";
                                        _msg.subject = "";
                                        _msg.content = "";
                                    }
                                    Receipt_Num = "";
                                            Receipt_Num = msg_popbill.SendLMS(sendNumber, tmpSubject, tmpContent, tmp, ret_dtime, "", (bool)msgIsAD);
                                        
                                    App.dbCmdHelper.f_message_list_insert(Receipt_Num,
                                                "lms",
                                                (bool)msgIsAD,
                                                ret_dtime,
                                                sendNumber,
                                                msgTitle,
                                                msgContent,
                                                tmp.Count,
                                                null);
                                }
                            }
                            else
                            {
                                foreach (var tmp in tmpList)
                                {
                                    {
                                        Receipt_Num = "";
                                        Receipt_Num = msg_popbill.SendLMS(tmp, ret_dtime, "", (bool)msgIsAD);
                                        
                                        App.dbCmdHelper.f_message_list_insert(Receipt_Num,
                                                "lms",
                                                (bool)msgIsAD,
                                                ret_dtime,
                                                sendNumber,
                                                msgTitle,
                                                msgContent,
                                                tmp.Count,
                                                null);
                                    }
                                }
                            }
                        }
                            }
                            break;
                        #endregion

                        #region MMS
                        case Popbill.Message.MessageType.MMS:
                            {
                        // MMS follows the LMS paths, and adds the saved JPEG path to every send
                        // call and log entry.
                        if (msg_List.Count == 1)
                        {
                                Receipt_Num = "";
                                Receipt_Num = msg_popbill.SendMMS(sendNumber,
                                    msg_List[0].receiveNum,
                                    msg_List[0].receiveName,
                                    msg_List[0].subject,
                                    msg_List[0].content,
                                    msgFileUrlID,
                                    ret_dtime,
                                    "",
                                    (bool)msgIsAD);

                                App.dbCmdHelper.f_message_list_insert(Receipt_Num,
                                                "mms",
                                                (bool)msgIsAD,
                                                ret_dtime,
                                                sendNumber,
                                                msgTitle,
                                                msgContent,
                                                1,
                                                msgFileUrlID);
                        }
                        else
                        {
                            if (!isConReplace)
                            {
                                string tmpSubject = tmpList[0][0].subject;
                                string tmpContent = tmpList[0][0].content;

                                foreach (var tmp in tmpList)
                                {
                                    foreach (var _msg in tmp)
                                    {
                                        _msg.sendNum = "";
                                        _msg.subject = "";
                                        _msg.content = "";
                                    }
                                    Receipt_Num = "";
                                            Receipt_Num = msg_popbill.SendMMS(sendNumber,
                                                tmpSubject,
                                                tmpContent,
                                                tmp,
                                                msgFileUrlID,
                                                ret_dtime,
                                                "",
                                                (bool)msgIsAD); 
                                    App.dbCmdHelper.f_message_list_insert(Receipt_Num,
                                                "mms",
                                                (bool)msgIsAD,
                                                ret_dtime,
                                                sendNumber,
                                                msgTitle,
                                                msgContent,
                                                tmp.Count,
                                                msgFileUrlID);
                                }
                            }
                            else
                            {
                                foreach (var tmp in tmpList)
                                {
                                        Receipt_Num = "";
                                        Receipt_Num = msg_popbill.SendMMS(tmp, 
                                            msgFileUrlID,
                                            ret_dtime, 
                                            "",
                                            (bool)msgIsAD); 
                                    App.dbCmdHelper.f_message_list_insert(Receipt_Num,
                                                "mms",
                                                (bool)msgIsAD,
                                                ret_dtime,
                                                sendNumber,
                                                msgTitle,
                                                msgContent,
                                                tmp.Count,
                                                msgFileUrlID);
                                }
                            }
                        }
                    }
                            break;
                        #endregion

                        default:
                            System.Windows.MessageBox.Show("올바른 메시지 형식이 아닙니다.", "[오류]", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;

                    }
                }
                catch (Exception ex)
                {
                    // A failed send or log call ends the whole operation here. Batches sent before
                    // it stay sent and logged. Because this returns before the refresh, the
                    // recipients and text stay on the page.
                    MessageBox.Show("메시지 발송중 에러가 발생하였습니다.\n" + ex.Message, "[에러]", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            #endregion

            // Reached only after every batch has been sent. It rebuilds the page, which clears the
            // recipient list and the message inputs.
            button_Default_Reflash_Click(null, null);

            if (ret_dtime == null)
            {
                MessageBox.Show("발송이 완료 되었습니다.");
            }
            else
            {
                MessageBox.Show("예약발송이 접수완료 되었습니다.");
            }
        }

        /// <summary>
        /// Copies checked search rows into dtRecipient in two passes. The first pass only sets
        /// flags for refused, missing and short numbers. After at most one question per flag, the
        /// second pass applies the answers row by row, along with the duplicate checks.
        /// </summary>
        protected internal void MessageList_Insert(System.Data.DataTable argTable)
        {
            if ((argTable == null) || argTable.Rows.Count == 0)
            {
                return;
            }
            {
                bool not_bolHPTel = false;
                bool not_bolHPno = false;
                bool not_IsAGREE = false;

                System.Data.DataRow[] drv;

                // Only rows checked in the search grid are taken. With none checked, the method
                // returns before asking anything.
                drv = argTable.Select("CM_GRID_CHECKED = true");


                if (drv.Length < 1)
                {
                    return;
                }
                foreach (System.Data.DataRow tmpDRV in drv)
                {
                    #region 수신 체크

                    // A missing or DBNull CM_AGREE_SMS value is treated the same as false, so such
                    // rows count as refusing messages.
                    if (tmpDRV["CM_AGREE_SMS"] == null || tmpDRV["CM_AGREE_SMS"] == DBNull.Value || (bool)tmpDRV["CM_AGREE_SMS"] == false)
                    {
                        if (not_IsAGREE == false)
                        {
                            not_IsAGREE = true;
                        }
                    }

                    #endregion

                    #region 휴대폰 번호 체크

                    // The three number parts are joined with their dashes removed. The result is
                    // used only to decide whether the missing-number or short-number question is
                    // asked.
                    string strTelNo = (tmpDRV["CM_HP_NO_F"] == null || tmpDRV["CM_HP_NO_F"] == DBNull.Value ? "" : tmpDRV["CM_HP_NO_F"].ToString().Trim().Replace("-", "")) +
                        (tmpDRV["CM_HP_NO_M"] == null || tmpDRV["CM_HP_NO_M"] == DBNull.Value ? "" : tmpDRV["CM_HP_NO_M"].ToString().Trim().Replace("-", "")) +
                        (tmpDRV["CM_HP_NO_L"] == null || tmpDRV["CM_HP_NO_L"] == DBNull.Value ? "" : tmpDRV["CM_HP_NO_L"].ToString().Trim().Replace("-", ""));

                    if (string.IsNullOrWhiteSpace(strTelNo) && not_bolHPTel == false)
                    {
                        not_bolHPTel = true;
                    }

                    // A joined number of 1 to 8 digits counts as wrong, for example "123-4567"
                    // with 7 digits. An empty number counts as missing instead, and 9 or more
                    // digits pass.
                    if (strTelNo.Length > 0 && strTelNo.Length < 9 && not_bolHPno == false)
                    {
                        not_bolHPno = true;
                    }
                    #endregion
                }

                #region 수신거부/미등록번호/ 잘못된번호/중복

                // Each answer stays None when its question was not asked. The checks below skip a
                // row only on an explicit No, so None and Yes both let the row through.
                MessageBoxResult msgBox_result_bolAgree = MessageBoxResult.None;
                if (not_IsAGREE)
                {
                    msgBox_result_bolAgree = MessageBox.Show("문자수신 거부 성도가 있습니다." + "추가 하시겠습니까?\n" + "추가 후 수정 가능합니다.", "[확인]", MessageBoxButton.YesNo, MessageBoxImage.Information);
                }

                MessageBoxResult msgBox_result = MessageBoxResult.None;
                if (not_bolHPTel)
                {
                    msgBox_result = MessageBox.Show("핸드폰 번호가 없는 성도가 있습니다." + "추가 하시겠습니까?\n" + "추가 후 수정 가능합니다.", "[확인]", MessageBoxButton.YesNo, MessageBoxImage.Information);
                }

                MessageBoxResult msgBox_result_Parse = MessageBoxResult.None;
                if (not_bolHPno)
                {
                    msgBox_result_Parse = MessageBox.Show("핸드폰 번호가 잘못된 성도가 있습니다." + "추가 하시겠습니까?\n" + "추가 후 수정 가능합니다.", "[확인]", MessageBoxButton.YesNo, MessageBoxImage.Information);
                }

                MessageBoxResult msgBox_result2 = MessageBoxResult.None;
                MessageBoxResult msgBox_result3 = MessageBoxResult.None;
                #endregion

                #region 루프 체크 및 추가

                foreach (System.Data.DataRow tmpDRV in drv)
                {
                    try
                    {
                        // tmpSeq must hold a value that can stand alone in the MR_CM_SEQ filter
                        // below. Any exception inside this block is caught at the end of the loop.
                        string tmpSeq, tmpTelNoF, tmpTelNoM, tmpTelNoL, tmpTelNo_First, tmpTelNoValue;

                        tmpSeq = tmpDRV["CM_SEQ"] == null || tmpDRV["CM_SEQ"] == DBNull.Value ? "" : tmpDRV["CM_SEQ"].ToString().Trim();
                        tmpTelNoF = tmpDRV["CM_HP_NO_F"] == null || tmpDRV["CM_HP_NO_F"] == DBNull.Value ? "" : tmpDRV["CM_HP_NO_F"].ToString().Trim().Replace("-", "");
                        tmpTelNoM = tmpDRV["CM_HP_NO_M"] == null || tmpDRV["CM_HP_NO_M"] == DBNull.Value ? "" : tmpDRV["CM_HP_NO_M"].ToString().Trim().Replace("-", "");
                        tmpTelNoL = tmpDRV["CM_HP_NO_L"] == null || tmpDRV["CM_HP_NO_L"] == DBNull.Value ? "" : tmpDRV["CM_HP_NO_L"].ToString().Trim().Replace("-", "");

                        // Builds the display form with dashes only between parts that are present.
                        // Parts "11", "222" and "3333" give "11-222-3333", and an empty middle
                        // part gives "11-3333".
                        tmpTelNo_First = tmpTelNoF + (string.IsNullOrWhiteSpace(tmpTelNoF) ? tmpTelNoM : "-" + tmpTelNoM) + (string.IsNullOrWhiteSpace(tmpTelNoM) ? tmpTelNoL : "-" + tmpTelNoL);
                        tmpTelNoValue = tmpTelNoF + tmpTelNoM + tmpTelNoL;

                        #region 수신거부 성도

                        // Refused members are skipped only if the user answered No to the refusal
                        // question. Otherwise they are added, and MR_AGREE keeps their refusal
                        // value.
                        if (msgBox_result_bolAgree == MessageBoxResult.No)
                        {
                            if (tmpDRV["CM_AGREE_SMS"] == null || tmpDRV["CM_AGREE_SMS"] == DBNull.Value || (bool)tmpDRV["CM_AGREE_SMS"] == false)
                            {
                                continue;
                            }
                        }

                        #endregion

                        #region 전화번호 없는 성도

                        // Skips a row with no digits after a No to the missing-number question.
                        // After Yes it is added with an empty number, which the send-time check
                        // catches.
                        if (msgBox_result == MessageBoxResult.No)
                        {
                            if (string.IsNullOrWhiteSpace(tmpTelNoValue))
                            {
                                continue;
                            }
                        }
                        #endregion

                        #region 전화번호 잘못된 성도

                        // Uses the same 1-to-8-digit rule as the first pass, so a No answer drops
                        // exactly the rows that raised the question.
                        if (msgBox_result_Parse == MessageBoxResult.No)
                        {
                            if (tmpTelNoValue.Length > 0 && tmpTelNoValue.Length < 9)
                            {
                                continue;
                            }
                        }
                        #endregion

                        #region 중복된 전화번호

                        if (string.IsNullOrWhiteSpace(tmpTelNoValue) == false)
                        {
                            // The duplicate-number prompt appears only at the first duplicate.
                            // That answer then applies to all later duplicate rows: after No,
                            // every later row whose number is a duplicate is skipped.
                            if (msgBox_result2 == MessageBoxResult.None)
                            {
                                // Apostrophes are doubled for the DataTable filter syntax.
                                // Matching is done on the digits-only MR_HP_NO_VALUE column. Rows
                                // added earlier in this same loop are in dtRecipient too, so two
                                // checked members who share a number also trigger the question.
                                DataRow[] drvRecivenNum = this.dtRecipient.Select(string.Format(" MR_HP_NO_VALUE = '{0}'", tmpTelNoValue.Replace("'", "''")));
                                if (drvRecivenNum.Length > 0)
                                {
                                    msgBox_result2 = MessageBox.Show("같은 수신번호가 있습니다. 추가 하시겠습니까?", "[계속]", MessageBoxButton.YesNo, MessageBoxImage.Information);
                                    if (msgBox_result2 == MessageBoxResult.No) continue;
                                }
                            }
                            else if (msgBox_result2 == MessageBoxResult.No && this.dtRecipient.Select(string.Format(" MR_HP_NO_VALUE = '{0}'", tmpTelNoValue.Replace("'", "''"))).Length > 0)
                            {
                                continue;
                            }
                        }

                        #endregion

                        #region 중복된 성도

                        // The same asked-once rule applies to an already added member, matched by
                        // MR_CM_SEQ. After No, every later already added member is skipped.
                        if (msgBox_result3 == MessageBoxResult.None)
                        {
                            DataRow[] drvRecivenNum = this.dtRecipient.Select(string.Format(" MR_CM_SEQ = {0}", tmpSeq));
                            if (drvRecivenNum.Length > 0)
                            {
                                msgBox_result3 = MessageBox.Show("이미 등록된 성도가 있습니다. 추가 하시겠습니까?", "[계속]", MessageBoxButton.YesNo, MessageBoxImage.Information);
                                if (msgBox_result3 == MessageBoxResult.No) continue;
                            }
                        }
                        else if (msgBox_result3 == MessageBoxResult.No && this.dtRecipient.Select(string.Format(" MR_CM_SEQ = {0}", tmpSeq)).Length > 0)
                        {
                            continue;
                        }
                        #endregion

                        // New rows start with MR_GRID_CHECKED false, so they are not selected for
                        // deletion. MR_HP_NO gets the dashed display form that the send step
                        // reads, and MR_HP_NO_VALUE gets the digits used for duplicate checks.
                        DataRow insert_row = this.dtRecipient.NewRow();

                        insert_row["MR_GRID_CHECKED"] = false;
                        insert_row["MR_CM_SEQ"] = tmpDRV["CM_SEQ"];
                        insert_row["MR_CM_CODE"] = tmpDRV["CM_CODE"];
                        insert_row["MR_CM_NAME"] = tmpDRV["CM_NAME"];
                        insert_row["MR_HP_NO"] = tmpTelNo_First;
                        insert_row["MR_HP_NO_VALUE"] = tmpTelNoValue;
                        insert_row["MR_AGREE"] = tmpDRV["CM_AGREE_SMS"];
                        insert_row["MR_CM_DUTY"] = tmpDRV["CM_DUTY_TXT"] == null || tmpDRV["CM_DUTY_TXT"] == DBNull.Value ? "" : tmpDRV["CM_DUTY_TXT"].ToString();
                        insert_row["MR_CM_TYPE"] = tmpDRV["CM_TYPE_TXT"] == null || tmpDRV["CM_TYPE_TXT"] == DBNull.Value ? "" : tmpDRV["CM_TYPE_TXT"].ToString();
                        insert_row["MR_CM_TYPE_SUB"] = tmpDRV["CM_TYPE_SUB_TXT"] == null || tmpDRV["CM_TYPE_SUB_TXT"] == DBNull.Value ? "" : tmpDRV["CM_TYPE_SUB_TXT"].ToString();
                        insert_row["MR_CM_DEPART"] = tmpDRV["CM_ADD_VAR1"] == null || tmpDRV["CM_ADD_VAR1"] == DBNull.Value ? "" : tmpDRV["CM_ADD_VAR1"].ToString();
                        insert_row["MR_INFO_U1"] = "";
                        insert_row["MR_INFO_U2"] = "";
                        insert_row["MR_INFO_U3"] = "";

                        this.dtRecipient.Rows.Add(insert_row);

                    }
                    catch (Exception ex)
                    {
                        // The first failing row ends the loop. Rows already added stay in
                        // dtRecipient, and later checked rows are not added.
                        MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
                        break;
                    }

                }
                // The count is refreshed after all rows are processed, including after a break
                // from the catch above.
                this.textBlock_christ_add_count.Text = "(" + this.dtRecipient.Rows.Count.ToString("#,##0") + ")";
                #endregion
            }
        }

        private void button_Notice_080Service_Click(object sender, RoutedEventArgs e)
        {
            // Shows the notice dialog modally. The page waits until it closes.
            PopMessage_Notice_080Service_01 aa = new PopMessage_Notice_080Service_01();
            aa.ShowDialog();
        }

        private void button_msg_ReWrite_Click(object sender, RoutedEventArgs e)
        {
            this.textEdit_msg_title.Text = "";
            this.textEdit_msg_contents.Text = "";

            // Runs the byte counter on the now empty body. If the notice flag is on, it puts the
            // ad markers back. The handler never reads its event args, so passing null is fine.
            TextEdit_PreviewKeyUp(this.textEdit_msg_contents, null);
        }
        #endregion

        private void TextEdit_PreviewKeyUp(object sender, KeyEventArgs e)
        {

            // While the notice flag is on, each key release puts back any missing marker. The body
            // "Hello" becomes "(광고)", a newline, "Hello", a newline and "무료거부 080", which also
            // meets the "080" check made at send time.
            if ((checkBox_msg_IsNotice.IsChecked == true))
            {
                if (!this.textEdit_msg_contents.Text.ToString().Contains("(광고)"))
                {
                    this.textEdit_msg_contents.Text = "(광고)" + "\n" + this.textEdit_msg_contents.Text;
                }

                if (!this.textEdit_msg_contents.Text.ToString().Contains("무료거부"))
                {
                    this.textEdit_msg_contents.Text = this.textEdit_msg_contents.Text + "\n" + "무료거부 080";
                }
            }



            // Counts bytes in code page 949, where a Hangul character takes two bytes and ASCII
            // takes one. Apostrophes are doubled before counting, so "it's" counts as 5 bytes.
            Encoding encode = Encoding.GetEncoding(949);//~ 한글로 표현
            int TotByte = encode.GetByteCount(this.textEdit_msg_contents.Text.Replace("'", "''"));
            #region [문자수 체크]
            // 최대 byte 
            int iMaxByte = 0;
            int int_sms = 90;
            int int_lms = 2000;
            // MMS keeps its type with a 2,000-byte limit. Otherwise the type follows the size: 46
            // Hangul characters are 92 bytes, which is over 90 and switches to LMS, and deleting
            // back to 90 bytes or fewer switches to SMS again.
            if (this.radioButton_msgType_mms.IsChecked == true)
            {
                iMaxByte = int_lms;
            }
            else if (TotByte > int_sms)
            {
                this.radioButton_msgType_lms.IsChecked = true;
                iMaxByte = int_lms;
            }
            else
            {
                this.radioButton_msgType_sms.IsChecked = true;
                iMaxByte = int_sms;
            }

            // Over the limit, only the first iMaxByte bytes are kept. They are converted from code
            // page 949 to UTF-8 and written back, and the caret moves to the end so typing can go
            // on.
            if (TotByte > iMaxByte)
            {
                var Response = encode.GetBytes(this.textEdit_msg_contents.Text.Replace("'", "''"));
                var str = Encoding.UTF8.GetString(Encoding.Convert(Encoding.GetEncoding(949), Encoding.UTF8, Response, 0, iMaxByte));
                this.textEdit_msg_contents.Text = str;
                this.textEdit_msg_contents.SelectionStart = this.textEdit_msg_contents.Text.Length;
            }
            // Shows the byte count of the text after any truncation, using the same
            // apostrophe-doubling rule as the check above.
            this.textBlock_msg_input_Byte.Text = encode.GetByteCount(this.textEdit_msg_contents.Text.Replace("'", "''")).ToString("#,##0");
            #endregion

        }
        #region [컨트롤 선택조건]

        private void radioButton_msgType_Checked(object sender, RoutedEventArgs e)
        {
            // The button's CommandParameter chooses the layout: "s" hides the title and image
            // editors, "l" shows the title only, and "m" shows both. Other values or null change
            // nothing.
            RadioButton rdBtn = (RadioButton)sender;
            if (rdBtn.CommandParameter == null)
            {
                return;
            }
            switch (rdBtn.CommandParameter.ToString())
            {
                case "s":
                    {
                        this.textEdit_msg_title.Visibility = Visibility.Collapsed;
                        this.imageEdit_msg_attImg.Visibility = Visibility.Collapsed;
                        this.textBlock_msg_Max_input_Byte.Text = "90";
                        return;
                    }
                case "l":
                    {
                        this.textEdit_msg_title.Visibility = Visibility.Visible;
                        this.imageEdit_msg_attImg.Visibility = Visibility.Collapsed;
                        this.textBlock_msg_Max_input_Byte.Text = "2000";
                        return;
                    }
                case "m":
                    {
                        this.textEdit_msg_title.Visibility = Visibility.Visible;
                        this.imageEdit_msg_attImg.Visibility = Visibility.Visible;
                        this.textBlock_msg_Max_input_Byte.Text = "2000";
                        return;
                    }
            }
        }
        /// <summary>
        /// 발송시간 변경
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_msg_Time_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rdBtn = (RadioButton)sender;
            if (rdBtn.CommandParameter == null)
            {
                return;
            }
            f_set_change_message_SendTime(rdBtn.CommandParameter.ToString());
        }

        /// <summary>
        /// Public, so other code can switch the timing mode. "r" enables the reservation date, hour
        /// and minute controls. Any other non-blank value disables them, and blank or null is
        /// ignored.
        /// </summary>
        public void f_set_change_message_SendTime(String arg_msgSendTime)
        {
            if (String.IsNullOrWhiteSpace(arg_msgSendTime))
            {
                return;
            }
            switch (arg_msgSendTime)
            {
                case "r":
                    {
                        this.dateEdit_msg_send_date.IsEnabled = true;
                        this.dateEdit_msg_send_date.IsTextEditable = true;
                        this.comboBox_msg_send_hh.IsEnabled = true;
                        this.comboBox_msg_send_mm.IsEnabled = true;
                        break;
                    }
                default:
                    {
                        this.dateEdit_msg_send_date.IsEnabled = false;
                        this.dateEdit_msg_send_date.IsTextEditable = false;
                        this.comboBox_msg_send_hh.IsEnabled = false;
                        this.comboBox_msg_send_mm.IsEnabled = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// 광고 체크
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_msg_IsNotice_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the notice dialog first. It then runs the key-up handler so the ad markers are
            // added and the byte count and type are recalculated at once.
            PopMessage_Notice_080Service_01 aa = new PopMessage_Notice_080Service_01();
            aa.ShowDialog();

            TextEdit_PreviewKeyUp(this.textEdit_msg_contents, null);
        }

        /// <summary>
        /// 리스트에 추가
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_ListAdd_Click(object sender, RoutedEventArgs e)
        {
            // Resetting the flag to false means the next recipient select-all click checks every
            // recipient row.
            this.MessageList_Insert(this.dtChrist);
            this.bol_grid_Reserv_Check_All = false;
        }

        #endregion

        #region 수신자선택 + 버튼 클릭

        private void button_Recive_grid_Check_Click(object sender, RoutedEventArgs e)
        {
            // Select-all toggle for recipients. It starts from false, so the first click flips it
            // to true and checks all rows. An empty table forces false, which the flip turns into
            // true.
            if ((this.bol_grid_Reserv_Check_All == null))
            {
                this.bol_grid_Reserv_Check_All = false;
            }
            if (sender == null)
            {
                return;
            }
            if (this.dtRecipient.Rows.Count < 1)
            {
                this.bol_grid_Reserv_Check_All = false;
            }
            this.bol_grid_Reserv_Check_All = !this.bol_grid_Reserv_Check_All;

            if (this.bol_grid_Reserv_Check_All == true)
            {
                foreach (DataRowView drv in this.dtRecipient.DefaultView)
                {
                    drv.Row["MR_GRID_CHECKED"] = true;
                }
            }
            else
            {
                foreach (DataRowView drv in this.dtRecipient.DefaultView)
                {
                    drv.Row["MR_GRID_CHECKED"] = false;
                }
            }
        }

        /// <summary>
        /// 선택 삭제
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_select_Del_Click(object sender, RoutedEventArgs e)
        {
            // With no recipients, only the toggle flag is reset. The count label is updated only
            // when rows were present.
            if (this.dtRecipient.Rows.Count < 1)
            {
                this.bol_grid_Reserv_Check_All = false;
                return;
            }
            foreach (DataRowView drv in this.dtRecipient.DefaultView)
            {
                // Removes each row whose MR_GRID_CHECKED is true. Rows where it is DBNull are
                // kept.
                if (drv["MR_GRID_CHECKED"] != null && drv["MR_GRID_CHECKED"] != DBNull.Value && ((bool)drv["MR_GRID_CHECKED"]) == true)
                {
                    this.dtRecipient.Rows.Remove(drv.Row);
                }
            }
            this.textBlock_christ_add_count.Text = "(" + this.dtRecipient.Rows.Count.ToString("#,##0") + ")";
        }
        /// <summary>
        /// +버튼 찍기
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Reserv_Add_Click(object sender, RoutedEventArgs e)
        { 
                // Adds a blank recipient row with a DBNull MR_CM_SEQ. At send time its MR_HP_NO is
                // the only source of its number, and its empty name and duty make those tokens
                // become empty text.
                System.Data.DataRow tmpDRV;

                tmpDRV = dtRecipient.NewRow();

                tmpDRV["MR_GRID_CHECKED"] = false;
                tmpDRV["MR_CM_SEQ"] = DBNull.Value;
                tmpDRV["MR_CM_CODE"] = "";
                tmpDRV["MR_CM_NAME"] ="";
                tmpDRV["MR_HP_NO"] = "";
                tmpDRV["MR_HP_NO_VALUE"] = "";
                tmpDRV["MR_AGREE"] = false;
                tmpDRV["MR_CM_DUTY"] ="";
                tmpDRV["MR_CM_TYPE"] = "";
                tmpDRV["MR_CM_TYPE_SUB"] = "";
                tmpDRV["MR_CM_DEPART"] = "";
                tmpDRV["MR_INFO_U1"] ="";
                tmpDRV["MR_INFO_U2"] = "";
                tmpDRV["MR_INFO_U3"] = "";

                this.dtRecipient.Rows.Add(tmpDRV);
        }
        #endregion

        private void button_msg_Sending_Click(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = true;
            this.Dispatcher.Invoke(new Action(delegate { }), System.Windows.Threading.DispatcherPriority.Normal);

            try
            {
                // Exceptions that escape f_sending_message, such as those from the checks that run
                // before its own try block, are shown here instead of reaching the dispatcher.
                f_sending_message();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "[에러]", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally
            {
                this.IsEnabled = true;

                // SystemIdle is the lowest priority, so this waits until queued work at every
                // higher priority, such as rendering and input, has been processed.
                this.Dispatcher.Invoke(new Action(delegate { }), System.Windows.Threading.DispatcherPriority.SystemIdle);
            }
        }
        #region 상단버튼

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            // A refresh runs the full initialisation again. It clears the search results, the
            // recipients and the message inputs, and selects MMS.
            this.Page_Initialized();
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            pageMain.f_close_Main_Message();
        }


        private void button_Default_ExcelOut_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        private void Button_ReplaceObj_Click(object sender, RoutedEventArgs e)
        {
            // Inserts the button's CommandParameter text at the caret and moves the caret past it.
            // If the text is one of the tokens handled in f_sending_message, it is replaced for
            // each recipient when sending.
            string addStr = ((Button)sender).CommandParameter.ToString().Trim().ToString();
            int ct = this.textEdit_msg_contents.CaretIndex;

            this.textEdit_msg_contents.Text = this.textEdit_msg_contents.Text.Insert(ct, addStr);
            this.textEdit_msg_contents.CaretIndex = ct + addStr.Length;

            this.textEdit_msg_contents.Focus();
        }
    }
}
