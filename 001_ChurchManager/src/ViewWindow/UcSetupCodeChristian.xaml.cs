/*
 * Manages code lists. Three list boxes show code-set definitions from CHRIST_CODE_DEFINE, split by
 * CDD_TYPE 1, 2 and 3. Picking one stores that definition row and binds the grid to a filtered,
 * sorted view of its CHRIST_CODE rows. The definition's CCD_* flags then decide which buttons are
 * enabled and which code and value boxes and grid columns are shown or editable. Adding, editing,
 * toggling use, deleting and reordering go through dbCmdHelper against the shared
 * App.dsBranovanSys data set, and the input, modify and nothing panels are swapped so that at most
 * one shows. The grdAction and isFocusedProc fields coordinate the grid's refresh, focus and mouse
 * events.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// UcSetupCodeChristian.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UclSetupCodeChristian : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Shared application data set. Every handler here reads or writes its CHRIST_CODE and
        /// CHRIST_CODE_DEFINE tables.
        /// </summary>
        ChurchManager.Library.DsBRANOVAN dsCmsSys;
        /// <summary>
        /// Helper that fills, inserts, updates, deletes and reorders code rows. The delete handler
        /// calls App.dbCmdHelper directly instead of this field.
        /// </summary>
        DbCmdHelper dbCmdHelper;

        /// <summary>
        /// Rebuilt on each list box selection, filtered to the chosen definition and sorted by
        /// CD_SORT_NO. Its Count also serves as the highest sort number when deciding whether a row
        /// can move up or down.
        /// </summary>
        DataView dvGrid;   // 자료구조 트리 그리드 view

        DataView dvCodeDfChrist;  // 인적자원 등록에 사용되는 독립된 코드 집합 정의 DataView
        DataView dvCodeDfRelation; // 인적자원 기타관계 등록에 사용되는 독립된 코드 집합정의 DataView
        DataView dvCodeDfActive; // 인적자원 행위 등록에 사용되는 독립된 코드 집합정의 DataView

        /// <summary>
        /// Set only in ListBox_SelectionChanged. The button handlers and mShowUpDownButton cast its
        /// CCD_* columns straight to bool, so they expect a definition to have been selected first
        /// and its flag columns to be non-null.
        /// </summary>
        DataRowView dvTmpDefineList;    // 연결된 '자료정의' 레코드

        /// <summary>
        /// Set to DataGet while the grid's source is being replaced and back to None right after.
        /// tableView_BeforeLayoutRefresh turns DataGet into AutoFocus and cancels refreshes while
        /// in AutoFocus.
        /// </summary>
        ChurchGridTreeAction grdAction;  //그리드 자료구조 사용자 행위
        /// <summary>
        /// Set when FocusedRowChanged has just filled the modify boxes, so that the following left
        /// mouse-down skips a second fill. That mouse-down clears it again.
        /// </summary>
        bool isFocusedProc;
        /// <summary>
        /// If loading the codes throws, an error is shown and the constructor returns before the
        /// definition views are built. The list boxes are then left without an ItemsSource and the
        /// panels keep their XAML visibility.
        /// </summary>
        public UclSetupCodeChristian()
        {
            InitializeComponent();

            this.dsCmsSys = App.dsBranovanSys;
            this.dbCmdHelper = App.dbCmdHelper;

            isFocusedProc = false;
            grdAction = ChurchGridTreeAction.None;
            
            // Both tables are shared through App.dsBranovanSys. Clearing them first keeps the fill
            // from stacking on rows left by an earlier open.
            dsCmsSys.Tables["CHRIST_CODE"].Clear();
            dsCmsSys.Tables["CHRIST_CODE_DEFINE"].Clear();

            try
            {
                this.dbCmdHelper.mChristCode_Fill(this.dsCmsSys, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("코드 불러오기가 실패하였습니다. 종료후 다시 시도하여 주세요\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Three views over the same definition table, one per CDD_TYPE value and each ordered
            // by CDD_SORT_NO. CurrentRows leaves out rows marked deleted. Being views over the
            // live table, they follow later changes to it without rebinding.
            dvCodeDfChrist = new DataView(dsCmsSys.Tables["CHRIST_CODE_DEFINE"], "CDD_TYPE = 1", "CDD_SORT_NO ASC", DataViewRowState.CurrentRows); // CHRIST
            dvCodeDfRelation = new DataView(dsCmsSys.Tables["CHRIST_CODE_DEFINE"], "CDD_TYPE = 2", "CDD_SORT_NO ASC", DataViewRowState.CurrentRows); // RELATION
            dvCodeDfActive = new DataView(dsCmsSys.Tables["CHRIST_CODE_DEFINE"], "CDD_TYPE = 3", "CDD_SORT_NO ASC", DataViewRowState.CurrentRows);  // ACTIVE

            this.listboxCodeDefineBasic.ItemsSource = dvCodeDfChrist;
            this.listboxCodeDefineRelation.ItemsSource = dvCodeDfRelation;
            this.listboxCodeDefineAction.ItemsSource = dvCodeDfActive;

            // All three panels start hidden. Selecting a definition is what first shows the
            // nothing panel.
            layoutGroupInput.Visibility = Visibility.Hidden;
            layoutGroupMody.Visibility = Visibility.Hidden;
            layoutGroupNothing.Visibility = Visibility.Hidden;

            textBoxCodeAddCode.Text = "";
            textBoxCodeAddText.Text = "";
            textBoxCodeAddValue.Text = "";
            textBoxCodeModyCode.Text = "";
            textBoxCodeModyText.Text = "";
            textBoxCodeModyValue.Text = "";
        }
        /// <summary>
        /// Enables the six edit and move buttons. buttonAddOpen and buttonNothingAddOpen are not
        /// touched here.
        /// </summary>
        private void mButtonVisibleActiveAll()
        {
            this.buttonAdd.IsEnabled = true;
            this.buttonMody.IsEnabled = true;
            this.buttonModyEnable.IsEnabled = true;
            this.buttonModyDel.IsEnabled = true;
            this.buttonModyMovUp.IsEnabled = true;
            this.buttonModyMovDown.IsEnabled = true;
        }
        /// <summary>
        /// ListBox_SelectionChanged calls this as a baseline before re-enabling buttons one by one
        /// from the definition's flags.
        /// </summary>
        private void mButtonVisibleDisableAll()
        {
            this.buttonAdd.IsEnabled = false;
            this.buttonMody.IsEnabled = false;
            this.buttonModyEnable.IsEnabled = false;
            this.buttonModyDel.IsEnabled = false;
            this.buttonModyMovUp.IsEnabled = false;
            this.buttonModyMovDown.IsEnabled = false;
        }
        /// <summary>
        /// Shows the input panel, hides the other two and clears all three add boxes. Focus goes to
        /// the code box and then to the text box when each is enabled, so the text box ends up
        /// focused whenever it is enabled. The code box keeps focus only when the text box is
        /// disabled.
        /// </summary>
        private void mAddPanelShow()
        {
            if (this.layoutGroupInput.Visibility != Visibility.Visible)
            {
                this.layoutGroupInput.Visibility = Visibility.Visible;
            }
            if (this.layoutGroupMody.Visibility == Visibility.Visible)
            {
                this.layoutGroupMody.Visibility = Visibility.Hidden;
            }
            if (this.layoutGroupNothing.Visibility == Visibility.Visible)
            {
                this.layoutGroupNothing.Visibility = Visibility.Hidden;
            }

            this.textBoxCodeAddCode.Text = "";
            if (this.textBoxCodeAddCode.IsEnabled)
            {
                this.textBoxCodeAddCode.Focus();
            }

            this.textBoxCodeAddText.Text = "";
            if (this.textBoxCodeAddText.IsEnabled)
            {
                this.textBoxCodeAddText.Focus();
            }
            this.textBoxCodeAddValue.Text = "";

        }
        /// <summary>
        /// Unlike mAddPanelShow, this leaves the modify boxes untouched, so values already placed
        /// there by mModyPanelActive stay visible.
        /// </summary>
        private void mModyPanelShow()
        {
            if (this.layoutGroupInput.Visibility == Visibility.Visible)
            {
                this.layoutGroupInput.Visibility = Visibility.Hidden;
            }
            if (this.layoutGroupMody.Visibility != Visibility.Visible)
            {
                this.layoutGroupMody.Visibility = Visibility.Visible;
            }
            if (this.layoutGroupNothing.Visibility == Visibility.Visible)
            {
                this.layoutGroupNothing.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Reached from both close buttons and after a successful delete.
        /// </summary>
        private void mNothingPanelShow()
        {
            if (this.layoutGroupInput.Visibility == Visibility.Visible)
            {
                this.layoutGroupInput.Visibility = Visibility.Hidden;
            }
            if (this.layoutGroupMody.Visibility == Visibility.Visible)
            {
                this.layoutGroupMody.Visibility = Visibility.Hidden;
            }
            if (this.layoutGroupNothing.Visibility != Visibility.Visible)
            {
                this.layoutGroupNothing.Visibility = Visibility.Visible;
            }

        }
        /// <summary>
        /// Modification Control 활성도
        /// </summary>
        /// <param name="argRow">Grid Source Row</param>
        private void mModyPanelActive(object argRow)
        {
            if (argRow == null)
            {
                this.textBoxCodeModyCode.Text = "";
                this.textBoxCodeModyText.Text = "";
                this.textBoxCodeModyValue.Text = "";
                return;
            }

            System.Data.DataRow observer = (argRow as System.Data.DataRowView).Row;

            if (String.IsNullOrEmpty(observer["CD_CODE"].ToString()))
                this.textBoxCodeModyCode.Text = "";   //코드 ('배우자' 등 보기표시용으로 정확하게 표기 합니다)
            else
                this.textBoxCodeModyCode.Text = observer["CD_CODE"].ToString();

            if (String.IsNullOrEmpty(observer["CD_TEXT"].ToString()))
                this.textBoxCodeModyText.Text = "";   //코드 명칭
            else
                this.textBoxCodeModyText.Text = observer["CD_TEXT"].ToString();

            if (String.IsNullOrEmpty(observer["CD_VALUE"].ToString()))
                this.textBoxCodeModyValue.Text = "";    //보조 코드 값
            else
                this.textBoxCodeModyValue.Text = observer["CD_VALUE"].ToString();
        }
        /// <summary>
        /// Disables both move buttons when the definition forbids sorting or no row is focused.
        /// Otherwise up is disabled at sort number 1 and down at sort number equal to dvGrid.Count.
        /// Example: four rows numbered 1 to 4 with the row numbered 4 focused gives up enabled and
        /// down disabled. These bounds assume the numbers run 1 to Count without gaps.
        /// </summary>
        private void mShowUpDownButton()
        {
            if (!(bool)dvTmpDefineList["CCD_CAN_SORT_DATA"])
            {
                this.buttonModyMovUp.IsEnabled = false;
                this.buttonModyMovDown.IsEnabled = false;
                return;
            }

            if (gridControl.GetFocusedRow() == null)
            {
                this.buttonModyMovUp.IsEnabled = false;
                this.buttonModyMovDown.IsEnabled = false;
                return;
            }

            System.Data.DataRow tmpRow = (gridControl.GetFocusedRow() as System.Data.DataRowView).Row;
            // The cast requires CD_SORT_NO to be a non-null int on the focused row.
            int nowSortNo = (int)tmpRow["CD_SORT_NO"];
            int maxSortNo = dvGrid.Count;

            if (nowSortNo == 1)
            {
                this.buttonModyMovUp.IsEnabled = false;
            }
            else 
            {
                this.buttonModyMovUp.IsEnabled = true;
            }

            if (nowSortNo == maxSortNo)
            {
                this.buttonModyMovDown.IsEnabled = false;
            }
            else
            {
                this.buttonModyMovDown.IsEnabled = true;
            }
        }
        /// <summary>
        /// Shared by all three definition list boxes, so tmpListBox.Name tells which one fired.
        /// Clearing the other two boxes re-raises this event on them with SelectedIndex -1, and
        /// those calls return at the first check. The result is that only one definition stays
        /// selected across the three lists.
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ListBox tmpListBox = sender as ListBox;

                // -1 means the selection was cleared, including by the clearing this same handler
                // does on the other list boxes.
                if (tmpListBox.SelectedIndex == -1)
                    return;

                switch (tmpListBox.Name)
                {
                    case "listboxCodeDefineBasic":
                        this.listboxCodeDefineAction.SelectedIndex = -1;
                        this.listboxCodeDefineRelation.SelectedIndex = -1;
                        break;
                    case "listboxCodeDefineAction":
                        this.listboxCodeDefineBasic.SelectedIndex = -1;
                        this.listboxCodeDefineRelation.SelectedIndex = -1;
                        break;
                    case "listboxCodeDefineRelation":
                        this.listboxCodeDefineBasic.SelectedIndex = -1;
                        this.listboxCodeDefineAction.SelectedIndex = -1;
                        break;
                }

                // Shows only the nothing panel, so no add or modify form stays open against the
                // newly chosen definition.
                if (this.layoutGroupInput.Visibility == Visibility.Visible)
                {
                    this.layoutGroupInput.Visibility = Visibility.Hidden;
                }
                if (this.layoutGroupMody.Visibility == Visibility.Visible)
                {
                    this.layoutGroupMody.Visibility = Visibility.Hidden;
                }
                if (this.layoutGroupNothing.Visibility != Visibility.Visible)
                {
                    this.layoutGroupNothing.Visibility = Visibility.Visible;
                }


                this.dvTmpDefineList = tmpListBox.SelectedItems[0] as System.Data.DataRowView;
                if (dvTmpDefineList == null)
                    return;

                // Starts with every edit button disabled. The flags below then enable only what
                // the chosen definition allows.
                this.mButtonVisibleDisableAll();

                this.buttonMody.IsEnabled = (bool)dvTmpDefineList["CCD_CAN_MODY"];
                this.buttonModyEnable.IsEnabled = (bool)dvTmpDefineList["CCD_CAN_USED"];
                this.buttonModyDel.IsEnabled = (bool)dvTmpDefineList["CCD_CAN_DELETE"];
                // CCD_CAN_MODY_TEXT controls only the modify text box. The add text box stays
                // enabled, because text is required for every new row.
                this.textBoxCodeModyText.IsEnabled = (bool)dvTmpDefineList["CCD_CAN_MODY_TEXT"];

                // The VIEW flags decide visibility, and the MODY flags below decide whether the
                // boxes are enabled. The same pair is applied to both the add and modify boxes.
                if ((bool)dvTmpDefineList["CCD_CAN_VIEW_VALUE"])
                {
                    this.textBoxCodeAddValue.Visibility = Visibility.Visible;
                    this.textBoxCodeModyValue.Visibility = Visibility.Visible;
                }
                else
                {
                    this.textBoxCodeAddValue.Visibility = Visibility.Hidden;
                    this.textBoxCodeModyValue.Visibility = Visibility.Hidden;
                }

                if ((bool)dvTmpDefineList["CCD_CAN_MODY_VALUE"])
                {
                    this.textBoxCodeAddValue.IsEnabled = true;
                    this.textBoxCodeModyValue.IsEnabled = true;
                }
                else
                {
                    this.textBoxCodeAddValue.IsEnabled = false;
                    this.textBoxCodeModyValue.IsEnabled = false;
                }

                if ((bool)dvTmpDefineList["CCD_CAN_VIEW_CODE"])
                {
                    this.textBoxCodeAddCode.Visibility = Visibility.Visible;
                    this.textBoxCodeModyCode.Visibility = Visibility.Visible;
                }
                else
                {
                    this.textBoxCodeAddCode.Visibility = Visibility.Hidden;
                    this.textBoxCodeModyCode.Visibility = Visibility.Hidden;
                }

                if ((bool)dvTmpDefineList["CCD_CAN_MODY_CODE"])
                {
                    this.textBoxCodeAddCode.IsEnabled = true;
                    this.textBoxCodeModyCode.IsEnabled = true;
                }
                else
                {
                    this.textBoxCodeAddCode.IsEnabled = false;
                    this.textBoxCodeModyCode.IsEnabled = false;
                }

                // Here the move buttons follow the sort flag alone. mShowUpDownButton narrows them
                // further once a row gets focus.
                this.buttonModyMovUp.IsEnabled = (bool)dvTmpDefineList["CCD_CAN_SORT_DATA"];
                this.buttonModyMovDown.IsEnabled = (bool)dvTmpDefineList["CCD_CAN_SORT_DATA"];

                // One flag governs the add button and both buttons that open the add panel.
                this.buttonAdd.IsEnabled = (bool)dvTmpDefineList["CCD_CAN_ADD_CODE_DATA"];
                this.buttonAddOpen.IsEnabled = (bool)dvTmpDefineList["CCD_CAN_ADD_CODE_DATA"];
                this.buttonNothingAddOpen.IsEnabled = (bool)dvTmpDefineList["CCD_CAN_ADD_CODE_DATA"];

                // Drops the focused row so that no row from the previous definition remains
                // focused once the source is replaced.
                if ( this.gridControl.GetFocusedRow() != null)
                {
                    this.gridControl.UnselectAll();
                    this.gridControl.View.FocusedRowHandle = DevExpress.Xpf.Grid.DataControlBase.InvalidRowHandle;
                }

                this.gridColumn_Code.Visible = (bool)dvTmpDefineList["CCD_CAN_VIEW_CODE"];
                this.gridColumn_Value.Visible = (bool)dvTmpDefineList["CCD_CAN_VIEW_VALUE"];


                // DataGet brackets the rebinding below. tableView_BeforeLayoutRefresh reads it to
                // tell a refresh caused by the new source from other refreshes.
                this.grdAction = ChurchGridTreeAction.DataGet;

                // The filter is built from the definition's CDD_SEQ: a CDD_SEQ of 7 gives
                // "CD_CDD_FK=7". A new view is created on every selection, and its rows are
                // ordered by CD_SORT_NO.
                this.dvGrid = new DataView(this.dsCmsSys.Tables["CHRIST_CODE"],
                  string.Format("CD_CDD_FK={0}", dvTmpDefineList["CDD_SEQ"].ToString()), "CD_SORT_NO ASC", DataViewRowState.CurrentRows);

                gridControl.ItemsSource = dvGrid;

                this.grdAction = ChurchGridTreeAction.None;

                textBoxCodeAddCode.Text = "";
                textBoxCodeAddText.Text = "";
                textBoxCodeAddValue.Text = "";
                textBoxCodeModyCode.Text = "";
                textBoxCodeModyText.Text = "";
                textBoxCodeModyValue.Text = "";
            }
            catch (Exception ex)
            {
                // Resetting here keeps a failure from leaving the state at DataGet. Otherwise the
                // next refresh would turn it into AutoFocus, and later refreshes would then be
                // cancelled.
                this.grdAction = ChurchGridTreeAction.None;
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Text is always required. The value and code boxes are required only when the definition
        /// shows them. When the code box is hidden, the code comes from the definition's CDD_CODE,
        /// and when the value box is hidden, the value copies the text.
        /// </summary>
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textBoxCodeAddText.Text.Trim()))
            {
                MessageBox.Show("항목 내용을 입력하여 주세요.");
                textBoxCodeAddText.Focus();
                return;
            }
            if ((bool)dvTmpDefineList["CCD_CAN_VIEW_VALUE"])
            {
                if (string.IsNullOrEmpty(this.textBoxCodeAddValue.Text.Trim()))
                {
                    MessageBox.Show("항목 코드값을 입력하여 주세요.");
                    textBoxCodeAddValue.Focus();
                    return;
                }
            }
            if ((bool)dvTmpDefineList["CCD_CAN_VIEW_CODE"])
            {
                if (string.IsNullOrEmpty(this.textBoxCodeAddCode.Text.Trim()))
                {
                    MessageBox.Show("항목 식별코드를 입력하여 주세요.");
                    textBoxCodeAddCode.Focus();
                    return;
                }
            }
            if (dvTmpDefineList == null || CommUtility.fDataDbNullToEmpty(dvTmpDefineList["CDD_SEQ"]))
            {
                MessageBox.Show("입력 데이터가 부정확합니다.");
                return;
            }

            string aCode = null;
            if ((bool)dvTmpDefineList["CCD_CAN_VIEW_CODE"])
            {
                aCode = textBoxCodeAddCode.Text.Trim();
            }
            else
            {
                aCode = dvTmpDefineList["CDD_CODE"].ToString().Trim();
            }

            int aCddFk = (int)dvTmpDefineList["CDD_SEQ"];

            string aText = textBoxCodeAddText.Text.Trim();
            string aValue = null;
            // With the value hidden, the stored value equals the trimmed text: entering "A" stores
            // "A" in both CD_TEXT and CD_VALUE.
            if ((bool)dvTmpDefineList["CCD_CAN_VIEW_VALUE"])
            {
                aValue = textBoxCodeAddValue.Text.Trim();
            }
            else
            {
                aValue = aText;
            }

            // 실제 등록예정 SORT_NO 찾기

            int tmpMaxSortNo = 0;
            // The new row is numbered one past the largest CD_SORT_NO in dvGrid. Rows that fail
            // the CommUtility check or do not parse as int are skipped. Example: numbers 1, 2 and
            // 5 give 6, and an empty grid gives 1.
            int sortNo = 0;

            foreach (System.Data.DataRowView drv in dvGrid)
            {
                if (!CommUtility.fDataDbNullToEmpty(drv["CD_SORT_NO"])
                    && int.TryParse(drv["CD_SORT_NO"].ToString(), out sortNo)
                    && sortNo > tmpMaxSortNo
                    )
                {
                    tmpMaxSortNo = sortNo;
                }
            }

            /* 삽입할 레코드 만들기 및 실행 */
            System.Data.DataRow remoteRow = this.dsCmsSys.Tables["CHRIST_CODE"].NewRow();

            // NewRow only builds the row with the table's schema and does not add it to the table.
            // CD_SEQ and both timestamps are left DBNull, and the row is placed at tree depth 1
            // with no parent before being handed to mChristCode_Insert.
            remoteRow["CD_SEQ"] = DBNull.Value;
            remoteRow["CD_CODE"] = aCode;
            remoteRow["CD_CDD_FK"] = aCddFk;
            remoteRow["CD_TEXT"] = aText;

            remoteRow["CD_VALUE"] = aValue;
            remoteRow["CD_SORT_NO"] = tmpMaxSortNo + 1;

            remoteRow["CD_USED"] = true;
            remoteRow["CD_DELETED"] = false;

            remoteRow["CD_REG_TIMESTAMP"] = DBNull.Value;
            remoteRow["CD_MODY_TIMESTAMP"] = DBNull.Value;

            remoteRow["CD_TREE_DEPTH"] = 1;
            remoteRow["CD_PARENT_CD_SEQ"] = DBNull.Value;

            remoteRow["CD_D3"] = DBNull.Value;
            remoteRow["CD_D2"] = DBNull.Value;
            remoteRow["CD_D1"] = DBNull.Value;

            try
            {
                // After the insert, CHRIST_CODE is cleared and refilled. dvGrid is a view over
                // that table, so the grid shows whatever the reload returns without rebinding. The
                // add panel stays open with empty boxes, ready for the next entry.
                this.dbCmdHelper.mChristCode_Insert(remoteRow, aCode);

                dsCmsSys.Tables["CHRIST_CODE"].Clear();
                dbCmdHelper.mChristCodeData_Fill(dsCmsSys, true);

                textBoxCodeAddCode.Text = "";
                textBoxCodeAddText.Text = "";
                textBoxCodeAddValue.Text = "";
                textBoxCodeModyCode.Text = "";
                textBoxCodeModyText.Text = "";
                textBoxCodeModyValue.Text = "";

                this.tableView.Focus();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                return;
            }
        }
        /// <summary>
        /// Four checks must pass before deleting. A row must be focused and sit in a non-empty
        /// view. Its CD_SEQ must not be empty, and the definition must allow deleting. The row's
        /// own CD_CAN_DELETE must also be true, so both the definition and the row have to permit
        /// it. The confirmation dialog defaults to No.
        /// </summary>
        private void buttonModyDel_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.GetFocusedRow() == null)
            {
                MessageBox.Show("삭제하실수 없습니다.");
                return;
            }

            System.Data.DataRowView tmpDataRowView = (gridControl.GetFocusedRow() as System.Data.DataRowView);

            if (tmpDataRowView == null || tmpDataRowView.DataView == null || tmpDataRowView.DataView.Count == 0)
            {
                MessageBox.Show("삭제할 항목이 선택되어 있지 않습니다. 삭제할 항목을 선택하여 주세요");
                return;
            }

            if (string.IsNullOrEmpty(tmpDataRowView["CD_SEQ"].ToString()) || !(bool)dvTmpDefineList["CCD_CAN_DELETE"])
            {
                MessageBox.Show("삭제할수 없는 항목입니다.");
                return;
            }

            // The row flag is read through its string form, so the column must hold a value whose
            // text parses as a bool.
            if (!bool.Parse(tmpDataRowView["CD_CAN_DELETE"].ToString()))
            {
                MessageBox.Show("해당 항목은 삭제 불가능한 항목 그룹입니다.\n명칭 변경만 가능합니다.");
                return;
            }

            if (MessageBoxResult.Yes != MessageBox.Show("항목을 삭제하시겠습니까?\n삭제된 항목은 복구 하실수 없습니다.", "",
                MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No))
            {
                return;
            }

            int Aseq = (int)tmpDataRowView["CD_SEQ"];

           
            /* 모니터에서 삭제 및 실제 DB 삭제 */
            try
            {
                int delResult = -1;

                // The whole table, the row's CD_SEQ and the definition's CCD_CAN_PDELETE flag are
                // passed to the helper. A result below 1 counts as failure. Only on success is the
                // local row marked deleted, which removes it from dvGrid because that view shows
                // CurrentRows.
                delResult = App.dbCmdHelper.mChristCode_Delete(
                  dsCmsSys.Tables["CHRIST_CODE"], Aseq, (bool)dvTmpDefineList["CCD_CAN_PDELETE"]);

                if (delResult < 1)
                {
                    System.Windows.MessageBox.Show("항목삭제에 실패하였습니다.");
                }
                else
                {
                    tmpDataRowView.Row.Delete();
                    this.mNothingPanelShow();

                    System.Windows.MessageBox.Show("삭제되었습니다.");
                }

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("항목삭제에 실패하였습니다.\n" + ex.Message);
            }

            // Runs after both success and failure, so no row stays focused after a delete attempt.
            if (this.gridControl.GetFocusedRow() != null)
            {
                this.gridControl.UnselectAll();
                this.gridControl.View.FocusedRowHandle = DevExpress.Xpf.Grid.DataControlBase.InvalidRowHandle;
            }
        
        }
        /// <summary>
        /// Only fields that differ from the focused row are passed to the update, and a null
        /// argument stands for "unchanged". If nothing differs, a message is shown and no update is
        /// sent.
        /// </summary>
        private void buttonMody_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.GetFocusedRow() == null)
            {
                MessageBox.Show("수정할 항목을 선택하여 주세요");
                return;
            }
            if (string.IsNullOrEmpty(this.textBoxCodeModyText.Text.Trim()))
            {
                MessageBox.Show("항목 내용을 입력하여 주세요.");
                textBoxCodeModyText.Focus();
                return;
            }
            if ((bool)dvTmpDefineList["CCD_CAN_MODY_VALUE"])
            {
                if (string.IsNullOrEmpty(this.textBoxCodeModyValue.Text.Trim()))
                {
                    MessageBox.Show("항목 코드값을 입력하여 주세요.");
                    textBoxCodeModyValue.Focus();
                    return;
                }
            }
            if ((bool)dvTmpDefineList["CCD_CAN_MODY_CODE"])
            {
                if (string.IsNullOrEmpty(this.textBoxCodeModyCode.Text.Trim()))
                {
                    MessageBox.Show("항목 식별코드를 입력하여 주세요.");
                    textBoxCodeModyCode.Focus();
                    return;
                }
            }
            if (dvTmpDefineList == null || CommUtility.fDataDbNullToEmpty(dvTmpDefineList["CDD_SEQ"]))
            {
                MessageBox.Show("수정할 데이터가 부정확합니다.");
                return;
            }
            System.Data.DataRow observer = (gridControl.GetFocusedRow() as System.Data.DataRowView).Row;

            // 데이터 비Null 조건만 수정
            string aCode = null;
            string aText = null;
            string aValue = null;

            if ((bool)dvTmpDefineList["CCD_CAN_MODY_CODE"] && textBoxCodeModyCode.Text.Trim() != observer["CD_CODE"].ToString())
                aCode = textBoxCodeModyCode.Text.Trim();

            if ((bool)dvTmpDefineList["CCD_CAN_MODY_TEXT"] && textBoxCodeModyText.Text.Trim() != observer["CD_TEXT"].ToString())
                aText = textBoxCodeModyText.Text.Trim();

            // When the value is hidden but modifiable, it follows the text. Example: the text
            // changed from "A" to "B" sends "B" as both text and value. If the text is unchanged,
            // aText is null, so the value is left unchanged too.
            if (!(bool)dvTmpDefineList["CCD_CAN_VIEW_VALUE"] && (bool)dvTmpDefineList["CCD_CAN_MODY_VALUE"])
            {
                aValue = aText;
            }
            else if ((bool)dvTmpDefineList["CCD_CAN_MODY_VALUE"] && textBoxCodeModyValue.Text.Trim() != observer["CD_VALUE"].ToString())
            {
                aValue = textBoxCodeModyValue.Text.Trim();
            }

            if (aCode == null && aText == null && aValue == null)
            {
                MessageBox.Show("수정할 내용이 없습니다.");
                return;
            }


            try
            {
                // The focused DataRow itself is passed with its CD_SEQ. Unlike the add path, no
                // table reload follows here.
                this.dbCmdHelper.mChristCode_Update(observer, (int)observer["CD_SEQ"], aCode, null, aText, aValue, null, null);
                this.tableView.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show("수정이 실패하였습니다. 다시 시도하여 주세요 \n\n" + ex.Message);
                return;
            }
        }
        /// <summary>
        /// Flips CD_USED by sending the negation of the row's current value, so a row with true is
        /// sent false. This requires CD_USED to be non-null.
        /// </summary>
        private void buttonModyEnable_Click(object sender, RoutedEventArgs e)
        {
            if (!(bool)dvTmpDefineList["CCD_CAN_USED"])
            {
                MessageBox.Show("사용/미사용을 수정할수 없는 항목입니다.");
                return;
            }
            if (gridControl.GetFocusedRow() == null)
            {
                MessageBox.Show("수정할 항목을 선택하여 주세요");
                return;
            }
            System.Data.DataRow observer = (gridControl.GetFocusedRow() as System.Data.DataRowView).Row;

            try
            {
                this.dbCmdHelper.mChristCode_Update(observer, (int)observer["CD_SEQ"], null, null, null, null, null, !(bool)observer["CD_USED"]);
                this.tableView.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show("수정이 실패하였습니다. 다시 시도하여 주세요 \n\n" + ex.Message);
                return;
            }
        }

        /// <summary>
        /// In DataGet, the first refresh after rebinding moves the state to AutoFocus and returns
        /// without touching the boxes. In AutoFocus the refresh is cancelled. In both None and
        /// AutoFocus the modify boxes are cleared, so after such a refresh they stay blank until a
        /// row focus fills them again.
        /// </summary>
        private void tableView_BeforeLayoutRefresh(object sender, DevExpress.Xpf.Core.CancelRoutedEventArgs e)
        {
            if (this.grdAction == ChurchGridTreeAction.DataGet)
            {
                this.grdAction = ChurchGridTreeAction.AutoFocus;
                return;
            }
            else if (this.grdAction == ChurchGridTreeAction.AutoFocus)
            {
                e.Cancel = true;
            }

            textBoxCodeModyCode.Text = "";
            textBoxCodeModyText.Text = "";
            textBoxCodeModyValue.Text = "";
        }
        /// <summary>
        /// Fills the modify boxes and recomputes the move buttons for the newly focused row. The
        /// flag tells the mouse-down that follows not to repeat the fill.
        /// </summary>
        private void tableView_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
        {
            isFocusedProc = true;
            mModyPanelActive(this.gridControl.GetFocusedRow());
            this.mShowUpDownButton();
        }
        /// <summary>
        /// A click on a cell that does not change focus refills the modify boxes from the focused
        /// row, replacing any unsaved edits typed there. Clicks outside any column, and the first
        /// click after a focus change, do nothing.
        /// </summary>
        private void tableView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (isFocusedProc == true)
            {
                isFocusedProc = false;
                return;
            }
            int rowHandle = tableView.GetRowHandleByMouseEventArgs(e);
            DevExpress.Xpf.Grid.ColumnBase column = tableView.GetColumnByMouseEventArgs(e);

            if (column != null)
            {
                mModyPanelActive(this.gridControl.GetFocusedRow());
            }
        }
        private void buttonAddOpen_Click(object sender, RoutedEventArgs e)
        {
            this.mAddPanelShow();

        }
        private void buttonAddClose_Click(object sender, RoutedEventArgs e)
        {
            this.mNothingPanelShow();
        }
        /// <summary>
        /// Both close buttons only swap to the nothing panel and leave the boxes' text as it is.
        /// mAddPanelShow clears the add boxes the next time that panel opens.
        /// </summary>
        private void buttonModyClose_Click(object sender, RoutedEventArgs e)
        {
            this.mNothingPanelShow();
        }
        /// <summary>
        /// Handles both move buttons, choosing the direction from the sender's name. The row to
        /// swap with carries the current number minus or plus one, kept within 1 to dvGrid.Count.
        /// Example: four rows with number 3 focused swap with 2 for up and with 4 for down. Both
        /// rows go to mChristCode_SortUpdate.
        /// </summary>
        private void buttonModyMovUp_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.GetFocusedRow() == null)
            {
                MessageBox.Show("이동할 항목을 선택하여 주세요");
                return;
            }
            
            gridControl.GetFocusedRow();
            System.Data.DataRow Aorigin = (gridControl.GetFocusedRow() as System.Data.DataRowView).Row;

            int currSortNo = (int)Aorigin["CD_SORT_NO"];
            int upDownSwitchSortNo = 0;
            int maxSortNo = dvGrid.Count;

            // A current number of 0 or one past the row count is out of range, so the method
            // returns quietly.
            if (currSortNo == 0 || currSortNo == (maxSortNo + 1))
            {
                return;
            }

            switch ((sender as Button).Name)
            {
                case "buttonModyMovUp":
                    upDownSwitchSortNo = currSortNo - 1;
                    if (upDownSwitchSortNo < 1)
                        return;
                    break;

                case "buttonModyMovDown":
                    upDownSwitchSortNo = currSortNo + 1;
                    if (upDownSwitchSortNo > maxSortNo)
                        return;
                    break;
            }


            System.Data.DataRow Aswitch = null;

            foreach (System.Data.DataRowView drv in dvGrid)
            {
                if (drv["CD_SORT_NO"] != DBNull.Value && (int)drv["CD_SORT_NO"] == upDownSwitchSortNo)
                {
                    Aswitch = drv.Row;
                    break;
                }
            }

            // When no row carries the target number, as with a gap in numbering, a message is
            // shown and nothing is sent.
            if (Aswitch == null)
            {
                MessageBox.Show("순서를 변경할수 없습니다.");
            }
            else
            {
                try
                {
                    this.dbCmdHelper.mChristCode_SortUpdate(Aorigin, Aswitch);
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message);
                }
            }

            // Runs whether the swap succeeded or failed, re-reading the focused row's values and
            // recomputing the move buttons.
            this.mModyPanelActive(gridControl.GetFocusedRow());
            this.mShowUpDownButton();

        }
        /// <summary>
        /// Opens the modify panel only when a row is focused. The boxes keep the values placed
        /// there by the last mModyPanelActive call.
        /// </summary>
        private void buttonNothingModyOpen_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.GetFocusedRow() == null)
            {
                return;
            }

            this.mModyPanelShow();
        }

        /// <summary>
        /// Closes the hosting page through CommUtility, identified by
        /// OpenLayoutContent.OpenSetupChristian.
        /// </summary>
        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenSetupChristian);
        }
    }
}
