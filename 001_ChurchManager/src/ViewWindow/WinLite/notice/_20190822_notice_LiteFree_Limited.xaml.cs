/*
 * Shows a notice window whose only action is a button that opens a fixed web page through the
 * shell.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ChurchManager.ViewWindow.WinLite.notice
{
    /// <summary>
    /// _20190822_notice_LiteFree_Limited.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class _20190822_notice_LiteFree_Limited : Window
    {
        public _20190822_notice_LiteFree_Limited()
        {
            this.InitializeComponent();
        }
        private void button_Select_LiteOne_Click(object sender, RoutedEventArgs e)
        {
            // Process.Start hands the address to the system's default handler, and this handler
            // does not catch any exception it throws.
            Process.Start("https://elsafen.example");
        }
    }
}
