/*
 * Fills a WPF dashboard page with member statistics and a finance and budget summary based on the
 * server's current date. The constructor builds the XAML and then calls fUserInitControl, which
 * runs the steps in a fixed order: chart tables are bound to the DevExpress bar series and list
 * boxes, the search year is set, member counts are loaded, and then income, expense and budget
 * totals are loaded. The tables are created once and kept in fields, and each refresh clears and
 * refills them in place, so the bound DefaultViews stay valid without rebinding. The chart buttons
 * only switch which series is visible, and both refresh buttons rerun the whole initialisation.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using ChurchManager.Library;
using System.Data;
using System.Collections;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Editors;

namespace ChurchManager.ViewWindow.Pages
{
    public partial class _1310_Status_Christ : UserControl
    {
        #region 2.field

        DsDataReport dsReport;
        DataTable dsInOutReport;

        DsBRANOVAN dsBranovanCode;

        DsChartControl dsChartData;

        /// <summary>
        /// Member-statistics tables taken from dsChartData by name in mUser_Init_ChristData; every
        /// load method clears and refills them, so they must be assigned before any load runs.
        /// </summary>
        DataTable
            dtChart_All
            , dtChart_AllAge
            , dtChart_AllGender
            , dtChart_Duty
            ;

        DataTable dtChart_Gender1;
        DataTable dtChart_Gender2;

        DsBRANOVAN dsBranovan;
        DbCmdHelper_Budget dbCmdBudget;

        /// <summary>
        /// Finance summary tables, created lazily in mUser_Summary_InExpose_Budget_Select and
        /// reused for the year, month and week queries.
        /// </summary>
        private DsChartControl dsChartSummary;
        private DataTable dtChartSummary_Expose;
        private DataTable dtChartSummary_Incom;

        #endregion

        #region 1.constructor method : _1310_Status_Christ()

        public _1310_Status_Christ()
        {
            InitializeComponent();

            // Must run after InitializeComponent, because it writes to the named chart series and
            // text blocks that the XAML creates.
            fUserInitControl();
        }

        #endregion

        #region 2.method user font

        /// <summary>
        /// The order matters: mUser_Init_ChristData assigns the tables that the statistics method
        /// clears, so a null table would throw otherwise. mUser_SearchField_Init sets
        /// App.appDateTimeNowInit, which the statistics method uses for its week range.
        /// </summary>
        private void fUserInitControl()
        {
            //1) 데이터베이스연결 및 DataSet & DataTable
            //2) Server To Local Data Import
            dsReport = new DsDataReport();
            dsInOutReport = dsReport.Finance_InOut_Static;

            mUser_Init_ChristData();

            mUser_SearchField_Init();

            //6) 성도통계
            mUser_Statics_Christ_Select();

            mUser_Statics_Christ_Select();

            //11) 재정예산출력
            mUser_Summary_InExpose_Budget_Select();
        }

        private void mUser_SearchField_Init()
        {
            //1) Server 일자를 취득
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();

            //2) Sever 일자로 Search Field Binding
            string[] sDate = CommUtility.fConvert_ToDayTo_XX("ToYear", App.appDateTimeNowInit);
            // The year field shows the first element of the "ToYear" range returned by
            // CommUtility.
            this.dateEdit_Search_Year.EditValue = sDate[0];
        }

        private void mUser_ClearView()
        {
            //1) TextBlock & TextBox
            this.textblock_to_budget_all.Text = "0";
            this.textblock_to_budget_all_using.Text = "0";
            this.textblock_to_budget_all_left.Text = "0";
            this.textblock_to_budget_all_left_Over.Text = "";

            this.textblock_to_budget_income.Text = "0";
            this.textblock_to_income.Text = "0";
            this.textblock_to_budget_income_left.Text = "0";
            this.textblock_to_budget_income_left_Over.Text = "";

            this.textblock_to_budget_expose.Text = "0";
            this.textblock_to_expose.Text = "0";
            this.textblock_to_expose_left.Text = "0";
            this.textblock_to_expose_left_Over.Text = "";

            this.textblock_to_income2.Text = "";
            this.textblock_to_expose2.Text = "";

            this.textBlock_to_new.Text = "";
            this.textBlock_to_birthday.Text = "";
            this.textBlock_to_attendee.Text = "";

            this.textblock_to_budget_expose_rate.Text = "";
            this.textblock_to_budget_income.Text = "";
        }

        /// <summary>
        /// 통계 보이기를 할 경우의 수 입니다.
        /// </summary>
        private void mUser_Summary_Select()
        {
            //1) 타이틀 설정
            xChartTitle.Content = "성도 직분별 통계";

            //2) 차트 컨트롤
            bar2DSeries2D_1.Visible = false;
            bar2DSeries2D_2.Visible = false;
            bar2DSeries2D_3.Visible = true;

            //3) 데이터 셋 초기화, 데이터 가져오기
            dtChart_All.Clear();
            App.dbCmdHelper.mChrist_Get_AllMember(dtChart_All);

            dtChart_AllGender.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllGender(dtChart_AllGender);

            dtChart_AllAge.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllAge(dtChart_AllAge);

            dtChart_Gender1.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllAgeGender(dtChart_Gender1, "남성");

            dtChart_Gender2.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllAgeGender(dtChart_Gender2, "여성");

            dtChart_Duty.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllDuty(dtChart_Duty, null);

            //4) 화면 갱신
            if (dtChart_All.Rows.Count > 0)
            {
                // The "{0:#,0}" format adds group separators, so a count of 1234 shows as "1,234"
                // under a culture that uses commas.
                this.textBlock_Total_Christian.Text = string.Format("{0:#,0}", dtChart_All.Rows[0]["TOT_COUNT"]);
            }
            else
            {
                this.textBlock_Total_Christian.Text = "0";
            }

            // Two rows are needed. Row 0 feeds the first gender block and row 1 the second. With a
            // single row, both blocks fall back to "0".
            if (dtChart_AllGender.Rows.Count > 1)
            {
                this.textBlock_Total_Gender_1.Text = string.Format("{0:#,0}", dtChart_AllGender.Rows[0]["TOT_COUNT"]);
                this.textBlock_Total_Gender_2.Text = string.Format("{0:#,0}", dtChart_AllGender.Rows[1]["TOT_COUNT"]);
            }
            else
            {
                this.textBlock_Total_Gender_1.Text = "0";
                this.textBlock_Total_Gender_2.Text = "0";
            }
        }

        private void mUser_Init_ChristData()
        {
            //1) 통계 데이터 초기화
            if (null == dsBranovanCode)
            {
                dsBranovanCode = new DsBRANOVAN();
            }

            //3) chart - data set
            if (dsChartData == null)
            {
                dsChartData = new DsChartControl();
            }

            // Tables[name] returns null when the dataset has no table by that name, and the
            // DefaultView binding below would then throw. The null checks keep the same tables on
            // a refresh, so existing bindings still point to them.
            if (dtChart_All == null)
            {
                dtChart_All = dsChartData.Tables["Christ_Member_AllCount"];
            }
            if (dtChart_AllAge == null)
            {
                dtChart_AllAge = dsChartData.Tables["Christ_Gender_Acount1"];
            }
            if (dtChart_AllGender == null)
            {
                dtChart_AllGender = dsChartData.Tables["Christ_Gender_Acount2"];
            }
            if (dtChart_Duty == null)
            {
                dtChart_Duty = dsChartData.Tables["Christ_Duty_Account"];
            }

            if (dtChart_Gender1 == null)
            {
                dtChart_Gender1 = dsChartData.Tables["Christ_Gender_Acount3"];
            }

            if (dtChart_Gender2 == null)
            {
                dtChart_Gender2 = dsChartData.Tables["Christ_Gender_Acount4"];
            }

            //4) 통계대이터 연결
            bar2DSeries2D_1.DataSource = dtChart_Gender1.DefaultView;
            bar2DSeries2D_2.DataSource = dtChart_Gender2.DefaultView;
            bar2DSeries2D_3.DataSource = dtChart_Duty.DefaultView;

            //5) 리스트 컨트롤 연결
            this.listBox_AgeSummary.ItemsSource = dtChart_AllAge.DefaultView;
            // The duty view is shared by the third bar series and this list box, so one refill
            // updates both.
            this.listBox_AccoutSummary.ItemsSource = dtChart_Duty.DefaultView;

            //5) init view
            bar2DSeries2D_1.Visible = false;
            bar2DSeries2D_2.Visible = false;
            // Every series starts hidden. The statistics load then shows only the duty series.
            bar2DSeries2D_3.Visible = false;
        }

        /// <summary>
        /// 통계 보이기를 할 경우의 수 입니다.
        /// </summary>
        private void mUser_Statics_Christ_Select()
        {
            bar2DSeries2D_1.Visible = false;
            bar2DSeries2D_2.Visible = false;
            bar2DSeries2D_3.Visible = false;

            //1) 타이틀 설정
            xChartTitle.Content = "성도 직분별 통계";

            //2) 차트 컨트롤
            bar2DSeries2D_1.Visible = false;
            bar2DSeries2D_2.Visible = false;
            // After these lines only the duty series is visible, matching the title set above.
            bar2DSeries2D_3.Visible = true;

            //3) 데이터 셋 초기화, 데이터 가져오기
            dtChart_All.Clear();
            App.dbCmdHelper.mChrist_Get_AllMember(dtChart_All);

            dtChart_AllAge.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllAge(dtChart_AllAge);

            dtChart_AllGender.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllGender(dtChart_AllGender);

            dtChart_Gender1.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllAgeGender(dtChart_Gender1, "남성");

            dtChart_Gender2.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllAgeGender(dtChart_Gender2, "여성");

            dtChart_Duty.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllDuty(dtChart_Duty, null);

            //4) 화면 갱신
            if (dtChart_All.Rows.Count > 0)
            {
                this.textBlock_cnt_all_christ.Text = string.Format("{0:#,0}", dtChart_All.Rows[0]["TOT_COUNT"]);
            }
            else
            {
                this.textBlock_cnt_all_christ.Text = "0";
            }

            // Mirrors the total into the second block, so both show the same text, including "0"
            // when the count table is empty.
            this.textBlock_Total_Christian.Text = this.textBlock_cnt_all_christ.Text;

            if (dtChart_AllGender.Rows.Count > 1)
            {
                this.textBlock_Total_Gender_1.Text = string.Format("{0:#,0}", dtChart_AllGender.Rows[0]["TOT_COUNT"]);
                this.textBlock_Total_Gender_2.Text = string.Format("{0:#,0}", dtChart_AllGender.Rows[1]["TOT_COUNT"]);
            }
            else
            {
                this.textBlock_Total_Gender_1.Text = "0";
                this.textBlock_Total_Gender_2.Text = "0";
            }

            string[] sDate1;

            //[8] Display view
            string dayWeekStart;
            string dayWeekEnd;
            string dayWeekStartView;
            string dayWeekEndView;

            // Returns a start and end pair for the week around App.appDateTimeNowInit. Index 0 is
            // the start and index 1 is the end.
            sDate1 = CommUtility.fConvert_ToDayTo_XX("ToWeek", App.appDateTimeNowInit);

            // Takes characters 5 to 9 of each bound and strips hyphens. A year-month-day string
            // with hyphens therefore becomes a four-digit month-day key. A string shorter than ten
            // characters makes Substring throw.
            dayWeekStart = sDate1[0].Substring(5, 5).Replace("-", "");
            dayWeekEnd = sDate1[1].Substring(5, 5).Replace("-", "");

            DateTime dateS;
            DateTime dateE;

            // DateTime.Parse uses the current culture and throws FormatException when a bound is
            // not a recognisable date.
            dateS = DateTime.Parse(sDate1[0]);
            dayWeekStartView = CommUtility.fConvertLunaToKorea_MonthDay(dateS);

            dateE = DateTime.Parse(sDate1[1]);
            dayWeekEndView = CommUtility.fConvertLunaToKorea_MonthDay(dateE);

            int cnt_birthday;
            int cnt_new;
            int[] cnt_attend;

            //1) 이번주 생일자
            cnt_birthday = App.dbCmdHelper.mChrist_BirthdayCount_LunaAndKor(dayWeekStart, dayWeekEnd, dayWeekStartView, dayWeekEndView);
            this.textBlock_to_birthday.Text = cnt_birthday.ToString("#,##0");

            //2) 신입성도
            cnt_new = App.dbCmdHelper.mChrist_Count_Registed_DateFrom(sDate1[0], sDate1[1]);
            this.textBlock_to_new.Text = cnt_new.ToString("#,##0");

            //3) 출석인원
            cnt_attend = App.dbCmdHelper.mChrist_Count_Attend_DateFrom(sDate1[0], sDate1[1]);
            // Only the first element of the returned array is shown.
            this.textBlock_to_attendee.Text = cnt_attend[0].ToString("#,##0");
        }

        /// <summary>
        /// 수입/지출/예산 구해서 출력
        /// </summary>
        private void mUser_Summary_InExpose_Budget_Select()
        {
            //1) load controller
            if (dbCmdBudget == null)
            {
                // Created once on first use with the shared App connection helper, then reused on
                // every refresh.
                dbCmdBudget = new DbCmdHelper_Budget(App.dbConnectDataHelper);
            }

            //2) load DataSet
            if (dsBranovan == null)
            {
                dsBranovan = new DsBRANOVAN();
            }

            //3) chart data set
            if (dsChartSummary == null)
            {
                dsChartSummary = new DsChartControl();
            }
            if (dtChartSummary_Incom == null)
            {
                dtChartSummary_Incom = dsChartSummary.Tables["FinanceIncome_AccountOfYear"];
            }
            if (dtChartSummary_Expose == null)
            {
                dtChartSummary_Expose = dsChartSummary.Tables["FinanceExpose_AccountOfYear"];
            }

            //[1] 서버 시작일
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();

            decimal exposeTotalToday;
            decimal exposeTotalToweek;
            decimal inTotalTotal;
            decimal inTotalToWeek;

            string[] sDate1;
            string[] sDate2;
            string[] sDate3;

            exposeTotalToday = 0;
            exposeTotalToweek = 0;
            inTotalTotal = 0;
            inTotalToWeek = 0;

            //[3] 금년 보여줌
            sDate1 = CommUtility.fConvert_ToDayTo_XX("ToYear", App.appDateTimeNowInit);
            sDate2 = CommUtility.fConvert_ToDayTo_XX("ToMonth", App.appDateTimeNowInit);
            sDate3 = CommUtility.fConvert_ToDayTo_XX("ToWeek", App.appDateTimeNowInit);

            // All three calls reuse dtChartSummary_Incom. Each call clears it first, so afterwards
            // the table holds only the week query's rows. inTotalTotal keeps the year range's sum.
            inTotalTotal = mUser_Summary_Date_Import_Select("in", dtChartSummary_Incom, sDate1[0], sDate1[1]);
            mUser_Summary_Date_Import_Select("in", dtChartSummary_Incom, sDate2[0], sDate2[1]);
            inTotalToWeek = mUser_Summary_Date_Import_Select("in", dtChartSummary_Incom, sDate3[0], sDate3[1]);


            // Same pattern for expenses: exposeTotalToday holds the sum for the year range in
            // sDate1, and exposeTotalToweek holds the sum for the week range.
            exposeTotalToday = mUser_Summary_Date_Import_Select("out", dtChartSummary_Expose, sDate1[0], sDate1[1]);
            mUser_Summary_Date_Import_Select("out", dtChartSummary_Expose, sDate2[0], sDate2[1]);
            exposeTotalToweek = mUser_Summary_Date_Import_Select("out", dtChartSummary_Expose, sDate3[0], sDate3[1]);

            //5) 재정요약 화면 출력
            this.textblock_to_income.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(inTotalTotal);
            this.textblock_to_income2.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(inTotalToWeek);

            this.textblock_to_expose.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(exposeTotalToday);
            this.textblock_to_expose2.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(exposeTotalToweek);

            // Net for the week: week income minus week expense. For example, 500 - 300 displays
            // 200, and a larger expense gives a negative value.
            this.textblock_to_summ.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(inTotalToWeek - exposeTotalToweek);

            //6) 재정예산 화면 출력
            decimal budgetIn;
            decimal budgetExpose;
            decimal budgetLeft;
            decimal budgetLeft2;

            decimal budgetAllTotal;
            decimal budgetAllUsing;
            decimal budgetAllLeft;
            decimal budgetRate_In;
            decimal budgetRate_Ex;

            budgetIn = 0;
            budgetExpose = 0;
            budgetLeft = 0;
            budgetLeft2 = 0;
            budgetAllTotal = 0;
            budgetAllUsing = 0;
            budgetAllLeft = 0;

            budgetRate_In = 0;
            budgetRate_Ex = 0;

            // BUDGET_MASTER is cleared here so that row 0 after mBudget_Select belongs to the year
            // requested below.
            DataTable dt = dsBranovan.Tables["BUDGET_MASTER"];
            dt.Clear();

            DateTime Nowdate = App.appDateTimeNowInit;

            // The budget year takes the current server year with the configured start month and
            // day, then shifts by _BudgetDefineDiffYear. A shift of 0 selects the current year and
            // -1 the previous one. The constructor throws if the start's month and day do not
            // exist in the current year.
            DateTime dtB = new DateTime(Nowdate.Year, App._BudgetDefineDateStart.Month, App._BudgetDefineDateStart.Day).AddYears(App._BudgetDefineDiffYear);

            ArrayList arrayYear = new ArrayList();

            arrayYear.Add(dtB.Year);

            dbCmdBudget.mBudget_Select(dsBranovan, false, arrayYear);

            if (dt.Rows.Count > 0)
            {
                // BM_TOTAL_BUDGET goes into the expense budget and BM_TOTAL_BUDGET_IN into the
                // income budget. A value that fails to parse, or no row at all, leaves 0.
                decimal.TryParse(dt.Rows[0]["BM_TOTAL_BUDGET"].ToString(), out budgetExpose);
                decimal.TryParse(dt.Rows[0]["BM_TOTAL_BUDGET_IN"].ToString(), out budgetIn);
            }

            // A positive remainder means actuals are below the budget. For example, an income
            // budget of 1000 with 1200 received gives -200. That case takes the else branch below,
            // which shows 200 labelled "초과".
            budgetLeft = budgetIn - inTotalTotal;
            budgetLeft2 = budgetExpose - exposeTotalToday;

            //3.1] 수입 퍼센트
            if (budgetIn == 0)
            {
                budgetRate_In = 0;
            }
            else
            {
                //[1] 전체 수입
                budgetRate_In = inTotalTotal / budgetIn * 100;
            }
            //3.2] 지출 퍼센트
            if (budgetExpose == 0)
            {
                budgetRate_Ex = 0;
            }
            else
            {
                //[2] 금년 지출
                budgetRate_Ex = exposeTotalToday / budgetExpose * 100;
            }

            //1] 수입
            this.textblock_to_budget_income.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(budgetIn);
            // Three cases: with no budget, 0 is shown with an empty label. When the budget covers
            // the actuals, the remainder is labelled "미만". Otherwise the overshoot is shown as a
            // positive amount labelled "초과".
            if (budgetIn == 0)
            {
                this.textblock_to_budget_income_left.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(0);
                this.textblock_to_budget_income_left_Over.Text = "";
            }
            else if (budgetIn >= inTotalTotal)
            {
                this.textblock_to_budget_income_left.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(budgetLeft);
                this.textblock_to_budget_income_left_Over.Text = "미만";
            }
            else
            {
                this.textblock_to_budget_income_left.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(-budgetLeft);
                this.textblock_to_budget_income_left_Over.Text = "초과";
            }
            this.textblock_to_budget_income_rate.Text = budgetRate_In.ToString("#,##0") + "%";

            //2] 지출
            this.textblock_to_budget_expose.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(budgetExpose);
            // Same three-way display as the income block, using the expense budget and the year's
            // expense total.
            if (budgetExpose == 0)
            {
                this.textblock_to_expose_left.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(0);
                this.textblock_to_expose_left_Over.Text = "";
            }
            else if (budgetExpose >= exposeTotalToday)
            {
                this.textblock_to_expose_left.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(budgetLeft2);
                this.textblock_to_expose_left_Over.Text = "미만";
            }
            else
            {
                this.textblock_to_expose_left.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(-budgetLeft2);
                this.textblock_to_expose_left_Over.Text = "초과";
            }
            // The "#,##0" format rounds to whole percent, so 12.6 displays as "13%".
            this.textblock_to_budget_expose_rate.Text = budgetRate_Ex.ToString("#,##0") + "%";

            // The combined figures add the income and expense budgets, and add the income and
            // expense actuals. For example, budgets of 1000 and 800 give 1800, and actuals of 600
            // and 500 give 1100, leaving 700.
            budgetAllTotal = budgetIn + budgetExpose;
            budgetAllUsing = inTotalTotal + exposeTotalToday;
            budgetAllLeft = budgetAllTotal - budgetAllUsing;

            this.textblock_to_budget_all.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(budgetAllTotal);
            this.textblock_to_budget_all_using.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(budgetAllUsing);

            // Same display rule as above, applied to the combined total, where a zero combined
            // budget shows 0 with no label.
            if (budgetAllTotal == 0)
            {
                this.textblock_to_budget_all_left.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(0);
                this.textblock_to_budget_all_left_Over.Text = "";
            }
            else if (budgetAllTotal >= budgetAllUsing)
            {
                this.textblock_to_budget_all_left.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(budgetAllLeft);
                this.textblock_to_budget_all_left_Over.Text = "미만";
            }
            else
            {
                this.textblock_to_budget_all_left.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(-budgetAllLeft);
                this.textblock_to_budget_all_left_Over.Text = "초과";
            }
        }

        /// <summary>
        /// 지출 및 수입 합계 금액을 합산하여 반환합니다.
        /// </summary>
        private decimal mUser_Summary_Date_Import_Select(string inout, DataTable dt, string dayStart, string dayEnd)
        {
            // Clearing first ensures that row 0 after the call comes from this query and not from
            // an earlier range that used the same table.
            dt.Clear();//[1]

            decimal totalA = 0;

            //[2]
            switch (inout)
            {
                case "in":
                    App.dbCmdHelper.mFinance_GetSumarry_TotalToYear(
                        dt
                        , default(ImportType?)
                        , null
                        , dayStart
                        , dayEnd
                        , null);
                    break;

                case "out":
                    App.dbCmdHelper.mFinance_Out_Sumarry_TotalToYear(
                        dt
                        , null
                        , dayStart
                        , dayEnd
                        , null);
                    break;
            }

            //[3]
            if (dt.Rows.Count > 0 &&
                !string.IsNullOrWhiteSpace(dt.Rows[0]["TOT_AMOUNT_SUM"].ToString()))
            {
                totalA = decimal.Parse(dt.Rows[0]["TOT_AMOUNT_SUM"].ToString());
            }
            return totalA;
        }

        #endregion

        #region 드롭다운 이벤트
        /// <summary>
        /// Switches the chart to the two gender series. No data is reloaded, because the series
        /// stay bound to tables filled during initialisation.
        /// </summary>
        private void button_ShowChart_Age(object sender, RoutedEventArgs e)
        {
            //1) 타이틀 설정
            xChartTitle.Content = "성도 성별,연령별 통계";

            //2) 차트 컨트롤
            bar2DSeries2D_1.Visible = true;
            bar2DSeries2D_2.Visible = true;
            bar2DSeries2D_3.Visible = false;
        }

        /// <summary>
        /// Shows only the duty series again, the same state that the statistics load leaves.
        /// </summary>
        private void button_ShowChart_Duty(object sender, RoutedEventArgs e)
        {
            //1) 타이틀 설정
            xChartTitle.Content = "성도 직분별 통계";

            //2) 차트 컨트롤
            bar2DSeries2D_1.Visible = false;
            bar2DSeries2D_2.Visible = false;
            bar2DSeries2D_3.Visible = true;
        }
        #endregion

        #region 공통 버튼 이벤트
        /// <summary>
        /// 갱신 버튼
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_c_reflash_Click(object sender, RoutedEventArgs e)
        {
            // Reruns the full initialisation. The tables are reused because of the null checks,
            // and the finance and statistics data are fetched again for the current server date.
            fUserInitControl();
        }

        private void button_Prn_b_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("준비중 입니다.");
        }

        #endregion

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes the page through CommUtility using the OpenFinanceReport layout key.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenFinanceReport);
        }

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            // Same full reload as the other refresh button.
            fUserInitControl();
        }

    }
}
