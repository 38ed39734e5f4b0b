/*
 * Handles the family, grade and duty parts of the member detail window. Double-clicking a family
 * row reloads the window for that member. It picks the parent record from dtParentChrist, clears
 * the code, member, family, worship, attendance and offering tables, and rebinds the grids. Grade
 * and duty entries are upserted from the form controls into dtChristGrade and dtChristDuty, one
 * row per code. The whole table is then handed to App.dbCmdHelper with the member key. The button,
 * delete and in-grid edit handlers all read that key from drParentChrist, so it has to be set by
 * the time they run.
 */
using ChurchManager.Library;
using DevExpress.Xpf.Grid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ChurchManager.ViewWindow
{
    public partial class PopChristianDetail : Window
    {
        /// <summary>
        /// Reloads the window for the member on the focused family-grid row. Both early returns
        /// leave every field and table as it was. Past them, pageActMode switches to modify mode
        /// and the listed tables are emptied before mUserInitControl runs.
        /// </summary>
        private void mUser_Change_FamilyUser()
        {
            #region 입력 및 수정 처리
            if (christFamilyList_GridControl.GetFocusedRow() == null)
            {
                System.Windows.MessageBox.Show("표시할 데이터정보가 부족합니다.", "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return;
            }
            DataRow drcurrent = ((DataRowView)christFamilyList_GridControl.GetFocusedRow()).Row;

            string cmseq = drcurrent["CM_SEQ"].ToString();
            // DBNull.ToString() gives an empty string, so a null CM_SEQ cell is caught by the
            // whitespace test.
            if (cmseq == null || String.IsNullOrWhiteSpace(cmseq))
            {
                System.Windows.MessageBox.Show("표시할 데이터정보가 부족합니다.", "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return;
            }
            pageActMode = EmPageActMove.Mody;

            #region 담임부서인 경우 세례 등 기타항목 제공
            drParentChrist = null;
            lgParentChrist = null;
            #region 검색 대상을 선정한다.


            // Matches on the string form of CM_SEQ, over the rows visible in the default view. The
            // loop does not break, so if several rows share the key, the last one wins. Both
            // drParentChrist and lgParentChrist come from that same row.
            foreach (DataRowView dr in dtParentChrist.DefaultView)
            {
                if (dr["CM_SEQ"] != null && dr["CM_SEQ"] != DBNull.Value && dr["CM_SEQ"].ToString() == cmseq)
                {
                    drParentChrist = dr.Row;
                    lgParentChrist = long.Parse(dr["CM_SEQ"].ToString());
                }
            }
            #endregion 
            // When no parent row matches, lgParentChrist falls back to the family row's own key
            // while drParentChrist stays null. long.Parse throws if CM_SEQ is not numeric.
            if (lgParentChrist == null)
            {
                lgParentChrist = long.Parse(drcurrent["CM_SEQ"].ToString());
            }


            #endregion

            // dtChristGrade and dtChristDuty are not among the tables cleared here.
            dtCode.Clear();
            dtCodeDefine.Clear();
            dtChrist.Clear();
            dtChristFamily.Clear();
            dtChristLocalWorShip.Clear();
            dtChristAttend.Clear();
            dtChristOffering.Clear();

            mUser_Collection_Init();

            christFamilyKey = null;
            str_christFamily_Code = "";
            str_christFamily_Tel = "";
            str_christFamily_Zip1Home = "";
            str_christFamily_Zip2Home = "";
            str_christFamily_Addr1Home = "";
            str_christFamily_Addr2Home = "";
            // A fresh ChristListSearchKey drops any family search criteria left from the previous
            // member.
            familySerchKey = new ChristListSearchKey();
            drCurrentFamiliyChrist = null;

            // Points the family grid, the family image list and the worship, offering and
            // attendance grids at the views of the tables that were just emptied.
            christFamilyList_GridControl.ItemsSource = dtChristFamily.DefaultView;
            listBox_Family_Images.ItemsSource = dtChristFamily.DefaultView;
            christLocalWorship_GridControl.ItemsSource = dtChristLocalWorShip.DefaultView;
            christOffering_GridControl.ItemsSource = dtChristOffering.DefaultView;
            christAttendList_GridControl.ItemsSource = dtChristAttend.DefaultView;

            #endregion

            mUserInitControl();
        }
        private void christFamilyList_TableView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            mUser_Change_FamilyUser();
        }
        /// <summary>
        /// Switches to tab index 5 before saving. The (long) cast unboxes CM_SEQ directly, so the
        /// cell must hold an Int64, whereas the delete and edit handlers go through long.Parse on
        /// its string form.
        /// </summary>
        private void button_Apply_Grade_Click(object sender, RoutedEventArgs e)
        {
            dXTabControl1.SelectedIndex = 5;
            mUser_Apply_Grade(true, true, (long)drParentChrist["CM_SEQ"]);

        }
        /// <summary>
        /// Upserts one grade row for argCmCode from the form controls and saves the whole
        /// dtChristGrade. isCheck makes a missing grade code a blocking error. isChristUpdate
        /// decides whether arParam or null is passed to the save call.
        /// </summary>
        private void mUser_Apply_Grade(bool isCheck, bool isChristUpdate, long argCmCode)
        {
            // Seven slots are filled below. Slot 0 holds the grade code and 1 the grade text, 2
            // the date, 4 the textBox_CM_GRADE_CHURCH text and 6 the textBox_CM_GRADE_CHRIST text;
            // slots 3 and 5 stay DBNull. The row columns set later read these same positions.
            ArrayList arParam = new ArrayList();
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);

            // Text values are trimmed and stripped of apostrophes. A blank combo text leaves both
            // code and text DBNull even if a SelectedValue exists.
            if (String.IsNullOrWhiteSpace(comboBox_CM_GRADE.Text.Trim().Replace("'", "")))
            {
                arParam[0] = DBNull.Value;
                arParam[1] = DBNull.Value;
            }
            else
            {
                arParam[0] = comboBox_CM_GRADE.SelectedValue;
                arParam[1] = comboBox_CM_GRADE.Text.Trim().Replace("'", "");
            }

            // The date is taken only when the editor shows text; otherwise it is DBNull, so
            // clearing the editor clears cg_date on the row.
            if (string.IsNullOrWhiteSpace(dateEdit_CM_GRADE_DATE.Text))
            {
                arParam[2] = DBNull.Value; ;
            }
            else
            {
                arParam[2] = dateEdit_CM_GRADE_DATE.DateTime;
            }
            arParam[3] = DBNull.Value;
            if (String.IsNullOrWhiteSpace(textBox_CM_GRADE_CHURCH.Text.Trim().Replace("'", "")))
            {
                arParam[4] = DBNull.Value;
            }
            else
            {
                arParam[4] = textBox_CM_GRADE_CHURCH.Text.Trim().Replace("'", "");
            }
            arParam[5] = DBNull.Value;
            if (String.IsNullOrWhiteSpace(textBox_CM_GRADE_CHRIST.Text.Trim().Replace("'", "")))
            {
                arParam[6] = DBNull.Value;
            }
            else
            {
                arParam[6] = textBox_CM_GRADE_CHRIST.Text.Trim().Replace("'", "");
            }

            // With isCheck false a missing code passes through. arParam[0] is then DBNull, whose
            // ToString is empty, so the lookup below skips every row with a non-blank cg_fk and a
            // new row with a DBNull cg_fk is added.
            if (arParam[0] == null || arParam[0] == DBNull.Value || String.IsNullOrWhiteSpace(arParam[0].ToString().Trim()))
            {
                if (isCheck)
                {
                    System.Windows.MessageBox.Show("신급을 입력하여 주세요");
                    return;
                }
            }

            DataRow drGrade = null;
            // Finds the existing row by comparing code strings and stops at the first match, so
            // this path keeps one row per grade code.
            foreach (DataRowView dr in dtChristGrade.DefaultView)
            {
                if (dr["cg_fk"] != null && dr["cg_fk"] != DBNull.Value && !String.IsNullOrWhiteSpace(dr["cg_fk"].ToString()) && arParam[0].ToString() == dr["cg_fk"].ToString())
                {
                    drGrade = dr.Row;
                    break;
                }
            }

            // New rows go to the end: with 2 rows already in the table, cg_sort becomes 3. The
            // registration date and admin are set only on insert. The else branch stamps the
            // modification fields and keeps the original registration ones.
            if (drGrade == null)
            {
                drGrade = dtChristGrade.NewRow();
                drGrade["cg_grid_checked"] = false;
                drGrade["cg_sort"] = dtChristGrade.Rows.Count + 1;
                drGrade["cg_cm_fk"] = argCmCode;
                drGrade["cg_fk"] = arParam[0];
                drGrade["cg_sub_fk"] = DBNull.Value;
                drGrade["cg_date"] = arParam[2];
                drGrade["cg_place"] = arParam[4];
                drGrade["cg_host"] = arParam[6];
                drGrade["cg_deleted"] = false;
                drGrade["cg_reg_date"] = DateTime.Now;
                drGrade["cg_reg_admin"] = App.MemberLogin_ID;
                drGrade["cg_mod_date"] = DBNull.Value;
                drGrade["cg_mod_admin"] = DBNull.Value;
                drGrade["cg_txt"] = arParam[1];
                drGrade["cg_sub_txt"] = DBNull.Value;

                dtChristGrade.Rows.Add(drGrade);
            }
            else
            {
                drGrade["cg_cm_fk"] = argCmCode;
                drGrade["cg_fk"] = arParam[0];
                drGrade["cg_sub_fk"] = DBNull.Value;
                drGrade["cg_date"] = arParam[2];
                drGrade["cg_place"] = arParam[4];
                drGrade["cg_host"] = arParam[6];
                drGrade["cg_deleted"] = false;
                drGrade["cg_mod_date"] = DateTime.Now;
                drGrade["cg_mod_admin"] = App.MemberLogin_ID;
                drGrade["cg_txt"] = arParam[1];
                drGrade["cg_sub_txt"] = DBNull.Value;
            }

            #region 업데이트 DB
            // If the save throws, only a message is shown. The inserted or edited row stays in
            // dtChristGrade.
            try
            {
                if (isChristUpdate)
                {
                    App.dbCmdHelper.fChristGrade_Update(dtChristGrade, argCmCode, arParam);
                }
                else
                {
                    App.dbCmdHelper.fChristGrade_Update(dtChristGrade, argCmCode, null);
                }

            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show("신급이 잘못되었습니다." + exc.Message, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            #endregion
        }
        /// <summary>
        /// Duty counterpart of the grade button. It selects tab index 6 and has the same Int64
        /// unboxing requirement on CM_SEQ.
        /// </summary>
        private void button_Apply_Duty_Click(object sender, RoutedEventArgs e)
        {
            dXTabControl1.SelectedIndex = 6;
            mUser_Apply_Duty(true, true, (long)drParentChrist["CM_SEQ"]);

        }
        /// <summary>
        /// Duty counterpart of mUser_Apply_Grade, carrying a position as well as a duty. Slots 0
        /// and 1 hold the duty code and text, 2 and 3 the position code and text, 4 the date, and 6
        /// and 8 the two text boxes; slots 5 and 7 stay DBNull.
        /// </summary>
        private void mUser_Apply_Duty(bool isCheck, bool isChristUpdate, long argCmCode)
        {
            ArrayList arParam = new ArrayList();
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);
            arParam.Add(DBNull.Value);


            // Unlike the grade path, a null SelectedValue also blanks the pair, so typed text with
            // no selected item counts as missing.
            if (combobox_CM_DUTY.SelectedValue == null || String.IsNullOrWhiteSpace(combobox_CM_DUTY.Text.Trim().Replace("'", "")) == true)
            {
                arParam[0] = DBNull.Value;
                arParam[1] = DBNull.Value;
            }
            else
            {
                arParam[0] = combobox_CM_DUTY.SelectedValue;
                arParam[1] = combobox_CM_DUTY.Text.Trim().Replace("'", "");
            }

            // The position is optional: a blank position leaves cd_sub_fk and cd_sub_txt as DBNull
            // without stopping the save.
            if (combobox_CM_POSITION.SelectedValue == null || String.IsNullOrWhiteSpace(combobox_CM_POSITION.Text.Trim().Replace("'", "")) == true)
            {
                arParam[2] = DBNull.Value;
                arParam[3] = DBNull.Value;
            }
            else
            {
                arParam[2] = combobox_CM_POSITION.SelectedValue;
                arParam[3] = combobox_CM_POSITION.Text.Trim().Replace("'", "");
            }

            if (string.IsNullOrWhiteSpace(dateEdit_DUTY_DATE.Text))
            {
                arParam[4] = DBNull.Value; ;
            }
            else
            {
                arParam[4] = dateEdit_DUTY_DATE.DateTime;
            }
            arParam[5] = DBNull.Value;
            if (String.IsNullOrWhiteSpace(textBox_CM_DUTY_CHURCH.Text.Trim().Replace("'", "")))
            {
                arParam[6] = DBNull.Value;
            }
            else
            {
                arParam[6] = textBox_CM_DUTY_CHURCH.Text.Trim().Replace("'", "");
            }
            arParam[7] = DBNull.Value;
            if (String.IsNullOrWhiteSpace(textBox_CM_DUTY_CHRIST.Text.Trim().Replace("'", "")))
            {
                arParam[8] = DBNull.Value;
            }
            else
            {
                arParam[8] = textBox_CM_DUTY_CHRIST.Text.Trim().Replace("'", "");
            }

            // Only the duty code is required when isCheck is true. With isCheck false, the DBNull
            // code leads to a new row with a blank cd_fk, as in the grade path.
            if (arParam[0] == null || arParam[0] == DBNull.Value || String.IsNullOrWhiteSpace(arParam[0].ToString().Trim()))
            {
                if (isCheck)
                {
                    System.Windows.MessageBox.Show("직급을 입력하여 주세요");
                    return;
                }
            }

            DataRow drGrade = null;
            foreach (DataRowView dr in dtChristDuty.DefaultView)
            {
                if (dr["cd_fk"] != null && dr["cd_fk"] != DBNull.Value && !String.IsNullOrWhiteSpace(dr["cd_fk"].ToString()) && arParam[0].ToString() == dr["cd_fk"].ToString())
                {
                    drGrade = dr.Row;
                    break;
                }
            }

            // cd_out_date is reset to DBNull on both insert and update, so applying a duty again
            // clears any end date already on that row.
            if (drGrade == null)
            {
                drGrade = dtChristDuty.NewRow();
                drGrade["cd_grid_checked"] = false;
                drGrade["cd_sort"] = dtChristDuty.Rows.Count + 1;
                drGrade["cd_cm_fk"] = argCmCode;
                drGrade["cd_fk"] = arParam[0];
                drGrade["cd_sub_fk"] = arParam[2];
                drGrade["cd_date"] = arParam[4];
                drGrade["cd_out_date"] = DBNull.Value;
                drGrade["cd_place"] = arParam[6];
                drGrade["cd_host"] = arParam[8];
                drGrade["cd_deleted"] = false;
                drGrade["cd_reg_date"] = DateTime.Now;
                drGrade["cd_reg_admin"] = App.MemberLogin_ID;
                drGrade["cd_mod_date"] = DBNull.Value;
                drGrade["cd_mod_admin"] = DBNull.Value;
                drGrade["cd_txt"] = arParam[1];
                drGrade["cd_sub_txt"] = arParam[3];

                dtChristDuty.Rows.Add(drGrade);
            }
            else
            {
                drGrade["cd_cm_fk"] = argCmCode;
                drGrade["cd_fk"] = arParam[0];
                drGrade["cd_sub_fk"] = arParam[2];
                drGrade["cd_date"] = arParam[4];
                drGrade["cd_out_date"] = DBNull.Value;
                drGrade["cd_place"] = arParam[6];
                drGrade["cd_host"] = arParam[8];
                drGrade["cd_deleted"] = false;
                drGrade["cd_mod_date"] = DateTime.Now;
                drGrade["cd_mod_admin"] = App.MemberLogin_ID;
                drGrade["cd_txt"] = arParam[1];
                drGrade["cd_sub_txt"] = arParam[3];
            }

            #region 업데이트 DB
            try
            {
                if (isChristUpdate)
                {
                    App.dbCmdHelper.fChristDuty_Update(dtChristDuty, argCmCode, arParam);
                }
                else
                {
                     App.dbCmdHelper.fChristDuty_Update(dtChristDuty, argCmCode,null);
                }

            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show("직급이 잘못되었습니다." + exc.Message, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            #endregion
        }
        /// <summary>
        /// Flips the shared isCheck_GridGrade flag and writes it to every visible row. The first
        /// click ticks all rows and the next one unticks all, whatever each row held before. No
        /// save call is made here.
        /// </summary>
        private void button_Grid_Grade_AllCheck_Click(object sender, RoutedEventArgs e)
        {
            if (isCheck_GridGrade)
            {
                isCheck_GridGrade = false;
            }
            else
            {
                isCheck_GridGrade = true;
            }

            //데이터테이블 
            foreach (DataRowView dr in dtChristGrade.DefaultView)
            {
                dr["cg_grid_checked"] = isCheck_GridGrade;
            }
        }
        /// <summary>
        /// Same toggle for the duty grid, using its own flag isCheck_GridDuty.
        /// </summary>
        private void button_Grid_Duty_AllCheck_Click(object sender, RoutedEventArgs e)
        {
            if (isCheck_GridDuty)
            {
                isCheck_GridDuty = false;
            }
            else
            {
                isCheck_GridDuty = true;
            }

            //데이터테이블 
            foreach (DataRowView dr in dtChristDuty.DefaultView)
            {
                dr["cd_grid_checked"] = isCheck_GridDuty;
            }
        }
        /// <summary>
        /// Confirmation is asked only when at least one row is ticked, with No as the default
        /// button. When no row is ticked, nothing is removed but the table is still saved.
        /// </summary>
        private void button_Grade_del_Click(object sender, RoutedEventArgs e)
        {
            bool isCheck = false;
            #region 체크여부 확인
            foreach (DataRowView dr in dtChristGrade.DefaultView)
            {
                if (dr["cg_grid_checked"] != null && dr["cg_grid_checked"] != DBNull.Value && (bool)dr["cg_grid_checked"] == true)
                {
                    isCheck = true;
                    break;
                }
            }
            if (isCheck)
            {
                if (System.Windows.MessageBox.Show("정말 삭제하시겠습니까?\n삭제된 데이터는 복구하실수 없습니다.", "", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No) != System.Windows.MessageBoxResult.Yes)
                {
                    return;
                }
            }
            #endregion

            // Rows.Remove takes the row out of the table rather than leaving it in the Deleted
            // state, so the save call receives only the remaining rows.
            foreach (DataRowView dr in dtChristGrade.DefaultView)
            {
                if (dr["cg_grid_checked"] != null && dr["cg_grid_checked"] != DBNull.Value && (bool)dr["cg_grid_checked"] == true)
                {
                    //삭제 
                    dtChristGrade.Rows.Remove(dr.Row);
                }
            }
            #region 업데이트 DB
            try
            {

                // Here the key is parsed from the string form of CM_SEQ rather than unboxed.
                App.dbCmdHelper.fChristGrade_Update(dtChristGrade, long.Parse(drParentChrist["CM_SEQ"].ToString()), null);


            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show("신급이 잘못되었습니다." + exc.Message, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            #endregion
        }
        /// <summary>
        /// Duty counterpart of the grade delete: the same confirmation rule, removal of ticked rows
        /// and save of the remaining dtChristDuty.
        /// </summary>
        private void button_Duty_Del_Click(object sender, RoutedEventArgs e)
        {
            bool isCheck = false;
            #region 체크여부 확인
            foreach (DataRowView dr in dtChristDuty.DefaultView)
            {
                if (dr["cd_grid_checked"] != null && dr["cd_grid_checked"] != DBNull.Value && (bool)dr["cd_grid_checked"] == true)
                {
                    isCheck = true;
                    break;
                }
            }
            if (isCheck)
            {
                if (System.Windows.MessageBox.Show("정말 삭제하시겠습니까?\n삭제된 데이터는 복구하실수 없습니다.", "", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No) != System.Windows.MessageBoxResult.Yes)
                {
                    return;
                }
            }
            #endregion

            foreach (DataRowView dr in dtChristDuty.DefaultView)
            {
                if (dr["cd_grid_checked"] != null && dr["cd_grid_checked"] != DBNull.Value && (bool)dr["cd_grid_checked"] == true)
                {
                    //삭제 
                    dtChristDuty.Rows.Remove(dr.Row);
                }
            }
            #region 업데이트 DB
            try
            {

                App.dbCmdHelper.fChristDuty_Update(dtChristDuty, long.Parse(drParentChrist["CM_SEQ"].ToString()), null);


            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show("직급이 잘못되었습니다." + exc.Message, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            #endregion
        }
        /// <summary>
        /// Saves the whole grade table after any in-grid edit except on the checkbox column, so
        /// ticking rows for deletion writes nothing. The edit is committed only after the save
        /// returns. On failure the event is marked handled and the row edit is cancelled.
        /// </summary>
        private void tableView_Grade_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column.Name == "gridColumn_Grade_CHECKED")
            {
                return;
            }
            #region 업데이트 DB
            try
            {

                App.dbCmdHelper.fChristGrade_Update(dtChristGrade, long.Parse(drParentChrist["CM_SEQ"].ToString()), null);
                tableView_Grade.CommitEditing();

            }
            catch (Exception exc)
            {
                e.Handled = true;
                tableView_Grade.CancelRowEdit();
                System.Windows.MessageBox.Show("수정에 실패하였습니다. 화면을 닫으신후 다시 시도하여 주세요." + exc.Message, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            #endregion

        }
        /// <summary>
        /// Duty counterpart, where the checkbox column that is skipped is named CD_GRID_CHECKED.
        /// </summary>
        private void tableView_duty_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column.Name == "CD_GRID_CHECKED")
            {
                return;
            }
            #region 업데이트 DB
            try
            {

                App.dbCmdHelper.fChristDuty_Update(dtChristDuty, long.Parse(drParentChrist["CM_SEQ"].ToString()), null);
                tableView_duty.CommitEditing();

            }
            catch (Exception exc)
            {
                e.Handled = true;
                tableView_duty.CancelRowEdit();
                System.Windows.MessageBox.Show("수정에 실패하였습니다. 화면을 닫으신후 다시 시도하여 주세요." + exc.Message, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            #endregion
        }

    }
}
