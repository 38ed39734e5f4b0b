/*
 * Records and edits offering entries for one selected day. On init it loads code tables (accounts,
 * worship services, a short member list, a member-type code) into the lookups, resets the input
 * panel and loads that day's FINANCE_IMPORT rows into the grid along with a per-account summary.
 * An insert builds a row from the input panel, saves it through App.dbCmdHelper and only then
 * appends it to the grid. Grid edits write into drCurrentImport, which the focused-row handler
 * keeps current, and persist it through mUser_Import_Update, restoring the edited fields if that
 * fails. The date editor and the date navigator stay in step through the isChangeReSelect_InDate
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using ChurchManager.Library;
using System.Windows.Input;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// UclFinanceOfferingManage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UclFinanceOfferingManage : UserControl
    {
        /// <summary>
        /// dsBranovanCode and dsBranovan are set to the same DsBRANOVAN instance, so code tables and import
        /// tables share one dataset; clearing a table through either name affects both.
        /// </summary>
        DsBRANOVAN dsBranovan;
        DsBRANOVAN dsBranovanCode;
        /// <summary>
        /// FINANCE_IMPORT table bound to the grid. Rows are added only after a successful database
        /// insert and removed only after a successful delete, so it mirrors the saved entries for
        /// the selected day.
        /// </summary>
        DataTable dtImport;
        DataTable dtChrist;
        DataTable dtCodeDefine;
        /// <summary>
        /// Row behind the focused grid row, or null when no row is focused. Every grid edit, clear
        /// and search handler reads and writes this row, so it must be set before those handlers
        /// run.
        /// </summary>
        DataRow drCurrentImport;
        /// <summary>
        /// Guard between the date editor and the date navigator handlers. A handler that finds it
        /// true sets it false before moving the other control. If that control then raises its own
        /// change event, the event only sets the flag back to true, so one user change reloads the
        /// data once.
        /// </summary>
        Boolean isChangeReSelect_InDate = false;
        /// <summary>
        /// Current state of the check-all toggle. Each click flips it and then applies it to every
        /// row.
        /// </summary>
        Boolean isGridAllChecked = false;

        DsChartControl dxr;
        /// <summary>
        /// Per-account totals for the selected day, filled by mUser_Summary_Select and shown in
        /// listBox_AccoutSummary.
        /// </summary>
        DataTable dt2DChart;
        /// <summary>
        /// Account code view shared by the input lookup and the grid column. CellValueChanged also
        /// searches it to map a chosen CD_SEQ to its display text.
        /// </summary>
        DataView dvCode_Account_LookUp;
        /// <summary>
        /// Worship code view whose first row is a blank placeholder, so index 0 means that no
        /// worship service is chosen.
        /// </summary>
        DataView dvCode_Worship;

        DataTable christ_mini;
        /// <summary>
        /// Either christ_mini's default view or a view filtered to one member type by
        /// checkBox_IsChrist. Only the input lookup uses it; the grid column stays on the
        /// unfiltered default view.
        /// </summary>
        DataView christMiniView;
        /// <summary>
        /// Member-type code used by the checkbox filter. It stays null when that code could not be
        /// read, and the filter then refuses to apply.
        /// </summary>
        Nullable<Int32> christIsCode = null;

        #region 사람 검색시 넘겨줄 변수
        /// <summary>
        /// Debtor values of the focused row, captured when focus changes. A failed grid edit of the
        /// debtor column restores them.
        /// </summary>
        Object objDebtor_SEQ;
        Object objDebtor_NAME;
        #endregion

        public UclFinanceOfferingManage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 폼 초기화
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Initialized(object sender, EventArgs e)
        {
            // fUserInit also runs from the refresh button, so this path must cope with being
            // repeated.
            fUserInit();
        }

        /// <summary>
        /// 폼 초기화
        /// </summary>
        private void fUserInit()
        {
            // The masks are set before the data is loaded. The amount box is reset to
            // App._CurrencyPoint parsed with decimal.Parse, so that setting must be a valid
            // decimal string.
            TextEditSettings_FI_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEdit_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();
            textEdit_AMOUNT.EditValue = decimal.Parse(App._CurrencyPoint);
            fUserInitControl();
        }

        private void fUserInitControl()
        {
            isGridAllChecked = false;
            // A new dataset is created on every init, so a refresh drops all earlier rows, and the
            // grid and the lookups are re-bound to fresh tables.
            dsBranovan = new DsBRANOVAN();
            dsBranovanCode = dsBranovan;
            dxr = new DsChartControl();
            dt2DChart = dxr.Tables["FinanceIncome_AccountOfYear"];

            dtImport = dsBranovan.Tables["FINANCE_IMPORT"];
            dtChrist = dsBranovan.Tables["CHRIST_MEMBER"];
            dtCodeDefine = dsBranovanCode.Tables["CHRIST_CODE_DEFINE"];

            dtCodeDefine.Clear();
            dtChrist.Clear();

            // Must run first because mUser_Import_InputData_Init reads dvCode_Worship.Count and
            // the worship view is assigned here.
            mUser_Collection_Init();
            mUser_Import_InputData_Init();
            mUser_Import_InputPin_Init();

            isGridAllChecked = false;
            finance_Offering_GridControl.ItemsSource = dtImport.DefaultView;

            // The navigator is focused on the same timestamp that mUser_Import_InputData_Init just
            // stored. The flag is set afterwards, so that later user date changes trigger reloads.
            dateNavigator_AttendDay.FocusedDate = App.appDateTimeNowInit;
            isChangeReSelect_InDate = true;

            if (stackPanel_IsChrist.Visibility != Visibility.Visible)
            {
                stackPanel_IsChrist.Visibility = Visibility.Visible;
            }

            lookUpEditAccount.SelectedIndex = -1;
            lookUpEditAccount.Text = null;

            if (stackPanel_NotChrist.Visibility == Visibility.Visible)
            {
                stackPanel_NotChrist.Visibility = Visibility.Collapsed;
            }

            textEdit_FI_NoChrist.Text = "";

            // Unchecking the filter box restores the unfiltered member list through the Unchecked
            // handler whenever it was checked before.
            checkBox_IsChrist.IsChecked = false;
            // The load is explicit because the editor assignment in mUser_Import_InputData_Init
            // ran with the guard flag false and so did not reload.
            mUser_Import_Select();
            // Focuses the newest entry, which sits at the end of the loaded rows.
            finance_Offering_TableView.MoveLastRow();

            // For Lite editions the yearly figures are read and element 1 is passed as an Int64 to
            // the main window's limit check. When the second flag it returns is true, new entries
            // are blocked by disabling the insert button. Other editions always enable it.
            switch (App.ThisVersion)
            {
                case SystemVersion.Lite:
                case SystemVersion.LiteFree:
                    ArrayList arrLimin = App.dbCmdHelper.mFinance_Import_MaxSum_Year();

                    MainFrameWindow mf = CommUtility.fGetMainFrameWindow();
                    Boolean[] bLimit = mf.branovan_lite_Set_Limit_Free(false, 0, (Int64)arrLimin[1]);
                    if (bLimit[1])
                    {
                        this.button_Import_Insert.IsEnabled = false;
                    }
                    break;

                default:
                    this.button_Import_Insert.IsEnabled = true;
                    break;
            }

            dateEdit_IN_DATE.Focus();
        }


        /// <summary>
        /// 공통 코드 값 불러오기
        /// </summary>
        private void mUser_Collection_Init()
        {
            try
            {
                //수입/지출에 사용하는 CODE를 불러온다.
                dtCodeDefine.Clear();

                // A separate dataset keeps the account code rows out of dsBranovan's own
                // CHRIST_CODE table, which mChristCode_Fill fills below.
                DsBRANOVAN dsTemp = new DsBRANOVAN();
                DataTable dt_CHRIST_CODE = dsTemp.Tables["CHRIST_CODE"];
                //Account_code를 가져온다.
                App.dbCmdHelper.mChristCode_TreeSelect(dt_CHRIST_CODE, false, true, false, 18);
                dvCode_Account_LookUp = dt_CHRIST_CODE.DefaultView;

                lookUpEditAccount.ItemsSource = dvCode_Account_LookUp;
                lookUpEditAccount.SelectedIndex = -1;
                lookUpEditAccount.Text = null;

                gridColumn_lookUpEditAccount.ItemsSource = dvCode_Account_LookUp;

                // Fills the shared dataset's code tables. fInitComboCodeNewTable then builds its
                // member-type view from them, so this call must come first.
                App.dbCmdHelper.mChristCode_Fill(dsBranovanCode);

                #region 성도구분 조회
                DataView dvChristType = App.dbCmdHelper.fInitComboCodeNewTable(dsBranovanCode, 8, false, "");
                // The code is column 1 of the first row. The `as` cast gives null for DBNull or
                // for any boxed type other than Int32, so christIsCode also ends null in those
                // cases.
                if (dvChristType == null || dvChristType.Count < 1 || dvChristType[0][1] == null)
                {
                    christIsCode = null;
                }
                else
                {
                    christIsCode = dvChristType[0][1] as Nullable<Int32>;
                }
                #endregion

                #region 예배조회
                // A fresh dataset again, so the worship codes do not mix with the account codes
                // loaded above.
                DataTable dt_CHRIST_CODE_OFFERING = new DsBRANOVAN().Tables["CHRIST_CODE"];

                dt_CHRIST_CODE_OFFERING.Clear();
                //예배 코드를 가져온다.
                App.dbCmdHelper.mChristCode_TreeSelect(dt_CHRIST_CODE_OFFERING, false, true, false, 26);
                // Inserting a blank row at position 0 lets the combo show "no service".
                // mUser_Import_Insert maps its empty text to DBNull.
                DataRow drNew = dt_CHRIST_CODE_OFFERING.NewRow();
                drNew["CD_SEQ"] = DBNull.Value;
                drNew["CD_CODE"] = DBNull.Value;
                drNew["CD_TEXT"] = "";
                drNew["EXT_CD_TEXT"] = "";
                dt_CHRIST_CODE_OFFERING.Rows.InsertAt(drNew, 0);

                dvCode_Worship = dt_CHRIST_CODE_OFFERING.DefaultView;
                gridColumn_ComboBoxEdit_WORSHIP_SEQ.ItemsSource = dvCode_Worship;
                comboBoxEdit_WORSHIP.ItemsSource = dvCode_Worship;
                #endregion

                #region 성도이름 조회
                // MINI_CHRIST_MEMBER is refilled on every init. The grid column gets the default
                // view directly so that the type filter on the input lookup never hides names
                // already shown in the grid.
                christ_mini = dsBranovanCode.Tables["MINI_CHRIST_MEMBER"];
                christ_mini.Clear();
                App.dbCmdHelper.fChristMemberSelect_Mini(christ_mini);
                christMiniView = christ_mini.DefaultView;

                lookUpEditChrist.ItemsSource = christMiniView;
                gridColumn_lookUpEditChrist.ItemsSource = christ_mini.DefaultView;
                #endregion

            }
            catch (Exception ex)
            {
                // A failure here only shows a message, so the views assigned before the failing
                // step keep their earlier values.
                MessageBox.Show("코드 초기화에 실패하였습니다. 다시 시도하여 주세요 \n" + ex.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 입력폼 초기화
        /// </summary>
        private void mUser_Import_InputData_Init()
        {
            // The shared application timestamp is renewed here, and fUserInitControl later uses it
            // to focus the navigator.
            App.appDateTimeNowInit = DateTime.Now;

            // The flag is lowered before setting the editor so that its change handler only resets
            // the flag instead of reloading. It is then forced back to true in case no change
            // event fired.
            isChangeReSelect_InDate = false;
            dateEdit_IN_DATE.EditValue = App.appDateTimeNowInit.ToString("yyyy-MM-dd");
            isChangeReSelect_InDate = true;

            lookUpEditAccount.SelectedIndex = -1;
            lookUpEditAccount.Text = null;

            // Index 0 is the blank placeholder row, so new entries start with no worship service.
            if (dvCode_Worship.Count > 0)
            {
                comboBoxEdit_WORSHIP.SelectedIndex = 0;
            }
            else
            {
                comboBoxEdit_WORSHIP.SelectedIndex = -1;
            }
            this.textEdit_AMOUNT.EditValue = decimal.Parse(App._CurrencyPoint);

            lookUpEditChrist.SelectedIndex = -1;
            lookUpEditChrist.Text = null;
            textEdit_FI_NoChrist.Text = "";
            textEdit_FI_COMM_GIFTER.Text = "";

            dateEdit_IN_DATE.Focus();
        }

        /// <summary>
        /// Clears only the per-gift fields: giver, gifter note and amount. Date, account and
        /// worship stay as they are, so several gifts can be entered in a row for the same day and
        /// account.
        /// </summary>
        private void mUser_Import_InputPin_Init()
        {
            // Only the field of the visible giver mode is cleared. The hidden one keeps its value
            // until the next insert overwrites it.
            if (stackPanel_IsChrist.Visibility != Visibility.Visible)
            {
                textEdit_FI_NoChrist.Text = "";
            }
            else
            {
                lookUpEditChrist.SelectedIndex = -1;
                lookUpEditChrist.Text = null;
            }

            textEdit_FI_COMM_GIFTER.Text = "";
            textEdit_AMOUNT.EditValue = decimal.Parse(App._CurrencyPoint);

            // Focus follows the radio button rather than the panel visibility, which the two radio
            // handlers keep in line with it.
            if (radioBUtton_IsChrist.IsChecked == true)
            {
                lookUpEditChrist.Focus();
            }
            else
            {
                textEdit_FI_NoChrist.Focus();
            }
        }

        /// <summary>
        /// Reloads the per-account totals for the selected day and shows their grand total.
        /// </summary>
        private void mUser_Summary_Select()
        {
            dt2DChart.Clear();
            // Both ends of the period are the same date, so the summary covers exactly the
            // selected day.
            DateTime dtSearch1 = dateEdit_IN_DATE.DateTime;
            DateTime dtSearch2 = dateEdit_IN_DATE.DateTime;
            App.dbCmdHelper.mFinance_Import_Summary_PeriodDate(dt2DChart, ImportType.Offering, dtSearch1, dtSearch2);
            listBox_AccoutSummary.ItemsSource = dt2DChart.DefaultView;

            Decimal dTotal = decimal.Parse("0.00");
            // Blank and null sums are skipped. For example, sums of 10000 and 5000 give 15000. A
            // non-numeric value makes decimal.Parse throw, and every caller catches that.
            foreach (DataRowView drv in dt2DChart.DefaultView)
            {
                if (drv["TOT_AMOUNT_SUM"] != null && drv["TOT_AMOUNT_SUM"] != DBNull.Value && !String.IsNullOrWhiteSpace(drv["TOT_AMOUNT_SUM"].ToString()))
                {
                    dTotal += decimal.Parse(drv["TOT_AMOUNT_SUM"].ToString());
                }
            }
            textBlock_Amout_total.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(dTotal);
        }

        /// <summary>
        /// Totals FI_AMOUNT over the rows currently in the grid table and shows the result in
        /// textBlock_Amout_Search, separately from the database summary total.
        /// </summary>
        private void mUser_ReSummary()
        {
            Decimal dTotalN = decimal.Parse("0.00");
            Decimal dTemp;
            DataRow dr;
            foreach (DataRowView drv in dtImport.DefaultView)
            {
                dTemp = decimal.Parse("0.00");
                dr = drv.Row;
                if (dr["FI_AMOUNT"] != null && dr["FI_AMOUNT"] != DBNull.Value)
                {
                    // TryParse skips values that cannot be parsed instead of failing, so one bad
                    // cell does not block the running total.
                    if (decimal.TryParse(dr["FI_AMOUNT"].ToString(), out dTemp))
                    {
                        dTotalN += dTemp;
                    }
                }
            }
            textBlock_Amout_Search.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(dTotalN);
        }

        private void mUser_Import_Select()
        {
            // The query needs a date. An empty editor stops here, before anything is cleared.
            if (string.IsNullOrWhiteSpace(dateEdit_IN_DATE.Text))
            {
                MessageBox.Show("조회일을 입력하여 주세요.");
                dateEdit_IN_DATE.Focus();
                return;
            }

            ArrayList alParameter = new ArrayList();
            // The day is sent as a yyyy-MM-dd string.
            alParameter.Add(dateEdit_IN_DATE.DateTime.ToString("yyyy-MM-dd"));
            ArrayList alParameterC = null;
            int iType = (int)ImportType.Offering;
            try
            {
                // Cleared before the fill so that rows from the previously selected day never
                // remain. The search total shows App._CurrencyPoint until mUser_ReSummary
                // recomputes it.
                dtImport.Clear();
                textBlock_Amout_Search.Text = App._CurrencyPoint;
                //헌금 조회
                App.dbCmdHelper.mFinance_Import_Select(dsBranovan, false, alParameter, null, null, iType, null, null, null, null, null, null, null, alParameterC, null, null, null);
                mUser_ReSummary();
            }
            catch (Exception ex)
            {
                MessageBox.Show("헌금 내역 불로오기가 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + ex.Message);

            }


            // A separate try block, so a failing summary does not discard a grid that has already
            // loaded.
            try
            {
                mUser_Summary_Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show("통계자료 불로오기가 실패하였습니다. 내용을 확인하여 주세요.\n" + ex.Message);
            }

        }

        /// <summary>
        /// Validates the input panel, saves one offering row and appends it to the grid. Returns
        /// false when validation or the save fails, and true otherwise, even if the totals fail to
        /// refresh afterwards.
        /// </summary>
        private Boolean mUser_Import_Insert()
        {
            if (lookUpEditAccount.SelectedIndex < 0 || lookUpEditAccount.Text == null || string.IsNullOrWhiteSpace(lookUpEditAccount.Text.ToString()))
            {
                MessageBox.Show("헌금 계정을 선택하여 주세요", "[계정선택]", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                lookUpEditAccount.Focus();

                return false;
            }

            if (textEdit_AMOUNT.EditValue == null || string.IsNullOrWhiteSpace(textEdit_AMOUNT.EditValue.ToString()))
            {
                MessageBox.Show("금액을 입력하여 주세요");
                textEdit_AMOUNT.Focus();
                return false;
            }

            // Negative amounts are rejected and zero is accepted; for example -500 stops here
            // while 0 goes on. The cast expects the editor to hold a boxed decimal.
            if ((Decimal)textEdit_AMOUNT.EditValue < decimal.Parse("0.00"))
            {
                MessageBox.Show("음수는 입력하실수 없습니다.");
                textEdit_AMOUNT.Focus();
                return false;
            }

            // The row is created but not added to dtImport until the database insert succeeds, so
            // a failed insert leaves the grid unchanged.
            DataRow dr = dtImport.NewRow();
            dr["FI_GRID_CHECKED"] = false;
            dr["FI_SEQ"] = DBNull.Value;
            dr["FI_IN_COUNT"] = DBNull.Value;
            // Falls back to the current time when the date editor is empty.
            if (string.IsNullOrWhiteSpace(dateEdit_IN_DATE.Text))
            {
                dr["FI_IN_DATE"] = DateTime.Now;
            }
            else
            {
                dr["FI_IN_DATE"] = dateEdit_IN_DATE.DateTime;
            }
            dr["FI_REG_TIMESTAMP"] = DBNull.Value;
            dr["FI_MOD_TIMESTAMP"] = DBNull.Value;
            dr["FI_REG_CM_SEQ"] = DBNull.Value;
            dr["FI_REG_ADM_SEQ"] = 0;
            dr["FI_MOD_CM_SEQ"] = DBNull.Value;
            dr["FI_MOD_ADM_SEQ"] = DBNull.Value;
            dr["FI_IMPORT_TYPE"] = (int)ImportType.Offering;
            dr["FI_PAY_TYPE"] = DBNull.Value;
            dr["FI_PAY_TYPE_COMMENT"] = DBNull.Value;
            if (this.textEdit_AMOUNT.EditValue == null || string.IsNullOrWhiteSpace(textEdit_AMOUNT.EditValue.ToString()))
            {
                dr["FI_AMOUNT"] = decimal.Parse("0.00");
            }
            else
            {
                dr["FI_AMOUNT"] = (decimal)textEdit_AMOUNT.EditValue;
            }

            dr["FI_ORG_YEAR"] = DBNull.Value;
            dr["FI_ORG_SEQ"] = DBNull.Value;
            // Member mode stores the selected member's CM_SEQ and CM_NAME. Non-member mode clears
            // both and stores the typed name in FI_ADD_VAR1 instead. Apostrophes are removed from
            // the text, so "O'Neil" is stored as "ONeil", and a name that is blank after trimming
            // is stored as DBNull.
            if (radioBUtton_IsChrist.IsChecked == true)
            {
                if (this.lookUpEditChrist.SelectedItem == null || this.lookUpEditChrist.Text == null || string.IsNullOrEmpty(this.lookUpEditChrist.Text.Trim().Replace("'", "")))
                {
                    dr["FI_DEBTOR_CM_SEQ"] = DBNull.Value;
                    dr["FI_DEBTOR_CM_NAME"] = DBNull.Value;
                }
                else
                {
                    DataRow drChu = ((DataRowView)this.lookUpEditChrist.SelectedItem).Row;
                    dr["FI_DEBTOR_CM_SEQ"] = drChu["CM_SEQ"];
                    dr["FI_DEBTOR_CM_NAME"] = drChu["CM_NAME"];
                }
            }
            else
            {
                dr["FI_DEBTOR_CM_SEQ"] = DBNull.Value;
                dr["FI_DEBTOR_CM_NAME"] = DBNull.Value;
                if (this.textEdit_FI_NoChrist == null || string.IsNullOrEmpty(this.textEdit_FI_NoChrist.Text.Trim().Replace("'", "")))
                {
                    dr["FI_ADD_VAR1"] = DBNull.Value;
                }
                else
                {
                    dr["FI_ADD_VAR1"] = this.textEdit_FI_NoChrist.Text.Trim().Replace("'", "");
                }
            }

            dr["FI_VERIFICATION_CM_SEQ"] = DBNull.Value;
            dr["FI_VERIFICATION_CM_NAME"] = DBNull.Value;
            if (string.IsNullOrWhiteSpace(textEdit_FI_COMM_GIFTER.Text))
            {
                dr["FI_COMM_GIFTER"] = DBNull.Value;
            }
            else
            {
                dr["FI_COMM_GIFTER"] = textEdit_FI_COMM_GIFTER.Text.Trim().Replace("'", "");
            }

            // The account display text comes from the code's EXT_CD_TEXT, and a blank text is
            // stored as DBNull so the grid column shows nothing.
            if (lookUpEditAccount.SelectedIndex < 0 || lookUpEditAccount.SelectedItem == null || lookUpEditAccount.Text == null || string.IsNullOrWhiteSpace(lookUpEditAccount.Text.ToString()))
            {
                dr["FI_ACCOUNT"] = DBNull.Value;
                dr["EXT_FI_ACCOUNT_FULL_TEXT"] = DBNull.Value;
            }
            else
            {
                DataRow drChu = ((DataRowView)lookUpEditAccount.SelectedItem).Row;
                dr["FI_ACCOUNT"] = drChu["CD_SEQ"];
                String temp = "";
                if (drChu["EXT_CD_TEXT"] != null && drChu["EXT_CD_TEXT"] != DBNull.Value)
                {
                    temp = drChu["EXT_CD_TEXT"].ToString();
                }

                if (temp == null || string.IsNullOrWhiteSpace(temp))
                {
                    dr["EXT_FI_ACCOUNT_FULL_TEXT"] = DBNull.Value;
                }
                else
                {
                    dr["EXT_FI_ACCOUNT_FULL_TEXT"] = temp;
                }
            }

            dr["FI_COMMENT"] = DBNull.Value;

            // The blank placeholder row has empty text, so choosing it stores DBNull rather than
            // an empty worship code.
            if (comboBoxEdit_WORSHIP.Text == null || string.IsNullOrWhiteSpace(comboBoxEdit_WORSHIP.Text.ToString()) || comboBoxEdit_WORSHIP.SelectedIndex < 0)
            {
                dr["FI_WORSHIP_SEQ"] = DBNull.Value;
            }
            else
            {
                dr["FI_WORSHIP_SEQ"] = comboBoxEdit_WORSHIP.EditValue;
            }


            dr["FI_USED"] = true;
            dr["FI_DEELTED"] = false;

            try
            {
                // The key returned by the database is written back so that later updates and
                // deletes can find this row by FI_SEQ.
                Int64 intSeq = App.dbCmdHelper.mFinance_Import_Insert(dr);
                dr["FI_SEQ"] = intSeq;
            }
            catch (Exception ex)
            {
                dr = null;
                MessageBox.Show("헌금 입력이 실패하였습니다. 잠시후 다시 시도하여 주세요[E5001]\n" + ex.Message);
                return false;
            }

            dtImport.Rows.Add(dr);

            // The entry is already saved at this point, so a totals failure is reported but does
            // not change the result.
            try
            {
                mUser_ReSummary();
                mUser_Summary_Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show("통계자료 불로오기가 실패하였습니다. 내용을 확인하여 주세요.\n" + ex.Message);
            }

            return true;
        }

        /// <summary>
        /// Saves drCurrentImport after stamping it with the current modification time and admin 0.
        /// On failure the two stamp fields are restored and the exception is rethrown. Callers must
        /// restore the fields they edited themselves.
        /// </summary>
        private void mUser_Import_Update()
        {
            Object oModDay = drCurrentImport["FI_MOD_TIMESTAMP"];
            Object oModAdm = drCurrentImport["FI_MOD_ADM_SEQ"];

            Int64 intReturn = -1;
            try
            {
                drCurrentImport["FI_MOD_TIMESTAMP"] = DateTime.Now;
                drCurrentImport["FI_MOD_ADM_SEQ"] = 0;
                intReturn = App.dbCmdHelper.mFinance_Import_Update(drCurrentImport);
                // A negative return is treated as a failed update, and the throw sends it to the
                // restore path below.
                if (intReturn < 0)
                {
                    throw new Exception("헌금 데이터를 수정하지 못하였습니다. [NE001]");
                }
                // The grid's pending edit is committed only after the database accepted the row.
                finance_Offering_GridControl.View.CommitEditing();
                try
                {
                    mUser_ReSummary();
                    mUser_Summary_Select();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("통계자료 불로오기가 실패하였습니다. 내용을 확인하여 주세요.\n" + ex.Message);
                }
            }
            catch (Exception ex)
            {
                drCurrentImport["FI_MOD_TIMESTAMP"] = oModDay;
                drCurrentImport["FI_MOD_ADM_SEQ"] = oModAdm;

                throw new Exception(ex.Message, ex);
            }

        }

        /// <summary>
        /// Deletes every checked row after one confirmation. It returns early with a notice when
        /// nothing is checked.
        /// </summary>
        private void mUser_Import_Delete()
        {
            Boolean bChecked = false;
            foreach (DataRowView drv in dtImport.DefaultView)
            {
                if (drv["FI_GRID_CHECKED"] != null && drv["FI_GRID_CHECKED"] != DBNull.Value && (Boolean)drv["FI_GRID_CHECKED"])
                {
                    bChecked = true;
                    break;
                }
            }
            if (!bChecked)
            {
                MessageBox.Show("삭대할 항목이 선택되지 않았습니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // The default button is No, so pressing Enter in the dialog does not delete anything.
            MessageBoxResult mr = MessageBox.Show("정말 삭제하시겠습니까? 삭제된 데이터는 복구 하실수 없습니다.", "헌금삭제", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
            if (mr == MessageBoxResult.Yes)
            {
                try
                {
                    int intRtnCode;
                    foreach (DataRowView drv in dtImport.DefaultView)
                    {
                        if (drv["FI_GRID_CHECKED"] != null && drv["FI_GRID_CHECKED"] != DBNull.Value && (Boolean)drv["FI_GRID_CHECKED"])
                        {
                            intRtnCode = -1;
                            // Deletes by the row's FI_SEQ with apostrophes removed. The row leaves
                            // the grid only when the return code is zero or more, so a row the
                            // database refused stays visible.
                            intRtnCode = App.dbCmdHelper.mFinance_Import_Delete(drv["FI_SEQ"].ToString().Trim().Replace("'", ""), true);
                            if (intRtnCode > -1)
                            {
                                dtImport.Rows.Remove(drv.Row);
                            }

                            try
                            {
                                // Totals are recomputed after each deleted row, not once at the
                                // end.
                                mUser_ReSummary();
                                mUser_Summary_Select();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("통계자료 불로오기가 실패하였습니다. 내용을 확인하여 주세요.\n" + ex.Message);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show("성도삭제에 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Opens the member search dialog modally with the owner window disabled. The dialog writes
        /// its result into alChrist. When it returns a result, element 0 is parsed as Int64 and set
        /// as the lookup's EditValue, which selects that member.
        /// </summary>
        private void mUser_Search_Offering_User()
        {
            ArrayList alChrist = new ArrayList();//id, index, 성명    
            PopChristSearchSingle childWindow = new PopChristSearchSingle(alChrist, SelectedChristMode.SimpleChristianData);
            childWindow.Owner = Window.GetWindow(this);
            childWindow.Owner.IsEnabled = false;
            childWindow.ShowActivated = true;
            Nullable<Boolean> mainWindowResult = childWindow.ShowDialog();

            // The owner is re-enabled after ShowDialog returns, whatever the dialog result was.
            childWindow.Owner.IsEnabled = true;

            if (alChrist.Count > 0)
            {
                this.lookUpEditChrist.EditValue = Int64.Parse(alChrist[0].ToString());
            }

            this.lookUpEditChrist.Focus();
        }

        /// <summary>
        /// Keeps drCurrentImport and the saved debtor values in line with the focused grid row.
        /// Delete is enabled only while a row is focused.
        /// </summary>
        private void finance_Offering_TableView_FocusedRowHandleChanged(object sender, DevExpress.Xpf.Grid.FocusedRowHandleChangedEventArgs e)
        {
            if (finance_Offering_GridControl.GetFocusedRow() == null)
            {
                drCurrentImport = null;
                button_Import_Delete.IsEnabled = false;
                objDebtor_SEQ = null;
                objDebtor_NAME = null;
            }
            else
            {
                drCurrentImport = ((DataRowView)finance_Offering_GridControl.GetFocusedRow()).Row;
                button_Import_Delete.IsEnabled = true;
                objDebtor_SEQ = drCurrentImport["FI_DEBTOR_CM_SEQ"];
                objDebtor_NAME = drCurrentImport["FI_DEBTOR_CM_NAME"];
            }

        }

        /// <summary>
        /// Clicking the checkbox column flips FI_GRID_CHECKED on the focused row. A null or blank
        /// value becomes false rather than true.
        /// </summary>
        private void finance_Offering_TableView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Grid.TableView vw = (DevExpress.Xpf.Grid.TableView)sender;
            vw.GetRowHandleByMouseEventArgs(e);

            DevExpress.Xpf.Grid.ColumnBase column = vw.GetColumnByMouseEventArgs(e);

            if (column != null && column.Name == "gridColumn_FI_GRID_CHECKED" && drCurrentImport != null)
            {
                if (drCurrentImport["FI_GRID_CHECKED"] == null || drCurrentImport["FI_GRID_CHECKED"] == DBNull.Value || String.IsNullOrWhiteSpace(drCurrentImport["FI_GRID_CHECKED"].ToString()))
                {
                    drCurrentImport["FI_GRID_CHECKED"] = false;
                }
                else
                {
                    if ((Boolean)drCurrentImport["FI_GRID_CHECKED"])
                    {
                        drCurrentImport["FI_GRID_CHECKED"] = false;
                    }
                    else
                    {
                        drCurrentImport["FI_GRID_CHECKED"] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Applies a grid cell edit to drCurrentImport and saves it. Some columns first map the
        /// chosen key to its display values or refuse blank input. If the save throws, the fields
        /// for the edited column are put back and a message is shown.
        /// </summary>
        private void finance_Offering_TableView_CellValueChanged(object sender, DevExpress.Xpf.Grid.CellValueChangedEventArgs e)
        {
            object oTemp = null;
            DataRow drChu = null;

            if (e.Column.Name != "FI_GRID_CHECKED")
            {
                try
                {
                    switch (e.Column.Name)
                    {
                        case "gridColumn_IN_DATE":
                            break;
                        case "gridColumn_PAY_TYPE":
                            break;
                        case "gridColumn_AMOUNT":
                            oTemp = e.Value;
                            // A blank amount restores the old value and returns before any save.
                            if (oTemp == null || oTemp == DBNull.Value || string.IsNullOrWhiteSpace(oTemp.ToString()))
                            {
                                MessageBox.Show("금액을 입력하여 주세요");
                                drCurrentImport["FI_AMOUNT"] = e.OldValue;
                                return;
                            }
                            break;
                        case "gridColumn_ACCOUNT":
                            // The new CD_SEQ is matched as a string against the account view. When
                            // no account matches, the display text is restored and nothing is
                            // saved.
                            foreach (DataRowView dr in dvCode_Account_LookUp)
                            {
                                if (dr["CD_SEQ"] != null && dr["CD_SEQ"] != DBNull.Value &&
                                    !String.IsNullOrWhiteSpace(dr["CD_SEQ"].ToString()) && e.Value.ToString() == dr["CD_SEQ"].ToString())
                                {
                                    drChu = dr.Row;
                                    break;
                                }
                            }

                            if (drChu == null)
                            {
                                drCurrentImport["EXT_FI_ACCOUNT_FULL_TEXT"] = e.OldValue;
                                return;
                            }
                            else
                            {
                                // The old account key is kept in oTemp so that the catch block can
                                // restore it if the save fails.
                                oTemp = drCurrentImport["FI_ACCOUNT"];
                                drCurrentImport["FI_ACCOUNT"] = drChu["CD_SEQ"];

                                drCurrentImport["EXT_FI_ACCOUNT_FULL_TEXT"] = drChu["EXT_CD_TEXT"];
                            }
                            break;
                        case "gridColumn_DEBTOR_CM_NAME":
                            #region 성도정보 수정

                            String cmName = "";
                            String cmSeq = "";

                            // The chosen CM_SEQ is matched as a string against the member list to
                            // find the member's name.
                            foreach (DataRowView dr in christ_mini.DefaultView)
                            {
                                if (dr["CM_SEQ"] != null && dr["CM_SEQ"] != DBNull.Value && !String.IsNullOrWhiteSpace(dr["CM_SEQ"].ToString()) && e.Value.ToString() == dr["CM_SEQ"].ToString())
                                {
                                    cmSeq = dr["CM_SEQ"].ToString();
                                    cmName = dr["CM_NAME"].ToString();
                                    break;
                                }
                            }

                            // An unknown member clears both debtor fields and returns before
                            // mUser_Import_Update, so this change is not saved here.
                            if (string.IsNullOrWhiteSpace(cmSeq))
                            {
                                drCurrentImport["FI_DEBTOR_CM_SEQ"] = DBNull.Value;
                                drCurrentImport["FI_DEBTOR_CM_NAME"] = DBNull.Value;
                                return;
                            }
                            else
                            {
                                drCurrentImport["FI_DEBTOR_CM_SEQ"] = e.Value;
                                // The name is stored with apostrophes removed, or as DBNull when
                                // it is blank after trimming.
                                if(cmName != null && !string.IsNullOrWhiteSpace(cmName.Trim().Replace("'","")))
                                {
                                    drCurrentImport["FI_DEBTOR_CM_NAME"] = cmName.Trim().Replace("'", "");
                                }
                                else
                                {
                                    drCurrentImport["FI_DEBTOR_CM_NAME"] = DBNull.Value;
                                }
                            }
                            #endregion
                            break;
                        case "gridColumn_WORSHIP_SEQ":
                            #region 예배 구분시
                            // Keeps the previous worship key for the catch block, since the row
                            // already holds the new one.
                            oTemp = e.OldValue;
                            #endregion
                            break;

                    }



                    mUser_Import_Update();
                }
                catch (Exception ex)
                {
                    switch (e.Column.Name)
                    {
                        case "gridColumn_IN_DATE":
                            drCurrentImport["FI_IN_DATE"] = e.OldValue;
                            break;
                        case "gridColumn_PAY_TYPE":
                            drCurrentImport["FI_PAY_TYPE"] = e.OldValue;
                            break;
                        case "gridColumn_AMOUNT":
                            drCurrentImport["FI_AMOUNT"] = e.OldValue;
                            break;
                        case "gridColumn_ACCOUNT":
                            drCurrentImport["FI_ACCOUNT"] = oTemp;
                            drCurrentImport["EXT_FI_ACCOUNT_FULL_TEXT"] = e.OldValue;
                            break;
                        case "gridColumn_DEBTOR_CM_NAME":
                            // Debtor fields are restored from the values captured when the row
                            // gained focus, not from e.OldValue.
                            drCurrentImport["FI_DEBTOR_CM_SEQ"] = objDebtor_SEQ;
                            drCurrentImport["FI_DEBTOR_CM_NAME"] = objDebtor_NAME;
                            break;
                        case "gridColumn_COMM_NoChrist":
                            drCurrentImport["FI_ADD_VAR1"] = e.OldValue;
                            break;
                        case "gridColumn_COMM_GIFTER":
                            drCurrentImport["FI_COMM_GIFTER"] = e.OldValue;
                            break;
                        case "gridColumn_WORSHIP_SEQ":
                            drCurrentImport["FI_WORSHIP_SEQ"] = oTemp;
                            break;
                        case "gridColumn_COMMENT":
                            drCurrentImport["FI_COMMENT"] = e.OldValue;
                            break;
                            
                    }

                    MessageBox.Show("수정에 실패하였습니다. 화면을 닫으신후 다시 시도하여 주세요.\n\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Each click flips the shared flag and writes it to every row. The first click checks all
        /// rows and the second unchecks all, whatever the rows were set to before.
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

            foreach (DataRowView drv in dtImport.DefaultView)
            {
                drv.Row["FI_GRID_CHECKED"] = isGridAllChecked;
            }
        }
        private void grdColumn_ButtonInfo_Seach_CM_NAME_Click(object sender, RoutedEventArgs e)
        {
            m_Change_GridChrist();
        }

        /// <summary>
        /// Makes the focused entry anonymous after a confirmation. It does nothing when no row is
        /// focused or the entry already has no member.
        /// </summary>
        private void grdColumn_ButtonInfo_Clear_CM_NAME_Click(object sender, RoutedEventArgs e)
        {
            if (this.drCurrentImport == null)
            {
                return;
            }

            if (drCurrentImport["FI_DEBTOR_CM_SEQ"] == null || drCurrentImport["FI_DEBTOR_CM_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(drCurrentImport["FI_DEBTOR_CM_SEQ"].ToString()))
            {
                return;
            }
            MessageBoxResult mr = MessageBox.Show("무기명으로 변경하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.No);
            if (mr != MessageBoxResult.Yes)
            {
                return;
            }
            String oldCmSeq = "";
            String oldCmName = "";

            // The old values are kept as strings, so a DBNull name comes back as an empty string
            // if the update fails.
            oldCmSeq = drCurrentImport["FI_DEBTOR_CM_SEQ"].ToString();
            oldCmName = drCurrentImport["FI_DEBTOR_CM_NAME"].ToString();

            drCurrentImport["FI_DEBTOR_CM_SEQ"] = DBNull.Value;
            drCurrentImport["FI_DEBTOR_CM_NAME"] = DBNull.Value;
            try
            {
                mUser_Import_Update();
            }
            catch (Exception ex)
            {
                drCurrentImport["FI_DEBTOR_CM_SEQ"] = oldCmSeq;
                drCurrentImport["FI_DEBTOR_CM_NAME"] = oldCmName;
                MessageBox.Show("수정에 실패하였습니다. 다시 시도하여 주세요\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the member search for the focused grid row and writes element 0 as the debtor key
        /// and element 1 as the debtor name. It then saves the row, and restores the previous
        /// values as strings if the save fails.
        /// </summary>
        private void m_Change_GridChrist()
        {
            if (this.drCurrentImport == null)
            {
                return;
            }

            ArrayList alChrist = new ArrayList();//id, index, 성명    
            PopChristSearchSingle childWindow = new PopChristSearchSingle(alChrist, SelectedChristMode.SimpleChristianData);

            childWindow.Owner = Window.GetWindow(this);
            childWindow.Owner.IsEnabled = false;
            childWindow.ShowActivated = true;
            Nullable<Boolean> mainWindowResult = childWindow.ShowDialog();
            childWindow.Owner.IsEnabled = true;


            String oldCmSeq = "";
            String oldCmName = "";
            if (alChrist.Count > 0)
            {
                oldCmSeq = drCurrentImport["FI_DEBTOR_CM_SEQ"].ToString();
                oldCmName = drCurrentImport["FI_DEBTOR_CM_NAME"].ToString();
                drCurrentImport["FI_DEBTOR_CM_SEQ"] = alChrist[0].ToString();
                drCurrentImport["FI_DEBTOR_CM_NAME"] = alChrist[1].ToString();
                try
                {
                    mUser_Import_Update();
                }
                catch (Exception ex)
                {
                    drCurrentImport["FI_DEBTOR_CM_SEQ"] = oldCmSeq;
                    drCurrentImport["FI_DEBTOR_CM_NAME"] = oldCmName;
                    MessageBox.Show("수정에 실패하였습니다. 다시 시도하여 주세요\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// After a successful insert it moves to the new last row and clears only the per-gift
        /// fields, ready for the next entry.
        /// </summary>
        private void button_Import_Insert_Click(object sender, RoutedEventArgs e)
        {
            Boolean bResult = false;
            bResult = mUser_Import_Insert();
            if (bResult)
            {
                finance_Offering_TableView.MoveLastRow();
                mUser_Import_InputPin_Init();
            }
        }

        private void button_Import_Delete_Click(object sender, RoutedEventArgs e)
        {
            mUser_Import_Delete();
        }
        private void button_Search_VERIFICATION_Click(object sender, RoutedEventArgs e)
        {
            mUser_Import_InputPin_Init();
            dateEdit_IN_DATE.Focus();
        }

        /// <summary>
        /// Adds a fixed increment chosen by the clicked image's name. For example, 30000 plus
        /// button_Add_Amount_5t gives 80000. An unknown name adds nothing.
        /// </summary>
        private void button_add_Amount(object sender, MouseButtonEventArgs e)
        {
            if (textEdit_AMOUNT.EditValue == null || string.IsNullOrWhiteSpace(textEdit_AMOUNT.EditValue.ToString()))
            {

                this.textEdit_AMOUNT.EditValue = decimal.Parse("0.00");
            }
            Decimal dAmount = (Decimal)textEdit_AMOUNT.EditValue;

            Image ib = (Image)sender;
            switch (ib.Name)
            {
                case "button_Add_Amount_100t":
                    dAmount += 1000000.00m;
                    break;
                case "button_Add_Amount_50t":
                    dAmount += 500000.00m;
                    break;
                case "button_Add_Amount_10t":
                    dAmount += 100000.00m;
                    break;
                case "button_Add_Amount_5t":
                    dAmount += 50000.00m;
                    break;
                case "button_Add_Amount_3t":
                    dAmount += 30000.00m;
                    break;
                case "button_Add_Amount_1t":
                    dAmount += 10000.00m;
                    break;

                case "button_Add_Amount_5s":
                    dAmount += 5000.00m;
                    break;
                case "button_Add_Amount_1s":
                    dAmount += 1000.00m;
                    break;
            }
            // If the result would reach 10^15, the click is ignored and the current amount stays
            // unchanged.
            if (dAmount >= 1000000000000000.00m)
            {
                return;
            }
            this.textEdit_AMOUNT.EditValue = dAmount;
        }

        private void buttonInfo_Pop_Search_DEBTOR_CM_Click(object sender, RoutedEventArgs e)
        {
            mUser_Search_Offering_User();
        }

        private void buttonInfo_Clear_DEBTOR_CM_Click(object sender, RoutedEventArgs e)
        {
            lookUpEditChrist.SelectedIndex = -1;
            lookUpEditChrist.Text = null;
        }
        
        private void button_Clear_Amount_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.textEdit_AMOUNT.EditValue = decimal.Parse(App._CurrencyPoint.ToString().Trim());
        }

        private void button_DateSelect_Today_Click(object sender, RoutedEventArgs e)
        {
            // The flag is raised so that the editor's change handler reloads the entries for
            // today.
            App.appDateTimeNowInit = DateTime.Now;
            isChangeReSelect_InDate = true;
            dateEdit_IN_DATE.DateTime = App.appDateTimeNowInit;
        }

        /// <summary>
        /// With the flag raised, it lowers it, moves the navigator to the same date and reloads.
        /// With the flag lowered, it only raises it again, which absorbs a change made by the other
        /// control or by code.
        /// </summary>
        private void dateEdit_IN_DATE_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (isChangeReSelect_InDate)
            {
                isChangeReSelect_InDate = false;
                dateNavigator_AttendDay.FocusedDate = dateEdit_IN_DATE.DateTime;
                mUser_Import_Select();
            }
            else
            {
                isChangeReSelect_InDate = true;
            }
        }

        /// <summary>
        /// Mirror of the editor handler, so a date picked in the navigator updates the editor and
        /// loads that day once.
        /// </summary>
        private void dateNavigator_AttendDay_SelectedDatesChanged(object sender, EventArgs e)
        {
            if (isChangeReSelect_InDate)
            {
                isChangeReSelect_InDate = false;
                dateEdit_IN_DATE.DateTime = dateNavigator_AttendDay.FocusedDate;
                mUser_Import_Select();
            }
            else
            {
                isChangeReSelect_InDate = true;
            }
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenFinanceOfferingManage);
        }

        private void button_Move_OfferingList(object sender, RoutedEventArgs e)
        {
            CommUtility.fMoveDxPage(OpenLayoutContent.OpenOfferingStatistic);
        }

        private void Image_Setting_MouseUp(object sender, MouseButtonEventArgs e)
        {
            CommUtility.fMoveDxPage(OpenLayoutContent.OpenFinanceSetup);
        }

        /// <summary>
        /// Clears the debtor of the focused row without asking first and saves it, restoring the
        /// old values as strings if the save fails.
        /// </summary>
        private void gridColumn_buttonInfo_Clear_DEBTOR_CM_Click(object sender, RoutedEventArgs e)
        {
            if (this.drCurrentImport == null)
            {
                return;
            }
            String oldCmSeq = "";
            String oldCmName = "";

            oldCmSeq = drCurrentImport["FI_DEBTOR_CM_SEQ"].ToString();
            oldCmName = drCurrentImport["FI_DEBTOR_CM_NAME"].ToString();
            drCurrentImport["FI_DEBTOR_CM_SEQ"] = DBNull.Value;
            drCurrentImport["FI_DEBTOR_CM_NAME"] = DBNull.Value;
            try
            {
                mUser_Import_Update();
            }
            catch (Exception ex)
            {
                drCurrentImport["FI_DEBTOR_CM_SEQ"] = oldCmSeq;
                drCurrentImport["FI_DEBTOR_CM_NAME"] = oldCmName;
                MessageBox.Show("성도정보 수정에 실패하였습니다. 다시 시도하여 주세요\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void gridColumn_buttonInfo_Pop_Search_DEBTOR_CM_Click(object sender, RoutedEventArgs e)
        {
            m_Change_GridChrist();
        }

        private void lookUpEditAccount_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape clears the selection only while the popup is not open.
            if (e.Key == Key.Escape && !lookUpEditAccount.IsPopupOpen)
            {
                lookUpEditAccount.EditValue = null;
            }
        }

        private void radioBUtton_IsChrist_Checked(object sender, RoutedEventArgs e)
        {
            // The null checks keep this from failing when the handler runs before the panels are
            // assigned.
            if (stackPanel_IsChrist != null && stackPanel_IsChrist.Visibility != Visibility.Visible)
            {
                stackPanel_IsChrist.Visibility = Visibility.Visible;
            }

            if (stackPanel_NotChrist != null && stackPanel_NotChrist.Visibility == Visibility.Visible)
            {
                stackPanel_NotChrist.Visibility = Visibility.Collapsed;
            }
        }

        private void radioBUtton_IsNomal_Checked(object sender, RoutedEventArgs e)
        {
            if (stackPanel_IsChrist != null && stackPanel_IsChrist.Visibility == Visibility.Visible)
            {
                stackPanel_IsChrist.Visibility = Visibility.Collapsed;
            }

            if (stackPanel_NotChrist != null && stackPanel_NotChrist.Visibility != Visibility.Visible)
            {
                stackPanel_NotChrist.Visibility = Visibility.Visible;
            }
        }

        private void lookUpEditChrist_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && !lookUpEditChrist.IsPopupOpen)
            {
                lookUpEditChrist.EditValue = null;
            }
        }

        private void buttonInfo_Clear_AccountEdit_Click(object sender, RoutedEventArgs e)
        {
            lookUpEditAccount.Text = null;
        }

        /// <summary>
        /// A full re-initialisation: new dataset, codes reloaded, input reset and today's entries
        /// loaded.
        /// </summary>
        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            fUserInit();
        }

        private void checkBox_IsChrist_Checked(Object sender, RoutedEventArgs e)
        {
            // The filter cannot work without a member-type code, so the lookup keeps its current
            // list.
            if (christIsCode == null)
            {
                MessageBox.Show("성도구분이 설정되지 않았습니다. 성도구분을 설정하여 주세요.");
                e.Handled = false;
                return;
            }
            // Builds a row filter such as "CM_TYPE=3" for a code of 3 over the current rows of the
            // member list, and binds it to the input lookup only.
            christMiniView = new DataView(christ_mini, "CM_TYPE=" + christIsCode.ToString(), "", DataViewRowState.CurrentRows);
            lookUpEditChrist.ItemsSource = christMiniView;
        }

        private void checkBox_IsChrist_Unchecked(Object sender, RoutedEventArgs e)
        {
            // Goes back to the unfiltered default view of the member list.
            christMiniView = christ_mini.DefaultView;
            lookUpEditChrist.ItemsSource = christMiniView;
        }
    }
}
