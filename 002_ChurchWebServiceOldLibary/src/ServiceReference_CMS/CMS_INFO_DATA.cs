/*
 * Builds a DataSet of four named tables. Only CUSTOMER_MEMBER and Message_History get columns
 * here; the other two start with none. Each table class overrides CreateInstance, so cloning or
 * copying a table gives back the same table type.
 */
namespace ChurchWebServiceOldLibary.ServiceReference_CMS {
    
    
    /// <summary>
    /// Typed DataSet of the CMS service: CMS_Info carries its tables by XmlSerializer, so the client
    /// and the service use these same table classes.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlRootAttribute("CMS_INFO_DATA")]
    public partial class CMS_INFO_DATA : global::System.Data.DataSet {
        
        public CMS_INFO_DATA() {
            // Set to the same name as the XmlRoot attribute, so DataSetName matches the root
            // element name.
            this.DataSetName = "CMS_INFO_DATA";
            // Tables are added in this order, so index-based access sees CUSTOMER_MEMBER at 0 and
            // Message_Charge at 3.
            this.Tables.Add(new CUSTOMER_MEMBERDataTable());
            this.Tables.Add(new Message_SenderDataTable());
            this.Tables.Add(new Message_HistoryDataTable());
            this.Tables.Add(new Message_ChargeDataTable());
        }
        
        [global::System.SerializableAttribute()]
        public partial class CUSTOMER_MEMBERDataTable : global::System.Data.DataTable {
            
            public CUSTOMER_MEMBERDataTable() {
                this.TableName = "CUSTOMER_MEMBER";
                // All three columns are typed string, so anything stored in them is kept as text.
                this.Columns.Add("C_EMAIL", typeof(string));
                this.Columns.Add("C_PASSWD", typeof(string));
                this.Columns.Add("C_IP", typeof(string));
            }
            
            /// <summary>
            /// DataTable.Clone and Copy build their new table through this method, so they return a
            /// CUSTOMER_MEMBERDataTable rather than a plain DataTable; the other three tables
            /// follow the same pattern.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new CUSTOMER_MEMBERDataTable();
            }
        }
        
        [global::System.SerializableAttribute()]
        public partial class Message_SenderDataTable : global::System.Data.DataTable {
            
            public Message_SenderDataTable() {
                // Declares no columns, so any column this table holds has to be added after it is
                // constructed.
                this.TableName = "Message_Sender";
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Message_SenderDataTable();
            }
        }
        
        [global::System.SerializableAttribute()]
        public partial class Message_HistoryDataTable : global::System.Data.DataTable {
            
            public Message_HistoryDataTable() {
                this.TableName = "Message_History";
                // The column is typed DateTime, so a value stored in it must convert to a DateTime
                // or the assignment fails.
                this.Columns.Add("send_date", typeof(global::System.DateTime));
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Message_HistoryDataTable();
            }
        }
        
        [global::System.SerializableAttribute()]
        public partial class Message_ChargeDataTable : global::System.Data.DataTable {
            
            public Message_ChargeDataTable() {
                // Like Message_Sender, this table gets only its name here and has no columns.
                this.TableName = "Message_Charge";
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new Message_ChargeDataTable();
            }
        }
    }
}
