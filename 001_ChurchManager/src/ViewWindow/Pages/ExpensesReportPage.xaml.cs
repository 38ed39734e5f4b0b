/*
 * Code-behind for a report page of yearly expenses against a budget, with monthly, quarterly and
 * half-year totals. On construction and on each refresh, fUserInitControl binds an empty table to
 * the grid, sets the search dates to the current year, loads the period totals into summaryData,
 * then fills the grid, the summary text blocks and the budget figures. The summary step reads
 * summaryData, so the statistics select must run before it; the date buttons keep that same order.
 * The printed report and the Excel export reuse the table and hashtables that the last summary
 * select filled.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;

using ChurchManager.Library;

namespace ChurchManager.ViewWindow.Pages
{
    /// <summary>
    /// ExpensesReportPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ExpensesReportPage : UserControl
    {
        /// <summary>
        /// Parent frame passed in by the second constructor; it is also handed to the tmenu control
        /// so the menu can reach the main frame.
        /// </summary>
        private FrameFinanceReporting frameParent;
        DataTable dt_List = null;

        /// <summary>
        /// Period totals from mFinance_Statics_DateFrom_InOut; the summary reads index 3 as the
        /// amount spent.
        /// </summary>
        decimal[] summaryData = null;

        /// <summary>
        /// Dataset and budget helper are created on first use by mUser_Summary_Select and reused on
        /// later refreshes.
        /// </summary>
        ChurchManager.Library.DsBRANOVAN dsBranovan = null;
        DbCmdHelper_Budget dbCmdBudget = null;

        /// <summary>
        /// Monthly summary and budget figures kept as fields so the print window can be given the
        /// same values shown on screen.
        /// </summary>
        Hashtable getData = null;
        Hashtable getBudgetData = null;

        public ExpensesReportPage()
        {
            InitializeComponent();

            fUserInitControl();
        }

        public ExpensesReportPage(FrameFinanceReporting getObjParent)
        {
            InitializeComponent();

            this.frameParent = getObjParent;
            tmenu.mUser_Set_MainFrame(getObjParent);

            fUserInitControl();
        }

        /// <summary>
        /// Every refresh button calls this again, so it must be safe to repeat: it builds a new
        /// list table, rebinds the grid and reloads every figure.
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

            // The local helper supplies only the table's column layout; the rows are cleared, and
            // mFinance_Statics_MonthOut fills this same bound table in place.
            dt_List = App.dbCmdLocalHelper.mFinance_Statics_MonthIn_DataSet();
            dt_List.Clear();
            this.finance_Report_GridControl.ItemsSource = dt_List.DefaultView;

            mUser_SearchField_Init();
            mUser_Statics_Select();
            mUser_Summary_Select();
        }

        private void mUser_SearchField_Init()
        {
            // Refreshes the application-wide current date from the database helper before the year
            // range is computed.
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();
            string[] strToDay = CommUtility.fConvert_ToDayTo_XX("ToYear", App.appDateTimeNowInit);

            // Element 0 of the returned range is the start date and element 1 is the end date.
            this.dateEdit_Search_Start_IN_DATE.EditValue = strToDay[0].ToString();
            this.dateEdit_Search_END_IN_DATE.EditValue = strToDay[1].ToString();

            // The summary year follows the start date, so the monthly figures and the budget row
            // come from the year the search range starts in.
            this.dateEdit_Search_Year.DateTime = dateEdit_Search_Start_IN_DATE.DateTime;

            this.textBlock_Search_Budget_Balance_Out.Text = "";
        }

        private void mUser_Statics_Select()
        {
            System.DateTime start_date = this.dateEdit_Search_Start_IN_DATE.DateTime;
            string dayStart = start_date.ToString("yyyy-MM-dd");
            string dayEnd = this.dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd");

            // Dates are sent as yyyy-MM-dd strings; the result replaces any earlier totals.
            this.summaryData = App.dbCmdHelper.mFinance_Statics_DateFrom_InOut(dayStart, dayEnd);
        }

        private void mUser_Summary_Select()
        {
            System.DateTime getDt = this.dateEdit_Search_Year.DateTime;
            string dayStart = getDt.Year.ToString();
            int s_Year = this.dateEdit_Search_Year.DateTime.Year;

            // Fills the grid-bound table for the selected year, so the grid updates without
            // rebinding.
            App.dbCmdHelper.mFinance_Statics_MonthOut(dt_List, false, dayStart, null, null);

            // The previous summary is cleared and dropped before a new one is fetched.
            if(this.getData != null)
            {
                this.getData.Clear();
                this.getData = null;
            }

            this.getData = App.dbCmdHelper.mFinance_Statics_MonthOut_Summary(false, dayStart, null, null);

            // Each key (h1, h2, q1 to q4, m1 to m12) must hold a boxed decimal, or the cast
            // throws.
            this.textBlock_h01.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["h1"]);
            this.textBlock_h02.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["h2"]);

            this.textBlock_q01.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["q1"]);
            this.textBlock_q02.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["q2"]);
            this.textBlock_q03.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["q3"]);
            this.textBlock_q04.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["q4"]);

            this.textBlock_m01.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["m1"]);
            this.textBlock_m02.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["m2"]);
            this.textBlock_m03.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["m3"]);
            this.textBlock_m04.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["m4"]);
            this.textBlock_m05.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["m5"]);
            this.textBlock_m06.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["m6"]);
            this.textBlock_m07.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["m7"]);
            this.textBlock_m08.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["m8"]);
            this.textBlock_m09.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["m9"]);
            this.textBlock_m10.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["m10"]);
            this.textBlock_m11.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["m11"]);
            this.textBlock_m12.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString((decimal)this.getData["m12"]);

            if(this.dbCmdBudget == null)
            {
                this.dbCmdBudget = new DbCmdHelper_Budget(App.dbConnectDataHelper);
            }

            if (this.dsBranovan == null)
            {
                this.dsBranovan = new ChurchManager.Library.DsBRANOVAN();
            }

            decimal budgetAmount = 0.00m;
            decimal budgetAmountLeft = 0.00m;
            decimal budgetRate = 0.00m;

            ArrayList getList = new ArrayList();
            // The year is passed twice as the selection parameters for the budget query.
            getList.Add(s_Year);
            getList.Add(s_Year);

            DataTable dt_budget_master = this.dsBranovan.Tables["BUDGET_MASTER"];
            
            // Cleared first so a year with no budget row reads as zero rather than keeping the
            // previous year's total.
            dt_budget_master.Clear();

            this.dbCmdBudget.mBudget_Select(this.dsBranovan, false, getList);

            if(dt_budget_master.Rows.Count > 0)
            {
                // Only the first row is read; a value that does not parse leaves the budget at 0.
                decimal.TryParse(dt_budget_master.Rows[0]["BM_TOTAL_BUDGET"].ToString(), out budgetAmount);
            }

            decimal tempOut = 0.00m;

            // If no period totals were loaded, the amount spent counts as 0.
            if (summaryData != null)
            {
                tempOut = this.summaryData[3];
            }

            // For example, a budget of 1,000,000 and 250,000 spent leave 750,000.
            budgetAmountLeft = budgetAmount - tempOut;

            // A zero budget gives a rate of 0 instead of dividing by zero; otherwise, for example,
            // 250,000 of 1,000,000 gives 25.
            if(budgetAmount == 0m)
            {
                budgetRate = 0m;
            }
            else
            {
                budgetRate = (tempOut / budgetAmount) * 100;
            }
            
            if(this.getBudgetData != null)
            {
                this.getBudgetData.Clear();
                this.getBudgetData = null;
            }

            this.getBudgetData = new Hashtable();
            this.getBudgetData.Add("budget", budgetAmount);
            this.getBudgetData.Add("left", budgetAmountLeft);
            this.getBudgetData.Add("rate", budgetRate);

            this.textBlock_Search_Budget.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(budgetAmount);

            
            // With no budget, the balance is shown as it stands (minus the amount spent) and the
            // under/over label stays blank.
            if(budgetAmount == 0.00m)
            {
                this.textBlock_Search_Budget_Balance.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(budgetAmountLeft);
                this.textBlock_Search_Budget_Balance_Out.Text = "";
            }
            else if(budgetAmount >= tempOut)
            {
                this.textBlock_Search_Budget_Balance.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(budgetAmountLeft);
                this.textBlock_Search_Budget_Balance_Out.Text = "미만";
            }
            else
            {
                // When overspent, the balance is negated so a positive overrun is shown; for
                // example, a budget of 100 with 150 spent shows 50 with the "over" label.
                this.textBlock_Search_Budget_Balance.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(-budgetAmountLeft);
                this.textBlock_Search_Budget_Balance_Out.Text = "초과";
            }

            // The "#,##0" format rounds the rate to a whole percent, for example 25.4 becomes
            // "25%".
            this.textBlock_Search_Budget_Rate.Text = budgetRate.ToString("#,##0") + "%";
            this.textBlock_Search_Amount.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(tempOut);
        }

        /// <summary>
        /// Clears the given table, fills it with the year total for incoming ("in") or outgoing
        /// ("out") amounts, and returns TOT_AMOUNT_SUM from the first row. No rows, a blank sum or
        /// any other inout value returns 0; a non-blank value that is not numeric makes
        /// decimal.Parse throw.
        /// </summary>
        private decimal mUser_Summary_Date_Import_Select(string inout, DataTable dt, string dayStart, string dayEnd)
        {
            dt.Clear();
            decimal rtData = 0.00m;

            switch (inout)
            {
                case "in":
                    App.dbCmdHelper.mFinance_GetSumarry_TotalToYear(dt, null, null, dayStart, dayEnd, null);
                    break;
                case "out":
                    App.dbCmdHelper.mFinance_Out_Sumarry_TotalToYear(dt, null, dayStart, dayEnd, null);
                    break;
                default:
                    break;
            }

            if (dt.Rows.Count > 0)
            {
                if (!string.IsNullOrWhiteSpace(dt.Rows[0]["TOT_AMOUNT_SUM"].ToString()))
                {
                    rtData = decimal.Parse(dt.Rows[0]["TOT_AMOUNT_SUM"].ToString());
                }
            }

            return rtData;
        }

        private void button_Default_ExcelOut_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            // The default file name adds the current date in the culture's short date format.
            sfd.FileName = "NewReport_In_" + DateTime.Now.ToShortDateString();
            sfd.DefaultExt = ".xls";

            bool? firstResult = sfd.ShowDialog();
            // If the dialog is cancelled, nothing is exported.
            if (firstResult != true)
            {
                return;
            }
            string firstPath = @"C:\report00";

            if (firstResult == true)
            {
                firstPath = sfd.FileName;
            }

            // Exports the grid view as shown, with cells written as their display text.
            this.finance_Report_TableView.ExportToXls(firstPath, new DevExpress.XtraPrinting.XlsExportOptions()
                                                            {
                                                                TextExportMode = DevExpress.XtraPrinting.TextExportMode.Text
                                                            });
        }

        #region << 달력 이벤트 처리 >> -------------------------------------------------------------------------------

        private void button_SearchDay_Click(object sender, RoutedEventArgs e)
        {
            // The button's CommandParameter names the period that fConvert_ToDayTo_XX turns into a
            // date range; an empty parameter does nothing.
            string arg_Command = (sender as Button).CommandParameter.ToString();
            if (string.IsNullOrWhiteSpace(arg_Command))
            {
                return;
            }

            m_SearchDay_Run(arg_Command, true);
        }

        /// <summary>
        /// Shifts the search range by the named period and, when arg_is_Search is true, reloads the
        /// statistics and then the summary, in that order.
        /// </summary>
        private void m_SearchDay_Run(string arg_Command, bool arg_is_Search)
        {
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();

            // If the start date is blank, all three date editors are set to today first so the
            // range has a base.
            if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.Text))
            {
                this.dateEdit_Search_Year.EditValue = App.appDateTimeNowInit;
                this.dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit;
                this.dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit;
            }

            // The new range is computed from the current end date, not the start date.
            string[] strToDay = CommUtility.fConvert_ToDayTo_XX(arg_Command, dateEdit_Search_END_IN_DATE.DateTime);

            this.dateEdit_Search_Start_IN_DATE.EditValue = strToDay[0].ToString();
            this.dateEdit_Search_END_IN_DATE.EditValue = strToDay[1].ToString();
            this.dateEdit_Search_Year.DateTime = dateEdit_Search_Start_IN_DATE.DateTime;

            if (arg_is_Search == true)
            {
                // Statistics must load before the summary, which reads summaryData for the amount
                // spent.
                this.mUser_Statics_Select();
                this.mUser_Summary_Select();
            }
        }

        #endregion



        #region << 버튼 이벤트 처리 >> ------------------------------

        private void button_c_reflash_Click(object sender, RoutedEventArgs e)
        {
            fUserInitControl();
        }

        private void button_Prn_b_Click(object sender, RoutedEventArgs e)
        {
            // The Lite free version shows a message that the free version cannot use this, and
            // nothing is printed.
            if (App.ThisVersion == SystemVersion.LiteFree)
            {
                MessageBox.Show("무료버전은 이용하실수 없습니다.", "",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // The button's CommandParameter is the quarter; it goes into the title and is passed
            // on to the print template.
            string getParam = ((Button)sender).CommandParameter.ToString();

            string inTitle = dateEdit_Search_Year.DateTime.Year.ToString() + "년 "
                        + getParam.ToString() + "분기";

            ChurchManager.ViewWindow.PrintTemplate.f20_1308_ExpensesReport getframeLitePrn
                = new ChurchManager.ViewWindow.PrintTemplate.f20_1308_ExpensesReport();

            getframeLitePrn.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // Passes the same list and hashtables the page last displayed, so the printout matches
            // the screen; the data must be set before the template's fUserInitControl runs.
            getframeLitePrn.fUser_SetData(inTitle, dt_List, getData, getBudgetData, getParam, true);
            getframeLitePrn.fUserInitControl();
            getframeLitePrn.ShowDialog();
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes this page through the shared layout helper, identified by its open-layout
            // entry.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenFinanceReport);
        }

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            fUserInitControl();
        }

        #endregion

    }
}
