using System;
using System.IO;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// The folder of the library's local files: Torrilix/SCE in the user's application-data
    /// folder (under Mono $XDG_CONFIG_HOME, else ~/.config). It is created on first use.
    /// </summary>
    internal static class sceLocalStorage
    {
        internal static string Folder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Torrilix", "SCE");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }
}
