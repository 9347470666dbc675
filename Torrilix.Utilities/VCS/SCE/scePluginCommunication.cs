using System.IO;
using System.Xml.Linq;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// Data SCE's plug-ins leave for one another, kept per receiving plug-in in a small XML file
    /// (Torrilix/SCE/PluginCommunication/&lt;plug-in name&gt;.xml in the application-data folder)
    /// with one element per key. The ProcessFlow client plug-in, for example, sets InReadonlyMode
    /// to "True" for a document it opened read-only.
    /// </summary>
    public class scePluginCommunication
    {
        private readonly string path;

        /// <param name="pluginName">Name of the plug-in the data is for (its assembly name).</param>
        public scePluginCommunication(string pluginName)
        {
            path = Path.Combine(sceLocalStorage.Folder, "PluginCommunication", pluginName + ".xml");
        }

        /// <summary>
        /// The value left for this plug-in under the key; null when there is none.
        /// </summary>
        public string GetInstanceData(sceCommunicationStandards key)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            XElement value = XElement.Load(path).Element(key.ToString());
            return value == null ? null : value.Value;
        }
    }
}
