namespace ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS2_Auth_NetConnectInfo", Namespace="http://schemas.datacontract.org/2004/07/CMS_WebService")]
    [System.SerializableAttribute()]
    public class CMS2_Auth_NetConnectInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_UidField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<object, object> _ConnectInfoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CMS_ProcessResult process_ResultField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _Auth_Id {
            get {
                return this._Auth_IdField;
            }
            set {
                if ((object.ReferenceEquals(this._Auth_IdField, value) != true)) {
                    this._Auth_IdField = value;
                    this.RaisePropertyChanged("_Auth_Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _Auth_Uid {
            get {
                return this._Auth_UidField;
            }
            set {
                if ((object.ReferenceEquals(this._Auth_UidField, value) != true)) {
                    this._Auth_UidField = value;
                    this.RaisePropertyChanged("_Auth_Uid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<object, object> _ConnectInfo {
            get {
                return this._ConnectInfoField;
            }
            set {
                if ((object.ReferenceEquals(this._ConnectInfoField, value) != true)) {
                    this._ConnectInfoField = value;
                    this.RaisePropertyChanged("_ConnectInfo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public CMS_ProcessResult process_Result {
            get {
                return this.process_ResultField;
            }
            set {
                if ((object.ReferenceEquals(this.process_ResultField, value) != true)) {
                    this.process_ResultField = value;
                    this.RaisePropertyChanged("process_Result");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8 {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Service_CMS_Auth_M8Client : System.ServiceModel.ClientBase<ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.Service_CMS_Auth_M8>, ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.Service_CMS_Auth_M8 {
        
        public Service_CMS_Auth_M8Client() {
        }
        
        public Service_CMS_Auth_M8Client(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Service_CMS_Auth_M8Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service_CMS_Auth_M8Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service_CMS_Auth_M8Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Regist CMS_Auth_Regist(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Regist argInfo) {
            return base.Channel.CMS_Auth_Regist(argInfo);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Regist NewClass_CMS_Auth_Regist() {
            return base.Channel.NewClass_CMS_Auth_Regist();
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_RegistedID CMS_Auth_RegistedID(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_RegistedID argInfo) {
            return base.Channel.CMS_Auth_RegistedID(argInfo);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_RegistedID NewClass_CMS_Auth_RegistedID() {
            return base.Channel.NewClass_CMS_Auth_RegistedID();
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Info CMS_Auth_Info(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Info argInfo) {
            return base.Channel.CMS_Auth_Info(argInfo);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Info NewClass_CMS_Auth_Info() {
            return base.Channel.NewClass_CMS_Auth_Info();
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Info_Update CMS_Auth_Info_Update(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Info_Update argInfo) {
            return base.Channel.CMS_Auth_Info_Update(argInfo);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Info_Update NewClass_CMS_Auth_Info_Update() {
            return base.Channel.NewClass_CMS_Auth_Info_Update();
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Log_Info CMS_Auth_Login_Out(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Log_Info argInfo) {
            return base.Channel.CMS_Auth_Login_Out(argInfo);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_Log_Info NewClass_CMS_Auth_Log_Info() {
            return base.Channel.NewClass_CMS_Auth_Log_Info();
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_VersionUpdate_LiteFree_Info CMS_VersionUpdate_LiteFree(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_VersionUpdate_LiteFree_Info argInfo) {
            return base.Channel.CMS_VersionUpdate_LiteFree(argInfo);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_VersionUpdate_LiteFree_Info NewClass_CMS_VersionUpdate_LiteFree_Info() {
            return base.Channel.NewClass_CMS_VersionUpdate_LiteFree_Info();
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Certified_Update_Info CMS_CertifiedUpdate_Lite(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Certified_Update_Info argInfo) {
            return base.Channel.CMS_CertifiedUpdate_Lite(argInfo);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Certified_Update_Info NewClass_CMS_Certified_Update_Info() {
            return base.Channel.NewClass_CMS_Certified_Update_Info();
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_CropInfo CMS_Auth_CropInfo_Update(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_CropInfo argInfo) {
            return base.Channel.CMS_Auth_CropInfo_Update(argInfo);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS_Auth_CropInfo NewClass_CMS_Auth_CropInfo() {
            return base.Channel.NewClass_CMS_Auth_CropInfo();
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_SiteInfo CMS2_Auth_SiteInfo_Update(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_SiteInfo argInfo) {
            return base.Channel.CMS2_Auth_SiteInfo_Update(argInfo);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_SiteInfo CMS2_Auth_SiteInfo_Select(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_SiteInfo argInfo) {
            return base.Channel.CMS2_Auth_SiteInfo_Select(argInfo);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_SiteInfo NewClass_CMS2_Auth_SiteInfo() {
            return base.Channel.NewClass_CMS2_Auth_SiteInfo();
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_Version CMS2_Auth_Version_Update(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_Version argInfo) {
            return base.Channel.CMS2_Auth_Version_Update(argInfo);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_Version NewClass_CMS2_Auth_Version() {
            return base.Channel.NewClass_CMS2_Auth_Version();
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_NetConnectInfo CMS2_Auth_NetConnectInfo_Select(ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_NetConnectInfo argInfo) {
            return base.Channel.CMS2_Auth_NetConnectInfo_Select(argInfo);
        }
        
        public ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8.CMS2_Auth_NetConnectInfo NewClass_CMS2_Auth_NetConnectInfo() {
            return base.Channel.NewClass_CMS2_Auth_NetConnectInfo();
        }
    }
}
