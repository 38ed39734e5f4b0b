namespace ChurchWebServiceOldLibary.ServiceReference_Master_Auth_V1
{


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Service_Master_Auth_V1Client : System.ServiceModel.ClientBase<IService_Master_Auth_V1>, IService_Master_Auth_V1
    {

        public Service_Master_Auth_V1Client()
        {
        }

        public Service_Master_Auth_V1Client(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public Service_Master_Auth_V1Client(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public Service_Master_Auth_V1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public Service_Master_Auth_V1Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public Master_Auth_CheckResult Master_Auth_Check(Master_Auth_Info arg_Auto_Info)
        {
            return base.Channel.Master_Auth_Check(arg_Auto_Info);
        }

        public Master_ProcessResult Master_Auth_Match(Master_Auth_Info arg_Auto_Info)
        {
            return base.Channel.Master_Auth_Match(arg_Auto_Info);
        }
    }
}
