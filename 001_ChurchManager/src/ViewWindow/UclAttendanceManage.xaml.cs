/*
 * Drives an attendance screen: it loads a code dataset and an attendance-history table for one
 * chosen date, shows the rows in a grid, and lets the user tick up to four attendance columns,
 * either per person or for every row at once. It then writes the rows back as inserts or updates.
 * The constructor and the refresh button run the same chain: load codes and bind the grid, reset
 * the inputs, query attendance, then pick the attendance columns and bulk checkboxes that apply to
 * the date's weekday. Every search path ends in mUser_Attend_Select, which clears dtlAttend and
 * refills it through App.dbCmdHelper from the date, name filter, radio choice and type combo.
 * Three boolean fields act as one-shot guards: while one is false, the next matching change event
 * sets it back to true and returns without work, so code can set controls without starting reloads
 * or bulk edits.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ChurchManager.Library;
using DevExpress.Xpf.Grid;


namespace ChurchManager.ViewWindow
{
    public partial class UclAttendanceManage 
    {
        #region Variable Member Definition
        /// <summary>
        /// Holds the code tables and the attendance table; it is handed to every App.dbCmdHelper
        /// call, which fills it in place.
        /// </summary>
        private ChurchManager.Library.DsBRANOVAN dsBranovan;
        private DataTable dtCode;
        private DataTable dtCodeDefine;
        /// <summary>
        /// Attendance rows for the selected date; the grid is bound to its DefaultView, so clearing
        /// or refilling it updates the grid directly.
        /// </summary>
        private DataTable dtlAttend;
        /// <summary>
        /// True only while InitializeComponent runs, so the radio button's Checked handler ignores
        /// events raised by loading the XAML.
        /// </summary>
        private bool isInitWindow;
        /// <summary>
        /// One-shot guard shared by the date edit and the date navigator handlers; when false, the
        /// next date-change event only re-arms it and returns.
        /// </summary>
        private bool isChangeReSelect_InDate = false;
        /// <summary>
        /// One-shot guard for the four bulk checkboxes; when false, the next Checked or Unchecked
        /// event is consumed without touching any rows.
        /// </summary>
        private bool IsChangeReChecked = false;
        /// <summary>
        /// One-shot guard for the member-type combo; it swallows the selection change raised when
        /// the code sets a default index.
        /// </summary>
        private bool bolIsSearchComboChrist = false;
        #endregion

        #region Default
        public UclAttendanceManage()
        {
            // The flag must be set before InitializeComponent and cleared right after, because
            // XAML-set IsChecked values raise the radio handler during that call.
            isInitWindow = true;
            InitializeComponent();
            isInitWindow = false;

            // Order matters: the grid and combo must be bound before the inputs are reset, the
            // query reads those inputs, and the weekday layout reads the date the reset wrote.
            mUser_Collection_Init();
            mUser_Import_InputData_Init();
            mUser_Attend_Select();
            grid_init_WeekDay();
        }
        #endregion

        #region User_Function

        /// <summary>
        /// Creates a fresh dataset, so each call (also from refresh) drops all earlier rows and
        /// rebinds the grid to a new table.
        /// </summary>
        private void mUser_Collection_Init()
        {
            dsBranovan = new ChurchManager.Library.DsBRANOVAN();

            App.dbCmdHelper.mChristCode_Fill(dsBranovan);

            dtCode = dsBranovan.Tables["CHRIST_CODE"];
            dtCodeDefine = dsBranovan.Tables["CHRIST_CODE_DEFINE"];
            dtlAttend = dsBranovan.Tables["CHRIST_ATTEND_HISTORY"];

            // The attendance table starts empty; mUser_Attend_Select fills it later.
            dtlAttend.Clear();

            AttendList_GridControl.ItemsSource = dtlAttend.DefaultView;
            this.dateNavigator_AttendDay.Workdays.Add(DayOfWeek.Monday);
            this.dateNavigator_AttendDay.Workdays.Add(DayOfWeek.Tuesday);
            this.dateNavigator_AttendDay.Workdays.Add(DayOfWeek.Wednesday);
            this.dateNavigator_AttendDay.Workdays.Add(DayOfWeek.Thursday);
            this.dateNavigator_AttendDay.Workdays.Add(DayOfWeek.Friday);

            // The combo is filled from the code tables just loaded; the code arguments are passed
            // through unchanged to App.dbCmdHelper.
            combobox_Search_CM_TYPE.ItemsSource = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovan, 8, true, " 교인구분");
            // Arms the combo guard so that the SelectionChanged raised by setting SelectedIndex to
            // 1 does not start a search before the inputs are ready.
            bolIsSearchComboChrist = false;
            combobox_Search_CM_TYPE.SelectedIndex = 1;

            // Reloads both code tables after clearing them; a failure only shows a message, and
            // the combo keeps the items it already has.
            try
            {
                dtCode.Clear();
                dtCodeDefine.Clear();
                App.dbCmdHelper.mChristCode_Fill(dsBranovan);
            }
            catch (Exception ex)
            {
                MessageBox.Show("코드 초기화에 실패하였습니다. \n 다시 시도하여 주세요 \n" + ex.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Resets the date, the bulk checkboxes, the name filter and the search radio to their
        /// starting state, muting the change handlers while it does.
        /// </summary>
        private void mUser_Import_InputData_Init()
        {
            App.appDateTimeNowInit = DateTime.Now;

            // Clearing the guard before each date assignment makes the matching change handler
            // consume it and return, so no reload runs for this programmatic change.
            isChangeReSelect_InDate = false;
            dateEdit_CAH_ACCEPT_DATE.DateTime = App.appDateTimeNowInit;

            isChangeReSelect_InDate = false;
            dateNavigator_AttendDay.FocusedDate = App.appDateTimeNowInit;
            // Re-arms the date guard so the next user change to either date control reloads the
            // list.
            isChangeReSelect_InDate = true;

            IsChangeReChecked = false;
            checkBox_Chk_Attend_1.IsChecked = false;

            IsChangeReChecked = false;
            checkBox_Chk_Attend_2.IsChecked = false;

            IsChangeReChecked = false;
            checkBox_Chk_Attend_3.IsChecked = false;

            IsChangeReChecked = false;
            checkBox_Chk_Attend_4.IsChecked = false;
            // The final true re-arms the checkbox handlers even if an assignment raised no event
            // because the box was already unchecked.
            IsChangeReChecked = true;

            textBox_ChirstList_Filter.Text = "";

            radioButton_Search_All.IsChecked = true;
        }

        /// <summary>
        /// Runs after a date change: it resets the date to now only when the date edit is blank,
        /// then unchecks the four bulk checkboxes without applying them to rows.
        /// </summary>
        private void mUser_Import_InputAfterData_Init()
        {
            // A blank date edit would give the query no usable date, so today is used instead.
            if (string.IsNullOrWhiteSpace(dateEdit_CAH_ACCEPT_DATE.Text.Trim()))
            {
                App.appDateTimeNowInit = DateTime.Now;
                isChangeReSelect_InDate = false;
                dateEdit_CAH_ACCEPT_DATE.DateTime = App.appDateTimeNowInit;
                isChangeReSelect_InDate = false;
                dateNavigator_AttendDay.FocusedDate = App.appDateTimeNowInit;
            }

            IsChangeReChecked = false;
            checkBox_Chk_Attend_1.IsChecked = false;

            IsChangeReChecked = false;
            checkBox_Chk_Attend_2.IsChecked = false;

            IsChangeReChecked = false;
            checkBox_Chk_Attend_3.IsChecked = false;

            IsChangeReChecked = false;
            checkBox_Chk_Attend_4.IsChecked = false;
            IsChangeReChecked = true;
        }

        /// <summary>
        /// Queries attendance for the single date in the date edit and returns false, after showing
        /// a message, if the database call throws.
        /// </summary>
        private bool mUser_Attend_Select()
        {

            ArrayList ListDate = new ArrayList();

            // The date goes to the query as a yyyy-MM-dd string in a one-item list, so the time of
            // day in the date edit has no effect.
            ListDate.Add(dateEdit_CAH_ACCEPT_DATE.DateTime.ToString("yyyy-MM-dd"));

            string strListFilterText = "";

            // Single quotes are removed from the filter text before it reaches the query; for
            // example O'Neil becomes ONeil.
            strListFilterText = this.textBox_ChirstList_Filter.Text.Trim().Replace("'", "");

            // Tri-state search choice: null for the all radio, true for the with radio, false for
            // the without radio.
            bool? IsSearch = null;
            if (radioButton_Search_With.IsChecked == true)
            {
                IsSearch = true;
            }
            else if (radioButton_Search_WithOut.IsChecked == true)
            {
                IsSearch = false;
            }

            string strSearch_CM_TYPE = null;
            // Index 0 is treated as no type filter, so strSearch_CM_TYPE stays null; any later
            // entry passes its CD_TEXT value to the query.
            if (combobox_Search_CM_TYPE.SelectedItem != null && combobox_Search_CM_TYPE.SelectedIndex > 0 && !string.IsNullOrWhiteSpace(combobox_Search_CM_TYPE.Text.Trim().Replace("'", "")))
            {
                strSearch_CM_TYPE = ((DataRowView)combobox_Search_CM_TYPE.SelectedItem)["CD_TEXT"].ToString();
            }
            try
            {
                // The table is cleared here as well, so callers that clear it first end with the
                // same result.
                dtlAttend.Clear();
                App.dbCmdHelper.mChrist_Attend_Select(dsBranovan, null, ListDate, strListFilterText, IsSearch, strSearch_CM_TYPE);
            }
            catch(Exception ex )
            {
                MessageBox.Show("출석정보 검색에 실패하였습니다. \n\n"+ex.Message  , "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            return true;

        }

        /// <summary>
        /// Saves every row of dtlAttend one by one and returns false on an empty table or on the
        /// first database error.
        /// </summary>
        private bool mUser_Attend_InsertUpdate()
        {
            if (dtlAttend == null || dtlAttend.Rows.Count == 0)
            {
                MessageBox.Show( "저장할 데이터가 없습니다.");
                return false;
            }
            DataRow dRow;
            // An error stops the loop, but rows already sent stay saved; with three rows and a
            // failure on the second, the first is stored and the third is never sent.
            try
            {
                for (int i = 0; i < dtlAttend.Rows.Count; i++)
                {
                    dRow = dtlAttend.Rows[i];

                    // A blank CAH_LV_SEQ marks a row not yet stored, so it is inserted; any other
                    // row is sent as an update.
                    if (string.IsNullOrWhiteSpace(dRow["CAH_LV_SEQ"].ToString()))
                    {
                        // New rows get their year and date stamped from the date edit, so a row is
                        // filed under the date shown when it is saved.
                        dRow["CAH_REG_ADMIN_SEQ"] = 0;
                        dRow["CAH_ACCEPT_YEAR"] = dateEdit_CAH_ACCEPT_DATE.DateTime.Year;
                        dRow["CAH_ACCEPT_DATE"] = dateEdit_CAH_ACCEPT_DATE.DateTime;

                        App.dbCmdHelper.mChrist_Attend_Insert(dRow);
                    }
                    else
                    {
                        // Updated rows get only the modifier field set to 0; their stored date is
                        // left as loaded.
                        dRow["CAH_MOD_ADMIN_SEQ"] = 0;
                        App.dbCmdHelper.mChrist_Attend_Update(dRow);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("출석정보 저장에 실패하였습니다. 확인후 다시 시도하여 주세요 \n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Shows the attendance columns and enables the bulk checkboxes that apply to the selected
        /// weekday, and moves that day's extra column to visible position 2.
        /// </summary>
        private void grid_init_WeekDay()
        {
            if (!string.IsNullOrWhiteSpace(dateEdit_CAH_ACCEPT_DATE.Text) )
            {
                DateTime dt = dateEdit_CAH_ACCEPT_DATE.DateTime ;
                // Sunday shows columns 1 and 3, Friday 3 and 4, Wednesday 2 and 3, and every other
                // day only column 3; each checkbox is enabled exactly when its column is shown.
                switch (dt.DayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        grdColumn_Attend1.Visible = true;
                        grdColumn_Attend2.Visible = false;
                        grdColumn_Attend3.Visible = true;
                        grdColumn_Attend4.Visible = false;

                        checkBox_Chk_Attend_1.IsEnabled = true;
                        checkBox_Chk_Attend_2.IsEnabled = false;
                        checkBox_Chk_Attend_3.IsEnabled = true;
                        checkBox_Chk_Attend_4.IsEnabled = false;

                        grdColumn_Attend1.VisibleIndex = 2;

                        break;
                    case DayOfWeek.Friday:
                        grdColumn_Attend1.Visible = false;
                        grdColumn_Attend2.Visible = false;
                        grdColumn_Attend3.Visible = true;
                        grdColumn_Attend4.Visible = true;

                        checkBox_Chk_Attend_1.IsEnabled = false;
                        checkBox_Chk_Attend_2.IsEnabled = false;
                        checkBox_Chk_Attend_3.IsEnabled = true;
                        checkBox_Chk_Attend_4.IsEnabled = true;

                        grdColumn_Attend4.VisibleIndex = 2;

                        break;
                    case DayOfWeek.Wednesday:
                        grdColumn_Attend1.Visible = false;
                        grdColumn_Attend2.Visible = true;
                        grdColumn_Attend3.Visible = true;
                        grdColumn_Attend4.Visible = false;

                        checkBox_Chk_Attend_1.IsEnabled = false;
                        checkBox_Chk_Attend_2.IsEnabled = true;
                        checkBox_Chk_Attend_3.IsEnabled = true;
                        checkBox_Chk_Attend_4.IsEnabled = false;

                        grdColumn_Attend2.VisibleIndex = 2;

                        break;
                    // Days other than Sunday, Wednesday and Friday fall here; for example a Monday
                    // date shows only column 3.
                    default:
                        grdColumn_Attend1.Visible = false;
                        grdColumn_Attend2.Visible = false;
                        grdColumn_Attend3.Visible = true;
                        grdColumn_Attend4.Visible = false;

                        checkBox_Chk_Attend_1.IsEnabled = false;
                        checkBox_Chk_Attend_2.IsEnabled = false;
                        checkBox_Chk_Attend_3.IsEnabled = true;
                        checkBox_Chk_Attend_4.IsEnabled = false;

                        grdColumn_Attend2.VisibleIndex = 2;

                        break;
                }
            }
            else
            {
                // A blank date edit gets the same layout as an ordinary weekday, with no column
                // reordering.
                grdColumn_Attend1.Visible = false;
                grdColumn_Attend2.Visible = false;
                grdColumn_Attend3.Visible = true;
                grdColumn_Attend4.Visible = false;

                checkBox_Chk_Attend_1.IsEnabled = false;
                checkBox_Chk_Attend_2.IsEnabled = false;
                checkBox_Chk_Attend_3.IsEnabled = true;
                checkBox_Chk_Attend_4.IsEnabled = false;
            }
        }

        #region Event Function

        /// <summary>
        /// Runs on a user date change: it mirrors the date into the navigator, drops the grid
        /// selection, clears the rows, resets the bulk checkboxes and queries the new date.
        /// </summary>
        private void dateEdit_CAH_ACCEPT_DATE_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (!isChangeReSelect_InDate)
            {
                isChangeReSelect_InDate = true;
                return;
            }

            // Clearing the guard before setting the navigator lets that control's change handler
            // consume it and return, so the two date handlers do not call each other in a loop.
            isChangeReSelect_InDate = false;
            dateNavigator_AttendDay.FocusedDate = dateEdit_CAH_ACCEPT_DATE.DateTime;

            AttendList_GridControl.UnselectAll();
            AttendList_TreeView.FocusedRowHandle = DevExpress.Xpf.Grid.DataControlBase.InvalidRowHandle;
            dtlAttend.Clear();
            mUser_Import_InputAfterData_Init();
            mUser_Attend_Select();

            grid_init_WeekDay();
        }

        /// <summary>
        /// Mirror of the date edit handler: the navigator's focused date is pushed into the date
        /// edit, and the list is reloaded for it.
        /// </summary>
        private void dateNavigator_AttendDay_SelectedDatesChanged(object sender, EventArgs e)
        {
            if (!isChangeReSelect_InDate)
            {
                isChangeReSelect_InDate = true;
                return;
            }


            isChangeReSelect_InDate = false;
            dateEdit_CAH_ACCEPT_DATE.EditValue = dateNavigator_AttendDay.FocusedDate;

            AttendList_GridControl.UnselectAll();
            AttendList_GridControl.View.FocusedRowHandle = DevExpress.Xpf.Grid.DataControlBase.InvalidRowHandle;
            dtlAttend.Clear();
            mUser_Import_InputAfterData_Init();
            mUser_Attend_Select();

            grid_init_WeekDay();
        }

        /// <summary>
        /// Setting the date edit raises its change handler, which does the reload when the date
        /// guard is armed.
        /// </summary>
        private void button_DateSelect_Today_Click(object sender, RoutedEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;
            dateEdit_CAH_ACCEPT_DATE.DateTime = App.appDateTimeNowInit;

        }

        /// <summary>
        /// Writes true into the matching column of every row in the table's default view when a
        /// bulk checkbox is ticked by the user.
        /// </summary>
        private void checkBox_Chk_Attend_Checked(object sender, RoutedEventArgs e)
        {             
            if (!IsChangeReChecked)
            {
                IsChangeReChecked = true;
                return;
            }

            if (dtlAttend == null || dtlAttend.Rows.Count == 0)
                return;

            // The column is chosen by the control's XAML name, so renaming a checkbox in XAML
            // without changing these cases makes it do nothing.
            switch (((CheckBox)sender).Name.ToString())
            {
                case "checkBox_Chk_Attend_1":
                    foreach ( DataRowView drv in dtlAttend.DefaultView )
                    {
                        drv.Row["CAH_CHK_ATTEND_1"] = true;
                    }
                    break;
                case "checkBox_Chk_Attend_2":
                    foreach (DataRowView drv in dtlAttend.DefaultView)
                    {
                        drv.Row["CAH_CHK_ATTEND_2"] = true;
                    }
                    break;
                case "checkBox_Chk_Attend_3":
                    foreach (DataRowView drv in dtlAttend.DefaultView)
                    {
                        drv.Row["CAH_CHK_ATTEND_3"] = true;
                    }
                    break;
                case "checkBox_Chk_Attend_4":
                    foreach (DataRowView drv in dtlAttend.DefaultView)
                    {
                        drv.Row["CAH_CHK_ATTEND_4"] = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Same as the Checked handler but writes false, so unticking a bulk box clears that column
        /// for all rows.
        /// </summary>
        private void checkBox_Chk_Attend_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!IsChangeReChecked)
            {
                IsChangeReChecked = true;
                return;
            }

            if (dtlAttend == null || dtlAttend.Rows.Count == 0)
                return;

            switch (((CheckBox)sender).Name.ToString())
            {
                case "checkBox_Chk_Attend_1":
                    foreach (DataRowView drv in dtlAttend.DefaultView)
                    {
                        drv.Row["CAH_CHK_ATTEND_1"] = false;
                    }
                    break;
                case "checkBox_Chk_Attend_2":
                    foreach (DataRowView drv in dtlAttend.DefaultView)
                    {
                        drv.Row["CAH_CHK_ATTEND_2"] = false;
                    }
                    break;
                case "checkBox_Chk_Attend_3":
                    foreach (DataRowView drv in dtlAttend.DefaultView)
                    {
                        drv.Row["CAH_CHK_ATTEND_3"] = false;
                    }
                    break;
                case "checkBox_Chk_Attend_4":
                    foreach (DataRowView drv in dtlAttend.DefaultView)
                    {
                        drv.Row["CAH_CHK_ATTEND_4"] = false;
                    }
                    break;
            }
        }

        private void button_Christinfo_Search_Click(object sender, RoutedEventArgs e)
        {
            dtlAttend.Clear();
            mUser_Attend_Select();
        }

        /// <summary>
        /// The list is only reloaded and the success message shown when every row saved; after a
        /// failure the unsaved edits stay in the grid.
        /// </summary>
        private void button_Default_Save_Click(object sender, RoutedEventArgs e)
        {
            if (!(mUser_Attend_InsertUpdate()))
                return;

            dtlAttend.Clear();
            mUser_Attend_Select();
            MessageBox.Show("출석정보가 저장되었습니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Enter runs the search with the current filter; Escape only empties the box, so the list
        /// keeps its old rows until the next search.
        /// </summary>
        private void textBox_ChirstList_Filter_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                dtlAttend.Clear();
                mUser_Attend_Select();
            }
            else if (e.Key == Key.Escape)
            {
                this.textBox_ChirstList_Filter.Text = "";
            }
            this.textBox_ChirstList_Filter.Focus();
        }

        private void dateEdit_CAH_ACCEPT_DATE_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                dtlAttend.Clear();
                mUser_Attend_Select();
            }
        }

        /// <summary>
        /// Skips the one programmatic selection made during setup; every later user selection
        /// reruns the search.
        /// </summary>
        private void comboBox_Search_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!bolIsSearchComboChrist)
            {
                bolIsSearchComboChrist = true;
                return;
            }

            dtlAttend.Clear();
            mUser_Attend_Select();
        }

        /// <summary>
        /// Reruns the search when the radio is checked after setup; while InitializeComponent runs
        /// it does nothing.
        /// </summary>
        private void radioButton_Search_All_Checked(object sender, RoutedEventArgs e)
        {
            if (isInitWindow)
                return;

            dtlAttend.Clear();
            mUser_Attend_Select();
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenAdminAttendance);
        }

        /// <summary>
        /// Toggles one attendance value when the user clicks one of the four attendance columns on
        /// a valid row.
        /// </summary>
        private void AttendList_TreeView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TableView view = (TableView)sender;
            int rowHandle = view.GetRowHandleByMouseEventArgs(e);
            ColumnBase column = view.GetColumnByMouseEventArgs(e);

            if (rowHandle == DevExpress.Xpf.Grid.DataControlBase.InvalidRowHandle)
                return;

            if (column != null)
            {
                if (column.Name == "grdColumn_Attend1" || column.Name == "grdColumn_Attend2" || column.Name == "grdColumn_Attend3" || column.Name == "grdColumn_Attend4")
                {
                    // The value changed is that of the focused row, not the row under the mouse;
                    // the row handle only checks that the click landed on a row.
                    if (AttendList_GridControl.GetFocusedRow() == null || dtlAttend.Rows.Count == 0)
                        return;

                    string strColumName = "";

                    switch (column.Name)
                    {
                        case "grdColumn_Attend1": strColumName = "CAH_CHK_ATTEND_1"; break;
                        case "grdColumn_Attend2": strColumName = "CAH_CHK_ATTEND_2"; break;
                        case "grdColumn_Attend3": strColumName = "CAH_CHK_ATTEND_3"; break;
                        case "grdColumn_Attend4": strColumName = "CAH_CHK_ATTEND_4"; break;
                        default: return;
                    }

                    DataRow drFocused = ((DataRowView)AttendList_GridControl.GetFocusedRow()).Row;

                    // A stored true becomes false and false becomes true; a DBNull or blank value
                    // becomes false, so such a cell takes two clicks to read true.
                    if (drFocused[strColumName] != null && drFocused[strColumName] != DBNull.Value && !string.IsNullOrWhiteSpace(drFocused[strColumName].ToString()))
                    {
                        if ((bool)drFocused[strColumName])
                        {
                            drFocused[strColumName] = false;
                        }
                        else
                        {
                            drFocused[strColumName] = true;
                        }
                    }
                    else
                    {
                        drFocused[strColumName] = false;
                    }
                }
            }
        }
        /// <summary>
        /// Resets the bulk checkboxes, the name filter and the search radio, then reruns the search
        /// and the weekday layout without changing the date.
        /// </summary>
        private void button_DefaultTop_Christ_ReSelect_Click(object sender, RoutedEventArgs e)
        {

            IsChangeReChecked = false;
            checkBox_Chk_Attend_1.IsChecked = false;

            IsChangeReChecked = false;
            checkBox_Chk_Attend_2.IsChecked = false;

            IsChangeReChecked = false;
            checkBox_Chk_Attend_3.IsChecked = false;

            IsChangeReChecked = false;
            checkBox_Chk_Attend_4.IsChecked = false;
            IsChangeReChecked = true;

            textBox_ChirstList_Filter.Text = "";

            radioButton_Search_All.IsChecked = true;


            mUser_Attend_Select();

            grid_init_WeekDay();

        }

        /// <summary>
        /// Exports the grid to an .xls file chosen in a save dialog; with no rows it returns before
        /// showing the dialog.
        /// </summary>
        private void button_Default_Excel_Click(object sender, RoutedEventArgs e)
        {
            if (AttendList_GridControl.ItemsSource == null || ((DataView)(AttendList_GridControl.ItemsSource)).Count == 0)
                return;

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            // The default file name holds the current short date string, which follows the
            // machine's culture settings.
            dlg.FileName = "Attend_" + DateTime.Now.ToShortDateString();
            dlg.DefaultExt = ".xls";

            bool? toInt = dlg.ShowDialog();

            string strSavePath = @"C:\save001";

            // Only a confirmed dialog exports, and the path then comes from the dialog, so the
            // preset path is replaced.
            if (toInt == true)
            {
                strSavePath = dlg.FileName;
                // TextExportMode.Value writes the underlying cell values rather than their display
                // text.
                this.AttendList_TreeView.ExportToXls(strSavePath, new DevExpress.XtraPrinting.XlsExportOptions() { TextExportMode = DevExpress.XtraPrinting.TextExportMode.Value });
            }
        }

        /// <summary>
        /// Repeats the constructor's load chain, building a new dataset and rebinding the grid, so
        /// unsaved edits are lost.
        /// </summary>
        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            mUser_Collection_Init();
            mUser_Import_InputData_Init();
            mUser_Attend_Select();

            grid_init_WeekDay();

        }

        #endregion
    }
}
