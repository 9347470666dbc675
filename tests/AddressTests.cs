/*
 * Drives the header dialog's addresses tab through its own handlers, reached by name, in the order
 * that a user's edits and clicks would fire them. Each test starts the plug-in on a fresh copy of
 * a sample project in a temporary folder of its own, and that folder also serves as
 * XDG_CONFIG_HOME, so anything stored under that variable goes away with it. OpenAddresses fires
 * the tab's Enter handler. Page and AddPage find the address pages and the add page among the
 * tab's pages. Enter, Choose and Create set a control and then call the handler that a real leave
 * or click would run. Tests that need the server create a TestServer in the same folder inside a
 * using block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dorviMex;
using dorviMex.GUI.Controls;
using dorviMex.GUI.Forms;
using dorviMex.Libraries;
using SceHost;
using Torrilix.Utilities.VCS.SCE;
using Xunit;
using static Enterprise.Tests.FormAccess;

namespace Enterprise.Tests
{
    /// <summary>
    /// The addresses tab of the header dialog: one page per address, the pages that add addresses
    /// and contacts, the fields, the vendors' customer numbers and the local address database,
    /// driven through the dialog's controls and handlers over a copy of a sample project.
    /// </summary>
    public class AddressTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps this instance's folder apart from other tests and earlier runs.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "address-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved so that Dispose can put the variable back; if it was unset, this is null, and
        /// setting null removes the variable again.
        /// </summary>
        private readonly string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and config
        /// home.
        /// </summary>
        public AddressTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        }

        /// <summary>
        /// The variable is restored first. The recursive delete then removes the project copy and
        /// everything else written under the folder.
        /// </summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Starts the plug-in on a copy of one of the stand-in host's sample projects.
        /// </summary>
        private SceApplication Start(string sampleProject)
        {
            // The copy keeps the sample's file name, and File.Copy without overwrite throws when
            // the target exists, so Start can run only once per test instance.
            string projectFile = Path.Combine(folder, sampleProject);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects", sampleProject), projectFile);
            // The plug-in is initialised on the host before the project is opened.
            var app = new SceApplication();
            new Plugin().Initialize(app);
            app.ProjectManager.Open(projectFile);
            return app;
        }

        /// <summary>
        /// Opens the header dialog and its addresses tab, as a click on the tab does.
        /// </summary>
        private static MainHeader OpenAddresses(out TabControl pages)
        {
            // A new dialog for each call. The tab's Enter handler is called directly with a null
            // sender, so the address pages are built without showing a window.
            var header = new MainHeader();
            Call(header, "tpAddresses_Enter", null, EventArgs.Empty);
            pages = Field<TabControl>(header, "tabAddresses");
            return header;
        }

        /// <summary>
        /// Types into a box of an address or contact page and leaves it.
        /// </summary>
        private static void Enter(object page, string box, string text)
        {
            // Mirrors typing and then leaving the box: Text is set first, then the handler named
            // after the box's field plus "_Validated" runs.
            Field<Control>(page, box).Text = text;
            Call(page, box + "_Validated", null, EventArgs.Empty);
        }

        /// <summary>
        /// Picks the entry shown with this text.
        /// </summary>
        private static void Choose(object page, string combo, string text)
        {
            ComboBox box = Field<ComboBox>(page, combo);
            // Single throws when no entry, or more than one entry, shows this text, so a wrong or
            // repeated label fails the test here.
            box.SelectedItem = box.Items.Cast<object>().Single(item => item.ToString() == text);
        }

        private static string[] Entries(object page, string combo)
        {
            // Entries are compared by their ToString, the same text that Choose matches on.
            return Field<ComboBox>(page, combo).Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        private static AddressControl Page(TabControl pages, sceAddressTypes type)
        {
            // An address page is found through its tab page's Address type; Single fails if that
            // type has no page or more than one.
            return pages.TabPages.OfType<AddressTabPage>().Single(page => page.Address.Type == type).AddressControl;
        }

        private static AddAddressControl AddPage(TabControl pages)
        {
            // The add page is the tab whose first control is an AddAddressControl. SingleOrDefault
            // gives null once no such page is left, and one test checks for exactly that.
            return pages.TabPages.Cast<TabPage>().Select(page => page.Controls[0]).OfType<AddAddressControl>().SingleOrDefault();
        }

        private static void Create(AddAddressControl add, string type)
        {
            // The type is chosen before the create button's handler runs, since the handler reads
            // the chosen entry.
            Choose(add, "cbAddressType", type);
            Call(add, "btnCreate_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void ANewAddressWithItsContactIsSavedToTheServerAndTheContactDeletedAgain()
        {
            SceApplication app = Start("Sample.xml");
            // The server lives only inside this block, so both saves and the final checks against
            // its store happen while it runs.
            using (var server = new TestServer(folder))
            {
                TabControl pages;
                MainHeader header = OpenAddresses(out pages);
                // At first the tab holds only the client's page and the page for adding; the owner
                // is created from the latter.
                Assert.Equal(new[] { "Client", "New Address" }, pages.TabPages.Cast<TabPage>().Select(page => page.Text));
                Create(AddPage(pages), "Owner");
                AddressControl owner = Page(pages, sceAddressTypes.Owner);
                Enter(owner, "tbName1", "Muster GmbH");
                Enter(owner, "tbStreet", "Hauptstr.");
                Enter(owner, "tbStreetNumber", "1");
                Enter(owner, "tbZipcode", "10115");
                Enter(owner, "tbCity", "Berlin");
                Choose(owner, "cbCountry", "Deutschland");
                // A new address comes with one contact tab, and the assertions below show that
                // contact is of type Staffer_Sales.
                ContactsControl sales = ((ContactTabPage)owner.ContactTabControl.TabPages[0]).ContactControl;
                Enter(sales, "tbFirstname", "Anna");
                Enter(sales, "tbLastname", "Schmidt");
                Enter(sales, "tbTel", "+49 30 1234");
                // The save is checked in two ways below: by reopening the dialog, which shows what
                // the server returns, and by reading the project's structure.
                Call(header, "btnSave_Click", null, EventArgs.Empty);

                // Reopened, the dialog shows what the server returns; the project has it as well.
                header = OpenAddresses(out pages);
                sceAddress saved = Page(pages, sceAddressTypes.Owner).Address;
                // Fields are joined in pairs so that one assertion compares the whole address.
                // Choosing the country filled in both its code and its name.
                Assert.Equal(new[] { "Muster GmbH", "Hauptstr. 1", "10115 Berlin", "de Deutschland" },
                    new[] { saved.Name1, saved.Street + " " + saved.StreetNo, saved.PostalCode + " " + saved.Location, saved.CountryCode + " " + saved.Country });
                sceContact contact = saved.Contacts.Single();
                Assert.Equal("Anna Schmidt +49 30 1234", contact.Firstname + " " + contact.Lastname + " " + contact.Communications.Single().Value);
                Assert.Equal(sceContactTypes.Staffer_Sales, contact.Type);
                // Reading the structure from the application checks what the project holds, apart
                // from the dialog's own objects.
                Assert.Equal("Schmidt", sceStructure.Read(app).Head.AddressData.Addresses.Single(a => a.Type == sceAddressTypes.Owner).Contacts.Single().Lastname);

                // the delete button, once confirmed
                contact.Delete();
                // The second save has to carry the contact's removal both to the server and into
                // the project.
                Call(header, "btnSave_Click", null, EventArgs.Empty);

                // The deletion is checked on the server's document 1 and then in the project.
                Assert.Empty(server.Store.FindDocument(1).Addresses.Single(a => a.Type == sceAddressTypes.Owner).Contacts);
                Assert.Empty(sceStructure.Read(app).Head.AddressData.Addresses.Single(a => a.Type == sceAddressTypes.Owner).Contacts);
            }
        }

        [Fact]
        public void LeavingAnUntouchedPhoneBoxKeepsBothPhoneNumbersOfTheContact()
        {
            // Here the server starts before the plug-in, so the extra phone number is already in
            // the stored document when the project is opened.
            using (var server = new TestServer(folder))
            {
                // The first contact of document 1's first address gets a second phone entry in the
                // server's store.
                sceContact berg = server.Store.FindDocument(1).Addresses[0].Contacts[0];
                berg.AddCommunication(new sceCommunication(sceComTypes.Tel, "+49 30 7654321"));
                Start("Sample.xml");
                TabControl pages;
                using (MainHeader header = OpenAddresses(out pages))
                {
                    ContactsControl contact = ((ContactTabPage)Page(pages, sceAddressTypes.Client).ContactTabControl.TabPages[0]).ContactControl;
                    // The box's own text is entered again, so the box is left unchanged. That must
                    // neither replace the contact's two phone entries nor count as an edit.
                    Enter(contact, "tbTel", Field<TextBox>(contact, "tbTel").Text);

                    Assert.Equal(new[] { "+49 30 1234567", "+49 30 7654321" }, contact.Contact.Communications.Where(c => c.Type == sceComTypes.Tel).Select(c => c.Value));
                    // Only the Changed state would show that the untouched box counted as an edit,
                    // so the test checks for its absence instead of asking for one fixed state.
                    Assert.NotEqual(sceObjectStates.Changed, contact.Contact.Context.State);
                }
            }
        }

        [Fact]
        public void DeletingTheLastContactTabLeavesTheOtherContactsShownAndTheDialogOpen()
        {
            // Local.xml is used with no server in this test.
            Start("Local.xml");
            TabControl pages;
            using (MainHeader header = OpenAddresses(out pages))
            {
                // The dialog is shown and the addresses tab selected, because the delete
                // confirmation is a real modal box and the checks afterwards look at visibility.
                header.Show();
                Field<TabControl>(header, "tabMain").SelectedTab = Field<TabPage>(header, "tpAddresses");
                Create(AddPage(pages), "Client");
                TabControl contacts = Page(pages, sceAddressTypes.Client).ContactTabControl;
                // Each pass takes the current last tab, which is the add-contact page; the final
                // assertion shows that new contacts are placed before it.
                foreach (string type in new[] { "Customer Service Representative", "Extra" })
                {
                    var add = (AddAddressContactControl)contacts.TabPages.Cast<TabPage>().Last().Controls[0];
                    Choose(add, "cbContactType", type);
                    Call(add, "btnCreate_Click", null, EventArgs.Empty);
                }
                // After the loop, the contact created last is the selected tab. Its delete button
                // gets the focus that a click would give it.
                ContactsControl extra = ((ContactTabPage)contacts.SelectedTab).ContactControl;
                Field<Button>(extra, "btnDelete").Focus();

                // the delete button, answered Yes
                var timer = new Timer { Interval = 50 };
                // The confirmation blocks inside btnDelete_Click, so a WinForms timer, which ticks
                // in that box's message loop, answers it. The tick stops the timer so it fires
                // only once, then sets Yes on the last open form.
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    Application.OpenForms.Cast<Form>().Last().DialogResult = DialogResult.Yes;
                };
                timer.Start();
                Call(extra, "btnDelete_Click", null, EventArgs.Empty);
                // The timer is disposed after the call returns, and DoEvents then runs any
                // messages still queued before the checks.
                timer.Dispose();
                Application.DoEvents();

                // The two older contacts and the add page remain. The selected tab's control must
                // be visible, and the header must still be open.
                Assert.Equal(new[] { "Sales Representative", "Customer Service Representative", "Add Employee" }, contacts.TabPages.Cast<TabPage>().Select(page => page.Text));
                Assert.True(contacts.SelectedTab.Controls[0].Visible);
                Assert.True(header.Visible);
            }
        }

        [Fact]
        public void OnlyFreeTypesAreOfferedAndTheAddPagesGoWhenNoneIsLeft()
        {
            Start("Local.xml");
            TabControl pages;
            using (MainHeader header = OpenAddresses(out pages))
            {
                // Seven address types are offered at first, Client among them, since Client is
                // created from this page next.
                Assert.Equal(7, Entries(AddPage(pages), "cbAddressType").Length);
                Create(AddPage(pages), "Client");
                AddressControl client = Page(pages, sceAddressTypes.Client);
                Enter(client, "tbName1", "Muster GmbH");

                // A new address gets a sales contact; the contact page offers the two other types.
                TabPage addContact = client.ContactTabControl.TabPages.Cast<TabPage>().Last();
                // The add page offers only the contact types that are not yet used; the sales
                // contact of the new address already takes the third type.
                var contactTypes = (AddAddressContactControl)addContact.Controls[0];
                Assert.Equal(new[] { "Customer Service Representative", "Extra" }, Entries(contactTypes, "cbContactType"));
                Choose(contactTypes, "cbContactType", "Extra");
                Call(contactTypes, "btnCreate_Click", null, EventArgs.Empty);
                // The add page is looked up again after the create instead of reusing the earlier
                // reference.
                contactTypes = (AddAddressContactControl)client.ContactTabControl.TabPages.Cast<TabPage>().Last().Controls[0];
                Choose(contactTypes, "cbContactType", "Customer Service Representative");
                Call(contactTypes, "btnCreate_Click", null, EventArgs.Empty);
                // New contacts keep the order they were created in, after the sales contact.
                Assert.Equal(new[] { "Sales Representative", "Extra", "Customer Service Representative" },
                    client.ContactTabControl.TabPages.Cast<TabPage>().Select(page => page.Text));

                // An owner copied from the client is a new address with new copies of its contacts.
                AddAddressControl add = AddPage(pages);
                // Client is already used, so the add page no longer offers it as a type, but it
                // can still be chosen as the template.
                Assert.DoesNotContain("Client", Entries(add, "cbAddressType"));
                Choose(add, "cbTemplateAddress", "Client");
                Create(add, "Owner");
                sceAddress owner = Page(pages, sceAddressTypes.Owner).Address;
                Assert.Equal("Muster GmbH", owner.Name1);
                // The copy is a new address in the Added state, and every copied contact is Added
                // as well, not shared with the client.
                Assert.Equal(sceObjectStates.Added, owner.Context.State);
                Assert.All(owner.Contacts, contact => Assert.Equal(sceObjectStates.Added, contact.Context.State));
                // An address page's own type box lists its own type and the unused ones. Of the
                // seven types, Client is taken, which leaves these six, Owner included.
                Assert.Equal(new[] { "Carrier", "Owner", "Payer", "End Customer", "Invoice Recipient", "Goods Recipient" }, Entries(Page(pages, sceAddressTypes.Owner), "cbAddressType"));

                // The five remaining types use up all seven, so the add page is gone and the
                // client's box can only offer Client itself.
                foreach (string type in new[] { "Carrier", "Payer", "End Customer", "Invoice Recipient", "Goods Recipient" })
                {
                    Create(AddPage(pages), type);
                }
                Assert.Null(AddPage(pages));
                Assert.Equal(new[] { "Client" }, Entries(client, "cbAddressType"));
            }
        }

        [Fact]
        public void AVendorsCustomerNumberRowStaysBelowTheIdentificationNumberWhenThePageIsLoadedAgain()
        {
            Start("Local.xml");
            TabControl pages;
            using (MainHeader header = OpenAddresses(out pages))
            {
                Create(AddPage(pages), "Client");
                AddressControl client = Page(pages, sceAddressTypes.Client);
                // the vendor grid gives vendor M01 the client's address, and is left
                Field<sceDocument>(header, "sceDoc").Head.VendorCommunicationData.AddVendorCommunication("M01", sceAddressTypes.Client);
                Call(header, "LoadAddresses");

                TableLayoutPanel layout = Field<TableLayoutPanel>(client, "layoutAddress");
                // The box is found by name among the layout's direct controls only, because
                // searchAllChildren is false.
                var number = (TextBox)layout.Controls.Find("tbSpecialNumberM01", false).Single();
                number.Text = "K-4711";
                // The box itself is passed as the sender, as the focus event would pass it; the
                // stored number is then checked under the key M01.
                Call(client, "tbVendorCustNo_LostFocus", number, EventArgs.Empty);
                Assert.Equal("K-4711", client.Address.SpecialAddressNumbers["M01"]);

                // A change made on the address must show in the box after reloading. Loading twice
                // checks that another load neither adds nor moves the row.
                client.Address.SpecialAddressNumbers["M01"] = "K-4712";
                Call(header, "LoadAddresses");
                Call(header, "LoadAddresses");
                Assert.Equal("K-4712", number.Text);
                // Rows 1, 2 and 3 put the vendor number right below the identification number and
                // above the title box. StartsWith also matches names that carry a suffix.
                Assert.Equal(new[] { 1, 2, 3 }, new[] { "tbIdentificationNumber", "tbSpecialNumberM01", "cbTitle" }
                    .Select(name => layout.GetRow(layout.Controls.Cast<Control>().Single(c => c.Name.StartsWith(name)))));
            }
        }

        [Fact]
        public void AStoredAddressIsCopiedIntoThePageAndTheDialogIsEnabledAgain()
        {
            Start("Local.xml");
            // The stored record has a sales contact and an extra contact. It is written to the
            // local user database, which is disconnected before the dialog opens.
            var stored = new sceAddress(sceAddressTypes.Client) { Name1 = "Muster GmbH", Street = "Hauptstr.", StreetNo = "1", PostalCode = "10115", Location = "Berlin", CountryCode = "de" };
            stored.AddContact(new sceContact(sceContactTypes.Staffer_Sales) { Lastname = "Schmidt" });
            stored.AddContact(new sceContact(sceContactTypes.Extra) { Lastname = "Meier" });
            var database = new sceUserDatabase();
            database.CreateAddress(stored);
            database.Disconnect();
            TabControl pages;
            using (MainHeader header = OpenAddresses(out pages))
            {
                Create(AddPage(pages), "Client");
                AddressControl client = Page(pages, sceAddressTypes.Client);

                // The load button leaves the header disabled while the stored-address form is
                // open; the form is then found among the open forms.
                Call(client, "btnLoadData_Click", null, EventArgs.Empty);
                Assert.False(header.Enabled);
                frmLoadAddress load = Application.OpenForms.OfType<frmLoadAddress>().Single();
                ListBox list = Field<ListBox>(load, "lbAddresses");
                // Each entry shows the type, then Name1 and Location.
                Assert.Equal(new[] { "Client: Muster GmbH, Berlin" }, list.Items.Cast<object>().Select(item => item.ToString()));
                list.SelectedIndex = 0;
                Assert.Contains("Schmidt", Field<TextBox>(load, "tbDetails").Text);
                // Accepting copies the stored address into the page, disposes the load form and
                // enables the header again; all three are checked next.
                Call(load, "btnAccept_Click", null, EventArgs.Empty);

                Assert.True(header.Enabled);
                Assert.True(load.IsDisposed);
                Assert.Equal(new[] { "Muster GmbH", "Hauptstr.", "10115", "Berlin", "Deutschland" },
                    new[] { "tbName1", "tbStreet", "tbZipcode", "tbCity", "cbCountry" }.Select(name => Field<Control>(client, name).Text));
                // A matching DatabaseID ties the page's address to the stored record.
                Assert.Equal(stored.DatabaseID, client.Address.DatabaseID);
                // The empty sales contact gives way to the stored one; the stored extra contact is added.
                Assert.Equal(new[] { "Sales Representative", "Extra" }, client.ContactTabControl.TabPages.OfType<ContactTabPage>().Select(page => page.Text));
                Assert.Equal("Meier", client.Address.Contacts[1].Lastname);
                // The stored extra contact joins the address as a new contact, in the Added state.
                Assert.Equal(sceObjectStates.Added, client.Address.Contacts[1].Context.State);
            }
        }
    }
}
