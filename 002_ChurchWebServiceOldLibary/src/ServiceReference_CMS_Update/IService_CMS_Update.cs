namespace ChurchWebServiceOldLibary.ServiceReference_CMS_Update {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference_CMS_Update.IService_CMS_Update")]
    public interface IService_CMS_Update {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService_CMS_Update/CMS_Update_Certification", ReplyAction="http://tempuri.org/IService_CMS_Update/CMS_Update_CertificationResponse")]
        CMS_Update_Info_Response CMS_Update_Certification(CMS_Update_Info_Request cmsRequest);
    }
}
