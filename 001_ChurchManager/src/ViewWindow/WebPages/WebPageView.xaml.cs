/*
 * Hosts a browser control, wpost, that loads one of a few fixed forum pages and signs in once per
 * control instance. Hyperlink clicks and the refresh button pass a code string to f_movieUrl,
 * which picks the address and navigates. On the first completed navigation, the login form is
 * filled and submitted, and the log flag stops the page loaded by that submit from logging in
 * again. Navigation errors show a connection message, with separate wording for status 404.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace ChurchManager.ViewWindow.WebPages
{
    /// <summary>
    /// WebPageView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class WebPageView : UserControl
    {
        // 실행시 로그인을 한번만 한다. / false 면 로그인한다. true면 안한다.
        Boolean log = false;


        /// <summary>
        /// Maps the code string to an address: "1" is the application board, "2" the login page,
        /// and "3" or any other value, including an empty string, the site root.
        /// </summary>
        public void f_movieUrl(string arg_URL)
        {
            string syvario_URL = "";

            switch (arg_URL)
            {

                case "1":
                    syvario_URL = "https://vendor-forum.example/bbs/board2.php?bo_table=application";
                    break;
                case "2":
                    syvario_URL = "https://vendor-forum.example/bbs/login.php";
                    break;
                case "3":
                    syvario_URL = "https://vendor-forum.example";
                    break;
                default:
                    syvario_URL = "https://vendor-forum.example";
                    break;
            }
            wpost.Navigate(new Uri(syvario_URL));
        }
        private void axBrowser_NavigateError(object pDisp, ref object URL, ref object Frame,
                 ref object StatusCode, ref bool Cancel)
        {

            // StatusCode is compared by its string form, so only a value that prints exactly as
            // 404 gets the page-missing message. Every other code gets the general one, and Cancel
            // is left unchanged.
            if (StatusCode.ToString() == "404")
            {
                MessageBox.Show("인터넷 접속이 원활하지 않거나 페이지가 없습니다.\n인터넷 연결을 확인 하신후 다시 시도하여 주세요.");
            }
            else
            {
                MessageBox.Show("인터넷 접속이 원활하지 않습니다.\n인터넷 연결을 확인 하신후 다시 시도하여 주세요.");
            }

        }

        private void axBrowser_NavigateComplete2(object pDisp, ref object URL)
        {
            if (log == false)
            {
                System.Windows.Forms.HtmlDocument doc = (System.Windows.Forms.HtmlDocument)wpost.Document;
                // Finds forms by tag name, then keeps those named flogin; the submit below uses
                // the first match.
                System.Windows.Forms.HtmlElementCollection flogin = doc.GetElementsByTagName("form").GetElementsByName("flogin");
                System.Windows.Forms.HtmlElement login_id = doc.GetElementById("login_id");
                System.Windows.Forms.HtmlElement login_pw = doc.GetElementById("login_pw");
                System.Windows.Forms.HtmlElement login_auto_login = doc.GetElementById("login_auto_login");

                login_id.SetAttribute("value",  "FORUM_USER_ID");
                login_pw.SetAttribute("value",  "FORUM_PASSWORD");
                login_auto_login.SetAttribute("value","");
        
                // The flag is set before submitting because the submit starts a new navigation,
                // and that navigation's completion would otherwise fill and post the form again.
                log = true;
                flogin[0].InvokeMember("submit");
            }

            return;
        }

        private void button_Info_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink log = sender as Hyperlink;
            // Each link chooses its page through its CommandParameter, which is turned into the
            // code string for f_movieUrl.
            f_movieUrl(log.CommandParameter.ToString());
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes this page through CommUtility, which identifies it by
            // OpenLayoutContent.OpenCsHmoe.
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenCsHmoe);
        }

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            // Refresh always goes back to the page for code "1", whatever page is currently shown.
            f_movieUrl("1");
        }
    }
}
