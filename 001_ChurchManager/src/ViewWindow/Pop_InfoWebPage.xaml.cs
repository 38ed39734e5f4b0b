/*
 * Shows a popup window that holds a browser control named wpost. A button click passes the
 * button's command parameter to f_movieUrl, which picks one of three fixed image addresses or a
 * fallback address and navigates wpost to it. A navigation error shows a message and closes the
 * window, and a completed navigation moves keyboard focus to the browser.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// Pop_InfoWebPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Pop_InfoWebPage : Window
    {

        /// <summary>
        /// Keys "1", "2" and "3" each select their own image address. Any other value, including an
        /// empty string, falls back to the site's root address.
        /// </summary>
        public void f_movieUrl(string arg_URL)
        {
            string str_url = "";

            switch (arg_URL)
            {
                case "1":
                    str_url = "https://media.example/branovan_660_1.jpg";
                    break;

                case "2":
                    str_url = "https://media.example/branovan_660_2.jpg";
                    break;

                case "3":
                    str_url = "https://media.example/branovan_660_3.jpg";
                    break;

                default:
                    str_url = "https://media.example";
                    break;


            }
            this.wpost.Navigate(new Uri(str_url));

        }

        /// <summary>
        /// 웹브라우저 탐색 오류 시 안내 메시지를 보여주고 창을 닫는다
        /// </summary>
        private void axBrowser_NavigateError(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel)
        {

            // StatusCode is compared as text, so only a code whose string form is exactly 404 gets
            // the missing-page message. Every other code gets the general connection message.
            if (StatusCode.ToString() == "404")
            {
                MessageBox.Show("인터넷 접속이 원활하지 않거나 페이지가 없습니다.\n인터넷 연결을 확인 하신후 다시 시도하여 주세요.");
            }
            else
            {
                MessageBox.Show("인터넷 접속이 원활하지 않습니다.\n인터넷 연결을 확인 하신후 다시 시도하여 주세요.");
            }
            // The window closes after either message, so a failed page never stays open.
            this.Close();

        }

        /// <summary>
        /// 웹브라우저의 네비게이션이 완료된후 웹브라우저에게 포커스를 준다
        /// </summary>
        private void axBrowser_NavigateComplete2(object pDisp, ref object URL)
        {
            this.wpost.Focus();
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button's CommandParameter must be set, because a null parameter makes
            // ToString throw.
            this.f_movieUrl(((Button)sender).CommandParameter.ToString());
        }

    }

}
