using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.ServiceModel;

using NLog;

using Xceed.UI;
using Xceed.Grid;

using RalveVio.ProcessFlow.UI.Languages;

using Torrilix.Utilities;
using Torrilix.Utilities.WCF;

/// <summary>
/// Collection of static help functions for the ProcessFlowClient.
/// </summary>
namespace RalveVio.ProcessFlow.UI.Libs
{
    public class Helper
    {
        /// <summary>
        /// ResourceManager for all languages
        /// </summary>
        private static ResourceManager ResManager = new ResourceManager(typeof(Language));

        /// <summary>
        /// Gets the assembly name
        /// </summary>
        public static string AssemblyName { get { return Assembly.GetExecutingAssembly().GetName().Name; } }

        /// <summary>
        /// Gets the folder of the assembly
        /// </summary>
        public static string AssemblyFolder{ get { return new FileInfo(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath).DirectoryName + Path.DirectorySeparatorChar; } }
      
        /// <summary>
        /// Gets the file size rounded
        /// </summary>
        /// <returns>File size info as string, e.g. 10 Bytes, 4,66 KB, 0 Bytes</returns>
        public static string GetFileSize(int ByteCount)
        {
            string strSize = "0 Bytes";

            // Zero returns early because "##.##" would format 0 as an empty string.
            if (ByteCount == 0) { return strSize; }

            // The "##.##" format drops trailing zeros and an empty integer part, e.g. 4772 bytes
            // gives "4.66 KB" and 1536 gives "1.5 KB"; the decimal mark follows the current
            // culture.
            if (ByteCount >= 1048576) { strSize = string.Format("{0:##.##}", (ByteCount / 1048576.0)) + " MB"; }
            else if (ByteCount >= 1024) { strSize = string.Format("{0:##.##}", (ByteCount / 1024.0)) + " KB"; }
            else { strSize = string.Format("{0:##.##}", ByteCount) + " Bytes"; }

            return strSize;
        }


        /// <summary>
        /// Reference to the ProcessFlow Server
        /// </summary>
        private static CustomProcessFlowClient _ProcessFlowServer = null;     
        /// <summary>
        /// Gets the initialized Server Object
        /// </summary>
        public static CustomProcessFlowClient ProcessFlowServer
        {
            get
            {
                if (_ProcessFlowServer == null) 
                {
                    // The configuration is read from the file named after this assembly in its
                    // folder, e.g. "C:\App\RalveVio.ProcessFlow.UI.dll.config", not from the
                    // application's own config.
                    _ProcessFlowServer = new CustomProcessFlowClient(Helper.AssemblyFolder + Helper.AssemblyName + ".dll.config");
                    _ProcessFlowServer.ChannelFactory.Faulted += new EventHandler(ChannelFactory_Faulted);
                }

                // A faulted or closed WCF client cannot be reopened, so it is replaced with a fresh
                // instance before Open is attempted.
                if (_ProcessFlowServer.State == CommunicationState.Faulted || _ProcessFlowServer.State == CommunicationState.Closed) { ChannelFactory_Faulted(null, null); }

                // Runs on every access, so a client that is created but not yet open is opened
                // here before any call goes out.
                if (_ProcessFlowServer.State != CommunicationState.Opened) { _ProcessFlowServer.Open(); }

                return _ProcessFlowServer;
            }
        }

        /// <summary>
        /// This method is called when the connection to the service cannot be established
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ChannelFactory_Faulted(object sender, EventArgs e)
        {
            // The old client is aborted and the replacement gets the same Faulted handler, so a
            // second fault of its factory is caught too; the next ProcessFlowServer read opens it.
            _ProcessFlowServer.Abort();
            _ProcessFlowServer = new CustomProcessFlowClient(Helper.AssemblyFolder + Helper.AssemblyName + ".dll.config");
            _ProcessFlowServer.ChannelFactory.Faulted += new EventHandler(ChannelFactory_Faulted);
        }
    }
}
