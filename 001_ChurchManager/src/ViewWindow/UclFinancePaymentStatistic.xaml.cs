/*
 * Shows a searchable list of expense records and a per-account summary with a total for a chosen
 * date range, with in-grid editing, bulk delete and Excel export. Construction builds the datasets
 * and runs fUserInitData, which loads account codes, sets today as the date range and runs the two
 * queries. Every search trigger (buttons, Enter keys, week/month/year steps, refresh) ends by
 * calling mUser_Expense_Select and then mUser_Expense_Summary_Select, which both read the two date
 * editors. The grid's focused row is kept in drCurrentExpense, and the edit, check-toggle and
 * update code all act on that shared row.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections;
using ChurchManager.Library;
using System.Drawing;
using DevExpress.Xpf.Printing;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// UclFinancePaymentStatistic.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UclFinancePaymentStatistic : UserControl
    {
        #region 변수 DataSet, DataTable
        DsBRANOVAN dsBranovan_Code;                             //코드 
        /// <summary>
        /// Separate dataset from the code one; mFinance_Expense_Select fills this dataset, and
        /// dtIExpense is its FINANCE_EXPENSE table, so the bound grid sees the loaded rows.
        /// </summary>
        DsBRANOVAN dsBranovan_Expense;                          //지출 
        /// <summary>
        /// Backs the expense grid through its DefaultView; it is cleared and refilled on each
        /// search, and rows are removed from it locally after a delete.
        /// </summary>
        DataTable dtIExpense;
        DataTable dtCodeDefine;
        DataTable dtChrist;
        /// <summary>
        /// Row behind the grid's focused row, set in ExpenseList_TableView_FocusedRowHandleChanged;
        /// null when nothing is focused, and the edit and check handlers read it without
        /// re-checking the grid.
        /// </summary>
        DataRow drCurrentExpense;
        #endregion

        #region 사용변수

        /// <summary>
        /// Starts false, so the first comboBoxEdit_Search_SelectedIndexChanged only sets it and
        /// skips the search; nothing shown sets it back to false.
        /// </summary>
        bool isChangeReSelect_InDate;                           //날짜 변경시 비동기 차단용
        DateTime dateTimeInitNow;
        /// <summary>
        /// State of the select-all toggle; it is flipped on each click and is not updated when
        /// single rows are checked by mouse.
        /// </summary>
        bool isGridAllChecked;
        DsChartControl dxr;
        /// <summary>
        /// The FinanceExpose_OrganOfYear table of the chart dataset, which holds the per-account
        /// summary rows shown in listBox_AccoutSummary.
        /// </summary>
        DataTable dt2DChart;
        /// <summary>
        /// One view shared by the search lookup and the grid's account column editor;
        /// CellValueChanged also scans it to resolve an edited account value.
        /// </summary>
        private DataView dvCode_Account_LookUp;
        #endregion

        #region 생성자,
        public UclFinancePaymentStatistic()
        {
            InitializeComponent();

            // Applies the application's currency mask to the amount editor before any data is
            // loaded.
            this.TextEditSettings_FI_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();

            //지출관리 초기화
            this.fUserInitControl();
        }
        #endregion

        #region 화면 초기화 로딩
        private void UserControl_Initialized(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 컨트롤 초기화
        /// </summary>
        private void fUserInitControl()
        {
            this.isGridAllChecked = false;

            // Code tables and expense tables live in two separate DsBRANOVAN instances.
            this.dsBranovan_Code = new DsBRANOVAN();
            this.dsBranovan_Expense = new DsBRANOVAN();
            dxr = new DsChartControl();
            dt2DChart = dxr.Tables["FinanceExpose_OrganOfYear"];

            this.dtCodeDefine = this.dsBranovan_Code.Tables["CHRIST_CODE_DEFINE"];

            this.dtChrist = this.dsBranovan_Expense.Tables["CHRIST_MEMBER"];
            this.dtIExpense = this.dsBranovan_Expense.Tables["FINANCE_EXPENSE"];

            //지출관리 데이터 초기화
            this.fUserInitData();
        }

        /// <summary>
        /// 데이터 초기화
        /// </summary>
        private void fUserInitData()
        {
            this.dtChrist.Clear();
            this.dtIExpense.Clear();

            // The grid is bound once to the table's view; later searches refill the same table, so
            // the binding does not need to be reset.
            ExpenseList_GridControl.ItemsSource = this.dtIExpense.DefaultView;

            this.dateTimeInitNow = App.appDateTimeNowInit;
            dateTimeInitNow = DateTime.Now;
            //코드 초기화
            this.mUser_Collection_Init();

            //검색 초기화
            this.mUser_Search_InputData_Init();

            //일반지출내역 검색
            this.mUser_Expense_Select();

            //일반지출 항목별 합계 검색
            this.mUser_Expense_Summary_Select();
        }

        /// <summary>
        /// 콜렉션 초기화
        /// </summary>
        private void mUser_Collection_Init()
        {
            try
            {
                this.dtCodeDefine.Clear();
                // A fresh CHRIST_CODE table is filled on every call, so a refresh replaces the
                // lookup source instead of adding to the old rows.
                DataTable dt = new DsBRANOVAN().Tables["CHRIST_CODE"];
                App.dbCmdHelper.mChristCode_TreeSelect(dt, false, true, false, 20);
                this.dvCode_Account_LookUp = dt.DefaultView;
                this.lookUpEditAccount.ItemsSource = this.dvCode_Account_LookUp;
                // Clearing the selection and text leaves no account filter, since
                // mUser_Expense_Select only filters when SelectedIndex is 0 or more and Text is
                // non-blank.
                this.lookUpEditAccount.SelectedIndex = -1;
                this.lookUpEditAccount.Text = null;

                // The grid column editor uses the same view, so the account choices in the grid
                // and in the search box stay identical.
                this.gridColumn_lookUpEditAccount.ItemsSource = this.dvCode_Account_LookUp;

            }
            catch (Exception w)
            {
                MessageBox.Show("코드 초기화에 실패하였습니다. 다시 시도하여 주세요 \n" + w.Message,
                                "ERROR", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
      
      

        /// <summary>
        /// 검색 초기화
        /// </summary>
        private void mUser_Search_InputData_Init()
        {
            // Start and end both get the same day, so the first search covers only that single
            // day.
            this.dateEdit_Search_Start_IN_DATE.EditValue = dateTimeInitNow.ToShortDateString();
            this.dateEdit_Search_END_IN_DATE.EditValue = dateTimeInitNow.ToShortDateString();

            this.button_Search_Expense_List.Focus();
        }







        /// <summary>
        /// 통계 내역 불러오기
        /// </summary>
        private void mUser_Expense_Summary_Select()
        {
            try
            {
                // Cleared before the query so the summary holds only rows for the current range.
                this.dt2DChart.Clear();

                DateTime startDate = this.dateEdit_Search_Start_IN_DATE.DateTime;
                DateTime endDate = this.dateEdit_Search_END_IN_DATE.DateTime;

                // Uses the editors' DateTime values directly; unlike mUser_Expense_Select, a blank
                // editor is not turned into a null bound here.
                App.dbCmdHelper.mFinance_Expense_Summary_PeriodDate(dt2DChart, startDate, endDate);
                listBox_AccoutSummary.ItemsSource = dt2DChart.DefaultView;

                decimal tAMOUNT = new decimal(0.00);
                // Sums TOT_AMOUNT_SUM over the summary rows, skipping null, DBNull and blank
                // cells; for rows 1000 and 2500.5 the total shown is 3500.5. A non-numeric value
                // makes decimal.Parse throw, which ends in the error message and leaves the total
                // text unchanged.
                foreach (DataRowView drv in dt2DChart.DefaultView)
                {
                    if (drv["TOT_AMOUNT_SUM"] != null &&
                        drv["TOT_AMOUNT_SUM"] != DBNull.Value &&
                        !string.IsNullOrWhiteSpace(drv["TOT_AMOUNT_SUM"].ToString()))
                    {
                        tAMOUNT += decimal.Parse(drv["TOT_AMOUNT_SUM"].ToString());
                    }
                }

                this.textBlock_Amout_total.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(tAMOUNT);
            }
            catch (Exception w)
            {
                MessageBox.Show("통계 자료 불로오기가 실패하였습니다. 확인후 다시 시도하여 주세요\n\n" + w.Message,
                                "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// 일반지출내역 검색
        /// </summary>
        private void mUser_Expense_Select()
        {
            string startDate = null;
            string endDate = null;

            ArrayList alAccount;
            DataRowView drAccountSelected;

            // Each bound is formatted as yyyy-MM-dd only when its editor shows text; a blank
            // editor passes null for that bound.
            if (!string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.Text.Trim()))
            {
                DateTime dt = this.dateEdit_Search_Start_IN_DATE.DateTime;
                startDate = dt.ToString("yyyy-MM-dd");
            }
            if (!string.IsNullOrWhiteSpace(this.dateEdit_Search_END_IN_DATE.Text.Trim()))
            {
                endDate = dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd");
            }


            alAccount = null;
            // The account filter is a one-item list holding the selected code's CD_SEQ; with no
            // selection or blank text it stays null and all accounts are returned.
            if (lookUpEditAccount.SelectedIndex >= 0 && lookUpEditAccount.Text != null && !string.IsNullOrWhiteSpace(lookUpEditAccount.Text))
            {
                alAccount = new ArrayList();
                drAccountSelected = (DataRowView)lookUpEditAccount.SelectedItem;
                alAccount.Add(drAccountSelected["CD_SEQ"]);

            }




            try
            {
                //지축합계 초기화
                this.dtIExpense.Clear();
                // The displayed search total is reset before the query, so a failed query leaves
                // this reset value rather than the previous total.
                textBlock_Amout_Search.Text = App._CurrencyPoint.ToString();
                // Fills dsBranovan_Expense, whose FINANCE_EXPENSE table is dtIExpense; only the
                // date range and account list are passed, the other arguments are null or false.
                App.dbCmdHelper.mFinance_Expense_Select(dsBranovan_Expense, false, null, null, null,
                            null, startDate, endDate,
                            null, null, null, null, alAccount, null);



                decimal tAMOUNT = new decimal(0.00);
                // FO_AMOUNT values that are null, DBNull or do not parse as decimal are skipped
                // rather than failing the whole sum.
                foreach (DataRowView drv in this.dtIExpense.DefaultView)
                {
                    decimal amot = new decimal(0.00);
                    if (drv["FO_AMOUNT"] != null &&
                        drv["FO_AMOUNT"] != DBNull.Value &&
                        decimal.TryParse(drv["FO_AMOUNT"].ToString(), out amot))
                    {
                        tAMOUNT += amot;
                    }
                }

                this.textBlock_Amout_Search.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(tAMOUNT);

            }
            catch (Exception w)
            {
                MessageBox.Show("일반 지출 내역 불러오기가 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + w.Message,
                                "ERROR", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Writes the focused row back to the database after stamping it with the current time,
        /// admin value 0 and expense type 742. If the update returns a negative result or throws,
        /// the three stamped fields are restored to their earlier values and the error is rethrown
        /// for the caller to handle.
        /// </summary>
        private void mUser_Import_Update()
        {
            // Originals are saved first so the catch block can undo the stamping.
            object temp_FO_MOD_TIMESTAMP = this.drCurrentExpense["FO_MOD_TIMESTAMP"];
            object temp_FO_MOD_ADM_SEQ = this.drCurrentExpense["FO_MOD_ADM_SEQ"];
            object temp_FO_EXPENSE_TYPE = this.drCurrentExpense["FO_EXPENSE_TYPE"];

            long result = -1;
            try
            {
                this.drCurrentExpense["FO_MOD_TIMESTAMP"] = DateTime.Now;
                this.drCurrentExpense["FO_MOD_ADM_SEQ"] = 0;
                this.drCurrentExpense["FO_EXPENSE_TYPE"] = 742;

                result = App.dbCmdHelper.mFinance_Expenset_Update(this.drCurrentExpense);
                if (result < 0)
                {
                    throw new Exception("헌금 데이터를 수정하지 못하였습니다. [NE001]");
                }
            }
            catch (Exception w)
            {
                this.drCurrentExpense["FO_MOD_TIMESTAMP"] = temp_FO_MOD_TIMESTAMP;
                this.drCurrentExpense["FO_MOD_ADM_SEQ"] = temp_FO_MOD_ADM_SEQ;
                this.drCurrentExpense["FO_EXPENSE_TYPE"] = temp_FO_EXPENSE_TYPE;
                // Rethrown so ExpenseList_TableView_CellValueChanged can roll back the edited cell
                // and show its own message.
                throw new Exception(w.Message, w);
            }
        }

        /// <summary>
        /// Deletes every checked row after one confirmation. A first pass only tests whether any
        /// row has FO_GRID_CHECKED true, and with none it shows a notice and returns before asking.
        /// Each checked row's FO_SEQ is trimmed and stripped of single quotes before it is passed
        /// to the delete call. A row is removed from the local table only when that call returns -1
        /// or more, so rows whose delete failed stay visible.
        /// </summary>
        private void mUser_Import_Delete()
        {
            bool isDataChecked = false;
            foreach (DataRowView drv in this.dtIExpense.DefaultView)
            {
                if (drv["FO_GRID_CHECKED"] != null &&
                    drv["FO_GRID_CHECKED"] != DBNull.Value &&
                    (bool)drv["FO_GRID_CHECKED"])
                {
                    isDataChecked = true;
                    break;
                }
            }

            if (!isDataChecked)
            {
                MessageBox.Show("삭대할 항목이 선택되지 않았습니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }



            MessageBoxResult showResult = MessageBox.Show("정말 삭제하시겠습니까? 삭제된 데이터는 복구 하실수 없습니다.",
                                                          "삭제", MessageBoxButton.YesNo, MessageBoxImage.Warning);

            int resultExecute;
            if (showResult == MessageBoxResult.Yes)
            {
                try
                {
                    foreach (DataRowView drv in this.dtIExpense.DefaultView)
                    {
                        if (drv["FO_GRID_CHECKED"] != null &&
                            drv["FO_GRID_CHECKED"] != DBNull.Value &&
                            (bool)drv["FO_GRID_CHECKED"])
                        {
                            resultExecute = -1;
                            resultExecute = App.dbCmdHelper.mFinance_Expense_Delete(drv["FO_SEQ"].ToString().Trim().Replace("'", ""), true);
                            if (resultExecute > -1)
                            {
                                this.dtIExpense.Rows.Remove(drv.Row);
                            }
                        }
                    }
                }
                catch (Exception w)
                {
                    MessageBox.Show("일반지출에 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + w.Message,
                                    "ERROR", MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
        }
        #endregion

        /// <summary>
        /// Flips the shared toggle and writes the new value to every row in the current view, so
        /// clicking twice checks and then unchecks all rows.
        /// </summary>
        private void button_GridList_AllCheck_Click(object sender, RoutedEventArgs e)
        {
            if (this.isGridAllChecked)
            {
                this.isGridAllChecked = false;
            }
            else
            {
                this.isGridAllChecked = true;
            }

            foreach (DataRowView drv in this.dtIExpense.DefaultView)
            {
                drv.Row["FO_GRID_CHECKED"] = this.isGridAllChecked;
            }
        }

        /// <summary>
        /// Keeps drCurrentExpense in step with the grid focus; the delete button is enabled only
        /// while a row is focused.
        /// </summary>
        private void ExpenseList_TableView_FocusedRowHandleChanged(object sender, DevExpress.Xpf.Grid.FocusedRowHandleChangedEventArgs e)
        {
            if (ExpenseList_GridControl.GetFocusedRow() == null)
            {
                this.drCurrentExpense = null;
                this.button_Expense_Delete.IsEnabled = false;
            }
            else
            {
                this.drCurrentExpense = ((DataRowView)this.ExpenseList_GridControl.GetFocusedRow()).Row;
                this.button_Expense_Delete.IsEnabled = true;
            }
        }

        /// <summary>
        /// Validates an edited cell, copies any extra fields the change needs, then saves the whole
        /// row and reloads the summary. An amount left blank, or an account value that matches no
        /// CD_SEQ in the lookup, is reverted and returns without saving. Columns with no case here
        /// are saved unchanged. Any failure in the save cancels the row edit and restores the
        /// column's old value.
        /// </summary>
        private void ExpenseList_TableView_CellValueChanged(object sender, DevExpress.Xpf.Grid.CellValueChangedEventArgs e)
        {
            object temp_ACCOUNT_NAME = null;
            object temp_ACCOUNT_SUB_NAME = null;
            object temp_ACCOUNT_DSUB_NAME = null;
            



            try
            {
                switch (e.Column.Name)
                {
                    case "gridColumn_AMOUNT":
                        // A blank amount is refused: the old value is put back and the method
                        // returns before any update is sent.
                        if (e.Value == null ||
                            e.Value == DBNull.Value ||
                            string.IsNullOrWhiteSpace(e.Value.ToString()))
                        {
                            MessageBox.Show("금액을 입력하여 주세요");
                            this.drCurrentExpense["FO_AMOUNT"] = e.OldValue;
                            return;
                        }
                        break;

                    case "gridColumn_ACCOUNT":

                        DataRow accountDataMatch = null;
                        // The edited value is compared as text with each lookup row's CD_SEQ,
                        // skipping rows with an empty key; the first match wins.
                        foreach (DataRowView accountRowSeek in this.dvCode_Account_LookUp)
                        {
                            if (accountRowSeek["CD_SEQ"] != null &&
                                accountRowSeek["CD_SEQ"] != DBNull.Value &&
                                !string.IsNullOrWhiteSpace(accountRowSeek["CD_SEQ"].ToString()) &&
                                e.Value.ToString() == accountRowSeek["CD_SEQ"].ToString())
                            {
                                accountDataMatch = accountRowSeek.Row;
                                break;
                            }
                        }

                        // With no matching code, only the displayed account text is restored and
                        // nothing is saved.
                        if (accountDataMatch == null)
                        {
                            this.drCurrentExpense["EXT_FO_ACCOUNT_FULL_TEXT"] = e.OldValue;
                            return;
                        }

                        // The current FO_ACCOUNT is kept so the catch block can restore it if the
                        // save fails.
                        temp_ACCOUNT_NAME = this.drCurrentExpense["FO_ACCOUNT"];
                        this.drCurrentExpense["FO_ACCOUNT"] = accountDataMatch["CD_SEQ"];
                        // The display column gets the code's EXT_CD_TEXT so the grid shows the
                        // name of the account code just saved.
                        this.drCurrentExpense["EXT_FO_ACCOUNT_FULL_TEXT"] = accountDataMatch["EXT_CD_TEXT"];
                        break;
                }






                // The summary is reloaded after the save because a changed amount or account
                // changes the per-account totals.
                this.mUser_Import_Update();

                this.mUser_Expense_Summary_Select();
            }
            catch (Exception w)
            {
                // CancelEdit runs before the per-column restores, so the restores below set the
                // old values on the row afterwards.
                this.drCurrentExpense.CancelEdit();

                switch (e.Column.Name)
                {
                    case "grdColumn_OUT_DATE":
                        this.drCurrentExpense["FO_OUT_DATE"] = e.OldValue;
                        break;

                    case "gridColumn_ACCOUNT":
                        // temp_ACCOUNT_NAME is set only after a match is found, so FO_ACCOUNT is
                        // restored only when it was actually changed.
                        if (temp_ACCOUNT_NAME != null)
                        {
                            this.drCurrentExpense["FO_ACCOUNT"] = temp_ACCOUNT_NAME;
                        }
                        this.drCurrentExpense["EXT_FO_ACCOUNT_FULL_TEXT"] = e.OldValue;
                        break;

                    case "grdColumn_ORG":
                        this.drCurrentExpense["FO_ORG_SEQ"] = e.OldValue;
                        break;

                    case "gridColumn_AMOUNT":
                        this.drCurrentExpense["FO_AMOUNT"] = e.OldValue;
                        break;

                    case "gridColumn_COMMENT":
                        this.drCurrentExpense["FO_COMMENT"] = e.OldValue;
                        break;
                }

                MessageBox.Show("수정이 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + w.Message,
                                "", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        /// <summary>
        /// Clicking in the checkbox column flips FO_GRID_CHECKED on the focused row
        /// (drCurrentExpense), not on the row under the mouse. A null, DBNull or blank value is set
        /// to false instead of being flipped.
        /// </summary>
        private void ExpenseList_TableView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Grid.TableView tableView = (DevExpress.Xpf.Grid.TableView)sender;
            var tableRowHandle = tableView.GetRowHandleByMouseEventArgs(e);
            var column = tableView.GetColumnByMouseEventArgs(e);
            if (column != null && column.Name == "grdColumn_Checked" && this.drCurrentExpense != null)
            {
                if (this.drCurrentExpense["FO_GRID_CHECKED"] != null &&
                    this.drCurrentExpense["FO_GRID_CHECKED"] != DBNull.Value &&
                    !string.IsNullOrWhiteSpace(this.drCurrentExpense["FO_GRID_CHECKED"].ToString()))
                {
                    if ((bool)this.drCurrentExpense["FO_GRID_CHECKED"])
                    {
                        this.drCurrentExpense["FO_GRID_CHECKED"] = false;
                    }
                    else
                    {
                        this.drCurrentExpense["FO_GRID_CHECKED"] = true;
                    }
                }
                else
                {
                    this.drCurrentExpense["FO_GRID_CHECKED"] = false;
                }
            }
        }

        /// <summary>
        /// Reloads both the list and the summary for the current date range and account filter.
        /// </summary>
        private void button_Search_Expense_List_Click(object sender, RoutedEventArgs e)
        {

            this.mUser_Expense_Select();
            this.mUser_Expense_Summary_Select();
        }


        /// <summary>
        /// Pressing Enter in a date editor runs the same search as the search button.
        /// </summary>
        private void dateEdit_DATE_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.mUser_Expense_Select();
                this.mUser_Expense_Summary_Select();
            }

        }

        private void lookUpEditAccount_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter only searches while the popup is closed, so an Enter that picks an item in
                // the open popup does not start a search.
                if (!this.lookUpEditAccount.IsPopupOpen)
                {
                    this.mUser_Expense_Select();
                    this.mUser_Expense_Summary_Select();
                }
            }
            else if (e.Key == Key.Escape)
            {
                // Escape with the popup closed clears the account filter and reloads everything
                // for all accounts.
                if (!this.lookUpEditAccount.IsPopupOpen)
                {
                    this.lookUpEditAccount.Text = null;
                    this.mUser_Expense_Select();
                    this.mUser_Expense_Summary_Select();
                }
            }
        }


        /// <summary>
        /// Sets the date range from the clicked image's Name. Both ToDay and Now set a one-day
        /// range of today. Next, Last and any other name first fill blank editors with today, then
        /// move the week that holds the start date by +1, -1 or 0 and use that week's start and end
        /// dates.
        /// </summary>
        private void button_Search_MoveWeek_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The shared App.appDateTimeNowInit is refreshed to the current time on every click
            // before it is used.
            App.appDateTimeNowInit = DateTime.Now;
            string flagWork = "";
            flagWork = ((System.Windows.Controls.Image)sender).Name.ToString();


       
            DayOfMoveWeekInfo dayMove;
            if (flagWork == "button_Search_MoveWeek_ToDay")
            {
                this.dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                this.dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();

            }
            else
            {
                if (flagWork == "button_Search_MoveWeek_Now")
                {
                    this.dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    this.dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.Text))
                    {
                        this.dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                        this.dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    }

                    if (string.IsNullOrWhiteSpace(this.dateEdit_Search_END_IN_DATE.Text))
                    {
                        this.dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    }
                }



                if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.DateTime.ToShortDateString()))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }



                switch (flagWork)
                {
                    case "button_Search_MoveWeek_Next":
                        // The start date goes in as yyyyMMdd; the offset is 1 for the next week,
                        // -1 for the previous one and 0 for the week containing the start date.
                        dayMove = new DayOfMoveWeekInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 1, true);
                        break;

                    case "button_Search_MoveWeek_Last":
                        dayMove = new DayOfMoveWeekInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), -1, true);
                        break;

                    default:
                        dayMove = new DayOfMoveWeekInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 0, true);
                        break;
                }

                // The week helper returns dates joined with "-", which are assigned to the editors
                // as text.
                this.dateEdit_Search_Start_IN_DATE.EditValue = dayMove.getWeekStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = dayMove.getWeekEndDate("-");


            }

            // Both queries run after any range change, including the ToDay and Now cases.
            this.mUser_Expense_Select();
            this.mUser_Expense_Summary_Select();
        }
      

        /// <summary>
        /// Like the week handler, but with month steps: Now sets the current month's first and last
        /// day; other names fill blank editors with today, then move from the start date's year and
        /// month by +1, -1 or 0.
        /// </summary>
        private void button_Search_MoveMonth_MouseUp(object sender, MouseButtonEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;
            string flagWork = "";
            flagWork = ((System.Windows.Controls.Image)sender).Name.ToString();
            MonthOfMoveMonthInfo monthMove;
            if (flagWork == "button_Search_MoveMonth_Now")
            {
                monthMove = new MonthOfMoveMonthInfo(App.appDateTimeNowInit.Year, App.appDateTimeNowInit.Month, 0, true);

                this.dateEdit_Search_Start_IN_DATE.EditValue = monthMove.getMonthStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = monthMove.getMonthEndDate("-");
            }
            else
            {
                // If either editor is blank, both are set to today, so the month move then starts
                // from the current month.
                if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.Text) ||
                    string.IsNullOrWhiteSpace(this.dateEdit_Search_END_IN_DATE.Text))
                {
                    this.dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    this.dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }


                if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.DateTime.ToShortDateString()))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }


                switch (flagWork)
                {
                    case "button_Search_MoveMonth_Next":
                        // Only the start editor's year and month are used; the end editor's value
                        // is ignored and replaced below.
                        monthMove = new MonthOfMoveMonthInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.Year, this.dateEdit_Search_Start_IN_DATE.DateTime.Month, 1, true);
                        break;

                    case "button_Search_MoveMonth_Last":
                        monthMove = new MonthOfMoveMonthInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.Year, this.dateEdit_Search_Start_IN_DATE.DateTime.Month, -1, true);
                        break;

                    default:
                        monthMove = new MonthOfMoveMonthInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.Year, this.dateEdit_Search_Start_IN_DATE.DateTime.Month, 0, true);
                        break;
                }


                this.dateEdit_Search_Start_IN_DATE.EditValue = monthMove.getMonthStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = monthMove.getMonthEndDate("-");

            }

            this.mUser_Expense_Select();
            this.mUser_Expense_Summary_Select();
        }

        /// <summary>
        /// Same pattern for whole years: Now gives the current year's first and last dates; other
        /// names move the start date's year by +1, -1 or 0.
        /// </summary>
        private void button_Search_MoveYear_MouseUp(object sender, MouseButtonEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;
            string flagWork = "";
            flagWork = ((System.Windows.Controls.Image)sender).Name.ToString();
            YearOfMoveYearInfo yearMove;
            if (flagWork == "button_Search_MoveYear_Now")
            {
                yearMove = new YearOfMoveYearInfo(App.appDateTimeNowInit.Year, 0);

                this.dateEdit_Search_Start_IN_DATE.EditValue = yearMove.getYearStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = yearMove.getYearEndDate("-");
            }
            else
            {
                // If either editor is blank, both become today first, so the year step starts from
                // the current year.
                if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.Text) ||
                    string.IsNullOrWhiteSpace(this.dateEdit_Search_END_IN_DATE.Text))
                {
                    this.dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    this.dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }


                if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.DateTime.ToShortDateString()))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                switch (flagWork)
                {
                    case "button_Search_MoveYear_Next":
                        yearMove = new YearOfMoveYearInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.Year, 1);
                        break;

                    case "button_Search_MoveYear_Last":
                        yearMove = new YearOfMoveYearInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.Year, -1);
                        break;

                    default:
                        yearMove = new YearOfMoveYearInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.Year, 0);
                        break;
                }

                this.dateEdit_Search_Start_IN_DATE.EditValue = yearMove.getYearStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = yearMove.getYearEndDate("-");

            }

            this.mUser_Expense_Select();
            this.mUser_Expense_Summary_Select();
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes this page through the shared layout helper, using the OpenPaymentStatistic
            // entry.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenPaymentStatistic);
        }

        /// <summary>
        /// Switches to the finance statistic page through the shared layout helper.
        /// </summary>
        private void button_Move_FinanceStatistic(object sender, RoutedEventArgs e)
        {
            CommUtility.fMoveDxPage(OpenLayoutContent.OpenFinanceStatistic);
        }
        private void button_Default_ExcelOut_Click(object sender, RoutedEventArgs e)
        {
            // The items source is cast to DataView, which holds because fUserInitData binds
            // dtIExpense.DefaultView.
            if (this.ExpenseList_GridControl.ItemsSource == null ||
              ((DataView)this.ExpenseList_GridControl.ItemsSource).Count == 0)
            {
                MessageBox.Show("출력할 데이터가 없습니다.", "");
                return;
            }

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            // The suggested file name adds the current short date to "payment_", with ".xls" as
            // the default extension.
            dlg.FileName = "payment_" + DateTime.Now.ToShortDateString();
            dlg.DefaultExt = ".xls";
            Nullable<bool> result = dlg.ShowDialog();
            string strFilePath = @"C:\save001";
            // Exports only when the user confirms the dialog; cancelling writes nothing.
            if (result == true)
            {
                strFilePath = dlg.FileName;

                // Exports the table view as shown, with TextExportMode.Value so cells are written
                // as values rather than as display text.
                this.ExpenseList_TableView.ExportToXls(strFilePath, new DevExpress.XtraPrinting.XlsExportOptions(DevExpress.XtraPrinting.TextExportMode.Value));
            }
        }



        /// <summary>
        /// Reloads both queries on a selection change, except for the first change after
        /// construction, which is ignored through isChangeReSelect_InDate.
        /// </summary>
        private void comboBoxEdit_Search_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (!this.isChangeReSelect_InDate)
            {
                this.isChangeReSelect_InDate = true;
                return;
            }

            this.mUser_Expense_Select();
            this.mUser_Expense_Summary_Select();
        }


    



      
   

    

        /// <summary>
        /// Clears only the account filter text; the list is not reloaded until the next search.
        /// </summary>
        private void buttonInfo_Clear_AccountEdit_Click(object sender, RoutedEventArgs e)
        {
            this.lookUpEditAccount.Text = null;
        }

        /// <summary>
        /// Clears the account filter and reloads both queries at once, so all accounts are shown.
        /// </summary>
        private void button_DefaultTop_Christ_ReSelect_Click(object sender, RoutedEventArgs e)
        {
            this.lookUpEditAccount.Text = null;
            this.mUser_Expense_Select();
            this.mUser_Expense_Summary_Select();
        }

        /// <summary>
        /// After deleting, only the summary is reloaded; the grid already had the deleted rows
        /// removed locally by mUser_Import_Delete.
        /// </summary>
        private void button_Expense_Delete_Click(object sender, RoutedEventArgs e)
        {
            this.mUser_Import_Delete();
            this.mUser_Expense_Summary_Select();
        }




        /// <summary>
        /// Runs the full data setup again: clears the tables, reloads the account codes, resets the
        /// range to today and runs both queries.
        /// </summary>
        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            this.fUserInitData();
        }


    }
}
