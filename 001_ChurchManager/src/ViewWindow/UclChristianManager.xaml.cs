/*
 * Member list screen: it loads the code tables into shared DataSets, fills the search combo boxes
 * and radio labels from them, and shows CHRIST_MEMBER rows in a DevExpress grid bound to
 * dtChrist.DefaultView. Every search path ends in mUsr_Select_Christian, which turns the current
 * search controls into the shared cm_List_Filter, asks App.dbCmdHelper to fill dsBranovan, and
 * then updates the row counters and the "more" button from the total it gets back. Most control
 * handlers rerun that search. bolIsSearchComboChrist, and isChangSelect_InDate for the
 * register-date editors, act as one-shot switches: code sets one to false just before it changes a
 * control, so the handler consumes it and skips the query. Row actions (edit, delete, print, SMS,
 * Excel) work on the focused row held in drCurrentChrist or on rows whose CM_GRID_CHECKED column
 * is true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Data;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;

using ChurchManager.Library;
using ChurchManager.ViewWindow.PrintTemplate;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// UclChristianManager.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UclChristianManager : UserControl
    {
        #region - [선언부] -------------------------------------------------------------------
        /// <summary>
        /// Member DataSet whose CHRIST_MEMBER table becomes dtChrist, the grid's source.
        /// fUserInitControl replaces it with a new instance on every call, so every table field
        /// taken from it is reassigned there as well.
        /// </summary>
        DsBRANOVAN dsBranovan;
        DsBRANOVAN dsBranovanCode;
        DsBRANOVAN dsBranovanAdd;
        DsBRANOVAN dsUmcsLocal;
        DsBRANOVAN dsUmcsTeaching;

        /// <summary>
        /// dtCode holds the code rows that the combos and radio labels filter by CD_CDD_FK.
        /// dtChrist is the member table the grid shows, and every row action reads or edits it.
        /// </summary>
        DataTable dtCode, dtCodeDefine, dtChrist, dtcLocal, dtcTeaching;
        /// <summary>
        /// Row behind the grid's focused row, kept in step by FocusedRowHandleChanged. It is null
        /// when no row is focused, and the edit popup, double-click and Enter handlers do nothing
        /// while it is null.
        /// </summary>
        DataRow drCurrentChrist;

        /// <summary>
        /// rowPageCurrent is 1 for a fresh search and grows with each "more" click; a search clears
        /// dtChrist first only at 1. rowPageMaxRows holds the total the last query reported and
        /// decides whether the "more" button stays enabled.
        /// </summary>
        int rowPageCurrent, rowPageMaxRows;
        /// <summary>
        /// isGridAllChecked is the state the next all-check click inverts. bolIsSearchComboChrist
        /// and isChangSelect_InDate are one-shot suppressors: while one is false, the next handler
        /// that reads it sets it back to true and returns without searching.
        /// </summary>
        bool isGridAllChecked, bolIsSearchComboChrist, isChangSelect_InDate;

        /// <summary>
        /// Mode of the last search, reused by the "more" and re-select buttons.
        /// </summary>
        ChristMemberFilter christSearchFilterMode;

        // 검색조건부 왼쪽 상단에 입력된 검색 필드
        private ChristListSearchKey cm_List_Filter;
        private ChristListSearchKey familySerchKey;
        #endregion ---------------------------------------------------------------------------
        #region - [초기화 영역] --------------------------------------------------------------
        public UclChristianManager()
        {
            InitializeComponent();
        }

        //초기화 영역
        private void UserControl_Initialized(object sender, EventArgs e)
        {
            fUserInitControl();

            // Only the two Lite editions are limited. The main window's limit helper gets the
            // maximum member count from the database, and other editions leave the Insert button
            // as it is.
            switch (App.ThisVersion)
            {
                case SystemVersion.LiteFree:
                case SystemVersion.Lite:
                    // lite 버전일때 성도 제한 설정 사항
                    MainFrameWindow main = CommUtility.fGetMainFrameWindow();
                    // A true first element in the helper's result disables the Insert button for
                    // the lifetime of this control.
                    if (main.branovan_lite_Set_Limit_Free((bool?)false, App.dbCmdHelper.mChrist_MaxCount(), 0)[0])
                    {
                        this.button_DefaultTop_Christ_Insert.IsEnabled = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Order matters here. The DataSets must exist, and dtCode/dtCodeDefine must be taken from
        /// them, before mUser_Collection_Init fills and filters them. App.appDateTimeNowInit must
        /// be set before mUser_Init_SearchField writes today's MM-dd into the birthday boxes.
        /// Calling this again for a refresh swaps in new DataSets and rebinds the grid.
        /// </summary>
        private void fUserInitControl()
        {
            // Today's date comes from the database helper rather than the local clock. The
            // birthday defaults and the month/week buttons read this value.
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();
            textBox_ChirstList_Filter.IsReadOnly = false;

            // The filter object is reused by every detailed search, which clears it again before
            // filling it.
            cm_List_Filter = new ChristListSearchKey();
            cm_List_Filter.Data_Clear_ALL();
            
            // Start state: no focused member, all-check off, and search events allowed until the
            // suppressed resets below.
            this.drCurrentChrist = null;
            this.isGridAllChecked = false;
            this.bolIsSearchComboChrist = true;

            familySerchKey = new ChristListSearchKey();

            // Each false is consumed by the handler that the following assignment raises, if it
            // raises one, so these resets of the birthday box and radioBUtton_M_C run no query.
            // The final true restores normal searching even if one of the assignments raised no
            // event.
            bolIsSearchComboChrist = false;
            checkBox_BirthDay_IsSelect.IsChecked = true;

            bolIsSearchComboChrist = false;
            checkBox_BirthDay_IsSelect.IsChecked = false;

            bolIsSearchComboChrist = false;
            radioBUtton_M_C.IsChecked = true;
            bolIsSearchComboChrist = true;

            this.dsBranovan = new DsBRANOVAN();
            // The code tables and the member table share one DataSet, so filling dsBranovanCode also
            // fills dsBranovan.
            this.dsBranovanCode = dsBranovan;
            this.dsBranovanAdd = new DsBRANOVAN();
            this.dsUmcsLocal = new DsBRANOVAN();
            this.dsUmcsTeaching = new DsBRANOVAN();
            // Tables are looked up by name in the DataSets just created. A later call must
            // reassign these fields, because the old instances are dropped.
            this.dtChrist = dsBranovan.Tables["CHRIST_MEMBER"];
            this.dtCode = dsBranovanCode.Tables["CHRIST_CODE"];
            this.dtCodeDefine = dsBranovanCode.Tables["CHRIST_CODE_DEFINE"];
            this.dtcLocal = dsUmcsLocal.Tables["ORGANIZATION_MASTER"];
            this.dtcTeaching = dsUmcsTeaching.Tables["ORGANIZATION_MASTER"];
            this.dtCode.Clear();
            this.dtCodeDefine.Clear();
            this.dtChrist.Clear();

            this.mUser_Collection_Init();

            // Paging starts over at page 1 with no reported total.
            this.rowPageCurrent = 1;
            this.rowPageMaxRows = 0;
            // The grid is bound to the table's DefaultView, so adding, removing or editing
            // dtChrist rows (search, delete, checkbox toggles) shows in the grid without
            // rebinding.
            christList_GridControl.ItemsSource = dtChrist.DefaultView;
            dtChrist.Clear();

            mUser_Init_SearchField();

        }

        /// <summary>
        /// Fills dsBranovanCode with the code tables, then builds every combo and radio label from
        /// dtCode by CD_CDD_FK value, sorted by CD_SORT_NO. Any exception shows one error box and
        /// leaves the controls filled so far in place; the later steps are skipped.
        /// </summary>
        private void mUser_Collection_Init()
        {
            try
            {
                this.dtCode.Clear();
                this.dtCodeDefine.Clear();

                // 기초 테이블을 가져옴
                App.dbCmdHelper.mChristCode_Fill(this.dsBranovanCode);

                
                // 초기화 영역
                // 성별 설정
                this.comboBoxEdit_Gender.ItemsSource = new DataView(this.dtCode, "CD_CDD_FK = 1", "CD_SORT_NO", DataViewRowState.CurrentRows);

                // 결혼여부
                this.comboBoxEdit_Married.ItemsSource = new DataView(this.dtCode, "CD_CDD_FK = 6", "CD_SORT_NO", DataViewRowState.CurrentRows);


                // 검색조건부 셋팅...
                // 직분
                this.combobox_Search_CM_DUTY.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 11, true, " 직분");
                // The false set just before each SelectedIndex = 0 lets the shared selection
                // handler consume that change instead of querying. The detailed search treats
                // index 0 of these combos as "no condition".
                bolIsSearchComboChrist = false;
                this.combobox_Search_CM_DUTY.SelectedIndex = 0;

                this.combobox_Search_CM_POSITION.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 12, true, " 직분상세");
                bolIsSearchComboChrist = false;
                this.combobox_Search_CM_POSITION.SelectedIndex = 0;

                // 교인구분
                this.combobox_Search_CM_TYPE.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 8, true, "  교인구분");
                bolIsSearchComboChrist = false;
                this.combobox_Search_CM_TYPE.SelectedIndex = 0;

                this.combobox_Search_CM_TYPE_SUB.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 15, true, "  구분상세");
                bolIsSearchComboChrist = false;
                this.combobox_Search_CM_TYPE_SUB.SelectedIndex = 0;
                

                // 신급
                this.comboBox_Search_CM_GRADE.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 10, true, "  신급");
                bolIsSearchComboChrist = false;
                this.comboBox_Search_CM_GRADE.SelectedIndex = 0;
                // Set back to true after the grade combo and false again only for the gender
                // combo, so only the reset assignments themselves are suppressed.
                bolIsSearchComboChrist = true;

                this.comboBox_Search_CM_GENDER.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 1, true, "  성별");
                bolIsSearchComboChrist = false;
                this.comboBox_Search_CM_GENDER.SelectedIndex = 0;
                bolIsSearchComboChrist = true;

                DataView dv = new DataView(this.dtCode, "CD_CDD_FK = 1", "CD_SORT_NO", DataViewRowState.CurrentRows);
                DataView dv2 = new DataView(this.dtCode, "CD_CDD_FK = 6", "CD_SORT_NO", DataViewRowState.CurrentRows);
                // Code group 31 with BT10010 and BT10020 supplies the labels of radioBUtton_M_Y
                // and radioBUtton_M_M; the detailed search sends the same two codes as birthday
                // types. A missing code leaves that radio with an empty label rather than failing.
                DataView dv3 = new DataView(this.dtCode, "CD_CDD_FK = 31 AND CD_CODE = 'BT10010'", "CD_SORT_NO", DataViewRowState.CurrentRows);
                if (dv3 != null && dv3.Count > 0)
                {
                    this.radioBUtton_M_Y.Content = dv3[0]["CD_TEXT"].ToString();
                }
                else
                {
                    this.radioBUtton_M_Y.Content = "";
                }

                DataView dv4 = new DataView(this.dtCode, "CD_CDD_FK = 31 AND CD_CODE = 'BT10020'", "CD_SORT_NO", DataViewRowState.CurrentRows);
                if (dv4 != null && dv4.Count > 0)
                {
                    this.radioBUtton_M_M.Content = dv4[0]["CD_TEXT"].ToString();
                }
                else
                {
                    this.radioBUtton_M_M.Content = "";
                }
            }
            catch (Exception ex)
            {
                // Shown once for any failure in the code fill or combo setup; the screen stays
                // open with whatever was bound before the error.
                MessageBox.Show("코드 초기화에 실패하였습니다. 화면을 종료하신 후 \n 다시 시도하여 주세요 \n" + ex.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion --------------------------------------------------------------------------
        #region - [[초기 셋팅 함수.. 이벤트에 놔두면 데이터 추가될때마다 데이터를 다시가져오므로..]] - 
        /// <summary>
        /// Shortcut for the None mode, which sends no filter object to the query.
        /// </summary>
        private void mUsr_Select_Christian()
        {
            mUsr_Select_Christian(ChristMemberFilter.None);
        }
        /// <summary>
        /// Runs the member query for the given mode and then refreshes the counters. None sends no
        /// filter, DetailFilter rebuilds cm_List_Filter from every search control, and any other
        /// mode only shows a prompt. A bad birthday entry returns early. On page 1 that leaves
        /// dtChrist already cleared and skips the counter and "more" button update at the end.
        /// </summary>
        private void mUsr_Select_Christian(ChristMemberFilter searchMode)
        {
            // Remembered so the "more" and re-select buttons repeat the same mode.
            christSearchFilterMode = searchMode;
            string searchKey = this.textBox_ChirstList_Filter.Text.Trim();

            // Reset before the query, so a failed or skipped query leaves a total of 0. That
            // disables the "more" button below, since any row count is at least 0.
            this.rowPageMaxRows = 0;
            // Only a fresh search (page 1) empties the table; on later pages the rows already
            // shown are kept.
            if (rowPageCurrent == 1)
                dtChrist.Clear();

            try
            {
                switch (searchMode)
                {
                    // Any mode other than None or DetailFilter queries nothing and keeps
                    // rowPageMaxRows at 0.
                    default:
                        MessageBox.Show("검색할 조건을 선택하여 주세요");
                        break;

                    case ChristMemberFilter.None:
                        rowPageMaxRows = App.dbCmdHelper.fChristMemberSelect(dsBranovan, ChristMemberFilter.None, null, false, false, 0, 0, null, null, null);
                        break;

                    case ChristMemberFilter.DetailFilter:
                        cm_List_Filter.Data_Clear_ALL();

                        // Today is read from the database again and stored globally. Its year,
                        // month and day are the fallbacks for the periodic birthday conversion
                        // further down.
                        DateTime ToDay = App.dbCmdHelper.get_ToDay();
                        App.appDateTimeNowInit = ToDay;

                        // Single quotes are stripped from the free-text key before it is stored. A
                        // key that is blank after that sets no text condition.
                        if (!string.IsNullOrWhiteSpace(textBox_ChirstList_Filter.Text.Trim().Replace("'", "")))
                        {
                            cm_List_Filter.ar_VarietySearch = textBox_ChirstList_Filter.Text.Trim().Replace("'", "");
                        }

                        // Each combo adds a condition only when its index is above 0 and the
                        // selected row's CD_TEXT is not blank. The value sent is the display text
                        // CD_TEXT, not a code. The selected item must be a DataRowView, or the
                        // cast throws into the outer catch.
                        if (this.comboBox_Search_CM_GRADE.SelectedIndex > 0 && !string.IsNullOrWhiteSpace(this.comboBox_Search_CM_GRADE.ToString()) && !string.IsNullOrWhiteSpace(((DataRowView)this.comboBox_Search_CM_GRADE.SelectedItem)["CD_TEXT"].ToString()))
                        {
                            cm_List_Filter.ar_CM_GRADE.Add(((DataRowView)this.comboBox_Search_CM_GRADE.SelectedItem)["CD_TEXT"].ToString());
                        }
                        if (this.combobox_Search_CM_DUTY.SelectedIndex > 0 && !string.IsNullOrWhiteSpace(this.combobox_Search_CM_DUTY.ToString()) && !string.IsNullOrWhiteSpace(((DataRowView)this.combobox_Search_CM_DUTY.SelectedItem)["CD_TEXT"].ToString()))
                        {
                            cm_List_Filter.ar_CM_DUTY.Add(((DataRowView)this.combobox_Search_CM_DUTY.SelectedItem)["CD_TEXT"].ToString());
                        }
                        if (this.combobox_Search_CM_POSITION.SelectedIndex > 0 && !string.IsNullOrWhiteSpace(this.combobox_Search_CM_POSITION.ToString()) && !string.IsNullOrWhiteSpace(((DataRowView)this.combobox_Search_CM_POSITION.SelectedItem)["CD_TEXT"].ToString()))
                        {
                            cm_List_Filter.ar_CM_POSITION.Add(((DataRowView)this.combobox_Search_CM_POSITION.SelectedItem)["CD_TEXT"].ToString());
                        }
                        if (this.combobox_Search_CM_TYPE.SelectedIndex > 0 && !string.IsNullOrWhiteSpace(this.combobox_Search_CM_TYPE.ToString()) && !string.IsNullOrWhiteSpace(((DataRowView)this.combobox_Search_CM_TYPE.SelectedItem)["CD_TEXT"].ToString()))
                        {
                            cm_List_Filter.ar_CM_TYPE.Add(((DataRowView)this.combobox_Search_CM_TYPE.SelectedItem)["CD_TEXT"].ToString());
                        }
                        if (this.combobox_Search_CM_TYPE_SUB.SelectedIndex > 0 && !string.IsNullOrWhiteSpace(this.combobox_Search_CM_TYPE_SUB.ToString()) && !string.IsNullOrWhiteSpace(((DataRowView)this.combobox_Search_CM_TYPE_SUB.SelectedItem)["CD_TEXT"].ToString()))
                        {
                            cm_List_Filter.ar_CM_TYPE_SUB.Add(((DataRowView)this.combobox_Search_CM_TYPE_SUB.SelectedItem)["CD_TEXT"].ToString());
                        }
                        if (this.comboBox_Search_CM_GENDER.SelectedIndex > 0 && !string.IsNullOrWhiteSpace(this.comboBox_Search_CM_GENDER.ToString()) && !string.IsNullOrWhiteSpace(((DataRowView)this.comboBox_Search_CM_GENDER.SelectedItem)["CD_TEXT"].ToString()))
                        {
                            cm_List_Filter.ar_CM_GENDER.Add(((DataRowView)this.comboBox_Search_CM_GENDER.SelectedItem)["CD_TEXT"].ToString());
                        }
                        #region - [등록기간 검색] -
                        // Register-date bounds are sent as yyyy-MM-dd strings. A blank editor
                        // sends no bound, so either side can stay open.
                        if (!string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.Text.Trim()))
                        {
                            cm_List_Filter.st_CM_REGISTER_DATETIME_START = this.dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyy-MM-dd");
                        }
                        if (!string.IsNullOrWhiteSpace(this.dateEdit_Search_END_IN_DATE.Text.Trim()))
                        {
                            cm_List_Filter.st_CM_REGISTER_DATETIME_END = this.dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd");
                        }
                        #endregion
                        #region - [양력 생년월일 검색] -
                        // Full birthday bounds have their dashes removed. Only an 8-character
                        // result, a yyyy-MM-dd entry for example, is validated and parsed for the
                        // and/or choice.
                        string tBdayS = this.textEdit_Search_Bday_s.Text.Trim().Replace("-", "");
                        string tBdayE = this.textEdit_Search_Bday_e.Text.Trim().Replace("-", "");
                        string tBdayLunarS = "";
                        string tBdayLunarE = "";
                        int bday_Lunar_d_s = 0;
                        int bday_Lunar_m_s = 0;
                        int bday_Lunar_d_e = 0;
                        int bday_Lunar_m_e = 0;
                        DateTime setDate_s = new DateTime();
                        DateTime setDate_e = new DateTime();
                        if (tBdayS.Length == 8)
                        {
                            // The 8 characters must parse as an int of at least 10000000. A
                            // leading zero such as "01234567", or any non-digit, is rejected with
                            // a message and focus goes back to the box.
                            if (!int.TryParse(tBdayS, out bday_Lunar_d_s) || bday_Lunar_d_s < 10000000)
                            {
                                System.Windows.MessageBox.Show("생년월일 날짜가 잘못되었습니다.");
                                this.textEdit_Search_Bday_s.Focus();
                                return; // 잘못되었으므로 묻지도 말고 리턴
                            }

                            // Index 0 or 1 of comboBox_Search_Bday_t also requires the original
                            // text to parse as a DateTime. Index 0 further converts that date with
                            // fConvertLunaToKorea_YearMonthDay, and the result must parse as an
                            // int or the search stops with a message.
                            if (this.comboBox_Search_Bday_t.SelectedIndex == 0 || this.comboBox_Search_Bday_t.SelectedIndex == 1)
                            {
                                if (!DateTime.TryParse(this.textEdit_Search_Bday_s.Text.Trim(), out setDate_s))
                                {
                                    System.Windows.MessageBox.Show("생년월일 날짜가 잘못되었습니다.");
                                    this.textEdit_Search_Bday_s.Focus();
                                    return; // 잘못되었으므로 묻지도 말고 리턴
                                }

                                if (this.comboBox_Search_Bday_t.SelectedIndex == 0)
                                {
                                    try
                                    {
                                        tBdayLunarS = CommUtility.fConvertLunaToKorea_YearMonthDay(setDate_s);
                                        bday_Lunar_m_s = int.Parse(tBdayLunarS);
                                    }
                                    catch
                                    {
                                        System.Windows.MessageBox.Show("입력하신 날짜가 잘못되었습니다. 정확한 양력일을 입력하여 주세요.");
                                        return;
                                    }
                                }
                            }
                        }

                        // Same checks for the end bound, written into the _e variables.
                        if (tBdayE.Length == 8)
                        {
                            if (!int.TryParse(tBdayE, out bday_Lunar_d_e) || bday_Lunar_d_e < 10000000)
                            {
                                System.Windows.MessageBox.Show("생년월일 날짜가 잘못되었습니다.");
                                this.textEdit_Search_Bday_e.Focus();
                                return; // 잘못되었으므로 묻지도 말고 리턴
                            }

                            if (this.comboBox_Search_Bday_t.SelectedIndex == 0 || this.comboBox_Search_Bday_t.SelectedIndex == 1)
                            {
                                if (!DateTime.TryParse(this.textEdit_Search_Bday_e.Text.Trim(), out setDate_e))
                                {
                                    System.Windows.MessageBox.Show("생년월일 날짜가 잘못되었습니다.");
                                    this.textEdit_Search_Bday_e.Focus();
                                    return; // 잘못되었으므로 묻지도 말고 리턴
                                }

                                if (this.comboBox_Search_Bday_t.SelectedIndex == 0)
                                {
                                    try
                                    {
                                        tBdayLunarE = CommUtility.fConvertLunaToKorea_YearMonthDay(setDate_e);
                                        bday_Lunar_m_e = int.Parse(tBdayLunarE);
                                    }
                                    catch
                                    {
                                        System.Windows.MessageBox.Show("입력하신 날짜가 잘못되었습니다. 정확한 양력일을 입력하여 주세요.");
                                        return;
                                    }
                                }
                            }
                        }

                        // The A birthday condition is set whenever either bound has 8 characters:
                        // index 2 sends BT10020, any other index BT10010. A bound that is not
                        // blank but not 8 characters is still passed as typed, while its parsed
                        // value stays 0 for the and/or choice.
                        if (tBdayS.Length == 8 || tBdayE.Length == 8)
                        {
                            cm_List_Filter.is_Bday_A_Search = true;
                            if (this.comboBox_Search_Bday_t.SelectedIndex == 2)
                            {
                                cm_List_Filter.st_Bday_A_Type = "BT10020";
                            }
                            else
                            {
                                cm_List_Filter.st_Bday_A_Type = "BT10010";
                            }

                            if (!string.IsNullOrWhiteSpace(tBdayS))
                            {
                                cm_List_Filter.st_Bday_A_Start = tBdayS;
                            }
                            if (!string.IsNullOrWhiteSpace(tBdayE))
                            {
                                cm_List_Filter.st_Bday_A_End = tBdayE;
                            }

                            // The joiner compares the parsed bounds. A start with no end gives
                            // start > 0 and " or ". No start with an end gives 0 > end, which is
                            // false, and " and ". A start above the end also gives " or ".
                            if (bday_Lunar_d_s < 1 && bday_Lunar_d_e < 1)
                            {
                                cm_List_Filter.st_Bday_A_AndOr = null;
                            }
                            else if (bday_Lunar_d_s > bday_Lunar_d_e)
                            {
                                cm_List_Filter.st_Bday_A_AndOr = " or ";
                            }
                            else
                            {
                                cm_List_Filter.st_Bday_A_AndOr = " and ";
                            }
                        }

                        // With index 0 the entered range (BT10010) is paired with its converted
                        // range as a second B condition typed BT10020. A bound whose conversion
                        // did not run stays blank and 0, and the B joiner uses the same comparison
                        // on the converted ints.
                        if (this.comboBox_Search_Bday_t.SelectedIndex == 0 && cm_List_Filter.is_Bday_A_Search)
                        {
                            cm_List_Filter.is_Bday_B_Search = true;

                            cm_List_Filter.st_Bday_B_Type = "BT10020";

                            if (!string.IsNullOrWhiteSpace(tBdayLunarS))
                            {
                                cm_List_Filter.st_Bday_B_Start = tBdayLunarS;
                            }
                            if (!string.IsNullOrWhiteSpace(tBdayLunarE))
                            {
                                cm_List_Filter.st_Bday_B_End = tBdayLunarE;
                            }

                            if (bday_Lunar_m_s < 1 && bday_Lunar_m_e < 1)
                            {
                                cm_List_Filter.st_Bday_B_AndOr = null;
                            }
                            else if (bday_Lunar_m_s > bday_Lunar_m_e)
                            {
                                cm_List_Filter.st_Bday_B_AndOr = " or ";
                            }
                            else
                            {
                                cm_List_Filter.st_Bday_B_AndOr = " and ";
                            }
                        }
                        #endregion
                        #region - [주기별 생년월일별 검색] -
                        // The periodic fields are nulled on every search, so an earlier month/day
                        // range cannot carry over when the box is unchecked or a bound is blank.
                        cm_List_Filter.st_A_Birthday_Type = null;
                        cm_List_Filter.date_A_Birthday_AndOr = null;
                        cm_List_Filter.date_A_Birthday_Start = null;
                        cm_List_Filter.date_A_Birthday_End = null;

                        cm_List_Filter.st_B_Birthday_Type = null;
                        cm_List_Filter.date_B_Birthday_AndOr = null;
                        cm_List_Filter.date_B_Birthday_Start = null;
                        cm_List_Filter.date_B_Birthday_End = null;

                        // The periodic search runs only while checkBox_BirthDay_IsSelect is
                        // checked. Its bounds are MM-dd texts with the dashes removed, so "03-05"
                        // becomes "0305".
                        if (this.checkBox_BirthDay_IsSelect.IsChecked == true)
                        {
                            if (this.textEdit_Search_Brithday_S.EditValue != null && !string.IsNullOrWhiteSpace(this.textEdit_Search_Brithday_S.EditValue.ToString().Trim().Replace("-", "")))
                            {
                                cm_List_Filter.date_A_Birthday_Start = this.textEdit_Search_Brithday_S.EditValue.ToString().Trim().Replace("-", "");
                            }
                            
                            if (this.textEdit_Search_Brithday_E.EditValue != null && !string.IsNullOrWhiteSpace(this.textEdit_Search_Brithday_E.EditValue.ToString().Trim().Replace("-", "")))
                            {
                                cm_List_Filter.date_A_Birthday_End = this.textEdit_Search_Brithday_E.EditValue.ToString().Trim().Replace("-", "");
                            }

                            // A single bound becomes both bounds: a start of "0305" with an empty
                            // end searches "0305" to "0305".
                            if (cm_List_Filter.date_A_Birthday_Start == null || cm_List_Filter.date_A_Birthday_End == null)
                            {
                                if (cm_List_Filter.date_A_Birthday_Start == null)
                                    cm_List_Filter.date_A_Birthday_Start = cm_List_Filter.date_A_Birthday_End;

                                if (cm_List_Filter.date_A_Birthday_End == null)
                                    cm_List_Filter.date_A_Birthday_End = cm_List_Filter.date_A_Birthday_Start;
                            }

                            if (!string.IsNullOrWhiteSpace(cm_List_Filter.date_A_Birthday_Start) && !string.IsNullOrWhiteSpace(cm_List_Filter.date_A_Birthday_End))
                            {
                                // The A type is radioBUtton_M_M's CommandParameter when that radio
                                // is checked. Otherwise it is radioBUtton_M_Y's, which also
                                // applies while radioBUtton_M_C is the checked one.
                                cm_List_Filter.is_A_Birthday_Search = true;
                                if (radioBUtton_M_M.IsChecked == true)
                                {
                                    cm_List_Filter.st_A_Birthday_Type = radioBUtton_M_M.CommandParameter.ToString();
                                }
                                else // YY
                                {
                                    cm_List_Filter.st_A_Birthday_Type = radioBUtton_M_Y.CommandParameter.ToString();
                                }

                                // Month/day strings compare as ints. "1220" to "0110" gives 1220 >
                                // 110 and " or ", so a range passing the year end is joined with
                                // or; "0301" to "0331" gives " and ". Non-digit text makes
                                // int.Parse throw into the outer catch, and no query runs.
                                int tIntA = int.Parse(cm_List_Filter.date_A_Birthday_Start);
                                int tIntB = int.Parse(cm_List_Filter.date_A_Birthday_End);
                                if (tIntA > tIntB)
                                    cm_List_Filter.date_A_Birthday_AndOr = " or ";
                                else
                                    cm_List_Filter.date_A_Birthday_AndOr = " and ";
                            }

                            // With radioBUtton_M_C checked, each bound is also converted in the
                            // current year with fConvertLunaToKorea_MonthDay and sent as a B
                            // condition typed with radioBUtton_M_M's CommandParameter.
                            if (radioBUtton_M_C.IsChecked == true)
                            {
                                if (this.textEdit_Search_Brithday_S.EditValue != null && !string.IsNullOrWhiteSpace(this.textEdit_Search_Brithday_S.EditValue.ToString().Trim().Replace("-", "")))
                                {
                                    try
                                    {
                                        // The text must contain a dash. "0305" splits into one
                                        // part, so reading the second part throws, and the catch
                                        // turns that into the message and an early return.
                                        string[] sAr = this.textEdit_Search_Brithday_S.EditValue.ToString().Trim().Split('-');

                                        int mnt = int.Parse(sAr[0]);
                                        int dy = int.Parse(sAr[1]);

                                        // Start fallbacks: a month outside 1 to 12 becomes today's
                                        // month, and a day below 1 becomes today's day. A day past
                                        // the month's end, such as "02-30", makes the DateTime
                                        // constructor throw into the catch.
                                        if (mnt > 12 || mnt < 1)
                                            mnt = ToDay.Month;

                                        if (dy < 1)
                                            dy = ToDay.Day;

                                        DateTime setDateWk = new DateTime(ToDay.Year, mnt, dy);
                                        cm_List_Filter.date_B_Birthday_Start = CommUtility.fConvertLunaToKorea_MonthDay(setDateWk);
                                    }
                                    catch
                                    {
                                        System.Windows.MessageBox.Show("입력하신 날짜가 잘못되었습니다. 정확한 양력일을 입력하여 주세요.");
                                        return;
                                    }
                                }
                                if (this.textEdit_Search_Brithday_E.EditValue != null && !string.IsNullOrWhiteSpace(this.textEdit_Search_Brithday_E.EditValue.ToString().Trim().Replace("-", "")))
                                {
                                    try
                                    {
                                        string[] eAr = this.textEdit_Search_Brithday_E.EditValue.ToString().Trim().Split('-');
                                        int mnt = int.Parse(eAr[0]);
                                        int dy = int.Parse(eAr[1]);

                                        // End fallbacks differ. A bad month becomes 12, and the
                                        // day is capped at the month's last day, computed as the
                                        // 1st plus one month minus one day, so "02-31" becomes day
                                        // 28 or 29 of the current year. A day below 1 still throws
                                        // into the catch.
                                        if (mnt > 12 || mnt < 1)
                                            mnt = 12;

                                        DateTime setDateE = new DateTime(ToDay.Year, mnt, 1).AddMonths(1).AddDays(-1);
                                        if (dy > setDateE.Day)
                                            dy = setDateE.Day;

                                        DateTime setDateWk = new DateTime(ToDay.Year, mnt, dy);
                                        cm_List_Filter.date_B_Birthday_End = CommUtility.fConvertLunaToKorea_MonthDay(setDateWk);
                                    }
                                    catch
                                    {
                                        System.Windows.MessageBox.Show("입력하신 날짜가 잘못되었습니다. 정확한 양력일을 입력하여 주세요.");
                                        return;
                                    }
                                }
                                // The B condition is used only when both converted bounds are not
                                // blank; its joiner follows the same int comparison as the A
                                // range.
                                if (!string.IsNullOrWhiteSpace(cm_List_Filter.date_B_Birthday_Start) && !string.IsNullOrWhiteSpace(cm_List_Filter.date_B_Birthday_End))
                                {
                                    cm_List_Filter.is_B_Birthday_Search = true;
                                    cm_List_Filter.st_B_Birthday_Type = radioBUtton_M_M.CommandParameter.ToString();

                                    int tIntA = int.Parse(cm_List_Filter.date_B_Birthday_Start);
                                    int tIntB = int.Parse(cm_List_Filter.date_B_Birthday_End);
                                    if (tIntA > tIntB)
                                        cm_List_Filter.date_B_Birthday_AndOr = " or ";
                                    else
                                        cm_List_Filter.date_B_Birthday_AndOr = " and ";
                                }
                            }
                        }
                        #endregion

                        if (rowPageCurrent == 1)
                            dtChrist.Clear();

                        // Paging arguments go in as 0. The fill goes into dsBranovan, whose
                        // CHRIST_MEMBER table is dtChrist, and the returned total is kept for the
                        // counters.
                        rowPageMaxRows = App.dbCmdHelper.fChristMemberSelect(dsBranovan, searchMode, null, false, false, 0, 0, null, null, cm_List_Filter);
                        
                        break;
                }
            }
            catch (Exception ex)
            {
                // Query and parsing errors land here. rowPageMaxRows then stays 0, and the update
                // below still runs.
                MessageBox.Show(ex.Message + "\n" + (ex.InnerException != null ? ex.InnerException.Message : ""));
            }

            // 최대건수보다 현재까지 조회한 건수가 많으면 MoreData버튼 비활성
            if (dtChrist.Rows.Count >= this.rowPageMaxRows)
            {
                this.button_Christinfo_Search_More.IsEnabled = false;
            }
            else
            {
                this.button_Christinfo_Search_More.IsEnabled = true;
            }
            
            // Two counters: the rows now in the grid and the total the query reported.
            this.textblock_ChristList_GridCount.Text = dtChrist.Rows.Count.ToString();
            this.textblock_ChristList_DbMaxCount.Text = this.rowPageMaxRows.ToString();
        }
        #endregion -------------------------------------------------------------------------
        #region - [리스트 영역 관련] -

        /// <summary>
        /// Puts every search control back to its neutral value: each combo to index 0 with the
        /// change suppressed, both periodic birthday boxes to today's MM-dd, the birthday box
        /// unchecked and the free-text key cleared.
        /// </summary>
        private void mUser_Init_SearchField()
        {
            bolIsSearchComboChrist = false;
            this.comboBox_Search_CM_GRADE.SelectedIndex = 0;

            bolIsSearchComboChrist = false;
            this.combobox_Search_CM_DUTY.SelectedIndex = 0;

            bolIsSearchComboChrist = false;
            this.combobox_Search_CM_POSITION.SelectedIndex = 0;

            bolIsSearchComboChrist = false;
            this.combobox_Search_CM_TYPE.SelectedIndex = 0;

            bolIsSearchComboChrist = false;
            this.combobox_Search_CM_TYPE_SUB.SelectedIndex = 0;

            bolIsSearchComboChrist = false;
            this.comboBox_Search_CM_GENDER.SelectedIndex = 0;
            bolIsSearchComboChrist = true;

            // The register-date flag is held false only while the birthday texts are written, then
            // set back to true.
            isChangSelect_InDate = false;

            isChangSelect_InDate = false;

            this.textEdit_Search_Brithday_S.Text = App.appDateTimeNowInit.ToString("MM-dd");
            this.textEdit_Search_Brithday_E.Text = App.appDateTimeNowInit.ToString("MM-dd");
            isChangSelect_InDate = true;

            // The combo flag is true again at this point. If the box was checked, its Unchecked
            // handler runs a search, still with the old free-text key, because that key is cleared
            // on the next line.
            checkBox_BirthDay_IsSelect.IsChecked = false;

            textBox_ChirstList_Filter.Text = "";
        }

        // 성도 정보 팝업
        private void mUser_OpenPop_Christ_Insert()
        {
            // The popup gets dtChrist in insert mode, with no key and no row. The whole control is
            // disabled while the modal window is open and enabled again in finally, even if
            // ShowDialog throws; the grid gets focus back afterwards.
            PopChristianDetail wd = new PopChristianDetail(EmPageActMove.Insert, null, dtChrist, null);

            this.IsEnabled = false;
            try
            {
                wd.ShowInTaskbar = true;
                wd.ShowDialog();
            }
            finally { this.IsEnabled = true; }

            this.christList_TableView.Focus();
        }

        private void mUser_OpenPop_Christ_Mody()
        {
            // Needs a focused row with a non-blank CM_SEQ. long.Parse below throws on any other
            // non-numeric text, and nothing on this path catches it.
            if (drCurrentChrist == null)
                return;
            if (string.IsNullOrWhiteSpace(drCurrentChrist["CM_SEQ"].ToString()))
                return;

            // Edit mode passes the parsed key, dtChrist and the focused DataRow itself.
            PopChristianDetail wd = new PopChristianDetail(EmPageActMove.Mody, long.Parse(drCurrentChrist["CM_SEQ"].ToString()), dtChrist, drCurrentChrist);

            this.IsEnabled = false;
            try
            {
                wd.ShowInTaskbar = true;
                wd.ShowDialog();
            }
            finally { this.IsEnabled = true; }

            this.christList_TableView.Focus();
        }
        #endregion
        #region - [삭제 버튼 눌러 성도 삭제시 관련 데이터 확인하여 삭제] -
        /// <summary>
        /// Deletes checked rows in two passes. The first only confirms that at least one
        /// CM_GRID_CHECKED is true and asks one confirmation, with No as the default. The second
        /// asks the database about related records for each member, may ask again, deletes, and
        /// removes the row from dtChrist.
        /// </summary>
        private void button_DefaultTop_Christ_Delete_Click(object sender, RoutedEventArgs e)
        {
            bool isChecked = false;
            foreach (DataRowView dr in dtChrist.DefaultView)
            {
                // A cell counts as checked only when it is non-null, non-DBNull and bool.Parse
                // gives true.
                if (dr["CM_GRID_CHECKED"] != null && dr["CM_GRID_CHECKED"] != DBNull.Value && bool.Parse(dr["CM_GRID_CHECKED"].ToString()))
                {
                    isChecked = true;
                    break;
                }
            }

            if (!isChecked)
            {
                MessageBox.Show("삭대할 항목이 선택되지 않았습니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            else
            {
                if (MessageBox.Show("삭제하신 성도 데이터는 복구할수 없습니다.\n"
                                  + "헌금,심방,출결등 이전에 입력하신 데이터도 같이 삭제됩니다.\n\n"
                                  + "정말 삭제하시겠습니까?", "",
                                  MessageBoxButton.YesNo,
                                  MessageBoxImage.Exclamation,
                                  MessageBoxResult.No) != MessageBoxResult.Yes)
                {
                    return;
                }
            }

            try
            {
                long selSeq = 0;
                foreach (DataRowView dr in dtChrist.DefaultView)
                {
                    if (dr["CM_GRID_CHECKED"] != null && dr["CM_GRID_CHECKED"] != DBNull.Value && bool.Parse(dr["CM_GRID_CHECKED"].ToString()))
                    {
                        // CM_SEQ is cast straight to long, so the column must hold a boxed long;
                        // anything else throws into the catch below.
                        selSeq = (long)dr["CM_SEQ"];
                        string delMessage = "";

                        // The helper returns a list of flags and a list of counts. Going by the
                        // prompt texts below, index 0 flags that the member's data exists, and
                        // indexes 1 to 4 cover offerings, visitation as target, visitation as
                        // minister, and attendance.
                        var tmpData = App.dbCmdHelper.fChristMember_IsInserted_Data(selSeq);
                        var boolData = (List<bool>)tmpData[0];
                        var longData = (List<long>)tmpData[1];

                        // When flag 0 is false the user is asked whether to go on. No stops the
                        // whole loop, so the remaining checked members are left in place. The
                        // prompt shows only the name, because the format uses argument {1}.
                        if (!boolData[0])
                        {
                            if (MessageBox.Show(string.Format("성도: {1}의 데이터가 없습니다.\n계속 하시겠습니까?", dr["CM_SEQ"].ToString(), dr["CM_NAME"].ToString()), "",
                                                MessageBoxButton.YesNo,
                                                MessageBoxImage.Exclamation,
                                                MessageBoxResult.No) == MessageBoxResult.No)
                            {
                                break;
                            }
                        }

                        delMessage = "";
                        // Counts are formatted with "#,0", so 1234 becomes "1,234", one line per
                        // kind of related data.
                        if (boolData[1])
                        {
                            delMessage += "헌금(수입): " + longData[1].ToString("#,0") + "건\n";
                        }
                        if (boolData[2])
                        {
                            delMessage += "심방(대상자): " + longData[2].ToString("#,0") + "건\n";
                        }
                        if (boolData[3])
                        {
                            delMessage += "심방(교역자): " + longData[3].ToString("#,0") + "건\n";
                        }
                        if (boolData[4])
                        {
                            delMessage += "출석: " + longData[4].ToString("#,0") + "건\n";
                        }

                        // Only members with related data get this second prompt. No skips just
                        // this member and moves on, Cancel or closing the box stops the loop, and
                        // Yes falls through to the delete.
                        if (delMessage.Length > 0)
                        {
                            var dialogResult = MessageBox.Show("추가 데이터가 등록된 성도입니다. 삭제하시겠습니까?" +
                                                                  "\n\n성도: " + dr["CM_NAME"].ToString() + "\n" + delMessage, "",
                                              MessageBoxButton.YesNoCancel,
                                              MessageBoxImage.Exclamation,
                                              MessageBoxResult.No);
                            if (dialogResult == MessageBoxResult.No)
                            {
                                continue;
                            }
                            else if (dialogResult != MessageBoxResult.Yes)
                            {
                                break;
                            }
                        }

                        // A result below 1 counts as nothing deleted. The error names the member
                        // and stops the loop, leaving that row in the grid.
                        int result = -1;
                        result = App.dbCmdHelper.fChristMemberDelete(selSeq);
                        if (result < 1)
                        {
                            MessageBox.Show(string.Format("성도: {0}의 데이터를 삭제하지 못하였습니다.\n재조회 후 다시 시도하여 주세요.", dr["CM_NAME"].ToString()), "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                            break;
                        }
                        // The row is removed locally only after the database delete reported
                        // success.
                        dtChrist.Rows.Remove(dr.Row);

                    }
                }
            }
            catch(Exception ex)
            {
                // Members deleted before the exception stay deleted, and the message does not list
                // them.
                MessageBox.Show("성도 삭제에 실패하였습니다. 화면을 종료후 다시 시도하여 주세요\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
        }
        #endregion
        #region - [리스트 영역 이벤트 구문] -

        /// <summary>
        /// Keeps drCurrentChrist in step with the focused grid row; edit, double-click and Enter
        /// all depend on it.
        /// </summary>
        private void christList_TableView_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            if (christList_GridControl.GetFocusedRow() == null)
            {
                this.drCurrentChrist = null;
                return;
            }
            this.drCurrentChrist = ((DataRowView)christList_GridControl.GetFocusedRow()).Row;
        }

        /// <summary>
        /// Clicking the grdColumn_Checked column flips CM_GRID_CHECKED on the grid's focused row.
        /// </summary>
        private void christList_TableView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TableView tb = (TableView)sender;
            int rowHandle = tb.GetRowHandleByMouseEventArgs(e);
            ColumnBase column = ((TableView)sender).GetColumnByMouseEventArgs(e);

            if (column != null)
            { if (column.Name == "grdColumn_Checked")
                {
                    if (christList_GridControl.GetFocusedRow() == null || dtChrist.Rows.Count == 0)
                    {
                        return;
                    }
                    else
                    {
                        DataRow curRow = ((DataRowView)christList_GridControl.GetFocusedRow()).Row;
                        // A null, DBNull or blank cell becomes false, not true, so the first click
                        // on such a cell leaves it unchecked and the second click checks it. A
                        // non-blank cell must hold a bool for the cast.
                        if (curRow["CM_GRID_CHECKED"] != null && curRow["CM_GRID_CHECKED"] != System.DBNull.Value && !string.IsNullOrWhiteSpace(curRow["CM_GRID_CHECKED"].ToString()))
                        {
                            if ((bool)curRow["CM_GRID_CHECKED"])
                                curRow["CM_GRID_CHECKED"] = false;
                            else
                                curRow["CM_GRID_CHECKED"] = true;
                        }
                        else
                        {
                            curRow["CM_GRID_CHECKED"] = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Double-click opens the edit popup unless it lands on the checkbox column, which MouseUp
        /// handles, or no row is current.
        /// </summary>
        private void christList_TableView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TableView tb = (TableView)sender;
            int rowHandle = tb.GetRowHandleByMouseEventArgs(e);
            ColumnBase column = ((TableView)sender).GetColumnByMouseEventArgs(e);

            if (column != null && drCurrentChrist != null)
            {
                if (column.Name != "grdColumn_Checked")
                {
                    mUser_OpenPop_Christ_Mody();
                }
            }
        }

        /// <summary>
        /// Enter on the grid opens the edit popup for the current row; other keys do nothing here.
        /// </summary>
        private void christList_TableView_KeyUp(object sender, KeyEventArgs e)
        {
            if (drCurrentChrist == null) { return; }
            if (e.Key == System.Windows.Input.Key.Return)
            {
                mUser_OpenPop_Christ_Mody();
            }
        }
        #endregion
        #region - [검색 조건 이벤트] -

        /// <summary>
        /// The search button starts a fresh detailed search from page 1.
        /// </summary>
        private void button_Christinfo_Search_Click(object sender, RoutedEventArgs e)
        {
            rowPageCurrent = 1;
            this.mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
        }

        /// <summary>
        /// Increments the page and repeats the last mode. dtChrist is cleared only on page 1, so
        /// the rows already shown are kept during the query.
        /// </summary>
        private void button_Christinfo_Search_More_Click(object sender, RoutedEventArgs e)
        {
            rowPageCurrent++;
            this.mUsr_Select_Christian(this.christSearchFilterMode);
        }

        /// <summary>
        /// Enter in the free-text box starts a fresh detailed search, and Escape clears the text
        /// without searching. Focus returns to the box after any key.
        /// </summary>
        private void textBox_ChirstList_Filter_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                rowPageCurrent = 1;
                mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
            }
            else if (e.Key == Key.Escape)
            {
                textBox_ChirstList_Filter.Text = "";
            }
            textBox_ChirstList_Filter.Focus();
        }

        /// <summary>
        /// Shared handler for the search combos. A false flag is consumed and the change ignored;
        /// otherwise any selection change reruns the detailed search from page 1.
        /// </summary>
        private void comboBox_Search_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bolIsSearchComboChrist == false)
            {
                bolIsSearchComboChrist = true;
                return;
            }
            rowPageCurrent = 1;
            mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
        }

        /// <summary>
        /// Same one-shot pattern for the register-date editors, driven by isChangSelect_InDate.
        /// </summary>
        private void dateEdit_Search_IN_DATE_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (isChangSelect_InDate == false)
            {
                isChangSelect_InDate = true;
                return;
            }
            rowPageCurrent = 1;
            mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
        }

        /// <summary>
        /// Toggles one screen-wide state and writes it to every row in the view. The state ignores
        /// single-row clicks: from false, the first click checks all rows and the second clears
        /// them all, whatever was toggled in between.
        /// </summary>
        private void button_GridList_AllCheck_Click(object sender, RoutedEventArgs e)
        {
            if (isGridAllChecked)
                isGridAllChecked = false;
            else
                isGridAllChecked = true;

            foreach (DataRowView dr in dtChrist.DefaultView)
            {
                dr.Row["CM_GRID_CHECKED"] = isGridAllChecked;
            }
        }
        #endregion
        #region - [성도 등록 정보 이벤트] -

        private void button_DefaultTop_Christ_Insert_Click(object sender, RoutedEventArgs e)
        {
            this.mUser_OpenPop_Christ_Insert();
        }

        /// <summary>
        /// Resets the search controls and reruns the last mode. The reset can already start a
        /// search through the birthday checkbox, so two queries may run.
        /// </summary>
        private void button_DefaultTop_Christ_ReSelect_Click(object sender, RoutedEventArgs e)
        {
            mUser_Init_SearchField();
            mUsr_Select_Christian(christSearchFilterMode);
        }

        /// <summary>
        /// Exports the grid view as XLS in text mode to the path chosen in the save dialog; a
        /// cancelled dialog exports nothing.
        /// </summary>
        private void button_Default_Excel_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.FileName = "NewExcel";
            sfd.DefaultExt = ".xls";
            bool? ret = sfd.ShowDialog();
            if (ret != true)
                return;

            string xlsFile = @"C:\save001";

            if (ret == true)
            {
                xlsFile = sfd.FileName;
            }
            christList_TableView.ExportToXls(xlsFile, new DevExpress.XtraPrinting.XlsExportOptions(DevExpress.XtraPrinting.TextExportMode.Text));
        }

        /// <summary>
        /// Before the SMS screen opens, every checked row must have a phone number. The three
        /// CM_HP_NO parts are trimmed, stripped of dashes and joined, and one empty result stops
        /// the whole action. The entire dtChrist is then handed over, not only the checked rows.
        /// </summary>
        private void button_Default_Messgae_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (DataRowView dr in dtChrist.DefaultView)
                {
                    if (dr["CM_GRID_CHECKED"] != null && dr["CM_GRID_CHECKED"] != DBNull.Value)
                    {
                        if (!string.IsNullOrWhiteSpace(dr["CM_GRID_CHECKED"].ToString()))
                        {
                            if (bool.Parse(dr["CM_GRID_CHECKED"].ToString()))
                            {
                                string hp = (dr["CM_HP_NO_F"] == null || dr["CM_HP_NO_F"] == DBNull.Value ? "" : dr["CM_HP_NO_F"].ToString().Trim().Replace("-", "")) +
                                            (dr["CM_HP_NO_M"] == null || dr["CM_HP_NO_M"] == DBNull.Value ? "" : dr["CM_HP_NO_M"].ToString().Trim().Replace("-", "")) +
                                            (dr["CM_HP_NO_L"] == null || dr["CM_HP_NO_L"] == DBNull.Value ? "" : dr["CM_HP_NO_L"].ToString().Trim().Replace("-", ""));
                                if (string.IsNullOrWhiteSpace(hp))
                                {
                                    MessageBox.Show("전화번호가 입력되지 않은 항목이 있습니다.\n확인후 다시 시도하여 주세요",
                                                    "",
                                                    MessageBoxButton.OK,
                                                    MessageBoxImage.Warning);
                                    return;
                                }
                            }
                        }
                    }
                }

                // The main window and message pages are looked up by name in App's class
                // collection, and a missing entry or wrong type throws into the catch below. The
                // SMS content is shown first, then its nav item "m1" is selected, then the member
                // table is passed on.
                MainFrameWindow main = (MainFrameWindow)App._Contents_Get_ClassCollection("MainFrameWindow");
                main.fShowLayoutContent(OpenLayoutContent.OpenSmsSender);
                ChurchManager.ViewWindow.Message.PageMessage_Main fp = (ChurchManager.ViewWindow.Message.PageMessage_Main)App._Contents_Get_ClassCollection("PageMessage_Main");
                fp.f_select_NavBarItem_select("m1");

                ChurchManager.ViewWindow.Message.PageMessage_Sender sm = (ChurchManager.ViewWindow.Message.PageMessage_Sender)App._Contents_Get_ClassCollection("PageMessage_Sender");
                sm.MessageList_Insert(dtChrist);
            }
            catch(Exception ex)
            {
                MessageBox.Show("에러가 발생하였습니다.\n" + ex.Message, "[에러]", System.Windows.MessageBoxButton.OK);
            }
        }
        #endregion
        #region - [생년월일 관련 조건 이벤트] -

        /// <summary>
        /// Escape clears the start register date, and Enter runs a fresh detailed search.
        /// </summary>
        private void dateEdit_Search_Start_IN_DATE_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.dateEdit_Search_Start_IN_DATE.Text = "";
                return;
            }
            if (e.Key == System.Windows.Input.Key.Return)
            {
                rowPageCurrent = 1;
                mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
                return;
            }
        }

        /// <summary>
        /// Same keys for the end register date.
        /// </summary>
        private void dateEdit_Search_END_IN_DATE_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.dateEdit_Search_END_IN_DATE.Text = "";
                return;
            }
            if (e.Key == System.Windows.Input.Key.Return)
            {
                rowPageCurrent = 1;
                mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
                return;
            }
        }

        /// <summary>
        /// Shared by both periodic birthday boxes. Escape sets the editor's value to null, so on
        /// the next search that bound counts as blank and is copied from the other one. Enter
        /// searches from page 1.
        /// </summary>
        private void textEdit_Search_BrithDay_KeyUp(object sender, KeyEventArgs e)
        {
            TextEdit txtTmp = (TextEdit)sender;
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                txtTmp.EditValue = null;
                return;
            }
            if (e.Key == System.Windows.Input.Key.Return)
            {
                rowPageCurrent = 1;
                mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
                return;
            }
        }

        /// <summary>
        /// Month buttons are Image controls, so the sender cast needs an Image. "Now" fills both
        /// boxes with the current month. The others fill blank boxes with the current month, then
        /// rebuild the month from the start box's month with an offset of +1, -1 or 0, always in
        /// the current year, and search from page 1.
        /// </summary>
        private void button_Search_MoveMonth_MouseUp_B(object sender, MouseButtonEventArgs e)
        {
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();

            String senderName = "";
            senderName = ((System.Windows.Controls.Image)sender).Name.ToString();

            // Offset 0 with today's year and month gives the current month, used for "Now" and to
            // fill blank boxes.
            MonthOfMoveMonthInfo dofmmi = new MonthOfMoveMonthInfo(App.appDateTimeNowInit.Year, App.appDateTimeNowInit.Month, 0, true);

            if (senderName == "button_Search_MoveMonth_Now_B")
            {
                textEdit_Search_Brithday_S.EditValue = dofmmi.getMonthStart_MMdd("-");
                textEdit_Search_Brithday_E.EditValue = dofmmi.getMonthEndDate_MMdd("-");
            }
            else
            {
                if (this.textEdit_Search_Brithday_S.EditValue == null || string.IsNullOrWhiteSpace(this.textEdit_Search_Brithday_S.EditValue.ToString().Replace("-", "")) || this.textEdit_Search_Brithday_E.EditValue == null || string.IsNullOrWhiteSpace(this.textEdit_Search_Brithday_E.EditValue.ToString().Replace("-", "")))
                {
                    textEdit_Search_Brithday_S.EditValue = dofmmi.getMonthStart_MMdd("-");
                    textEdit_Search_Brithday_E.EditValue = dofmmi.getMonthEndDate_MMdd("-");
                }

                // Reached only if a box is still blank after the fill above, that is, if
                // MonthOfMoveMonthInfo returned blank text.
                if (this.textEdit_Search_Brithday_S.EditValue == null || string.IsNullOrWhiteSpace(this.textEdit_Search_Brithday_S.EditValue.ToString().Replace("-", "")) || this.textEdit_Search_Brithday_E.EditValue == null || string.IsNullOrWhiteSpace(this.textEdit_Search_Brithday_E.EditValue.ToString().Replace("-", "")))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                switch (senderName)
                {
                    case "button_Search_MoveMonth_Next_B":
                        // The month is the text before the first dash, so "03-05" gives 3. Text
                        // without a dash is parsed whole, and non-numeric text throws out of this
                        // handler, which has no catch.
                        dofmmi = new MonthOfMoveMonthInfo(App.appDateTimeNowInit.Year, int.Parse(textEdit_Search_Brithday_S.EditValue.ToString().Split('-')[0]), +1, true);
                        break;
                    case "button_Search_MoveMonth_Last_B":
                        dofmmi = new MonthOfMoveMonthInfo(App.appDateTimeNowInit.Year, int.Parse(textEdit_Search_Brithday_S.EditValue.ToString().Split('-')[0]), -1, true);
                        break;
                    default:
                        dofmmi = new MonthOfMoveMonthInfo(App.appDateTimeNowInit.Year, int.Parse(textEdit_Search_Brithday_S.EditValue.ToString().Split('-')[0]), 0, true);
                        break;
                }

                textEdit_Search_Brithday_S.Text = dofmmi.getMonthStart_MMdd("-");
                textEdit_Search_Brithday_E.Text = dofmmi.getMonthEndDate_MMdd("-");
            }

            rowPageCurrent = 1;
            mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
        }

        /// <summary>
        /// Week buttons: ToDay puts today's MM-dd in both boxes; Now fills in the current week; the
        /// other buttons fill blank boxes with the current week, then move from the start box by
        /// +1, -1 or 0 weeks. All of them search from page 1.
        /// </summary>
        private void button_Search_MoveWeek_MouseUp_B(object sender, MouseButtonEventArgs e)
        {
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();

            String senderName = "";
            senderName = ((System.Windows.Controls.Image)sender).Name.ToString();

            DayOfMoveWeekInfo dofmwi;

            if (senderName == "button_Search_MoveWeek_ToDay_B")
            {
                textEdit_Search_Brithday_S.Text = App.appDateTimeNowInit.ToString("MM-dd");
                textEdit_Search_Brithday_E.Text = App.appDateTimeNowInit.ToString("MM-dd");
                
            }
            else
            {
                // Built from today as yyyyMMdd with offset 0; its week start and end fill the
                // boxes for Now, or when a box is blank.
                dofmwi = new DayOfMoveWeekInfo(App.appDateTimeNowInit.ToString("yyyyMMdd"), 0, false);

                if (senderName == "button_Search_MoveWeek_Now_B")
                {
                    textEdit_Search_Brithday_S.Text = dofmwi.getWeekStartDate_MMdd("-");
                    textEdit_Search_Brithday_E.Text = dofmwi.getWeekEndDate_MMdd("-");
                }
                else if (this.textEdit_Search_Brithday_S.EditValue == null || string.IsNullOrWhiteSpace(this.textEdit_Search_Brithday_S.EditValue.ToString().Replace("-", "")) || this.textEdit_Search_Brithday_E.EditValue == null || string.IsNullOrWhiteSpace(this.textEdit_Search_Brithday_E.EditValue.ToString().Replace("-", "")))
                {
                    textEdit_Search_Brithday_S.Text = dofmwi.getWeekStartDate_MMdd("-");
                    textEdit_Search_Brithday_E.Text = dofmwi.getWeekEndDate_MMdd("-");
                }

                if (this.textEdit_Search_Brithday_S.EditValue == null || string.IsNullOrWhiteSpace(this.textEdit_Search_Brithday_S.EditValue.ToString().Replace("-","")) || this.textEdit_Search_Brithday_E.EditValue == null || string.IsNullOrWhiteSpace(this.textEdit_Search_Brithday_E.EditValue.ToString().Replace("-","")))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                // The Now button also reaches this switch and takes the default case, rebuilding
                // the week from the start it just wrote, with offset 0.
                switch (senderName)
                {
                    case "button_Search_MoveWeek_Next_B":
                        // The key is the current year joined to the start box without dashes: the
                        // int year followed by "0305" forms an 8-character yyyyMMdd string for a
                        // start of "03-05".
                        dofmwi = new DayOfMoveWeekInfo(App.appDateTimeNowInit.Year + this.textEdit_Search_Brithday_S.EditValue.ToString().Replace("-", ""), +1, false);
                        break;
                    case "button_Search_MoveWeek_Last_B":
                        dofmwi = new DayOfMoveWeekInfo(App.appDateTimeNowInit.Year + this.textEdit_Search_Brithday_S.EditValue.ToString().Replace("-", ""), -1, false);
                        break;
                    default:
                        dofmwi = new DayOfMoveWeekInfo(App.appDateTimeNowInit.Year + this.textEdit_Search_Brithday_S.EditValue.ToString().Replace("-", ""), 0, false);
                        break;
                }

                textEdit_Search_Brithday_S.Text = dofmwi.getWeekStartDate_MMdd("-");
                textEdit_Search_Brithday_E.Text = dofmwi.getWeekEndDate_MMdd("-");
            }

            rowPageCurrent = 1;
            mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
        }
        #endregion

        /// <summary>
        /// The gender combo uses the same one-shot flag as the other search combos.
        /// </summary>
        private void comboBox_Search_CM_GENDER_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bolIsSearchComboChrist == false)
            {
                bolIsSearchComboChrist = true;
                return;
            }
            rowPageCurrent = 1;
            mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenChristianManage);
        }




        private void Image_Setting_MouseUp(object sender, MouseButtonEventArgs e)
        {
            CommUtility.fMoveDxPage(OpenLayoutContent.OpenChristianSetup);
        }

        /// <summary>
        /// Enables the periodic birthday controls and refreshes today from the database. If either
        /// box is blank it fills both with today's MM-dd, then searches unless a pending false flag
        /// is consumed.
        /// </summary>
        private void checkBox_BirthDay_IsSelect_Checked(object sender, RoutedEventArgs e)
        {
            if (this.textEdit_Search_Brithday_S != null)
                this.textEdit_Search_Brithday_S.IsEnabled = true;
            if (this.textEdit_Search_Brithday_E != null)
                this.textEdit_Search_Brithday_E.IsEnabled = true;

            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();
            if (string.IsNullOrEmpty(this.textEdit_Search_Brithday_S.Text.Replace("-", "")) ||
                string.IsNullOrEmpty(this.textEdit_Search_Brithday_E.Text.Replace("-", "")))
            {
                this.textEdit_Search_Brithday_S.Text = App.appDateTimeNowInit.ToString("MM-dd");
                this.textEdit_Search_Brithday_E.Text = App.appDateTimeNowInit.ToString("MM-dd");
            }

            if (this.radioBUtton_M_C != null)
                this.radioBUtton_M_C.IsEnabled = true;
            if (this.radioBUtton_M_Y != null)
                this.radioBUtton_M_Y.IsEnabled = true;
            if (this.radioBUtton_M_M != null)
                this.radioBUtton_M_M.IsEnabled = true;

            if (this.button_Search_MoveWeek_ToDay_B != null)
                this.button_Search_MoveWeek_ToDay_B.IsEnabled = true;
            if (this.button_Search_MoveWeek_Last_B != null)
                this.button_Search_MoveWeek_Last_B.IsEnabled = true;
            if (this.button_Search_MoveWeek_Now_B != null)
                this.button_Search_MoveWeek_Now_B.IsEnabled = true;
            if (this.button_Search_MoveWeek_Next_B != null)
                this.button_Search_MoveWeek_Next_B.IsEnabled = true;

            if (this.button_Search_MoveMonth_Last_B != null)
                this.button_Search_MoveMonth_Last_B.IsEnabled = true;
            if (this.button_Search_MoveMonth_Now_B != null)
                this.button_Search_MoveMonth_Now_B.IsEnabled = true;
            if (this.button_Search_MoveMonth_Next_B != null)
                this.button_Search_MoveMonth_Next_B.IsEnabled = true;
            if (bolIsSearchComboChrist == false)
            {
                bolIsSearchComboChrist = true;
                return;
            }
            rowPageCurrent = 1;
            mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
        }

        /// <summary>
        /// Disables the same controls and searches again unless the flag suppresses it. With the
        /// box unchecked, the detailed search leaves the periodic fields null.
        /// </summary>
        private void checkBox_BirthDay_IsSelect_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.textEdit_Search_Brithday_S != null)
                this.textEdit_Search_Brithday_S.IsEnabled = false;
            if (this.textEdit_Search_Brithday_E != null)
                this.textEdit_Search_Brithday_E.IsEnabled = false;

            if (this.radioBUtton_M_C != null)
                this.radioBUtton_M_C.IsEnabled = false;
            if (this.radioBUtton_M_Y != null)
                this.radioBUtton_M_Y.IsEnabled = false;
            if (this.radioBUtton_M_M != null)
                this.radioBUtton_M_M.IsEnabled = false;

            if (this.button_Search_MoveWeek_ToDay_B != null)
                this.button_Search_MoveWeek_ToDay_B.IsEnabled = false;
            if (this.button_Search_MoveWeek_Last_B != null)
                this.button_Search_MoveWeek_Last_B.IsEnabled = false;
            if (this.button_Search_MoveWeek_Now_B != null)
                this.button_Search_MoveWeek_Now_B.IsEnabled = false;
            if (this.button_Search_MoveWeek_Next_B != null)
                this.button_Search_MoveWeek_Next_B.IsEnabled = false;

            if (this.button_Search_MoveMonth_Last_B != null)
                this.button_Search_MoveMonth_Last_B.IsEnabled = false;
            if (this.button_Search_MoveMonth_Now_B != null)
                this.button_Search_MoveMonth_Now_B.IsEnabled = false;
            if (this.button_Search_MoveMonth_Next_B != null)
                this.button_Search_MoveMonth_Next_B.IsEnabled = false;

            if (bolIsSearchComboChrist == false)
            {
                bolIsSearchComboChrist = true;
                return;
            }
            rowPageCurrent = 1;
            mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
        }

        /// <summary>
        /// Shared by the birthday radios. The checked radio decides the A and B birthday types, so
        /// a change reruns the search unless it is suppressed.
        /// </summary>
        private void radioBUtton_M_Checked(object sender, RoutedEventArgs e)
        {
            if (bolIsSearchComboChrist == false)
            {
                bolIsSearchComboChrist = true;
                return;
            }
            rowPageCurrent = 1;
            mUsr_Select_Christian(ChristMemberFilter.DetailFilter);
        }

        /// <summary>
        /// Prints the focused member. CM_SEQ must parse as a long, otherwise a message asks for a
        /// re-query; the print popup is modal.
        /// </summary>
        private void Button_Print_Christ_Info(object sender, RoutedEventArgs e)
        {
            if (this.christList_GridControl.GetFocusedRow() == null)
            {
                MessageBox.Show("인쇄할 성도를 선택하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            DataRowView dr = (DataRowView)this.christList_GridControl.GetFocusedRow();

            long seq = 0;
            if (!long.TryParse(dr["CM_SEQ"].ToString(), out seq))
            {
                MessageBox.Show("잘못된 데이터입니다. \n재조회후 다시 시도하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            PopChristianPrint pcp = new PopChristianPrint(seq);
            pcp.ShowDialog();
        }

        /// <summary>
        /// Same focused-row and key checks, then opens the modal offering certificate print popup.
        /// </summary>
        private void Button_Print_Christ_Donate(object sender, RoutedEventArgs e)
        {
            if (this.christList_GridControl.GetFocusedRow() == null)
            {
                MessageBox.Show("인쇄할 성도를 선택하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            DataRowView dr = (DataRowView)this.christList_GridControl.GetFocusedRow();

            long seq = 0;
            if (!long.TryParse(dr["CM_SEQ"].ToString(), out seq))
            {
                MessageBox.Show("잘못된 데이터입니다. \n재조회후 다시 시도하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            PopChristian_OfferingCertificate_Print opcop = new PopChristian_OfferingCertificate_Print(seq);
            opcop.ShowDialog();
        }

        /// <summary>
        /// Resets the search controls, then rebuilds everything: fUserInitControl creates new
        /// DataSets, reloads the codes and rebinds the grid to a newly created, cleared member
        /// table.
        /// </summary>
        private void button_Reflash_Click(object sender, RoutedEventArgs e)
        {
            mUser_Init_SearchField();
            fUserInitControl();
        }
    }
}
