/*
 * Shows monthly, quarterly and half-year figures for the selected year in a grid and text blocks,
 * and compares the total for a date range with that year's "IN" budget. Construction runs
 * fUserInitControl, which binds an empty table to the grid, sets the search dates to the current
 * year, then calls mUser_Statics_Select and mUser_Summary_Select in that order.
 * mUser_Summary_Select reads summaryData, so the range total must be fetched first. The period
 * buttons, the reset and reload buttons, and the export and print buttons all reuse the shared
 * fields dt_List, getData and getBudgetData left by the last search.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using ChurchManager.Library;
using System.Data;
using Microsoft.Win32;
using DevExpress.XtraPrinting;
using ChurchManager.ViewWindow.PrintTemplate;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Spreadsheet;

namespace ChurchManager.ViewWindow.Pages
{
    /// <summary>
    /// _1307_Prn_Out_Income.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class _1307_Prn_Out_Income : UserControl
    {
        /// <summary>
        /// Set only by the second constructor; stays null when the parameterless constructor is
        /// used.
        /// </summary>
        FrameFinanceReporting frameParent = null;

        /// <summary>
        /// Bound to the grid through its DefaultView and refilled in place by
        /// mFinance_Statics_MonthIn, so the grid updates without rebinding; also passed to the
        /// print popup.
        /// </summary>
        DataTable dt_List;

        /// <summary>
        /// Result array for the start/end date range; only element 0 is read, as the amount
        /// compared with the budget.
        /// </summary>
        decimal[] summaryData;

        /// <summary>
        /// Created on first use in mUser_Summary_Select and reused after that.
        /// </summary>
        DsBRANOVAN dsBranovan = null;

        DbCmdHelper_Budget dbCmdBudget = null;

        /// <summary>
        /// Holds decimal totals under keys h1–h2, q1–q4 and m1–m12; replaced on each summary
        /// search.
        /// </summary>
        Hashtable getData = null;

        /// <summary>
        /// Holds budget, left and rate for the print popup; rebuilt on each summary search.
        /// </summary>
        Hashtable getBudgetData = null;

        #region | 기본 초기화 할수식 작업완료

        public _1307_Prn_Out_Income()
        {
            InitializeComponent();

            //초기화 메소드 모음
            fUserInitControl();
        }

        /// <summary>
        /// Used when the page is hosted in a finance reporting frame.
        /// </summary>
        public _1307_Prn_Out_Income(FrameFinanceReporting getObjParent)
        {
            InitializeComponent();

            frameParent = getObjParent;
            //부모창 열기
            tmenu.mUser_Set_MainFrame(getObjParent);

            //초기화 메소드 모음
            fUserInitControl();
        }

        #endregion

        #region | 사용자 정의


        /// <summary>
        /// Also run by the reset and reload buttons, so each run rebinds a fresh empty table,
        /// resets the dates to the current year and queries again.
        /// </summary>
        private void fUserInitControl()
        {
            textEditSettings_amount.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_budget_amount.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();

            textEditSettings_m1.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_m2.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_m3.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_m4.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_m5.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_m6.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_m7.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_m8.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_m9.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_m10.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_m11.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_m12.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();

            dt_List = App.dbCmdLocalHelper.mFinance_Statics_MonthIn_DataSet ();
            // Emptied before binding so the grid starts blank until mUser_Summary_Select fills it.
            dt_List.Clear();
            finance_Report_GridControl.ItemsSource = dt_List.DefaultView;

            mUser_SearchField_Init();

            mUser_Statics_Select();

            mUser_Summary_Select();
        }


        //검색조건 문자열 초기화
        private void mUser_SearchField_Init()
        {

            // The base date comes from get_ToDay rather than the local clock.
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();

            // The "ToYear" command yields a start and end string for the year containing the given
            // date, placed in elements 0 and 1.
            string[] strDayArray = CommUtility.fConvert_ToDayTo_XX("ToYear", App.appDateTimeNowInit);

            dateEdit_Search_Start_IN_DATE.EditValue = strDayArray[0];
            dateEdit_Search_END_IN_DATE.EditValue = strDayArray[1];

            // The year picker follows the start date; mUser_Summary_Select reads only its Year.
            dateEdit_Search_Year.DateTime = dateEdit_Search_Start_IN_DATE.DateTime;

            //예산에서 초과 미만 지출 표시
            textBlock_Search_Budget_Balance_Out.Text = "";
        }

        private void mUser_Statics_Select()
        {
            string strInOut;

            strInOut = dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyy-MM-dd");

            string strDate;

            strDate = dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd");
            
            decimal[] dicSummaryList;



            //전체 검색
            dicSummaryList = App.dbCmdHelper.mFinance_Statics_DateFrom_InOut (strInOut, strDate);

            // Stored for mUser_Summary_Select, which reads element 0 and so must run after this
            // method.
            summaryData = dicSummaryList;
        }

        private void mUser_Summary_Select()
        {
            string strInOut;
            int intYear;

            strInOut = dateEdit_Search_Year.DateTime.Year.ToString();

            intYear = dateEdit_Search_Year.DateTime.Year;


            // Fills dt_List in place with the rows for the chosen year.
            App.dbCmdHelper.mFinance_Statics_MonthIn(dt_List, false, strInOut, null, null);

            if (getData != null)
            {
                // The previous table is cleared before it is replaced by the new result.
                getData.Clear();
                getData = null;
            }

            getData = App.dbCmdHelper.mFinance_Statics_MonthIn_Summary(false, strInOut, null, null);


            // Each cast throws if the returned table lacks the key or holds a non-decimal value.
            textBlock_h01.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["h1"]);
            textBlock_h02.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["h2"]);

            textBlock_q01.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["q1"]);
            textBlock_q02.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["q2"]);
            textBlock_q03.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["q3"]);
            textBlock_q04.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["q4"]);

            textBlock_m01.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["m1"]);
            textBlock_m02.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["m2"]);
            textBlock_m03.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["m3"]);
            textBlock_m04.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["m4"]);
            textBlock_m05.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["m5"]);
            textBlock_m06.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["m6"]);
            textBlock_m07.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["m7"]);
            textBlock_m08.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["m8"]);
            textBlock_m09.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["m9"]);
            textBlock_m10.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["m10"]);
            textBlock_m11.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["m11"]);
            textBlock_m12.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)getData["m12"]);



            if (dbCmdBudget == null)
            {
                dbCmdBudget = new DbCmdHelper_Budget(App.dbConnectDataHelper);
            }


            if (dsBranovan == null)
            {
                dsBranovan = new DsBRANOVAN();
            }


            decimal numBudget = 0M;
            decimal numLeft = 0M;
            decimal numRate = 0M;


            ArrayList dicSearchData = new ArrayList();

            // The year is added twice as the two search parameters of mBudget_Select.
            dicSearchData.Add(intYear);
            dicSearchData.Add(intYear);

            DataTable dtBudgetMaster = dsBranovan.Tables["BUDGET_MASTER"];

            // Cleared so rows from an earlier year cannot remain; only Rows[0] is read below.
            dtBudgetMaster.Clear();

            dbCmdBudget.mBudget_Select(dsBranovan, false, dicSearchData);

            if (dtBudgetMaster.Rows.Count > 0)
            {

                // If the column is blank or not numeric, TryParse leaves numBudget at 0.
                decimal.TryParse(dtBudgetMaster.Rows[0]["BM_TOTAL_BUDGET_IN"].ToString(), out numBudget);

            }
           
            decimal dInput = 0M;

            if (summaryData != null)
            {
                // This amount covers the start/end range, while the budget is looked up by the
                // year picker's year.
                dInput = summaryData[0];
            }

            // Example: budget 1,000,000 and amount 1,200,000 give numLeft = -200,000.
            numLeft = numBudget - dInput;

            // A zero budget yields a zero rate and avoids a division by zero.
            if(numBudget==0M)
            {
                numRate = 0M;
            }
            else
            {
                // Example: 1,200,000 / 1,000,000 × 100 = 120.
                numRate = (dInput/ numBudget) * 100M;
            }

            if (getBudgetData != null)
            {
                getBudgetData.Clear();
                getBudgetData = null;
            }

            getBudgetData = new Hashtable();

            getBudgetData.Add("budget", numBudget);
            getBudgetData.Add("left", numLeft);
            getBudgetData.Add("rate", numRate);

            textBlock_Search_Budget.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(numBudget);

            // With no budget the balance shows numLeft, which equals -dInput, and no under/over
            // label is shown.
            if (numBudget == 0.00M)
            {
                textBlock_Search_Budget_Balance.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(numLeft);
                textBlock_Search_Budget_Balance_Out.Text = "";
            }
            else
            {
                // An amount equal to the budget counts as under ("미만").
                if(numBudget>=dInput)
                {
                    textBlock_Search_Budget_Balance.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(numLeft);
                    textBlock_Search_Budget_Balance_Out.Text = "미만";
                }
                else
                {
                    // Over budget, the negated numLeft is shown so the overage is positive, e.g.
                    // 200,000 with "초과".
                    textBlock_Search_Budget_Balance.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString( -numLeft);
                    textBlock_Search_Budget_Balance_Out.Text = "초과";
                }
            }

            //예산에서 초과 미만 지출 표시
            textBlock_Search_Budget_Rate.Text = numRate.ToString("#,##0")+"%";
            textBlock_Search_Amount.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(dInput);
        }
  
        //검색 쿼리 입수 일아 출력
        private decimal mUser_Summary_Date_Import_Select(string inout,DataTable dt, string dayStart, string dayEnd)
        {
            // Returns 0 when inout is neither "in" nor "out", when the table is empty, or when
            // TOT_AMOUNT_SUM is blank; decimal.Parse throws if the value is non-blank but not
            // numeric.
            decimal decRet = 0M;

            // Cleared so the sum reflects only this query.
            dt.Clear();

            switch (inout)
            {
                case "in" :
                    App.dbCmdHelper.mFinance_GetSumarry_TotalToYear(dt, null, null, dayStart, dayEnd, null);
                    break;

                case "out":
                    App.dbCmdHelper.mFinance_Out_Sumarry_TotalToYear(dt, null, dayStart, dayEnd, null);
                    break;

            }


            if(dt.Rows.Count > 0)
            {
                if (!string.IsNullOrWhiteSpace(dt.Rows[0]["TOT_AMOUNT_SUM"].ToString()))
                {
                    decRet = decimal.Parse(dt.Rows[0]["TOT_AMOUNT_SUM"].ToString());
                }
            }

            return decRet;
        }
        #endregion

        #region <마우스및 키보드셋팅>
          
        //현 페이지 및 그리드 엑셀로 내보내기
        private void button_Default_ExcelOut_Click(object sender, RoutedEventArgs e)
        {
            //엑셀 추출에 대한 사용자 경로 선택창을 띄우고, 이에대한 기본 파일이름 제공
            SaveFileDialog newDlg = new SaveFileDialog();
            newDlg.FileName = "NewReport_In_" + DateTime.Now.ToShortDateString();
            newDlg.DefaultExt = ".xls";

            bool? result = newDlg.ShowDialog();
            // A cancelled or closed dialog exits without exporting.
            if (result != true)
            {
                return;
            }
            // Default path, replaced below by the file chosen in the dialog.
            string filePath = "C:\\report00";

            if (result == true)
            {
                filePath = newDlg.FileName;
            }

            XlsExportOptions xlsExportOptions = new XlsExportOptions();
            // Text mode writes cells as their displayed strings rather than as typed values.
            xlsExportOptions.TextExportMode = TextExportMode.Text;

            // Exports the grid view as shown, including its current sorting and filtering.
            finance_Report_TableView.ExportToXls(filePath, xlsExportOptions);
        }

        //날자 검색 버튼 모음
        private void button_SearchDay_Click(object sender, RoutedEventArgs e)
        {
            // The button's CommandParameter carries the period command passed to
            // fConvert_ToDayTo_XX.
            string strCommand = (sender as Button).CommandParameter.ToString();

            if (string.IsNullOrWhiteSpace(strCommand))
            {
                return;
            }

            m_SearchDay_Run(strCommand, true);
        }

        //검색 버튼 별 이벤트 처리
        private void m_SearchDay_Run(string arg_Command, bool arg_is_Search)
        {


            // Refreshes the base date from get_ToDay before computing the new range.
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();

            // If the start date is blank, all three pickers are set to today so the range
            // calculation has a date to work from.
            if(string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text))
            {
                dateEdit_Search_Year.EditValue = App.appDateTimeNowInit;
                dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit;
                dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit;
            }

            // The new period is computed from the current end date.
            DateTime dtTemp = dateEdit_Search_END_IN_DATE.DateTime;

            string[] strDayArray = CommUtility.fConvert_ToDayTo_XX(arg_Command, dtTemp);

            dateEdit_Search_Start_IN_DATE.EditValue = strDayArray[0];
            dateEdit_Search_END_IN_DATE.EditValue = strDayArray[1];


            // Keeps the year picker on the new start date's year, which the budget lookup uses.
            dateEdit_Search_Year.DateTime = dateEdit_Search_Start_IN_DATE.DateTime;

            // When false, only the dates change; the only shown caller passes true.
            if (arg_is_Search)
            {
                mUser_Statics_Select();

                mUser_Summary_Select();
            }

        }

        //초기화 버튼 클릭
        private void button_c_reflash_Click(object sender, RoutedEventArgs e)
        {
            fUserInitControl();
        }

        //인쇄 데이터 추출
        private void button_Prn_b_Click(object sender, RoutedEventArgs e)
        {
            // The LiteFree edition stops here with a message.
            if (App.ThisVersion == SystemVersion.LiteFree)
            {
                MessageBox.Show("무료버전은 이용하실수 없습니다.", "", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // The CommandParameter holds the quarter number; for a year Y and parameter "1", the
            // title is "Y년 1분기".
            string stQuarter = (sender as Button).CommandParameter.ToString();
            string strTitle = dateEdit_Search_Year.DateTime.Year.ToString() + "년 " + stQuarter.ToString() + "분기";

            f20_1308_ExpensesReport reportPopUp = new f20_1308_ExpensesReport();
            reportPopUp.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Passes the tables left by the last search, so the report shows the figures currently
            // on screen; fUser_SetData runs before the popup's fUserInitControl.
            reportPopUp.fUser_SetData(strTitle, dt_List, getData, getBudgetData, stQuarter, false);
            reportPopUp.fUserInitControl();
            reportPopUp.ShowDialog();
  
        }

        //창 닫기
        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            //창 닫기 트리거
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenFinanceReport);
        }

        //현 페이지 리로딩
        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            // Reloads exactly as the reset button does, returning the search to the current year.
            fUserInitControl();
        }


        #endregion


    }
}
