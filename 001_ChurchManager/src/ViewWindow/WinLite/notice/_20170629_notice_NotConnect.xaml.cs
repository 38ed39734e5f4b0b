/*
 * Shows a notice window whose close button just closes it, and it has no other behaviour beyond
 * loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ChurchManager.ViewWindow.WinLite.notice
{
    /// <summary>
    /// _20170629_notice_NotConnect.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class _20170629_notice_NotConnect : Window
    {
        public _20170629_notice_NotConnect()
        {
            InitializeComponent();
        }

        private void button_close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
