namespace ChurchWebServiceOldLibary.ServiceReference_CMS_Update {
    using System.Diagnostics;
    using System.ComponentModel;
    using System;
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS_Update_Info_Response", Namespace="http://noname.com/CMS_Info/Info")]
    public class CMS_Update_Info_Response : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string errorCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string errorMsgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string errorMsgSystemField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isCompleateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string isCompleateCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> c_is_blockField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string c_is_block_commentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> c_is_block_levelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string c_version_codeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> c_version_modify_dateField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorCode {
            get {
                return this.errorCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.errorCodeField, value) != true)) {
                    this.errorCodeField = value;
                    this.RaisePropertyChanged("ErrorCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMsg {
            get {
                return this.errorMsgField;
            }
            set {
                if ((object.ReferenceEquals(this.errorMsgField, value) != true)) {
                    this.errorMsgField = value;
                    this.RaisePropertyChanged("ErrorMsg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMsgSystem {
            get {
                return this.errorMsgSystemField;
            }
            set {
                if ((object.ReferenceEquals(this.errorMsgSystemField, value) != true)) {
                    this.errorMsgSystemField = value;
                    this.RaisePropertyChanged("ErrorMsgSystem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCompleate {
            get {
                return this.isCompleateField;
            }
            set {
                if ((this.isCompleateField.Equals(value) != true)) {
                    this.isCompleateField = value;
                    this.RaisePropertyChanged("IsCompleate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IsCompleateCode {
            get {
                return this.isCompleateCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.isCompleateCodeField, value) != true)) {
                    this.isCompleateCodeField = value;
                    this.RaisePropertyChanged("IsCompleateCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> c_is_block {
            get {
                return this.c_is_blockField;
            }
            set {
                if ((this.c_is_blockField.Equals(value) != true)) {
                    this.c_is_blockField = value;
                    this.RaisePropertyChanged("c_is_block");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string c_is_block_comment {
            get {
                return this.c_is_block_commentField;
            }
            set {
                if ((object.ReferenceEquals(this.c_is_block_commentField, value) != true)) {
                    this.c_is_block_commentField = value;
                    this.RaisePropertyChanged("c_is_block_comment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> c_is_block_level {
            get {
                return this.c_is_block_levelField;
            }
            set {
                if ((this.c_is_block_levelField.Equals(value) != true)) {
                    this.c_is_block_levelField = value;
                    this.RaisePropertyChanged("c_is_block_level");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string c_version_code {
            get {
                return this.c_version_codeField;
            }
            set {
                if ((object.ReferenceEquals(this.c_version_codeField, value) != true)) {
                    this.c_version_codeField = value;
                    this.RaisePropertyChanged("c_version_code");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> c_version_modify_date {
            get {
                return this.c_version_modify_dateField;
            }
            set {
                if ((this.c_version_modify_dateField.Equals(value) != true)) {
                    this.c_version_modify_dateField = value;
                    this.RaisePropertyChanged("c_version_modify_date");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Service_CMS_UpdateClient : System.ServiceModel.ClientBase<IService_CMS_Update>, IService_CMS_Update {
        public Service_CMS_UpdateClient() {
        }

        public Service_CMS_UpdateClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public Service_CMS_UpdateClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public Service_CMS_UpdateClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public Service_CMS_UpdateClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public CMS_Update_Info_Response CMS_Update_Certification(CMS_Update_Info_Request cmsRequest) {
            return base.Channel.CMS_Update_Certification(cmsRequest);
        }
    }
}
