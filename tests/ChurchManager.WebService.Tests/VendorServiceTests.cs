/*
 * Hosts the vendor WCF services on a free loopback port and calls them through the program's own
 * generated clients. Each client's endpoint is pointed at that port before the call. xUnit makes a
 * new instance per test, so each test starts its own hosts and closes them in Dispose. The login
 * test uses WcfService_CMS's static state, which mInit_Data prepares first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using ChurchWebServiceOldLibary;
using ChurchWebServiceOldLibary.ServiceReference_CMS;
using ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8;
using VendorServices;
using Xunit;

namespace ChurchManager.WebService.Tests
{
    /// <summary>The stand-in vendor service on a free local port, called through the program's clients.</summary>
    public class VendorServiceTests : IDisposable
    {
        /// <summary>
        /// Ends in a slash so that service file names append directly.
        /// </summary>
        private readonly string baseAddress;
        /// <summary>
        /// Owned by this instance and closed in Dispose.
        /// </summary>
        private readonly ServiceHost[] hosts;

        public VendorServiceTests()
        {
            // Binding port 0 makes the OS choose a free port, and the probe is stopped so the
            // hosts can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            baseAddress = "http://127.0.0.1:" + port + "/";
            hosts = StandInHost.Start(baseAddress);
        }

        public void Dispose()
        {
            // Closing every host frees the port before the next test picks one.
            foreach (ServiceHost host in hosts) host.Close();
        }

        // As mSystem_DB_User_M8_Certi_CheckUp asks: an unregistered id (-2006) makes the program exit.
        [Fact]
        public void Licence_check_is_refused_as_unregistered()
        {
            WcfService_CMS_M8 getServiceW = new WcfService_CMS_M8();
            // Redirects the proxy to the local host, whatever address it was built with.
            getServiceW._proxy.Endpoint.Address = new EndpointAddress(baseAddress + "Service_CMS_Auth_M8.svc");
            CMS_Auth_Info request = getServiceW._proxy.NewClass_CMS_Auth_Info();
            request._Auth_Id = "church@example.org";

            // A refusal comes back as a result object whose completion flag is false and whose
            // code is "-2006", not as a fault.
            CMS_Auth_Info result = getServiceW._proxy.CMS_Auth_Info(request);
            getServiceW._proxy.Close();

            Assert.False(result.process_Result._ResultComplate);
            Assert.Equal("-2006", result.process_Result._ResultCode);
        }

        // As WinNetwork.PopCustomerLogin signs in: the customer may not use the program.
        [Fact]
        public void Login_is_refused()
        {
            // This runs before the lines below because they use the static cmsProxy and cmsInfo
            // that it sets up.
            WcfService_CMS.mInit_Data();
            WcfService_CMS.cmsProxy.Endpoint.Address = new EndpointAddress(baseAddress + "Service_CMS.svc");
            // The login request carries the customer as a single row with email, password and IP
            // values.
            WcfService_CMS.cmsInfo.dtCustomer = new CMS_INFO_DATA.CUSTOMER_MEMBERDataTable();
            DataRow customer = WcfService_CMS.cmsInfo.dtCustomer.NewRow();
            customer["C_EMAIL"] = "church@example.org";
            customer["C_PASSWD"] = "secret";
            customer["C_IP"] = "127.0.0.1";
            WcfService_CMS.cmsInfo.dtCustomer.Rows.Add(customer);

            CMS_Info answer = WcfService_CMS.cmsProxy.CMS_Login(WcfService_CMS.cmsInfo);
            WcfService_CMS.cmsProxy.Close();

            // A refusal shows as customer_IsCanUsed false and a completion code other than
            // IS_LOGIN_COMPLATE.
            Assert.False(answer.customer_IsCanUsed);
            Assert.NotEqual("IS_LOGIN_COMPLATE", answer.IsCompleateCode);
        }
    }
}
