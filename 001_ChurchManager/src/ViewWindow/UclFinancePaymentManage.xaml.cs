/*
 * Manages one day's expense entries in a WPF user control. It loads the selected date's
 * FINANCE_EXPENSE rows into a DevExpress grid, adds a row from the input editors, saves in-place
 * cell edits and deletes checked rows, sending each change through App.dbCmdHelper. The date
 * editor and the date navigator are kept in step through the isChangeReSelect_InDate flag, and a
 * date change reloads the grid and the per-account summary list. Two totals are shown:
 * textBlock_Amout_Search is summed from the grid rows, and textBlock_Amout_total from the summary
 * table for the same day. fUserInitData fixes the startup order, and the refresh button runs it
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using ChurchManager.Library;


namespace ChurchManager.ViewWindow
{
    public partial class UclFinancePaymentManage : UserControl
    {
        DsBRANOVAN dsBranovan_Code;
        /// <summary>
        /// mUser_Expense_Select passes this whole data set to the database helper, while the grid
        /// binds to its FINANCE_EXPENSE table through dtIExpense, so both must come from this same
        /// instance.
        /// </summary>
        DsBRANOVAN dsBranovan_Expense;
        DataTable dtIExpense;
        DataTable dtChrist;
        /// <summary>
        /// The row under grid focus, set by ExpenseList_TableView_FocusedRowHandleChanged and null
        /// when no row is focused; the cell-edit, update and checkbox-toggle code all act on this
        /// row.
        /// </summary>
        DataRow drCurrentExpense;
        bool isGridAllChecked;
        /// <summary>
        /// One-shot guard between dateEdit_IN_DATE and dateNavigator_AttendDay. While it is false,
        /// the next change handler of either control only sets it back to true and returns, so a
        /// date pushed into the other control by code does not start a second reload.
        /// </summary>
        bool isChangeReSelect_InDate;
        ChurchManager.Library.DsChartControl dxr;
        DataTable dt2DChart;
        /// <summary>
        /// Shared by the input lookup and the grid's account column.
        /// ExpenseList_TableView_CellValueChanged searches it to turn an edited CD_SEQ back into
        /// its code row.
        /// </summary>
        DataView dvCode_Account_LookUp;

        public UclFinancePaymentManage()
        {
            InitializeComponent();

            // The mask is set before textEdit_AMOUNT gets its start value, which is
            // App._CurrencyPoint parsed as a decimal; decimal.Parse throws here if that text is
            // not a number.
            TextEditSettings_FI_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEdit_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEdit_AMOUNT.EditValue = decimal.Parse(App._CurrencyPoint);

            fUserInitControl();
        }

        /// <summary>
        /// Builds the data sets and binds the table fields before calling fUserInitData, which
        /// clears dtChrist and dtIExpense and would fail on null fields if run first.
        /// </summary>
        private void fUserInitControl()
        {
            isGridAllChecked = false;

            dsBranovan_Code = new DsBRANOVAN();
            dsBranovan_Expense = new DsBRANOVAN();

            dxr = new Library.DsChartControl();
            // Although it comes from the chart data set, mUser_Expense_Summary_Select refills this
            // table with the selected day's per-account sums.
            dt2DChart = dxr.Tables["FinanceExpose_OrganOfYear"];

            dtChrist = dsBranovan_Expense.Tables["CHRIST_MEMBER"];
            dtIExpense = dsBranovan_Expense.Tables["FINANCE_EXPENSE"];

            fUserInitData();
        }

        private void fUserInitData()
        {
            // Both tables are cleared so a refresh starts from empty rows before the grid is
            // rebound.
            dtChrist.Clear();
            dtIExpense.Clear();

            ExpenseList_GridControl.ItemsSource = dtIExpense.DefaultView;  
            
            //드롭다운 코드 초기화
            mUser_Collection_Init();
            
            //지출입력 UI 초기화
            mUser_Expense_InputData_Init();

            //DATE-NOW INIT
            App.appDateTimeNowInit = DateTime.Now;

            // The editor is set with the flag false, so its change handler, if raised, only
            // re-arms the flag and returns.
            isChangeReSelect_InDate = false;
            dateEdit_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
            // The flag is cleared again so the navigator's change handler also swallows this
            // code-driven change instead of reloading.
            isChangeReSelect_InDate = false;
            dateNavigator_AttendDay.FocusedDate = App.appDateTimeNowInit;

            // From here on, user date changes reach the reload path; the day is then loaded once
            // explicitly below.
            isChangeReSelect_InDate = true;

            //지출입력 데이터 검색
            mUser_Expense_Select();
            mUser_Expense_Summary_Select();

            //지출입력 리스트 그리드 마지막 행 이동
            if (((DataView)ExpenseList_GridControl.ItemsSource).Count > 0 )
            {
                ExpenseList_TableView.MoveLastRow();
            }

            lookUpEditAccount.Focus(); ;
        }
        /// <summary>
        /// Fills a fresh CHRIST_CODE table with the tree select and feeds one view to both the
        /// input lookup and the grid column. Grid rows therefore resolve account text against the
        /// same list used to add them. On failure a message is shown and the lookup stays unbound.
        /// </summary>
        private void mUser_Collection_Init()
        {
            try
            {
                DataTable dt_FD_ACCOUNT = new ChurchManager.Library.DsBRANOVAN().Tables["CHRIST_CODE"];

                App.dbCmdHelper.mChristCode_TreeSelect(dt_FD_ACCOUNT, false, true, false, 20);

                dvCode_Account_LookUp = dt_FD_ACCOUNT.DefaultView;
                lookUpEditAccount.ItemsSource = dvCode_Account_LookUp;

                // Index and text are both cleared so no account is preselected;
                // mUser_Expense_Insert rejects a row while SelectedIndex is below zero.
                lookUpEditAccount.SelectedIndex = -1;
                lookUpEditAccount.Text = null;

                gridColumn_lookUpEditAccount.ItemsSource = dvCode_Account_LookUp;
            }
            catch (Exception ex)
            {
                MessageBox.Show("코드 초기화에 실패하였습니다. 다시 시도하여 주세요 \n" + ex.Message,
                    "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Full reset used at startup: the account is cleared along with amount and comment, and
        /// focus goes to the date.
        /// </summary>
        private void mUser_Expense_InputData_Init()
        {
            lookUpEditAccount.SelectedIndex = -1;
            lookUpEditAccount.Text = null;
            textEdit_AMOUNT.EditValue = decimal.Parse(App._CurrencyPoint);
            textBox_FO_COMMENT.Text = "";

            dateEdit_IN_DATE.Focus();
        }
        /// <summary>
        /// Reset between entries: amount and comment are cleared, but the account and date stay and
        /// focus goes to the account, so several expenses can be entered for one day in a row.
        /// </summary>
        private void mUser_Expense_InputData_After()
        {
            textEdit_AMOUNT.EditValue = decimal.Parse(App._CurrencyPoint);
            textBox_FO_COMMENT.Text = "";

            lookUpEditAccount.Focus();
        }
        /// <summary>
        /// Start and end are both set to the selected date, so the summary covers a one-day period.
        /// dt2DChart is cleared first, so a failed load leaves the list empty. decimal.Parse throws
        /// on a non-numeric sum; the catch then shows a message and leaves textBlock_Amout_total
        /// unchanged.
        /// </summary>
        private void mUser_Expense_Summary_Select()
        {
            //검색 시작일
            string dtStartDate = dateEdit_IN_DATE.DateTime.ToString("yyyy-MM-dd");
            DateTime StartDate;
            DateTime EndDate;       

            try
            {
                dt2DChart.Clear();
                //검색 시작일
                StartDate = dateEdit_IN_DATE.DateTime;
                EndDate = dateEdit_IN_DATE.DateTime;

                App.dbCmdHelper.mFinance_Expense_Summary_PeriodDate(dt2DChart, StartDate, EndDate);

                listBox_AccoutSummary.ItemsSource = dt2DChart.DefaultView;

                decimal ck = 0.00m;

                // Example: rows with sums 30000, DBNull and 12000 give a total of 42000, because
                // the DBNull row is skipped.
                foreach (DataRowView rv in dt2DChart.DefaultView)
                {
                    // These checks are joined with &&, so rows with an empty or DBNull sum are
                    // skipped and only filled values are parsed.
                    if (rv["TOT_AMOUNT_SUM"] != null && rv["TOT_AMOUNT_SUM"] != DBNull.Value &&
                        !string.IsNullOrWhiteSpace(rv["TOT_AMOUNT_SUM"].ToString()))
                    {
                        ck += decimal.Parse(rv["TOT_AMOUNT_SUM"].ToString());
                    }
                }

                textBlock_Amout_total.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(ck);
            }
            catch (Exception ex)
            {
                MessageBox.Show("통계 자료 불로오기가 실패하였습니다. 확인후 다시 시도하여 주세요\n\n" + ex.Message,
                    "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            }    
        }
        /// <summary>
        /// Recomputes the search total from the rows now in dtIExpense's default view. It uses
        /// TryParse, so null, DBNull and unparsable amounts add nothing. Example: 10000, DBNull and
        /// 5000 give 15000. Insert, update, delete and select all call it after changing the table.
        /// </summary>
        private void mUser_ReSummary()
        {
            decimal ck = 0.00m;

            decimal tmp_decm;

            foreach (DataRowView rv in dtIExpense.DefaultView)
            {
                tmp_decm = 0.00m;
                if (rv["FO_AMOUNT"] != null && rv["FO_AMOUNT"] != DBNull.Value)
                {
                    if (decimal.TryParse(rv["FO_AMOUNT"].ToString(), out tmp_decm))
                    {
                        ck += tmp_decm;
                    }
                }
            }

            textBlock_Amout_Search.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(ck);
        }
        /// <summary>
        /// Reloads the day's expenses into dsBranovan_Expense. It only runs when the date editor has
        /// text; otherwise it warns and focuses the date.
        /// </summary>
        private void mUser_Expense_Select()
        {
            if (dateEdit_IN_DATE.Text.Trim() == "")
            {
                MessageBox.Show("입력일자는 반드시 입력하셔야 합니다.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                dateEdit_IN_DATE.Focus();
                return;
            }

            // The only parameter is the date formatted as yyyy-MM-dd; the time part of the editor
            // value is dropped.
            ArrayList parms = new ArrayList() { };

            //검색 일자 
            parms.Add(dateEdit_IN_DATE.DateTime.ToString("yyyy-MM-dd"));

            try
            {
                // The table is cleared before loading so the previous date's rows do not stay, and
                // the search total is reset first, so a failed load shows that reset value.
                dtIExpense.Clear();
                textBlock_Amout_Search.Text = App._CurrencyPoint.ToString();
                App.dbCmdHelper.mFinance_Expense_Select(dsBranovan_Expense, false, null, null, null, parms, null, null, null, null, null, null, null, null);

                mUser_ReSummary();

            }
            catch (Exception ex)
            {
                MessageBox.Show("일반 지출 내역 불러오기가 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + ex.Message,
                    "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Checks the date, the account and the amount (blank, then zero) and stops at the first
        /// failure with a warning and focus on that editor. It then builds a row, sends it to the
        /// helper, and adds it to the grid only when the helper returns. Returns true only when the
        /// row was added.
        /// </summary>
        private bool mUser_Expense_Insert()
        {
            #region 필수 입력 항목 확인
            //지출일
            if (string.IsNullOrWhiteSpace(dateEdit_IN_DATE.Text))
            {
                MessageBox.Show("지출일자를 선택하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                dateEdit_IN_DATE.Focus();
                return false;
            }
            //지출계정
            if (lookUpEditAccount.Text == null || string.IsNullOrWhiteSpace(lookUpEditAccount.Text.ToString()) ||
                lookUpEditAccount.SelectedIndex < 0)
            {
                MessageBox.Show("지출계정을 선택하여 주세요", "[계정선택]", MessageBoxButton.OK, MessageBoxImage.Warning);
                lookUpEditAccount.Focus();
                return false;
            }

            //금액
            if (textEdit_AMOUNT.EditValue == null || string.IsNullOrWhiteSpace(textEdit_AMOUNT.EditValue.ToString()))
            {
                MessageBox.Show("금액을 입력하여 주세요");
                textEdit_AMOUNT.Focus();
                return false;
            }

            if ((decimal)textEdit_AMOUNT.EditValue == 0m)
            {
                MessageBox.Show("금액을 입력하여 주세요.");
                textEdit_AMOUNT.Focus();
                return false;
            }
            #endregion

            // FO_SEQ starts as DBNull and is filled from the helper's return value after the
            // insert.
            DataRow newRow = dtIExpense.NewRow();
            newRow["FO_SEQ"] = DBNull.Value;

            newRow["FO_OUT_DATE"] = dateEdit_IN_DATE.DateTime; //지출일
         
            newRow["FO_REG_ADM_SEQ"] = 0; //등록자(인도자)
            if (textEdit_AMOUNT.EditValue == null || string.IsNullOrWhiteSpace(textEdit_AMOUNT.EditValue.ToString()))
            {
                newRow["FO_AMOUNT"] = 0.00m; //금액
            }
            else
            {
                newRow["FO_AMOUNT"] = (decimal)textEdit_AMOUNT.EditValue; //금액
            }

            newRow["FO_EXPENSE_TYPE"] = DBNull.Value; //종류
            newRow["FO_ORG_SEQ"] = DBNull.Value; //대상

            if (lookUpEditAccount.SelectedItem == null || lookUpEditAccount.Text == null ||
                string.IsNullOrWhiteSpace(lookUpEditAccount.Text.ToString()) || lookUpEditAccount.SelectedIndex < 0)
            {
                newRow["FO_ACCOUNT"] = DBNull.Value; //계정/항목
                newRow["EXT_FO_ACCOUNT_FULL_TEXT"] = DBNull.Value;
            }
            else
            {
                // The selected item is a DataRowView from dvCode_Account_LookUp; its CD_SEQ
                // becomes the account key and its EXT_CD_TEXT becomes the grid's display text,
                // with DBNull stored as empty text.
                DataRow drCurrent1 = ((DataRowView)lookUpEditAccount.SelectedItem).Row;

                newRow["FO_ACCOUNT"] = drCurrent1["CD_SEQ"]; //계정/항목

                string Ext_CD = "";

                if (drCurrent1["EXT_CD_TEXT"] != null && drCurrent1["EXT_CD_TEXT"] != DBNull.Value)
                {
                    Ext_CD = drCurrent1["EXT_CD_TEXT"].ToString();
                }

                newRow["EXT_FO_ACCOUNT_FULL_TEXT"] = Ext_CD;
            }

            // The comment is trimmed and single quotes are removed; if nothing remains, DBNull is
            // stored. Example: " ' " trims to "'", the quote is removed and DBNull is stored.
            if (string.IsNullOrEmpty(textBox_FO_COMMENT.Text.Trim().Replace("'", "")))
            {
                newRow["FO_COMMENT"] = DBNull.Value;
            }
            else
            {
                newRow["FO_COMMENT"] = textBox_FO_COMMENT.Text.Trim().Replace("'", "");
            }         

            newRow["FO_USED"] = true;
            newRow["FO_DEELTED"] = false;            

            try
            {
                long rowAffect = -1;

                rowAffect = App.dbCmdHelper.mFinance_Expensee_Insert(newRow);

                // Whatever the insert helper returns is kept as the new row's FO_SEQ, which delete
                // later sends back to the helper.
                newRow["FO_SEQ"] = rowAffect;
            }
            catch (Exception ex)
            {
                // On failure the row is dropped before being added to the table, so the grid and
                // totals stay as they were.
                newRow.CancelEdit();
                newRow = null;
                MessageBox.Show("입력이 실패하였습니다. 잠시후 다시 시도하여 주세요[E7001]\n" + ex.Message);
                return false;
            }

            // The row joins the table only after the helper call has returned without an
            // exception.
            dtIExpense.Rows.Add(newRow);

            mUser_ReSummary();

            return true;
        }
        /// <summary>
        /// Saves the row's FO_MOD_TIMESTAMP and FO_MOD_ADM_SEQ, stamps new values and sends the row
        /// to the helper. On an exception or a negative result both fields are restored and the
        /// error is rethrown for the caller to roll back the edited cell.
        /// </summary>
        private void mUser_Import_Update()
        {
            object oldMoidTime = drCurrentExpense["FO_MOD_TIMESTAMP"];
            object oleMddAdmSeq = drCurrentExpense["FO_MOD_ADM_SEQ"];

            long rowAffect = -1;

            try
            {
                drCurrentExpense["FO_MOD_TIMESTAMP"] = DateTime.Now;
                drCurrentExpense["FO_MOD_ADM_SEQ"] = 0;

                rowAffect = App.dbCmdHelper.mFinance_Expenset_Update(drCurrentExpense);

                // The search total is recomputed before the result is checked, so it already
                // reflects the edit even when the helper returns a negative value.
                mUser_ReSummary();

                if (rowAffect < 0)
                {
                    throw new Exception("헌금 데이터를 수정하지 못하였습니다. [NE001]");
                }
            }
            catch (Exception ex)
            {
                drCurrentExpense["FO_MOD_TIMESTAMP"] = oldMoidTime;
                drCurrentExpense["FO_MOD_ADM_SEQ"] = oleMddAdmSeq;

                throw new Exception(ex.Message, ex);
            }
        }
        /// <summary>
        /// A first pass only checks that some row is ticked, and the user must confirm with Yes. A
        /// second pass sends each ticked row's FO_SEQ to the helper and removes the row from the
        /// table only when the result is zero or more. Rows whose delete call returns a negative
        /// value stay in the grid.
        /// </summary>
        private void mUser_Import_Delete()
        {
            bool isGridCheck_Find = false;

            foreach (DataRowView rv in dtIExpense.DefaultView)
            {
                if (rv["FO_GRID_CHECKED"] != null && rv["FO_GRID_CHECKED"] != DBNull.Value && (bool)rv["FO_GRID_CHECKED"])
                {
                    isGridCheck_Find = true;
                    break;
                }
            }

            if (!isGridCheck_Find)
            {
                MessageBox.Show("삭대할 항목이 선택되지 않았습니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            MessageBoxResult mbr = MessageBox.Show("정말 삭제하시겠습니까? 삭제된 데이터는 복구 하실수 없습니다.", "삭제", MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (mbr != MessageBoxResult.Yes)
            {
                return;
            }

            int p = -1;
            try
            {
                foreach (DataRowView rv in dtIExpense.DefaultView)
                {
                    if (rv["FO_GRID_CHECKED"] != null && rv["FO_GRID_CHECKED"] != DBNull.Value && (bool)rv["FO_GRID_CHECKED"])
                    {
                        p = -1;
                        p = App.dbCmdHelper.mFinance_Expense_Delete(rv["FO_SEQ"].ToString().Trim().Replace("'", ""), true);

                        if (p > -1)
                        {
                            dtIExpense.Rows.Remove(rv.Row);
                        }
                    }
                }

                mUser_ReSummary();
            }
            catch (Exception ex)
            {
                MessageBox.Show("일반지출에 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + ex.Message,
                    "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
       
        /// <summary>
        /// One shared flag is flipped and written to every row, so one click ticks all rows and the
        /// next unticks all, whatever the rows held before.
        /// </summary>
        private void button_GridList_AllCheck_Click(object sender, RoutedEventArgs e)
        {
            if (isGridAllChecked)
            {
                isGridAllChecked = false;
            }
            else
            {
                isGridAllChecked = true;
            }

            foreach (DataRowView rv in dtIExpense.DefaultView)
            {
                rv.Row["FO_GRID_CHECKED"] = isGridAllChecked;
            }
        }
       
        /// <summary>
        /// Keeps drCurrentExpense and the delete button in step with the focused row; with no
        /// focused row the button is disabled.
        /// </summary>
        private void ExpenseList_TableView_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            if (ExpenseList_GridControl.GetFocusedRow() == null)
            {
                drCurrentExpense = null;
                button_Expense_Delete.IsEnabled = false;
            }
            else
            {
                drCurrentExpense = ((DataRowView)ExpenseList_GridControl.GetFocusedRow()).Row;
                button_Expense_Delete.IsEnabled = true;
            }
        }
        /// <summary>
        /// A blank amount puts the old value back and returns without saving. For the account
        /// column, e.Value is matched as text against each CD_SEQ in the lookup view. With no match
        /// the old display text is put back; with a match, the old FO_ACCOUNT is saved in
        /// SeqCompare and the new key and text are written. Other columns go straight to the update
        /// and summary reload.
        /// </summary>
        private void ExpenseList_TableView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            object SeqCompare = null;

            try
            {
                if (e.Column.Name == "gridColumn_AMOUNT")
                {
                    if (e.Value == null || e.Value == DBNull.Value || string.IsNullOrWhiteSpace(e.Value.ToString()))
                    {
                        MessageBox.Show("금액을 입력하여 주세요");
                        drCurrentExpense["FO_AMOUNT"] = e.OldValue;
                        return;
                    }
                }
                else if (e.Column.Name == "gridColumn_ACCOUNT")
                {
                    //루업[Account], 행[AccountSeq]
                    DataRow drCode = null;

                    foreach (DataRowView rv in dvCode_Account_LookUp)
                    {
                        if (rv["CD_SEQ"] != null && rv["CD_SEQ"] != DBNull.Value && !string.IsNullOrWhiteSpace(rv["CD_SEQ"].ToString()))
                        {
                            if (e.Value.ToString() == rv["CD_SEQ"].ToString())
                            {
                                drCode = rv.Row;
                                break;
                            }
                        }
                    }

                    if (drCode == null)
                    {
                        drCurrentExpense["EXT_FO_ACCOUNT_FULL_TEXT"] = e.OldValue;
                        return;
                    }

                    #region FO_ACCOUNT
                    //fo_seq+row +cellupdate event로 인하여 부득히 이전 seq compare값 처리
                    SeqCompare = drCurrentExpense["FO_ACCOUNT"];

                    drCurrentExpense["FO_ACCOUNT"] = drCode["CD_SEQ"];
                    drCurrentExpense["EXT_FO_ACCOUNT_FULL_TEXT"] = drCode["EXT_CD_TEXT"];
                    #endregion
                }

                mUser_Import_Update();

                mUser_Expense_Summary_Select();

            }
            catch (Exception ex)
            {
                // After CancelEdit, the column name chooses which field gets its old value back;
                // the account case also restores the key saved in SeqCompare, and column names not
                // listed restore nothing.
                drCurrentExpense.CancelEdit();

                switch (e.Column.Name)
                {
                    case "grdColumn_OUT_DATE":
                        drCurrentExpense["FO_OUT_DATE"] = e.OldValue;
                        break;

                    case "gridColumn_ACCOUNT":
                        drCurrentExpense["FO_ACCOUNT"] = SeqCompare;
                        drCurrentExpense["EXT_FO_ACCOUNT_FULL_TEXT"] = e.OldValue;
                        break;

                    case "grdColumn_ORG":
                        drCurrentExpense["FO_ORG_SEQ"] = e.OldValue;
                        break;

                    case "gridColumn_AMOUNT":
                        drCurrentExpense["FO_AMOUNT"] = e.OldValue;
                        break;

                    case "gridColumn_COMMENT":
                        drCurrentExpense["FO_COMMENT"] = e.OldValue;
                        break;
                }

                MessageBox.Show("수정이 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + ex.Message,
                    "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Toggles FO_GRID_CHECKED when the mouse is released over the check column on a valid row.
        /// It changes drCurrentExpense, the focused row, and not the row under rowHandle. A null,
        /// DBNull or blank value is set to false rather than toggled.
        /// </summary>
        private void ExpenseList_TableView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TableView view = (TableView)sender;

            int rowHandle = view.GetRowHandleByMouseEventArgs(e);
            ColumnBase column = view.GetColumnByMouseEventArgs(e);

            if (column != null && column.Name == "grdColumn_Checked" && rowHandle != DevExpress.Xpf.Grid.DataControlBase.InvalidRowHandle && drCurrentExpense != null)
            {
                if (drCurrentExpense["FO_GRID_CHECKED"] != null && drCurrentExpense["FO_GRID_CHECKED"] != DBNull.Value && !string.IsNullOrWhiteSpace(drCurrentExpense["FO_GRID_CHECKED"].ToString()))
                {
                    if ((bool)drCurrentExpense["FO_GRID_CHECKED"])
                    {
                        drCurrentExpense["FO_GRID_CHECKED"] = false;
                    }
                    else
                    {
                        drCurrentExpense["FO_GRID_CHECKED"] = true;
                    }

                }
                else
                {
                    drCurrentExpense["FO_GRID_CHECKED"] = false;

                }
            }
        }

        /// <summary>
        /// Clears amount and comment, then reloads the grid and the day summary for the date now in
        /// the editor.
        /// </summary>
        private void button_Search_Expense_List_Click(object sender, RoutedEventArgs e)
        {
            mUser_Expense_InputData_After();
            mUser_Expense_Select();

            mUser_Expense_Summary_Select();

        }

        private void button_Expense_Insert_Click(object sender, RoutedEventArgs e)
        {
            if (mUser_Expense_Insert())
            {
                mUser_Expense_InputData_After();
                ExpenseList_TableView.MoveLastRow();

                lookUpEditAccount.Focus();
            }

            //통계준비
            mUser_Expense_Summary_Select();
        }

        private void button_Expense_ReWrite_Click(object sender, RoutedEventArgs e)
        {
            mUser_Expense_InputData_After();
        }
        private void button_Expense_Delete_Click(object sender, RoutedEventArgs e)
        {
            mUser_Import_Delete();

            mUser_Expense_Summary_Select();
        }
       
        /// <summary>
        /// Unlike dateEdit_IN_DATE_EditValueChanged, this handler checks no flag and reloads the
        /// grid without the summary.
        /// </summary>
        private void DateEdit_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            mUser_Expense_InputData_After();
            mUser_Expense_Select();
        }

        private void button_Move_PaymentList(object sender, RoutedEventArgs e)
        {
            CommUtility.fMoveDxPage(OpenLayoutContent.OpenPaymentStatistic);
        }

        /// <summary>
        /// The sender image's Name picks the amount to add; any other name adds nothing. A blank
        /// editor counts as zero. If the result reaches the cap the editor is left unchanged:
        /// 999,999,999,500,000 plus 1,000,000 gives 1,000,000,000,500,000, which is at least the
        /// cap and is ignored.
        /// </summary>
        private void button_add_Amount(object sender, MouseButtonEventArgs e)
        {
            if (textEdit_AMOUNT.EditValue == null || string.IsNullOrWhiteSpace(textEdit_AMOUNT.EditValue.ToString()))
            {
                textEdit_AMOUNT.EditValue = 0.00m;
            }

            decimal ck = (decimal)textEdit_AMOUNT.EditValue;

            switch (((Image)sender).Name)
            {
                case "button_Add_Amount_100t":
                    ck += 1000000.00m;
                    break;

                case "button_Add_Amount_50t":
                    ck += 500000.00m;
                    break;

                case "button_Add_Amount_10t":
                    ck += 100000.00m;
                    break;

                case "button_Add_Amount_5t":
                    ck += 50000.00m;
                    break;

                case "button_Add_Amount_3t":
                    ck += 30000.00m;
                    break;

                case "button_Add_Amount_1t":
                    ck += 10000.00m;
                    break;

                case "button_Add_Amount_5s":
                    ck += 5000.00m;
                    break;

                case "button_Add_Amount_1s":
                    ck += 1000.00m;
                    break;
            }

            //입력가능한 금액제한 1,000,000,000,000,000[1000조]
            decimal maxAmount = 1000000000000000.00m;
            if (ck >= maxAmount)
                return; //입력가능금액 이상

            textEdit_AMOUNT.EditValue = ck;
        }

        private void button_Clear_Amount_MouseUp(object sender, MouseButtonEventArgs e)
        {
            textEdit_AMOUNT.EditValue = decimal.Parse(App._CurrencyPoint.ToString().Trim());
        }

        private void dateNavigator_AttendDay_SelectedDatesChanged(object sender, EventArgs e)
        {
            // Consumes a change made by code in the date editor's handler and re-arms the guard.
            if (!isChangeReSelect_InDate)
            {
                isChangeReSelect_InDate = true;
                return;
            }

            // The flag is cleared before the editor is set, so the editor's own handler swallows
            // this change and the load runs only once, here.
            isChangeReSelect_InDate = false;
            dateEdit_IN_DATE.DateTime = dateNavigator_AttendDay.FocusedDate;

            mUser_Expense_Select();

            mUser_Expense_Summary_Select();
        }
        /// <summary>
        /// Mirror of the navigator handler: a swallowed change only re-arms the guard; otherwise
        /// the flag is cleared before the navigator is moved, then input is reset and the grid and
        /// summary reload.
        /// </summary>
        private void dateEdit_IN_DATE_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (!isChangeReSelect_InDate)
            {
                isChangeReSelect_InDate = true;
                return;
            }
          
            isChangeReSelect_InDate = false;
            dateNavigator_AttendDay.FocusedDate = dateEdit_IN_DATE.DateTime;

            //지출 입력 초기화
            mUser_Expense_InputData_After();

            //지출 그리드 조회
            mUser_Expense_Select();

            //지출 통계 표시
            mUser_Expense_Summary_Select();
        }

        private void button_DateSelect_Today_Click(object sender, RoutedEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;

            // The flag is armed so the editor's change handler runs the full reload for today.
            isChangeReSelect_InDate = true;
            dateEdit_IN_DATE.DateTime = App.appDateTimeNowInit;
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenFinanceExpendManage);
        }

        private void lookUpEditAccount_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape clears the account only while its popup is closed, so the first Escape can
            // close the popup without losing the selection.
            if(e.Key == Key.Escape && !lookUpEditAccount.IsPopupOpen)
            {
                lookUpEditAccount.EditValue = null;
            }
        }

        private void Image_Setting_MouseUp(object sender, MouseButtonEventArgs e)
        {
            CommUtility.fMoveDxPage(OpenLayoutContent.OpenFinanceSetup);
        }

        private void buttonInfo_Clear_AccountEdit_Click(object sender, RoutedEventArgs e)
        {
            lookUpEditAccount.Text = null;
        }

        /// <summary>
        /// Reruns the whole startup sequence: tables are cleared, the account list is reloaded, the
        /// input is fully reset and the date returns to now.
        /// </summary>
        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            fUserInitData();
        }
    }
}
