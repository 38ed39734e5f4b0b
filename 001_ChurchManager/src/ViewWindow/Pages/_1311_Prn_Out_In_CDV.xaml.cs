/*
 * Shows income statistics for a chosen date range and for the year that contains it, and hands the
 * range listing to a print dialog. Construction calls fUserInitControl, which prepares the tables,
 * sets the date edits to the current week and simulates a click on the week button. Every search
 * goes through m_SearchDay_Run. It first fixes the start, end and year date edits. It then queries
 * the range total, the range rows and the year figures, in that order. The three date edits are
 * the only input to all queries. dataList receives the range rows used for printing, while the
 * grid ends up bound to dt_List, which receives the whole-year rows.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Grid;
using ChurchWebServiceOldLibary;
using ChurchManager.ViewWindow.PrintTemplate;

namespace ChurchManager.ViewWindow.Pages
{
    /// <summary>
    /// _1311_Prn_Out_In_CDV.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class _1311_Prn_Out_In_CDV : UserControl
    {
        #region 0. Private UseFul fields

        //메인 화면 핸들
        private FrameFinanceReporting frameParent;
        // 쿼리 결과 담을 그리드 테이블 
        private DataTable dataList;
        /// <summary>
        /// Holds the array returned by mFinance_Statics_DateFrom_InOut when mUser_Statics_Select
        /// runs; while it is null, mUser_Summary_Select counts the spent total as 0.
        /// </summary>
        private Decimal[] summaryData;
        //예산정보가져오기위한 로컬 DB
        private ChurchManager.Library.DsBRANOVAN dsBranovan;
        /// <summary>
        /// Created lazily on the first year summary, together with dsBranovan, and reused on later
        /// searches.
        /// </summary>
        private DbCmdHelper_Budget dbCmdBudget;

        /// <summary>
        /// Per-year summary keyed h1-h2, q1-q4 and m1-m12; replaced on every year summary.
        /// </summary>
        private Hashtable getData;
        /// <summary>
        /// Holds the keys budget, left and rate computed in mUser_Summary_Select; rebuilt each
        /// time.
        /// </summary>
        private Hashtable getBudgetData;

        /// <summary>
        /// Table from the local helper that receives the whole-year rows; it becomes the grid's
        /// ItemsSource at the end of initialization.
        /// </summary>
        private DataTable dt_List;
        #endregion

        #region 1. 생성자 : _1311_Prn_Out_In_CDV()

        public _1311_Prn_Out_In_CDV()
        {
            this.InitializeComponent();

            // 프로그램 접속 초기화 함수
            this.fUserInitControl();
        }

        /// <summary>
        /// Same as the default constructor, but also keeps the parent frame and passes it to tmenu
        /// before the controls are initialized.
        /// </summary>
        public _1311_Prn_Out_In_CDV(FrameFinanceReporting getObjParent)
        {
            this.InitializeComponent();

            frameParent = getObjParent;
            tmenu.mUser_Set_MainFrame(getObjParent);

            // 프로그램 접속 초기화 함수
            this.fUserInitControl();
        }

        #endregion
        #region 2. 이벤트 모듈

        private void UserControl_Initialized(object sender, EventArgs e)
        {

        }
        #endregion
        #region 3. 유저 이벤트 함수 모음 : fUserInitControl - 프로그램 접속 초기화 함수

        /// <summary>
        /// 프로그램 접속 초기화 함수
        /// </summary>
        private void fUserInitControl()
        {
            // Uses the shared currency mask so the grid's amount column shows the same decimal
            // format as the text totals.
            textEditSettings_amount.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();

            // The first call creates the table from the helper's schema; later calls (refresh
            // buttons) only empty it, so the same table object stays bound.
            if (dataList == null)
            {
                dataList = App.dbCmdHelper.mFinance_Statics_MonthIn_DataSet();
            }
            else
            {
                dataList.Clear();
            }


            finance_Report_GridControl.ItemsSource = dataList.DefaultView;

            // Runs before mUser_SearchField_Init, so the year/month/day boxes take
            // App.appDateTimeNowInit as it stood before today's date is fetched again.
            mUser_ViewField_Init();
            mUser_SearchField_Init();

            // A fresh table is fetched on every initialization and emptied before binding, so the
            // grid starts blank until the week search fills it.
            dt_List = App.dbCmdLocalHelper.mFinance_Statics_MonthIn_DataSet();
            dt_List.Clear();
            finance_Report_GridControl.ItemsSource = dt_List.DefaultView;
            // Passes button_toWeek as the sender so its CommandParameter decides the range; the
            // event args are not read, so null is passed.
            button_SearchDay_Click(button_toWeek, null);



        }
        #endregion

        #region 4.  User Method - 사용자 공통 함수 모음 - 1) 컨트롤 초기화 - ex) mUser_SearchField_Init(), mUser_ViewField_Init()
        private void mUser_SearchField_Init()
        {
            // 현재 일자 기준
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();
            dateEdit_Search_Year.EditValue = App.appDateTimeNowInit;


            // Element 0 is the start and element 1 the end of the week around the year date edit.
            string[] getDateRange = CommUtility.fConvert_ToDayTo_XX("ToWeek", dateEdit_Search_Year.DateTime);
            dateEdit_Search_Start_IN_DATE.EditValue = getDateRange[0];
            dateEdit_Search_END_IN_DATE.EditValue = getDateRange[1];

        }

        /// <summary>
        /// Resets the "written on" label from App.appDateTimeNowInit and blanks the total; the day
        /// boxes can be edited and applied later with button_Apply_Click.
        /// </summary>
        private void mUser_ViewField_Init()
        {
            if (dataList != null && dataList.Rows.Count > 0)
            {
                dataList.Clear();
            }
            textBox_yy.Text = App.appDateTimeNowInit.Year.ToString();
            textBox_mm.Text = App.appDateTimeNowInit.Month.ToString();
            textBox_dd.Text = App.appDateTimeNowInit.Day.ToString();

            String getStr = String.Format("{0}년 {1}월 {2}일", textBox_yy.Text, textBox_mm.Text, textBox_dd.Text);
            textBlock_WriteDay.Text = getStr;

            textBlock_tot_amt.Text = "";
        }
        #endregion
        #region 5.  User Method - 사용자 공통 함수 모음 ' mUser_Select_Summary(), mUser_Select_ImportList(), mUser_Function_Summary
        /// <summary>
        /// Only the first element of the range query is shown, formatted as currency, as the total
        /// for the selected range.
        /// </summary>
        private void mUser_Select_Summary()
        {
            String set_where;
            String date1, date2;
            Decimal[] getData;
            DateTime getDate = dateEdit_Search_Start_IN_DATE.DateTime;
            date1 = getDate.ToString("yyyy-MM-dd");
            date2 = dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd");

            getData = App.dbCmdHelper.mFinance_Statics_DateFrom_InOut(date1, date2);

            textBlock_tot_amt.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(getData[0]);

        }

        /// <summary>
        /// Fills dataList in place for the start-end range, passing the year of the year date edit
        /// as text, then moves the grid to its first row.
        /// </summary>
        private void mUser_Select_ImportList()
        {
            String date1, date2, getDate;
            DateTime getDate1 = dateEdit_Search_Start_IN_DATE.DateTime;

            date1 = getDate1.ToString("yyyy-MM-dd");

            DateTime getDate2 = dateEdit_Search_END_IN_DATE.DateTime;
            date2 = getDate2.ToString("yyyy-MM-dd");

            getDate = dateEdit_Search_Year.DateTime.Year.ToString();
            App.dbCmdHelper.mFinance_Statics_MonthIn(dataList, false, getDate, date1, date2);

            finance_Report_TableView.MoveFirstRow();
        }

        private void mUser_Statics_Select()
        {
            String date1, date2;
            Decimal[] getData;

            DateTime getDate = dateEdit_Search_Start_IN_DATE.DateTime;
            date1 = getDate.ToString("yyyy-MM-dd");
            date2 = dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd");

            getData = App.dbCmdHelper.mFinance_Statics_DateFrom_InOut(date1, date2);
            summaryData = getData;
        }

        /// <summary>
        /// The year comes from the year date edit, so after a week search it is the year of the
        /// week's start day, and after a date search it is January 1 of the start year.
        /// </summary>
        private void mUser_Summary_Select()
        {
            String getStr;
            int getOutYear;
            Decimal getBudgetTotalInAmt = 0.0M, getBudgetTotalRemain = 0.0M;   // 예산 총 수입, 잔액금액
            ArrayList getList;
            DataTable getdataTable;
            Decimal getOUTTOT = 0.0M;
            Decimal getBudgetTotalRate = 0.0M;  // 지출 예산 비율


            DateTime getDate = dateEdit_Search_Year.DateTime;
            getStr = getDate.Year.ToString();
            getOutYear = dateEdit_Search_Year.DateTime.Year;

            // Null dates ask for the whole year, unlike mUser_Select_ImportList, which passes the
            // range.
            App.dbCmdHelper.mFinance_Statics_MonthIn(dt_List, false, getStr, null, null);
            if (getData != null)
            {
                getData.Clear();
                getData = null;
            }
            getData = App.dbCmdHelper.mFinance_Statics_MonthIn_Summary(false, getStr, null, null);

            // Each cast throws if the summary lacks the key or holds a non-Decimal value, so the
            // summary must return all 18 keys as Decimal.
            textBlock_h01.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["h1"]);
            textBlock_h02.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["h2"]);
            textBlock_q01.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["q1"]);
            textBlock_q02.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["q2"]);
            textBlock_q03.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["q3"]);
            textBlock_q04.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["q4"]);
            textBlock_m01.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["m1"]);
            textBlock_m02.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["m2"]);
            textBlock_m03.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["m3"]);
            textBlock_m04.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["m4"]);
            textBlock_m05.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["m5"]);
            textBlock_m06.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["m6"]);
            textBlock_m07.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["m7"]);
            textBlock_m08.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["m8"]);
            textBlock_m09.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["m9"]);
            textBlock_m10.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["m10"]);
            textBlock_m11.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["m11"]);
            textBlock_m12.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((Decimal)getData["m12"]);

            // Budget 조회

            if (dbCmdBudget == null) { dbCmdBudget = new DbCmdHelper_Budget(App.dbConnectDataHelper); }
            if (dsBranovan == null) { dsBranovan = new Library.DsBRANOVAN(); }

            // The budget query gets the same year twice in its argument list.
            getList = new ArrayList();
            getList.Add(getOutYear);
            getList.Add(getOutYear);
            getdataTable = dsBranovan.Tables["BUDGET_MASTER"];
            // Cleared first so that a year without a budget row leaves the table empty and the
            // budget stays 0.
            getdataTable.Clear();
            dbCmdBudget.mBudget_Select(dsBranovan, false, getList);

            if (getdataTable.Rows.Count > 0)
            {
                // TryParse leaves the amount at 0 when the value is DBNull or not a number.
                Decimal.TryParse(getdataTable.Rows[0]["BM_TOTAL_BUDGET_IN"].ToString(), out getBudgetTotalInAmt);
            }

            getOUTTOT = 0.0M;   // 총 지출금액 
            if (summaryData != null)
            {
                getOUTTOT = summaryData[0];
            }

            // Example: budget 1,000,000 and spent 250,000 give left 750,000 and rate 25; a zero
            // budget forces the rate to 0 to avoid dividing by zero.
            getBudgetTotalRemain = getBudgetTotalInAmt - getOUTTOT;
            if (getBudgetTotalInAmt == 0) { getBudgetTotalRate = 0; }

            else { getBudgetTotalRate = (getOUTTOT / getBudgetTotalInAmt) * 100; }

            if (getBudgetData != null)
            {
                getBudgetData.Clear();
                getBudgetData = null;
            }
            getBudgetData = new Hashtable();
            getBudgetData.Add("budget", getBudgetTotalInAmt);
            getBudgetData.Add("left", getBudgetTotalRemain);
            getBudgetData.Add("rate", getBudgetTotalRate);
        }

        #endregion



        #region 7. 유저 이벤트 모듈- 버튼 이벤트 - ex) button_About_Me_Click, button_Add_Click 등
        private void button_c_reflash_Click(object sender, RoutedEventArgs e)
        {
            this.fUserInitControl();
        }

        private void button_SearchDay_Click(object sender, RoutedEventArgs e)
        {
            // The range keyword travels in each button's CommandParameter; a blank parameter ends
            // the handler without searching.
            String getArg = (sender as Button).CommandParameter.ToString();
            if (String.IsNullOrWhiteSpace(getArg))
            {
                return;
            }

            m_SearchDay_Run(getArg, true);
        }

        private void dateEdit_Search_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in a date edit searches exactly the typed start and end dates.
            if (e.Key == Key.Return)
            {
                m_SearchDay_Run("fromDate", true);
            }
        }

        // 버튼인 OR 그리드 오른쪽 버튼 구분
        private void m_SearchDay_Run(String arg_Command, bool arg_is_Search)
        {
            // Fetches today's date again so that empty date edits fall back to the current day.
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();
            if (String.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text))
            {
                dateEdit_Search_Year.EditValue = App.appDateTimeNowInit;
                dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit;
                dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit;
            }


            // "fromDate" keeps the typed range and only moves the year edit to January 1 of the
            // start year; the title shows both dates.
            if (arg_Command == "fromDate")
            {
                dateEdit_Search_Year.EditValue = new DateTime(dateEdit_Search_Start_IN_DATE.DateTime.Year, 1, 1);
                textBlock_Title_Date.Text = String.Format("{0}~{1}",
                                                      dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyy-MM-dd"),
                                                      dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd"));
            }
            else
            {
                DateTime dt = dateEdit_Search_Start_IN_DATE.DateTime;
                // Any other keyword is resolved relative to the current start date, so pWeek and
                // nWeek step one week from the shown range instead of from today.
                String[] getDateRange = CommUtility.fConvert_ToDayTo_XX(arg_Command, dt);
                dateEdit_Search_Year.EditValue = getDateRange[0];
                dateEdit_Search_Start_IN_DATE.EditValue = getDateRange[0];
                dateEdit_Search_END_IN_DATE.EditValue = getDateRange[1];

                // Only the week keywords rewrite the title, as year, month and week number; other
                // keywords leave the previous title text.
                switch (arg_Command)
                {
                    case "pWeek":
                    case "ToWeek":
                    case "nWeek":
                        Hashtable getDateWeekInData = CommUtility.fConvert_ToDayTo_MonthInWeeks(null,
                                                                                dateEdit_Search_Start_IN_DATE.DateTime.Year,
                                                                                dateEdit_Search_Start_IN_DATE.DateTime.Month,
                                                                                dateEdit_Search_Start_IN_DATE.DateTime.Day); ;
                        textBlock_Title_Date.Text = String.Format("{0}년 {1}월 {2}주차",
                                                      getDateWeekInData["year"].ToString(),
                                                      getDateWeekInData["month"].ToString(),
                                                       getDateWeekInData["week"].ToString());
                        break;
                }
            }

            // The order matters for the screen: range total, range rows into dataList, then year
            // rows and budget figures.
            if (arg_is_Search)
            {
                this.mUser_Select_Summary();
                this.mUser_Select_ImportList();
                this.mUser_Summary_Select();
            }
        }
        #endregion



        private void button_Print(object sender, RoutedEventArgs e)
        {

            // The LiteFree version stops here with a message, and no report window is created.
            if (App.ThisVersion == SystemVersion.LiteFree)
            {
                MessageBox.Show("무료버전은 이용하실수 없습니다.", "", MessageBoxButton.OK, MessageBoxImage.Hand);

                return;
            }

            f20_1312_ExpenseCDV_Report objFrom = new f20_1312_ExpenseCDV_Report();
            objFrom.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // The report receives the title, the written day and the total as they are displayed,
            // plus the rows in dataList. The dialog is modal, so this page waits until it closes.
            objFrom.fUser_SetData(textBlock_Title_Date.Text, textBlock_WriteDay.Text, textBlock_tot_amt.Text, dataList, false);
            objFrom.fUserInitControl();
            objFrom.ShowDialog();
        }

        /// <summary>
        /// Rebuilds the written-day label from the three text boxes as typed; the values are not
        /// checked as a date.
        /// </summary>
        private void button_Apply_Click(object sender, RoutedEventArgs e)
        {
            String getStr = String.Format("{0}년 {1}월 {2}일", textBox_yy.Text, textBox_mm.Text, textBox_dd.Text);
            textBlock_WriteDay.Text = getStr;
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes the whole finance report layout page rather than this control alone.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenFinanceReport);
        }

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            // Re-running initialization empties both tables, resets the dates to the current week
            // and searches again.
            fUserInitControl();
        }
    }
}
