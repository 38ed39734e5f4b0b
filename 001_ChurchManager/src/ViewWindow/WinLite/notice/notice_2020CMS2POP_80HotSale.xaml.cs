/*
 * Notice window whose button opens a fixed web page in the default handler and then closes itself;
 * the constructor only loads the layout.
 */
using ChurchManager.Library;
using System.Windows;
using System.Windows.Controls;

namespace ChurchManager.ViewWindow.WinLite.notice
{
    /// <summary>
    /// notice_2020CMS2POP_80HotSale.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class notice_2020CMS2POP_80HotSale : Window
    {

        public notice_2020CMS2POP_80HotSale()
        {
            InitializeComponent();
        }

        private void button_Select_Shop_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://software-shop.example/bbs/page.php?hid=cms02");
            this.Close();
        }
    }
}
