/*
 * Lists sub-administrators in a grid bound to a filtered view of ADMIN_MEMBER and edits the
 * focused one in a form holding the ID, the password, a comment and one checkbox per permission.
 * drCurrent holds the row being edited, or null when a new admin is being entered. Focusing a row,
 * pressing New and every reload each set drCurrent through mUser_Input_Show. Save, on/off and
 * delete each write through dbManager and then reload the whole list, and that reload also empties
 * the form.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using ChurchManager.Library;

namespace ChurchManager.ViewWindow.WinNetwork
{
    /// <summary>
    /// Sub-administrators and their permissions (사용자관리): listed, added, changed, switched on or
    /// off and deleted through DbCmdHelper_Manager; each permission code is a flag column of the row.
    /// </summary>
    public partial class UclSystemUserManager : UserControl
    {
        private readonly DbCmdHelper_Manager dbManager = new DbCmdHelper_Manager(App.dbConnectDataHelper);
        private readonly DsManager dsManager = new DsManager();
        private DataRow drCurrent;

        public UclSystemUserManager()
        {
            InitializeComponent();
            // Deleting only marks an admin as deleted (AM_IS_DELETED = 1), so the list leaves those out.
            dsManager.ADMIN_MEMBER.DefaultView.RowFilter = "AM_IS_DELETED IS NULL OR AM_IS_DELETED = false";
            // The grid shows the view, not the table, so the deleted-row filter set just above
            // applies to everything it lists.
            gridControl_Manager.ItemsSource = dsManager.ADMIN_MEMBER.DefaultView;
            mUser_Manager_Select();
        }

        private void mUser_Manager_Select()
        {
            try
            {
                // Clearing first keeps rows from the previous load from staying next to the
                // freshly selected ones.
                dsManager.ADMIN_MEMBER.Clear();
                dbManager.fManager_Select(dsManager.ADMIN_MEMBER, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show("사용자 목록 불러오기가 실패하였습니다.\n" + ex.Message);
            }
            // Runs after the catch as well, so even a failed load leaves the form empty and
            // drCurrent null.
            mUser_Input_Show(null);
        }

        private void mUser_Input_Show(DataRow argRow)
        {
            drCurrent = argRow;
            textBox_AM_ID.Text = argRow == null ? "" : argRow["AM_ID"].ToString();
            // An existing admin's ID can't be edited, because the update path uses it to find the
            // row.
            textBox_AM_ID.IsReadOnly = argRow != null;
            passwordBox_AM_PWD.Password = "";
            textBox_AM_COMMENT.Text = argRow == null ? "" : argRow["AM_COMMENT"].ToString();
            foreach (CheckBox box in wrapPanel_Permission.Children)
            {
                // Each checkbox's Tag is the name of its permission column; a DBNull or non-bool
                // value leaves the box unchecked.
                box.IsChecked = argRow != null && argRow[(string)box.Tag] is bool && (bool)argRow[(string)box.Tag];
            }
        }

        private void tableView_Manager_FocusedRowHandleChanged(object sender, DevExpress.Xpf.Grid.FocusedRowHandleChangedEventArgs e)
        {
            DataRowView drv = gridControl_Manager.GetFocusedRow() as DataRowView;
            mUser_Input_Show(drv == null ? null : drv.Row);
        }

        private void button_New_Click(object sender, RoutedEventArgs e)
        {
            mUser_Input_Show(null);
            textBox_AM_ID.Focus();
        }

        private void button_Save_Click(object sender, RoutedEventArgs e)
        {
            // Apostrophes are stripped out, so an ID typed as O'Neil is saved and checked as
            // ONeil.
            string id = textBox_AM_ID.Text.Trim().Replace("'", "");
            if (string.IsNullOrWhiteSpace(id))
            {
                MessageBox.Show("아이디를 입력하여 주세요.");
                return;
            }
            // A password is required only for a new admin.
            if (drCurrent == null && string.IsNullOrWhiteSpace(passwordBox_AM_PWD.Password))
            {
                MessageBox.Show("비밀번호를 입력하여 주세요.");
                return;
            }

            // The row is never added to the table; it only carries the form's values to the insert
            // or update call.
            DataRow dr = dsManager.ADMIN_MEMBER.NewRow();
            dr["AM_ID"] = id;
            // The password goes in as typed; DbCmdHelper_Manager stores its hash. An empty one keeps the old password.
            dr["AM_PWD"] = passwordBox_AM_PWD.Password;
            dr["AM_COMMENT"] = textBox_AM_COMMENT.Text.Trim();
            dr["AM_MOD_ADMIN"] = App.MemberLogin_ID;
            foreach (CheckBox box in wrapPanel_Permission.Children)
            {
                // An indeterminate checkbox (IsChecked null) is stored as false.
                dr[(string)box.Tag] = box.IsChecked == true;
            }
            try
            {
                // A null drCurrent means the form holds a new admin, and its ID must be free
                // before the insert.
                if (drCurrent == null)
                {
                    if (dbManager.fManager_IsID_Select(id))
                    {
                        MessageBox.Show("이미 사용중인 아이디입니다.");
                        return;
                    }
                    dbManager.fManager_Insert(dr);
                }
                else
                {
                    dbManager.fManager_Update(dr);
                }
                mUser_Manager_Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show("저장에 실패하였습니다.\n" + ex.Message);
            }
        }

        private void button_Used_Click(object sender, RoutedEventArgs e)
        {
            if (drCurrent == null) return;
            try
            {
                // A DBNull flag counts as off, so the first toggle on such a row writes true.
                bool used = drCurrent["AM_IS_USED"] is bool && (bool)drCurrent["AM_IS_USED"];
                dbManager.fManager_UsedUpdate(drCurrent["AM_ID"].ToString(), !used);
                mUser_Manager_Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show("변경에 실패하였습니다.\n" + ex.Message);
            }
        }

        private void button_Delete_Click(object sender, RoutedEventArgs e)
        {
            if (drCurrent == null) return;
            if (MessageBox.Show("선택한 사용자를 삭제하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;
            try
            {
                // The row stays in the database and only leaves the list through the view filter
                // set in the constructor.
                dbManager.fManager_DeletedUpdate(drCurrent["AM_ID"].ToString(), true, false);
                mUser_Manager_Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show("삭제에 실패하였습니다.\n" + ex.Message);
            }
        }

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            mUser_Manager_Select();
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenSystemUserManager);
        }
    }
}
