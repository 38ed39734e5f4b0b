namespace ChurchWebServiceOldLibary.ServiceReference_Master_Auth_V1
{


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "Enum_User_Certificate", Namespace = "http://schemas.datacontract.org/2004/07/CMS_WebService")]
    public enum Enum_User_Certificate : int
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        n_Not_Auth = 0,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "ServiceReference_Master_Auth_V1.IService_Master_Auth_V1")]
    public interface IService_Master_Auth_V1
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IService_Master_Auth_V1/Master_Auth_Check", ReplyAction = "http://tempuri.org/IService_Master_Auth_V1/Master_Auth_CheckResponse")]
        Master_Auth_CheckResult Master_Auth_Check(Master_Auth_Info arg_Auto_Info);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IService_Master_Auth_V1/Master_Auth_Match", ReplyAction = "http://tempuri.org/IService_Master_Auth_V1/Master_Auth_MatchResponse")]
        Master_ProcessResult Master_Auth_Match(Master_Auth_Info arg_Auto_Info);
    }
}
