namespace ChurchWebServiceOldLibary.ServiceReference_CMS {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_LogOut", WrapperNamespace="http://noname.com/CMS_Info/CMS", IsWrapped=true)]
    public class CMS_LogOutRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo;
        
        public CMS_LogOutRequest() {
        }
        
        public CMS_LogOutRequest(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo) {
            this.argInfo = argInfo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_LogOutResponse", WrapperNamespace="http://noname.com/CMS_Info/CMS", IsWrapped=true)]
    public class CMS_LogOutResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_LogOutResult;
        
        public CMS_LogOutResponse() {
        }
        
        public CMS_LogOutResponse(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_LogOutResult) {
            this.CMS_LogOutResult = CMS_LogOutResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_SMS_BeMessageNum", WrapperNamespace="http://noname.com/CMS_Info/CMS", IsWrapped=true)]
    public class CMS_SMS_BeMessageNumRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string argID;
        
        public CMS_SMS_BeMessageNumRequest() {
        }
        
        public CMS_SMS_BeMessageNumRequest(string argID) {
            this.argID = argID;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_SMS_BeMessageNumResponse", WrapperNamespace="http://noname.com/CMS_Info/CMS", IsWrapped=true)]
    public class CMS_SMS_BeMessageNumResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=0)]
        public int CMS_SMS_BeMessageNumResult;
        
        public CMS_SMS_BeMessageNumResponse() {
        }
        
        public CMS_SMS_BeMessageNumResponse(int CMS_SMS_BeMessageNumResult) {
            this.CMS_SMS_BeMessageNumResult = CMS_SMS_BeMessageNumResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_SMS_Send", WrapperNamespace="http://noname.com/CMS_Info/CMS", IsWrapped=true)]
    public class CMS_SMS_SendRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=1)]
        public int argMsgCnt;
        
        public CMS_SMS_SendRequest() {
        }
        
