/*
 * Shows one year's offering income and expenses by account. The year comes from the year picker,
 * and both tables are cleared and refilled from the database. Grids and chart series show the same
 * two table views, so one refill updates every display.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using ChurchManager.Library;

namespace ChurchManager.ViewWindow.Pages
{
    /// <summary>Offerings and expenses of a year, summed by account, in grids and charts.</summary>
    public partial class _1313_FinanceStatistic : UserControl
    {
        /// <summary>
        /// Each table's DefaultView is bound twice, once to a grid and once to a chart series.
        /// </summary>
        private readonly DsChartControl dsChart = new DsChartControl();

        public _1313_FinanceStatistic()
        {
            InitializeComponent();
        }

        public _1313_FinanceStatistic(FrameFinanceReporting getObjParent) : this()
        {
            tmenu.mUser_Set_MainFrame(getObjParent);
            dateEdit_Search_Year.DateTime = App.dbCmdHelper.get_ToDay();
            gridControl_Income.ItemsSource = dsChart.Tables["FinanceIncome_AccountOfYear"].DefaultView;
            gridControl_Expense.ItemsSource = dsChart.Tables["FinanceExpose_AccountOfYear"].DefaultView;
            series_Income.DataSource = dsChart.Tables["FinanceIncome_AccountOfYear"].DefaultView;
            series_Expense.DataSource = dsChart.Tables["FinanceExpose_AccountOfYear"].DefaultView;
            mUser_Statistic_Select();
        }

        private void button_Search_Click(object sender, RoutedEventArgs e)
        {
            mUser_Statistic_Select();
        }

        private void mUser_Statistic_Select()
        {
            DateTime yearStart = new DateTime(dateEdit_Search_Year.DateTime.Year, 1, 1);
            // Adding a year and going back a day gives the year's last day: 1 January becomes 31
            // December of the same year.
            DateTime yearEnd = yearStart.AddYears(1).AddDays(-1);
            try
            {
                // The tables are cleared before filling, so the previous year's rows never remain.
                dsChart.Tables["FinanceIncome_AccountOfYear"].Clear();
                dsChart.Tables["FinanceExpose_AccountOfYear"].Clear();
                // ImportType.Offering limits the income side to offerings.
                App.dbCmdHelper.mFinance_Import_Summary_PeriodDate(dsChart.Tables["FinanceIncome_AccountOfYear"], ImportType.Offering, yearStart, yearEnd);
                App.dbCmdHelper.mFinance_Expense_Summary_PeriodDate(dsChart.Tables["FinanceExpose_AccountOfYear"], yearStart, yearEnd);
            }
            catch (Exception ex)
            {
                MessageBox.Show("조회에 실패하였습니다.\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
