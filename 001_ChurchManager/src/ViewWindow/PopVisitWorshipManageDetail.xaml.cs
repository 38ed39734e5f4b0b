/*
 * A dialog that adds, edits or deletes one LOCALWORSHIP record and keeps the caller's table and
 * grid in step with the database. The constructor stores the mode, the row being edited, the
 * caller's table and its grid. Window_Initialized then loads the member lookup list, shows the
 * buttons for that mode and fills the form, either blank or from the row. Insert builds a new row
 * from the controls, stores it through App.dbCmdHelper and puts it at the top of the shared table.
 * Update sends the edited values, reloads the row and redraws the form, and Delete removes the row
 * from the database, from the table and from the grid's selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using ChurchManager.Library;
using DevExpress.Xpf.Grid;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// PopVisitWorshipManageDetail.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopVisitWorshipManageDetail : Window
    {
        /// <summary>
        /// Fixed at construction. Mody shows the refresh, update and delete buttons; Insert, or any
        /// other value, shows the insert buttons. The refresh button reads it again to decide which
        /// reset to run.
        /// </summary>
        EmPageActMove pageActMode;      // 기여 일단위/ 수정,삭제는 하나씩 처리 수정한다.

        /// <summary>
        /// Created in mUserInitControl and used only to supply the MINI_CHRIST_MEMBER table.
        /// </summary>
        DsBRANOVAN dsBranovan;

        /// <summary>
        /// The record being edited. It stays null in Insert mode. Update reloads it in place, and
        /// Delete removes it from dtGlWorship.
        /// </summary>
        DataRow drWorship = null;
        /// <summary>
        /// The caller's table behind its grid, and it may be null. Insert puts the new row at index
        /// 0 and Delete removes the edited row, so the grid changes without a reload.
        /// </summary>
        DataTable dtGlWorship = null;
        /// <summary>
        /// The caller's grid, used only after a delete to clear its selection and focus.
        /// </summary>
        GridControl dDxGridControl = null;

        /// <summary>
        /// Shared by the two date handlers below. Each event flips it, and only the event that
        /// finds it true copies the date to the other control. For example, it starts false, so the
        /// first change only sets it true; the next change, from either control, resets it to false
        /// and syncs the other control.
        /// </summary>
        private bool isChangeReSelect_InDate = false;   // Datepicker reflash of calender

        /// <summary>
        /// The lookup's item source. Its rows supply CM_SEQ, read by insert and update, and
        /// EXT_HP_NO, read by the selection handler.
        /// </summary>
        DataTable christ_mini;
        
        /// <summary>
        /// The fields are assigned before InitializeComponent, so handlers that run while the XAML
        /// loads already see the mode and the row.
        /// </summary>
        public PopVisitWorshipManageDetail(EmPageActMove argActMode, DataRow argDrWorship, DataTable argDtWorship, GridControl argDxGridControl)
        {
            pageActMode = argActMode;            
            // In Insert mode the passed row is ignored, so drWorship stays null and the update and
            // delete paths have nothing to work on.
            if (pageActMode != EmPageActMove.Insert)
            {
                this.drWorship = argDrWorship;
            }

            this.dtGlWorship = argDtWorship;            
            this.dDxGridControl = argDxGridControl;
            
            InitializeComponent();
        }

        /// <summary>
        /// Starts all form setup once the window has been initialized.
        /// </summary>
        private void Window_Initialized(object sender, EventArgs e)
        {
            mUserInitControl();
        }

        #region >>User Functions<<

        /// <summary>
        /// Reloads the member list on every open, then sets the buttons and the field values for
        /// the current mode.
        /// </summary>
        private void mUserInitControl()
        {
            dsBranovan = new DsBRANOVAN();
            christ_mini = dsBranovan.Tables["MINI_CHRIST_MEMBER"];
            // Empties the table before the helper fills it, so the list starts from nothing.
            christ_mini.Clear();
            App.dbCmdHelper.fChristMemberSelect_Mini(christ_mini);

            lookUpEditChrist.ItemsSource = christ_mini.DefaultView;         // 12.02  Data Update Mode      :  10.12.3 이상 System Version

            // Only Mody takes the edit path; Insert and any unknown mode fall through to the blank
            // form.
            switch (pageActMode)
            {
                // DataGrid에서 선택한 항목의 속성에맞게 정해짐, 선택한 항목의 Control이 활성화됨
                case EmPageActMove.Mody:
                    this.button_Default_Insert.Visibility = Visibility.Collapsed;
                    this.button_Default_Insert_Close.Visibility = Visibility.Collapsed;
                    this.button_Default_Reflash.Visibility = Visibility.Visible;
                    this.button_Default_Update.Visibility = Visibility.Visible;
                    this.button_Default_Update_Close.Visibility = Visibility.Visible;
                    this.button_Default_Delete.Visibility = Visibility.Visible;

                    // Passing true sends the focus to the first text box after the fields are
                    // filled.
                    mUserInit_Mody (true);
                    break;

                // New   Access Constructor
                case EmPageActMove.Insert:
                default:
                    this.button_Default_Insert_Close.Visibility = Visibility.Visible;
                    this.button_Default_Insert.Visibility = Visibility.Visible;
                    this.button_Default_Reflash.Visibility = Visibility.Collapsed;
                    this.button_Default_Update.Visibility = Visibility.Collapsed;
                    this.button_Default_Update_Close.Visibility = Visibility.Collapsed;
                    this.button_Default_Delete.Visibility = Visibility.Collapsed;

                    // 기본 시간 활성화 리셋                                                                   
                    App.appDateTimeNowInit = DateTime.Now;
                    // Opens a new entry on today's date. The app-wide App.appDateTimeNowInit is
                    // also reset by the Today button.
                    this.dateEdit_LW_DATE.DateTime = App.appDateTimeNowInit;

                    mUserInit_Insert();
                    break;
            }
        }

        /// <summary>
        /// Clears every input for a fresh entry, with the status defaulting to
        /// radioButton_LW_STATUS_Complate. It runs when the dialog opens, after each successful
        /// insert and on refresh, so the dialog is ready for the next record.
        /// </summary>
        private void mUserInit_Insert()
        {
            //상태
            radioButton_LW_STATUS_Approch.IsChecked = false;
            radioButton_LW_STATUS_Complate.IsChecked = true;
            
            // 기관
            this.textBox_LW_ADD_VAR1.Text = "";
            textEdit_LW_ORG_NAME.Text = "";

            // 방문 부처님
            lookUpEditChrist.SelectedIndex = -1;                        
            // The text is cleared as well as the index, so no leftover typed text passes the
            // insert check on the lookup text.
            lookUpEditChrist.Text = null;
            textEdit_LW_CM_H_TEL.Text = "";

            textBox_LW_ADD_VAR2.Text = "";                              // 기구명
            textEdit_LW_MEMBER.Text = "";                               // 참석(명)
            textBox_LW_ADD_VAR3.Text = "";                              // 차량목록
            textEdit_LW_CCM.Text = "";                                  // 차량대수
            textBox_LW_PLAYER_TITLE.Text = "";                                  // 진행자
            textBox_LW_DETAIL.Text = "";                                // 메모

            textBox_LW_ADD_VAR1.Focus();
        }

        /// <summary>
        /// Copies drWorship into the controls. A column that is null, DBNull or only whitespace
        /// shows as an empty box. It runs when the dialog opens, after an update, and from the
        /// refresh button with the focus left where it is.
        /// </summary>
        private void mUserInit_Mody(bool isDefaultFouce)
        {
            // With no row to show, the dialog warns and closes itself instead of failing on the
            // column reads below.
            if (drWorship == null)
            {
                MessageBox.Show("수정할 항목의 데이터가 부족합니다. 화면을 닫습니다.");
                this.Close();
                return;
            }

            // The cast requires LW_DATE to hold a DateTime, so a DBNull here throws. The editor
            // receives a short date string, not a DateTime.
            dateEdit_LW_DATE.EditValue = ((DateTime)drWorship["LW_DATE"]).ToShortDateString();
            // A blank status leaves both radio buttons unchecked, which insert and update then
            // treat as no status.
            if (drWorship["LW_STATUS_TXT"] == null || drWorship["LW_STATUS_TXT"] == DBNull.Value || string.IsNullOrWhiteSpace(drWorship["LW_STATUS_TXT"].ToString()))
            {
                radioButton_LW_STATUS_Approch.IsChecked = false;
                radioButton_LW_STATUS_Complate.IsChecked = false;
            }
            else
            {
                // The trimmed text must match one of the two status strings exactly; any other
                // text clears both buttons, as a blank status does.
                switch (drWorship["LW_STATUS_TXT"].ToString().Trim())
                {
                    case "예약":
                        radioButton_LW_STATUS_Approch.IsChecked = true;
                        break;

                    case "완료":
                        radioButton_LW_STATUS_Complate.IsChecked = true;
                        break;

                    default:
                        radioButton_LW_STATUS_Approch.IsChecked = false;
                        radioButton_LW_STATUS_Complate.IsChecked = false;
                        break;
                }
            }



            // 기관
            if (drWorship["LW_ADD_VAR1"] == null || drWorship["LW_ADD_VAR1"] == DBNull.Value || string.IsNullOrWhiteSpace(drWorship["LW_ADD_VAR1"].ToString()))
            {
                textBox_LW_ADD_VAR1.Text = "";
            }
            else
            {
                textBox_LW_ADD_VAR1.Text = drWorship["LW_ADD_VAR1"].ToString();                
            }


            // 방문 부처님
            if (drWorship["LW_ORG_NAME"] == null || drWorship["LW_ORG_NAME"] == DBNull.Value || string.IsNullOrWhiteSpace(drWorship["LW_ORG_NAME"].ToString()))
            {
                textEdit_LW_ORG_NAME.Text = "";
            }
            else
            {
                textEdit_LW_ORG_NAME.Text = drWorship["LW_ORG_NAME"].ToString();
            }

            // Selects the member by its stored key. Any phone number the selection handler writes
            // is overwritten by the steps below, because they run afterwards.
            lookUpEditChrist.EditValue = drWorship["LW_CM"];

            string temp = "";
            // Joins the three phone parts with dashes; DBNull parts become empty strings. If all
            // parts are empty the result is "--", which is blank once the dashes are removed, so
            // EXT_LW_CM_TEL is shown instead. With parts "010", "" and "" the result is "010--",
            // which is not blank, so that text is shown as is.
            temp = drWorship["EXT_LW_CM_HP_NO_F"].ToString() + "-" + drWorship["EXT_LW_CM_HP_NO_M"].ToString() + "-" + drWorship["EXT_LW_CM_HP_NO_L"];
            if (string.IsNullOrWhiteSpace(temp.Trim().Replace("-", "")))
            {
                textEdit_LW_CM_H_TEL.Text = drWorship["EXT_LW_CM_TEL"].ToString();
            }
            else
            {
                textEdit_LW_CM_H_TEL.Text = temp;
            }

            // 기구명
            if (drWorship["LW_ADD_VAR2"] == null || drWorship["LW_ADD_VAR2"] == DBNull.Value || string.IsNullOrWhiteSpace(drWorship["LW_ADD_VAR2"].ToString()))
            {
                textBox_LW_ADD_VAR2.Text = "";
            }
            else
            {
                textBox_LW_ADD_VAR2.Text = drWorship["LW_ADD_VAR2"].ToString();
            }

            // 참석(명)
            if (drWorship["LW_MEMBER"] == null || drWorship["LW_MEMBER"] == DBNull.Value || string.IsNullOrWhiteSpace(drWorship["LW_MEMBER"].ToString()))
            {
                textEdit_LW_MEMBER.Text = "";
            }
            else
            {
                textEdit_LW_MEMBER.Text = drWorship["LW_MEMBER"].ToString();
            }

            // 차량목록
            if (drWorship["LW_ADD_VAR3"] == null || drWorship["LW_ADD_VAR3"] == DBNull.Value || string.IsNullOrWhiteSpace(drWorship["LW_ADD_VAR3"].ToString()))
            {
                textBox_LW_ADD_VAR3.Text = "";
            }
            else
            {
                textBox_LW_ADD_VAR3.Text = drWorship["LW_ADD_VAR3"].ToString();
            }

            // 차량대수
            if (drWorship["LW_CCM"] == null || drWorship["LW_CCM"] == DBNull.Value || string.IsNullOrWhiteSpace(drWorship["LW_CCM"].ToString()))
            {
                textEdit_LW_CCM.Text = "";
            }
            else
            {
                textEdit_LW_CCM.Text = drWorship["LW_CCM"].ToString();
            }

            // 진행자
            if (drWorship["LW_PLAYER_TITLE"] == null || drWorship["LW_PLAYER_TITLE"] == DBNull.Value || string.IsNullOrWhiteSpace(drWorship["LW_PLAYER_TITLE"].ToString()))
            {
                textBox_LW_PLAYER_TITLE.Text = "";
            }
            else
            {
                textBox_LW_PLAYER_TITLE.Text = drWorship["LW_PLAYER_TITLE"].ToString(); 
            }

            // 메모
            if (drWorship["LW_DETAIL"] == null || drWorship["LW_DETAIL"] == DBNull.Value || string.IsNullOrWhiteSpace(drWorship["LW_DETAIL"].ToString()))
            {
                textBox_LW_DETAIL.Text = "";
            }
            else
            {
                textBox_LW_DETAIL.Text = drWorship["LW_DETAIL"].ToString();
            }

            // Refresh passes false so the user's focus is not moved.
            if (isDefaultFouce)
            {
                textBox_LW_ADD_VAR1.Focus();
            }
        }
        
        /// <summary>
        /// Validates the form, builds a full LOCALWORSHIP row and stores it. It returns true only
        /// when the helper reports a positive result; on success it also clears the form for the
        /// next entry.
        /// </summary>
        private bool mUser_LocalWorship_Insert()
        {
            // The date and the lookup text must both be non-blank. Failing either check shows a
            // warning, focuses that control and stores nothing.
            if (string.IsNullOrWhiteSpace(dateEdit_LW_DATE.Text))
            {
                MessageBox.Show("심방 일자를 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                dateEdit_LW_DATE.Focus();
                return false;
            }

            if (string.IsNullOrWhiteSpace(lookUpEditChrist.Text))
            {
                MessageBox.Show("심방 대상사 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                lookUpEditChrist.Focus();
                return false;
            }

            DsBRANOVAN.LOCALWORSHIPDataTable dt;
            DataRow dr;
            // A row made from dtGlWorship has the caller's schema, so it can be added to that
            // table later. Without a table, a new LOCALWORSHIP table supplies the row. In both
            // cases the row is not attached to a table yet.
            if (dtGlWorship != null)
            { 
                dr = dtGlWorship.NewRow();                
            }
            else
            {                
                dt = new DsBRANOVAN.LOCALWORSHIPDataTable();
                dr = dt.NewRow();
            }


            // Build Row
            dr["LW_NO"] = DBNull.Value;
            // 일자
            if (string.IsNullOrWhiteSpace(dateEdit_LW_DATE.Text))
            {
                dr["LW_DATE"] = DBNull.Value;
            }
            else
            {
                dr["LW_DATE"] = dateEdit_LW_DATE.DateTime;
            }

            // 방문 부처님
            if (lookUpEditChrist.SelectedItem == null || string.IsNullOrWhiteSpace(((DataRowView)(lookUpEditChrist.SelectedItem)).Row ["CM_SEQ"].ToString ())) 
            {
                // Text typed into the lookup without choosing an item passes the earlier text
                // check but reaches this branch, so the record is stored with a null member.
                dr["LW_CM"] = DBNull.Value;
            }
            else
            {                
                dr["LW_CM"] = ((DataRowView)(lookUpEditChrist.SelectedItem)).Row["CM_SEQ"];
            }

            // 기구명
            if (string.IsNullOrWhiteSpace(textBox_LW_ADD_VAR2.Text.Trim().Replace("'", "")))
            {
                // Single quotes are removed and the text trimmed before the blank test in this
                // field and the next three. For example, an input of a lone apostrophe becomes ""
                // and is stored as DBNull.
                dr["LW_ADD_VAR2"] = DBNull.Value;
            }
            else
            {
                dr["LW_ADD_VAR2"] = textBox_LW_ADD_VAR2.Text.Trim().Replace("'", "");
            }

            // 기관
            if (string.IsNullOrWhiteSpace(textBox_LW_ADD_VAR1.Text.Trim().Replace("'", "")))
            {
                dr["LW_ADD_VAR1"] = DBNull.Value;
            }
            else
            {
                dr["LW_ADD_VAR1"] = textBox_LW_ADD_VAR1.Text.Trim().Replace("'", "");
            }

            if (string.IsNullOrWhiteSpace(textEdit_LW_ORG_NAME.Text.Trim().Replace("'", "")))
            {
                dr["LW_ORG_NAME"] = DBNull.Value ;
            }
            else
            {
                dr["LW_ORG_NAME"] = textEdit_LW_ORG_NAME.Text.Trim().Replace("'", "");
            }
        
            // 차량목록
            if (string.IsNullOrWhiteSpace(textBox_LW_ADD_VAR3.Text.Trim().Replace("'", "")))
            {
                dr["LW_ADD_VAR3"] = DBNull.Value;
            }
            else
            {
                dr["LW_ADD_VAR3"] = textBox_LW_ADD_VAR3.Text.Trim().Replace("'", "");
            }

            // 참석(명)
            if (string.IsNullOrWhiteSpace(textEdit_LW_MEMBER.Text))
            {
                // This field and the next three are only trimmed, keeping any quotes, and are
                // stored as strings even where they hold counts.
                dr["LW_MEMBER"] = DBNull.Value;
            }
            else
            {
                dr["LW_MEMBER"] = textEdit_LW_MEMBER.Text.Trim();
            }

            // 차량대수
            if (string.IsNullOrWhiteSpace(textEdit_LW_CCM.Text))
            {
                dr["LW_CCM"] = DBNull.Value;
            }
            else
            {
                dr["LW_CCM"] = textEdit_LW_CCM.Text.Trim();
            }
             
            // 진행자
            if (string.IsNullOrWhiteSpace(textBox_LW_PLAYER_TITLE.Text))
            {
                dr["LW_PLAYER_TITLE"] = DBNull.Value;
            }
            else
            {
                dr["LW_PLAYER_TITLE"] = textBox_LW_PLAYER_TITLE.Text.Trim();
            }

            // 메모
            if (string.IsNullOrWhiteSpace(textBox_LW_DETAIL.Text))
            {
                dr["LW_DETAIL"] = DBNull.Value;
            }
            else
            {
                dr["LW_DETAIL"] = textBox_LW_DETAIL.Text.Trim();
            }

            // LW_STATUS is always DBNull here; only LW_STATUS_TXT records the state, and it is
            // DBNull when neither button is checked.
            if (radioButton_LW_STATUS_Approch.IsChecked == true)
            {
                dr["LW_STATUS"] = DBNull.Value;
                dr["LW_STATUS_TXT"] = "예약";
            }
            else if (radioButton_LW_STATUS_Complate != null && radioButton_LW_STATUS_Complate.IsChecked == true)
            {
                dr["LW_STATUS"] = DBNull.Value;
                dr["LW_STATUS_TXT"] = "완료";
            }
            else
            {
                dr["LW_STATUS"] = DBNull.Value;
                dr["LW_STATUS_TXT"] = DBNull.Value;
            }

            // The leader, type, section, Bible-reference and comment columns are not on this form,
            // so they are always DBNull in a new row.
            dr["LW_LEADER1"] = DBNull.Value;
            dr["LW_LEADER2"] = DBNull.Value;

            dr["LW_TYPE"] = DBNull.Value;
            dr["LW_SECTION"] = DBNull.Value;
            dr["LW_BIBLE_OLD"] = DBNull.Value;
            dr["LW_BIBLE_OLD_JANG"] = DBNull.Value;
            dr["LW_BIBLE_OLD_JUL_START"] = DBNull.Value;
            dr["LW_BIBLE_OLD_JUL_END"] = DBNull.Value;
            dr["LW_BIBLE_NEW"] = DBNull.Value;
            dr["LW_BIBLE_NEW_JANG"] = DBNull.Value;
            dr["LW_BIBLE_NEW_JUL_START"] = DBNull.Value;
            dr["LW_BIBLE_NEW_JUL_END"] = DBNull.Value;
            dr["LW_COMMENT"] = DBNull.Value;
            // The registration time comes from the local clock, and the modify time stays empty
            // until an update.
            dr["LW_REG_TIMESTAMP"] = DateTime.Now;
            dr["LW_MODY_TIMESTAMP"] = DBNull.Value;
            dr["LW_USED"] = true;
            dr["LW_DELETED"] = false;
            // The new row is marked used and not deleted, with a registering admin number of 0 and
            // no member or modifier numbers.
            dr["LW_REG_ADM_SEQ"] = 0;
            dr["LW_REG_CM_SEQ"] = DBNull.Value;
            dr["LW_MOD_CM_SEQ"] = DBNull.Value;
            dr["LW_MOD_ADM_SEQ"] = DBNull.Value;

            try
            {
                int resultInt = -1;
                // A result below 1, or any exception, counts as failure. A positive result is
                // passed on below as the new record's number.
                resultInt = App.dbCmdHelper.mLocalWorShip_Insert(dr);
                if (resultInt < 1) throw new Exception("-1");

                // Push Row Data
                if (dtGlWorship != null)
                {
                    // The row and the returned number go to mLocalWorShip_Select before the row is
                    // inserted at index 0 of the shared table, so the caller's grid shows the new
                    // record first.
                    App.dbCmdHelper.mLocalWorShip_Select(null, false, dr, resultInt, null, null, null, null, null, null);
                    dtGlWorship.Rows.InsertAt(dr, 0);
                }

            }
            catch (Exception e)
            {
                // On failure the form keeps its input, so the user can correct it and try again.
                MessageBox.Show("심방 예약 입력에 실패하였습니다. 확인후 다시 시도하여 주세요.\n\n" + e.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
                        
            // The form is cleared only after a successful insert.
            mUserInit_Insert();
            return true;
        }

        /// <summary>
        /// Validates like insert, sends the edited values for the record numbered by drWorship's
        /// LW_NO, then reloads the row and redraws the form. It returns false if either the update
        /// or the reload throws.
        /// </summary>
        private bool mUser_LocalWorship_Update()
        {
            if (string.IsNullOrWhiteSpace(dateEdit_LW_DATE.Text))
            {
                MessageBox.Show("심방 일자를 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                dateEdit_LW_DATE.Focus();
                return false;
            }

            if (string.IsNullOrWhiteSpace(lookUpEditChrist.Text))
            {
                MessageBox.Show("심방 대상사 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                lookUpEditChrist.Focus();
                return false;
            }

            object sp_LW_DATE;
            object sp_LW_CM;
            object sp_LW_STATUS = null;
            object sp_LW_LEADER1 = null;

            try
            {
                // The date goes out as a year-month-day string with dashes, not as a DateTime.
                sp_LW_DATE = dateEdit_LW_DATE.DateTime.ToString("yyyy-MM-dd");

                // With no selected item the member is passed as null, while an unchecked status
                // below is passed as DBNull.Value.
                sp_LW_CM = null;
                if (lookUpEditChrist.SelectedItem != null)
                {   // 변경
                    sp_LW_CM = ((DataRowView)(lookUpEditChrist.SelectedItem)).Row["CM_SEQ"];
                }

                sp_LW_STATUS = null;
                if (radioButton_LW_STATUS_Approch.IsChecked == true)
                {
                    sp_LW_STATUS = "예약";
                }
                else if (radioButton_LW_STATUS_Complate.IsChecked == true)
                {
                    sp_LW_STATUS = "완료";
                }
                else
                {
                    sp_LW_STATUS = DBNull.Value;
                }


                sp_LW_LEADER1 = DBNull.Value;
                // Update trims these texts but does not strip quotes. Empty boxes are passed as
                // empty strings, not DBNull as in insert.
                string sp_LW_ORG_NAME = textEdit_LW_ORG_NAME.Text.Trim();
                string sp_LW_ADD_VAR1 = textBox_LW_ADD_VAR1.Text.Trim();
                string sp_LW_ADD_VAR2 = textBox_LW_ADD_VAR2.Text.Trim();
                string sp_LW_ADD_VAR3 = textBox_LW_ADD_VAR3.Text.Trim();
                string sp_LW_MEMBER = textEdit_LW_MEMBER.Text.Trim();
                string sp_LW_CCM = textEdit_LW_CCM.Text.Trim();
                string sp_LW_PLAYER_TITLE = textBox_LW_PLAYER_TITLE.Text.Trim();
                string sp_LW_DETAIL = textBox_LW_DETAIL.Text.Trim();

                // LW_NO is parsed with int.Parse, so a missing or non-numeric key throws and is
                // reported by the catch below. The arguments are positional, so their order must
                // match the helper's parameter list exactly.
                App.dbCmdHelper.mLocalWorShip_Update(drWorship, int.Parse(drWorship["LW_NO"].ToString()),
                                    sp_LW_DATE,             // 일자
                                    null,
                                    sp_LW_STATUS,           // 상태
                                    sp_LW_CM,               // 주 인도자
                                    sp_LW_LEADER1,          // 인도자1 참인도자 (Delete)
                                    null, null, null,       // 과정                                    
                                    sp_LW_MEMBER,           // 인원(try int)
                                    null, null, null, null, null, null, null, null,
                                    sp_LW_CCM,              // 차량수                                    
                                    sp_LW_PLAYER_TITLE,     // 인도자(기관)
                                    sp_LW_DETAIL,           // 상세내용
                                    null,
                                    null,
                                    null,
                                    sp_LW_ORG_NAME,
                                    sp_LW_ADD_VAR1,
                                    sp_LW_ADD_VAR2,
                                    sp_LW_ADD_VAR3
                                    );                
                
            }
            catch (Exception e)
            {
                MessageBox.Show("수정에 실패하였습니다. 확인후 다시 시도하여 주세요\n\n" + e.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            try
            {
                // The reload has its own try, so a failure here gets a different message from a
                // failed update. It still returns false, which keeps the update-and-close button
                // from closing the window.
                App.dbCmdHelper.mLocalWorShip_Select(null, false, drWorship, int.Parse(drWorship["LW_NO"].ToString()), null, null, null, null, null, null);
            }
            catch (Exception e)
            {
                MessageBox.Show("수정완료한 데이터 불러오기가 실패혀였습니다. 창을 닫으신후 다시 시도하여 주세요\n\n" + e.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            // Redraws the form from the reloaded row and moves the focus to the first field.
            mUserInit_Mody(true);
            return true;
        }
        
        /// <summary>
        /// Deletes the record numbered by drWorship's LW_NO, then updates the caller's table and
        /// grid and closes the dialog. On failure it shows an error and leaves the window open.
        /// </summary>
        private void mUserData_Delete()
        {
            try
            {
                int resultInt = -1;
                resultInt = App.dbCmdHelper.mLocalWorShip_Delete(drWorship["LW_NO"].ToString(), true);
                // A result below 1 is turned into an exception, so it is reported through the same
                // failure message.
                if (resultInt < 1) throw new Exception("데이터를 삭제하지 못하였습니다.");                
            }
            catch( Exception e)
            {
                MessageBox.Show("삭제에 실패하였습니다. 다시 시도하여 주세요\n" + e.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Push Row Data
            if (dtGlWorship != null)
            {
                // Removes the row from the caller's table so the grid stops showing it.
                dtGlWorship.Rows.Remove(drWorship);
            }

            // Clears the grid's selection and sets its focus to the invalid handle, so no row
            // stays focused after the delete.
            if (dDxGridControl != null && dDxGridControl.GetFocusedRow() != null)
            {                
                dDxGridControl.UnselectAll();
                dDxGridControl.View.FocusedRowHandle = DevExpress.Xpf.Grid.GridControl.InvalidRowHandle;
            }

            MessageBox.Show("삭제되었습니다..", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            this.Close();
        }

        #endregion

        /// <summary>
        /// Runs when the date editor changes. Because of the toggle, the calendar follows the
        /// editor only on every second event.
        /// </summary>
        private void dateEdit_CAH_ACCEPT_DATE_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (isChangeReSelect_InDate == false)
            {
                isChangeReSelect_InDate = true;
            }
            else
            {
                isChangeReSelect_InDate = false;
                dateNavigator_LW_DATE.FocusedDate = dateEdit_LW_DATE.DateTime;
            }
        }

        //-------------------------------------------------------------------------------------------------------------------------
        #region >>Repitition Select Date. Picker. Calender & Button<<
        // Picker. Calender, Button click Action        
        private void dateNavigator_AttendDay_SelectedDatesChanged(object sender, EventArgs e)
        {
            // The calendar-side handler for the same toggle: when it syncs, the editor takes the
            // calendar's focused date.
            if (isChangeReSelect_InDate == false)
            {
                isChangeReSelect_InDate = true;
            }
            else
            {
                isChangeReSelect_InDate = false;
                dateEdit_LW_DATE.EditValue = dateNavigator_LW_DATE.FocusedDate;
            }
        }

        /// <summary>
        /// Resets the shared app time to now and moves the date editor to it.
        /// </summary>
        private void button_DateSelect_Today_Click(object sender, RoutedEventArgs e)
        {
            // 기본 시간 활성화 리셋                                                                   
            App.appDateTimeNowInit = DateTime.Now;
            this.dateEdit_LW_DATE.DateTime = App.appDateTimeNowInit;
        }
        #endregion
        //-------------------------------------------------------------------------------------------------------------------------
        #region >>수원자 버튼<<
        private void buttonInfo_Pop_Search_DEBTOR_CM_Click(object sender, RoutedEventArgs e)
        {
            // The search dialog fills this list. It stays empty when nothing is chosen; otherwise
            // entry 0 is read as the member key and entry 4 as the phone number.
            ArrayList lArlist = new ArrayList();

            PopChristSearchSingle lPopChristSearchSingle = new PopChristSearchSingle(this, lArlist);
            lPopChristSearchSingle.Owner = Window.GetWindow(this);
            // The owner is disabled while the search dialog is open and enabled again once
            // ShowDialog returns.
            lPopChristSearchSingle.Owner.IsEnabled = false;
            lPopChristSearchSingle.ShowActivated = true;

            bool? result = lPopChristSearchSingle.ShowDialog();
            lPopChristSearchSingle.Owner.IsEnabled = true;

            if (lArlist.Count == 0)
            {
                return;
            }
            else
            {
                // Int64.Parse requires entry 0 to be a number. The phone is set after the lookup
                // value, so the search result's number is what remains shown.
                lookUpEditChrist.EditValue = Int64.Parse(lArlist[0].ToString());
                textEdit_LW_CM_H_TEL.Text = lArlist[4].ToString();
                textBox_LW_ADD_VAR2.Focus();
            }
        }
        #endregion
        //-------------------------------------------------------------------------------------------------------------------------
        #region >>실행 & 삭제 버튼<<
        private void button_Default_Insert_Click(object sender, RoutedEventArgs e)
        {
            // The window stays open, so several records can be entered in a row.
            mUser_LocalWorship_Insert();
        }

        private void button_Default_Insert_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes only after a successful insert; on failure the input stays for a retry.
            if (mUser_LocalWorship_Insert() == true)
            {
                this.Close();
            }
        }

        private void button_Default_Update_Click(object sender, RoutedEventArgs e)
        {
            // The window stays open after the update, showing the reloaded values.
            mUser_LocalWorship_Update();
        }

        private void button_Default_Update_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes only when both the update and the reload succeed.
            if(mUser_LocalWorship_Update() == true)
                this.Close();
        }

        private void button_Default_Delete_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.MessageBoxResult msgResult;
            // No is the default button, so pressing Enter does not delete.
            msgResult = MessageBox.Show("삭제한 데이터는 복구 하실수 없습니다.\n정말 삭제하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
            if (msgResult != System.Windows.MessageBoxResult.Yes)
            {
                return;
            }

            mUserData_Delete();
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes without saving anything on the form.
            this.Close();
        }
        #endregion
        //-------------------------------------------------------------------------------------------------------------------------
        #region >>조작법 및 입력법<<

        private void buttonInfo_Clear_DEBTOR_CM_Click(object sender, RoutedEventArgs e)
        {
            // Clears the member choice; the selection handler then empties the phone box.
            lookUpEditChrist.SelectedIndex = -1;
            lookUpEditChrist.Text = null;
        }

        private void lookUpEditChrist_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape clears the member only while the popup is closed; with the popup open, the
            // key is left to close the popup.
            if (e.Key == Key.Escape)
            {
                if (lookUpEditChrist.IsPopupOpen == false)
                {
                    lookUpEditChrist.EditValue = null;
                }
            }
        }

        private void lookUpEditChrist_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // A selected row supplies its EXT_HP_NO as the phone number; with no selection, the
            // phone box is emptied.
            if (lookUpEditChrist.SelectedIndex >= 0)
            {
                textEdit_LW_CM_H_TEL.Text = ((DataRowView)(lookUpEditChrist.SelectedItem)).Row["EXT_HP_NO"].ToString();
            }
            else
            {
                textEdit_LW_CM_H_TEL.Text = "";
            }
        }
        #endregion

        /// <summary>
        /// Insert mode clears the form. Mody and any other mode reload the current row without
        /// moving the focus, which discards unsaved edits.
        /// </summary>
        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            switch (pageActMode)
            {
                case EmPageActMove.Insert:
                    //-------------------------------------------------------------------------------------------------------------------------
                    // Data 초기화
                    mUserInit_Insert();
                    break;
                //-------------------------------------------------------------------------------------------------------------------------
                case EmPageActMove.Mody:
                default:
                    mUserInit_Mody(false);
                    break;
            }
        }
    }
}
