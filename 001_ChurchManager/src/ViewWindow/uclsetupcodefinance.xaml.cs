/*
 * Provides the finance code setup screen, where a list of code definitions decides whether the
 * selected definition's code rows are edited in a flat grid with add and modify panels or in a
 * three-level account tree grid. Both grids are bound to dvGrid, a filtered view over the
 * CHRIST_CODE table of the shared App.dsBranovanSys dataset. The selected definition row,
 * dvTmpDefineList, supplies the CCD_ flags that enable buttons, show fields and allow deletion.
 * Stored changes go through App.dbCmdHelper: inserts clear and refill CHRIST_CODE so the bound
 * view shows the stored rows, while updates, sort swaps and deletes pass the affected row or
 * table. The grdAction and isFocusedProc flags coordinate grid events so that loading data and
 * clicking rows do not overwrite the modify panel at the wrong moment.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;

using ChurchManager.Library;
using DevExpress.XtraRichEdit;
using DevExpress.XtraPrintingLinks;

using DevExpress.Xpf.SpreadsheetControl;
using DevExpress.Xpf.Spreadsheet;



namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// UclSetupCodeFinance.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UclSetupCodeFinance : UserControl
    {
        // 초기화
        private DsBRANOVAN dsCmsSys;
        private DbCmdHelper dbCmdHelper;
        /// <summary>
        /// Rows of CHRIST_CODE whose CD_CDD_FK equals the selected definition's CDD_SEQ, sorted by
        /// CD_SORT_NO. It is rebuilt on every definition change and bound to whichever grid is
        /// showing. Positions in it are what the up and down logic treats as row order.
        /// </summary>
        private DataView dvGrid;
        /// <summary>
        /// Definition rows of the finance types (CDD_TYPE 7, 8 or 9), sorted by type and then by
        /// sort number, shown in the left list box.
        /// </summary>
        private DataView dvCodeDfFinance;
        /// <summary>
        /// The definition row currently selected in the list. Its CCD_ boolean columns gate almost
        /// every button and field, and its CDD_SEQ and CDD_CODE are copied into new code rows.
        /// Handlers read it without a null check, so they assume a definition has already been
        /// selected.
        /// </summary>
        private DataRowView dvTmpDefineList;
        /// <summary>
        /// Set to DataGet while a grid's ItemsSource is being replaced, then back to None.
        /// tableView_BeforeLayoutRefresh reads it to tell a data load apart from an ordinary layout
        /// refresh.
        /// </summary>
        private ChurchGridTreeAction grdAction;  // 그리드 액션 
        /// <summary>
        /// Set by tableView_FocusedRowChanged and consumed by the next
        /// tableView_MouseLeftButtonDown, so a click that also moved focus fills the modify panel
        /// once instead of twice.
        /// </summary>
        private Boolean isFocusedProc = false;   // 포커스드 이벤트가 handled=true 로 중지가 되지 않아서

        public UclSetupCodeFinance()
        {
            InitializeComponent();            
        }



        // 이벤트 - 폼 로딩 
        private void UserControl_Initialized(object sender, EventArgs e)
        {
            // Both objects are application-wide instances, so clearing and refilling their tables
            // here also changes what any other screen sharing them sees.
            dsCmsSys = App.dsBranovanSys;
            dbCmdHelper = App.dbCmdHelper;

            isFocusedProc = false;
            grdAction = ChurchGridTreeAction.None;

            // Both tables are emptied before the fill, so the screen starts only from freshly
            // loaded rows rather than adding to rows left from earlier use.
            dsCmsSys.Tables["CHRIST_CODE"].Clear();
            dsCmsSys.Tables["CHRIST_CODE_DEFINE"].Clear();

            dbCmdHelper.mChristCode_Fill(dsCmsSys, true); // 코드정보 

            // The view stays live over CHRIST_CODE_DEFINE, so later refills of that table show up
            // in the list without rebinding.
            dvCodeDfFinance = new DataView(dsCmsSys.Tables["CHRIST_CODE_DEFINE"], "CDD_TYPE = 7 OR CDD_TYPE = 8 OR CDD_TYPE = 9"
                                                            , "CDD_TYPE ASC, CDD_SORT_NO ASC", DataViewRowState.CurrentRows);

            this.listboxCodeDefineFinance.ItemsSource = dvCodeDfFinance;
            // All three side panels start collapsed; ListBox_SelectionChanged then shows the empty
            // placeholder panel once a definition is chosen.
            layoutGroupInput.Visibility = Visibility.Collapsed;
            layoutGroupMody.Visibility = Visibility.Collapsed;
            layoutGroupNothing.Visibility = Visibility.Collapsed;

            textBoxCodeAddCode.Text = "";
            textBoxCodeAddText.Text = "";
            textBoxCodeAddValue.Text = "";

            textBoxCodeModyCode.Text = "";
            textBoxCodeModyText.Text = "";
            textBoxCodeModyValue.Text = "";

            // Selecting index 0 raises ListBox_SelectionChanged when the view has rows, so the
            // first definition's grid is loaded without a click.
            listboxCodeDefineFinance.SelectedIndex = 0;
        }




        #region 초기여백, 초기조정 묶음
        // 버튼 활성화 ==================================================
        private void mButtonVisibleActiveAll()
        {
            buttonAdd.IsEnabled = true;
            buttonMody.IsEnabled = true;
            buttonModyEnable.IsEnabled = true;
            buttonModyDel.IsEnabled = true;
            buttonModyMovUp.IsEnabled = true;
            buttonModyMovDown.IsEnabled = true;
        }

        // 버튼 비활성화 ==================================================
        private void mButtonVisibleDisableAll()
        {
            // Used by Finance_Grid_init as a baseline: everything is switched off first, and the
            // definition's flags then switch individual buttons back on.
            buttonAdd.IsEnabled = false;

            buttonMody.IsEnabled = false;
            buttonModyEnable.IsEnabled = false;
            buttonModyDel.IsEnabled = false;
            buttonModyMovUp.IsEnabled = false;
            buttonModyMovDown.IsEnabled = false;
        }



        // 입력창 열기 : 추가팝업창 =======================
        private void mAddPanelShow()
        {
            // The input, modify and empty groups are kept mutually exclusive: each of the three
            // panel methods makes its own group visible and collapses the other two.
            if (layoutGroupInput.Visibility != Visibility.Visible)
            {
                layoutGroupInput.Visibility = Visibility.Visible;
            }

            if (layoutGroupMody.Visibility == Visibility.Visible)
            {
                layoutGroupMody.Visibility = Visibility.Collapsed;
            }

            if (layoutGroupNothing.Visibility == Visibility.Visible)
            {
                layoutGroupNothing.Visibility = Visibility.Collapsed;
            }


            // The add fields are cleared on every opening so text from an earlier add is never
            // resubmitted, and focus lands on an enabled field.
            textBoxCodeAddCode.Text = "";
            if (textBoxCodeAddCode.IsEnabled) { textBoxCodeAddCode.Focus(); }
            textBoxCodeAddText.Text = "";
            if (textBoxCodeAddText.IsEnabled) { textBoxCodeAddText.Focus(); }
            textBoxCodeAddValue.Text = "";

        }




        // 수정패널보이기 ====================================
        private void mModyPanelShow()
        {
            // Shows only the modify group; it does not load values, which mModyPanelActive does
            // from the focused row.
            if (layoutGroupInput.Visibility == Visibility.Visible)
            {
                layoutGroupInput.Visibility = Visibility.Collapsed;
            }

            if (layoutGroupMody.Visibility != Visibility.Visible)
            {
                layoutGroupMody.Visibility = Visibility.Visible;
            }

            if (layoutGroupNothing.Visibility == Visibility.Visible)
            {
                layoutGroupNothing.Visibility = Visibility.Collapsed;
            }
        }

        // 패널 닫기 =================================
        private void mNothingPanelShow()
        {
            // Shows only the empty placeholder group. It is used after a delete and when either
            // panel is closed.
            if (layoutGroupInput.Visibility == Visibility.Visible)
            {
                layoutGroupInput.Visibility = Visibility.Collapsed;
            }

            if (layoutGroupMody.Visibility == Visibility.Visible)
            {
                layoutGroupMody.Visibility = Visibility.Collapsed;
            }

            if (layoutGroupNothing.Visibility != Visibility.Visible)
            {
                layoutGroupNothing.Visibility = Visibility.Visible;
            }
        }




        // 수정패널 내용변경 =================================
        private void mModyPanelActive(object argRow)
        {
            // A null row, for example when no grid row is focused, clears the three modify fields
            // instead of keeping the previous row's values.
            if (argRow == null)
            {
                textBoxCodeModyCode.Text = "";
                textBoxCodeModyText.Text = "";
                textBoxCodeModyValue.Text = "";
                return;
            }


            // The grid's focused object is the DataRowView from dvGrid, so its Row is the live
            // CHRIST_CODE row.
            DataRow argCODE 
                = ((DataRowView)argRow).Row;  // 그리드 선택 항목 참조

            // A DBNull column gives an empty string from ToString, so empty and null values both
            // show as a blank field.
            if (string.IsNullOrEmpty(argCODE["CD_CODE"].ToString())) { textBoxCodeModyCode.Text = ""; }
            else                                                  { textBoxCodeModyCode.Text = argCODE["CD_CODE"].ToString(); }
            
            if (string.IsNullOrEmpty(argCODE["CD_TEXT"].ToString())) { textBoxCodeModyText.Text = ""; }
            else                                                  { textBoxCodeModyText.Text = argCODE["CD_TEXT"].ToString(); }
            
            if (string.IsNullOrEmpty(argCODE["CD_VALUE"].ToString())) { textBoxCodeModyValue.Text = ""; }
            else                                                   { textBoxCodeModyValue.Text = argCODE["CD_VALUE"].ToString(); }

        }






        // [수정패널] 내용 이전,# 다음으로 이동하는 버튼 활력화 
        private void mShowUpDownButton()
        {
            // 아무것도 선택되어 있지 않으면 비활성화
            if (this.gridControl.GetFocusedRow() == null) { this.buttonModyMovUp.IsEnabled = false; this.buttonModyMovDown.IsEnabled = false; return; }
            // 정렬기능이 없으면 비활성화
            if (!(Boolean)dvTmpDefineList["CCD_CAN_SORT_DATA"]) { this.buttonModyMovUp.IsEnabled = false; this.buttonModyMovDown.IsEnabled = false; return; }

            // The index search runs only after two guards: no focused row, or a definition whose
            // CCD_CAN_SORT_DATA is false, disables both move buttons and returns.
            DataRow argCODE 
                = ((DataRowView)this.gridControl.GetFocusedRow()).Row;  // 그리드 선택 항목 참조
            // 행번호 알아냄
            int Counter = 0;
            // CD_SEQ is compared as a string, so the row's position is found regardless of the
            // column's underlying type. If no row matches, Counter stays 0, which then disables
            // Up.
            for (int i = 0; i < dvGrid.Count; i++)
            {
                if (dvGrid[i]["CD_SEQ"].ToString() == argCODE["CD_SEQ"].ToString())
                {
                    Counter = i;
                }
            }

            // Up needs a row above. For example, with three rows, index 0 disables Up and indexes
            // 1 and 2 enable it.
            if (dvGrid.Count < 2 || Counter < 1) { this.buttonModyMovUp.IsEnabled = false; }
            else                                 { this.buttonModyMovUp.IsEnabled = true; }



            // Down needs a row below. With three rows, indexes 0 and 1 enable Down and index 2,
            // the last row, disables it.
            if ((dvGrid.Count > 1) && (dvGrid.Count > Counter+1)) { this.buttonModyMovDown.IsEnabled = true; }
            else                                                  { this.buttonModyMovDown.IsEnabled = false; }
        }
        #endregion






        #region 설정/ 목록 선택 이벤트

        // 이벤트 - 항목 선택/ 일반grid
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ListBox listboxCodeClass = sender as ListBox;
                // SelectedIndex is -1 when the selection is cleared, for example while the list's
                // rows are reloaded; nothing is loaded then.
                if (listboxCodeClass.SelectedIndex == -1) { return; }

                // Any open add or modify panel belongs to the previous definition, so the
                // placeholder panel replaces it before the new grid loads.
                if (layoutGroupInput.Visibility == Visibility.Visible)
                {
                    layoutGroupInput.Visibility = Visibility.Collapsed;
                }
                if (layoutGroupMody.Visibility == Visibility.Visible)
                {
                    layoutGroupMody.Visibility = Visibility.Collapsed;
                }
                if (layoutGroupNothing.Visibility != Visibility.Visible)
                {
                    layoutGroupNothing.Visibility = Visibility.Visible;
                }



                // Only the first selected item is used; a null cast result means the item is not a
                // DataRowView, and the method returns.
                dvTmpDefineList = listboxCodeClass.SelectedItems[0] as DataRowView;
                if (dvTmpDefineList == null) { return; }
                // These three definition sequence values are handled as account trees with the
                // tree grid; every other definition uses the flat grid and its panels. The same
                // three values pick the import type in CodeList_TableView_CellValueChanged.
                switch (dvTmpDefineList["CDD_SEQ"].ToString())
                {
                    case "18": // 수입 17 -> 18
                    case "20": // 지출 19 -> 20
                    case "28": // 자산 27 -> 28
                        {
                            this.textBlock_TreeTitle.Text = dvTmpDefineList["CDD_TEXT"].ToString() + " 항목관리";
                            layoutGroup_Manager.Visibility = Visibility.Collapsed;
                            layoutGroup_TreeManager.Visibility = Visibility.Visible;
                            Finance_GridTree_init();
                            break;
                        }
                    default:
                        {
                            this.textBlock_Title.Text = dvTmpDefineList["CDD_TEXT"].ToString() + " 항목관리";
                            layoutGroup_Manager.Visibility = Visibility.Visible;
                            layoutGroup_TreeManager.Visibility = Visibility.Collapsed;
                            Finance_Grid_init();
                            break;
                        }
                }
            }
            catch (Exception Ex)
            {
                // Resetting the flag keeps a failure during loading from leaving grdAction at
                // DataGet, which would make the next layout refresh be treated as a data load.
                this.grdAction = ChurchGridTreeAction.None;
                MessageBox.Show(Ex.Message);
            }
        }



        // 이벤트 - 트리(계정) Grid 로딩
        private void Finance_GridTree_init()
        {

            // Focus is cleared before the new data is bound, so no row from the previous
            // definition stays focused or selected.
            if (this.CodegridControl.GetFocusedRow() != null)
            {
                this.CodegridControl.UnselectAll();
                this.CodegridControl.View.FocusedRowHandle = DataControlBase.InvalidRowHandle;
            }
            this.grdAction = ChurchGridTreeAction.DataGet;






            // The filter concatenates CDD_SEQ directly into the expression. This works because the
            // value is numeric, so the expression reads like CD_CDD_FK=18.
            dvGrid =
            new DataView(dsCmsSys.Tables["CHRIST_CODE"]
            , "CD_CDD_FK=" + dvTmpDefineList["CDD_SEQ"].ToString()
            , "CD_SORT_NO ASC", DataViewRowState.CurrentRows);

            // Rows without a tree depth are given depth 1 in the DataTable itself. Later code can
            // then parse CD_TREE_DEPTH and compare it with "1", "2" or "3", and
            // button_Account_Add_Click treats such rows as top-level items.
            foreach (DataRowView row in dvGrid)
            {
                if (row.Row["CD_TREE_DEPTH"] == null
                                || row.Row["CD_TREE_DEPTH"] == DBNull.Value
                                || string.IsNullOrWhiteSpace(row["CD_TREE_DEPTH"].ToString().Trim()))
                {
                    row.Row["CD_TREE_DEPTH"] = 1;
                }
            }
            CodegridControl.ItemsSource = dvGrid;
            grdAction = ChurchGridTreeAction.None;

            // The top-level account input is cleared so text typed for the previous definition is
            // not added to the new one.
            textBox_FAccountF.Text = "";
        }














        // 이벤트 - 일반(용어) Grid 로딩
        private void Finance_Grid_init()
        {
            mButtonVisibleDisableAll();
            // Each CCD_ column is cast directly to Boolean, so a DBNull in the definition row
            // would throw here and be caught by ListBox_SelectionChanged.
            buttonMody.IsEnabled = (Boolean)dvTmpDefineList["CCD_CAN_MODY"];
            buttonModyEnable.IsEnabled = (Boolean)dvTmpDefineList["CCD_CAN_USED"];
            buttonModyDel.IsEnabled = (Boolean)dvTmpDefineList["CCD_CAN_DELETE"];

            textBoxCodeModyText.IsEnabled = (Boolean)dvTmpDefineList["CCD_CAN_MODY_TEXT"];

            // Visibility and editability are separate flags. A value or code can be shown but
            // read-only, in which case the add and modify handlers do not take it from the text
            // box.
            if ((Boolean)dvTmpDefineList["CCD_CAN_VIEW_VALUE"])
            {
                textBoxCodeAddValue.Visibility = Visibility.Visible;
                textBoxCodeModyValue.Visibility = Visibility.Visible;
            }
            else
            {
                textBoxCodeAddValue.Visibility = Visibility.Collapsed;
                textBoxCodeModyValue.Visibility = Visibility.Collapsed;
            }

            if ((Boolean)dvTmpDefineList["CCD_CAN_MODY_VALUE"])
            {
                textBoxCodeAddValue.IsEnabled = true;
                textBoxCodeModyValue.IsEnabled = true;
            }
            else
            {
                textBoxCodeAddValue.IsEnabled = false;
                textBoxCodeModyValue.IsEnabled = false;
            }

            if ((Boolean)dvTmpDefineList["CCD_CAN_VIEW_CODE"])
            {
                textBoxCodeAddCode.Visibility = Visibility.Visible;
                textBoxCodeModyCode.Visibility = Visibility.Visible;
            }
            else
            {
                textBoxCodeAddCode.Visibility = Visibility.Collapsed;
                textBoxCodeModyCode.Visibility = Visibility.Collapsed;
            }

            if ((Boolean)dvTmpDefineList["CCD_CAN_MODY_CODE"])
            {
                textBoxCodeAddCode.IsEnabled = true;
                textBoxCodeModyCode.IsEnabled = true;
            }
            else
            {
                textBoxCodeAddCode.IsEnabled = false;
                textBoxCodeModyCode.IsEnabled = false;
            }


            // The move buttons start from the definition flag only; mShowUpDownButton narrows them
            // further once a row gets focus.
            buttonModyMovUp.IsEnabled = (Boolean)dvTmpDefineList["CCD_CAN_SORT_DATA"];
            buttonModyMovDown.IsEnabled = (Boolean)dvTmpDefineList["CCD_CAN_SORT_DATA"];
            buttonAdd.IsEnabled = (Boolean)dvTmpDefineList["CCD_CAN_ADD_CODE_DATA"];
            buttonAddOpen.IsEnabled = (Boolean)dvTmpDefineList["CCD_CAN_ADD_CODE_DATA"];
            buttonNothingAddOpen.IsEnabled = (Boolean)dvTmpDefineList["CCD_CAN_ADD_CODE_DATA"];

            // 비우기
            if (this.gridControl.GetFocusedRow() != null)
            {
                // Focus is cleared before rebinding so that tableView_FocusedRowChanged does not
                // fill the modify panel with a row from the previous definition.
                this.gridControl.UnselectAll();
                this.gridControl.View.FocusedRowHandle = DataControlBase.InvalidRowHandle;
            }

            // Hiding the code and value columns follows the same flags that hide the matching text
            // boxes, so the grid and the panels agree.
            gridColumn_Code.Visible = (Boolean)dvTmpDefineList["CCD_CAN_VIEW_CODE"];
            gridColumn_Value.Visible = (Boolean)dvTmpDefineList["CCD_CAN_VIEW_VALUE"];

            // The flag brackets the ItemsSource change so the layout refresh caused by binding is
            // recognised by tableView_BeforeLayoutRefresh.
            grdAction = ChurchGridTreeAction.DataGet;
            dvGrid = new DataView(dsCmsSys.Tables["CHRIST_CODE"]
                , "CD_CDD_FK=" + dvTmpDefineList["CDD_SEQ"].ToString()
                , "CD_SORT_NO ASC", DataViewRowState.CurrentRows);

            gridControl.ItemsSource = dvGrid;
            grdAction = ChurchGridTreeAction.None;


            textBoxCodeAddCode.Text = "";
            textBoxCodeAddText.Text = "";
            textBoxCodeAddValue.Text = "";

            textBoxCodeModyCode.Text = "";
            textBoxCodeModyText.Text = "";
            textBoxCodeModyValue.Text = "";

        }
        #endregion









        #region 일반항목 추가/삭제/수정 이벤트

        // 추가버튼 클릭 : 항목추가
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in order, text, then value, then code, and focus moves to the first
            // empty required field. Value and code are required only when the definition shows
            // them.
            if (string.IsNullOrEmpty(textBoxCodeAddText.Text.Trim()))
            {   MessageBox.Show("항목 내용을 입력하여 주세요.");
                textBoxCodeAddText.Focus(); return; }

            if ((Boolean)dvTmpDefineList["CCD_CAN_VIEW_VALUE"] && string.IsNullOrEmpty(textBoxCodeAddValue.Text.Trim()))
            {
                MessageBox.Show("항목 코드값을 입력하여 주세요.");
                textBoxCodeAddValue.Focus(); return;
            }

            if ((Boolean)dvTmpDefineList["CCD_CAN_VIEW_CODE"] && string.IsNullOrEmpty(textBoxCodeAddCode.Text.Trim()))
            {   MessageBox.Show("항목 식별코드를 입력하여 주세요.");
                textBoxCodeAddCode.Focus(); return; }

            // This check runs after earlier lines have already read dvTmpDefineList, so it only
            // catches a definition row with an empty CDD_SEQ.
            if (dvTmpDefineList == null || CommUtility.fDataDbNullToEmpty(dvTmpDefineList["CDD_SEQ"]))
            {
                MessageBox.Show("입력 데이터가 부정확합니다."); return;
            }




            // When the code column is hidden, the new row inherits the definition's own CDD_CODE.
            // The same string is also passed to mChristCode_Insert as its second argument.
            string VAR_CD_CODE = null;
            if ((Boolean)dvTmpDefineList["CCD_CAN_VIEW_CODE"]) { VAR_CD_CODE = textBoxCodeAddCode.Text.Trim(); }
            else { VAR_CD_CODE = dvTmpDefineList["CDD_CODE"].ToString().Trim(); }

            // A direct unboxing cast, so CDD_SEQ must be stored as Int32 in the DataTable.
            Int32 VAR_CD_CDD_FK = (Int32)dvTmpDefineList["CDD_SEQ"];
            String VAR_CD_TEXT = textBoxCodeAddText.Text.Trim();
            String VAR_CD_VALUE = null;

            // When the value column is hidden, the value copies the text. For example, text "Rent"
            // with no visible value is stored with CD_VALUE "Rent".
            if ((Boolean)dvTmpDefineList["CCD_CAN_VIEW_VALUE"])
            {
                VAR_CD_VALUE = textBoxCodeAddValue.Text.Trim();
            }
            else
            {
                VAR_CD_VALUE = VAR_CD_TEXT;
            }



            /* 저장처리 */
            #region 마지막 정렬 번호 구하기
            int VAR_INIT_CD_SORT_NO = 0;
            int VAR_INIT_CD_SORT_NO_TMP = 0;

            // The new sort number is one past the largest current one in the view, and rows with
            // an empty sort number are skipped. For example, sort numbers 1, 3 and 2 give 4, and
            // an empty view gives 1, so the new row appears last.
            foreach (DataRowView row in dvGrid)
            {
                if (!CommUtility.fDataDbNullToEmpty(row["CD_SORT_NO"]))
                {
                    VAR_INIT_CD_SORT_NO_TMP = (int)row["CD_SORT_NO"];
                    if (VAR_INIT_CD_SORT_NO_TMP > VAR_INIT_CD_SORT_NO) { VAR_INIT_CD_SORT_NO = VAR_INIT_CD_SORT_NO_TMP; }
                }
            }
            VAR_INIT_CD_SORT_NO++;
            #endregion


            // The row is only created from the table's schema and is not added to the table.
            // mChristCode_Insert receives it, and the reload below brings back the stored version.
            DataRow codeNewInsert = dsCmsSys.Tables["CHRIST_CODE"].NewRow();
            // CD_SEQ and the timestamps are left as DBNull for the insert to fill. The row will be
            // found again only after the reload.
            codeNewInsert["CD_SEQ"] = DBNull.Value;
            codeNewInsert["CD_CODE"] = VAR_CD_CODE;
            codeNewInsert["CD_CDD_FK"] = VAR_CD_CDD_FK;
            codeNewInsert["CD_TEXT"] = VAR_CD_TEXT;
            codeNewInsert["CD_VALUE"] = VAR_CD_VALUE;
            codeNewInsert["CD_SORT_NO"] = VAR_INIT_CD_SORT_NO;
            codeNewInsert["CD_USED"] = true;
            codeNewInsert["CD_DELETED"] = false;
            codeNewInsert["CD_REG_TIMESTAMP"] = DBNull.Value;
            codeNewInsert["CD_MODY_TIMESTAMP"] = DBNull.Value;
            // Flat code rows are always stored as top-level tree entries with no parent and no D1
            // to D3 links.
            codeNewInsert["CD_TREE_DEPTH"] = 1;
            codeNewInsert["CD_PARENT_CD_SEQ"] = DBNull.Value;
            codeNewInsert["CD_D3"] = DBNull.Value;
            codeNewInsert["CD_D2"] = DBNull.Value;
            codeNewInsert["CD_D1"] = DBNull.Value;




            try
            {
                // After a successful insert, CHRIST_CODE is cleared and refilled. dvGrid is a view
                // over that same table, so the grid shows the new row without rebinding. An
                // exception skips the reload and keeps the typed text for another try.
                dbCmdHelper.mChristCode_Insert(codeNewInsert, VAR_CD_CODE);

                dsCmsSys.Tables["CHRIST_CODE"].Clear();
                dbCmdHelper.mChristCodeData_Fill(dsCmsSys, true);
                textBoxCodeAddCode.Text = "";
                textBoxCodeAddText.Text = "";
                textBoxCodeAddValue.Text = "";

                textBoxCodeModyCode.Text = "";
                textBoxCodeModyText.Text = "";
                textBoxCodeModyValue.Text = "";
                tableView.Focus();
            }
            catch (Exception e2)
            {
                MessageBox.Show(e2.Message);
            }
        }







        // 이벤트 - 데이터 삭제 버튼 클릭 프로세스
        private void buttonModyDel_Click(object sender, RoutedEventArgs e)
        {
            // Deletion needs a focused row, a stored CD_SEQ, the definition's CCD_CAN_DELETE flag
            // and the row's own CD_CAN_DELETE flag. A definition can allow deletion while
            // individual rows stay protected.
            if (this.gridControl.GetFocusedRow() == null)
            {
                MessageBox.Show("삭제하실수 없습니다.");
                return;
            }

            DataRowView argTmpCODE = (DataRowView)this.gridControl.GetFocusedRow();


            if (argTmpCODE == null || argTmpCODE.DataView == null || argTmpCODE.DataView.Count == 0)
            {
                MessageBox.Show("삭제할 항목이 선택되어 있지 않습니다. 삭제할 항목을 선택하여 주세요");
                return;
            }

            if (string.IsNullOrEmpty(argTmpCODE["CD_SEQ"].ToString()) || !(Boolean)dvTmpDefineList["CCD_CAN_DELETE"])
            {
                MessageBox.Show("삭제할수 없는 항목입니다.");
                return;
            }


            if (!bool.Parse(argTmpCODE["CD_CAN_DELETE"].ToString()))
            {
                MessageBox.Show("해당 항목은 삭제 불가능한 항목 그룹입니다.\n명칭 변경만 가능합니다."); return;
            }


            int nSeq = (int)argTmpCODE["CD_SEQ"];


            try
            {
                int i = -1;
                // The helper receives the whole table, the sequence number and the definition's
                // CCD_CAN_PDELETE flag. A return value below 1 counts as a failed delete.
                i = App.dbCmdHelper.mChristCode_Delete(dsCmsSys.Tables["CHRIST_CODE"], nSeq, (bool)dvTmpDefineList["CCD_CAN_PDELETE"]);

                if (i < 1) { MessageBox.Show("항목삭제에 실패하였습니다."); }
                else
                {
                    // Only after the helper reports success is the row removed locally, which
                    // takes it out of dvGrid and the grid.
                    argTmpCODE.Row.Delete();
                    mNothingPanelShow();
                    MessageBox.Show("삭제되었습니다.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("항목삭제에 실패하였습니다.\n" + ex.Message);
            }

            // Focus is cleared whether the delete succeeded or not, so the modify panel no longer
            // refers to the handled row.
            this.gridControl.UnselectAll();
            this.gridControl.View.FocusedRowHandle = DataControlBase.InvalidRowHandle;
        }








        // 이벤트 - 데이터 수정 버튼 클릭
        private void buttonMody_Click(object sender, RoutedEventArgs e)
        {
            // Validation matches the add handler, except that required value and code fields
            // follow the CCD_CAN_MODY_ flags instead of the view flags.
            if (this.gridControl.GetFocusedRow() == null)
            {   MessageBox.Show("수정할 항목을 선택하여 주세요");
                return; }

            if (string.IsNullOrEmpty(textBoxCodeModyText.Text.Trim()))
            {   MessageBox.Show("항목 내용을 입력하여 주세요.");
                textBoxCodeModyText.Focus(); return; }

            if ((Boolean)dvTmpDefineList["CCD_CAN_MODY_VALUE"]
                    && string.IsNullOrEmpty(textBoxCodeModyValue.Text.Trim()))
            {   MessageBox.Show("항목 코드값을 입력하여 주세요.");
                textBoxCodeModyValue.Focus(); return; }

            if ((Boolean)dvTmpDefineList["CCD_CAN_MODY_CODE"]
                    && string.IsNullOrEmpty(textBoxCodeModyCode.Text.Trim()))
            {   MessageBox.Show("항목 식별코드를 입력하여 주세요.");
                textBoxCodeModyCode.Focus(); return; }

            if (dvTmpDefineList == null || CommUtility.fDataDbNullToEmpty(dvTmpDefineList["CDD_SEQ"]))
            {   MessageBox.Show("수정할 데이터가 부정확합니다.");
                return; }

            // This is the live CHRIST_CODE row, and it is passed to the update helper together
            // with its CD_SEQ.
            DataRow tmpDrData = ((DataRowView)this.gridControl.GetFocusedRow()).Row;  // 그리드 선택 항목 참조

            // 입력된 내용과 기존과 동일한지 체크
            string VAR_CD_CODE = null;
            // Only fields that are editable and differ from the stored value are sent; null means
            // unchanged. For example, editing only the text sends null for code and the new text.
            if ((Boolean)dvTmpDefineList["CCD_CAN_MODY_CODE"]
                    && textBoxCodeModyCode.Text.Trim() != tmpDrData["CD_CODE"].ToString())
            {
                VAR_CD_CODE = textBoxCodeModyCode.Text.Trim();
            }

            string VAR_CD_TEXT = null;
            if ((Boolean)dvTmpDefineList["CCD_CAN_MODY_TEXT"]
                    && textBoxCodeModyText.Text.Trim() != tmpDrData["CD_TEXT"].ToString())
            {
                VAR_CD_TEXT = textBoxCodeModyText.Text.Trim();
            }

            string VAR_CD_VALUE = null;
            // When the value is editable but hidden, it follows the text change, so it is null
            // whenever the text is unchanged. Otherwise a visible, editable value is sent only if
            // it differs from the stored one.
            if (!(Boolean)dvTmpDefineList["CCD_CAN_VIEW_VALUE"] && ((Boolean)dvTmpDefineList["CCD_CAN_MODY_VALUE"]))
            {
                VAR_CD_VALUE = VAR_CD_TEXT;
            }
            else if ((Boolean)dvTmpDefineList["CCD_CAN_MODY_VALUE"]
                        && textBoxCodeModyValue.Text.Trim() != tmpDrData["CD_VALUE"].ToString())
            {
                VAR_CD_VALUE = textBoxCodeModyValue.Text.Trim();
            }

            // When every field equals the stored row, no update call is made.
            if (VAR_CD_CODE == null && VAR_CD_TEXT == null && VAR_CD_VALUE == null)
            {
                MessageBox.Show("수정할 내용이 없습니다.");
                return;
            }


            try
            {
                // The positional arguments are code, an unused second slot, text, value, sort
                // number and used flag, in the same order the other update calls in this class
                // use.
                dbCmdHelper.mChristCode_Update(tmpDrData, (int)tmpDrData["CD_SEQ"],
                            VAR_CD_CODE, null, VAR_CD_TEXT, VAR_CD_VALUE, null, null);
                tableView.Focus();

            }
            catch (Exception ex)
            {
                // On failure the fields are reloaded from the row so the panel shows the stored
                // values again instead of the rejected input.
                textBoxCodeModyCode.Text = tmpDrData["CD_CODE"].ToString();
                textBoxCodeModyText.Text = tmpDrData["CD_TEXT"].ToString();
                textBoxCodeModyValue.Text = tmpDrData["CD_VALUE"].ToString();
                MessageBox.Show("수정이 실패하였습니다. 다시 시도하여 주세요 \n\n" + ex.Message);
                return;
            }

        }



        // 이벤트 - 항목 사용안함/사용 전환버튼 클릭
        private void buttonModyEnable_Click(object sender, RoutedEventArgs e)
        {
            // The definition flag is checked before the focused row, so definitions that forbid
            // toggling never reach the update.
            if (!(Boolean)dvTmpDefineList["CCD_CAN_USED"])
            {
                MessageBox.Show("사용/미사용을 수정할수 없는 항목입니다."); return;
            }

            if (this.gridControl.GetFocusedRow() == null)
            {   MessageBox.Show("수정할 항목을 선택하여 주세요");
                return; }

            DataRow tmpDrData = ((DataRowView)this.gridControl.GetFocusedRow()).Row;  // 그리드 선택 항목 참조

            try
            {
                // The used flag is inverted from the row's current CD_USED and passed in the last
                // position; the direct bool cast needs a non-null value there.
                dbCmdHelper.mChristCode_Update(tmpDrData, (int)tmpDrData["CD_SEQ"],
                            null, null, null, null, null, !(bool)tmpDrData["CD_USED"]);
                tableView.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show("수정이 실패하였습니다. 다시 시도하여 주세요 \n\n" + ex.Message);
            }

        }





        #endregion




        #region 일반항목 [추가/수정] 패널 이벤트

        // 이벤트 :: grid control 의 표 바뀜
        private void tableView_BeforeLayoutRefresh(object sender, DevExpress.Xpf.Core.CancelRoutedEventArgs e)
        {
            // The first refresh after a data load only switches the flag to AutoFocus and keeps
            // the modify fields. While the flag is still AutoFocus, later refreshes are cancelled.
            // Because both init methods set the flag back to None right after binding, this mostly
            // affects refreshes raised during binding.
            if (this.grdAction == ChurchGridTreeAction.DataGet)
            {
                this.grdAction = ChurchGridTreeAction.AutoFocus;
                return;
            }

            if (this.grdAction == ChurchGridTreeAction.AutoFocus)
            {
                e.Cancel = true;
            }

            // An ordinary refresh, for example after sorting or filtering the grid, clears the
            // modify fields because the focused row may no longer be the one shown in them.
            textBoxCodeModyCode.Text = "";
            textBoxCodeModyText.Text = "";
            textBoxCodeModyValue.Text = "";
        }




        // 이벤트 :: setupCodeGridControl 의 SelectionChanged
        private void tableView_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
        {

            // Each focus change refreshes both the modify fields and the move buttons. The flag
            // tells the mouse handler that this click has already been handled.
            isFocusedProc = true;
            this.mModyPanelActive(this.gridControl.GetFocusedRow()); // on [수정패널] 내용변경
            this.mShowUpDownButton(); // on [수정패널] 내용 이전,# 다음으로 이동하는 버튼 활력화 
        }







        // 이벤트 - tableview의 마우스 클릭
        private void tableView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // FocusedRowChanged가 먼저 실행되고 나서 MouseLeftButtonDown이 실행되서...
            // FocusedRowChanged == true 면 mModyPanelActive()가 실행됨..
            // [패치] 마우스 클릭(MouseLeftButtonDown) 이벤트에서 
            //         FocusedRowChanged == true면 mModyPanelActive()를 실행을 막음. () 
            if (isFocusedProc)
            {
                // The flag is consumed here, so only the click that caused the focus change is
                // skipped. A later click on the same, already focused row goes on to refill the
                // panel.
                isFocusedProc = false;
                return;
            }


            this.tableView.GetRowHandleByMouseEventArgs(e); // 이벤트 행
            ColumnBase tmpColumn = this.tableView.GetColumnByMouseEventArgs(e); // 이벤트 열
            // The panel is refilled only when the click lands on a column cell, so clicks on empty
            // grid space or headers leave the fields as they are.
            if (tmpColumn != null)
            {
                this.mModyPanelActive(this.gridControl.GetFocusedRow()); // 패널의 항목 내용변경
            }

        }






        //**************************************************************************
        //***************** 일반항목 추가, 수정 Panel                   ****************
        //**************************************************************************

        // 이벤트 - [신규추가 패널]열기
        private void buttonAddOpen_Click(object sender, RoutedEventArgs e)
        {
            mAddPanelShow();
        }

        // 이벤트 - "수정/추가" 패널 닫기
        private void buttonAddClose_Click(object sender, RoutedEventArgs e)
        {
            // Both close buttons return to the placeholder panel; any typed but unsaved input
            // stays in the hidden fields until the next load or open.
            mNothingPanelShow();
        }

        private void buttonModyClose_Click(object sender, RoutedEventArgs e)
        {
            mNothingPanelShow();
        }





        // 이벤트 - 위로/아래로 변경 버튼 발생 이벤트 
        private void buttonModyMovUp_Click(object sender, RoutedEventArgs e)
        {
            // Up and down share this handler and tell themselves apart by the sender button's
            // Name, so renaming either button in XAML would make a click do nothing.
            if (this.gridControl.GetFocusedRow() == null) { MessageBox.Show("이동할 항목을 선택하여 주세요"); return; }
            object cellValue = this.gridControl.GetFocusedRow();
            if (cellValue == null) { return; }

            DataRow tmpDrCodeSelect = ((DataRowView)this.gridControl.GetFocusedRow()).Row;


            // 그리드 DataView 정렬시키고, 행번호 알아냄
            int Counter = 0;
            // Finds the focused row's position in dvGrid by CD_SEQ. Because dvGrid is sorted by
            // CD_SORT_NO, the neighbour at that position plus or minus one holds the next lower or
            // higher sort number.
            for (int i = 0; i < dvGrid.Count; i++)
            {
                if (dvGrid[i]["CD_SEQ"].ToString() == tmpDrCodeSelect["CD_SEQ"].ToString())
                {
                    Counter = i;
                }
            }



            DataRow tmpDrMoveCode = null;
            switch ((sender as Button).Name)
            {
                case "buttonModyMovUp": // 위로 이동
                    {
                        // The top row cannot move up and the last row cannot move down. For
                        // example, with four rows, Down from index 3 returns because 4 <= 3 + 1.
                        if (dvGrid.Count < 2 || Counter < 1) { return; }
                        tmpDrMoveCode = ((DataRowView)dvGrid[Counter - 1]).Row;
                        break;
                    }
                case "buttonModyMovDown": // 아래로 이동
                    {
                        if (dvGrid.Count < 2 || dvGrid.Count <= Counter + 1) { return; }
                        tmpDrMoveCode = ((DataRowView)dvGrid[Counter + 1]).Row;
                        break;
                    }
            }
            if (tmpDrMoveCode == null) { return; }


            try
            {
                // The helper receives both rows and updates their sort order, and the view then
                // reorders them. An exception is only shown, and the buttons are refreshed either
                // way.
                dbCmdHelper.mChristCode_SortUpdate(tmpDrCodeSelect, tmpDrMoveCode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // The position changed, so the move buttons are re-evaluated; moving a row to the top,
            // for example, disables Up.
            this.mModyPanelActive(this.gridControl.GetFocusedRow()); // on [수정패널] 내용변경
            this.mShowUpDownButton(); // on [수정패널] 내용 이전,# 다음으로 이동하는 버튼 활력화 
        }




        private void buttonNothingModyOpen_Click(object sender, RoutedEventArgs e)
        {
            // The modify panel opens only while a row is focused; its fields were already filled
            // by the focus handlers.
            if (this.gridControl.GetFocusedRow() == null) { return; }
            mModyPanelShow();
        }


        /// <summary>
        /// Closes this page through CommUtility.fCloseDxPage, which is given the OpenSetupFinance
        /// layout content as the page to close.
        /// </summary>
        private void button_Default_Close_Click(object sender, RoutedEventArgs e) // 닫기
        {
            // 창닫기 컨트롤          
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenSetupFinance);
        }



        #endregion

        #region 트리항목 추가/ 수정 [설정 재무관리] 

        // 설정 > 재무 > 계정 항목추가
        private void mUser_FinaceCode_Insert(int argDepth, string argAccount)
        {
            // Depth 1 adds a top-level item; depth 2 or 3 adds a child of the focused tree row.
            // The parent checks below run only for child rows.
            if (string.IsNullOrWhiteSpace(argAccount))
            {
                MessageBox.Show("계정을 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (dvTmpDefineList == null || string.IsNullOrWhiteSpace(dvTmpDefineList["CDD_SEQ"].ToString()))
            {
                MessageBox.Show("분류를 선택하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }


            DataRowView tmpDrViewR = null;
            // A child can be added only under a row that is in use and stored. For depth 3, the
            // parent must also have its own parent, which becomes D1.
            if (argDepth > 1)
            {
                if (CodegridControl.GetFocusedRow() == null)
                {
                    MessageBox.Show("계정을 선택하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                tmpDrViewR = (DataRowView)CodegridControl.GetFocusedRow();
                if (tmpDrViewR["CD_USED"] == null || tmpDrViewR["CD_USED"] == DBNull.Value
                            || !bool.Parse(tmpDrViewR["CD_USED"].ToString()))
                {
                    MessageBox.Show("미사용(사용여부) 계정은 하위항목을 추가하실수 없습니다." + "\n"
                                            + "사용하지 않는 계정은 삭제 하여 주시기 바랍니다."
                                    , "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                if (tmpDrViewR["CD_SEQ"] == null || tmpDrViewR["CD_SEQ"] == DBNull.Value
                        || string.IsNullOrWhiteSpace(tmpDrViewR["CD_SEQ"].ToString()))
                {
                    MessageBox.Show("계정을 만들수 없습니다.  참조 정보가 없습니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                if (argDepth > 2)
                {
                    if (tmpDrViewR["CD_PARENT_CD_SEQ"] == null || tmpDrViewR["CD_PARENT_CD_SEQ"] == DBNull.Value
                            || string.IsNullOrWhiteSpace(tmpDrViewR["CD_PARENT_CD_SEQ"].ToString()))
                    {
                        MessageBox.Show("계정을 만들수 없습니다.  상위참조 정보가 없습니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
            }

            #region 
            /* 저장처리 */
            DataRow codeNewInsert = dsCmsSys.Tables["CHRIST_CODE"].NewRow();
            codeNewInsert["CD_SEQ"] = DBNull.Value;
            // Single quotes are removed from the name before it is stored, in the same way every
            // text value edited in the tree is handled.
            codeNewInsert["CD_TEXT"] = argAccount.Replace("'", "");
            codeNewInsert["CD_VALUE"] = DBNull.Value;
            // Tree accounts have no code or value of their own; they are identified by CD_SEQ and
            // their position in the tree.
            codeNewInsert["CD_CODE"] = DBNull.Value; ;
            codeNewInsert["CD_CDD_FK"] = dvTmpDefineList["CDD_SEQ"];


            codeNewInsert["CD_TREE_DEPTH"] = argDepth;
            codeNewInsert["CD_USED"] = true;
            codeNewInsert["CD_DELETED"] = false;
            codeNewInsert["CD_REG_TIMESTAMP"] = DBNull.Value;
            codeNewInsert["CD_MODY_TIMESTAMP"] = DBNull.Value;
            // D1 to D3 record ancestors. A depth-3 row under focused row 9, whose parent is 5,
            // gets D1 = 5 and D2 = 9. A depth-2 row under 5 gets D1 = 5. Top-level rows have no
            // links.
            if (argDepth == 3)
            {
                codeNewInsert["CD_D3"] = DBNull.Value;
                codeNewInsert["CD_D2"] = tmpDrViewR["CD_SEQ"];
                codeNewInsert["CD_D1"] = tmpDrViewR["CD_PARENT_CD_SEQ"];
            }
            else if (argDepth == 2)
            {
                codeNewInsert["CD_D3"] = DBNull.Value;
                codeNewInsert["CD_D2"] = DBNull.Value;
                codeNewInsert["CD_D1"] = tmpDrViewR["CD_SEQ"];
            }
            else
            {
                codeNewInsert["CD_D3"] = DBNull.Value;
                codeNewInsert["CD_D2"] = DBNull.Value;
                codeNewInsert["CD_D1"] = DBNull.Value;
            }


            /* 저장처리 */
            #region 마지막 정렬 번호 구하기
            int VAR_INIT_CD_SORT_NO = 0;
            int VAR_INIT_CD_SORT_NO_TMP = 0;
            // Sort numbers are counted per sibling group: children of the focused parent for child
            // rows, parentless rows for top-level rows. For example, if parent 9 has children with
            // sort numbers 1 and 2, the new child gets 3, even when other groups use higher
            // numbers.
            if (argDepth > 1)
            {
                foreach (DataRowView row in dvGrid)
                {
                    if (row["CD_PARENT_CD_SEQ"] != null
                        && row["CD_PARENT_CD_SEQ"] != DBNull.Value
                        && row["CD_PARENT_CD_SEQ"].ToString() == tmpDrViewR["CD_SEQ"].ToString())
                    {
                        if (row["CD_SORT_NO"] != null && row["CD_SORT_NO"] != DBNull.Value)
                        {
                            VAR_INIT_CD_SORT_NO_TMP = 1;
                            if (Int32.TryParse(row["CD_SORT_NO"].ToString(), out VAR_INIT_CD_SORT_NO_TMP))
                            {
                                if (VAR_INIT_CD_SORT_NO_TMP > VAR_INIT_CD_SORT_NO) { VAR_INIT_CD_SORT_NO = VAR_INIT_CD_SORT_NO_TMP; }
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (DataRowView row in dvGrid)
                {
                    if (row["CD_PARENT_CD_SEQ"] == null
                            || row["CD_PARENT_CD_SEQ"] == DBNull.Value
                            || string.IsNullOrWhiteSpace(row["CD_PARENT_CD_SEQ"].ToString()))
                    {
                        if (row["CD_SORT_NO"] != null && row["CD_SORT_NO"] != DBNull.Value)
                        {
                            VAR_INIT_CD_SORT_NO_TMP = 1;
                            if (Int32.TryParse(row["CD_SORT_NO"].ToString(), out VAR_INIT_CD_SORT_NO_TMP))
                            {
                                if (VAR_INIT_CD_SORT_NO_TMP > VAR_INIT_CD_SORT_NO) { VAR_INIT_CD_SORT_NO = VAR_INIT_CD_SORT_NO_TMP; }
                            }
                        }
                    }
                }
            }
            // An empty sibling group leaves the maximum at 0, so the first child gets sort number
            // 1.
            codeNewInsert["CD_SORT_NO"] = (VAR_INIT_CD_SORT_NO + 1);
            #endregion





            // Depth 2 and 3 rows both point to the focused row as their direct parent. The shown
            // callers pass only 1, 2 or 3, and the throw for other depths sits outside the try, so
            // it reaches the caller.
            switch (argDepth)
            {
                case 1: // 항목
                    codeNewInsert["CD_PARENT_CD_SEQ"] = DBNull.Value; break;
                case 2: // 세목
                case 3: // 세세목
                    codeNewInsert["CD_PARENT_CD_SEQ"] = tmpDrViewR["CD_SEQ"]; ; break;
                default:
                    throw new Exception("입력할수 있는 관항목의 깊이를 벗어났습니다. . [ERROR]");

            }




            try
            {
                // The definition's CDD_CODE is passed as the code argument, because tree rows have
                // no CD_CODE of their own.
                dbCmdHelper.mChristCode_Insert(codeNewInsert, dvTmpDefineList["CDD_CODE"].ToString());
                string tmpParentSearch = null;
                // The parent's CD_SEQ is copied as a string before the table is cleared, because
                // clearing detaches the row behind tmpDrViewR.
                if (argDepth > 1) { tmpParentSearch = tmpDrViewR["CD_SEQ"].ToString(); }

                dsCmsSys.Tables["CHRIST_CODE"].Clear();
                dbCmdHelper.mChristCodeData_Fill(dsCmsSys, true);

                // After the reload, focus is gone. For child inserts, all nodes are expanded and
                // the visible rows are walked until the parent is found and focused again, so the
                // new child shows directly under the focused parent.
                if (!string.IsNullOrWhiteSpace(tmpParentSearch))
                {
                    this.CodeList_TableView.ExpandAllNodes();
                    this.CodegridControl.View.MoveFocusedRow(DataControlBase.InvalidRowHandle);
                    // The count comes from the bound DataView. Once all nodes are expanded, it is
                    // taken as the number of visible rows to scan.
                    int count = ((DataView)this.CodegridControl.ItemsSource).Count;
                    for (int i = 0; i < count; i++)
                    {
                        int dataRowHandle = this.CodegridControl.GetRowHandleByVisibleIndex(i);
                        // Group rows have no data cells, so they are skipped before CD_SEQ is
                        // read.
                        if (!this.CodegridControl.IsGroupRowHandle(dataRowHandle))
                        {
                            object data = this.CodegridControl.GetCellValue(dataRowHandle, "CD_SEQ");
                            if (data != null && data != DBNull.Value && !string.IsNullOrWhiteSpace(data.ToString()))
                            {
                                string tmpCDSEQ = data.ToString();
                                if (!string.IsNullOrWhiteSpace(tmpCDSEQ) && tmpCDSEQ == tmpParentSearch)
                                {
                                    this.CodegridControl.View.MoveFocusedRow(dataRowHandle);
                                    this.CodegridControl.SelectedItem = this.CodegridControl.GetFocusedRow();
                                    break;
                                }
                            }
                        }
                    }
                }



                // After a top-level add, focus returns to the input box so several items can be
                // typed in a row.
                if (argDepth == 1)
                {
                    textBox_FAccountF.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }



            #endregion
        }



        // *************************************************
        // *** [설정]/[재무관리] : 계정인 트리에 포커스가 갈때까지 추가버튼 비활성화
        // *************************************************
        private void CodeList_TableView_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
        {
            // The button is switched on when a tree row first gets focus; nothing in this class
            // switches it off again.
            if (!this.button_FAccountF.IsEnabled) { this.button_FAccountF.IsEnabled = true; }
        }
        // 항목 버튼 추가
        private void button_FAccountF_Click(object sender, RoutedEventArgs e)
        {
            // Quotes are removed before the empty check, so input made only of quotes counts as
            // empty.
            string tmpAddCode = textBox_FAccountF.Text.Trim().Replace("'", "");
            if (string.IsNullOrWhiteSpace(tmpAddCode)) // 빈값이면 그대로 종료
            {
                MessageBox.Show("추가할 과목의 내용이 없습니다.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                textBox_FAccountF.Focus();
                return;
            }
            mUser_FinaceCode_Insert(1, tmpAddCode);
        }
        // 설정 > 재무 > Tree : Cell 항목바뀜
        private void CodeList_TableView_CellValueChanged(object sender
                                    , DevExpress.Xpf.Grid.TreeList.TreeListCellValueChangedEventArgs e)
        {

            // 편집모드가 취소가 안됨.. 강제로 실행해봄
            this.CodeList_TableView.CloseEditor();


            DataRow drCode = null;
            try
            {
                // Work on the focused row assumes that the row being edited is the focused one,
                // which is the normal case for in-place cell editing.
                drCode = ((DataRowView)this.CodegridControl.GetFocusedRow()).Row;

                // Sort number, code and used flag are saved directly and return. A changed account
                // name falls out of the switch and continues to the rename step below, which also
                // needs the ancestor names.
                switch (e.Column.Name)
                {
                    case "CodegridColumn_Text":
                        if (string.IsNullOrWhiteSpace(e.Value.ToString().Trim().Replace("'", "")))
                        {
                            MessageBox.Show("계정이름을 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            // Writing the old value back undoes the blank edit in the bound row
                            // before returning, so nothing is sent to the database.
                            drCode["CD_TEXT"] = e.OldValue; e.Handled = true; return;
                        }
                        break;
                    case "CodegridColumn_SORT_NO":
                        if (string.IsNullOrWhiteSpace(e.Value.ToString().Trim().Replace("'", "")))
                        {
                            drCode["CD_SORT_NO"] = e.OldValue; e.Handled = true;
                            MessageBox.Show("정렬번호를 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                        // A non-numeric entry makes int.Parse throw; the catch below then restores
                        // the old sort number.
                        int tmpSort = int.Parse(e.Value.ToString().Trim().Replace("'", ""));
                        dbCmdHelper.mChristCode_Update(drCode, (int)drCode["CD_SEQ"],
                                    null, null, null, null, tmpSort, null);
                        return;
                    case "CodegridColumn_Code":
                        if (string.IsNullOrWhiteSpace(e.Value.ToString().Trim().Replace("'", "")))
                        {
                            MessageBox.Show("코드 항목을 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            drCode["CD_CODE"] = e.OldValue; e.Handled = true; return;
                        }
                        dbCmdHelper.mChristCode_Update(drCode, (int)drCode["CD_SEQ"],
                                    e.Value.ToString().Trim().Replace("'", ""), null, null, null, null, null);
                        return;
                    case "CodegridColumn_CD_USED":
                        // The checkbox value is parsed from its string form and passed as the
                        // used-flag argument.
                        dbCmdHelper.mChristCode_Update(drCode, (int)drCode["CD_SEQ"],
                                    null, null, null, null, null, bool.Parse(e.Value.ToString()));
                        return;
                    // Edits to any other column are refused with a message; nothing is written to
                    // the database, and the bound row keeps the edited value.
                    default:
                        MessageBox.Show("계정을 수정하실수 없습니다. 화면을 닫으신후 다시 시도하여주세요", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                }

                /*******************************************************************************************************/
                ImportType? tmpImportType = null;
                // The definition decides which ImportType goes with the rename. Definitions other
                // than these three are refused before any update.
                switch (dvTmpDefineList["CDD_SEQ"].ToString())
                {
                    case "18": // 수입 17 -> 18
                        tmpImportType = ImportType.Offering;
                        break;
                    case "28": // 자산 27 -> 28
                        tmpImportType = ImportType.Income;
                        break;
                    case "20": // 지출 19 -> 20
                        tmpImportType = ImportType.Expense;
                        break;
                    default:
                        e.Handled = true;
                        MessageBox.Show("변경할수 없는 항목입니다.");
                        return;
                }




                string g1 = null;
                string g2 = null;
                string g3 = null;
                // For a depth-3 row, the first loop finds its depth-2 parent: g2 takes the
                // parent's name, and g3 temporarily holds the parent's own parent sequence. The
                // second loop looks up that sequence to get the depth-1 name in g1.
                if (drCode["CD_TREE_DEPTH"].ToString() == "3") //세목의 세목
                {
                    foreach (DataRowView row in dvGrid)
                    {
                        if (drCode["CD_PARENT_CD_SEQ"].ToString() == row["CD_SEQ"].ToString()
                            && row["CD_TREE_DEPTH"].ToString() == "2")
                        {
                            // 그룹2
                            g2 = row["CD_TEXT"].ToString();
                            g3 = row["CD_PARENT_CD_SEQ"].ToString();
                            break;
                        }
                    }

                    foreach (DataRowView row in dvGrid)
                    {
                        if (g3 == row["CD_SEQ"].ToString()
                            && row["CD_TREE_DEPTH"].ToString() == "1")
                        {
                            // 그룹1
                            g1 = row["CD_TEXT"].ToString();
                            break;
                        }
                    }
                }
                // For a depth-2 row, only the depth-1 parent exists, so g1 is filled and g2 stays
                // null. Depth-1 rows leave both null.
                if (drCode["CD_TREE_DEPTH"].ToString() == "2") //세목
                {
                    foreach (DataRowView row in dvGrid)
                    {
                        //세목의 항목값찾기
                        if (drCode["CD_PARENT_CD_SEQ"].ToString() == row["CD_SEQ"].ToString()
                            && row["CD_TREE_DEPTH"].ToString() == "1")
                        {
                            // 그룹1
                            g1 = row["CD_TEXT"].ToString();
                            break;
                        }
                    }
                }




                // The rename passes the new name, without quotes, together with the import type,
                // the old name and the two ancestor names, in addition to the usual positional
                // update arguments.
                dbCmdHelper.mChristCode_Update(drCode, (int)drCode["CD_SEQ"],
                        null, null, e.Value.ToString().Trim().Replace("'", ""),
                        null, null, null, tmpImportType,
                        e.OldValue.ToString(), g1, g2);


                /*******************************************************************************************************/



            }
            catch (Exception ex)
            {
                // For the sort-number and used columns, the catch writes the edit's old value back
                // to the row before showing the error.
                switch (e.Column.Name)
                {
                    case "gridColumn_IN_DATE":
                        drCode["FI_IN_DATE"] = e.OldValue;
                        break;
                    case "gridColumn_PAY_TYPE":
                        drCode["FI_PAY_TYPE"] = e.OldValue;
                        break;
                    case "gridColumn_COMM_GIFTER":
                        drCode["FI_COMM_GIFTER"] = e.OldValue;
                        break;
                    case "gridColumn_ACCOUNT":
                        drCode["FI_ACCOUNT_NAME"] = e.OldValue;
                        break;
                    case "CodegridColumn_SORT_NO":
                        drCode["CD_SORT_NO"] = e.OldValue;
                        break;
                    case "gridColumn_WORSHIP_SEQ":
                        drCode["FI_WORSHIP_NAME"] = e.OldValue;
                        break;
                    case "CodegridColumn_CD_USED":
                        drCode["CD_USED"] = e.OldValue;
                        break;
                    case "gridColumn_COMMENT":
                        drCode["FI_COMMENT"] = e.OldValue;
                        break;

                }

                MessageBox.Show("수정에 실패하였습니다.  잠시후 다시 시도 하여주세요 \n\n" + ex.Message);
            }

        }


        private void image_Account_MoveUp_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }

        private void image_Account_MoveDown_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }



        private void button_Pop_MonetaryUnit_Click(object sender, RoutedEventArgs e)
        {
            // The monetary unit dialog is modal, so this screen waits until it is closed.
            PopSystemMonetaryUnit popMonetaryUnit = new PopSystemMonetaryUnit();
            popMonetaryUnit.ShowDialog();
        }


        // 버튼 - 설정/재무 : 회계항목추가 
        private void button_Account_Add_Click(object sender, RoutedEventArgs e)
        {



            // A child is always added under the focused row, at one level deeper than that row.
            if (CodegridControl.GetFocusedRow() == null)
            {
                MessageBox.Show("하위로 추가할 '항목'을 선택하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            DataRowView drvParent = (DataRowView)CodegridControl.GetFocusedRow();
            if (string.IsNullOrWhiteSpace(drvParent["CD_SEQ"].ToString()))
            {
                MessageBox.Show("하위로 추가할 데이터가 부족합니다.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }


            string tmpExAccountName;
            int exTreeDeth = 1;

            // A blank depth counts as 1, the same default Finance_GridTree_init writes when
            // loading.
            if (string.IsNullOrWhiteSpace(drvParent["CD_TREE_DEPTH"].ToString().Trim()))
            {
                exTreeDeth = 1;
            }
            else
            {
                exTreeDeth = int.Parse(drvParent["CD_TREE_DEPTH"].ToString());
            }

            // Only items at depth 1 or 2 can have children, so the tree never goes deeper than
            // three levels. For example, a focused depth-2 row leads to a depth-3 insert, while a
            // depth-3 row returns without change.
            switch (exTreeDeth)
            {
                case 1:
                    tmpExAccountName = "항목 입력"; // 항목을 선택했으면 세목을 추가
                    break;
                case 2:
                    tmpExAccountName = "세목 입력"; // 세목을 선택했으면 세세목을 추가
                    break;
                default:
                    return;
            }
            exTreeDeth += 1;
            // The placeholder label is stored as the new account's name; it can then be edited in
            // the Text column, which CodeList_TableView_CellValueChanged handles.
            mUser_FinaceCode_Insert(exTreeDeth, tmpExAccountName);
        }


        // 버튼 - 재무 > 계정 > 트리삭제
        private void button_Account_Del_Click(object sender, RoutedEventArgs e)
        {
            // Tree deletion uses the same checks as the flat delete, and also refuses rows that
            // still have children and asks for confirmation.
            if (this.CodegridControl.GetFocusedRow() == null) { MessageBox.Show("삭제하실수 없습니다."); return; }

            DataRowView tmpDrViewSelect = (DataRowView)this.CodegridControl.GetFocusedRow();
            if (tmpDrViewSelect == null || tmpDrViewSelect.DataView == null || tmpDrViewSelect.DataView.Count == 0)
            {
                MessageBox.Show("삭제할 계정이 선택되어 있지 않습니다. 삭제할 계정을 선택하여 주세요");
                return;
            }
            if (string.IsNullOrEmpty(tmpDrViewSelect["CD_SEQ"].ToString())
                || !(Boolean)dvTmpDefineList["CCD_CAN_DELETE"])
            {
                MessageBox.Show("삭제할수 없는 계정 입니다.");
                return;
            }
            if (!bool.Parse(tmpDrViewSelect["CD_CAN_DELETE"].ToString()))
            {
                MessageBox.Show("해당 계정은 삭제 불가능한 계정그룹입니다.\n계정 명칭 변경만 가능합니다."); return;
            }




            int nSeq = int.Parse(tmpDrViewSelect["CD_SEQ"].ToString());
            int nDepth = string.IsNullOrWhiteSpace(tmpDrViewSelect["CD_TREE_DEPTH"].ToString()) ? 1 : int.Parse(tmpDrViewSelect["CD_TREE_DEPTH"].ToString());


            // Children are found with a temporary view over the same table, filtered on
            // CD_PARENT_CD_SEQ. Any current row means the account still has sub-accounts and
            // cannot be deleted yet.
            DataView argDataView = new DataView(tmpDrViewSelect.Row.Table
                                    , string.Format("CD_PARENT_CD_SEQ = {0}", tmpDrViewSelect["CD_SEQ"].ToString()),
                                    "", DataViewRowState.CurrentRows);
            if (argDataView != null && argDataView.Count > 0)
            {
                MessageBox.Show("하위 계정을 삭제하신 후 진행하여 주세요.");
                return;
            }

            // Only an explicit Yes continues; closing the dialog or choosing No leaves the account
            // untouched.
            MessageBoxResult MBresult;
            MBresult = MessageBox.Show("삭제하시겠습니까? 삭제하신 항목은 복원 하실수 없습니다.\n" + "작업전 백업을 하여주세요",
                "", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (MBresult != MessageBoxResult.Yes) { return; }

            try
            {
                int i = -1;
                // Same helper call and result rule as the flat delete: a result below 1 counts as
                // a failure and keeps the row.
                i = App.dbCmdHelper.mChristCode_Delete(dsCmsSys.Tables["CHRIST_CODE"], nSeq, (bool)dvTmpDefineList["CCD_CAN_PDELETE"]);

                if (i < 1)
                { MessageBox.Show("항목삭제에 실패하였습니다."); }
                else
                {
                    // After a successful delete, the row is removed locally so the tree drops it
                    // without a reload.
                    tmpDrViewSelect.Row.Delete();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("항목삭제에 실패하였습니다.\n" + ex.Message);
            }
        }
        #endregion


    }
}
