/*
 * Keeps a master auth service client together with its request, check-result and process-result
 * objects; the constructor and mInit_Data both replace every member with a new instance. The
 * request starts with the certificate state n_Not_Auth and a table holding the keys n_id and
 * n_serialNo, both mapped to null.
 */
using System.Collections.Generic;


namespace ChurchWebServiceOldLibary
{
    public class WcfService_Master_Auth_V1
    {
        public ServiceReference_Master_Auth_V1.Service_Master_Auth_V1Client _proxy { get; set; }
        public ServiceReference_Master_Auth_V1.Master_Auth_Info _Auth_Info { get; set; }
        public ServiceReference_Master_Auth_V1.Master_Auth_CheckResult _Auth_CheckResult { get; set; }
        public ServiceReference_Master_Auth_V1.Master_ProcessResult _Auth_ProcessResult { get; set; }

        public WcfService_Master_Auth_V1()
        {
            this.mInit_Data();
        }
        public void mInit_Data()
        {
            _proxy = new ServiceReference_Master_Auth_V1.Service_Master_Auth_V1Client("BasicHttpBinding_IService_Master_Auth_V1");
            _Auth_CheckResult = new ServiceReference_Master_Auth_V1.Master_Auth_CheckResult();
            _Auth_Info = new ServiceReference_Master_Auth_V1.Master_Auth_Info();
            // The table is new on each call, so the following Add calls never meet an existing key
            // and mInit_Data can be repeated without throwing.
            _Auth_Info._Auth_Info_Table = new Dictionary<object, object>();
            _Auth_Info._Auth_Info_Table.Add("n_id", null);
            _Auth_Info._Auth_Info_Table.Add("n_serialNo", null);
            _Auth_Info._User_Certificate = ServiceReference_Master_Auth_V1.Enum_User_Certificate.n_Not_Auth;
            _Auth_ProcessResult = new ServiceReference_Master_Auth_V1.Master_ProcessResult();
        }
    
    }
}
