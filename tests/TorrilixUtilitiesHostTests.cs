/*
 * Covers three things: the header that sceStructure.Write serializes into the host project's
 * ExternalReferenceText and sceStructure.Read parses back, the history entries WriteHistory
 * derives from object states, and the local user database of addresses and vendor preselections.
 * FakeSce is the host, one object answering as application, project manager, project and settings,
 * so the header text is a plain property. WriteNewHeader fills an empty header and writes it, and
 * the first two tests start from that text. The constructor points XDG_CONFIG_HOME at a fresh
 * folder, and Dispose restores the variable and removes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OBKServer;
using Torrilix.Utilities.VCS.SCE;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The parts of Torrilix.Utilities that need the SCE host or local storage: the header in the
    /// project's ExternalReferenceText, the history of a save and the user database. The
    /// application-data folder is a temporary one per test (Mono takes it from XDG_CONFIG_HOME on
    /// every call).
    /// </summary>
    public class TorrilixUtilitiesHostTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance, and xUnit builds one instance per test, so no test sees
        /// another's database file; the folder itself is not created here.
        /// </summary>
        private readonly string appData = Path.Combine(Path.GetTempPath(), "torrilix-host-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor overrides it, so Dispose can put the earlier value back;
        /// a null here removes the variable again.
        /// </summary>
        private readonly string previousConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public TorrilixUtilitiesHostTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previousConfigHome);
            // A test that never touches local storage may leave no folder, hence the check; the
            // recursive delete also removes the database file inside.
            if (Directory.Exists(appData))
            {
                Directory.Delete(appData, true);
            }
        }

        /// <summary>
        /// The host: the application is its own project manager, current project and settings.
        /// </summary>
        private class FakeSce : OBKServer.Application, _ProjectManager, Project, ProjectSettings
        {
            /// <summary>
            /// Write stores the serialized header here and Read parses it from here; the number
            /// next to it is only compared, to show Write leaves it alone.
            /// </summary>
            public string ExternalReferenceText { get; set; }

            public string ExternalReferenceNumber { get; set; }

            /// <summary>
            /// Returning this makes every path from the application to the current project and its
            /// settings end at this one object.
            /// </summary>
            public object ProjectManager { get { return this; } }

            public Project CurrentProject { get { return this; } }

            public ProjectSettings ProjectSettings { get { return this; } }

            /// <summary>
            /// The remaining host members return null.
            /// </summary>
            public _BasketModule BasketModule { get { return null; } }

            public PackageManager PackageManager { get { return null; } }

            public Locale Locale { get { return null; } }
        }

        /// <summary>
        /// Fills the empty header of a new project as the dialog does and writes it: project,
        /// finance, an address with a contact, a phase, a text in two languages, vendor data and a
        /// history entry; also a phase deleted in the grid and a link to a server document, which
        /// are not stored.
        /// </summary>
        private static sceDocument WriteNewHeader(FakeSce sce)
        {
            // Reading the still empty header gives a document whose sections already exist, so the
            // lines below can fill them in place.
            sceDocument document = sceStructure.Read(sce);
            sceHead head = document.Head;
            head.Project.ProjectNumber = "P-1";
            head.Project.ProjectName = "Office";
            head.Project.ValidUntil = new DateTime(2030, 5, 1);
            head.Finance.Currency = "EUR";
            head.Finance.VAT = 19.0m;

            sceAddress address = head.AddressData.AddAddress(new sceAddress(sceAddressTypes.Client) { AddressNumber = "K-1", Name1 = "Client Ltd" });
            address.SpecialAddressNumbers.Add("V1", "C-77");
            // Address and contact are marked New by hand, while the project and finance values are
            // only assigned.
            address.Context.State = sceObjectStates.New;
            sceContact contact = address.AddContact(new sceContact(sceContactTypes.Default) { Lastname = "Smith" });
            contact.AddCommunication(new sceCommunication(sceComTypes.Email, "smith@example.com"));
            contact.Context.State = sceObjectStates.New;

            // This phase carries a ProcessFlowDocument with a marker number, which the first test
            // expects to find in memory but not in the stored text.
            head.PhasesData.Phases.Add(new scePhase { Name = "Assembly", From = new DateTime(2030, 6, 1), Quantity = 12, ProcessFlowDocument = new Torrilix.Utilities.VCS.SCE.ProcessFlow.Document { ProjectNumber = "SERVER-ONLY" } });
            scePhase deleted = new scePhase { Name = "Dropped" };
            // Marked DELETED; after the round trip only "Assembly" is left among the phases, so
            // deleted phases are not written.
            deleted.Context.State = sceObjectStates.DELETED;
            head.PhasesData.Phases.Add(deleted);

            sceText text = head.HeaderTextData.AddText();
            text.ID = "T01";
            // Two translations under text T01; the history test later edits the second one, which
            // is reported as T01/en.
            foreach (string language in new[] { "de", "en" })
            {
                sceTextTranslation translation = text.AddTextTranslation();
                translation.LanguageIsoCode = language;
                translation.Value = "Text " + language;
            }

            head.VendorCommunicationData.OrderNumber = "PO-1";
            head.VendorCommunicationData.AddVendorCommunication("V1", sceAddressTypes.Client).VendorName = "Vendor One";

            sceHistoryEntry entry = head.HistoryData.AddHistoryEntry();
            entry.Area = sceHistoryArea.sceHistoryAutoFlags;
            entry.Created = DateTime.Now;
            // An int old value beside a string new value; after the round trip the int 3 is read
            // back.
            entry.OldValue = 3;
            entry.NewValue = "Chairs";

            // Write puts the text into sce.ExternalReferenceText; the returned document is still
            // the in-memory one.
            sceStructure.Write(document, sce);
            return document;
        }

        [Fact]
        public void ReadOfWhatWriteWroteGivesTheSameHeader()
        {
            // The number is set only so the test can check Write leaves it at "42".
            var sce = new FakeSce { ExternalReferenceText = "", ExternalReferenceNumber = "42" };
            sceDocument written = WriteNewHeader(sce);
            string stored = sce.ExternalReferenceText;

            sceDocument read = sceStructure.Read(sce);
            sceHead head = read.Head;

            // Writing what was read gives the same text (the stored states aside), so nothing is
            // lost on the way back; the deleted phase and the server document stay out.
            sceStructure.Write(read, sce);
            // Objects read back are Persisted, so their State elements differ from the first write
            // (for example New against Persisted); removing every State element compares the rest.
            Func<string, string> withoutStates = xml => Regex.Replace(xml, "<State>\\w+</State>", "");
            Assert.Equal(withoutStates(stored), withoutStates(sce.ExternalReferenceText));
            Assert.Equal("42", sce.ExternalReferenceNumber);
            Assert.DoesNotContain("SERVER-ONLY", stored);
            // Only the stored text omits the server document; the written object still holds it.
            Assert.NotNull(written.Head.PhasesData.Phases[0].ProcessFlowDocument);

            Assert.Equal("Office", head.Project.ProjectName);
            Assert.Equal(19.0m, head.Finance.VAT);
            sceAddress address = head.AddressData.Addresses.Single();
            // Read links each address back to the section that holds it.
            Assert.Same(head.AddressData, address.ParentAddressData);
            Assert.Equal("C-77", address.SpecialAddressNumbers["V1"]);
            Assert.Equal("smith@example.com", address.Contacts.Single().Communications.Single().Value);
            Assert.Equal(new[] { "Assembly" }, head.PhasesData.Phases.Select(phase => phase.Name));
            Assert.Equal(new[] { "Text de", "Text en" }, head.HeaderTextData.Texts.Single().TextTranslations.Select(translation => translation.Value));
            Assert.Equal("PO-1", head.VendorCommunicationData.OrderNumber);
            Assert.Equal("Vendor One", head.VendorCommunicationData.VendorCommunications.Single().VendorName);
            Assert.Equal(3, head.HistoryData.HistoryEntries.Single().OldValue);

            // Everything read is stored, so a later edit marks it Modified.
            var objects = new List<sceObject> { head.Project, head.Finance, address, address.Contacts[0], head.PhasesData.Phases[0], head.VendorCommunicationData, head.HistoryData.HistoryEntries[0] };
            objects.AddRange(head.HeaderTextData.Texts);
            objects.AddRange(head.HeaderTextData.Texts[0].TextTranslations);
            // Every object read, texts and translations included, comes back Persisted.
            Assert.All(objects, stateful => Assert.Equal(sceObjectStates.Persisted, stateful.Context.State));

            // An empty header gives an empty document with every section.
            sce.ExternalReferenceText = null;
            sceDocument empty = sceStructure.Read(sce);
            Assert.NotNull(empty.Printing);
            // Unchanged here, against Persisted for content that was actually read.
            Assert.Equal(sceObjectStates.Unchanged, empty.Head.Project.Context.State);
            Assert.Empty(empty.Head.HeaderTextData.Texts);
            Assert.Empty(empty.Head.AddressData.Addresses);
            Assert.Empty(empty.Head.PhasesData.Phases);
            Assert.NotNull(empty.Head.Finance);
        }

        [Fact]
        public void WriteHistoryReturnsOneEntryPerChangedObject()
        {
            var sce = new FakeSce { ExternalReferenceText = "" };
            WriteNewHeader(sce);
            sceDocument document = sceStructure.Read(sce);
            sceHead head = document.Head;

            // Edits as the dialog makes them.
            head.Project.ProjectName = "Renamed";
            head.AddressData.Addresses[0].Contacts[0].Lastname = "Jones";
            head.AddressData.AddAddress(new sceAddress(sceAddressTypes.Payer) { Name1 = "Payer Ltd" }).Context.State = sceObjectStates.New;
            // The phase is marked DELETED and left in the list, so WriteHistory still sees it and
            // records its name as the old value (entries[3]).
            head.PhasesData.Phases[0].Context.State = sceObjectStates.DELETED;
            head.PhasesData.Phases.Add(new scePhase { Name = "Fitting" });
            head.HeaderTextData.Texts[0].TextTranslations[1].Value = "Changed";
            head.VendorCommunicationData.VendorCommunications[0].AddressType = sceAddressTypes.Payer;
            // This entry adds no line to the result; the count of two below (the written entry
            // plus this one) shows WriteHistory returns its entries without adding them to
            // HistoryData.
            head.HistoryData.AddHistoryEntry().Area = sceHistoryArea.sceHistoryAutoFlags;

            // The save's own step before WriteHistory: new grid phases become added.
            foreach (scePhase phase in head.PhasesData.Phases.Where(phase => phase.Context.State == sceObjectStates.objNone))
            {
                phase.Context.State = sceObjectStates.objAdded;
            }

            List<sceHistoryEntry> entries = sceStructure.WriteHistory(document).ToList();

            // Entries come section by section: project by its number, contact as address
            // type/contact type, addresses, phases, texts as id/language, vendor by key.
            Assert.Equal(new[]
            {
                "sceHistoryProject sceHistoryChanged P-1",
                "sceHistoryContacts sceHistoryChanged Client/" + sceContactTypes.Default,
                "sceHistoryAddresses sceHistoryAdded Payer",
                "sceHistoryPhases sceHistoryDeleted Assembly",
                "sceHistoryPhases sceHistoryAdded Fitting",
                "sceHistoryTexts sceHistoryChanged T01/en",
                "sceHistoryVendorCommunication sceHistoryChanged V1",
            }, entries.Select(entry => entry.Area + " " + entry.Action + " " + entry.TargetElementIdentifier));
            // Each entry's creator is the current user name.
            Assert.All(entries, entry => Assert.Equal(Environment.UserName, entry.Creator));
            Assert.Equal("Assembly", entries[3].OldValue);
            Assert.Equal(2, head.HistoryData.HistoryEntries.Count);
        }

        [Fact]
        public void LocalStoresReturnTheSavedAddressAndTheVendorPreselection()
        {
            var address = new sceAddress(sceAddressTypes.Client) { AddressNumber = "K-1", Name1 = "Client Ltd" };
            address.AddContact(new sceContact(sceContactTypes.Default) { Lastname = "Smith" });

            // Saving as the address page does: nothing under the address's id yet, so it is created.
            var database = new sceUserDatabase();
            // A fresh address's id is not yet in the database, so the page takes the create path.
            Assert.Null(database.GetAddress(address.DatabaseID));
            Assert.True(database.CreateAddress(address));
            database.SetVendorCommunication(new Dictionary<string, sceAddressTypes> { { "V1", sceAddressTypes.Payer } });
            // Disconnecting and opening a new instance makes the following reads go to the stored
            // file.
            database.Disconnect();

            database = new sceUserDatabase();
            sceAddress stored = database.GetAddress(address.DatabaseID);
            Assert.Equal("Smith", stored.Contacts.Single().Lastname);
            Assert.Equal(sceObjectStates.Persisted, stored.Context.State);
            Assert.NotEqual(DateTime.MinValue, stored.CreatedOn);
            // The lookup by number also matches on address type, so the same number as Payer gives
            // null.
            Assert.Equal(address.DatabaseID, database.GetAddress("K-1", sceAddressTypes.Client).DatabaseID);
            Assert.Null(database.GetAddress("K-1", sceAddressTypes.Payer));
            Assert.Equal(sceAddressTypes.Payer, database.GetVendorCommunication("V1").AddressType);
            Assert.Null(database.GetVendorCommunication("V2"));

            // Replacing: the stored copy is deleted and the address created again under its id.
            database.DeleteAddress(stored);
            address.Name1 = "Client Ltd (new)";
            Assert.True(database.CreateAddress(address));
            Assert.Equal(new[] { "Client Ltd (new)" }, database.GetAddresses().Select(saved => saved.Name1));
            Assert.Equal(stored.DatabaseID, address.DatabaseID);
            database.Disconnect();
            // The database file lies under the test's folder, which shows the storage path follows
            // XDG_CONFIG_HOME.
            Assert.True(File.Exists(Path.Combine(appData, "Torrilix", "SCE", "UserDatabase.db3")));
        }
    }
}
