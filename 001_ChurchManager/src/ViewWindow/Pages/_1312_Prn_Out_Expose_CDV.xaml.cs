/// <summary>
/// _1312_Prn_Out_Expose_CDV.xaml에 대한 상호 작용 논리
/// </summary>
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ChurchManager.ViewWindow.PrintTemplate;

namespace ChurchManager.ViewWindow.Pages
{
    public partial class _1312_Prn_Out_Expose_CDV : UserControl
    {
        /// <summary>
        /// Set only by the constructor that takes the parent frame. The parameterless constructor
        /// leaves it null.
        /// </summary>
        FrameFinanceReporting frameParent;

        /// <summary>
        /// Expense list bound to the grid and handed to the print window. It is created once and
        /// later only cleared and refilled, so the grid's ItemsSource and the print window keep
        /// referring to the same table object.
        /// </summary>
        private DataTable dataList;
        /// <summary>
        /// Year-wide table filled by mUser_Summary_Select. Each full initialisation replaces it
        /// with a fresh, emptied table from the local helper.
        /// </summary>
        private DataTable dt_List;
        /// <summary>
        /// Holds the half-year, quarter and month totals keyed "h1", "h2", "q1" to "q4" and "m1" to
        /// "m12". Local variables named getData in other methods hide this field inside those
        /// methods.
        /// </summary>
        private Hashtable getData;

        public _1312_Prn_Out_Expose_CDV()
        {
            InitializeComponent();
            fUserInitControl();
        }

        public _1312_Prn_Out_Expose_CDV(FrameFinanceReporting getObjParent)
        {
            InitializeComponent();
            // The menu receives the parent frame before fUserInitControl runs the first search.
            frameParent = getObjParent; tmenu.mUser_Set_MainFrame(getObjParent); fUserInitControl();
        }

