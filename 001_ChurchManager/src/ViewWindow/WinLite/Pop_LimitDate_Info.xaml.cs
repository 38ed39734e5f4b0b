/*
 * Shows a notice with a limit date and a day count filled in by the caller, along with a button
 * that opens a fixed web page in the default browser and a button that closes the window.
 */
using ChurchWebServiceOldLibary;
using DevExpress.Xpf.LayoutControl;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ChurchManager.ViewWindow.WinLite
{
    /// <summary>
    /// Pop_LimitDate_Info.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Pop_LimitDate_Info : Window
    {
        public Pop_LimitDate_Info()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called by the caller after construction to fill in the text; the window does not
        /// work out these values itself.
        /// </summary>
        public void Set_Limited_day(DateTime argDate, int argDay)
        {
            // The date is written with Korean year, month and day suffixes and two-digit months
            // and days.
            this.textBlock_Limited_Date.Text = argDate.ToString("yyyy년 MM월 dd일");
            // Group separators are added, so 1234 shows as "1,234"; a value of 0 gives empty text
            // with this format.
            this.textBlock_Limited_Day.Text = argDay.ToString("#,###");
        }

        private void button_url_move_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://vendor.example");
        }

        private void button_confirm_ok_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
