using System;
using NLog;
using OBKPlugin;

namespace dorviMex
{
    /// <summary>
    /// Action that opens the online tutorial whose address is in the plug-in settings.
    /// </summary>
    public class HelpAction : ObkPluginAction
    {

        // Logger
        private static Logger logger = LogManager.GetLogger("dorviMex:HelpAction");

        private static bool mIsEnabled = true;
        private static bool mIsVisible = true;
        private static bool mIsOn = true;
        
        public override string Key
        {
            get
            {
                return "plugin::torrilix::help::show";
            }
        }
        public HelpAction()
            : base(mIsEnabled, mIsVisible, mIsOn)
        {
        }

        public override void Activated()
        {
            logger.Debug("HelpAction activated");
            try
            {
                // Opens the address with the shell's default handler; a missing or invalid URL, or
                // no handler, is only logged. Mono's shell execute on Unix never calls the desktop
                // opener, so there the address goes to xdg-open directly.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    System.Diagnostics.Process.Start("xdg-open", "\"" + Properties.Settings.Default.TutorialUrl + "\"");
                else
                    System.Diagnostics.Process.Start(Properties.Settings.Default.TutorialUrl);
            }
            catch (Exception exc)
            {
                logger.ErrorException("Error while open online tutorial", exc);
            }
        }
    }
}
