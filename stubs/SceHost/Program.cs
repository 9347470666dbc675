// Stands in for the SCE application: starts like SCE with the header plug-in loaded, over a sample
// project file instead of a real SCE project.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SceHost
{
    /// <summary>
    /// SceHost.exe [--project &lt;file&gt;]: opens the project file (default Projects/Sample.xml
    /// beside the exe) with the plug-in loaded.
    /// </summary>
    public static class Program
    {
        private const string PluginProgId = "OBKPlugin.torrilix_header";

        [STAThread]
        public static int Main(string[] args)
        {
            string projectFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects", "Sample.xml");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--project" && i + 1 < args.Length)
                {
                    projectFile = Path.GetFullPath(args[++i]);
                }
                else
                {
                    Console.Error.WriteLine("Usage: SceHost.exe [--project <file>]");
                    return 1;
                }
            }

            System.Windows.Forms.Application.EnableVisualStyles();
            SceApplication app = new SceApplication();
            OBKServer.OBKPlugin plugin = Program.CreatePlugin(PluginProgId);
            plugin.Initialize(app);

            HostForm form = new HostForm(plugin);
            form.SendClientConfiguration();

            // Opening a project raises ProjectLoaded; SCE then asks the actions for their state.
            app.ProjectManager.Open(projectFile);
            plugin.Actions.UpdateState();
            form.Text = "SCE (stand-in) - " + Path.GetFileName(projectFile);

            System.Windows.Forms.Application.Run(form);
            return 0;
        }

        /// <summary>
        /// Creates the plug-in as SCE's CreateObject would: an instance of the class whose
        /// ProgIdAttribute matches, searched in the assemblies beside the host.
        /// </summary>
        private static OBKServer.OBKPlugin CreatePlugin(string pProgId)
        {
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetExportedTypes();
                }
                catch (Exception exc)
                {
                    Console.Error.WriteLine("SceHost: skipped " + Path.GetFileName(file) + ": " + exc.Message);
                    continue;
                }
                foreach (Type type in types)
                {
                    ProgIdAttribute progId = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
                    if (progId != null && progId.Value == pProgId)
                    {
                        return (OBKServer.OBKPlugin)Activator.CreateInstance(type);
                    }
                }
            }
            throw new InvalidOperationException("No class with the ProgId " + pProgId + " beside " + AppDomain.CurrentDomain.BaseDirectory);
        }
    }
}
