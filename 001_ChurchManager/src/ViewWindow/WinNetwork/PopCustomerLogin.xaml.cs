/*
 * A WPF login dialog that signs the user in either as the top admin, checked against the customer
 * master records, or as a sub admin, checked against the manager records. The constructor reads
 * the last login mode and admin ID from the local database, picks the matching radio button and
 * prefills the ID box. The login button or the Enter key runs input checks, then the credential
 * check, then a remote licence check through the CMS web service, then saves the chosen mode, and
 * then closes the window. Is_S_Admin is the shared state: the radio handlers set it, and the check
 * and the save both read it.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using ChurchManager.Library;
using ChurchWebServiceOldLibary;
using ChurchManager.ViewWindow.WinLite.notice;

namespace ChurchManager.ViewWindow.WinNetwork
{
    /// <summary>
    /// PopCustomerLogin.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopCustomerLogin : Window
    {
        #region 멤버변수
        /// <summary>
        /// True selects the top-admin path. It is first loaded from the stored login info and then
        /// overwritten by the radio Checked handlers. It decides which last ID is shown, which
        /// records the credentials are checked against, and what is saved afterwards.
        /// </summary>
        private bool Is_S_Admin;

        /// <summary>
        /// Holds the ID currently shown, taken from the _S value (App.customerID) or the _N value
        /// (the stored admin ID), depending on the mode.
        /// </summary>
        private string strLastConnectID;
        private string strLastConnectID_S;
        private string strLastConnectID_N;

        private DbCmdHelper_CodeUtil dbHelper_Code;

        private SystemDbConnectionAdminInfo connectAdminInfo;
        #endregion


        #region 생성자
        public PopCustomerLogin()
        {
            InitializeComponent();

            textBlockTelNo.Text = App.cusTelNo;
            textBlockEmail.Text = App.cusEmailAddress;
            SystemVersion _version;
            _version = App.ThisVersion;
            // The sub-admin radio button is shown only in the Net_Lite_Admin version and is
            // collapsed in every other version.
            if (_version == SystemVersion.Net_Lite_Admin)
            {
                radioButton_Type_SubAdmin.Visibility = Visibility.Visible; 
            }
            else
            {
                radioButton_Type_SubAdmin.Visibility = Visibility.Collapsed;
            }
                

            // Built on the local database connection, unlike the credential checks, which use
            // App.dbCmdHelper.
            dbHelper_Code = new DbCmdHelper_CodeUtil(App.dbCmdLocalHelper.DbConDataHelper);

            try
            {
                connectAdminInfo = dbHelper_Code.fSystem_Db_LoginInfo();
                Is_S_Admin = connectAdminInfo.Is_Connected_S_Admin;
                strLastConnectID_S = App.customerID;

                strLastConnectID_N = connectAdminInfo.str_Connected_Admin_ID;
            }
            catch (Exception er)
            {
                // If the stored login info can't be read, a default instance supplies the mode and
                // ID, and the dialog still opens after showing the warning.
                connectAdminInfo = new SystemDbConnectionAdminInfo();
                Is_S_Admin = connectAdminInfo.Is_Connected_S_Admin;
                strLastConnectID_S = App.customerID;
                strLastConnectID_N = connectAdminInfo.str_Connected_Admin_ID;

                MessageBox.Show("최근 로그인 정보가 없습니다."+er.Message, "", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            mUser_Init_User_Account();
        }
        #endregion

        #region 사용자 최근접속ID 읽어 오기
        private void mUser_Init_User_Account()
        {
            if (Is_S_Admin)
            {
                strLastConnectID = strLastConnectID_S;

                // Checking the radio raises its Checked handler, which sets the same flag and
                // calls this method again. In that nested call IsChecked is already true, so no
                // further event fires and the nesting stops.
                radioButton_Type_Admin.IsChecked = true;
            }
            else
            {
                strLastConnectID = strLastConnectID_N;

                radioButton_Type_SubAdmin.IsChecked = true;
            }
            textbox_C_EMAIL.Text = strLastConnectID;
            // The password is cleared on every mode switch so that a password typed for one mode
            // is not sent under the other.
            passwordBox_C_PASSWD.Password = "";
        }
        #endregion

        #region 로그인 정보 갱신
        private void mUser_LoginInfo_Update()
        {
            try
            {
                // Saves the selected mode. The ID is stored only for a sub admin, because the
                // top-admin ID comes from App.customerID. Any failure is swallowed so the window
                // still closes.
                dbHelper_Code.fCode_Update(CodeProc_Management_Code.Client_Login_Admin_Select, null, Is_S_Admin);
                if (!Is_S_Admin)
                {
                    dbHelper_Code.fCode_Update(CodeProc_Management_Code.Client_Login_Admin_ID, textbox_C_EMAIL.Text.Trim().Replace("'", ""), null);
                }
            }
            catch 
            {
            }
        }
        #endregion



        #region 로그인 처리
        private void mUser_Login_Process()
        {
            // IsChecked is bool?, so this catches the case where both are null or both are false.
            if ( (radioButton_Type_Admin.IsChecked == null && radioButton_Type_SubAdmin.IsChecked == null)
                || ((radioButton_Type_Admin.IsChecked == false) && (radioButton_Type_SubAdmin.IsChecked == false)) )
            {
                MessageBox.Show("관리자 형식을 지정하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                radioButton_Type_Admin.Focus();
                return;
            }

            // An ID made only of apostrophes is rejected because apostrophes are stripped later.
            // For example, "''" becomes empty.
            if (textbox_C_EMAIL.Text.Length < 1 || string.IsNullOrEmpty(textbox_C_EMAIL.Text.Replace("'","")))
            {
                MessageBox.Show("관리자 아이디를 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            if (String.IsNullOrEmpty(passwordBox_C_PASSWD.Password))
            {
                MessageBox.Show("패스워드를 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            // Needs at least four characters, so "abc" is refused and "abcd" passes.
            if (passwordBox_C_PASSWD.Password.Length < 4)
            {
                MessageBox.Show("패스워드는 4글자 이상 입력하셔야 합니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            bool Is_LoginAns = false;
            Is_LoginAns = mUser_LoginProc();

            if (!Is_LoginAns) { return; }

            // Runs only after the credentials check out. The licence check comes first, then the
            // mode is saved, then the window closes. It closes even if the licence check marked
            // the customer unusable.
            mUser_LoginInfo_Save();
            mUser_LoginInfo_Update();
            this.Close();
        }
        #endregion

        #region 로그인처리
        /// <summary>
        /// 최고 관리자는 고객 정보로, 부 관리자는 관리자 정보로 로그인 처리
        /// </summary>
        private bool mUser_LoginProc()
        {
            // Trimmed and stripped of apostrophes, the same normalisation that is applied to the
            // ID saved in mUser_LoginInfo_Update.
            string strID = textbox_C_EMAIL.Text.Trim().Replace("'","");
            // The password is hashed with CommUtility.fConvertSHA_5 before any comparison, and
            // that hash is passed to the lookup methods.
            string strPWD = CommUtility.fConvertSHA_5(passwordBox_C_PASSWD.Password);
            string strTEMP = CommUtility.fGet_LocalIP();

            bool Is_LoginAns = false;

            // Top admin: first checks that the ID exists in the customer master records, then
            // checks the ID and hashed password together, so each failure shows its own message.
            if (Is_S_Admin)
            {
                bool Is_Customer_ID = false;
                Is_Customer_ID = App.dbCmdHelper.mCustomer_Master_CheckID(strID);

                if (Is_Customer_ID)
                {
                    bool Is_Customer_Pwd = false;
                    Is_Customer_Pwd = App.dbCmdHelper.mCustomer_Master_CheckID_PWD(strID, strPWD);

                    if (Is_Customer_Pwd)
                    {
                        App.IsMemberLogin = true;
                        App.IsMemberLogin_S_Admin = Is_S_Admin;
                        App.MemberLogin_ID = strID;
                        Is_LoginAns = true;
                    }
                    else
                    {
                        App.IsMemberLogin = false;
                        MessageBox.Show("패스워드가 다릅니다. 패스워드를 확인하시고 다시 시도하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Is_LoginAns = false;
                    }
                }
                else
                {
                    MessageBox.Show("ID가 다릅니다. ID를 확인하시고 다시 시도하여주세요", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                // Sub admin: the manager lookups use the App.dbCmdHelper connection. On failure
                // the method returns early and moves focus to the field that was wrong.
                DbCmdHelper_Manager dbManager = new DbCmdHelper_Manager(App.dbCmdHelper.DbConDataHelper);
                bool is_id_found = false;
                is_id_found = dbManager.fManager_IsID_Select(strID);
                if (!is_id_found)
                {
                    MessageBox.Show("아이디가 맞지 않습니다.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textbox_C_EMAIL.Focus();
                    Is_LoginAns = false;
                    return Is_LoginAns;
                }

                bool is_pwd_found = false;
                is_pwd_found = dbManager.fManager_IsPwd_Select(strID, strPWD);
                if (!is_pwd_found)
                {
                    MessageBox.Show("패스워드가 맞지 않습니다.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    passwordBox_C_PASSWD.Focus();
                    Is_LoginAns = false;
                    return Is_LoginAns;
                }

                // Reached only after both the ID and password checks have passed.
                if (is_id_found == true)
                {
                    if (is_pwd_found == true)
                    {
                        App.IsMemberLogin = true;
                        App.IsMemberLogin_S_Admin = Is_S_Admin;
                        App.MemberLogin_ID = strID;
                        Is_LoginAns = true;
                    }
                }
            }

            // Stays false when the top-admin ID is not found, because that branch never assigns
            // it.
            return Is_LoginAns;
        }
        #endregion

        #region 인증서버를 이용하여 고객정보를 확인한다
        /// <summary>
        /// Reads the customer master row into a new DataRow and sends its email ID, web password
        /// and the local IP to CMS_Login. The proxy is closed after the single call.
        /// </summary>
        protected internal void mUser_LoginInfo_Save()
        {
            try
            {
                DsBRANOVAN dsBranovanClient = new DsBRANOVAN();

                DataRow dr = dsBranovanClient.Tables["CUSTOMER_MEMBER"].NewRow();
                App.dbCmdHelper.mCustomer_Master_Select(dr);
                string strEmailID = dr["C_EMAIL_ID"].ToString().Trim().Replace("'", "");
                string strWebPwd = dr["C_WEB_PASSWD"].ToString();
                string strTEMP = CommUtility.fGet_LocalIP();

                // mInit_Data prepares the shared cmsInfo. The customer table is then replaced with
                // a new one, so only this row is sent.
                WcfService_CMS.mInit_Data();
                WcfService_CMS.cmsInfo.dtCustomer = new ServiceReference_CMS.CMS_INFO_DATA.CUSTOMER_MEMBERDataTable();
                WcfService_CMS.cmsInfo.dtCustomer.Clear();
                DataRow drCustomer = WcfService_CMS.cmsInfo.dtCustomer.NewRow();
                drCustomer["C_EMAIL"] = strEmailID;
                drCustomer["C_PASSWD"] = strWebPwd;
                drCustomer["C_IP"] = strTEMP;
                WcfService_CMS.cmsInfo.dtCustomer.Rows.Add(drCustomer);

                ServiceReference_CMS.CMS_Info retCms = new ServiceReference_CMS.CMS_Info();
                retCms = WcfService_CMS.cmsProxy.CMS_Login(WcfService_CMS.cmsInfo);
                WcfService_CMS.cmsProxy.Close();

                // When the service reports the customer as unusable, the flag is cleared in App,
                // written to the first CUSTOMER_MEMBER_SYSTEM row, and a modal notice is shown.
                if (retCms.customer_IsCanUsed == false)
                {
                    App.customerCanUsed = false;
                    bool Is_CustomerCanUsed = retCms.customer_IsCanUsed;
                    App.dbCmdHelper.mSystem_Master_Update(App.dsBranovanSys.Tables["CUSTOMER_MEMBER_SYSTEM"].Rows[0], 0,
                                                           null, null, Is_CustomerCanUsed, null, null, null);

                    new _20170630_notice_Block01() { ShowActivated = true, ShowInTaskbar = false }.ShowDialog();

                }
                else
                {
                    App.customerCanUsed = true;
                }
            }
            catch
            {
                // Any exception, whether from the network, the service or reading the row, leaves
                // the customer marked unusable.
                MessageBox.Show("인증서버에 접속할수 없습니다. 인터넷 연결 상태를 확인하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Error);
                App.customerCanUsed = false;
            }
        }
        #endregion

        #region UITree 이벤트 처리
        /// <summary>
        /// Exceptions from the login flow are shown in a message box instead of escaping the event
        /// handler.
        /// </summary>
        private void button_Login_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                mUser_Login_Process();
            }
            catch (Exception ero)
            {
                MessageBox.Show(ero.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void textbox_Login_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Marked handled so that the Enter press goes no further once the login has been
                // attempted.
                e.Handled = true;
                try
                {
                    mUser_Login_Process();
                }
                catch (Exception ero)
                {
                    MessageBox.Show(ero.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Switching mode updates the flag and refills the ID box with that mode's last ID,
        /// clearing the password.
        /// </summary>
        private void radioButton_Type_Admin_Checked(object sender, RoutedEventArgs e)
        {
            Is_S_Admin = true;
            mUser_Init_User_Account();
        }

        private void radioButton_Type_SubAdmin_Checked(object sender, RoutedEventArgs e)
        {
            Is_S_Admin = false;
            mUser_Init_User_Account();
        }
        #endregion

    }
}
