namespace ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Name="IService_CMS_Auth_M8", ConfigurationName="ServiceReference_CMS_Auth_M8.Service_CMS_Auth_M8")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.DBNull))]
    public interface Service_CMS_Auth_M8 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/CMS_Auth_Regist", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/CMS_Auth_RegistResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Regist CMS_Auth_Regist(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Regist argInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Auth_Regist", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Auth_RegistResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Regist NewClass_CMS_Auth_Regist();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/CMS_Auth_RegistedID", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/CMS_Auth_RegistedIDResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_RegistedID CMS_Auth_RegistedID(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_RegistedID argInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Auth_RegistedID", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Auth_RegistedIDResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_RegistedID NewClass_CMS_Auth_RegistedID();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/CMS_Auth_Info", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/CMS_Auth_InfoResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Info CMS_Auth_Info(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Info argInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Auth_Info", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Auth_InfoResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Info NewClass_CMS_Auth_Info();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/CMS_Auth_Info_Update", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/CMS_Auth_Info_UpdateResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Info_Update CMS_Auth_Info_Update(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Info_Update argInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Auth_Info_Update", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Auth_Info_UpdateResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Info_Update NewClass_CMS_Auth_Info_Update();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/CMS_Auth_Login_Out", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/CMS_Auth_Login_OutResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Log_Info CMS_Auth_Login_Out(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Log_Info argInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Auth_Log_Info", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Auth_Log_InfoResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Log_Info NewClass_CMS_Auth_Log_Info();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/CMS_VersionUpdate_LiteFree", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/CMS_VersionUpdate_LiteFreeResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_VersionUpdate_LiteFree_Info CMS_VersionUpdate_LiteFree(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_VersionUpdate_LiteFree_Info argInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_VersionUpdate_LiteFree_Info", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_VersionUpdate_LiteFree_InfoResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_VersionUpdate_LiteFree_Info NewClass_CMS_VersionUpdate_LiteFree_Info();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/CMS_CertifiedUpdate_Lite", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/CMS_CertifiedUpdate_LiteResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Certified_Update_Info CMS_CertifiedUpdate_Lite(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Certified_Update_Info argInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Certified_Update_Info", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Certified_Update_InfoResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Certified_Update_Info NewClass_CMS_Certified_Update_Info();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/CMS_Auth_CropInfo_Update", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/CMS_Auth_CropInfo_UpdateResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_CropInfo CMS_Auth_CropInfo_Update(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_CropInfo argInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Auth_CropInfo", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS_Auth_CropInfoResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_CropInfo NewClass_CMS_Auth_CropInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/CMS2_Auth_SiteInfo_Update", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/CMS2_Auth_SiteInfo_UpdateResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_SiteInfo CMS2_Auth_SiteInfo_Update(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_SiteInfo argInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS2_Auth_SiteInfo", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS2_Auth_SiteInfoResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_SiteInfo NewClass_CMS2_Auth_SiteInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/CMS2_Auth_SiteInfo_Select", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/CMS2_Auth_SiteInfo_SelectResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_SiteInfo CMS2_Auth_SiteInfo_Select(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_SiteInfo argInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/CMS2_Auth_Version_Update", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/CMS2_Auth_Version_UpdateResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_Version CMS2_Auth_Version_Update(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_Version argInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS2_Auth_Version", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS2_Auth_VersionResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_Version NewClass_CMS2_Auth_Version();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/CMS2_Auth_NetConnectInfo_Select", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/CMS2_Auth_NetConnectInfo_SelectResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_NetConnectInfo CMS2_Auth_NetConnectInfo_Select(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_NetConnectInfo argInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS2_Auth_NetConnectInfo", ReplyAction="http://tempuri.org/IService_CMS_Auth_M8/NewClass_CMS2_Auth_NetConnectInfoResponse")]
        ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_NetConnectInfo NewClass_CMS2_Auth_NetConnectInfo();
    }
}
