/*
 * Shows a date-ranged history of sent messages in a grid and lets the user re-query or close the
 * page. On construction the date editors are set to the last seven days and the appointment combo
 * to its first entry, then the history is loaded. Each load resets the shared WcfService_CMS data,
 * logs in through the shared proxy with the current customer, requests the history for the chosen
 * range and filter, closes the proxy and binds the result sorted by send date, newest first. The
 * search button and changes to the appointment combo both reload.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Printing;
using System.ServiceModel;
using ChurchWebServiceOldLibary.ServiceReference_CMS;
using ChurchWebServiceOldLibary;
using MessageBox = System.Windows.MessageBox;
using System.Xml.Serialization;

namespace ChurchManager.ViewWindow
{
    public partial class UclSMS_History : UserControl
    {
        /// <summary>
        /// When false, the next combo change event is ignored instead of reloading, so the index
        /// set during initialisation does not trigger a query.
        /// </summary>
        bool bol_Is_MsgAppointment;

        #region /************** 초기화 ******************/
        public UclSMS_History()
        {
            InitializeComponent();

            // STEP 1 : 최초 시작값 셋팅
            fUserInitControl();

            // STEP 2 : 선택한 목록 조회
            mUser_MsgHIstory_Select();
        }
        #endregion

        #region  /*********** User Function ***********/
        private void fUserInitControl()
        {
            App.appDateTimeNowInit = DateTime.Now;
            dateEdit_date_End.EditValue = App.appDateTimeNowInit.ToString("yyyy-MM-dd");
            // End date is today and start date is seven days earlier, so a first load covers one
            // week.
            dateEdit_date_Start.EditValue = App.appDateTimeNowInit.AddDays(-7).ToString("yyyy-MM-dd");
            
            bol_Is_MsgAppointment = false;
            comboEdit_Message_Appointment.SelectedIndex = 0;
            // Reset explicitly because setting the index to its current value may raise no change
            // event, which would leave the flag false.
            bol_Is_MsgAppointment = true;
        }

        private void mUser_MsgHIstory_Select()
        {
            // The shared tables are cleared so rows from earlier calls are not sent with the login
            // request.
            WcfService_CMS.mInit_Data();
            WcfService_CMS.cmsInfo.dtCustomer.Clear();
            WcfService_CMS.cmsInfo.dtMessageSender.Clear();
            WcfService_CMS.cmsInfo.dtMessageHistory.Clear();

            DataRow customerRow = WcfService_CMS.cmsInfo.dtCustomer.NewRow();
            customerRow["C_EMAIL"] = App.customerID;
            customerRow["C_PASSWD"] = DBNull.Value;
            customerRow["C_IP"] = CommUtility.fGet_LocalIP();

            WcfService_CMS.cmsInfo.dtCustomer.Rows.Add(customerRow);

            try
            {
                WcfService_CMS.cmsProxy.Open();
            }
            catch (Exception ex)
            {
                // Close only an opened proxy; the user is then told the server is unreachable and
                // no history is loaded.
                if (WcfService_CMS.cmsProxy.State == CommunicationState.Opened)
                {
                    WcfService_CMS.cmsProxy.Close();
                }

                MessageBox.Show("서버에 연결할수 없습니다. 통신상태를 확인하시고 다시 시도하여 주세요\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            CMS_Info cmsInfoResult = new CMS_Info();

            cmsInfoResult = WcfService_CMS.cmsProxy.CMS_Login(WcfService_CMS.cmsInfo);

            // Any result code other than this exact string aborts the load after closing the
            // proxy.
            if (cmsInfoResult.IsCompleateCode != "IS_LOGIN_COMPLATE")
            {
                if (WcfService_CMS.cmsProxy.State == CommunicationState.Opened)
                {
                    WcfService_CMS.cmsProxy.Close();
                }

                MessageBox.Show("식별할수 없는 사용자입니다. 다시 로그인 하시거나 고객센터로 문의하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            DateTime? sendFromDate = dateEdit_date_Start.DateTime;
            DateTime? sendToDate = dateEdit_date_End.DateTime;
            string msgAppointment = null;

            // Only index 1 sends the filter value "1"; every other index passes null.
            if (comboEdit_Message_Appointment.SelectedIndex == 1)
            {
                msgAppointment = "1";
            }

            cmsInfoResult = new CMS_Info();

            try
            {
                cmsInfoResult = WcfService_CMS.cmsProxy.CMS_SMS_SendHistory(App.customerID, sendFromDate, sendToDate, msgAppointment, null, null);
            }
            finally
            {
                // The proxy is closed whether or not the history call throws; an exception still
                // propagates to the caller.
                if (WcfService_CMS.cmsProxy.State != CommunicationState.Closed)
                {
                    WcfService_CMS.cmsProxy.Close();
                }
            }

            // An empty filter keeps every current row, and "send_date desc" puts the newest first.
            gridControl_History.ItemsSource = new DataView(cmsInfoResult.dtMessageHistory, "", "send_date desc", DataViewRowState.CurrentRows);
        }
        #endregion



        #region /**************** Event Region ******************/
        private void comboEdit_Message_Appointment_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Consumes the suppressed event and re-arms the flag so later user changes reload.
            if (!bol_Is_MsgAppointment)
            {
                bol_Is_MsgAppointment = true;
                return;
            }

            mUser_MsgHIstory_Select();
        }

        private void button_Search_Click(object sender, RoutedEventArgs e)
        {
            mUser_MsgHIstory_Select();
        }

        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenSmsHistory);
        }
        #endregion
    }
}