        private void UserControl_Initialized(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 컨트롤 초기화
        /// </summary>
        private void fUserInitControl()
        {
            #region "통화폼 적용"
            textEditSettings_amount.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_amount.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            #endregion

            #region "그리드 연결"
            // On the first call the table is created from the helper. On a refresh it is emptied
            // in place, so the binding set below still points at the same object.
            if (dataList == null)
            {
                dataList = App.dbCmdHelper.mFinance_Statics_MonthIn_DataSet();
            }
            else
            {
                dataList.Clear();
            }

            #region "검색조건-그리드"
            finance_Report_GridControl.ItemsSource = dataList.DefaultView;
            #endregion
            #endregion

            #region "컨트롤-필드 초기화"
            // This runs before mUser_SearchField_Init. The write-date boxes are therefore filled
            // from App.appDateTimeNowInit as it stood before that method fetches today's date
            // again.
            mUser_ViewField_Init();
            #endregion

            #region "검색컨트롤 초기화"
            mUser_SearchField_Init();
            #endregion

            #region "과거내역 테이블 초기화"
            dt_List = App.dbCmdLocalHelper.mFinance_Statics_MonthIn_DataSet();
            dt_List.Clear();
            #endregion

            #region "검색"
            // Starts the initial search by calling the click handler with button_toWeek as the
            // sender. The handler reads only the sender's CommandParameter, so the null event args
            // are never touched. If that parameter is blank, nothing is searched.
            button_SearchDay_Click(button_toWeek, null);
            #endregion
        }

        /// <summary>
        /// 화면-필드 초기화
        /// </summary>
        private void mUser_SearchField_Init()
        {
            // 오늘날짜
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();

            // 시작일자, 이번주 지출내역 조회
            dateEdit_Search_Year.EditValue = App.appDateTimeNowInit; 
            // The "ToWeek" command returns a pair of values: element 0 is the start of the period
            // and element 1 is its end.
            string[] getData = CommUtility.fConvert_ToDayTo_XX("ToWeek", dateEdit_Search_Year.DateTime);
            dateEdit_Search_Start_IN_DATE.EditValue = getData[0]; dateEdit_Search_END_IN_DATE.EditValue = getData[1];
        }

        /// <summary>
        /// 화면-필드 초기화
        /// </summary>
        private void mUser_ViewField_Init()
        {
            #region "컨트롤-필드 Clear"
            // Clears only when the table exists and has rows, so an empty or missing table is left
            // as it is.
            if (dataList != null && dataList.Rows.Count > 0)
            {
                dataList.Clear();
            }
            #endregion

            #region "작성일자 초기화" 
            // 오늘날짜
            textBox_yy.Text = App.appDateTimeNowInit.Year.ToString();
            textBox_mm.Text = App.appDateTimeNowInit.Month.ToString();
            textBox_dd.Text = App.appDateTimeNowInit.Day.ToString();
            // Builds the write-date label from the three text boxes. Month and day come from
            // int.ToString, so they carry no leading zero.
            string getperdate = string.Format("{0}년 {1}월 {2}일", textBox_yy.Text, textBox_mm.Text, textBox_dd.Text);
            textBlock_WriteDay.Text = getperdate;
            #endregion

            // Emptied here and refilled by mUser_Select_Summary on the next search.
            textBlock_tot_amt.Text = "";
        }

        /// <summary>
        /// 기간 합계 조회
        /// </summary>
        /// 
        private void mUser_Select_Summary()
        {
            #region "기간 합계 가져오기"
            // Both dates are formatted as "yyyy-MM-dd", so the helper receives date-only strings
            // and any time part is dropped.
            var fromDate = dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyy-MM-dd"); 
            var toDate = dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd");
            
            decimal[] getData = App.dbCmdHelper.mFinance_Statics_DateFrom_InOut(fromDate, toDate);

            // Only element 3 of the returned array is shown, as the period total. The other
            // elements are not used here.
            textBlock_tot_amt.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(getData[3]);
            #endregion
        }

        // 지출내역
        private void mUser_Select_ImportList()
        {
            #region "지출내역 가져오기"
            var fromDate = dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyy-MM-dd");
            var toDate = dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd");
            var getMMM = dateEdit_Search_Year.DateTime.Year.ToString();
            // Refills dataList in place for the chosen year and date range. The year comes from
            // dateEdit_Search_Year, which m_SearchDay_Run sets before calling this method.
            App.dbCmdHelper.mFinance_Statics_MonthOut(dataList, false, getMMM, fromDate, toDate);
            #endregion

            // 첫행
            finance_Report_TableView.MoveFirstRow();
        }

        /// <summary>
        /// 연간 지출 요약 조회
        /// </summary>
        ///  
        private void mUser_Summary_Select()
        {
            // Only the year is used here. Both helper calls below receive null for the date range.
            var using_R_Import_DB = dateEdit_Search_Year.DateTime.Year.ToString();
            
            App.dbCmdHelper.mFinance_Statics_MonthOut(dt_List, false, using_R_Import_DB, null, null);

            // The previous hashtable is cleared and released before a new one is requested.
            if (getData != null)
            {
                getData.Clear(); getData = null;
            }

            getData = App.dbCmdHelper.mFinance_Statics_MonthOut_Summary(false, using_R_Import_DB, null, null);

            // Each value is unboxed straight to decimal. A missing key yields null, and the cast
            // then throws a NullReferenceException. A value boxed as any other numeric type throws
            // an InvalidCastException.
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
        }

        #region "06. 리스트-이벤트" 
        private void button_c_reflash_Click(object sender, RoutedEventArgs e)
        {
            fUserInitControl();
        }

        private void button_SearchDay_Click(object sender, RoutedEventArgs e)
        {
            // The sender must be a Button whose CommandParameter is not null; otherwise this line
            // throws. A blank parameter returns below without searching.
            var getValue = (sender as Button).CommandParameter.ToString();

            if (string.IsNullOrWhiteSpace(getValue)) 
            {
                return;
            }

            m_SearchDay_Run(getValue, true);
        }

        private void dateEdit_Search_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Pressing Enter in a date editor runs the "fromDate" path. That path keeps the
                // typed range as it is instead of computing a new period.
                m_SearchDay_Run("fromDate", true);
            }  
        }

