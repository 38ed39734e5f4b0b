using System;
using System.Windows;
using System.Windows.Controls;

namespace ChurchManager.ViewWindow.Message
{
    /// <summary>발신번호: the sender numbers registered for the SMS account.</summary>
    public partial class PageMessage_Web_CallerID_Number : Page
    {
        private readonly PageMessage_Main pageMain;

        public PageMessage_Web_CallerID_Number()
        {
            InitializeComponent();
            pageMain = App._Contents_Get_ClassCollection("PageMessage_Main") as PageMessage_Main;
            mUser_SendNumber_Select();
        }

        private void mUser_SendNumber_Select()
        {
            try
            {
                listBox_SendNumber.ItemsSource = pageMain.msg_popBill.GetSenderNumberList_DataTable().DefaultView;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            mUser_SendNumber_Select();
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            pageMain.f_close_Main_Message();
        }
    }
}
