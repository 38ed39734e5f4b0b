using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.Serialization;
using ChurchWebServiceOldLibary.ServiceReference_CMS;
using System.Xml.Serialization;
using ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8;
namespace ChurchWebServiceOldLibary
{
    public class WcfService_CMS
    {
        private static Service_CMSClient _proxy = null;
        private static CMS_Info _cmsInfo = null;
        public WcfService_CMS()
        {
            _proxy = new ServiceReference_CMS.Service_CMSClient("BasicHttpBinding_IService_CMS");
            _cmsInfo = new CMS_Info();
            _cmsInfo.dtCustomer =  new CMS_INFO_DATA.CUSTOMER_MEMBERDataTable();
            _cmsInfo.dtMessageSender = new CMS_INFO_DATA.Message_SenderDataTable();
            _cmsInfo.dtMessageHistory = new CMS_INFO_DATA.Message_HistoryDataTable();
            _cmsInfo.dtMessageCharge = new CMS_INFO_DATA.Message_ChargeDataTable();
            _cmsInfo.dtMessageChargeHistory = new CMS_INFO_DATA.Message_ChargeDataTable();
        }
        public static void mInit_Data()
        {
            _proxy = new ServiceReference_CMS.Service_CMSClient("BasicHttpBinding_IService_CMS");
            if (_cmsInfo == null)
                _cmsInfo = new CMS_Info();
            if(_cmsInfo.dtCustomer == null)
                _cmsInfo.dtCustomer = new CMS_INFO_DATA.CUSTOMER_MEMBERDataTable();
            if (_cmsInfo.dtMessageSender == null)
                _cmsInfo.dtMessageSender = new CMS_INFO_DATA.Message_SenderDataTable();
            if (_cmsInfo.dtMessageHistory == null)
                _cmsInfo.dtMessageHistory = new CMS_INFO_DATA.Message_HistoryDataTable();
            if (_cmsInfo.dtMessageCharge == null)
                _cmsInfo.dtMessageCharge = new CMS_INFO_DATA.Message_ChargeDataTable();
            if (_cmsInfo.dtMessageChargeHistory == null)
                _cmsInfo.dtMessageChargeHistory = new CMS_INFO_DATA.Message_ChargeDataTable();
        }
        public static void mInit_Proxy()
        {
            _proxy = new ServiceReference_CMS.Service_CMSClient("BasicHttpBinding_IService_CMS");
        }
        public static Service_CMSClient cmsProxy { get { return _proxy; }  }
        public static CMS_Info cmsInfo { get { return _cmsInfo; } }
    }
    public class WcfService_CMS_M8
    {
        public Service_CMS_Auth_M8Client _proxy { get; set; }

        public WcfService_CMS_M8()
        {
            mInit_Proxy();
        }
        public void mInit_Proxy()
        {
            if(_proxy == null)
            {
                _proxy = new ServiceReference_CMS_Auth_M8.Service_CMS_Auth_M8Client("BasicHttpBinding_IService_CMS_Auth_M8");
            }
            else
            {
                if(_proxy.State != System.ServiceModel.CommunicationState.Closed)
                {
                    mClose_Proxy();
                    _proxy = null;
                }
                _proxy = new ServiceReference_CMS_Auth_M8.Service_CMS_Auth_M8Client("BasicHttpBinding_IService_CMS_Auth_M8");
            }
        }
        /// <summary>
        /// A faulted channel is aborted, since Close would throw on it; any other open channel is
        /// closed.
        /// </summary>
        public void mClose_Proxy()
        {
            if (_proxy.State == System.ServiceModel.CommunicationState.Faulted)
                _proxy.Abort();
            else if (_proxy.State != System.ServiceModel.CommunicationState.Closed)
                _proxy.Close();
        }
    }
}

namespace ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8 {
    using System.Diagnostics;
    using System.ComponentModel;
    using System;
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS_Auth_Regist", Namespace="http://schemas.datacontract.org/2004/07/CMS_WebService")]
    public class CMS_Auth_Regist : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<object, object> _Auth_Info_TableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_Regist_UIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CMS_ProcessResult process_ResultField;
        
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
        public System.Collections.Generic.Dictionary<object, object> _Auth_Info_Table {
            get {
                return this._Auth_Info_TableField;
            }
            set {
                if ((object.ReferenceEquals(this._Auth_Info_TableField, value) != true)) {
                    this._Auth_Info_TableField = value;
                    this.RaisePropertyChanged("_Auth_Info_Table");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _Auth_Regist_UID {
            get {
                return this._Auth_Regist_UIDField;
            }
            set {
                if ((object.ReferenceEquals(this._Auth_Regist_UIDField, value) != true)) {
                    this._Auth_Regist_UIDField = value;
                    this.RaisePropertyChanged("_Auth_Regist_UID");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS_ProcessResult", Namespace="http://schemas.datacontract.org/2004/07/CMS_WebService")]
    public class CMS_ProcessResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _ResultCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool _ResultComplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime _ResultDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _ResultMessageField;
        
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
        public string _ResultCode {
            get {
                return this._ResultCodeField;
            }
            set {
                if ((object.ReferenceEquals(this._ResultCodeField, value) != true)) {
                    this._ResultCodeField = value;
                    this.RaisePropertyChanged("_ResultCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool _ResultComplate {
            get {
                return this._ResultComplateField;
            }
            set {
                if ((this._ResultComplateField.Equals(value) != true)) {
                    this._ResultComplateField = value;
                    this.RaisePropertyChanged("_ResultComplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime _ResultDateTime {
            get {
                return this._ResultDateTimeField;
            }
            set {
                if ((this._ResultDateTimeField.Equals(value) != true)) {
                    this._ResultDateTimeField = value;
                    this.RaisePropertyChanged("_ResultDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _ResultMessage {
            get {
                return this._ResultMessageField;
            }
            set {
                if ((object.ReferenceEquals(this._ResultMessageField, value) != true)) {
                    this._ResultMessageField = value;
                    this.RaisePropertyChanged("_ResultMessage");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CMS_Auth_RegistedID", Namespace="http://schemas.datacontract.org/2004/07/CMS_WebService")]
    public class CMS_Auth_RegistedID : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _Auth_IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool _Auth_Is_RegistedIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CMS_ProcessResult process_ResultField;
        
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
        public bool _Auth_Is_RegistedID {
            get {
                return this._Auth_Is_RegistedIDField;
            }
            set {
                if ((this._Auth_Is_RegistedIDField.Equals(value) != true)) {
                    this._Auth_Is_RegistedIDField = value;
                    this.RaisePropertyChanged("_Auth_Is_RegistedID");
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
