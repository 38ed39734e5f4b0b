/*
 * Loads church-member statistics from the database into tables of a DsChartControl dataset and
 * shows them as totals, list summaries and bar-chart series. fUserInitControl creates the
 * datasets, binds three bar series and two list boxes to table views, then calls
 * mUser_Summary_Select. That method clears and refills every table through App.dbCmdHelper and
 * writes the totals into text blocks. The two chart buttons only switch the title and which series
 * are visible, without reloading. Search reloads into the existing tables, while refresh rebuilds
 * the datasets and bindings first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;

using DevExpress.Xpf.Charts;

using ChurchManager.Library;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// PageChristian_Statistic_Basic.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageChristian_Statistic_Basic : Page
    {
        #region    << 변수 선언 >>
        private ChurchManager.Library.DsBRANOVAN dsBranovanCode;

        private ChurchManager.Library.DsChartControl dsChartData;
        private System.Data.DataTable dtChart_All;
        private System.Data.DataTable dtChart_AllAge;
        private System.Data.DataTable dtChart_AllGender;
        private System.Data.DataTable dtChart_Duty;
        private System.Data.DataTable dtChart_Gender1;
        private System.Data.DataTable dtChart_Gender2;

        #endregion

        public PageChristian_Statistic_Basic()
        {
            this.InitializeComponent();

            fUserInitControl();
        }

        /// <summary>
        ///  화면 컨트롤 함수
        /// </summary>
        private void fUserInitControl()
        {
            #region   << DataSource 설정 >>
            dsBranovanCode  = new  ChurchManager.Library.DsBRANOVAN();

            dsChartData = new ChurchManager.Library.DsChartControl();
            // Each table name must exist in DsChartControl, because the DataTableCollection
            // indexer returns null for an unknown name and these fields are used below without a
            // check.
            dtChart_All = this.dsChartData.Tables["Christ_Member_AllCount"];
            dtChart_AllAge = this.dsChartData.Tables["Christ_Gender_Acount1"];
            dtChart_AllGender = this.dsChartData.Tables["Christ_Gender_Acount2"];
            dtChart_Duty = this.dsChartData.Tables["Christ_Duty_Account"];
            dtChart_Gender1 = this.dsChartData.Tables["Christ_Gender_Acount3"];
            dtChart_Gender2 = this.dsChartData.Tables["Christ_Gender_Acount4"];

            // Binding to DefaultView lets later Clear and refill calls reach the charts and lists
            // without rebinding.
            bar2DSeries2D_1.DataSource = dtChart_Gender1.DefaultView;
            bar2DSeries2D_2.DataSource = dtChart_Gender2.DefaultView;
            bar2DSeries2D_3.DataSource = dtChart_Duty.DefaultView;

            listBox_AgeSummary.ItemsSource = dtChart_AllAge.DefaultView;
            // The duty table feeds both the third bar series and this list, so one query updates
            // both.
            listBox_AccoutSummary.ItemsSource = dtChart_Duty.DefaultView;
            // All series start hidden; mUser_Summary_Select then makes only the duty series
            // visible.
            bar2DSeries2D_1.Visible = false;
            bar2DSeries2D_2.Visible = false;
            bar2DSeries2D_3.Visible = false;

            mUser_Summary_Select();
            #endregion
        }

        /// <summary>
        /// 통계 자료 조회
        /// </summary>
        private void mUser_Summary_Select()
        {
            xChartTitle.Content = "성도 직분별 통계";
            bar2DSeries2D_1.Visible = false;
            bar2DSeries2D_2.Visible = false;
            bar2DSeries2D_3.Visible = true;

            #region
            // Each table is cleared before its fill so that repeated loads replace rows instead of
            // adding to earlier results.
            dtChart_All.Clear();
            App.dbCmdHelper.mChrist_Get_AllMember(dtChart_All);
            dtChart_AllGender.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllGender(dtChart_AllGender); 

            dtChart_AllAge.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllAge(this.dtChart_AllAge);

            dtChart_Gender1.Clear();
            // The same query runs twice with a different gender label, giving one table and one
            // bar series per gender.
            App.dbCmdHelper.mChrist_Gender_Get_AllAgeGender(this.dtChart_Gender1, "남성");

            dtChart_Gender2.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllAgeGender(this.dtChart_Gender2, "여성");

            dtChart_Duty.Clear();
            App.dbCmdHelper.mChrist_Gender_Get_AllDuty(dtChart_Duty, null);

            if (dtChart_All.Rows.Count > 0)
            {
                // The "#,0" format groups thousands, so 1234 becomes "1,234", and 0 still prints
                // as "0".
                textBlock_Total_Christian.Text = String.Format("{0:#,0}", dtChart_All.Rows[0]["TOT_COUNT"]);
            }
            else
            {
                textBlock_Total_Christian.Text = "0";
            }

            // Both gender totals need at least two rows, and row order from the query decides
            // which box gets which total; with one row or none, both boxes show "0".
            if (dtChart_AllGender.Rows.Count > 1)
            {
                textBlock_Total_Gender_1.Text = String.Format("{0:#,0}", dtChart_AllGender.Rows[0]["TOT_COUNT"]);
                textBlock_Total_Gender_2.Text = String.Format("{0:#,0}", dtChart_AllGender.Rows[1]["TOT_COUNT"]);
            }
            else
            {
                textBlock_Total_Gender_1.Text = "0";
                textBlock_Total_Gender_2.Text = "0";
            }
            #endregion
        }

        private void button_Search_Year_Click(object sender, RoutedEventArgs e)
        {
            mUser_Summary_Select();
        }

        /// <summary>
        /// 차트 표시  - 성별/연령별
        /// </summary>
        private void button_ShowChart_Age(object sender, RoutedEventArgs e)
        {
            // Only the title and visibility change here; the series keep the data from the last
            // load.
            xChartTitle.Content = "성도 성별,연령별 통계";
            bar2DSeries2D_1.Visible = true;
            bar2DSeries2D_2.Visible = true;
            bar2DSeries2D_3.Visible = false;

        }


        private void button_ShowChart_Duty(object sender, RoutedEventArgs e)
        {
            xChartTitle.Content = "성도 직분별 통계";
            bar2DSeries2D_1.Visible = false;
            bar2DSeries2D_2.Visible = false;
            bar2DSeries2D_3.Visible = true;

        }


        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes this page through CommUtility, identified by its layout entry.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenChristianStatistic);
        }

        private void button_Reflash_Click(object sender, RoutedEventArgs e)
        {
            // Builds new dataset objects, rebinds the controls to them and reloads all statistics.
            fUserInitControl();
        }
    }
}
