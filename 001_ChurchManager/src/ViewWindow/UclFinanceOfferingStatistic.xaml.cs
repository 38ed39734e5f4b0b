/*
 * Lists offering entries for a date range and optional account, worship, donor and member-type
 * filters in a grid, totals their amounts, and shows a per-account summary list with a grand
 * total. The constructor runs fUserInitControl, which builds the DataSets, binds the lookup lists,
 * resets the search inputs to today and runs mUser_Import_Select and then mUser_Summary_Select.
 * Nearly every search control and every date-step button reruns that same pair. Edits made in grid
 * cells or through the donor buttons are written into drCurrentImport, the row that focus tracking
 * keeps current, and then saved by mUser_Import_Update, which also refreshes the summary. When a
 * save fails, each caller puts back the values it changed. The isChangeReSelect_InDate flag stops
 * a programmatic reset of the worship combo from starting a search.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using ChurchManager.Library;
using DevExpress.XtraPrinting;
using Microsoft.Win32;
using FirebirdSql.Data.FirebirdClient;

using System.Windows.Interop;


namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// UclFinanceOfferingStatistic.xaml에 대한 상호 작용 논리
    /// 수정 250818
    /// </summary>
    public partial class UclFinanceOfferingStatistic : UserControl
    {

        #region << 변수 정의..>>

        /// <summary>
        /// dsBranovan holds the offering rows this screen edits. dsBranovanCode is set to the same instance
        /// in fUserInitControl, so code tables and offering tables share one DataSet.
        /// </summary>
        ChurchManager.Library.DsBRANOVAN dsBranovan;
        /// <summary>
        /// Same object as dsBranovan, so the code tables and member tables read through it come
        /// from the same DataSet that holds the offering rows.
        /// </summary>
        ChurchManager.Library.DsBRANOVAN dsBranovanCode;
        /// <summary>
        /// FINANCE_IMPORT table of the shared DataSet. Its default view is the grid's ItemsSource,
        /// and mUser_Import_Select clears and refills it on every search.
        /// </summary>
        System.Data.DataTable dtImport;
        /// <summary>
        /// CHRIST_MEMBER table of the shared DataSet, emptied on every initialisation.
        /// </summary>
        System.Data.DataTable dtChrist;
        /// <summary>
        /// CHRIST_CODE_DEFINE table, emptied both in fUserInitControl and at the start of
        /// mUser_Collection_Init.
        /// </summary>
        System.Data.DataTable dtCodeDefine;

        /// <summary>
        /// Row that has grid focus, or null when no row is focused. Every edit path reads and
        /// writes this row, so each of them returns early or would fail when it is null.
        /// </summary>
        DataRow drCurrentImport;
        /// <summary>
        /// Check state that the all-check button last applied. Each click flips it and copies it
        /// into every listed row.
        /// </summary>
        bool isGridAllChecked = false;

        /// <summary>
        /// Set from App.appDateTimeNowInit during init and then replaced with DateTime.Now when the
        /// search inputs are reset.
        /// </summary>
        DateTime dateTimeInitNow;
        /// <summary>
        /// When false, the next SelectedIndexChanged on the worship search combo only sets it back
        /// to true and skips the search. Code that resets the combo clears it first so that the
        /// reset does not run a query.
        /// </summary>
        bool isChangeReSelect_InDate = false;

        /// <summary>
        /// Chart DataSet that supplies the FinanceIncome_AccountOfYear table used as the
        /// per-account summary.
        /// </summary>
        ChurchManager.Library.DsChartControl dxr;
        /// <summary>
        /// Summary rows, one per account, that fill the summary list box and are added up for the
        /// grand total.
        /// </summary>
        System.Data.DataTable dt2DChart;

        /// <summary>
        /// Account code view shared by the search lookup and the grid's account column.
        /// CellValueChanged also scans it to map a chosen CD_SEQ to its display text.
        /// </summary>
        DataView dvCode_Account_LookUp;
        /// <summary>
        /// Member list bound to the grid's donor column. CellValueChanged scans it by CM_SEQ to
        /// find the name to store.
        /// </summary>
        DataTable christ_mini;

        /// <summary>
        /// Donor sequence and name of the focused row, captured on each focus change. A failed
        /// donor edit in CellValueChanged restores these values.
        /// </summary>
        object objDebtor_SEQ, objDebtor_NAME;

        #endregion


        #region .............................. X A M L  메서드........................................


        /// <summary>
        /// InitializeComponent has to run first because fUserInitControl reads and binds named XAML
        /// controls.
        /// </summary>
        public UclFinanceOfferingStatistic()
        {
            InitializeComponent();
            this.fUserInitControl();
        }


        /// <summary>
        /// 모픈 임폴트가 로드될 때 실행되는 초기화  이벤트이다.
        /// </summary>
        private void UserControl_Initialized(object sender, EventArgs e)
        {
        }

        #endregion



        #region ...................... 사용자 정의 메서드 영역 .............................


        /// <summary>
        /// 사용자 컨드톨 초기화
        /// </summary>
        private void fUserInitControl()
        {
            // Amount cells use the currency mask that CommUtility builds for the DevExpress
            // editor.
            gridColumn_TextEdit_AMOUNT.Mask = CommUtility.Get_CurrencyPoint_MaskTo_Devexpress();

            // Overwritten with DateTime.Now a few steps later, in mUser_Search_InputData_Init.
            dateTimeInitNow = App.appDateTimeNowInit;

            // One DataSet is created and given both names, so all the table lookups below read
            // from the same instance. Running this again from the refresh button replaces every
            // table with a fresh one.
            dsBranovan = new DsBRANOVAN();
            dsBranovanCode = dsBranovan;
            dxr = new DsChartControl();


            // Summary rows come from a separate chart DataSet, not from dsBranovan.
            dt2DChart = dxr.Tables["FinanceIncome_AccountOfYear"];

            this.dtImport = dsBranovan.Tables["FINANCE_IMPORT"];
            this.dtChrist = dsBranovan.Tables["CHRIST_MEMBER"];
            this.dtCodeDefine = dsBranovanCode.Tables["CHRIST_CODE_DEFINE"];



            // Empties the tables before the lookups load, so a refresh does not mix old rows with
            // new ones.
            dtCodeDefine.Clear();
            dtChrist.Clear();

            // Lookup lists are bound first, so the "all" row at index 0 of the worship combo
            // exists when the search reset selects index 0.
            mUser_Collection_Init();
            mUser_Search_InputData_Init();

            // The grid binds to the table's default view. Later Clear and fill calls on dtImport
            // appear in the grid without rebinding.
            finance_Offering_GridControl.ItemsSource = this.dtImport.DefaultView;

            mUser_Import_Select();
            // Focus moves to the last loaded row right after the first load.
            finance_Offering_TableView.MoveLastRow();
            // The summary uses the same date editors, which now both hold today, so the first
            // summary and the first list cover the same single day.
            mUser_Summary_Select();
        }


        /// <summary>
        /// 그리드 및 기타 콜렉션 초기화
        /// </summary>
        private void mUser_Collection_Init()
        {
            try
            {
                dtCodeDefine.Clear();
                // Each list gets its own DsBRANOVAN, so its CHRIST_CODE table is not shared with
                // dsBranovan or with the other lists filled below.
                System.Data.DataTable dtRetList = new DsBRANOVAN().Tables["CHRIST_CODE"];

                // Fills the code list that the account search lookup and the grid's account column
                // both bind to. The literal arguments are passed to the helper unchanged.
                App.dbCmdHelper.mChristCode_TreeSelect(dtRetList, false, true, false, 18);
                dvCode_Account_LookUp = dtRetList.DefaultView;

                lookUpEditAccount.ItemsSource = dvCode_Account_LookUp;
                // -1 means no account filter. mUser_Import_Select adds an account only when the
                // index is 0 or higher.
                lookUpEditAccount.SelectedIndex = -1;

                gridColumn_lookUpEditAccount.ItemsSource = dvCode_Account_LookUp;


                // Worship codes for the grid's worship column. A fresh table is used so that
                // inserting the blank row does not affect the search copy.
                System.Data.DataTable dt_WorShip_Code = new DsBRANOVAN().Tables["CHRIST_CODE"];
                dt_WorShip_Code.Clear();
                App.dbCmdHelper.mChristCode_TreeSelect(dt_WorShip_Code, false, true, false, 26);
                // A row with null CD_SEQ and CD_CODE and empty text, placed at index 0, lets a
                // worship cell be set back to no value.
                DataRow drSelect = dt_WorShip_Code.NewRow();
                drSelect["CD_SEQ"] = DBNull.Value;
                drSelect["CD_CODE"] = DBNull.Value;
                drSelect["CD_TEXT"] = "";
                drSelect["EXT_CD_TEXT"] = "";

                dt_WorShip_Code.Rows.InsertAt(drSelect, 0);
                gridColumn_ComboBoxEdit_WORSHIP_SEQ.ItemsSource = dt_WorShip_Code.DefaultView;


                // Second, separate worship list for the search combo, with its own placeholder row
                // at index 0.
                System.Data.DataTable dt_WorShip_Code_Search = new DsBRANOVAN().Tables["CHRIST_CODE"];
                dt_WorShip_Code_Search.Clear();
                App.dbCmdHelper.mChristCode_TreeSelect(dt_WorShip_Code_Search, false, true, false, 26);
                drSelect = dt_WorShip_Code_Search.NewRow();
                drSelect["CD_SEQ"] = DBNull.Value;
                drSelect["CD_CODE"] = DBNull.Value;
                drSelect["CD_TEXT"] = "예배구분(전체)";
                drSelect["EXT_CD_TEXT"] = "예배구분(전체)";
                // Index 0 is the "all worship types" entry. mUser_Import_Select adds a worship
                // filter only for indexes above 0.
                dt_WorShip_Code_Search.Rows.InsertAt(drSelect, 0);
                comboBoxEdit_Search_WORSHIP.ItemsSource = dt_WorShip_Code_Search.DefaultView;
                // Clearing the flag makes the handler ignore the change to index 0. Setting it to
                // true afterwards covers the case where no change event fired because the index
                // was already 0.
                isChangeReSelect_InDate = false;
                comboBoxEdit_Search_WORSHIP.SelectedIndex = 0;
                isChangeReSelect_InDate = true;






                // Member list for the grid's donor column, taken from the shared DataSet and
                // cleared before it is refilled.
                christ_mini = dsBranovanCode.Tables["MINI_CHRIST_MEMBER"];
                christ_mini.Clear();

                App.dbCmdHelper.fChristMemberSelect_Mini(christ_mini);
                gridColumn_lookUpEditChrist.ItemsSource = christ_mini.DefaultView;
            }
            catch (Exception err)
            {
                // Any failure here shows a message and stops. Lookups bound before the failure
                // stay bound, and the ones after it are not set.
                MessageBox.Show("코드 초기화에 실패하였습니다. 다시 시도하여 주세요 \n" + err.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// 검색 데이터 입력 컨드롤 초기화
        /// </summary>
        private void mUser_Search_InputData_Init()
        {
            // Both ends of the range become today, so a fresh screen searches a single day.
            dateTimeInitNow = DateTime.Now;
            dateEdit_Search_Start_IN_DATE.DateTime = dateTimeInitNow;
            dateEdit_Search_END_IN_DATE.DateTime = dateTimeInitNow;

            // Flag cleared so that resetting the worship combo below does not run a search.
            isChangeReSelect_InDate = false;
            lookUpEditAccount.SelectedIndex = -1;
            isChangeReSelect_InDate = false;
            comboBoxEdit_Search_WORSHIP.SelectedIndex = 0;
            isChangeReSelect_InDate = true;

            // The name filter is emptied. mUser_Import_Select then sends no donor list unless the
            // no-name checkbox is off and text is present.
            textEdit_Search_DEBTOR_CM_NAME.Text = "";
        }



        /// <summary>
        /// 입출 통계를 불로온다.
        /// </summary>
        private void mUser_Summary_Select()
        {
            // Results from the earlier call are cleared before the helper refills the table for
            // the current date range, restricted to the offering import type.
            dt2DChart.Clear();

            DateTime dateTimeStart = dateEdit_Search_Start_IN_DATE.DateTime;
            DateTime dateTimeEnd = dateEdit_Search_END_IN_DATE.DateTime;


            App.dbCmdHelper.mFinance_Import_Summary_PeriodDate(dt2DChart, ImportType.Offering, dateTimeStart, dateTimeEnd);

            listBox_AccoutSummary.ItemsSource = dt2DChart.DefaultView;
            Decimal sumTotal = new Decimal(0.00);
            // Adds TOT_AMOUNT_SUM over all summary rows and skips null or blank values. For
            // example, rows holding 10000, blank and 2500 give 12500. decimal.Parse throws on text
            // that is not numeric, and that exception reaches the caller because this method has
            // no catch.
            foreach (DataRowView drv in dt2DChart.DefaultView)
            {
                if (drv["TOT_AMOUNT_SUM"] != null && drv["TOT_AMOUNT_SUM"] != DBNull.Value && !string.IsNullOrWhiteSpace(drv["TOT_AMOUNT_SUM"].ToString()))
                {
                    sumTotal = sumTotal + decimal.Parse(drv["TOT_AMOUNT_SUM"].ToString());
                }
            }

            textBlock_Amout_total.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sumTotal);

        }



        /// <summary>
        /// 임폴트 현황을 불로온다.
        /// </summary>
        private void mUser_Import_Select()
        {
            // The search stops only when both dates are blank. If just one is blank, that end of
            // the range is passed as null.
            if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text) && string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text))
            {
                MessageBox.Show("조회 시작일 또는 조회 종료일을 입력하여 주세요, \n 시작일 또는 종료일 미입력시 최근 1계월 까지 조회 됩니다.");
                dateEdit_Search_Start_IN_DATE.Focus();
                return;
            }


            String queryInDateStart = null;
            String queryInDateEnd = null;

            ArrayList alDebtor = null;

            EmSearchOfferingChristMode? emOfferingChristMode = null;

            ArrayList alAccount = null;
            ArrayList alWorship = null;

            Boolean isSearchPIN1_NotName;

            int intImportType;


            if (!string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text))
            {
                // Dates go to the helper as yyyy-MM-dd text. A blank editor leaves its bound null.
                queryInDateStart = dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyy-MM-dd");
            }

            if (!string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text))
            {
                queryInDateEnd = dateEdit_Search_END_IN_DATE.DateTime.ToString("yyyy-MM-dd");
            }



            // The account filter is a one-item list holding the CD_SEQ of the chosen lookup row.
            if (lookUpEditAccount.SelectedIndex >= 0 && !string.IsNullOrWhiteSpace(lookUpEditAccount.Text))
            {
                alAccount = new ArrayList();
                DataRowView drvAccount = (DataRowView)lookUpEditAccount.SelectedItem;
                alAccount.Add(drvAccount["CD_SEQ"]);
            }


            // Index 0 is the "all" placeholder, so the combo's EditValue is sent only for a real
            // worship choice.
            if (comboBoxEdit_Search_WORSHIP.SelectedIndex > 0 && !string.IsNullOrWhiteSpace(comboBoxEdit_Search_WORSHIP.Text))
            {
                alWorship = new ArrayList();
                alWorship.Add(comboBoxEdit_Search_WORSHIP.EditValue);
            }

            isSearchPIN1_NotName = false;
            // True only when the checkbox is checked. An indeterminate (null) state counts as
            // unchecked.
            if (CheckBox_Search_Pin_NotName.IsChecked.GetValueOrDefault() && CheckBox_Search_Pin_NotName.IsChecked != null)
            {
                isSearchPIN1_NotName = true;
            }
            else
            {
                isSearchPIN1_NotName = false;
            }

            // The donor name is sent only when the no-name search is off. It is trimmed and single
            // quotes are removed before it goes to the helper.
            if (!isSearchPIN1_NotName &&  !string.IsNullOrWhiteSpace(textEdit_Search_DEBTOR_CM_NAME.Text))
            {
                alDebtor = new ArrayList();
                alDebtor.Add(textEdit_Search_DEBTOR_CM_NAME.Text.Trim().Replace("'", ""));
            }

            // Member or non-member donor mode follows the two radio buttons. With neither checked
            // the mode stays null and is passed as null.
            if (radioBUtton_Debtor_IsChrist.IsChecked.GetValueOrDefault() && radioBUtton_Debtor_IsChrist.IsChecked != null)
            {
                emOfferingChristMode = EmSearchOfferingChristMode.Debtor_Christ;
            }
            else if (radioBUtton_Debtor_IsNomal.IsChecked.GetValueOrDefault() && radioBUtton_Debtor_IsNomal.IsChecked != null)
            {
                emOfferingChristMode = EmSearchOfferingChristMode.Debtor_NotChrist;
            }

            // The import type the query is limited to: offerings.
            intImportType = (int)ImportType.Offering;


            try
            {
                // The table is cleared first so that a new search replaces the previous rows
                // instead of adding to them.
                dtImport.Clear();


                // Shows App._CurrencyPoint until the sum below replaces it. After a failed load
                // this value stays on screen.
                textBlock_Amout_Search.Text = App._CurrencyPoint.ToString();

                // Fills dsBranovan with the offering rows that match. Arguments this screen does
                // not filter on are passed as null. The no-name flag and member mode come after
                // the account list.
                App.dbCmdHelper.mFinance_Import_Select(this.dsBranovan, false, null, queryInDateStart, queryInDateEnd, intImportType,
                                            null, null, alWorship, null, null, null, null, alDebtor, alAccount, isSearchPIN1_NotName, null, null, emOfferingChristMode);



                
                // Adds FI_AMOUNT over the loaded rows using TryParse, so null or non-numeric
                // values count as zero. For example, 3000, blank and 7000 give 10000.
                Decimal decimalAmountSum = new Decimal(0.00);
                foreach (DataRowView drv in dtImport.DefaultView)
                {
                    Decimal decimalAmount = new Decimal(0.00);

                    if (drv["FI_AMOUNT"] != null && drv["FI_AMOUNT"] != DBNull.Value && decimal.TryParse(drv["FI_AMOUNT"].ToString(), out decimalAmount))
                    {
                        decimalAmountSum = decimalAmountSum + decimalAmount;
                    }
                }

                textBlock_Amout_Search.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(decimalAmountSum);

            }
            catch (Exception err)
            {
                // A failed load leaves the table cleared or partly filled and shows the error. It
                // does not throw to the caller.
                MessageBox.Show("헌금 내역 불로오기가 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + err.Message);
            }

        }




        /// <summary>
        /// 임폴트 현황을 업데이트 한다.
        /// </summary>
        private void mUser_Import_Update()
        {
            // The previous audit values are kept so they can be put back if the save fails.
            Object oldTimestamp = drCurrentImport["FI_MOD_TIMESTAMP"];
            Object oldAdminSeq = drCurrentImport["FI_MOD_ADM_SEQ"];
            Int64 RetOfferingSEQ = -1;

            try
            {
                // Each save stamps the current time and an admin sequence of 0 onto the row before
                // it is sent.
                drCurrentImport["FI_MOD_TIMESTAMP"] = System.DateTime.Now;
                drCurrentImport["FI_MOD_ADM_SEQ"] = 0;

                // A negative return is treated as a failed save and raised, so the catch below and
                // the caller's rollback both run.
                RetOfferingSEQ = App.dbCmdHelper.mFinance_Import_Update(drCurrentImport);
                if (RetOfferingSEQ < 0)
                {
                    throw new Exception("헌금 데이터를 수정하지 못하였습니다. [NE001]");
                }

                // The grid's pending edit is committed only after the database write succeeds.
                finance_Offering_GridControl.View.CommitEditing();


                // A failed summary refresh is reported but not rethrown, so the saved row stays
                // and callers do not roll it back.
                try
                {
                    mUser_Summary_Select();
                }
                catch (Exception e)
                {
                    MessageBox.Show("통계자료 불로오기가 실패하였습니다. 내용을 확인하여 주세요.\n" + e.Message);
                }


            }
            catch(Exception ex)
            {
                // Only the audit fields are restored here. The rethrown exception lets each caller
                // restore the field it changed.
                drCurrentImport["FI_MOD_TIMESTAMP"] = oldTimestamp;
                drCurrentImport["FI_MOD_ADM_SEQ"] = oldAdminSeq;

                throw new Exception(ex.Message, ex);
            }
            
        }


        /// <summary>
        /// 검색된 목록에서 선택된 헌금 내역을 삭제한다.
        /// </summary>
        private void mUser_Import_Delete()
        {
            // First pass: if no listed row has FI_GRID_CHECKED true, the user gets a notice and
            // nothing is deleted.
            Boolean isDeleteItemExist = false;

            foreach (DataRowView drv in dtImport.DefaultView)
            {
                if (drv["FI_GRID_CHECKED"] != null && drv["FI_GRID_CHECKED"] != DBNull.Value && (Boolean)drv["FI_GRID_CHECKED"] == true)
                {
                    isDeleteItemExist = true;
                    break;
                }
            }



            if (!isDeleteItemExist)
            {
                MessageBox.Show("삭대할 항목이 선택되지 않았습니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }


            // The confirmation defaults to No. Any answer other than Yes stops the delete.
            MessageBoxResult boxResult = MessageBox.Show("정말 삭제하시겠습니까? 삭제된 데이터는 복구 하실수 없습니다.", "헌금삭제", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);

            if (boxResult != MessageBoxResult.Yes) { return; }

            try
            {
                // Each checked row is deleted by its FI_SEQ with single quotes removed. The row
                // leaves the table only when the helper returns a value above -1, and the summary
                // reloads after each row. With 3 checked rows this makes 3 delete calls and 3
                // summary loads. If an exception occurs, rows already deleted stay removed and the
                // rest are left.
                foreach (DataRowView drv in dtImport.DefaultView)
                {
                    if (drv["FI_GRID_CHECKED"] != null && drv["FI_GRID_CHECKED"] != DBNull.Value && (Boolean)drv["FI_GRID_CHECKED"] == true)
                    {

                        int ret = -1;
                        ret = App.dbCmdHelper.mFinance_Import_Delete(drv["FI_SEQ"].ToString().Trim().Replace("'", ""), true);
                        if (ret > -1)
                        {
                            dtImport.Rows.Remove(drv.Row);
                        }

                        try
                        {
                            mUser_Summary_Select();
                        }
                        catch (Exception err)
                        {
                            MessageBox.Show("통계자료 불로오기가 실패하였습니다. 내용을 확인하여 주세요.\n" + err.Message);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("성도삭제에 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + err.Message);
            }
        }

        #endregion


        #region ..............컨트롤 이벤트 영역...............................


        /// <summary>
        /// 임폴트 내역을 선택하여 주세요
        /// </summary>
        private void finance_Offering_TableView_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            // With no focused row, the edit target and donor snapshot are cleared and delete is
            // disabled, so the donor buttons return without acting.
            if(finance_Offering_GridControl.GetFocusedRow() == null)
            {
                drCurrentImport = null;
                button_Import_Delete.IsEnabled = false;
                objDebtor_SEQ = null;
                objDebtor_NAME = null;
                return;
            }

            // Captures the focused row and its current donor values, which CellValueChanged uses
            // to roll back a failed donor edit.
            drCurrentImport = ((DataRowView)finance_Offering_GridControl.GetFocusedRow()).Row;
            button_Import_Delete.IsEnabled = true;

            objDebtor_SEQ = drCurrentImport["FI_DEBTOR_CM_SEQ"];
            objDebtor_NAME = drCurrentImport["FI_DEBTOR_CM_NAME"];

        }

        /// <summary>
        /// 선택이 되었을때
        /// </summary>
        private void finance_Offering_TableView_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A click on the check column flips FI_GRID_CHECKED on drCurrentImport, the focused
            // row.
            var view = (TableView)sender;

            var hitInfo = view.GetRowHandleByMouseEventArgs(e);

            var column = view.GetColumnByMouseEventArgs(e);

            if (column != null)
            {
                if (column.Name == "gridColumn_FI_GRID_CHECKED" && drCurrentImport != null)
                {
                    // true becomes false and false becomes true. A null or blank value becomes
                    // false.
                    if (drCurrentImport["FI_GRID_CHECKED"] != null && drCurrentImport["FI_GRID_CHECKED"] != DBNull.Value && !string.IsNullOrWhiteSpace(drCurrentImport["FI_GRID_CHECKED"].ToString()))
                    {
                        if ((Boolean)drCurrentImport["FI_GRID_CHECKED"] == true)
                        {
                            drCurrentImport["FI_GRID_CHECKED"] = false;
                        }
                        else
                        {
                            drCurrentImport["FI_GRID_CHECKED"] = true;
                        }

                    }
                    else
                    {
                        drCurrentImport["FI_GRID_CHECKED"] = false;
                    }
                }
            }
        }


        /// <summary>
        /// 내용이 수정되었을때
        /// </summary>
        private void finance_Offering_TableView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // oldA001 holds the previous account or worship value so the catch below can restore
            // it.
            Object oldA001 = null;
            DataRow drA001 = null;


            // Every edited column whose name differs from FI_GRID_CHECKED is validated here and
            // then saved.
            if (e.Column.Name != "FI_GRID_CHECKED")
            {
                try
                {
                    switch (e.Column.Name)
                    {
                        case "gridColumn_AMOUNT":
                            // A blank amount is refused: the old value goes back into FI_AMOUNT
                            // and the method returns before any save.
                            if (e.Value != null && e.Value != DBNull.Value && !string.IsNullOrWhiteSpace(e.Value.ToString()))
                            {
                            }
                            else
                            {
                                MessageBox.Show("금액을 입력하여 주세요");
                                drCurrentImport["FI_AMOUNT"] = e.OldValue;
                                return;
                            }
                            break;


                        case "gridColumn_ACCOUNT":

                            drA001 = null;
                            // Finds the lookup row whose CD_SEQ text equals the new value's text.
                            // For example, a value of 12 matches the row whose CD_SEQ is 12, and
                            // that row's CD_SEQ and EXT_CD_TEXT are copied into the offering row.
                            foreach (DataRowView drv in dvCode_Account_LookUp)
                            {
                                if (drv["CD_SEQ"] != null && drv["CD_SEQ"] != DBNull.Value && !string.IsNullOrWhiteSpace(drv["CD_SEQ"].ToString()) && Convert.ToString(e.Value) == drv["CD_SEQ"].ToString())
                                {
                                    drA001 = drv.Row;
                                    break;
                                }
                            }



                            // With no match, only the display text is restored and nothing is
                            // saved.
                            if (drA001 == null)
                            {
                                drCurrentImport["EXT_FI_ACCOUNT_FULL_TEXT"] = e.OldValue;
                                return;
                            }
                            else
                            {

                                oldA001 = drCurrentImport["FI_ACCOUNT"];
                                drCurrentImport["FI_ACCOUNT"] = drA001["CD_SEQ"];
                                drCurrentImport["EXT_FI_ACCOUNT_FULL_TEXT"] = drA001["EXT_CD_TEXT"];
                            }
                            break;



                        case "gridColumn_DEBTOR_CM_NAME":
                            String strNameChange = "";
                            String strDebtor_SEQ_Change = "";

                            // Searches the member list by CM_SEQ. When a row has a CM_SEQ, a null
                            // e.Value makes ToString throw, and the catch below then restores the
                            // donor snapshot.
                            foreach (DataRowView drv in christ_mini.DefaultView)
                            {
                                if (drv["CM_SEQ"] != null && drv["CM_SEQ"] != DBNull.Value && !string.IsNullOrWhiteSpace(drv["CM_SEQ"].ToString()) && e.Value.ToString() == drv["CM_SEQ"].ToString())
                                {
                                    strDebtor_SEQ_Change = drv["CM_SEQ"].ToString();
                                    strNameChange = drv["CM_NAME"].ToString();
                                    break;
                                }
                            }

                            // With no matching member, the donor is cleared in the row and the
                            // method returns without saving.
                            if (string.IsNullOrWhiteSpace(strDebtor_SEQ_Change))
                            {
                                drCurrentImport["FI_DEBTOR_CM_SEQ"] = DBNull.Value;
                                drCurrentImport["FI_DEBTOR_CM_NAME"] = DBNull.Value;
                                return;
                            }
                            else
                            {
                                drCurrentImport["FI_DEBTOR_CM_SEQ"] = e.Value;
                                // The stored name is trimmed with single quotes removed. A blank
                                // result is stored as DBNull.
                                if (strNameChange == null || string.IsNullOrWhiteSpace(strNameChange.Trim().Replace("'", "")))
                                {
                                    drCurrentImport["FI_DEBTOR_CM_NAME"] = DBNull.Value;
                                }
                                else
                                {
                                    drCurrentImport["FI_DEBTOR_CM_NAME"] = strNameChange.Trim().Replace("'", "");
                                }
                            }

                            break;








                        case "gridColumn_WORSHIP_SEQ":
                            // The worship column is saved as bound. Only its old value is kept for
                            // rollback.
                            oldA001 = e.OldValue;
                            break;
                        default:
                            break;
                    }






                    // Every case that did not return above is saved. A failure from the save or
                    // from the steps above lands in the catch.
                    mUser_Import_Update();
                }
                catch(Exception err)
                {
                    // Rollback per column. Account restores FI_ACCOUNT from oldA001 and the text
                    // from e.OldValue. The donor columns use the snapshot taken on focus change.
                    // Columns not listed here keep the edited value in the row.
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
                            drCurrentImport["FI_ACCOUNT"] = oldA001;
                            drCurrentImport["EXT_FI_ACCOUNT_FULL_TEXT"] = e.OldValue;
                            break;

                        case "gridColumn_DEBTOR_CM_NAME":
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
                            drCurrentImport["FI_WORSHIP_SEQ"] = oldA001;
                            break;

                        case "gridColumn_COMMENT":
                            drCurrentImport["FI_COMMENT"] = e.OldValue;
                            break;



                    }

                    MessageBox.Show("수정에 실패하였습니다. 화면을 닫으신후 다시 시도하여 주세요.\n\n" + err.Message);
                }

            }
        }



        /// <summary>
        /// 그리스 선택컬럼이 개별선택은 마우스 이벤트로 실행된다.
        /// </summary>
        private void button_GridList_AllCheck_Click(object sender, RoutedEventArgs e)
        {
            // Each click flips the shared state and writes it into every listed row, so the first
            // click checks all rows and the next one clears them.
            if (isGridAllChecked)
            {
                this.isGridAllChecked = false;
            }
            else
            {
                this.isGridAllChecked = true;
            }

            foreach (DataRowView drv in dtImport.DefaultView)
            {
                drv.Row["FI_GRID_CHECKED"] = isGridAllChecked;
            }
        }




        /// <summary>
        /// 헌금자 변경 버튼 클릭시
        /// </summary>
        private void grdColumn_ButtonInfo_Seach_CM_NAME_Click(object sender, RoutedEventArgs e)
        {
            m_Change_GridChrist();
        }



        /// <summary>
        /// Clears the donor of the focused row after confirmation. It does nothing when no row is
        /// focused or when the row has no donor.
        /// </summary>
        private void grdColumn_ButtonInfo_Clear_CM_NAME_Click(object sender, RoutedEventArgs e)
        {
            if (drCurrentImport == null) { return; }

            if (drCurrentImport["FI_DEBTOR_CM_SEQ"] == null || drCurrentImport["FI_DEBTOR_CM_SEQ"] == DBNull.Value || string.IsNullOrWhiteSpace(drCurrentImport["FI_DEBTOR_CM_SEQ"].ToString()))
            {
                return;
            }

            MessageBoxResult boxResult = MessageBox.Show("무기명으로 변경하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.No);
            if (boxResult != MessageBoxResult.Yes) { return; }


            String strDebtorSEQOld = "";
            String strDebtorNameOld = "";

            strDebtorSEQOld = drCurrentImport["FI_DEBTOR_CM_SEQ"].ToString();
            strDebtorNameOld = drCurrentImport["FI_DEBTOR_CM_NAME"].ToString();

            // The donor is cleared before the save. On failure the earlier values, held as
            // strings, are written back.
            drCurrentImport["FI_DEBTOR_CM_SEQ"] = DBNull.Value;
            drCurrentImport["FI_DEBTOR_CM_NAME"] = DBNull.Value;
            try
            {
                mUser_Import_Update();

            }
            catch (Exception err)
            {
                drCurrentImport["FI_DEBTOR_CM_SEQ"] = strDebtorSEQOld;
                drCurrentImport["FI_DEBTOR_CM_NAME"] = strDebtorNameOld;

                MessageBox.Show("수정에 실패하였습니다. 다시 시도하여 주세요\n\n" + err.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            }


        }

        /// <summary>
        /// 기부자 교체
        /// </summary>
        private void m_Change_GridChrist()
        {
            // Opens the single-member picker as a modal dialog while the owner window is disabled.
            // The picker fills alTEXT_Result.
            if (drCurrentImport == null) { return; }

            ArrayList alTEXT_Result = new ArrayList();
            PopChristSearchSingle popDebtor = new PopChristSearchSingle(alTEXT_Result, SelectedChristMode.SimpleChristianData);
            popDebtor.Owner = Window.GetWindow(this);
            popDebtor.Owner.IsEnabled = false;
            popDebtor.ShowActivated = true;
            bool? isSavingOK = popDebtor.ShowDialog();


            // The owner is re-enabled however the dialog closed.
            popDebtor.Owner.IsEnabled = true;

            String strDebtorSEQOld = "";
            String strDebtorNameOld = "";

            // A non-empty result must hold the member sequence at index 0 and the name at index 1.
            // Both are written into the row before the save, and the old values are written back
            // if it fails.
            if (alTEXT_Result.Count > 0)
            {
                strDebtorSEQOld = drCurrentImport["FI_DEBTOR_CM_SEQ"].ToString();
                strDebtorNameOld = drCurrentImport["FI_DEBTOR_CM_NAME"].ToString();
                drCurrentImport["FI_DEBTOR_CM_SEQ"] = alTEXT_Result[0].ToString();
                drCurrentImport["FI_DEBTOR_CM_NAME"] = alTEXT_Result[1].ToString();
                try
                {
                    mUser_Import_Update();

                }
                catch (Exception err)
                {
                    drCurrentImport["FI_DEBTOR_CM_SEQ"] = strDebtorSEQOld;
                    drCurrentImport["FI_DEBTOR_CM_NAME"] = strDebtorNameOld;

                    MessageBox.Show("수정에 실패하였습니다. 다시 시도하여 주세요\n\n" + err.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }


        /// <summary>
        /// 검색
        /// </summary>
        private void button_Search_Import_List_Click(object sender, RoutedEventArgs e)
        {
            // The list loads first and then the summary, both from the same date editors.
            mUser_Import_Select();
            mUser_Summary_Select();
        }


        /// <summary>
        /// Turning on the no-name search disables and clears the name box before the list reloads.
        /// </summary>
        private void CheckBox_Search_Pin_NotName_Checked(object sender, RoutedEventArgs e)
        {
            textEdit_Search_DEBTOR_CM_NAME.IsEnabled = false;
            textEdit_Search_DEBTOR_CM_NAME.Text = "";
            mUser_Import_Select();
            mUser_Summary_Select();
        }

        /// <summary>
        /// Turning the no-name search off enables the name box again, clears it and reloads.
        /// </summary>
        private void CheckBox_Search_Pin_NotName_Unchecked(object sender, RoutedEventArgs e)
        {
            textEdit_Search_DEBTOR_CM_NAME.IsEnabled = true;
            textEdit_Search_DEBTOR_CM_NAME.Text = "";
            mUser_Import_Select();
            mUser_Summary_Select();
        }
        private void textEdit_Search_DEBTOR_CM_NAME_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the name box searches.
            if (e.Key == Key.Return)
            {
                mUser_Import_Select();
                mUser_Summary_Select();
            }
        }

        /// <summary>
        /// 검색
        /// </summary>
        private void comboBoxEdit_Search_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Skips the one change made by a reset and re-arms the flag, so the next user choice
            // searches.
            if (!isChangeReSelect_InDate)
            {
                this.isChangeReSelect_InDate = true;
                return;
            }

            mUser_Import_Select();
            mUser_Summary_Select();
        }


        /// <summary>
        /// 검색
        /// </summary>
        private void lookUpEditAccount_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter searches and Escape clears the account filter and searches, each only while
            // the dropdown is closed, so keys used inside the open popup do nothing here.
            if (e.Key == Key.Return)
            {
                if (!lookUpEditAccount.IsPopupOpen)
                {
                    mUser_Import_Select(); 
                    mUser_Summary_Select();
                }
            }
            else if (e.Key == Key.Escape)
            {
                if (!lookUpEditAccount.IsPopupOpen)
                {
                    lookUpEditAccount.EditValue = null;
                    mUser_Import_Select();
                    mUser_Summary_Select();
                }
            }
        }








        /// <summary>
        /// 예산관리 버튼을 클릭하였을때 
        /// </summary>
        private void Button_Move_BudgetManage_Click(object sender, RoutedEventArgs e)
        {
            // Switches to the budget management page through CommUtility.
            CommUtility.fMoveDxPage(OpenLayoutContent.OpenBudgetManage);
        }


        /// <summary>
        /// 예상통계 버튼을 클릭하였을때 
        /// </summary>
        private void Button_Move_BudgetStatistic_Click(object sender, RoutedEventArgs e)
        {
            // Switches to the finance statistic page.
            CommUtility.fMoveDxPage(OpenLayoutContent.OpenFinanceStatistic);
        }

        /// <summary>
        /// 검색일자의 주간단위 변경 버튼 시작
        /// </summary> 
        /// <param name="SenderType">"button_Search_MoveWeek_ToDay" or "button_Search_MoveWeek_Last" or "button_Search_MoveWeek_Now" OR "button_Search_MoveWeek_Next"</param>
        private void button_Search_MoveWeek_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The shared App.appDateTimeNowInit is refreshed to now before any date is worked out.
            String SenderType = "";

            App.appDateTimeNowInit = DateTime.Now;

            SenderType = ((Image)sender).Name.ToString();

            // Today sets both ends to today and skips the week calculation, so the range is a
            // single day.
            if (SenderType == "button_Search_MoveWeek_ToDay")
            {
                dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
            }
            else
            {
                // Now also starts from today but then goes on to the week calculation with offset
                // 0, giving the week that contains today.
                if (SenderType == "button_Search_MoveWeek_Now")
                {
                    dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }
                else
                {
                    // Next or Last with a blank start date uses today as the base. A blank end
                    // date alone is also filled with today.
                    if (string.IsNullOrWhiteSpace(dateEdit_Search_Start_IN_DATE.Text))
                    {
                        dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                        dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    }

                    if (string.IsNullOrWhiteSpace(dateEdit_Search_END_IN_DATE.Text))
                    {
                        dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    }
                }

                DateTime chkStratDateTime = dateEdit_Search_Start_IN_DATE.DateTime;
                DateTime chkEndDateTime = dateEdit_Search_Start_IN_DATE.DateTime;

                if (string.IsNullOrWhiteSpace(chkStratDateTime.ToShortDateString()))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                String inDateOld;
                inDateOld = dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd");

                ChurchManager.Library.DayOfMoveWeekInfo dMV = null;
                // The week is worked out from the start date: Next passes offset 1, Last passes -1
                // and anything else passes 0. Start and end are then set from the helper using "-"
                // as the separator.
                switch (SenderType)
                {
                    case "button_Search_MoveWeek_Next":
                        dMV = new ChurchManager.Library.DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 1, true);
                        break;

                    case "button_Search_MoveWeek_Last":
                        dMV = new ChurchManager.Library.DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), -1, true);
                        break;

                    default:
                        dMV = new ChurchManager.Library.DayOfMoveWeekInfo(dateEdit_Search_Start_IN_DATE.DateTime.ToString("yyyyMMdd"), 0, true);
                        break;
                }

                this.dateEdit_Search_Start_IN_DATE.EditValue = dMV.getWeekStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = dMV.getWeekEndDate("-");
            }

            // Every path that does not return reloads the list and then the summary for the new
            // range.
            mUser_Import_Select();
            mUser_Summary_Select();
        }






        /// <summary>
        /// 검색일자의 월간단위 변경 버튼 시작
        /// </summary> 
        /// <param name="SenderType">"button_Search_MoveMonth_Last" or "button_Search_MoveMonth_Now" OR "button_Search_MoveMonth_Next"</param>
        private void button_Search_MoveMonth_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Month step. Now uses the current year and month with offset 0. Next and Last take
            // the year and month of the start date with offset 1 or -1.
            App.appDateTimeNowInit = DateTime.Now;
            String SenderType = "";

            SenderType = ((Image)sender).Name.ToString();

            if (SenderType == "button_Search_MoveMonth_Now")
            {
                ChurchManager.Library.MonthOfMoveMonthInfo dMV = new ChurchManager.Library.MonthOfMoveMonthInfo(App.appDateTimeNowInit.Year, App.appDateTimeNowInit.Month, 0, true);

                this.dateEdit_Search_Start_IN_DATE.EditValue = dMV.getMonthStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = dMV.getMonthEndDate("-");
            }
            else
            {

                // If either date is blank, both are set to today before stepping.
                if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.Text) || string.IsNullOrWhiteSpace(this.dateEdit_Search_END_IN_DATE.Text))
                {
                    dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }


                DateTime chkStratDateTime = dateEdit_Search_Start_IN_DATE.DateTime;
                if (string.IsNullOrWhiteSpace(chkStratDateTime.ToShortDateString()))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }


                ChurchManager.Library.MonthOfMoveMonthInfo dMV = null;
                switch (SenderType)
                {
                    case "button_Search_MoveMonth_Next":
                        dMV = new ChurchManager.Library.MonthOfMoveMonthInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, 1, true);
                        break;

                    case "button_Search_MoveMonth_Last":
                        dMV = new ChurchManager.Library.MonthOfMoveMonthInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, -1, true);
                        break;

                    default:
                        dMV = new ChurchManager.Library.MonthOfMoveMonthInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, dateEdit_Search_Start_IN_DATE.DateTime.Month, 0, true);
                        break;
                }

                // Start and end become the first and last day of the month the helper works out,
                // written with "-" as the separator.
                this.dateEdit_Search_Start_IN_DATE.EditValue = dMV.getMonthStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = dMV.getMonthEndDate("-");
            }

            mUser_Import_Select();
            mUser_Summary_Select();
        }







        /// <summary>
        /// Year step. Now uses the current year. Next and Last shift the start date's year by 1 or
        /// -1, and the range becomes that year's first and last day.
        /// </summary>
        private void button_Search_MoveYear_MouseUp(object sender, MouseButtonEventArgs e)
        {
            App.appDateTimeNowInit = DateTime.Now;
            String SenderType = "";

            SenderType = ((Image)sender).Name.ToString();

            if (SenderType == "button_Search_MoveYear_Now")
            {
                ChurchManager.Library.YearOfMoveYearInfo dMV = new ChurchManager.Library.YearOfMoveYearInfo(App.appDateTimeNowInit.Year, 0);

                this.dateEdit_Search_Start_IN_DATE.EditValue = dMV.getYearStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = dMV.getYearEndDate("-");

            }
            else
            {

                // If either date is blank, both are set to today first, so the step starts from
                // the current year.
                if (string.IsNullOrWhiteSpace(this.dateEdit_Search_Start_IN_DATE.Text) || string.IsNullOrWhiteSpace(this.dateEdit_Search_END_IN_DATE.Text))
                {
                    dateEdit_Search_Start_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                    dateEdit_Search_END_IN_DATE.EditValue = App.appDateTimeNowInit.ToShortDateString();
                }


                DateTime chkStratDateTime = dateEdit_Search_Start_IN_DATE.DateTime;
                if (string.IsNullOrWhiteSpace(chkStratDateTime.ToShortDateString()))
                {
                    MessageBox.Show("검색일자가 잘못되었습니다. 일자를 확인하신후\n다시 시도하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }


                ChurchManager.Library.YearOfMoveYearInfo dMV = null;
                switch (SenderType)
                {
                    case "button_Search_MoveYear_Next":
                        dMV = new ChurchManager.Library.YearOfMoveYearInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, 1);
                        break;

                    case "button_Search_MoveYear_Last":
                        dMV = new ChurchManager.Library.YearOfMoveYearInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, -1);
                        break;

                    default:
                        dMV = new ChurchManager.Library.YearOfMoveYearInfo(dateEdit_Search_Start_IN_DATE.DateTime.Year, 0);
                        break;
                }

                this.dateEdit_Search_Start_IN_DATE.EditValue = dMV.getYearStartDate("-");
                this.dateEdit_Search_END_IN_DATE.EditValue = dMV.getYearEndDate("-");

            }

            // Both the list and the summary are reloaded for the new year range.
            mUser_Import_Select();
            mUser_Summary_Select();
        }

        #endregion











        /// <summary>
        /// 닫기
        /// </summary>
        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes this page through CommUtility.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenOfferingStatistic);
        }

        private void button_Move_FinanceStatistic(object sender, RoutedEventArgs e)
        {
            // Switches to the finance statistic page.
            CommUtility.fMoveDxPage(OpenLayoutContent.OpenFinanceStatistic);
        }


        /// <summary>
        /// 엑셀 파일로 저장
        /// </summary>
        private void button_Default_ExcelOut_Click(object sender, RoutedEventArgs e)
        {
            // Export is refused when the grid has no source or the view has no rows.
            if (finance_Offering_GridControl.ItemsSource == null || ((DataView)finance_Offering_GridControl.ItemsSource).Count == 0)
            {
                MessageBox.Show("출력할 데이터가 없습니다.","");
                return;
            }

            SaveFileDialog dlgSaveFile = new SaveFileDialog();
            // The default file name is offering_ followed by today's short date, with .xls as the
            // extension.
            dlgSaveFile.FileName = "offering_" + DateTime.Now.ToShortDateString(); //기본 파일이름
            dlgSaveFile.DefaultExt = ".xls";    // 기본 확장자

            Nullable<bool> saveDlgissave = dlgSaveFile.ShowDialog();
            string saveFilePath = @"C:\save001";
            // Only a confirmed dialog writes a file. TextExportMode.Value exports cell values
            // rather than their display text.
            if (saveDlgissave == true)
            {
                saveFilePath = dlgSaveFile.FileName;

                // 테이터 그리드 뷰를 엑셀화일로 저장하기
                finance_Offering_TableView.ExportToXls(saveFilePath, new XlsExportOptions { TextExportMode = TextExportMode.Value });
            }
        }

        private void buttonInfo_Clear_AccountEdit_Click(object sender, RoutedEventArgs e)
        {
            // Clears only the account text. It does not run a search.
            lookUpEditAccount.Text = null;
        }



        /// <summary>
        /// 재조회
        /// </summary>
        private void button_DefaultTop_Christ_ReSelect_Click(object sender, RoutedEventArgs e)
        {
            // Resets the account, worship and name filters but keeps the dates. The flag handling
            // stops the worship reset from searching, and one reload then follows.
            lookUpEditAccount.Text = null;
            isChangeReSelect_InDate = false;
            lookUpEditAccount.SelectedIndex = -1;
            isChangeReSelect_InDate = false;
            comboBoxEdit_Search_WORSHIP.SelectedIndex = 0;
            isChangeReSelect_InDate = true;
            textEdit_Search_DEBTOR_CM_NAME.Text = "";


            mUser_Import_Select();
            finance_Offering_TableView.MoveLastRow();
            mUser_Summary_Select();
        }



        private void button_Import_Delete_Click(object sender, RoutedEventArgs e)
        {
            // Deletes the checked rows, not only the focused one.
            mUser_Import_Delete();
        }




        private void gridColumn_buttonInfo_Pop_Search_DEBTOR_CM_Click(object sender, RoutedEventArgs e)
        {
            // Same donor-change popup as the other donor button.
            m_Change_GridChrist();
        }

        private void gridColumn_buttonInfo_Clear_DEBTOR_CM_Click(object sender, RoutedEventArgs e)
        {
            // Clears the focused row's donor without confirmation and restores the old values if
            // the save fails.
            if (drCurrentImport != null)
            {
                String strDebtorSEQOld = "";
                String strDebtorNameOld = "";

                strDebtorSEQOld = drCurrentImport["FI_DEBTOR_CM_SEQ"].ToString();
                strDebtorNameOld = drCurrentImport["FI_DEBTOR_CM_NAME"].ToString();

                drCurrentImport["FI_DEBTOR_CM_SEQ"] = DBNull.Value;
                drCurrentImport["FI_DEBTOR_CM_NAME"] = DBNull.Value;
                try
                {
                    mUser_Import_Update();

                }
                catch (Exception err)
                {
                    drCurrentImport["FI_DEBTOR_CM_SEQ"] = strDebtorSEQOld;
                    drCurrentImport["FI_DEBTOR_CM_NAME"] = strDebtorNameOld;

                    MessageBox.Show("성도정보 수정에 실패하였습니다. 다시 시도하여 주세요\n\n" + err.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            // Runs the full initialisation again: new DataSets, rebound lookups, dates reset to
            // today, and a fresh load.
            fUserInitControl();
        }
    }
}
