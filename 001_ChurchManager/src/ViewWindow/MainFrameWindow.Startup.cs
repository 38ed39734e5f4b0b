/*
 * Runs the main window's startup and shutdown. On start it sets the version and state flags in the
 * static App class, warns when another copy appears to be running, renames a pending updater file,
 * and runs an update check that can hand control to the updater executable. It then builds the
 * data and command helpers, runs the certificate calls, and for each edition in App.ThisVersion
 * picks a connection layout and login dialog, then shows usage-period labels and notices. Dialogs
 * and later steps talk to each other through shared App flags such as ThisDeEnd, ThisReStart,
 * IsMemberLogin and customerCanUsed, and failing steps end the program through CommUtility or
 * Application.Current.Shutdown. The Closing handler reads the same flags to choose between an
 * immediate shutdown, a plain close and an exit dialog, and the theme members apply a DevExpress
 * theme name and read it back from an XML file.
 */
using ChurchManager.ViewWindow.WinEmbed.notice;
using ChurchManager.ViewWindow.WinLite.notice;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using ChurchManager.ViewWindow.WinLite;
using ChurchManager.ViewWindow.WinNetwork;


using DevExpress.Xpf.Printing;
using System.Windows.Markup;
using ChurchManager.ViewWindow.WinEmbed;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts;
using DevExpress.Spreadsheet;
using DevExpress.XtraSpreadsheet.Model;
using DevExpress.Spreadsheet.Functions;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// MainFrameWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainFrameWindow : DXRibbonWindow
    {
        /// <summary>
        /// Runs the startup steps in a fixed order. Each early return leaves startup unfinished,
        /// and the flags set just before it (ThisDeEnd, ThisReStart) later decide how
        /// DXRibbonWindow_Closing behaves.
        /// </summary>
        void DxMainFrameWindow_Initialized()
        {
            // ThisVersionDataDesign is compared with the design version stored in the database by
            // f_Changed_DataVersion, so changing this value triggers the upgrade steps on the next
            // start.
            App.ThisVersionDataDesign = "24.0126";
            App.ThisVersionNo = "24.1022";
            App.ThisVersionCode = "CMS1";
            // ThisVersion starts at None and is read only by the edition switches below, which run
            // after the certificate calls.
            App.ThisVersion = SystemVersion.None;
            // These flags are cleared because login dialogs and later steps set them to report a
            // join, a shutdown, a restart request or a deliberate end.
            App.IsMemberJoin = false;
            App.IsSystemShutdown = false;
            App.ThisReStart = false;
            App.ThisDeEnd = false;

            // If the running check returns true, the user is asked whether to go on. No is the
            // default button, so pressing Enter ends this instance.
            bool e = umcs_IsRuning();
            if (e == true)
            {
                var result = MessageBox.Show("프로그램이 실행중 입니다.\n확인을 누르시면 두개의 프로그램이 동작할수 있으니 확인 바랍니다.", "", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                if(result != MessageBoxResult.Yes)
                {
                    // ThisDeEnd is set before terminating so that, if the window is closed, the
                    // Closing handler shuts down at once and shows no exit dialog.
                    App.ThisDeEnd = true;
                    CommUtility.f_App_Terminate_Shutdown();
                    return;
                }
            }

            #region 업데이터 명에 v2 들어감 일반 명으로 변경
            // Renames an updater file that has a suffixed name to the plain name that the update
            // step launches. A copy already at that name is first set to Normal attributes so a
            // read-only file can be deleted, because File.Move fails when the destination exists.
            try
            {
                // Both paths are built from the current working directory, not from the
                // executable's own folder.
                string source = Directory.GetCurrentDirectory() + "\\ChurchAutoUpdaterLiteNet_v2.exe";
                string sourceChurchManagerUpdater = Directory.GetCurrentDirectory() + @"\ChurchAutoUpdaterLiteNet.exe";

                if (File.Exists(source))
                {
                    if (File.Exists(sourceChurchManagerUpdater))
                    {
                        var vFileInfo = new FileInfo(sourceChurchManagerUpdater);
                        vFileInfo.Attributes = FileAttributes.Normal;
                        File.Delete(sourceChurchManagerUpdater);
                    }

                    File.Move(source, sourceChurchManagerUpdater);
                }
            }
            catch (Exception err1)
            {
                // A failure is logged and reported, but startup continues with whichever updater
                // file is present.
                CommUtility.fAppendErrorLog("\n \n 업데이터 변경 실패: \n \n" + (err1.InnerException != null ? err1.InnerException.Source : "") + err1.Message);
                MessageBox.Show("업데이터 버전업에 실패하였습니다.\n같은 에러가 계속 출력시 프로그램을 재설치 하여 주세요.\n\n");
            }
            #endregion

            bool isUd;
            try
            {
                //업데이트 점검
                isUd = branovan_isUpdate();
                
                // When an update is pending, the app is shut down, the updater executable is
                // started from the working directory, and the process exits.
                if (isUd == true)
                {
                    //업데이트 종료 후 업데이터 실행
                    App.ThisDeEnd = true;
                    App.ThisReStart = false;
                    if (Application.Current != null)
                    {
                        Application.Current.Shutdown();
                    }

                    System.Diagnostics.Process.Start(Directory.GetCurrentDirectory() + @"\ChurchAutoUpdaterLiteNet.exe");
                    Environment.Exit(0);
                    System.Diagnostics.Process.GetCurrentProcess().Kill();

                    this.Close();
                    return;
                }
            }
            catch
            {
                // Any exception from the update check, including a network failure, is only
                // reported. Startup then continues without updating.
                MessageBox.Show("자동 업데이트를 실행할수 없습니다. 인터넷 상태를 확인하여 주세요.", " ", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // 로컬 접속
            App.ThisDataServerType = DataServerType.FbEmbed;

            // The main and the local helper pairs both start on the embedded connection type, and
            // the server editions rebuild them further down. These helpers must exist before
            // WindowLoaded_FirebirdSql, which reads the design version through App.dbCmdHelper.
            App.dbConnectDataHelper = new DbConnectorHelper(App.ThisDataServerType);
            App.dbCmdHelper = new DbCmdHelper(App.dbConnectDataHelper);
            App.dbConnectLocalDataHelper = new DbConnectorHelper(App.ThisDataServerType);
            App.dbCmdLocalHelper = new DbCmdHelper(App.dbConnectLocalDataHelper);

            // Runs the schema upgrade check against the embedded connection before any certificate
            // or login step.
            WindowLoaded_FirebirdSql();



            mSystem_DB_User_Check_Udate();

            Auth_LiteM8_Certification mauthcert = new Auth_LiteM8_Certification();
            // mauthcert is passed by ref so that the upgrade and the later check-up calls fill one
            // certificate object. Its dates, PC value and remaining days drive the PC check, the
            // usage-period label and the expiry notices at the end.
            mSystem_DB_User_M8_Certi_Upgrade(ref mauthcert);

            // When no member has joined, the login dialog opens in local mode. After it closes, a
            // restart or deliberate end stops startup, and a join that is still missing ends the
            // program.
            if (App.IsMemberJoin == false)
            {
                // 회원가입 하지 않고
                ViewWindow.WinLite.PopCustomerLogin pop = new ViewWindow.WinLite.PopCustomerLogin();
                pop.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                pop.mChange_InputMode(WinLite.CmsLoginMode.local);
                pop.ShowDialog();

                //[2] 회원가입 창을 띄웠을 떄, 다시 조작하여 프로그램 재시작 되거나, 종료(창닫음)시에는 프로그램 진행 중지
                if (App.ThisReStart == true || App.ThisDeEnd == true)
                {
                    // After registration the program restarts (Application_Exit) rather than go on without a login.
                    if (App.ThisReStart == true) CommUtility.f_App_Terminate_Shutdown();
                    return;
                }

                if (App.IsMemberJoin == false)
                {
                    // The program ends with ThisDeEnd set and no restart requested.
                    App.ThisDeEnd = true;
                    App.ThisReStart = false;
                    CommUtility.f_App_Terminate_Exit();
                    return;
                }
            }

            var iChkret = mSystem_DB_User_M8_Certi_CheckUp(ref mauthcert);

            // The "con" value of the returned collection chooses the outcome. -300 and -400 show
            // the returned message and end the program, the -200 group handles the offline case
            // per edition, and any other code continues.
            switch (iChkret["con"].ToString())
            {
                case "-300":
                case "-400":
                    MessageBox.Show(iChkret["message"].ToString(), "오류", MessageBoxButton.OK, MessageBoxImage.Hand);
                    CommUtility.f_App_Terminate_Exit();
                    break;
                case "-200":
                case "-!00":
                    // 서버 접속 X

                    switch (App.ThisVersion)
                    {
                        case SystemVersion.LiteOne:
                            mSystem_DB_User_Check_Udate();
                            // LiteOne refuses an offline start while the current time is within 30
                            // days after u_version_up_date. With that date on day 1, a start on
                            // day 20 ends the program, while a start on day 40 only warns that
                            // network features are unavailable. If no date is recorded, it also
                            // only warns.
                            if (mauthcert.u_version_up_date.HasValue == true && DateTime.Now < (mauthcert.u_version_up_date.Value).AddDays(30))
                            {
                                MessageBox.Show("라이센스 버전은 인증후 30일 이전까지 인터넷 연결이 필요합니다.\n인터넷 연결 후 프로그램을 재실행하여 주세요.", "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                                CommUtility.f_App_Terminate_Exit();
                                return;
                            }
                            else
                            {
                                MessageBox.Show("인터넷을 연결하여 사용하여 주세요.\n DB복원, 주소검색, 메시지발송 업그레이드 등의 기능을 이용하실수 없습니다.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                            break;

                        case SystemVersion.Lite:
                        case SystemVersion.LiteFree:
                            // Lite, LiteFree and LiteOneM cannot start offline. Each shows an
                            // error and a notice window, then ends the program.
                            MessageBox.Show("데모/무료 버전은 인터넷 연결이 필요합니다.\n인터넷 연결을 확인 하여 주세요.\n", "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);

                            ViewWindow.WinLite.notice._20170629_notice_NotConnect pop = new ViewWindow.WinLite.notice._20170629_notice_NotConnect();
                            pop.ShowDialog();

                            CommUtility.f_App_Terminate_Exit();
                            break;

                        case SystemVersion.LiteOneM:
                            MessageBox.Show("월버전은 인터넷 연결이 필요합니다.\n인터넷 연결을 확인 하여 주세요.\n", "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);

                            ViewWindow.WinLite.notice._20170629_notice_NotConnect pop2 = new ViewWindow.WinLite.notice._20170629_notice_NotConnect();
                            pop2.ShowDialog();

                            CommUtility.f_App_Terminate_Exit();
                            break;

                        default:
                            // Any other edition also needs a connection and ends the program here.
                            MessageBox.Show("인터넷 연결이 필요한 프로그램 입니다.\n인터넷 연결을 확인 하여 주세요.\n", "[ERROR]", MessageBoxButton.OK, MessageBoxImage.Hand);
                            CommUtility.f_App_Terminate_Exit();
                            break;

                    }

                    break;
                default:

                    break;

            }
            // The user-manager link starts hidden. Only the admin branches of the server editions
            // show it again.
            Link_UserManager.IsVisible = false;

            // Chooses the connection layout and the login dialog from the edition.
            switch (App.ThisVersion)
            {
                case SystemVersion.Lite:
                case SystemVersion.LiteFree:
                case SystemVersion.LiteOne:
                case SystemVersion.LiteOneM:
                    //Lite 버전의 교적 Login 창 초기화
                    WinLite.PopCustomerLogin pop2 = new WinLite.PopCustomerLogin();
                    pop2.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    // With auto-login set, the login dialog is skipped and the member counts as
                    // logged in. Otherwise the dialog is expected to set App.IsMemberLogin.
                    pop2.mClassInitialize();
                    if (App.IsMemberAutoLogin == true)
                    {
                        App.IsMemberLogin = true;
                    }
                    else
                    {
                        pop2.ShowDialog();
                    }


                    //[2] 회원가입 창을 띄웠을 떄, 다시 조작하여 프로그램 재시작 되거나, 종료(창닫음)시에는 프로그램 진행 중지
                    if (App.IsMemberLogin == false)
                    {
                        // Without a login, the program ends with both the restart and the end
                        // flags cleared.
                        MessageBox.Show("로그인후 이용하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                        App.ThisReStart = false;
                        App.ThisDeEnd = false;
                        CommUtility.f_App_Terminate_Exit();
                    }

                    // A restart or deliberate end requested from the login dialog stops startup
                    // here.
                    if (App.ThisReStart == true || App.ThisDeEnd == true)
                    {
                        return;
                    }


                  break;

                case SystemVersion.CMS1NTA:
                case SystemVersion.CMS1NTG:

                    #region { E_SERVICE 치환 사용 }
                    //[ R_SERVICE-2] 온라인 주소 받아 오기
                    try
                    {
                        // Any exception while loading the online connection information ends the
                        // program before the network helpers are built.
                        mSystem_DB_NetworkConnectInfo_Select();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("온라인 서버에 연결할수 없습니다. 인터넷 연결을 확인하여 주세요.\n프로그램이 종료 됩니다.\n\n" + ex.Message, "에러", MessageBoxButton.OK, MessageBoxImage.Hand);
                        App.ThisDeEnd = true;
                        CommUtility.f_App_Terminate_Shutdown();
                        return;
                    }
                    #endregion

                    // DB 접속 종류를 온라인으로 설정
                    App.ThisDataServerType = DataServerType.FbNetwork;
                    // The main pair moves to the network type and the local pair is rebuilt on the
                    // embedded type. App.ThisDataServerType therefore ends as FbEmbed, even though
                    // App.dbCmdHelper now uses the network connection.
                    App.dbConnectDataHelper = new DbConnectorHelper(App.ThisDataServerType);
                    App.dbCmdHelper = new DbCmdHelper(App.dbConnectDataHelper);

                    // DB 접속 종류를 로컬로 설정
                    App.ThisDataServerType = DataServerType.FbEmbed;
                    App.dbConnectLocalDataHelper = new DbConnectorHelper(App.ThisDataServerType);
                    App.dbCmdLocalHelper = new DbCmdHelper(App.dbConnectLocalDataHelper);

                    try
                    {
                        // Failures in the certificate check-up and the user update are only
                        // logged, so a server edition keeps starting when the certificate server
                        // cannot be reached.
                        mSystem_DB_User_M8_Certi_CheckUp(ref mauthcert);
                        mSystem_DB_User_Check_Udate();
                    }
                    catch (Exception ex)
                    {
                        CommUtility.fAppendErrorLog("\n \n 인증서버 접속 오류 M8: \n \n" + (ex.InnerException != null ? ex.InnerException.Source : "") + ex.Message);
                    }


                    // The schema upgrade runs again, this time through App.dbCmdHelper on the
                    // network connection.
                    WindowLoaded_FirebirdSql();

                    WinLite.PopCustomerLogin pop22 = new WinLite.PopCustomerLogin(); //Network
                    pop22.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    pop22.mClassInitialize();
                    pop22.ShowDialog();


                    //[2] 회원가입 창을 띄웠을 떄, 다시 조작하여 프로그램 재시작 되거나, 종료(창닫음)시에는 프로그램 진행 중지
                    if (App.IsMemberLogin == false)
                    {
                        MessageBox.Show("로그인후 이용하여 주세요.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                        App.ThisReStart = false;
                        App.ThisDeEnd = false;
                        CommUtility.f_App_Terminate_Exit();
                    }

                    if (App.ThisReStart == true || App.ThisDeEnd == true)
                    {
                        return;
                    }

                    string msgstr = "";
                    // When mSystem_Permission_Init returns false it fills msgstr with the reason.
                    // The message is shown and the application shuts down with ThisDeEnd set.
                    if (mSystem_Permission_Init(ref msgstr) == false)
                    {
                        MessageBox.Show(msgstr, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                        App.ThisDeEnd = true;
                        if (Application.Current != null)
                        {
                            Application.Current.Shutdown();
                        }
                        return;
                    }

                    // Only CMS1NTG with a top-level admin login sees the user-manager link.
                    if (SystemVersion.CMS1NTG == App.ThisVersion && App.IsMemberLogin_S_Admin) // load
                    {
                        Link_UserManager.IsEnabled = true;
                        Link_UserManager.IsVisible = true;
                    }
                    else
                    {
                        Link_UserManager.IsEnabled = false;
                        Link_UserManager.IsVisible = false;
                    }
                    
                    // Bar Setup
                    statusBar.Visibility = Visibility.Visible;
                    // Server editions hide both purchase buttons and the system setup ribbon
                    // group.
                    btnSubBuyToShop.IsVisible = false;
                    btnSubBuyToShopS.IsVisible = false;

                    ribbonPageGroup_SystemSetup.IsVisible = false;
                    ribbonPageGroup_SystemSetup.IsEnabled = false;

                    // The role label depends on IsMemberLogin_S_Admin. The common label set near
                    // the end of startup overwrites this text.
                    if (App.IsMemberLogin_S_Admin)
                        barStatkc_LoginAccount.Content = "총관리자: " + App.MemberLogin_ID.ToString() + " 님 ";
                    else
                        barStatkc_LoginAccount.Content = "부관리자: " + App.MemberLogin_ID.ToString() + " 님 ";
                    break;

                case SystemVersion.Net_Lite:
                case SystemVersion.Net_Lite_Admin:

                    #region LITE LAN
                    // DB 연결 초기 설정 로컬
                    App.ThisDataServerType = DataServerType.FbIpNetwork; // 처음 시작은 CMS 로컬에서 실행
                    // The main pair is built on FbIpNetwork, then the local pair on
                    // FbIpNetworkConfig. The system version is read and rewritten through the
                    // local pair, and the main pair is rebuilt on FbIpNetwork, so
                    // ThisDataServerType ends on that type.
                    App.dbConnectDataHelper = new DbConnectorHelper(App.ThisDataServerType);
                    App.dbCmdHelper = new DbCmdHelper(App.dbConnectDataHelper);

                    //5.[WANT] IP 받아 오기 //////////////////////////////////////////////////////////////////// CMS 인 경우 로컬 주소
                    App.ThisDataServerType = DataServerType.FbIpNetworkConfig; // 처음 시작은 CMS 로컬에서 실행
                    App.dbConnectLocalDataHelper = new DbConnectorHelper(App.ThisDataServerType);
                    App.dbCmdLocalHelper = new DbCmdHelper(App.dbConnectLocalDataHelper);

                    DbCmdHelper_CodeUtil mcodeutil = new DbCmdHelper_CodeUtil(App.dbConnectLocalDataHelper);
                    SystemVersion mversion = SystemVersion.None;
                    mcodeutil.fSystem_Get_SystemVersion(ref mversion);
                    // Stores the current edition through the local config connection, replacing
                    // the value that was just read.
                    mcodeutil.fSystem_Update_SystemVersion(App.ThisVersion);

                    // DB 접속 종류를 로컬 설정
                    App.ThisDataServerType = DataServerType.FbIpNetwork; // 처음 시작은 CMS 로컬에서 실행
                    App.dbConnectDataHelper = new DbConnectorHelper(App.ThisDataServerType);
                    App.dbCmdHelper = new DbCmdHelper(App.dbConnectDataHelper);

                    // The connection check can set App.IsSystemShutdown, which stops startup here.
                    mSystem_Connect_Check();

                    if (App.IsSystemShutdown == true)
                    {
                        return;
                    }

                    // Schema upgrade checks run against the LAN connection once the connection
                    // check has passed.
                    WindowLoaded_FirebirdSql();

                    try
                    {
                        mSystem_DB_User_M8_Certi_CheckUp(ref mauthcert);
                        mSystem_DB_User_Check_Udate();
                    }
                    catch (Exception ex)
                    {
                        CommUtility.fAppendErrorLog("\n \n 인증서버 접속 오류 M8: \n \n" + (ex.InnerException != null ? ex.InnerException.Source : "") + ex.Message);
                    }

                    // Bar Setup
                    statusBar.Visibility = Visibility.Visible;
                    btnSubBuyToShop.IsVisible = false;
                    btnSubBuyToShopS.IsVisible = false;

                    // Auto-login is cleared for the LAN editions before the network login dialog
                    // is shown.
                    App.IsMemberAutoLogin = false;

                    // Branovan Network Login window
                    WinNetwork.PopCustomerLogin popnet = new WinNetwork.PopCustomerLogin(); //Network
                    // The login info is saved before the dialog opens. The login outcome is then
                    // read from App.IsMemberLogin and App.customerCanUsed.
                    popnet.mUser_LoginInfo_Save();
                    if (popnet.ShowDialog() == true)
                    {
                    }

                    if (App.IsMemberLogin_S_Admin)
                        barStatkc_LoginAccount.Content = "총관리자: " + App.MemberLogin_ID.ToString() + " 님 ";
                    else
                        barStatkc_LoginAccount.Content = "부관리자: " + App.MemberLogin_ID.ToString() + " 님 ";

                    // A failed login or an account that cannot be used shuts down with ThisDeEnd
                    // set, before any permission check.
                    if (App.IsMemberLogin == false || App.customerCanUsed == false)
                    {
                        App.ThisDeEnd = true;
                        if (Application.Current != null)
                        {
                            Application.Current.Shutdown();
                        }
                        return;
                    }

                    string msgstr2 = "";
                    if (mSystem_Permission_Init(ref msgstr2) == false)
                    {
                        MessageBox.Show(msgstr2, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                        App.ThisDeEnd = true;
                        if (Application.Current != null)
                        {
                            Application.Current.Shutdown();
                        }
                        return;
                    }

                    // The admin LAN edition allows five connected users, and the plain LAN edition
                    // allows one.
                    if (SystemVersion.Net_Lite_Admin == App.ThisVersion)
                    {
                        App.MaxConnectUserNo = 5;
                    }
                    else
                    {
                        App.MaxConnectUserNo = 1;
                    }

                    // The user-manager link appears only for the admin LAN edition with a
                    // top-level admin login.
                    if (SystemVersion.Net_Lite_Admin == App.ThisVersion && App.IsMemberLogin_S_Admin == true) // load
                    {
                        Link_UserManager.IsEnabled = true;
                        Link_UserManager.IsVisible = true;
                    }
                    else
                    {
                        Link_UserManager.IsEnabled = false;
                        Link_UserManager.IsVisible = false;
                    }


                  break;
                    #endregion
            }

            int mIntChrist = 0;
            // The member count and the element at index 3 of the yearly finance import result are
            // written to the login log with the PC number. That element is cast to long, so the
            // list must hold at least four items with a long at index 3.
            mIntChrist = App.dbCmdHelper.mChrist_MaxCount();
            ArrayList ary2 = App.dbCmdHelper.mFinance_Import_MaxSum_Year();
            mSystem_DB_User_M8_login_log(mIntChrist, (long)ary2[3], true, CommUtility.UNIQUE_PC_NUMBER(), CommUtility.UNIQUE_PC_NUMBER());

            // An account that cannot be used sees the block notice, and the app shuts down with
            // both flags cleared.
            if (App.customerCanUsed == false)
            {
                //조건에 의하여 무료처리
                ViewWindow.WinLite.notice._20170630_notice_Block01 poprchm = new ViewWindow.WinLite.notice._20170630_notice_Block01();
                poprchm.ShowDialog();
                App.ThisDeEnd = false;
                App.ThisReStart = false;
                if (Application.Current != null)
                {
                    Application.Current.Shutdown();
                }

                return;
            }

            // Startup stops if no login has been recorded by this point, whatever the edition.
            if (App.IsMemberLogin == false)
            {
                App.ThisDeEnd = true;
                App.ThisReStart = false;
                CommUtility.f_App_Terminate_Exit();
                return;
            }

            // The connection setup button and the usage label start hidden. The usage label is
            // shown again just below with edition-specific text.
            btnSubSetupConnect.IsVisible = false;
            barStatkc_UsingDate.IsVisible = false;

            btnSubSetupConnect.IsVisible = false;  //ver3.0 사용하지 않음
            btnSubBuyToShop.IsVisible = false;
            btnSubBuyToShopS.IsVisible = false;

            barStatkc_LoginAccount.IsVisible = true;
            // Replaces any role label from the server branches with the customer ID, the edition
            // title and the version number.
            barStatkc_LoginAccount.Content = string.Format(App.customerID + "님     " + App.ThisVersionTitle + " " + App.ThisVersionNo);

            // LiteOne and LiteFree show a lifetime label. Every other edition reads
            // p_ex_date_e.Value and p_remaining_day, so the certificate calls must have set them.
            // The shown count adds one, so 9 remaining days displays as 10, and the format adds
            // thousands separators.
            if (App.ThisVersion == SystemVersion.LiteOne || App.ThisVersion == SystemVersion.LiteFree)
            {
                barStatkc_UsingDate.IsVisible = true;
                barStatkc_UsingDate.Content = "이용기간: 평생버전";
            }
            else
            {
                var RPD = mauthcert.p_ex_date_e.Value.ToString("yyyy년 MM월 dd일");
                var RPD2 = (mauthcert.p_remaining_day + 1).ToString("#,##0");
                string mStrRPD = "이용기간: " + RPD + "  남은일수: " + RPD2 + "일  ";
                barStatkc_UsingDate.IsVisible = true;
                barStatkc_UsingDate.Content = mStrRPD;
            }
            //PC 인증번호 체크 성도관리에 등록된 교회 고유인증번호와 현재 PC NO가 다르면, 창띄움

            switch (App.ThisVersion)
            {
                case SystemVersion.Lite:
                case SystemVersion.LiteFree:
                case SystemVersion.LiteOne:
                case SystemVersion.LiteOneM:
                    // For the Lite editions, a non-empty certificate PC value that matches neither
                    // the PC number nor the HDD-based number opens the data restore dialog. Unless
                    // that dialog asks for a restart, the program ends. An empty PC value skips
                    // this check.
                    if (String.IsNullOrWhiteSpace(mauthcert.u_pc) != true &&
                        CommUtility.UNIQUE_PC_NUMBER() != mauthcert.u_pc &&
                        CommUtility.UNIQUE_PC_NUMBER_HDD() != mauthcert.u_pc)
                    {
                        MessageBox.Show("인증되지 않은 PC입니다.\nDB복원을 하시면 PC가 재인증됩니다.", "", MessageBoxButton.OK, MessageBoxImage.Information);
                        ViewWindow.WinLite.PopDataRestore pop = new ViewWindow.WinLite.PopDataRestore();
                        pop.ShowDialog();
                        if (App.ThisReStart == false)
                        {
                            CommUtility.f_App_Terminate_Exit();
                            return;
                        }
                    }
                    break;
            }

            switch (App.ThisVersion)
            {
                case SystemVersion.Lite:
                    // An expired Lite edition (remaining days below zero) sees the Lite-to-free
                    // notice with zero days. Without a restart request, the app shuts down with
                    // ThisDeEnd cleared.
                    if (App.ThisVersion == SystemVersion.Lite && mauthcert.p_remaining_day < 0)
                    {
                        ViewWindow.WinLite.notice._20190821_notice_LiteToFree pop = new ViewWindow.WinLite.notice._20190821_notice_LiteToFree();
                        pop._process_init_notice(0);
                        pop.ShowDialog();

                        if (App.ThisReStart == false)
                        {
                            App.ThisDeEnd = false;
                            if (Application.Current != null)
                            {
                                Application.Current.Shutdown();
                            }
                        }
                    }
                    else
                    {
                        // An unexpired Lite edition jumps into the shared LiteFree section, which
                        // shows the Lite purchase button and notice.
                        goto case SystemVersion.LiteFree;
                    }
                    break;

                default:
                    // Editions without their own label land here, including LiteOneM and the
                    // network editions. Expired ones see the end-of-period window and shut down.
                    // The rest jump to the LiteFree section, where the inner switches pick buttons
                    // and notices by edition.
                    if (App.ThisVersion != SystemVersion.Lite && mauthcert.p_remaining_day < 0)
                    {
                        ViewWindow.WinLite.Pop_LimitDate_End_Info pop = new ViewWindow.WinLite.Pop_LimitDate_End_Info();
                        pop.ShowDialog();
                        App.ThisDeEnd = false;
                        App.ThisReStart = false;
                        if (Application.Current != null)
                        {
                            Application.Current.Shutdown();
                        }
                    }
                    else
                    {
                        goto case SystemVersion.LiteFree;
                    }
                    break;
                case SystemVersion.LiteFree:
                case SystemVersion.LiteOne:


                    // LiteOneM shows the second purchase button, and Lite and LiteFree show the
                    // first. LiteOne and the network editions keep both hidden.
                    switch (App.ThisVersion)
                    {
                        case SystemVersion.LiteOneM:
                            btnSubBuyToShopS.IsVisible = true;
                            break;

                        case SystemVersion.Lite:
                        case SystemVersion.LiteFree:
                            btnSubBuyToShop.IsVisible = true;
                            break;
                    }

                    // These notices use Show instead of ShowDialog, so they stay open without
                    // blocking while startup finishes.
                    switch (App.ThisVersion)
                    {
                        case SystemVersion.Lite:
                            ViewWindow.WinLite.notice._20190821_notice_LiteToFree popLiteToFree = new ViewWindow.WinLite.notice._20190821_notice_LiteToFree();
                            // The Lite notice gets remaining days plus one, so 0 remaining days
                            // passes 1.
                            popLiteToFree._process_init_notice(mauthcert.p_remaining_day + 1);
                            popLiteToFree.Show();
                            break;

                        case SystemVersion.LiteFree:

                            #region  리드프리 한정판 2021 공지
                            DateTime dt1 = System.DateTime.Now;
                            // Today's date without the time is compared with a fixed cutoff. Up to
                            // and including the cutoff day one notice opens, and after it the
                            // limited-edition notice opens.
                            var dt2 = new DateTime(dt1.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
                            var dt3 = new DateTime(2023, 6, 30);

                            if (dt2 <= dt3)
                            {
                                ViewWindow.WinEmbed.notice._20230614_Notice_cms3_pay poprchm = new ViewWindow.WinEmbed.notice._20230614_Notice_cms3_pay();
                                poprchm.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                                poprchm.Show();
                            }
                            else
                            {
                                ViewWindow.WinLite.notice._20190822_notice_LiteFree_Limited poprchm = new ViewWindow.WinLite.notice._20190822_notice_LiteFree_Limited();
                                poprchm.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                                poprchm.Show();
                            }
                            #endregion
                            break;

                        case SystemVersion.LiteOneM:
                            // LiteOneM warns when fewer than 6 days remain, and the network
                            // editions when fewer than 15. With 5 remaining days, a LiteOneM user
                            // sees the info window showing 6 days.
                            if (mauthcert.p_remaining_day < 6)
                            {
                                ViewWindow.WinLite.Pop_LimitDate_Info pop = new ViewWindow.WinLite.Pop_LimitDate_Info();
                                pop.Set_Limited_day(mauthcert.p_ex_date_e.Value, mauthcert.p_remaining_day + 1);
                                pop.Show();
                            }
                            break;

                        case SystemVersion.Net_Lite:
                        case SystemVersion.Net_Lite_Admin:
                        case SystemVersion.CMS1NTA:
                        case SystemVersion.CMS1NTG:
                            if (mauthcert.p_remaining_day < 15)
                            {
                                ViewWindow.WinLite.Pop_LimitDate_Info pop = new ViewWindow.WinLite.Pop_LimitDate_Info();
                                pop.Set_Limited_day(mauthcert.p_ex_date_e.Value, mauthcert.p_remaining_day + 1);
                                pop.Show();
                            }
                            break;
                    }
                    break;
            }

        }
        /// <summary>
        /// Upgrade steps run only when the stored design version differs from
        /// App.ThisVersionDataDesign. The stored version is written last, so a run stopped by
        /// App.IsSystemShutdown or an exception repeats every step on the next start.
        /// </summary>
        void WindowLoaded_FirebirdSql()
        {
            try
            {
                // The date-row check runs on every call, before the version comparison.
                mSystem_DateTime_MakeRow_Check();

                if (f_Changed_DataVersion() == true)
                {
                    mSystem_DB_Table_Check_Update();
                    if (App.IsSystemShutdown == true)
                    {
                        return;
                    }
                    mSystem_DB_SysteCode_Check_Update();
                    if (App.IsSystemShutdown == true)
                    {
                        return;
                    }
                    mSystem_DB_Budget_CHeck_Update();
                    if (App.IsSystemShutdown == true)
                    {
                        return;
                    }
                    mSystem_DB_CurrencyPoint_CHeck_Update();
                    if (App.IsSystemShutdown == true)
                    {
                        return;
                    }

                    // The member sequence check runs after the budget and currency steps and
                    // before the version is stored.
                    mSystem_LocalDB_ChristMemberSEQ_Check_Udate();

                    f_Change_DataVersion_Update();
                }

            }
            catch(Exception ex)
            {
                // Any exception from the steps above shows the failure and ends the program.
                MessageBox.Show("프로그램 초기화에 실패하였습니다. 다시 실행하여 주세요.\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                CommUtility.f_App_Terminate_Exit();
                return;
            }
        }

        /// <summary>
        /// Another form of the startup upgrade. It first clears the customer, join and auto-backup
        /// flags and sets ThisDeEnd. Only the table and system-code steps depend on a version
        /// change; the budget, currency-point and member sequence checks run on every call.
        /// </summary>
        void WindowLoaded_FbEmbed()
        {
            App.customerCanUsed = false;
            App.IsMemberJoin = false;
            App.ThisBackupAutoIs = false;
            App.ThisDeEnd = true;

            try
            {


                // Unlike WindowLoaded_FirebirdSql, a shutdown flag set by the date-row check stops
                // this method at once.
                mSystem_DateTime_MakeRow_Check();
                if (App.IsSystemShutdown == true)
                {
                    return;
                }

                if (f_Changed_DataVersion() == true)
                {
                    mSystem_DB_Table_Check_Update();
                    if (App.IsSystemShutdown == true)
                    {
                        return;
                    }
                    mSystem_DB_SysteCode_Check_Update();

                    if (App.IsSystemShutdown == true)
                    {
                        return;
                    }

                    // The design version is stored right after the two schema steps, before the
                    // budget and currency checks run.
                    f_Change_DataVersion_Update();
                }

                mSystem_DB_Budget_CHeck_Update();
                if (App.IsSystemShutdown == true)
                {
                    return;
                }

                mSystem_DB_CurrencyPoint_CHeck_Update();
                if (App.IsSystemShutdown == true)
                {
                    return;
                }

                mSystem_LocalDB_ChristMemberSEQ_Check_Udate();

            }
            catch (Exception ex)
            {
                // An exception here shuts down through Application.Current, not through
                // CommUtility.
                MessageBox.Show("초기화에 실패하였습니다. 다시 실행하여 주세요.\n\n" + ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                if (Application.Current != null)
                {
                    Application.Current.Shutdown();
                }
                return;
            }
        }

        /// <summary>
        /// Both values are trimmed, so surrounding whitespace never counts as a version change. Any
        /// other difference, including an older stored version, returns true.
        /// </summary>
        bool f_Changed_DataVersion()
        {
            string currentVersion = App.dbCmdHelper.mSystem_DB_DesignVersion_Select();

            if (App.ThisVersionDataDesign.Trim() == currentVersion.Trim())
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// Writes App.ThisVersionDataDesign as the stored design version and returns the helper's
        /// result.
        /// </summary>
        bool f_Change_DataVersion_Update()
        {
            var ret = App.dbCmdHelper.mSystem_DB_DesignVersion_Update(App.ThisVersionDataDesign);
            return ret;
        }

        /// <summary>
        /// When ThisDeEnd is set, the app shuts down at once. When ThisReStart is set, the window
        /// closes without a dialog or shutdown call. Otherwise an edition-specific exit dialog gets
        /// an empty list it may fill before the close goes ahead.
        /// </summary>
        private void DXRibbonWindow_Closing(object sender, CancelEventArgs e)
        {
            if (App.ThisDeEnd == true)
            {
                if (Application.Current != null)
                {
                    Application.Current.Shutdown();
                }
                return;
            }

            //ThisReStart
            if (App.ThisReStart == true)
            {
                
                return;
            }
            

            ArrayList backup_box_20181031 = new ArrayList();

            switch (App.ThisVersion)
            {
                case SystemVersion.Net_Lite:
                case SystemVersion.Net_Lite_Admin:

                    ViewWindow.WinNetwork.PopBranovanExit pop = new ViewWindow.WinNetwork.PopBranovanExit(backup_box_20181031);
                    pop.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    // The main window is disabled while the modal exit dialog is open and is
                    // enabled again in finally, even if the dialog throws.
                    this.IsEnabled = false;
                    try
                    {
                        pop.ShowDialog();
                    }
                    finally
                    {
                        this.IsEnabled = true;
                    }

                    break;
                case SystemVersion.CMS1NTA:
                case SystemVersion.CMS1NTG:
                    ViewWindow.WinNetwork._301_WinAppExit poplite2 = new WinNetwork._301_WinAppExit(backup_box_20181031);
                    poplite2.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    this.IsEnabled = false;
                    try
                    {
                        poplite2.ShowDialog();
                    }
                    finally
                    {
                        this.IsEnabled = true;
                    }
                    break;

                case SystemVersion.Lite:
                default:
                    // Lite and every edition without its own case use the Lite exit dialog.
                    ViewWindow.WinLite.PopBranovanExit pop2 = new ViewWindow.WinLite.PopBranovanExit(backup_box_20181031);
                    pop2.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    this.IsEnabled = false;
                    try
                    {
                        pop2.ShowDialog();
                    }
                    finally
                    {
                        this.IsEnabled = true;
                    }

                    break;

            }
            //종료버튼 최소화 등을 이용한 경우
            if(backup_box_20181031.Count > 0 && (bool)backup_box_20181031[0] == false)
            {
                // The count is checked first, so an empty list goes on to shutdown. Element 0 is
                // cast to bool, so the dialog must store a bool there, and false cancels the
                // close.
                e.Cancel = true;
                return;
            }

            if (Application.Current != null)
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Maps the clicked button name to a theme, with unknown names falling back to DXStyle. The
        /// theme is applied to this window only, and the name is then passed to the matching
        /// setter.
        /// </summary>
        private void btn_T_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            string themeID = "";
            switch (e.Item.Name)
            {
                case "btn_T1":
                    themeID = "Office2007Black";
                    break;
                case "btn_T2":
                    themeID = "DXStyle";
                    break;
                case "btn_T3":
                    themeID = "Office2013";
                    break;
                default:
                    themeID = "DXStyle";
                    break;
            }

            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, themeID);
            branovan_dxTheme_Set_name(themeID);
        }

        /// <summary>
        /// Returns an empty string when the theme file is missing or when the root's first child
        /// has no dxtheme_name attribute or a blank one. Otherwise it returns that attribute's
        /// text. The file is looked up in the current working directory.
        /// </summary>
        internal String branovan_dxTheme_Get_name()
        {
            string tmpPathName = Directory.GetCurrentDirectory();
            string tmpFileName = "ApplicationThemeInfo.xml";
            string tmpPath = tmpPathName + "\\" + tmpFileName;
            if (File.Exists(tmpPath) == false)
            {
                return "";
            }

            XmlDocument xmlDox = new XmlDocument();
            xmlDox.Load(Directory.GetCurrentDirectory() + "\\" + tmpFileName);

            XmlElement elmRoot = xmlDox.DocumentElement;
            // Only the root's first child is read, and it is cast to XmlElement, so the theme
            // entry must be the first node under the root.
            XmlElement rootElement = (XmlElement)elmRoot.FirstChild;
            XmlAttributeCollection UserAttribute = rootElement.Attributes;

            if (UserAttribute["dxtheme_name"] == null || string.IsNullOrWhiteSpace(UserAttribute["dxtheme_name"].InnerText))
            {
                return "";
            }
            string stringR = UserAttribute["dxtheme_name"].InnerText;
            return stringR;
        }
    }

}
