/*
 * Drives the plug-in on a host application. Start copies a sample project into a per-test
 * temporary folder, initializes the plug-in on a new host and then opens the project, after which
 * each test checks one effect. XDG_CONFIG_HOME points at the same folder for the test's lifetime,
 * so configuration written during a test lands there and is deleted with it. The tests cover
 * mediator registration, language and country names, the header dialog's tabs, the help action's
 * call to the system opener, and conversion of old headers on load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dorbeLio;
using dorviMex;
using dorviMex.GUI.Forms;
using dorviMex.Libraries;
using NLog;
using NLog.Config;
using NLog.Targets;
using OBKServer;
using SceHost;
using Torrilix.Utilities.VCS.SCE;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The plug-in as SCE starts it: Initialize with the stand-in host over a copy of a sample
    /// project, then the actions and the project-loaded event.
    /// </summary>
    public class PluginTests : IDisposable
    {
        /// <summary>
        /// A new GUID per class instance gives every test its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "plugin-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor changes it so Dispose can put it back. It is null when
        /// the variable was unset, and setting null removes the variable again.
        /// </summary>
        private readonly string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public PluginTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            // The recursive delete removes the project copy and anything written under the
            // redirected configuration home.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Starts the plug-in on a copy of one of the stand-in host's sample projects.
        /// </summary>
        private Plugin Start(string sampleProject, out SceApplication app, out string projectFile)
        {
            projectFile = Path.Combine(folder, sampleProject);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects", sampleProject), projectFile);
            app = new SceApplication();
            var plugin = new Plugin();
            // Initialize comes before Open, so the plug-in is already attached when the project
            // loads; the conversion test expects its result right after Start.
            plugin.Initialize(app);
            app.ProjectManager.Open(projectFile);
            return plugin;
        }

        [Fact]
        public void InitializeRegistersBothActionsAndJoinsTheMediator()
        {
            SceApplication app;
            string projectFile;
            Plugin plugin = Start("Local.xml", out app, out projectFile);
            var client = new ColleagueProcessFlowClient(Mediator.Instance);
            // This client is registered after Initialize, and the message sent through the
            // plug-in's own mediator colleague must arrive at it exactly once.
            Mediator.Instance.ColleagueProcessFlowClient = client;
            var received = new List<MediatorMessages>();
            client.SendEvent += (sender, message) => received.Add(message);

            Plugin.MediatorInstance.Send(MediatorMessages.HEADER_HAS_CHANGES);

            Assert.Equal(2, plugin.Actions.Count);
            Assert.IsType<PluginAction>(plugin.GetAction("plugin::torrilix::header::show"));
            Assert.IsType<HelpAction>(plugin.GetAction("plugin::torrilix::help::show"));
            Assert.Equal(MediatorMessages.HEADER_HAS_CHANGES, Assert.Single(received));
        }

        [Fact]
        public void NamesComeFromTheLocalDatabaseInTheLocaleLanguageWithFallbacks()
        {
            SceApplication app;
            string projectFile;
            Start("Local.xml", out app, out projectFile);

            // The expected names show that codes are matched regardless of case: "DE" and "de"
            // both resolve.
            Assert.Equal("Deutsch", Data.GetLanguageName("DE"));
            Assert.Equal("Deutschland", Data.GetCountryName("de"));
            // "us" has only an English name; an unknown code comes back as given.
            Assert.Equal("United States", Data.GetCountryName("us"));
            Assert.Equal("XX", Data.GetCountryName("XX"));
            Assert.Equal("xx", Data.GetLanguageName("xx"));
        }

        [Fact]
        public void TheHeaderDialogOpensWithoutTheServerPagesForALocalProject()
        {
            SceApplication app;
            string projectFile;
            Start("Local.xml", out app, out projectFile);

            using (var header = new MainHeader())
            {
                // Find searches all nested controls; indexing [0] throws if the tab control is
                // absent.
                var tabMain = (TabControl)header.Controls.Find("tabMain", true)[0];
                Assert.Equal(new[] { "tpProjectInfo", "tpAddresses", "tpTexts", "tpVendorCom", "tpHistory" },
                    tabMain.TabPages.Cast<TabPage>().Select(p => p.Name));
            }
        }

        [Fact]
        public void TheHelpActionHandsTheTutorialAddressToTheOpenerAndOnlyLogsWhenThereIsNone()
        {
            string opened = Path.Combine(folder, "opened.txt");
            string opener = Path.Combine(folder, "xdg-open");
            // The script writes its first argument, the address handed over by the help action,
            // into opened.txt.
            File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            // chmod is started while PATH is still the real one; once PATH is narrowed to the
            // folder it could not be found.
            System.Diagnostics.Process.Start("chmod", "+x " + opener).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            var config = new LoggingConfiguration();
            var log = new MemoryTarget { Layout = "${logger} ${message}" };
            config.AddRuleForAllLevels(log);
            LogManager.Configuration = config;
            try
            {
                // PATH now holds only the folder, so the script is the only xdg-open the help
                // action can start.
                Environment.SetEnvironmentVariable("PATH", folder);
                new HelpAction().Activated();
                // The opener runs as a separate process, so the file is polled for up to 50 × 100
                // ms, about five seconds.
                for (int i = 0; i < 50 && !File.Exists(opened); i++)
                {
                    System.Threading.Thread.Sleep(100);
                }
                Assert.Equal("https://help.example.com/header-plugin/tutorial", File.ReadAllText(opened).Trim());
                // The memory target's layout puts the logger name before the message, so the error
                // appears as one "logger message" string.
                Assert.DoesNotContain("dorviMex:HelpAction Error while open online tutorial", log.Logs);

                // Without the script nothing named xdg-open is on PATH, so the second activation
                // must log the error instead of throwing.
                File.Delete(opener);
                new HelpAction().Activated();
                Assert.Contains("dorviMex:HelpAction Error while open online tutorial", log.Logs);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                // Clears the logging configuration so later tests do not write into this test's
                // memory target.
                LogManager.Configuration = null;
            }
        }

        [Fact]
        public void LoadingAProjectConvertsAnOldHeaderAndLeavesOthersAlone()
        {
            SceApplication app;
            string oldProject;
            Start("Old.xml", out app, out oldProject);
            // The header text as stored in the project settings after the project-loaded event has
            // run.
            string converted = app.ProjectManager.CurrentProject.ProjectSettings.ExternalReferenceText;

            Assert.False(sceConvertHeader.IsOldHeader(converted));
            sceDocument header = sceStructure.Read(app);
            Assert.Equal("2011-0815", header.Head.Project.ProjectNumber);
            Assert.Equal(new[] { "Client", "Goods_recipient" }, header.Head.AddressData.Addresses.Select(a => a.Type.ToString()));
            sceContact contact = header.Head.AddressData.Addresses[0].Contacts.Single();
            // Concatenating an enum value with a string uses its name, so the expected strings
            // match the Type + " " + Value projection.
            Assert.Equal(new[] { sceComTypes.Phone + " 030 1234567", sceComTypes.Email + " anna.meyer@example.com" }, contact.Communications.Select(c => c.Type + " " + c.Value));
            Assert.Equal("Payable within 30 days.", header.Head.HeaderTextData.Texts.Single(t => t.ID == "T01").TextTranslations.Single(t => t.LanguageIsoCode == "en").Value);

            // The converted header is current now, and an empty one stays empty.
            app.ProjectManager.Open(oldProject);
            // Loading the same file again must leave the converted text unchanged.
            Assert.Equal(converted, app.ProjectManager.CurrentProject.ProjectSettings.ExternalReferenceText);
            string localProject;
            // A second Start builds a new host and plug-in over Local.xml, whose empty header must
            // stay an empty string.
            Start("Local.xml", out app, out localProject);
            Assert.Equal("", app.ProjectManager.CurrentProject.ProjectSettings.ExternalReferenceText);
        }
    }
}
