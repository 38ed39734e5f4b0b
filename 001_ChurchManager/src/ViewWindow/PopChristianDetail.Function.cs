/*
 * Loads and resets the data sources of the member detail window, then arranges buttons, tabs and
 * fields for either edit mode or entry mode. mUser_Window_Initialzed_Event builds the DataSets,
 * clears their tables, binds the grids and lookup combos, then calls mUserInitControl, which
 * branches on pageActMode to mUserInit_Mody or mUserInit_Insert. mUserInit_Insert fills the entry
 * form from the str_christFamily_* fields, which setup resets to empty first.
 * App.appDateTimeNowInit is shared by these steps as the date shown in the date editors. For Lite
 * versions a member count check may then disable the save buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using System.Data;

using FirebirdSql.Data.FirebirdClient;



using System.Data.Sql;
using System.Data.SqlClient;
using ChurchManager.Library;
using DevExpress.Utils;


namespace ChurchManager.ViewWindow {
    public partial class PopChristianDetail : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        #region ==== < mUser_Window_Initialzed_Event > ====
        private void mUser_Window_Initialzed_Event() {
            /// 현재 날짜를 미리 저장
            App.appDateTimeNowInit = DateTime.Now;
            // dsBranovanCode and dsBranovan are the same DataSet, so the code tables and the member table
            // live side by side in one set.
            this.dsBranovan = new DsBRANOVAN();
            this.dsBranovanCode = this.dsBranovan;
            // dsBranovanAdd is a second, separate DataSet, so its CHRIST_MEMBER table, used here
            // as the family list, holds rows apart from dtChrist, which is the same-named table in
            // dsBranovan.
            this.dsBranovanAdd = new DsBRANOVAN();
            this.dtCode = dsBranovanCode.Tables["CHRIST_CODE"];
            this.dtCodeDefine = dsBranovanCode.Tables["CHRIST_CODE_DEFINE"];
            this.dtChrist = dsBranovan.Tables["CHRIST_MEMBER"];

            this.dtChristFamily = this.dsBranovanAdd.Tables["CHRIST_MEMBER"];
            this.dtChristLocalWorShip = this.dsBranovanAdd.Tables["LOCALWORSHIP"];
            this.dtChristAttend = this.dsBranovanAdd.Tables["EX_SUMMARY_ATTEND"];
            this.dtChristOffering = this.dsBranovanAdd.Tables["FINANCE_IMPORT"];
            this.dtChristDuty = this.dsBranovanAdd.Tables["CHRIST_DUTY"];
            this.dtChristGrade = this.dsBranovanAdd.Tables["CHRIST_GRADE"];

            /// <초기화>
            this.dtCode.Clear();
            this.dtCodeDefine.Clear();
            this.dtChrist.Clear();

            this.dtChristFamily.Clear();
            this.dtChristLocalWorShip.Clear();
            this.dtChristAttend.Clear();
            this.dtChristOffering.Clear();
            this.dtChristDuty.Clear();
            this.dtChristGrade.Clear();

            // mUser_Collection_Init runs after every table is cleared and before the family fields
            // are reset and the grids are bound.
            this.mUser_Collection_Init( );

            // Clearing the family key and prefill strings here means mUserInit_Insert, reached
            // below through mUserInitControl, leaves the code, phone and address fields blank.
            this.christFamilyKey = null;
            this.str_christFamily_Code = "";
            this.str_christFamily_Tel = "";
            this.str_christFamily_ZonecodeHome = "";
            this.str_christFamily_Zip1Home = "";
            this.str_christFamily_Zip2Home = "";
            this.str_christFamily_Addr1Home = "";
            this.str_christFamily_Addr2Home = "";
            this.str_christFamily_Addr3Home = "";

            this.familySerchKey = new ChristListSearchKey();

            this.drCurrentFamiliyChrist = null;
            // Grids bind to each table's DefaultView, so rows later added to these tables appear
            // without rebinding. The family grid and the family image list share the same view of
            // dtChristFamily, so a sort or filter on one shows in the other.
            this.christFamilyList_GridControl.ItemsSource = this.dtChristFamily.DefaultView;
            this.listBox_Family_Images.ItemsSource = this.dtChristFamily.DefaultView; 
            this.christLocalWorship_GridControl.ItemsSource = this.dtChristLocalWorShip.DefaultView;
            this.christOffering_GridControl.ItemsSource = this.dtChristOffering.DefaultView;
            this.christAttendList_GridControl.ItemsSource = this.dtChristAttend.DefaultView;
            this.gridControl_Grade.ItemsSource = this.dtChristGrade.DefaultView;            
            this.gridControl_duty.ItemsSource = this.dtChristDuty.DefaultView;

            // Each lookup list gets its own new DsBRANOVAN table so the combo sources never share rows
            // with dtCode or with each other.
            DataTable dtCodeAddTemp = new DsBRANOVAN().Tables["CHRIST_CODE"];
            dtCodeAddTemp.Clear();
            // The last argument picks the code group named in the trailing comment. The three
            // booleans are passed the same way for all four lookup lists.
            App.dbCmdHelper.mChristCode_TreeSelect(dtCodeAddTemp, false, true, false, 26); // <예배구분(26)>
            // Only the worship list gets this extra row: a blank entry with null CD_SEQ and
            // CD_CODE and empty texts, inserted at index 0 so it is listed first and an offering
            // row can hold no worship value. The grade, duty and position lists below get no blank
            // row.
            DataRow drCodeAddTemp = dtCodeAddTemp.NewRow();
            drCodeAddTemp["CD_SEQ"] = System.DBNull.Value;
            drCodeAddTemp["CD_CODE"] = System.DBNull.Value;
            drCodeAddTemp["CD_TEXT"] = "";
            drCodeAddTemp["EXT_CD_TEXT"] = "";
            dtCodeAddTemp.Rows.InsertAt(drCodeAddTemp, 0);
            this.gridColumn_ComboBoxEdit_Offering_FI_WORSHIP_SEQ.ItemsSource = dtCodeAddTemp.DefaultView;



            DataTable dtCodeAddTemp1 = new DsBRANOVAN().Tables["CHRIST_CODE"];
            dtCodeAddTemp1.Clear();
            App.dbCmdHelper.mChristCode_TreeSelect(dtCodeAddTemp1, false, true, false, 10); // <직분(10)>            
            this.comboBoxEidtSettings_Grade.ItemsSource = dtCodeAddTemp1.DefaultView;

            DataTable dtCodeAddTemp2 = new DsBRANOVAN().Tables["CHRIST_CODE"];
            dtCodeAddTemp2.Clear();
            App.dbCmdHelper.mChristCode_TreeSelect(dtCodeAddTemp2, false, true, false, 11); // <임원(11)>            
            this.comboBoxEidtSettings_Duty.ItemsSource = dtCodeAddTemp2.DefaultView;

            DataTable dtCodeAddTemp3 = new DsBRANOVAN().Tables["CHRIST_CODE"];
            dtCodeAddTemp3.Clear();
            App.dbCmdHelper.mChristCode_TreeSelect(dtCodeAddTemp3, false, true, false, 12); // <임원직책(12)>            
            this.comboBoxEidtSettings_DutySub.ItemsSource = dtCodeAddTemp3.DefaultView;


            
            /// --------------------- 컨트롤 보여 주기 관리
            this.mUserInitControl( );
            // Only Lite and LiteFree run the member-limit check. Every other version leaves the
            // buttons as mUserInitControl set them.
            switch (App.ThisVersion) {
                case SystemVersion.Lite:
                case SystemVersion.LiteFree:
                    /// --------------------------------------------------
                    /// <Lite Free의 경우> 인원 제한을 넘으면 저장을 막음
                    MainFrameWindow fWindow = CommUtility.fGetMainFrameWindow();
                    // Only element 0 of the returned array is read. When it is true, five buttons
                    // are disabled rather than hidden. Because this runs after mUserInitControl,
                    // it applies in both modes.
                    bool[] isChkOk = fWindow.branovan_lite_Set_Limit_Free(null, App.dbCmdHelper.mChrist_MaxCount(), 0);
                    if (isChkOk[0] == true) {
                        this.button_Christ_SaveMody.IsEnabled = false;
                        this.button_Christ_SaveClose.IsEnabled = false;
                        this.button_Christ_SaveNew.IsEnabled = false;
                        this.button_Christ_SaveToAFamilyAdd.IsEnabled = false;
                        this.button_Christ_FamilyAdd.IsEnabled = false;
                    }
                    break;
            }
        }
        #endregion
        #region ==== < mUserInitControl > ====
        /// <summary>
        /// Any pageActMode other than Mody is handled as a new entry, so the else branch covers
        /// every remaining mode. Each branch sets the whole button group, so the save set and the
        /// update set are never visible together.
        /// </summary>
        private void mUserInitControl() {
            /// --------------------- 컨트롤 보여 주기 관리
            if (this.pageActMode == EmPageActMove.Mody) {
                this.button_Christ_SaveClose.Visibility       = System.Windows.Visibility.Collapsed;
                this.button_Christ_SaveMody.Visibility        = System.Windows.Visibility.Collapsed;
                this.button_Christ_SaveNew.Visibility         = System.Windows.Visibility.Collapsed;
                this.button_Christ_SaveToAFamilyAdd.Visibility= System.Windows.Visibility.Collapsed;
                
                this.button_Christ_UpdateToClose.Visibility   = System.Windows.Visibility.Visible;
                this.button_Christ_Update.Visibility          = System.Windows.Visibility.Visible;
                this.button_Christ_FamilyAdd.Visibility       = System.Windows.Visibility.Visible;
                this.button_Christ_Delete.Visibility          = System.Windows.Visibility.Visible;
                this.button_Default_Reflash.Visibility        = Visibility.Visible;
                this.button_Default_ReWrite.Visibility        = System.Windows.Visibility.Collapsed;

                // Grade and duty apply, family add and remove, both print buttons and tabs 4 to 8
                // are enabled only in this branch. The else branch disables them, so they work
                // only in edit mode.
                this.button_Apply_Grade.IsEnabled = true;
                this.button_Apply_Duty.IsEnabled = true;

                this.button_Add_Family.IsEnabled = true;
                this.button_Del_Family.IsEnabled = true;

                this.button_Print_Baptism.IsEnabled = true;
                this.button_Print_Offering.IsEnabled = true;

                this.dXTabItem4.IsEnabled = true;
                this.dXTabItem5.IsEnabled = true;
                this.dXTabItem6.IsEnabled = true;
                this.dXTabItem7.IsEnabled = true;
                this.dXTabItem8.IsEnabled = true;

                this.mUserInit_Mody();
                this.textBlock_TopTitle.Text = " 성도수정";
            }
            else {
                this.button_Christ_SaveClose.Visibility       = System.Windows.Visibility.Visible;
                this.button_Christ_SaveMody.Visibility        = System.Windows.Visibility.Visible;
                this.button_Christ_SaveNew.Visibility         = System.Windows.Visibility.Visible;
                this.button_Christ_SaveToAFamilyAdd.Visibility= System.Windows.Visibility.Visible;
                
                this.button_Christ_UpdateToClose.Visibility   = System.Windows.Visibility.Collapsed;
                this.button_Christ_Update.Visibility          = System.Windows.Visibility.Collapsed;
                this.button_Christ_FamilyAdd.Visibility       = System.Windows.Visibility.Collapsed;
                this.button_Christ_Delete.Visibility          = System.Windows.Visibility.Collapsed;
                this.button_Default_Reflash.Visibility        = Visibility.Collapsed;
                this.button_Default_ReWrite.Visibility        = System.Windows.Visibility.Visible;

                this.button_Apply_Grade.IsEnabled = false;
                this.button_Apply_Duty.IsEnabled = false;

                this.button_Add_Family.IsEnabled = false;
                this.button_Del_Family.IsEnabled = false;

                this.button_Print_Baptism.IsEnabled = false;
                this.button_Print_Offering.IsEnabled = false;
                
                /// 현재 날짜를 미리 저장
                App.appDateTimeNowInit = DateTime.Now;
                // Rewrites the date control's own value, or today's date when it is empty, as a short
                // date string, so the field shows just the date without the time.
                this.dateEdit_CM_REGISTER_DATETIME.Text = string.IsNullOrEmpty(this.dateEdit_CM_REGISTER_DATETIME.Text)
                    ? App.appDateTimeNowInit.ToShortDateString()
                    : this.dateEdit_CM_REGISTER_DATETIME.DateTime.ToShortDateString();
                
                this.dXTabItem4.IsEnabled = false;
                this.dXTabItem5.IsEnabled = false;
                this.dXTabItem6.IsEnabled = false;
                this.dXTabItem7.IsEnabled = false;
                this.dXTabItem8.IsEnabled = false;

                // mUserInit_Insert keeps the registration date written just above, because it
                // fills that editor only when its text is empty.
                this.mUserInit_Insert();
                this.textBlock_TopTitle.Text = " 성도등록";
            }
        }
        #endregion

        #region ==== < mUserInit_Insert > ====
        /// <summary>
        /// Resets the entry form for a new member. Code, phone and the three address parts are
        /// copied from the str_christFamily_* fields when those hold non-blank text, otherwise
        /// cleared; a value of only spaces counts as blank and gives an empty field. The other text
        /// fields are emptied and the gender and marital radios are left unchecked.
        /// </summary>
        private void mUserInit_Insert() {
            this.isExeAddinfo_LocalWorShip = false;
            this.isExeAddinfo_Attending = false;
            this.isExeAddinfo_Offering = false;

            // The three year editors show App.appDateTimeNowInit as a short date. That value was
            // captured in mUserInitControl just before this call.
            this.dateEdit_Add_LocalWarship_Year.Text = App.appDateTimeNowInit.ToShortDateString();
            this.dateEdit_Add_Attendance_Year.Text = App.appDateTimeNowInit.ToShortDateString();
            this.dateEdit_Add_Offering_Year.Text = App.appDateTimeNowInit.ToShortDateString();

            // Source is set to null and Clear is also called, so the photo editor keeps no image
            // from an earlier member.
            this.imageEdit_CM_PHOTO_ID.Source = null; this.imageEdit_CM_PHOTO_ID.Clear();
            if (string.IsNullOrWhiteSpace(this.str_christFamily_Code)) {
                this.textBox_CM_CODE.Text = "";
            } else {
                this.textBox_CM_CODE.Text = this.str_christFamily_Code;
            }                
            
            this.textBox_CM_NAME.Text = "";

            this.radioButton_CM_GENDER_F.IsChecked = false;
            this.radioButton_CM_GENDER_M.IsChecked = false;
            this.textEdit_CM_BIRTHDAY.Text = "";
            this.comboBox_CM_BIRTHDAY_TYPE.SelectedIndex = 0;
            /// ----
            if (this.comboBoxEdit_CM_HP_NO_F.Items.Count > 0) {
                this.comboBoxEdit_CM_HP_NO_F.SelectedIndex = 0;
            } else {
                this.comboBoxEdit_CM_HP_NO_F.SelectedIndex = -1;
            }
            this.textBox_CM_HP_NO_M.Text = "";
            this.textBox_CM_HP_NO_L.Text = "";

            // SMS consent defaults to checked on each new entry.
            this.checkBox_CM_AGREE_SMS.IsChecked = true;

            if (string.IsNullOrWhiteSpace(this.str_christFamily_Tel)) {
                this.textBox_CM_TEL_NO.Text = "";
            } else {
                this.textBox_CM_TEL_NO.Text = this.str_christFamily_Tel;
            }
            /// ---------------
            if (string.IsNullOrWhiteSpace(this.str_christFamily_ZonecodeHome)) {
                this.textBox_CM_ZoneCode.Text = "";
            } else {
                this.textBox_CM_ZoneCode.Text = this.str_christFamily_ZonecodeHome;
            }
            if (string.IsNullOrWhiteSpace(this.str_christFamily_Zip1Home)) {
                this.textBox_CM_POST_NO_F.Text = "";
            } else {
                this.textBox_CM_POST_NO_F.Text = this.str_christFamily_Zip1Home;
            }
            if (string.IsNullOrWhiteSpace(this.str_christFamily_Zip2Home)) {
                this.textBox_CM_POST_NO_L.Text = "";
            } else {
                this.textBox_CM_POST_NO_L.Text = this.str_christFamily_Zip2Home;
            }
            if (string.IsNullOrWhiteSpace(this.str_christFamily_Addr1Home)) {
                this.textBox_CM_ADDRESS.Text = "";
            } else {
                this.textBox_CM_ADDRESS.Text = this.str_christFamily_Addr1Home;
            }
            if (string.IsNullOrWhiteSpace(this.str_christFamily_Addr2Home)) {
                this.textBox_CM_STREET.Text = "";
            } else {
                this.textBox_CM_STREET.Text = this.str_christFamily_Addr2Home;
            }
            if (string.IsNullOrWhiteSpace(this.str_christFamily_Addr3Home)) {
                this.textBox_CM_ADDRESS_Bunji.Text = "";
            } else {
                this.textBox_CM_ADDRESS_Bunji.Text = this.str_christFamily_Addr3Home;
            }
            /// ---------------
            this.textBox_CM_EMAIL_ID.Text = "";
            this.textBox_CM_EMAIL_Domain.Text = "";
            // The email domain combo goes back to index 0 without the item count check used for
            // the phone prefix.
            this.comboBox_CM_EMAIL_Domain.SelectedIndex = 0;
            this.radioButton_CM_MARRED_M.IsChecked = false;
            this.radioButton_CM_MARRED_S.IsChecked = false;
            if (this.comboBox_CM_CHRIST_FAMILY_RELATION.Items.Count > 0) {
                this.comboBox_CM_CHRIST_FAMILY_RELATION.SelectedIndex = 0;
            } else {
                this.comboBox_CM_CHRIST_FAMILY_RELATION.SelectedIndex = -1;
            }
            this.textBox_CM_CHRIST_HOLD_SEQ.Text = "";
            this.buttonEdit_CM_CHRIST_HOLD_NAME.Text = "";
            // Sets the registration date only when the editor is empty, and refreshes
            // App.appDateTimeNowInit first, so a date already shown is kept.
            if (string.IsNullOrEmpty(this.dateEdit_CM_REGISTER_DATETIME.Text)) {
                App.appDateTimeNowInit = DateTime.Now;
                this.dateEdit_CM_REGISTER_DATETIME.Text = App.appDateTimeNowInit.ToShortDateString();
            }
            this.dateEdit_CM_MODY_DATETIME.Text = "";
            this.textBox_CM_MEMO.Text = "";
            this.textBox_CM_ADD_VAR1.Text = "";
            /// 신앙코드
            this.combobox_CM_TYPE.SelectedIndex = 1;
            /// 신앙코드
            this.combobox_CM_TYPE_SUB.SelectedIndex = 0;
            /// 직분
            this.comboBox_CM_GRADE.SelectedIndex = 0;
            /// 임원
            this.combobox_CM_DUTY.SelectedIndex = 0;
            /// 임원직책
            this.combobox_CM_POSITION.SelectedIndex = 0;
            this.dateEdit_CM_GRADE_DATE.Text = "";
            this.dateEdit_DUTY_DATE.Text = "";
            this.textBox_CM_DUTY_CHURCH.Text = "";
            this.textBox_CM_GRADE_CHRIST.Text = "";
            this.textBox_CM_DUTY_CHRIST.Text = "";
            this.textBox_CM_GRADE_CHURCH.Text = "";
            this.textBox_CM_PARTHNER_SEQ.Text = "";
            this.buttonEdit_CM_PARTHNER_NAME.Text = "";

            // Focus goes to the member code box last, after every field has been reset.
            this.textBox_CM_CODE.Focus();
        }
        #endregion
    }
}
