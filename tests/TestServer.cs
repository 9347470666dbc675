using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading;
using dorviMex;
using ProcessFlowServer;

namespace Enterprise.Tests
{
    /// <summary>
    /// Hosts the stand-in server with its seed on a free port and points the plug-in's client and
    /// the files table's client at it through a copy of the plug-in's endpoint file.
    /// </summary>
    internal sealed class TestServer : IDisposable
    {
        public readonly Store Store = Store.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "seed.xml"));
        private readonly ServiceHost host;
        private static readonly FieldInfo pluginClient = typeof(Plugin).GetField("_ProcessFlowServer", BindingFlags.Static | BindingFlags.NonPublic);
        private static readonly FieldInfo filesClient = typeof(RalveVio.ProcessFlow.UI.Libs.Helper).GetField("_ProcessFlowServer", BindingFlags.Static | BindingFlags.NonPublic);

        public TestServer(string folder)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/ProcessFlow";
            listener.Stop();
            var binding = new BasicHttpBinding { MaxBufferSize = 67108864, MaxReceivedMessageSize = 67108864 };
            binding.ReaderQuotas.MaxArrayLength = 67108864;
            binding.ReaderQuotas.MaxStringContentLength = 67108864;
            host = new ServiceHost(new ProcessFlowService(Store), new Uri(address));
            host.AddServiceEndpoint(typeof(IService), binding, "");
            RunOnOwnThread(host.Open);

            string config = Path.Combine(folder, "dorviMex.dll.config");
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(Plugin.Folder + Plugin.Name + ".dll.config"), "http://127\\.0\\.0\\.1:\\d+/ProcessFlow", address));
            pluginClient.SetValue(null, new dorviMex.Libraries.CustomProcessFlowClient(config));
            filesClient.SetValue(null, new RalveVio.ProcessFlow.UI.Libs.CustomProcessFlowClient(config));
        }

        public void Dispose()
        {
            ((ClientBase<dorviMex.ProcessFlowServer.IService>)pluginClient.GetValue(null)).Abort();
            ((ClientBase<RalveVio.ProcessFlow.UI.ProcessFlowServer.IService>)filesClient.GetValue(null)).Abort();
            pluginClient.SetValue(null, null);
            filesClient.SetValue(null, null);
            RunOnOwnThread(host.Close);
        }

        /// <summary>
        /// Mono's ServiceHost leaves a completed TransactionScope on the thread that opens or
        /// closes it, which breaks a later SQLite connection there, so a thread of its own does it.
        /// </summary>
        public static void RunOnOwnThread(ThreadStart action)
        {
            var thread = new Thread(action);
            thread.Start();
            thread.Join();
        }
    }
}
