/*
 * A WPF user control that lists visit records from the LOCALWORSHIP table in a DevExpress grid,
 * filtered by a date range, a name text and a status radio choice. fUserInitControl builds two
 * fresh DsBRANOVAN sets, loads the code tables, sets both search dates to today and runs the first
 * query through mUser_LocalWorship_Select, which every search, date-move, radio and reset handler
 * calls again. The grid's focus handler keeps drCurrentLocalWorShip current; the double-click,
 * Enter and modify-button handlers pass that row, the table and the grid to
 * PopVisitWorshipManageDetail. A checkbox column (LW_GRID_CHECKED) drives bulk delete, and the
 * whole grid can be exported to an xls file. isInitWindow keeps the radio handler from querying
 * while the control loads or while code sets a radio itself.
 */
using ChurchManager.Library;
using DevExpress.XtraPrinting;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace ChurchManager.ViewWindow
{
    ///　<summary>
    ///　UclVisitWorshipManage.xaml에 대한 상호 작용 논리
    ///　</summary>

    public partial class UclVisitWorshipManage : System.Windows.Controls.UserControl
    {
        #region "[Module Variable]"
        /// <summary>
        /// Two separate DsBRANOVAN instances: one holds the code tables, the other the visit list bound
        /// to the grid, so refilling one never clears the other.
        /// </summary>
        DsBRANOVAN dsBranovan_Code;
        DsBRANOVAN dsBranovan_LocalWorship;

        /// <summary>
        /// Reference a table inside dsBranovan_Code. It is reassigned each time fUserInitControl
        /// runs.
        /// </summary>
        DataTable dtCode;
        DataTable dtCodeDefine;
        /// <summary>
        /// The grid is bound to this table's DefaultView, so rows filled, edited or removed here
        /// show in the grid with no explicit refresh.
        /// </summary>
        DataTable dtLocalWorShip;

        /// <summary>
        /// Row under grid focus, kept by FocusedRowHandleChanged. It is null when nothing is
        /// focused. The double-click, Enter and modify-button handlers read it to decide whether to
        /// open the edit popup.
        /// </summary>
        DataRow drCurrentLocalWorShip = null;

        /// <summary>
        /// State of the select-all toggle. It is reset to false on init and on every reload, so the
        /// first click after a reload checks every row.
        /// </summary>
        bool isGridAllChecked = false;
        /// <summary>
        /// While true, radioButton_Search_All_Checked returns without querying. It is true from
        /// construction until Initialized, and briefly during the re-select button handler.
        /// </summary>
        bool isInitWindow;
        #endregion

        #region "[Window Loaded, Unloaded], [Window 초기화 Method]"
        public UclVisitWorshipManage()
        {
            // Set before InitializeComponent so a radio Checked event raised while the XAML loads
            // returns early. Otherwise it would query while dtLocalWorShip is still null and the
            // error box would appear.
            isInitWindow = true;
            InitializeComponent();
        }

        private void UserControl_Initialized(object sender, EventArgs e)
        {
            // Initialized fires after InitializeComponent has built the controls. From here on,
            // radio changes trigger queries, and the data setup below can reach the search
            // controls.
            isInitWindow = false;
            fUserInitControl();
        }
        #endregion

        #region "[User Define Fuction]"
        /// <summary>
        /// 화면 초기 기본 설정 메소드
        /// </summary>
        private void fUserInitControl()
        {
            /// 화면 구성하는 그리드 체크 박스 초기화
            isGridAllChecked = false;

            // Fresh DataSets on every call, including the refresh button. Any earlier rows and row
            // references belong to the discarded sets.
            dsBranovan_Code = new DsBRANOVAN();
            dsBranovan_LocalWorship = new DsBRANOVAN();

            dtCode = dsBranovan_Code.Tables["CHRIST_CODE"];
            dtCodeDefine = dsBranovan_Code.Tables["CHRIST_CODE_DEFINE"];
            dtLocalWorShip = dsBranovan_LocalWorship.Tables["LOCALWORSHIP"];

            dtCode.Clear();
            dtCodeDefine.Clear();
            dtLocalWorShip.Clear();

            // The grid must be rebound here, because after a refresh the old view belongs to the
            // previous DataSet and would no longer receive new rows.
            WorShipList_GridControl.ItemsSource = dtLocalWorShip.DefaultView;

            /// 화면 구성하는 날짜 값 초기화
            App.appDateTimeNowInit = DateTime.Now;

            /// 작업자 collection 데이터 
            mUser_Collection_Init();
            // Must run before mUser_LocalWorship_Select, which reads both date editors to build
            // the query.
            mUser_Search_InputData_Init();

            mUser_LocalWorship_Select();
        }

        /// <summary>
        ///  Program Collection Data를 Database로부터 읽어 오는 Method
        /// </summary>
        private void mUser_Collection_Init()
        {
            // Any failure is shown here in a message box with a prefix and does not escape to
            // the caller of fUserInitControl.
            try
            {
                /// 단일 Table에 쉬프트된 정보가 있으니 클리어하고 다시 사용해야함.
                dtCode.Clear();
                dtCodeDefine.Clear();

                /// database에서 list box 아이템을 가져온다.
                App.dbCmdHelper.mChristCode_Fill(dsBranovan_Code);
            }
            catch (Exception ex)
            {
                // ex.Message is shown; the original stack trace is not.
                MessageBox.Show("코드 초기화에 실패하였습니다. 다시 시도하여 주세요 \n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 검색 화면 콤포넌트 목록 초기화
        /// </summary>
        private void mUser_Search_InputData_Init()
        {
            // Start and end are both today, so the first query covers a single day.
            dateEdit_Search_Start_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
            dateEdit_Search_End_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
        }

        /// <summary>
        /// 성도 심방 관리 목록 불러오기
        /// </summary>
        private void mUser_LocalWorship_Select()
        {
            // Any failure below is caught and shown; the grid then stays empty because the table
            // is cleared first.
            try
            {
                /// 그리드 출력목록 초기화
                dtLocalWorShip.Clear();
                isGridAllChecked = false;

                /// 코드 목록
                ArrayList arrCmCd = null;
                // Whitespace-only or empty text leaves arrCmCd null. Otherwise the text is trimmed
                // and single quotes are removed, e.g. " O'Neil " becomes "ONeil".
                if (string.IsNullOrWhiteSpace(textBox_Search_LW_CM_NAME.Text) == false) /// 이름 
                {
                    arrCmCd = new ArrayList();
                    arrCmCd.Add(textBox_Search_LW_CM_NAME.Text.Trim().Replace("'", ""));
                }

                /// 진행상태
                ArrayList arrCmStace = null;
                // IsChecked is a nullable bool, so both the null check and the true comparison are
                // needed. When neither status radio is checked, arrCmStace stays null.
                if (radioButton_LW_STATUS_Approch.IsChecked != null && true == radioButton_LW_STATUS_Approch.IsChecked)
                {
                    arrCmStace = new ArrayList();
                    arrCmStace.Add("예약");
                }
                else if (radioButton_LW_STATUS_Complate.IsChecked != null && true == radioButton_LW_STATUS_Complate.IsChecked)
                {
                    arrCmStace = new ArrayList();
                    arrCmStace.Add("완료");
                }

                // Fills dsBranovan_LocalWorship, whose LOCALWORSHIP table is dtLocalWorShip, so
                // results reach the grid through its DefaultView. The dates are taken from the
                // editors' DateTime values and formatted yyyy-MM-dd.
                App.dbCmdHelper.mLocalWorShip_Select(dsBranovan_LocalWorship, false, null, null
                         , dateEdit_Search_Start_LW_DATE.DateTime.ToString("yyyy-MM-dd")
                         , dateEdit_Search_End_LW_DATE.DateTime.ToString("yyyy-MM-dd")
                         , arrCmCd
                         , null
                         , null
                         , arrCmStace);
            }
            catch (Exception ex)
            {
                MessageBox.Show("심방 내역 불러오는중 에러가 발생하였습니다.\n화면을 닫으신후 다시 시도하여주세요\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region "[Screen Event Area]"

        /// <summary>
        /// 뒤로 이동하는 그리드 내용이 선택 되었음을 체크하는 이벤트(그리드뷰에 헤더를 체크함)
        /// </summary>
        private void WorShipList_TableView_FocusedRowHandleChanged(object sender, DevExpress.Xpf.Grid.FocusedRowHandleChangedEventArgs e)
        {
            // GetFocusedRow returns null when no row is focused, e.g. on an empty grid. Clearing
            // the field keeps the edit handlers from opening a popup for a stale row.
            if (WorShipList_GridControl.GetFocusedRow() == null)
            {
                drCurrentLocalWorShip = null;
                return;
            }

            // Grid items are DataRowView because ItemsSource is a DataView; the underlying DataRow
            // is stored.
            drCurrentLocalWorShip = ((DataRowView)WorShipList_GridControl.GetFocusedRow()).Row;
        }

        /// <summary>
        /// 수정 내용 확인 이벤트
        /// </summary>
        private void WorShipList_TableView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (drCurrentLocalWorShip == null)
            {
                return;
            }

            DevExpress.Xpf.Grid.TableView tableView = (DevExpress.Xpf.Grid.TableView)sender;

            // Null when the click is not over a column, in which case no popup opens.
            DevExpress.Xpf.Grid.ColumnBase col = tableView.GetColumnByMouseEventArgs(e);
            

            // Double-clicks on the checkbox column are excluded, so toggling a check never opens
            // the edit popup.
            if (col != null && col.Name != "grdColumn_Checked")
            {
                if (drCurrentLocalWorShip == null)
                {
                    MessageBox.Show("수정할 항목을 선택하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                /// 수정 팝업
                PopVisitWorshipManageDetail popWin_VisitWorshipManageDetail = new PopVisitWorshipManageDetail(EmPageActMove.Mody, drCurrentLocalWorShip, this.dtLocalWorShip, this.WorShipList_GridControl);
                // The control is disabled while the modal popup is open; finally re-enables it
                // even if ShowDialog throws.
                this.IsEnabled = false;
                try
                {
                    popWin_VisitWorshipManageDetail.ShowDialog();
                }
                finally
                {
                    this.IsEnabled = true;
                }

                WorShipList_TableView.Focus();
            }
            
        }

        /// <summary>
        /// Enter키로 수정팝업 
        /// </summary>
        private void WorShipList_TableView_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Enter opens the modify popup, and only when a row is focused.
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                if (drCurrentLocalWorShip == null)
                {
                    return;
                }

                /// 수정 팝업
                PopVisitWorshipManageDetail popWin_VisitWorshipManageDetail = new PopVisitWorshipManageDetail(EmPageActMove.Mody, drCurrentLocalWorShip, this.dtLocalWorShip, this.WorShipList_GridControl);
                this.IsEnabled = false;
                try
                {
                    popWin_VisitWorshipManageDetail.ShowDialog();
                }
                finally
                {
                    this.IsEnabled = true;
                }
                
            }

            // Focus returns to the table view after any key, not only after Enter.
            WorShipList_TableView.Focus();

        }
        #endregion

        #region "이동 날짜 및 버튼 클릭 이벤트 제어"

        /// <summary>
        /// 날짜 이동 처리 조회 이벤트
        /// </summary>
        private void button_Search_MoveWeek_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The clock is read again on every click, so the today-based branches use the current
            // date rather than the load date.
            App.appDateTimeNowInit = DateTime.Now;
            string strObject = "";
            // One handler serves several Image buttons and branches on the sender's Name. A sender
            // that is not an Image would throw InvalidCastException here.
            strObject = ((System.Windows.Controls.Image)sender).Name.ToString();

            // ToDay sets a single-day range and skips the week calculation entirely.
            if (strObject == "button_Search_MoveWeek_ToDay")
            {
                dateEdit_Search_Start_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                dateEdit_Search_End_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
            }
            else
            {
                // Now first sets both dates to today. It then falls through to the switch's
                // default (offset 0), so the result is the whole week containing today, not a
                // single day.
                if (strObject == "button_Search_MoveWeek_Now")
                {
                    dateEdit_Search_Start_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    dateEdit_Search_End_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }
                else
                {
                    // An editor with blank text is reset to today for both ends before the week
                    // move is applied.
                    if (dateEdit_Search_Start_LW_DATE.DateTime == null || string.IsNullOrWhiteSpace(dateEdit_Search_Start_LW_DATE.Text))
                    {
                        dateEdit_Search_Start_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                        dateEdit_Search_End_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    }

                    // If only the end is blank, only the end is set to today; the start keeps its
                    // value.
                    if (dateEdit_Search_End_LW_DATE.DateTime == null || string.IsNullOrWhiteSpace(dateEdit_Search_End_LW_DATE.Text))
                    {
                        dateEdit_Search_End_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    }
                }

                // On a bad start date the message is shown and the method returns without
                // querying.
                if (dateEdit_Search_Start_LW_DATE.DateTime == null || string.IsNullOrWhiteSpace(dateEdit_Search_Start_LW_DATE.DateTime.ToShortDateString()))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                ChurchManager.Library.DayOfMoveWeekInfo dayOfMoveWeekInfo;
                switch (strObject)
                {
                    // Only the start date is used, formatted yyyyMMdd. Offset 1 moves to the next
                    // week, -1 to the previous week, and 0 keeps the week containing the start
                    // date.
                    case "button_Search_MoveWeek_Next":
                        dayOfMoveWeekInfo = new ChurchManager.Library.DayOfMoveWeekInfo(dateEdit_Search_Start_LW_DATE.DateTime.ToString("yyyyMMdd"), 1, true);
                        break;
                    case "button_Search_MoveWeek_Last":
                        dayOfMoveWeekInfo = new ChurchManager.Library.DayOfMoveWeekInfo(dateEdit_Search_Start_LW_DATE.DateTime.ToString("yyyyMMdd"), -1, true);
                        break;
                    default:
                        dayOfMoveWeekInfo = new ChurchManager.Library.DayOfMoveWeekInfo(dateEdit_Search_Start_LW_DATE.DateTime.ToString("yyyyMMdd"), 0, true);
                        break;
                }

                // Both ends are replaced with the computed week boundaries, formatted with "-" as
                // the separator, so the old end date has no effect.
                this.dateEdit_Search_Start_LW_DATE.EditValue = dayOfMoveWeekInfo.getWeekStartDate("-");
                this.dateEdit_Search_End_LW_DATE.EditValue = dayOfMoveWeekInfo.getWeekEndDate("-");
            }

            // Every path except the invalid-date guard ends with a reload.
            this.mUser_LocalWorship_Select();

        }



        /// <summary>
        /// 날짜 년단위 이동 조회 이벤트
        /// </summary>
        private void button_Search_MoveYear_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;
            string strObject = "";
            strObject = ((System.Windows.Controls.Image)sender).Name.ToString();

            // Now ignores the editors and uses the current year with offset 0, giving that year's
            // first and last dates.
            if (strObject == "button_Search_MoveYear_Now")
            {
                /// 현재년 
                ChurchManager.Library.YearOfMoveYearInfo dayOfMoveYearNow = new ChurchManager.Library.YearOfMoveYearInfo(App.appDateTimeNowInit.Year, 0);
                this.dateEdit_Search_Start_LW_DATE.EditValue = dayOfMoveYearNow.getYearStartDate("-");
                this.dateEdit_Search_End_LW_DATE.EditValue = dayOfMoveYearNow.getYearEndDate("-");
            }
            else
            {
                // If either editor is blank, both are reset to today, so the year move then works
                // from the current year.
                if (dateEdit_Search_Start_LW_DATE.DateTime == null || string.IsNullOrWhiteSpace(dateEdit_Search_Start_LW_DATE.Text) || dateEdit_Search_End_LW_DATE.DateTime == null || string.IsNullOrWhiteSpace(dateEdit_Search_End_LW_DATE.Text))
                {
                    dateEdit_Search_Start_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    dateEdit_Search_End_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }

                if (dateEdit_Search_Start_LW_DATE.DateTime == null || string.IsNullOrWhiteSpace(dateEdit_Search_Start_LW_DATE.DateTime.ToShortDateString()))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                ChurchManager.Library.YearOfMoveYearInfo dayOfMoveYearInfo;
                switch (strObject)
                {
                    // Only the start date's year is used, shifted by +1, -1 or 0. The end date is
                    // overwritten below.
                    case "button_Search_MoveYear_Next":
                        dayOfMoveYearInfo = new ChurchManager.Library.YearOfMoveYearInfo(dateEdit_Search_Start_LW_DATE.DateTime.Year, 1);
                        break;
                    case "button_Search_MoveYear_Last":
                        dayOfMoveYearInfo = new ChurchManager.Library.YearOfMoveYearInfo(dateEdit_Search_Start_LW_DATE.DateTime.Year, -1);
                        break;
                    default:
                        dayOfMoveYearInfo = new ChurchManager.Library.YearOfMoveYearInfo(dateEdit_Search_Start_LW_DATE.DateTime.Year, 0);
                        break;
                }

                this.dateEdit_Search_Start_LW_DATE.EditValue = dayOfMoveYearInfo.getYearStartDate("-");
                this.dateEdit_Search_End_LW_DATE.EditValue = dayOfMoveYearInfo.getYearEndDate("-");
            }

            this.mUser_LocalWorship_Select();

        }

        /// <summary>
        /// 날짜 월단위 이동 조회 이벤트
        /// </summary>
        private void button_Search_MoveMonth_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;
            string strObject = "";
            strObject = ((System.Windows.Controls.Image)sender).Name.ToString();

            // Now uses the current year and month with offset 0, giving that month's start and end
            // dates.
            if (strObject == "button_Search_MoveMonth_Now")
            {
                /// 현재월 
                ChurchManager.Library.MonthOfMoveMonthInfo dayOfMoveMonthNow = new ChurchManager.Library.MonthOfMoveMonthInfo(App.appDateTimeNowInit.Year, App.appDateTimeNowInit.Month, 0, true);
                this.dateEdit_Search_Start_LW_DATE.EditValue = dayOfMoveMonthNow.getMonthStartDate("-");
                this.dateEdit_Search_End_LW_DATE.EditValue = dayOfMoveMonthNow.getMonthEndDate("-");
            }
            else
            {
                // If either editor is blank, both are reset to today before the month move.
                if (dateEdit_Search_Start_LW_DATE.DateTime == null || string.IsNullOrWhiteSpace(dateEdit_Search_Start_LW_DATE.Text) || dateEdit_Search_End_LW_DATE.DateTime == null || string.IsNullOrWhiteSpace(dateEdit_Search_End_LW_DATE.Text))
                {
                    dateEdit_Search_Start_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    dateEdit_Search_End_LW_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }

                if (dateEdit_Search_Start_LW_DATE.DateTime == null || string.IsNullOrWhiteSpace(dateEdit_Search_Start_LW_DATE.DateTime.ToShortDateString()))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                ChurchManager.Library.MonthOfMoveMonthInfo dayOfMoveMonthInfo;
                switch (strObject)
                {
                    // The start date's year and month are shifted by +1, -1 or 0 months; the day
                    // of month and the end date are not used.
                    case "button_Search_MoveMonth_Next":
                        dayOfMoveMonthInfo = new ChurchManager.Library.MonthOfMoveMonthInfo(dateEdit_Search_Start_LW_DATE.DateTime.Year, dateEdit_Search_Start_LW_DATE.DateTime.Month, 1, true);
                        break;
                    case "button_Search_MoveMonth_Last":
                        dayOfMoveMonthInfo = new ChurchManager.Library.MonthOfMoveMonthInfo(dateEdit_Search_Start_LW_DATE.DateTime.Year, dateEdit_Search_Start_LW_DATE.DateTime.Month, -1, true);
                        break;
                    default:
                        dayOfMoveMonthInfo = new ChurchManager.Library.MonthOfMoveMonthInfo(dateEdit_Search_Start_LW_DATE.DateTime.Year, dateEdit_Search_Start_LW_DATE.DateTime.Month, 0, true);
                        break;
                }

                this.dateEdit_Search_Start_LW_DATE.EditValue = dayOfMoveMonthInfo.getMonthStartDate("-");
                this.dateEdit_Search_End_LW_DATE.EditValue = dayOfMoveMonthInfo.getMonthEndDate("-");
            }

            this.mUser_LocalWorship_Select();
        }

        /// <summary>
        /// 조회 이벤트
        /// </summary>
        private void button_Search_LW_Click(object sender, RoutedEventArgs e)
        {
            // Both editors need text. Focus goes to the start editor if it is blank, otherwise to
            // the end editor.
            if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_LW_DATE.Text) || string.IsNullOrWhiteSpace(dateEdit_Search_End_LW_DATE.Text))
            {
                MessageBox.Show("심방 조회 일자를 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_LW_DATE.Text))
                {
                    dateEdit_Search_Start_LW_DATE.Focus();
                }
                else
                {
                    dateEdit_Search_End_LW_DATE.Focus();
                }
                return;
            }

            mUser_LocalWorship_Select();
        }
        #endregion

        #region "[라디오 버튼 변경 이벤트]"
        private void radioButton_Search_All_Checked(object sender, RoutedEventArgs e)
        {
            // Skips the query during construction and while the re-select handler sets a radio in
            // code.
            if (this.isInitWindow)
            {
                return;
            }
            mUser_LocalWorship_Select();
        }

        /// <summary>
        /// 성도 검색어 엔터 
        /// </summary>
        private void textBox_Search_LW_CM_NAME_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return runs the query. Escape only clears the name box and does not query, so the
            // grid keeps its current rows until the next search.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                mUser_LocalWorship_Select();
            }
            else if (e.Key == System.Windows.Input.Key.Escape)
            {
                textBox_Search_LW_CM_NAME.Text = "";
            }
            textBox_Search_LW_CM_NAME.Focus();
        }

        /// <summary>
        /// 검색 조회일자 엔터
        /// </summary>
        private void dateEdit_Search_Start_LW_DATE_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return in the start-date editor queries with the current filters.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                mUser_LocalWorship_Select();
            }
        }

        #endregion

        #region "[그리드 체크박스 제어]"
        /// <summary>
        /// 그리드 체크 박스 그리드 모든 ROW 전체 체크
        /// </summary>
        private void button_GridList_AllCheck_Click(object sender, RoutedEventArgs e)
        {
            // A toggle: each click flips between checking and unchecking every row.
            if (isGridAllChecked == true)
            {
                isGridAllChecked = false;
            }
            else
            {
                isGridAllChecked = true;
            }

            // Writes to each row in the table's DefaultView; the grid's checkbox column shows the
            // change through the binding.
            foreach (DataRowView dv in this.dtLocalWorShip.DefaultView)
            {
                dv.Row["LW_GRID_CHECKED"] = isGridAllChecked;
            }

        }
        #endregion

        #region "[ 좌측 상단 성도심방 INSERT 체크 처리 이벤트 ]"
        private void button_Insert_Worship_Click(object sender, RoutedEventArgs e)
        {
            /// 수정 팝업
            PopVisitWorshipManageDetail popWin_VisitWorshipManageDetail = new PopVisitWorshipManageDetail(EmPageActMove.Insert, null, this.dtLocalWorShip, this.WorShipList_GridControl);
            this.IsEnabled = false;
            try
            {
                popWin_VisitWorshipManageDetail.ShowDialog();
            }
            finally
            {
                this.IsEnabled = true;
            }
            
        }
        #endregion

        #region "[ 선택 항목 수정 이벤트 ]"

        private void button_InputClear_Click(object sender, RoutedEventArgs e)
        {
            // Disabled before the null check; finally re-enables the control on the early return
            // as well.
            this.IsEnabled = false;

            try
            {
                if (drCurrentLocalWorShip == null)
                {
                    MessageBox.Show("수정할 항목을 선택하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                /// 수정 팝업
                PopVisitWorshipManageDetail popWin_VisitWorshipManageDetail = new PopVisitWorshipManageDetail(EmPageActMove.Mody, drCurrentLocalWorShip, this.dtLocalWorShip, this.WorShipList_GridControl);
                popWin_VisitWorshipManageDetail.ShowDialog();
            }
            finally
            {
                this.IsEnabled = true;
            }

            WorShipList_TableView.Focus();

        }
        #endregion

        #region "[ 그리드 상단 체크항목 삭제 이벤트 ]"
        private void button_Worship_Delete_Click(object sender, RoutedEventArgs e)
        {
            /// 체크된 ROW가 있는지 체크함.
            bool isChecked = false;
            // First pass only detects whether any row is checked. Null or DBNull values count as
            // unchecked.
            foreach (DataRowView dv in dtLocalWorShip.DefaultView)
            {
                if (dv["LW_GRID_CHECKED"] != null && dv["LW_GRID_CHECKED"] != DBNull.Value )
                {
                    if ((bool)dv["LW_GRID_CHECKED"] == true)
                    {
                        isChecked = true;
                        break;
                    }
                }
            }

            if (isChecked == false)
            {
                MessageBox.Show("삭대할 항목이 선택되지 않았습니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);

                return;
            }
            else
            {
                // The default button is No, so pressing Enter on this box cancels the deletion.
                MessageBoxResult result = MessageBox.Show("삭제 처리한 자료는 복구할수 없습니다.\n" +
                                      "또한 이전 입력하신 데이터에 영향을 미칠수 있습니다.\n\n" +
                                      "정말 삭제하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                if (result != MessageBoxResult.Yes)
                {
                    return;
                }

                try
                {
                    // Checked rows are deleted one at a time by LW_NO. A result below 1 throws,
                    // which stops the loop. Rows already deleted stay removed from the grid, while
                    // the failing row and any later rows stay in place.
                    foreach (DataRowView dv in dtLocalWorShip.DefaultView)
                    {
                        if (dv["LW_GRID_CHECKED"] != null && dv["LW_GRID_CHECKED"] != DBNull.Value)
                        {
                            if ((bool)dv["LW_GRID_CHECKED"] == true)
                            {
                                int iResult = -1;
                                iResult = App.dbCmdHelper.mLocalWorShip_Delete(dv["LW_NO"].ToString(), true);
                                if (iResult < 1)
                                {
                                    throw new Exception(string.Format("심방번호 {0} 데이터를 삭제하지 못하였습니다.", dv["LW_NO"].ToString()));
                                }
                                else
                                {
                                    
                                    ///삭제된 항목이 있으면 지움
                                    dtLocalWorShip.Rows.Remove(dv.Row);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("심방 삭제에 실패하였습니다. 화면을 종료후 다시 시도하여 주세요\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        #endregion

        #region "[ 화면 닫기 이벤트 ]"
        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closing is handed to CommUtility with this screen's OpenLayoutContent value.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenAdminLocalWorship);
        }
        #endregion

        #region "[ 그리드 EXCEL 출력 이벤트 ]"
        private void button_Default_ExcelOut_Click(object sender, RoutedEventArgs e)
        {
            /// 데이터 체크
            if (WorShipList_GridControl.ItemsSource == null || ((DataView)WorShipList_GridControl.ItemsSource).Count == 0)
            {
                MessageBox.Show("출력할 데이터가 없습니다.", "");
                return;
            }

            // The suggested name is a fixed prefix plus the current short date string, with .xls
            // as the default extension.
            SaveFileDialog dialog = new SaveFileDialog()
            {
                FileName = "offering_" + DateTime.Now.ToShortDateString(),
                DefaultExt = ".xls"
            };

            bool? result = dialog.ShowDialog();

            string tmpFilePath = "C:\\save001";

            // ShowDialog returns false or null on cancel or close, and then nothing is written.
            if (result == true)
            {
                tmpFilePath = dialog.FileName;

                // Exports the table view to the chosen path with TextExportMode.Text.
                WorShipList_TableView.ExportToXls(tmpFilePath, new XlsExportOptions() { TextExportMode = TextExportMode.Text });
            }
        }
        #endregion

        #region "[ 상단 등록자 재선택 버튼 클릭 이벤트 ]"
        private void button_DefaultTop_Christ_ReSelect_Click(object sender, RoutedEventArgs e)
        {
            // Raising the flag stops the All radio's Checked handler from querying. The single
            // query runs below, after the name box is also cleared; finally lowers the flag even
            // if the setter throws.
            isInitWindow = true;
            try
            {
                /// 성도 재조회
                radioButton_LW_STATUS_All.IsChecked = true;
            }
            finally
            {
                isInitWindow = false;
            }

            textBox_Search_LW_CM_NAME.Text = "";
            mUser_LocalWorship_Select();
        }
        #endregion

        /// <summary>
        /// 화면 초기화 이벤트
        /// </summary>
        private void button_Default_Reflash_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Rebuilds the DataSets, reloads codes, resets both dates to today and queries again.
            // The name text and status radio are not reset, so they still filter the result.
            fUserInitControl();
        }

    }
}
