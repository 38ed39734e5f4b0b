/*
 * Shows income and expense by account for a chosen period and prints them. The constructor sets
 * the period to the current month so far and binds the grid to the ACCOUNT rows of a dataset
 * table. Search refills that table and reads the totals from its SUM row into two fields, and
 * Print copies the grid's rows and those totals into the conditions report. Print uses whatever
 * the last search left, with zero totals if no search has run.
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
    /// Income and expense by account for a chosen period (mFinance_Statics_InOut), printed
    /// through the conditions report.
    /// </summary>
    public partial class _1309_Prn_Out_Conditions : UserControl
    {
        /// <summary>
        /// One dataset serves the page's whole life. The grid's view and the search share its
        /// Finance_InOut_Static table, so refilling the table updates the grid without rebinding.
        /// </summary>
        private readonly DsDataReport dsReport = new DsDataReport();
        /// <summary>
        /// Totals from the last search, kept for Print. They are reset to zero at each search and
        /// stay zero when no SUM row parses.
        /// </summary>
        private decimal sumIn;
        private decimal sumOut;

        public _1309_Prn_Out_Conditions()
        {
            InitializeComponent();
        }

        public _1309_Prn_Out_Conditions(FrameFinanceReporting getObjParent) : this()
        {
            tmenu.mUser_Set_MainFrame(getObjParent);
            DateTime today = App.dbCmdHelper.get_ToDay();
            // The default period runs from the first of the database's current month to its
            // current day; a today on the 17th gives the 1st to the 17th.
            dateEdit_Search_Start.DateTime = new DateTime(today.Year, today.Month, 1);
            dateEdit_Search_End.DateTime = today;
            // Only ACCOUNT rows reach the grid. The SUM row returned by the same query is read
            // separately for the totals.
            finance_Report_GridControl.ItemsSource = new DataView(dsReport.Finance_InOut_Static, "column_type = 'ACCOUNT'", "", DataViewRowState.CurrentRows);
        }

        private void button_Search_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The table is cleared first so rows of an earlier period do not mix with the new
                // ones.
                dsReport.Finance_InOut_Static.Clear();
                App.dbCmdHelper.mFinance_Statics_InOut(dsReport, dateEdit_Search_Start.DateTime.ToString("yyyy-MM-dd"), dateEdit_Search_End.DateTime.ToString("yyyy-MM-dd"));

                // The SUM row holds both totals.
                sumIn = 0m;
                sumOut = 0m;
                DataView dvSum = new DataView(dsReport.Finance_InOut_Static, "column_type = 'SUM'", "", DataViewRowState.CurrentRows);
                // With no SUM row, or with a value that does not parse, the totals show as zero,
                // because TryParse sets its out argument to zero on failure.
                if (dvSum.Count > 0)
                {
                    decimal.TryParse(dvSum[0]["in_ex_Amount"].ToString(), out sumIn);
                    decimal.TryParse(dvSum[0]["out_ex_Amount"].ToString(), out sumOut);
                }
                textBlock_SumIn.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumIn);
                textBlock_SumOut.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumOut);
            }
            catch (Exception ex)
            {
                MessageBox.Show("조회에 실패하였습니다.\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void button_Print_Click(object sender, RoutedEventArgs e)
        {
            // ToTable copies only the rows the view lets through, so the report gets the ACCOUNT
            // rows as the last search left them.
            DataTable list = ((DataView)finance_Report_GridControl.ItemsSource).ToTable();
            // The report's heading is the period; its income and expense blocks carry the totals.
            Hashtable summary = new Hashtable();
            // The start date carries the separator, so the two keys together read as "start ~
            // end".
            summary["month"] = dateEdit_Search_Start.DateTime.ToString("yyyy-MM-dd") + " ~ ";
            summary["week"] = dateEdit_Search_End.DateTime.ToString("yyyy-MM-dd");
            summary["b1"] = "수입";
            summary["b2"] = "";
            summary["f1"] = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumIn);
            summary["c1"] = "지출";
            summary["c2"] = "";
            summary["f2"] = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumOut);
            summary["sumIn"] = sumIn;
            summary["sumOut"] = sumOut;

            PrintTemplate.f20_0713_ConditionsReport report = new PrintTemplate.f20_0713_ConditionsReport(list, summary);
            report.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The report is filled before the modal ShowDialog, which returns only when the report
            // window closes.
            report.fUserInitControl();
            report.ShowDialog();
        }
    }
}
