/*
 * Switches a Frame (nav_frame) between finance report pages chosen by a four-character page code.
 * fn_Page_Navigate runs on the UI dispatcher and works in three steps. It shows the grid_Loading
 * overlay, creates the requested page on first use, and navigates the frame to it. The overlay is
 * hidden again in a finally block. Each page gets this control in its constructor, and the last
 * dispatched code is stored in setpage_attend, which UserControl_Loaded reads to decide whether to
 * open the default page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Threading;
using ChurchManager.ViewWindow.Pages;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Ribbon;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// FrameFinanceReporting.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class FrameFinanceReporting : UserControl
    {
        #region < 페이지 변수 >

        /// <summary>
        /// Each page field stays null until its code is first requested; after that the same
        /// instance is reused on every later visit, so a page keeps whatever state it holds between
        /// visits.
        /// </summary>
        internal _1302_Report_IncomExpense page_1302;
        internal _1307_Prn_Out_Income page_1307;
        internal ExpensesReportPage page_1308;
        internal _1309_Prn_Out_Conditions page_1309;
        internal _1311_Prn_Out_In_CDV page_1311;
        internal _1312_Prn_Out_Expose_CDV page_1312;
        internal _1313_FinanceStatistic page_1313;

        #endregion

        /// <summary>
        /// Empty until the first navigation finishes the switch without throwing. It is then set to
        /// any code that reached the switch, including unsupported ones that only showed a warning.
        /// </summary>
        internal string setpage_attend = "";

        #region < FrameFinanceReporting : 생성자  >

        // 생성자
        public FrameFinanceReporting()
        {
            InitializeComponent();
        }

        // 생성자
        public FrameFinanceReporting(string pageCode)
        {
            InitializeComponent();
        }
        #endregion

        #region < UserControl_Loaded, : 사용자 컨텐츠 정보 초기화  >

        // UserControl Loaded 이벤트 처리기
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded more than once, for example when the control is re-added to the
            // visual tree. Opening "1302" only while no code is recorded keeps the current page
            // from being replaced.
            if (string.IsNullOrEmpty(setpage_attend))
            {
                fn_Page_Navigate("1302");
            }
        }
        #endregion

        #region < fn_Page_Navigate. : 전역 페이지 이동  >
        /// <summary>
        /// 전역 페이지 이동
        /// </summary>
        /// <param name="arg_menu">페이지코드</param>
        internal void fn_Page_Navigate(string arg_menu)
        {
            // 필수입력 체크
            if ((string.IsNullOrWhiteSpace(arg_menu)))
            {
                // A null, empty or whitespace code returns here before the overlay is shown, so
                // the overlay is never left visible.
                MessageBox.Show("페이지를 표시할수 없습니다. 필요값이 없습니다.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            // Frame 보여주기 시작
            this.Dispatcher.Invoke((ThreadStart)(() =>
            {
                // This Invoke is separate from the navigation block that follows, so the overlay
                // is made visible before any page is constructed or navigated.
                this.grid_Loading.Visibility = Visibility.Visible;
            }), DispatcherPriority.Render);

            // 페이지 이동
            this.Dispatcher.Invoke((ThreadStart)(() =>
            {
                try
                {
                    // For example, the first "1308" builds an ExpensesReportPage, stores it in
                    // page_1308 and navigates to it. A later "1308" skips construction and
                    // navigates to that same instance.
                    switch (arg_menu)
                    {
                        case "1302": // 손익계산서

                            // 페이지 할당
                            if (this.page_1302 == null) { this.page_1302 = new _1302_Report_IncomExpense(this); }

                            // 페이지 이동
                            this.nav_frame.Navigate(this.page_1302);

                            break;

                        case "1307": // 출력/수입

                            // 페이지 할당
                            if (this.page_1307 == null) { this.page_1307 = new _1307_Prn_Out_Income(this); }

                            // 페이지 이동
                            this.nav_frame.Navigate(this.page_1307);

                            break;

                        case "1308": // 출력/지출

                            // 페이지 할당
                            if (this.page_1308 == null) { this.page_1308 = new ExpensesReportPage(this); }

                            // 페이지 이동
                            this.nav_frame.Navigate(this.page_1308);

                            break;

                        case "1309": // 조건별출력

                            // 페이지 할당
                            if (this.page_1309 == null) { this.page_1309 = new _1309_Prn_Out_Conditions(this); }

                            // 페이지 이동
                            this.nav_frame.Navigate(this.page_1309);

                            break;

                        case "1311": // 출력/수입감사

                            // 페이지 할당
                            if (this.page_1311 == null) { this.page_1311 = new _1311_Prn_Out_In_CDV(this); }

                            // 페이지 이동
                            this.nav_frame.Navigate(this.page_1311);

                            break;

                        case "1312": // 출력/지출감사

                            // 페이지 할당
                            if (this.page_1312 == null) { this.page_1312 = new _1312_Prn_Out_Expose_CDV(this); }

                            // 페이지 이동
                            this.nav_frame.Navigate(this.page_1312);

                            break;

                        case "1313": // 재정통계

                            // 페이지 할당
                            if (this.page_1313 == null) { this.page_1313 = new _1313_FinanceStatistic(this); }

                            // 페이지 이동
                            this.nav_frame.Navigate(this.page_1313);

                            break;

                        // An unknown code such as "1305" only shows a warning; the frame keeps its
                        // current page. Exceptions from page construction or navigation go to the
                        // catch block, which shows the error message and leaves setpage_attend
                        // unchanged.
                        default:

                            // 경고메시지
                            System.Windows.MessageBox.Show("지원하지 않는 기능입니다.", "[경고]", MessageBoxButton.OK, MessageBoxImage.Warning);

                            break;
                    }

                    // 설정값 구성
                    setpage_attend = arg_menu;

                }
                catch (Exception ex)
                {
                    // 오류메시지 출력
                    System.Windows.MessageBox.Show("에러가 발생하였습니다." + "\n\n" + ex.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    // Frame 보여주기 끝
                    this.grid_Loading.Visibility = Visibility.Hidden;
                }
            }), DispatcherPriority.Render);
        }
        #endregion
    }
}
