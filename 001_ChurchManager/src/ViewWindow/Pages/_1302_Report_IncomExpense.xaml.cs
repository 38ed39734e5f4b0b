/*
 * Shows church income and expense figures for a date range chosen in two date editors: a grid
 * bound to the in/out statistics table, text blocks for offering, other income, total in, total
 * out and balance, and six blocks with year, month and week totals. fUserInitControl builds a
 * fresh report dataset, fills the range with the current month, binds the grid and runs
 * mUser_Statics_Select then mUser_Summary_Select. The week, month, year and day buttons rewrite
 * both dates before querying again. Week, day, reset and Enter go through
 * button_Search_Expense_List_Click and run both queries, while the month and year buttons rerun
 * only the statistics. App.appDateTimeNowInit is shared application state that handlers overwrite
 * with either the local clock or the database's date.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using System.Threading;
using DevExpress.XtraPrinting;
using ChurchManager.Library;

namespace ChurchManager.ViewWindow.Pages {
    //▶ User Control(재정 보고서)
    public partial class _1302_Report_IncomExpense : UserControl {
        #region 0. 변수 모음.
        /// <summary>
        /// Set only by the parent constructor and handed to the menu bar; it stays null when the
        /// parameterless constructor is used.
        /// </summary>
        private FrameFinanceReporting frameParent;
        
        //▣ Data Binding
        private DsDataReport dsReport;
        /// <summary>
        /// Points at dsReport.Finance_InOut_Static and is reassigned whenever fUserInitControl
        /// creates a new dsReport.
        /// </summary>
        private System.Data.DataTable dsInOutReport;

        private DsBRANOVAN dsBranovan;
        private DbCmdHelper_Budget dbCmdBudget;

        //▣ Chart 
        private DsChartControl dsChartSummary;
        /// <summary>
        /// Both chart tables are taken from dsChartSummary the first time mUser_Summary_Select runs
        /// and are reused afterwards. Each period query clears its table before refilling it, so
        /// after a summary pass they hold only the week results.
        /// </summary>
        private System.Data.DataTable dtChartSummary_Expose;
        private System.Data.DataTable dtChartSummary_Incom;

        #endregion
        #region 1. 화면 초기화 기본
        /// <summary>
        /// ▶ 디자이너 전용 상성자
        /// </summary>
        public _1302_Report_IncomExpense() {
            // No parent frame is available here, so the menu bar is not given a main frame on this
            // path.
            InitializeComponent();
            fUserInitControl();
        }
        /// <summary>
        /// ▶ Parent Form 참조 Constructor 생성자
        /// </summary>
        /// <param name="getObjParent"></param>
        public _1302_Report_IncomExpense(FrameFinanceReporting getObjParent) {
            InitializeComponent();
            this.frameParent = getObjParent;

            // The menu bar receives the parent frame before fUserInitControl runs the first
            // queries.
            this.tmenu.mUser_Set_MainFrame(getObjParent);
            fUserInitControl();
        }
        /// <summary>
        /// ▶ 사용자정의 초기화 컨트롤 (재정 보고서)
        /// </summary>
        private void fUserInitControl() {
            // Both amount columns in the grid use the same currency mask from CommUtility.
            this.textEditSettings_IN_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            this.textEditSettings_OUT_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();

            //▣ Temp Binding Data Class Create
            dsReport = new DsDataReport();
            // A new dataset is created on every call, including from the refresh buttons, so
            // earlier results are dropped rather than cleared. The grid is rebound to the new
            // table a few lines below.
            dsInOutReport = dsReport.Finance_InOut_Static;

            // The date fields must be filled before mUser_Statics_Select runs, because it stops
            // with a warning when either date text is blank.
            mUser_SearchField_Init();
            this.finance_Report_GridControl.ItemsSource = dsReport.Finance_InOut_Static.DefaultView;
            // Statistics run before the period summary. A failure inside mUser_Statics_Select is
            // reported there and does not stop mUser_Summary_Select.
            mUser_Statics_Select();
            mUser_Summary_Select();
        }
        #endregion
        #region 10. 사용자 정의 함수 제작(Temp 영역)
        #region +11. 사용자정의 초기화 컨트롤 (입력 데이터 초기화)
        /// <summary>
        /// ▶ 사용자정의 초기화 컨트롤 (입력 데이터 초기화)
        /// </summary>
        private void mUser_SearchField_Init() {
            // Uses the local clock, unlike mUser_Summary_Select and m_SearchDay_Run, which take
            // today's date from App.dbCmdHelper.get_ToDay.
            App.appDateTimeNowInit = DateTime.Now;
            // The helper returns a string array for the current month: index 0 is the start and
            // index 1 the end. Both are assigned as strings to the date editors.
            string[] dayItem = CommUtility.fConvert_ToDayTo_XX("ToMonth", App.appDateTimeNowInit);

            dateEdit_Search_Start_IN_DATE.EditValue = dayItem[0];   //▶ 시작기간 
            dateEdit_Search_END_IN_DATE.EditValue = dayItem[1];     //▶ 종료시간 
        }

        #endregion
        #region +21. 수입/지출 현황 조회
        /// <summary>
        /// ▶ 수입/지출 현황 조회
        /// </summary>
        /// <returns></returns>
        private bool mUser_Statics_Select() {
            // Both date texts must be non-blank. Otherwise the user is warned, nothing is cleared
            // and false is returned, so the previous results stay on screen.
            if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text) ||
                string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text)) {
                MessageBox.Show("검색일자를 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            try {
                //▶ 전체 수입/지출 출력
                dsReport.Finance_In_Static.Clear();
                dsReport.Finance_Out_Static.Clear();
                // Clearing Finance_InOut_Static also empties the grid, which is bound to that
                // table's DefaultView, before the new rows arrive.
                dsReport.Finance_InOut_Static.Clear();

                // Every total block is reset to the App._CurrencyPoint value first, so a failed or
                // empty query shows that value instead of stale totals.
                textBlock_Summary_Total_IN.Text = App._CurrencyPoint.ToString();    //▶수입합계
                textBlock_Summary_Total_Out.Text = App._CurrencyPoint.ToString();   //▶지출합계
                textBlock_Summary_Total_Sum.Text = App._CurrencyPoint.ToString();   //▶현재잔고
                textBlock_Total_Offering_IN.Text = App._CurrencyPoint.ToString();   //▶헌금합계
                textBlock_Total_Income_IN.Text = App._CurrencyPoint.ToString();     //▶기타수입합계

                // Dates are passed as yyyy-MM-dd strings built from the editors' DateTime values.
                // The helper receives the whole dsReport, and the sums below read only
                // Finance_InOut_Static.
                App.dbCmdHelper.mFinance_Statics_InOut(dsReport, dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyy-MM-dd"), dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd"));

                //▶ 헌금합계_구분 - MT_ID : 733
                System.Data.DataView dvO = new System.Data.DataView(dsReport.Finance_InOut_Static, " in_ex_type='733'", "", System.Data.DataViewRowState.CurrentRows);

                // The view holds only current rows whose in_ex_type is '733', and each
                // in_ex_Amount is parsed and added. A failed TryParse sets the out value to 0, so
                // blank or non-numeric amounts add nothing: 100.00, blank and 50.50 give 150.50.
                decimal sumOffering_IN = 0.00m;
                decimal sumOffering_tmp = 0;
                foreach (System.Data.DataRowView rs in dvO) {
                    decimal.TryParse(rs["in_ex_Amount"].ToString(), out sumOffering_tmp);
                    sumOffering_IN = sumOffering_IN + sumOffering_tmp;
                }
                textBlock_Total_Offering_IN.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumOffering_IN);

                //▶ 기타수입합계_구분 - MT_ID : 734
                System.Data.DataView dvI = new System.Data.DataView(dsReport.Finance_InOut_Static, " in_ex_type='734'", "", System.Data.DataViewRowState.CurrentRows);

                // Same summation for in_ex_type '734'. With no matching rows the total stays 0.00
                // and is still written to its block.
                decimal sumIncom_IN = 0.00m;
                decimal sumIncom_tmp = 0;
                foreach (System.Data.DataRowView rs in dvI) {
                    decimal.TryParse(rs["in_ex_Amount"].ToString(), out sumIncom_tmp);
                    sumIncom_IN = sumIncom_IN + sumIncom_tmp;
                }
                textBlock_Total_Income_IN.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumIncom_IN);

                //▶ 예산합계 (수입·지출 합계)
                System.Data.DataView dvS = new System.Data.DataView(dsReport.Finance_InOut_Static, " column_type='SUM'", "", System.Data.DataViewRowState.CurrentRows);
                // Only the first row whose column_type is 'SUM' is read. When no such row exists,
                // the three summary blocks keep their reset value.
                if (dvS.Count > 0) {
                    decimal sumAmount_IN = 0.00m;
                    decimal sumAmount_OUT = 0.00m;
                    decimal sumAmount_SUM = 0.00m;

                    // A null, DBNull or blank cell counts as 0. Any other text that decimal.Parse
                    // cannot read throws and lands in the catch below.
                    if (dvS[0]["in_ex_Amount"] != null && dvS[0]["in_ex_Amount"] != System.DBNull.Value && !string.IsNullOrWhiteSpace(dvS[0]["in_ex_Amount"].ToString())) {
                        sumAmount_IN = decimal.Parse(dvS[0]["in_ex_Amount"].ToString());
                    }
                    if (dvS[0]["out_ex_Amount"] != null && dvS[0]["out_ex_Amount"] != System.DBNull.Value && !string.IsNullOrWhiteSpace(dvS[0]["out_ex_Amount"].ToString())) {
                        sumAmount_OUT = decimal.Parse(dvS[0]["out_ex_Amount"].ToString());
                    }
                    // Balance is incoming minus outgoing: 1,000.00 in and 400.00 out show 600.00.
                    // More out than in gives a negative balance.
                    sumAmount_SUM = sumAmount_IN - sumAmount_OUT;

                    textBlock_Summary_Total_IN.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumAmount_IN);
                    textBlock_Summary_Total_Out.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumAmount_OUT);
                    textBlock_Summary_Total_Sum.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumAmount_SUM);
                }


            } catch (Exception err) {
                // Errors from the query or the parsing are shown and swallowed here, so callers
                // only see false. The reset values written above remain on screen.
                MessageBox.Show("데이터 조회에 실패하였습니다." + "\n\n" + err.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            // Also true when the query returned no rows at all.
            return true;
        }
        /// <summary>
        /// ▶ 수입/지출 합계이전 항목 원재료 불러오기
        /// </summary>
        /// <param name="inout"></param>
        /// <param name="dt"></param>
        /// <param name="dayStart"></param>
        /// <param name="dayEnd"></param>
        /// <returns></returns>
        private decimal mUser_Summary_Date_Import_Select(string inout, System.Data.DataTable dt, string dayStart, string dayEnd) {
            // The caller's table is emptied first so the result reflects only this period.
            // mUser_Summary_Select passes the same table for year, month and week.
            dt.Clear();
            // Starts at 0.00 and stays there for any inout value other than "in" or "out", since
            // then neither query runs and the table stays empty.
            decimal resultMoney = Decimal.Parse("0.00");

            switch (inout) {
                case "in":
                    // The income query takes one more null argument than the expense query. The
                    // code below reads column TOT_AMOUNT_SUM of row 0 for both.
                    App.dbCmdHelper.mFinance_GetSumarry_TotalToYear(dt, null, null, dayStart, dayEnd, null);
                    break;

                case "out":
                    App.dbCmdHelper.mFinance_Out_Sumarry_TotalToYear(dt, null, dayStart, dayEnd, null);
                    break;
            }

            // Only row 0 is read. A blank total gives 0.00, while a non-numeric one makes
            // decimal.Parse throw; nothing here catches it, so the exception reaches the caller.
            if (dt.Rows.Count > 0 && !string.IsNullOrWhiteSpace(dt.Rows[0]["TOT_AMOUNT_SUM"].ToString())) {
                resultMoney = Decimal.Parse(dt.Rows[0]["TOT_AMOUNT_SUM"].ToString());
            }
            return resultMoney;
        }

        #endregion
        #region +41. 금액 증감 기간계산 항목 바인딩
        /// <summary>
        /// ▶ 금액 증감 기간계산 항목 바인딩
        /// </summary>
        private void mUser_Summary_Select() {
            // These helper and dataset objects are created on the first call and kept in fields
            // for later calls.
            if (dbCmdBudget == null) dbCmdBudget = new DbCmdHelper_Budget(App.dbConnectDataHelper);
            if (dsBranovan == null) dsBranovan = new DsBRANOVAN();

            if (dsChartSummary == null) dsChartSummary = new DsChartControl();

            // Tables are looked up by name in DsChartControl once; afterwards the fields keep
            // referring to the same table objects.
            if (dtChartSummary_Incom == null) dtChartSummary_Incom = dsChartSummary.Tables["FinanceIncome_AccountOfYear"];
            if (dtChartSummary_Expose == null) dtChartSummary_Expose = dsChartSummary.Tables["FinanceExpose_AccountOfYear"];

            // Today's date comes from the database helper, so the year, month and week ranges
            // ignore the date editors entirely.
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();

            //▶ 수입/지출 항목
            decimal sumAmountOut_Year = 0;
            decimal sumAmountOut_Month = 0;
            decimal sumAmountOut_Week = 0;

            decimal sumAmountIn_Year = 0;
            decimal sumAmountIn_Month = 0;
            decimal sumAmountIn_Week = 0;

            //▶ 기간계산
            string[] strday_year = CommUtility.fConvert_ToDayTo_XX("ToYear", App.appDateTimeNowInit);
            // The same helper as for the search fields, called with "ToYear", "ToMonth" and
            // "ToWeek". In each result, index 0 is the start and index 1 the end.
            string[] strday_month = CommUtility.fConvert_ToDayTo_XX("ToMonth", App.appDateTimeNowInit);
            string[] strday_week = CommUtility.fConvert_ToDayTo_XX("ToWeek", App.appDateTimeNowInit);

            //▶ 수입합계액 조회
            sumAmountIn_Year = mUser_Summary_Date_Import_Select("in", dtChartSummary_Incom, strday_year[0], strday_year[1]);
            // Each call clears and refills dtChartSummary_Incom, so these calls must stay
            // sequential. Exceptions from them are not caught in this method.
            sumAmountIn_Month = mUser_Summary_Date_Import_Select("in", dtChartSummary_Incom, strday_month[0], strday_month[1]);
            sumAmountIn_Week = mUser_Summary_Date_Import_Select("in", dtChartSummary_Incom, strday_week[0], strday_week[1]);
            //▶ 지출합계 조회
            sumAmountOut_Year = mUser_Summary_Date_Import_Select("out", dtChartSummary_Expose, strday_year[0], strday_year[1]);
            sumAmountOut_Month = mUser_Summary_Date_Import_Select("out", dtChartSummary_Expose, strday_month[0], strday_month[1]);
            sumAmountOut_Week = mUser_Summary_Date_Import_Select("out", dtChartSummary_Expose, strday_week[0], strday_week[1]);

            //▶ 수입 금액 입력
            textBlock_a010.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumAmountIn_Year);
            // textBlock_a010 to a030 show income for year, month and week, and textBlock_b010 to
            // b030 the matching expenses, all formatted by the same currency helper.
            textBlock_a020.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumAmountIn_Month);
            textBlock_a030.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumAmountIn_Week);
            //▶ 지출 금액 입력
            textBlock_b010.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumAmountOut_Year);
            textBlock_b020.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumAmountOut_Month);
            textBlock_b030.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumAmountOut_Week);
        }
        #endregion
        #endregion
        #region 20. 사용자 이벤트 구문

        #region ▣ 기간 검색 함수들
        /// <summary>
        /// Handles every week button. The clicked Image's Name selects the action, so renaming an
        /// image in XAML changes what this does.
        /// </summary>
        private void button_Search_MoveWeek_MouseUp(object sender, MouseButtonEventArgs e) {
            App.appDateTimeNowInit = DateTime.Now;
            string item = "";

            item = ((Image)sender).Name.ToString();       //▶ 선택된 아이템의 리스트
            ChurchManager.Library.DayOfMoveWeekInfo SelectedWeek = null;

            // ToDay and Now both set the range to the single current day and skip the week
            // calculation, but still fall through to the full search at the end.
            if (item == "button_Search_MoveWeek_ToDay") {
                dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
            }
            else {
                if (item == "button_Search_MoveWeek_Now") {
                    dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }
                else {
                    //▣ 시작기간이 비어있는 경우, 현재일자를 시작일 자동입력
                    if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text)) {
                        // A blank start date resets both dates to today. A blank end date alone is
                        // filled on its own below.
                        dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                        dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    }

                    //▣ 종료기간이 비어있는 경우, 현재일자를 종료일 자동입력
                    if (string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text)) {
                        dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    }
                }

                //▶ 일자 비교1
                System.DateTime dt_Week = dateEdit_Search_Start_IN_DATE.DateTime;
                if (string.IsNullOrWhiteSpace(dt_Week.ToShortDateString())) {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // The week is anchored on the start date as yyyyMMdd. Next passes +1, Last passes
                // -1, and any other name passes offset 0.
                switch (item) {
                    case "button_Search_MoveWeek_Next":       //▶ 다음주
                        SelectedWeek = new ChurchManager.Library.DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 1, true);
                        break;
                    case "button_Search_MoveWeek_Last":       //▶ 이전주
                        SelectedWeek = new ChurchManager.Library.DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), -1, true);
                        break;
                    default:
                        SelectedWeek = new ChurchManager.Library.DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 0, true);
                        break;
                }

                //▶ 조회기간 변경
                dateEdit_Search_Start_IN_DATE.EditValue = SelectedWeek.getWeekStartDate("-");
                // Both dates are replaced with the week bounds the library returns, using "-" as
                // separator. The full search with both queries then runs.
                dateEdit_Search_END_IN_DATE.EditValue = SelectedWeek.getWeekEndDate("-");
            }

            //▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶▶ 조회
            button_Search_Expense_List_Click(button_Search_Expense_List, null);

        }
        /// <summary>
        /// Month buttons follow the week pattern but build MonthOfMoveMonthInfo from a year and a
        /// month. They run only mUser_Statics_Select, so the period summary blocks are not
        /// refreshed.
        /// </summary>
        private void button_Search_MoveMonth_MouseUp(object sender, MouseButtonEventArgs e) {
            App.appDateTimeNowInit = DateTime.Now;
            string item = "";

            item = ((Image)sender).Name.ToString();       //▶ 선택된 아이템의 리스트
            ChurchManager.Library.MonthOfMoveMonthInfo SelectedMonth = null;

            // Now uses the current local year and month with offset 0 and ignores whatever dates
            // are in the editors.
            if (item == "button_Search_MoveMonth_Now") {
                int Edit_StartDate = App.appDateTimeNowInit.Year;
                SelectedMonth = new ChurchManager.Library.MonthOfMoveMonthInfo(Edit_StartDate, App.appDateTimeNowInit.Month, 0, true);

                //▶ 조회기간 변경
                dateEdit_Search_Start_IN_DATE.EditValue = SelectedMonth.getMonthStartDate("-");
                dateEdit_Search_END_IN_DATE.EditValue = SelectedMonth.getMonthEndDate("-");
            }
            else {
                //▣ 시작기간이 비어있는 경우, 현재일자를 시작일 자동입력
                if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text) ||
                    string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text)) {
                    // If either date is blank, both become today, so the shift starts from the
                    // current month.
                    dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }

                //▶ 일자 비교1
                System.DateTime CompareDate = dateEdit_Search_Start_IN_DATE.DateTime;
                if (string.IsNullOrWhiteSpace(CompareDate.ToShortDateString())) {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Next and Last pass +1 and -1 along with the start date's year and month. The new
                // boundaries come from MonthOfMoveMonthInfo.
                switch (item) {
                    case "button_Search_MoveMonth_Next":      //▶ 다음월
                        System.DateTime NextDate = dateEdit_Search_Start_IN_DATE.DateTime;
                        SelectedMonth = new ChurchManager.Library.MonthOfMoveMonthInfo(NextDate.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, 1, true);
                        break;
                    case "button_Search_MoveMonth_Last":      //▶ 이전월
                        System.DateTime LastDate = dateEdit_Search_Start_IN_DATE.DateTime;
                        SelectedMonth = new ChurchManager.Library.MonthOfMoveMonthInfo(LastDate.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, -1, true);
                        break;
                    default:
                        System.DateTime NowDate = dateEdit_Search_Start_IN_DATE.DateTime;
                        SelectedMonth = new ChurchManager.Library.MonthOfMoveMonthInfo(NowDate.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, 0, true);
                        break;
                }

                //▶ 조회기간 변경
                dateEdit_Search_Start_IN_DATE.EditValue = SelectedMonth.getMonthStartDate("-");
                dateEdit_Search_END_IN_DATE.EditValue = SelectedMonth.getMonthEndDate("-");
            }
            
            try {
                // The control is disabled during the query, and the finally block re-enables it
                // even if mUser_Statics_Select throws. The BeginInvoke calls only queue an empty
                // delegate at ApplicationIdle priority and return at once.
                this.IsEnabled = false;
                this.Dispatcher.BeginInvoke((ThreadStart)delegate() { }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);

                mUser_Statics_Select();

            }
            catch (Exception err) {
                MessageBox.Show(err.Message);
            }
            finally {
                this.IsEnabled = true;
                this.Dispatcher.BeginInvoke((ThreadStart)delegate() { }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }

        }
        /// <summary>
        /// Year buttons follow the same pattern with YearOfMoveYearInfo, which takes only a year
        /// and an offset. Unlike the month handler, the query runs without disabling the control,
        /// and its return value is ignored.
        /// </summary>
        private void button_Search_MoveYear_MouseUp(object sender, MouseButtonEventArgs e) {
            App.appDateTimeNowInit = DateTime.Now;
            string item = "";

            item = ((Image)sender).Name.ToString();       //▶ 선택된 아이템의 리스트
            ChurchManager.Library.YearOfMoveYearInfo SelectedYear = null;

            // Now uses the local current year regardless of the editors.
            if (item == "button_Search_MoveYear_Now") {
                SelectedYear = new ChurchManager.Library.YearOfMoveYearInfo(App.appDateTimeNowInit.Year, 0);

                //▶ 조회기간 변경
                dateEdit_Search_Start_IN_DATE.EditValue = SelectedYear.getYearStartDate("-");
                dateEdit_Search_END_IN_DATE.EditValue = SelectedYear.getYearEndDate("-");
            }
            else {
                //▣ 시작기간이 비어있는 경우, 현재일자를 시작일 자동입력
                if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text) ||
                    string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text)) {
                    dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }

                //▶ 일자 비교1
                System.DateTime CompareDate = dateEdit_Search_Start_IN_DATE.DateTime;
                if (string.IsNullOrWhiteSpace(CompareDate.ToShortDateString())) {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Next and Last pass +1 and -1 with the start date's year. Both editors then take
                // the start and end strings the library returns.
                switch (item) {
                    case "button_Search_MoveYear_Next":       //▶ 다음해
                        System.DateTime NextDate = dateEdit_Search_Start_IN_DATE.DateTime;
                        SelectedYear = new ChurchManager.Library.YearOfMoveYearInfo(NextDate.Year, 1);
                        break;
                    case "button_Search_MoveYear_Last":       //▶ 이전해
                        System.DateTime LastDate = dateEdit_Search_Start_IN_DATE.DateTime;
                        SelectedYear = new ChurchManager.Library.YearOfMoveYearInfo(LastDate.Year, -1);
                        break;
                    default:
                        SelectedYear = new ChurchManager.Library.YearOfMoveYearInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, 0);
                        break;
                }

                //▶ 조회기간 변경
                dateEdit_Search_Start_IN_DATE.EditValue = SelectedYear.getYearStartDate("-");
                dateEdit_Search_END_IN_DATE.EditValue = SelectedYear.getYearEndDate("-");
            }
            // Only the statistics query runs; the year, month and week summary blocks keep their
            // earlier values.
            mUser_Statics_Select();

        }
        #endregion

        #region 1. 권한이 없을경우 이벤트
        /// <summary>
        /// ▶ 권한이 없어 접근제한할 경우, 이벤트 호출
        /// </summary>
        private void button_DefaultTop_Christ_ReSelect_Click(object sender, RoutedEventArgs e) {
            //▶ 검색 초기화
            mUser_SearchField_Init();
            //▶ 헌금 항목 조회
            button_Search_Expense_List_Click(button_Search_Expense_List, null);
        }
        #endregion

        /// <summary>
        /// ▶ 검색 버튼 클릭시 작동
        /// </summary>
        private void button_Search_Expense_List_Click(object sender, RoutedEventArgs e) {
            // Shared search entry point, also called directly with a null event argument by the
            // week, reset, day and Enter handlers. mUser_Statics_Select reports its own errors, so
            // this catch mainly receives exceptions from mUser_Summary_Select.
            try {
                this.IsEnabled = false;
                this.Dispatcher.BeginInvoke((ThreadStart)delegate() { }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);

                mUser_Statics_Select();
                mUser_Summary_Select();

            }
            catch (Exception err) {
                MessageBox.Show(err.Message);
            }
            finally {
                this.IsEnabled = true;
                this.Dispatcher.BeginInvoke((ThreadStart)delegate() { }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }

        #region ◈ 2. 메뉴 바 버튼 모음
        #region ▣ Excel Out File
        /// <summary>
        /// ▶ Excel로 보고서 파일 추출
        /// </summary>
        private void button_Default_Excel_Click(object sender, RoutedEventArgs e) {
            // The suggested file name appends the local short date string, whose format depends on
            // the current culture.
            Microsoft.Win32.SaveFileDialog Dialog = new Microsoft.Win32.SaveFileDialog();
            Dialog.FileName = "NewReport_" + DateTime.Now.ToShortDateString();
            Dialog.DefaultExt = ".xls";
            Nullable<bool> result = Dialog.ShowDialog();

            // Nothing is exported when the dialog is not confirmed.
            string Edit_FileName = @"C:\report00";
            if (result == true) {
                Edit_FileName = Dialog.FileName;
            }
            else {
                return;
            }

            // Exports the grid's table view to the chosen path as XLS. TextExportMode.Text writes
            // cells as their displayed text, so amounts keep the grid's formatting.
            this.finance_Report_TableView.ExportToXls(Edit_FileName, new XlsExportOptions() { TextExportMode = TextExportMode.Text });
        }
        #endregion
        #region ▣ Close
        /// <summary>
        /// ▶ Page 닫기 버튼
        /// </summary>
        private void button_Default_Close_Click(object sender, RoutedEventArgs e) {
            // Closes this page through CommUtility using the finance report layout identifier;
            // nothing on the page is saved first.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenFinanceReport);
        }
        #endregion
        #region ▣ Reflash
        /// <summary>
        /// ▶ 화면 다시 고침
        /// </summary>
        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e) {
            // Rebuilds the whole page: a new report dataset, current-month dates and both queries.
            // Unlike button_Reflash_Click, it does not disable the control meanwhile.
            fUserInitControl();
        }
        #endregion
        #endregion
        #region ◈ 3. 미상
        #region ▣ 사용자 정의 날짜선택
        /// <summary>
        /// ▶ 일·주·월·년 버튼 클릭되었을 경우
        /// </summary>
        private void button_SearchDay_Click(object sender, RoutedEventArgs e) {
            // The period command comes from the button's CommandParameter; an empty or whitespace
            // value does nothing.
            string selectItem = (sender as Button).CommandParameter.ToString();

            if (string.IsNullOrWhiteSpace(selectItem)) {
                return;
            }

            m_SearchDay_Run(selectItem, true);
        }
        /// <summary>
        /// ▶ 일·주·월·년 버튼 클릭되었을 경우 프로세스 실행
        /// </summary>
        private void m_SearchDay_Run(string arg_Command, bool arg_is_Search) {
            // Today comes from the database. When the start date is blank, both editors get that
            // DateTime value before the range is computed.
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();
            if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text)) { // 시작일자가 공백일 경우 오늘을 시작일자로 초기화
                App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();

                dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit;
                dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit;
            }
            // The end date, not the start date, anchors the new range. The command string is
            // passed unchanged to fConvert_ToDayTo_XX, whose result is read at indexes 0 and 1.
            DateTime dt = dateEdit_Search_END_IN_DATE.DateTime;
            string[] strDay = CommUtility.fConvert_ToDayTo_XX(arg_Command, dt);
            
            dateEdit_Search_Start_IN_DATE.EditValue = strDay[0];    //▶ 시작기간 (전주·월의 첫 일자로 바뀜)
            dateEdit_Search_END_IN_DATE.EditValue = strDay[1];      //▶ 종료시간 (전주·월의 마지막 일자로 바뀜)

            // The only caller passes true, so every such button click ends with a full search.
            if (arg_is_Search) { // 1. 검색버튼으로 동작하지 않았을 경우에 해당
                button_Search_Expense_List_Click(button_Search_Expense_List, null);
            }
        }
        #endregion
        #region ▣ 검색기능 초기화_Click
        /// <summary>
        /// ▶ 검색기능 초기화_Click
        /// </summary>
        private void button_Search_Clear_Click(object sender, RoutedEventArgs e) {
            //▶ 검색조건 초기화
            mUser_SearchField_Init();

            //▶ 수입/지출 현황 조회
            button_Search_Expense_List_Click(button_Search_Expense_List, null);
        }
        #endregion

        /// <summary>
        /// ▶ 자료 새로고침
        /// </summary>
        private void button_Reflash_Click(object sender, RoutedEventArgs e) {
            // Same rebuild as the menu refresh, but with the control disabled while it runs and
            // any error shown in a message box.
            try {
                this.IsEnabled = false;
                this.Dispatcher.BeginInvoke((ThreadStart)delegate() { }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);

                fUserInitControl();

            }
            catch (Exception err) {
                MessageBox.Show(err.Message);
            }
            finally {
                this.IsEnabled = true;
                this.Dispatcher.BeginInvoke((ThreadStart)delegate() { }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
        }
        #endregion
        #region ◈ 4. Key_Down(Enter) 이벤트
        private void dateEdit_Search_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // Enter in a date editor runs the full search with the current editor values. Other
            // keys are left to the editor.
            if (e.Key == Key.Enter) { // 엔터키
                button_Search_Expense_List_Click(button_Search_Expense_List, null);
            }
        }
        #endregion
        #endregion
    }
}
