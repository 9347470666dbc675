using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using dorviMex;
using dorviMex.GUI.Forms;
using dorviMex.Libraries;
using ProcessFlowServer;
using SceHost;
using Torrilix.Utilities.VCS.SCE;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using Xunit;
using static Enterprise.Tests.FormAccess;

namespace Enterprise.Tests
{
    /// <summary>
    /// The header dialog's project tab, phases grid, texts tab and save, run as SceHost runs them:
    /// the plug-in initialized over a temporary copy of a sample project and, for the project with
    /// a server document, the stand-in server hosted on a free port that the plug-in's client is
    /// pointed at. The form is shown under Xvfb; its controls and handlers are reached by name.
    /// </summary>
    public class HeaderDialogTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "header-dialog-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string previousConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly List<Form> forms = new List<Form>();
        private SceApplication app;
        private TestServer server;

        public HeaderDialogTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "config"));
        }

        public void Dispose()
        {
            foreach (Form form in forms)
            {
                form.Dispose();
            }
            if (server != null)
            {
                server.Dispose();
            }
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previousConfigHome);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Opens a copy of the named sample project, with the given effective product-data
        /// language, with the plug-in initialized; for Sample.xml the server is started first and
        /// the plug-in's client pointed at it.
        /// </summary>
        private void OpenProject(string name, string productDataLanguage = "de")
        {
            if (name == "Sample.xml")
            {
                server = new TestServer(folder);
            }
            string project = Path.Combine(folder, name);
            System.IO.File.WriteAllText(project, System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects", name))
                .Replace("<ProductDataLanguage>de<", "<ProductDataLanguage>" + productDataLanguage + "<"));
            app = new SceApplication();
            new Plugin().Initialize(app);
            app.ProjectManager.Open(project);
        }

        /// <summary>
        /// Opens the header dialog as the header action does (modeless here), which loads the
        /// project tab.
        /// </summary>
        private MainHeader ShowHeader()
        {
            MainHeader form = new MainHeader();
            forms.Add(form);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Leaves the read-only mode for the plug-in in its communication file, as SCE's
        /// ProcessFlow client plug-in does for a document it opened.
        /// </summary>
        internal static void LeaveReadonlyMode(string value)
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Torrilix", "SCE", "PluginCommunication", Plugin.Name + ".xml");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            new XElement("InstanceData", new XElement("InReadonlyMode", value)).Save(file);
        }

        private static sceDocument Header(MainHeader form)
        {
            return Field<sceDocument>(form, "sceDoc");
        }

        private static Document ServerDocument(Store store)
        {
            return new ProcessFlowService(store).GetDocumentById(1, new DocumentMetaGetData { Texts = new sceTextMetaGetData(), Phases = new scePhaseMetaGetData() });
        }

        /// <summary>
        /// The edits a user makes: name, valid-until, a phase "Phase 2" with 3 workstations typed
        /// into the insertion row, and a German text for the first text row.
        /// </summary>
        private static void EditAsAUser(MainHeader form)
        {
            Field<TextBox>(form, "tbProjectName").Text = "Riverside offices B";
            Field<CheckBox>(form, "cbValidUntilEnabled").Checked = true;
            Field<DateTimePicker>(form, "dtpValidUntil").Value = new DateTime(2026, 6, 30);
            Xceed.Grid.InsertionRow insertion = Field<Xceed.Grid.InsertionRow>(form, "insertionRow1");
            insertion.Cells["Name"].Value = "Phase 2";
            insertion.Cells["Quantity"].Value = 3;
            insertion.Cells["QuantityUnit"].Value = scePhaseQuantityUnit.Workstations;
            insertion.EndEdit();

            Call(form, "tpTexts_Enter", null, EventArgs.Empty);
            Field<DataGridView>(form, "dgvTextTable")[3, 0].Value = "Zahlbar sofort";
        }

        [Fact]
        public void TheProjectTabShowsTheHeaderAndThePhasesGridAddsAndDeletesPhases()
        {
            OpenProject("Sample.xml");
            MainHeader form = ShowHeader();

            Assert.Equal("P-2024-017", Field<TextBox>(form, "tbProjectNo").Text);
            Assert.Equal("Riverside offices", Field<TextBox>(form, "tbProjectName").Text);
            Assert.NotEqual("", Field<Label>(form, "lblCreatedOnValue").Text);
            Assert.True(Field<CheckBox>(form, "cbValidUntilEnabled").Checked);
            Assert.Equal(new DateTime(2025, 12, 31), Field<DateTimePicker>(form, "dtpValidUntil").Value.Date);
            Assert.Equal("EUR", Field<ComboBox>(form, "cbDocumentCurrency").Text);
            Assert.Contains(19m, Field<ComboBox>(form, "cbVAT").Items.Cast<object>().Select(Convert.ToDecimal));
            Assert.False(Field<CheckBox>(form, "cbArchived").Checked);

            Xceed.Grid.GridControl grid = Field<Xceed.Grid.GridControl>(form, "gridPhases");
            BindingList<scePhase> phases = Header(form).Head.PhasesData.Phases;
            Xceed.Grid.InsertionRow insertion = Field<Xceed.Grid.InsertionRow>(form, "insertionRow1");
            insertion.Cells["Name"].Value = "Phase 2";
            insertion.Cells["QuantityUnit"].Value = scePhaseQuantityUnit.Other;
            insertion.EndEdit();

            // the typed phase stays as a new phase next to the unchanged one
            Assert.Equal(new[] { "Ground floor", "Phase 2" }, grid.DataRows.Cast<Xceed.Grid.DataRow>().Where(r => r.Visible).Select(r => ((scePhase)r.SourceObject).Name));
            Assert.Equal(sceObjectStates.Added, phases[1].Context.State);
            Assert.Equal(scePhaseQuantityUnit.Other, phases[1].QuantityUnit);

            // Delete hides a stored phase and marks it deleted; a new one leaves the list
            foreach (Xceed.Grid.DataRow row in grid.DataRows.Cast<Xceed.Grid.DataRow>().ToList())
            {
                Call(form, "gridPhases_DataRowTemplate_KeyDown", row, new KeyEventArgs(Keys.Delete));
            }
            Assert.Equal(new[] { "Ground floor" }, phases.Select(p => p.Name));
            Assert.Equal(sceObjectStates.Deleted, phases[0].Context.State);
            Assert.False(grid.DataRows.Cast<Xceed.Grid.DataRow>().Single().Visible);

            // a deleted phase that joins the list later (as a save marks removed server phases)
            // gets no visible row
            scePhase removed = new scePhase();
            removed.Context.State = sceObjectStates.Deleted;
            phases.Add(removed);
            Assert.False(grid.DataRows.Cast<Xceed.Grid.DataRow>().Single(r => r.SourceObject == removed).Visible);
        }

        [Fact]
        public void TheTextsTabListsTheBasketTextsPerLanguageAndRecordsEditsInTheGridAndTheDetailBox()
        {
            OpenProject("Local.xml");
            MainHeader form = ShowHeader();
            Field<TabControl>(form, "tabMain").SelectedTab = Field<TabPage>(form, "tpTexts");
            Call(form, "tpTexts_Enter", null, EventArgs.Empty);
            DataGridView texts = Field<DataGridView>(form, "dgvTextTable");
            TextBox details = Field<TextBox>(form, "tbTextDetails");
            Dictionary<string, Texts> changed = Field<Dictionary<string, Texts>>(form, "ChangedTexts");

            Assert.Equal(new[] { "T01", "T02", "T03" }, texts.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            // the effective product-data language is preselected; languages with text are marked
            DataGridViewComboBoxCell language = (DataGridViewComboBoxCell)texts[2, 2];
            Assert.Equal("de", language.Value);
            Assert.Equal("->Deutsch", language.FormattedValue);
            Assert.Equal(new[] { "->Deutsch", "Englisch", "Französisch" }, language.Items.Cast<KeyValueItem>().Select(i => i.Value));
            Assert.Equal("Dieses Angebot gilt 30 Tage.", texts[3, 2].Value);

            // switching the language shows that language's text, and the choice is stored as its code
            texts.CurrentCell = texts[2, 0];
            ComboBox combo = (ComboBox)texts.EditingControl;
            Assert.Equal("de", ((KeyValueItem)combo.SelectedItem).Key);
            combo.SelectedIndex = 1;
            Assert.Equal("30 days net, 2 % discount within 10 days.", texts[3, 0].Value);
            Assert.True(texts.EndEdit());
            Assert.Equal("en", texts[2, 0].Value);

            // typing in the detail box records the whole text for the row's language: the last
            // key is released after the box took it
            Call(form, "dgvTextTable_CellEnter", texts, new DataGridViewCellEventArgs(3, 0));
            details.Text = "Net 14 days";
            Call(details, "OnKeyUp", new KeyEventArgs(Keys.S));
            Assert.Equal("Net 14 days", changed["T01en"].Text);

            // an edit in the grid is recorded too and marks the language
            texts[3, 2].Value = "";
            texts[3, 1].Value = "Lieferung frei Haus";
            Assert.Equal("Lieferung frei Haus", changed["T02de"].Text);
            Assert.Equal("", changed["T03de"].Text);
            Assert.Equal("Deutsch", language.FormattedValue);
        }

        [Fact]
        public void TextTypedInTheDetailBoxAfterChoosingALanguageGoesToThatLanguagesText()
        {
            OpenProject("Local.xml");
            MainHeader form = ShowHeader();
            Call(form, "tpTexts_Enter", null, EventArgs.Empty);
            DataGridView texts = Field<DataGridView>(form, "dgvTextTable");
            TextBox details = Field<TextBox>(form, "tbTextDetails");

            texts.CurrentCell = texts[2, 0];
            ((ComboBox)texts.EditingControl).SelectedIndex = 2;
            texts.EndEdit();
            details.Text = "Paiement a 14 jours";
            Call(details, "OnKeyUp", new KeyEventArgs(Keys.S));
            Assert.Equal("fr", texts[2, 0].Value);
            Field<Button>(form, "btnSave").PerformClick();

            Assert.Equal("Paiement a 14 jours", sceStructure.Read(app).Head.HeaderTextData.Texts.Single(t => t.ID == "T01").TextTranslations.Single(t => t.LanguageIsoCode == "fr").Value);
        }

        [Fact]
        public void WithAProductDataLanguageNoPackageHasClickingTheLanguageAndTypingATextRecordNothing()
        {
            OpenProject("Local.xml", "it");
            MainHeader form = ShowHeader();
            Call(form, "tpTexts_Enter", null, EventArgs.Empty);
            DataGridView texts = Field<DataGridView>(form, "dgvTextTable");
            Dictionary<string, Texts> changed = Field<Dictionary<string, Texts>>(form, "ChangedTexts");
            int recorded = changed.Count;

            texts.CurrentCell = texts[2, 0];
            Assert.Null(texts[2, 0].Value);
            Call(texts.EditingControl, "OnClick", EventArgs.Empty);
            texts.EndEdit();
            texts[3, 0].Value = "Zahlbar sofort";

            Assert.Equal(recorded, changed.Count);
        }

        [Fact]
        public void SavingADocumentSendsTheChangesToTheServerWritesTheProjectAndRecordsTheHistory()
        {
            OpenProject("Sample.xml");
            MainHeader form = ShowHeader();
            EditAsAUser(form);
            Field<ComboBox>(form, "cbVAT").Text = "16";
            Field<CheckBox>(form, "cbArchived").Checked = true;

            Field<Button>(form, "btnSave").PerformClick();

            Assert.True(form.IsDisposed);
            Document onServer = ServerDocument(server.Store);
            Assert.Equal("Riverside offices B", onServer.ProjectName);
            Assert.Equal(new DateTime(2026, 6, 30), onServer.ValidUntil.Value.Date);
            Assert.Equal(16m, onServer.VAT);
            Assert.True(server.Store.FindWorkflow(1).Archived);
            Assert.Equal(new[] { "Ground floor", "Phase 2" }, onServer.Phases.Select(p => p.Name));
            Assert.Equal(3, onServer.Phases[1].Quantity);
            Assert.Equal("Zahlbar sofort", onServer.HeaderTexts.Single(t => t.ID == "T01").TextTranslations.Single(t => t.LanguageIsoCode == "de").Value);

            // the project file holds the header, and the reopened dialog shows the changes
            sceDocument stored = sceStructure.Read(app);
            Assert.Equal("Riverside offices B", stored.Head.Project.ProjectName);
            Assert.Equal(new[] { "Ground floor", "Phase 2" }, stored.Head.PhasesData.Phases.Select(p => p.Name));
            MainHeader again = ShowHeader();
            Assert.Equal("Riverside offices B", Field<TextBox>(again, "tbProjectName").Text);
            Assert.Equal(new DateTime(2026, 6, 30), Field<DateTimePicker>(again, "dtpValidUntil").Value.Date);
            Assert.Equal(new[] { "Ground floor", "Phase 2" }, Field<Xceed.Grid.GridControl>(again, "gridPhases").DataRows.Cast<Xceed.Grid.DataRow>().Select(r => ((scePhase)r.SourceObject).Name));
            Call(again, "tpTexts_Enter", null, EventArgs.Empty);
            Assert.Equal("Zahlbar sofort", Field<DataGridView>(again, "dgvTextTable")[3, 0].Value);

            // the save's entries: the project changed, the phase added, the server's text changed
            IEnumerable<string> entries = Header(again).Head.HistoryData.HistoryEntries
                .Where(h => h.ProcessFlowId >= 1000)
                .Select(h => h.Area + " " + h.Action + " " + h.TargetElementString);
            Assert.Equal(new[]
            {
                "sceHistoryProject sceHistoryChanged Riverside offices B",
                "sceHistoryFinance sceHistoryChanged EUR 16",
                "sceHistoryPhases sceHistoryAdded Phase 2",
                "sceHistoryTexts sceHistoryChanged T01",
                "sceHistoryTexts sceHistoryChanged Zahlbar sofort",
            }, entries);
        }

        [Fact]
        public void SavingAProjectWithoutADocumentKeepsTheChangesInTheProjectOnly()
        {
            OpenProject("Local.xml");
            MainHeader form = ShowHeader();
            EditAsAUser(form);

            Field<Button>(form, "btnSave").PerformClick();

            Assert.True(form.IsDisposed);
            Assert.Null(Plugin.CurrentDocument);
            sceDocument stored = sceStructure.Read(app);
            Assert.Equal("Riverside offices B", stored.Head.Project.ProjectName);
            Assert.Equal(new DateTime(2026, 6, 30), stored.Head.Project.ValidUntil.Value.Date);
            scePhase phase = stored.Head.PhasesData.Phases.Single();
            Assert.Equal("Phase 2 3 Workstations", phase.Name + " " + phase.Quantity + " " + phase.QuantityUnit);
            Assert.Equal("Zahlbar sofort", stored.Head.HeaderTextData.Texts.Single(t => t.ID == "T01").TextTranslations.Single(t => t.LanguageIsoCode == "de").Value);
            Assert.Contains(stored.Head.HistoryData.HistoryEntries, h => h.Area == sceHistoryArea.sceHistoryPhases && h.Action == sceHistoryAction.sceHistoryAdded);
        }

        [Fact]
        public void TheReadOnlyModeLeftByTheProcessFlowClientIsShownInTheCaption()
        {
            OpenProject("Local.xml");
            string caption = ShowHeader().Text;
            LeaveReadonlyMode("True");
            Assert.True(Plugin.InReadonlyMode);
            Assert.StartsWith(caption + " (", ShowHeader().Text);
        }
    }
}
