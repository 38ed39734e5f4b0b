/*
 * Holds one record that is exchanged as XML with a remote CMS service: error details, completion
 * status, customer credentials and counters, and five typed DataTables of customer and message
 * data. Each public property wraps a private field. Each setter stores the value and then raises
 * PropertyChanged, so bound views update. The bool and int members come in pairs with an
 * XmlIgnore'd "Specified" flag, because XmlSerializer reads that flag to decide whether the
 * element is written at all. The Order values fix the element sequence that the XML schema
 * expects.
 */
namespace ChurchWebServiceOldLibary.ServiceReference_CMS {
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these accessors. Serializable allows binary
    /// or remoting serialization alongside the XmlType mapping below.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://noname.com/CMS_Info/Info")]
    public class CMS_Info : object, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// The string fields start as null. Because their properties use IsNullable=true, a null
        /// value is still written, as an empty element marked xsi:nil, rather than omitted.
        /// </summary>
        private string errorCodeField;
        
        private string errorMsgField;

        private string errorMsgSystemField;

        /// <summary>
        /// The value fields cannot be null, so each one has a companion Specified field that
        /// records whether it was present in the XML.
        /// </summary>
        private bool error_IdField;

        /// <summary>
        /// This starts false. Setting Error_Id = true without also setting Error_IdSpecified = true
        /// leaves the element out of the serialized request entirely. On deserialization the
        /// serializer sets the flag to true when the element was present.
        /// </summary>
        private bool error_IdFieldSpecified;
        
        private bool error_PWField;
        
        private bool error_PWFieldSpecified;
        
        private bool isCompleateField;
        
        private bool isCompleateFieldSpecified;
        
        private string isCompleateCodeField;
        
        private string customer_IDField;
        
        private string customer_IPField;
        
        private bool customer_IsCanUsedField;
        
        private bool customer_IsCanUsedFieldSpecified;
        
        private bool customer_IsLoginField;
        
        private bool customer_IsLoginFieldSpecified;
        
        /// <summary>
        /// The default is 0. Only customer_Msg_CntFieldSpecified tells a received 0 apart from a
        /// count that the service did not send.
        /// </summary>
        private int customer_Msg_CntField;
        
        private bool customer_Msg_CntFieldSpecified;
        
        private string customer_PWField;
        
        /// <summary>
        /// The DataTable fields travel inside the same message, serialized by the DataTable's own
        /// XML schema and diffgram support.
        /// </summary>
        private CMS_INFO_DATA.CUSTOMER_MEMBERDataTable dtCustomerField;
        
        private CMS_INFO_DATA.Message_ChargeDataTable dtMessageChargeField;
        
        /// <summary>
        /// This has the same table type as dtMessageChargeField, so both charge lists share one
        /// column layout.
        /// </summary>
        private CMS_INFO_DATA.Message_ChargeDataTable dtMessageChargeHistoryField;
        
        private CMS_INFO_DATA.Message_HistoryDataTable dtMessageHistoryField;
        
        private CMS_INFO_DATA.Message_SenderDataTable dtMessageSenderField;

        /// <summary>
        /// This is the delegate behind the custom event accessors below. It is null while nothing
        /// is subscribed, which RaisePropertyChanged checks for.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;

