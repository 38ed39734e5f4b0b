/*
 * Shows a person's offering details for a chosen date range in a DevExpress grid, filled from two
 * database queries. Callers set the public search fields and then call Page_Initialized. That call
 * builds or clears the two result tables, shows the name, code and class labels, seeds the date
 * editors and runs both queries. The week, month and year buttons compute a new range into the
 * date editors and rerun the search. Refresh and clear rerun the whole initialization. The Excel
 * button exports the account grid.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

using System.Data;
using System.Data.SqlClient;

using FirebirdSql.Data.FirebirdClient;

using ChurchManager;
using ChurchManager.Library;

using DevExpress.Xpf.Core;

namespace ChurchManager.ViewWindow
{
    public partial class PopFinanceOfferingChristianDetail : Window
    {
        /// <summary>
        /// Start and end of the range written into the date editors by page_Search_Data_Clear; both
        /// default to the current time, so an unset range searches a single day.
        /// </summary>
        public DateTime search_date_s;
        public DateTime search_date_e;
        /// <summary>
        /// Display strings and filter values; the constructor sets all of them to empty, and
        /// callers should assign them before Page_Initialized, which reads them.
        /// </summary>
        public string search_type;
        public string search_type_code;
        public string search_unique;
        public string search_name;
        public string search_code;
        public string search_var1;
        public string search_class;
        public string search_class_code;
        /// <summary>
        /// Both tables get the same schema from the helper and are created once, then only cleared,
        /// so the grid binding to dt_acc stays attached across searches.
        /// </summary>
        private DataTable dt_mm = null;
        private DataTable dt_acc = null;

        public PopFinanceOfferingChristianDetail()
        {
            InitializeComponent();

            // The popup takes the main window's current DevExpress theme; the name is compared
            // first so an unchanged theme is not applied again.
            string str_ThemeName = CommUtility.fGetMainFrameWindow().branovan_dxTheme_Get_name();
            if (ThemeManager.GetThemeName(this) != str_ThemeName)
            {
                ThemeManager.SetThemeName(this, str_ThemeName);
            }

            gridColumn_TextEditSettings_acc_amount.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();  //Devexpress용 화폐단위 Maks포맷 세팅 함수(0.ccc)

            search_date_s = System.DateTime.Now;
            search_date_e = System.DateTime.Now;
            search_type = "";
            search_type_code = "";
            search_name = "";
            search_code = "";
            search_unique = "";
            search_var1 = "";
            search_class = "";
            search_class_code = "";
        }

        /// <summary>
        /// Order matters: the tables must exist before data_ImportSummary_Select clears them, and
        /// the date editors must be set before it because the query reads the editors, not
        /// search_date_s or search_date_e.
        /// </summary>
        protected internal void Page_Initialized()
        {
            // Disabling the window and pumping an empty delegate lets the dispatcher render the
            // disabled state before the blocking database calls run on the UI thread.
            this.IsEnabled = false;
            this.Dispatcher.Invoke(new ThreadStart(delegate { }), DispatcherPriority.Normal, null);
            try
            {
                page_Data_Collection_Init();
                page_Control_Set_DefaultValue();
                page_Search_Data_Clear();
                data_ImportSummary_Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show("초기화중 에러가 발생하였습니다. 화면을 종료 시킨후 다시 시도하여 주세요." + "\n" + ex.Message, "[에러]", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                this.IsEnabled = true;
                // A SystemIdle invoke returns only after higher-priority dispatcher work is done,
                // so the re-enabled window and refreshed grid are drawn before the method returns.
                this.Dispatcher.Invoke(new ThreadStart(delegate { }), DispatcherPriority.SystemIdle, null);
            }
        }

        //시작시 DB에서 불러오기
        private void page_Data_Collection_Init()
        {
            // Errors here are shown but not rethrown, so initialization continues; if a table
            // stayed null, the later Clear in data_ImportSummary_Select throws and
            // Page_Initialized shows its own error as well.
            try
            {
                /////////////////////////////
                if (dt_acc == null)
                {
                    dt_acc = App.dbCmdHelper.mFinance_Import_Christ_Detail_GetDataTable();
                }
                else
                {
                    dt_acc.Clear();
                }
                if (dt_mm == null)
                {
                    dt_mm = App.dbCmdHelper.mFinance_Import_Christ_Detail_GetDataTable();
                }
                else
                {
                    dt_mm.Clear();
                }
                /////////////////////////////
                if (gridControl_ACC.ItemsSource == null)
                {
                    gridControl_ACC.ItemsSource = dt_acc.DefaultView;
                }
                /////////////////////////////
            }
            catch (Exception ex)
            {
                MessageBox.Show("코드 초기화에 실패하였습니다. 다시 시도하여 주세요 \n" + ex.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        //기본코드 기본값 셋팅
        private void page_Control_Set_DefaultValue()
        {
            // The labels show the display strings; the filter codes passed to the queries are not
            // shown here.
            textblock_n_type.Text = search_type;
            textblock_n_num.Text = search_code;
            textblock_n_name.Text = search_name;
            textblock_n_var1.Text = search_var1;
            textblock_n_class.Text = search_class;
        }

        //검색조건 초기화
        private void page_Search_Data_Clear()
        {
            dateEdit_Search_Start_IN_DATE.DateTime = search_date_s;
            dateEdit_Search_END_IN_DATE.DateTime = search_date_e;
        }

        //리스트 가져오기
        private void data_ImportSummary_Select()
        {
            // The tables are emptied before the query, so a failed or empty search leaves no rows
            // from an earlier range in the grid.
            dt_mm.Clear();
            dt_acc.Clear();
            try
            {
                // The list holds start then end, taken from the editors; both helpers receive the
                // same range and the same four filters.
                List<DateTime> ListDateTime = new List<DateTime>();
                ListDateTime.Add(dateEdit_Search_Start_IN_DATE.DateTime);
                ListDateTime.Add(dateEdit_Search_END_IN_DATE.DateTime);

                App.dbCmdHelper.mFinance_Import_Christ_Detail_Month(dt_mm, ListDateTime, search_type_code, search_unique, search_name, search_class_code);
                App.dbCmdHelper.mFinance_Import_Christ_Detail_Account(dt_acc, ListDateTime, search_type_code, search_unique, search_name, search_class_code);
            }
            catch (Exception ex)
            {
                // The error is wrapped and rethrown so each caller (Page_Initialized or the search
                // button) shows its own message and still re-enables the window.
                throw new Exception("검색중 에러가 발생하였습니다. EX:\n\n" + ex.Message, ex.InnerException);
            }
        }

        //Week검색 컨트롤버튼 이벤트
        private void button_Search_MoveWeek_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The sender is cast to Image, so this handler must be attached only to Image
            // elements; the button is identified by its element name.
            App.appDateTimeNowInit = System.DateTime.Now;

            string str_Btn_Name = "";
            str_Btn_Name = ((Image)sender).Name.ToString();

            // Today sets a one-day range and skips the week calculation entirely.
            if (str_Btn_Name == "button_Search_MoveWeek_ToDay")
            {
                dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
            }
            else
            {
                // Now also starts from today but then falls to the default switch branch with
                // offset 0, so the range becomes the week computed around today.
                if (str_Btn_Name == "button_Search_MoveWeek_Now")
                {
                    dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }
                else
                {
                    //시작일 설정
                    if (String.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text))
                    {
                        dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                        dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    }
                    //종료일 설정
                    if (String.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text))
                    {
                        dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    }
                }

                //입력된 시작일자 DateTime으로 변환.
                DateTime dt_Date = dateEdit_Search_Start_IN_DATE.DateTime;

                if (String.IsNullOrWhiteSpace(dt_Date.ToShortDateString()))     //입력된 날짜가 정상적인 날짜가 아닐때
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                DayOfMoveWeekInfo Info;

                switch (str_Btn_Name)
                {
                    case "button_Search_MoveWeek_Next":
                        // The offset is +1 for Next, -1 for Last and 0 otherwise, and it is
                        // applied from the start date only. The end date never affects the base.
                        Info = new DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 1, true);
                        break;
                    case "button_Search_MoveWeek_Last":
                        Info = new DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), -1, true);
                        break;
                    default:
                        Info = new DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 0, true);
                        break;
                }

                // The new range is written back into the editors as strings that use "-" as the
                // separator, and the search then reads those editor values.
                dateEdit_Search_Start_IN_DATE.EditValue = Info.getWeekStartDate("-");
                dateEdit_Search_END_IN_DATE.EditValue = Info.getWeekEndDate("-");
            }

            // Every path that does not return ends here; the search handler does not use its
            // arguments, so passing null is fine.
            button_Search_Import_List_Click(null, null);
        }

        //Month검색 컨트롤버튼 이벤트
        private void button_Search_MoveMonth_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            App.appDateTimeNowInit = System.DateTime.Now;

            String str_Btn_Name = "";
            str_Btn_Name = ((Image)sender).Name.ToString();

            MonthOfMoveMonthInfo Info;

            if (str_Btn_Name == "button_Search_MoveMonth_Now")
            {
                // Now uses the clock's year and month, not the editors, so any typed dates are
                // ignored.
                Info = new MonthOfMoveMonthInfo(App.appDateTimeNowInit.Year, App.appDateTimeNowInit.Month, 0, true);

                dateEdit_Search_Start_IN_DATE.EditValue = Info.getMonthStartDate("-");
                dateEdit_Search_END_IN_DATE.EditValue = Info.getMonthEndDate("-");
            }
            else
            {
                //시작일 설정
                if (String.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text) || String.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text))
                {
                    dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }

                //입력된 시작일자 DateTime으로 변환.
                DateTime dt_Date = dateEdit_Search_Start_IN_DATE.DateTime;

                if (String.IsNullOrWhiteSpace(dt_Date.ToShortDateString()))     //입력된 날짜가 정상적인 날짜가 아닐때.
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                switch (str_Btn_Name)
                {
                    case "button_Search_MoveMonth_Next":
                        // The base is the start date's year and month with an offset of +1, -1 or
                        // 0; the day and the end date do not matter.
                        Info = new MonthOfMoveMonthInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, 1, true);
                        break;
                    case "button_Search_MoveMonth_Last":
                        Info = new MonthOfMoveMonthInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, -1, true);
                        break;
                    default:
                        Info = new MonthOfMoveMonthInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, 0, true);
                        break;
                }

                dateEdit_Search_Start_IN_DATE.EditValue = Info.getMonthStartDate("-");
                dateEdit_Search_END_IN_DATE.EditValue = Info.getMonthEndDate("-");
            }

            button_Search_Import_List_Click(null, null);
        }

        //Year검색 컨트롤버튼 이벤트
        private void button_Search_MoveYear_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            App.appDateTimeNowInit = System.DateTime.Now;

            string str_Btn_Name = "";
            str_Btn_Name = ((Image)sender).Name.ToString();

            YearOfMoveYearInfo Info;

            if (str_Btn_Name == "button_Search_MoveYear_Now")
            {
                // Now uses the clock's year with offset 0, independent of the editors.
                Info = new YearOfMoveYearInfo(App.appDateTimeNowInit.Year, 0);

                dateEdit_Search_Start_IN_DATE.EditValue = Info.getYearStartDate("-");
                dateEdit_Search_END_IN_DATE.EditValue = Info.getYearEndDate("-");
            }
            else
            {
                //시작일 설정
                if (String.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text) || String.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text))
                {
                    dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }

                //입력된 시작일자 DateTime으로 변환.
                DateTime dt_Date = dateEdit_Search_Start_IN_DATE.DateTime;

                if (String.IsNullOrWhiteSpace(dt_Date.ToShortDateString()))     //입력된 날짜가 정상적인 날짜가 아닐때.
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                switch (str_Btn_Name)
                {
                    case "button_Search_MoveYear_Next":
                        // The base is only the start date's year; the offset is +1 for Next, -1
                        // for Last and 0 otherwise.
                        Info = new YearOfMoveYearInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, 1);
                        break;
                    case "button_Search_MoveYear_Last":
                        Info = new YearOfMoveYearInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, -1);
                        break;
                    default:
                        Info = new YearOfMoveYearInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, 0);
                        break;
                }

                dateEdit_Search_Start_IN_DATE.EditValue = Info.getYearStartDate("-");
                dateEdit_Search_END_IN_DATE.EditValue = Info.getYearEndDate("-");
            }

            button_Search_Import_List_Click(null, null);
        }

        // 새로고침 버튼 이벤트
        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            // Refresh reruns full initialization, which resets the editors to search_date_s and
            // search_date_e and discards any range the user picked.
            Page_Initialized();
        }

        //Excel 내보내기 버튼 이벤트
        private void button_Default_ExcelOut_Click(object sender, RoutedEventArgs e)
        {
            // The cast to DataView holds because the only source assigned here is
            // dt_acc.DefaultView; an empty view means no export dialog.
            if (gridControl_ACC.ItemsSource == null || ((DataView)gridControl_ACC.ItemsSource).Count == 0)
            {
                MessageBox.Show("출력할 데이터가 없습니다.", "");
                return;
            }

            #region 엑셀 내보내기
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            // The suggested file name joins a prefix, the person's name and today's short date,
            // with the .xls extension.
            dlg.FileName = "List_acc_" + this.search_name + "_" + DateTime.Now.ToShortDateString();
            dlg.DefaultExt = ".xls"; // Default file extension

            Nullable<bool> result = dlg.ShowDialog();
            string filename = "C:\\save001";

            if (result == true)
            {
                filename = dlg.FileName;
                // The export runs only when the dialog is confirmed; TextExportMode.Value writes
                // cell values rather than masked display text, so amounts go out as numbers.
                tableView_ACC.ExportToXls(filename, new DevExpress.XtraPrinting.XlsExportOptions() { TextExportMode = DevExpress.XtraPrinting.TextExportMode.Value });
            }
            #endregion
        }

        // 닫기 버튼 이벤트
        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        //조회 버튼 이벤트
        private void button_Search_Import_List_Click(object sender, RoutedEventArgs e)
        {
            // Same disable-and-pump pattern as Page_Initialized, so the disabled state shows
            // during the query and the window is re-enabled even when it fails.
            this.IsEnabled = false;
            this.Dispatcher.Invoke(new ThreadStart(delegate { }), DispatcherPriority.Normal, null);
            try
            {
                data_ImportSummary_Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show("조회중 에러가 발생하였습니다. 화면을 종료 시킨후 다시 시도하여 주세요." + "\n" + ex.Message, "[에러]", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                this.IsEnabled = true;
                this.Dispatcher.Invoke(new ThreadStart(delegate { }), DispatcherPriority.SystemIdle, null);
            }
        }


        //검색조건 초기화 버튼 이벤트
        private void button_SearchData_Clear_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the search runs full initialization, restoring the range passed in by the
            // caller and requerying.
            Page_Initialized();
        }
    }
}
