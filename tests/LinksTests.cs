/*
 * Tests the links tab's files table: adding, deleting and commenting files through the header
 * dialog, the size texts and type icons, opening temporary copies, the add dialog's size limit,
 * client replacement and the size limit message. Each test works in a fresh temporary folder that
 * the config home points at, so per-user files and attachment copies land there. Tests that need a
 * server start a TestServer in that folder before any client is opened. Controls and handlers are
 * reached by name through FormAccess, and tests that show a form or dialog run on an STA thread of
 * their own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using dorbeLio;
using dorviMex;
using dorviMex.GUI.Forms;
using ProcessFlowServer;
using RalveVio.ProcessFlow.UI.Controls;
using RalveVio.ProcessFlow.UI.Libs;
using SceHost;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using Xunit;
using static Enterprise.Tests.FormAccess;
using File = Torrilix.Utilities.VCS.SCE.ProcessFlow.File;

namespace Enterprise.Tests
{
    /// <summary>
    /// The links tab: RalveVio.ProcessFlow.UI's files table in the header dialog, with the stand-in
    /// server hosted in the test on a free port and both WCF clients (the plug-in's and
    /// RalveVio.ProcessFlow.UI's) pointed at it.
    /// </summary>
    public class LinksTests : IDisposable
    {
        /// <summary>
        /// The GUID suffix gives each test instance its own folder, so parallel or repeated runs
        /// never share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "links-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved so Dispose can put the caller's config home back after the constructor redirects
        /// it.
        /// </summary>
        private readonly string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>
        /// Saved because the double-click test prepends this test's folder to PATH; Dispose
        /// restores it.
        /// </summary>
        private readonly string path = Environment.GetEnvironmentVariable("PATH");
        private TestServer server;

        public LinksTests()
        {
            Directory.CreateDirectory(folder);
            // Unlike the header tests, the config home is the test folder itself, which is why the
            // attachment copy is expected under folder/Torrilix/SCE/Attachments_Temp.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        }

        public void Dispose()
        {
            if (server != null)
            {
                server.Dispose();
            }
            // Restored before the folder is deleted, so no later process lookup searches a removed
            // directory.
            Environment.SetEnvironmentVariable("PATH", path);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            // Recursive delete removes the project copy, server files, opener script and
            // attachment copies together.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Starts the plug-in on a copy of the Sample project, linked to document 1 of this test's
        /// server.
        /// </summary>
        private void OpenSample()
        {
            // Started before the project opens so the plug-in's client, created during Open, finds
            // the server on its port.
            server = new TestServer(folder);
            string project = Path.Combine(folder, "Sample.xml");
            System.IO.File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects", "Sample.xml"), project);
            var app = new SceApplication();
            new Plugin().Initialize(app);
            app.ProjectManager.Open(project);
        }

        private static Xceed.Grid.GridControl Grid(FilesTable table)
        {
            return Field<Xceed.Grid.GridControl>(table, "gridFiles");
        }

        [Fact]
        public void FilesAddedAndDeletedOnTheLinksTabAreStoredOnTheServerWhenTheHeaderIsSaved()
        {
            OpenSample();
            byte[] content = Encoding.ASCII.GetBytes("%PDF-1.4 quote");

            using (var header = new MainHeader())
            {
                Call(header, "tpLinks_Enter", null, EventArgs.Empty);
                FilesTable table = Field<FilesTable>(header, "FilesControl");
                // what the add button's file dialog makes of a chosen file
                var added = new FileDocument { Document = Plugin.CurrentDocument, Filename = "quote.pdf", Filetype = FileTypes.PDF, Content = content };
                added.Context.State = ObjectStates.Added;
                table.AddFile(added);
                // Selecting the stored floorplan.png row is what btnAttachmentDelete_Click acts
                // on.
                Grid(table).DataRows.Single(r => ((File)r.SourceObject).Filename == "floorplan.png").IsSelected = true;
                Call(header, "btnAttachmentDelete_Click", null, EventArgs.Empty);

                // The false argument picks the overload taking one bool, as FormAccess.Call
                // matches one argument by its type.
                Call(header, "SaveHeader", false);
            }

            // Assert.Single proves both halves: floorplan.png is gone from the server and
            // quote.pdf is the only file.
            File stored = Assert.Single(server.Store.FindDocument(1).Files);
            Assert.Equal("quote.pdf", stored.Filename);
            Assert.Equal(content, stored.Content);
            Assert.Equal(content.Length, stored.Size);
            // The stored hash must equal the server's own hash of the bytes; the double-click test
            // later relies on this hash to decide whether a temp copy is current.
            Assert.Equal(Store.HashOf(content), stored.Hash);
            // Reattaching reloads the current document, showing the plug-in sees the server's file
            // list after the save.
            Plugin.AttachDocument();
            Assert.Equal(new[] { "quote.pdf" }, Plugin.CurrentDocument.Files.Select(f => f.Filename));
        }

        [Fact]
        public void AnEditedCommentOfAStoredFileIsStoredOnTheServerWhenTheHeaderIsSaved()
        {
            OpenSample();

            // A shown form with a grid editing control needs an STA thread; failures inside are
            // rethrown here.
            OnUiThread(() =>
            {
                using (var header = new MainHeader())
                {
                    header.Show();
                    Field<TabControl>(header, "tabMain").SelectedTab = Field<TabPage>(header, "tpLinks");
                    Call(header, "tpLinks_Enter", null, EventArgs.Empty);
                    Xceed.Grid.GridControl grid = Grid(Field<FilesTable>(header, "FilesControl"));
                    grid.DataRows.Single(r => ((File)r.SourceObject).Filename == "floorplan.png").Cells["Comment"].EnterEdit();
                    ((DataGridView)grid.Controls[0]).EditingControl.Text = "Kick-off minutes";
                    // Passing true commits the typed text into the row's Comment before the save
                    // reads it.
                    grid.CurrentCell.LeaveEdit(true);
                    Call(header, "SaveHeader", false);
                }
            });

            Assert.Equal("Kick-off minutes", server.Store.FindDocument(1).Files.Single().Comment);
        }

        [Fact]
        public void TheFilesTableShowsOneRowPerFileWithItsNameSizeTextAndTheIconOfItsType()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Invariant culture fixes the decimal point, so 4772 bytes reads as 4772 / 1024 = 4.66
            // KB and 3670016 bytes as 3670016 / 1048576 = 3.5 MB.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // the size text comes from the content when it is loaded, else from Size
                var files = new File[]
                {
                    new FileDocument { Filename = "empty.pdf", Filetype = FileTypes.PDF, Size = 0 },
                    new FileDocument { Filename = "photo.png", Filetype = FileTypes.Png, Size = 1, Content = new byte[500] },
                    new FileDocument { Filename = "plan.jpg", Filetype = FileTypes.Jpg, Size = 4772 },
                    new FileDocument { Filename = "model.dwg", Filetype = FileTypes.Unknown, Size = 3670016 },
                };
                using (var table = new FilesTable(files))
                {
                    Xceed.Grid.Collections.DataRowList rows = Grid(table).DataRows;

                    Assert.Equal(new[] { "empty.pdf", "photo.png", "plan.jpg", "model.dwg" }, rows.Select(r => r.Cells["Filename"].Value));
                    Assert.Equal(new[] { "0 Bytes", "500 Bytes", "4.66 KB", "3.5 MB" }, rows.Select(r => r.Cells["SizeString"].Value));
                    Assert.Equal(new[] { "page_white_acrobat", "page_white_picture", "page_white_picture", "page_white" },
                        rows.Select(r => IconName((Bitmap)r.Cells["FiletypeIcon"].Value)));
                }
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the thread on the
                // invariant culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// The name of the RalveVio.ProcessFlow.UI file icon with the same pixels.
        /// </summary>
        private static string IconName(Bitmap icon)
        {
            // Loads the three candidate icons from the files table's own assembly resources.
            var resources = new ResourceManager("RalveVio.ProcessFlow.UI.Properties.Resources", typeof(FilesTable).Assembly);
            // Single throws unless exactly one candidate matches, so an unknown icon or two
            // identical candidates fails the test.
            return new[] { "page_white", "page_white_acrobat", "page_white_picture" }
                .Single(name => Pixels((Bitmap)resources.GetObject(name)) == Pixels(icon));
        }

        private static string Pixels(Bitmap bitmap)
        {
            // Row by row ARGB values separated by spaces; equal strings mean equal sizes and
            // pixels, since differing widths change where values fall.
            var text = new StringBuilder();
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    text.Append(bitmap.GetPixel(x, y).ToArgb()).Append(' ');
                }
            }
            return text.ToString();
        }

        [Fact]
        public void DeletingSelectedFilesMarksStoredOnesDeletedAndDropsAddedOnes()
        {
            var stored = new FileDocument { FileId = 51, Filename = "floorplan.png" };
            var kept = new FileDocument { FileId = 52, Filename = "kept.png" };
            var added = new FileDocument { Filename = "new.pdf" };
            added.Context.State = ObjectStates.Added;
            using (var table = new FilesTable(new File[] { stored, kept, added }))
            {
                // Selects the stored and the added file, leaving kept unselected.
                foreach (Xceed.Grid.DataRow row in Grid(table).DataRows.Where(r => r.SourceObject != kept))
                {
                    row.IsSelected = true;
                }

                BindingList<File> deleted = table.DeleteSelected(false);

                // Only the stored file comes back, as it must be deleted on the server; the added
                // one was never stored and is simply dropped.
                Assert.Same(stored, Assert.Single(deleted));
                Assert.Equal(ObjectStates.Deleted, stored.Context.State);
                Assert.Equal(new File[] { kept }, table.Files);
                Assert.Equal(1, Grid(table).DataRows.Count);
            }
        }

        [Fact]
        public void ADoubleClickOpensATempCopyThatIsReusedWhileItsMD5MatchesAndFetchedOtherwise()
        {
            server = new TestServer(folder);
            // an opener on the PATH that records the file it is given
            string opened = Path.Combine(folder, "opened.txt");
            string opener = Path.Combine(folder, "xdg-open");
            // The script appends its first argument to opened.txt, so each launch leaves the path
            // it was asked to open.
            System.IO.File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x " + opener) { UseShellExecute = false }).WaitForExit();
            // Putting the folder first makes this script the xdg-open found instead of any
            // installed one.
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            File serverFile = server.Store.FindDocument(1).Files.Single(f => f.FileId == 51);
            // The copy is named by file id and name, here 51 and floorplan.png.
            string copy = Path.Combine(folder, "Torrilix", "SCE", "Attachments_Temp", "51_floorplan.png");
            var file = new FileDocument { FileId = 51, Filename = "floorplan.png", Filetype = FileTypes.Png, Size = serverFile.Size, Hash = serverFile.Hash };

            using (var table = new FilesTable(new File[] { file }))
            {
                object cell = Grid(table).DataRows[0].Cells["Filename"];
                Action open = () =>
                {
                    // Clearing Content each time makes the table decide from the disk copy and the
                    // hash, not from bytes already loaded by an earlier open.
                    file.Content = null;
                    // Removing the record lets the wait below see only this launch's entry.
                    System.IO.File.Delete(opened);
                    Call(cell, "RaiseDoubleClick", EventArgs.Empty);
                    // The opener runs as a separate process, so this polls up to 100 times 50 ms,
                    // about five seconds.
                    for (int i = 0; i < 100 && !System.IO.File.Exists(opened); i++)
                    {
                        Thread.Sleep(50);
                    }
                    // Trim drops the newline echo adds.
                    Assert.Equal(Path.GetFullPath(copy), System.IO.File.ReadAllText(opened).Trim());
                };

                // no copy yet: fetched from the server
                open();
                Assert.Equal(serverFile.Content, System.IO.File.ReadAllBytes(copy));

                // a copy whose MD5 is the file's hash is opened as it is
                byte[] local = Encoding.ASCII.GetBytes("local copy");
                System.IO.File.WriteAllBytes(copy, local);
                // Making the file's hash the MD5 of the local bytes is what lets the copy count as
                // current.
                file.Hash = Store.HashOf(local);
                open();
                Assert.Equal(local, System.IO.File.ReadAllBytes(copy));

                // a copy that differs from the hash is fetched again
                file.Hash = serverFile.Hash;
                open();
                Assert.Equal(serverFile.Content, System.IO.File.ReadAllBytes(copy));
            }
        }

        [Fact]
        public void AnOversizedFileChosenInTheAddDialogIsSkippedAndTheOtherChosenFilesAreAdded()
        {
            string[] paths = { Path.Combine(folder, "a.pdf"), Path.Combine(folder, "big.pdf"), Path.Combine(folder, "c.png") };
            // With a limit of 50 bytes below, the 10-byte files pass and the 100-byte big.pdf is
            // refused.
            System.IO.File.WriteAllBytes(paths[0], new byte[10]);
            System.IO.File.WriteAllBytes(paths[1], new byte[100]);
            System.IO.File.WriteAllBytes(paths[2], new byte[10]);
            int messages = 0;
            bool inFolder = false;

            // The file dialog and message box run a modal loop on this STA thread, and the timer
            // ticks inside that loop.
            OnUiThread(() =>
            {
                using (var table = new FilesTable(new File[0]))
                using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    // opens this test's folder in Mono's open file dialog (it may start on a folder that
                    // no longer exists), chooses the three files there, then confirms the size message
                    timer.Tick += (sender, e) =>
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        {
                            Control[] controls = Controls(form).ToArray();
                            ComboBox name = controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                            // An empty name box means the dialog is waiting for input: the first
                            // time it gets the folder, and after it has moved there and cleared,
                            // the quoted file names.
                            if (name != null && name.Text == "")
                            {
                                name.Text = inFolder ? string.Join(" ", paths.Select(p => "\"" + Path.GetFileName(p) + "\"")) : folder;
                                inFolder = true;
                                // Open confirms the typed text, either changing folder or choosing
                                // the files.
                                controls.OfType<Button>().Single(b => b.Text.Contains("Open")).PerformClick();
                            }
                            else if (form.GetType().Name == "MessageBoxForm")
                            {
                                // Counted here and checked after the thread ends, so exactly one
                                // refusal message is required.
                                messages++;
                                form.Close();
                            }
                        }
                    };
                    timer.Start();

                    // AddFile blocks until the dialog closes and returns only the files it
                    // accepted.
                    BindingList<File> added = table.AddFile(new Document(), new Configuration { ClientFileSizeLimit = 50 });

                    Assert.Equal(new[] { "a.pdf", "c.png" }, added.Select(f => f.Filename));
                    Assert.Equal(new[] { "a.pdf", "c.png" }, table.Files.Select(f => f.Filename));
                    Assert.Equal(2, Grid(table).DataRows.Count);
                }
            });
            Assert.Equal(1, messages);
        }

        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            // Walks depth first, each control before its children, so controls nested in panels of
            // the dialog are found too.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        [Fact]
        public void AFilesTableClientWhoseChannelWasAbortedIsReplacedByAnOpenedOneOnTheNextAccess()
        {
            server = new TestServer(folder);
            // the replacement client reads RalveVio.ProcessFlow.UI's endpoint file, pointed here at this test's server
            string config = Helper.AssemblyFolder + Helper.AssemblyName + ".dll.config";
            string original = System.IO.File.ReadAllText(config);
            // Overwrite is allowed since the file already exists; the original text is restored in
            // finally for other tests.
            System.IO.File.Copy(Path.Combine(folder, "dorviMex.dll.config"), config, true);
            try
            {
                ((System.ServiceModel.ICommunicationObject)Helper.ProcessFlowServer).Abort();

                // Reading the property again must yield a fresh, opened client rather than the
                // aborted one.
                Assert.Equal(System.ServiceModel.CommunicationState.Opened, Helper.ProcessFlowServer.State);
                // A real call through the new client proves it reaches the server, which reports
                // this limit.
                Assert.Equal(20000000, Helper.ProcessFlowServer.GetClientConfiguration().ClientFileSizeLimit);
            }
            finally
            {
                System.IO.File.WriteAllText(config, original);
            }
        }

        [Fact]
        public void TheFileSizeLimitReachesThePluginThroughTheMediator()
        {
            new Plugin().Initialize(new SceApplication());
            var client = new ColleagueProcessFlowClient(Mediator.Instance);
            // Registering the client with the mediator is what routes its messages to the plug-in
            // initialized above.
            Mediator.Instance.ColleagueProcessFlowClient = client;

            // The text is parsed into the plug-in's client configuration limit.
            client.SendCustom("20000000");
            Assert.Equal(20000000, Plugin.ClientConfiguration.ClientFileSizeLimit);

            // a message that is no number gives -1, which refuses every file
            client.SendCustom("unknown");
            Assert.Equal(-1, Plugin.ClientConfiguration.ClientFileSizeLimit);
        }
    }
}
