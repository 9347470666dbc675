/*
 * Checks the data contracts of the process-flow document and the WCF channel factory.
 * ServerDocument builds a document graph whose children point back to their parents. It also sets
 * many states through their alternative enum members. RoundTrip writes a graph with
 * DataContractSerializer into memory and reads it back. The tests expect shared objects to come
 * back as single instances and each alternative state to come back as one canonical value.
 * Elements missing from the XML are expected to become an empty context and empty lists. A header
 * is expected to work directly on the document's lists. The last test sends a document with a
 * large attachment through a local echo service, using a channel factory configured from a file.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using Torrilix.Utilities.VCS.SCE;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using Torrilix.Utilities.WCF;
using Xunit;
using File = Torrilix.Utilities.VCS.SCE.ProcessFlow.File;

namespace Enterprise.Tests
{
    public class TorrilixUtilitiesTests
    {
        /// <summary>
        /// A document as the server returns it for the header dialog: workflow, attachments, a flag
        /// with a rule, an assignment (also in the history) with a transaction file, and the
        /// header's phase, address with contact, history entry and text. The states are written
        /// in the callers' other spellings.
        /// </summary>
        private static Document ServerDocument()
        {
            // The root of the graph: the workflow, files, assignments, phases, addresses and
            // history entries below all refer back to this instance, and the round trip asserts
            // each of those links.
            var document = new Document { DocumentId = 42, WorkflowId = 3, ProjectNumber = "P-1", Currency = "EUR", VAT = 19m, DateCreated = new DateTime(2024, 1, 2) };
            // objUpdated is one of the alternative spellings; the round-trip test expects it to be
            // read back as ObjectStates.Modified.
            document.Context.State = ObjectStates.objUpdated;
            document.Workflow = new Workflow { WorkflowId = 3, ActualDocumentId = 42, ActualDocument = document };
            document.Workflow.Documents.Add(document);

            var file = new FileDocument { FileId = 1, Filename = "plan.pdf", Size = 10, Hash = "00", Document = document };
            // The round trip expects objDeleted back as ObjectStates.Deleted, and the echo test
            // checks that the same state survives the service call.
            file.Context.State = ObjectStates.objDeleted;
            document.Files.Add(file);

            var flag = new DocumentFlag { FlagId = 1, Name = "Chairs", OrderNo = 1 };
            // Expected back as ObjectStates.Added.
            flag.Context.State = ObjectStates.objAdded;
            // The rule points back to its flag, so deserialisation has to rebuild the
            // flag-to-rule-to-flag cycle.
            flag.Rules.Add(new DocumentFlagRule { RuleID = 2, Field = DocumentFlagRuleFields.Series, FilterCondition = "S*", OrderNo = 1, Flag = flag });
            document.Flags.Add(flag);

            var user = new User { Displayname = "Ann", GroupId = 7 };
            // One user fills both the requesting and the approving role; the Accepted status is
            // expected back as Approved.
            var transaction = new AssignmentTransaction { TransactionId = 5, Status = AssignmentTransactionStatuses.Accepted, UserRequested = user, UserApproving = user };
            transaction.Files.Add(new FileAssignmentTransaction { FileId = 9, Filename = "order.png", Transaction = transaction });
            var assignment = new AssignmentDocument { TargetGroup = new Group { Name = "Sales" }, TargetUser = user, Transaction = transaction };
            // The same assignment object is reached from this entry and from AssignmentHistory
            // below, and its transaction's file points back to the transaction.
            document.Assignments.Add(new DocumentAssignment { GroupId = 7, Group = new Group { Name = "Sales" }, Right = AssignmentRights.Admin, Assignment = assignment, Document = document });
            document.AssignmentHistory.Add(assignment);

            var phase = new scePhase { Name = "First", ProcessFlowID = 11, ProcessFlowDocument = document };
            // Retrieve is expected back as sceObjectStates.Persisted.
            phase.Context.State = sceObjectStates.Retrieve;
            document.Phases.Add(phase);
            // PhaseIds is filled in step with Phases; the round trip expects exactly { 11 } back.
            document.PhaseIds.Add(11);

            var address = new sceAddress(sceAddressTypes.Client) { Name1 = "Client Ltd", ProcessFlowID = 12, ProcessFlowDocument = document };
            // The customer number for vendor "VENDOR" is checked after the round trip and again on
            // a clone.
            address.SpecialAddressNumbers.Add("VENDOR", "C-77");
            // AddContact returns the contact it attached, so the phone entry and the state are set
            // on the instance the address holds.
            sceContact contact = address.AddContact(new sceContact(sceContactTypes.Default) { Lastname = "Smith", ProcessFlowID = 13 });
            contact.AddCommunication(new sceCommunication(sceComTypes.Phone, "0123"));
            // Current here and Saved on the contact are two more spellings that are both expected
            // back as Persisted.
            address.Context.State = sceObjectStates.Current;
            contact.Context.State = sceObjectStates.Saved;
            document.Addresses.Add(address);
            document.AddressIds.Add(12);

            // OldValue holds an int and NewValue a string; the round trip expects the int 3 back
            // unchanged.
            var entry = new sceHistoryEntry { ProcessFlowId = 14, Area = sceHistoryArea.sceHistoryAutoFlags, OldValue = 3, NewValue = "Chairs", ProcessFlowDocument = document };
            // objNone is expected back as sceObjectStates.Unchanged.
            entry.Context.State = sceObjectStates.objNone;
            document.HistoryEntries.Add(entry);

            var text = new sceText { ID = "T01" };
            // AddTextTranslation creates the translation inside the text and returns it, so
            // setting the language and value fills the text's own entry.
            sceTextTranslation translation = text.AddTextTranslation();
            translation.LanguageIsoCode = "de";
            translation.Value = "Hallo";
            document.HeaderTexts.Add(text);
            return document;
        }

        /// <summary>
        /// Writes the graph with a serializer built for the static type T and then reads a new
        /// graph from the same bytes, so callers compare new instances with the original.
        /// </summary>
        private static T RoundTrip<T>(T graph)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, graph);
                // The stream is rewound after writing; otherwise ReadObject would start at the end
                // of the written data.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void ServerDocumentRoundTripsWithItsCyclesAndAliasedStates()
        {
            Document original = ServerDocument();
            Document document = RoundTrip(original);

            // cycles come back as the same objects
            Assert.Same(document, document.Workflow.ActualDocument);
            Assert.Same(document, document.Workflow.Documents.Single());
            // Files holds the base file type, so the entry is cast to reach the Document back
            // link.
            Assert.Same(document, ((FileDocument)document.Files[0]).Document);
            Assert.Same(document, document.Assignments[0].Document);
            AssignmentTransaction transaction = document.Assignments[0].Assignment.Transaction;
            Assert.Same(transaction, ((FileAssignmentTransaction)transaction.Files[0]).Transaction);
            Assert.Same(document.Flags[0], document.Flags[0].Rules[0].Flag);
            Assert.Same(document, document.Phases[0].ProcessFlowDocument);
            Assert.Same(document, document.Addresses[0].ProcessFlowDocument);
            Assert.Same(document, document.HistoryEntries[0].ProcessFlowDocument);

            // each spelling of a state comes back as its one value
            Assert.Equal(ObjectStates.Modified, document.Context.State);
            Assert.Equal(ObjectStates.Deleted, document.Files[0].Context.State);
            Assert.Equal(ObjectStates.Added, document.Flags[0].Context.State);
            Assert.Equal(AssignmentTransactionStatuses.Approved, transaction.Status);
            Assert.Equal(sceObjectStates.Persisted, document.Phases[0].Context.State);
            Assert.Equal(sceObjectStates.Persisted, document.Addresses[0].Context.State);
            Assert.Equal(sceObjectStates.Persisted, document.Addresses[0].Contacts[0].Context.State);
            Assert.Equal(sceObjectStates.Unchanged, document.HistoryEntries[0].Context.State);
            // The Default contact type and the Phone communication type are expected back as
            // Staffer_Sales and Tel.
            Assert.Equal(sceContactTypes.Staffer_Sales, document.Addresses[0].Contacts[0].Type);
            Assert.Equal(sceComTypes.Tel, document.Addresses[0].Contacts[0].Communications[0].Type);

            // the data, the links that are not sent, and the new client-side identities
            sceAddress address = document.Addresses[0];
            Assert.Equal("Client Ltd", address.Name1);
            // Street was never set and is expected as an empty string, not null, after
            // deserialisation.
            Assert.Equal("", address.Street);
            Assert.Equal("C-77", address.SpecialAddressNumbers["VENDOR"]);
            Assert.Same(address, address.Contacts[0].ParentAddress);
            // The hash IDs differ from the original, so they are assigned anew when the objects
            // are read rather than taken from the XML.
            Assert.NotEqual(original.Addresses[0].AddressHashID, address.AddressHashID);
            Assert.NotEqual(original.Addresses[0].Contacts[0].ContactHashID, address.Contacts[0].ContactHashID);
            Assert.Equal(3, document.HistoryEntries[0].OldValue);
            Assert.Equal("Hallo", document.HeaderTexts[0].TextTranslations[0].Value);
            Assert.Equal(new[] { 11 }, document.PhaseIds);
            Assert.Equal(19m, document.VAT);
        }

        [Fact]
        public void ADocumentSentWithoutContextOrListsGetsThemOnDeserialisation()
        {
            // The XML carries only DocumentId and a nil Flags element, with no Context, Files or
            // Addresses.
            const string xml = "<Document xmlns=\"http://schemas.datacontract.org/2004/07/Torrilix.Utilities.VCS.SCE.ProcessFlow\">"
                + "<DocumentId>5</DocumentId><Flags xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\" i:nil=\"true\"/></Document>";
            var serializer = new DataContractSerializer(typeof(Document));
            var document = (Document)serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(xml)));

            Assert.Equal(5, document.DocumentId);
            // The missing context is expected as a new context in the Unchanged state.
            Assert.Equal(ObjectStates.Unchanged, document.Context.State);
            // The explicitly nil Flags list is expected as empty rather than null, like the lists
            // that are absent from the XML.
            Assert.Empty(document.Flags);
            Assert.Empty(document.Files);
            Assert.Empty(document.Addresses);
        }

        [Fact]
        public void TheMetaTreesKeepTheirBackReferences()
        {
            // Builds meta trees whose children point back to their parents, covering the flag and
            // rule nodes, the workflow and the set tree's addresses, contacts and flags.
            var get = new DocumentMetaGetData();
            get.Flags = new DocumentFlagMetaGetData { Document = get, Rules = new DocumentFlagRuleMetaGetData() };
            get.Flags.Rules.Flag = get.Flags;
            get.Workflow = new WorkflowMetaGetData { ActualDocument = get };
            get.Files = new FileDocumentMetaGetData { IncludeContent = true };
            var set = new DocumentMetaSetData();
            // AddAddresses creates the Addresses node that the contacts node is hung under on the
            // next line.
            set.AddAddresses();
            set.Addresses.Contacts = new sceContactMetaSetData { Address = set.Addresses };
            set.Flags = new DocumentFlagMetaSetData { Document = set };

            DocumentMetaGetData getBack = RoundTrip(get);
            DocumentMetaSetData setBack = RoundTrip(set);

            Assert.Same(getBack, getBack.Flags.Document);
            Assert.Same(getBack.Flags, getBack.Flags.Rules.Flag);
            Assert.Same(getBack, getBack.Workflow.ActualDocument);
            Assert.True(getBack.Files.IncludeContent);
            Assert.Same(setBack.Addresses, setBack.Addresses.Contacts.Address);
            Assert.Same(setBack, setBack.Flags.Document);
        }

        [Fact]
        public void TheHeaderWorksOnTheServerDocumentsOwnLists()
        {
            // The header is driven with a deserialised document, so it works on lists as the
            // server returns them.
            Document document = RoundTrip(ServerDocument());
            var head = new sceHead();
            head.SetAddressData(new sceAddressData());
            head.SetPhasesData(new scePhasesData());
            head.AddressData.SetAddresses(document.Addresses);
            head.PhasesData.SetPhases(document.Phases);
            head.HistoryData.SetHistoryEntries(document.HistoryEntries);

            // The setters keep the document's list instances, so edits through the header are
            // edits of the document.
            Assert.Same(document.Addresses, head.AddressData.Addresses);
            Assert.Same(document.Phases, head.PhasesData.Phases);
            Assert.Same(document.HistoryEntries, head.HistoryData.HistoryEntries);
            sceAddress address = head.AddressData.Addresses[0];
            // Setting the addresses links each address to the address data and links that to the
            // head.
            Assert.Same(head, address.ParentAddressData.ParentHead);

            // an edit of a stored object marks it Modified
            head.PhasesData.Phases[0].Quantity = 4;
            Assert.Equal(sceObjectStates.Modified, document.Phases[0].Context.State);

            // a clone is a new address with new contacts
            sceAddress clone = address.Clone();
            Assert.NotEqual(address.AddressHashID, clone.AddressHashID);
            // The clone's ProcessFlowID is 0 and its hash IDs are new, so it counts as a new
            // address and not a copy of the stored one.
            Assert.Equal(0, clone.ProcessFlowID);
            Assert.Equal("C-77", clone.SpecialAddressNumbers["VENDOR"]);
            Assert.Same(clone, clone.Contacts[0].ParentAddress);
            Assert.NotEqual(address.Contacts[0].ContactHashID, clone.Contacts[0].ContactHashID);

            // deleting a stored contact leaves its id for the save
            address.Contacts[0].Delete();
            Assert.Empty(address.Contacts);
            Assert.Equal(new[] { 13 }, address.DeletedContactsIds);

            // a vendor entry deletes itself from its section
            sceVendorCommunication vendor = head.VendorCommunicationData.AddVendorCommunication("VENDOR", sceAddressTypes.Client);
            head.VendorCommunicationData.AddVendorCommunication(new sceVendorCommunication("OTHER", sceAddressTypes.None));
            vendor.Delete();
            // After vendor.Delete only the "OTHER" entry is left, so the entry removed itself from
            // its section.
            Assert.Equal(new[] { "OTHER" }, head.VendorCommunicationData.VendorCommunications.Select(v => v.Vendor));

            // the flag backup is a deep copy
            DocumentFlag backup = document.Flags[0].GetClone();
            Assert.NotSame(document.Flags[0].Rules[0], backup.Rules[0]);
            Assert.Same(backup, backup.Rules[0].Flag);
            Assert.Equal(document.Flags[0].Rules[0].FilterCondition, backup.Rules[0].FilterCondition);
        }

        /// <summary>
        /// ConfigurationName "Tests.IEcho" is the contract name that the endpoint in the test's
        /// config file refers to.
        /// </summary>
        [ServiceContract(Name = "IEcho", Namespace = "http://tempuri.org/", ConfigurationName = "Tests.IEcho")]
        public interface IEcho
        {
            [OperationContract]
            Document Echo(Document soDocument);
        }

        public class EchoService : IEcho
        {
            /// <summary>
            /// RevisionName is stamped so the test can tell the answer came from the service and
            /// not from its own object.
            /// </summary>
            public Document Echo(Document soDocument)
            {
                soDocument.RevisionName = "seen by the server";
                return soDocument;
            }
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the OS pick a free port, which is read and then released for
            // the service host.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void CustomChannelFactoryTakesEndpointAndBindingFromTheGivenFile()
        {
            string address = "http://127.0.0.1:" + FreePort() + "/Echo";
            // The server accepts 8 MiB (8388608 bytes) messages and arrays, which leaves room for
            // the 2 MiB attachment in both directions.
            var serverBinding = new BasicHttpBinding { MaxReceivedMessageSize = 8 * 1024 * 1024 };
            serverBinding.ReaderQuotas.MaxArrayLength = 8 * 1024 * 1024;
            var host = new ServiceHost(typeof(EchoService), new Uri(address));
            host.AddServiceEndpoint(typeof(IEcho), serverBinding, "");
            TestServer.RunOnOwnThread(host.Open);
            // A GUID in the file name keeps concurrent runs apart; the file is deleted in the
            // finally block.
            string config = Path.Combine(Path.GetTempPath(), "TorrilixUtilitiesTests." + Guid.NewGuid().ToString("N") + ".dll.config");
            System.IO.File.WriteAllText(config,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><system.serviceModel>"
                + "<bindings><basicHttpBinding><binding name=\"big\" maxReceivedMessageSize=\"8388608\" maxBufferSize=\"8388608\">"
                + "<readerQuotas maxArrayLength=\"8388608\" /></binding></basicHttpBinding></bindings>"
                + "<client><endpoint name=\"echo\" address=\"" + address + "\" binding=\"basicHttpBinding\" bindingConfiguration=\"big\" contract=\"Tests.IEcho\" /></client>"
                + "</system.serviceModel></configuration>");
            try
            {
                // The factory is expected to take the endpoint and the "big" binding from the
                // given file, which the next line checks through MaxReceivedMessageSize.
                var factory = new CustomChannelFactory<IEcho>("*", config);
                Assert.Equal(8388608, ((BasicHttpBinding)factory.Endpoint.Binding).MaxReceivedMessageSize);

                // an attachment larger than WCF's default message size travels both ways
                Document document = ServerDocument();
                // 2 * 1024 * 1024 = 2097152 bytes, well above WCF's default message limit of 65536
                // bytes.
                document.Files.Add(new FileDocument { Document = document, Content = new byte[2 * 1024 * 1024] });
                Document answer = factory.CreateChannel().Echo(document);
                factory.Close();

                Assert.Equal("seen by the server", answer.RevisionName);
                // Files[1] is the added attachment; its link back to the document survives the
                // call.
                Assert.Same(answer, ((FileDocument)answer.Files[1]).Document);
                Assert.Equal(2 * 1024 * 1024, answer.Files[1].Content.Length);
                // The first file's Deleted state survives the wire as well.
                Assert.Equal(ObjectStates.Deleted, answer.Files[0].Context.State);
            }
            finally
            {
                // The host is closed on a separate thread through the same helper that opened it.
                TestServer.RunOnOwnThread(host.Close);
                System.IO.File.Delete(config);
            }
        }
    }
}
