/*
 * Shows the gateway's sender-number page in a web browser control. The constructor looks up the
 * shared PageMessage_Main under that name, asks its msg_popBill for a fresh signed-in URL and
 * navigates there. Refresh repeats this, and Close hands control back to the main message page.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ChurchManager.ViewWindow.Message
{
    /// <summary>발신번호: the SMS account's sender-number page at the gateway, signed in for the link user.</summary>
    public partial class PageMessage_Web_CallerID_Number : Page
    {
        private readonly PageMessage_Main pageMain;

        public PageMessage_Web_CallerID_Number()
        {
            InitializeComponent();
            pageMain = App._Contents_Get_ClassCollection("PageMessage_Main") as PageMessage_Main;
            web_url_go();
        }

        private void web_url_go()
        {
            try
            {
                webBrowser.Navigate(new Uri(pageMain.msg_popBill.GetSenderNumberURL()));
            }
            catch (Exception ex)
            {
                // Any failure, in fetching the URL or in parsing it, only shows this message; the
                // browser keeps its last page, and Refresh tries again.
                MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            web_url_go();
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            pageMain.f_close_Main_Message();
        }
    }
}
