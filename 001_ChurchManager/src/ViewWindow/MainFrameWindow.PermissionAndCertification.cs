/*
 * Sets ribbon access for the logged-in user, restarts the application when the database connection
 * is lost, flags free-tier limits, and syncs a licence record between a remote WCF authentication
 * service and the local database. mSystem_Permission_Init first resets the ribbon groups and links
 * to restricted defaults. It then either opens everything for the super-admin or applies
 * per-column flags read from one ADMIN_MEMBER row. The certification methods share static App
 * state: mSystem_DB_User_M8_Certi_CheckUp overwrites App.ThisVersion and App.customerCanUsed from
 * the service reply and stores the record locally, while mSystem_DB_User_M8_Certi_Upgrade reloads
 * those same fields from the local record. The service methods report failures through a Hashtable
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Docking.Base;
using ChurchManager;
using ChurchManager.Library;
using ChurchManager.ViewWindow;
using ChurchManager.ViewWindow.WinLite;
using ChurchManager.ViewWindow.WinLite.notice;
using ChurchWebServiceOldLibary;

namespace ChurchManager.ViewWindow
{
    /// <summary>
    /// MainFrameWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainFrameWindow : DXRibbonWindow
    {
        /// <summary>
        /// 시스템 라이센스 인증 및 관리 true / false
        /// </summary>
        /// <returns></returns>
        protected internal bool mSystem_Permission_Init(ref string strErrorMsg)
        {
            // strErrorMsg is cleared first, so a true return carries an empty message; each false
            // return below sets the message before leaving.
            strErrorMsg = "";

            #region 마스터일시 권한과 상관없이 전체메뉴 활성화하자

            // The super-admin branch enables every group and link this method handles and returns
            // true at once, so it skips the login, customerCanUsed and database checks below. It
            // never touches ribbonPageChristian, so that page keeps whatever state it already had.
            if (App.IsMemberLogin_S_Admin)
            { //관리자아이디로 로그인 하였을시...

                #region 시스템관리...
                
                // Only the admin group, the system-setup group and the user-manager link have
                // their visibility set here; the non-admin path hides the same three items.
                ribbonPageGroup_Admin.IsEnabled = true;
                ribbonPageGroup_Admin.IsVisible = true;

                ribbonPageGroup_SystemSetup.IsEnabled = true;
                ribbonPageGroup_SystemSetup.IsVisible = true;

                Link_UserManager.IsEnabled = true;
                Link_UserManager.IsVisible = true; 
                
                #endregion
                
                #region 교적관리...

                ribbonPageGroup_Christian.IsEnabled = true;
                Link_SubChristianManage.IsEnabled = true;
                #endregion

                #region 행정관리...

                ribbonPageGroup_Administrator.IsEnabled = true;
                Link_SubAdminManageLocalWorship.IsEnabled = true;
                Link_SubAdminManageAttendance.IsEnabled = true;
                #endregion

                #region 헌금통계...

                ribbonPageGroup_Offering.IsEnabled = true;
                Link_SubFinanceOfferingManage.IsEnabled = true;
                Link_SubBar_OfferingStatistic.IsEnabled = true;
                #endregion

                #region 수입통계...

                ribbonPageGroup_Income.IsEnabled = true;
                Link_SubFinanceImportManage.IsEnabled = true;
                Link_SubBar_IncomStatistic.IsEnabled = true;
                #endregion

                #region 지출통계...

                ribbonPageGroup_Payment.IsEnabled = true;
                Link_SubFinanceExpendManage.IsEnabled = true;
                Link_SubBar_PaymentStatistic.IsEnabled = true;
                #endregion

                #region 예산면 관리...

                ribbonPageGroup_Budget.IsEnabled = true;
                Link_SubBudgetManage.IsEnabled = true;
                #endregion

                #region 출력 인쇄하기...

                ribbonPageGroup_Report.IsEnabled = true;
                Link_SubFinanceReport.IsEnabled = true;
                Link_SubFinanceStatistic.IsEnabled = true;
                Link_SubChristianStatistic.IsEnabled = true;
                #endregion

                #region 기본부서 세팅...

                ribbonPageGroup_Setup.IsEnabled = true;
                Link_SubChristianSetup.IsEnabled = true;
                Link_SubFinanceSetup.IsEnabled = true;
                #endregion

                return true;
            }

            #endregion

            #region 리본 컨트롤 권한설정...

            #region 관리자메뉴...

            // The restricted defaults are applied before any check. A false return from the login
            // or database steps below therefore still leaves the admin items hidden and the
            // sub-links disabled. Groups stay enabled while their links are off, so a group shows
            // but its buttons cannot be used until a permission column turns them on.
            ribbonPageGroup_Admin.IsEnabled = false;
            ribbonPageGroup_Admin.IsVisible = false;
            ribbonPageGroup_SystemSetup.IsEnabled = false;
            ribbonPageGroup_SystemSetup.IsVisible = false;
            Link_UserManager.IsEnabled = false;
            Link_UserManager.IsVisible = false; 
            #endregion
            

            #region 교적관리...

            ribbonPageGroup_Christian.IsEnabled = true;
            Link_SubChristianManage.IsEnabled = false;
            #endregion

            #region 행정관리...

            ribbonPageGroup_Administrator.IsEnabled = true;
            Link_SubAdminManageLocalWorship.IsEnabled = false;
            Link_SubAdminManageAttendance.IsEnabled = false;
            #endregion

            #region 헌금통계...

            ribbonPageGroup_Offering.IsEnabled = true;
            Link_SubFinanceOfferingManage.IsEnabled = false;
            Link_SubBar_OfferingStatistic.IsEnabled = false;
            #endregion

            #region 수입통계...

            ribbonPageGroup_Income.IsEnabled = true;
            Link_SubFinanceImportManage.IsEnabled = false;
            Link_SubBar_IncomStatistic.IsEnabled = false;
            #endregion

            #region 지출통계...

            ribbonPageGroup_Payment.IsEnabled = true;
            Link_SubFinanceExpendManage.IsEnabled = false;
            Link_SubBar_PaymentStatistic.IsEnabled = false;
            #endregion

            #region 예산면 관리...

            ribbonPageGroup_Budget.IsEnabled = true;
            Link_SubBudgetManage.IsEnabled = false;
            #endregion

            #region 출력 인쇄하기...

            ribbonPageGroup_Report.IsEnabled = true;
            Link_SubFinanceReport.IsEnabled = false;
            Link_SubFinanceStatistic.IsEnabled = false;
            Link_SubChristianStatistic.IsEnabled = false;
            #endregion

            #region 기본부서 세팅...

            ribbonPageGroup_Setup.IsEnabled = true;
            Link_SubChristianSetup.IsEnabled = false;
            Link_SubFinanceSetup.IsEnabled = false;
            #endregion

            #endregion

            #region 로그인 확인...
            // Both flags are read, because the single | does not short-circuit; if either flag is
            // false, the method returns the no-login message.
            if (!App.IsMemberLogin | !App.customerCanUsed)
            {
                strErrorMsg = "로그인한 사용자가 없습니다.";
                return false;
            }

            if (!App.customerCanUsed)
            {
                strErrorMsg = "사용하실수 없는 사용자입니다.\n예시소프트 고객 센터에 연락하여 주세요. Tel:" + App.cusTelNo;
                return false;
            }
            #endregion

            #region  로그인ID로 리본 권한...
            #region 로그인 청크7 확인...
            // Quotes are stripped before the blank test. An ID such as "' '" becomes a single
            // space after Replace and is rejected, the same as null or empty.
            if (App.MemberLogin_ID == null 
                || string.IsNullOrWhiteSpace(App.MemberLogin_ID.Trim().Replace("'", "")))
            {
                strErrorMsg = "로그인 ID 정보가 없습니다.\n예시소프트 고객 센터에 연락하여 주세요. Tel:" + App.cusTelNo;
                return false;
            }

            // The manager helper reuses the connection data of the shared App.dbCmdHelper; in this
            // method the DsManager dataset only supplies the ADMIN_MEMBER table for the row.
            DbCmdHelper_Manager dbHelper_mm = new DbCmdHelper_Manager(App.dbCmdHelper.DbConDataHelper);
            DsManager dsm = new DsManager();


            // The blank row is attached to ADMIN_MEMBER and handed to fManager_Select with the
            // login ID; the permission columns read further down come from this row after that
            // call.
            DataRow drow = dsm.ADMIN_MEMBER.NewRow();
            dsm.ADMIN_MEMBER.Rows.Add(drow);

            try
            {
                int iCnt = -1;
                // The -1 start value is always overwritten by the call. A returned count below 1
                // ends the method with the no-permission message. A thrown database error is
                // returned as its exception message instead.
                iCnt = dbHelper_mm.fManager_Select(drow, App.MemberLogin_ID);
                if (iCnt < 1)
                {
                    strErrorMsg = "권한정보가 없습니다. 프로그램이 종료 됩니다.";
                    return false;
                }

            }
            catch (Exception Ex)
            {
                strErrorMsg = Ex.Message;
                return false;
            }
            #endregion

            //일반적인 권한...
            try
            {
                #region 교적부관리...

                // Each permission column follows one rule. Null, DBNull or an empty string leaves
                // the control at the default set above; otherwise bool.Parse switches it on or
                // off. bool.Parse accepts only True/False text (case-insensitive), so a value such
                // as "1" throws FormatException, which the catch below turns into a false return.
                // MM_A11 controls the whole Christian ribbon page, including its visibility.
                if (drow["MM_A11"] != null && drow["MM_A11"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MM_A11"].ToString()))
                {
                    if (bool.Parse(drow["MM_A11"].ToString()))
                    {
                        ribbonPageChristian.IsVisible = true;
                        ribbonPageChristian.IsEnabled = true;
                    }
                    else
                    {
                        ribbonPageChristian.IsVisible = false;
                        ribbonPageChristian.IsEnabled = false;
                    }
                }

                // MS_A11 controls only the Christian management link; the Christian group stays
                // enabled either way.
                if (drow["MS_A11"] != null && drow["MS_A11"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MS_A11"].ToString()))
                {
                    if (bool.Parse(drow["MS_A11"].ToString()))
                    {
                        Link_SubChristianManage.IsEnabled = true;
                    }
                    else
                    {
                        Link_SubChristianManage.IsEnabled = false;
                    }
                }

                #endregion

                #region 행정관리...

                // MS_A12 and MS_A13 each drive a single link of the administration group and leave
                // the group itself enabled.
                if (drow["MS_A12"] != null && drow["MS_A12"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MS_A12"].ToString()))
                {
                    if (bool.Parse(drow["MS_A12"].ToString()))
                    {
                        Link_SubAdminManageLocalWorship.IsEnabled = true;
                    }
                    else
                    {
                        Link_SubAdminManageLocalWorship.IsEnabled = false;
                    }
                }

                if (drow["MS_A13"] != null && drow["MS_A13"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MS_A13"].ToString()))
                {
                    if (bool.Parse(drow["MS_A13"].ToString()))
                    {
                        Link_SubAdminManageAttendance.IsEnabled = true;
                    }
                    else
                    {
                        Link_SubAdminManageAttendance.IsEnabled = false;
                    }
                }
                #endregion

                #region 재정관리...

                // The MSG_ columns switch a whole finance group together with its two links, so a
                // false value disables a group that the defaults left enabled. MSG_A14 covers
                // offerings, MSG_A15 income and MSG_A16 payments.
                if (drow["MSG_A14"] != null && drow["MSG_A14"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MSG_A14"].ToString()))
                {
                    if (bool.Parse(drow["MSG_A14"].ToString()))
                    {
                        ribbonPageGroup_Offering.IsEnabled = true;
                        Link_SubFinanceOfferingManage.IsEnabled = true;
                        Link_SubBar_OfferingStatistic.IsEnabled = true;
                    }
                    else
                    {
                        ribbonPageGroup_Offering.IsEnabled = false;
                        Link_SubFinanceOfferingManage.IsEnabled = false;
                        Link_SubBar_OfferingStatistic.IsEnabled = false;
                    }
                }

                if (drow["MSG_A15"] != null && drow["MSG_A15"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MSG_A15"].ToString()))
                {
                    if (bool.Parse(drow["MSG_A15"].ToString()))
                    {
                        ribbonPageGroup_Income.IsEnabled = true;
                        Link_SubFinanceImportManage.IsEnabled = true;
                        Link_SubBar_IncomStatistic.IsEnabled = true;
                    }
                    else
                    {
                        ribbonPageGroup_Income.IsEnabled = false;
                        Link_SubFinanceImportManage.IsEnabled = false;
                        Link_SubBar_IncomStatistic.IsEnabled = false;
                    }
                }

                if (drow["MSG_A16"] != null && drow["MSG_A16"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MSG_A16"].ToString()))
                {
                    if (bool.Parse(drow["MSG_A16"].ToString()))
                    {
                        ribbonPageGroup_Payment.IsEnabled = true;
                        Link_SubFinanceExpendManage.IsEnabled = true;
                        Link_SubBar_PaymentStatistic.IsEnabled = true;
                    }
                    else
                    {
                        ribbonPageGroup_Payment.IsEnabled = false;
                        Link_SubFinanceExpendManage.IsEnabled = false;
                        Link_SubBar_PaymentStatistic.IsEnabled = false;
                    }
                }

                // MS_A17 switches only the budget link; the budget group stays enabled from the
                // defaults.
                if (drow["MS_A17"] != null && drow["MS_A17"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MS_A17"].ToString()))
                {
                    if (bool.Parse(drow["MS_A17"].ToString()))
                    {
                        Link_SubBudgetManage.IsEnabled = true;
                    }
                    else
                    {
                        Link_SubBudgetManage.IsEnabled = false;
                    }
                }

                #endregion

                #region 관리자 보고서 인쇄...
                // MS_A23 to MS_A25 each drive one report link. MS_A25 assigns the parsed value
                // directly, which gives the same result as the if/else form used for the other
                // columns.
                if (drow["MS_A23"] != null && drow["MS_A23"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MS_A23"].ToString()))
                {
                    if (bool.Parse(drow["MS_A23"].ToString()))
                    {
                        Link_SubFinanceReport.IsEnabled = true;
                    }
                    else
                    {
                        Link_SubFinanceReport.IsEnabled = false;
                    }
                }

                if (drow["MS_A24"] != null && drow["MS_A24"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MS_A24"].ToString()))
                {
                    if (bool.Parse(drow["MS_A24"].ToString()))
                    {
                        Link_SubFinanceStatistic.IsEnabled = true;
                    }
                    else
                    {
                        Link_SubFinanceStatistic.IsEnabled = false;
                    }
                }

                if (drow["MS_A25"] != null && drow["MS_A25"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MS_A25"].ToString()))
                {
                    Link_SubChristianStatistic.IsEnabled = bool.Parse(drow["MS_A25"].ToString());
                }
                #endregion

                #region 기본부서 세팅...

                // MS_A26 and MS_A27 drive the two setup links; the setup group itself stays
                // enabled.
                if (drow["MS_A26"] != null && drow["MS_A26"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MS_A26"].ToString()))
                {
                    if (bool.Parse(drow["MS_A26"].ToString()))
                    {
                        Link_SubChristianSetup.IsEnabled = true;
                    }
                    else
                    {
                        Link_SubChristianSetup.IsEnabled = false;
                    }
                }

                if (drow["MS_A27"] != null && drow["MS_A27"] != DBNull.Value &&
                    !string.IsNullOrEmpty(drow["MS_A27"].ToString()))
                {
                    if (bool.Parse(drow["MS_A27"].ToString()))
                    {
                        Link_SubFinanceSetup.IsEnabled = true;
                    }
                    else
                    {
                        Link_SubFinanceSetup.IsEnabled = false;
                    }
                }
                #endregion
            }
            catch (Exception Ex)
            {
                // A parse or column error stops the checks partway. Controls handled before the
                // failing column already carry their new state, while later controls keep the
                // restricted defaults.
                strErrorMsg = Ex.Message;
                return false;
            }

            #endregion
            // Reaching here means the login row was found and every non-empty permission column
            // parsed.
            return true;
        }

        /// <summary>
        /// DB 연결 끊겼을때 프로그램 종료...
        /// </summary>
        protected internal void mSystem_Connect_Shutdown(int argErrorCode)
        {
            App.ThisDeEnd = false;
            App.ThisReStart = true;

            // The error code only selects the message text: the first code gets a server-settings
            // message, and any other code gets the connection-lost message. Every path then
            // restarts the application.
            if (argErrorCode == 335544472)
            {
                MessageBox.Show("DB서버 접속 정보가 맞지 않습니다. \n네트워크 재설정을 하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else if (argErrorCode == 335544721)
            {
                MessageBox.Show("DB와의 접속이 끊어저 프로그램이 종료됩니다.\n네트워크 재설정을 하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                MessageBox.Show("DB와의 접속이 끊어저 프로그램이 종료됩니다.\n네트워크 재설정을 하여주세요.", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            // 프로그램 종료...
            System.Diagnostics.Process.Start(System.Windows.Application.ResourceAssembly.Location);
            // MessageBox.Show blocks until OK is pressed, so the new instance is started only
            // after that, from the location of the application's resource assembly.
            // Environment.Exit(0) then ends this process immediately with exit code 0.
            Environment.Exit(0);
        }

        /// <summary>
        /// branovan-lite 으로 설정하기
        /// </summary>
        internal bool[] branovan_lite_Set_Limit_Free(bool? arg_OpenIs_ShowDialog, int arg_Christ_Cnt, long argImport_MaxAmount)
        {
            // Element 0 flags the member count and element 1 flags the maximum import amount; both
            // start false and turn true only when their limit is exceeded.
            bool[] returnLimiteds = new bool[2] { false, false };

            // The test is strictly greater, so 101 members passes and 102 sets the flag. For
            // example, 150 members with an amount of 10,000,000 returns {true, false}.
            if (arg_Christ_Cnt > 101)
            {
                returnLimiteds[0] = true;
            }
            // An amount of exactly 50,000,000 is allowed; 50,000,001 sets element 1.
            if (argImport_MaxAmount > 50000000)
            {
                returnLimiteds[1] = true;
            }

            // A null argument opens no window. True opens the limit notice modally and waits;
            // false opens it modeless and returns at once. The notice appears only when at least
            // one flag is set, and the flags are returned in every case.
            if (arg_OpenIs_ShowDialog.HasValue)
            {
                if (returnLimiteds[0] || returnLimiteds[1])
                {
                    _20190822_notice_LiteFree_Limited limited = new _20190822_notice_LiteFree_Limited();
                    if (arg_OpenIs_ShowDialog.GetValueOrDefault() == true)
                    {
                        limited.ShowDialog();
                    }
                    else
                    {
                        limited.Show();
                    }
                }
            }

            return returnLimiteds;
        }

        #region lite m8 일비치리눅스버젼...
        
        /// <summary>
        /// 라이트 버젼 업그레이드 이전 오류 DB 만들어주기 
        /// </summary>
        /// <param name="argLiteM8_Certi"></param>
        private void mSystem_DB_User_M8_Certi_Upgrade(ref Auth_LiteM8_Certification argLiteM8_Certi)
        {
            // The array from the check-update select is used only through its first element, which
            // decides whether the record is written from App state below.
            string[] arrStrM8_CertiChk_Update = mSystem_DB_LiteM8Certi_CHeck_Update_Select();

            #region 업그레이드 오류 대응하기 

            // The write happens only when App.ThisVersion differs from the enum's default (zero)
            // value and the first element is blank. It seeds the record from the current App
            // fields and stores p_denied as the inverse of customerCanUsed.
            if (App.ThisVersion != default(SystemVersion))
            {
                if (string.IsNullOrWhiteSpace(arrStrM8_CertiChk_Update[0]))
                {
                    argLiteM8_Certi._mInit_Data();

                    argLiteM8_Certi.u_id = App.customerID; //사용자 아이디는 고유
                    argLiteM8_Certi.p_code = App.ThisVersion.ToString();
                    argLiteM8_Certi.p_num = App.ThisVersionNo;
                    argLiteM8_Certi.p_denied = !App.customerCanUsed; //True 사용불가 False 사용가능 
                    argLiteM8_Certi.u_uid = App.ThisVersionUid;

                    App.dbCmdHelper.auth_LiteM8_Certi_Update(argLiteM8_Certi);
                }
            }

            #endregion 
            
            // Whatever the branch above did, the record is then reloaded by customer ID, and the
            // ref argument is replaced by the loaded object, so the caller sees the stored values.
            argLiteM8_Certi._mInit_Data();
            argLiteM8_Certi = App.dbCmdHelper.auth_LiteM8_Certi_Select(App.customerID);

            if (!string.IsNullOrWhiteSpace(argLiteM8_Certi.p_code))
            {
                // Enum.Parse throws for a code that names no SystemVersion member, and nothing
                // here catches it; at that point no App field has changed yet.
                App.ThisVersion = (SystemVersion)Enum.Parse(typeof(SystemVersion), argLiteM8_Certi.p_code);
            }
            // A missing p_denied counts as denied, so customerCanUsed becomes false. Otherwise the
            // stored flag is inverted: p_denied true gives customerCanUsed false.
            if (argLiteM8_Certi.p_denied.HasValue)
            {
                App.customerCanUsed = !argLiteM8_Certi.p_denied.Value;
            }
            else
            {
                App.customerCanUsed = false;
            }

            // A blank stored uid sets App.ThisVersionUid to an empty string instead of keeping the
            // previous value.
            if (!string.IsNullOrWhiteSpace(argLiteM8_Certi.u_uid))
            {
                App.ThisVersionUid = argLiteM8_Certi.u_uid;
            }
            else
            {
                App.ThisVersionUid = "";
            }
        }

        /// <summary>
        /// 인증서버 체크 - LiteFree Auth_CMS_LiteM8_Certi_CHeck_Update Check.
        /// </summary>
        /// <returns>con: -400: 사용할수 없는 버전, -300: 회원 DB없음, -200: 서버와 통신 오류, -100: 기타 오류, 정상 체크 및 업데이트시 빈 문자열</returns>
        internal Hashtable mSystem_DB_User_M8_Certi_CheckUp(ref Auth_LiteM8_Certification _Lite_Certi_Version)
        {
            // The result keys are con, error and message. con stays an empty string on success but
            // becomes an int code from -100 to -400 on failure, so callers comparing it must allow
            // for both types. error is true whenever con is set.
            Hashtable htResult = new Hashtable();
            htResult.Add("con", "");
            htResult.Add("error", false);
            htResult.Add("message", "");
            
            WcfService_CMS_M8 getServiceW = new WcfService_CMS_M8();
            
            try
            {

                // The proxy is opened only if it is not already open, and it is closed right after
                // the call, before the reply is processed. The finally block closes it again only
                // if it is still not closed.
                if (getServiceW._proxy.State != System.ServiceModel.CommunicationState.Opened)
                    getServiceW._proxy.Open();

                ServiceReference_CMS_Auth_M8.CMS_Auth_Info getResult = getServiceW._proxy.NewClass_CMS_Auth_Info();
                ServiceReference_CMS_Auth_M8.CMS_Auth_Info _CMS_Authn_Info_M8 = getServiceW._proxy.NewClass_CMS_Auth_Info();

                // Only the customer ID is put into the request; the reply's _Auth_User_Table
                // carries the licence fields read below.
                _CMS_Authn_Info_M8._Auth_Id = App.customerID;
            
                getResult = getServiceW._proxy.CMS_Auth_Info(_CMS_Authn_Info_M8);

                if (getServiceW._proxy.State != System.ServiceModel.CommunicationState.Closed)
                    getServiceW._proxy.Close();

                // On an incomplete reply, only result code -2006 is answered here, with con -300
                // and the service's code and message appended to the text.
                if (!getResult.process_Result._ResultComplate)
                {
                    if (getResult.process_Result._ResultCode.ToString() == "-2006")
                    { //-2006:미가입 아이디 DB 오류 
                        htResult["error"] = true;
                        htResult["message"] = "미가입 회원ID입니다. 신규등록후 이용하여 주세요.\n" + getResult.process_Result._ResultCode + " " + getResult.process_Result._ResultMessage;
                        htResult["con"] = -300;
                        return htResult;
                    }
                }

                // The ref record is reset and refilled field by field from the reply table. A
                // missing key in that Dictionary, or a value rejected by bool.Parse,
                // DateTime.Parse or int.Parse, throws and lands in the general catch with con
                // -100.
                _Lite_Certi_Version._mInit_Data();

                _Lite_Certi_Version.u_id = ((Dictionary<object, object>)getResult._Auth_User_Table)["C_EMAIL"].ToString();
                _Lite_Certi_Version.p_code = ((Dictionary<object, object>)getResult._Auth_User_Table)["C_VERSION_CODE"].ToString();
                _Lite_Certi_Version.p_num = ((Dictionary<object, object>)getResult._Auth_User_Table)["C_INFO_VERSION_NUM"].ToString();
                _Lite_Certi_Version.p_denied = bool.Parse(((Dictionary<object, object>)getResult._Auth_User_Table)["C_IS_DENIED"].ToString());

                // The dates may arrive boxed as DateTime or as another type. The as-cast yields
                // null for any non-DateTime value, and only then is the value's text parsed with
                // DateTime.Parse.
                DateTime? _StartDate = ((Dictionary<object, object>)getResult._Auth_User_Table)["C_EX_DATE_S"] as DateTime?;
                DateTime? _EndDate = ((Dictionary<object, object>)getResult._Auth_User_Table)["C_EX_DATE_E"] as DateTime?;

                if (!_StartDate.HasValue)
                    _Lite_Certi_Version.p_ex_date_s = DateTime.Parse(((Dictionary<object, object>)getResult._Auth_User_Table)["C_EX_DATE_S"].ToString());
                else _Lite_Certi_Version.p_ex_date_s = _StartDate.Value;

                if (!_EndDate.HasValue)
                _Lite_Certi_Version.p_ex_date_e = DateTime.Parse(((Dictionary<object, object>)getResult._Auth_User_Table)["C_EX_DATE_E"].ToString());
                else _Lite_Certi_Version.p_ex_date_e = _EndDate.Value;
             
                _Lite_Certi_Version.p_remaining_day = int.Parse(((Dictionary<object, object>)getResult._Auth_User_Table)["C_REMAINING_DAY"].ToString());
                _Lite_Certi_Version.s_res_date = getResult.process_Result._ResultDateTime;

                // The optional columns test for both null and DBNull. A present-but-empty value
                // becomes null for the version date and an empty string for the uid, pc and sn
                // fields.
                if (((Dictionary<object, object>)getResult._Auth_User_Table)["C_VERSION_MODFY_DATE"] != null
                    && ((Dictionary<object, object>)getResult._Auth_User_Table)["C_VERSION_MODFY_DATE"] != DBNull.Value)
                    _Lite_Certi_Version.u_version_up_date = DateTime.Parse(((Dictionary<object, object>)getResult._Auth_User_Table)["C_VERSION_MODFY_DATE"].ToString());
                else _Lite_Certi_Version.u_version_up_date = null;

                if (((Dictionary<object, object>)getResult._Auth_User_Table)["C_UNIQUE_ID"] != null 
                    && ((Dictionary<object, object>)getResult._Auth_User_Table)["C_UNIQUE_ID"] != DBNull.Value)
                    _Lite_Certi_Version.u_uid = ((Dictionary<object, object>)getResult._Auth_User_Table)["C_UNIQUE_ID"].ToString();
                else _Lite_Certi_Version.u_uid = "";

                if (((Dictionary<object, object>)getResult._Auth_User_Table)["C_UNIQUE_PC"] != null 
                    && ((Dictionary<object, object>)getResult._Auth_User_Table)["C_UNIQUE_PC"] != DBNull.Value)
                    _Lite_Certi_Version.u_pc = ((Dictionary<object, object>)getResult._Auth_User_Table)["C_UNIQUE_PC"].ToString();
                else _Lite_Certi_Version.u_pc = "";

                if (((Dictionary<object, object>)getResult._Auth_User_Table)["C_UNIQUE_SN"] != null
                    && ((Dictionary<object, object>)getResult._Auth_User_Table)["C_UNIQUE_SN"] != DBNull.Value)
                    _Lite_Certi_Version.u_sn = ((Dictionary<object, object>)getResult._Auth_User_Table)["C_UNIQUE_SN"].ToString();
                else _Lite_Certi_Version.u_sn = "";
                

                // An empty uid from the server is replaced with the local App.ThisVersionUid, so
                // the record written below keeps the uid this install already holds.
                if (_Lite_Certi_Version.u_uid == "")
                {
                    _Lite_Certi_Version.u_uid = App.ThisVersionUid;
                }

                // An unknown version code ends the method with con -400 before customerCanUsed
                // changes and before anything is written locally. App.ThisVersion keeps its old
                // value because the assignment never completes.
                try
                {
                    App.ThisVersion = (SystemVersion)Enum.Parse(typeof(SystemVersion), _Lite_Certi_Version.p_code);
                }
                catch (Exception Ex)
                {
                    htResult["error"] = true;
                    htResult["message"] = "사용하실수 없는 CMS버전 입니다. 관리자에 문의하여 주세요.\n\n" + Ex.Message;
                    htResult["con"] = -400;
                    return htResult;
                }

                // p_denied has a value here because bool.Parse set it above, and customerCanUsed
                // becomes its inverse. The local record is updated only after both App fields are
                // set.
                App.customerCanUsed = !_Lite_Certi_Version.p_denied.Value;

                App.dbCmdHelper.auth_LiteM8_Certi_Update(_Lite_Certi_Version);
            }
            catch(System.ServiceModel.CommunicationException Ex)
            {
                // CommunicationException is caught before the general handler, as C# requires for
                // a derived exception type; the message appends the name of the method that threw.
                htResult["error"] = true;
                htResult["message"] = "인증서버에 접속할수 없습니다.\n인터넷 연결 상태를 확인하여 주세요.\n\n" + Ex.TargetSite.Name;
                htResult["con"] = -200;
            }
            catch (Exception Ex)
            {
                htResult["error"] = true;
                htResult["message"] = Ex.Message.ToString();
                htResult["con"] = -100;
            }
            finally
            {

                if (getServiceW._proxy.State != System.ServiceModel.CommunicationState.Closed)
                    getServiceW._proxy.Close();
            }

            return htResult;
        }


        /// <summary>
        /// Lite LogIn_Logout Log Insert.
        /// </summary>
        /// <param name="argLogInOut">로그인은 True 로그아웃은 False</param>
        /// <returns></returns>
        private Hashtable mSystem_DB_User_M8_login_log(int argCntChrist, long argMaxImport, bool argLogInOut, string arg_pc, string arg_sn)
        {
            // Unlike the check-up method, this result has no con key, only error and message.
            Hashtable htResult = new Hashtable();
            htResult.Add("error", false);
            htResult.Add("message", "");
            WcfService_CMS_M8 getServiceW = new WcfService_CMS_M8();
            
            try
            {
                if (getServiceW._proxy.State != System.ServiceModel.CommunicationState.Opened)
                    getServiceW._proxy.Open();


                ServiceReference_CMS_Auth_M8.CMS_Auth_Log_Info _GetResult = getServiceW._proxy.NewClass_CMS_Auth_Log_Info();
                ServiceReference_CMS_Auth_M8.CMS_Auth_Log_Info _sendAuthInfo = getServiceW._proxy.NewClass_CMS_Auth_Log_Info();

                // argLogInOut true records a login and false a logout. The rest of the table
                // carries the customer ID, an empty password field, the local IP, the member count
                // and maximum import passed in, and the current version fields from App.
                _sendAuthInfo._Auth_Check_LoginOut = argLogInOut;
                _sendAuthInfo._Auth_Check_Table["C_EMAIL"] = App.customerID;
                _sendAuthInfo._Auth_Check_Table["C_PASSWD"] = "";
                _sendAuthInfo._Auth_Check_Table["C_IP"] = CommUtility.fGet_LocalIP();
                _sendAuthInfo._Auth_Check_Table["C_INFO_CHRIST_CNT"] = argCntChrist;
                _sendAuthInfo._Auth_Check_Table["C_INFO_IMPORT_MAX"] = argMaxImport;
                _sendAuthInfo._Auth_Check_Table["C_INFO_VERSION"] = App.ThisVersionCode;
                _sendAuthInfo._Auth_Check_Table["C_INFO_VERSION_NUM"] = App.ThisVersionNo;
                _sendAuthInfo._Auth_Check_Table["C_VERSION_CODE"] = App.ThisVersion.ToString();
                // Blank or whitespace-only pc and sn arguments are sent as empty strings.
                if (string.IsNullOrWhiteSpace(arg_pc))
                    _sendAuthInfo._Auth_Check_Table["C_UNIQUE_PC"] = "";
                else _sendAuthInfo._Auth_Check_Table["C_UNIQUE_PC"] = arg_pc;

                _sendAuthInfo._Auth_Check_Table["C_UNIQUE_ID"] = App.ThisVersionUid;

                if (string.IsNullOrWhiteSpace(arg_sn))
                    _sendAuthInfo._Auth_Check_Table["C_UNIQUE_SN"] = "";
                else _sendAuthInfo._Auth_Check_Table["C_UNIQUE_SN"] = arg_sn;
                
                _GetResult = getServiceW._proxy.CMS_Auth_Login_Out(_sendAuthInfo);

                if (getServiceW._proxy.State != System.ServiceModel.CommunicationState.Closed)
                    getServiceW._proxy.Close();

                // An incomplete reply is turned into an exception holding the result code and
                // message. Service failures and transport errors therefore both reach the single
                // catch and end up as error true with their text in message.
                if (!_GetResult.process_Result._ResultComplate)
                {
                    throw new Exception(_GetResult.process_Result._ResultCode.ToString() + " " + _GetResult.process_Result._ResultMessage);
                }
            }
            catch (Exception Ex)
            {

                htResult["error"] = true;
                htResult["message"] = Ex.Message.ToString();
            }
            finally
            {
                if (getServiceW._proxy.State != System.ServiceModel.CommunicationState.Closed)
                    getServiceW._proxy.Close();
            }
            return htResult;
        }

        #endregion
    }
}
