namespace ChurchWebServiceOldLibary.ServiceReference_CMS
{


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://noname.com/CMS_Info/CMS", ConfigurationName = "ServiceReference_CMS.IService_CMS", SessionMode = System.ServiceModel.SessionMode.NotAllowed)]
    public interface IService_CMS
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_Regist", ReplyAction = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_RegistResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CMS_RegistResponse CMS_Regist(CMS_RegistRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_IsRegistedID", ReplyAction = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_IsRegistedIDResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CMS_IsRegistedIDResponse CMS_IsRegistedID(CMS_IsRegistedIDRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_Login", ReplyAction = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_LoginResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CMS_LoginResponse CMS_Login(CMS_LoginRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_LogOut", ReplyAction = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_LogOutResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CMS_LogOutResponse CMS_LogOut(CMS_LogOutRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_SMS_BeMessageNum", ReplyAction = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_SMS_BeMessageNumResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CMS_SMS_BeMessageNumResponse CMS_SMS_BeMessageNum(CMS_SMS_BeMessageNumRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_SMS_Send", ReplyAction = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_SMS_SendResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CMS_SMS_SendResponse CMS_SMS_Send(CMS_SMS_SendRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_SMS_SendHistory", ReplyAction = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_SMS_SendHistoryResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CMS_SMS_SendHistoryResponse CMS_SMS_SendHistory(CMS_SMS_SendHistoryRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_SMS_Charge", ReplyAction = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_SMS_ChargeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CMS_SMS_ChargeResponse CMS_SMS_Charge(CMS_SMS_ChargeRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_SMS_ChargeHistory", ReplyAction = "http://noname.com/CMS_Info/CMS/IService_CMS/CMS_SMS_ChargeHistoryResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        CMS_SMS_ChargeHistoryResponse CMS_SMS_ChargeHistory(CMS_SMS_ChargeHistoryRequest request);
    }
}
