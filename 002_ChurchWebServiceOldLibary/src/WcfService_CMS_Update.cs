/*
 * Holds a client for the CMS update service together with one request and one response object, all
 * created in the constructor against the same named endpoint. mInit_Data recreates only the
 * members that are null and leaves the others as they are, while mInit_Proxy always replaces the
 * client whatever its state.
 */
namespace ChurchWebServiceOldLibary
{
    public class WcfService_CMS_Update
    {
        public ServiceReference_CMS_Update.Service_CMS_UpdateClient _proxy { get; set; }
        public ServiceReference_CMS_Update.CMS_Update_Info_Request cmsReq { get; set; }
        public ServiceReference_CMS_Update.CMS_Update_Info_Response cmsRes { get; set; }
        public WcfService_CMS_Update()
        {
            _proxy = new ServiceReference_CMS_Update.Service_CMS_UpdateClient("BasicHttpBinding_IService_CMS_Update");
            cmsReq = new ServiceReference_CMS_Update.CMS_Update_Info_Request();
            cmsRes = new ServiceReference_CMS_Update.CMS_Update_Info_Response();

        }
        public void mInit_Data()
        {
            if (_proxy == null)
            {
                _proxy = new ServiceReference_CMS_Update.Service_CMS_UpdateClient("BasicHttpBinding_IService_CMS_Update");
            }
            if (cmsReq == null)
            {
                cmsReq = new ServiceReference_CMS_Update.CMS_Update_Info_Request();
            }
            if (cmsRes == null)
            {
                cmsRes = new ServiceReference_CMS_Update.CMS_Update_Info_Response();
            }
        }
        /// <summary>
        /// A faulted WCF client cannot be opened again, so this gives a new one in its place.
        /// </summary>
        public void mInit_Proxy()
        {
            _proxy = new ServiceReference_CMS_Update.Service_CMS_UpdateClient("BasicHttpBinding_IService_CMS_Update");
        }
    }
}
