/*
 * Manages a year's expense and income budget: it loads the per-account budget rows for both sides,
 * works out the fiscal period from a stored base month and day, and shows planned, allocated and
 * actual totals. fUserInitControl runs once on Initialized and again on refresh. It calls
 * mUser_Collection_Init, which builds the datasets and App._BudgetDefineDateStart. It then calls
 * mUser_FinanceDate_Init, which needs that start date, sets the period and reloads the master,
 * account and summary data. Every later action (search, total save, cell edit, base-day change)
 * ends in that same reload chain, so the fields and the App period values must stay in step.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;

using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// UclBudgetManage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UclBudgetManage : System.Windows.Controls.UserControl
    {

        #region ● Class Level Blocks

        /// <summary>
        /// Expense-side dataset: BUDGET_ACCOUNT feeds CodegridControl and the expense summary, and
        /// BUDGET_MASTER is exposed as dtBudget.
        /// </summary>
        Library.DsBRANOVAN dsCmsSys;
        /// <summary>
        /// Income-side dataset; its BUDGET_ACCOUNT is filled by merging two separate account loads
        /// rather than by one query.
        /// </summary>
        Library.DsBRANOVAN dsCmsSys_Incom;
        /// <summary>
        /// Budget database helper; it is rebuilt in mUser_Collection_Init, so that instance is the
        /// one every later call uses.
        /// </summary>
        DbCmdHelper_Budget dbCmdBudget;
        /// <summary>
        /// Chart dataset whose FinanceExpose_AccountOfYear table receives the yearly actual-total
        /// query results.
        /// </summary>
        Library.DsChartControl dsChartSummary;
        DataTable dtChartSummaryExpose;
        Library.DsChartControl dsChartSummary_Incom;
        DataTable dtChartSummaryExpose_Incom;
        /// <summary>
        /// Start and end of the fiscal period for the selected year, set by mUser_FinanceDate_Init
        /// and passed to the account queries.
        /// </summary>
        DateTime datetimeBudgetStart;
        DateTime datetimeBudgetEnd;
        /// <summary>
        /// Same table object as dsCmsSys BUDGET_MASTER, so clearing or filling one clears or fills
        /// the other; row 0 holds the totals and BM_SEQ for the year.
        /// </summary>
        DataTable dtBudget;



        #endregion



        #region ● Window init and Close

        /// <summary>
        /// 생성자
        /// </summary>
        public UclBudgetManage()
        {
            // Only builds the XAML tree; data loading waits for the Initialized event.
            InitializeComponent();

        }

        /// <summary>
        /// 유저 컨트롤 초기화
        /// </summary>
        private void UserControl_Initialized(object sender, EventArgs e)
        {
            // Also rerun by the refresh button, so it must be able to rebuild all state from
            // scratch.
            fUserInitControl();
        }

        /// <summary>
        /// 유저 컨트롤 초기화
        /// </summary>
        private void fUserInitControl()
        {

            //Mask 초기화.
            textEditSettings_BA_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            // All amount editors and grid columns share the currency mask from CommUtility, so
            // expense and income values format alike.
            textEditSettings_EXPENSE_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_BALANCE_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEdit_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            // The editor starts at the value parsed from App._CurrencyPoint until a budget master
            // row overwrites it.
            textEdit_AMOUNT.EditValue = decimal.Parse(App._CurrencyPoint);

            textEditSettings_BA_AMOUNT_InCome.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_EXPENSE_AMOUNT_InCome.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEditSettings_BALANCE_AMOUNT_InCome.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEdit_AMOUNT_InCome.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEdit_AMOUNT_InCome.EditValue = decimal.Parse(App._CurrencyPoint);

            // The current time anchors both the default search year and the year used to build the
            // base period below.
            App.appDateTimeNowInit = DateTime.Now;

            dbCmdBudget = new DbCmdHelper_Budget(App.dbCmdHelper.DbConDataHelper);

            dsChartSummary = new ChurchManager.Library.DsChartControl();
            dtChartSummaryExpose = dsChartSummary.Tables["FinanceExpose_AccountOfYear"];

            dsChartSummary_Incom = new ChurchManager.Library.DsChartControl();
            dtChartSummaryExpose_Incom = dsChartSummary.Tables["FinanceExpose_AccountOfYear"];


            App.appDateTimeNowInit = DateTime.Now;

            //사용자 기초 데이터
            datetimeBudgetStart = new DateTime();
            datetimeBudgetEnd = new DateTime();

            // Seeding the year editor with today makes mUser_FinanceDate_Init default to the
            // current year.
            dateEdit_Search_YEAR.Text = App.appDateTimeNowInit.ToShortDateString();
            // Order matters: the collection init creates dsCmsSys, dtBudget and
            // App._BudgetDefineDateStart, which the finance-date init and the bindings below read.
            mUser_Collection_Init();
            mUser_FinanceDate_Init();

            //계정항목 출력
            CodegridControl.ItemsSource = dsCmsSys.BUDGET_ACCOUNT.DefaultView;
            CodegridControl_InCome.ItemsSource = dsCmsSys_Incom.BUDGET_ACCOUNT.DefaultView;

            //회계 기준일 셋팅 창을 감춘다.
            stackPanel_BudgetPeriodDefine.Visibility = System.Windows.Visibility.Collapsed;
        }

        #endregion



        #region ● User Methods



        /// <summary>
        /// 컬렉션 데이터 셋트 초기화.
        /// </summary>
        private void mUser_Collection_Init()
        {

            dsCmsSys = new Library.DsBRANOVAN();
            dsCmsSys_Incom = new ChurchManager.Library.DsBRANOVAN();

            // Replaces the helper built in fUserInitControl, so later budget queries run through
            // App.dbConnectDataHelper.
            dbCmdBudget = new DbCmdHelper_Budget(App.dbConnectDataHelper);

            //회계기초일 가져오기.
            Library.DsBRANOVAN.CODE_DEFINEDataTable dtBudgetDate = new ChurchManager.Library.DsBRANOVAN.CODE_DEFINEDataTable();
            dtBudgetDate.Clear();
            // Reads the stored fiscal base date from the BGDAYMONTH code definition; only its
            // month and day are used.
            App.dbCmdHelper.mCodeDefine_Select(dtBudgetDate, null, "BGDAYMONTH", null, null);
            // With no BGDAYMONTH row, Rows[0] throws and initialization stops here.
            DateTime dateTime = DateTime.Parse(dtBudgetDate.Rows[0]["CD_DATE"].ToString());


            //예산 기간기준 설정
            App._BudgetDefineDateStart = new DateTime(App.appDateTimeNowInit.Year, dateTime.Month, dateTime.Day);
            // Adding twelve months and subtracting a day yields a period of exactly one year that
            // ends the day before the next start.
            App._BudgetDefineDateEnd = App._BudgetDefineDateStart.AddMonths(12).AddDays(-1);

            // Clearing each table first ensures the fill below only holds rows from this load.
            dsCmsSys.Tables["CHRIST_CODE"].Clear();
            dsCmsSys.Tables["CHRIST_CODE_DEFINE"].Clear();
            dsCmsSys.Tables["BUDGET_MASTER"].Clear();
            dsCmsSys.Tables["BUDGET_ACCOUNT"].Clear();

            dsCmsSys_Incom.Tables["CHRIST_CODE"].Clear();
            dsCmsSys_Incom.Tables["CHRIST_CODE_DEFINE"].Clear();
            dsCmsSys_Incom.Tables["BUDGET_MASTER"].Clear();
            dsCmsSys_Incom.Tables["BUDGET_ACCOUNT"].Clear();

            //컬렉션 초기화
            dtBudget = dsCmsSys.Tables["BUDGET_MASTER"];
            dtBudget.Clear();
            textEdit_AMOUNT.EditValue = decimal.Parse(App._CurrencyPoint);
            textEdit_AMOUNT_InCome.EditValue = decimal.Parse(App._CurrencyPoint);

            //데이터 로드
            dbCmdBudget.mBudget_AccountDataSet_Cooke(dsCmsSys, 20, null, null);


            //선교헌금 수입
            Library.DsBRANOVAN dsMissonsOut = new ChurchManager.Library.DsBRANOVAN();
            dsMissonsOut.Tables["BUDGET_ACCOUNT"].Clear();
            dsMissonsOut.Tables["BUDGET_MASTER"].Clear();
            dsMissonsOut.Tables["CHRIST_CODE"].Clear();
            dsMissonsOut.Tables["CHRIST_CODE_DEFINE"].Clear();

            //데이터 로드
            dbCmdBudget.mBudget_AccountDataSet_Cooke(dsMissonsOut, 18, null, null);


            //건축부지수입
            Library.DsBRANOVAN dsBuildOut = new ChurchManager.Library.DsBRANOVAN();
            dsBuildOut.Tables["BUDGET_ACCOUNT"].Clear();
            dsBuildOut.Tables["BUDGET_MASTER"].Clear();
            dsBuildOut.Tables["CHRIST_CODE"].Clear();
            dsBuildOut.Tables["CHRIST_CODE_DEFINE"].Clear();

            //데이터 로드
            dbCmdBudget.mBudget_AccountDataSet_Cooke(dsBuildOut, 28, null, null);


            //선교비 수입, 부지수입 합하기 copytodatatable
            dsMissonsOut.Tables["BUDGET_ACCOUNT"].AsEnumerable().CopyToDataTable(dsCmsSys_Incom.Tables["BUDGET_ACCOUNT"], LoadOption.Upsert);
            dsBuildOut.Tables["BUDGET_ACCOUNT"].AsEnumerable().CopyToDataTable(dsCmsSys_Incom.Tables["BUDGET_ACCOUNT"], LoadOption.Upsert);
        }


        /// <summary>
        /// 회계일을 설정하고 예산 자료를 조회합니다.
        /// </summary>
        private void mUser_FinanceDate_Init()
        {
            // Builds the fiscal period for the year in the editor, then reloads master, account
            // and summary data in that order.
            DateTime dt = dateEdit_Search_YEAR.DateTime;
            if (string.IsNullOrWhiteSpace(dt.Year.ToString()))
            {
                App.appDateTimeNowInit = DateTime.Now;
                dateEdit_Search_YEAR.Text = App.appDateTimeNowInit.ToShortDateString();
            }

            // Years below 10 are refused before any date arithmetic or query runs.
            if (dateEdit_Search_YEAR.DateTime.Year < 10)
            {
                MessageBox.Show("예산년도를 10이상 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }


            //회계일 셋팅
            datetimeBudgetStart = new DateTime(dateEdit_Search_YEAR.DateTime.Year, App._BudgetDefineDateStart.Month, App._BudgetDefineDateStart.Day);
            datetimeBudgetStart = datetimeBudgetStart.AddYears(App._BudgetDefineDiffYear);
            datetimeBudgetEnd = datetimeBudgetStart.AddMonths(12).AddDays(-1);
            textBlock_BudgetDay.Text = datetimeBudgetStart.ToShortDateString() + " ~ " + datetimeBudgetEnd.ToShortDateString();

            // The master must be loaded first because the summary reads the total amounts that
            // mUser_Budget_Select puts into the editors.
            mUser_Budget_Select();
            // The same period is queried once for expense accounts and once for income accounts,
            // each into its own dataset.
            dbCmdBudget.mBudget_Account_Select(dsCmsSys, dateEdit_Search_YEAR.DateTime.Year, datetimeBudgetStart, datetimeBudgetEnd, ImportType.Expense);
            dbCmdBudget.mBudget_Account_Select(dsCmsSys_Incom, dateEdit_Search_YEAR.DateTime.Year, datetimeBudgetStart, datetimeBudgetEnd, ImportType.Import);

            mUser_Budget_Summary_Select();
        }

        /// <summary>
        /// 지출예산을 수정합니다.
        /// </summary>
        private void mUser_Budget_Update()
        {
            // With no master row for the year there is nothing to update, since BM_SEQ comes from
            // row 0.
            if (dtBudget.Rows.Count < 1)
            {
                MessageBox.Show("수정할 지출 데이터가 없습니다.  관리자에 문의하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (string.IsNullOrWhiteSpace(dtBudget.Rows[0]["BM_SEQ"].ToString()) || string.IsNullOrWhiteSpace(textEdit_AMOUNT.Text))
            {
                MessageBox.Show("수정할 지출 데이터가 부족합니다. 확인후 다시 시도하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (textEdit_AMOUNT.EditValue == null || textEdit_AMOUNT.EditValue == DBNull.Value || string.IsNullOrWhiteSpace(textEdit_AMOUNT.ToString()))
            {
                MessageBox.Show("지출예산 금액을 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                textEdit_AMOUNT.Focus();
                return;
            }


            if (textEdit_AMOUNT_InCome.EditValue == null || textEdit_AMOUNT_InCome.EditValue == DBNull.Value || string.IsNullOrWhiteSpace(textEdit_AMOUNT_InCome.ToString()))
            {
                MessageBox.Show("수입예산 금액을 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                textEdit_AMOUNT_InCome.Focus();
                return;
            }

            // The unboxing casts need EditValue to hold a decimal; any other boxed numeric type
            // throws InvalidCastException.
            dbCmdBudget.mBudget_Update(int.Parse(dtBudget.Rows[0]["BM_SEQ"].ToString()), (decimal)textEdit_AMOUNT.EditValue, (decimal)textEdit_AMOUNT_InCome.EditValue);
            // The row is updated locally as well, but the reload below clears dtBudget and refills
            // it from the database anyway.
            dtBudget.Rows[0]["BM_TOTAL_BUDGET"] = (decimal)textEdit_AMOUNT.EditValue;
            dtBudget.Rows[0]["BM_TOTAL_BUDGET_IN"] = (decimal)textEdit_AMOUNT_InCome.EditValue;

            mUser_Budget_Select();
            mUser_Budget_Summary_Select();


            MessageBox.Show("총 예산이 설정되었습니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        ///  예산 마스터 자료를 가져옵니다.
        /// </summary>
        private void mUser_Budget_Select()
        {
            ArrayList arrYear = new ArrayList();
            if (string.IsNullOrWhiteSpace(dateEdit_Search_YEAR.Text))
            {
                // An empty editor falls back to the current year, so arrYear always holds exactly
                // one year string.
                arrYear.Add(App.appDateTimeNowInit.AddYears(App._BudgetDefineDiffYear).Year.ToString());
            }
            else
            {
                arrYear.Add(dateEdit_Search_YEAR.DateTime.AddYears(App._BudgetDefineDiffYear).Year.ToString());
            }



            try
            {
                // dtBudget is dsCmsSys BUDGET_MASTER, so mBudget_Select fills it directly.
                dtBudget.Clear();
                dbCmdBudget.mBudget_Select(dsCmsSys, false, arrYear);


                if (dtBudget.Rows.Count < 1)
                {
                    // An empty result is thrown on purpose so the catch below reports it together
                    // with the year that failed.
                    throw new Exception("예상금액 기준이 없습니다. 관리자에 문의하여 주세요.");
                }

                // A null or empty total is replaced by the default amount and written back to the
                // row, so later decimal casts always find a value.
                if (dtBudget.Rows[0]["BM_TOTAL_BUDGET"] == null || dtBudget.Rows[0]["BM_TOTAL_BUDGET"] == DBNull.Value || string.IsNullOrWhiteSpace(dtBudget.Rows[0]["BM_TOTAL_BUDGET"].ToString()))
                {
                    textEdit_AMOUNT.EditValue = decimal.Parse(App._CurrencyPoint);
                    dtBudget.Rows[0]["BM_TOTAL_BUDGET"] = textEdit_AMOUNT.EditValue;
                }
                else
                {
                    textEdit_AMOUNT.EditValue = (decimal)dtBudget.Rows[0]["BM_TOTAL_BUDGET"];
                }

                if (dtBudget.Rows[0]["BM_TOTAL_BUDGET_IN"] == null || dtBudget.Rows[0]["BM_TOTAL_BUDGET_IN"] == DBNull.Value || string.IsNullOrWhiteSpace(dtBudget.Rows[0]["BM_TOTAL_BUDGET_IN"].ToString()))
                {
                    textEdit_AMOUNT_InCome.EditValue = decimal.Parse(App._CurrencyPoint);
                        dtBudget.Rows[0]["BM_TOTAL_BUDGET_IN"] = textEdit_AMOUNT_InCome.EditValue;
                }
                else
                {
                    textEdit_AMOUNT_InCome.EditValue = (decimal)dtBudget.Rows[0]["BM_TOTAL_BUDGET_IN"];
                }
                // The headline total is income plus expense, formatted with App._CurrencyPoint
                // appended to a grouped pattern.
                textBlock_BugetTotal.Text = ((decimal)textEdit_AMOUNT_InCome.EditValue + (decimal)textEdit_AMOUNT.EditValue).ToString("#,##" + App._CurrencyPoint);
            }
            catch (Exception ex)
            {
                MessageBox.Show("행정년도 " + arrYear[0].ToString() + "년 데이터 불러오기가 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + ex.Message, "[ERROR:901]", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }


        /// <summary>
        /// 수입, 지출 예산 요약 자료를 가져옵니다.
        /// </summary>
        private void mUser_Budget_Summary_Select()
        {
            Decimal bdAmount = 0.00M;
            Decimal ouAmount = 0.00M;
            Decimal reAmount = 0.00M;
            Decimal inAmount = 0.00M;
            Decimal txAmount = 0.00M;

            dtChartSummaryExpose.Clear();
            DateTime dtTimeFrom;
            DateTime dtTimeTo;
            string FROM_DATE;
            string TO_DATE;



            //회계일 셋팅
            DateTime createdate = DateTime.Parse(dateEdit_Search_YEAR.DateTime.ToString("yyyy-MM-dd"));
            // Recomputes the period the same way as mUser_FinanceDate_Init so that the actual
            // totals cover the same dates as the account query.
            DateTime testDate = createdate.AddYears(App._BudgetDefineDiffYear);
            dtTimeFrom = new DateTime(testDate.Year, App._BudgetDefineDateStart.Month, App._BudgetDefineDateStart.Day);
            // Because the base day is limited to 1-28, the start date exists in every month and
            // the end is always the day before the next start.
            dtTimeTo = dtTimeFrom.AddMonths(12).AddDays(-1);
            FROM_DATE = dtTimeFrom.ToString("yyyy-MM-dd");
            TO_DATE = dtTimeTo.ToString("yyyy-MM-dd");



            //지출결산
            App.dbCmdHelper.mFinance_Out_Sumarry_TotalToYear(dtChartSummaryExpose, null, FROM_DATE, TO_DATE, null);
            if (dtChartSummaryExpose.Rows.Count > 0 &&
                dtChartSummaryExpose.Rows[0]["TOT_AMOUNT_SUM"] != null &&
                dtChartSummaryExpose.Rows[0]["TOT_AMOUNT_SUM"] != DBNull.Value)
            {
                ouAmount = decimal.Parse(dtChartSummaryExpose.Rows[0]["TOT_AMOUNT_SUM"].ToString());
            }
            //지출예산
            foreach (DataRowView drv in dsCmsSys.BUDGET_ACCOUNT.DefaultView)
            {
                if (drv["BA_AMOUNT"] != null &&
                    drv["BA_AMOUNT"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drv["BA_AMOUNT"].ToString()))
                {
                    reAmount += decimal.Parse(drv["BA_AMOUNT"].ToString());
                }
            }
            bdAmount = 0;
            if (textEdit_AMOUNT.EditValue != null && textEdit_AMOUNT.EditValue != DBNull.Value && !string.IsNullOrWhiteSpace(textEdit_AMOUNT.EditValue.ToString()))
            {
                bdAmount = (decimal)textEdit_AMOUNT.EditValue;
            }
            // Worked example: total 1000, actual 300 and allocated 800 give a remaining budget of
            // 700 and an unallocated balance of 200.
            inAmount = bdAmount - ouAmount;
            txAmount = bdAmount - reAmount;

            //총예상금액
            textBlock_Summary_TotalBudget.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(bdAmount);
            //실지출합
            textBlock_Summary_TotalOut.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(ouAmount);
            //잔액예산
            textBlock_Summary_UsingBudget.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(inAmount);
            //예산배정합   
            textBlock_Summary_TotalInput.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(reAmount);
            //예산배정잔액
            textBlock_Summary_TxotalInput.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(txAmount);







            // The accumulators are reset so the income side starts from zero instead of adding
            // onto the expense figures.
            bdAmount = 0.00M;
            ouAmount = 0.00M;
            reAmount = 0.00M;
            inAmount = 0.00M;
            txAmount = 0.00M;

            dtChartSummaryExpose_Incom.Clear();

            //수입결산
            App.dbCmdHelper.mFinance_GetSumarry_TotalToYear(dtChartSummaryExpose_Incom, null, null, FROM_DATE, TO_DATE, null);
            if (dtChartSummaryExpose_Incom.Rows.Count > 0 &&
                dtChartSummaryExpose_Incom.Rows[0]["TOT_AMOUNT_SUM"] != null &&
                dtChartSummaryExpose_Incom.Rows[0]["TOT_AMOUNT_SUM"] != DBNull.Value)
            {
                ouAmount = decimal.Parse(dtChartSummaryExpose_Incom.Rows[0]["TOT_AMOUNT_SUM"].ToString());
            }

            //수입예산
            foreach (DataRowView drv in dsCmsSys_Incom.BUDGET_ACCOUNT.DefaultView)
            {
                if (drv["BA_AMOUNT"] != null &&
                    drv["BA_AMOUNT"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drv["BA_AMOUNT"].ToString()))
                {
                    reAmount += decimal.Parse(drv["BA_AMOUNT"].ToString());
                }
            }
            bdAmount = 0;
            if (textEdit_AMOUNT_InCome.EditValue != null && textEdit_AMOUNT_InCome.EditValue != DBNull.Value && !string.IsNullOrWhiteSpace(textEdit_AMOUNT_InCome.EditValue.ToString()))
            {
                bdAmount = (decimal)textEdit_AMOUNT_InCome.EditValue;
            }
            inAmount = bdAmount - ouAmount;
            txAmount = bdAmount - reAmount;

            //총예상금액
            textBlock_Summary_TotalBudget_Incom.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(bdAmount);
            //실수입합
            textBlock_Summary_TotalOut_Incom.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(ouAmount);
            //잔액예산
            textBlock_Summary_UsingBudget_Incom.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(inAmount);
            //예산배정합   
            textBlock_Summary_TotalInput_Incom.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(reAmount);
            //예산배정잔액
            textBlock_Summary_TxotalInput_Incom.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(txAmount);
        }

        #endregion



        #region ● Button ClickEvents

        /// <summary>
        /// 엑셀파일로 내보냅니다
        /// </summary>
        private void button_Default_ExcelOut_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Create SaveFileDialog 
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            // The default name carries the current date and a 12-hour hhmm time stamp so that
            // repeated exports do not suggest the same name.
            DateTime dateTime = DateTime.Now;

            // Set default file name and default file extension 
            dlg.FileName = "NewExcel" + dateTime.ToString("yyyy-MM-dd_hhmm");
            dlg.DefaultExt = ".xls";


            // Display SaveFileDialog by calling ShowDialog method 
            bool? result = dlg.ShowDialog();

            // When the dialog is cancelled, nothing is exported.
            if (result != true)
            {
                return;
            }
            string filename = "C:\\budget001";
            // Get the selected file name 
            if (result == true)
            {
                filename = dlg.FileName;
            }

            // The selected tab decides which grid is exported: dxTabItem_1 exports the income view
            // and any other tab exports the expense view.
            if (dxTabControl.SelectedItem == dxTabItem_1)
            {
                // TextExportMode.Text writes each cell's displayed text, so masked currency values
                // keep their on-screen format in the file.
                CodeList_TableView_InCome.ExportToXls(filename, new DevExpress.XtraPrinting.XlsExportOptions() { TextExportMode = DevExpress.XtraPrinting.TextExportMode.Text });
            }
            else
            {
                CodeList_TableView.ExportToXls(filename, new DevExpress.XtraPrinting.XlsExportOptions() { TextExportMode = DevExpress.XtraPrinting.TextExportMode.Text });
            }
        }

        /// <summary>
        /// 화면을 닫습니다
        /// </summary>
        private void button_Default_Close_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closes the page through the shared layout helper, keyed by its OpenLayoutContent
            // value.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenBudgetManage);
        }

        /// <summary>
        /// 선택한 예산년도로 조회합니다
        /// </summary>
        private void button_Search_Year_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Searching reruns the whole period-and-reload chain for the year in the editor.
            mUser_FinanceDate_Init();
        }

        /// <summary>
        /// Checks that both editors parse as decimals before mUser_Budget_Update, which repeats its
        /// own checks and then writes to the database.
        /// </summary>
        private void button_Save_AMOUNT_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            decimal decTryParse;
            if (textEdit_AMOUNT.EditValue == null || textEdit_AMOUNT.EditValue == DBNull.Value || !decimal.TryParse(textEdit_AMOUNT.EditValue.ToString(), out decTryParse))
            {
                MessageBox.Show("지출 예산금액을 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }


            if (textEdit_AMOUNT_InCome.EditValue == null || textEdit_AMOUNT_InCome.EditValue == DBNull.Value || !decimal.TryParse(textEdit_AMOUNT_InCome.EditValue.ToString(), out decTryParse))
            {
                MessageBox.Show("수입 예산금액을 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            mUser_Budget_Update();
        }

        #endregion

        /// <summary>
        /// 회계기준일 선택창 불러오기
        /// </summary>
        private void button_Show_BudgetPeriodDefine_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The editor named textEdit_BudgetDefYear is loaded with the base month and
            // textEdit_BudgetDefMonth with the base day, and the save handler reads them the same
            // way.
            stackPanel_BudgetPeriodDefine.Visibility = System.Windows.Visibility.Visible;


            textEdit_BudgetDefYear.Text = App._BudgetDefineDateStart.ToString("MM");
            textEdit_BudgetDefMonth.Text = App._BudgetDefineDateStart.ToString("dd");
            textEdit_BudgetDefYear.Focus();
        }

        /// <summary>
        /// 회계정보 설정창 숨김
        /// </summary>
        private void button_Default_Hidde_BudgetPeriodDefine_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            stackPanel_BudgetPeriodDefine.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// 회계일 재설정
        /// </summary>
        private void Button_Update_BudgetPeriodDefineDay_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both editors must be non-blank, ignoring apostrophes and spaces, before any parsing.
            if (string.IsNullOrWhiteSpace(textEdit_BudgetDefYear.Text.Trim().Replace("'", "")))
            {
                MessageBox.Show("회계 기준 월을 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                textEdit_BudgetDefYear.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(textEdit_BudgetDefMonth.Text.Trim().Replace("'", "")))
            {
                MessageBox.Show("회계 기준 월을 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                textEdit_BudgetDefMonth.Focus();
                return;
            }

            int intMonth = int.Parse(textEdit_BudgetDefYear.Text.Trim());
            int intDay = int.Parse(textEdit_BudgetDefMonth.Text.Trim());


            if (intMonth < 1 || intMonth > 12)
            {
                MessageBox.Show("1월부터 12월까지 입력 가능합니다.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }


            // Days are capped at 28 so the base date exists in every month, including February,
            // and the DateTime below can always be built.
            if (intDay < 1 || intDay > 28)
            {
                MessageBox.Show("1일부터 28일까지 입력 가능합니다.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }



            //회계기준일을 변경합니다.
            try
            {
                // The current year is only a carrier; later loads read just the month and day of
                // the stored BGDAYMONTH date.
                DateTime? dateTime = new DateTime(App.appDateTimeNowInit.Year, int.Parse(textEdit_BudgetDefYear.Text.ToString()), int.Parse(textEdit_BudgetDefMonth.Text.ToString()));
                App.dbCmdHelper.mCodeDefine_Update("BGDAYMONTH", null, null, null, null, dateTime, null, null, null);
                App._BudgetDefineDateStart = new DateTime(dateTime.Value.Year, dateTime.Value.Month, dateTime.Value.Day);
                App._BudgetDefineDateEnd = App._BudgetDefineDateStart.AddMonths(12).AddDays(-1);

                // When the one-year period spills into the next calendar year, start and end move
                // back a year and the diff becomes -1. Base January 1 ends on December 31 of the
                // same year and keeps diff 0. Base March 1 crosses the year and gets diff -1.
                App._BudgetDefineDiffYear = 0;
                if (App._BudgetDefineDateStart.Year < App._BudgetDefineDateEnd.Year)
                {
                    App._BudgetDefineDateStart = App._BudgetDefineDateStart.AddYears(-1);
                    App._BudgetDefineDateEnd = App._BudgetDefineDateEnd.AddYears(-1);
                    App._BudgetDefineDiffYear = -1;
                }

                // Reloads with the new base so the period label, accounts and summary all use it
                // immediately.
                mUser_FinanceDate_Init();
                MessageBox.Show("회계기준일이 변경되었습니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("회계기간 설정에 실패하였습니다." +
                                "\n화면을 닫고 다시 시도하여 주세요." +
                                "\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 예산금액 셀 수정 이벤트
        /// </summary>
        private void CodeList_TableView_CellValueChanged(object sender, DevExpress.Xpf.Grid.CellValueChangedEventArgs e)
        {
            // With no data row behind the edit there is nothing to save, so the edit is committed
            // and refused.
            if (e.Row == null)
            {
                CodegridControl.View.CommitEditing();
                MessageBox.Show("수정하실수 없습니다.", "", MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            DataRow btdRow = null;
            try
            {
                btdRow = ((DataRowView)e.Row).Row;

                switch (e.Column.Name)
                {
                    // The expense and income amount columns take the same path.
                    case "gridColumn_BA_AMOUNT":
                    case "gridColumn_BA_AMOUNT_InCome":
                           decimal BA_AMOUNT;
                        // A blank or non-numeric amount restores the previous value in the row and
                        // skips the database write.
                        if (e.Value == null || e.Value == DBNull.Value || !decimal.TryParse(e.Value.ToString(), out BA_AMOUNT))
                        {
                            MessageBox.Show("금액을 입력하여 주세요");
                            btdRow["BA_AMOUNT"] = e.OldValue;
                            return;
                        }

                        //예산항목 수정 분류별 수정작업.
                        switch (btdRow["EXT_ACCOUNT_IS_USED"].ToString())
                        {
                            case "True":
                                dbCmdBudget.mBudget_Account_Update(btdRow);
                                // After the account row is written, mBudget_Used_Process is run on
                                // the same row in both branches.
                                dbCmdBudget.mBudget_Used_Process(btdRow);  //사용된 예산 업데이트.   
                                break;

                            case "False":
                                dbCmdBudget.mBudget_Account_Insert(btdRow, dateEdit_Search_YEAR.DateTime.Year);
                                dbCmdBudget.mBudget_Used_Process(btdRow);  //사용된 예산 업데이트.  
                                break;

                            default:
                                btdRow["BA_AMOUNT"] = e.OldValue;
                                MessageBox.Show("변경할수 없는데이터가 있습니다.", "", MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                        }

                        //업데이트된 데이터로 다시 셋팅하기.
                        mUser_FinanceDate_Init();
                        mUser_Budget_Summary_Select();
                        CodegridControl.View.CommitEditing();
                        break;

                    default:
                        // Edits to any other column restore BA_AMOUNT from the old value and are
                        // not saved.
                        btdRow["BA_AMOUNT"] = e.OldValue;
                        MessageBox.Show("예산금액 항목만 수정가능합니다.");
                        break;
                }


            }
            catch (Exception ex)
            {
                // On failure BA_AMOUNT is restored from the old value only when the edited column
                // is gridColumn_BA_AMOUNT, and the summary is recomputed from the current rows.
                switch (e.Column.Name)
                {
                    case "gridColumn_BA_AMOUNT":
                        btdRow["BA_AMOUNT"] = e.OldValue;
                        break;

                    default:
                        break;
                }
                mUser_Budget_Summary_Select();
                MessageBox.Show("수정에 실패하였습니다.  잠시후 다시 시도 하여주세요 \n\n" + ex.Message);
            }



        }

        private void dateEdit_Search_YEAR_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Pressing Enter in the year editor searches the same way as the search button.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                mUser_FinanceDate_Init();
            }
        }

        private void dateEdit_BtnInfo_Reflash_Search_YEAR_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Resets the year editor to today and reloads that year.
            DateTime dateTimeNow = DateTime.Now;
            dateEdit_Search_YEAR.DateTime = dateTimeNow;

            mUser_FinanceDate_Init();
        }

        private void button_Default_Reflash_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A full refresh rebuilds the datasets, reloads the base date and rebinds the grids,
            // discarding any unsaved grid state.
            fUserInitControl();
        }










    }
}
