/*
 * Shows a payment history web page in an embedded browser by navigating twice: first to an access
 * URL got from the shared messaging object, then, once that load completes, to a history URL
 * chosen by the test-API flag. The page borrows its two messaging objects from the registered main
 * message page, so that page must be registered first. The page stays disabled while loading and
 * is re-enabled after the second load or on an error. Refresh repeats both steps.
 */
using ChurchManager.Message;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Navigation;

namespace ChurchManager.ViewWindow.Message
{
    /// <summary>
    /// PageMessage_Web_PointHistory.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageMessage_Web_PointHistory : System.Windows.Controls.Page
    {
        PageMessage_Main pageMain;
        private Message_Popbill msg_popbill;
        private Message_Popbill_LinkUser msg_linkUser;

        private bool bol_is_fastopen;
        private string str_url_fast;
        private string str_url_second;

        public PageMessage_Web_PointHistory()
        {
            InitializeComponent();

            // Registers this instance under its type name so other code can look it up;
            // Page_Unloaded sets the entry back to null.
            App._Contents_Set_ClassCollection(this.GetType().Name, this);

            // The as cast gives null if no main page is registered, and the next line would then
            // throw.
            pageMain = App._Contents_Get_ClassCollection("PageMessage_Main") as PageMessage_Main;
            msg_popbill = pageMain.msg_popBill;
            msg_linkUser = pageMain.msg_LinkUser;

            Page_Initialized();
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            App._Contents_Set_ClassCollection(this.GetType().Name, null);
        }

        private void Page_Initialized()
        {
            // The access URL is fetched once here, so refresh reuses this same string.
            str_url_fast = msg_popbill.GetAccessURL();

            if (msg_popbill.is_test_api)
            {
                str_url_second = "https://test.popbill.com/Payment/History";
            }
            else
            {
                str_url_second = "https://popbill.com/Payment/History";
            }

            web_url_go();
        }

        internal void web_url_go()
        {
            try
            {
                this.IsEnabled = false;
                // Marks the coming load as the first step, so LoadCompleted goes on to the history
                // URL.
                bol_is_fastopen = true;
                webBrowser.Navigate(new Uri(str_url_fast));
            }
            catch (Exception ex)
            {
                this.IsEnabled = true;
                MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void webBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            if (bol_is_fastopen && !string.IsNullOrWhiteSpace(str_url_second))
            {
                try
                {
                    // Cleared before navigating, so the second load takes the else branch and
                    // re-enables the page instead of navigating again.
                    bol_is_fastopen = false;
                    webBrowser.Navigate(new Uri(str_url_second));
                }
                catch (Exception ex)
                {
                    this.IsEnabled = true;
                    MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                this.IsEnabled = true;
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
