/*
 * Supports start-up by talking to the remote M8 service and checking the local machine. One method
 * fetches encrypted network database settings for App.customerID, decrypts them and saves them
 * through the local database helper. Another asks the service whether an ID is registered and
 * reports the answer in a three-slot Hashtable. Both open the WCF proxy only when it is not
 * already open, and both release it through mClose_Proxy in finally, so early returns and
 * exceptions also tear it down. The other two checks look for another process with the same name,
 * and compare the running version with one published in a remote XML file. Each method catches its
 * own exceptions and reports the outcome through its return value.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Markup;
using System.IO.Ports;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Threading;

namespace ChurchManager.ViewWindow
{
    public partial class MainFrameWindow : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        #region 네트워크 DB 연결정보 조회...
        /// <summary>
        /// Returns a Hashtable with "error", "message" and "code" entries. On failure "error"
        /// becomes true, the message is filled in, and a "con" entry gets -200 when the service
        /// cannot be reached or -100 for any other error. On success the decrypted settings are
        /// written to the local database, so App.dbConnectLocalDataHelper must already be set up.
        /// </summary>
        internal Hashtable mSystem_DB_NetworkConnectInfo_Select()
        {
            Hashtable _htRtn = new Hashtable();
            _htRtn.Add("error", false);
            _htRtn.Add("message", "");
            _htRtn.Add("code", 0);

            ChurchWebServiceOldLibary.WcfService_CMS_M8 _svrhandler = new ChurchWebServiceOldLibary.WcfService_CMS_M8();
            try
            {
                if (_svrhandler._proxy.State != System.ServiceModel.CommunicationState.Opened)
                {
                    _svrhandler._proxy.Open();
                }

                var _CMS2_Auth_NetConnectInfo_Result = _svrhandler._proxy.NewClass_CMS2_Auth_NetConnectInfo();
                var _CMS2_Auth_NetConnectInfo_Edit = _svrhandler._proxy.NewClass_CMS2_Auth_NetConnectInfo();
                _CMS2_Auth_NetConnectInfo_Edit._Auth_Id = App.customerID;
                _CMS2_Auth_NetConnectInfo_Result = _svrhandler._proxy.CMS2_Auth_NetConnectInfo_Select(_CMS2_Auth_NetConnectInfo_Edit);

                // The proxy is closed as soon as the reply arrives and before the result is
                // checked, so the decrypting and saving below run with no open connection.
                if (_svrhandler._proxy.State != System.ServiceModel.CommunicationState.Closed)
                {
                    _svrhandler._proxy.Close();
                }

                // A reply marked not complete is turned into an exception, and the general catch
                // below reports it as a -100 error carrying the server's code and message.
                if (_CMS2_Auth_NetConnectInfo_Result.process_Result._ResultComplate == false)
                {
                    throw new Exception("잘못된 요청입니다.\n" + _CMS2_Auth_NetConnectInfo_Result.process_Result._ResultCode.ToString() + " " + _CMS2_Auth_NetConnectInfo_Result.process_Result._ResultMessage);
                }
                else
                {
                    string _AesKey = "<AES_KEY>";

                    SystemDbConnectorInfomation SystemDbConnectorInfomation = new SystemDbConnectorInfomation();
                    SystemDbConnectorInfomation.IsRemoteConnect = true;
                    // Every connection field goes through AES_Decrypt128 with the same key. A
                    // blank decrypted DES key is normalised to the empty string.
                    SystemDbConnectorInfomation.strDesKey = CommUtility.AES_Decrypt128(_CMS2_Auth_NetConnectInfo_Result._ConnectInfo["C_NET_KEY"].ToString(), _AesKey);
                    if (string.IsNullOrWhiteSpace(SystemDbConnectorInfomation.strDesKey))
                    {
                        SystemDbConnectorInfomation.strDesKey = "";
                    }
                    SystemDbConnectorInfomation.strDbSourceIP = CommUtility.AES_Decrypt128(_CMS2_Auth_NetConnectInfo_Result._ConnectInfo["C_NET_IP"].ToString(), _AesKey);
                    Int32 _SvrPort = 3050;
                    Int32.TryParse(CommUtility.AES_Decrypt128(_CMS2_Auth_NetConnectInfo_Result._ConnectInfo["C_NET_PORT"].ToString(), _AesKey), out _SvrPort);
                    SystemDbConnectorInfomation.strPort = _SvrPort;
                    SystemDbConnectorInfomation.strDbDbName = CommUtility.AES_Decrypt128(_CMS2_Auth_NetConnectInfo_Result._ConnectInfo["C_NET_DB"].ToString(), _AesKey);
                    SystemDbConnectorInfomation.strDbID = CommUtility.AES_Decrypt128(_CMS2_Auth_NetConnectInfo_Result._ConnectInfo["C_NET_ID"].ToString(), _AesKey);
                    SystemDbConnectorInfomation.strDbPwd = CommUtility.AES_Decrypt128(_CMS2_Auth_NetConnectInfo_Result._ConnectInfo["C_NET_PASS"].ToString(), _AesKey);

                    // The user limit is decrypted and parsed, and text that is not an integer
                    // leaves 0. The value is copied both into the saved settings and into
                    // App.MaxConnectUserNo.
                    string _Limituser = CommUtility.AES_Decrypt128(_CMS2_Auth_NetConnectInfo_Result._ConnectInfo["C_NET_USER"].ToString(), _AesKey);
                    Int32 _LimituserInt = 0;
                    Int32.TryParse(_Limituser, out _LimituserInt);

                    SystemDbConnectorInfomation.limitedUser = _LimituserInt;
                    App.MaxConnectUserNo = _LimituserInt;

                    // The e-mail is stored as the user ID as it arrives, without the decryption
                    // the other fields get.
                    SystemDbConnectorInfomation.strUserID = _CMS2_Auth_NetConnectInfo_Result._ConnectInfo["C_EMAIL"].ToString();

                    var _dbcmd = new DbCmdHelper_CodeDefine(App.dbConnectLocalDataHelper);
                    _dbcmd.fSystem_Db_ConnectionInfo_Update(SystemDbConnectorInfomation);
                }
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                // CommunicationException is a subclass of Exception, so its handler must come
                // before the general one or it could never be reached.
                _htRtn["error"] = true;
                _htRtn["message"] = "인증서버에 접속할수 없습니다.\n인터넷 연결 상태를 확인하여 주세요.\n\n" + ex.GetType().ToString();
                _htRtn["con"] = -200;
            }
            catch (System.Exception ex)
            {
                _htRtn["error"] = true;
                _htRtn["message"] = ex.Message.ToString();
                _htRtn["con"] = -100;
            }
            finally
            {
                // Runs on every exit path, including the thrown not-complete case, so the proxy is
                // released however the method ends.
                _svrhandler.mClose_Proxy();
            }
            return _htRtn;
        }
        #endregion
        
        #region 인증여부 확인...
        /// <summary>
        /// Slot 0 says whether the service gave a usable answer, slot 1 whether the result code was
        /// -2001, and slot 2 holds an error message or "". For example, a complete reply gives
        /// true, false, "", and code -2001 gives true, true, "".
        /// </summary>
        internal Hashtable mSystem_M8_IsRegistedID(String auth_ID)
        {
            Hashtable _htRtn = new Hashtable();
            _htRtn.Add(0, false);
            _htRtn.Add(1, false);
            _htRtn.Add(2, "");

            ChurchWebServiceOldLibary.WcfService_CMS_M8 _svrhandler = null;
            try
            {

                if (_svrhandler == null)
                {
                    _svrhandler = new ChurchWebServiceOldLibary.WcfService_CMS_M8();
                }

                // The proxy is initialised before its state is checked and it is opened.
                _svrhandler.mInit_Proxy();

                if (_svrhandler._proxy.State != System.ServiceModel.CommunicationState.Opened)
                {
                    _svrhandler._proxy.Open();
                }

                var _RegistedIDResult = _svrhandler._proxy.NewClass_CMS_Auth_RegistedID();
                var _RegistedIDEdit = _svrhandler._proxy.NewClass_CMS_Auth_RegistedID();
                // The ID is trimmed and single quotes are stripped before sending. A null auth_ID
                // throws here and ends in the catch below with slot 0 false.
                _RegistedIDEdit._Auth_Id = auth_ID.Trim().Replace("'", "");
                _RegistedIDResult = _svrhandler._proxy.CMS_Auth_RegistedID(_RegistedIDEdit);

                // A null reply is reported as a failure without any exception text.
                if (_RegistedIDResult == null)
                {
                    _htRtn[0] = false;
                    _htRtn[1] = false;
                    _htRtn[2] = "요청에 실패하였습니다. 인터넷접속 상태를 확인 하신후 다시 시도하여 주세요";

                    return _htRtn;
                }

                if (_RegistedIDResult.process_Result._ResultComplate == true)
                {
                    _htRtn[0] = true;
                    _htRtn[1] = false;
                    _htRtn[2] = "";

                    return _htRtn;
                }
                else
                {
                    if (_RegistedIDResult.process_Result._ResultCode == "-2001")
                    {
                        _htRtn[0] = true;
                        _htRtn[1] = true;
                        _htRtn[2] = "";

                        return _htRtn;
                    }
                    else
                    {
                        // Any other failure code is thrown so that it reaches the catch, which
                        // appends the code and message to the failure text.
                        throw (new System.Exception(_RegistedIDResult.process_Result._ResultCode + " " + _RegistedIDResult.process_Result._ResultMessage.ToString()));
                    }
                }

            }
            catch (System.Exception ex)
            {
                _htRtn[0] = false;
                _htRtn[1] = false;
                _htRtn[2] = "요청에 실패하였습니다. 인터넷접속 상태를 확인 하신후 다시 시도하여 주세요.\n\n" + ex.Message;
            }
            finally
            {
                _svrhandler.mClose_Proxy();
            }

            return _htRtn;
        }
        #endregion

        #region 실행여부 확인...
        /// <summary>
        /// Returns true at the first other process whose name equals this process's name. An
        /// exception while listing processes is swallowed and reported as false.
        /// </summary>
        private bool umcs_IsRuning()
        {
            // The scan waits three seconds first, and that pause is added to every start-up that
            // calls this method.
            System.Threading.Thread.Sleep(3000);
            try
            {
                System.Diagnostics.Process MyProcess = System.Diagnostics.Process.GetCurrentProcess();
                System.Diagnostics.Process[] PC = System.Diagnostics.Process.GetProcesses();

                foreach (System.Diagnostics.Process NowProcess in PC)
                {
                    if (NowProcess.ProcessName == MyProcess.ProcessName && NowProcess.Id != MyProcess.Id)
                    {
                        return true;
                    }
                }
            }
            catch(System.Exception)
            {
            }
            return false;
        }
        #endregion

        #region 어플리케이션 버전 업데이트 여부 체크..
        /// <summary>
        /// Returns true only when the remote version is strictly greater than App.ThisVersionNo.
        /// Any error returns false.
        /// </summary>
        private bool branovan_isUpdate()
        {
            //배포 버전 체크 위한 xml 생성...
            try
            {
                // The running version is first written to ApplicationVerInfo.xml in the current
                // directory. If that write fails, the remote check is skipped and false is
                // returned.
                string _Path = System.IO.Directory.GetCurrentDirectory() + "\\ApplicationVerInfo.xml";

                System.Xml.Linq.XDocument _xdoc = new System.Xml.Linq.XDocument(
                    new System.Xml.Linq.XDeclaration("1.0", "UTF-8", null)
                );

                System.Xml.Linq.XElement _xeApplicationVerInfo = new System.Xml.Linq.XElement("ApplicationVerInfo");
                _xdoc.Add(_xeApplicationVerInfo);
                System.Xml.Linq.XElement _xeAppInfo = new System.Xml.Linq.XElement("AppInfo",
                                                    new System.Xml.Linq.XElement("version", App.ThisVersionNo)
                                                                         );
                _xeApplicationVerInfo.Add(_xeAppInfo);
                    
                _xdoc.Save(_Path, System.Xml.Linq.SaveOptions.None);
            }
            catch(Exception ex)
            {
                CommUtility.fAppendErrorLog("\n \n 버전정보 저장 오류: \n \n" + (ex.InnerException != null ? ex.InnerException.Source : "") + ex.Message);
                return false;
            }

            try
            {
                //업데이트 xml 이 있으면 가져와서 버전체크함...
                string _UrlXmlPath = "https://update.example/lite_net_v3_deploy/update/AppUpdateInfo.xml";
                string _SourcePath = System.IO.Directory.GetCurrentDirectory() + "\\ApplicationInfo.xml";
                string _Version = "";
                
                System.Xml.Linq.XDocument _AppInfoXML;
                System.Xml.XmlReaderSettings _ReaderSettings = new System.Xml.XmlReaderSettings();
                // DTD processing is prohibited, so a remote document that carries a DTD fails to
                // load and the method returns false.
                _ReaderSettings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                using (System.Xml.XmlReader _reader = System.Xml.XmlReader.Create(_UrlXmlPath, _ReaderSettings))
                {
                    _AppInfoXML = System.Xml.Linq.XDocument.Load(_reader);
                }
                // The remote file must contain ApplicationInfo/AppInfo. If either is missing,
                // Element returns null and the next call throws, which the catch below turns into
                // false. Only the first child named version is used.
                var _VerInfo = _AppInfoXML.Element("ApplicationInfo").Element("AppInfo")
                                          .Elements().Select(x1 => x1);

                foreach (var _a in _VerInfo)
                {
                    if (_a.Name.ToString().Trim() == "version")
                    {
                        _Version = _a.Value.ToString().Trim();
                        break;
                    }
                }

                if (string.IsNullOrWhiteSpace(_Version) == false)
                {
                    // Versions are compared as decimals, so "24.1022" becomes 24.1022. Text that
                    // does not parse stays 0.
                    Decimal _NewVersion = 0;
                    Decimal.TryParse(_Version.ToString(), out _NewVersion);

                    Decimal _ProgramVersion = 0;
                    Decimal.TryParse(App.ThisVersionNo.ToString(), out _ProgramVersion);

                    // For example, a running 24.1022 against a remote 24.1105 gives 24.1022 <
                    // 24.1105, so the remote document is saved as ApplicationInfo.xml and true is
                    // returned. Equal versions return false.
                    if (_ProgramVersion < _NewVersion)
                    {
                        _AppInfoXML.Save(_SourcePath, System.Xml.Linq.SaveOptions.None);
                        return true;
                    }
                }
            }
            catch(System.Exception ex)
            {
                return false;
            }

            return false;
        }
        #endregion
    }
}