        public CMS_SMS_SendRequest(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo, int argMsgCnt) {
            this.argInfo = argInfo;
            this.argMsgCnt = argMsgCnt;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_SMS_SendResponse", WrapperNamespace="http://noname.com/CMS_Info/CMS", IsWrapped=true)]
    public class CMS_SMS_SendResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_SMS_SendResult;
        
        public CMS_SMS_SendResponse() {
        }
        
        public CMS_SMS_SendResponse(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_SMS_SendResult) {
            this.CMS_SMS_SendResult = CMS_SMS_SendResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_SMS_SendHistory", WrapperNamespace="http://noname.com/CMS_Info/CMS", IsWrapped=true)]
    public class CMS_SMS_SendHistoryRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string argID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> argDateStart;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> argDateEnd;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string argType1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string argType2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string argType3;
        
        public CMS_SMS_SendHistoryRequest() {
        }
        
        public CMS_SMS_SendHistoryRequest(string argID, System.Nullable<System.DateTime> argDateStart, System.Nullable<System.DateTime> argDateEnd, string argType1, string argType2, string argType3) {
            this.argID = argID;
            this.argDateStart = argDateStart;
            this.argDateEnd = argDateEnd;
            this.argType1 = argType1;
            this.argType2 = argType2;
            this.argType3 = argType3;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_SMS_SendHistoryResponse", WrapperNamespace="http://noname.com/CMS_Info/CMS", IsWrapped=true)]
    public class CMS_SMS_SendHistoryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_SMS_SendHistoryResult;
        
        public CMS_SMS_SendHistoryResponse() {
        }
        
        public CMS_SMS_SendHistoryResponse(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_SMS_SendHistoryResult) {
            this.CMS_SMS_SendHistoryResult = CMS_SMS_SendHistoryResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_SMS_Charge", WrapperNamespace="http://noname.com/CMS_Info/CMS", IsWrapped=true)]
    public class CMS_SMS_ChargeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo;
        
        public CMS_SMS_ChargeRequest() {
        }
        
        public CMS_SMS_ChargeRequest(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo) {
            this.argInfo = argInfo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_SMS_ChargeResponse", WrapperNamespace="http://noname.com/CMS_Info/CMS", IsWrapped=true)]
    public class CMS_SMS_ChargeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_SMS_ChargeResult;
        
        public CMS_SMS_ChargeResponse() {
        }
        
        public CMS_SMS_ChargeResponse(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_SMS_ChargeResult) {
            this.CMS_SMS_ChargeResult = CMS_SMS_ChargeResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_SMS_ChargeHistory", WrapperNamespace="http://noname.com/CMS_Info/CMS", IsWrapped=true)]
    public class CMS_SMS_ChargeHistoryRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string argID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> argDateStart;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> argDateEnd;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string argType1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string argType2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string argType3;
        
        public CMS_SMS_ChargeHistoryRequest() {
        }
        
        public CMS_SMS_ChargeHistoryRequest(string argID, System.Nullable<System.DateTime> argDateStart, System.Nullable<System.DateTime> argDateEnd, string argType1, string argType2, string argType3) {
            this.argID = argID;
            this.argDateStart = argDateStart;
            this.argDateEnd = argDateEnd;
            this.argType1 = argType1;
            this.argType2 = argType2;
            this.argType3 = argType3;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CMS_SMS_ChargeHistoryResponse", WrapperNamespace="http://noname.com/CMS_Info/CMS", IsWrapped=true)]
    public class CMS_SMS_ChargeHistoryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://noname.com/CMS_Info/CMS", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_SMS_ChargeHistoryResult;
        
        public CMS_SMS_ChargeHistoryResponse() {
        }
        
        public CMS_SMS_ChargeHistoryResponse(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_SMS_ChargeHistoryResult) {
            this.CMS_SMS_ChargeHistoryResult = CMS_SMS_ChargeHistoryResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Service_CMSClient : System.ServiceModel.ClientBase<ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS>, ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS {
        
        public Service_CMSClient() {
        }
        
        public Service_CMSClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Service_CMSClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service_CMSClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service_CMSClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_RegistResponse ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS.CMS_Regist(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_RegistRequest request) {
            return base.Channel.CMS_Regist(request);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_Regist(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo) {
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_RegistRequest inValue = new ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_RegistRequest();
            inValue.argInfo = argInfo;
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_RegistResponse retVal = ((ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS)(this)).CMS_Regist(inValue);
            return retVal.CMS_RegistResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_IsRegistedIDResponse ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS.CMS_IsRegistedID(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_IsRegistedIDRequest request) {
            return base.Channel.CMS_IsRegistedID(request);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_IsRegistedID(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo) {
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_IsRegistedIDRequest inValue = new ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_IsRegistedIDRequest();
            inValue.argInfo = argInfo;
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_IsRegistedIDResponse retVal = ((ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS)(this)).CMS_IsRegistedID(inValue);
            return retVal.CMS_IsRegistedIDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_LoginResponse ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS.CMS_Login(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_LoginRequest request) {
            return base.Channel.CMS_Login(request);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_Login(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo) {
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_LoginRequest inValue = new ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_LoginRequest();
            inValue.argInfo = argInfo;
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_LoginResponse retVal = ((ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS)(this)).CMS_Login(inValue);
            return retVal.CMS_LoginResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_LogOutResponse ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS.CMS_LogOut(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_LogOutRequest request) {
            return base.Channel.CMS_LogOut(request);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_LogOut(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo) {
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_LogOutRequest inValue = new ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_LogOutRequest();
            inValue.argInfo = argInfo;
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_LogOutResponse retVal = ((ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS)(this)).CMS_LogOut(inValue);
            return retVal.CMS_LogOutResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_BeMessageNumResponse ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS.CMS_SMS_BeMessageNum(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_BeMessageNumRequest request) {
            return base.Channel.CMS_SMS_BeMessageNum(request);
        }
        
        public int CMS_SMS_BeMessageNum(string argID) {
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_BeMessageNumRequest inValue = new ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_BeMessageNumRequest();
            inValue.argID = argID;
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_BeMessageNumResponse retVal = ((ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS)(this)).CMS_SMS_BeMessageNum(inValue);
            return retVal.CMS_SMS_BeMessageNumResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_SendResponse ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS.CMS_SMS_Send(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_SendRequest request) {
            return base.Channel.CMS_SMS_Send(request);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_SMS_Send(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo, int argMsgCnt) {
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_SendRequest inValue = new ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_SendRequest();
            inValue.argInfo = argInfo;
            inValue.argMsgCnt = argMsgCnt;
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_SendResponse retVal = ((ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS)(this)).CMS_SMS_Send(inValue);
            return retVal.CMS_SMS_SendResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_SendHistoryResponse ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS.CMS_SMS_SendHistory(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_SendHistoryRequest request) {
            return base.Channel.CMS_SMS_SendHistory(request);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_SMS_SendHistory(string argID, System.Nullable<System.DateTime> argDateStart, System.Nullable<System.DateTime> argDateEnd, string argType1, string argType2, string argType3) {
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_SendHistoryRequest inValue = new ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_SendHistoryRequest();
            inValue.argID = argID;
            inValue.argDateStart = argDateStart;
            inValue.argDateEnd = argDateEnd;
            inValue.argType1 = argType1;
            inValue.argType2 = argType2;
            inValue.argType3 = argType3;
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_SendHistoryResponse retVal = ((ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS)(this)).CMS_SMS_SendHistory(inValue);
            return retVal.CMS_SMS_SendHistoryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_ChargeResponse ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS.CMS_SMS_Charge(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_ChargeRequest request) {
            return base.Channel.CMS_SMS_Charge(request);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_SMS_Charge(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info argInfo) {
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_ChargeRequest inValue = new ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_ChargeRequest();
            inValue.argInfo = argInfo;
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_ChargeResponse retVal = ((ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS)(this)).CMS_SMS_Charge(inValue);
            return retVal.CMS_SMS_ChargeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_ChargeHistoryResponse ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS.CMS_SMS_ChargeHistory(ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_ChargeHistoryRequest request) {
            return base.Channel.CMS_SMS_ChargeHistory(request);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_Info CMS_SMS_ChargeHistory(string argID, System.Nullable<System.DateTime> argDateStart, System.Nullable<System.DateTime> argDateEnd, string argType1, string argType2, string argType3) {
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_ChargeHistoryRequest inValue = new ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_ChargeHistoryRequest();
            inValue.argID = argID;
            inValue.argDateStart = argDateStart;
            inValue.argDateEnd = argDateEnd;
            inValue.argType1 = argType1;
            inValue.argType2 = argType2;
            inValue.argType3 = argType3;
            ChurchWebServiceOldLibary.ServiceReference_CMS.CMS_SMS_ChargeHistoryResponse retVal = ((ChurchWebServiceOldLibary.ServiceReference_CMS.IService_CMS)(this)).CMS_SMS_ChargeHistory(inValue);
            return retVal.CMS_SMS_ChargeHistoryResult;
        }
    }
}
