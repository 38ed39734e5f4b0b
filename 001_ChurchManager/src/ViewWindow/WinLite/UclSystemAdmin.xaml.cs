/*
 * Lets the signed-in customer view and change account settings, the linked church homepage login
 * and the church's registration details, keeping each in the local store through App.dbCmdHelper.
 * m_Initialize_Control loads every section: the account part reads App.customerID, the auto-login
 * flag and the stored site login, and the church part reads business and manager details plus a
 * stored registration image. Saving the homepage login or the church details writes locally first,
 * then opens a WcfService_CMS_M8 proxy to push the same values to the remote CMS service and
 * closes it in a finally block. Buttons disable the whole control while they work and re-enable it
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Threading;
using System.Windows.Threading;
using ChurchManager.Library;
using ChurchWebServiceOldLibary;
using ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8;

namespace ChurchManager.ViewWindow.WinLite
{
    /// <summary>
    /// UclSystemAdmin.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UclSystemAdmin : UserControl
    {
        /// <summary>
        /// Church business details from the last m_Init_Church load, replaced with a new instance
        /// on every reload.
        /// </summary>
        private App_Member_CropInfo cropInfo;
        /// <summary>
        /// Manager details from the last m_Init_Church load, replaced together with cropInfo.
        /// </summary>
        private App_Member_ManagerInfo managerInfo;

        #region | 계정 |

        /// <summary>
        /// Clears every account field before refilling them from App state and the store, so values
        /// from an earlier load never survive a failed read.
        /// </summary>
        private void m_Init_Admin()
        {
            textBlock_C_ID.Text = "";
            passwordBox_NEW_PASSWD.Password = "";
            passwordBox_NEWRE_PASSWD.Password = "";
            checkBoxAutoLogin.IsChecked = false;

            textEdit_BRANOVAN_Site_ID.Text = "";
            passwordBox_BRANOVAN_Site_Pass.Password = "";

            mUser_CustomerInfo_Select();
        }

        /// <summary>
        /// Shows the customer ID and the current auto-login flag, and always empties both
        /// new-password boxes so a saved password is never displayed again.
        /// </summary>
        private void mUser_CustomerInfo_Select()
        {
            // 고객아이디
            textBlock_C_ID.Text = App.customerID;
            passwordBox_NEW_PASSWD.Password = "";
            passwordBox_NEWRE_PASSWD.Password = "";
            checkBoxAutoLogin.IsChecked = App.IsMemberAutoLogin;

            mUser_CustomerInfo_Site_Select();
        }
        /// <summary>
        /// Reads the stored homepage login into the fields. When a site ID exists, the link button
        /// is disabled and relabelled and both fields are locked, so a linked site can't be edited
        /// from here.
        /// </summary>
        private void mUser_CustomerInfo_Site_Select()
        {
            App_Member_SiteInfo si = new App_Member_SiteInfo();
            App.dbCmdHelper.mCustomer_SiteInfo_Select(si);

            textEdit_BRANOVAN_Site_ID.Text = si.c_site_id;
            passwordBox_BRANOVAN_Site_Pass.Password = si.c_site_pass;
            if (!String.IsNullOrWhiteSpace(si.c_site_id))
            {
                button_HomepageMody.IsEnabled = false; 
                button_HomepageMody.Content = "연결완료";
                textEdit_BRANOVAN_Site_ID.IsReadOnly = true;
                passwordBox_BRANOVAN_Site_Pass.IsEnabled = false;
            }
        }

        /// <summary>
        /// Returns the text the caller should show: a validation message, a success message, or an
        /// empty string when an exception was already reported in its own box. An empty or
        /// whitespace-only new password leaves the password unchanged; only the auto-login flag is
        /// saved.
        /// </summary>
        private string mUser_CustomerInfo_Update()
        {
            // 고객아이디
            string str_mUser = App.customerID.Trim();
            // Without a customer ID there is no account to update, so nothing is written.
            if (String.IsNullOrWhiteSpace(str_mUser))
            {
                textBlock_C_ID.Focus();
                return "잘못된 접근입니다. 프로그램(ID)가 없습니다.\n프로그램을 재실행후 시도하여 주세요.";
            }

            #region 신규 비밀번호 확인
            string passWd = null;

            // A new password must be at least six characters: "abc12" (5) is rejected and focused,
            // while "abc123" is converted by CommUtility.fConvertSHA_5 and stored.
            if (!String.IsNullOrWhiteSpace(passwordBox_NEW_PASSWD.Password))
            {
                if (!string.IsNullOrWhiteSpace(passwordBox_NEW_PASSWD.Password) && passwordBox_NEW_PASSWD.Password.Length > 5)
                {
                    passWd = CommUtility.fConvertSHA_5(passwordBox_NEW_PASSWD.Password);
                }
                else
                {
                    passwordBox_NEW_PASSWD.Focus();
                    return "신규 비밀번호를 확인하여 주세요.\n 비밀번호는 6글자 이상 입력하여 주세요.";
                }
            }
            #endregion

            try
            {
                if (!string.IsNullOrWhiteSpace(passWd))
                {
                    App.dbCmdHelper.mCustomer_Master_PWD_Update(passWd);
                }

                // The flag is written to the store and to App.IsMemberAutoLogin together, so later
                // checks in this session match what is saved.
                if (checkBoxAutoLogin.IsChecked == true)
                {
                    App.dbCmdHelper.mCustomer_AutoLogin(true);
                    App.IsMemberAutoLogin = true;
                }
                else
                {
                    App.dbCmdHelper.mCustomer_AutoLogin(false);
                    App.IsMemberAutoLogin = false;
                }
                // Reloads the whole page after a successful save, which also clears the password
                // boxes.
                m_Initialize_Control();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
                return "";
            }
            return "변경되었습니다.";
        }

        /// <summary>
        /// Returns true with no checks, so the click handler always goes on to save.
        /// </summary>
        private bool mUser_LoginProc()
        {
            return true;
        }

        private void button_AdminMody_Click(object sender, RoutedEventArgs e)
        {
            // A three-state checkbox can report null, and it is turned into false so the save path
            // sees a definite value.
            if (!checkBoxAutoLogin.IsChecked.HasValue)
            {
                checkBoxAutoLogin.IsChecked = false;
            }

            if (!mUser_LoginProc())
            {
                return;
            }

            // The control stays disabled during the save and is re-enabled in finally even if the
            // update throws.
            this.IsEnabled = false;
            try
            {
                string resultMsg = mUser_CustomerInfo_Update();
                if (!String.IsNullOrWhiteSpace(resultMsg))
                {
                    MessageBox.Show(resultMsg, "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            finally
            {
                this.IsEnabled = true;
            }
        }

        /// <summary>
        /// Reports any exception from the link process, including failures from the remote service
        /// call.
        /// </summary>
        private void button_HomepageMody_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                fn_homepageMody_Process();
            }
            catch (Exception ex)
            {
                MessageBox.Show("수정에 실패하였습니다.\n아래 내용을 확인하여 주세요.\n\n" + ex.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Saves the homepage login locally, then sends it to the remote service, then reloads the
        /// site fields, which locks them because a site ID now exists.
        /// </summary>
        private void fn_homepageMody_Process()
        {
            string siteID = textEdit_BRANOVAN_Site_ID.Text.Trim();
            string sitePass = passwordBox_BRANOVAN_Site_Pass.Password;
            // The trimmed site ID needs at least 3 characters and the password at least 3, so an
            // empty password or one such as "ab" stops here with the same prompt.
            if (siteID.Length < 3)
            {
                MessageBox.Show("교회홈페이지 로그인 정보를 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (sitePass.Length < 1)
            {
                MessageBox.Show("교회홈페이지 로그인 정보를 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (sitePass.Length > 0 && sitePass.Length < 3)
            {
                MessageBox.Show("교회홈페이지 로그인 정보를 입력하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            App_Member_SiteInfo si = new App_Member_SiteInfo();
            si.c_site_id = siteID;
            si.c_site_pass = sitePass;

            // A failed local save is only reported, and the remote update below still runs with
            // the same values.
            try
            {
                App.dbCmdHelper.mCustomer_SiteInfo_Update(si);
                textEdit_BRANOVAN_Site_ID.Text = siteID;
                passwordBox_BRANOVAN_Site_Pass.Password = sitePass;
            }
            catch (Exception ee)
            {
                MessageBox.Show("수정에 실패하였습니다.\n아래 내용을 확인하여 주세요.\n\n" + ee.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            WcfService_CMS_M8 proxy = new WcfService_CMS_M8();
            try
            {
                proxy.mInit_Proxy();
                // The channel is opened only if it is not already open. The finally block aborts
                // it if faulted and otherwise closes it unless it is already closed.
                if (proxy._proxy.State != System.ServiceModel.CommunicationState.Opened)
                {
                    proxy._proxy.Open();
                }
                // site_info is filled by key with the ID and password. No version UID is sent for
                // this call.
                CMS2_Auth_SiteInfo t_homepage = proxy._proxy.NewClass_CMS2_Auth_SiteInfo();
                proxy._proxy.NewClass_CMS2_Auth_SiteInfo();
                t_homepage._Auth_Id = App.customerID;
                t_homepage._Auth_Uid = null;
                t_homepage.site_info["C_S_ID"] = si.c_site_id;
                t_homepage.site_info["C_S_PASS"] = si.c_site_pass;

                // If this call throws, the finally closes the proxy and the exception goes to the
                // click handler, so the reload and the success message below are skipped.
                proxy._proxy.CMS2_Auth_SiteInfo_Update(t_homepage);
            }
            finally
            {
                proxy.mClose_Proxy();
            }

            // Runs only after both the local and remote updates return, so the fields lock only
            // once the link succeeded remotely.
            mUser_CustomerInfo_Site_Select();

            MessageBox.Show("홈페이지 연결이 완료 되었습니다.\n\n고객센터를 이용하실수 있습니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        #endregion

        #region | 교회 |

        public UclSystemAdmin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads all sections once when the control is initialized.
        /// </summary>
        private void UserControl_Initialized(object sender, EventArgs e)
        {
            m_Initialize_Control();
        }

        /// <summary>
        /// 폼 초기화 
        /// </summary>
        private void m_Initialize_Control()
        {
            App.Get_App_MainFrameWindow().mSystem_DB_User_Check_Udate();            
            m_Init_Admin();
            m_Init_Church();
        }

        /// <summary>
        /// Closes the setup page this control lives in.
        /// </summary>
        private void button_Default_Close_Click(object sender, RoutedEventArgs e)
        {
            CommUtility.fCloseDxPage(OpenLayoutContent.OpenSetupManager);
        }

        /// <summary>
        /// Reloads every section from the store, with the control disabled during the reload and
        /// re-enabled in finally.
        /// </summary>
        private void button_Default_Reflash_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsEnabled = false;
                this.Dispatcher.BeginInvoke(new ThreadStart(() => { }), DispatcherPriority.Normal);
                this.m_Initialize_Control();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                this.IsEnabled = true;
            }
        }

        /// <summary>
        /// Replaces the cached church and manager objects with new ones filled by
        /// mCustomer_Info_Select, then copies their values into the form.
        /// </summary>
        private void m_Init_Church()
        {
            if (cropInfo != null) { cropInfo = null; }
            if (managerInfo != null) { managerInfo = null; }

            cropInfo = new App_Member_CropInfo();
            managerInfo = new App_Member_ManagerInfo();

            App.dbCmdHelper.mCustomer_Info_Select(cropInfo, managerInfo);

            textEdit_reg_CropName.Text = cropInfo.c_name;
            // A business number is editable only while none is stored. Once saved, the field
            // becomes read-only on every later load.
            if (String.IsNullOrEmpty(cropInfo.c_number.Trim()))
            {
                textEdit_reg_CropNumber.Text = "";
                textEdit_reg_CropNumber.IsReadOnly = false;
            }
            else
            {
                textEdit_reg_CropNumber.Text = cropInfo.c_number;
                textEdit_reg_CropNumber.IsReadOnly = true;
            }
            textEdit_reg_CeoName.Text = cropInfo.Ceo;
            textEdit_reg_BizType.Text = cropInfo.c_bizType;
            textEdit_reg_BizClass.Text = cropInfo.c_bizClass;
            textEdit_reg_Addr.Text = cropInfo.c_address;
            textEdit_reg_Tel.Text = cropInfo.Tel;
            textEdit_reg_cEmail.Text = cropInfo.c_email;

            // Clearing the picture path means a save uploads an image only when a new file is
            // chosen after this load.
            textBox_reg_CropRegPic_Url.Text = "";
            if (cropInfo.c_image_bm != null)
            {
                // CacheOption.OnLoad decodes the whole image during EndInit, so the bitmap stays
                // usable after the using block disposes the stream.
                using (MemoryStream ms = new MemoryStream(cropInfo.c_image_bm))
                {
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = ms;
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.EndInit();

                    this.image_CropRegPic.Source = bitmapImage;
                }
            }
            else
            {
                image_CropRegPic.Source = null;
            }
            textEdit_reg_mTel.Text = managerInfo.Tel;
            textEdit_reg_mName.Text = managerInfo.m_name;
        }

        /// <summary>
        /// Writes the church and manager data locally and throws when the store reports failure.
        /// Once the local write succeeds it returns true, because any error in the homepage sync
        /// below is swallowed.
        /// </summary>
        private bool m_ChurchInfo_Update(App_Member_CropInfo arg_cropInfo, App_Member_ManagerInfo arg_managerInfo)
        {
            bool resultbool = false;

            resultbool = App.dbCmdHelper.mCustomer_Info_Update(arg_cropInfo, arg_managerInfo);
            if (!resultbool)
            {
                // The exception message is appended to the click handler's failure notice.
                throw new Exception("\n정보 변경에 실패하였습니다.");
            }
            #region legacy code 홈페이지에 변경사항 공유
            WcfService_CMS_M8 proxy = new WcfService_CMS_M8();
            try
            {
                proxy.mInit_Proxy();
                if (proxy._proxy.State != System.ServiceModel.CommunicationState.Opened)
                {
                    proxy._proxy.Open();
                }

                CMS_Auth_CropInfo t_homepage = proxy._proxy.NewClass_CMS_Auth_CropInfo();
                proxy._proxy.NewClass_CMS_Auth_CropInfo();
                t_homepage._Auth_Id = App.customerID;
                // The current version UID is sent when it is set; a blank value is sent as null.
                if (!string.IsNullOrWhiteSpace(App.ThisVersionUid))
                {
                    t_homepage._Auth_Uid = App.ThisVersionUid;
                }
                else
                {
                    t_homepage._Auth_Uid = null;
                }
                t_homepage.crop_info["C_NAME"] = arg_cropInfo.c_name;
                t_homepage.crop_info["C_ADDRESS"] = arg_cropInfo.c_address;
                // The street field is always sent empty, as the form has no separate street input.
                t_homepage.crop_info["C_STREET"] = "";
                t_homepage.crop_info["C_TEL_NO"] = arg_cropInfo.Tel;
                t_homepage.crop_info["C_TO_EMAIL"] = arg_cropInfo.c_email;
                t_homepage.crop_info["C_NUMBER"] = arg_cropInfo.c_number;
                t_homepage.crop_info["C_CEO"] = arg_cropInfo.Ceo;
                t_homepage.crop_info["C_BIZ_TYPE"] = arg_cropInfo.c_bizType;
                t_homepage.crop_info["C_BIZ_CLASS"] = arg_cropInfo.c_bizClass;

                t_homepage.manager_info["C_MANAGER"] = arg_managerInfo.m_name;
                // m_duty and m_email are sent as the caller left them; m_ChristInfo_Update fills
                // only the manager's Tel and m_name.
                t_homepage.manager_info["C_M_DUTY"] = arg_managerInfo.m_duty;
                t_homepage.manager_info["C_M_TEL"] = arg_managerInfo.Tel;
                t_homepage.manager_info["C_M_EMAIL"] = arg_managerInfo.m_email;

                proxy._proxy.CMS_Auth_CropInfo_Update(t_homepage);
            }
            catch
            {
            }
            finally
            {
                proxy.mClose_Proxy();
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Checks the fields in form order and stops at the first failure with a message and focus
        /// on that field. Minimum lengths are 2 for name, owner, business type and class, 6 for
        /// email and both phone numbers, 8 for address and 1 for manager name.
        /// </summary>
        private bool m_ChristInfo_UpdateValide()
        {
            if (textEdit_reg_CropName.Text.Length < 2)
            {
                MessageBox.Show("교회명을 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                this.textEdit_reg_CropName.Focus();
                return false;
            }
            // The business number must be non-blank once quotes are removed, and its EditValue
            // must be at least 9 characters. "123-45-67" passes with exactly 9.
            if (String.IsNullOrWhiteSpace(textEdit_reg_CropNumber.Text.Replace("'", "")) || textEdit_reg_CropNumber.EditValue.ToString().Length < 9)
            {
                MessageBox.Show("사업자(고유) 번호를 정확히 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                textEdit_reg_CropNumber.Focus();
                return false;
            }
            if (textEdit_reg_CeoName.Text.Length < 2)
            {
                MessageBox.Show("대표자명을 정확히 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                textEdit_reg_CeoName.Focus();
                return false;
            }
            if (textEdit_reg_BizType.Text.Length < 2)
            {
                MessageBox.Show("업태를 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                textEdit_reg_BizType.Focus();
                return false;
            }
            if (textEdit_reg_BizClass.Text.Length < 2)
            {
                MessageBox.Show("종목을 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                textEdit_reg_BizClass.Focus();
                return false;
            }
            if (textEdit_reg_cEmail.Text.Length < 6)
            {
                MessageBox.Show("이메일을 6글자 이상 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                textEdit_reg_cEmail.Focus();
                return false;
            }
            if (textEdit_reg_Addr.Text.Length < 8)
            {
                MessageBox.Show("주소를 8글자 이상 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                textEdit_reg_Addr.Focus();
                return false;
            }
            if (textEdit_reg_Tel.Text.Length < 6)
            {
                MessageBox.Show("전화번호 6글자 이상 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                textEdit_reg_Tel.Focus();
                return false;
            }
            if (textEdit_reg_mName.Text.Length < 1)
            {
                MessageBox.Show("담당자를 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                textEdit_reg_mName.Focus();
                return false;
            }
            if (textEdit_reg_mTel.Text.Length < 6)
            {
                MessageBox.Show("담당자 연락처를 6글자 이상 입력하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                textEdit_reg_mTel.Focus();
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns false after a validation or image failure, which has already shown its own
        /// message, so the caller ends quietly. Otherwise it returns the result of
        /// m_ChurchInfo_Update.
        /// </summary>
        private bool m_ChristInfo_Update()
        {
            if (!m_ChristInfo_UpdateValide())
            {
                return false;
            }

            // These locals hide the cropInfo and managerInfo fields, so the fields are left
            // untouched until the caller reloads.
            App_Member_CropInfo cropInfo = new App_Member_CropInfo();
            App_Member_ManagerInfo managerInfo = new App_Member_ManagerInfo();

            // Every text value is trimmed and has single quotes removed before it is saved.
            cropInfo.c_name = textEdit_reg_CropName.Text.Trim().Replace("'", "");
            cropInfo.c_number = textEdit_reg_CropNumber.Text.Trim().Replace("'", "");
            cropInfo.Ceo = textEdit_reg_CeoName.Text.Trim().Replace("'", "");
            cropInfo.c_bizType = textEdit_reg_BizType.Text.Trim().Replace("'", "");
            cropInfo.c_bizClass = textEdit_reg_BizClass.Text.Trim().Replace("'", "");
            cropInfo.c_address = textEdit_reg_Addr.Text.Trim().Replace("'", "");
            cropInfo.Tel = textEdit_reg_Tel.Text.Trim().Replace("'", "");
            cropInfo.c_email = textEdit_reg_cEmail.Text.Trim().Replace("'", "");

            // With no new file chosen, the update flag stays false and no image bytes are sent.
            cropInfo.c_image_bm_update = false;
            cropInfo.c_image_bm = null;

            if (textBox_reg_CropRegPic_Url.Text.Length > 0)
            {
                try
                {
                    // Loads the chosen file into the preview, then re-encodes it as a single-frame
                    // JPEG. The bytes and the update flag are set only if encoding succeeds.
                    image_CropRegPic.Source = new BitmapImage(new Uri(this.textBox_reg_CropRegPic_Url.Text));
                    BitmapImage thisImage = image_CropRegPic.Source as BitmapImage;
                    JpegBitmapEncoder jpgEncoder = new JpegBitmapEncoder();
                    jpgEncoder.Frames.Add(BitmapFrame.Create(thisImage));
                    using (MemoryStream mss = new MemoryStream())
                    {
                        jpgEncoder.Save(mss);
                        cropInfo.c_image_bm = mss.ToArray();
                        cropInfo.c_image_bm_update = true;
                    }
                }
                catch (Exception ee)
                {
                    // A bad or unreadable image aborts the whole save, and nothing is written
                    // locally or remotely.
                    MessageBox.Show("사업자사본 이미지 등록중 에러가 발생하였습니다. 다시 시도하여 주세요.\n\n" + ee.Message, "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }

            managerInfo.Tel = textEdit_reg_mTel.Text.Trim().Replace("'", "");
            managerInfo.m_name = textEdit_reg_mName.Text.Trim().Replace("'", "");

            return this.m_ChurchInfo_Update(cropInfo, managerInfo);
        }

        /// <summary>
        /// On each key release, trims the email text and removes single quotes from it.
        /// </summary>
        private void textEdit_reg_cEmail_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            textEdit_reg_cEmail.Text = textEdit_reg_cEmail.Text.Trim().Replace("'", "");

            Boolean result = true;
            // The pattern is anchored only at the start, so it tests only the first character of
            // the text.
            result = System.Text.RegularExpressions.Regex.IsMatch(textEdit_reg_cEmail.Text, "^[a-zA-Z0-9,:;<>!@#$%^&*()_+-=]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!result)
            {
                e.Handled = false;
                return;
            }
        }

        /// <summary>
        /// Only the chosen file's path is recorded. The image is read and encoded later, when the
        /// church details are saved.
        /// </summary>
        private void button_reg_CropRegPic_Attach_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.AutoUpgradeEnabled = true;
            ofd.AddExtension = true;
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.DefaultExt = "jpg";
            ofd.Title = "사업자(고유번호) 사본 이미지 선택";
            ofd.Filter = "이미지 파일(*.jpg; *.jpeg; *.gif; *.bmp; *.png)|*.jpg;*.jpeg;*.gif;*.bmp;*.png";
            ofd.SupportMultiDottedExtensions = false;
            ofd.Multiselect = false;

            this.IsEnabled = false;
            try
            {
                // Cancelling leaves FileName empty, so an earlier chosen path is kept. Dialog
                // exceptions are ignored and the control is still re-enabled.
                ofd.ShowDialog();
                if (!String.IsNullOrWhiteSpace(ofd.FileName))
                {
                    textBox_reg_CropRegPic_Url.Text = ofd.FileName;
                }
            }
            catch
            {

            }
            this.IsEnabled = true;
        }

        /// <summary>
        /// Validates and saves, reloads the church section from the store so the form shows what
        /// was saved, then confirms. An exception, such as a failed local update, shows a failure
        /// notice, and finally always re-enables the control.
        /// </summary>
        private void button_ChristInfo_Update_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsEnabled = false;

                // A false result means a message was already shown, so no reload or success notice
                // follows.
                if (!m_ChristInfo_Update())
                {
                    return;
                }
                m_Init_Church();

                MessageBox.Show("정보가 변경되었습니다.", "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show("정보변경에 실패하였습니다. 다시 시도하여 주세요.\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                this.IsEnabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Uses the same save path as the church details button. Passing null sender and args works
        /// because that handler never reads them.
        /// </summary>
        private void button_ManagerMody_Click(object sender, RoutedEventArgs e)
        {
            button_ChristInfo_Update_Click(null, null);
        }
    }
}
