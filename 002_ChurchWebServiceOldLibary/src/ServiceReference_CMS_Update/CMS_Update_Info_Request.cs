namespace ChurchWebServiceOldLibary.ServiceReference_CMS_Update {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS_Update_Info_Request", Namespace="http://noname.com/CMS_Info/Info")]
    [System.SerializableAttribute()]
    public class CMS_Update_Info_Request : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string c_addressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string c_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> c_info_christ_cntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string c_info_version_nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string c_info_version_numField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string c_managerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string c_nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string c_passwordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string c_telField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
        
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
        public string c_address {
            get {
                return this.c_addressField;
            }
            set {
                if ((object.ReferenceEquals(this.c_addressField, value) != true)) {
                    this.c_addressField = value;
                    this.RaisePropertyChanged("c_address");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string c_id {
            get {
                return this.c_idField;
            }
            set {
                if ((object.ReferenceEquals(this.c_idField, value) != true)) {
                    this.c_idField = value;
                    this.RaisePropertyChanged("c_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> c_info_christ_cnt {
            get {
                return this.c_info_christ_cntField;
            }
            set {
                if ((c_info_christ_cntField.Equals(value) != true)) {
                    this.c_info_christ_cntField = value;
                    this.RaisePropertyChanged("c_info_christ_cnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string c_info_version_name {
            get {
                return this.c_info_version_nameField;
            }
            set {
                if ((object.ReferenceEquals(this.c_info_version_nameField, value) != true)) {
                    this.c_info_version_nameField = value;
                    this.RaisePropertyChanged("c_info_version_name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string c_info_version_num {
            get {
                return this.c_info_version_numField;
            }
            set {
                if ((object.ReferenceEquals(this.c_info_version_numField, value) != true)) {
                    this.c_info_version_numField = value;
                    this.RaisePropertyChanged("c_info_version_num");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string c_manager {
            get {
                return this.c_managerField;
            }
            set {
                if ((object.ReferenceEquals(this.c_managerField, value) != true)) {
                    this.c_managerField = value;
                    this.RaisePropertyChanged("c_manager");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string c_name {
            get {
                return this.c_nameField;
            }
            set {
                if ((object.ReferenceEquals(this.c_nameField, value) != true)) {
                    this.c_nameField = value;
                    this.RaisePropertyChanged("c_name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string c_password {
            get {
                return this.c_passwordField;
            }
            set {
                if ((object.ReferenceEquals(this.c_passwordField, value) != true)) {
                    this.c_passwordField = value;
                    this.RaisePropertyChanged("c_password");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string c_tel {
            get {
                return this.c_telField;
            }
            set {
                if ((object.ReferenceEquals(this.c_telField, value) != true)) {
                    this.c_telField = value;
                    this.RaisePropertyChanged("c_tel");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler2;
                do {
                    PropertyChangedHandler2 = PropertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(PropertyChangedHandler2, value)));
                    PropertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, PropertyChangedHandler3, PropertyChangedHandler2);
                }
                    while ((object.ReferenceEquals(PropertyChangedHandler, PropertyChangedHandler2) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler2;
                do {
                    PropertyChangedHandler2 = PropertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(PropertyChangedHandler2, value)));
                    PropertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, PropertyChangedHandler3, PropertyChangedHandler2);
                }
                    while ((object.ReferenceEquals(PropertyChangedHandler, PropertyChangedHandler2) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
