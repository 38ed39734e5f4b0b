/*
 * A WPF user control lists income import records for a chosen date range and optional account, and
 * also shows per-account totals for the same range. The constructor builds one DsBRANOVAN dataset
 * and a chart dataset, loads the account codes, sets the search dates to today and binds the grid
 * before the first query. Almost every search trigger runs mUser_Import_Select and then
 * mUser_Summary_Select, in that order, so the list total and the account summary cover the same
 * dates. Grid edits and checkbox toggles act on drCurrentImport, which the focus handler keeps in
 * step with the focused row. The isChangeReSelect_InDate flag lets code reset the account
 * selection without starting an extra query.
 */
namespace ChurchManager.ViewWindow
{
    using ChurchManager.Library;
    using DevExpress.XtraPrinting;
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// UclFinanceIncomeStatistic.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UclFinanceIncomeStatistic : UserControl
    {
        /// <summary>
        /// Holds the import, member and code tables; the same instance is also reached through
        /// dsBranovanCode.
        /// </summary>
        private DsBRANOVAN dsBranovan;
        private DsBRANOVAN dsBranovanCode;
        private DataTable dtImport;
        private DataTable dtChrist;
        private DataTable dtCode;
        private DataTable dtCodeDefine;
        /// <summary>
        /// The row behind the focused grid row, or null when no row has focus; the cell-edit,
        /// checkbox and update code all read and write it.
        /// </summary>
        private DataRow drCurrentImport;
        /// <summary>
        /// Flips on each click of the check-all button, so clicks alternate between checking and
        /// unchecking every row; it starts false, so the first click checks all.
        /// </summary>
        private bool isGridAllChecked;
        private DateTime dateTimeInitNow;
        /// <summary>
        /// When false, the selection-changed handler skips one query and sets the flag back to
        /// true; code clears it around programmatic resets of the account selection.
        /// </summary>
        private bool isChangeReSelect_InDate;
        private DsChartControl dxr;
        /// <summary>
        /// The FinanceIncome_AccountOfYear table from the chart dataset, refilled by
        /// mUser_Summary_Select and bound to the account summary list.
        /// </summary>
        private DataTable dt2DChart;
        /// <summary>
        /// The default view of the code table, shared by the account filter lookup and the grid's
        /// account column editor; the cell-edit handler searches it to resolve a chosen CD_SEQ.
        /// </summary>
        private DataView dvCode_Account_LookUp;

        public UclFinanceIncomeStatistic()
        {
            this.InitializeComponent();
            // The amount column gets its currency mask before any data is loaded, so the first
            // query already shows formatted amounts.
            this.TextEditSettings_FI_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            this.fUserInitControl();
        }

        private void fUserInitControl()
        {
            this.dateTimeInitNow = DateTime.Now;
            this.dxr = new DsChartControl();
            this.dt2DChart = this.dxr.Tables["FinanceIncome_AccountOfYear"];
            this.dsBranovan = new DsBRANOVAN();
            // Both fields point to one dataset instance, so the code tables and the import table
            // live in the same DsBRANOVAN.
            this.dsBranovanCode = this.dsBranovan;
            this.dtImport = this.dsBranovan.Tables["FINANCE_IMPORT"];
            this.dtChrist = this.dsBranovan.Tables["CHRIST_MEMBER"];
            this.dtCode = this.dsBranovanCode.Tables["CHRIST_CODE"];
            this.dtCodeDefine = this.dsBranovanCode.Tables["CHRIST_CODE_DEFINE"];
            this.fUserInitData();
        }

        private void fUserInitData()
        {
            // Refresh calls this method again, so the tables are cleared first to keep reloaded
            // rows from piling onto the old ones.
            this.dtCode.Clear();
            this.dtCodeDefine.Clear();
            this.dtChrist.Clear();
            this.mUser_Collection_Init();
            // Dates are set before the query below, because mUser_Import_Select reads them from
            // the date editors.
            this.mUser_Search_InputData_Init();
            // The grid is bound to the table's DefaultView, so later Clear and Rows.Remove calls
            // on dtImport show up without rebinding.
            this.finance_Income_GridControl.ItemsSource = this.dtImport.DefaultView;
            this.mUser_Import_Select();
            this.mUser_Summary_Select();
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenIncomStatistic);
        }

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            this.fUserInitData();
        }

        private void button_Default_ExcelOut_Click(object sender, RoutedEventArgs e)
        {
            // The source is cast to DataView because fUserInitData always binds the grid to
            // dtImport.DefaultView.
            if ((this.finance_Income_GridControl.ItemsSource == null) || (((DataView) this.finance_Income_GridControl.ItemsSource).Count == 0))
            {
                MessageBox.Show("출력할 데이터가 없습니다.", "");
            }
            else
            {
                SaveFileDialog dlg = new SaveFileDialog {
                    FileName = "income_" + DateTime.Now.ToShortDateString(),
                    DefaultExt = ".xls"
                };
                // The export runs only when the dialog returns true; a cancelled dialog writes
                // nothing.
                bool? result = dlg.ShowDialog();
                string fileName = @"C:\save001";
                if (result == true)
                {
                    fileName = dlg.FileName;
                    // TextExportMode.Value writes the underlying cell values rather than their
                    // displayed text.
                    this.finance_Income_TableView.ExportToXls(fileName, new XlsExportOptions { TextExportMode = TextExportMode.Value });
                }
            }
        }

        /// <summary>
        /// Drops the account filter and queries again by dates alone.
        /// </summary>
        private void button_DefaultTop_Christ_ReSelect_Click(object sender, RoutedEventArgs e)
        {
            this.lookUpEditAccount.Text = null;
            // The flag is cleared so a selection-changed event raised by the next line does not
            // start a query of its own; the query is run explicitly below.
            this.isChangeReSelect_InDate = false;
            this.lookUpEditAccount.SelectedIndex = -1;
            this.isChangeReSelect_InDate = true;
            this.mUser_Import_Select();
            this.mUser_Summary_Select();
        }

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
            // Only rows visible through the DefaultView are changed, and the value is written to
            // the underlying row.
            foreach (DataRowView view in this.dtImport.DefaultView)
            {
                view.Row["FI_GRID_CHECKED"] = this.isGridAllChecked;
            }
        }

        private void button_Import_Delete_Click(object sender, RoutedEventArgs e)
        {
            this.mUser_Import_Delete();
        }

        private void button_Move_FinanceStatistic(object sender, RoutedEventArgs e)
        {
            CommUtility.fMoveDxPage(OpenLayoutContent.OpenFinanceStatistic);
        }

        private void button_Search_Import_List_Click(object sender, RoutedEventArgs e)
        {
            this.mUser_Import_Select();
            this.mUser_Summary_Select();
        }

        private void textEdit_Search_VERIFICATION_CM_NAME_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.mUser_Import_Select();
                this.mUser_Summary_Select();
            }
        }

        /// <summary>
        /// The clicked Image's Name picks the action. "Now" jumps to the current month. Any other
        /// name fills blank dates with today, then builds the month from the start date's year and
        /// month with an offset of 1 for Next, -1 for Last and 0 otherwise. App.appDateTimeNowInit
        /// is shared application state and is refreshed on every click.
        /// </summary>
        private void button_Search_MoveMonth_MouseUp(object sender, MouseButtonEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;
            string str = ((Image) sender).Name.ToString();
            MonthOfMoveMonthInfo info;
            if (str == "button_Search_MoveMonth_Now")
            {
                info = new MonthOfMoveMonthInfo(App.appDateTimeNowInit.Year, App.appDateTimeNowInit.Month, 0, true);
                // Start and end come from the helper's month bounds, formatted with "-" as the
                // separator, and replace both editors' values.
                this.dateEdit_Search_Start_IN_DATE.EditValue = info.getMonthStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = info.getMonthEndDate("-");
            }
            else
            {
                if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.Text) || string.IsNullOrWhiteSpace(this.dateEdit_Search_END_IN_DATE.Text))
                {
                    this.dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    this.dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }
                if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.DateTime.ToShortDateString()))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                switch (str)
                {
                    case "button_Search_MoveMonth_Next":
                        info = new MonthOfMoveMonthInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.Year, this.dateEdit_Search_Start_IN_DATE.DateTime.Month, 1, true);
                        break;

                    case "button_Search_MoveMonth_Last":
                        info = new MonthOfMoveMonthInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.Year, this.dateEdit_Search_Start_IN_DATE.DateTime.Month, -1, true);
                        break;

                    default:
                        info = new MonthOfMoveMonthInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.Year, this.dateEdit_Search_Start_IN_DATE.DateTime.Month, 0, true);
                        break;
                }
                this.dateEdit_Search_Start_IN_DATE.EditValue = info.getMonthStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = info.getMonthEndDate("-");
            }
            this.mUser_Import_Select();
            this.mUser_Summary_Select();
        }

        /// <summary>
        /// "ToDay" sets both dates to today and skips the week step. "Now" also sets today, but
        /// then reaches the default case with offset 0, so it ends on the week that contains today.
        /// Next and Last move one week from the start date.
        /// </summary>
        private void button_Search_MoveWeek_MouseUp(object sender, MouseButtonEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;
            string str = ((Image) sender).Name.ToString();
            if (str == "button_Search_MoveWeek_ToDay")
            {
                this.dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                this.dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
            }
            else
            {
                if (str == "button_Search_MoveWeek_Now")
                {
                    this.dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    this.dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }
                else
                {
                    // A blank start resets both dates to today; a blank end alone resets only the
                    // end, keeping the start the user typed.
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
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                DayOfMoveWeekInfo info;
                switch (str)
                {
                    case "button_Search_MoveWeek_Next":
                        // The week helper takes the start date as a yyyyMMdd string, for example
                        // "20240115" for 15 January 2024.
                        info = new DayOfMoveWeekInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 1, true);
                        break;

                    case "button_Search_MoveWeek_Last":
                        info = new DayOfMoveWeekInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), -1, true);
                        break;

                    default:
                        info = new DayOfMoveWeekInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 0, true);
                        break;
                }
                this.dateEdit_Search_Start_IN_DATE.EditValue = info.getWeekStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = info.getWeekEndDate("-");
            }
            this.mUser_Import_Select();
            this.mUser_Summary_Select();
        }

        /// <summary>
        /// Works like the month handler, but the YearOfMoveYearInfo helper builds the range from
        /// the start date's year plus an offset of 1, -1 or 0.
        /// </summary>
        private void button_Search_MoveYear_MouseUp(object sender, MouseButtonEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;
            string str = ((Image) sender).Name.ToString();
            YearOfMoveYearInfo info;
            if (str == "button_Search_MoveYear_Now")
            {
                info = new YearOfMoveYearInfo(App.appDateTimeNowInit.Year, 0);
                this.dateEdit_Search_Start_IN_DATE.EditValue = info.getYearStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = info.getYearEndDate("-");
            }
            else
            {
                if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.Text) || string.IsNullOrWhiteSpace(this.dateEdit_Search_END_IN_DATE.Text))
                {
                    this.dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    this.dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }
                if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.DateTime.ToShortDateString()))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                switch (str)
                {
                    case "button_Search_MoveYear_Next":
                        info = new YearOfMoveYearInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.Year, 1);
                        break;

                    case "button_Search_MoveYear_Last":
                        info = new YearOfMoveYearInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.Year, -1);
                        break;

                    default:
                        info = new YearOfMoveYearInfo(this.dateEdit_Search_Start_IN_DATE.DateTime.Year, 0);
                        break;
                }
                this.dateEdit_Search_Start_IN_DATE.EditValue = info.getYearStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = info.getYearEndDate("-");
            }
            this.mUser_Import_Select();
            this.mUser_Summary_Select();
        }

        private void buttonInfo_Clear_AccountEdit_Click(object sender, RoutedEventArgs e)
        {
            // Only the text is cleared and no query runs; mUser_Import_Select ignores the account
            // when the lookup text is blank, so the next search is by dates alone.
            this.lookUpEditAccount.Text = null;
        }

        private void lookUpEditAccount_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter while the popup is open is left to the popup for choosing an item, so only
                // Enter on a closed editor starts a search.
                if (!this.lookUpEditAccount.IsPopupOpen)
                {
                    this.mUser_Import_Select();
                    this.mUser_Summary_Select();
                }
            }
            else if ((e.Key == Key.Escape) && !this.lookUpEditAccount.IsPopupOpen)
            {
                this.lookUpEditAccount.Text = null;
                this.mUser_Import_Select();
                this.mUser_Summary_Select();
            }
        }

        /// <summary>
        /// Skips exactly one query when a reset cleared the flag, and turns querying back on for
        /// later changes.
        /// </summary>
        private void comboBoxEdit_Search_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (this.isChangeReSelect_InDate)
            {
                this.mUser_Import_Select();
                this.mUser_Summary_Select();
            }
            else
            {
                this.isChangeReSelect_InDate = true;
            }
        }

        /// <summary>
        /// Validates the edited cell, saves the row through mUser_Import_Update, and if anything
        /// throws, puts the edited column back to its old value by column name. A blank amount and
        /// an account that cannot be found are reverted without calling the update at all.
        /// </summary>
        private void finance_Income_TableView_CellValueChanged(object sender, DevExpress.Xpf.Grid.CellValueChangedEventArgs e)
        {
            object oldAccount = null;
            object oldAccountSubName = null;
            object oldAccountDsubName = null;
            if (e.Column.Name != "FO_GRID_CHECKED")
            {
                try
                {
                    string name = e.Column.Name;
                    if (name == "gridColumn_AMOUNT")
                    {
                        // Null, DBNull and whitespace all count as a missing amount; the old value
                        // is restored and nothing is saved.
                        if ((e.Value == null) || (e.Value == DBNull.Value) || string.IsNullOrWhiteSpace(e.Value.ToString()))
                        {
                            MessageBox.Show("금액을 입력하여 주세요");
                            this.drCurrentImport["FI_AMOUNT"] = e.OldValue;
                            return;
                        }
                    }
                    else if (name == "gridColumn_ACCOUNT")
                    {
                        // The previous account is kept so the catch block can roll the row back if
                        // the update throws.
                        oldAccount = this.drCurrentImport["FI_ACCOUNT"];
                        oldAccountSubName = this.drCurrentImport["FI_ACCOUNT_SUB_NAME"];
                        oldAccountDsubName = this.drCurrentImport["FI_ACCOUNT_DSUB_NAME"];
                        DataRow row = null;
                        // Matches the editor value against CD_SEQ by string comparison, skipping
                        // code rows with an empty CD_SEQ.
                        foreach (DataRowView view in this.dvCode_Account_LookUp)
                        {
                            if ((view["CD_SEQ"] != null) && (view["CD_SEQ"] != DBNull.Value) && !string.IsNullOrWhiteSpace(view["CD_SEQ"].ToString()) && (e.Value.ToString() == view["CD_SEQ"].ToString()))
                            {
                                row = view.Row;
                                break;
                            }
                        }
                        // An unknown code restores only the display text; FI_ACCOUNT has not been
                        // changed yet at this point.
                        if (row == null)
                        {
                            this.drCurrentImport["EXT_FI_ACCOUNT_FULL_TEXT"] = e.OldValue;
                            return;
                        }
                        // Only the account key and its full display text are set here; the
                        // sub-name fields were saved above only so the catch block can restore
                        // them.
                        this.drCurrentImport["FI_ACCOUNT"] = row["CD_SEQ"];
                        this.drCurrentImport["EXT_FI_ACCOUNT_FULL_TEXT"] = row["EXT_CD_TEXT"];
                    }
                    // Runs for every edited column that was not rejected above, including date,
                    // pay type and comment, which get no earlier checks.
                    this.mUser_Import_Update();
                }
                catch (Exception exception)
                {
                    // Maps the grid column to the data column to restore: IN_DATE to FI_IN_DATE,
                    // ACCOUNT to all four account fields, AMOUNT to FI_AMOUNT, PAY_TYPE to
                    // FI_PAY_TYPE and COMMENT to FI_COMMENT. Any other column name restores
                    // nothing but still shows the failure message.
                    string columnName = e.Column.Name;
                    if (columnName != null)
                    {
                        if (!(columnName == "gridColumn_IN_DATE"))
                        {
                            if (columnName == "gridColumn_ACCOUNT")
                            {
                                this.drCurrentImport["FI_ACCOUNT"] = oldAccount;
                                this.drCurrentImport["FI_ACCOUNT_SUB_NAME"] = oldAccountSubName;
                                this.drCurrentImport["FI_ACCOUNT_DSUB_NAME"] = oldAccountDsubName;
                                this.drCurrentImport["EXT_FI_ACCOUNT_FULL_TEXT"] = e.OldValue;
                            }
                            else if (!(columnName == "gridColumn_AMOUNT"))
                            {
                                if (!(columnName == "gridColumn_PAY_TYPE"))
                                {
                                    if (columnName == "gridColumn_COMMENT")
                                    {
                                        this.drCurrentImport["FI_COMMENT"] = e.OldValue;
                                    }
                                }
                                else
                                {
                                    this.drCurrentImport["FI_PAY_TYPE"] = e.OldValue;
                                }
                            }
                            else
                            {
                                this.drCurrentImport["FI_AMOUNT"] = e.OldValue;
                            }
                        }
                        else
                        {
                            this.drCurrentImport["FI_IN_DATE"] = e.OldValue;
                        }
                    }
                    MessageBox.Show("수정에 실패하였습니다.  잠시후 다시 시도 하여주세요 \n\n" + exception.Message);
                }
            }
        }

        /// <summary>
        /// The delete button is enabled only while a row has focus, even though deletion acts on
        /// the checked rows rather than the focused one.
        /// </summary>
        private void finance_Income_TableView_FocusedRowHandleChanged(object sender, DevExpress.Xpf.Grid.FocusedRowHandleChangedEventArgs e)
        {
            if (this.finance_Income_GridControl.GetFocusedRow() == null)
            {
                this.drCurrentImport = null;
                this.button_Import_Delete.IsEnabled = false;
            }
            else
            {
                this.drCurrentImport = ((DataRowView) this.finance_Income_GridControl.GetFocusedRow()).Row;
                this.button_Import_Delete.IsEnabled = true;
            }
        }

        /// <summary>
        /// Clicking in the checkbox column flips the focused row's flag: true becomes false and
        /// false becomes true, while null, DBNull or blank becomes false.
        /// </summary>
        private void finance_Offering_TableView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Grid.TableView view = (DevExpress.Xpf.Grid.TableView) sender;
            DevExpress.Xpf.Grid.ColumnBase column = view.GetColumnByMouseEventArgs(e);
            if ((column != null) && (column.Name == "gridColumn_FI_GRID_CHECKED") && (this.drCurrentImport != null))
            {
                if ((this.drCurrentImport["FI_GRID_CHECKED"] != null) && (this.drCurrentImport["FI_GRID_CHECKED"] != DBNull.Value) && !string.IsNullOrWhiteSpace(this.drCurrentImport["FI_GRID_CHECKED"].ToString()))
                {
                    if ((bool) this.drCurrentImport["FI_GRID_CHECKED"])
                    {
                        this.drCurrentImport["FI_GRID_CHECKED"] = false;
                    }
                    else
                    {
                        this.drCurrentImport["FI_GRID_CHECKED"] = true;
                    }
                }
                else
                {
                    this.drCurrentImport["FI_GRID_CHECKED"] = false;
                }
            }
        }

        /// <summary>
        /// Fills the code table with account codes, passing the constant arguments through as they
        /// stand, and binds the same view to the filter lookup and the grid column, so both offer
        /// the same list.
        /// </summary>
        private void mUser_Collection_Init()
        {
            try
            {
                this.dtCode.Clear();
                this.dtCodeDefine.Clear();
                App.dbCmdHelper.mChristCode_TreeSelect(this.dtCode, false, true, false, 28);
                this.dvCode_Account_LookUp = this.dtCode.DefaultView;
                this.lookUpEditAccount.ItemsSource = this.dvCode_Account_LookUp;
                // Clearing the selection here can raise the selection-changed event while the flag
                // is still false, so that event skips its query; the flag is then set to true for
                // later changes.
                this.lookUpEditAccount.SelectedIndex = -1;
                this.gridColumn_lookUpEditAccount.ItemsSource = this.dvCode_Account_LookUp;
                this.isChangeReSelect_InDate = true;
            }
            catch (Exception exception)
            {
                string messageBoxText = "코드 초기화에 실패하였습니다. 다시 시도하여 주세요 \n" + exception.Message;
                MessageBox.Show(messageBoxText, "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// A first pass checks that at least one row is checked. After the user confirms (No is the
        /// default button), a second pass deletes each checked row by FI_SEQ. A row leaves the
        /// table only when the helper returns a value above -1, and the summary is refreshed after
        /// each deletion.
        /// </summary>
        private void mUser_Import_Delete()
        {
            bool isChecked = false;
            foreach (DataRowView view in this.dtImport.DefaultView)
            {
                if ((view["FI_GRID_CHECKED"] != null) && (view["FI_GRID_CHECKED"] != DBNull.Value) && (bool) view["FI_GRID_CHECKED"])
                {
                    isChecked = true;
                    break;
                }
            }
            if (!isChecked)
            {
                MessageBox.Show("삭대할 항목이 선택되지 않았습니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else if (MessageBox.Show("정말 삭제하시겠습니까? 삭제된 데이터는 복구 하실수 없습니다.", "헌금삭제", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                try
                {
                    foreach (DataRowView view2 in this.dtImport.DefaultView)
                    {
                        if ((view2["FI_GRID_CHECKED"] != null) && (view2["FI_GRID_CHECKED"] != DBNull.Value) && (bool) view2["FI_GRID_CHECKED"])
                        {
                            int result = -1;
                            // FI_SEQ is trimmed and has single quotes removed before it is passed
                            // to the delete helper.
                            result = App.dbCmdHelper.mFinance_Import_Delete(view2["FI_SEQ"].ToString().Trim().Replace("'", ""), true);
                            if (result > -1)
                            {
                                this.dtImport.Rows.Remove(view2.Row);
                            }
                            // A summary failure is reported for that row only and does not stop
                            // the loop; a failed delete call goes to the outer catch and ends the
                            // remaining deletions.
                            try
                            {
                                this.mUser_Summary_Select();
                            }
                            catch (Exception exception1)
                            {
                                MessageBox.Show("통계자료 불로오기가 실패하였습니다. 내용을 확인하여 주세요.\n" + exception1.Message);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show("성도삭제에 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + exception.Message);
                }
            }
        }

        /// <summary>
        /// Queries income imports only when at least one date is filled in. A blank bound is passed
        /// as null, and both bounds are sent as yyyy-MM-dd. The account filter is sent as a
        /// one-item list of CD_SEQ only when an item is selected and the lookup text is not blank.
        /// </summary>
        private void mUser_Import_Select()
        {
            if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.Text) && string.IsNullOrWhiteSpace(this.dateEdit_Search_END_IN_DATE.Text))
            {
                MessageBox.Show("조회 시작일 또는 조회 종료일을 입력하여 주세요, \n 시작일 또는 종료일 미입력시 최근 1계월 까지 조회 됩니다.");
                this.dateEdit_Search_Start_IN_DATE.Focus();
            }
            else
            {
                string startDate = null;
                string endDate = null;
                ArrayList list = null;
                if (!string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.Text))
                {
                    startDate = this.dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyy-MM-dd");
                }
                if (!string.IsNullOrWhiteSpace(this.dateEdit_Search_END_IN_DATE.Text))
                {
                    endDate = this.dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd");
                }
                ArrayList vList = null;
                if ((this.lookUpEditAccount.SelectedIndex >= 0) && !string.IsNullOrWhiteSpace(this.lookUpEditAccount.Text))
                {
                    vList = new ArrayList();
                    DataRowView selectedItem = (DataRowView) this.lookUpEditAccount.SelectedItem;
                    vList.Add(selectedItem["CD_SEQ"]);
                }
                int importType = (int)ImportType.Income;
                try
                {
                    // The table is cleared and the total label reset before the query, so a failed
                    // query leaves an empty grid and the reset label.
                    this.dtImport.Clear();
                    this.textBlock_Amout_Search.Text = App._CurrencyPoint;
                    App.dbCmdHelper.mFinance_Import_Select(this.dsBranovan, false, null, startDate, endDate, importType, null, null, null, null, null, list, null, null, vList, null, null, null, null);
                    decimal total = 0.00m;
                    // Sums every FI_AMOUNT that parses as a decimal with the current culture and
                    // skips the others; for example, rows of 1000, DBNull and 2500.50 give
                    // 3500.50.
                    foreach (DataRowView view in this.dtImport.DefaultView)
                    {
                        decimal amount = 0.00m;
                        if ((view["FI_AMOUNT"] != null) && (view["FI_AMOUNT"] != DBNull.Value) && decimal.TryParse(view["FI_AMOUNT"].ToString(), out amount))
                        {
                            total += amount;
                        }
                    }
                    this.textBlock_Amout_Search.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(total);
                }
                catch (Exception exception1)
                {
                    string messageBoxText = "수입 내역 불로오기가 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + exception1.Message;
                    MessageBox.Show(messageBoxText);
                }
            }
        }

        /// <summary>
        /// Stamps the focused row with the current time and modifier 0, then saves it. A negative
        /// result from the helper counts as a failure. Any failure before the summary step puts the
        /// two stamp fields back and rethrows with the same message, so the cell-edit handler can
        /// also revert the edited column.
        /// </summary>
        private void mUser_Import_Update()
        {
            object oldModTimestamp = this.drCurrentImport["FI_MOD_TIMESTAMP"];
            object oldModAdmSeq = this.drCurrentImport["FI_MOD_ADM_SEQ"];
            long result = -1L;
            try
            {
                this.drCurrentImport["FI_MOD_TIMESTAMP"] = DateTime.Now;
                this.drCurrentImport["FI_MOD_ADM_SEQ"] = 0;
                result = App.dbCmdHelper.mFinance_Import_Update(this.drCurrentImport);
                if (result < 0L)
                {
                    throw new Exception("헌금 데이터를 수정하지 못하였습니다. [NE001]");
                }
                // Editing is committed only after the database update succeeds.
                this.finance_Income_GridControl.View.CommitEditing();
                // A summary failure is only shown to the user; it does not undo the update that
                // has already been saved.
                try
                {
                    this.mUser_Summary_Select();
                }
                catch (Exception exception)
                {
                    string messageBoxText = "통계자료 불로오기가 실패하였습니다. 내용을 확인하여 주세요.\n" + exception.Message;
                    MessageBox.Show(messageBoxText);
                }
            }
            catch (Exception exception3)
            {
                this.drCurrentImport["FI_MOD_TIMESTAMP"] = oldModTimestamp;
                this.drCurrentImport["FI_MOD_ADM_SEQ"] = oldModAdmSeq;
                throw new Exception(exception3.Message, exception3);
            }
        }

        /// <summary>
        /// Both search dates start at the current date and time, and the account selection is
        /// cleared under the flag so that no extra query runs.
        /// </summary>
        private void mUser_Search_InputData_Init()
        {
            DateTime now = DateTime.Now;
            this.dateEdit_Search_Start_IN_DATE.DateTime = now;
            this.dateEdit_Search_END_IN_DATE.DateTime = now;
            this.isChangeReSelect_InDate = false;
            this.lookUpEditAccount.SelectedIndex = -1;
            this.isChangeReSelect_InDate = true;
        }

        /// <summary>
        /// Refills the summary table for the editors' DateTime values, which are read even when an
        /// editor's text is blank, and totals TOT_AMOUNT_SUM across its rows. There is no try block
        /// here, so a failed query or a non-numeric sum goes to the caller; for example, sums of
        /// 300 and 1200 show 1500.
        /// </summary>
        private void mUser_Summary_Select()
        {
            this.dt2DChart.Clear();
            DateTime start = this.dateEdit_Search_Start_IN_DATE.DateTime;
            DateTime end = this.dateEdit_Search_END_IN_DATE.DateTime;
            App.dbCmdHelper.mFinance_Import_Summary_PeriodDate(this.dt2DChart, ImportType.Income, start, end);
            this.listBox_AccoutSummary.ItemsSource = this.dt2DChart.DefaultView;
            decimal num = 0.00m;
            foreach (DataRowView view in this.dt2DChart.DefaultView)
            {
                if ((view["TOT_AMOUNT_SUM"] != null) && (view["TOT_AMOUNT_SUM"] != DBNull.Value) && !string.IsNullOrWhiteSpace(view["TOT_AMOUNT_SUM"].ToString()))
                {
                    num += decimal.Parse(view["TOT_AMOUNT_SUM"].ToString());
                }
            }
            this.textBlock_Amout_total.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(num);
        }

        private void UserControl_Initialized(object sender, EventArgs e)
        {
        }
    }
}
