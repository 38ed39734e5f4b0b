/*
 * Lets the user choose between two amount formats. Save writes the choice to the database first
 * and then to App._CurrencyPoint.
 */
using System;
using System.Windows;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// Sets how amounts are shown: with no decimals ("0") or two ("0.00"), kept in CODE_DEFINE
    /// 'FCPOINT' (CD_TEXT) and in App._CurrencyPoint.
    /// </summary>
    public partial class PopSystemMonetaryUnit : Window
    {
        public PopSystemMonetaryUnit()
        {
            InitializeComponent();
            radioButton_Point_2.IsChecked = App._CurrencyPoint == "0.00";
            // Any value other than exactly "0.00" shows as the no-decimals choice.
            radioButton_Point_0.IsChecked = App._CurrencyPoint != "0.00";
        }

        private void button_Save_Click(object sender, RoutedEventArgs e)
        {
            string point = radioButton_Point_2.IsChecked == true ? "0.00" : "0";
            try
            {
                // The database is written before the in-memory value, so a failed update leaves
                // App._CurrencyPoint unchanged and the window open for another try.
                App.dbCmdHelper.mCodeDefine_Update("FCPOINT", null, point, null, null, null, null, null, null);
                App._CurrencyPoint = point;
                MessageBox.Show("저장되었습니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("저장에 실패하였습니다.\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void button_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
