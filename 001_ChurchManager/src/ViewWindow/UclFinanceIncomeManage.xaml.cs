/*
 * Keeps one day's non-offering income in a grid bound to a dataset table. Changing the date or
 * refreshing clears that day's rows, reloads them from the database and sums them again. Adding
 * checks the account and amount, inserts into the database and reloads; deleting asks for
 * confirmation, deletes by key and reloads. Each successful change ends in a reload, so the grid
 * shows the database's rows for the day instead of local edits.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// Income entry (수입입력): income other than offerings (ImportType.Income, accounts of code
    /// group 28) is entered, listed and deleted for one day.
    /// </summary>
    public partial class UclFinanceIncomeManage : UserControl
    {
        private readonly DsBRANOVAN dsBranovan = new DsBRANOVAN();
        /// <summary>
        /// The grid's source; every reload clears and refills this one table, so the binding never
        /// changes.
        /// </summary>
        private readonly DataTable dtImport;

        public UclFinanceIncomeManage()
        {
            InitializeComponent();
            dtImport = dsBranovan.Tables["FINANCE_IMPORT"];
            finance_Import_GridControl.ItemsSource = dtImport.DefaultView;

            // Accounts come from a separate dataset, so loading them leaves the entries table
            // untouched.
            DataTable dtAccount = new DsBRANOVAN().Tables["CHRIST_CODE"];
            App.dbCmdHelper.mChristCode_TreeSelect(dtAccount, false, true, false, 28);
            comboBoxEdit_Account.ItemsSource = dtAccount.DefaultView;

            dateEdit_IN_DATE.DateTime = App.dbCmdHelper.get_ToDay();

            // Lite editions stop new entries past the yearly free limit, as the offering screen does.
            switch (App.ThisVersion)
            {
                case SystemVersion.Lite:
                case SystemVersion.LiteFree:
                    // Only the two Lite editions are checked here. If the second flag returned is
                    // set, Add stays disabled while this screen is open.
                    ArrayList arrLimin = App.dbCmdHelper.mFinance_Import_MaxSum_Year();
                    Boolean[] bLimit = CommUtility.fGetMainFrameWindow().branovan_lite_Set_Limit_Free(false, 0, (Int64)arrLimin[1]);
                    if (bLimit[1])
                    {
                        this.button_Import_Insert.IsEnabled = false;
                    }
                    break;
            }
        }

        private void dateEdit_IN_DATE_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            mUser_Import_Select();
        }

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            mUser_Import_Select();
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenFinanceImportManage);
        }

        /// <summary>The income entries of the chosen day, and their sum.</summary>
        private void mUser_Import_Select()
        {
            // With no date entered, nothing is queried, and the grid keeps its current rows.
            if (string.IsNullOrWhiteSpace(dateEdit_IN_DATE.Text)) return;
            ArrayList alDate = new ArrayList();
            // A single date in the list limits the query to that one day.
            alDate.Add(dateEdit_IN_DATE.DateTime.ToString("yyyy-MM-dd"));
            try
            {
                dtImport.Clear();
                App.dbCmdHelper.mFinance_Import_Select(dsBranovan, false, alDate, null, null, (int)ImportType.Income, null, null, null, null, null, null, null, null, null, null, null);
                decimal sum = 0m;
                // DBNull amounts are skipped: entries of 1000, DBNull and 2500 sum to 3500.
                foreach (DataRow row in dtImport.Rows)
                {
                    if (row["FI_AMOUNT"] != DBNull.Value) sum += (decimal)row["FI_AMOUNT"];
                }
                textBlock_Amount_Sum.Text = CommUtility.Get_CurrencyPoint_Decimal_ToString(sum);
            }
            catch (Exception ex)
            {
                MessageBox.Show("수입 내역 불러오기가 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + ex.Message);
            }
        }

        private void button_Import_Insert_Click(object sender, RoutedEventArgs e)
        {
            decimal amount;
            if (comboBoxEdit_Account.SelectedItem == null)
            {
                MessageBox.Show("수입계정을 선택하여 주세요.");
                comboBoxEdit_Account.Focus();
                return;
            }
            // A zero amount passes; text that does not parse and negative amounts are refused.
            if (!decimal.TryParse(Convert.ToString(textEdit_AMOUNT.EditValue), out amount) || amount < 0m)
            {
                MessageBox.Show("금액을 올바르게 입력하여 주세요.");
                textEdit_AMOUNT.Focus();
                return;
            }

            DataRowView account = (DataRowView)comboBoxEdit_Account.SelectedItem;
            DataRow dr = dtImport.NewRow();
            dr["FI_GRID_CHECKED"] = false;
            dr["FI_IN_DATE"] = dateEdit_IN_DATE.DateTime;
            dr["FI_REG_ADM_SEQ"] = 0;
            dr["FI_IMPORT_TYPE"] = (int)ImportType.Income;
            dr["FI_AMOUNT"] = amount;
            dr["FI_ACCOUNT"] = account["CD_SEQ"];
            dr["EXT_FI_ACCOUNT_FULL_TEXT"] = account["EXT_CD_TEXT"];
            // A blank giver or comment is stored as DBNull; otherwise the text is trimmed and its
            // single quotes dropped.
            dr["FI_COMM_GIFTER"] = string.IsNullOrWhiteSpace(textEdit_FI_COMM_GIFTER.Text) ? (object)DBNull.Value : textEdit_FI_COMM_GIFTER.Text.Trim().Replace("'", "");
            dr["FI_COMMENT"] = string.IsNullOrWhiteSpace(textEdit_FI_COMMENT.Text) ? (object)DBNull.Value : textEdit_FI_COMMENT.Text.Trim().Replace("'", "");
            dr["FI_USED"] = true;
            dr["FI_DEELTED"] = false;
            try
            {
                // The database assigns the key, and the row joins the table only after the insert
                // succeeds. If the insert fails, nothing is added and the inputs stay for another
                // try. The reload then replaces the added row with the database's copy.
                dr["FI_SEQ"] = App.dbCmdHelper.mFinance_Import_Insert(dr);
                dtImport.Rows.Add(dr);
                // Only amount and comment are cleared; account, date and giver stay for the next
                // entry.
                textEdit_AMOUNT.EditValue = null;
                textEdit_FI_COMMENT.Text = "";
                mUser_Import_Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show("수입 입력에 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + ex.Message);
            }
        }

        private void button_Import_Delete_Click(object sender, RoutedEventArgs e)
        {
            DataRowView drv = finance_Import_GridControl.GetFocusedRow() as DataRowView;
            if (drv == null)
            {
                MessageBox.Show("삭제할 수입 내역을 선택하여 주세요.");
                return;
            }
            if (MessageBox.Show("선택한 수입 내역을 삭제하시겠습니까?", "", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;
            try
            {
                // The key is sent as a trimmed string without quotes, and the grid is reloaded
                // only after a successful delete.
                App.dbCmdHelper.mFinance_Import_Delete(drv["FI_SEQ"].ToString().Trim().Replace("'", ""), true);
                mUser_Import_Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show("수입 삭제에 실패하였습니다. 잠시후 다시 시도하여 주세요 \n" + ex.Message);
            }
        }
    }
}
