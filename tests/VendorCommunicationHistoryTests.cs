/*
 * Drives the header dialog (MainHeader) on the UI thread to test its supplier-communication and
 * history tabs. Each test calls Open, which copies the Local project, starts the plug-in, writes a
 * header filled by a callback and so prepares the project state. Show then creates the form and
 * enters the supplier tab. The helpers edit grid cells and private handlers the way a user would.
 * Tests then save the header and read the saved structure back, or open a second project to check
 * what was carried over. The constructor points XDG_CONFIG_HOME at a per-test folder, and Dispose
 * restores the variable and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using dorviMex.GUI.Controls;
using dorviMex.GUI.Forms;
using dorviMex.Libraries;
using SceHost;
using Torrilix.Utilities.VCS.SCE;
using Torrilix.Utilities.WinControls;
using Xceed.Grid;
using Xunit;
using static Enterprise.Tests.FormAccess;

namespace Enterprise.Tests
{
    /// <summary>
    /// The header dialog's supplier (vendor) communication and history tabs, over a temporary
    /// copy of SceHost's Local project (its basket has the manufacturers M01 and M02) and a
    /// temporary user database.
    /// </summary>
    public class VendorCommunicationHistoryTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own folder named with
        /// a GUID.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "vendor-history-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This may be null; passing null back in Dispose removes the variable again.
        /// </summary>
        private readonly string previousConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public VendorCommunicationHistoryTests()
        {
            Directory.CreateDirectory(folder);
            // Redirects XDG_CONFIG_HOME into the temporary folder, so settings written during the
            // test are removed with it.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "config"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previousConfigHome);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SupplierDataIsKeptAndTheChosenAddressTypesArePreselectedInTheNextProject()
        {
            OnUiThread(() =>
            {
                Open("a.xml", WithClientAndPayer);
                // July of next year, written as "year-07", which the date check accepts.
                string deliveryDate = (DateTime.Now.Year + 1) + "-07";
                using (MainHeader form = Show())
                {
                    DataGridView grid = Field<DataGridView>(form, "dgvVendorCom");
                    Assert.Equal(new[] { "M01", "M02" }, Column(grid, 0));

                    Field<TextBox>(form, "tbOrderNo").Text = "PO-4711";
                    Field<ComboBox>(form, "cbDocumentType").SelectedIndex = 1;
                    TextBox date = Field<TextBox>(form, "tbDeliveryDate");
                    // The Enter and Leave handlers are called around the edit as focus changes
                    // would call them, so the box's handling of its text runs.
                    Call(form, "tbDeliveryDate_Enter", null, EventArgs.Empty);
                    date.Text = deliveryDate;
                    Call(form, "tbDeliveryDate_Leave", null, EventArgs.Empty);
                    ChooseAddressType(grid, 0, sceAddressTypes.Client);
                    ChooseAddressType(grid, 1, sceAddressTypes.Payer);
                    // Coming back to the tab refreshes the customer numbers from the addresses.
                    Call(form, "tpVendorCom_Enter", null, EventArgs.Empty);
                    // The numbers come from WithClientAndPayer: the Client address gives "C-M01"
                    // and the Payer address gives "P-M02".
                    Assert.Equal(new[] { "C-M01", "P-M02" }, Column(grid, 3));

                    Call(form, "SaveHeader", true);
                }

                // A second form reads the saved header back, so each value set above must have
                // been stored.
                using (MainHeader form = Show())
                {
                    DataGridView grid = Field<DataGridView>(form, "dgvVendorCom");
                    Assert.Equal("PO-4711", Field<TextBox>(form, "tbOrderNo").Text);
                    // Index 1 of the document type list has the key "OC".
                    Assert.Equal("OC", ((KeyValueItem)Field<ComboBox>(form, "cbDocumentType").SelectedItem).Key);
                    Assert.Equal(deliveryDate, Field<TextBox>(form, "tbDeliveryDate").Text);
                    Assert.Equal(new[] { "Client", "Payer" }, Column(grid, 2));
                    Assert.Equal(new[] { "C-M01", "P-M02" }, Column(grid, 3));
                }

                // A new project with the same manufacturers gets the types from the user database.
                Open("b.xml", WithClientAndPayer);
                using (MainHeader form = Show())
                {
                    // b.xml is a new project with the same manufacturers, so the Client and Payer
                    // types are expected to be preselected.
                    Assert.Equal(new[] { "Client", "Payer" }, Column(Field<DataGridView>(form, "dgvVendorCom"), 2));
                }
            });
        }

        [Fact]
        public void ManufacturersLeftTheBasketAreDroppedAndTheHeaderChoiceWinsOverThePreselection()
        {
            OnUiThread(() =>
            {
                // The user database is filled with a different type for each manufacturer and
                // disconnected before the project is opened.
                sceUserDatabase database = new sceUserDatabase();
                database.SetVendorCommunication(new Dictionary<string, sceAddressTypes> { { "M01", sceAddressTypes.Goods_recipient }, { "M02", sceAddressTypes.Payer } });
                database.Disconnect();
                Open("a.xml", head =>
                {
                    WithClientAndPayer(head);
                    // M99 is not in the basket and is expected to be dropped; M02's Client entry
                    // in the header is expected to override its stored Payer type.
                    head.VendorCommunicationData.AddVendorCommunication("M99", sceAddressTypes.Client);
                    head.VendorCommunicationData.AddVendorCommunication("M02", sceAddressTypes.Client);
                });

                using (MainHeader form = Show())
                {
                    // M01's preselected type has no address in this header, so none is shown.
                    Assert.Equal(new[] { "None", "Client" }, Column(Field<DataGridView>(form, "dgvVendorCom"), 2));
                    sceDocument document = Field<sceDocument>(form, "sceDoc");
                    // The test expects the header's M02 entry first and the basket-only M01 after
                    // it.
                    Assert.Equal(new[] { "M02", "M01" }, document.Head.VendorCommunicationData.VendorCommunications.Select(v => v.Vendor));
                }
            });
        }

        [Fact]
        public void ATypeSetBackToNoneIsPreselectedInTheNextProject()
        {
            OnUiThread(() =>
            {
                Open("a.xml", head =>
                {
                    WithClientAndPayer(head);
                    head.VendorCommunicationData.AddVendorCommunication("M02", sceAddressTypes.Client);
                });
                using (MainHeader form = Show())
                {
                    // Row 1 is M02, changed from Client back to None; the next project is expected
                    // to preselect None for it.
                    ChooseAddressType(Field<DataGridView>(form, "dgvVendorCom"), 1, sceAddressTypes.None);
                    Call(form, "SaveHeader", true);
                }

                Open("b.xml", WithClientAndPayer);
                using (MainHeader form = Show())
                {
                    Assert.Equal(new[] { "None", "None" }, Column(Field<DataGridView>(form, "dgvVendorCom"), 2));
                }
            });
        }

        [Fact]
        public void ADeliveryDateOtherThanYearWeekOfThisOrNextYearBlocksTheSupplierPage()
        {
            OnUiThread(() =>
            {
                Open("a.xml", head => { });
                using (MainHeader form = Show())
                {
                    ErrorHandler errors = Field<ErrorHandler>(form, "ErrorHandler");
                    TextBox date = Field<TextBox>(form, "tbDeliveryDate");
                    int year = DateTime.Now.Year;
                    // Only "year-7" and the empty text are accepted; "July" must mark the supplier
                    // tab invalid.
                    foreach (string text in new[] { "July", year + "-7", "" })
                    {
                        Call(form, "tbDeliveryDate_Enter", null, EventArgs.Empty);
                        date.Text = text;
                        Call(form, "tbDeliveryDate_Leave", null, EventArgs.Empty);
                        Assert.Equal(text == year + "-7" || text == "", errors.IsValid("tpVendorCom"));
                    }
                    // An empty box shows the placeholder, which is saved as no date.
                    Assert.Equal(Color.Gray, date.ForeColor);
                    Call(form, "SaveHeader", true);
                }
                // The saved structure is read back to check that the placeholder text was stored
                // as an empty delivery date.
                Assert.Equal("", sceStructure.Read(dorviMex.Plugin.ApplicationSCE).Head.VendorCommunicationData.DeliveryDate);
            });
        }

        [Fact]
        public void HistoryIsGroupedByDayNewestFirstAndAChangedCommentIsStampedAndKept()
        {
            OnUiThread(() =>
            {
                // The days cross a year, where their text does not sort like the dates.
                DateTime[] created = { new DateTime(2026, 12, 31, 10, 0, 0), new DateTime(2027, 1, 2, 9, 0, 0), new DateTime(2027, 1, 2, 17, 0, 0) };
                Open("a.xml", head =>
                {
                    foreach (DateTime time in created)
                    {
                        sceHistoryEntry entry = head.HistoryData.AddHistoryEntry();
                        entry.Area = sceHistoryArea.sceHistoryProject;
                        entry.Created = time;
                        entry.NewValue = time.Hour;
                        // Only the 17:00 entry starts with a comment, "seen", which is used below
                        // to check an unchanged comment.
                        entry.Comment = time == created[2] ? "seen" : null;
                    }
                });

                using (MainHeader form = Show())
                {
                    Call(form, "tpHistory_Enter", null, EventArgs.Empty);
                    HistoryGridControl control = Field<TabPage>(form, "tpHistory").Controls.OfType<HistoryGridControl>().Single();
                    GridControl grid = Field<GridControl>(control, "gridHistory");
                    DataGridView view = grid.Controls.OfType<DataGridView>().Single();
                    // Expected newest first: 17:00 and 09:00 on Jan 2, then Dec 31.
                    Assert.Equal(new[] { created[2], created[1], created[0] }, grid.GetSortedDataRows(false).Select(r => ((sceHistoryEntry)r.SourceObject).Created));
                    // A line with the day opens each group.
                    Assert.Equal(new object[] { created[1].ToShortDateString(), "", "", created[0].ToShortDateString(), "" }, view.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].FormattedValue));

                    // The Comment column is found through the FieldName of the Column object in
                    // its Tag, not by position.
                    int comment = view.Columns.Cast<DataGridViewColumn>().Single(c => ((Column)c.Tag).FieldName == "Comment").Index;
                    // Row 1 is the 17:00 entry; typing its existing comment again must not stamp
                    // it, and the test checks that its Modified stays null.
                    EditCell(view, view[comment, 1], "seen");
                    // Row 2 is the 09:00 entry; its new comment is expected to be saved with the
                    // user name and the current time.
                    EditCell(view, view[comment, 2], "checked");
                    Call(form, "SaveHeader", true);
                }

                List<sceHistoryEntry> entries = sceStructure.Read(dorviMex.Plugin.ApplicationSCE).Head.HistoryData.HistoryEntries;
                sceHistoryEntry unchanged = entries.Single(e => e.Created == created[2]);
                sceHistoryEntry commented = entries.Single(e => e.Created == created[1]);
                Assert.Null(unchanged.Modified);
                Assert.Equal("checked", commented.Comment);
                Assert.Equal(dorviMex.Plugin.Username, commented.Modifier);
                // Modified must fall within the last minute, so it was stamped during this test.
                Assert.True(commented.Modified > DateTime.Now.AddMinutes(-1));
            });
        }

        /// <summary>
        /// A Client and a Payer address, each with a customer number for M01 and M02.
        /// </summary>
        private static void WithClientAndPayer(sceHead head)
        {
            // Customer numbers are the type's first letter, a dash and the manufacturer: Client
            // gives "C-M01" and "C-M02", and Payer gives "P-M01" and "P-M02".
            foreach (sceAddressTypes type in new[] { sceAddressTypes.Client, sceAddressTypes.Payer })
            {
                sceAddress address = head.AddressData.AddAddress(new sceAddress(type) { AddressNumber = type.ToString() });
                address.SpecialAddressNumbers.Add("M01", type.ToString()[0] + "-M01");
                address.SpecialAddressNumbers.Add("M02", type.ToString()[0] + "-M02");
            }
        }

        /// <summary>
        /// Opens a copy of the Local project in the plug-in, with a header filled by fill.
        /// </summary>
        private void Open(string name, Action<sceHead> fill)
        {
            string file = Path.Combine(folder, name);
            // File.Copy fails if the target exists, so each project name is opened at most once
            // per test folder.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects", "Local.xml"), file);
            SceApplication application = new SceApplication();
            // A new application with its own plug-in is set up for each project.
            new dorviMex.Plugin().Initialize(application);
            application.ProjectManager.Open(file);
            sceDocument document = sceStructure.Read(application);
            fill(document.Head);
            // Writes the filled header into the opened project before the dialog reads it.
            sceStructure.Write(document, application);
        }

        /// <summary>
        /// The header dialog, shown, with the supplier tab entered.
        /// </summary>
        private static MainHeader Show()
        {
            MainHeader form = new MainHeader();
            form.Show();
            // Processes pending window messages so the form finishes showing before the tab
            // handler runs.
            Application.DoEvents();
            Call(form, "tpVendorCom_Enter", null, EventArgs.Empty);
            return form;
        }

        /// <summary>
        /// Picks the address type in the row's combo box, as the user does.
        /// </summary>
        private static void ChooseAddressType(DataGridView grid, int row, sceAddressTypes type)
        {
            // Column 2 holds the address type.
            grid.CurrentCell = grid[2, row];
            // BeginEdit creates the combo box as the editing control; EndEdit then commits the
            // chosen item to the cell.
            grid.BeginEdit(true);
            ComboBox combo = (ComboBox)grid.EditingControl;
            combo.SelectedItem = combo.Items.Cast<KeyValueItem>().Single(i => type.Equals(i.KeyObject));
            grid.EndEdit();
        }

        private static void EditCell(DataGridView view, DataGridViewCell cell, string text)
        {
            view.CurrentCell = cell;
            view.BeginEdit(true);
            view.EditingControl.Text = text;
            view.EndEdit();
        }

        private static string[] Column(DataGridView grid, int column)
        {
            // Convert.ToString turns a null cell into "" and an enum value into its name, such as
            // "Client".
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }
    }
}
