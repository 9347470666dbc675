/*
 * Exercises the auto-flag part of the header dialog's position settings tab. Each test opens a new
 * dialog on the sample project and drives its handlers and controls through Call and Field, as a
 * user would. It then saves and checks the flags, their rules, the object states sent and the
 * auto-flag history entries written. The constructor creates a temporary folder used as
 * configuration home, a server over that folder, and a plug-in with a copied project loaded.
 * Dispose undoes these steps. Control and handler names such as "lbFlags" must match the dialog's
 * members exactly.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dorviMex.GUI.Forms;
using dorviMex.Libraries;
using SceHost;
using Torrilix.Utilities.VCS.SCE;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using Xunit;
using static Enterprise.Tests.FormAccess;
using File = System.IO.File;

namespace Enterprise.Tests
{
    /// <summary>
    /// The header dialog's position settings tab (auto-flags and their rules) on the sample
    /// project, linked to server document 1 of the stand-in server hosted here on a free port.
    /// The seed's flags are "Chairs" (id 41; rules 42 Series=CH*, 43 ArticleNumber=4711*) and
    /// "Tables" (id 44, stop set; rule 45 Series=TB*).
    /// </summary>
    public class PositionSettingsTests : IDisposable
    {
        private static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

        private readonly string folder = Path.Combine(Path.GetTempPath(), "position-settings-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string previousConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>
        /// Set one second early, so history entries stamped in the same second as construction
        /// still pass the Created &gt;= start filter in NewAutoFlagEntries.
        /// </summary>
        private readonly DateTime start = DateTime.Now.AddSeconds(-1);
        private readonly TestServer server;

        public PositionSettingsTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            server = new TestServer(folder);

            string project = Path.Combine(folder, "Sample.xml");
            File.Copy(Path.Combine(BaseDirectory, "Projects", "Sample.xml"), project);
            var application = new SceApplication();
            // Neither the host nor the plug-in is kept; the tests reach the loaded project through
            // new MainHeader dialogs and Plugin.CurrentDocument.
            new dorviMex.Plugin().Initialize(application);
            application.ProjectManager.Open(project);
        }

        public void Dispose()
        {
            // The server is disposed before its folder is deleted.
            server.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previousConfigHome);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AFlagAddedWithARuleMovedToTheTopWithTheSecondRenamedAndStoppingAndTheThirdDeletedComesBackFromTheServer()
        {
            using (MainHeader form = OpenPositionSettings())
            {
                ListBox flags = Field<ListBox>(form, "lbFlags");
                // Each item shows the flag name and its rule count: Chairs holds rules 42 and 43,
                // and Tables holds 45.
                Assert.Equal(new[] { "Chairs (2)", "Tables (1)" }, Texts(flags));
                Select(flags, 1);
                Assert.Equal(new[] { "Series TB*" }, Rules(form));

                Field<TextBox>(form, "tbNewFlag").Text = "Express";
                Call(form, "btnAddFlag_Click", null, EventArgs.Empty);
                // The new flag is appended with no rules and becomes the selected item.
                Assert.Equal(new[] { "Express (0)" }, flags.SelectedItems.Cast<object>().Select(i => i.ToString()));

                // the rule dialog offers every field with its text; field and condition are chosen there
                string[] offered = null;
                // offered is read right after the Add-rule handler returns, so that call blocks
                // while the rule dialog is open. A Windows Forms timer still ticks on the UI
                // message loop, and it fills in the dialog from there.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    frmAddFlagRule dialog = Application.OpenForms.OfType<frmAddFlagRule>().FirstOrDefault();
                    if (dialog != null)
                    {
                        // Stopped before anything else, so later ticks do not act on the dialog
                        // again.
                        timer.Stop();
                        ComboBox fields = Field<ComboBox>(dialog, "cbFields");
                        offered = Texts(fields);
                        fields.SelectedItem = fields.Items.Cast<KeyValueItem>().Single(i => (DocumentFlagRuleFields)i.KeyObject == DocumentFlagRuleFields.ArticleNumber);
                        Field<TextBox>(dialog, "tbCondition").Text = "4711*";
                        // The call to btnAddFlagRule_Click below only returns once this closes the
                        // dialog.
                        Call(dialog, "btnAdd_Click", null, EventArgs.Empty);
                    }
                };
                timer.Start();
                Call(form, "btnAddFlagRule_Click", null, EventArgs.Empty);
                timer.Dispose();
                // The offered texts are display names with spaces, such as "Article Number", not
                // enum names.
                Assert.Equal(new[] { "Article Number", "Series" }, offered);
                Assert.Equal(new[] { "Article Number 4711*" }, Rules(form));

                // Express starts third of three, so two moves bring it to the top. Chairs goes
                // from position 1 to 2, which the history later records as "1>2 41".
                Call(form, "btnUp_Click", null, EventArgs.Empty);
                Call(form, "btnUp_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "Express (1)" }, flags.SelectedItems.Cast<object>().Select(i => i.ToString()));
                // After the moves, index 1 is Chairs and index 2 is Tables.
                Select(flags, 1);
                Field<TextBox>(form, "tbFlagDetailName").Text = "Seating";
                // The rename is applied in the Validated handler, which assigning Text does not
                // raise, so the handler is called directly.
                Call(form, "tbFlagDetailName_Validated", null, EventArgs.Empty);
                // Setting Checked raises CheckedChanged, so the stop flag lands on Chairs (id 41)
                // while it is selected.
                Field<CheckBox>(form, "cbStopFurtherDetection").Checked = true;
                Select(flags, 2);
                Call(form, "btnRemoveFlag_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "Express (1)", "Seating (2)" }, Texts(flags));

                // The second dialog below is built after this save, so what it shows is what was
                // saved.
                Call(form, "SaveHeader", false);
            }

            using (MainHeader form = OpenPositionSettings())
            {
                ListBox flags = Field<ListBox>(form, "lbFlags");
                Assert.Equal(new[] { "Express (1)", "Seating (2)" }, Texts(flags));
                DocumentFlagRule rule = ((DocumentFlag)((KeyValueItem)flags.Items[0]).KeyObject).Rules.Single();
                Assert.Equal(DocumentFlagRuleFields.ArticleNumber, rule.Field);
                Assert.Equal("4711*", rule.FilterCondition);
                // The rule had RuleID 0 when added; a non-zero value shows it was stored.
                Assert.NotEqual(0, rule.RuleID);

                // Deletions come first, then additions, then changes to flag 41, with 41 named in
                // each change; entries without an identifier lose their trailing space to TrimEnd.
                Assert.Equal(new[]
                {
                    "Flag sceHistoryDeleted Tables>",
                    "FlagRule sceHistoryDeleted Series=TB*>",
                    "Flag sceHistoryAdded >Express",
                    "FlagRule sceHistoryAdded >Article Number=4711*",
                    "FlagName sceHistoryChanged Chairs>Seating 41",
                    "FlagStopAssignment sceHistoryChanged False>True 41",
                    "FlagOrderPosition sceHistoryChanged 1>2 41",
                }, NewAutoFlagEntries(form));
            }
        }

        [Fact]
        public void RulesAddedChangedAndRemovedOnAFlagAreSentOnItWithTheirStatesAndAnEntryForEachChange()
        {
            using (MainHeader form = OpenPositionSettings())
            {
                ListBox flags = Field<ListBox>(form, "lbFlags");
                Select(flags, 0);
                // Flag 0 is Chairs (id 41), whose rows are Series CH* (rule 42) then Article
                // Number 4711* (rule 43).
                DocumentFlag chairs = (DocumentFlag)((KeyValueItem)flags.Items[0]).KeyObject;
                Field<Xceed.Grid.GridControl>(form, "gridFlagDetailRules").DataRows[0].IsSelected = true;
                // Removing row 0 drops rule 42, leaving rule 43 as the single rule, which is then
                // edited directly on the flag object.
                Call(form, "btnRemoveFlagRule_Click", null, EventArgs.Empty);
                DocumentFlagRule changed = chairs.Rules.Single();
                changed.Field = DocumentFlagRuleFields.Series;
                changed.FilterCondition = "47*";
                changed.OrderNo = 1;
                // A rule built without a RuleID keeps 0, the value the assertion below expects for
                // the added rule.
                chairs.Rules.Add(new DocumentFlagRule { Field = DocumentFlagRuleFields.ArticleNumber, FilterCondition = "99*", OrderNo = 2, Flag = chairs });

                Call(form, "SaveHeader", false);

                // the removed rule travels on its flag; the untouched flag is sent unchanged
                DocumentFlag[] sent = dorviMex.Plugin.CurrentDocument.Flags.ToArray();
                // Rule 42 stays on Chairs after the kept and added rules, marked Deleted, and
                // Tables, which was not touched, goes out Unchanged.
                Assert.Equal(new[] { ObjectStates.Modified, ObjectStates.Unchanged }, sent.Select(f => f.Context.State).ToArray());
                Assert.Equal(new[] { 43, 0, 42 }, sent[0].Rules.Select(r => r.RuleID));
                Assert.Equal(new[] { ObjectStates.Modified, ObjectStates.Added, ObjectStates.Deleted }, sent[0].Rules.Select(r => r.Context.State).ToArray());
                Assert.Equal(ObjectStates.Unchanged, sent[1].Rules.Single().Context.State);

                // The edit to rule 43 yields three entries, for field, filter and order, each
                // naming 43. The removal and the addition carry no identifier.
                Assert.Equal(new[]
                {
                    "FlagRule sceHistoryDeleted Series=CH*>",
                    "RuleField sceHistoryChanged Article Number>Series",
                    "RuleFilter sceHistoryChanged 4711*>47* 43",
                    "RuleOrder sceHistoryChanged 2>1 43",
                    "FlagRule sceHistoryAdded >Article Number=99*",
                }, NewAutoFlagEntries(form));
            }
        }

        [Fact]
        public void SelectingFlagsInTurnKeepsOneRuleNameColumnHandlerAndARemovedFlagLeavesTheRuleButtonsOff()
        {
            using (MainHeader form = OpenPositionSettings())
            {
                ListBox flags = Field<ListBox>(form, "lbFlags");
                Select(flags, 0);
                Select(flags, 1);
                Select(flags, 0);
                Xceed.Grid.GridControl rules = Field<Xceed.Grid.GridControl>(form, "gridFlagDetailRules");
                Delegate addingDataRow = Field<Delegate>(rules, "AddingDataRow");
                // Selecting Chairs, Tables and Chairs again must leave one AddingDataRow handler;
                // attaching one per selection would leave three.
                Assert.Single(addingDataRow.GetInvocationList());
                Assert.Equal(new[] { "Series CH*", "Article Number 4711*" }, Rules(form));

                // After the selected flag is removed, the details group and the Add-rule button
                // are expected to be disabled.
                Call(form, "btnRemoveFlag_Click", null, EventArgs.Empty);
                Assert.False(Field<GroupBox>(form, "gbFlagDetails").Enabled);
                Assert.False(Field<Button>(form, "btnAddFlagRule").Enabled);
            }
        }

        /// <summary>
        /// The header dialog of the project with its position settings tab entered.
        /// </summary>
        private static MainHeader OpenPositionSettings()
        {
            var form = new MainHeader();
            // Runs the tab's Enter handler directly, so the flag list and rules grid are filled
            // without showing the form.
            Call(form, "dbtpPositionSettings_Enter", null, EventArgs.Empty);
            return form;
        }

        /// <summary>
        /// The auto-flag history entries written since the test began, as "element action
        /// old&gt;new identifier".
        /// </summary>
        private string[] NewAutoFlagEntries(MainHeader form)
        {
            // Keeps only auto-flag entries created since start. For example, a rename yields
            // "FlagName sceHistoryChanged Chairs>Seating 41", and TrimEnd turns an empty
            // identifier's trailing space into "Flag sceHistoryAdded >Express".
            return Field<sceDocument>(form, "sceDoc").Head.HistoryData.HistoryEntries
                .Where(h => h.Area == sceHistoryArea.sceHistoryAutoFlags && h.Created >= start)
                .Select(h => (h.TargetElementString + " " + h.Action + " " + h.OldValue + ">" + h.NewValue + " " + h.TargetElementIdentifier).TrimEnd())
                .ToArray();
        }

        /// <summary>
        /// The rows of the rules grid as "column name condition".
        /// </summary>
        private static string[] Rules(MainHeader form)
        {
            // A row with column name Series and condition CH* becomes "Series CH*".
            return Field<Xceed.Grid.GridControl>(form, "gridFlagDetailRules").DataRows
                .Select(r => r.Cells["ColumnName"].Value + " " + r.Cells["FilterCondition"].Value).ToArray();
        }

        private static void Select(ListBox list, int index)
        {
            // The flags list allows several selected items, and in a multi-select list setting
            // SelectedIndex adds to the selection. Clearing first makes the index the only
            // selected item.
            list.ClearSelected();
            list.SelectedIndex = index;
        }

        private static string[] Texts(ListControl list)
        {
            // Accepts a ListBox or a ComboBox; any other ListControl fails the ComboBox cast.
            var items = list is ListBox ? (System.Collections.IList)((ListBox)list).Items : ((ComboBox)list).Items;
            return items.Cast<object>().Select(i => i.ToString()).ToArray();
        }
    }
}
