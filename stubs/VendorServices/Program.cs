// Stand-in for the vendor's web services: starts StandInHost on the address given (default
// http://127.0.0.1:18181/, the address in ChurchManager's App.config) until Enter is pressed
// or the process is ended.
using System;
using System.ServiceModel;
using System.Threading;

namespace VendorServices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string baseAddress = args.Length > 0 ? args[0] : "http://127.0.0.1:18181/";
            ServiceHost[] hosts = StandInHost.Start(baseAddress);
            Console.WriteLine("Vendor service stand-in listening on " + baseAddress);
            if (Console.IsInputRedirected) Thread.Sleep(Timeout.Infinite);
            Console.ReadLine();
            foreach (ServiceHost host in hosts) host.Close();
        }
    }
}
