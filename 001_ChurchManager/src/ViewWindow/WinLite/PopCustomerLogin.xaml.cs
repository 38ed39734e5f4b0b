/*
 * Shows a login dialog that runs in either a local or a network mode. The mode is picked from
 * App.ThisVersion when the window is built, and buttons can switch it later. mChange_InputMode
 * stores the mode in loginMode and sets which controls are visible; mUser_Login_Go reads that same
 * field to choose a path. The local path checks the ID and a hashed password against the customer
 * master. The network path first rebuilds App's shared database helpers for a network server, then
 * checks the customer master or the manager table, depending on the admin radio button.
 * Certification through mf_ConnectInfo_Select rebuilds those helpers for an embedded server,
 * writes certification and customer data, and resets the layout. Each successful path sets shared
 * App login flags and closes the window.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Editors;
namespace ChurchManager.ViewWindow.WinLite
{
    /// <summary>
    /// PopCustomerLogin.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopCustomerLogin : Window
    {
        /// <summary>
        /// Written only by mChange_InputMode and read by mUser_Login_Go to pick the local or
        /// network branch; the ipnetwork value gets no layout of its own.
        /// </summary>
        private CmsLoginMode loginMode;
        public PopCustomerLogin()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, because mChange_InputMode sets the named
            // controls that InitializeComponent creates.
            mClassInitialize();
            // The auto-login box starts unchecked and hidden; mChange_InputMode shows it again
            // only in local mode, and only once a version is set or a member has joined.
            this.checkBoxAutoLogin.IsChecked = false;
            this.checkBoxAutoLogin.Visibility = System.Windows.Visibility.Hidden;
        }
        internal void mClassInitialize()
        {
            // Both Lite versions close the dialog at once; CMS1NTA and CMS1NTG start in network
            // mode, and every other version starts in local mode.
            switch (App.ThisVersion) 
            {
                case SystemVersion.Net_Lite:
                case SystemVersion.Net_Lite_Admin:
                    this.Close();
                    break;
                case SystemVersion.CMS1NTA:
                case SystemVersion.CMS1NTG:
                    mChange_InputMode(CmsLoginMode.network);
                    break;
                default:
                    mChange_InputMode(CmsLoginMode.local);
                    break;
            }
        }
        #region Control Event
        /// <summary>
        /// Any exception from the login path is shown in a message box instead of propagating. A
        /// false result means a message was already shown or the login was refused, so nothing more
        /// is done.
        /// </summary>
        private void button_Login_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (mUser_Login_Go() == false)
                {
                    return;
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void textbox_Login_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }
            // Only Enter gets this far; marking it handled stops the same key from also reaching
            // other handlers as a second login.
            e.Handled = true;
            try
            {
                if (mUser_Login_Go() == false)
                {
                    return;
                }               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void button_Re2Local_Click(object sender, RoutedEventArgs e)
        {
            mChange_InputMode(CmsLoginMode.local);            
        }
        private void button_Re2Network_Click(object sender, RoutedEventArgs e)
        {
            mChange_InputMode(CmsLoginMode.network);
        }
        /// <summary>
        /// 로그인 창 Layout 변경
        /// </summary>
        internal void mChange_InputMode(CmsLoginMode getLoginMode)
        {
            // Every mode-dependent control is first hidden and both radio buttons disabled, so
            // each case below only turns on its own controls. For example, going from local to
            // network leaves DbRestore hidden, because the reset hid it and the network case keeps
            // it Hidden.
            loginMode = getLoginMode;
            stack_R2Net.Visibility = System.Windows.Visibility.Hidden;
            button_Re2Local.Visibility = System.Windows.Visibility.Hidden;
            button_Re2Network.Visibility = System.Windows.Visibility.Hidden;
            button_Re2IpNetwork.Visibility = System.Windows.Visibility.Hidden;
            button_DbRestore.Visibility = System.Windows.Visibility.Hidden;

            radioButton_Type_Admin.IsEnabled = false;
            radioButton_Type_SubAdmin.IsEnabled = false;

            switch (loginMode)
            {
                case CmsLoginMode.local:
                    stack_R2Net.Visibility = System.Windows.Visibility.Hidden;
                    button_Re2IpNetwork.Visibility = System.Windows.Visibility.Visible;
                    button_Re2Network.Visibility = System.Windows.Visibility.Visible;
                    button_Re2Local.Visibility = System.Windows.Visibility.Hidden;
                    button_DbRestore.Visibility = System.Windows.Visibility.Visible;
                    button_Regist.Visibility = System.Windows.Visibility.Visible;
                    break;
                case CmsLoginMode.network:
                    stack_R2Net.Visibility = System.Windows.Visibility.Visible;
                    button_Re2IpNetwork.Visibility = System.Windows.Visibility.Visible;
                    button_Re2Local.Visibility = System.Windows.Visibility.Visible;
                    button_DbRestore.Visibility = System.Windows.Visibility.Hidden;
                    button_Regist.Visibility = System.Windows.Visibility.Visible;
                    break;

                // The ipnetwork case leaves every control from the reset above hidden.
                case CmsLoginMode.ipnetwork:
                    break;
            }
            // The two network versions override the layout chosen above. The connect ID is filled
            // from App.customerID and locked, and Admin is preselected; CMS1NTA hides SubAdmin,
            // while CMS1NTG enables and shows it.
            switch (App.ThisVersion)
            {
                case SystemVersion.CMS1NTA:
                    textEdit_Connect_Id.Text = App.customerID;
                    radioButton_Type_Admin.IsChecked = true;
                    radioButton_Type_SubAdmin.IsChecked = false;
                    radioButton_Type_Admin.IsEnabled = true;
                    radioButton_Type_SubAdmin.IsEnabled = false;
                    radioButton_Type_SubAdmin.Visibility = Visibility.Hidden;
                    stack_R2Net.Visibility = Visibility.Visible;
                    textEdit_Connect_Id.IsEnabled = false;
                    button_Connect_Id.IsEnabled = false;
                    break;
                case SystemVersion.CMS1NTG:
                    textEdit_Connect_Id.Text = App.customerID;
                    radioButton_Type_Admin.IsChecked = true;
                    radioButton_Type_SubAdmin.IsChecked = false;
                    radioButton_Type_Admin.IsEnabled = true;
                    radioButton_Type_SubAdmin.IsEnabled = true;
                    radioButton_Type_SubAdmin.Visibility = Visibility.Visible;
                    stack_R2Net.Visibility = Visibility.Visible;
                    textEdit_Connect_Id.IsEnabled = false;
                    button_Connect_Id.IsEnabled = false;
                    break;
            }
            // Once a version is set or a member has joined, the register and mode-switch buttons
            // are hidden. In local mode the ID box is also filled from App.customerID and the
            // auto-login box is shown. With version None and IsMemberJoin false, the buttons shown
            // by the mode switch stay as they are.
            if (App.ThisVersion != SystemVersion.None || App.IsMemberJoin == true)
            {
                if (loginMode == CmsLoginMode.local)
                {
                    textEdit_AdminId.Text = App.customerID;
                    stack_R2Net.Visibility = Visibility.Hidden;
                    checkBoxAutoLogin.Visibility = System.Windows.Visibility.Visible;
                }
                button_Regist.Visibility = Visibility.Hidden;
                button_Re2IpNetwork.Visibility = Visibility.Hidden;
                button_Re2Local.Visibility = Visibility.Hidden;
                button_Re2Network.Visibility = Visibility.Hidden;
            }
        }
        private void button_Re2IpNetwork_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The login window stays disabled while the settings dialog is modal; finally
                // re-enables it even if the dialog throws.
                this.IsEnabled = false;
                PopSystemConnectSetup SettingsPop = new PopSystemConnectSetup(EmOptionEditMode.useUsingMode, 0, true);

                SettingsPop.ShowDialog();
            }
            finally
            {
                this.IsEnabled = true; 
            }
        }
        private void button_Regist_Click(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = false;
            // Invoking an empty delegate synchronously makes the dispatcher run queued work of
            // Normal or higher priority before the modal dialog opens.
            this.Dispatcher.Invoke(new ThreadStart(() => { }), System.Windows.Threading.DispatcherPriority.Normal, null);

            try
            {
                PopCustomerRegister poppp = new PopCustomerRegister();
                poppp.ShowDialog();
            }
            finally
            {
                this.IsEnabled = true;
            }
            // A restart flag set by the registration dialog closes this login window as well.
            if (App.ThisReStart == true)
            {
                Close();
            }
            
        }    
        private void button_DbRestore_Click(object sender, RoutedEventArgs e)
        {
            PopDataRestore pop = new PopDataRestore();
            pop.ShowDialog();
        }
        private void button_Info_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://elsafen.example/bbs/board.php?bo_table=faq&wr_id=18");
        }
        private void button_Info_Click2(object sender, RoutedEventArgs e)
        {
            Process.Start("https://elsafen.example/bbs/board.php?bo_table=faq&wr_id=46");
        }
        private void input_Event_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter from an input field runs the same path as the login button, with null
            // arguments. Handled is left false so the key keeps routing.
            if (e.Key == Key.Return)
            {
                button_Login_Click(null, null);
            }
            e.Handled = false;
        }
        private void radioButton_Type_Admin_Checked(object sender, RoutedEventArgs e)
        {
            // A null sender returns early, so only a real radio event copies the ID and moves
            // focus.
            if (sender == null)
            {
                return;
            }
            // Admin login reuses the certified connect ID as the login ID, while SubAdmin clears
            // it so that a manager ID can be typed in.
            textEdit_AdminId.Text = textEdit_Connect_Id.Text.Trim();
            passwordBox_C_PASSWD.Focus();
        }
        private void radioButton_Type_SubAdmin_Checked(object sender, RoutedEventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            textEdit_AdminId.Text = "";
            passwordBox_C_PASSWD.Focus();
        }
        private void button_Connect_Id_Click(object sender, RoutedEventArgs e)
        {
            mf_ConnectInfo_Select();
        }
        #endregion
        /// <summary>
        /// 로그인 Process
        /// </summary>
        /// <returns></returns>
        private bool mUser_Login_Go()
        {
            // In local mode, mUser_Local_Login_Process returns null or empty on success and
            // message text otherwise. It runs once inside mUser_Local_Login_Check and again here,
            // and the window closes only when both calls succeed.
            if (loginMode == CmsLoginMode.local)
            {
                if (mUser_Local_Login_Check() == false)
                {
                    return false;
                }
                if (string.IsNullOrEmpty(mUser_Local_Login_Process()) == false)
                {
                    return false;
                }
                this.Close();
                return true;
            }

            //고객 ID 셋팅 체크.
            if (App.ThisVersion == SystemVersion.None)
            {
                MessageBox.Show("계정인증 후 로그인하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);                
                return false;
            }

            try
            {
                // The window is disabled for the duration of the login and re-enabled in finally,
                // whether the login succeeds, fails or throws.
                this.IsEnabled = false;
                this.Dispatcher.Invoke(new ThreadStart(() => { }), System.Windows.Threading.DispatcherPriority.Normal, null);

                bool returnValue = mf_Admin_Login_Process();
                if (returnValue == true)
                {
                    // On success the window closes, but control still falls through to the final
                    // return false; the click handlers do nothing more with either result.
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("로그인중 에러가 발생하였습니다.\n에러가 계속되면 1:1문의에 문의하여 주세요.\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            finally
            {
                this.IsEnabled = true;
            }
            return false;
        }
        /// <summary>
        /// 계정 인증
        /// </summary>
        private void mf_ConnectInfo_Select()
        {
            // Certification runs in this order: check the entered ID, ask the main frame whether
            // it is registered, switch App to embedded-server helpers, then write and check the
            // certification and network data. Any step that reports an error shows a message and
            // stops before later writes.
            try
            {
                this.IsEnabled = false;
                this.Dispatcher.Invoke(new ThreadStart(() => { }), System.Windows.Threading.DispatcherPriority.Normal, null);

                string connector_Id = textEdit_Connect_Id.Text.Trim();

                if (string.IsNullOrEmpty(connector_Id) == true)
                {
                    MessageBox.Show("접속계정을 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                // In the result table, key 0 holds whether the check call succeeded, key 1 whether
                // the ID is registered, and key 2 the error text shown when key 0 is false.
                System.Collections.Hashtable checkResult = CommUtility.fGetMainFrameWindow().mSystem_M8_IsRegistedID(connector_Id);

                if ((bool)checkResult[0] == false)
                {
                    MessageBox.Show((string)checkResult[2], "[에러]", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                if ((bool)checkResult[1] == false)
                {
                    MessageBox.Show("미가입된 아이디 입니다. 아이디를 확인하여 주세요.", "[확인]", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // The helpers are rebuilt in dependency order, since DbConnectorHelper takes the
                // server type and DbCmdHelper takes that connector. The update and check-up calls
                // below go through the new App.dbCmdHelper.
                App.ThisDataServerType = DataServerType.FbEmbed;
                App.dbConnectDataHelper = new DbConnectorHelper(App.ThisDataServerType);
                App.dbCmdHelper = new DbCmdHelper(App.dbConnectDataHelper);
                               
                App.customerID = connector_Id;
                // A fresh certification object is initialized and stored, then passed by ref to
                // the check-up call.
                Auth_LiteM8_Certification auth_LiteM8_Certification = new Auth_LiteM8_Certification();
                auth_LiteM8_Certification._mInit_Data();

                App.dbCmdHelper.auth_LiteM8_Certi_Update(auth_LiteM8_Certification);
                System.Collections.Hashtable CertificationSettingUp = App.Get_App_MainFrameWindow().mSystem_DB_User_M8_Certi_CheckUp(ref auth_LiteM8_Certification);
                // The as bool? cast yields null when the key is missing or is not a bool, so only
                // an explicit true counts as an error.
                if ((CertificationSettingUp["error"] as bool?) == true)
                {
                    MessageBox.Show(CertificationSettingUp["message"] + "\n다시 시도하여 주세요.", "에러", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                System.Collections.Hashtable NetworkCheckUp = App.Get_App_MainFrameWindow().mSystem_DB_NetworkConnectInfo_Select();
                if ((NetworkCheckUp["error"] as bool?) == true)
                {
                    MessageBox.Show(NetworkCheckUp["message"] + "\n다시 시도하여 주세요.", "에러", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Only after both check-ups pass are the customer master and user-check records
                // updated for the connect ID.
                App.dbCmdHelper.mCustomer_Master_Update(null, null, null, connector_Id, "", "", false, true, true);
                App.Get_App_MainFrameWindow().mSystem_DB_User_Check_Udate();

                // The layout is re-applied from App.ThisVersion after the certification writes;
                // IsMemberJoin is set next, and the window then closes.
                mClassInitialize();
                App.IsMemberJoin = true;
                MessageBox.Show("인증에 성공하였습니다.\n 로그인하여 주세요.\n", "", MessageBoxButton.OK, MessageBoxImage.Information);
                this.Close();
            }
            catch (Exception ex)
            {
                // Any exception during certification is reported as a failed certification, and
                // finally re-enables the window.
                MessageBox.Show("계정인증에 실패하였습니다.\n접속계정을 확인하여 주세요.\n\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            finally
            {
                this.IsEnabled = true;
            }            
        }
        /// <summary>
        /// 관리자 로그인 process
        /// </summary>
        private bool mf_Admin_Login_Process()
        {
            // Single quotes are stripped before the empty check, so an ID made only of quotes
            // counts as empty.
            if (string.IsNullOrEmpty(textEdit_AdminId.Text.Replace("'", "")) == true)
            {
                MessageBox.Show("아이디를 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }
            if (string.IsNullOrEmpty(passwordBox_C_PASSWD.Password) == true)
            {
                MessageBox.Show("비밀번호를 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }

            // If neither radio button is checked, isAdmin stays false and the manager path runs.
            bool isAdmin = false;
            if (radioButton_Type_SubAdmin.IsChecked == true)
            {
                isAdmin = false;
            }
            if (radioButton_Type_Admin.IsChecked == true)
            {
                isAdmin = true;
            }

            // The shared App helpers are switched to the network server type before any query.
            // Code elsewhere that uses App.dbCmdHelper sees this change afterwards.
            App.ThisDataServerType = DataServerType.FbNetwork;
            App.dbConnectDataHelper = new DbConnectorHelper(App.ThisDataServerType);
            App.dbCmdHelper = new DbCmdHelper(App.dbConnectDataHelper);

            bool returnValue = false;
            // Quotes are removed from the trimmed ID before it is used in any query.
            string conn_id = textEdit_AdminId.Text.Trim().Replace("'", "");
            string setPwd = passwordBox_C_PASSWD.Password;

            // The stored password encoding decides the hash: MD5 uses fConvertMD5, and every other
            // value uses fConvertSHA_5. Only the admin path uses this hash.
            EmTextEncodingType emPwdType = App.dbCmdHelper.mCustomer_PWD_TextIncodingType();

            string conn_pwd;
            if (emPwdType == EmTextEncodingType.MD5)
            {
                conn_pwd = CommUtility.fConvertMD5(setPwd);
            }
            else
            {
                conn_pwd = CommUtility.fConvertSHA_5(setPwd);
            }

            CommUtility.fGet_LocalIP();
                     
            // The admin path checks that the ID exists, then checks the ID together with the hash.
            // On success it records the auto-login choice and sets App.IsMemberLogin_S_Admin to
            // true.
            if (isAdmin == true)//관리자 로그인 처리
            {
                bool getResult = false;
                getResult = App.dbCmdHelper.mCustomer_Master_CheckID(conn_id);
                if (getResult == false)
                {
                    MessageBox.Show("등록된 ID가 아닙니다.\nID를 확인하시고 다시 시도하여주세요");
                    return false;
                }
                bool getResultPwd = App.dbCmdHelper.mCustomer_Master_CheckID_PWD(conn_id, conn_pwd);
                if(getResultPwd == false)
                {
                    App.IsMemberLogin = false;
                    MessageBox.Show("패스워드가 다릅니다. 패스워드를 확인하시고 다시 시도하여주세요");
                    return false;
                }
                else
                {
                    // The auto-login choice is saved both through mCustomer_AutoLogin and in
                    // App.IsMemberAutoLogin, so the two values match.
                    if (checkBoxAutoLogin != null && checkBoxAutoLogin.IsChecked == true)
                    {
                        App.dbCmdHelper.mCustomer_AutoLogin(true);
                        App.IsMemberAutoLogin = true;
                    }
                    else
                    {
                        App.dbCmdHelper.mCustomer_AutoLogin(false);
                        App.IsMemberAutoLogin = false;
                    }

                    App.IsMemberLogin = true;
                    App.IsMemberLogin_S_Admin = true;
                    App.MemberLogin_ID = conn_id;
                    returnValue = true;
                }
            }
            else//일반 관리자 로그인 처리
            {
                // The manager helper is built on the connection helper that was just switched to
                // the network type.
                ChurchManager.Library.DbCmdHelper_Manager manager = new Library.DbCmdHelper_Manager( App.dbCmdHelper.DbConDataHelper);
                bool checkIdResult = false;
                checkIdResult = manager.fManager_IsID_Select(conn_id);
                if (checkIdResult == false)
                {
                    MessageBox.Show("아이디가 맞지 않습니다.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    this.textEdit_AdminId.Focus();
                    returnValue =  false;
                    return returnValue;
                }
                bool checkPwdResult = false;
                // The manager password is hashed with fConvertSHA_5 whatever emPwdType is; a
                // manager login sets App.IsMemberLogin_S_Admin to false.
                string encrePwd = CommUtility.fConvertSHA_5(passwordBox_C_PASSWD.Password);
                checkPwdResult = manager.fManager_IsPwd_Select(conn_id, encrePwd);
                if (checkPwdResult == false)
                {
                    MessageBox.Show("패스워드가 맞지 않습니다.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    this.passwordBox_C_PASSWD.Focus();
                    returnValue = false;
                    return returnValue;
                }
                App.IsMemberLogin = true;
                App.IsMemberLogin_S_Admin = false;
                App.MemberLogin_ID = conn_id;
                returnValue = true;
            }
                


            return returnValue;
        }

		/// <summary>
		/// An input passes when the ID is non-empty after quote removal, the raw ID text is at
		/// least 4 characters, and the password is non-empty and at least 4 characters. For
		/// example, the ID ab'c passes, because its raw length is 4.
		/// </summary>
		private bool mUser_Local_Login_Check()
        {
            if (String.IsNullOrEmpty(textEdit_AdminId.Text.Replace("'", "")) == true)
            {
                MessageBox.Show("이메일 주소를 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }
            if (textEdit_AdminId.Text.Length < 4)
            {
                MessageBox.Show("이메일 주소를 4글자이상 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }

            if (String.IsNullOrEmpty(passwordBox_C_PASSWD.Password) == true)
            {
                MessageBox.Show("패스워드를 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }

            if (passwordBox_C_PASSWD.Password.Length < 4)
            {
                MessageBox.Show("패스워드는 4글자 이상 입력하셔야 합니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }

            // Runs the local login here: a null or empty result means success, and any other text
            // is shown as the refusal message.
            string returnValue = mUser_Local_Login_Process();
            if (string.IsNullOrEmpty(returnValue) == true)
            {
                return true;
            }
            MessageBox.Show(returnValue, "", MessageBoxButton.OK, MessageBoxImage.Information);
            return false;
        }
        /// <summary>
        /// Returns null on success, or message text for a wrong ID or a wrong password; it shows no
        /// message itself.
        /// </summary>
        private string mUser_Local_Login_Process()
        {
            
            string conn_id = textEdit_AdminId.Text.Trim().Replace("'","");
            string setPwd = passwordBox_C_PASSWD.Password;
            CommUtility.fGet_LocalIP();
            bool getResult = false;
            
            getResult = App.dbCmdHelper.mCustomer_Master_CheckID(conn_id);

            // The password is checked only after the ID is found in the customer master; an
            // unknown ID returns the ID message without hashing anything.
            if (getResult == true) //회원존재
            {
                EmTextEncodingType getType = App.dbCmdHelper.mCustomer_PWD_TextIncodingType();
                string conn_pwd;
                if (getType == EmTextEncodingType.MD5)
                {
                    conn_pwd = CommUtility.fConvertMD5(setPwd);
                }
                else
                {
                    conn_pwd = CommUtility.fConvertSHA_5(setPwd);
                }
                bool getResult2 = false;
                getResult2 = App.dbCmdHelper.mCustomer_Master_CheckID_PWD(conn_id, conn_pwd);
                if (getResult2 == true)
                {
                    // After a match under any encoding other than SHA5_Add, the stored password is
                    // rewritten as the fConvertSHA_5 hash of the password just entered.
                    if (getType != EmTextEncodingType.SHA5_Add)
                    {
                        App.dbCmdHelper.mCustomer_Master_PWD_Update(CommUtility.fConvertSHA_5(setPwd));
                    }
                    App.IsMemberLogin = true;
                    // The auto-login choice is saved to the database and to App.IsMemberAutoLogin
                    // only after the password matches.
                    if (checkBoxAutoLogin != null && checkBoxAutoLogin.IsChecked == true)
                    {
                        App.dbCmdHelper.mCustomer_AutoLogin(true);
                        App.IsMemberAutoLogin = true;

                    }
                    else
                    {
                        App.dbCmdHelper.mCustomer_AutoLogin(false);
                        App.IsMemberAutoLogin = false;
                    }
                }
                else
                {
                    // A wrong password also clears App.IsMemberLogin before the message is
                    // returned.
                    App.IsMemberLogin = false;
                    return "패스워드가 다릅니다. 패스워드를 확인하시고 다시 시도하여주세요";
                    
                }
            }
            else//회원존재X
            {
                return "ID가 다릅니다. ID를 확인하시고 다시 시도하여주세요";
            }

            return null;
            
        }
    }
}
