namespace ChurchWebServiceOldLibary.ServiceReference_CMS {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_Regist", WrapperNamespace="http://veltavik.example/CMS_Info/CMS", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CMS_RegistRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://veltavik.example/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo;
        
        /// <remarks/>
        public CMS_RegistRequest() {
        }
        
        /// <remarks/>
        public CMS_RegistRequest(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo) {
            this.argInfo = argInfo;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_RegistResponse", WrapperNamespace="http://veltavik.example/CMS_Info/CMS", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CMS_RegistResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://veltavik.example/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_RegistResult;
        
        /// <remarks/>
        public CMS_RegistResponse() {
        }
        
        /// <remarks/>
        public CMS_RegistResponse(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_RegistResult) {
            this.CMS_RegistResult = CMS_RegistResult;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_IsRegistedID", WrapperNamespace="http://veltavik.example/CMS_Info/CMS", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CMS_IsRegistedIDRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://veltavik.example/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo;
        
        /// <remarks/>
        public CMS_IsRegistedIDRequest() {
        }
        
        /// <remarks/>
        public CMS_IsRegistedIDRequest(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo) {
            this.argInfo = argInfo;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_IsRegistedIDResponse", WrapperNamespace="http://veltavik.example/CMS_Info/CMS", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CMS_IsRegistedIDResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://veltavik.example/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_IsRegistedIDResult;
        
        /// <remarks/>
        public CMS_IsRegistedIDResponse() {
        }
        
        /// <remarks/>
        public CMS_IsRegistedIDResponse(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_IsRegistedIDResult) {
            this.CMS_IsRegistedIDResult = CMS_IsRegistedIDResult;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_Login", WrapperNamespace="http://veltavik.example/CMS_Info/CMS", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CMS_LoginRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://veltavik.example/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo;
        
        /// <remarks/>
        public CMS_LoginRequest() {
        }
        
        /// <remarks/>
        public CMS_LoginRequest(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo) {
            this.argInfo = argInfo;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_LoginResponse", WrapperNamespace="http://veltavik.example/CMS_Info/CMS", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CMS_LoginResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://veltavik.example/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_LoginResult;
        
        /// <remarks/>
        public CMS_LoginResponse() {
        }
        
        /// <remarks/>
        public CMS_LoginResponse(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_LoginResult) {
            this.CMS_LoginResult = CMS_LoginResult;
        }
    }
}
