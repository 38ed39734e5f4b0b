/*
 * Notice window whose one handler opens a shop web page through Process.Start when its button is
 * clicked.
 */
namespace ChurchManager.ViewWindow.WinLite.notice
{
    public partial class notice_2020CMS2POP_30day : System.Windows.Window
    {
        public notice_2020CMS2POP_30day()
        {
            InitializeComponent();
        }

        private void button_Select_Shop_Click(object sender, System.Windows.RoutedEventArgs e) { System.Diagnostics.Process.Start("https://www.vendor.example/bbs/page.php?hid=cms02"); }
    }
}
