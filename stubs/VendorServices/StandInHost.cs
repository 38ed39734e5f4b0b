// Stand-in for the vendor's licence, registration and sign-in web services, which cannot be
// reached here. It serves the two contracts ChurchManager calls over basicHttpBinding:
// every licence and certification call refuses with -2006 (unregistered), registration and
// login refuse, the usage log is accepted, and the SMS history is empty.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml;
using ChurchWebServiceOldLibary.ServiceReference_CMS;
using ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8;

namespace VendorServices
{
    public static class StandInHost
    {
        /// <summary>Opens both services under the base address, e.g. http://127.0.0.1:18181/.</summary>
        public static ServiceHost[] Start(string baseAddress)
        {
            Uri root = new Uri(baseAddress.EndsWith("/") ? baseAddress : baseAddress + "/");
            ServiceHost auth = new ServiceHost(typeof(AuthService), new Uri(root, "Service_CMS_Auth_M8.svc"));
            auth.AddServiceEndpoint(typeof(Service_CMS_Auth_M8), new BasicHttpBinding(), "");
            ServiceHost cms = new ServiceHost(typeof(CmsService), new Uri(root, "Service_CMS.svc"));
            BasicHttpBinding cmsBinding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            cms.AddServiceEndpoint(typeof(IService_CMS), cmsBinding, "");
            foreach (ServiceHost host in new[] { auth, cms }) KnowDBNull(host);
            auth.Open();
            cms.Open();
            return new[] { auth, cms };
        }

        /// <summary>The program puts DBNull into the registration table; Mono ignores
        /// [ServiceKnownType], so the serializers are told of DBNull here.</summary>
        private static void KnowDBNull(ServiceHost host)
        {
            foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
            {
                foreach (OperationDescription operation in endpoint.Contract.Operations)
                {
                    DataContractSerializerOperationBehavior old = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                    if (old == null) continue;
                    operation.Behaviors.Remove(old);
                    operation.Behaviors.Add(new DBNullAwareBehavior(operation));
                }
            }
        }

        private class DBNullAwareBehavior : DataContractSerializerOperationBehavior
        {
            public DBNullAwareBehavior(OperationDescription operation) : base(operation) { }

            public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
            {
                return new DataContractSerializer(type, name, ns, With(knownTypes));
            }

            public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
            {
                return new DataContractSerializer(type, name, ns, With(knownTypes));
            }

