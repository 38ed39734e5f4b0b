/*
 * Console check that the auth service client can open its channel: it builds the client from a
 * named endpoint, prints any failure from Open, then shuts the channel down and waits.
 */
using ChurchWebServiceOldLibary.ServiceReference_CMS_Auth_M8;

namespace ChurchWebServiceOldLibary
{
    class Program
    {
        static void Main(string[] args)
        {
            System.Console.WriteLine("---Start---");

            // The string names an endpoint entry in the application's configuration file; if that
            // entry is missing, this constructor throws before the try block is reached.
            Service_CMS_Auth_M8Client _auth = new Service_CMS_Auth_M8Client("BasicHttpBinding_IService_CMS_Auth_M8");

            try
            {

                _auth.Open();

            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.HelpLink);
                if (ex.InnerException != null)
                {
                    System.Console.WriteLine(ex.InnerException.Message);
                }
                System.Console.WriteLine(ex.Message);
            }
            finally
            {
                // Close runs even when Open threw; a faulted channel is aborted instead,
                // since Close can itself throw on it.
                if (_auth.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    _auth.Abort();
                }
                else
                {
                    _auth.Close();
                }
            }


            // Keeps the console window open until Enter is pressed.
            System.Console.ReadLine();
        }
    }
}