        /// <summary>
        /// Order=0 places this element first. With IsNullable=true, a null value is sent as a nil
        /// element instead of being skipped.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string ErrorCode {
            get {
                return this.errorCodeField;
            }
            set {
                // The field is assigned before the event fires, so handlers that read ErrorCode
                // see the new value. The event fires even when the value did not change.
                this.errorCodeField = value;
                this.RaisePropertyChanged("ErrorCode");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string ErrorMsg {
            get {
                return this.errorMsgField;
            }
            set {
                this.errorMsgField = value;
                this.RaisePropertyChanged("ErrorMsg");
            }
        }

        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string ErrorMsgSystem {
            get {
                return this.errorMsgSystemField;
            }
            set {
                this.errorMsgSystemField = value;
                this.RaisePropertyChanged("ErrorMsgSystem");
            }
        }

        /// <summary>
        /// A plain bool element has no IsNullable. Whether it appears in the XML depends on
        /// Error_IdSpecified.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool Error_Id {
            get {
                return this.error_IdField;
            }
            set {
                this.error_IdField = value;
                this.RaisePropertyChanged("Error_Id");
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. XmlSerializer still finds it by the
        /// "&lt;name&gt;Specified" naming pattern and consults it for Error_Id.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Error_IdSpecified {
            get {
                return this.error_IdFieldSpecified;
            }
            set {
                this.error_IdFieldSpecified = value;
                this.RaisePropertyChanged("Error_IdSpecified");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool Error_PW {
            get {
                return this.error_PWField;
            }
            set {
                this.error_PWField = value;
                this.RaisePropertyChanged("Error_PW");
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Error_PWSpecified {
            get {
                return this.error_PWFieldSpecified;
            }
            set {
                this.error_PWFieldSpecified = value;
                this.RaisePropertyChanged("Error_PWSpecified");
            }
        }
        
        /// <summary>
        /// This is sent only when IsCompleateSpecified is true. IsCompleateCode, at Order 6,
        /// carries the accompanying string code.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool IsCompleate {
            get {
                return this.isCompleateField;
            }
            set {
                this.isCompleateField = value;
                this.RaisePropertyChanged("IsCompleate");
            }
        }
        
        /// <summary>
        /// This pairs with IsCompleate by name. Renaming either property breaks the link, and the
        /// element would then always be written.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCompleateSpecified {
            get {
                return this.isCompleateFieldSpecified;
            }
            set {
                this.isCompleateFieldSpecified = value;
                this.RaisePropertyChanged("IsCompleateSpecified");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string IsCompleateCode {
            get {
                return this.isCompleateCodeField;
            }
            set {
                this.isCompleateCodeField = value;
                this.RaisePropertyChanged("IsCompleateCode");
            }
        }
        
        /// <summary>
        /// No ElementName is given, so the XML element name is the property name exactly,
        /// lower-case prefix included.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string customer_ID {
            get {
                return this.customer_IDField;
            }
            set {
                this.customer_IDField = value;
                this.RaisePropertyChanged("customer_ID");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string customer_IP {
            get {
                return this.customer_IPField;
            }
            set {
                this.customer_IPField = value;
                this.RaisePropertyChanged("customer_IP");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool customer_IsCanUsed {
            get {
                return this.customer_IsCanUsedField;
            }
            set {
                this.customer_IsCanUsedField = value;
                this.RaisePropertyChanged("customer_IsCanUsed");
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool customer_IsCanUsedSpecified {
            get {
                return this.customer_IsCanUsedFieldSpecified;
            }
            set {
                this.customer_IsCanUsedFieldSpecified = value;
                this.RaisePropertyChanged("customer_IsCanUsedSpecified");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool customer_IsLogin {
            get {
                return this.customer_IsLoginField;
            }
            set {
                this.customer_IsLoginField = value;
                this.RaisePropertyChanged("customer_IsLogin");
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool customer_IsLoginSpecified {
            get {
                return this.customer_IsLoginFieldSpecified;
            }
            set {
                this.customer_IsLoginFieldSpecified = value;
                this.RaisePropertyChanged("customer_IsLoginSpecified");
            }
        }
        
        /// <summary>
        /// The int has no null state. When the count is optional in the XML,
        /// customer_Msg_CntSpecified distinguishes a missing value from 0.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int customer_Msg_Cnt {
            get {
                return this.customer_Msg_CntField;
            }
            set {
                this.customer_Msg_CntField = value;
                this.RaisePropertyChanged("customer_Msg_Cnt");
            }
        }
        
        /// <summary>
        /// Set this to true together with customer_Msg_Cnt whenever the count must be sent, even
        /// when the count is 0.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool customer_Msg_CntSpecified {
            get {
                return this.customer_Msg_CntFieldSpecified;
            }
            set {
                this.customer_Msg_CntFieldSpecified = value;
                this.RaisePropertyChanged("customer_Msg_CntSpecified");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public string customer_PW {
            get {
                return this.customer_PWField;
            }
            set {
                this.customer_PWField = value;
                this.RaisePropertyChanged("customer_PW");
            }
        }
        
        /// <summary>
        /// A null table is sent as a nil element. A non-null table is written with its schema and
        /// rows.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=13)]
        public CMS_INFO_DATA.CUSTOMER_MEMBERDataTable dtCustomer {
            get {
                return this.dtCustomerField;
            }
            set {
                this.dtCustomerField = value;
                this.RaisePropertyChanged("dtCustomer");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public CMS_INFO_DATA.Message_ChargeDataTable dtMessageCharge {
            get {
                return this.dtMessageChargeField;
            }
            set {
                this.dtMessageChargeField = value;
                this.RaisePropertyChanged("dtMessageCharge");
            }
        }
        
        /// <summary>
        /// This holds charge history rows using the Message_Charge table layout, separately from
        /// dtMessageCharge at Order 14.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=15)]
        public CMS_INFO_DATA.Message_ChargeDataTable dtMessageChargeHistory {
            get {
                return this.dtMessageChargeHistoryField;
            }
            set {
                this.dtMessageChargeHistoryField = value;
                this.RaisePropertyChanged("dtMessageChargeHistory");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=16)]
        public CMS_INFO_DATA.Message_HistoryDataTable dtMessageHistory {
            get {
                return this.dtMessageHistoryField;
            }
            set {
                this.dtMessageHistoryField = value;
                this.RaisePropertyChanged("dtMessageHistory");
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=17)]
        public CMS_INFO_DATA.Message_SenderDataTable dtMessageSender {
            get {
                return this.dtMessageSenderField;
            }
            set {
                this.dtMessageSenderField = value;
                this.RaisePropertyChanged("dtMessageSender");
            }
        }

        /// <summary>
        /// The custom accessors replace the compiler's default event field logic with an explicit
        /// lock-free update of PropertyChangedEvent.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent2;
                // The handler list is read once, a combined delegate is built, and it is stored
                // only if the field still holds the list that was read.
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent3 = this.PropertyChangedEvent;
                do {
                    PropertyChangedEvent2 = PropertyChangedEvent3;
                    System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent4 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(PropertyChangedEvent2, value)));
                    // CompareExchange returns the field's value at the moment of the attempt. If
                    // another thread subscribed in between, that value differs from
                    // PropertyChangedEvent2, and the loop retries with the fresh list. For
                    // example, with the field at A while two threads each add a handler, one
                    // thread stores A+B. The other thread's compare against A fails, and it
                    // retries, storing A+B+C, so no subscription is lost.
                    PropertyChangedEvent3 = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, PropertyChangedEvent4, PropertyChangedEvent2);
                } while ((PropertyChangedEvent3 != PropertyChangedEvent2));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent2;
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent3 = this.PropertyChangedEvent;
                do {
                    PropertyChangedEvent2 = PropertyChangedEvent3;
                    // Delegate.Remove returns the list without the last occurrence of value. If
                    // value is not subscribed, the list comes back unchanged and the exchange
                    // simply rewrites the same delegate.
                    System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent4 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(PropertyChangedEvent2, value)));
                    // The loop uses the same retry condition as add, so a removal racing with
                    // another add or remove is redone against the current list.
                    PropertyChangedEvent3 = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, PropertyChangedEvent4, PropertyChangedEvent2);
                } while ((PropertyChangedEvent3 != PropertyChangedEvent2));
            }
        }

        /// <summary>
        /// This is protected so that derived classes can raise the event for members they add.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // The delegate is copied to a local first. An unsubscribe on another thread that sets
            // the field to null between the check and the call then cannot cause a
            // NullReferenceException.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                // Handlers run synchronously on the setter's thread, in subscription order. An
                // exception from a handler propagates out of the property setter after the field
                // has already been updated.
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
