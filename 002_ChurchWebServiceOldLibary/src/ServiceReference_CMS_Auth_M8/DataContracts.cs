namespace ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8 {
    using System.Runtime.Serialization;
    using System;

    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS_Auth_Info", Namespace="http://schemas.datacontract.org/2004/07/CMS_WebService")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DBNull))]
    [System.SerializableAttribute()]
    public class CMS_Auth_Info : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<object, object> _Auth_User_TableField;
        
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
        public System.Collections.Generic.Dictionary<object, object> _Auth_User_Table {
            get {
                return this._Auth_User_TableField;
            }
            set {
                if ((object.ReferenceEquals(this._Auth_User_TableField, value) != true)) {
                    this._Auth_User_TableField = value;
                    this.RaisePropertyChanged("_Auth_User_Table");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS_Auth_Info_Update", Namespace="http://schemas.datacontract.org/2004/07/CMS_WebService")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DBNull))]
    [System.SerializableAttribute()]
    public class CMS_Auth_Info_Update : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_IdField;
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS_Auth_Log_Info", Namespace="http://schemas.datacontract.org/2004/07/CMS_WebService")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DBNull))]
    [System.SerializableAttribute()]
    public class CMS_Auth_Log_Info : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool _Auth_Check_LoginOutField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<object, object> _Auth_Check_TableField;
        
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
        public bool _Auth_Check_LoginOut {
            get {
                return this._Auth_Check_LoginOutField;
            }
            set {
                if ((this._Auth_Check_LoginOutField.Equals(value) != true)) {
                    this._Auth_Check_LoginOutField = value;
                    this.RaisePropertyChanged("_Auth_Check_LoginOut");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<object, object> _Auth_Check_Table {
            get {
                return this._Auth_Check_TableField;
            }
            set {
                if ((object.ReferenceEquals(this._Auth_Check_TableField, value) != true)) {
                    this._Auth_Check_TableField = value;
                    this.RaisePropertyChanged("_Auth_Check_Table");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS_VersionUpdate_LiteFree_Info", Namespace="http://schemas.datacontract.org/2004/07/CMS_WebService")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DBNull))]
    [System.SerializableAttribute()]
    public class CMS_VersionUpdate_LiteFree_Info : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_UidField;
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS_Certified_Update_Info", Namespace="http://schemas.datacontract.org/2004/07/CMS_WebService")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DBNull))]
    [System.SerializableAttribute()]
    public class CMS_Certified_Update_Info : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _user_pcField;
        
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
        public string _user_pc {
            get {
                return this._user_pcField;
            }
            set {
                if ((object.ReferenceEquals(this._user_pcField, value) != true)) {
                    this._user_pcField = value;
                    this.RaisePropertyChanged("_user_pc");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS_Auth_CropInfo", Namespace="http://schemas.datacontract.org/2004/07/CMS_WebService")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DBNull))]
    [System.SerializableAttribute()]
    public class CMS_Auth_CropInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_UidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<object, object> crop_infoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<object, object> manager_infoField;
        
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
        public System.Collections.Generic.Dictionary<object, object> crop_info {
            get {
                return this.crop_infoField;
            }
            set {
                if ((object.ReferenceEquals(this.crop_infoField, value) != true)) {
                    this.crop_infoField = value;
                    this.RaisePropertyChanged("crop_info");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<object, object> manager_info {
            get {
                return this.manager_infoField;
            }
            set {
                if ((object.ReferenceEquals(this.manager_infoField, value) != true)) {
                    this.manager_infoField = value;
                    this.RaisePropertyChanged("manager_info");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS2_Auth_SiteInfo", Namespace="http://schemas.datacontract.org/2004/07/CMS_WebService")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DBNull))]
    [System.SerializableAttribute()]
    public class CMS2_Auth_SiteInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_UidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<object, object> site_infoField;
        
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
        public System.Collections.Generic.Dictionary<object, object> site_info {
            get {
                return this.site_infoField;
            }
            set {
                if ((object.ReferenceEquals(this.site_infoField, value) != true)) {
                    this.site_infoField = value;
                    this.RaisePropertyChanged("site_info");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS2_Auth_Version", Namespace="http://schemas.datacontract.org/2004/07/CMS_WebService")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DBNull))]
    [System.SerializableAttribute()]
    public class CMS2_Auth_Version : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_IdField;
        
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
