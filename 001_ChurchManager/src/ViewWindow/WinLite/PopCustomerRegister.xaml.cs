/*
 * Registration window for a new user: the register button cleans and validates the form, then
 * mUser_Regist_Insert asks the server through a WCF client whether the program ID is free, sends
 * the collected fields in mUser_Regist_Customer, and on success writes them into the local
 * customer row and the App static state. Both service methods share wcf_cms_M8, creating it on
 * first use, calling mInit_Proxy, opening the channel only if it is not already open, and calling
 * mClose_Proxy in a finally block. On a successful registration the window sets restart flags on
 * App and closes itself.
 */
using System;
using System.Collections;
using System.IO.IsolatedStorage;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using ChurchWebServiceOldLibary;
using ChurchManager.ViewWindow.WinLite;

using ChurchManager.ViewWindow.WinLite;
using System.Net.NetworkInformation;

using System.Management;
using ChurchManager.ViewWindow.WinLite;
using System.Security.Principal;
using ChurchManager.Library;
using System.Text.RegularExpressions;


namespace ChurchManager.ViewWindow.WinLite
{
    /// <summary>
    /// PopCustomerRegister.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PopCustomerRegister : Window
    {
        /// <summary>
        /// Created lazily by whichever service method runs first and reused afterwards. Each call
        /// still runs mInit_Proxy before use and mClose_Proxy when it ends.
        /// </summary>
        public WcfService_CMS_M8 wcf_cms_M8;

        public PopCustomerRegister()
        {
            InitializeComponent();
        }
        
        #region 서비스통신 : 확인 : private bool mUser_IsRegistedID()
        /// <summary>
        /// Returns true only when the server call completes and reports the ID as not yet
        /// registered. A blank ID or one shorter than 5 characters is rejected before any network
        /// call. Every false result has already shown a message box.
        /// </summary>
        private bool mUser_IsRegistedID()
        {
            if (string.IsNullOrWhiteSpace(textbox_C_ID.Text) || textbox_C_ID.Text.Length < 5)
            {
                MessageBox.Show("프로그램 ID를 입력하여 주세요, \n또한 프로그램 ID는 5글자 이상 입력하여 주세요.");
                return false;
            }

            try
            {
                if (wcf_cms_M8 == null)
                {
                    wcf_cms_M8 = new WcfService_CMS_M8();
                }

                wcf_cms_M8.mInit_Proxy();

                // WCF communication objects throw when Open is called on a channel that is already
                // open, so Open runs only from any other state.
                if (wcf_cms_M8._proxy.State != CommunicationState.Opened)
                {
                    wcf_cms_M8._proxy.Open();
                }


                // Both objects come from the proxy's factory method. process_Info is replaced by
                // the service's return value a few lines below.
                ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_RegistedID process_Info = wcf_cms_M8._proxy.NewClass_CMS_Auth_RegistedID();
                ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_RegistedID arg_Info = wcf_cms_M8._proxy.NewClass_CMS_Auth_RegistedID();

                // Trimmed and stripped of apostrophes, which is the same form later sent as
                // C_EMAIL by mUser_Regist_Insert.
                arg_Info._Auth_Id = textbox_C_ID.Text.Trim().Replace("'","");
                process_Info = wcf_cms_M8._proxy.CMS_Auth_RegistedID(arg_Info);

                // A null reply is reported as a connection problem rather than as a taken ID.
                if (process_Info == null)
                {
                    MessageBox.Show("사용자설정 처리에 실패하였습니다. 인터넷접속 상태를 확인 하신후 다시 시도하여 주세요");
                    return false;
                }

                // Rejects when the server did not complete the request or reports the ID as
                // already registered. Both cases show the same message.
                if (!process_Info.process_Result._ResultComplate || process_Info._Auth_Is_RegistedID == true)
                {
                    MessageBox.Show("사용하실수 없는 프로그램(ID) 입니다. 다른 프로그램(ID)를 입력하여 주세요\n또한 프로그램 ID는 5글자 이상 입력하여 주세요.");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // After the message, control falls through to the final return false.
                MessageBox.Show("사용자 설정에 실패하였습니다.\n통신상태를 확인하신후 다시 시도하여 주세요., \n\n" + ex.Message);
                textbox_C_ID.Focus();
            }
            finally
            {
                // Runs on every exit path, including the early returns inside the try.
                wcf_cms_M8.mClose_Proxy();
            }
            return false;
        }

        #endregion

        #region 서비스 통신 : 서버에 사용자 정보입력 : private bool mUser_Regist_Customer(Hashtable arg_cms_reg)
        /// <summary>
        /// Copies the registration fields into the service's _Auth_Info_Table, calls
        /// CMS_Auth_Regist, and returns true only when the reply's process_Result._ResultComplate
        /// is set. Any exception or incomplete result shows a message, focuses the ID box and
        /// returns false.
        /// </summary>
        private bool mUser_Regist_Customer(Hashtable arg_cms_reg)
        {
            try
            {

                if (wcf_cms_M8 == null)
                {
                    wcf_cms_M8 = new WcfService_CMS_M8();
                }

                wcf_cms_M8.mInit_Proxy();


                if (wcf_cms_M8._proxy.State != CommunicationState.Opened)
                {
                    wcf_cms_M8._proxy.Open();
                }

                ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Regist process_Info = wcf_cms_M8._proxy.NewClass_CMS_Auth_Regist();
                ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Regist arg_Info = wcf_cms_M8._proxy.NewClass_CMS_Auth_Regist();

                // Keys match those built in mUser_Regist_Insert. A key missing from a Hashtable
                // would read as null, and DBNull entries such as C_STREET are passed through
                // unchanged.
                arg_Info._Auth_Info_Table["C_EMAIL"] = arg_cms_reg["C_EMAIL"];
                arg_Info._Auth_Info_Table["C_NAME"] = arg_cms_reg["C_NAME"];
                arg_Info._Auth_Info_Table["C_ADDRESS"] = arg_cms_reg["C_ADDRESS"];
                arg_Info._Auth_Info_Table["C_STREET"] = arg_cms_reg["C_STREET"];
                arg_Info._Auth_Info_Table["C_MANAGER"] = arg_cms_reg["C_MANAGER"];
                arg_Info._Auth_Info_Table["C_DUTY"] = arg_cms_reg["C_DUTY"];
                arg_Info._Auth_Info_Table["C_TEL_NO"] = arg_cms_reg["C_TEL_NO"];
                arg_Info._Auth_Info_Table["C_TO_EMAIL"] = arg_cms_reg["C_TO_EMAIL"];
                // The password field is sent as an empty string. The hashed value in
                // arg_cms_reg["C_PASSWD"] is only written locally by mUser_Regist_Insert.
                arg_Info._Auth_Info_Table["C_PASSWD"] = "";
                arg_Info._Auth_Info_Table["C_IP"] = arg_cms_reg["C_IP"];
                arg_Info._Auth_Info_Table["C_INFO_VERSION"] = arg_cms_reg["C_INFO_VERSION"];
                arg_Info._Auth_Info_Table["C_INFO_VERSION_NUM"] = arg_cms_reg["C_INFO_VERSION_NUM"];
                arg_Info._Auth_Info_Table["C_VERSION_CODE"] = arg_cms_reg["C_VERSION_CODE"];


                process_Info = wcf_cms_M8._proxy.CMS_Auth_Regist(arg_Info);

                // The returned UID is stored before the success check, so a nonblank UID is kept
                // in App.ThisVersionUid even when the result is reported incomplete.
                if (!string.IsNullOrWhiteSpace(process_Info._Auth_Regist_UID))
                {
                    App.ThisVersionUid = process_Info._Auth_Regist_UID;
                }
                if (process_Info == null || !process_Info.process_Result._ResultComplate)
                {
                    MessageBox.Show("사용자 설정에 실패하였습니다.\n통신상태를 확인하신후 다시 시도하여 주세요\n\n" + process_Info.process_Result._ResultMessage);
                    textbox_C_ID.Focus();
                    return false;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("사용자 설정에 실패하였습니다.\n통신상태를 확인하신후 다시 시도하여 주세요., \n\n" + ex.Message);
                textbox_C_ID.Focus();
                return false;
            }
            finally
            {
                // Closes the proxy whether the call succeeded, failed, or threw.
                wcf_cms_M8.mClose_Proxy();

            }

            return true;
        }
        #endregion


        #region 클라이언트 정보 입력 : private bool mUser_Regist_Insert()
        /// <summary>
        /// Runs the whole registration: the availability check first, then the server registration,
        /// then the local database update and the App state changes. It stops at the first failure.
        /// Messages come from the callee or from the catch below.
        /// </summary>
        private bool mUser_Regist_Insert()
        {
            // If the ID is rejected, focus moves to the email box, not the ID box.
            if (!mUser_IsRegistedID())
            {
                textbox_C_EMAIL.Focus();
                return false;
            }

            try
            {
                Hashtable arg_cms_reg = new Hashtable();

                // Every key is added with DBNull first. The assignments below then use the
                // indexer, which overwrites existing keys, whereas a second Add with the same key
                // would throw.
                arg_cms_reg.Add("C_EMAIL", DBNull.Value);
                arg_cms_reg.Add("C_NAME", DBNull.Value);
                arg_cms_reg.Add("C_ADDRESS", DBNull.Value);
                arg_cms_reg.Add("C_STREET", DBNull.Value);
                arg_cms_reg.Add("C_MANAGER", DBNull.Value);
                arg_cms_reg.Add("C_DUTY", DBNull.Value);
                arg_cms_reg.Add("C_TEL_NO", DBNull.Value);
                arg_cms_reg.Add("C_TO_EMAIL", DBNull.Value);
                arg_cms_reg.Add("C_PASSWD", DBNull.Value);
                arg_cms_reg.Add("C_IP", DBNull.Value);
                arg_cms_reg.Add("C_INFO_VERSION", DBNull.Value);
                arg_cms_reg.Add("C_INFO_VERSION_NUM", DBNull.Value);
                arg_cms_reg.Add("C_VERSION_CODE", DBNull.Value);


                // The password is converted by CommUtility.fConvertSHA_5. Only this converted
                // value is kept in the table and written to the local row.
                string enc_passwd = CommUtility.fConvertSHA_5(passwordBox_C_PASSWD.Password);
                string pcIP = CommUtility.fGet_LocalIP();


                // C_EMAIL carries the program ID from textbox_C_ID, while the address typed in the
                // email box goes into C_TO_EMAIL.
                arg_cms_reg["C_EMAIL"] = textbox_C_ID.Text.Trim().Replace("'", "");
                arg_cms_reg["C_NAME"] = textbox_C_NAME.Text.Trim().Replace("'", "");
                arg_cms_reg["C_ADDRESS"] = textbox_C_Address.Text.Trim().Replace("'", "");
                // C_STREET stays DBNull, and C_DUTY is an empty string. Both ToString calls in the
                // update below therefore give an empty string.
                arg_cms_reg["C_STREET"] = DBNull.Value;
                arg_cms_reg["C_MANAGER"] = textbox_C_MANAGER.Text.Trim().Replace("'", "");
                arg_cms_reg["C_DUTY"] = "";
                arg_cms_reg["C_TEL_NO"] = textbox_C_TEL_NO.Text.Trim().Replace("'", "");
                arg_cms_reg["C_TO_EMAIL"] = textbox_C_EMAIL.Text.Trim().Replace("'", "");
                arg_cms_reg["C_PASSWD"] = enc_passwd;
                arg_cms_reg["C_IP"] = pcIP;
                arg_cms_reg["C_INFO_VERSION"] = App.ThisVersionCode.ToString().Trim();
                arg_cms_reg["C_INFO_VERSION_NUM"] = App.ThisVersionNo.ToString().Trim();
                arg_cms_reg["C_VERSION_CODE"] = SystemVersion.Lite.ToString();


                bool rtn_Reuslt = false;
                rtn_Reuslt = mUser_Regist_Customer(arg_cms_reg);

                if (!rtn_Reuslt)
                {
                    return false;
                }

                // Writes into the first row of the CUSTOMER_MEMBER table, so that table must exist
                // and have at least one row. Otherwise the exception is caught below and false is
                // returned after the server registration has already succeeded.
                App.dbCmdHelper.mCustomer_Master_Update(App.dsBranovanSys.Tables["CUSTOMER_MEMBER"].Rows[0],
                    arg_cms_reg["C_NAME"].ToString(),
                    arg_cms_reg["C_MANAGER"].ToString(),
                    arg_cms_reg["C_ADDRESS"].ToString(),
                    arg_cms_reg["C_DUTY"].ToString(),
                    arg_cms_reg["C_TEL_NO"].ToString(),
                    arg_cms_reg["C_EMAIL"].ToString(),
                    arg_cms_reg["C_PASSWD"].ToString(),
                    "",
                    true,
                    arg_cms_reg["C_TO_EMAIL"].ToString()
                );

                // The user is marked as joined but not logged in, so the next step requires a
                // login with the new ID.
                App.IsMemberJoin = true;
                App.IsMemberLogin = false;

                // The ID and church name in App are overwritten only when the new values are
                // nonblank.
                if (!string.IsNullOrWhiteSpace(arg_cms_reg["C_EMAIL"].ToString()))
                {
                    App.customerID = arg_cms_reg["C_EMAIL"].ToString();
                }

                if (!string.IsNullOrWhiteSpace(arg_cms_reg["C_NAME"].ToString()))
                {
                    App.customerChurch = arg_cms_reg["C_NAME"].ToString();
                }


                App.IsMemberJoin = true;

                // Registration always switches the app to the Lite version and turns automatic
                // login off, both in the database helper and in the App flag.
                App.ThisVersion = SystemVersion.Lite;
                App.dbCmdHelper.mCustomer_AutoLogin(false);
                App.IsMemberAutoLogin = false;
            }
            catch (Exception ex)
            {
                // Any failure in the local update or in building the table ends here and returns
                // false.
                MessageBox.Show(ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }


            return true;
        }
        #endregion

        #region 기본 이벤트
        
        //1. 등록 버튼
        private void button_Regist_Click(object sender, RoutedEventArgs e)
        {
            // The button stays disabled for the whole handler to block repeated submits. The
            // finally block re-enables it on every path, including validation returns and the
            // success path after Close.
            button_Regist.IsEnabled = false;
             
            try
            {

                // The cleaned values are written back into the boxes, so the checks below and
                // mUser_Regist_Insert read the stripped text.
                textbox_C_ID.Text = textbox_C_ID.Text.Replace("'", "").Trim();
                textbox_C_NAME.Text = textbox_C_NAME.Text.Replace("'", "").Trim();

                textbox_C_Address.Text = textbox_C_Address.Text.Replace("'", "").Trim();
                textbox_C_MANAGER.Text = textbox_C_MANAGER.Text.Replace("'", "").Trim();

                textbox_C_TEL_NO.Text = textbox_C_TEL_NO.Text.Replace("'", "").Trim();
                textbox_C_EMAIL.Text = textbox_C_EMAIL.Text.Replace("'", "").Trim();

                // Checks run in a fixed order. The first failure shows a message, focuses the
                // offending field and returns.
                if (string.IsNullOrWhiteSpace(textbox_C_ID.Text.Replace("'", "")))
                {
                    MessageBox.Show("프로그램(ID)을 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textbox_C_ID.Focus();
                    return;
                }
                // The ID must be 4 to 20 characters long: "abcd" passes, while a 21-character ID
                // is rejected.
                if (textbox_C_ID.Text.Length < 4)
                {
                    MessageBox.Show("프로그램(ID) 를 4글자이상 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    textbox_C_ID.Focus();
                    return;
                }
                if (textbox_C_ID.Text.Length > 20)
                {
                    MessageBox.Show("프로그램(ID) 를 20글자 미만으로 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    textbox_C_ID.Focus();
                    return;
                }
                if (string.IsNullOrWhiteSpace(textbox_C_NAME.Text.Replace("'", "")))
                {
                    MessageBox.Show("교회이름을 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textbox_C_NAME.Focus();
                    return;
                }
                if (string.IsNullOrWhiteSpace(textbox_C_Address.Text.Replace("'", "")))
                {
                    MessageBox.Show("교회주소를 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textbox_C_Address.Focus();
                    return;
                }
                if (string.IsNullOrWhiteSpace(textbox_C_MANAGER.Text.Replace("'", "")))
                {
                    MessageBox.Show("담당자명을 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textbox_C_MANAGER.Focus();
                    return;
                }
                // Hyphens are ignored for the blank test, so an entry of "---" counts as empty.
                if (string.IsNullOrWhiteSpace(textbox_C_TEL_NO.Text.Replace("'", "").Replace("-","")))
                {
                    MessageBox.Show("전화번화를 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textbox_C_TEL_NO.Focus();
                    return;
                }
                if (textbox_C_Address.Text.Length < 4)
                {
                    MessageBox.Show("교회 주소를 4글자 이상 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textbox_C_Address.Focus();
                    return;
                }

                // This allows 3 to 40 characters, and the next check raises the minimum to 4. A
                // 3-character address passes this test and stops at the next one.
                if (textbox_C_EMAIL.Text.Length < 3 || textbox_C_EMAIL.Text.Length > 40)
                {
                    MessageBox.Show("이메일(ID) 주소를 (3글자 이상 40글자 미만)으로 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textbox_C_EMAIL.Focus();
                    return;
                }
                if (textbox_C_EMAIL.Text.Length < 4)
                {
                    MessageBox.Show("이메일 주소를 4글자이상 입력하여 주세요", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    textbox_C_EMAIL.Focus();
                    return;
                }

                // The format is checked by CommRegularEx.CheckRegularEx_Email only after the
                // length checks have passed.
                if (!CommRegularEx.CheckRegularEx_Email(textbox_C_EMAIL.Text))
                {
                    MessageBox.Show("올바른 이메일이 아닙니다. 다시 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    textbox_C_EMAIL.Focus();
                    return;
                }
                if (string.IsNullOrWhiteSpace(passwordBox_C_PASSWD.Password))
                {
                    MessageBox.Show("비밀번호를 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    passwordBox_C_PASSWD.Focus();
                    return;
                }
                if (passwordBox_C_PASSWD.Password.Length < 6)
                {
                    MessageBox.Show("비밀번호를 6글자 이상 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    passwordBox_C_PASSWD.Focus();
                    return;
                }
                if (string.IsNullOrWhiteSpace(passwordBox_NEWRE_PASSWD.Password))
                {
                    MessageBox.Show("비밀번호 확인을 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    passwordBox_NEWRE_PASSWD.Focus();
                    return;
                }
                // The two password boxes must match exactly. On a mismatch, focus returns to the
                // first box.
                if (passwordBox_NEWRE_PASSWD.Password != passwordBox_C_PASSWD.Password)
                {
                    MessageBox.Show("비밀번호와 비밀번호 확인이 같지 않습니다.\n비밀번호를 확인하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    passwordBox_C_PASSWD.Focus();
                    return;
                }

                // All validation has passed at this point. Server and local registration happen
                // inside this call.
                bool isRegistOk = mUser_Regist_Insert();

                if (isRegistOk == true)
                {
                    MessageBox.Show("교회관리 시스템 사용자 등록이 완료되었습니다.\n가입한 아이디로 로그인 하여 주세요.", "가입완료", MessageBoxButton.OK, MessageBoxImage.Information);

                    // Restart flags on App are set only on success, just before the window closes.
                    App.ThisDeEnd = false;
                    App.ThisReStart = true;
                    this.Close();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                button_Regist.IsEnabled = true;
            }
        }

        /// <summary>
        /// Opens the data-restore window modally. This window waits until it closes.
        /// </summary>
        private void button_DbRestore_Click(object sender, RoutedEventArgs e)
        {
            PopDataRestore vWindow = new PopDataRestore();
            vWindow.ShowDialog();
        }
        #endregion


        /// <summary>
        /// On every key release, the text is rewritten trimmed and without apostrophes.
        /// </summary>
        private void textbox_C_ID_KeyUp(object sender, KeyEventArgs e)
        {
               bool results = true;
               textbox_C_ID.Text = textbox_C_ID.Text.ToString().Trim().Replace("'", "");

               // The regex result only decides whether e.Handled is set to false. The text itself
               // is not changed by it.
               results = Regex.IsMatch(textbox_C_ID.Text, @"^[a-zA-Z0-9,:;<>!@#$%^&*()_+-=]", RegexOptions.IgnoreCase);
                if (results == false)
                {
                    e.Handled = false;
                }
        }

        /// <summary>
        /// Applies the same key-release cleanup and regex test as the ID box, here to the email
        /// box.
        /// </summary>
        private void textbox_C_EMAIL_KeyUp(object sender, KeyEventArgs e)
        {
            bool results = true;
                textbox_C_EMAIL.Text = textbox_C_EMAIL.Text.ToString().Trim().Replace("'", "");

                results = Regex.IsMatch(textbox_C_EMAIL.Text, @"^[a-zA-Z0-9,:;<>!@#$%^&*()_+-=]", RegexOptions.IgnoreCase);
                if (results == false)
                {
                    e.Handled = false;
                }
        }

        private void button_network_setup_Click(object sender, RoutedEventArgs e)
        {

           

        }

        /// <summary>
        /// Disables this window while the connection setup dialog is shown modally. The finally
        /// block re-enables it even if the dialog throws.
        /// </summary>
        private void button_network_Connect_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {

                this.IsEnabled = false;
                // The edit mode, 0 and true are passed through unchanged to PopSystemConnectSetup.
                PopSystemConnectSetup vWindow = new PopSystemConnectSetup(EmOptionEditMode.useUsingMode, 0, true);
                vWindow.ShowDialog();

            }
            finally {

                this.IsEnabled = true;
            }

            // Shown only after the dialog has closed normally. If the dialog throws, the exception
            // propagates before this line.
            MessageBox.Show("이후 처리.........");

        }

    }
}