        private void m_SearchDay_Run(string arg_Command, bool arg_is_Search)
        {
            // Today's date is fetched again on every search.
            App.appDateTimeNowInit = App.dbCmdHelper.get_ToDay();

            #region "초기화면 구성 기준정보"
            // If the start date is blank, all three editors are set to today, so the calculations
            // below always have a date to work from.
            if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text))
            {
                dateEdit_Search_Year.EditValue = App.appDateTimeNowInit; 
                dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit;
                dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit;
            }
            #endregion

            if (arg_Command == "fromDate")
            { 
                // 해당연도만 이동처리
                dateEdit_Search_Year.EditValue = new DateTime(dateEdit_Search_Start_IN_DATE.DateTime.Year, 1, 1);
                
                textBlock_Title_Date.Text = string.Format("{0}~{1}"
                    ,  dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyy-MM-dd")
                    ,  dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd"));
            }
            else
            {
                #region "조회연도,월,주차의 시작-마지막 일자 알아내기"
                // The command string selects which period is computed from the current start date.
                // Element 0 becomes the new start date and also the year anchor, and element 1
                // becomes the end date.
                string[] getData = CommUtility.fConvert_ToDayTo_XX(arg_Command, dateEdit_Search_Start_IN_DATE.DateTime);
                dateEdit_Search_Year.EditValue = getData[0];               // 날짜:년도기준
                dateEdit_Search_Start_IN_DATE.EditValue = getData[0];      // 시작일자
                dateEdit_Search_END_IN_DATE.EditValue = getData[1];        // 종료일자 

                // Only the three week commands set the title here. Any other command leaves the
                // title from the previous search unchanged.
                switch (arg_Command)
                {
                    case "pWeek":
                    case "ToWeek":
                    case "nWeek":
                        // The week label is computed from the newly set start date. The returned
                        // table supplies "year", "month" and "week".
                        Hashtable get_week = CommUtility.fConvert_ToDayTo_MonthInWeeks(null ,dateEdit_Search_Start_IN_DATE.DateTime.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, dateEdit_Search_Start_IN_DATE.DateTime.Day);
                        textBlock_Title_Date.Text = string.Format("{0}년 {1}월 {2}주차", get_week["year"].ToString(), get_week["month"].ToString(), get_week["week"].ToString());
                        break;
                }
                #endregion
            }

            // The three queries run only after the dates above are set, because each one reads the
            // date editors. They run in order: the period total, then the expense list, then the
            // yearly summary.
            if (arg_is_Search == true)
            {
                #region "01. 기간 합계 가져오기"
                mUser_Select_Summary();
                #endregion

                #region "02. 지출-리스트 가져오기"
                mUser_Select_ImportList();
                #endregion

                #region "03. 연지출-요약리스트 가져오기"
                mUser_Summary_Select();
                #endregion
            }
        }

        private void button_Print(object sender, RoutedEventArgs e)
        { 
            #region "인쇄 버튼 사용 제한기능"
            // The LiteFree version shows an error message and returns without opening the print
            // window.
            if (App.ThisVersion == ChurchManager.SystemVersion.LiteFree)
            {
                MessageBox.Show("무료버전은 이용하실수 없습니다.", ""
                    , MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            #endregion

            #region "프린트 화면 처리"
            var w = new f20_1312_ExpenseCDV_Report();
            w.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            // Passes the current title, write-date label, total text and the live dataList.
            // fUser_SetData is called before fUserInitControl so the window has its data when it
            // builds itself.
            w.fUser_SetData(textBlock_Title_Date.Text, textBlock_WriteDay.Text, this.textBlock_tot_amt.Text, dataList, true);
            w.fUserInitControl();
            // ShowDialog blocks this page until the print window closes.
            w.ShowDialog(); 
            #endregion
        }
        #endregion

        #region "검색한 페이지 적용일자 수정"
        private void button_Apply_Click(object sender, RoutedEventArgs e)
        {
            // Rebuilds the write-date label from the text boxes without any validation, so
            // whatever was typed appears on the printout.
            string getperdate = string.Format("{0}년 {1}월 {2}일", textBox_yy.Text, textBox_mm.Text, textBox_dd.Text);
            textBlock_WriteDay.Text = getperdate;
        }
        #endregion

        #region "08. 버튼-처리기능" 
        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes this page through the shared utility, identified as OpenFinanceReport.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenFinanceReport);
        }

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            // Performs the same full reset as button_c_reflash_Click: the tables are cleared and
            // the current-week search runs again.
            fUserInitControl();
        }
        #endregion 
    }
}