            private static IEnumerable<Type> With(IList<Type> knownTypes)
            {
                List<Type> all = new List<Type>(knownTypes ?? new Type[0]);
                all.Add(typeof(DBNull));
                return all;
            }
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class AuthService : Service_CMS_Auth_M8
    {
        /// <summary>Usage logs received (member count, income, version, PC), newest last.</summary>
        public static readonly List<Dictionary<object, object>> LoginLog = new List<Dictionary<object, object>>();

        private static CMS_ProcessResult Result(bool complete, string code, string message)
        {
            return new CMS_ProcessResult { _ResultComplate = complete, _ResultCode = code, _ResultMessage = message, _ResultDateTime = DateTime.Now };
        }

        private static CMS_ProcessResult Unregistered()
        {
            return Result(false, "-2006", "등록되지 않은 회원입니다.");
        }

        public CMS_Auth_Regist CMS_Auth_Regist(CMS_Auth_Regist argInfo)
        {
            return new CMS_Auth_Regist { _Auth_Info_Table = new Dictionary<object, object>(), process_Result = Result(false, "-2005", "등록할 수 없습니다.") };
        }

        public CMS_Auth_Regist NewClass_CMS_Auth_Regist() { return new CMS_Auth_Regist { _Auth_Info_Table = new Dictionary<object, object>(), process_Result = Result(true, "0", "") }; }

        public CMS_Auth_RegistedID CMS_Auth_RegistedID(CMS_Auth_RegistedID argInfo)
        {
            return new CMS_Auth_RegistedID { _Auth_Id = argInfo._Auth_Id, _Auth_Is_RegistedID = true, process_Result = Result(false, "-9999", "사용할 수 없는 아이디입니다.") };
        }

        public CMS_Auth_RegistedID NewClass_CMS_Auth_RegistedID() { return new CMS_Auth_RegistedID { process_Result = Result(true, "0", "") }; }

        public CMS_Auth_Info CMS_Auth_Info(CMS_Auth_Info argInfo)
        {
            return new CMS_Auth_Info { _Auth_Id = argInfo._Auth_Id, _Auth_User_Table = new Dictionary<object, object>(), process_Result = Unregistered() };
        }

        public CMS_Auth_Info NewClass_CMS_Auth_Info() { return new CMS_Auth_Info { _Auth_User_Table = new Dictionary<object, object>(), process_Result = Result(true, "0", "") }; }

        public CMS_Auth_Info_Update CMS_Auth_Info_Update(CMS_Auth_Info_Update argInfo) { return new CMS_Auth_Info_Update { process_Result = Unregistered() }; }

        public CMS_Auth_Info_Update NewClass_CMS_Auth_Info_Update() { return new CMS_Auth_Info_Update { process_Result = Result(true, "0", "") }; }

        public CMS_Auth_Log_Info CMS_Auth_Login_Out(CMS_Auth_Log_Info argInfo)
        {
            lock (LoginLog) LoginLog.Add(argInfo._Auth_Check_Table ?? new Dictionary<object, object>());
            return new CMS_Auth_Log_Info { _Auth_Check_LoginOut = true, _Auth_Check_Table = new Dictionary<object, object>(), process_Result = Result(true, "0", "") };
        }

        public CMS_Auth_Log_Info NewClass_CMS_Auth_Log_Info() { return new CMS_Auth_Log_Info { _Auth_Check_Table = new Dictionary<object, object>(), process_Result = Result(true, "0", "") }; }

        public CMS_VersionUpdate_LiteFree_Info CMS_VersionUpdate_LiteFree(CMS_VersionUpdate_LiteFree_Info argInfo) { return new CMS_VersionUpdate_LiteFree_Info { _Auth_Id = argInfo._Auth_Id, process_Result = Unregistered() }; }

        public CMS_VersionUpdate_LiteFree_Info NewClass_CMS_VersionUpdate_LiteFree_Info() { return new CMS_VersionUpdate_LiteFree_Info { process_Result = Result(true, "0", "") }; }

        public CMS_Certified_Update_Info CMS_CertifiedUpdate_Lite(CMS_Certified_Update_Info argInfo) { return new CMS_Certified_Update_Info { _Auth_Id = argInfo._Auth_Id, process_Result = Unregistered() }; }

        public CMS_Certified_Update_Info NewClass_CMS_Certified_Update_Info() { return new CMS_Certified_Update_Info { process_Result = Result(true, "0", "") }; }

        public CMS_Auth_CropInfo CMS_Auth_CropInfo_Update(CMS_Auth_CropInfo argInfo) { return new CMS_Auth_CropInfo { _Auth_Id = argInfo._Auth_Id, crop_info = argInfo.crop_info, manager_info = argInfo.manager_info, process_Result = Result(true, "0", "") }; }

        public CMS_Auth_CropInfo NewClass_CMS_Auth_CropInfo() { return new CMS_Auth_CropInfo { crop_info = new Dictionary<object, object>(), manager_info = new Dictionary<object, object>(), process_Result = Result(true, "0", "") }; }

        public CMS2_Auth_SiteInfo CMS2_Auth_SiteInfo_Update(CMS2_Auth_SiteInfo argInfo) { return new CMS2_Auth_SiteInfo { _Auth_Id = argInfo._Auth_Id, site_info = argInfo.site_info, process_Result = Result(true, "0", "") }; }

        public CMS2_Auth_SiteInfo CMS2_Auth_SiteInfo_Select(CMS2_Auth_SiteInfo argInfo) { return new CMS2_Auth_SiteInfo { _Auth_Id = argInfo._Auth_Id, site_info = new Dictionary<object, object>(), process_Result = Result(true, "0", "") }; }

        public CMS2_Auth_SiteInfo NewClass_CMS2_Auth_SiteInfo() { return new CMS2_Auth_SiteInfo { site_info = new Dictionary<object, object>(), process_Result = Result(true, "0", "") }; }

        public CMS2_Auth_Version CMS2_Auth_Version_Update(CMS2_Auth_Version argInfo) { return new CMS2_Auth_Version { _Auth_Id = argInfo._Auth_Id, process_Result = Unregistered() }; }

        public CMS2_Auth_Version NewClass_CMS2_Auth_Version() { return new CMS2_Auth_Version { process_Result = Result(true, "0", "") }; }

        public CMS2_Auth_NetConnectInfo CMS2_Auth_NetConnectInfo_Select(CMS2_Auth_NetConnectInfo argInfo) { return new CMS2_Auth_NetConnectInfo { _Auth_Id = argInfo._Auth_Id, _ConnectInfo = new Dictionary<object, object>(), process_Result = Unregistered() }; }

        public CMS2_Auth_NetConnectInfo NewClass_CMS2_Auth_NetConnectInfo() { return new CMS2_Auth_NetConnectInfo { _ConnectInfo = new Dictionary<object, object>(), process_Result = Result(true, "0", "") }; }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class CmsService : IService_CMS
    {
        /// <summary>An answer with every table present: Mono loses the tables after a nil one.</summary>
        private static CMS_Info Answer(bool complete, string code, string message)
        {
            return new CMS_Info
            {
                IsCompleate = complete, IsCompleateSpecified = true, IsCompleateCode = code, ErrorMsg = message,
                customer_IsCanUsed = false, customer_IsCanUsedSpecified = true,
                customer_IsLogin = false, customer_IsLoginSpecified = true,
                dtCustomer = new CMS_INFO_DATA.CUSTOMER_MEMBERDataTable(),
                dtMessageSender = new CMS_INFO_DATA.Message_SenderDataTable(),
                dtMessageHistory = new CMS_INFO_DATA.Message_HistoryDataTable(),
                dtMessageCharge = new CMS_INFO_DATA.Message_ChargeDataTable(),
                dtMessageChargeHistory = new CMS_INFO_DATA.Message_ChargeDataTable(),
            };
        }

        public CMS_RegistResponse CMS_Regist(CMS_RegistRequest request) { return new CMS_RegistResponse(Answer(false, "IS_REGIST_FAIL", "등록할 수 없습니다.")); }

        public CMS_IsRegistedIDResponse CMS_IsRegistedID(CMS_IsRegistedIDRequest request) { return new CMS_IsRegistedIDResponse(Answer(false, "IS_REGISTED_ID", "사용할 수 없는 아이디입니다.")); }

        public CMS_LoginResponse CMS_Login(CMS_LoginRequest request) { return new CMS_LoginResponse(Answer(false, "IS_LOGIN_FAIL", "등록되지 않은 회원입니다.")); }

        public CMS_LogOutResponse CMS_LogOut(CMS_LogOutRequest request) { return new CMS_LogOutResponse(Answer(true, "IS_LOGOUT_COMPLATE", "")); }

        public CMS_SMS_BeMessageNumResponse CMS_SMS_BeMessageNum(CMS_SMS_BeMessageNumRequest request) { return new CMS_SMS_BeMessageNumResponse(0); }

        public CMS_SMS_SendResponse CMS_SMS_Send(CMS_SMS_SendRequest request) { return new CMS_SMS_SendResponse(Answer(false, "IS_SEND_FAIL", "잔여 문자가 없습니다.")); }

        public CMS_SMS_SendHistoryResponse CMS_SMS_SendHistory(CMS_SMS_SendHistoryRequest request) { return new CMS_SMS_SendHistoryResponse(Answer(true, "IS_HISTORY_COMPLATE", "")); }

        public CMS_SMS_ChargeResponse CMS_SMS_Charge(CMS_SMS_ChargeRequest request) { return new CMS_SMS_ChargeResponse(Answer(false, "IS_CHARGE_FAIL", "충전할 수 없습니다.")); }

        public CMS_SMS_ChargeHistoryResponse CMS_SMS_ChargeHistory(CMS_SMS_ChargeHistoryRequest request) { return new CMS_SMS_ChargeHistoryResponse(Answer(true, "IS_HISTORY_COMPLATE", "")); }
    }
}
