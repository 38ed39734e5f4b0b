/*
 * Opens with the members loaded by fChristMemberSelect_Mini in a grid and filters them by name as
 * the user types. A pick by double click, the Select button or Enter on a single match writes five
 * strings into the caller's list and closes with DialogResult true; Cancel clears the list and
 * closes with false. The caller owns the list, and it is cleared as soon as the window opens, so
 * earlier contents never survive.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// Picks one member. The caller's list receives, by position: 0 the member key (CM_SEQ),
    /// 1 the name, 2 the family key (CM_FAMILY_MASTER_CM_SEQ), 3 the member code, 4 the phone.
    /// It stays empty when nothing is picked.
    /// </summary>
    public partial class PopChristSearchSingle : Window
    {
        private readonly ArrayList resultList;
        private readonly DataView christView;

        public PopChristSearchSingle(ArrayList argResult, SelectedChristMode argMode)
        {
            InitializeComponent();
            resultList = argResult;
            resultList.Clear();

            DataTable christMini = new DsBRANOVAN().Tables["MINI_CHRIST_MEMBER"];
            App.dbCmdHelper.fChristMemberSelect_Mini(christMini);
            christView = christMini.DefaultView;
            gridControl_Christ.ItemsSource = christView;
            textBox_Search_Name.Focus();
        }

        public PopChristSearchSingle(Window argOwner, ArrayList argResult)
            : this(argResult, SelectedChristMode.SimpleChristianData)
        {
        }

        private void textBox_Search_Name_KeyUp(object sender, KeyEventArgs e)
        {
            // A quote is doubled so it stays inside the quoted LIKE literal. Then [, % and * are
            // wrapped in brackets so they match literally; [ must be escaped first, or the
            // brackets added for % and * would be escaped again. "50%" becomes CM_NAME LIKE
            // '%50[%]%'.
            string name = textBox_Search_Name.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            christView.RowFilter = name.Length == 0 ? "" : "CM_NAME LIKE '%" + name + "%'";
            gridControl_Christ.ItemsSource = christView;
            // Enter selects only when the filter leaves exactly one member; otherwise it just
            // filters.
            if (e.Key == Key.Enter && christView.Count == 1)
            {
                mSelect(christView[0]);
            }
        }

        private void tableView_Christ_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            mSelect(gridControl_Christ.GetFocusedRow() as DataRowView);
        }

        private void button_Select_Click(object sender, RoutedEventArgs e)
        {
            mSelect(gridControl_Christ.GetFocusedRow() as DataRowView);
        }

        private void button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            resultList.Clear();
            this.DialogResult = false;
        }

        private void mSelect(DataRowView argRow)
        {
            // With no focused row, the window stays open after the hint.
            if (argRow == null)
            {
                MessageBox.Show("성도를 선택하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // The list is cleared again so a pick always leaves exactly five entries in the order
            // above.
            resultList.Clear();
            resultList.Add(argRow["CM_SEQ"].ToString());
            resultList.Add(argRow["CM_NAME"].ToString());
            resultList.Add(argRow["CM_FAMILY_MASTER_CM_SEQ"].ToString());
            resultList.Add(argRow["CM_CODE"].ToString());
            resultList.Add(argRow["EXT_HP_NO"].ToString());
            // Setting DialogResult closes a window shown with ShowDialog and returns true to the
            // caller.
            this.DialogResult = true;
        }
    }
}
