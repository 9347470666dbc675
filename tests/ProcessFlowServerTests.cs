using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using ProcessFlowServer;
using Torrilix.Utilities.VCS.SCE;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The stand-in ProcessFlow server (stubs/ProcessFlowServer), hosted in the test on a free port
    /// with its seed and called over BasicHttpBinding through its own contract.
    /// </summary>
    public class ProcessFlowServerTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The phases and flags branches of the meta graph Plugin.AttachDocument sends.
        /// </summary>
        private static DocumentMetaGetData PhasesAndFlags()
        {
            var meta = new DocumentMetaGetData { Phases = new scePhaseMetaGetData(), Flags = new DocumentFlagMetaGetData() };
            meta.Flags.Document = meta;
            meta.Flags.Rules = new DocumentFlagRuleMetaGetData { Flag = meta.Flags };
            return meta;
        }

        [Fact]
        public void WhatSetDocumentStoredIsWhatTheNextGetDocumentByIdReturns()
        {
            string address = "http://127.0.0.1:" + FreePort() + "/ProcessFlow";
            var binding = new BasicHttpBinding();
            Store store = Store.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "seed.xml"));
            var host = new ServiceHost(new ProcessFlowService(store), new Uri(address));
            host.AddServiceEndpoint(typeof(IService), binding, "");
            // Mono's ServiceHost leaves a completed TransactionScope on the thread that opens or
            // closes it, which breaks a later SQLite connection there, so a thread of its own does it.
            RunOnOwnThread(host.Open);
            var factory = new ChannelFactory<IService>(binding, new EndpointAddress(address));
            try
            {
                IService server = factory.CreateChannel();
                Document document = server.GetDocumentById(1, PhasesAndFlags());

                // a phase inserted in the grid, and the save's flag list: the deleted "Tables"
                // backup followed by the current flags
                var phase = new scePhase { Name = "First floor", Quantity = 25 };
                phase.Context.State = sceObjectStates.Added;
                document.Phases.Add(phase);
                DocumentFlag deleted = document.Flags.Single(f => f.Name == "Tables").GetClone();
                deleted.Context.State = ObjectStates.objDeleted;
                foreach (DocumentFlagRule rule in deleted.Rules)
                {
                    rule.Context.State = ObjectStates.objDeleted;
                }
                document.Flags = new BindingList<DocumentFlag> { deleted, document.Flags.Single(f => f.Name == "Chairs") };
                document.Context.State = ObjectStates.objUpdated;
                var meta = new DocumentMetaSetData();
                meta.AddPhases();
                meta.Flags = new DocumentFlagMetaSetData { Document = meta };
                meta.Flags.Rules = new DocumentFlagRuleMetaSetData { Flag = meta.Flags };
                Assert.True(server.SetDocument(document, meta));

                Document again = server.GetDocumentById(1, PhasesAndFlags());
                Assert.Equal(new[] { "Ground floor", "First floor" }, again.Phases.Select(p => p.Name));
                Assert.Equal(again.Phases.Select(p => p.ProcessFlowID), again.PhaseIds);
                Assert.NotEqual(0, again.Phases[1].ProcessFlowID);
                Assert.Equal(sceObjectStates.Persisted, again.Phases[1].Context.State);
                Assert.Same(again, again.Phases[1].ProcessFlowDocument);
                Assert.Equal(new[] { "Chairs" }, again.Flags.Select(f => f.Name));
            }
            finally
            {
                factory.Abort();
                RunOnOwnThread(host.Close);
            }
        }

        private static void RunOnOwnThread(System.Threading.ThreadStart action)
        {
            var thread = new System.Threading.Thread(action);
            thread.Start();
            thread.Join();
        }
    }
}
