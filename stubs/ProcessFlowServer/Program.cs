// Stands in for the ProcessFlow server: the console program that hosts it.
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;

namespace ProcessFlowServer
{
    /// <summary>
    /// Loads the store from Data/seed.xml beside the program, opens the service at the address
    /// of ProcessFlowServer.exe.config and serves until the process is killed (Ctrl+C); it never
    /// reads standard input, so it runs in the background with stdin closed.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            Store store = Store.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "seed.xml"));
            ServiceHost host = new ServiceHost(new ProcessFlowService(store));
            host.Open();
            foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
            {
                Console.WriteLine("ProcessFlow stand-in server listening on " + endpoint.Address.Uri + " as user " + Environment.UserName);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
