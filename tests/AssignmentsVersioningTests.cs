/*
 * Drives the header dialog's assignments and versioning tabs in a shown window, inside OnUiThread,
 * over a copy of the Sample project. The copy's external reference number is rewritten to pick
 * server document 1 or 2. The constructor creates the folder, points XDG_CONFIG_HOME at its config
 * subfolder and starts the server on the folder. Dispose stops the server before restoring the
 * variable and deleting the folder. Open starts the plug-in and hooks a ColleagueProcessFlowClient
 * into the mediator, so each message the header sends is added to messages as text for the
 * versioning tests to compare. Show opens the dialog on a tab, and Rows flattens a grid's rows
 * into strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using dorbeLio;
using dorviMex;
using dorviMex.GUI.Forms;
using dorviMex.Libraries;
using ProcessFlowServer;
using RalveVio.ProcessFlow.UI.Controls;
using SceHost;
using Torrilix.Utilities.VCS.SCE;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using Xceed.Grid;
using Xunit;
using static Enterprise.Tests.FormAccess;
using File = System.IO.File;

namespace Enterprise.Tests
{
    /// <summary>
    /// The header dialog's assignments and versioning tabs over a temporary copy of SceHost's
    /// Sample project (server document 1), with the stand-in server and its seed hosted in the
    /// test on a free port, and SceHost's side of the mediator listening.
    /// </summary>
    public class AssignmentsVersioningTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps each test instance's folder apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "assignments-versioning-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so that Dispose can restore the variable; null here means it was unset.
        /// </summary>
        private readonly string previousConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>
        /// One server for each test instance, created in the constructor and disposed in Dispose.
        /// </summary>
        private readonly TestServer server;
        /// <summary>
        /// Each message's text, in the order it was sent, filled by the handlers that Open
        /// attaches.
        /// </summary>
        private readonly List<string> messages = new List<string>();

        public AssignmentsVersioningTests()
        {
            Directory.CreateDirectory(folder);
            // The config home is a subfolder, which keeps it apart from the project copy written
            // to the folder itself.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "config"));
            server = new TestServer(folder);
        }

        public void Dispose()
        {
            // The server is disposed before the folder it was given is deleted.
            server.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previousConfigHome);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TheUsersGroupAssignmentTheRightsGridsAndForTheAdminTheRightsHistoryAreShown()
        {
            OnUiThread(() =>
            {
                Open(1);
                using (MainHeader form = Show("dbtpAssignments"))
                {
                    string me = Environment.UserName;
                    // The target shows the group name with the current user's name in brackets.
                    Assert.Equal("Sales (" + me + ")", Field<Label>(form, "lblTargetValue").Text);
                    // Dates are compared through DateTime.ToString, so the expected text follows
                    // the machine's culture just as the label does.
                    Assert.Equal(new DateTime(2024, 5, 10, 11, 0, 0).ToString(), Field<Label>(form, "lblApprovedOnValue").Text);
                    Assert.Equal(new DateTime(2024, 5, 31).ToString(), Field<Label>(form, "lblDeadlineDateValue").Text);
                    Assert.Equal("Eva Planner", Field<Label>(form, "lblRequestingUserValue").Text);
                    Assert.Equal(me, Field<Label>(form, "lblApprovingUserValue").Text);
                    Assert.Equal(new object[] { "- ProjectRequest" }, Field<ListBox>(form, "lbClassifications").Items.Cast<object>());
                    FilesTable files = Field<GroupBox>(form, "gbFiles").Controls.OfType<FilesTable>().Single();
                    Assert.Equal("request.txt", files.Files.Single().Filename);
                    Assert.Equal("Please check the revised layout before Friday.", Field<TextBox>(form, "tbMessage").Text);
                    Assert.Equal(new[] { "Sales " + me }, Rows(Field<GridControl>(form, "gridAdmins"), "GroupName", "UserName"));
                    Assert.Equal(new[] { "Planning Eva Planner" }, Rows(Field<GridControl>(form, "gridEditors"), "GroupName", "UserName"));
                    Assert.Equal(new[] { "Purchasing " }, Rows(Field<GridControl>(form, "gridViewers"), "GroupName", "UserName"));

                    // The history opens as a dialog; it is read and closed as soon as it waits.
                    string[] history = null;
                    // The handler has to unsubscribe itself, so the variable is declared first and
                    // the lambda assigned to it afterwards.
                    EventHandler read = null;
                    // PerformClick shows the history modally and returns only after it closes.
                    // Idle is raised while that dialog's loop waits, so the handler reads the grid
                    // there and closes the dialog. It unsubscribes first, so later idle events do
                    // nothing.
                    read = (sender, e) =>
                    {
                        frmAssignmentRightsHistory dialog = Application.OpenForms.OfType<frmAssignmentRightsHistory>().FirstOrDefault();
                        if (dialog != null)
                        {
                            Application.Idle -= read;
                            history = Rows(Field<GridControl>(dialog, "gridHistory"), "Requestor", "ReceivingGroup", "DateApproved");
                            dialog.Close();
                        }
                    };
                    Application.Idle += read;
                    Button btnHistory = Field<Button>(form, "btnHistory");
                    Assert.True(btnHistory.Visible);
                    // This returns after the Idle handler has closed the dialog, so history is
                    // filled in by then.
                    btnHistory.PerformClick();

                    // Newest approval first; the declined request has none.
                    Assert.Equal(new[] { me + " Planning " + new DateTime(2024, 5, 2, 12, 0, 0), "Eva Planner Sales " }, history);
                }
            });
        }

        [Fact]
        public void WithoutAnAssignmentForTheUsersGroupTheTabShowsTheRightsGridsAlone()
        {
            OnUiThread(() =>
            {
                Document document = server.Store.FindDocument(1);
                // The assignment of group 1, the user's group, is removed from the server's
                // document before the project opens.
                document.Assignments.Remove(document.Assignments.Single(a => a.GroupId == 1));
                Open(1);
                using (MainHeader form = Show("dbtpAssignments"))
                {
                    Assert.Equal("", Field<Label>(form, "lblTargetValue").Text);
                    Assert.Empty(Field<GroupBox>(form, "gbFiles").Controls);
                    Assert.Equal(new[] { "Planning Eva Planner" }, Rows(Field<GridControl>(form, "gridEditors"), "GroupName", "UserName"));
                    Assert.Equal(new[] { "Purchasing " }, Rows(Field<GridControl>(form, "gridViewers"), "GroupName", "UserName"));
                    Assert.False(Field<Button>(form, "btnHistory").Visible);
                }
            });
        }

        [Fact]
        public void OnlyAcceptedRightsAreListedSortedByGroupAndTheHistoryButtonIsForAdminsOnly()
        {
            OnUiThread(() =>
            {
                List<DocumentAssignment> assignments = server.Store.FindDocument(1).Assignments.ToList();
                // The first assignment becomes a viewer right, and the second's transaction goes
                // back to Requested. Only accepted rights are listed, so admins and editors are
                // empty and the viewers are sorted by group name.
                assignments[0].Right = AssignmentRights.Viewer;
                assignments[1].Assignment.Transaction.Status = AssignmentTransactionStatuses.Requested;
                Open(1);
                using (MainHeader form = Show("dbtpAssignments"))
                {
                    Assert.Empty(Rows(Field<GridControl>(form, "gridAdmins"), "GroupName"));
                    Assert.Empty(Rows(Field<GridControl>(form, "gridEditors"), "GroupName"));
                    Assert.Equal(new[] { "Purchasing", "Sales" }, Rows(Field<GridControl>(form, "gridViewers"), "GroupName"));
                    Assert.False(Field<Button>(form, "btnHistory").Visible);
                }
            });
        }

        [Fact]
        public void TheCurrentVersionIsRenamedOnTheServerAnOlderOneOpensReadOnlyAndANewWorkflowStartsFromTheCurrent()
        {
            OnUiThread(() =>
            {
                Open(1);
                using (MainHeader form = Show("dbtpVersioning"))
                {
                    // Versions are listed newest first, so revision 2 comes before 1.
                    IList<Xceed.Grid.DataRow> rows = Field<GridControl>(form, "gridVersions").GetSortedDataRows(false);
                    Assert.Equal(new[] { 2, 1 }, rows.Select(r => ((Document)r.SourceObject).RevisionNumber));
                    // The open document's row is bold green and selected at first.
                    Assert.Equal(Color.ForestGreen, rows[0].ForeColor);
                    Assert.True(rows[0].Font.Bold);
                    Assert.False(rows[1].Font.Bold);
                    Assert.Equal("2", Field<TextBox>(form, "tbVersionNumber").Text);
                    Assert.Equal(Environment.UserName, Field<Label>(form, "lblVersionCreatedByValue").Text);
                    // Open stays disabled while the open version itself is selected.
                    Assert.False(Field<Button>(form, "btnOpenVersion").Enabled);

                    TextBox name = Field<TextBox>(form, "tbVersionName");
                    TextBox comment = Field<TextBox>(form, "tbVersionComment");
                    Assert.False(name.ReadOnly);
                    name.Text = "Final";
                    // Name and comment are taken over through their Validated handlers. SaveHeader
                    // then writes them, and the server's document is checked once the dialog has
                    // been disposed.
                    Call(form, "tbVersionName_Validated", null, EventArgs.Empty);
                    comment.Text = "agreed";
                    Call(form, "tbVersionComment_Validated", null, EventArgs.Empty);
                    Call(form, "SaveHeader", true);
                }
                Assert.Equal("Final", server.Store.FindDocument(1).RevisionName);
                Assert.Equal("agreed", server.Store.FindDocument(1).RevisionComment);

                // Read-only mode opens and creates without asking to save the header first.
                HeaderDialogTests.LeaveReadonlyMode("true");
                // Not in a using block: the open button closes or hides this dialog.
                MainHeader reopened = Show("dbtpVersioning");
                Assert.Equal("Final", Field<TextBox>(reopened, "tbVersionName").Text);
                Assert.Equal("agreed", Field<TextBox>(reopened, "tbVersionComment").Text);
                GridControl grid = Field<GridControl>(reopened, "gridVersions");
                Assert.Equal("Final", ((Document)grid.GetSortedDataRows(false)[0].SourceObject).RevisionName);
                // Clearing the selection first leaves the older row as the only one selected, and
                // its fields become read-only.
                grid.SelectedRows.Clear();
                grid.GetSortedDataRows(false)[1].IsSelected = true;
                Assert.True(Field<TextBox>(reopened, "tbVersionName").ReadOnly);
                // Coming back into the page keeps the chosen version.
                Call(reopened, "dbtpVersioning_Enter", null, EventArgs.Empty);
                Assert.Equal("1", Field<TextBox>(reopened, "tbVersionNumber").Text);
                // Opening the older version sends LoadNewDocument for document 2, not editable.
                Field<Button>(reopened, "btnOpenVersion").PerformClick();
                Assert.True(reopened.IsDisposed || !reopened.Visible);

                MainHeader third = Show("dbtpVersioning");
                // Creating a new workflow from the current version sends CreateNewDocumentVersion
                // for document 1 with WorkflowId 0.
                Field<Button>(third, "btnCreateAsNewWorkflow").PerformClick();
                Assert.True(third.IsDisposed || !third.Visible);

                // Messages starting with HEADER are filtered out, leaving the two requests to
                // ProcessFlow in the order they were sent.
                Assert.Equal(new[]
                {
                    "LoadNewDocument ClearProductCacheModifications=True DocumentId=2 Editable=False",
                    "CreateNewDocumentVersion ClearProductCacheModifications=True DocumentId=1 WorkflowId=0"
                }, messages.Where(m => !m.StartsWith("HEADER")));
            });
        }

        [Fact]
        public void SavingAProjectNameChangeKeepsTheVersionsNameAndComment()
        {
            OnUiThread(() =>
            {
                Open(1);
                using (MainHeader form = Show("tpProjectInfo"))
                {
                    // Only the project name changes, so the version's name and comment on the
                    // server must keep their seeded values.
                    Field<TextBox>(form, "tbProjectName").Text = "Riverside offices B";
                    Field<Button>(form, "btnSave").PerformClick();
                }
                Assert.Equal("Revised layout", server.Store.FindDocument(1).RevisionName);
                Assert.Equal("Second floor added", server.Store.FindDocument(1).RevisionComment);
            });
        }

        [Fact]
        public void FromAnOlderVersionTheActualOneOpensEditableAndANewVersionJoinsTheWorkflow()
        {
            OnUiThread(() =>
            {
                // The read-only setting is made before the project is opened this time.
                HeaderDialogTests.LeaveReadonlyMode("true");
                // Document 2 is an older version, so the bold row is the second one and the actual
                // version is listed first.
                Open(2);
                MainHeader form = Show("dbtpVersioning");
                GridControl grid = Field<GridControl>(form, "gridVersions");
                Assert.True(grid.GetSortedDataRows(false)[1].Font.Bold);
                grid.SelectedRows.Clear();
                grid.GetSortedDataRows(false)[0].IsSelected = true;
                // With the actual version selected, its fields are editable.
                Assert.False(Field<TextBox>(form, "tbVersionName").ReadOnly);
                Field<Button>(form, "btnOpenVersion").PerformClick();

                // The new version is made from the actual one, which is selected at first.
                form = Show("dbtpVersioning");
                Field<Button>(form, "btnCreateAsNewVersion").PerformClick();

                // The whole list is compared unfiltered here, so the header sent nothing besides
                // these two requests.
                Assert.Equal(new[]
                {
                    "LoadNewDocument ClearProductCacheModifications=True DocumentId=1 Editable=True",
                    "CreateNewDocumentVersion ClearProductCacheModifications=True DocumentId=1 WorkflowId=1"
                }, messages);
            });
        }

        /// <summary>
        /// Starts the plug-in on a copy of the Sample project linked to the given server document,
        /// with its server client on this test's server and SceHost's ProcessFlow client side
        /// recording what the header sends it.
        /// </summary>
        private void Open(int documentId)
        {
            // WriteAllText overwrites, so this copy replaces any earlier one of the same name.
            string file = Path.Combine(folder, "Sample.xml");
            // The replace relinks the project to documentId, and it only works while the sample
            // holds the element with the value 1 written exactly this way.
            File.WriteAllText(file, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects", "Sample.xml"))
                .Replace("<ExternalReferenceNumber>1<", "<ExternalReferenceNumber>" + documentId + "<"));
            SceApplication application = new SceApplication();
            new Plugin().Initialize(application);
            application.ProjectManager.Open(file);

            // A new client is put into the mediator on each Open, so only this test's handlers
            // record messages.
            ColleagueProcessFlowClient processFlowClient = new ColleagueProcessFlowClient(Mediator.Instance);
            Mediator.Instance.ColleagueProcessFlowClient = processFlowClient;
            processFlowClient.SendEvent += (sender, message) => messages.Add(message.ToString());
            // The data is sorted by key so the text does not depend on dictionary order, e.g.
            // "CreateNewDocumentVersion ClearProductCacheModifications=True DocumentId=1
            // WorkflowId=1".
            processFlowClient.SendTypeEvent += (sender, type, data) => messages.Add(type + " "
                + string.Join(" ", data.OrderBy(kv => kv.Key).Select(kv => kv.Key + "=" + kv.Value)));
        }

        /// <summary>
        /// The header dialog, shown, on the given page.
        /// </summary>
        private static MainHeader Show(string page)
        {
            MainHeader form = new MainHeader();
            form.Show();
            // DoEvents after Show lets the queued window messages run before the tab switch, and
            // the second DoEvents does the same after the page is selected.
            Application.DoEvents();
            TabControl tabMain = Field<TabControl>(form, "tabMain");
            tabMain.SelectedTab = Field<TabPage>(form, page);
            Application.DoEvents();
            return form;
        }

        private static string[] Rows(GridControl grid, params string[] columns)
        {
            // Each named cell is turned into text with Convert.ToString, where null becomes "",
            // and the pieces are joined with spaces; a group with no user gives "Purchasing " with
            // a trailing space.
            return grid.GetSortedDataRows(false)
                .Select(r => string.Join(" ", columns.Select(c => Convert.ToString(r.Cells[c].Value))))
                .ToArray();
        }
    }
}
