/*
 * The host action that opens the header dialog: on activation it shows a wait cursor, runs
 * MainHeader modally and disposes it; an exception is logged and not rethrown.
 */
using System;
using NLog;
using OBKPlugin;
using OBKServer;
using dorviMex.GUI.Forms;

namespace dorviMex
{
    public class PluginAction : ObkPluginAction
    {
        // Logger
        private static Logger logger = LogManager.GetLogger("dorviMex:PluginAction");
        
        private static bool mIsEnabled = true;
        private static bool mIsVisible = true;
        private static bool mIsOn = true;
        
        public override string Key
        {
            get
            {
                return "plugin::torrilix::header::show";
            }
        }
        public PluginAction()
            : base(mIsEnabled, mIsVisible, mIsOn)
        {
        }

        public override void Activated()
        {
            logger.Debug("PluginAction activated");
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                MainHeader mainHeader;
                mainHeader = new MainHeader();
                mainHeader.ShowDialog();
                // Dispose runs only when ShowDialog returns normally; an exception skips it and
                // goes to the log.
                mainHeader.Dispose();
            }
            catch (Exception exc)
            {
                logger.ErrorException("Error while firing PluginAction", exc);
            }
        }
    }
}
