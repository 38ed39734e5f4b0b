/*
 * Shows the remaining days of the current edition and offers a switch to the free edition or a web
 * page. A caller supplies the day count through _process_init_notice. The switch button asks for
 * confirmation, then sends the customer id and version uid to a WCF service. On success it sets
 * the restart flags on App and shuts the application down.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;
using ChurchWebServiceOldLibary;

namespace ChurchManager.ViewWindow.WinLite.notice
{
    /// <summary>
    /// 20190821_notice_LiteToFree.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class _20190821_notice_LiteToFree : Window
    {

        public _20190821_notice_LiteToFree()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 핵심기능 처리
        /// </summary>
        internal void _process_init_notice(int argRemainingDay)
        {

            // Positive counts get thousands separators, so 1234 becomes "1,234"; zero or negative
            // counts show "0".
            if (argRemainingDay > 0)
            {
                this.textBlock_Remaing_Txt.Foreground = System.Windows.Media.Brushes.Red;
                this.textBlock_Remaing_Day.Foreground = System.Windows.Media.Brushes.Red;
                this.textBlock_Remaing_Day.Text = argRemainingDay.ToString("#,##0");
            }
            else
            {
                this.textBlock_Remaing_Txt.Foreground = System.Windows.Media.Brushes.Red;
                this.textBlock_Remaing_Day.Foreground = System.Windows.Media.Brushes.Red;
                this.textBlock_Remaing_Day.Text = "0";
            }
        }

        private void button_Select_LiteFree_Click(object sender, RoutedEventArgs e)
        {
            string msgText = "무료 버전으로 전환 하시겠습니까?\n(무료버전은 성도100명 재정 5000만원 이하 이용가능 합니다.)";

            MessageBoxResult result = MessageBox.Show(
               msgText, "무료버전 전환", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

            // Any answer other than Yes, including closing the box, leaves everything unchanged,
            // and No is the default button.
            if (result != MessageBoxResult.Yes) { return; }

            // The window stays disabled during the blocking service call; the finally block
            // re-enables it after both success and failure.
            this.IsEnabled = false;

            WcfService_CMS_M8 clsWcfService = new WcfService_CMS_M8();

            try
            {

                // The proxy is opened only when it is not already open, so an opened proxy is
                // reused.
                if (clsWcfService._proxy.State != CommunicationState.Opened)
                {
                    clsWcfService._proxy.Open();
                }

                ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_VersionUpdate_LiteFree_Info info_return = clsWcfService._proxy.NewClass_CMS_VersionUpdate_LiteFree_Info();

                ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_VersionUpdate_LiteFree_Info info_in = clsWcfService._proxy.NewClass_CMS_VersionUpdate_LiteFree_Info();

                info_in._Auth_Id = App.customerID;
                info_in._Auth_Uid = App.ThisVersionUid;

                info_return = clsWcfService._proxy.CMS_VersionUpdate_LiteFree(info_in);

                if (clsWcfService._proxy.State != System.ServiceModel.CommunicationState.Closed)
                {
                    clsWcfService._proxy.Close();
                }

                // A reply that reports failure becomes an exception, so the catch block shows its
                // result code and message.
                if (info_return.process_Result._ResultComplate == false)
                {
                    throw new Exception(info_return.process_Result._ResultCode.ToString() + " " + info_return.process_Result._ResultMessage);
                }

            }
            catch (Exception ex)
            {
                // 캐치에 걸렸다면 실패를 한것이므로 실패 메세지를 보낸다.
                System.Windows.MessageBox.Show("에러입니다. \n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
                // Returning here skips the restart, but the finally block still closes the proxy
                // and re-enables the window.
                return;
            }
            finally
            {
                if (clsWcfService._proxy.State != System.ServiceModel.CommunicationState.Closed)
                {
                    clsWcfService._proxy.Close();
                }

                this.IsEnabled = true;
            }

            // The restart flags are set before Shutdown so they are in place when the application
            // ends.
            App.ThisReStart = true;
            App.ThisDeEnd = false;
            App.Current.Shutdown();

            this.Close();
        }

        private void button_Select_LiteOne_Click(object sender, RoutedEventArgs e)
        {
            // Process.Start hands the address to the system's default handler.
            System.Diagnostics.Process.Start("https://vendor.example");
        }
    }
}
