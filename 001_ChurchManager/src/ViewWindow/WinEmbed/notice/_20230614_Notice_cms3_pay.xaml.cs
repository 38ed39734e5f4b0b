/*
 * Notice window with four buttons. Three of them open web pages through Process.Start, and the
 * fourth closes the window.
 */
namespace ChurchManager.ViewWindow.WinEmbed.notice
{
    public partial class _20230614_Notice_cms3_pay : System.Windows.Window
    {
        public _20230614_Notice_cms3_pay()
        {
            InitializeComponent();
        }

        private void button_Select_LiteOne_Click           (object sender, System.Windows.RoutedEventArgs e) { System.Diagnostics.Process.Start("https://www.vendor.example/"); }
        private void button_Select_Move_Click              (object sender, System.Windows.RoutedEventArgs e) { System.Diagnostics.Process.Start("https://www.vendor.example/bbs/page.php?hid=product_cms"); }
        /// <summary>
        /// This button opens the same page as the Move button above.
        /// </summary>
        private void button_Selesct_Down_Click             (object sender, System.Windows.RoutedEventArgs e) { System.Diagnostics.Process.Start("https://www.vendor.example/bbs/page.php?hid=product_cms"); }
        
        /// <summary>
        /// This is the only button here that dismisses the notice, and it does so without opening
        /// any page.
        /// </summary>
        private void button_Show_None_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
