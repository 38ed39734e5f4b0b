/*
 * Shows a notice window, and its only code-behind action closes the window when the close button
 * is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace ChurchManager.ViewWindow.WinLite.notice
{
    public partial class _20170630_notice_Block01 : Window
    {
        public _20170630_notice_Block01()
        {
            InitializeComponent();
        }

        private void button_close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
